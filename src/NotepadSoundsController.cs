/*
 * Plays notepad sounds through one shared AudioSource via static methods bound to the instance
 * whose Start ran last. Writing clips start only when the source is idle and are stopped by
 * EndRandomWritingSound, while movement clips play as one-shots chosen to avoid repeating the
 * previous clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotepadSoundsController : MonoBehaviour
{
    public AudioClip[] notepadMovementSounds;
    public AudioClip[] notepadWritingSounds;

    static NotepadSoundsController self;

    AudioSource aSource;

    void Start()
    {
        self = this;
        aSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Instance wrapper so the static method can be wired from inspector UnityEvents, which need an
    /// instance target.
    /// </summary>
    public void PlayRandomMovementSound()
    {
        PlayRandomNotepadMovementSound();
    }

    public static void PlayRandomWritingSound()
    {

        if (!self.aSource.isPlaying)
        {
            self.aSource.clip = self.notepadWritingSounds[UnityEngine.Random.Range(0, self.notepadWritingSounds.Length)];
            self.aSource.Play();
        }

    }

    public static void EndRandomWritingSound()
    {
        self.aSource.Stop();
    }

    public static void PlayRandomNotepadMovementSound()
    {
        int randomSoundIndex = UnityEngine.Random.Range(0, self.notepadMovementSounds.Length);

        // previousPlayedMovementIndex starts at -1, so the first roll is always accepted.
        if(randomSoundIndex != self.previousPlayedMovementIndex)
        {
            self.aSource.PlayOneShot(self.notepadMovementSounds[randomSoundIndex]);
            self.previousPlayedMovementIndex = randomSoundIndex;
        }
        else
        {
            // On a repeat another index is chosen: from 0 a roll among the rest, from the last
            // index a roll among the rest, otherwise a step to a neighbour; e.g. with 5 clips and
            // a repeat of 2, index 1 or 3 plays.
            if(self.previousPlayedMovementIndex == 0)
            {
                randomSoundIndex = UnityEngine.Random.Range(1, self.notepadMovementSounds.Length);
                self.aSource.PlayOneShot(self.notepadMovementSounds[randomSoundIndex]);
                self.previousPlayedMovementIndex = randomSoundIndex;
            }
            else if(self.previousPlayedMovementIndex == self.notepadMovementSounds.Length-1)
            {
                randomSoundIndex = UnityEngine.Random.Range(0, self.notepadMovementSounds.Length-1);
                self.aSource.PlayOneShot(self.notepadMovementSounds[randomSoundIndex]);
                self.previousPlayedMovementIndex = randomSoundIndex;
            }
            else
            {
                if(UnityEngine.Random.Range(0,2) % 2 == 0)
                {
                    randomSoundIndex = self.previousPlayedMovementIndex - 1;
                }
                else
                {
                    randomSoundIndex = self.previousPlayedMovementIndex + 1;
                }

                self.aSource.PlayOneShot(self.notepadMovementSounds[randomSoundIndex]);
                self.previousPlayedMovementIndex = randomSoundIndex;
            }
        }


        
        
    }

    int previousPlayedMovementIndex = -1;
}
