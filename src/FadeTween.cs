/*
 * Fades the Image on the same object towards full or zero alpha each time the component is
 * enabled. It uses a Pixelplacement colour tween that is built once and then replayed.
 */
using Pixelplacement;
using Pixelplacement.TweenSystem;
using UnityEngine;
using UnityEngine.UI;

public class FadeTween : MonoBehaviour
{
    public FadeType fadeType;

    public float duration;

    private TweenBase fadeTween;

    private Image fadeImage;

    private void OnEnable()
    {

        if (fadeImage == null)
        {
            fadeImage = GetComponent<Image>();
        }

        Fade(fadeType);
    }

    /// <summary>
    /// Only the first call uses f, building the tween from the image's current colour to alpha 1 or
    /// 0. Later calls restart that stored tween whatever f is.
    /// </summary>
    public void Fade(FadeType f)
    {
        if (fadeTween == null)
        {
            if (f == FadeType.FadeIn)
            {
                fadeTween = Tween.Color(fadeImage, new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, 1f), duration, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
            }
            else
            {
                fadeTween = Tween.Color(fadeImage, new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, 0f), duration, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
            }

        }
        else
        {
            fadeTween.Start();
        }
    }

    private void OnDisable()
    {
        fadeTween.Stop();
    }
}
