using UnityEngine;

/// <summary>
/// The static methods use the instance registered in Start, or found on first use. The NS versions
/// are instance methods, so inspector UnityEvents can bind them. Needs an AudioSource on this object.
/// </summary>
public class PanelToggleSoundsController : MonoBehaviour
{
    public AudioClip PanelOpenClip;
    public AudioClip PanelCloseClip;

    static PanelToggleSoundsController self;

    AudioSource aSource;

    // Start is called before the first frame update
    void Start()
    {
        self = this;
        aSource = GetComponent<AudioSource>();
    }

    static void EnsureInstance()
    {
        if (self == null)
            self = FindObjectOfType<PanelToggleSoundsController>();
        if (self != null && self.aSource == null)
            self.aSource = self.GetComponent<AudioSource>();
    }

    public static void OpenPanelSound()
    {
        EnsureInstance();
        self.aSource.PlayOneShot(self.PanelOpenClip);
    }

    public static void ClosePanelSound()
    {
        EnsureInstance();
        self.aSource.PlayOneShot(self.PanelCloseClip);
    }

    public void OpenPanelSoundNS()
    {
        aSource.PlayOneShot(PanelOpenClip);
    }

    public void ClosePanelSoundNS()
    {
        aSource.PlayOneShot(PanelCloseClip);
    }
}
