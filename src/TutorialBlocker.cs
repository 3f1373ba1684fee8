/*
 * Shows the blocking object only while the tutorial step is 43 or lower, and hides it on request.
 */
using UnityEngine;

public class TutorialBlocker : MonoBehaviour
{
    public GameObject blocker;
    public TutorialController tController;

    public void Block()
    {
        if (tController.CurrentTutorialStep <= 43)
        {
            blocker.SetActive(true);
        }
    }

    public void UnBlock()
    {
        blocker.SetActive(false);
    }
}
