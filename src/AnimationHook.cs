/*
 * Activates the animator's object, plays its "Open" state, then hides itself.
 */
using UnityEngine;

public class AnimationHook : MonoBehaviour
{
    [SerializeField]
    Animator anim;

    public void Next()
    {
        anim.gameObject.SetActive(true);
        anim.Play("Open");
        this.gameObject.SetActive(false);
    }
}
