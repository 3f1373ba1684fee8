/*
 * Plays the jury's audio: voice reactions to goodwill, gavels, connection sounds, stingers and a
 * looping mumble track. The static methods go through self, which is set in Start, so they can
 * only be called after Start has run. JurySounds reads the latest goodwill for 12 jurors, sorts
 * each value into negative, neutral or positive, and passes each to Wait with its own random delay
 * so the reactions overlap. StartMumbling and StopMumbling are guarded by mumblingStarted, and
 * StopMumbling ends the track through the StartFade coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JurySoundsController : MonoBehaviourWait
{
    public static JurySoundsController self;
    public CourtroomCalculations courtroomCalculations;
    AudioSource aSource;
    public AudioSource mumbling, stinger;
    public AudioClip GavelOne, GavelThree;
    public AudioClip[] MaleAffirmative, FemaleAffirmative, MaleNegative, FemaleNegative, 
        MaleNeutral, FemaleNeutral, RoboAffirmative, RoboNegative, RoboNeutr,
        establishedConnection, juryMumblings;
    public AudioClip success, fail;
    /// <summary>
    /// Indexed by juror: 1 picks male clips, -1 female, and any other value robot clips. JurySounds
    /// needs at least 12 entries.
    /// </summary>
    public int[] gender;
    public bool isFading;
    public int selectedIndex;
    public float pitch;
    /// <summary>
    /// Captured in Start so StartMumbling can restore the volume after a fade has lowered it.
    /// </summary>
    private float originalVolume;
    private bool mumblingStarted;

    private void Start()
    {
        aSource = GetComponent<AudioSource>();
        self = this;
        originalVolume = mumbling.volume;
    }

    public static void JurySounds()
    {
        for (int i = 0; i < 12; i++)
        {
            // Takes the last list in juryRoundGoodwills and reads juror i's value from it.
            float num = self.courtroomCalculations.juryRoundGoodwills[self.courtroomCalculations.juryRoundGoodwills.Count-1][i];
            // The copy is needed because a for-loop variable is shared by every closure. Without
            // it, each delayed Play would read the loop's final value, 12.
            int newIndex = i;
            int type = 0;
            // Both bounds are inclusive for neutral. For example, 0.5 gives 0, 0.6 gives 1 and
            // -0.7 gives -1.
            if (num <= 0.5f && num >= -0.5f)
                type = 0;
            else if (num < -0.5f)
                type = -1;
            else if (num > 0.5f)
                type = 1;

            // The float overload of Random.Range includes both ends, so each delay falls between 0
            // and 3 seconds.
            float randomTime = Random.Range(0f, 3f);

            self.Wait(randomTime, () => { 
                Play(newIndex,type);
            });
        }
    }

    public static void PlayConnectionEstablished()
    {
        // The int overload of Random.Range excludes its upper bound, so num is always a valid
        // index into the array.
        int num = Random.Range(0, self.establishedConnection.Length);
        self.aSource.PlayOneShot(self.establishedConnection[num]);
    }

    public static void PlayGavelOne()
    {
        self.aSource.PlayOneShot(self.GavelOne);
    }

    public static void PlayGavelThree()
    {
        self.aSource.PlayOneShot(self.GavelThree);
    }

    public static void Play(int juryIndex, int type)
    {
        AudioClip x = null;
        // Picks the clip set first by reaction type, then by the juror's gender value.
        if(type == -1)
        {
            if (self.gender[juryIndex] == 1)
                x = self.MaleNegative[Random.Range(0, self.MaleNegative.Length)];
            else if (self.gender[juryIndex] == -1)
                x = self.FemaleNegative[Random.Range(0, self.FemaleNegative.Length)];
            else
                x = self.RoboNegative[Random.Range(0, self.RoboNegative.Length)];
        }

        else if (type == 0)
        {
            if (self.gender[juryIndex] == 1)
                x = self.MaleNeutral[Random.Range(0, self.MaleNeutral.Length)];
            else if (self.gender[juryIndex] == -1)
                x = self.FemaleNeutral[Random.Range(0, self.FemaleNeutral.Length)];
            else
                x = self.RoboNeutr[Random.Range(0, self.RoboNeutr.Length)];
        }

        else if (type == 1)
        {
            if (self.gender[juryIndex] == 1)
                x = self.MaleAffirmative[Random.Range(0, self.MaleAffirmative.Length)];
            else if (self.gender[juryIndex] == -1)
                x = self.FemaleAffirmative[Random.Range(0, self.FemaleAffirmative.Length)];
            else
                x = self.RoboAffirmative[Random.Range(0, self.RoboAffirmative.Length)];
        }
        self.aSource.PlayOneShot(x);
    }

    public static void Stop()
    {
        self.aSource.Stop();
    }

    public void StartMumbling()
    {
        // A second call while the track is playing does nothing, so the clip is not restarted.
        if (mumblingStarted)
            return;
        Debug.Log("Mumbling start");
        // restore mumbling volume
        mumbling.volume = originalVolume;
        // play random mumbling clip
        int randIndex = Random.Range(0, juryMumblings.Length);
        mumbling.clip = juryMumblings[randIndex];
        mumbling.Play();
        mumblingStarted = true;
    }

    public void StopMumbling(float finishDuration = 0.5f, float vol = 0f)
    {
        if (!mumblingStarted)
            return;
        Debug.Log("Mumbling stop");
        // The flag is cleared before the fade starts, so later stop calls return early instead of
        // starting more fades.
        mumblingStarted = false;
        StartCoroutine(StartFade(finishDuration, vol));
    }

    public void PlayPositiveStinger()
    {
        stinger.PlayOneShot(success);
    }

    public void PlayNegativeStinger()
    {
        stinger.PlayOneShot(fail);
    }

    public IEnumerator StartFade(float duration, float targetVolume)
    {
        self.isFading = true;
        float currentTime = 0;
        float start = self.mumbling.volume;
        // For example, with duration 0.5, start 1 and target 0, the volume is about 0.5 after 0.25
        // s. Lerp clamps t at 1, so the last frame lands exactly on the target. A duration of 0
        // skips the loop and stops the track at once.
        while (currentTime < duration)
        {
            currentTime += Time.deltaTime;
            self.mumbling.volume = Mathf.Lerp(start, targetVolume, currentTime / duration);
            yield return null;
        }
        // The source keeps the target volume after it stops, until StartMumbling resets it.
        mumbling.Stop();
        self.isFading = false;
        yield break;
    }
}
