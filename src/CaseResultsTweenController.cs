/*
 * Animates the case-results screen with Pixelplacement tweens. The results and highlight panels
 * expand in, the highlight strip scrolls back and forth, and its icon rows fill. On close, both
 * panels collapse and the abilities page builds in one stat at a time. Each sequence is a chain of
 * completion callbacks, so a step starts only when the tween before it finishes. Panel motion goes
 * through PanelOpening and AnchorSizeTween, which tween anchoredPosition and sizeDelta between
 * keyframes, while the scroll loop keeps its current tween and direction in fields so it can be
 * stopped and resumed mid-way.
 */
using Pixelplacement;
using Pixelplacement.TweenSystem;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CaseResultsTweenController : MonoBehaviourWait
{
    public CourtroomController cController;
    public ContactsLevelUpUIController contactsLevelUpUIController;
    public CaseResultPageUIController caseResultsPageUIController;

    /// <summary>
    /// The highlight panel expands and collapses as a whole, and the ping-pong loop drives the
    /// horizontal position of its ScrollRect.
    /// </summary>
    public RectTransform HighlightRect;
    public ScrollRect HighlightsScrollRect;

    //Abilities Page
    public RectTransform Header;

    public RectTransform CaseResultRect;

    //Intelligence Page
    public RectTransform IntelligenceRect;
    public RectTransform IntelligenceBarRect;
    public RectTransform IntelligenceDescriptionRect;

    //Perception Page
    public RectTransform PerceptionRect;
    public RectTransform PerceptionBarRect;
    public RectTransform PerceptionDescriptionRect;

    //Charisma Page
    public RectTransform CharismaRect;
    public RectTransform CharismaBarRect;
    public RectTransform CharismaDescriptionRect;

    //Endurance Page
    public RectTransform EnduranceRect;
    public RectTransform EnduranceBarRect;
    public RectTransform EnduranceDescriptionRect;

    /// <summary>
    /// Seconds for one full sweep from one end of the highlight scroll to the other;
    /// ResumeSlideTween scales it by the distance still left.
    /// </summary>
    public float ScrollRectMoveDuration;
    /// <summary>
    /// Direction of the scroll leg now running, kept so ResumeSlideTween knows which end to head
    /// for.
    /// </summary>
    private bool isDirectionRight;
    /// <summary>
    /// Holds the newest scroll leg; each leg overwrites it, so stopping it halts the loop that is
    /// running.
    /// </summary>
    private TweenBase slideTween;

    /// <summary>
    /// Guards the proceed button so repeated activate or deactivate calls leave it as it is.
    /// </summary>
    public bool isEndCaseButtonActivated = false;

    /// <summary>
    /// Both expand sequences start in the same frame and run side by side, not one after the other.
    /// </summary>
    public void InitialiseCaseResults()
    {
        InitialiseMainPanel();
        InitialiseHighlight();
    }

    public void CloseCaseResults()
    {
        CloseMainPanel();
        // Only the highlight close carries the follow-up, so the END CASE label and the abilities
        // page wait for that panel. The main panel's close runs alongside and also lasts 0.75 s in
        // total.
        CloseHighlight(() => 
        {
            // The translated label goes into the TextShuffler's exampleText before the shuffler is
            // switched on.
            caseResultsPageUIController.ProceedButton.GetComponent<TextShuffler>().exampleText.text = cController.GetTranslated("END CASE", new string[] { });
            caseResultsPageUIController.ProceedButton.GetComponent<TextShuffler>().enabled = true;

            InstantiateAbilitiesPage();
        });
    }

    public void EndCaseButtonDeactivated()
    {
        // Only acts on the first call after an activation; later calls change nothing.
        if (isEndCaseButtonActivated)
        {
            isEndCaseButtonActivated = false;
            caseResultsPageUIController.ProceedButton.interactable = false;
            caseResultsPageUIController.ProceedButton.GetComponent<HoverTween>().ForceUnHover();
        }
    }

    public void EndCaseButtonActivated()
    {
        if (!isEndCaseButtonActivated)
        {
            isEndCaseButtonActivated = true;
            caseResultsPageUIController.ProceedButton.interactable = true;
            HoverTween hTween = caseResultsPageUIController.ProceedButton.GetComponent<HoverTween>();
            // Green at full alpha on hover and at half alpha at rest, so the enabled button reads
            // as green.
            hTween.hoverColor = new Color(0f, 1f, 0f, 1f);
            hTween.original = new Color(0f, 1f, 0f, .5f);
            hTween.Hover();

            // Hover is forced on, then dropped through the inherited Wait with 0.25, giving a
            // short flash to mark the button as ready.
            Wait(.25f, () =>
            {
                hTween.UnHover();
            });
        }
        else
            Debug.Log("OLMAZ");
    }

    public void InstantiateAbilitiesPage()
    {
        // Resets the flag and disables the button directly, so the next EndCaseButtonActivated
        // call takes its enabling branch.
        isEndCaseButtonActivated = false;
        caseResultsPageUIController.ProceedButton.interactable = false;
        caseResultsPageUIController.ProceedButton.GetComponent<HoverTween>().ForceUnHover();

        caseResultsPageUIController.AbilitiesCanvasObj.gameObject.SetActive(true);

        // The header grows from height 0 to 70 over 0.25 s. The stat bars then open one after
        // another, each starting from 4, and the Endurance row shows the Vigor value.
        Tween.Size(Header, new Vector2(Header.sizeDelta.x, 0f), new Vector2(Header.sizeDelta.x, 70f), .25f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () => {
            OpenBar(IntelligenceRect, IntelligenceBarRect, IntelligenceDescriptionRect, 4, caseResultsPageUIController.character.Intelligence, () => 
            {
                    OpenBar(PerceptionRect, PerceptionBarRect, PerceptionDescriptionRect, 4, caseResultsPageUIController.character.Perception, () => 
                    {
                        OpenBar(CharismaRect, CharismaBarRect, CharismaDescriptionRect, 4, caseResultsPageUIController.character.Charisma, () => 
                        {
                            OpenBar(EnduranceRect, EnduranceBarRect, EnduranceDescriptionRect, 4, caseResultsPageUIController.character.Vigor, () => 
                            {
                                // AddListener appends, so every completed run of this chain adds
                                // one more listener that opens the contacts level-up screen.
                                caseResultsPageUIController.ProceedButton.onClick.AddListener(() => { contactsLevelUpUIController.Instantiate(); });
                            });
                        });
                    });
            });
        });
    }

    public void BarTween(BarSliderController bSlidercontroller, float from, float to)
    {
        // Maps the stat scale so that 4 becomes 0 and 9 becomes 1. The duration equals the change,
        // so the fill moves one full bar per second. For example, from 4 to 6.5 gives 0 to 0.5
        // over 0.5 s.
        float oldValue = (from - 4f) / 5f;
        float newValue = (to - 4f) / 5f;
        Tween.Value(oldValue, newValue, bSlidercontroller.ChangeBGFill, newValue - oldValue, 0f, Tween.EaseLinear);
    }

    public void OpenBar(RectTransform MainRect, RectTransform BarRect, RectTransform DescriptionRect, float fromVal, float toVal, UnityEngine.Events.UnityAction OnBarOpened)
    {
        // Three 0.25 s stages: the label panel widens from 15 to 148, then the bar from 0 to
        // 571.24, then the description from 0 to 360.22.
        MainRect.gameObject.SetActive(true);
        PanelOpening(MainRect,
                    new Vector2(37.769f, MainRect.anchoredPosition.y),
                    new Vector2(103.6f, MainRect.anchoredPosition.y),
                    new Vector2(15f, MainRect.sizeDelta.y),
                    new Vector2(148f, MainRect.sizeDelta.y),
                    () =>
                    {
                        BarRect.gameObject.SetActive(true);
                        PanelOpening(BarRect,
                            new Vector2(67.635f, BarRect.anchoredPosition.y),
                            new Vector2(420.9f, BarRect.anchoredPosition.y),
                            new Vector2(0f, BarRect.sizeDelta.y),
                            new Vector2(571.24f, BarRect.sizeDelta.y),
                            () =>
                            {
                                // The fill tween runs beside the description's opening.
                                // OnBarOpened waits only for the description, so the next bar can
                                // start while this fill is still moving.
                                BarTween(BarRect.GetComponent<BarSliderController>(), fromVal, toVal);
                                DescriptionRect.gameObject.SetActive(true);
                                PanelOpening(DescriptionRect,
                                            new Vector2(775.1f, DescriptionRect.anchoredPosition.y),
                                            new Vector2(1021.3f, DescriptionRect.anchoredPosition.y),
                                            new Vector2(0f, DescriptionRect.sizeDelta.y),
                                            new Vector2(360.22f, DescriptionRect.sizeDelta.y),
                                            ()=> 
                                            {
                                                OnBarOpened();
                                            },
                                            .25f, Tween.EaseLinear);
                            },
                            .25f, Tween.EaseLinear);
                    },
                    .25f, Tween.EaseLinear);
    }

    public void Fill(int found, int total, UnityEngine.UI.Image[] usedArray)
    {
        // Converts the ratio into five segments. For example, 9 found of 10 gives 4.5, so
        // fillAmounts becomes 1, 1, 1, 1 and 0.5.
        float fillAmount = (float) found / (float) total * 5f;
        float[] fillAmounts = new float[5];
        // The tween chain below touches images 0 to 4, so each array passed in is expected to hold
        // five images.
        for (int i = 0; i < usedArray.Length; i++)
        {
            if (fillAmount >= (i + 1))
            {
                fillAmounts[i] = 1f;
            }
            else
            {
                fillAmounts[i] = fillAmount - i;
            }
        }

        // Segments fill one at a time from empty, 0.3 s each, so a full row takes 1.5 s.
        Tween.Value(0f, fillAmounts[0], x => { usedArray[0].fillAmount = x; }, .3f, 0, Tween.EaseLinear, Tween.LoopType.None, null, () =>
        {
            Tween.Value(0f, fillAmounts[1], x => { usedArray[1].fillAmount = x; }, .3f, 0, Tween.EaseLinear, Tween.LoopType.None, null, () =>
            {
                Tween.Value(0f, fillAmounts[2], x => { usedArray[2].fillAmount = x; }, .3f, 0, Tween.EaseLinear, Tween.LoopType.None, null, () =>
                {
                    Tween.Value(0f, fillAmounts[3], x => { usedArray[3].fillAmount = x; }, .3f, 0, Tween.EaseLinear, Tween.LoopType.None, null, () =>
                    {
                        Tween.Value(0f, fillAmounts[4], x => { usedArray[4].fillAmount = x; }, .3f, 0, Tween.EaseLinear);
                    });
                });
            });
        });
    }

    /// <summary>
    /// Endless ping-pong: each leg sweeps 0 to 1 or 1 to 0, and its completion calls this method
    /// again with the opposite direction.
    /// </summary>
    public void MoveScrollRectRight(bool isRight)
    {
        isDirectionRight = isRight;
        if (isRight)
        {
            slideTween = Tween.Value(0f, 1f, MoveScrollViewFnc, ScrollRectMoveDuration, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () =>
            {
                MoveScrollRectRight(!isRight);
            });
        }
        else
        {
            slideTween = Tween.Value(1f, 0f, MoveScrollViewFnc, ScrollRectMoveDuration, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () =>
            {
                MoveScrollRectRight(!isRight);
            });
        }
    }

    public void StopSlideTween()
    {
        // slideTween stays null until the first leg starts, hence the check.
        if (slideTween != null)
        {
            slideTween.Stop();
        }
    }

    public void ResumeSlideTween()
    {
        if (slideTween != null)
        {
            slideTween.Stop();
        }
        
        // Restarts the interrupted leg from where the scroll now sits and scales the time by the
        // distance left, so speed matches a full sweep. For example, with duration 10 at 0.3,
        // heading right takes 7 s and heading left takes 3 s.
        float currVal = HighlightsScrollRect.horizontalNormalizedPosition;
        if (isDirectionRight)
        {
            slideTween = Tween.Value(currVal, 1f, MoveScrollViewFnc, ScrollRectMoveDuration * (1 - currVal), 0f, Tween.EaseLinear, Tween.LoopType.None, null, () =>
            {
                MoveScrollRectRight(!isDirectionRight);
            });
        }
        else
        {
            slideTween = Tween.Value(currVal, 0f, MoveScrollViewFnc, ScrollRectMoveDuration * currVal, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () =>
            {
                MoveScrollRectRight(!isDirectionRight);
            });
        }
    }

    void MoveScrollViewFnc(float val)
    {
        HighlightsScrollRect.horizontalNormalizedPosition = val;
    }

    void InitialiseMainPanel()
    {
        // The anchor holds still while the width grows from -1197.7 to -40.2 over 0.5 s. The panel
        // then moves to (0, 223.2) and its height changes to -564.68 over 0.25 s with a strong
        // ease-in.
        PanelOpening(CaseResultRect,
                     new Vector2(-6.2f, 411.4f),
                     new Vector2(-6.2f, 411.4f),
                     new Vector2(0f, 223.2f),
                     new Vector2(-1197.7f, -941.15f),
                     new Vector2(-40.2f, -941.15f),
                     new Vector2(-40f, -564.68f),
                     () =>
                     {
                         
                     },
                     .5f, .25f, Tween.EaseLinear, Tween.EaseInStrong);
    }

    void CloseMainPanel()
    {
        // Plays the opening keyframes in reverse with the durations swapped, then deactivates the
        // panel.
        PanelOpening(CaseResultRect,
                     new Vector2(0f, 223.2f),
                     new Vector2(-6.2f, 411.4f),
                     new Vector2(-6.2f, 411.4f),
                     new Vector2(-40f, -564.68f),
                     new Vector2(-40.2f, -941.15f),
                     new Vector2(-1197.7f, -941.15f),
                     () =>
                     {
                         CaseResultRect.gameObject.SetActive(false);
                     },
                     .25f, .5f, Tween.EaseLinear, Tween.EaseInStrong);
    }

    void InitialiseHighlight()
    {
        PanelOpening(HighlightRect.GetComponent<RectTransform>(),
                     new Vector2(-5.3f, -44.9f),
                     new Vector2(-5.3f, -44.9f),
                     new Vector2(0f, -168.2f),
                     new Vector2(-1195.9f, -935.63f),
                     new Vector2(-40f, -935.63f),
                     new Vector2(-40f, -689.03f),
                     () =>
                     {
                         // Once the panel is fully open, the scroll loop starts and all four icon
                         // rows begin filling at the same time.
                         MoveScrollRectRight(true);

                        //FILL
                        Fill(caseResultsPageUIController.FoundEvidences, caseResultsPageUIController.TotalEvidences, caseResultsPageUIController.evidenceImages);
                        Fill(caseResultsPageUIController.FoundWitnesses, caseResultsPageUIController.TotalWitnesses, caseResultsPageUIController.witnessImages);
                        Fill(caseResultsPageUIController.FoundArguments, caseResultsPageUIController.TotalArguments, caseResultsPageUIController.argumentsImages);
                        // The coffee row always fills completely.
                        Fill(5, 5, caseResultsPageUIController.coffeeImages);
                     },
                     .5f, .25f, Tween.EaseLinear, Tween.EaseInStrong);
    }

    void CloseHighlight(UnityEngine.Events.UnityAction OnHighlightFinished)
    {
        PanelOpening(HighlightRect.GetComponent<RectTransform>(),
                     new Vector2(0f, -168.2f),
                     new Vector2(-5.3f, -44.9f),
                     new Vector2(-5.3f, -44.9f),
                     new Vector2(-40f, -689.03f),
                     new Vector2(-40f, -935.63f),
                     new Vector2(-1195.9f, -935.63f),
                     () =>
                     {
                         // Stops the scroll loop before hiding the panel. slideTween is set when
                         // the opening finishes, so this relies on InitialiseHighlight having
                         // completed.
                         slideTween.Stop();
                         HighlightRect.gameObject.SetActive(false);
                         OnHighlightFinished();
                     },
                     .5f, .25f, Tween.EaseLinear, Tween.EaseInStrong);
    }

    void PanelOpening(RectTransform rect,
                     Vector2 firstKeyAnchor, Vector2 secondKeyAnchor, Vector2 thirdKeyAnchor,
                     Vector2 firstKeySize, Vector2 secondKeySize, Vector2 thirdKeySize,
                     UnityEngine.Events.UnityAction onFinishedAction,
                     float firstDuration, float secondDuration,
                     AnimationCurve firstAnimCurve, AnimationCurve secondAnimCurve)
    {
        // The second segment starts only after the first segment's size tween completes.
        AnchorSizeTween(rect, firstKeyAnchor, secondKeyAnchor, firstKeySize, secondKeySize, () =>
        {
            AnchorSizeTween(rect, secondKeyAnchor, thirdKeyAnchor, secondKeySize, thirdKeySize, () =>
            {
                if (onFinishedAction != null)
                    onFinishedAction();
            }, secondDuration, secondAnimCurve);
        }, firstDuration, firstAnimCurve);
    }

    void PanelOpening(RectTransform rect,
                     Vector2 firstKeyAnchor, Vector2 secondKeyAnchor,
                     Vector2 firstKeySize, Vector2 secondKeySize,
                     UnityEngine.Events.UnityAction onFinishedAction,
                     float firstDuration,
                     AnimationCurve firstAnimCurve)
    {
        AnchorSizeTween(rect, firstKeyAnchor, secondKeyAnchor, firstKeySize, secondKeySize, () =>
        {
            if (onFinishedAction != null)
                onFinishedAction();
        }, firstDuration, firstAnimCurve);
    }

    void AnchorSizeTween(RectTransform rect,
                         Vector2 firstKeyAnchor, Vector2 secondKeyAnchor,
                         Vector2 firstKeySize, Vector2 secondKeySize,
                         UnityEngine.Events.UnityAction onFinishedAction, float duration, AnimationCurve firstAnimCurve)
    {
        // Position and size share the same duration and curve. Only the size tween's completion
        // fires the callback.
        Tween.AnchoredPosition(rect, firstKeyAnchor, secondKeyAnchor, duration, 0f, firstAnimCurve);
        Tween.Size(rect, firstKeySize, secondKeySize, duration, 0f, firstAnimCurve, Tween.LoopType.None, null, () =>
        {
            if (onFinishedAction != null)
                onFinishedAction();
        });
    }
}
