/*
 * Switches background music among three AudioSources through static methods on a singleton set in
 * Start. Each Play method fades any other playing source to silence over 1 s and stops it after
 * 1.1 s. It then starts its own source from volume 0 and fades it up to 1 over 1 s, using the
 * StartFade coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SongHandler : MonoBehaviourWait
{
    public AudioSource ThemeSong, CinematicSong, CourtroomSource;
    public static SongHandler self;


    void Start()
    {
        self = this;
    }

    /// <summary>
    /// Instance wrappers, so these can be picked as UnityEvent targets, which need instance
    /// methods.
    /// </summary>
    public void PlayThemeNS()
    {
        PlayTheme();
    }
    public void PlayCinematicNS()
    {
        PlayCinematic();
    }   
    public static void PlayTheme()
    {
        if (self.CinematicSong.isPlaying == true)
        {
            self.StartCoroutine(self.StartFade(1f, 0f, self.CinematicSong));
            // Stop is scheduled 0.1 s after the 1 s fade ends, when the source is already silent.
            self.Wait(1.1f, ()=>
            {
                self.CinematicSong.Stop();
            });
            
        }
        if (self.CourtroomSource.isPlaying == true)
        {
            self.StartCoroutine(self.StartFade(1f, 0f, self.CourtroomSource));
            self.Wait(1.1f, () =>
                {
                    self.CourtroomSource.Stop();
                });
            
        }
        // Volume is zeroed before Play so the fade-in starts from silence; Play on a source that
        // is already playing restarts it.
        self.ThemeSong.volume = 0f;
        self.StartCoroutine(self.StartFade(1f, 1f, self.ThemeSong));
        self.ThemeSong.Play();
    }   
    public static void PlayCourt()
    {
        if (self.CinematicSong.isPlaying == true)
        {
            self.StartCoroutine(self.StartFade(1f, 0f, self.CinematicSong));
            self.Wait(1.1f, () =>
            {
                self.CinematicSong.Stop();
            });
        }
        if (self.ThemeSong.isPlaying == true)
        {
            self.StartCoroutine(self.StartFade(1f, 0f, self.ThemeSong));
            self.Wait(1.1f, () =>
            {
                self.ThemeSong.Stop();
            });
        }
        self.CourtroomSource.volume = 0f;
        self.StartCoroutine(self.StartFade(1f, 1f, self.CourtroomSource));
        self.CourtroomSource.Play();
    }
    public static void PlayCinematic()
    {
        if (self.CourtroomSource.isPlaying == true)
        {
            self.StartCoroutine(self.StartFade(1f, 0f, self.CourtroomSource));
            self.Wait(1.1f, () =>
            {
                self.CourtroomSource.Stop();
            });
        }
        if (self.ThemeSong.isPlaying == true)
        {
            self.StartCoroutine(self.StartFade(1f, 0f, self.ThemeSong));
            self.Wait(1.1f, () =>
            {
                self.ThemeSong.Stop();
            });
        }
        self.CinematicSong.volume = 0f;
        self.StartCoroutine(self.StartFade(1f, 1f, self.CinematicSong));
        self.CinematicSong.Play();
    }

    /// <summary>
    /// Ramps linearly from the current volume to targetVolume with t = elapsed/duration, e.g. from
    /// 1 with duration 1, 0.25 s in gives 0.75. Lerp clamps t at 1, so the last frame lands exactly
    /// on targetVolume.
    /// </summary>
    public IEnumerator StartFade(float duration, float targetVolume,AudioSource aSource)
    {
        float currentTime = 0;
        float start = aSource.volume;
        while (currentTime < duration)
        {
            currentTime += Time.deltaTime;
            aSource.volume = Mathf.Lerp(start, targetVolume, currentTime / duration);
            yield return null;
        }
        yield break;
    }
}
