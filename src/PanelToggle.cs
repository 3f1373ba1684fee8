/*
 * Opens or closes a panel by animation, treating whether the animator's object is active as the
 * current state, with optional open and close sounds.
 */
using UnityEngine;

public class PanelToggle : MonoBehaviour
{
    public Animator anim;

    private static Animator current;

    public bool on = false;

    public bool PlaySounds = true;

    /// <summary>
    /// Reset runs when the component is added or reset in the editor, filling anim from the same
    /// object.
    /// </summary>
    void Reset()
    {
        anim = GetComponent<Animator>();
    }

    private void OnEnable()
    {

        if (PlaySounds)
        {
            PanelToggleSoundsController.OpenPanelSound();
        }
    }

    public void Toggle()
    {
        if (anim.gameObject.activeSelf)
        {
            // Closing only plays "Close" and leaves the object active, so activeSelf stays true
            // until something else deactivates it.
            anim.Play("Close");
            on = false;

            if (PlaySounds)
            {
                PanelToggleSoundsController.ClosePanelSound();
            }
        }
        else
        {
            anim.gameObject.SetActive(true);
            anim.Play("Open");
            on = true;

            if (PlaySounds)
            {
                PanelToggleSoundsController.OpenPanelSound();
            }
        }

    }
}
