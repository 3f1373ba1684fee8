/*
 * Plays the mail arrived and mail sent clips on this object's AudioSource through static calls.
 */
using UnityEngine;

public class MailSoundsController : MonoBehaviour
{
    /// <summary>
    /// Start sets this, so both static methods need Start to have run first.
    /// </summary>
    static MailSoundsController self;

    AudioSource aSource;

    public AudioClip mailArrivedSound;
    public AudioClip mailSentSound;

    void Start()
    {
        self = this;
        aSource = GetComponent<AudioSource>();
    }

    public static void MailArrived()
    {
        self.aSource.PlayOneShot(self.mailArrivedSound);
    }

    public static void MailSent()
    {
        self.aSource.PlayOneShot(self.mailSentSound);
    }
}
