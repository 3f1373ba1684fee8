/*
 * Plays a random clip from stingerSounds on one audio source and ignores the request while a clip
 * is still playing, so stingers never overlap.
 */
using UnityEngine;

public class StingerController : MonoBehaviour
{
    public AudioSource stingerAudioSource;
    public AudioClip[] stingerSounds;
    public static StingerController self;
    void Start()
    {
        self = this;
    }
    /// <summary>
    /// The static entry goes through self, which Start sets, so it only works once an instance has
    /// started.
    /// </summary>
    public static void PlayRandomStinger(){
        if(!self.stingerAudioSource.isPlaying){
            self.stingerAudioSource.clip = self.stingerSounds[Random.Range(0,self.stingerSounds.Length)];
            self.stingerAudioSource.Play();
        }
    }

    public void PlayRandomStingerNStatic(){
        if (!stingerAudioSource.isPlaying)
        {
            stingerAudioSource.clip = stingerSounds[Random.Range(0, stingerSounds.Length)];
            stingerAudioSource.Play();
        }
    }
}
