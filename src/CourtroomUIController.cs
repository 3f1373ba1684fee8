/*
 * Drives the courtroom screen's UI: it resets and sets up the panels and agreement text for a
 * case, runs the opening sequence of chained panel tweens, judge speech and timed jury reveals,
 * and builds, reveals and hides the action bar buttons. Chat output goes through the two Speech
 * overloads, which add bubble prefabs under ChatParentTransform and call back when the typewriter
 * finishes, or after a fixed one-second delay for narrative lines. Initialise has to run first,
 * because it fetches the CourtroomController and, through AssignAttorneyName, the character sheet
 * that Speech and the button handlers read. ActionBarButtons is the shared list that the reveal
 * and hide methods walk and that a plain button's click handler disables.
 */
using ELVAVAN;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The Wait calls used throughout this class schedule an action after a delay in seconds; each
/// timed step of the opening sequence and the button hiding depends on them.
/// </summary>
public class CourtroomUIController : MonoBehaviourWait
{
    [Header("References")]
    public Transform ChatParentTransform;
    public GameObject ChatNarrativeMultiline;
    public GameObject ChatAttorneyPrefabMultiline;
    public GraphicRaycaster jurorsGraphicRaycaster;
    public Transform CourtroomScreen;
    public Transform JuryParentShadow;
    public Transform JuryParentBG;
    public ButtonSoundFX menuButtonSoundsFX;
    public CourtroomTweenController cTweenController;
    public CourtroomArgumentsUIController courtroomArgumentsUIController;
    public JurorTweenController jurorTweenController;
    public JurySoundsController jurySoundsController;
    public HexagonUIController hexagonUIController;
    public Button EvidBut;
    public Button AbilitiesBut;

    [Header("Action Bar Buttons")]
    public Color actionButtonBlueInvisColor;
    public Color actionButtonBlueOriginalColor;
    public Color actionButtonBlueHoverColor;
    public Color actionButtonBlueFillOriginalColor;
    public Color actionButtonBlueFillHoverColor;
    public Color actionButtonInvisColor;
    public Color actionButtonOriginalColor;
    public Color actionButtonHoverColor;
    public Color actionButtonFillOriginalColor;
    public Color actionButtonFillHoverColor;

    [Header("Scroll Masks")]
    public Image ScrollLeftMask;
    public Image ScrollRightMask;

    [Header("Credibility Images")]
    public Image EnemyCredibilityImg;
    public Image PlayerCredibilityImg;
    public Image enemyCredibilityBarImgInner;
    public Image playerCredbilityBarImgInner;
    public Sprite juryBGSprite;

    [Header("Juries")]
    public Image[] JuryMasks;
    public Image[] JuryImages;
    public Image[] JuryCommodoreSprites;

    [Header("Others")]
    public Image PlaintiffImage;
    public Image PlaintiffProfile;
    public Image AttorneyProfile;
    public RectTransform StandNameParentRect;
    public RectTransform DialoguesRect;

    [Header("Sprites")]
    public Sprite[] JurySprites;

    [Header("Text Components")]
    public Text SpeakerText;
    public Text SpeakingText;
    public Text JuriesTitleText;
    public Text PlaintiffText;
    public Text AgreementText;

    [Header("Text Data")]
    public Text dataName;
    public Text dataTitle;
    public Text SanctDataVal;
    public Text CareDataVal;
    public Text FairnessDataVal;
    public Text AuthorityDataVal;
    public Text LoyaltyDataVal;

    [Header("Data Colors")]
    public Color barRedWeak;
    public Color barRed;
    public Color barRedStrong;
    public Color barBlueWeak;
    public Color barBlue;
    public Color barBlueStrong;
    public Color redCredibility;
    public Color greenCredibility;

    [Header("Sliders")]
    public Slider AttorneyCare;
    public Slider PlaintiffCare;
    public Slider AttorneyFairness;
    public Slider PlaintiffFairness;
    public Slider AttorneyLoyalty;
    public Slider PlaintiffLoyalty;
    public Slider AttorneyAuthority;
    public Slider PlaintiffAuthority;
    public Slider PlaintiffSanctity;
    public Slider AttorneySanctity;

    [Header("Agreements")]
    public Toggle[] AgreementToggles;

    [Header("Action Bar Buttons")]
    public Transform ActionBarParent;
    public GameObject ActionBarButton;
    public GameObject ActionBarFillButton;
    /// <summary>
    /// Fill duration in seconds for the button built by CreateObjectionChance; if the fill
    /// completes untouched, its fail action runs.
    /// </summary>
    public float objectionDuration = 6f;

    [Header("Dynamics (Do Not Touch)")]
    public int revealedJuryCount = 0;
    /// <summary>
    /// Every reveal and hide pass walks this list, and a plain button's click handler reads it at
    /// click time, so buttons added after that button still get disabled.
    /// </summary>
    public List<Button> ActionBarButtons;
    private CharacterSheet cSheet;
    private CourtroomController courtroomController;
    /// <summary>
    /// Filled by DistortSpeech only when saveOriginal is true and written back by
    /// CancelDistortSpeech; both stay null until a save has happened.
    /// </summary>
    private string OriginalTitle;
    private string OriginalContent;
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened controller.
    /// </summary>
    public static CourtroomUIController instance;

    public Color AttorneyTagColor;
    public Color JudgeTagColor;
    public Color ProsecutorTagColor;
    public Color WitnessTagColor;

    public Text JuryAgreeProbability;
    public Text JuryConvertProbability;
    public Text JuryGWRange;
    public Text Minus3Prob;
    public Text Minus2Prob;
    public Text Minus1Prob;
    public Text ZeroProb;
    public Text OneProb;
    public Text TwoProb;
    public Text ThreeProb;

    public RectTransform stenographer;
    public RectTransform infoBox;
    public RectTransform actionBar;

    public Material invertMat;

    /// <summary>
    /// Set true by any RevealActionBarButtons call and false by any HideActionBarButtons call, even
    /// when the type string matches neither branch.
    /// </summary>
    public bool actionBarRevealed = false;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Call after ResetCourtroomUI when a case starts; it hides the panels that the opening tween
    /// chain reveals later, empties the argument and chat parents, starts a new button list and
    /// builds the agreement text.
    /// </summary>
    public void Initialise(Sprite PlaintiffSprite, string PlaintiffName)
    {
        DialoguesRect.gameObject.SetActive(false);
        infoBox.gameObject.SetActive(false);
        stenographer.gameObject.SetActive(false);
        actionBar.gameObject.SetActive(false);
        cTweenController.juryPanel.gameObject.SetActive(false);

        // Must run before AssignAttorneyName and the agreement text below, since both read from
        // courtroomController.
        courtroomController = GetComponent<CourtroomController>();
        if (ActionBarButtons != null && ActionBarButtons.Count > 0)
        {
            ActionBarButtons.Clear();
        }

        UIHelper.DestroyChildsOf(courtroomArgumentsUIController.ArgumentParent);
        UIHelper.DestroyChildsOf(ChatParentTransform);
        ActionBarButtons = new List<Button>();

        // The name argument is passed through, but only the sprite is assigned.
        AssignPlaintiffImageAndName(PlaintiffSprite, PlaintiffName);
        AssignAttorneyName();

        hexagonUIController.ColorHexagon(null, 0.5f);

        jurorsGraphicRaycaster.GetComponent<GradientTweener>().TweenGradient(barRed, barRed, barBlue, barBlue, barBlue, barBlue, 0.25f, null, 0.48f, 0.51f, 0.75f);

        // Agreement
        string agreement = "THIS IS A TRIAL OF [%ClientSide%] v. [%EnemySide%]. IF YOU ARE IN THIS SESSION BY ACCIDENT <b>LEAVE IMMEDIATELY</b> ELSE YOU WILL BE LIABLE IN GROUNDS OF DATA PRIVACY.";
        string agreementExtension = "PLEASE SWEAR TO TELL THE TRUTH, THE WHOLE TRUTH AND NOTHING BUT THE TRUTH.";
        // The client and enemy sides of the current case go to the overload that takes them,
        // alongside the text whose placeholders name those two sides.
        agreement = courtroomController.GetTranslated(agreement, courtroomController.currentCaseController.CaseSideClient, courtroomController.currentCaseController.CaseSideEnemy);
        agreementExtension = courtroomController.GetTranslated(agreementExtension);
        // The two translated parts are joined by a blank line.
        AgreementText.text = agreement + "\n\n" + agreementExtension;
    }

    /// <summary>
    /// Returns the screen to its pre-trial state: no jurors counted, agreement toggles off, jury
    /// masks hidden, jury images collapsed to zero height, the title and raycaster image fully
    /// transparent, and both speech texts empty with shuffling off.
    /// </summary>
    public void ResetCourtroomUI()
    {
        revealedJuryCount = 0;
        // Drops any pending end-of-writing callback from an earlier speech so it cannot fire after
        // the reset.
        SpeakingText.GetComponent<TypeWriterClassic>().OnWritingFinished.RemoveAllListeners();

        // Hide all jury so it isnt just on and off without going anywhere
        foreach (Toggle t in AgreementToggles)
        {
            t.isOn = false;
        }
        foreach (Image m in JuryMasks)
        {
            m.gameObject.SetActive(false);
        }
        foreach (Image i in JuryImages)
        {
            RectTransform rt = i.GetComponent<RectTransform>();
            // Only the height is zeroed and the width is kept, so a later reveal can grow each
            // image back vertically.
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, 0);
            i.color = new Color(1, 1, 1, 1);
        }

        JuriesTitleText.color = new Color(0, 0, 0, 0);
        JuriesTitleText.gameObject.SetActive(true);
        jurorsGraphicRaycaster.GetComponent<Image>().color = new Color(0, 0, 0, 0);

        Color clear = Color.black;
        clear.a = 0;

        SpeakingText.GetComponent<TextShuffler>().enabled = false;
        SpeakerText.GetComponent<TextShuffler>().enabled = false;
        SpeakingText.text = string.Empty;
        SpeakerText.text = string.Empty;
        SpeakingText.gameObject.SetActive(true);
        SpeakerText.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Starts the trial only when exactly three agreement toggles are on; with any other count it
    /// does nothing, so it can be called again whenever a toggle changes.
    /// </summary>
    public void IsAgreementAccepted()
    {
        int acceptedCount = 0;
        foreach (Toggle t in AgreementToggles)
        {
            if (t.isOn)
            {
                acceptedCount += 1;
            }
        }
        if (acceptedCount == 3)
        {
            // Each panel's setup starts from the completion callback of the one before, so jury
            // panel, action bar, stenographer, info box and dialogue box appear one after another,
            // and the judge's speech starts right after the dialogue box setup call.
            cTweenController.InitialiseJuryPanel(() =>
            {
                cTweenController.InitialiseActionBar(() =>
                {
                    cTweenController.InitialiseStenographer(() =>
                    {
                        cTweenController.InitialiseInfoBox(() =>
                        {
                            cTweenController.InitialiseDialogueBox();
                            JudgeOpeningSpeech();
                        });
                    });
                });
            });

            // Runs immediately, while the tween chain above is still playing.
            cTweenController.agreementPanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Empties the list before destroying the button objects, so reveal and hide passes no longer
    /// reach buttons that are being destroyed.
    /// </summary>
    public void ClearActionBar()
    {
        ActionBarButtons.Clear();
        UIHelper.DestroyChildsOf(ActionBarParent);
    }

    /// <summary>
    /// Builds a hidden, inactive plain button under ActionBarParent; it becomes visible and
    /// responsive only when RevealActionBarButtons runs.
    /// </summary>
    public Button AddActionBarButton(string ButtonText, UnityAction OnClickAction)
    {
        // Button instantiation
        GameObject but = Instantiate(ActionBarButton, ActionBarParent);

        but.GetComponentsInChildren<Text>()[0].text = ButtonText;
        // Hover events stay off until RevealActionBarButtons enables this component, so a hidden
        // button plays no hover sound.
        but.GetComponent<ArgumentGroupItemEvents>().enabled = false;

        // Pointer Enter Event Setup
        but.GetComponent<ArgumentGroupItemEvents>().OnPointerEnterEvent.AddListener(() =>
        {
            menuButtonSoundsFX.OnMouseOverSound();
            but.GetComponent<HoverTween>().Hover();
        });

        // Pointer Exit Event Setup
        but.GetComponent<ArgumentGroupItemEvents>().OnPointerExitEvent.AddListener(() =>
        {
            but.GetComponent<HoverTween>().UnHover();
        });

        Button button = but.GetComponent<Button>();

        // A click disables every button in the list before running the caller's action, so only
        // one choice can be made per reveal.
        button.onClick.AddListener(() =>
        {
            foreach (Button actionButton in ActionBarButtons)
            {
                actionButton.interactable = false;
            }

            menuButtonSoundsFX.OnClickSound();
            OnClickAction();
        });

        ActionBarButtons.Add(button);

        but.gameObject.SetActive(false);

        return button;

    }

    /// <summary>
    /// Builds a hidden button with a timed fill: if the fill completes untouched, OnFilledAction
    /// runs; a click swaps the fill's completion action to OnClickAction and refills in 0.2 s, so
    /// the click result arrives after that short fill instead of at once.
    /// </summary>
    public Button AddActionBarButtonFill(string ButtonText, float duration, UnityAction OnClickAction, UnityAction OnFilledAction, bool autoStart = false)
    {
        // Button instantiation
        GameObject but = Instantiate(ActionBarFillButton, ActionBarParent);

        but.GetComponentsInChildren<Text>()[0].text = ButtonText;

        FillTween fillT = but.GetComponentsInChildren<FillTween>()[0];
        // The fill tween stays disabled until the enemy branch of RevealActionBarButtons enables
        // it, so the timer does not start while the button is hidden.
        fillT.enabled = false;
        fillT.val = 1f;
        fillT.duration = duration;
        fillT.onFilled = OnFilledAction;
        // When autoStart is true the fill is expected to begin on its own once enabled, as
        // CreateObjectionChance relies on.
        fillT.autoStart = autoStart;


        but.GetComponent<ArgumentGroupItemEvents>().enabled = false;

        // Pointer Enter Event Setup
        but.GetComponent<ArgumentGroupItemEvents>().OnPointerEnterEvent.AddListener(() =>
        {
            menuButtonSoundsFX.OnMouseOverSound();
            but.GetComponent<HoverTween>().Hover();
        });

        // Pointer Exit Event Setup
        but.GetComponent<ArgumentGroupItemEvents>().OnPointerExitEvent.AddListener(() =>
        {
            but.GetComponent<HoverTween>().UnHover();
        });

        Button button = but.GetComponent<Button>();

        button.onClick.AddListener(() =>
        {
            menuButtonSoundsFX.OnClickSound();
            // Replacing onFilled before restarting makes the click action, not the timeout action,
            // the one that runs when this fill completes.
            fillT.onFilled = OnClickAction;
            fillT.duration = 0.2f;
            fillT.StopFill();
            fillT.Fill();
        });

        ActionBarButtons.Add(button);

        but.gameObject.SetActive(false);

        return button;
    }

    /// <summary>
    /// Clears the selected argument at once, while the button hide and its callback finish only
    /// after the hide delay.
    /// </summary>
    public void ResetPlayerUI(string type, UnityAction onHideActionBarsComplete = null)
    {
        jurorTweenController.JuryGradientTweenDefaultAll();
        HideActionBarButtons(type, () =>
        {
            if (onHideActionBarsComplete != null)
                onHideActionBarsComplete();
        });
        courtroomArgumentsUIController.selectedArgEntity = null;
    }


    /// <summary>
    /// The type string picks the colour scheme; "player" uses the blue colours, "enemy" the others
    /// and also starts any fill timer. Any other string changes no button but still marks the bar
    /// as revealed.
    /// </summary>
    public void RevealActionBarButtons(string type)
    {
        if (type == "player")
        {
            foreach (Button button in ActionBarButtons)
            {
                button.interactable = false;
                HoverTween rt = button.GetComponent<HoverTween>();
                rt.original = actionButtonBlueOriginalColor;
                rt.hoverColor = actionButtonBlueHoverColor;
                // The new hover colours are applied straight away, so the button shows the scheme
                // of the side whose turn it is.
                rt.ForceHover();
                Pixelplacement.Tween.Color(button.GetComponentsInChildren<Text>()[0], new Color(1, 1, 1, 1), 0.25f, 0f, Pixelplacement.Tween.EaseLinear);
                button.interactable = true;
                button.GetComponent<ArgumentGroupItemEvents>().enabled = true;
                button.gameObject.SetActive(true);
            }
        }

        else if (type == "enemy")
        {
            foreach (Button button in ActionBarButtons)
            {
                button.interactable = false;
                HoverTween rt = button.GetComponent<HoverTween>();
                rt.original = actionButtonOriginalColor;
                rt.hoverColor = actionButtonHoverColor;
                rt.ForceHover();
                Text t = button.GetComponentsInChildren<Text>()[0];
                Pixelplacement.Tween.Color(t, new Color(1, 1, 1, 1), 0.25f, 0f, Pixelplacement.Tween.EaseLinear);
                if (button.GetComponentsInChildren<Text>().Length > 1)
                {
                    Pixelplacement.Tween.Color(t, new Color(1, 1, 1, 1), 0.25f, 0f, Pixelplacement.Tween.EaseLinear);
                    Text t2 = button.GetComponentsInChildren<Text>()[1];
                    Pixelplacement.Tween.Color(t2, new Color(1, 1, 1, 1), 0.25f, 0f, Pixelplacement.Tween.EaseLinear);
                    // On buttons with a second text, the second copies the first text so both
                    // labels match.
                    t2.text = t.text;
                }

                FillTween[] fillImages = button.GetComponentsInChildren<FillTween>(true);
                if (fillImages.Length != 0)
                {
                    // Enabling the fill tween is what starts the timer of a button built by
                    // AddActionBarButtonFill.
                    fillImages[0].enabled = true;
                    HoverTween fillHoverTween = fillImages[0].GetComponent<HoverTween>();
                    fillHoverTween.effectedImages.color = actionButtonFillOriginalColor;
                    fillHoverTween.effectedImages2.color = actionButtonFillOriginalColor;
                    fillHoverTween.effectedImages3.color = actionButtonFillOriginalColor;
                }

                button.interactable = true;
                button.GetComponent<ArgumentGroupItemEvents>().enabled = true;
                button.gameObject.SetActive(true);
            }
        }

        actionBarRevealed = true;
    }

    /// <summary>
    /// Fades each button's label and colours to invisible, disables its input, then deactivates it
    /// after the fade; onHideComplete runs once after the same delay even when the list is empty.
    /// With the default 0.25 s speed, the player branch deactivates and calls back after 0.26 s.
    /// </summary>
    public void HideActionBarButtons(string type, UnityAction onHideComplete = null, float hideSpeed = 0.25f)
    {
        if (type == "player")
        {
            foreach (Button button in ActionBarButtons)
            {
                button.interactable = false;
                button.GetComponent<ArgumentGroupItemEvents>().enabled = false;
                HoverTween rt = button.GetComponent<HoverTween>();
                rt.original = actionButtonBlueInvisColor;
                rt.hoverColor = actionButtonBlueInvisColor;
                rt.ForceUnHover();
                // The target colour has zero alpha, so the label fades out whatever its hue.
                Pixelplacement.Tween.Color(button.GetComponentsInChildren<Text>()[0], new Color(1, 1, 0, 0), hideSpeed, 0f, Pixelplacement.Tween.EaseLinear);

                // The extra 0.01 s makes the label fade finish before the object is switched off.
                Wait(hideSpeed + 0.01f, () =>
                {
                    button.gameObject.SetActive(false);
                });

            }

            Wait(hideSpeed + 0.01f, () =>
            {
                if (onHideComplete != null)
                    onHideComplete();
            });
        }

        else if (type == "enemy")
        {
            foreach (Button button in ActionBarButtons)
            {
                button.interactable = false;
                button.GetComponent<ArgumentGroupItemEvents>().enabled = false;
                HoverTween rt = button.GetComponent<HoverTween>();
                rt.original = actionButtonInvisColor;
                rt.hoverColor = actionButtonInvisColor;
                rt.ForceUnHover();
                Pixelplacement.Tween.Color(button.GetComponentsInChildren<Text>()[0], new Color(1, 1, 0, 0), 0.25f, 0f, Pixelplacement.Tween.EaseLinear);

                FillTween[] fillImages = button.GetComponentsInChildren<FillTween>(true);
                if (fillImages.Length != 0)
                {
                    fillImages[0].GetComponent<Image>().material = null;
                    HoverTween fillHoverTween = fillImages[0].GetComponent<HoverTween>();
                    fillHoverTween.original = actionButtonInvisColor;
                    fillHoverTween.hoverColor = actionButtonInvisColor;
                    fillHoverTween.UnHover();
                }

                // In the enemy branch the fade is fixed at 0.25 s and hideSpeed is ignored.
                // Each button is deactivated after 0.36 s.
                Wait(0.36f, () =>
                {
                    button.gameObject.SetActive(false);
                });

            }

            // In the enemy branch onHideComplete fires once after 0.36 s, even with an empty list.
            Wait(0.36f, () =>
            {
                if (onHideComplete != null)
                    onHideComplete();
            });
        }

        actionBarRevealed = false;
    }

    /// <summary>
    /// Reacts to the send button by turn: during the player's opening, witness or closing turns it
    /// only clears the answer entries, and at judge options it either retreats or passes the turn
    /// as SendButtonAction does. The branches are checked in order and only the first match runs.
    /// </summary>
    public void SendButtonActionNew()
    {
        if (courtroomController.turnHelper.PlayerOpening)
        {
            UIHelper.DestroyChildsOf(GetComponent<ChatUIController>().AnswerParentTransform);
        }

        else if (courtroomController.turnHelper.PlayerWitness)
        {
            UIHelper.DestroyChildsOf(GetComponent<ChatUIController>().AnswerParentTransform);
        }

        else if (courtroomController.turnHelper.currentTurn == ETurn.JudgeOptions)
        {
            Debug.Log("JUDGE OPTIONS");
            // An enemy skip count of 1 means the attorney speaks the retreat line and the closing
            // statement is requested once that speech finishes; the action bar is left as it is.
            if (courtroomController.turnHelper.enemySkipCount == 1)
            {
                Debug.Log("ENEMYSKIPCOUNT=1");
                Speech(EChatType.AttorneyDialogue, cSheet.CharacterName, courtroomController.GetTranslated("I'm retreating from the examination."),
                () =>
                {
                    courtroomController.turnHelper.JudgeRequestClosingStatement();
                });
                return;
            }

            // ClearActionBar runs as the hide callback, so the buttons are destroyed only after
            // their fade.
            HideActionBarButtons("player", ClearActionBar);
            courtroomController.turnHelper.playerSkipCount = 1;
            courtroomController.turnHelper.JudgeWitnessRequest(false);
        }

        else if (courtroomController.turnHelper.PlayerClosing)
        {
            UIHelper.DestroyChildsOf(GetComponent<ChatUIController>().AnswerParentTransform);
        }

    }
    /// <summary>
    /// Sends the player's choice for the current turn: during opening and closing statements it
    /// advances the argument and deselects it, during witness examination it advances only when an
    /// argument is selected, and otherwise ends the witness turn.
    /// </summary>
    public void SendButtonAction()
    {
        // Player is being asked to pick a phrase
        if (courtroomController.turnHelper.PlayerOpening)
        {
            courtroomController.ProgressArgumentFunction();
            courtroomController.courtroomArgumentsUIController.DeselectArgument(true);
        }
        else if (courtroomController.turnHelper.PlayerClosing)
        {
            courtroomController.ProgressArgumentFunction();
            courtroomController.courtroomArgumentsUIController.DeselectArgument(true);
        }
        else if (courtroomController.turnHelper.PlayerWitness)
        {
            // With no argument selected, pressing send ends the player's witness examination
            // instead of advancing it.
            if (courtroomArgumentsUIController.selectedArgEntity != null)
            {
                courtroomController.ProgressArgumentFunction();
                // The flag passed here is false, unlike the opening and closing branches, which
                // pass true.
                courtroomController.courtroomArgumentsUIController.DeselectArgument(false);
                return;
            }
            courtroomController.turnHelper.EndPlayerWitness();
        }
        else if (courtroomController.turnHelper.currentTurn == ETurn.JudgeOptions)
        {
            Debug.Log("JUDGE OPTIONS");
            if (courtroomController.turnHelper.enemySkipCount == 1)
            {
                Debug.Log("ENEMYSKIPCOUNT=1");
                Speech(EChatType.AttorneyDialogue, cSheet.CharacterName, courtroomController.GetTranslated("I'm retreating from the examination."),
                () =>
                {
                    courtroomController.turnHelper.JudgeRequestClosingStatement();
                });
                return;
            }
            // Hides the player buttons and destroys them after the fade, records the player's
            // skip, then asks the judge for the next witness step with false.
            HideActionBarButtons("player", ClearActionBar);
            courtroomController.turnHelper.playerSkipCount = 1;
            courtroomController.turnHelper.JudgeWitnessRequest(false);
        }
    }

    /// <summary>
    /// Sorts the jurors' JuryFloat components by GWValue and returns the sibling indexes of the
    /// juror whose index equals CenterJuryIndex and of its neighbours in that order, as {left,
    /// center, right}. A missing neighbour gives -1, and an unknown index gives all -1. For
    /// example, if the sorted order is jurors 4, 7, 2, asking for 4 returns {-1, sibling of 4,
    /// sibling of 7}.
    /// </summary>
    public int[] LeftRightCenterJurySiblingIndexes(int CenterJuryIndex)
    {
        int centerSiblingIndex = -1;
        int leftSiblingIndex = -1;
        int rightSiblingIndex = -1;

        // OrderBy is a stable sort, so jurors with equal GWValue keep their child order.
        var gwList = jurorsGraphicRaycaster.transform.GetComponentsInChildren<JuryFloat>().OrderBy(x => x.GWValue).ToList();
        for (int i = 0; i < gwList.Count; i++)
        {
            if (gwList[i].index == CenterJuryIndex)
            {
                centerSiblingIndex = gwList[i].transform.GetSiblingIndex();

                // Left
                if (i - 1 >= 0)
                {
                    leftSiblingIndex = gwList[i - 1].transform.GetSiblingIndex();
                }

                // Right
                if (i + 1 < gwList.Count)
                {
                    rightSiblingIndex = gwList[i + 1].transform.GetSiblingIndex();
                }

                break;
            }
        }

        int[] indexes = { leftSiblingIndex, centerSiblingIndex, rightSiblingIndex };
        return indexes;
    }

    /// <summary>
    /// Schedules all 12 jurors to appear at independent random delays between 0 and 4 seconds;
    /// whichever reveal comes last starts the opening statement.
    /// </summary>
    public void RevealJuriesRandomly()
    {

        for (int i = 0; i < 12; i++)
        {
            // Copying the loop variable gives each delayed closure its own index; capturing i
            // directly would make every closure see the final value.
            int idx = i;
            Wait(UnityEngine.Random.Range(0f, 4f), () =>
            {
                RevealJury(idx);
            });
        }
    }

    /// <summary>
    /// Plays the connection sound, turns the juror's sprite grey and stops it on the background
    /// sprite, then tweens the jury image in; the twelfth call, and only that one, stops the
    /// mumbling and requests the opening statement.
    /// </summary>
    public void RevealJury(int juryIndex)
    {
        Debug.Log("Reveal Jury " + juryIndex);
        revealedJuryCount += 1;

        // Jury Signal
        JurySoundsController.PlayConnectionEstablished();

        // Hue 0, saturation 0 and value 0.5 give a neutral mid grey.
        JuryCommodoreSprites[juryIndex].color = Color.HSVToRGB(0, 0, 0.5f);
        JuryCommodoreSprites[juryIndex].GetComponent<CommodoreSprite>().Stop(juryBGSprite);

        // Actual Jury Reveal
        jurorTweenController.RevealJuryImage(JuryImages[juryIndex]);

        // OpeningSpeech
        if (revealedJuryCount == 12)
        {
            jurySoundsController.StopMumbling(1.5f, 0.1f);

            courtroomController.turnHelper.JudgeRequestOpeningStatement();
        }
    }

    public void FoundNothingTransition()
    {

    }


    /// <summary>
    /// Offers a timed objection: one fill button that starts on its own and lasts objectionDuration
    /// seconds. Clicking it leads to OnSuccess after the short refill, and letting the fill
    /// complete leads to OnFail.
    /// </summary>
    public void CreateObjectionChance(UnityAction OnSuccess, UnityAction OnFail)
    {
        if (ActionBarButtons.Count > 0)
        {
            // Only the list is emptied; earlier button objects stay under ActionBarParent but are
            // no longer reached by reveal or hide passes.
            ActionBarButtons.Clear();
        }

        AddActionBarButtonFill(courtroomController.GetTranslated("Objection"), objectionDuration, OnSuccess, OnFail, true);
        // The enemy branch is the one that enables the fill tween, which is why it is used for
        // this button.
        RevealActionBarButtons("enemy");
    }

    /// <summary>
    /// Swaps the speaker and speech texts for shuffled text. Pass saveOriginal true on the first
    /// distortion so CancelDistortSpeech has the real lines to restore; a second call with true
    /// would save the distorted text instead.
    /// </summary>
    public void DistortSpeech(string header, string text, bool saveOriginal = false)
    {
        SpeakerText.GetComponent<TextShuffler>().enabled = false;
        SpeakingText.GetComponent<TextShuffler>().enabled = false;

        // The originals are read before the texts are overwritten below.
        if (saveOriginal)
        {
            OriginalTitle = SpeakerText.text;
            OriginalContent = SpeakingText.text;
        }

        SpeakerText.text = header;
        SpeakerText.GetComponent<TextShuffler>().enabled = true;

        // Text
        SpeakingText.color = Color.white;
        SpeakingText.text = text;
        SpeakingText.GetComponent<TextShuffler>().enabled = true;
    }

    /// <summary>
    /// Writes back whatever DistortSpeech last saved, with shuffling on again; before any save it
    /// writes null.
    /// </summary>
    public void CancelDistortSpeech()
    {
        SpeakerText.GetComponent<TextShuffler>().enabled = false;
        SpeakingText.GetComponent<TextShuffler>().enabled = false;

        SpeakerText.text = OriginalTitle;
        SpeakerText.GetComponent<TextShuffler>().enabled = true;

        SpeakingText.color = Color.white;
        SpeakingText.text = OriginalContent;
        SpeakingText.GetComponent<TextShuffler>().enabled = true;
    }

    /// <summary>
    /// Adds a dialogue bubble for a dialogue entry. When the typewriter finishes, a non-empty
    /// success message is shown as a narrative line that carries onSpeechEnd on, so the callback
    /// fires one second after that line appears; otherwise onSpeechEnd runs at once.
    /// </summary>
    public void Speech(EChatType chatType, DialogueItemEntity d, UnityAction onSpeechEnd)
    {
        // Instantiate object
        GameObject textObject = null;
        ChatBubbleUIController bubbleUIController = null;

        // Normal types will initiate SpeechEnd
        if (chatType != EChatType.Narrative)
        {
            // Normal dialogue
            textObject = Instantiate(ChatAttorneyPrefabMultiline, ChatParentTransform);
            bubbleUIController = textObject.GetComponent<ChatBubbleUIController>();

            bubbleUIController.content.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(() =>
            {
                if (d.successMessage != "" && d.successMessage != string.Empty)
                {
                    Debug.Log("OnWritingFinished worked for:" + bubbleUIController.transform.name);
                    Speech(EChatType.Narrative, d.characterName, d.successMessage, onSpeechEnd);
                }
                else
                {
                    if (onSpeechEnd != null)
                        onSpeechEnd();
                }
            });
        }

        // The placeholder speaker "Player Character" is shown as the player's sheet name, and the
        // case's prosecutor name as the selected prosecutor's name.
        string speakerName = d.characterName == "Player Character" ? cSheet.CharacterName : d.characterName;
        if (speakerName == courtroomController.currentCaseController.ProsecutorName)
        {
            speakerName = courtroomController.courtroomCalculations.SelectedProsecutorName;
        }

        bubbleUIController.InstantiateChatBubbleCourtroom(chatType, speakerName, DialogueFormatHelper.FormatDialogueText(d.dialogueDescription));

        // Config object
        textObject.name = d.characterName;

        // If + 35 objects then destroy first item in hirearachy
        if (ChatParentTransform.childCount > 35)
        {
            Destroy(ChatParentTransform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Adds a bubble for a plain speaker and text. Non-narrative lines call back when the
    /// typewriter finishes, while narrative lines use the narrative prefab and call back after a
    /// fixed one-second Wait whatever the text length.
    /// </summary>
    public void Speech(EChatType chatType, string speaker, string text, UnityAction onSpeechEnd = null)
    {
        // Instantiate object
        GameObject textObject = null;
        ChatBubbleUIController bubbleUIController = null;

        // Normal types will initiate SpeechEnd
        if (chatType != EChatType.Narrative)
        {
            // Normal dialogue
            textObject = Instantiate(ChatAttorneyPrefabMultiline, ChatParentTransform);
            bubbleUIController = textObject.GetComponent<ChatBubbleUIController>();

            bubbleUIController.content.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(() =>
            {
                Debug.Log("OnWritingFinished worked for:" + bubbleUIController.transform.name);
                if (onSpeechEnd != null)
                    onSpeechEnd();
            });
        }
        else if (chatType == EChatType.Narrative)
        {
            // Narrative dialogue
            textObject = Instantiate(ChatNarrativeMultiline, ChatParentTransform);
            bubbleUIController = textObject.GetComponent<ChatBubbleUIController>();

            Wait(1f, () =>
            {
                Debug.Log("OnWritingFinished worked for:" + bubbleUIController.transform.name);
                if (onSpeechEnd != null)
                    onSpeechEnd();
            });
        }

        string speakerName = speaker;
        // Only an exact match with the case's prosecutor name is replaced; other speakers are
        // shown as given.
        if (speaker == courtroomController.currentCaseController.ProsecutorName)
        {
            speakerName = courtroomController.courtroomCalculations.SelectedProsecutorName;
        }

        bubbleUIController.InstantiateChatBubbleCourtroom(chatType, speakerName, DialogueFormatHelper.FormatDialogueText(text));

        // Config object
        textObject.name = speaker;

        // If + 35 objects then destroy first item in hirearachy
        if (ChatParentTransform.childCount > 35)
        {
            Destroy(ChatParentTransform.GetChild(0).gameObject);
        }
    }


    /// <summary>
    /// Starts the trial's audio and speech: once the judge's line finishes, three timers start from
    /// the same moment, so the prosecutor speaks at 0.5 s, the attorney at 0.8 s and the jury
    /// reveal begins at 1.5 s. With reveal delays of up to 4 s, the last juror appears by about 5.5
    /// s and triggers the opening statement.
    /// </summary>
    public void JudgeOpeningSpeech()
    {
        jurySoundsController.StartMumbling();
        JurySoundsController.PlayGavelThree();

        // Judge is introduced to the courtroom, "Please claim your assigned slots. Bandwidth stipend is enabled. Court is now in session."
        Speech(EChatType.JudgeDialogue, courtroomController.GetTranslated("Honorable Judge") + " " + courtroomController.currentCaseController.JudgeName, courtroomController.GetTranslated("Please claim your assigned slots. Bandwidth stipend is enabled. Court is now in session."), () =>
        {
            // Prosecutor introduced by Judge
            Wait(0.5f, () =>
            {
                Speech(EChatType.ProsecutorDialogue, courtroomController.courtroomCalculations.SelectedProsecutorName, courtroomController.GetTranslated("Your Honor..."));
            });
            Wait(1.5f, RevealJuriesRandomly);
            Wait(0.8f, () =>
            {
                Speech(EChatType.AttorneyDialogue, cSheet.CharacterName, courtroomController.GetTranslated("Your Honor..."));
            });
        });
    }

    /// <summary>
    /// Only the sprite is applied; the text argument is not used.
    /// </summary>
    public void AssignPlaintiffImageAndName(Sprite s, string text)
    {
        PlaintiffImage.sprite = s;
    }

    /// <summary>
    /// Caches the character sheet from the courtroom controller on the first call only; later calls
    /// keep that sheet even if the controller's changes.
    /// </summary>
    public void AssignAttorneyName()
    {
        if (cSheet == null)
        {
            cSheet = courtroomController.cSheet;
        }
    }

    /// <summary>
    /// juryIndex picks the slot in JuryImages and spriteIndex the sprite in JurySprites.
    /// </summary>
    public void AssignJuryImage(int juryIndex, int spriteIndex)
    {
        JuryImages[juryIndex].sprite = JurySprites[spriteIndex];
    }

}
