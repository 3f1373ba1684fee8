/*
 * Plays a random click from the first clip set on any key press that is not a mouse button. It
 * also offers three static methods that play from three clip sets through self, which is set in
 * Start.
 */
using UnityEngine;

public class KeystrokeSoundsController : MonoBehaviour
{
    public AudioClip[] keystrokeSounds1;
    public AudioClip[] keystrokeSounds2;
    public AudioClip[] keystrokeSounds3;

    AudioSource audioSource;

    static KeystrokeSoundsController self;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        self = this;
    }

    public static void StrokeSound1()
    {
        self.audioSource.PlayOneShot(self.keystrokeSounds1[Random.Range(0, self.keystrokeSounds1.Length)]);
    }

    public static void StrokeSound2()
    {
        self.audioSource.PlayOneShot(self.keystrokeSounds2[Random.Range(0, self.keystrokeSounds2.Length)]);
    }

    public static void StrokeSound3()
    {
        self.audioSource.PlayOneShot(self.keystrokeSounds3[Random.Range(0, self.keystrokeSounds3.Length)]);
    }

    // Update is called once per frame
    void Update()
    {
        // Input.anyKeyDown is also true for mouse clicks, so presses of buttons 0 to 2 are
        // excluded here.
        if (Input.anyKeyDown && !Input.GetMouseButtonDown(0) && !Input.GetMouseButtonDown(1) && !Input.GetMouseButtonDown(2))
        {
            audioSource.PlayOneShot(keystrokeSounds1[Random.Range(0, keystrokeSounds1.Length)]);
        }
    }
}
