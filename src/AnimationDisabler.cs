/*
 * Deactivates its own GameObject whenever Close is called.
 */
using UnityEngine;

public class AnimationDisabler : MonoBehaviour
{
    public void Close()
    {
        this.gameObject.SetActive(false);
    }
}
