/*
 * Drives the look of one juror card in a courtroom view. It tints five moral icons from scores in
 * cCalculations, writes agree and convert odds and a goodwill range into courtroomUIController's
 * text fields, and plays particle bursts sized by goodwill. A set of click handlers applies one
 * effect at a time to the card, spends or refunds one charge from the static
 * HexagonUIController.RemainingCharge, and records the active effect in juryClickState. Several
 * effects also reach the neighbouring juror cards, found by sibling position under the jurors'
 * graphic raycaster, and move their silhouettes or frames. ResetClick undoes the current effect
 * and returns to NONE, and Update sends mouse clicks to the handlers only on the card whose name
 * sits in the static JuryTransformName.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Pixelplacement;
using Pixelplacement.TweenSystem;
using System;

/// <summary>
/// Lives on the first child of a juror frame. transform.parent must carry a JuryFloat, and it is
/// the object the hawk-eye effects scale. Neighbouring cards are reached as child 0 of their
/// frames, so every frame under the raycaster's transform needs this component on its first child
/// for the neighbour effects to work.
/// </summary>
public class JuryColorController : MonoBehaviour
{
    public CourtroomUIController courtroomUIController;
    public CourtroomCalculations cCalculations;
    public CommodoreSprite cSprite;
    /// <summary>
    /// Static, so one value is shared by every card. SetJuryTransformName stores a name here and
    /// RemoveJuryTransformName clears it to empty. Update compares it with each card's own
    /// transform.name, so juror objects need distinct names for a click to reach just one card.
    /// </summary>
    public static string JuryTransformName;
    /// <summary>
    /// Index of this juror in both cCalculations.JuryMorals and cCalculations.juryProbs.
    /// </summary>
    public int juryIndex;

    /// <summary>
    /// Effect currently applied to this card; NONE means the card holds no charge. Each click
    /// handler reads it to decide whether to spend, move or refund a charge. ResetClick reads it to
    /// know which visuals to undo before setting it back to NONE.
    /// </summary>
    public JURY_CLICK_STATE juryClickState;
    public Image careImg, fairnessImg, loyaltyImg;
    public Image[] authorityImg;
    public Image sanctityImg;
    public Image bgImg;

    public Image profilePic;
    public Image silhouettePic;
    public Image silhouettePicRight;
    
    /// <summary>
    /// Each handle keeps the last tween started on one target, so a new tween on that target can
    /// stop the old one first. Without the Stop calls, two tweens would write the same colour or
    /// size on every frame.
    /// </summary>
    TweenBase careTweenBase, careSizeTweenBase;
    TweenBase fairnessTweenBase, fairnessSizeTweenBase;
    TweenBase loyaltyTweenBase, loyaltySizeTweenBase;
    TweenBase authorityTweenBase, authoritySizeTweenBase;
    TweenBase authorityTweenBase2, authoritySizeTweenBase2;
    TweenBase sanctityTweenBase, sanctitySizeTweenBase;
    /// <summary>
    /// Holds whichever colour tween the active click effect started. Besides bgImg it may hold the
    /// profilePic tween from ShamingClick or BigDataClick. Because of this, ResetClick's Stop on it
    /// also halts those portrait tweens before the portrait is set back to white.
    /// </summary>
    TweenBase bgTweenBase;
    /// <summary>
    /// Scale tween on transform.parent used by the two hawk-eye effects.
    /// </summary>
    TweenBase scaleTweenBase;
    /// <summary>
    /// Fade tween on the main hexagon image shared through HexagonUIController.instance. Both
    /// UpdateMoralColors and ExitMoralColoring write it, so the newer fade can stop the older one.
    /// </summary>
    TweenBase mainHexContentTweener;

    /// <summary>
    /// Silhouette slide tweens indexed by a juror's JuryFloat.index, so a slide on a neighbour's
    /// silhouette started from one card can be stopped from another. Awake sizes them at 12.
    /// </summary>
    TweenBase[] silhouetteTweenerLeft;
    TweenBase[] silhouetteTweenerRight;

    /// <summary>
    /// Frame slide tweens for the lobby effect, indexed the same way as the silhouette arrays.
    /// </summary>
    TweenBase[] juryFrameTweenerLeft;
    TweenBase[] juryFrameTweenerRight;

    /// <summary>
    /// Start and end colours of each effect's looping background pulse. The ally pair is also
    /// handed to the wave effect in PhishingClick.
    /// </summary>
    public Color AllyClickColorStart, AllyClickColorEnd;
    public Color EnemyClickColorStart, EnemyClickColorEnd;
    public Color CharismaClickColorStart, CharismaClickColorEnd;
    public Color EnduranceClickColorStart, EnduranceClickColorEnd;
    public Color HackColorStart, HackColorEnd;

    /// <summary>
    /// Three particle systems per side. AllyGoodwillEffect and EnemyGoodwillEffect loop over
    /// indices 0 to 2, so each array needs at least three entries.
    /// </summary>
    public ParticleSystem[] AllyParticles;
    public ParticleSystem[] EnemyParticles;

    /// <summary>
    /// Sizes the four tweener arrays at 12 entries. Every index used with them must be 0 to 11, and
    /// 12 or more throws IndexOutOfRangeException.
    /// </summary>
    private void Awake()
    {
        silhouetteTweenerLeft = new TweenBase[12];
        silhouetteTweenerRight = new TweenBase[12];

        juryFrameTweenerLeft = new TweenBase[12];
        juryFrameTweenerRight = new TweenBase[12];
    }

    /// <summary>
    /// Starts a linear colour tween on the icon named by moral: "care", "fairness", "loyalty",
    /// "authority" or "sanctity". It first stops that icon's previous tween, so the new tween picks
    /// up from the current colour. Any other string, including a different letter case, matches no
    /// branch, nothing moves, and onComplete never runs.
    /// </summary>
    public void TweenMoralColor(string moral, Color c, float duration = 0.5f, UnityAction onComplete = null)
    {
        if (moral == "care")
        {
            if (careTweenBase != null)
            {
                careTweenBase.Stop();
            }

            // The wrapper lambda lets a null onComplete pass safely through the ?. call when the
            // tween finishes.
            careTweenBase = Tween.Color(careImg, c, duration, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () =>
            {
                onComplete?.Invoke();
                return;
            }, true);
        }
        else if (moral == "fairness")
        {
            if (fairnessTweenBase != null)
            {
                fairnessTweenBase.Stop();
            }

            fairnessTweenBase = Tween.Color(fairnessImg, c, duration, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () =>
            {
                onComplete?.Invoke();
                return;
            }, true);
        }
        else if (moral == "loyalty")
        {
            if (loyaltyTweenBase != null)
            {
                loyaltyTweenBase.Stop();
            }

            loyaltyTweenBase = Tween.Color(loyaltyImg, c, duration, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () =>
            {
                onComplete?.Invoke();
                return;
            }, true);
        }
        else if (moral == "authority")
        {
            if (authorityTweenBase != null)
            {
                authorityTweenBase.Stop();
            }
            if (authorityTweenBase2 != null)
            {
                authorityTweenBase2.Stop();
            }

            // Authority has two images tweened together with the same duration. Only the second
            // tween carries the callback, so onComplete fires once rather than twice.
            authorityTweenBase = Tween.Color(authorityImg[0], c, duration, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
            authorityTweenBase2 = Tween.Color(authorityImg[1], c, duration, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () =>
            {
                onComplete?.Invoke();
                return;
            }, true);
        }
        else if (moral == "sanctity")
        {
            if (sanctityTweenBase != null)
            {
                sanctityTweenBase.Stop();
            }

            sanctityTweenBase = Tween.Color(sanctityImg, c, duration, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () =>
            {
                onComplete?.Invoke();
                return;
            }, true);
        }
    }

    /// <summary>
    /// Colours only the background; it hands the call straight to TweenBGColor.
    /// </summary>
    public void TweenSingleColor(Color c, float duration = 0.5f, UnityAction OnComplete = null)
    {
        TweenBGColor(c, duration, OnComplete);
    }

    /// <summary>
    /// Replaces any running background tween, including a looping click pulse, with a one-shot
    /// linear tween to c. OnComplete runs when that tween ends, and it does not run if a later call
    /// stops the tween first.
    /// </summary>
    public void TweenBGColor(Color c, float duration = 0.5f, UnityAction OnComplete = null)
    {
        if (bgTweenBase != null)
        {
            bgTweenBase.Stop();
        }

        bgTweenBase = Tween.Color(bgImg, c, duration, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () =>
        {
            OnComplete?.Invoke();
            return;
        }, true);
    }

    /// <summary>
    /// Shows this juror's known moral scores on the icons. Each score stays grey unless the player
    /// knows it and it is non-zero. A positive score picks hexagonGreens and a negative one picks
    /// hexagonReds, at index RoundToInt(|score| / 0.5). Example: Care 1.2 gives 2.4, so greens[2];
    /// Loyalty -0.8 gives 1.6, so reds[2]. The arrays must reach the largest magnitude divided by
    /// 0.5.
    /// </summary>
    public void UpdateMoralColors()
    {
        // Zero saturation at value 0.5 gives middle grey (0.5, 0.5, 0.5). Every icon uses it when
        // its score is unknown or exactly zero.
        Color col = Color.HSVToRGB(0f, 0f, 0.5f);

        Color careColor = col, fairColor = col, authColor = col, loyalColor = col, sancColor = col;

        if (cCalculations.JuryMorals[juryIndex].AuthKnownToPlayer)
        {
            if (cCalculations.JuryMorals[juryIndex].Authority > 0)
            {
                // Mathf.RoundToInt rounds halves to the even integer. A score of 0.25 gives 0.5,
                // which becomes index 0, while 0.75 gives 1.5, which becomes index 2.
                authColor = HexagonUIController.instance.hexagonGreens[Mathf.RoundToInt(cCalculations.JuryMorals[juryIndex].Authority / 0.5f)];
            }
            else if (cCalculations.JuryMorals[juryIndex].Authority < 0)
            {
                authColor = HexagonUIController.instance.hexagonReds[Mathf.RoundToInt(-cCalculations.JuryMorals[juryIndex].Authority / 0.5f)];
            }
        }

        if (cCalculations.JuryMorals[juryIndex].CareKnownToPlayer)
        {
            if (cCalculations.JuryMorals[juryIndex].Care > 0)
            {
                careColor = HexagonUIController.instance.hexagonGreens[Mathf.RoundToInt(cCalculations.JuryMorals[juryIndex].Care / 0.5f)];
            }
            else if (cCalculations.JuryMorals[juryIndex].Care < 0)
            {
                careColor = HexagonUIController.instance.hexagonReds[Mathf.RoundToInt(-cCalculations.JuryMorals[juryIndex].Care / 0.5f)];
            }
        }

        if (cCalculations.JuryMorals[juryIndex].FairnessKnownToPlayer)
        {
            if (cCalculations.JuryMorals[juryIndex].Fairness > 0)
            {
                fairColor = HexagonUIController.instance.hexagonGreens[Mathf.RoundToInt(cCalculations.JuryMorals[juryIndex].Fairness / 0.5f)];
            }
            else if (cCalculations.JuryMorals[juryIndex].Fairness < 0)
            {
                fairColor = HexagonUIController.instance.hexagonReds[Mathf.RoundToInt(-cCalculations.JuryMorals[juryIndex].Fairness / 0.5f)];
            }
        }

        if (cCalculations.JuryMorals[juryIndex].LoyaltyKnownToPlayer)
        {
            if (cCalculations.JuryMorals[juryIndex].Loyalty > 0)
            {
                loyalColor = HexagonUIController.instance.hexagonGreens[Mathf.RoundToInt(cCalculations.JuryMorals[juryIndex].Loyalty / 0.5f)];
            }
            else if (cCalculations.JuryMorals[juryIndex].Loyalty < 0)
            {
                loyalColor = HexagonUIController.instance.hexagonReds[Mathf.RoundToInt(-cCalculations.JuryMorals[juryIndex].Loyalty / 0.5f)];
            }
        }

        if (cCalculations.JuryMorals[juryIndex].SanctityKnownToPlayer)
        {
            if (cCalculations.JuryMorals[juryIndex].Sanctity > 0)
            {
                sancColor = HexagonUIController.instance.hexagonGreens[Mathf.RoundToInt(cCalculations.JuryMorals[juryIndex].Sanctity / 0.5f)];
            }
            else if (cCalculations.JuryMorals[juryIndex].Sanctity < 0)
            {
                sancColor = HexagonUIController.instance.hexagonReds[Mathf.RoundToInt(-cCalculations.JuryMorals[juryIndex].Sanctity / 0.5f)];
            }
        }

        // Stopping first matters because ExitMoralColoring may still be fading this image out.
        // Without the Stop, that fade and the fade-in below would fight over the alpha.
        if (mainHexContentTweener != null) 
        {
            mainHexContentTweener.Stop();
        }

        // The shared main hexagon image takes this juror's portrait sprite, then fades to opaque
        // white over 0.2 s.
        HexagonUIController.instance.mainHexContent.sprite = profilePic.sprite;

        mainHexContentTweener = Tween.Color(HexagonUIController.instance.mainHexContent, new Color(1f, 1f, 1f, 1f), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);

        // Stops any stored size tweens so they cannot pull the icons back while the new sizes
        // below run.
        if (authoritySizeTweenBase != null)
        {
            authoritySizeTweenBase.Stop();
        }

        if (authoritySizeTweenBase2 != null)
        {
            authoritySizeTweenBase2.Stop();
        }

        if (careSizeTweenBase != null)
        {
            careSizeTweenBase.Stop();
        }

        if (fairnessSizeTweenBase != null)
        {
            fairnessSizeTweenBase.Stop();
        }

        if (loyaltySizeTweenBase != null)
        {
            loyaltySizeTweenBase.Stop();
        }

        if (sanctitySizeTweenBase != null)
        {
            sanctitySizeTweenBase.Stop();
        }

        // Every icon grows to 248 × 248 over 0.25 s, easing in. ExitMoralColoring shrinks them
        // back to 210 × 210.
        Tween.Size(authorityImg[0].rectTransform, new Vector2(248f, 248f), 0.25f, 0f, Tween.EaseIn, Tween.LoopType.None, null, null, true);
        Tween.Size(authorityImg[1].rectTransform, new Vector2(248f, 248f), 0.25f, 0f, Tween.EaseIn, Tween.LoopType.None, null, null, true);

        Tween.Size(careImg.rectTransform, new Vector2(248f, 248f), 0.25f, 0f, Tween.EaseIn, Tween.LoopType.None, null, null, true);
        Tween.Size(fairnessImg.rectTransform, new Vector2(248f, 248f), 0.25f, 0f, Tween.EaseIn, Tween.LoopType.None, null, null, true);
        Tween.Size(loyaltyImg.rectTransform, new Vector2(248f, 248f), 0.25f, 0f, Tween.EaseIn, Tween.LoopType.None, null, null, true);
        Tween.Size(sanctityImg.rectTransform, new Vector2(248f, 248f), 0.25f, 0f, Tween.EaseIn, Tween.LoopType.None, null, null, true);

        // Each colour tween runs 0.5 s with no callback, so the icons keep changing colour after
        // their size tweens have finished.
        TweenMoralColor("authority", authColor, 0.5f, null);
        TweenMoralColor("care", careColor, 0.5f, null);
        TweenMoralColor("fairness", fairColor, 0.5f, null);
        TweenMoralColor("loyalty", loyalColor, 0.5f, null);
        TweenMoralColor("sanctity", sancColor, 0.5f, null);


    }

    /// <summary>
    /// Undoes UpdateMoralColors. It fades the main hexagon image to transparent, shrinks every icon
    /// to 210 × 210 and turns all five grey, whatever the scores are.
    /// </summary>
    public void ExitMoralColoring()
    {
        Color col = Color.HSVToRGB(0f, 0f, 0.5f);

        Color careColor = col, fairColor = col, authColor = col, loyalColor = col, sancColor = col;

        // An alpha of 0 hides the portrait while the sprite stays assigned. A later
        // UpdateMoralColors replaces the sprite and fades it back in.
        mainHexContentTweener = Tween.Color(HexagonUIController.instance.mainHexContent, new Color(1f, 1f, 1f, 0f), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);

        if (authoritySizeTweenBase != null)
        {
            authoritySizeTweenBase.Stop();
        }

        if (authoritySizeTweenBase2 != null)
        {
            authoritySizeTweenBase2.Stop();
        }

        if (careSizeTweenBase != null)
        {
            careSizeTweenBase.Stop();
        }

        if (fairnessSizeTweenBase != null)
        {
            fairnessSizeTweenBase.Stop();
        }

        if (loyaltySizeTweenBase != null)
        {
            loyaltySizeTweenBase.Stop();
        }

        if (sanctitySizeTweenBase != null)
        {
            sanctitySizeTweenBase.Stop();
        }

        Tween.Size(authorityImg[0].rectTransform, new Vector2(210f, 210f), 0.25f, 0f, Tween.EaseIn, Tween.LoopType.None, null, null, true);
        Tween.Size(authorityImg[1].rectTransform, new Vector2(210f, 210f), 0.25f, 0f, Tween.EaseIn, Tween.LoopType.None, null, null, true);

        Tween.Size(careImg.rectTransform, new Vector2(210f, 210f), 0.25f, 0f, Tween.EaseIn, Tween.LoopType.None, null, null, true);
        Tween.Size(fairnessImg.rectTransform, new Vector2(210f, 210f), 0.25f, 0f, Tween.EaseIn, Tween.LoopType.None, null, null, true);
        Tween.Size(loyaltyImg.rectTransform, new Vector2(210f, 210f), 0.25f, 0f, Tween.EaseIn, Tween.LoopType.None, null, null, true);
        Tween.Size(sanctityImg.rectTransform, new Vector2(210f, 210f), 0.25f, 0f, Tween.EaseIn, Tween.LoopType.None, null, null, true);

        TweenMoralColor("authority", authColor, 0.5f, null);
        TweenMoralColor("care", careColor, 0.5f, null);
        TweenMoralColor("fairness", fairColor, 0.5f, null);
        TweenMoralColor("loyalty", loyalColor, 0.5f, null);
        TweenMoralColor("sanctity", sancColor, 0.5f, null);
    }

    public void RevealJuryProbabilities()
    {


        // Each probability is shown as a percentage with two decimals and "%" in front, so an
        // AgreeProbability of 0.4567 shows "%45.67". ToString("F2") follows the current culture,
        // so the decimal separator can be a comma.
        courtroomUIController.JuryAgreeProbability.text = "%" + (cCalculations.juryProbs[juryIndex].AgreeProbability * 100f).ToString("F2");
        courtroomUIController.JuryConvertProbability.text = "%" + (cCalculations.juryProbs[juryIndex].ConvertProbability * 100f).ToString("F2");

        string gwMin = "", gwMax = "";
        // Only a strictly positive end gets "+". A negative end carries its own "-" from
        // formatting, and zero shows a bare "0.00". For example, (-0.5, 0.25) displays
        // "[-0.50,+0.25]".
        gwMin = (cCalculations.juryProbs[juryIndex].GoodwillRange.x > 0) ? "+" : string.Empty;
        gwMax = (cCalculations.juryProbs[juryIndex].GoodwillRange.y > 0) ? "+" : string.Empty;

        courtroomUIController.JuryGWRange.text = "[" + gwMin + cCalculations.juryProbs[juryIndex].GoodwillRange.x.ToString("F2") + "," + gwMax + cCalculations.juryProbs[juryIndex].GoodwillRange.y.ToString("F2")  + "]";


    }

    /// <summary>
    /// Plays a burst on the three ally particle systems, sized by the magnitude of totalGoodwill.
    /// Up to 0.25 gives 2 picks, above 0.25 up to 0.75 gives 3, and above 0.75 gives 4; exactly 0
    /// keeps the default 2. Each pick lands on one system at random. Its first pick sets 2 s, and
    /// each further pick adds 1 s. Example: 0.6 gives 3 picks; landing on 1, 1, 0 yields durations
    /// [2, 3, 0].
    /// </summary>
    public void AllyGoodwillEffect(float totalGoodwill)
    {
        int parCount = 2;

        // The sign is dropped, so -0.6 and 0.6 give the same burst.
        float tempTotalGoodwill = Mathf.Abs(totalGoodwill);

        float[] newDurations = { 0, 0, 0 };

        if (tempTotalGoodwill > 0f && tempTotalGoodwill <= 0.25f)
        {
            parCount = 2;
        }
        else if (tempTotalGoodwill > 0.25 && tempTotalGoodwill <= 0.5f)
        {
            parCount = 3;
        }
        else if (tempTotalGoodwill > 0.5 && tempTotalGoodwill <= 0.75f)
        {
            parCount = 3;
        }
        else if (tempTotalGoodwill > 0.75 && tempTotalGoodwill <= 1f)
        {
            parCount = 4;
        }
        else if (tempTotalGoodwill > 1f)
        {
            parCount = 4;
        }

        for (int i = 0; i < parCount; i++)
        {
            // Random.Range with int arguments excludes the maximum, so randomIndex is 0, 1 or 2.
            int randomIndex = UnityEngine.Random.Range(0, 3);

            if (newDurations[randomIndex] == 0f)
            {
                newDurations[randomIndex] = 2f;
            }
            else
            {
                newDurations[randomIndex] = newDurations[randomIndex] + 1f;
            }
        }

        // Every system is restarted, including one never picked, which plays with a duration of 0.
        for (int i = 0; i < 3; i++)
        {
            // Unity only accepts a new main duration while a particle system is stopped. Each
            // system is therefore stopped, changed, then played again.
            AllyParticles[i].Stop();

            ParticleSystem.MainModule mainMod = AllyParticles[i].main;
            mainMod.duration = newDurations[i];

            AllyParticles[i].Play();
        }
    }

    /// <summary>
    /// Uses the same thresholds, random picks and durations as AllyGoodwillEffect, but drives
    /// EnemyParticles.
    /// </summary>
    public void EnemyGoodwillEffect(float totalGoodwill)
    {
        int parCount = 2;

        float tempTotalGoodwill = Mathf.Abs(totalGoodwill);

        float[] newDurations = { 0, 0, 0 };

        if (tempTotalGoodwill > 0f && tempTotalGoodwill <= 0.25f)
        {
            parCount = 2;
        }
        else if (tempTotalGoodwill > 0.25 && tempTotalGoodwill <= 0.5f)
        {
            parCount = 3;
        }
        else if (tempTotalGoodwill > 0.5 && tempTotalGoodwill <= 0.75f)
        {
            parCount = 3;
        }
        else if (tempTotalGoodwill > 0.75 && tempTotalGoodwill <= 1f)
        {
            parCount = 4;
        }
        else if (tempTotalGoodwill > 1f)
        {
            parCount = 4;
        }

        for (int i = 0; i < parCount; i++)
        {
            int randomIndex = UnityEngine.Random.Range(0, 3);

            if (newDurations[randomIndex] == 0f)
            {
                newDurations[randomIndex] = 2f;
            }
            else
            {
                newDurations[randomIndex] = newDurations[randomIndex] + 1f;
            }
        }

        for (int i = 0; i < 3; i++)
        {
            EnemyParticles[i].Stop();

            ParticleSystem.MainModule mainMod = EnemyParticles[i].main;
            mainMod.duration = newDurations[i];

            EnemyParticles[i].Play();
        }
    }

    /// <summary>
    /// Undoes the visuals of the current juryClickState, sets the state to NONE, then restores the
    /// pieces any effect may have changed. Handlers that switch effects call it before assigning
    /// the new state, because it reads the old state to know what to undo. It never changes
    /// RemainingCharge; any refund is made by the caller.
    /// </summary>
    public void ResetClick()
    {
        if (juryClickState == JURY_CLICK_STATE.FOSTER)
        {
            // The result is used as sibling positions under juryParent. [0] is treated as the left
            // neighbour, [1] as this juror and [2] as the right neighbour, with -1 marking a side
            // that has no neighbour.
            int[] juryIndexes = courtroomUIController.LeftRightCenterJurySiblingIndexes(transform.parent.GetComponent<JuryFloat>().index);
            Transform juryParent = courtroomUIController.jurorsGraphicRaycaster.transform;

            if (juryIndexes[0] != -1)
            {
                // Tween slots are keyed by the neighbour's own JuryFloat.index, not its sibling
                // position. FosterClick used the same key, so its running slide can be stopped
                // here.
                int index = juryParent.GetChild(juryIndexes[0]).GetComponent<JuryFloat>().index;
                if (silhouetteTweenerLeft[index] != null)
                {
                    silhouetteTweenerLeft[index].Stop();
                }

                // The left neighbour's right-hand silhouette goes back out to x 75, y 36.
                // FosterClick had moved it in to 38.1.
                Image picture = juryParent.GetChild(juryIndexes[0]).GetChild(0).GetComponent<JuryColorController>().silhouettePicRight;
                picture.sprite = profilePic.sprite;
                silhouetteTweenerLeft[index] = Tween.AnchoredPosition(picture.rectTransform, new Vector2(75f, 36f), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
            }

            if (juryIndexes[2] != -1)
            {
                int index = juryParent.GetChild(juryIndexes[2]).GetComponent<JuryFloat>().index;
                if (silhouetteTweenerRight[index] != null)
                {
                    silhouetteTweenerRight[index].Stop();
                }

                // Mirror of the left side: the right neighbour's left-hand silhouette goes back to
                // x -75.
                Image picture = juryParent.GetChild(juryIndexes[2]).GetChild(0).GetComponent<JuryColorController>().silhouettePic;
                picture.sprite = profilePic.sprite;
                silhouetteTweenerRight[index] = Tween.AnchoredPosition(picture.rectTransform, new Vector2(-75f, 36f), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
            }
        }
        else if (juryClickState == JURY_CLICK_STATE.LOBBY)
        {
            if (bgTweenBase != null)
            {
                bgTweenBase.Stop();
            }

            int[] juryIndexes = courtroomUIController.LeftRightCenterJurySiblingIndexes(transform.parent.GetComponent<JuryFloat>().index);
            Transform juryParent = courtroomUIController.jurorsGraphicRaycaster.transform;

            // original is this juror's own frame. Only its y is used, which keeps the neighbours
            // level with it.
            RectTransform original = juryParent.GetChild(juryIndexes[1]).GetComponent<RectTransform>();

            if (juryIndexes[0] != -1)
            {
                int index = juryParent.GetChild(juryIndexes[0]).GetComponent<JuryFloat>().index;
                if (silhouetteTweenerLeft[index] != null)
                {
                    silhouetteTweenerLeft[index].Stop();
                }

                if (juryFrameTweenerLeft[index] != null)
                {
                    juryFrameTweenerLeft[index].Stop();
                }

                RectTransform juryFrame = juryParent.GetChild(juryIndexes[0]).GetComponent<RectTransform>();

                Image picture = juryParent.GetChild(juryIndexes[0]).GetChild(0).GetComponent<JuryColorController>().silhouettePicRight;
                picture.sprite = profilePic.sprite;
                silhouetteTweenerLeft[index] = Tween.AnchoredPosition(picture.rectTransform, new Vector2(75f, 36f), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);

                int indexFrame = juryFrame.GetComponent<JuryFloat>().place;
                // A frame's rest x is 63 + place × 111, so a frame at place 2 returns to x 285.
                // LobbyClick had moved it to 90 units beside this juror's frame.
                juryFrameTweenerLeft[index] = Tween.AnchoredPosition(juryFrame, new Vector2(63f + (indexFrame * 111), original.anchoredPosition.y), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
            }

            if (juryIndexes[2] != -1)
            {
                int index = juryParent.GetChild(juryIndexes[2]).GetComponent<JuryFloat>().index;
                if (silhouetteTweenerRight[index] != null)
                {
                    silhouetteTweenerRight[index].Stop();
                }

                if (juryFrameTweenerRight[index] != null)
                {
                    juryFrameTweenerRight[index].Stop();
                }

                RectTransform juryFrame = juryParent.GetChild(juryIndexes[2]).GetComponent<RectTransform>();

                Image picture = juryParent.GetChild(juryIndexes[2]).GetChild(0).GetComponent<JuryColorController>().silhouettePic;
                picture.sprite = profilePic.sprite;
                int indexFrame = juryFrame.GetComponent<JuryFloat>().place;
                silhouetteTweenerRight[index] = Tween.AnchoredPosition(picture.rectTransform, new Vector2(-75f, 36f), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
                juryFrameTweenerRight[index] = Tween.AnchoredPosition(juryFrame, new Vector2(63f + (indexFrame * 111), original.anchoredPosition.y), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
            }
        }
        else if (juryClickState == JURY_CLICK_STATE.HAWK_EYE_ALLY || juryClickState == JURY_CLICK_STATE.HAWK_EYE_ENEMY)
        {
            // Both hawk-eye effects enlarge this juror's parent to 1.25. Here it eases back to 1
            // over 0.2 s.
            if (scaleTweenBase != null)
            {
                scaleTweenBase.Stop();
            }

            scaleTweenBase = Tween.LocalScale(transform.parent, new Vector3(1f, 1f, 1f), 0.2f, 0f, Tween.EaseIn, Tween.LoopType.None, null, null, true);
        }
        else if (juryClickState == JURY_CLICK_STATE.POLARIZATION)
        {
            // Polarization moved this juror's own silhouettes, so both slide tweens are keyed by
            // this juror's index.
            int[] juryIndexes = courtroomUIController.LeftRightCenterJurySiblingIndexes(transform.parent.GetComponent<JuryFloat>().index);
            Transform juryParent = courtroomUIController.jurorsGraphicRaycaster.transform;
            int index = juryParent.GetChild(juryIndexes[1]).GetComponent<JuryFloat>().index;

            // Each silhouette slides back out to x ∓75. Only when it arrives does it lose
            // PolarizationClick's red tint and go to white at 0.7 alpha.
            silhouetteTweenerLeft[index] = Tween.AnchoredPosition(silhouettePic.rectTransform, new Vector2(-75f, 36f), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () =>
            {
                silhouettePic.color = new Color(1f, 1f, 1f, 0.7f);
                return;
            }, true);

            silhouetteTweenerRight[index] = Tween.AnchoredPosition(silhouettePicRight.rectTransform, new Vector2(75f, 36f), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () =>
            {
                silhouettePicRight.color = new Color(1f, 1f, 1f, 0.7f);
                return;
            }, true);
        }

        // The state goes to NONE before the shared cleanup below, which runs whichever effect was
        // active.
        juryClickState = JURY_CLICK_STATE.NONE;

        // DisconnectClick hides the portrait, so it is shown again here.
        if (!profilePic.gameObject.activeSelf)
        {
            profilePic.gameObject.SetActive(true);
        }
        // Runs on every reset, not only after DisconnectClick, passing
        // courtroomUIController.juryBGSprite to cSprite.Stop.
        cSprite.Stop(courtroomUIController.juryBGSprite);

        // The first two children of bgImg are switched off on every reset. The activeSelf checks
        // only skip SetActive calls that would change nothing.
        if (bgImg.transform.GetChild(0).gameObject.activeSelf)
        {
            bgImg.transform.GetChild(0).gameObject.SetActive(false);
        }
        if (bgImg.transform.GetChild(1).gameObject.activeSelf)
        {
            bgImg.transform.GetChild(1).gameObject.SetActive(false);
        }
        // ShamingClick and BigDataClick darken the portrait; it snaps back to white here.
        if (profilePic.color != Color.white)
        {
            profilePic.color = Color.white;
        }
        // BigDataClick shows this first child of the portrait, so it is hidden again here.
        if (profilePic.transform.GetChild(0).gameObject.activeSelf)
        {
            profilePic.transform.GetChild(0).gameObject.SetActive(false);
        }

        // Ends the looping pulse or portrait tween left by the effect, then fades the background
        // to the same mid grey over 0.5 s.
        if (bgTweenBase != null)
        {
            bgTweenBase.Stop();
        }

        Color col = new Color(0.5f, 0.5f, 0.5f, 1f);

        bgTweenBase = Tween.Color(bgImg, col, 0.5f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
    }

    /// <summary>
    /// All click handlers follow the same charge rules. Clicking the state already active refunds
    /// one charge and resets the card. From NONE, the effect applies only if a charge remains, and
    /// it spends one; with no charge nothing changes. From another effect, ResetClick runs and the
    /// new effect applies with no charge check, so the charge already spent carries over. This one
    /// pulses the background between the ally colours every 0.5 s and enlarges the parent to 1.25.
    /// </summary>
    public void HawkEyeAllyClick()
    {
        Debug.Log("Hawk Eye Ally Click");

        if (juryClickState != JURY_CLICK_STATE.HAWK_EYE_ALLY)
        {
            if (juryClickState == JURY_CLICK_STATE.NONE)
            {
                if (HexagonUIController.RemainingCharge > 0)
                {
                    HexagonUIController.RemainingCharge--;
                    juryClickState = JURY_CLICK_STATE.HAWK_EYE_ALLY;

                    if (bgTweenBase != null)
                    {
                        bgTweenBase.Stop();
                    }
                    // LoopType.PingPong keeps the pulse running back and forth until a later Stop,
                    // which is why every path out of this state stops bgTweenBase.
                    bgTweenBase = Tween.Color(bgImg, AllyClickColorStart, AllyClickColorEnd, 0.5f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);

                    if (scaleTweenBase != null)
                    {
                        scaleTweenBase.Stop();
                    }

                    scaleTweenBase = Tween.LocalScale(transform.parent, new Vector3(1.25f, 1.25f, 1.25f), 0.2f, 0f, Tween.EaseIn, Tween.LoopType.None, null, null, true);
                }
            }
            else 
            {
                ResetClick();
                juryClickState = JURY_CLICK_STATE.HAWK_EYE_ALLY;

                if (bgTweenBase != null)
                {
                    bgTweenBase.Stop();

                    
                }
                bgTweenBase = Tween.Color(bgImg, AllyClickColorStart, AllyClickColorEnd, 0.5f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);

                if (scaleTweenBase != null)
                {
                    scaleTweenBase.Stop();
                }

                scaleTweenBase = Tween.LocalScale(transform.parent, new Vector3(1.25f, 1.25f, 1.25f), 0.2f, 0f, Tween.EaseIn, Tween.LoopType.None, null, null, true);
            }
        }
        else
        {
           
            // The refund happens before ResetClick, which only restores visuals and leaves the
            // count alone.
            HexagonUIController.RemainingCharge++;
            ResetClick();
        }
        // Refreshes the charge display on every path, including the one where nothing changed.
        HexagonUIController.UpdateCountText();
    }

    /// <summary>
    /// Same charge rules as HawkEyeAllyClick. Pulses the background between the ally colours every
    /// 0.5 s and leaves the scale unchanged.
    /// </summary>
    public void AllyClick()
    {
        Debug.Log("Ally Click");

        if (juryClickState != JURY_CLICK_STATE.ALLY)
        {
            if (juryClickState == JURY_CLICK_STATE.NONE)
            {
                if (HexagonUIController.RemainingCharge > 0)
                {
                    HexagonUIController.RemainingCharge--;
                    juryClickState = JURY_CLICK_STATE.ALLY;

                    if (bgTweenBase != null)
                    {
                        bgTweenBase.Stop();
                    }
                    bgTweenBase = Tween.Color(bgImg, AllyClickColorStart, AllyClickColorEnd, 0.5f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);
                }
            }
            else
            {
                ResetClick();
                juryClickState = JURY_CLICK_STATE.ALLY;

                if (bgTweenBase != null)
                {
                    bgTweenBase.Stop();

                    
                }
                bgTweenBase = Tween.Color(bgImg, AllyClickColorStart, AllyClickColorEnd, 0.5f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);
            }
        }
        else
        {
            
            HexagonUIController.RemainingCharge++;
            ResetClick();
        }
        HexagonUIController.UpdateCountText();
    }

    /// <summary>
    /// Same charge rules as HawkEyeAllyClick. Pulses the enemy colours every 0.5 s and enlarges the
    /// parent to 1.25.
    /// </summary>
    public void HawkEyeEnemyClick()
    {
        Debug.Log("Hawk Eye Enemy Click");

        if (juryClickState != JURY_CLICK_STATE.HAWK_EYE_ENEMY)
        {
            if (juryClickState == JURY_CLICK_STATE.NONE)
            {
                if (HexagonUIController.RemainingCharge > 0)
                {
                    HexagonUIController.RemainingCharge--;
                    juryClickState = JURY_CLICK_STATE.HAWK_EYE_ENEMY;

                    if (bgTweenBase != null)
                    {
                        bgTweenBase.Stop();
                    }
                    bgTweenBase = Tween.Color(bgImg, EnemyClickColorStart, EnemyClickColorEnd, 0.5f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);

                    if (scaleTweenBase != null)
                    {
                        scaleTweenBase.Stop();
                    }

                    scaleTweenBase = Tween.LocalScale(transform.parent, new Vector3(1.25f, 1.25f, 1.25f), 0.2f, 0f, Tween.EaseIn, Tween.LoopType.None, null, null, true);
                }
            }
            else
            {
                ResetClick();
                juryClickState = JURY_CLICK_STATE.HAWK_EYE_ENEMY;

                if (bgTweenBase != null)
                {
                    bgTweenBase.Stop();

                   
                }
                bgTweenBase = Tween.Color(bgImg, EnemyClickColorStart, EnemyClickColorEnd, 0.5f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);

                if (scaleTweenBase != null)
                {
                    scaleTweenBase.Stop();
                }

                scaleTweenBase = Tween.LocalScale(transform.parent, new Vector3(1.25f, 1.25f, 1.25f), 0.2f, 0f, Tween.EaseIn, Tween.LoopType.None, null, null, true);
            }
        }
        else
        {
            
            HexagonUIController.RemainingCharge++;
            ResetClick();
        }
        HexagonUIController.UpdateCountText();
    }

    /// <summary>
    /// Same charge rules as HawkEyeAllyClick. Pulses the background between the enemy colours every
    /// 0.5 s.
    /// </summary>
    public void EnemyClick()
    {
        Debug.Log("Enemy Click");

        if (juryClickState != JURY_CLICK_STATE.ENEMY)
        {
            if (juryClickState == JURY_CLICK_STATE.NONE)
            {
                if (HexagonUIController.RemainingCharge > 0)
                {
                    HexagonUIController.RemainingCharge--;
                    juryClickState = JURY_CLICK_STATE.ENEMY;

                    if (bgTweenBase != null)
                    {
                        bgTweenBase.Stop();
                    }

                    bgTweenBase = Tween.Color(bgImg, EnemyClickColorStart, EnemyClickColorEnd, 0.5f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);
                }
            }
            else
            {
                ResetClick();
                juryClickState = JURY_CLICK_STATE.ENEMY;

                if (bgTweenBase != null)
                {
                    bgTweenBase.Stop();

                   
                }
                bgTweenBase = Tween.Color(bgImg, EnemyClickColorStart, EnemyClickColorEnd, 0.5f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);
            }
        }
        else
        {
            
            HexagonUIController.RemainingCharge++;
            ResetClick();
        }
        HexagonUIController.UpdateCountText();
    }
    /// <summary>
    /// Same charge rules as HawkEyeAllyClick. Darkens the portrait once to (0.3, 0.3, 0.3) over 0.5
    /// s, with no loop. The tween is kept in bgTweenBase so ResetClick's Stop can end it.
    /// </summary>
    public void ShamingClick()
    {
        Debug.Log("Shaming Click");

        if (juryClickState != JURY_CLICK_STATE.SHAMING)
        {
            if (juryClickState == JURY_CLICK_STATE.NONE)
            {
                if (HexagonUIController.RemainingCharge > 0)
                {
                    HexagonUIController.RemainingCharge--;
                    juryClickState = JURY_CLICK_STATE.SHAMING;

                    if (bgTweenBase != null)
                    {
                        bgTweenBase.Stop();
                    }

                    // Starting from the portrait's current colour keeps the darkening smooth even
                    // if the portrait had not yet returned fully to white.
                    bgTweenBase = Tween.Color(profilePic, profilePic.color, new Color(0.3f,0.3f,0.3f,1f), 0.5f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
                }
            }
            else
            {
                ResetClick();
                juryClickState = JURY_CLICK_STATE.SHAMING;

                if (bgTweenBase != null)
                {
                    bgTweenBase.Stop();

                    
                }

                bgTweenBase = Tween.Color(profilePic, profilePic.color, new Color(0.3f, 0.3f, 0.3f, 1f), 0.5f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
            }
        }
        else
        {
            
            HexagonUIController.RemainingCharge++;
            ResetClick();
        }
        HexagonUIController.UpdateCountText();
    }

    /// <summary>
    /// Same charge rules as HawkEyeAllyClick. Pulses the charisma colours every 1 s. Each
    /// neighbour's inward-facing silhouette takes this juror's portrait and slides in to x ±38.1.
    /// ResetClick later sends those silhouettes back to x ±75.
    /// </summary>
    public void FosterClick()
    {
        Debug.Log("Foster Advocate Click");

        if (juryClickState != JURY_CLICK_STATE.FOSTER)
        {
            if (juryClickState == JURY_CLICK_STATE.NONE)
            {
                if (HexagonUIController.RemainingCharge > 0)
                {
                    HexagonUIController.RemainingCharge--;
                    juryClickState = JURY_CLICK_STATE.FOSTER;

                    if (bgTweenBase != null)
                    {
                        bgTweenBase.Stop();
                    }

                    bgTweenBase = Tween.Color(bgImg, CharismaClickColorStart, CharismaClickColorEnd, 1f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);

                    // The neighbours are found through their sibling positions, and a side without
                    // a neighbour (-1) is skipped.
                    int[] juryIndexes = courtroomUIController.LeftRightCenterJurySiblingIndexes(transform.parent.GetComponent<JuryFloat>().index);
                    Transform juryParent = courtroomUIController.jurorsGraphicRaycaster.transform;

                    if (juryIndexes[0] != -1)
                    {
                        int index = juryParent.GetChild(juryIndexes[0]).GetComponent<JuryFloat>().index;
                        if (silhouetteTweenerLeft[index] != null)
                        {
                            silhouetteTweenerLeft[index].Stop();
                        }

                        Image picture = juryParent.GetChild(juryIndexes[0]).GetChild(0).GetComponent<JuryColorController>().silhouettePicRight;
                        picture.sprite = profilePic.sprite;
                        // The left neighbour's right-hand silhouette moves in from 75 to 38.1 and
                        // now shows this juror's portrait.
                        silhouetteTweenerLeft[index] = Tween.AnchoredPosition(picture.rectTransform, new Vector2(38.1f, 36f), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
                    }

                    if (juryIndexes[2] != -1)
                    {
                        int index = juryParent.GetChild(juryIndexes[2]).GetComponent<JuryFloat>().index;
                        if (silhouetteTweenerRight[index] != null)
                        {
                            silhouetteTweenerRight[index].Stop();
                        }

                        Image picture = juryParent.GetChild(juryIndexes[2]).GetChild(0).GetComponent<JuryColorController>().silhouettePic;
                        picture.sprite = profilePic.sprite;
                        // The right neighbour's left-hand silhouette moves in to -38.1, mirroring
                        // the left side.
                        silhouetteTweenerRight[index] = Tween.AnchoredPosition(picture.rectTransform, new Vector2(-38.1f, 36f), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
                    }
                }
            }
            else
            {
                // ResetClick runs before the state changes, so it can undo the previous effect,
                // including one that moved the same neighbour silhouettes.
                ResetClick();
                juryClickState = JURY_CLICK_STATE.FOSTER;

                if (bgTweenBase != null)
                {
                    bgTweenBase.Stop();
                }

                bgTweenBase = Tween.Color(bgImg, CharismaClickColorStart, CharismaClickColorEnd, 1f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);

                int[] juryIndexes = courtroomUIController.LeftRightCenterJurySiblingIndexes(transform.parent.GetComponent<JuryFloat>().index);
                Transform juryParent = courtroomUIController.jurorsGraphicRaycaster.transform;


                if (juryIndexes[0] != -1)
                {
                    if (silhouetteTweenerLeft[juryIndexes[0]] != null)
                    {
                        silhouetteTweenerLeft[juryIndexes[0]].Stop();
                    }
                    
                    Image picture = juryParent.GetChild(juryIndexes[0]).GetChild(0).GetComponent<JuryColorController>().silhouettePicRight;
                    picture.sprite = profilePic.sprite;
                    silhouetteTweenerLeft[juryIndexes[0]] = Tween.AnchoredPosition(picture.rectTransform, new Vector2(38.1f, 36f), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
                }

                if (juryIndexes[2] != -1)
                {
                    if (silhouetteTweenerRight[juryIndexes[2]] != null)
                    {
                        silhouetteTweenerRight[juryIndexes[2]].Stop();
                    }
                   
                    Image picture = juryParent.GetChild(juryIndexes[2]).GetChild(0).GetComponent<JuryColorController>().silhouettePic;
                    picture.sprite = profilePic.sprite;
                    silhouetteTweenerRight[juryIndexes[2]] = Tween.AnchoredPosition(picture.rectTransform, new Vector2(-38.1f, 36f), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
                }
            }
        }
        else
        {
            
            HexagonUIController.RemainingCharge++;
            ResetClick();
        }
        HexagonUIController.UpdateCountText();
    }

    /// <summary>
    /// Same charge rules as HawkEyeAllyClick. Works in the reverse direction from FosterClick: this
    /// juror's own silhouettes show the neighbours' portraits. The left neighbour's portrait goes
    /// on silhouettePic and the right neighbour's on silhouettePicRight. Both are tinted red at 0.7
    /// alpha and slide inward to x ∓38.1.
    /// </summary>
    public void PolarizationClick()
    {
        Debug.Log("Polarization Click");

        if (juryClickState != JURY_CLICK_STATE.POLARIZATION)
        {
            if (juryClickState == JURY_CLICK_STATE.NONE)
            {
                if (HexagonUIController.RemainingCharge > 0)
                {
                    HexagonUIController.RemainingCharge--;
                    juryClickState = JURY_CLICK_STATE.POLARIZATION;

                    if (bgTweenBase != null)
                    {
                        bgTweenBase.Stop();
                    }

                    bgTweenBase = Tween.Color(bgImg, EnduranceClickColorStart, EnduranceClickColorEnd, 1f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);

                    int[] juryIndexes = courtroomUIController.LeftRightCenterJurySiblingIndexes(transform.parent.GetComponent<JuryFloat>().index);
                    Transform juryParent = courtroomUIController.jurorsGraphicRaycaster.transform;

                    // juryIndexes[1] is this juror's own frame, so index is this juror's
                    // JuryFloat.index. Both silhouette tween slots are stored under it here.
                    int index = juryParent.GetChild(juryIndexes[1]).GetComponent<JuryFloat>().index;

                    if (juryIndexes[0] != -1)
                    {
                        int index2 = juryParent.GetChild(juryIndexes[0]).GetComponent<JuryFloat>().index;
                        if (silhouetteTweenerLeft[index] != null)
                        {
                            silhouetteTweenerLeft[index].Stop();
                        }

                        Image picture1Col = juryParent.GetChild(juryIndexes[1]).GetChild(0).GetComponent<JuryColorController>().silhouettePic;
           
                        picture1Col.sprite = juryParent.GetChild(juryIndexes[0]).GetChild(0).GetComponent<JuryColorController>().profilePic.sprite;
                        // The tint is set at once, before the slide starts; ResetClick clears it
                        // only after sliding back.
                        picture1Col.color = new Color(0.8f, 0f, 0f, 0.7f);
                        silhouetteTweenerLeft[index] = Tween.AnchoredPosition(picture1Col.rectTransform, new Vector2(-38.1f, 36f), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null , true);
                    }

                    if (juryIndexes[2] != -1)
                    {
                        int index2 = juryParent.GetChild(juryIndexes[2]).GetComponent<JuryFloat>().index;
                        if (silhouetteTweenerRight[index] != null)
                        {
                            silhouetteTweenerRight[index].Stop();
                        }
                        
                        Image picture2Col = juryParent.GetChild(juryIndexes[1]).GetChild(0).GetComponent<JuryColorController>().silhouettePicRight;
                        
                        picture2Col.sprite = juryParent.GetChild(juryIndexes[2]).GetChild(0).GetComponent<JuryColorController>().profilePic.sprite;
                        picture2Col.color = new Color(0.8f, 0f, 0f, 0.7f);

                        silhouetteTweenerRight[index] = Tween.AnchoredPosition(picture2Col.rectTransform, new Vector2(38.1f, 36f), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
                    }
                }
            }
            else
            {
                ResetClick();
                juryClickState = JURY_CLICK_STATE.POLARIZATION;

                if (bgTweenBase != null)
                {
                    bgTweenBase.Stop();
                }

                // A switch from another effect restarts the background pulse before the
                // silhouettes are set up.
                bgTweenBase = Tween.Color(bgImg, CharismaClickColorStart, CharismaClickColorEnd, 1f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);

                int[] juryIndexes = courtroomUIController.LeftRightCenterJurySiblingIndexes(transform.parent.GetComponent<JuryFloat>().index);
                Transform juryParent = courtroomUIController.jurorsGraphicRaycaster.transform;
                int index = juryParent.GetChild(juryIndexes[1]).GetComponent<JuryFloat>().index;

                if (juryIndexes[0] != -1)
                {
                    int index2 = juryParent.GetChild(juryIndexes[0]).GetComponent<JuryFloat>().index;
                    if (silhouetteTweenerLeft[index] != null)
                    {
                        silhouetteTweenerLeft[index].Stop();
                    }

                    Image picture1Col = juryParent.GetChild(juryIndexes[1]).GetChild(0).GetComponent<JuryColorController>().silhouettePic;

                    picture1Col.sprite = juryParent.GetChild(juryIndexes[0]).GetChild(0).GetComponent<JuryColorController>().profilePic.sprite;
                    picture1Col.color = new Color(0.8f, 0f, 0f, 0.7f);
                    silhouetteTweenerLeft[index] = Tween.AnchoredPosition(picture1Col.rectTransform, new Vector2(-38.1f, 36f), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
                }

                if (juryIndexes[2] != -1)
                {
                    int index2 = juryParent.GetChild(juryIndexes[2]).GetComponent<JuryFloat>().index;
                    if (silhouetteTweenerRight[index2] != null)
                    {
                        silhouetteTweenerRight[index2].Stop();
                    }

                    Image picture2Col = juryParent.GetChild(juryIndexes[1]).GetChild(0).GetComponent<JuryColorController>().silhouettePicRight;

                    picture2Col.sprite = juryParent.GetChild(juryIndexes[2]).GetChild(0).GetComponent<JuryColorController>().profilePic.sprite;
                    picture2Col.color = new Color(0.8f, 0f, 0f, 0.7f);

                    silhouetteTweenerRight[index2] = Tween.AnchoredPosition(picture2Col.rectTransform, new Vector2(38.1f, 36f), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
                }
            }
        }
        else
        {
            
            HexagonUIController.RemainingCharge++;
            ResetClick();
        }
        HexagonUIController.UpdateCountText();
    }





    /// <summary>
    /// Same charge rules as HawkEyeAllyClick. Pulses the charisma colours every 1 s. Each
    /// neighbour's inward silhouette takes this juror's portrait and slides to x ±38.1, and each
    /// neighbour frame slides to 90 units beside this juror's frame at the same y. Example: with
    /// this frame at x 285, the left frame moves to 195 and the right frame to 375.
    /// </summary>
    public void LobbyClick()
    {
        Debug.Log("Foster Advocate Click");

        if (juryClickState != JURY_CLICK_STATE.LOBBY)
        {
            if (juryClickState == JURY_CLICK_STATE.NONE)
            {
                if (HexagonUIController.RemainingCharge > 0)
                {
                    HexagonUIController.RemainingCharge--;
                    juryClickState = JURY_CLICK_STATE.LOBBY;

                    if (bgTweenBase != null)
                    {
                        bgTweenBase.Stop();
                    }

                    bgTweenBase = Tween.Color(bgImg, CharismaClickColorStart, CharismaClickColorEnd, 1f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);

                    int[] juryIndexes = courtroomUIController.LeftRightCenterJurySiblingIndexes(transform.parent.GetComponent<JuryFloat>().index);
                    Transform juryParent = courtroomUIController.jurorsGraphicRaycaster.transform;

                    // original is this juror's own frame; its position is the anchor for both
                    // neighbour frames.
                    RectTransform original = juryParent.GetChild(juryIndexes[1]).GetComponent<RectTransform>();

                    if (juryIndexes[0] != -1)
                    {
                        int index = juryParent.GetChild(juryIndexes[0]).GetComponent<JuryFloat>().index;
                        if (silhouetteTweenerLeft[index] != null)
                        {
                            silhouetteTweenerLeft[index].Stop();
                        }

                        if (juryFrameTweenerLeft[index] != null)
                        {
                            juryFrameTweenerLeft[index].Stop();
                        }

                        RectTransform juryFrame = juryParent.GetChild(juryIndexes[0]).GetComponent<RectTransform>();

                        Image picture = juryParent.GetChild(juryIndexes[0]).GetChild(0).GetComponent<JuryColorController>().silhouettePicRight;
                        picture.sprite = profilePic.sprite;
                        silhouetteTweenerLeft[index] = Tween.AnchoredPosition(picture.rectTransform, new Vector2(38.1f, 36f), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
                        // The frame is placed relative to this juror's current x, not a fixed
                        // slot. ResetClick returns it to the fixed slot at 63 + place × 111.
                        juryFrameTweenerLeft[index] = Tween.AnchoredPosition(juryFrame, new Vector2(original.anchoredPosition.x - 90f, original.anchoredPosition.y), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
                    }

                    if (juryIndexes[2] != -1)
                    {
                        int index = juryParent.GetChild(juryIndexes[2]).GetComponent<JuryFloat>().index;
                        if (silhouetteTweenerRight[index] != null)
                        {
                            silhouetteTweenerRight[index].Stop();
                        }
                        if (juryFrameTweenerRight[index] != null)
                        {
                            juryFrameTweenerRight[index].Stop();
                        }

                        RectTransform juryFrame = juryParent.GetChild(juryIndexes[2]).GetComponent<RectTransform>();

                        Image picture = juryParent.GetChild(juryIndexes[2]).GetChild(0).GetComponent<JuryColorController>().silhouettePic;
                        picture.sprite = profilePic.sprite;
                        silhouetteTweenerRight[index] = Tween.AnchoredPosition(picture.rectTransform, new Vector2(-38.1f, 36f), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null , null, true);
                        juryFrameTweenerRight[index] = Tween.AnchoredPosition(juryFrame, new Vector2(original.anchoredPosition.x + 90f, original.anchoredPosition.y), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
                    }
                }
            }
            else
            {
                // The previous effect is undone first, so neighbour frames start from where
                // ResetClick sends them.
                ResetClick();
                juryClickState = JURY_CLICK_STATE.LOBBY;


                if (bgTweenBase != null)
                {
                    bgTweenBase.Stop();
                }

                bgTweenBase = Tween.Color(bgImg, CharismaClickColorStart, CharismaClickColorEnd, 1f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);

                int[] juryIndexes = courtroomUIController.LeftRightCenterJurySiblingIndexes(transform.parent.GetComponent<JuryFloat>().index);
                Transform juryParent = courtroomUIController.jurorsGraphicRaycaster.transform;

                RectTransform original = juryParent.GetChild(juryIndexes[1]).GetComponent<RectTransform>();

                if (juryIndexes[0] != -1)
                {
                    int index = juryParent.GetChild(juryIndexes[0]).GetComponent<JuryFloat>().index;
                    if (silhouetteTweenerLeft[index] != null)
                    {
                        silhouetteTweenerLeft[index].Stop();
                    }

                    if (juryFrameTweenerLeft[index] != null)
                    {
                        juryFrameTweenerLeft[index].Stop();
                    }

                    RectTransform juryFrame = juryParent.GetChild(juryIndexes[0]).GetComponent<RectTransform>();

                    Image picture = juryParent.GetChild(juryIndexes[0]).GetChild(0).GetComponent<JuryColorController>().silhouettePicRight;
                    picture.sprite = profilePic.sprite;
                    silhouetteTweenerLeft[index] = Tween.AnchoredPosition(picture.rectTransform, new Vector2(38.1f, 36f), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
                    juryFrameTweenerLeft[index] = Tween.AnchoredPosition(juryFrame, new Vector2(original.anchoredPosition.x - 90f, original.anchoredPosition.y), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
                }

                if (juryIndexes[2] != -1)
                {
                    int index = juryParent.GetChild(juryIndexes[2]).GetComponent<JuryFloat>().index;
                    if (silhouetteTweenerRight[index] != null)
                    {
                        silhouetteTweenerRight[index].Stop();
                    }
                    if (juryFrameTweenerRight[index] != null)
                    {
                        juryFrameTweenerRight[index].Stop();
                    }

                    RectTransform juryFrame = juryParent.GetChild(juryIndexes[2]).GetComponent<RectTransform>();

                    Image picture = juryParent.GetChild(juryIndexes[2]).GetChild(0).GetComponent<JuryColorController>().silhouettePic;
                    picture.sprite = profilePic.sprite;
                    silhouetteTweenerRight[index] = Tween.AnchoredPosition(picture.rectTransform, new Vector2(-38.1f, 36f), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
                    juryFrameTweenerRight[index] = Tween.AnchoredPosition(juryFrame, new Vector2(original.anchoredPosition.x + 90f, original.anchoredPosition.y), 0.2f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
                }
            }
        }
        else
        {
            
            HexagonUIController.RemainingCharge++;
            ResetClick();
        }
        HexagonUIController.UpdateCountText();
    }


    /// <summary>
    /// Same charge rules as HawkEyeAllyClick. Only pulses the background between the charisma
    /// colours every 1 s.
    /// </summary>
    public void CharismaClick()
    {
        Debug.Log("Charisma Click");

        if (juryClickState != JURY_CLICK_STATE.CHARISMA)
        {
            if (juryClickState == JURY_CLICK_STATE.NONE)
            {
                if (HexagonUIController.RemainingCharge > 0)
                {
                    HexagonUIController.RemainingCharge--;
                    juryClickState = JURY_CLICK_STATE.CHARISMA;

                    if (bgTweenBase != null)
                    {
                        bgTweenBase.Stop();
                    }

                    bgTweenBase = Tween.Color(bgImg, CharismaClickColorStart, CharismaClickColorEnd, 1f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);
                }
            }
            else
            {
                ResetClick();
                juryClickState = JURY_CLICK_STATE.CHARISMA;
                if (bgTweenBase != null)
                {
                    bgTweenBase.Stop();
                }

                bgTweenBase = Tween.Color(bgImg, CharismaClickColorStart, CharismaClickColorEnd, 1f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);
            }
        }
        else
        {
            
            HexagonUIController.RemainingCharge++;
            ResetClick();
        }
        HexagonUIController.UpdateCountText();
    }

    /// <summary>
    /// Same charge rules as HawkEyeAllyClick, using state INTEL. It stops the background tween
    /// without starting a new one, so bgImg keeps whatever colour it had. It then calls
    /// cSprite.InitEffect and hides the portrait. ResetClick shows the portrait again and calls
    /// cSprite.Stop.
    /// </summary>
    public void DisconnectClick()
    {
        Debug.Log("Intelligence Click");

        if (juryClickState != JURY_CLICK_STATE.INTEL)
        {
            if (juryClickState == JURY_CLICK_STATE.NONE)
            {
                if (HexagonUIController.RemainingCharge > 0)
                {
                    HexagonUIController.RemainingCharge--;
                    juryClickState = JURY_CLICK_STATE.INTEL;

                    if (bgTweenBase != null)
                    {
                        bgTweenBase.Stop();
                    }

                    // InitEffect runs before the portrait is hidden, on both the charge-spending
                    // path and the switch path.
                    cSprite.InitEffect();
                    profilePic.gameObject.SetActive(false);

                }
            }
            else
            {
                ResetClick();
                juryClickState = JURY_CLICK_STATE.INTEL;

                if (bgTweenBase != null)
                {
                    bgTweenBase.Stop();

                    
                }
                cSprite.InitEffect();
                profilePic.gameObject.SetActive(false);
            }

            
        }
        else
        {
            HexagonUIController.RemainingCharge++;
            ResetClick();
        }
        HexagonUIController.UpdateCountText();
    }


    /// <summary>
    /// Same charge rules as HawkEyeAllyClick. Pulses the endurance colours every 0.25 s, faster
    /// than the other background pulses.
    /// </summary>
    public void EnduranceClick()
    {
        Debug.Log("endurance click");

        if (juryClickState != JURY_CLICK_STATE.ENDURANCE)
        {
            if (juryClickState == JURY_CLICK_STATE.NONE)
            {
                if (HexagonUIController.RemainingCharge > 0)
                {
                    HexagonUIController.RemainingCharge--;
                    juryClickState = JURY_CLICK_STATE.ENDURANCE;

                    if (bgTweenBase != null)
                    {
                        bgTweenBase.Stop();
                    }

                    bgTweenBase = Tween.Color(bgImg, EnduranceClickColorStart, EnduranceClickColorEnd, 0.25f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);
                }
            }
            else
            {
                ResetClick();
                juryClickState = JURY_CLICK_STATE.ENDURANCE;

                if (bgTweenBase != null)
                {
                    bgTweenBase.Stop();

                    
                }

                bgTweenBase = Tween.Color(bgImg, EnduranceClickColorStart, EnduranceClickColorEnd, 0.25f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);
            }

            

            
        }
        else
        {
            
            HexagonUIController.RemainingCharge++;
            ResetClick();
        }
        HexagonUIController.UpdateCountText();
    }

    /// <summary>
    /// Same charge rules as HawkEyeAllyClick. Gives the ally colours to the first WaveEffect found
    /// under bgImg, then activates its object.
    /// </summary>
    public void PhishingClick()
    {
        Debug.Log("phishing click");

        if (juryClickState != JURY_CLICK_STATE.PHISHING)
        {
            if (juryClickState == JURY_CLICK_STATE.NONE)
            {
                if (HexagonUIController.RemainingCharge > 0)
                {
                    HexagonUIController.RemainingCharge--;
                    juryClickState = JURY_CLICK_STATE.PHISHING;

                    // The true argument includes inactive objects, which is how a hidden wave can
                    // be found. Taking [0] throws if bgImg and its descendants have no WaveEffect.
                    WaveEffect eff = bgImg.GetComponentsInChildren<WaveEffect>(true)[0];
                    eff.waveStartColor = AllyClickColorStart;
                    eff.waveEndColor = AllyClickColorEnd;

                    // The colours are set before activation, so the wave already has them when it
                    // becomes active.
                    eff.gameObject.SetActive(true);
                }
            }
            else
            {
                ResetClick();
                juryClickState = JURY_CLICK_STATE.PHISHING;

                WaveEffect eff = bgImg.GetComponentsInChildren<WaveEffect>(true)[0];
                eff.waveStartColor = AllyClickColorStart;
                eff.waveEndColor = AllyClickColorEnd;

                eff.gameObject.SetActive(true);
            }

            
        }
        else
        {
            HexagonUIController.RemainingCharge++;
            ResetClick();
        }
        HexagonUIController.UpdateCountText();
    }

    /// <summary>
    /// Same charge rules as HawkEyeAllyClick. Turns the portrait opaque black over 0.25 s, once,
    /// and shows the portrait's first child. ResetClick hides that child and restores the white
    /// colour.
    /// </summary>
    public void BigDataClick()
    {
        Debug.Log("big data click");

        if (juryClickState != JURY_CLICK_STATE.BIG_DATA)
        {
            if (juryClickState == JURY_CLICK_STATE.NONE)
            {
                if (HexagonUIController.RemainingCharge > 0)
                {
                    HexagonUIController.RemainingCharge--;
                    juryClickState = JURY_CLICK_STATE.BIG_DATA;

                    if (bgTweenBase != null)
                    {
                        bgTweenBase.Stop();
                    }

                    bgTweenBase = Tween.Color(profilePic, new Color(0, 0, 0, 1), 0.25f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
                    profilePic.transform.GetChild(0).gameObject.SetActive(true);
                }
            }
            else
            {
                ResetClick();
                juryClickState = JURY_CLICK_STATE.BIG_DATA;

                if (bgTweenBase != null)
                {
                    bgTweenBase.Stop();
                }

                bgTweenBase = Tween.Color(profilePic, new Color(0, 0, 0, 1), 0.25f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
                profilePic.transform.GetChild(0).gameObject.SetActive(true);
            }

            

            
        }
        else
        {
            HexagonUIController.RemainingCharge++;
            ResetClick();
        }
        HexagonUIController.UpdateCountText();
    }

    /// <summary>
    /// Same charge rules as HawkEyeAllyClick. Activates the object holding the first
    /// RandomizeDigits under bgImg, then pulses the hack colours every 0.25 s.
    /// </summary>
    public void HackClick()
    {
        Debug.Log("hack click");

        if (juryClickState != JURY_CLICK_STATE.HACK)
        {
            if (juryClickState == JURY_CLICK_STATE.NONE)
            {
                if (HexagonUIController.RemainingCharge > 0)
                {
                    HexagonUIController.RemainingCharge--;
                    juryClickState = JURY_CLICK_STATE.HACK;
                   
                    // Inactive objects are included in the search. If no RandomizeDigits exists,
                    // indexing [0] throws before the charge display is refreshed, though the
                    // charge has already been spent.
                    bgImg.GetComponentsInChildren<RandomizeDigits>(true)[0].gameObject.SetActive(true);

                    if (bgTweenBase != null)
                    {
                        bgTweenBase.Stop();
                    }

                    bgTweenBase = Tween.Color(bgImg, HackColorStart, HackColorEnd, 0.25f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);
                }
            }
            else 
            {
                ResetClick();
                juryClickState = JURY_CLICK_STATE.HACK;

                bgImg.GetComponentsInChildren<RandomizeDigits>(true)[0].gameObject.SetActive(true);


                if (bgTweenBase != null)
                {
                    bgTweenBase.Stop();
                }

                bgTweenBase = Tween.Color(bgImg, HackColorStart, HackColorEnd, 0.25f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);
            }
            
        }
        else
        { 
            HexagonUIController.RemainingCharge++;
            ResetClick();
        }
        HexagonUIController.UpdateCountText();
    }

    /// <summary>
    /// Stores this object's name in the shared static field, so Update on this card, and on no card
    /// with a different name, accepts clicks.
    /// </summary>
    public void SetJuryTransformName()
    {
        JuryTransformName = transform.name;
    }

    /// <summary>
    /// An empty name makes Update on every card skip its click checks.
    /// </summary>
    public void RemoveJuryTransformName()
    {
        JuryTransformName = string.Empty;
    }

    /// <summary>
    /// Maps HexagonUIController.selectedStatIndex to a handler, with -1 meaning nothing is
    /// selected. For the left button: 0 Disconnect, 1 Charisma, 2 Ally, 3 Endurance, 4 Hack, 5
    /// Phishing, 6 Shaming, 7 Foster, 8 BigData, 9 Lobby, 10 HawkEyeAlly, 11 Polarization. The
    /// right button uses the same map except 2 calls EnemyClick and 10 calls HawkEyeEnemyClick. Any
    /// other value does nothing.
    /// </summary>
    void Update()
    {
        // The static string starts as null, which differs from empty, so this check passes before
        // the first Set. The name comparison below then fails and no handler runs.
        if(JuryTransformName != string.Empty)
        {
            // The left button is tested first, so if both buttons go down in the same frame, only
            // the left-button handler runs.
            if (Input.GetMouseButtonDown(0) && JuryTransformName == transform.name && HexagonUIController.selectedStatIndex != -1)
            {
                if (HexagonUIController.selectedStatIndex == 0)
                {
                    DisconnectClick();
                }
                else if(HexagonUIController.selectedStatIndex == 1)
                {
                    CharismaClick();
                }
                else if (HexagonUIController.selectedStatIndex == 2)
                {
                    AllyClick();
                }
                else if (HexagonUIController.selectedStatIndex == 3)
                {
                    EnduranceClick();
                }
                else if (HexagonUIController.selectedStatIndex == 4)
                {
                    HackClick();
                }
                else if (HexagonUIController.selectedStatIndex == 5)
                {
                    PhishingClick();
                }
                else if (HexagonUIController.selectedStatIndex == 6)
                {
                    ShamingClick();
                }
                else if (HexagonUIController.selectedStatIndex == 7)
                {
                    FosterClick();
                }
                else if (HexagonUIController.selectedStatIndex == 8)
                {
                    BigDataClick();
                }
                else if (HexagonUIController.selectedStatIndex == 9)
                {
                    LobbyClick();
                }
                else if (HexagonUIController.selectedStatIndex == 10)
                {
                    HawkEyeAllyClick();
                }
                else if (HexagonUIController.selectedStatIndex == 11)
                {
                    PolarizationClick();
                }
            }
            else if (Input.GetMouseButtonDown(1) && JuryTransformName == transform.name && HexagonUIController.selectedStatIndex != -1)
            {
                if (HexagonUIController.selectedStatIndex == 0)
                {
                    DisconnectClick();
                }
                else if (HexagonUIController.selectedStatIndex == 1)
                {
                    CharismaClick();
                }
                else if (HexagonUIController.selectedStatIndex == 2)
                {
                    EnemyClick();
                }
                else if (HexagonUIController.selectedStatIndex == 3)
                {
                    EnduranceClick();
                }
                else if (HexagonUIController.selectedStatIndex == 4)
                {
                    HackClick();
                }
                else if (HexagonUIController.selectedStatIndex == 5)
                {
                    PhishingClick();
                }
                else if (HexagonUIController.selectedStatIndex == 6)
                {
                    ShamingClick();
                }
                else if (HexagonUIController.selectedStatIndex == 7)
                {
                    FosterClick();
                }
                else if (HexagonUIController.selectedStatIndex == 8)
                {
                    BigDataClick();
                }
                else if (HexagonUIController.selectedStatIndex == 9)
                {
                    LobbyClick();
                }
                else if (HexagonUIController.selectedStatIndex == 10)
                {
                    HawkEyeEnemyClick();
                }
                else if (HexagonUIController.selectedStatIndex == 11)
                {
                    PolarizationClick();
                }
            }
        }
    }
}
