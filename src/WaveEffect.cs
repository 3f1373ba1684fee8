/*
 * Animates a UI Image as a wave in repeating cycles. Each cycle picks a duration of 1 to 3 seconds
 * and tweens a random Z rotation, a ping-pong from the start colour to the end colour, and a new
 * fill amount. It then uses Wait from MonoBehaviourWait to run Iterate again. OnEnable resets the
 * colour and starts the first cycle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pixelplacement;
using UnityEngine.UI;
using Random = UnityEngine.Random;
public class WaveEffect : MonoBehaviourWait
{
    public Color waveStartColor;
    public Color waveEndColor;
    private UnityEngine.UI.Image waveImg;
    private bool startUpdating;
    private void Awake()
    {
        waveImg = GetComponent<UnityEngine.UI.Image>();
    }

    private void OnEnable()
    {
        startUpdating = true;
        waveImg.color = waveStartColor;
        Iterate();
    }

    
    private void OnDisable()
    {
        startUpdating = false;
    }

    public void Iterate()
    {
        float duration = Random.Range(1f, 3f);
        Tween.LocalRotation(waveImg.transform, new Vector3(0, 0, Random.Range(-8f, 8f)), duration, 0, Tween.EaseOut, easeInCompleted: true);
        Tween.Color(waveImg, waveStartColor, waveEndColor, duration, 0, Tween.EaseOut, Tween.LoopType.PingPong, easeInCompleted: true);
        // Fill alternates between two bands. From 0.55 or above it drops to between 0.30 and 0.45;
        // below that it rises to between 0.55 and 0.60. For example, 0.6 falls to about 0.37, and
        // the next cycle raises it again.
        if (waveImg.fillAmount >= 0.55f)
        {
            Tween.Value(waveImg.fillAmount, 0.3f + Random.Range(0f, 0.15f), x => { waveImg.fillAmount = x; }, duration, 0, Tween.EaseOut, easeInCompleted: true);
        } else
        {
            Tween.Value(waveImg.fillAmount, 0.5f + Random.Range(0.05f, 0.1f), x => { waveImg.fillAmount = x; }, duration, 0, Tween.EaseOut, easeInCompleted: true);
        }
        // The next cycle starts just after this cycle's tweens, which all share the same duration,
        // have run their time.
        Wait(duration + 0.01f, () => { Iterate(); });
    }

    /// <summary>
    /// Runs a looser version of the same cycle while startUpdating is true. It has its own ranges:
    /// rotation of ±5 degrees and fill targets from 0.2 to 0.7.
    /// </summary>
    System.Collections.IEnumerator WaitAndPrint() {
        while (startUpdating) {
            float waitDuration = Random.Range(1f, 2.5f);
            yield return new WaitForSeconds(waitDuration);
            Tween.LocalRotation(waveImg.transform, new Vector3(0, 0, Random.Range(-5f, 5f)), waitDuration, 0, Tween.EaseOut, easeInCompleted: true);
            Tween.Color(waveImg, waveStartColor, waveEndColor, waitDuration, 0, Tween.EaseOut, Tween.LoopType.PingPong, easeInCompleted: true);
            if(waveImg.fillAmount > 0.55f) {
                Tween.Value(waveImg.fillAmount, 0.3f + Random.Range(-0.1f, 0.1f), x => { waveImg.fillAmount = x; }, waitDuration, 0, Tween.EaseOut, easeInCompleted: true);
            } else {
                Tween.Value(waveImg.fillAmount, 0.6f + Random.Range(-0.2f, 0.1f), x => { waveImg.fillAmount = x; }, waitDuration, 0, Tween.EaseOut, easeInCompleted: true);
            }
        }
    }
}
