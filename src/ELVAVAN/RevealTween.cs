/*
 * Fades this GameObject's Image alpha to revealValue over Duration with a single non-looping
 * tween, and raises AfterRevealed each time that tween completes. The tween is built on the first
 * Reveal and restarted on later ones. With revealOnce set, only the first Reveal that finds an
 * Image runs it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Pixelplacement;
using Pixelplacement.TweenSystem;

namespace ELVAVAN
{
public class RevealTween : MonoBehaviour
{
    
    private TweenBase revealTween;
    public bool autoStart = true;
    public float Duration = 0.25f;
    public bool revealOnce = true;
    public float revealValue = 1f;


    /// <summary>
    /// Counts Reveal calls that found an Image; with revealOnce true, the first call moves it from
    /// 0 to 1 and every later call is skipped.
    /// </summary>
    private int revealCounter = 0;
    
    public UnityEvent AfterRevealed;

    private Image revealImage;

	 void OnEnable()
    {
		if (revealImage == null)
        {
            if (GetComponent<Image>() != null)
            {
                revealImage = GetComponent<Image>();
            }
            else
            {
                Debug.LogError("Image didnt found");
			}
			
        }
        if (autoStart)
        {
            Reveal();
        }
        
    }	


    public void Reveal()
    {
        if (revealOnce == false || revealCounter == 0 )
        {

            if (revealImage != null)
            {
                if (revealTween == null)
                {
                    // Revealed is passed as the completion callback, so AfterRevealed fires when
                    // the tween finishes rather than when it starts.
                    revealTween = Tween.Color(revealImage, new Color(revealImage.color.r, revealImage.color.g, revealImage.color.b, revealValue), Duration, 0f, Tween.EaseLinear, Tween.LoopType.None, null, Revealed);
                }
                else
                {
                    revealTween.Start();
                }
                revealCounter += 1;
            }
        }
     }


    void Revealed()
    {
       
        AfterRevealed.Invoke();
    }


}
}
