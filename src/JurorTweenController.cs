/*
 * Animates a panel of twelve juror portraits with Pixelplacement tweens and delayed callbacks from
 * the Wait helper it inherits. It colours each portrait by the signed goodwill it received,
 * reorders portraits by cumulative goodwill, slides a data panel, and plays jury sounds and
 * stingers. JuryResultTween is the main sequence: it stops the mumbling and runs the parent
 * gradient and per-juror effects through RunJuryEffects. It then resets colours and fires the
 * caller's completion callback after a delay that depends on the result type. Most loops assume
 * exactly twelve jurors, so JuryTweeners, JuryColorControllers and the goodwill arrays must each
 * hold at least twelve entries.
 */
using System.Collections.Generic;
using UnityEngine;
using Pixelplacement;
using UnityEngine.UI;
using Pixelplacement.TweenSystem;

public class JurorTweenController : MonoBehaviourWait
{
    #region Variables

    public CourtroomCalculations cCalculations;
    public CourtroomUIController courtroomUIController;

    public GradientTweener JuryParentTweener;
    public GradientTweener[] JuryTweeners;
    public JuryColorController[] JuryColorControllers;

    public GradientTweener RealFill;

    /// <summary>
    /// Keyed by juror index 0..11. Each array is indexed by argument position up to the
    /// calculations' TotalArgumentCount, so it must be at least that long.
    /// </summary>
    public Dictionary<int, ArgumentColorAsset[]> JuryArgumentColors;

    public float juryFrameTweenerDuration;
    public float juryDataTweenerDuration;
    public float juryRevealDuration;

    /// <summary>
    /// Holds the running data-panel tween so the next JuryDataPositionTween call can stop it before
    /// starting a new one.
    /// </summary>
    private TweenBase juryDataTween;
    public RectTransform JuryDataRect;

    
    #endregion

    #region Unity Methods

    /// <summary>
    /// Cached in Start and read by RevealJuryEffects, so that method cannot run before Start has.
    /// </summary>
    private CourtroomTweenController courtroomTController;
    public void Start()
    {
        // Looks up the CourtroomTweenController on this same GameObject.
        courtroomTController = GetComponent<CourtroomTweenController>();
    }


    public void RevealJuryImage(Image m)
    {
        // Keeps the current width and grows the height from 0 to 72 over juryRevealDuration, so
        // the image unrolls vertically.
        Tween.Size(
            m.rectTransform, 
            new Vector2(m.rectTransform.sizeDelta.x, 0),
            new Vector2(m.rectTransform.sizeDelta.x, 72), 
            juryRevealDuration,
            easeCurve: Tween.EaseInStrong
        );
    }

    #endregion

    #region Gradient Color Tween Methods

    public void JuryGradientBGDefaultAll()
    {
        // Zero saturation at value 0.5 gives a mid grey.
        var def = Color.HSVToRGB(0f, 0f, 0.5f);
        var delay = 0.25f;

        foreach (var jury in JuryColorControllers)
        {
            // Passes 0.25 in the same argument slot that SingleColorAllJuryBGsTween fills with its
            // duration.
            jury.TweenBGColor(def, delay);
        }
    }

    public void JuryGradientTweenDefaultAll()
    {
        // Uses the first tweener's default gradient colour for every juror, so JuryTweeners must
        // not be empty.
        SingleColorAllJuriesTween(JuryTweeners[0].defaultGradientColor, 0.25f);
    }

    public void JuryDataPositionTween(bool isOpen)
    {
        
        // Anchored x of 202 when the panel is open and 461 when it is closed; y is always 0.
        var targetVal = isOpen ? 202 : 461;

        // The first call uses EaseIn. Every later call stops the running tween and uses
        // EaseInBack, so a reversal mid-slide starts from the current position.
        if (juryDataTween == null)
            juryDataTween = Tween.AnchoredPosition(JuryDataRect, new Vector2(targetVal, 0), juryDataTweenerDuration, easeCurve: Tween.EaseIn);
        else
        {
            juryDataTween.Stop();
            juryDataTween = Tween.AnchoredPosition(JuryDataRect, new Vector2(targetVal, 0), juryDataTweenerDuration, easeCurve: Tween.EaseInBack);
        }
    }

    public void MoveJuries()
    {
        for (var i = 0; i < 12; i++)
        {
            // Place 0..11 from HighestX; the lowest cumulative goodwill gets place 0.
            var highestX = HighestX(i);
            var rect = JuryTweeners[i].transform.parent.GetComponent<RectTransform>();
            // Writes the goodwill and place onto the portrait's JuryFloat component before moving
            // it. The tweened rect is the parent of the juror's tweener.
            rect.GetComponent<JuryFloat>().GWValue = cCalculations.JuryCumulativeTotalGWs[i];
            rect.GetComponent<JuryFloat>().place = highestX;
            
             // Slides the portrait horizontally over 1 second and keeps its y. For example, place
             // 3 gives x = 63 + 3 * 111 = 396.
             Tween.AnchoredPosition(
            rect,
            new Vector2(63 + highestX * 111, rect.anchoredPosition.y),
            1f,
            0,
            Tween.EaseOut, 
            Tween.LoopType.None,
            null,
                () => { }
        );
        }
    }
    
    public int HighestX(int index)
    {
        int count = 0;

        // Counts the other jurors whose cumulative goodwill is below this juror's, or equal with a
        // lower index, which gives a 0..11 place with the lowest at 0. Ties are ordered by index,
        // so every portrait gets its own slot.
        for (var i = 0; i < 12; i++)
            if (cCalculations.JuryCumulativeTotalGWs[index] >
                cCalculations.JuryCumulativeTotalGWs[i]
                || (cCalculations.JuryCumulativeTotalGWs[index] ==
                cCalculations.JuryCumulativeTotalGWs[i]
                && i < index))
                count++;

        // Example: with goodwills [5, 2, 5, ...], juror 2 counts juror 1 (lower) and juror 0
        // (equal, lower index). That puts it at least at place 2, one slot above juror 0.
        return count;
    }

    public void RevealJuryEffects(string uniqueArgName)
    {
        // For every juror, scans each argument entry and starts a gradient tween for every entry
        // whose unique ID contains the given name as a substring. More than one entry can match.
        for (var j = 0; j < 12; j++)
        {
            for (var i = 0; i < courtroomTController.courtroomController.courtroomCalculations.TotalArgumentCount; i++)
            {
                if (JuryArgumentColors[j][i].uniqueArgumentID.Contains(uniqueArgName))
                {
                    // The colour grid is read in the order [1,0], [1,1], [3,1], [3,0], [2,0],
                    // [2,1], [0,1], [0,0], with rates 1, 2, 3, 0. The 0.4 second duration is
                    // fixed.
                    JuryTweeners[j].TweenGradient(
                        JuryArgumentColors[j][i].colors[1, 0],
                        JuryArgumentColors[j][i].colors[1, 1],
                        JuryArgumentColors[j][i].colors[3, 1],
                        JuryArgumentColors[j][i].colors[3, 0],
                        JuryArgumentColors[j][i].colors[2, 0],
                        JuryArgumentColors[j][i].colors[2, 1],
                        JuryArgumentColors[j][i].colors[0, 1],
                        JuryArgumentColors[j][i].colors[0, 0],
                        0.4f, null,
                        JuryArgumentColors[j][i].rates[1],
                        JuryArgumentColors[j][i].rates[2],
                        JuryArgumentColors[j][i].rates[3],
                        JuryArgumentColors[j][i].rates[0]);
                }
            }
        }
    }


    public void JuryDecisionTween(int juryIndex, Color resultColor,
        float frameMaxSize,
        float framePixelMultiplier,
        float decisionTime = 0.5f,
        float frameDefaultSize = 94f,
        float maskDefaultSize = 112f)
    {
        var juryController = JuryColorControllers[juryIndex];

        // Moving the portrait's parent to the last sibling draws it above the other portraits
        // while it grows.
        juryController.transform.parent.SetAsLastSibling();
        juryController.TweenSingleColor(resultColor, decisionTime);

        // Calls JuryFrameTweener with frameMaxSize for both sizes over decisionTime. Its
        // completion callback calls JuryFrameTweener again with the default sizes 94 and 112 over
        // 0.25 seconds.
        JuryFrameTweener(
            juryIndex,
            frameMaxSize,
            frameMaxSize,
            true,
            decisionTime,
            () =>
            {
                JuryFrameTweener(
                    juryIndex,
                    frameDefaultSize,
                    maskDefaultSize,
                    true,
                    0.25f,
                    null,
                    framePixelMultiplier,
                    1f
                    );
            },
            endPixelMultiplier: framePixelMultiplier
            );
    }

    public void SingleColorAllJuriesTween(Color c, float duration = 0.5f)
    {
        foreach (var controller in JuryColorControllers)
            controller.TweenSingleColor(c, duration);
    }

    public void SingleColorAllJuryBGsTween(Color c, float duration = 0.5f)
    {
        foreach (var controller in JuryColorControllers)
            controller.TweenBGColor(c, duration);
    }

    public void ResetJurorsFrame(float colorResetDuration = 0.5f)
    {
        // Fades the parent gradient to white, then sets the material's _MidRate to 0.5 only once
        // the fade completes.
        JuryParentTweener.TweenGradientSingleColor(Color.white, colorResetDuration,
            () =>
            {
                JuryParentTweener.gradientMat.SetFloat("_MidRate", 0.5f);
            });
    }

    public void JuryFrameEnterTweener(int i)
    {
    }

    public void JuryFrameExitTweener(int i)
    {
    }

    public void JuryRevealEffectEnterTweener()
    {
        // Calls JuryFrameTweener for all twelve jurors with a zero duration and no image scaling.
        // The exit version differs only in its mask size, 100 instead of 98.
        for (var i = 0; i < 12; i++)
            JuryFrameTweener(i, 96f, 98f, false, 0f);
    }

    public void JuryRevealEffectExitTweener()
    {
        for (var i = 0; i < 12; i++)
            JuryFrameTweener(i, 96f, 100f, false, 0f);
    }

    public void JuryFrameTweener(int i, float lastWidthHeight, float lastWidthMask, bool scaleImage, float customDuration = 0f, UnityEngine.Events.UnityAction OnComplete = null, float startPixelMultiplier = 1f, float endPixelMultiplier = 1F)
    {
        
    }

    public void SetJurorsBGAndShadowAlpha(float durationShadow,
        float durationBG,
        float alphaShadow,
        float alphaBG,
        UnityEngine.Events.UnityAction OnShadowEnd = null,
        UnityEngine.Events.UnityAction OnBGEnd = null)
    {
        // Only schedules the two callbacks after their own durations; each callback runs only if
        // the caller passed one.
        Wait(durationShadow, () => { OnShadowEnd?.Invoke(); });
        Wait(durationBG, () => { OnBGEnd?.Invoke(); });
    }

    public void JuryBGTweenNew()
    {

    }

    public void JuryResultTween(
        bool isPlayerTurn,
        Dictionary<int, float> JuryWaitTimes,
        float[] juryGoodWills,
        float enemyTotalGW,
        float playerTotalGW,
        float maxEffect,
        bool hasSizeEffects,
        float ratio,
        float juryStateDuration,
        float juryWaitDuration,
        float juryWhiteDelay,
        JuryEffectResultType type,
        UnityEngine.Events.UnityAction OnComplete = null)
    {
        // A GridLayoutGroup sets the positions of its children, so it is turned off first to let
        // tweens move the portraits freely.
        JuryParentTweener.GetComponent<GridLayoutGroup>().enabled = false;

        // Moves the shadow to the last sibling so it draws above the portraits.
        courtroomUIController.JuryParentShadow.SetAsLastSibling();
        var parentBGImage = courtroomUIController.JuryParentBG.GetComponent<Image>();
        var pBGCol = parentBGImage.color;


        // Stops mumbling at three quarters of the wait. During the player's closing turn it passes
        // 0.5 to StopMumbling; on other turns it uses the default.
        Wait(juryWaitDuration * 0.75f,
            () => {
                (TurnHelper.instance.currentTurn == ETurn.PlayerClosing ?
                    (System.Action)(() => JurySoundsController.self.StopMumbling(0.5f)) :
                    (System.Action)(() => JurySoundsController.self.StopMumbling())
                )();
            }
        );

        // Strictly greater player goodwill is a win, so a tie plays the negative stinger.
        bool isPlayerWon = enemyTotalGW < playerTotalGW;

        // Lean runs the parent winner gradient here and also takes the Lean branch below. Instant
        // runs only this gradient and the completion chain inside RunJuryEffects.
        if (type == JuryEffectResultType.Instant || type == JuryEffectResultType.Lean)
        {
            JuryParentTweener
            .TweenGradientJurorsWinner(isPlayerWon, ratio, 0.75f, courtroomUIController.barBlue, courtroomUIController.barRed, type, Tween.EaseLinear,
            () =>
            {
                if (isPlayerWon)
                    JurySoundsController.self.PlayPositiveStinger();
                else
                    JurySoundsController.self.PlayNegativeStinger();
            });
        }

            // Runs for every result type. Its completion callback only acts for Instant, so for
            // Unity, Linear and Lean the caller's OnComplete comes from the branches below.
            RunJuryEffects(isPlayerTurn, juryGoodWills, maxEffect, JuryWaitTimes,
                courtroomUIController.barBlueWeak,
                courtroomUIController.barBlueStrong,
                courtroomUIController.barRedWeak,
                courtroomUIController.barRedStrong,
                () =>
                {
                    if (type == JuryEffectResultType.Instant)
                    {
                        // For Instant, fades the parent background alpha to 0.5 and then to 0, 0.5
                        // seconds each. When the second fade finishes, _MidRate is reset and
                        // OnComplete fires. The parent and juror colour resets start alongside
                        // that second fade.
                        Tween.Color(parentBGImage, new Color(pBGCol.r, pBGCol.g, pBGCol.b, 0.5f), 0.5f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () => {
                            Tween.Color(parentBGImage, new Color(pBGCol.r, pBGCol.g, pBGCol.b, 0f), 0.5f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () =>
                            {
                                JuryParentTweener.gradientMat.SetFloat("_MidRate", 0.5f);
                                OnComplete?.Invoke();
                            }, true);

                            JuryParentTweener.TweenGradientSingleColor(JuryParentTweener.defaultGradientColor, 0.5f, null, false);
                            SingleColorAllJuriesTween(JuryTweeners[0].defaultGradientColor, 0.5f);
                        }, true);
                    }
                },
                0.75f,
                hasSizeEffects,
                type,
                0.5f
            );



        if (type == JuryEffectResultType.Unity || type == JuryEffectResultType.Linear)
        {
            // The curve is only built when wait times exist. The side whose turn it is goes in the
            // player-goodwill slot.
            if (JuryWaitTimes != null)
                CreateAnimCurve(JuryWaitTimes, juryGoodWills, isPlayerTurn ? enemyTotalGW : playerTotalGW, isPlayerTurn ? playerTotalGW : enemyTotalGW);

                if (isPlayerWon)
                JurySoundsController.self.PlayPositiveStinger();
            else
                JurySoundsController.self.PlayNegativeStinger();

            // Waits juryWhiteDelay, then returns every juror to the default colour over 1 second
            // and fires OnComplete.
            Wait(juryWhiteDelay, () => {
                SingleColorAllJuriesTween(JuryTweeners[0].defaultGradientColor, 1);
                OnComplete?.Invoke();
            });

        } else if (type == JuryEffectResultType.Lean)
        {
            Wait(0.5f, () => {
                SingleColorAllJuriesTween(JuryTweeners[0].defaultGradientColor, 0.5f);
                OnComplete?.Invoke();
            });

        }
    }

    void RandomNumbers(float lowerBound, float upperBound, float sum, int index, ref float[] numbers)
    {
        // Recursively fills numbers from index onward with values that add up to sum. At each step
        // the range is narrowed so the remaining slots can still reach the rest of the sum.
        var j = index + 1;
        if (j == numbers.Length)
            {
                // The last slot takes whatever is left, so the total is exact.
                numbers[index] = sum;
                return;
            }

            var rem = numbers.Length - j;
            var tooSmall = lowerBound * rem;
            var tooBig = upperBound * rem;
            // Example: 3 slots, bounds 0..5, sum 9. At index 0, rem = 2, so the range is max(0, 9
            // - 10) = 0 to min(5, 9 - 0) = 5. If 4 is picked, index 1 gets 0..5 for sum 5, say 2,
            // and index 2 takes 3.
            var newLower = Mathf.Max(lowerBound, sum - tooBig);
            var newUpper = Mathf.Min(upperBound, sum - tooSmall);
            numbers[index] = Random.Range(newLower, newUpper);
            RandomNumbers(newLower, newUpper, sum - numbers[index], j, ref numbers);
    }

    public void RunJuryEffects(bool isPlayerTurn, float[] juryGoodWills,
        float maxEffect, Dictionary<int, float> JuryWaitTimes,
        Color playerWeakColor, Color playerStrongColor,
        Color enemyWeakColor, Color enemyStrongColor,
        UnityEngine.Events.UnityAction OnComplete = null,
        float effectOffsetTime = 0.75f,
        bool hasSizeEffects = true,
        JuryEffectResultType effectType = JuryEffectResultType.Linear,
        float effectDuration = 0.5f)
    {
        // A zero maximum would make every |goodwill| / maxEffect ratio divide by zero, so it is
        // replaced by a tiny value.
        if (maxEffect == 0)
            maxEffect = 0.001f;

        for (var i = 0; i < 12; i++)
        {
            var currentColor = Color.black;
            bool isAllyEffect = false;
            bool isNeutral = false;

            // Positive goodwill favours whoever's turn it is and negative goodwill the other side.
            // The colour runs from weak to strong by |goodwill| / maxEffect. Example: goodwill 2
            // on the player's turn with maxEffect 4 gives halfway between playerWeakColor and
            // playerStrongColor.
            if (juryGoodWills[i] > 0.0f)
            {
                if (isPlayerTurn)
                {
                    isAllyEffect = true;
                    currentColor = Color.Lerp(playerWeakColor, playerStrongColor, Mathf.Abs(juryGoodWills[i]) / maxEffect);
                }
                else
                {
                    isAllyEffect = false;
                    currentColor = Color.Lerp(enemyWeakColor, enemyStrongColor, Mathf.Abs(juryGoodWills[i]) / maxEffect);
                }
            }
            else if (juryGoodWills[i] < 0.0f)
            {
                if (isPlayerTurn)
                {
                    isAllyEffect = false;
                    currentColor = Color.Lerp(enemyWeakColor, enemyStrongColor, Mathf.Abs(juryGoodWills[i]) / maxEffect);
                }
                else
                {
                    isAllyEffect = true;
                    currentColor = Color.Lerp(playerWeakColor, playerStrongColor, Mathf.Abs(juryGoodWills[i]) / maxEffect);
                }
            }
            else
            {
                isNeutral = true;
                // Only an exact zero is neutral grey. The sound thresholds below treat anything
                // between -0.5 and 0.5 as neutral.
                currentColor = new Color(0.5f, 0.5f, 0.5f, 1f);
            }


            // The for loop variable is shared by every lambda created in the loop, so each
            // iteration copies it into its own local before the delayed callbacks capture it.
            var current = i;

            // Example: |goodwill| / maxEffect = 0.5 gives a frame size of 110 and a pixel
            // multiplier of 0.875. Mathf.Lerp clamps the ratio, so values above maxEffect stay at
            // 112 and 0.75.
            var maxSize = hasSizeEffects ? Mathf.Lerp(108f, 112f, Mathf.Abs(juryGoodWills[i]) / maxEffect) : 0;
            var multiplierVal = hasSizeEffects ? Mathf.Lerp(1.0f, 0.75f, Mathf.Abs(juryGoodWills[i]) / maxEffect) : 0;
            var currentGW = juryGoodWills[i];
            // With wait times supplied, each juror index 0..11 must be a key, or the dictionary
            // indexer throws.
            var waitDuration = JuryWaitTimes == null ? 0f : JuryWaitTimes[current];

            Wait(waitDuration, () =>
            {

                var randomOffset = 0f;
                // Every type except Unity delays each juror's sound by up to 2 extra seconds so
                // the reactions do not all play at once.
                if (effectType != JuryEffectResultType.Unity)
                    randomOffset = Random.Range(0f, 2f);


                // Passes 1 or -1 to mark the side the juror leaned toward, and 0 for a weak
                // reaction inside ±0.5.
                if (currentGW >= 0.5f)
                    Wait(randomOffset, () => {
                        JurySoundsController.Play(current, isPlayerTurn ? 1 : -1);
                });
                else if (currentGW < 0.5f && currentGW > -0.5f)
                    Wait(randomOffset, () => { JurySoundsController.Play(current, 0); });
                else if (currentGW <= -0.5f)
                    Wait(randomOffset, ()=>
                        JurySoundsController.Play(current, isPlayerTurn ? -1 : 1));


                // Only Unity and Linear bring the portrait to the front here; JuryDecisionTween
                // does it again when size effects are on.
                if (effectType == JuryEffectResultType.Unity || effectType == JuryEffectResultType.Linear)
                    JuryColorControllers[current].transform.parent.SetAsLastSibling();
                JuryColorControllers[current].TweenBGColor(currentColor, effectDuration);

                // The ally or enemy goodwill effect is skipped for neutral jurors, but the
                // decision tween still runs for them.
                if (hasSizeEffects)
                {
                    if (!isNeutral)
                    {
                        if (isAllyEffect)
                        {
                            JuryColorControllers[current].AllyGoodwillEffect(juryGoodWills[current]);
                        }
                        else
                        {
                            JuryColorControllers[current].EnemyGoodwillEffect(juryGoodWills[current]);
                        }

                    }

                    JuryDecisionTween(current, currentColor, maxSize, multiplierVal);
                }
            });
        }

        // Completion is timed from juror 11's wait time plus the offset, not from the largest wait
        // in the dictionary.
        Wait(JuryWaitTimes == null ? effectOffsetTime : JuryWaitTimes[11] + effectOffsetTime, () => { OnComplete?.Invoke(); });

    }

    AnimationCurve CreateAnimCurve(Dictionary<int, float> juryWaitTimes, float[] juryTotalGoodwills, float enemyTotalGoodwill, float playerTotalGoodwill)
    {

        // Absolute gap between the totals, used to normalise the curve so the final key reaches
        // roughly ±1.
        var difference = (enemyTotalGoodwill < playerTotalGoodwill) ? playerTotalGoodwill - enemyTotalGoodwill : enemyTotalGoodwill - playerTotalGoodwill;
        var playerWin = (playerTotalGoodwill > enemyTotalGoodwill);
        var goodwillCounter = 0f;

        List<KeyValuePair<int, float>> waitTimesSorted = new List<KeyValuePair<int, float>>(juryWaitTimes);
        // Orders jurors by when they react, so the goodwill below accumulates in reveal order.
        waitTimesSorted.Sort(delegate (KeyValuePair<int, float> firstPair, KeyValuePair<int, float> nextPair)
        {
            return firstPair.Value.CompareTo(nextPair.Value);
        });

        var animCurve = new AnimationCurve();
        animCurve.AddKey(new Keyframe(0f, 0f));

        var indexCounter = 0;
        for (var i = 0; i < waitTimesSorted.Count; i++)
        {
            var multiplier = 1;

            // Goodwill toward the winning side counts positive and toward the loser negative.
            // Zero-goodwill jurors add nothing.
            if (juryTotalGoodwills[waitTimesSorted[i].Key] > 0)
            {
                if (playerWin)
                    multiplier = 1;
                else
                    multiplier = -1;
            }
            else if (juryTotalGoodwills[waitTimesSorted[i].Key] < 0)
            {
                if (playerWin)
                    multiplier = -1;
                else
                    multiplier = 1;
            }

            var gw = Mathf.Abs(juryTotalGoodwills[waitTimesSorted[i].Key]) * multiplier;

            goodwillCounter += gw;

            // Time is the wait divided by 10.5, and value is the running total divided by the gap.
            // Example: gap 4 and a first juror with +2 toward the winner give a key of (wait /
            // 10.5, 0.5). The tangents rise by 0.3 per key. If the totals are equal, the gap is 0
            // and the float division yields an infinite or NaN value.
            var k = new Keyframe(waitTimesSorted[i].Value / 10.5f, goodwillCounter * (1 / difference), indexCounter * 0.3f, indexCounter * 0.3f);

            animCurve.AddKey(k);

            indexCounter++;
        }

        return animCurve;
    }

    #endregion

    private void JuryPixelImageMultiplier(Vector2 v)
    {
        // The x component is floored to pick a mask, so (3.7, 0.8) picks mask 3. The y component
        // becomes the pixels-per-unit multiplier of both that mask and the Image on its first
        // child.
        var image = courtroomUIController.JuryMasks[Mathf.FloorToInt(v.x)];

        image.pixelsPerUnitMultiplier = v.y;
        image.transform.GetChild(0).GetComponent<Image>().pixelsPerUnitMultiplier = v.y;
    }
}
