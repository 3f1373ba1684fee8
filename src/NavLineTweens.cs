/*
 * Animates the width of a line image between 0 and 64 with bouncing Pixelplacement value tweens.
 * Shrink and Extend each stop the other's tween before starting their own, and a lock can hold the
 * line open.
 */
using Pixelplacement;
using Pixelplacement.TweenSystem;
using UnityEngine;
using UnityEngine.UI;

public class NavLineTweens : MonoBehaviour
{
    [SerializeField]
    private Image navLineImage;

    private TweenBase shrinkTween;

    private TweenBase extendTween;

    private bool shrinkLocked;

    /// <summary>
    /// Releasing the lock shrinks the line at once if it still has any width.
    /// </summary>
    public void SetShrinkLocked(bool b)
    {
        shrinkLocked = b;
        if(shrinkLocked == false && navLineImage.rectTransform.sizeDelta.x > 0)
        {
            Shrink();
        }
    }
    public void SetLineWidth(float f)
    {
        navLineImage.rectTransform.sizeDelta = new Vector2(f, navLineImage.rectTransform.sizeDelta.y);
    }

    public void Shrink()
    {
        if (!shrinkLocked)
        {
            if(extendTween != null)
            {
                extendTween.Stop();
            }
            if (shrinkTween == null)
            {
                // Tweens are built once and restarted, so shrinking always runs from 64, even
                // after an extend that was stopped halfway.
                shrinkTween = Tween.Value(64f, 0f, SetLineWidth, 0.5f, 0f, Tween.EaseBounce, Tween.LoopType.None, null, null, true);

            }
            shrinkTween.Start();
        }
    }

    public void Extend()
    {
        if (shrinkTween != null)
        {
            shrinkTween.Stop();
        }
        if (extendTween == null)
        {
            extendTween = Tween.Value(0f, 64f, SetLineWidth, 0.5f, 0f, Tween.EaseBounce, Tween.LoopType.None, null, null, true);
            
        }
        extendTween.Start();
    }
}
