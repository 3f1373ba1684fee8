/*
 * Drives the courtroom screen's UI entrances and exits with Pixelplacement tweens. Most panels
 * open and close through PanelOpening, which chains two anchored-position and size tweens between
 * three keyframes. Closing runs the same keyframes in reverse and swaps the two leg durations.
 * Completion callbacks link stages together: the action bar reveals the character frames, the
 * frames start the credibility-bar fill, and closing the character frames starts the action-bar
 * close. OnEnable opens the agreement panel and starts the court music, and the other Initialise
 * and Close methods are called from outside.
 */
using ELVAVAN;
using Pixelplacement;
using Pixelplacement.TweenSystem;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Events = UnityEngine.Events;

/// <summary>
/// Inherits from MonoBehaviourWait, whose Wait(seconds, callback) is used here to delay jury-panel
/// steps.
/// </summary>
public class CourtroomTweenController : MonoBehaviourWait
{
    public float JuryResultCompetitionDuration = 10f;

    public float JuryResultLinearDuration = 10f;

    public float JuryResultInstantDuration = 10f;

    public CallPanelUIController callPanelUIController;
    public JurorTweenController jurorTweenController;
    public Image uberOverlay;
    public RectTransform controlPanel;
    public RectTransform agreementPanel;
    public RectTransform juryPanel;
    public CourtroomController courtroomController;
    public CourtroomUIController courtroomUIController;
    public CourtroomCalculations courtroomCalculations;
    public RectTransform Margin1;
    public RectTransform Margin2;
    public RectTransform GraphAndNav;
    public RectTransform Graph;
    public GameObject NavMenu;
    public RectTransform KeyDialogues;
    public Button[] variationOptionButtons;
    public ScrollRect controlPanelScrollRect;
    public float GraphInitialiseDuration;
    public float GraphRiseDuration;
    /// <summary>
    /// These two durations time the first and second legs of PanelOpening; close methods pass them
    /// in swapped order so each leg keeps its length when the path is reversed.
    /// </summary>
    public float controlPanelOpeningSeq1Duration;
    public float controlPanelOpeningSeq2Duration;
    public float credibilityBarFillDuration;
    public float standOpeningDuration;
    public float standRevealDuration;
    public float scrollRectMoveDuration;
    public float navMoralBadgesRevealDuration;
    public float attorneyOptionsRevealDuration;
    public float characterFrameOpeningDuration;
    public float goodwillBarInstantiationDuration;
    public float dialogueBarOpeningDuration;

    public Button[] AttorneyOptionButtons;
    public GameObject[] navMoralBadges;
    public GameObject[] graphMoralBadges;

    public LineRenderer lr1;
    public LineRenderer lr2;

    public bool isGWLocked;
    private bool isVariationOptionsOpen;
    private bool isLeft; // true -> left, false -> right

    private TweenBase prosecutorCredibilityTween;
    private TweenBase playerCredibilityTween;

    /// <summary>
    /// Runs on every enable, not only the first, so the agreement panel animates in and the court
    /// song restarts each time the component is re-enabled.
    /// </summary>
    void OnEnable()
    {
        isLeft = true;
        InitialiseAgreement();
        SongHandler.PlayCourt();
    }
    /// <summary>
    /// Replaces any inspector-assigned jurorTweenController with the component on this GameObject;
    /// Unity calls Start after the first OnEnable, which does not use this field.
    /// </summary>
    private void Start()
    {
        jurorTweenController = GetComponent<JurorTweenController>();
    }

    /// <summary>
    /// Fades the overlay to opaque black over one second, then shows and types its text.
    /// </summary>
    public void UberOverlayTween()
    {
        uberOverlay.gameObject.SetActive(true);
        Tween.Color(uberOverlay, new Color(0, 0, 0, 1), 1f, 0, Tween.EaseLinear, Tween.LoopType.None, null, () =>
        {
            // Passing true also finds a Text on an inactive child; the first match is turned light
            // grey before typing begins.
            Text uberText = uberOverlay.GetComponentsInChildren<Text>(true)[0];
            uberText.color = new Color(0.75f, 0.75f, 0.75f, 1);
            TypeWriterClassic uberTextWrite = uberOverlay.GetComponentsInChildren<TypeWriterClassic>()[0];
            // The listener is attached before the typewriter is enabled so it is already in place
            // when writing starts; on finish it un-hovers the first two HoverTweens under the
            // text.
            uberTextWrite.OnWritingFinished.AddListener(() => {
                uberText.GetComponentsInChildren<HoverTween>()[0].UnHover();
                uberText.GetComponentsInChildren<HoverTween>()[1].UnHover();
            });
            uberTextWrite.enabled = true;
        }, true);
    }

    /// <summary>
    /// Opens the action bar in two legs, then grows the character frames through RevealCharacters
    /// before the caller's callback, so that callback fires as the frame growth begins, not when it
    /// ends.
    /// </summary>
    public void InitialiseActionBar(UnityEngine.Events.UnityAction onActionBarInitialised = null)
    {
        courtroomUIController.actionBar.gameObject.SetActive(true);
        PanelOpening(courtroomUIController.actionBar, new Vector2(0.3147f, 291f), new Vector2(0.3147f, 291f), new Vector2(0.3147f, 236.8f), new Vector2(-1288.1001f, -946.89f), new Vector2(-47.455f, -946.89f), new Vector2(-47.455f, -838.42f), () => { RevealCharacters(); onActionBarInitialised?.Invoke(); }, controlPanelOpeningSeq1Duration, controlPanelOpeningSeq2Duration, Tween.EaseLinear, Tween.EaseInStrong);
    }

    /// <summary>
    /// Exact reverse of InitialiseActionBar's keyframes; the bar is deactivated only after both
    /// legs finish.
    /// </summary>
    private void CloseActionBar()
    {
        PanelOpening(courtroomUIController.actionBar, new Vector2(0.3147f, 236.8f), new Vector2(0.3147f, 291f), new Vector2(0.3147f, 291f), new Vector2(-47.455f, -838.42f), new Vector2(-47.455f, -946.89f), new Vector2(-1288.1001f, -946.89f), () => { courtroomUIController.actionBar.gameObject.SetActive(false); }, controlPanelOpeningSeq2Duration, controlPanelOpeningSeq1Duration, Tween.EaseLinear, Tween.EaseInStrong);
    }

    /// <summary>
    /// Opens the jury panel with every juror visual cleared first, so jurors are revealed after the
    /// panel has reached its final size.
    /// </summary>
    public void InitialiseJuryPanel(Events.UnityAction onJuryInitialised = null)
    {
        juryPanel.gameObject.SetActive(true);

        // Resets panel and title to white, undoing any fade left by a previous CloseJurorsPanel.
        juryPanel.GetComponent<Image>().color = Color.white;
        courtroomUIController.JuriesTitleText.color = Color.white;

        Color transColor = new Color(0, 0, 0, 0);
        // Indexes 0 to 11 directly, so JuryTweeners, JuryColorControllers and JuryCommodoreSprites
        // must each hold at least 12 entries.
        for (int i = 0; i < 12; i++)
        {
            // The gradient fades over 0.25s while the trait images below are set transparent at
            // once.
            jurorTweenController.JuryTweeners[i].TweenGradientSingleColor(transColor, 0.25f);
            jurorTweenController.JuryColorControllers[i].careImg.color = transColor;
            jurorTweenController.JuryColorControllers[i].fairnessImg.color = transColor;
            jurorTweenController.JuryColorControllers[i].loyaltyImg.color = transColor;
            jurorTweenController.JuryColorControllers[i].sanctityImg.color = transColor;
            jurorTweenController.JuryColorControllers[i].authorityImg[0].color = transColor;
            jurorTweenController.JuryColorControllers[i].authorityImg[1].color = transColor;
            courtroomUIController.JuryCommodoreSprites[i].GetComponent<Image>().color = transColor;
        }

        PanelOpening(juryPanel, new Vector2(0.0031f, 450.1f), new Vector2(0.0031f, 450.1f), new Vector2(0.0031f, 391f), new Vector2(-1285.1999f, -949f), new Vector2(-665.61f, -949f), new Vector2(-46.005001f, -830.84003f), 
            () => {
                Debug.Log("PANEL AÇILDI");

                for (int i = 0; i < 12; i++)
                {
                    courtroomUIController.JuryMasks[i].gameObject.SetActive(true);
                    jurorTweenController.JuryTweeners[i].GetComponent<RevealTween>().Reveal();
                    courtroomUIController.JuryCommodoreSprites[i].GetComponent<RevealTween>().Reveal();
                }

                // Every juror is tweened to juror 0's default gradient color, so all jurors share
                // one starting color.
                jurorTweenController.SingleColorAllJuriesTween(jurorTweenController.JuryTweeners[0].defaultGradientColor, 0.05f);

                // The caller is notified 0.2s after the reveals start, not when they finish.
                Wait(0.2f, () =>
                {
                    onJuryInitialised?.Invoke();
                });

            }, controlPanelOpeningSeq1Duration, controlPanelOpeningSeq2Duration, Tween.EaseLinear, Tween.EaseInStrong);
    }

    /// <summary>
    /// Fades all juror visuals to transparent, then runs the opening path backwards and hides the
    /// panel.
    /// </summary>
    private void CloseJurorsPanel(Events.UnityAction OnCloseJurorsEnd)
    {
        Color transColor = new Color(0, 0, 0, 0);
        for (int i = 0; i < 12; i++)
        {
            jurorTweenController.JuryTweeners[i].TweenGradientSingleColor(transColor, 0.25f);
            Tween.Color(jurorTweenController.JuryColorControllers[i].careImg, transColor, 0.25f, 0, Tween.EaseLinear);
            Tween.Color(jurorTweenController.JuryColorControllers[i].fairnessImg, transColor, 0.25f, 0, Tween.EaseLinear);
            Tween.Color(jurorTweenController.JuryColorControllers[i].loyaltyImg, transColor, 0.25f, 0, Tween.EaseLinear);
            Tween.Color(jurorTweenController.JuryColorControllers[i].sanctityImg, transColor, 0.25f, 0, Tween.EaseLinear);
            Tween.Color(jurorTweenController.JuryColorControllers[i].authorityImg[0], transColor, 0.25f, 0, Tween.EaseLinear);
            Tween.Color(jurorTweenController.JuryColorControllers[i].authorityImg[1], transColor, 0.25f, 0, Tween.EaseLinear);
            Tween.Color(courtroomUIController.JuryCommodoreSprites[i].GetComponent<Image>(), transColor, 0.25f, 0, Tween.EaseLinear);
            // JuryImages is faded here, but InitialiseJuryPanel does not reset its color.
            Tween.Color(courtroomUIController.JuryImages[i].GetComponent<Image>(), transColor, 0.25f, 0, Tween.EaseLinear);

        }
        // The 0.3s wait is longer than the 0.25s fades, so the visuals are clear before the panel
        // starts shrinking.
        Wait(0.3f, () =>
        {
            PanelOpening(juryPanel, new Vector2(0.0031f, 391f), new Vector2(0.0031f, 450.1f), new Vector2(0.0031f, 450.1f), new Vector2(-46.005001f, -830.84003f), new Vector2(-665.61f, -949f), new Vector2(-1285.1999f, -949f), 
                () => { courtroomUIController.JuriesTitleText.gameObject.SetActive(false); juryPanel.gameObject.SetActive(false); OnCloseJurorsEnd?.Invoke(); }, controlPanelOpeningSeq2Duration, controlPanelOpeningSeq1Duration, Tween.EaseLinear, Tween.EaseInStrong);
        });
    }


    /// <summary>
    /// Grows each margin from width 0 to 10 and GraphAndNav from 0 to 650 while keeping their
    /// current heights; only GraphAndNav's completion calls OnComplete.
    /// </summary>
    public void InitialiseGraph(Events.UnityAction OnComplete = null)
    {
        Tween.Size(Margin1, new Vector2(0, Margin1.sizeDelta.y), new Vector2(10, Margin1.sizeDelta.y), GraphInitialiseDuration, 0,
                Tween.EaseLinear, Tween.LoopType.None, null, null, true);
        Margin1.gameObject.SetActive(true);
        // Margin2's start and end heights are read from Margin1.sizeDelta.
        Tween.Size(Margin2, new Vector2(0, Margin1.sizeDelta.y), new Vector2(10, Margin1.sizeDelta.y), GraphInitialiseDuration, 0,
                Tween.EaseLinear, Tween.LoopType.None, null, null, true);
        Margin2.gameObject.SetActive(true);
        Tween.Size(GraphAndNav, new Vector2(0, GraphAndNav.sizeDelta.y), new Vector2(650, GraphAndNav.sizeDelta.y), GraphInitialiseDuration, 0,
                Tween.EaseLinear, Tween.LoopType.None, null, () => { OnComplete?.Invoke(); }, true);
        GraphAndNav.gameObject.SetActive(true);
    }

    /// <summary>
    /// No tweening happens here; the callback runs synchronously before the method returns.
    /// </summary>
    public void DestroyGraph(Events.UnityAction onComplete = null)
    {
        onComplete?.Invoke();
    }

    /// <summary>
    /// Starts all closing animations at once. Only the action bar waits, chained after the
    /// character frames shrink. OnCloseJurorsEnd reports only the jury panel's end, and the other
    /// panels may still be moving.
    /// </summary>
    public void CloseCourtroomTween(Events.UnityAction OnCloseJurorsEnd)
    {
        CloseAttorneyAndPlaintiffFramesAndCredibilityBars(CloseActionBar);
        CloseJurorsPanel(OnCloseJurorsEnd);
        CloseSpeakingArea();
        CloseStenographer();
        CloseDialoguesBox();
        CloseInfoBox();
    }
            
    /// <summary>
    /// Opens the info box through the shared two-leg path; the callback fires after both legs.
    /// </summary>
    public void InitialiseInfoBox(Events.UnityAction onInfoBoxInitialised = null)
    {
        courtroomUIController.infoBox.gameObject.SetActive(true);
        PanelOpening(courtroomUIController.infoBox, new Vector2(257.20001f, 142.3f), new Vector2(444.10001f, 142.3f), new Vector2(444.10001f, -152.1f), new Vector2(-1308.9f, -945.94f), new Vector2(-935.03003f, -945.94f), new Vector2(-935.02002f, -357.11f), 
            () => { onInfoBoxInitialised?.Invoke(); } , controlPanelOpeningSeq1Duration, controlPanelOpeningSeq2Duration, Tween.EaseLinear, Tween.EaseInStrong);
    }

    /// <summary>
    /// Reverse of InitialiseInfoBox, deactivating the box at the end.
    /// </summary>
    private void CloseInfoBox()
    {
        PanelOpening(courtroomUIController.infoBox, new Vector2(444.10001f, -152.1f), new Vector2(444.10001f, 142.3f), new Vector2(257.20001f, 142.3f), new Vector2(-935.02002f, -357.11f), new Vector2(-935.03003f, -945.94f), new Vector2(-1308.9f, -945.94f), 
            () => { courtroomUIController.infoBox.gameObject.SetActive(false); }, controlPanelOpeningSeq2Duration, controlPanelOpeningSeq1Duration, Tween.EaseLinear, Tween.EaseInStrong);

    }
    /// <summary>
    /// Unlike the other openers, this one runs Seq2 for the first leg and Seq1 for the second, and
    /// it has no completion work.
    /// </summary>
    public void InitialiseDialogueBox()
    {
        courtroomUIController.DialoguesRect.gameObject.SetActive(true);
        PanelOpening(courtroomUIController.DialoguesRect, new Vector2(-645.59998f, -271.80002f), new Vector2(-241.21001f, -271.80002f), new Vector2(-241.21001f, -359.20001f), new Vector2(-1334f, -946.17001f), new Vector2(-525.27002f, -946.17001f), new Vector2(-525.27002f, -771.30005f), 
            () => { }, controlPanelOpeningSeq2Duration, controlPanelOpeningSeq1Duration, Tween.EaseLinear, Tween.EaseInStrong);
    }

    /// <summary>
    /// Reverse keyframes of InitialiseDialogueBox with the leg durations back in Seq1, Seq2 order,
    /// so each leg keeps the length it had when opening.
    /// </summary>
    private void CloseDialoguesBox()
    {
        PanelOpening(courtroomUIController.DialoguesRect, new Vector2(-241.21001f, -359.20001f), new Vector2(-241.21001f, -271.80002f), new Vector2(-645.59998f, -271.80002f), new Vector2(-525.27002f, -771.30005f), new Vector2(-525.27002f, -946.17001f), new Vector2(-1334f, -946.17001f),
            () => { courtroomUIController.DialoguesRect.gameObject.SetActive(false); }, controlPanelOpeningSeq1Duration, controlPanelOpeningSeq2Duration, Tween.EaseLinear, Tween.EaseInStrong);

    }

    /// <summary>
    /// Hides the speaker and speech text instantly with no tween, and asks the UI controller to
    /// hide the "player" action-bar buttons.
    /// </summary>
    private void CloseSpeakingArea() 
    {
        courtroomUIController.SpeakerText.gameObject.SetActive(false);
        courtroomUIController.SpeakingText.gameObject.SetActive(false);
        courtroomUIController.HideActionBarButtons("player");
    }

    /// <summary>
    /// The tweened rects are the grandparents of the profile and plaintiff images, which are the
    /// frames RevealCharacters grows to 86x86. Both shrink to zero together.
    /// </summary>
    private void CloseAttorneyAndPlaintiffFramesAndCredibilityBars(Events.UnityAction actionEnd) 
    {
        RectTransform defatt = courtroomUIController.AttorneyProfile.transform.parent.parent.GetComponent<RectTransform>();
        RectTransform plaint = courtroomUIController.PlaintiffImage.transform.parent.parent.GetComponent<RectTransform>();
        Tween.Size(defatt, new Vector2(0,0), characterFrameOpeningDuration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => { courtroomUIController.AttorneyProfile.GetComponent<HoverTween>().UnHover(); }, true);
        // actionEnd is tied only to the plaintiff frame's completion; with equal durations both
        // frames finish together.
        Tween.Size(plaint, new Vector2(0, 0), characterFrameOpeningDuration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () =>
        {
            courtroomUIController.PlaintiffImage.GetComponent<HoverTween>().UnHover();
            actionEnd?.Invoke();
        }, true);
    }

    /// <summary>
    /// Opens the agreement panel without a completion callback; the panel is activated just after
    /// the tweens are started.
    /// </summary>
    private void InitialiseAgreement() 
    {
        PanelOpening(agreementPanel, new Vector2(21.6f, 126.9f), new Vector2(8.9f, 126.9f), new Vector2(11f, 36f), new Vector2(-1198.4f, -943.2f), 
                    new Vector2(-580.8f, -943.2f), new Vector2(-545.9f, -462.2f), null, controlPanelOpeningSeq1Duration, controlPanelOpeningSeq2Duration, Tween.EaseLinear, Tween.EaseInStrong);
        agreementPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Swaps the avatar with a 0.25s fade-out and a 0.25s fade-in, and renames the character if
    /// needed. onHideComplete fires after the fade-in, about 0.5s in. With a null sprite nothing
    /// happens and the callback is never called.
    /// </summary>
    public void RevealStand(Sprite newSprite, string name, bool isShuffle = false, Events.UnityAction onHideComplete = null)
    {
        if (newSprite != null)
        {
            // This is a substring test: if the label already reads "Juror 12", passing "Juror 1"
            // leaves it unchanged.
            if (!callPanelUIController.characterName.text.Contains(name))
            {
                // The TextShuffler is turned off while the text is replaced and on again
                // afterwards, so it is re-enabled with the new name in place.
                callPanelUIController.characterName.GetComponent<TextShuffler>().enabled = false;
                callPanelUIController.characterName.text = name;
                callPanelUIController.characterName.GetComponent<TextShuffler>().enabled = true;
            }
            Tween.Color(callPanelUIController.avatar, new Color(1,1,1,0), 0.25f, 0, Tween.EaseLinear, Tween.LoopType.None,null, ()=> {
                callPanelUIController.avatar.sprite = newSprite;
                Tween.Color(callPanelUIController.avatar,new Color(1, 1, 1, 1), 0.25f, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => { onHideComplete?.Invoke(); },true);
            } , true);
        }

    }

    /// <summary>
    /// Reverse of InitialiseStenographer's keyframes and leg durations; the stenographer is
    /// deactivated at the end.
    /// </summary>
    private void CloseStenographer() 
    {
        PanelOpening(courtroomUIController.stenographer, new Vector2(-239f, -46f), new Vector2(-363.95999f, 139.89999f), new Vector2(-571.20001f, 139.89999f), new Vector2(-526.09003f, -569.31f), 
                    new Vector2(-776, -941.20001f), new Vector2(-1190.5f, -941.20001f), 
                    () => { courtroomUIController.stenographer.gameObject.SetActive(false); }, controlPanelOpeningSeq2Duration, controlPanelOpeningSeq1Duration, Tween.EaseLinear, Tween.EaseInStrong); ;
    }

    /// <summary>
    /// Activates the stenographer before tweening so the movement is visible, then notifies the
    /// caller after both legs.
    /// </summary>
    public void InitialiseStenographer(Events.UnityAction onStenographerInitialised = null) 
    {
        courtroomUIController.stenographer.gameObject.SetActive(true);
        PanelOpening(courtroomUIController.stenographer, new Vector2(-571.20001f, 139.89999f), new Vector2(-363.95999f, 139.89999f), new Vector2(-239f, -46f), new Vector2(-1190.5f, -941.20001f), 
                    new Vector2(-776, -941.20001f), new Vector2(-526.09003f, -569.31f), 
                    () => { onStenographerInitialised?.Invoke(); }, controlPanelOpeningSeq1Duration, controlPanelOpeningSeq2Duration, Tween.EaseLinear, Tween.EaseInStrong); ;
    }

    /// <summary>
    /// Tween step callback for the bool overload: sets the alpha of each option's hover image,
    /// hover text and first-child image to given, keeping their RGB values.
    /// </summary>
    private void RevealVariationOptions(float given)
    {
        foreach (var variationOption in variationOptionButtons)
        {
            variationOption.GetComponent<HoverTween>().effectedImages.color = new Color(variationOption.GetComponent<HoverTween>().effectedImages.color.r, variationOption.GetComponent<HoverTween>().effectedImages.color.g, variationOption.GetComponent<HoverTween>().effectedImages.color.b, given);
            variationOption.GetComponent<HoverTween>().effectedText.color = new Color(variationOption.GetComponent<HoverTween>().effectedText.color.r, variationOption.GetComponent<HoverTween>().effectedText.color.g, variationOption.GetComponent<HoverTween>().effectedText.color.b, given);
            variationOption.transform.GetChild(0).GetComponent<Image>().color = new Color(variationOption.transform.GetChild(0).GetComponent<Image>().color.r, variationOption.transform.GetChild(0).GetComponent<Image>().color.g, variationOption.transform.GetChild(0).GetComponent<Image>().color.b, given);
            
        }
    }

    /// <summary>
    /// Grows both character frames to 86x86. When the plaintiff frame finishes it is hovered and
    /// both credibility bars fill from 0 to 1. The attorney frame only gets its hover.
    /// </summary>
    private void RevealCharacters()
    {
        RectTransform plaint = courtroomUIController.PlaintiffImage.transform.parent.parent.GetComponent<RectTransform>();

        Tween.Size(plaint, new Vector2(86, 86), characterFrameOpeningDuration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () =>
        {
            courtroomUIController.PlaintiffImage.GetComponent<HoverTween>().Hover();
            Tween.Value(0, 1, (r) => FillCBBars(r), credibilityBarFillDuration, 0,
                Tween.EaseLinear, Tween.LoopType.None, null, null, true);
        }, true);

        RectTransform defatt = courtroomUIController.AttorneyProfile.transform.parent.parent.GetComponent<RectTransform>();
        Tween.Size(defatt, new Vector2(86, 86), characterFrameOpeningDuration, 0, Tween.EaseLinear, Tween.LoopType.None, null,
            () => { courtroomUIController.AttorneyProfile.GetComponent<HoverTween>().Hover();}, true);

    }

    /// <summary>
    /// Does nothing when the button is already in the requested state. This avoids re-running the
    /// hover animation on repeated calls.
    /// </summary>
    public void AttorneyOptionsIsEnabledTween(Button b, bool isEnabled) 
    {
        Debug.Log("Options enabled tween");
        if (b.interactable != isEnabled)
        {
            b.interactable = isEnabled;
            var hover = b.GetComponent<HoverTween>();

            // A disabled button gets the disabled color for both resting and hover states, so
            // hovering it shows no change.
            hover.original = isEnabled ? courtroomController.courtroomArgumentsUIController.VariationNormalColor : courtroomController.courtroomArgumentsUIController.VariationDisabledColor;
            hover.hoverColor = isEnabled ? courtroomController.courtroomArgumentsUIController.VariationSelectedColor : courtroomController.courtroomArgumentsUIController.VariationDisabledColor;

            if (isEnabled)
                hover.Hover();
            else
                hover.ForceUnHover();
        }

    }

    /// <summary>
    /// Fades the variation options in (0 to 1) or out (1 to 0) over GraphRiseDuration, passing each
    /// step value to the float overload.
    /// </summary>
    public void RevealVariationOptions(bool isReveal)
    {
        Debug.Log("Variation Called");
        Tween.Value(isReveal ? 0f : 1f, isReveal ? 1f : 0f, RevealVariationOptions, GraphRiseDuration, -0, Tween.EaseLinear, Tween.LoopType.None, null, () =>
        {
            // The shared parent is hidden only after a fade-out completes, so the fade is visible
            // before the options disappear.
            if(!isReveal&&variationOptionButtons[0].transform.parent.gameObject.activeSelf)
                variationOptionButtons[0].transform.parent.gameObject.SetActive(false);
        }, true);

        // The parent is activated right after the tween is created, on the same call, so a fade-in
        // is visible from its first step. All option buttons are assumed to share the first
        // button's parent.
        if(isReveal && !variationOptionButtons[0].transform.parent.gameObject.activeSelf)
            variationOptionButtons[0].transform.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Drives both credibility bars with one value. At v = 0.5 each bar is half filled and colored
    /// halfway between redCredibility and greenCredibility.
    /// </summary>
    private void FillCBBars(float v)
    {
        FillEnemyBar(v);
        FillPlayerBar(v);
    }

    /// <summary>
    /// Fill amount and color both follow v. At 0 the bar is empty and fully red, and at 1 it is
    /// full and fully green.
    /// </summary>
    private void FillEnemyBar(float v) 
    {
        courtroomUIController.enemyCredibilityBarImgInner.fillAmount = v;
        courtroomUIController.enemyCredibilityBarImgInner.color = Color.Lerp(courtroomUIController.redCredibility, courtroomUIController.greenCredibility, v);
    }

    private void FillPlayerBar(float v)
    {
        courtroomUIController.playerCredbilityBarImgInner.fillAmount = v;
        courtroomUIController.playerCredbilityBarImgInner.color = Color.Lerp(courtroomUIController.redCredibility, courtroomUIController.greenCredibility, v);
    }

    /// <summary>
    /// Moves rect from the first to the second keyframe over firstDuration, then from the second to
    /// the third over secondDuration, and only then calls onFinishedAction. With legs of 0.3s and
    /// 0.2s the callback comes after about 0.5s.
    /// </summary>
    private void PanelOpening(RectTransform rect, Vector2 firstKeyAnchor, Vector2 secondKeyAnchor, Vector2 thirdKeyAnchor, Vector2 firstKeySize, Vector2 secondKeySize, Vector2 thirdKeySize, Events.UnityAction onFinishedAction, 
                                        float firstDuration, float secondDuration, AnimationCurve firstAnimCurve, AnimationCurve secondAnimCurve) 
    {
        AnchorSizeTween(rect, firstKeyAnchor, secondKeyAnchor, firstKeySize, secondKeySize, () => { AnchorSizeTween(rect, secondKeyAnchor, thirdKeyAnchor, secondKeySize, thirdKeySize,
                                                                                    () => { onFinishedAction?.Invoke(); }, secondDuration, secondAnimCurve); }, firstDuration, firstAnimCurve);
    }

    /// <summary>
    /// One-leg variant of PanelOpening: a single tween from the first to the second keyframe.
    /// </summary>
    private void PanelOpening(RectTransform rect, Vector2 firstKeyAnchor, Vector2 secondKeyAnchor, Vector2 firstKeySize, Vector2 secondKeySize, Events.UnityAction onFinishedAction,
                                        float firstDuration, AnimationCurve firstAnimCurve) 
    {
        AnchorSizeTween(rect, firstKeyAnchor, secondKeyAnchor, firstKeySize, secondKeySize, () => { onFinishedAction?.Invoke(); }, firstDuration, firstAnimCurve);
    }

    /// <summary>
    /// Runs position and size tweens in parallel with the same duration and curve. Only the size
    /// tween carries the callback, which works because both end at the same time.
    /// </summary>
    private void AnchorSizeTween(RectTransform rect, Vector2 firstKeyAnchor, Vector2 secondKeyAnchor, 
                                      Vector2 firstKeySize, Vector2 secondKeySize, Events.UnityAction onFinishedAction, 
                                      float duration, AnimationCurve firstAnimCurve) 
    {
        Tween.AnchoredPosition(rect, firstKeyAnchor, secondKeyAnchor, duration, 0, firstAnimCurve, Tween.LoopType.None, null, null, true);
        Tween.Size(rect, firstKeySize, secondKeySize, duration, 0,
                    firstAnimCurve, Tween.LoopType.None, null, () => { onFinishedAction?.Invoke(); }, true);
    }
  
}
