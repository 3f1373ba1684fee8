/*
 * Resets this GameObject's active state to the Inspector-set default whenever DefState is called.
 */
using UnityEngine;

public class CourtroomObjStates : MonoBehaviour
{
    public bool objDefState;

    public void DefState()
    {
        gameObject.SetActive(objDefState);
    }
}
