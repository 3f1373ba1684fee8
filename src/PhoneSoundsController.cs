using UnityEngine;

public class PhoneSoundsController : MonoBehaviour
{
    /// <summary>
    /// Set in Start. CallSound plays through the most recently started instance's AudioSource.
    /// </summary>
    static PhoneSoundsController self;

    AudioSource aSource;

    public AudioClip callSound;

    // Start is called before the first frame update
    void Start()
    {
        self = this;
        aSource = GetComponent<AudioSource>();
    }

    public static void CallSound()
    {
        self.aSource.PlayOneShot(self.callSound);
    }
}
