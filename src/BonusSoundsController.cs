/*
 * Plays a stat-increase clip from a static method using the AudioSource of whichever instance last
 * ran Start, so Start must run first.
 */
using UnityEngine;

public class BonusSoundsController : MonoBehaviour
{
    private static BonusSoundsController self;
    private AudioSource aSource;
    public AudioClip statIncrease;
    
    void Start()
    {
        self = this;
        aSource = GetComponent<AudioSource>();
    }

    public static void StatIncreaseSound()
    {
        self.aSource.PlayOneShot(self.statIncrease);
    }

}
