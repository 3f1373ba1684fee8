/*
 * Plays hover or click clips on one AudioSource, and each call swaps the clip and restarts
 * playback, replacing whatever was playing.
 */
using UnityEngine;

public class ButtonSoundFX : MonoBehaviour
{
    public AudioSource aSource;
    public AudioClip MouseOverClip;
    public AudioClip MouseClickClip;

    public void OnMouseOverSound()
    {
        aSource.clip = MouseOverClip;
        aSource.Play();
    }

    public void OnClickSound()
    {
        aSource.clip = MouseClickClip;
        aSource.Play();
    }
}
