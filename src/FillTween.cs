/*
 * Animates the fill amount of this object's Image, and of up to two more Images in lockstep, from
 * its current value to val over duration, then invokes onFilled. Enabling the object resets the
 * fill to 0 and starts filling when autoStart is set.
 */
using Pixelplacement;
using Pixelplacement.TweenSystem;
using UnityEngine;
using UnityEngine.UI;

public class FillTween : MonoBehaviour
{
    private Image fillImage;
    public Image fillImage2;
    public Image fillImage3;
    
    private TweenBase fillT;
    
    public bool autoStart;
    public float duration;
    public float val;
    public UnityEngine.Events.UnityAction onFilled;

    private void OnEnable()
    {
        fillImage = GetComponent<Image>();
        fillImage.fillAmount = 0;
        
        if (autoStart)
        {
            Fill();
        }
    }

    public void Fill()
    {
        if (fillT != null)
        {
            fillT.Stop();
        }

        // Because the tween starts from the current fill, calling Fill after StopFill resumes from
        // there rather than restarting. Any earlier tween is stopped first so that two tweens
        // never write the fill at once.
        fillT = Tween.Value(fillImage.fillAmount, val, f => SetFillAmount(f), duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () =>
        {
            onFilled?.Invoke();
        });
    }

    public void StopFill()
    {
        if (fillT != null)
        {
            fillT.Stop();
        }
    }

    void SetFillAmount(float f)
    {
        fillImage.fillAmount = f;
        
        if (fillImage2 != null)
        {
            fillImage2.fillAmount = f;
        }
        
        if (fillImage3 != null)
        {
            fillImage3.fillAmount = f;
        }
    }
}
