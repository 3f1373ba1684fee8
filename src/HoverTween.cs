/*
 * Fades up to two Text and three Image colors toward one hover color and back to one original
 * color using Pixelplacement tweens. Hover and UnHover check the Button's interactable flag when a
 * Button is cached or assigned; otherwise only hoverEnabled gates them. ForceHover and
 * ForceUnHover skip the Button check. Every entry point first stops the tweens it kept from
 * earlier calls and then starts new tweens from each element's current color, so a reversal
 * partway through continues from the partly blended color. Start and OnEnable can apply the hover
 * state automatically.
 */
using UnityEngine;
using UnityEngine.UI;
using Pixelplacement;
using Pixelplacement.TweenSystem;
using UnityEngine.EventSystems;

public class HoverTween : MonoBehaviour
{
    /// <summary>
    /// Master switch checked by all four entry points; when it is false, none of them stops or
    /// starts any tween.
    /// </summary>
    public bool hoverEnabled;
    /// <summary>
    /// All five targets are optional: null slots are skipped, and each non-null one gets its own
    /// tween handle below.
    /// </summary>
    public Text effectedText;
    public Text effectedText2;
    public Image effectedImages;
    public Image effectedImages2;
    public Image effectedImages3;
    /// <summary>
    /// Length in seconds of every color tween; a reversal partway through still takes the full
    /// duration, so an unhover at 0.1 s of a 0.25 s fade runs another 0.25 s.
    /// </summary>
    public float duration = 0.25f;
    /// <summary>
    /// Passed as each tween's time-scale flag; when false, the fades keep running even when
    /// Time.timeScale is zero.
    /// </summary>
    public bool useTimeScale = true;
    /// <summary>
    /// When true, Start and OnEnable call Hover, so the object shows the hover color as soon as it
    /// becomes active.
    /// </summary>
    public bool autoHover = false;
    /// <summary>
    /// The single color every element returns to on unhover; it is not read from the elements, so
    /// elements that started with different colors all end on this one.
    /// </summary>
    public Color original;
    public Color hoverColor;

    /// <summary>
    /// Handle of the latest tween for each element, kept so the next call can stop it before
    /// starting another; each stays null until its element is first tweened.
    /// </summary>
    private TweenBase hoverTweenText;
    private TweenBase hoverTweenText2;
    private TweenBase hoverTweenImage;
    private TweenBase hoverTweenImage2;
    private TweenBase hoverTweenImage3;

    /// <summary>
    /// Button whose interactable flag gates Hover and UnHover. Start replaces it with a Button on
    /// the same GameObject when one exists; otherwise any inspector-assigned value is kept.
    /// </summary>
    public Button but;
    /// <summary>
    /// Caches the Button before the optional auto hover, so the Hover call here already applies the
    /// interactable check. Unity runs OnEnable before the first Start, so with autoHover both may
    /// call Hover on first activation; because each call stops the earlier tweens first, the second
    /// tween replaces the first instead of overlapping it.
    /// </summary>
    private void Start()
    {
        if(GetComponent<Button>()!=null)
        {
            but = GetComponent<Button>();
        }
        if (autoHover)
        {
            if (hoverEnabled)
            {
                Hover();
            }
        }
    }

    /// <summary>
    /// Reapplies the hover color each time the object is re-enabled. On the first enable, 'but'
    /// holds only its inspector value because Start has not run yet.
    /// </summary>
    private void OnEnable()
    {
        if (autoHover)
        {
            if (hoverEnabled)
            {
                Hover();
            }
        }
    }

    /// <summary>
    /// Fades the elements to hoverColor. With a Button, a non-interactable button leaves the colors
    /// untouched; without one, only hoverEnabled matters.
    /// </summary>
    public void Hover()
    {
        if(but!=null)
        {
            if(hoverEnabled && but.interactable)
            {
                Debug.Log("Hover");
                // Stop the previous tweens first so that only one of this component's tweens
                // drives each element's color, including any UnHover fade still in progress.
                if (hoverTweenText != null)
                {
                    hoverTweenText.Stop();
                }
                if (hoverTweenImage != null)
                {
                    hoverTweenImage.Stop();
                }
                if (hoverTweenText2 != null)
                {
                    hoverTweenText2.Stop();
                }
                if (hoverTweenImage2 != null)
                {
                    hoverTweenImage2.Stop();
                }
                if (hoverTweenImage3 != null)
                {
                    hoverTweenImage3.Stop();
                }

                // Each tween runs from the element's current color with linear easing, no delay,
                // no loop and no callbacks.
                if (effectedText != null)
                {
                    hoverTweenText = Tween.Color(effectedText, effectedText.color, hoverColor, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
                }
                if (effectedText2 != null)
                {
                    hoverTweenText2 = Tween.Color(effectedText2, effectedText2.color, hoverColor, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
                }
                if (effectedImages != null)
                {
                    hoverTweenImage = Tween.Color(effectedImages, effectedImages.color, hoverColor, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
                }
                if (effectedImages2 != null)
                {
                    hoverTweenImage2 = Tween.Color(effectedImages2, effectedImages2.color, hoverColor, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
                }
                if (effectedImages3 != null)
                {
                    hoverTweenImage3 = Tween.Color(effectedImages3, effectedImages3.color, hoverColor, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
                }
            }
        }
        else if(hoverEnabled)
        {
            // Reached when no Button is cached or assigned; this runs the same stop-then-restart
            // sequence, gated only by hoverEnabled.
            if (hoverTweenText != null)
            {
                hoverTweenText.Stop();
            }
            if (hoverTweenImage != null)
            {
                hoverTweenImage.Stop();
            }
            if (hoverTweenText2 != null)
            {
                hoverTweenText2.Stop();
            }
            if (hoverTweenImage2 != null)
            {
                hoverTweenImage2.Stop();
            }
            if (hoverTweenImage3 != null)
            {
                hoverTweenImage3.Stop();
            }

            // Current color to hoverColor, as on the Button path.
            if (effectedText != null)
            {
                hoverTweenText = Tween.Color(effectedText, effectedText.color, hoverColor, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
            }
            if (effectedText2 != null)
            {
                hoverTweenText2 = Tween.Color(effectedText2, effectedText2.color, hoverColor, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
            }
            if (effectedImages != null)
            {
                hoverTweenImage = Tween.Color(effectedImages, effectedImages.color, hoverColor, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
            }
            if (effectedImages2 != null)
            {
                hoverTweenImage2 = Tween.Color(effectedImages2, effectedImages2.color, hoverColor, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
            }
            if (effectedImages3 != null)
            {
                hoverTweenImage3 = Tween.Color(effectedImages3, effectedImages3.color, hoverColor, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
            }
        }
    }

    /// <summary>
    /// Same hover sequence, but it ignores the Button, so colors change even when the button is not
    /// interactable; hoverEnabled still applies.
    /// </summary>
    public void ForceHover()
    {
        if (hoverEnabled)
        {
            // Stopping here also cancels any unhover fade that is still running, so the two
            // directions never compete for an element.
            if (hoverTweenText != null)
            {
                hoverTweenText.Stop();
            }
            if (hoverTweenImage != null)
            {
                hoverTweenImage.Stop();
            }
            if (hoverTweenText2 != null)
            {
                hoverTweenText2.Stop();
            }
            if (hoverTweenImage2 != null)
            {
                hoverTweenImage2.Stop();
            }
            if (hoverTweenImage3 != null)
            {
                hoverTweenImage3.Stop();
            }

            // Starts again from the current, possibly half-faded, color.
            if (effectedText != null)
            {
                hoverTweenText = Tween.Color(effectedText, effectedText.color, hoverColor, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
            }
            if (effectedText2 != null)
            {
                hoverTweenText2 = Tween.Color(effectedText2, effectedText2.color, hoverColor, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
            }
            if (effectedImages != null)
            {
                hoverTweenImage = Tween.Color(effectedImages, effectedImages.color, hoverColor, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
            }
            if (effectedImages2 != null)
            {
                hoverTweenImage2 = Tween.Color(effectedImages2, effectedImages2.color, hoverColor, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
            }
            if (effectedImages3 != null)
            {
                hoverTweenImage3 = Tween.Color(effectedImages3, effectedImages3.color, hoverColor, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
            }
        }
    }

    /// <summary>
    /// Mirror of Hover that fades every element back to 'original'. The same gates apply, so a
    /// button that becomes non-interactable while hovered keeps its hover color until ForceUnHover
    /// runs.
    /// </summary>
    public void UnHover()
    {
        if (but != null)
        {
            if (hoverEnabled && but.interactable)
            {
                Debug.Log("Unhover");
                // Cancel any running hover fade before reversing it.
                if (hoverTweenText != null)
                {
                    hoverTweenText.Stop();
                }
                if (hoverTweenImage != null)
                {
                    hoverTweenImage.Stop();
                }
                if (hoverTweenText2 != null)
                {
                    hoverTweenText2.Stop();
                }
                if (hoverTweenImage2 != null)
                {
                    hoverTweenImage2.Stop();
                }
                if (hoverTweenImage3 != null)
                {
                    hoverTweenImage3.Stop();
                }

                // Starts from the current color, so an unhover during a hover fade reverses from
                // the partly blended color rather than jumping to hoverColor first.
                if (effectedText != null)
                {
                    hoverTweenText = Tween.Color(effectedText, effectedText.color, original, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
                }
                if (effectedText2 != null)
                {
                    hoverTweenText2 = Tween.Color(effectedText2, effectedText2.color, original, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
                }
                if (effectedImages != null)
                {
                    hoverTweenImage = Tween.Color(effectedImages, effectedImages.color, original, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
                }
                if (effectedImages2 != null)
                {
                    hoverTweenImage2 = Tween.Color(effectedImages2, effectedImages2.color, original, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
                }
                if (effectedImages3 != null)
                {
                    hoverTweenImage3 = Tween.Color(effectedImages3, effectedImages3.color, original, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
                }
            }
        }
        else if(hoverEnabled)
        {
            // Path without a Button, gated only by hoverEnabled; the Debug.Log call appears only
            // on the Button path.
            if (hoverTweenText != null)
            {
                hoverTweenText.Stop();
            }
            if (hoverTweenImage != null)
            {
                hoverTweenImage.Stop();
            }
            if (hoverTweenText2 != null)
            {
                hoverTweenText2.Stop();
            }
            if (hoverTweenImage2 != null)
            {
                hoverTweenImage2.Stop();
            }
            if (hoverTweenImage3 != null)
            {
                hoverTweenImage3.Stop();
            }

            // Same tween settings as the Button path, targeting 'original'.
            if (effectedText != null)
            {
                hoverTweenText = Tween.Color(effectedText, effectedText.color, original, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
            }
            if (effectedText2 != null)
            {
                hoverTweenText2 = Tween.Color(effectedText2, effectedText2.color, original, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
            }
            if (effectedImages != null)
            {
                hoverTweenImage = Tween.Color(effectedImages, effectedImages.color, original, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
            }
            if (effectedImages2 != null)
            {
                hoverTweenImage2 = Tween.Color(effectedImages2, effectedImages2.color, original, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
            }
            if (effectedImages3 != null)
            {
                hoverTweenImage3 = Tween.Color(effectedImages3, effectedImages3.color, original, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
            }
        }
    }

    /// <summary>
    /// Fades back to 'original' whatever the Button's interactable state, for instance to reset
    /// colors after the button is disabled while hovered; hoverEnabled still applies.
    /// </summary>
    public void ForceUnHover()
    {
        if (hoverEnabled)
        {
            // Stop every kept handle so the fade back is not competing with an earlier hover
            // tween.
            if (hoverTweenText != null)
            {
                hoverTweenText.Stop();
            }
            if (hoverTweenImage != null)
            {
                hoverTweenImage.Stop();
            }
            if (hoverTweenText2 != null)
            {
                hoverTweenText2.Stop();
            }
            if (hoverTweenImage2 != null)
            {
                hoverTweenImage2.Stop();
            }
            if (hoverTweenImage3 != null)
            {
                hoverTweenImage3.Stop();
            }

            // Each non-null element fades from its current color to 'original' over duration
            // seconds.
            if (effectedText != null)
            {
                hoverTweenText = Tween.Color(effectedText, effectedText.color, original, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
            }
            if (effectedText2 != null)
            {
                hoverTweenText2 = Tween.Color(effectedText2, effectedText2.color, original, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
            }
            if (effectedImages != null)
            {
                hoverTweenImage = Tween.Color(effectedImages, effectedImages.color, original, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
            }
            if (effectedImages2 != null)
            {
                hoverTweenImage2 = Tween.Color(effectedImages2, effectedImages2.color, original, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
            }
            if (effectedImages3 != null)
            {
                hoverTweenImage3 = Tween.Color(effectedImages3, effectedImages3.color, original, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, null, useTimeScale);
            }
        }
    }
}
