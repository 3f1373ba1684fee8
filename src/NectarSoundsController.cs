/*
 * Picks and plays a random voice clip from three pools (speech, short noise, hard noise) through
 * static methods, using the previous pick to weight the next one, and fades the volume out when
 * the sequence ends. The static self is the instance whose Start ran last, so the static methods
 * and StartFade require that Start has run. NectarSound only chooses a clip while nothing is
 * playing, so it can be called repeatedly and acts once per clip.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NectarSoundsController : MonoBehaviour
{
    public AudioClip[] nectarRealSpeak;
    public AudioClip[] nectarShortNoise;
    public AudioClip[] nectarHardNoise;
    AudioSource audioSource;
    static NectarSoundsController self;
    public bool isPreviousTalk;
    public bool isPreviousHarNoise;
    float originalVolume;
    bool isFadeStarted;
    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        originalVolume = audioSource.volume;
        self = this;
    }

    public static void NectarSound()
    {
        if(!self.audioSource.isPlaying)
        {
            // Range with int arguments excludes the maximum, so the roll is 1 to 100 and each
            // threshold below reads as a percentage.
            int randomVariable = UnityEngine.Random.Range(1, 101);

            // After speech the next clip is always noise: short if the hard-noise flag is also set
            // (possible after NectarSoundEnd), otherwise 65% short and 35% hard, so a roll of 66
            // gives hard noise.
            if (self.isPreviousTalk)
            {
                if (self.isPreviousHarNoise)
                {
                    self.audioSource.clip = self.nectarShortNoise[UnityEngine.Random.Range(0, self.nectarShortNoise.Length)];
                    self.isPreviousHarNoise = false;
                }
                else if (randomVariable <= 65)
                {
                    self.audioSource.clip = self.nectarShortNoise[UnityEngine.Random.Range(0, self.nectarShortNoise.Length)];
                    self.isPreviousHarNoise = false;
                }
                else
                {
                    self.audioSource.clip = self.nectarHardNoise[UnityEngine.Random.Range(0, self.nectarHardNoise.Length)];
                    self.isPreviousHarNoise = true;
                }

                self.isPreviousTalk = false;
            }
            else if (self.isPreviousHarNoise)
            {
                if (randomVariable <= 40)
                {
                    self.audioSource.clip = self.nectarRealSpeak[UnityEngine.Random.Range(0, self.nectarRealSpeak.Length)];
                    self.isPreviousTalk = true;
                    self.isPreviousHarNoise = false;
                }
                else if (randomVariable > 40 && randomVariable <= 100)
                {
                    self.audioSource.clip = self.nectarShortNoise[UnityEngine.Random.Range(0, self.nectarShortNoise.Length)];
                    self.isPreviousTalk = false;
                    self.isPreviousHarNoise = false;
                }
            }
            else if (randomVariable <= 30)
            {
                self.audioSource.clip = self.nectarRealSpeak[UnityEngine.Random.Range(0, self.nectarRealSpeak.Length)];
                self.isPreviousTalk = true;
                self.isPreviousHarNoise = false;
            }
            else if (randomVariable > 30 && randomVariable <= 70)
            {
                self.audioSource.clip = self.nectarShortNoise[UnityEngine.Random.Range(0, self.nectarShortNoise.Length)];
                self.isPreviousTalk = false;
                self.isPreviousHarNoise = false;
            }
            else
            {
                self.audioSource.clip = self.nectarHardNoise[UnityEngine.Random.Range(0, self.nectarHardNoise.Length)];
                self.isPreviousTalk = false;
                self.isPreviousHarNoise = true;
            }



            // Restores a volume that a finished fade left lowered, but not while a fade is still
            // running.
            if (!self.isFadeStarted && self.audioSource.volume != self.originalVolume)
            {
                self.audioSource.volume = self.originalVolume;
            }


            self.audioSource.Play();
        }
    }

    public static void NectarSoundEnd()
    {
        // Fades to silence over half a second without stopping playback; setting isPreviousTalk
        // makes the next NectarSound pick noise instead of speech.
        self.StartCoroutine(StartFade(0.5f, 0));
        self.isPreviousTalk = true;
    }

    public static IEnumerator StartFade(float duration, float targetVolume)
    {
        self.isFadeStarted = true;
        float currentTime = 0;
        float start = self.audioSource.volume;
        // Time.deltaTime is scaled time, so the fade stalls while time scale is zero; Lerp clamps,
        // so an overshooting last step still lands exactly on the target.
        while (currentTime < duration)
        {
            currentTime += Time.deltaTime;
            self.audioSource.volume = Mathf.Lerp(start, targetVolume, currentTime / duration);
            yield return null;
        }

        self.isFadeStarted = false;
        yield break;
    }
}
