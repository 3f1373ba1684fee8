/*
 * Makes the Image and/or Text on this GameObject pulse by tweening its color toward a target whose
 * alpha is FadeAmount, then puts full opacity back on request. Highlight looks up the components
 * lazily, builds one tween per component on the first call and only restarts that tween on later
 * calls, so changes to color, fade or duration made after the first call are not picked up.
 * StopHighlight stops whichever tweens exist, sets alpha back to 1 and raises AfterStopHighlight.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Pixelplacement;
using Pixelplacement.TweenSystem;

namespace ELVAVAN
{
	public class HighlighterTween : MonoBehaviour
	{

		/// <summary>
		/// When true, OnEnable calls Highlight each time the object is enabled; after the first
		/// time this restarts the stored tween rather than building a new one.
		/// </summary>
		public bool autoStart = true;
		/// <summary>
		/// Color.black acts as a marker meaning keep the component's own RGB, and only an exact
		/// (0,0,0,1) counts as black. Any other value replaces the RGB with this color's RGB, while
		/// alpha still comes from FadeAmount.
		/// </summary>
		public Color highlightColorChoice = Color.black;
		/// <summary>
		/// Target alpha of the tween, from 0 to 1; with PingPong the alpha swings between the
		/// starting value and this one, for example 1 to 0.5 and back.
		/// </summary>
		[Tooltip("Lower makes more fade.")]
		public float FadeAmount = 0.5f;
		public float Duration = 0.25f;
		/// <summary>
		/// When true the tween runs once with LoopType.None and the component stays at the faded
		/// color; when false it loops in PingPong until StopHighlight is called.
		/// </summary>
		public bool shotOnce = false;

		public UnityEvent AfterStopHighlight;

		private void OnEnable()
		{
			if (autoStart)
			{
				Highlight();
			}
		}

		public void Highlight()
		{
			// Lookups run on every call but assign only while the field is still null, so each
			// component that exists is fetched once.
			AssignIfNecessary();
            Debug.Log("Highlight çalıştı");
			if (highlighterImage != null)
			{
                Debug.Log("Image null değil ");
                // A tween is built only the first time; later calls reach Start on the stored
                // tween instead.
                if (highlightTweenImage == null)
                {
                    Debug.Log("Tween null");
                    if (highlightColorChoice == Color.black)
                    {
                       
                        if (shotOnce==false)
                        {
                            
							highlightTweenImage =
                                Tween.Color(highlighterImage, new Color(highlighterImage.color.r, highlighterImage.color.g, highlighterImage.color.b, FadeAmount), Duration, 0f, Tween.EaseLinear, Tween.LoopType.PingPong);

						}
                        else
                        {
                            highlightTweenImage =
                                Tween.Color(highlighterImage, new Color(highlighterImage.color.r, highlighterImage.color.g, highlighterImage.color.b, FadeAmount), Duration, 0f, Tween.EaseLinear, Tween.LoopType.None);
                        }

                    }
                    else
                    {
                        if (shotOnce==false)
                        {
                            highlightTweenImage =
                                Tween.Color(highlighterImage, new Color(highlightColorChoice.r, highlightColorChoice.g, highlightColorChoice.b, FadeAmount), Duration, 0f, Tween.EaseLinear, Tween.LoopType.PingPong);

                        }
                        else
                        {
                            highlightTweenImage =
                                Tween.Color(highlighterImage, new Color(highlightColorChoice.r, highlightColorChoice.g, highlightColorChoice.b, FadeAmount), Duration, 0f, Tween.EaseLinear, Tween.LoopType.None);
                        }
                    }
                }
                else
                {
                    // Restarts the stored tween with the target color and duration captured when
                    // it was built.
                    highlightTweenImage.Start();
                }
                
           
		}
			
		
            // The Text goes through the same branching as the Image; if either component is
            // absent, its tween stays null and is skipped.
            if (highlighterText != null)
			{
                if (highlightTweenText == null)
                {
                    if (highlightColorChoice == Color.black)
                    {
                        if (shotOnce==false)
                        {
							highlightTweenText =
                                Tween.Color(highlighterText, new Color(highlighterText.color.r, highlighterText.color.g, highlighterText.color.b, FadeAmount), Duration, 0f, Tween.EaseLinear, Tween.LoopType.PingPong);

						}
                        else
                        {
                            highlightTweenText =
                                Tween.Color(highlighterText, new Color(highlighterText.color.r, highlighterText.color.g, highlighterText.color.b, FadeAmount), Duration, 0f, Tween.EaseLinear, Tween.LoopType.None);
                        }
					}
					else
					{
					    if (shotOnce==false)
                        {
							highlightTweenText =
                                Tween.Color(highlighterText, new Color(highlightColorChoice.r, highlightColorChoice.g, highlightColorChoice.b, FadeAmount), Duration, 0f, Tween.EaseLinear, Tween.LoopType.PingPong);

						}
                        else
                        {
                            highlightTweenText =
                                Tween.Color(highlighterText, new Color(highlightColorChoice.r, highlightColorChoice.g, highlightColorChoice.b, FadeAmount), Duration, 0f, Tween.EaseLinear, Tween.LoopType.None);
                        }
					}

                }
                else
                {
                    highlightTweenText.Start();
                }
               
			}
		}

        /// <summary>
        /// Null until Highlight first finds the matching component, so StopHighlight can treat
        /// non-null as proof that the component exists.
        /// </summary>
        private TweenBase highlightTweenImage;
        private TweenBase highlightTweenText;


        private Image highlighterImage;
        private Text highlighterText;
        void AssignIfNecessary()
        {
            if (highlighterImage == null)
            {
                if (GetComponent<Image>() != null)
                    highlighterImage = GetComponent<Image>();
            }

            if (highlighterText == null)
            { 
			if (GetComponent<Text>() != null)
				highlighterText = GetComponent<Text>();
            }

        }


        public void StopHighlight()
		{
            Debug.Log("stp Highlight çalıştı");
            if (highlightTweenImage!=null)
            {
				highlightTweenImage.Stop();
				// Only alpha is reset to 1; if a highlight color was chosen, the RGB keeps
				// whatever value the tween had reached.
				highlighterImage.color =  new Color(highlighterImage.color.r, highlighterImage.color.g, highlighterImage.color.b, 1);

			}

			if (highlightTweenText != null)
			{
				highlightTweenText.Stop();
				highlighterText.color = new Color(highlighterText.color.r, highlighterText.color.g, highlighterText.color.b, 1);

			}

			// Listeners run after both components are restored, even when no tween was ever
			// created.
			if (AfterStopHighlight != null)
				AfterStopHighlight.Invoke();

		}

		
	}
}
