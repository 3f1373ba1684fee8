/*
 * Speeds up game time while Left Shift is held. On key down it ramps Time.timeScale from 1 to
 * maxSpeed along animCurve and makes two icon images blink. When the game state allows, it also
 * starts a coroutine that adds in-game minutes. On key up it ramps the timescale back to 1, ends
 * the coroutine and stops the icons. One static instance is shared, and SetFFs lets other
 * components swap in their own icon pair, which keeps blinking if the old pair was.
 */
using System.Collections;
using Pixelplacement;
using Pixelplacement.TweenSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FastForwardTweenController : MonoBehaviour
{
    public static FastForwardTweenController instance;
    public NavUIController navUIController;
    public GameObject CourtroomLoading;
    public TimeManagement tManagement;
    public TutorialController tController;
    public float speed;
    public float maxSpeed;
    public float maxSpeedReachTime;
    public float currentSpeed;
    public AnimationCurve animCurve;

    public bool isTimewarpActive = false;
    
    private TweenBase FF1TweenBase, FF2TweenBase, TimeScaleTween;

    public Image FF1, FF2;

    public CurrentCaseController currentCaseController, nextCaseController;
    
    private void Start()
    {
        instance = this;
        isTimewarpActive = false;
    }

    /// <summary>
    /// If Start has not yet set instance, the controller is found by search. Icons whose parent is
    /// named FastForwardIcons are never hidden here. Any other active pair is hidden, and its
    /// active state passes to the new pair, whose blink tween handles are then restarted.
    /// </summary>
    public static void SetFFs(Image ff1, Image ff2)
    {
        if (instance == null)
        {
            instance = FindObjectOfType<FastForwardTweenController>();
        }

        bool isPlaying = false;
        
        // if is currently active, disable it
        if (instance.FF1 != null)
        {
            if (instance.FF1.gameObject.activeSelf && instance.FF1.transform.parent.name != "FastForwardIcons")
            {
                isPlaying = true;
                instance.FF1.gameObject.SetActive(false);
            }
        }

        if (instance.FF2 != null)
        {
            if (instance.FF1.transform.parent.name != "FastForwardIcons" && instance.FF2.gameObject.activeSelf)
            {
                instance.FF2.gameObject.SetActive(false);
            }
        }

        // set new icons
        instance.FF1 = ff1;
        instance.FF2 = ff2;

        if (isPlaying)
        {
            instance.FF1.gameObject.SetActive(true);
            instance.FF2.gameObject.SetActive(true);

            instance.FF1TweenBase.Stop();
            instance.FF1TweenBase.Start();
            
            instance.FF2TweenBase.Stop();
            instance.FF2TweenBase.Start();
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            FastForwardTween();
        }

        if (Input.GetKeyUp(KeyCode.LeftShift))
        {
            StopFastForward();
        }
    }

    public void StopFastForward()
    {
        isTimewarpActive = false;
        // Stopping by name matches the string-based StartCoroutine calls; a coroutine started by
        // reference would not stop this way.
        StopCoroutine(nameof(PassTime));
        
        PostProcessTweener.StopFastForwardTweener();
        TimeScaleTween.Stop();
        // The ramp runs from whatever speed was reached back to 1 over 0.25 s, so releasing Shift
        // mid-ramp eases down from that partial speed. The final false is Pixelplacement's
        // obeyTimescale flag, so this ramp runs in unscaled time.
        TimeScaleTween = Tween.Value(currentSpeed, 1, (f) => SetTimeScale(f), 0.25f, 0, animCurve, Tween.LoopType.None, null, () =>
        {
            if (FF1TweenBase != null)
            {
                StopAnimMain();
            }
        }, false);
    }

    private void StopAnimMain()
    {
        FF1TweenBase.Stop();
        FF2TweenBase.Stop();

        // Icons under a parent named FastForwardIcons stay visible with their blink stopped; any
        // other icons are hidden.
        if (FF1.transform.parent.name != "FastForwardIcons")
        {
            FF1.gameObject.SetActive(false);
            FF2.gameObject.SetActive(false);
        }
    }

    public void FastForwardTween()
    {
        AnimMain();

        PostProcessTweener.FastForwardTweener();
        // The timescale ramp starts before the gating checks below, so Shift speeds up the
        // timescale even when no minutes will be added.
        TimeScaleTween = Tween.Value(1, maxSpeed, (f) => SetTimeScale(f), maxSpeedReachTime, 0, animCurve, Tween.LoopType.None, null, null, false);

        // Minutes pass only off the call screen, with the courtroom loading object inactive, the
        // plug connected, tutorial step at least 45 and no studying in progress.
        if (navUIController.activeScreen != ActiveScreenType.Call &&
            !CourtroomLoading.activeSelf &&
            PlugController.isPlugged &&
            tController.CurrentTutorialStep >= 45 &&
            !ArgumentsPageUIControllerNew.isStudying)
        {
            bool isCaseDone = false;

            // isCaseDone becomes true only when the next case entity exists and its name is empty
            // or whitespace. With no next entity it stays false, and no time passes.
            if (nextCaseController.currentCaseEntity != null)
            {
            
                if (nextCaseController.currentCaseEntity.CaseName.Trim() == string.Empty)
                {
                    isCaseDone = true;
                }
            }
            
            // The single & evaluates both sides, so currentCaseEntity is read even when isCaseDone
            // is false. When the current case has a name, its remaining time decides; otherwise
            // the next case's does.
            if (currentCaseController.currentCaseEntity.CaseName.Trim() != string.Empty
                & isCaseDone)
            {
                if (currentCaseController.HasRemainingTime())
                {
                    isTimewarpActive = true;
                    StartCoroutine(nameof(PassTime));
                }
                else
                {
                    Debug.Log("No remaining Time");
                }
            } 
            else if (isCaseDone)
            {
                if (nextCaseController.HasRemainingTime())
                {
                    isTimewarpActive = true;
                    StartCoroutine(nameof(PassTime));
                }
                else
                {
                    Debug.Log("No remaining Time");
                }
            }
        }
    }

    private void AnimMain()
    {
        FF1.gameObject.SetActive(true);
        FF2.gameObject.SetActive(true);
        
        FF1.color = new Color(1, 1, 1, 1);
        // Both icons start at opposite alphas and use the same 0.25 s ping-pong, so they
        // alternate: while FF1 fades from 1 to 0.5, FF2 rises from 0.5 to 1.
        FF2.color = new Color(1, 1, 1, .5f);

        FF1TweenBase = Tween.Color(FF1, new Color(1, 1, 1, .5f), .25f, 0, Tween.EaseLinear, Tween.LoopType.PingPong);
        FF2TweenBase = Tween.Color(FF2, new Color(1, 1, 1, 1), .25f, 0, Tween.EaseLinear, Tween.LoopType.PingPong);
    }

    private void SetTimeScale(float f)
    {
        Time.timeScale = f;
        currentSpeed = f;
    }

    // increases time by 1 minute per (maxSpeed - 1.5) / timeScale ^ 2 seconds
    IEnumerator PassTime()
    {
        while (isTimewarpActive)
        {
            Debug.Log("Pass Time");
            // WaitForSeconds counts scaled time. For example, maxSpeed 4 and currentSpeed 4 give
            // 2.5 / 16 = 0.15625 scaled seconds, about 0.039 real seconds per added minute. The
            // delay is computed once per loop, so a speed change applies from the next minute.
            yield return new WaitForSeconds((maxSpeed - 1.5f) / Mathf.Pow(currentSpeed, 2));
            tManagement.AddMinutes(1);
        }
    }
}
