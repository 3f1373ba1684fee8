/*
 * Builds and runs a case's arguments page: the argument groups, the arguments of the selected
 * group, their wording variations, the moral hexagon colours and the study button. Initialise
 * loads the case's variation JSON and calls GenerateArguments, which reads the case's
 * arguments_found file and makes one clickable entry per non-empty group. Clicking a group lists
 * its arguments through FillArgumentGroupDetails and rebinds the study button to ImproveArgument
 * for that group. ImproveArgument records any find in the same file and then calls AddNewArguments
 * to append what is new. groupItemDeadEndState decides the study button's label and whether it can
 * be pressed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using ELVAVAN;
using TMPro;
using UnityEngine.SceneManagement;
using Pixelplacement;
using System.IO;

/// <summary>
/// Wait, inherited from MonoBehaviourWait, is called throughout with a delay and a callback. Its
/// callbacks unhover the study button, stop the graph sound and restore the button after a study.
/// </summary>
public class ArgumentsPageUIControllerNew : MonoBehaviourWait
{
    #region ExternalUIControllers
    /// <summary>
    /// Gives the green and red colour tables that the single-argument AssignMoralValues indexes by
    /// moral score.
    /// </summary>
    public HexagonUIController hexagonUIController;
    /// <summary>
    /// Created once in Initialise and given this page's time manager and case. ImproveArgument uses
    /// it for stat and contact checks, Vigor and the list of latest stat increases.
    /// </summary>
    CharacterSheet cSheet;
    #endregion

    #region InternalUIElements
    [Header("Internal UI Elements")]
    public NavUIController navUIController;
    /// <summary>
    /// Holds the text variations for every argument of the case. Entries are matched to arguments
    /// by uniqueName, and textVariations slots 0 to 3 are read as focus, spin, slant and dramatise.
    /// </summary>
    ArgumentVariationsEntity argumentsVariations;
    public ButtonSoundFX menuButtonSoundsFX;
    public TutorialController tController;
    public NotificationManagerNew notificationUIController;
    public TimeManagement tManagement;
    public Transform ArgumentsGroupParent, ArgumentParent;
    public CurrentCaseController currentCase;
    public DefenseDeckDropUIController defenseDeckDropUIController;
    public GameObject ArgumentGroupItem, ArgumentItem;
    public GameObject deckDropArea;
    public TMP_Text remainingTime;
    public TMP_Text caseName;
    public Button moralFoundationsButton, CloseAboutMoralsButton, StudyButton, DefaultButton, DramatizeButton, FocusButton, SlantButton, SpinButton;
    /// <summary>
    /// The authority foundation uses two images, and both get the same tween colour in each
    /// AssignMoralValues overload.
    /// </summary>
    public Image careHexagon, fairnessHexagon;
    public Image[] authorityHexagon;
    public Image loyaltyHexagon, sanctityHexagon;
    /// <summary>
    /// Set when a study starts and cleared in the delayed callback after it ends. Because it is
    /// static, it is shared by every instance of this page.
    /// </summary>
    public static bool isStudying = false;
    /// <summary>
    /// Used only by the variation overload of AssignMoralValues, which blends from hexagonRed to
    /// hexagonGreen by score.
    /// </summary>
    public Color hexagonGreen;
    public Color hexagonRed;
    public Color ArgumentGroupNormalColor, ArgumentGroupSelectedColor;

    public Color ArgumentItemNormalColor, ArgumentItemSelectedColor;
    /// <summary>
    /// The disabled colour is set by VariationButtonsInteractable. MakeVariationButtonSelected
    /// never overwrites it, because it ignores buttons that cannot be pressed.
    /// </summary>
    public Color VariationSelectedColor, VariationNormalColor, VariationDisabledColor;

    /// <summary>
    /// The uniqueName of the last clicked argument item. The variation methods look it up, hover
    /// handlers compare against it, and FillArgumentGroupDetails re-clicks the item that matches it
    /// after a rebuild.
    /// </summary>
    public string currentArgumentUniqueName = string.Empty;
    public Slider CareSlider,CareSliderVariation;
    public Text CareValue,CareValueOption;
    public Slider FairnessSlider, FairnessSliderVariation;
    public Text FairnessValue, FairnessValueOption;
    public Slider LoyaltySlider, LoyaltySliderVariation;
    public Text LoyaltyValue, LoyaltyValueOption;
    public Slider AuthoritySlider, AuthoritySliderVariation;
    public Text AuthorityValue, AuthorityValueOption;
    public Slider SanctitySlider, SanctitySliderVariation;
    public Text SanctityValue, SanctityValueOption;
    public Text UpperLimit, MidUpper, Zero, MidLower, LowerLimit;
    float newSliderRange;
    float previousSliderRange = 2; //we know the initial range is 2.
    #endregion

    #region Data
    /// <summary>
    /// Group number of the selected argument group, or -1 when none has been clicked. While it is
    /// -1, AddNewArguments adds no argument items and the delayed restore after a study returns
    /// early.
    /// </summary>
    public int currentArgumentGroupIndex = -1;
    /// <summary>
    /// Keeps the page's last study handler so it can be removed before a new one is bound. Without
    /// it, each group click would add one more ImproveArgument call to the button.
    /// </summary>
    UnityAction studyListener;
    /// <summary>
    /// Maps argument uniqueName to the Text of its item in the shown group. It is cleared and
    /// refilled by FillArgumentGroupDetails, and only appended to by AddToArgumentGroupDetails.
    /// </summary>
    public Dictionary<string, Text> currentArgumentItems;
    /// <summary>
    /// Maps group number to the Text of its group entry. A key's presence is how AddNewArguments
    /// tells whether a group already has an entry.
    /// </summary>
    public Dictionary<int, Text> argumentGroupItems;
    /// <summary>
    /// Per group: 0 means the group can still be studied, 1 means a dead end with the button
    /// disabled, and 2 means well done, where every reachable argument was exhausted by the last
    /// find. Every entry is reset to 0 when a new group or argument appears.
    /// </summary>
    public Dictionary<int, int> groupItemDeadEndState;
    /// <summary>
    /// The three study-button colours are swapped into its HoverTween's original and hover fields.
    /// They mark idle, selected-group and post-study looks.
    /// </summary>
    public Color studyNormalOriginal;
    public Color studyHoverOriginal;
    public Color studyHoverExtra;
    #endregion
    /// <summary>
    /// Must run before any group is clicked, since it creates the dictionaries and the character
    /// sheet that the other methods use. Calling it again clears the argument list, rebuilds the
    /// groups and reloads the variations.
    /// </summary>
    public void Initialise ()
	{
        UIHelper.DestroyChildsOf (ArgumentParent);
        groupItemDeadEndState = new Dictionary<int, int> ();
        argumentGroupItems = new Dictionary<int, Text> ();
        currentArgumentItems = new Dictionary<string, Text> ();
        // The button is made interactable around the hover reset and then disabled again. It stays
        // disabled until a group click, or until the tutorial step check below enables it.
        StudyButton.interactable = true;
        StudyButton.GetComponent<HoverTween> ().original = studyNormalOriginal;
        StudyButton.GetComponent<HoverTween> ().hoverColor = studyHoverOriginal;
        StudyButton.GetComponent<HoverTween> ().UnHover ();
        StudyButton.interactable = false;
        if (cSheet == null) {
            cSheet = new CharacterSheet ();
            cSheet.tManagement = tManagement;
            cSheet.currentCase = currentCase;
        }

        if (argumentsVariations == null) {
            argumentsVariations = new ArgumentVariationsEntity ();
            argumentsVariations.variations = new List<ArgumentVariationEntity> ();
        }

        // Reads the case's variations from streaming assets under cases/<selected language>/<case
        // file name>-argument-variations.txt. The result replaces whatever object was assigned
        // just above.
        argumentsVariations = JsonUtility.FromJson<ArgumentVariationsEntity> (IOHelper.GetFileString (
            Path.Combine (Application.streamingAssetsPath, "cases/" + TranslationController.selectedLanguage.ToString () + "/"),
            currentCase.CurrentCaseFileName + "-argument-variations.txt"));
        GenerateArguments ();

        // With no group selected, every variation button is disabled and greyed until an argument
        // item is clicked.
        if (currentArgumentGroupIndex == -1) {
            VariationButtonsInteractable (false, false, false, false);
        }
        // Past tutorial step 43, the study button starts enabled even before a group is picked.
        if(tController.CurrentTutorialStep > 43)
        {
            StudyButton.interactable = true;
        }
    }
    
    /// <summary>
    /// Sets each variation button's interactable state and colours its label (child 1) and icon
    /// (child 2). A disabled button gets VariationDisabledColor, and an enabled one gets
    /// VariationNormalColor.
    /// </summary>
    public void VariationButtonsInteractable (bool dramatize, bool slant, bool spin, bool focus)
    {
        DramatizeButton.interactable = dramatize;
        DramatizeButton.transform.GetChild (1).GetComponent<Text> ().color = dramatize ? VariationNormalColor : VariationDisabledColor;
        DramatizeButton.transform.GetChild (2).GetComponent<Image> ().color = dramatize ? VariationNormalColor : VariationDisabledColor;
        SlantButton.interactable = slant;
        SlantButton.transform.GetChild (1).GetComponent<Text> ().color = slant ? VariationNormalColor : VariationDisabledColor;
        SlantButton.transform.GetChild (2).GetComponent<Image> ().color = slant ? VariationNormalColor : VariationDisabledColor;
        SpinButton.interactable = spin;
        SpinButton.transform.GetChild (1).GetComponent<Text> ().color = spin ? VariationNormalColor : VariationDisabledColor;
        SpinButton.transform.GetChild (2).GetComponent<Image> ().color = spin ? VariationNormalColor : VariationDisabledColor;
        FocusButton.interactable = focus;
        FocusButton.transform.GetChild (1).GetComponent<Text> ().color = focus ? VariationNormalColor : VariationDisabledColor;
        FocusButton.transform.GetChild (2).GetComponent<Image> ().color = focus ? VariationNormalColor : VariationDisabledColor;
    }
    /// <summary>
    /// Appends entries for groups that appeared in the arguments_found file since the last build,
    /// without destroying existing ones. When a group is selected it then calls
    /// AddToArgumentGroupDetails, which also appends new arguments and resets the dead-end states.
    /// Unlike GenerateArguments, it does not check that the file exists first.
    /// </summary>
    void AddNewArguments ()
    {
        hasNewArgGroup = false;
        // Each element holds the lines of one group, and its position in the sequence is used as
        // the group number.
        var allLines = TXTReader.GetAllLinesGroupedByIntValue (Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-arguments_found.txt", ":");
        int index = 0;
        foreach (var lines in allLines) {
            // Empty groups and group numbers 101 to 104 get no entry. index still advances for
            // them, so numbering stays aligned with positions in the file's grouping.
            if (lines.Count > 0 && index != 101 && index != 102 && index != 103 && index != 104) {
                // index keeps changing as the loop runs, so the handlers capture this copy.
                // Without it, every click would see the final loop count.
                int indexNo = index;
                if (!argumentGroupItems.ContainsKey (indexNo) && indexNo != 101 && indexNo != 102 && indexNo != 103 && indexNo != 104) {
                    hasNewArgGroup = true;
                    var argumentGroup = Instantiate (ArgumentGroupItem, ArgumentsGroupParent);
                    string argumentTitle = currentCase.FindArgumentTitle (indexNo);
                    argumentGroupItems.Add (indexNo, argumentGroup.GetComponent<Text> ());
                    groupItemDeadEndState.Add (indexNo, 0);
                    argumentGroup.GetComponent<ArgumentGroupItemEvents> ().OnPointerEnterEvent.AddListener (delegate {
                        menuButtonSoundsFX.OnMouseOverSound ();
                    });
                    argumentGroup.GetComponent<Text> ().text = "• " + argumentTitle;

                    // Unlike the handler built in GenerateArguments, this one ignores the group's
                    // dead-end state. It always sets the STUDY label (unless a study is running)
                    // and enables the button, subject to the tutorial checks.
                    argumentGroup.GetComponent<Button> ().onClick.AddListener (delegate {
                        currentArgumentTitle = argumentTitle;
                        currentArgumentGroupIndex = indexNo;
                        FillArgumentGroupDetails (indexNo);
                        MakeArgumentGroupSelected (argumentTitle);
                        menuButtonSoundsFX.OnClickSound ();
                        // While a study is running, isStudyRestricted keeps the button's
                        // working-on-it text from being overwritten.
                        if (!isStudyRestricted) {
                            StudyButton.transform.GetChild (1).GetComponent<TextShuffler> ().enabled = false;
                            StudyButton.transform.GetChild (1).GetComponent<Text> ().text = TranslationController.instance.GetTranslated("STUDY") + " " + argumentTitle.ToUpper ();
                            StudyButton.transform.GetChild (1).GetComponent<TextShuffler> ().enabled = true;
                        }
                        StudyButton.interactable = true;
                        StudyButton.GetComponent<HoverTween> ().hoverColor = studyHoverOriginal;
                        StudyButton.GetComponent<HoverTween> ().Hover ();
                        Wait (1, delegate {
                            StudyButton.GetComponent<HoverTween> ().UnHover ();
                        });
                        // After the one-second flash, the button rests in the selected-group
                        // colours: idle shows studyHoverOriginal and hover shows studyHoverExtra.
                        StudyButton.GetComponent<HoverTween> ().original = studyHoverOriginal;
                        StudyButton.GetComponent<HoverTween> ().hoverColor = studyHoverExtra;
                        // After tutorial step 45 every handler is removed before a new one is
                        // added. Before that step only the page's last study handler is removed,
                        // so the tutorial's own handler stays. Either way the button studies only
                        // the latest group.
                        if (tController.CurrentTutorialStep > 45) {
                            StudyButton.onClick.RemoveAllListeners ();
                        }
                        // Before tutorial step 32, clicking a group never enables studying.
                        if (tController.CurrentTutorialStep < 32) {
                            StudyButton.interactable = false;
                        }
                        StudyButton.onClick.RemoveListener (studyListener);
                        StudyButton.onClick.AddListener (studyListener = delegate {
                            ImproveArgument (indexNo);
                        });
                        // All five variation buttons are shown unselected, since no argument in
                        // the new group is chosen yet.
                        MakeVariationButtonSelected (DefaultButton, false);
                        MakeVariationButtonSelected (SpinButton, false);
                        MakeVariationButtonSelected (SlantButton, false);
                        MakeVariationButtonSelected (FocusButton, false);
                        MakeVariationButtonSelected (DramatizeButton, false);
                    });
                    
                }
            }
            index++;
        }
        // New arguments are only added for the group currently on screen, because the argument
        // list shows one group at a time.
        if (currentArgumentGroupIndex != -1)
            AddToArgumentGroupDetails (currentArgumentGroupIndex);
    }
    /// <summary>
    /// Rebuilds every group entry from the arguments_found file, clearing the old entries and
    /// dead-end states first, so every group's state starts at 0 again. If the file does not exist,
    /// the list stays empty.
    /// </summary>
    public void GenerateArguments ()
    {
        // Refreshes the character sheet from local data before any study that follows uses its
        // stats.
        cSheet.FillFromLocal ();
        UIHelper.DestroyChildsOf (ArgumentsGroupParent);
        argumentGroupItems.Clear ();
        groupItemDeadEndState.Clear ();
        if (IOHelper.FileExists (Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-arguments_found.txt")) {
            var allLines = TXTReader.GetAllLinesGroupedByIntValue (Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-arguments_found.txt", ":");
            int index = 0;
            foreach (var lines in allLines) {
                if (lines.Count > 0 && index != 101 && index != 102 && index != 103 && index != 104) {
                    var argumentGroup = Instantiate (ArgumentGroupItem, ArgumentsGroupParent);
                    int indexNo = index;
                    string argumentTitle = currentCase.FindArgumentTitle (indexNo);
                    argumentGroupItems.Add (indexNo, argumentGroup.GetComponent<Text> ());
                    groupItemDeadEndState.Add (indexNo, 0);
                    argumentGroup.GetComponent<ArgumentGroupItemEvents> ().OnPointerEnterEvent.AddListener (delegate {
                        menuButtonSoundsFX.OnMouseOverSound ();
                    });
                    argumentGroup.GetComponent<Text> ().text = "• " + argumentTitle;
                    // Clicking a group shows its arguments, highlights it, and rebinds the study
                    // button to that group. The label and whether the button is enabled follow
                    // groupItemDeadEndState.
                    argumentGroup.GetComponent<Button> ().onClick.AddListener (delegate {
                        currentArgumentTitle = argumentTitle;
                        currentArgumentGroupIndex = indexNo;
                        Debug.Log ("GROUP INDEX:" + indexNo);
                        MakeVariationButtonSelected (DefaultButton, false);
                        MakeVariationButtonSelected (SlantButton, false);
                        MakeVariationButtonSelected (SpinButton, false);
                        MakeVariationButtonSelected (FocusButton, false);
                        MakeVariationButtonSelected (DramatizeButton, false);
                        FillArgumentGroupDetails (indexNo);
                        MakeArgumentGroupSelected (argumentTitle);
                        menuButtonSoundsFX.OnClickSound ();
                        if (!isStudyRestricted) {
                            StudyButton.transform.GetChild (1).GetComponent<TextShuffler> ().enabled = false;
                            // 0 shows STUDY plus the upper-cased title, 2 shows WELL DONE and 1
                            // shows DEAD END. Any other value leaves the previous label.
                            if (groupItemDeadEndState [indexNo] == 0) {
                                StudyButton.transform.GetChild (1).GetComponent<Text> ().text = TranslationController.instance.GetTranslated("STUDY") + " " + argumentTitle.ToUpper ();
                            } else if (groupItemDeadEndState [indexNo] == 2) {
                                StudyButton.transform.GetChild (1).GetComponent<Text> ().text = TranslationController.instance.GetTranslated("WELL DONE");
                            } else if (groupItemDeadEndState [indexNo] == 1) {
                                StudyButton.transform.GetChild (1).GetComponent<Text> ().text = TranslationController.instance.GetTranslated("DEAD END");
                            }
                            StudyButton.transform.GetChild (1).GetComponent<TextShuffler> ().enabled = true;
                        }

                        if (groupItemDeadEndState [indexNo] == 0) {
                            StudyButton.interactable = true;
                            StudyButton.GetComponent<HoverTween> ().Hover ();
                            Wait (1, delegate {
                                StudyButton.GetComponent<HoverTween> ().UnHover ();
                            });
                            StudyButton.GetComponent<HoverTween> ().original = studyHoverOriginal;
                            StudyButton.GetComponent<HoverTween> ().hoverColor = studyHoverExtra;
                        } else if (groupItemDeadEndState [indexNo] == 2) {
                            StudyButton.interactable = true;
                            StudyButton.GetComponent<HoverTween> ().hoverColor = studyHoverExtra;
                            StudyButton.GetComponent<HoverTween> ().Hover ();
                            StudyButton.interactable = false;
                        } else if (groupItemDeadEndState [indexNo] == 1) {
                            StudyButton.interactable = false;
                        }
                        // Past step 45 every handler, including any added elsewhere, is cleared.
                        // Before that, only this page's previous study handler is removed.
                        if (tController.CurrentTutorialStep > 45) {
                            StudyButton.onClick.RemoveAllListeners ();
                        }
                        if (tController.CurrentTutorialStep < 32) {
                            StudyButton.interactable = false;
                        }
                        StudyButton.onClick.RemoveListener (studyListener);
                        StudyButton.onClick.AddListener (studyListener = delegate {
                            ImproveArgument (indexNo);
                        });
                    });
                    // Up to tutorial step 24, each built group becomes the tutorial highlighter in
                    // turn, so the last built group holds it, and each group's button is disabled.
                    if (tController.CurrentTutorialStep <= 24) {
                        tController.ArgumentsQualityOfLifeHighlighter = argumentGroup.GetComponent<HighlighterTween> ();
                        tController.ArgumentsQualityOfLifeHighlighter.GetComponent<Button> ().interactable = false;
                    }
                    // Re-clicking the previously selected group after a rebuild restores its
                    // argument list, its highlight and the study button binding.
                    if (indexNo == currentArgumentGroupIndex) {
                        argumentGroup.GetComponent<Button> ().onClick.Invoke ();
                    }
                }
                index++;
            }
        }
    }

    /// <summary>
    /// Matching is by substring of the entry text, which carries a bullet prefix. Each group whose
    /// text contains the title is coloured as selected, and all others are coloured normal.
    /// </summary>
    public void MakeArgumentGroupSelected (string argumentTitle)
    {
        foreach (var item in argumentGroupItems) {
            if (item.Value.text.Contains (argumentTitle)) {
                item.Value.color = ArgumentGroupSelectedColor;
            } else {
                item.Value.color = ArgumentGroupNormalColor;
            }
        }
    }

    /// <summary>
    /// Colours argument items the same way as MakeArgumentGroupSelected, matching the dialogue
    /// title as a substring of the item text.
    /// </summary>
    public void MakeArgumentSelected (string argument)
    {
        foreach (var item in currentArgumentItems) {
            if (item.Value.text.Contains (argument)) {
                item.Value.color = ArgumentItemSelectedColor;
            } else {
                item.Value.color = ArgumentItemNormalColor;
            }
        }
    }
    /// <summary>
    /// Shows the focus wording (textVariations[0]) for the selected argument and recolours the
    /// hexagon with that variation's scores. It does nothing if the item is already in FOCUS or if
    /// no item matches currentArgumentUniqueName.
    /// </summary>
    public void FocusVariation ()
    {
        // Both lookups use currentArgumentUniqueName, so an argument item must have been clicked
        // before any variation button.
        var argVarEntity = argumentsVariations.variations.Find (x => x.uniqueName == currentArgumentUniqueName);
        var originalArgEntity = currentCase.currentCaseEntity.Arguments.Find (x => x.uniqueName == currentArgumentUniqueName);
        foreach (var item in currentArgumentItems) {
            if (item.Key == currentArgumentUniqueName) {
                var argVarStateEntity = item.Value.GetComponent<ArgumentVariationStateEntity> ();
                if (argVarStateEntity.buttonVariationState == VariationState.FOCUS) {
                    break;
                }
                // The shuffler is disabled around the text change and then re-enabled, as
                // everywhere else on this page where item text is replaced.
                item.Value.GetComponent<TextShuffler> ().enabled = false;
                item.Value.text = "> [" + originalArgEntity.dialogueTitle + "] " + argVarEntity.textVariations [0] + "\n";
                item.Value.GetComponent<TextShuffler> ().enabled = true;
                AssignMoralValues (originalArgEntity, argVarEntity, 0);
                // The state is stored on the item itself, so reselecting the argument later
                // restores which variation button is highlighted.
                argVarStateEntity.buttonVariationState = VariationState.FOCUS;
                MakeVariationButtonSelected (DefaultButton, false);
                MakeVariationButtonSelected (SpinButton, false);
                MakeVariationButtonSelected (SlantButton, false);
                MakeVariationButtonSelected (FocusButton, true);
                MakeVariationButtonSelected (DramatizeButton, false);
                break;
            }
        }
    }
    /// <summary>
    /// Marks a variation button selected or normal by colouring its label and icon, and disables
    /// its hover while selected. Buttons that cannot be pressed are left untouched, so their
    /// disabled colour stays.
    /// </summary>
    void MakeVariationButtonSelected (Button b, bool isSelected)
    {
        if (b.interactable) {
            b.transform.GetChild (1).GetComponent<Text> ().color = isSelected ? VariationSelectedColor : VariationNormalColor;
            b.transform.GetChild (2).GetComponent<Image> ().color = isSelected ? VariationSelectedColor : VariationNormalColor;
            b.GetComponent<HoverTween> ().hoverEnabled = !isSelected;
        }
    }
    /// <summary>
    /// Restores the argument's original description and its unmodified scores. It is skipped when
    /// the item is already in DEFAULT.
    /// </summary>
    public void DefaultVariation ()
    {
        var argVarEntity = argumentsVariations.variations.Find (x => x.uniqueName == currentArgumentUniqueName);
        var originalArgEntity = currentCase.currentCaseEntity.Arguments.Find (x => x.uniqueName == currentArgumentUniqueName);

        foreach (var item in currentArgumentItems) {
            if (item.Key == currentArgumentUniqueName) {
                var argVarStateEntity = item.Value.GetComponent<ArgumentVariationStateEntity> ();
                if (argVarStateEntity.buttonVariationState == VariationState.DEFAULT) {
                    break;
                }
                item.Value.GetComponent<TextShuffler> ().enabled = false;
                item.Value.text = "> [" + originalArgEntity.dialogueTitle + "] " + originalArgEntity.dialogueDescription + "\n";
                item.Value.GetComponent<TextShuffler> ().enabled = true;
                AssignMoralValues (originalArgEntity);
                argVarStateEntity.buttonVariationState = VariationState.DEFAULT;
                MakeVariationButtonSelected (DefaultButton, true);
                MakeVariationButtonSelected (SpinButton, false);
                MakeVariationButtonSelected (SlantButton, false);
                MakeVariationButtonSelected (FocusButton, false);
                MakeVariationButtonSelected (DramatizeButton, false);
                break;
            }
        }
    }
    /// <summary>
    /// Shows the spin wording from textVariations[1], with scores varied by index 1.
    /// </summary>
    public void SpinVariation ()
    {
        var argVarEntity = argumentsVariations.variations.Find (x => x.uniqueName == currentArgumentUniqueName);
        var originalArgEntity = currentCase.currentCaseEntity.Arguments.Find (x => x.uniqueName == currentArgumentUniqueName);

        foreach (var item in currentArgumentItems) {
            if (item.Key == currentArgumentUniqueName) {
                var argVarStateEntity = item.Value.GetComponent<ArgumentVariationStateEntity> ();
                if (argVarStateEntity.buttonVariationState == VariationState.SPIN) {
                    break;
                }
                item.Value.GetComponent<TextShuffler> ().enabled = false;
                item.Value.text = "> [" + originalArgEntity.dialogueTitle + "] " + argVarEntity.textVariations [1] + "\n";
                item.Value.GetComponent<TextShuffler> ().enabled = true;
                AssignMoralValues (originalArgEntity, argVarEntity, 1);
                argVarStateEntity.buttonVariationState = VariationState.SPIN;
                MakeVariationButtonSelected (DefaultButton, false);
                MakeVariationButtonSelected (SpinButton, true);
                MakeVariationButtonSelected (SlantButton, false);
                MakeVariationButtonSelected (FocusButton, false);
                MakeVariationButtonSelected (DramatizeButton, false);
                break;
            }
        }
    }
    /// <summary>
    /// Shows the slant wording from textVariations[2], with scores varied by index 2.
    /// </summary>
    public void SlantVariation ()
    {
        var argVarEntity = argumentsVariations.variations.Find (x => x.uniqueName == currentArgumentUniqueName);
        var originalArgEntity = currentCase.currentCaseEntity.Arguments.Find (x => x.uniqueName == currentArgumentUniqueName);

        foreach (var item in currentArgumentItems) {
            if (item.Key == currentArgumentUniqueName) {
                var argVarStateEntity = item.Value.GetComponent<ArgumentVariationStateEntity> ();
                if (argVarStateEntity.buttonVariationState == VariationState.SLANT) {
                    break;
                }
                item.Value.GetComponent<TextShuffler> ().enabled = false;
                item.Value.text = "> [" + originalArgEntity.dialogueTitle + "] " + argVarEntity.textVariations [2] + "\n";
                item.Value.GetComponent<TextShuffler> ().enabled = true;
                AssignMoralValues (originalArgEntity, argVarEntity, 2);
                argVarStateEntity.buttonVariationState = VariationState.SLANT;
                MakeVariationButtonSelected (DefaultButton, false);
                MakeVariationButtonSelected (SpinButton, false);
                MakeVariationButtonSelected (SlantButton, true);
                MakeVariationButtonSelected (FocusButton, false);
                MakeVariationButtonSelected (DramatizeButton, false);
                break;
            }
        }
    }
    /// <summary>
    /// Shows the dramatise wording from textVariations[3], with scores varied by index 3.
    /// </summary>
    public void DramatiseVariation ()
    {
        var argVarEntity = argumentsVariations.variations.Find (x => x.uniqueName == currentArgumentUniqueName);
        var originalArgEntity = currentCase.currentCaseEntity.Arguments.Find (x => x.uniqueName == currentArgumentUniqueName);
        foreach (var item in currentArgumentItems) {
            if (item.Key == currentArgumentUniqueName) {
                var argVarStateEntity = item.Value.GetComponent<ArgumentVariationStateEntity> ();
                if (argVarStateEntity.buttonVariationState == VariationState.DRAMATISE) {
                    break;
                }
                item.Value.GetComponent<TextShuffler> ().enabled = false;
                item.Value.text = "> [" + originalArgEntity.dialogueTitle + "] " + argVarEntity.textVariations [3] + "\n";
                item.Value.GetComponent<TextShuffler> ().enabled = true;
                AssignMoralValues (originalArgEntity, argVarEntity, 3);
                argVarStateEntity.buttonVariationState = VariationState.DRAMATISE;
                MakeVariationButtonSelected (DefaultButton, false);
                MakeVariationButtonSelected (SpinButton, false);
                MakeVariationButtonSelected (SlantButton, false);
                MakeVariationButtonSelected (FocusButton, false);
                MakeVariationButtonSelected (DramatizeButton, true);
                break;
            }
        }
    }
    /// <summary>
    /// Appends items for arguments listed under groupID in the file that are not yet shown, leaving
    /// existing items and their variation states in place. Group numbers 101 to 104 add nothing.
    /// </summary>
    void AddToArgumentGroupDetails (int groupID)
    {
        hasNewArg = false;
        foreach (var uniqueArgumentName in TXTReader.GetAllLinesGroupedByIntValue (Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-arguments_found.txt", ":")[groupID]) {
            if (!currentArgumentItems.ContainsKey (uniqueArgumentName) && groupID != 101 && groupID != 102 && groupID != 103 && groupID != 104) {
                hasNewArg = true;
                var currentArgument = currentCase.currentCaseEntity.Arguments.Find (x => x.uniqueName == uniqueArgumentName);
                var argVar = argumentsVariations.variations.Find (x => x.uniqueName == uniqueArgumentName);
                // A variation whose text is empty or whitespace only disables its button when this
                // argument is clicked. For example, a blank textVariations[1] turns spin off.
                bool focus = true; bool spin = true; bool slant = true; bool dramatise = true;
                if (argVar.textVariations [0].Trim () == "") {
                    focus = false;
                }
                if (argVar.textVariations [1].Trim () == "") {
                    spin = false;
                }
                if (argVar.textVariations [2].Trim () == "") {
                    slant = false;
                }
                if (argVar.textVariations [3].Trim () == "") {
                    dramatise = false;
                }

                var argumentItem = Instantiate (ArgumentItem, ArgumentParent);

                // Each new item starts in DEFAULT, matching the original description written to it
                // below.
                var argVarsStateEntity = argumentItem.AddComponent<ArgumentVariationStateEntity> ();
                argVarsStateEntity.buttonVariationState = VariationState.DEFAULT;
                argumentItem.GetComponent<TextShuffler> ().enabled = false;
                argumentItem.GetComponent<Text> ().text = "> [" + currentArgument.dialogueTitle + "] " + currentArgument.dialogueDescription + "\n";
                argumentItem.GetComponent<TextShuffler> ().enabled = true;
                string uniqueName = uniqueArgumentName;
                argumentItem.GetComponent<Button> ().onClick.AddListener (delegate {
                    MakeArgumentSelected (currentArgument.dialogueTitle);
                    AssignMoralValues (currentArgument);
                    currentArgumentUniqueName = uniqueName;
                    // Before tutorial step 30, every variation button stays disabled. Only from
                    // step 30 does the item's own availability apply and its saved variation get
                    // highlighted.
                    if (tController.CurrentTutorialStep < 30) {
                        VariationButtonsInteractable (false, false, false, false);
                    } else {
                        VariationButtonsInteractable (dramatise, slant, spin, focus);
                        MakeVariationButtonSelected (DefaultButton, argVarsStateEntity.buttonVariationState == VariationState.DEFAULT);
                        MakeVariationButtonSelected (DramatizeButton, argVarsStateEntity.buttonVariationState == VariationState.DRAMATISE);
                        MakeVariationButtonSelected (FocusButton, argVarsStateEntity.buttonVariationState == VariationState.FOCUS);
                        MakeVariationButtonSelected (SlantButton, argVarsStateEntity.buttonVariationState == VariationState.SLANT);
                        MakeVariationButtonSelected (SpinButton, argVarsStateEntity.buttonVariationState == VariationState.SPIN);
                    }
                    menuButtonSoundsFX.OnClickSound ();
                });
                // Hover effects apply only to items that are not the selected argument, so the
                // selected item keeps its look.
                argumentItem.GetComponent<ArgumentGroupItemEvents> ().OnPointerEnterEvent.AddListener (delegate {
                    if (currentArgumentUniqueName != uniqueName) {
                        argumentItem.GetComponent<HoverTween> ().Hover ();
                    }
                    menuButtonSoundsFX.OnMouseOverSound ();
                });
                argumentItem.GetComponent<ArgumentGroupItemEvents> ().OnPointerExitEvent.AddListener (delegate {
                    if (currentArgumentUniqueName != uniqueName) {
                        argumentItem.GetComponent<HoverTween> ().UnHover ();
                    }
                });
                currentArgumentItems.Add (uniqueName, argumentItem.GetComponent<Text> ());
            }
        }
        // Any new group or argument makes every group studyable again by resetting all dead-end
        // states to 0. This includes a state that ImproveArgument has just set, and the study
        // button is re-enabled.
        if (hasNewArg || hasNewArgGroup) {
            var groupItemDeadEndStateKeyList = new List<int> (groupItemDeadEndState.Keys);
            foreach (var key in groupItemDeadEndStateKeyList) {
                groupItemDeadEndState [key] = 0;
            }
            StudyButton.interactable = true;
            StudyButton.GetComponent<HoverTween> ().original = studyHoverOriginal;
            StudyButton.GetComponent<HoverTween> ().UnHover ();
            StudyButton.GetComponent<HoverTween> ().hoverColor = studyHoverExtra;
            hasNewArg = false;
            hasNewArgGroup = false;
        }
    }
    bool doOnce;
    bool isStudyRestricted;
    bool hasNewArgGroup;
    bool hasNewArg;
    string currentArgumentTitle;
    /// <summary>
    /// Clears and rebuilds the argument list for groupID from the arguments_found file, one item
    /// per listed uniqueName, each starting in DEFAULT. Every listed name needs a matching case
    /// argument and a variation entry, because both are dereferenced.
    /// </summary>
    void FillArgumentGroupDetails (int groupID)
    {
        currentArgumentItems.Clear ();
        UIHelper.DestroyChildsOf (ArgumentParent);
        var allLines = TXTReader.GetAllLinesGroupedByIntValue (Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-arguments_found.txt", ":");
        int i = 0;
        // Indexing with groupID assumes the group is present in the file's grouping. Groups only
        // get entries when they are non-empty there.
        foreach (var uniqueArgumentName in allLines[groupID]) {
            var currentArgument = currentCase.currentCaseEntity.Arguments.Find (x => x.uniqueName == uniqueArgumentName);
            var argVar = argumentsVariations.variations.Find (x => x.uniqueName == uniqueArgumentName);
            Debug.Log ("UNIQUE ID: " + uniqueArgumentName);
            bool focus = true; bool spin = true; bool slant = true; bool dramatise = true;
            if (argVar.textVariations [0].Trim () == "") {
                focus = false;
            }
            if (argVar.textVariations [1].Trim () == "") {
                spin = false;
            }
            if (argVar.textVariations [2].Trim () == "") {
                slant = false;
            }
            if (argVar.textVariations [3].Trim () == "") {
                dramatise = false;
            }
            var argumentItem = Instantiate (ArgumentItem, ArgumentParent);
            var argVarsStateEntity = argumentItem.AddComponent<ArgumentVariationStateEntity> ();
            argVarsStateEntity.buttonVariationState = VariationState.DEFAULT;
            argumentItem.GetComponent<Text> ().text = "> [" + currentArgument.dialogueTitle + "] " + currentArgument.dialogueDescription + "\n";
            string uniqueName = uniqueArgumentName;
            argumentItem.GetComponent<Button> ().onClick.AddListener (delegate {
                MakeArgumentSelected (currentArgument.dialogueTitle);
                AssignMoralValues (currentArgument);
                currentArgumentUniqueName = uniqueName;
                if (tController.CurrentTutorialStep < 30) {
                    VariationButtonsInteractable (false, false, false, false);
                } else {
                    VariationButtonsInteractable (dramatise, slant, spin, focus);
                }

                MakeVariationButtonSelected (DefaultButton, argVarsStateEntity.buttonVariationState == VariationState.DEFAULT);
                MakeVariationButtonSelected (DramatizeButton, argVarsStateEntity.buttonVariationState == VariationState.DRAMATISE);
                MakeVariationButtonSelected (FocusButton, argVarsStateEntity.buttonVariationState == VariationState.FOCUS);
                MakeVariationButtonSelected (SlantButton, argVarsStateEntity.buttonVariationState == VariationState.SLANT);
                MakeVariationButtonSelected (SpinButton, argVarsStateEntity.buttonVariationState == VariationState.SPIN);
                menuButtonSoundsFX.OnClickSound ();
            });
            argumentItem.GetComponent<ArgumentGroupItemEvents> ().OnPointerEnterEvent.AddListener (delegate {
                if (currentArgumentUniqueName != uniqueName) {
                    argumentItem.GetComponent<HoverTween> ().Hover ();
                }
                menuButtonSoundsFX.OnMouseOverSound ();
            });
            argumentItem.GetComponent<ArgumentGroupItemEvents> ().OnPointerExitEvent.AddListener (delegate {
                if (currentArgumentUniqueName != uniqueName) {
                    argumentItem.GetComponent<HoverTween> ().UnHover ();
                }
            });
            currentArgumentItems.Add (uniqueName, argumentItem.GetComponent<Text> ());
            // The previously selected argument is re-clicked, which restores its selection colour,
            // hexagon colours and variation buttons.
            if (currentArgumentUniqueName == uniqueName) {
                argumentItem.GetComponent<Button> ().onClick.Invoke ();
            }
            // Before tutorial step 30, the first two items become the tutorial's Arg1 and Arg2
            // highlighters and every item is disabled.
            if (tController.CurrentTutorialStep < 30) {
                if (i == 0) {
                    tController.Arg1Highlighter = argumentItem.GetComponent<HighlighterTween> ();
                } else if (i == 1) {
                    tController.Arg2Highlighter = argumentItem.GetComponent<HighlighterTween> ();
                }
                
                argumentItem.GetComponent<Button> ().interactable = false;
            }
            i++;
        }
    }

    /// <summary>
    /// Colours the hexagon from the argument's raw scores. A positive score indexes hexagonGreens
    /// and a negative score indexes hexagonReds by the rounded value of |score|/0.5, so a score of
    /// 1 picks greens[2] and -0.5 picks reds[1]. A score of 0, or a null argument, leaves that side
    /// mid-grey.
    /// </summary>
    public void AssignMoralValues (DialogueItemEntity d)
    {
        // Plays the graph sound for the length of the half-second colour tween.
        GraphSoundsController.Play ();
        Wait (0.5f, delegate {
            GraphSoundsController.Stop ();
        });
        Color care = new Color (0.5f, 0.5f, 0.5f);
        Color fairness = new Color (0.5f, 0.5f, 0.5f);
        Color authority = new Color (0.5f, 0.5f, 0.5f);
        Color loyalty = new Color (0.5f, 0.5f, 0.5f);
        Color sanctity = new Color (0.5f, 0.5f, 0.5f);
        if (d != null) {
            if (d.CareHarm > 0) {
                care = hexagonUIController.hexagonGreens [Mathf.RoundToInt (d.CareHarm/0.5f)];
            } else if (d.CareHarm < 0) {
                care = hexagonUIController.hexagonReds [Mathf.RoundToInt (-d.CareHarm/0.5f)];
            }
            if (d.FairnessCheating > 0) {
                fairness = hexagonUIController.hexagonGreens [Mathf.RoundToInt (d.FairnessCheating/0.5f)];
            } else if (d.FairnessCheating < 0) {
                fairness = hexagonUIController.hexagonReds [Mathf.RoundToInt (-d.FairnessCheating/0.5f)];
            }
            if (d.AuthoritySubversion > 0) {
                authority = hexagonUIController.hexagonGreens [Mathf.RoundToInt (d.AuthoritySubversion/0.5f)];
            } else if (d.AuthoritySubversion < 0) {
                authority = hexagonUIController.hexagonReds [Mathf.RoundToInt (-d.AuthoritySubversion/0.5f)];
            }
            if (d.LoyaltyBetrayal > 0) {
                loyalty = hexagonUIController.hexagonGreens [Mathf.RoundToInt (d.LoyaltyBetrayal/0.5f)];
            } else if (d.LoyaltyBetrayal < 0) {
                loyalty = hexagonUIController.hexagonReds [Mathf.RoundToInt (-d.LoyaltyBetrayal/0.5f)];
            }
            if (d.SanctityDegredation > 0) {
                sanctity = hexagonUIController.hexagonGreens [Mathf.RoundToInt (d.SanctityDegredation/0.5f)];
            } else if (d.SanctityDegredation < 0) {
                sanctity = hexagonUIController.hexagonReds [Mathf.RoundToInt (-d.SanctityDegredation/0.5f)];
            }
        }
        Tween.Color (careHexagon, care, 0.5f, 0f, Tween.EaseLinear);
        Tween.Color (fairnessHexagon, fairness, 0.5f, 0f, Tween.EaseLinear);
        Tween.Color (authorityHexagon [0], authority, 0.5f, 0f, Tween.EaseLinear);
        Tween.Color (authorityHexagon [1], authority, 0.5f, 0f, Tween.EaseLinear);
        Tween.Color (loyaltyHexagon, loyalty, 0.5f, 0f, Tween.EaseLinear);
        Tween.Color (sanctityHexagon, sanctity, 0.5f, 0f, Tween.EaseLinear);

    }
    /// <summary>
    /// Colours the hexagon from a copy of the argument with the chosen variation applied, so the
    /// stored argument keeps its scores. The colour blends from hexagonRed to hexagonGreen. Scores
    /// that come out as exactly 0 stay mid-grey.
    /// </summary>
    public void AssignMoralValues (DialogueItemEntity d,ArgumentVariationEntity argVar, int variationIndex)
    {
        GraphSoundsController.Play ();
        Wait (0.5f, delegate {
            GraphSoundsController.Stop ();
        });
        Color care = new Color (0.5f, 0.5f, 0.5f);
        Color fairness = new Color (0.5f, 0.5f, 0.5f);
        Color authority = new Color (0.5f, 0.5f, 0.5f);
        Color loyalty = new Color (0.5f, 0.5f, 0.5f);
        Color sanctity = new Color (0.5f, 0.5f, 0.5f);
        var copiedArg = new DialogueItemEntity ();
        copiedArg.CopyFrom (d);
        copiedArg.Variate (argVar, variationIndex);
        if (copiedArg != null) {
            if (copiedArg.CareHarm != 0) {
                // Care uses score + 0.5 as the blend amount, so 0.25 gives 0.75, toward green. The
                // other foundations use (score + 1) / 2, so -0.5 gives 0.25. Color.Lerp clamps the
                // amount to the 0 to 1 range.
                care = Color.Lerp (hexagonRed, hexagonGreen, copiedArg.CareHarm + 0.5f);
            }
            if (copiedArg.FairnessCheating != 0) {
                fairness = Color.Lerp (hexagonRed, hexagonGreen, (copiedArg.FairnessCheating + 1) / 2);
            }
            if (copiedArg.AuthoritySubversion != 0) {
                authority = Color.Lerp (hexagonRed, hexagonGreen, (copiedArg.AuthoritySubversion + 1) / 2);
            }
            if (copiedArg.LoyaltyBetrayal != 0) {
                loyalty = Color.Lerp (hexagonRed, hexagonGreen, (copiedArg.LoyaltyBetrayal + 1) / 2);
            }
            if (copiedArg.SanctityDegredation != 0) {
                sanctity = Color.Lerp (hexagonRed, hexagonGreen, (copiedArg.SanctityDegredation + 1) / 2);
            }
        }
        Tween.Color (careHexagon, care, 0.5f, 0f, Tween.EaseLinear);
        Tween.Color (fairnessHexagon, fairness, 0.5f, 0f, Tween.EaseLinear);
        Tween.Color (authorityHexagon [0], authority, 0.5f, 0f, Tween.EaseLinear);
        Tween.Color (authorityHexagon [1], authority, 0.5f, 0f, Tween.EaseLinear);
        Tween.Color (loyaltyHexagon, loyalty, 0.5f, 0f, Tween.EaseLinear);
        Tween.Color (sanctityHexagon, sanctity, 0.5f, 0f, Tween.EaseLinear);

    }

    /// <summary>
    /// Runs one study attempt on groupID once both study tween callbacks fire. It builds the
    /// reachable arguments and picks one at random. If its checks pass, or a success pick falls
    /// back to its first restricts entry, that argument is recorded as found, and the result is
    /// announced. It also sets the group's dead-end state, re-enables the button after the
    /// messages, and appends new items.
    /// </summary>
    public void ImproveArgument (int groupID)
    {
        // Clearing the latest lists means the stat notifications later in this method show only
        // what this attempt adds.
        cSheet.latestStatCheckPoints.Clear ();
        cSheet.latestContactCheckPoints.Clear ();
        cSheet.latestStatIncreases.Clear ();
        isStudying = true;
        PostProcessTweener.StudyTweener (delegate {
            PostProcessTweener.StopStudyTweener (delegate {
                // From here until the delayed restore, the button is disabled and its label shows
                // the working text. isStudyRestricted keeps group clicks from replacing that
                // label.
                isStudyRestricted = true;
                StudyButton.interactable = true;
                StudyButton.GetComponent<HoverTween> ().original = studyNormalOriginal;
                StudyButton.GetComponent<HoverTween> ().UnHover ();
                StudyButton.interactable = false;
                var txt = StudyButton.transform.GetChild (1).GetComponent<Text> ().text;
                StudyButton.transform.GetChild (1).GetComponent<TextShuffler> ().enabled = false;
                StudyButton.transform.GetChild (1).GetComponent<Text> ().text = TranslationController.instance.GetTranslated("WORKING HARD ON SOMETHING...");
                StudyButton.transform.GetChild (1).GetComponent<TextShuffler> ().enabled = true;
                var arguments = currentCase.currentCaseEntity.Arguments.FindAll (x => x.ArgumentGroup == groupID);
                var triableArgumentItems = new List<DialogueItemEntity> ();
                var successDialogueIDs = new List<int> ();
                float waitTime = 0;
                DialogueItemEntity foundArg = null;
                var uniqueIndex = 0;
                // Only arguments of this group that are already found act as sources. Their
                // success and default dialogue names give candidates that are allowed, not
                // restricted, not yet found and not yet listed.
                foreach (var potentialArg in arguments) {
                    if (currentCase.IsFoundArgument (potentialArg)) {
                        if (potentialArg.successDialogues.Count > 0) {
                            foreach (var argFound in currentCase.currentCaseEntity.Arguments.FindAll (x => potentialArg.successDialogues.Contains (x.uniqueName))) {
                                if (currentCase.IsAllowed (argFound) && !currentCase.IsRestricted(argFound) && !triableArgumentItems.Contains (argFound) && !currentCase.IsFoundArgument (argFound)) {
                                    // uniqueIndex equals the candidate's position in
                                    // triableArgumentItems, so successDialogueIDs holds the
                                    // positions of success candidates. For example, two success
                                    // candidates and one default give IDs {0, 1}, so a roll of 2
                                    // takes the default path.
                                    successDialogueIDs.Add (uniqueIndex);
                                    triableArgumentItems.Add (argFound);
                                    uniqueIndex++;
                                }
                            }
                        }
                        if (potentialArg.defaultDialogues.Count > 0) {
                            foreach (var argFound in currentCase.currentCaseEntity.Arguments.FindAll (x => potentialArg.defaultDialogues.Contains (x.uniqueName))) {
                                if (currentCase.IsAllowed (argFound) && !currentCase.IsRestricted(argFound) && !triableArgumentItems.Contains (argFound) && !currentCase.IsFoundArgument (argFound)) {
                                    triableArgumentItems.Add (argFound);
                                    uniqueIndex++;
                                }
                            }
                        }
                    }
                }
                Debug.Log ("We found " + triableArgumentItems.Count + " arguments from this argument group which is accessible (except fail args)");
                if (triableArgumentItems.Count > 0) {
                    // The integer Range excludes the upper bound, so rand is a valid position in
                    // the list.
                    var rand = UnityEngine.Random.Range (0, triableArgumentItems.Count);
                    if (successDialogueIDs.Contains (rand)) {
                        Debug.Log ("We are trying argument item:" + triableArgumentItems [rand].dialogueTitle + " it'a SUCCESS ARGUMENT");
                        cSheet.tManagement = tManagement;
                        // A success candidate counts only if both its stat rule and its contact
                        // rule checks pass. Otherwise its first restricts entry is recorded as
                        // found instead. If it has none, nothing is found.
                        if (cSheet.CheckStatRuleGroupBinding (triableArgumentItems [rand], EStatCheckType.Full, true)&& cSheet.CheckContactRuleGroupBinding(triableArgumentItems[rand].contactCheckRuleGroupBindings)) {
                            Debug.Log ("We found it.");
                            foundArg = triableArgumentItems [rand];
                            // Writes the find under its own group number. AddNewArguments and
                            // later rebuilds read it back from this line.
                            TXTReader.AddLineValue (Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-arguments_found.txt", foundArg.uniqueName, "" + foundArg.ArgumentGroup, ":");
                            
                        } else {
                            if (triableArgumentItems [rand].restricts.Count > 0) {
                                foundArg = currentCase.currentCaseEntity.Arguments.Find (x => x.uniqueName == triableArgumentItems [rand].restricts [0]);
                                TXTReader.AddLineValue (Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-arguments_found.txt", foundArg.uniqueName, "" + foundArg.ArgumentGroup, ":");
                                Debug.Log ("Success failed. So we are taking " + foundArg.dialogueTitle);
                            } else {
                                Debug.Log ("No anti solution");
                            }

                        }
                        currentCase.MarkDialoguesAllowed (foundArg, 1, false);
                        currentCase.MarkDialoguesRestricted (foundArg, 1, false);
                    } else {
                        Debug.Log ("We are trying argument item:" + triableArgumentItems [rand].dialogueTitle + " it'a DEFAULT ARGUMENT");
                        cSheet.tManagement = tManagement;
                        // A default candidate that fails its checks yields nothing, and no file or
                        // case state changes.
                        if (cSheet.CheckStatRuleGroupBinding (triableArgumentItems [rand], EStatCheckType.Full, true)&& cSheet.CheckContactRuleGroupBinding(triableArgumentItems[rand].contactCheckRuleGroupBindings)) {
                            Debug.Log ("We found it.");
                            foundArg = triableArgumentItems [rand];
                            TXTReader.AddLineValue (Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-arguments_found.txt", foundArg.uniqueName, "" + foundArg.ArgumentGroup, ":");
                            currentCase.MarkDialoguesAllowed (foundArg, 1, false);
                            currentCase.MarkDialoguesRestricted (foundArg, 1, false);
                        }
                    }
                }

                notificationUIController.CreateStatNotifications (cSheet.latestStatIncreases);
                if (foundArg != null) {
                    // Potential witnesses that the find allows are written to the witnesses file
                    // with value 1, each only once. Each newly added one adds 4.2 to the delay
                    // before the button is restored.
                    var newWness = currentCase.currentCaseEntity.Dialogues.FindAll (x => foundArg.allows.Contains (x.uniqueName) && x.dialogueType == "potentialWitness");
                    if (newWness != null) {
                        foreach (var w in newWness) {
                            if (!TXTReader.GetAllLinesValueRemoved (Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-potential_witnesses.txt", ":").Contains (w.uniqueName)) {
                                TXTReader.AddLineValue (Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-potential_witnesses.txt", w.uniqueName, "1", ":");
                                notificationUIController.CreateNotification (ENotificationIcon.OS, "Potential Witness Found", "I found " + w.characterName + " from your studies. This person of interest added to your contact list.");
                                waitTime += 4.2f;
                            }
                        }
                    }
                    TabletUIController.NectarTabletSpeak(ENotificationIcon.Argument, TranslationController.instance.GetTranslated("Argument Extracted"),TranslationController.instance.GetTranslated("After %CreateTimeText%  of work, you have found the argument: [ %DialogueTitle% ]. It's under %ArgumentGroupTitle%",CreateTimeText (),foundArg.dialogueTitle,currentCase.FindArgumentTitle(foundArg.ArgumentGroup)));
                    waitTime += 10f;
                    var dialogueGroup = foundArg.ArgumentGroup;
                    // If other candidates remained, a follow-up line suggests digging deeper.
                    // Otherwise the group is marked 2 (well done), and the follow-up is only
                    // spoken if the arguments screen is still active.
                    if (triableArgumentItems.Count > 1) {
                        waitTime += 10f;
                        // The listener fires after the speech finishes typing and queues the
                        // follow-up four units later. It then removes every listener on that
                        // event, so it runs once.
                        TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic> ().OnWritingFinished.AddListener (delegate {
                            Wait (4, delegate {
                                TabletUIController.NectarTabletSpeak (TranslationController.instance.GetTranslated("Nice Work. But I think you should still dig deeper to learn more about %ArgumentGroupTitle%", currentCase.FindArgumentTitle (foundArg.ArgumentGroup)));
                            });
                            TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic> ().OnWritingFinished.RemoveAllListeners ();
                        });
                    } else {
                        waitTime += 10f;
                        groupItemDeadEndState [groupID] = 2;
                        TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic> ().OnWritingFinished.AddListener (delegate {
                            Wait (4, delegate {
                                if (navUIController.activeScreen == ActiveScreenType.Arguments) {
                                    TabletUIController.NectarTabletSpeak (TranslationController.instance.GetTranslated("Well done. Maybe you can find more about %ArgumentGroupTitle%. You can always try again.", currentCase.FindArgumentTitle (foundArg.ArgumentGroup)));
                                }
                            });
                            TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic> ().OnWritingFinished.RemoveAllListeners ();
                        });
                    }

                    
                } else if (triableArgumentItems.Count > 0) {
                    waitTime += 10f;
                    TabletUIController.NectarTabletSpeak (TranslationController.instance.GetTranslated("Remember to take your medication. You wasted %CreateTimeText% and found nothing. You need to concentrate.",CreateTimeText()));
                } else {
                    // With no candidates at all, the group becomes a dead end and the clock
                    // advances by 4 + 10 / Vigor minutes, rounded. For example, Vigor 5 gives 6
                    // minutes, and the same figure is shown in the message.
                    waitTime += 10f;
                    cSheet.tManagement.AddMinutes (Mathf.RoundToInt (4 + (float)(10d / cSheet.Vigor)));
                    groupItemDeadEndState [groupID] = 1;
                    TabletUIController.NectarTabletSpeak (TranslationController.instance.GetTranslated("After %Calculation% minutes, it's clear that it's a dead end. You should focus on another argument.",Mathf.RoundToInt (4 + (float)(10d / cSheet.Vigor)).ToString ()));
                }

                Debug.Log ("WAIT TIME:" + waitTime);
                // waitTime spans the queued messages: for example, a find with more candidates and
                // one new witness gives 4.2 + 10 + 10 = 24.2. Only after that are isStudying and
                // isStudyRestricted cleared and the button restored from the selected group's
                // dead-end state.
                Wait (waitTime, delegate {
                    isStudying = false;
                    isStudyRestricted = false;
                    if (currentArgumentGroupIndex == -1)
                        return;
                    if (groupItemDeadEndState [currentArgumentGroupIndex] == 0) {
                        StudyButton.interactable = true;
                        StudyButton.GetComponent<HoverTween> ().original = studyNormalOriginal;
                        StudyButton.GetComponent<HoverTween> ().hoverColor = studyHoverOriginal;
                        StudyButton.GetComponent<HoverTween> ().Hover ();
                    } else if (groupItemDeadEndState [currentArgumentGroupIndex] == 2) {
                        StudyButton.interactable = true;
                        StudyButton.GetComponent<HoverTween> ().hoverColor = studyHoverExtra;
                        StudyButton.GetComponent<HoverTween> ().Hover ();
                        Wait (1, delegate {
                            StudyButton.GetComponent<HoverTween> ().original = studyHoverOriginal;
                            StudyButton.GetComponent<HoverTween> ().UnHover ();
                        });
                    } else if (groupItemDeadEndState [currentArgumentGroupIndex] == 1) {
                        StudyButton.interactable = false;
                    }

                    StudyButton.transform.GetChild (1).GetComponent<TextShuffler> ().enabled = false;
                    if (groupItemDeadEndState [currentArgumentGroupIndex] == 0) {
                        StudyButton.transform.GetChild (1).GetComponent<Text> ().text = TranslationController.instance.GetTranslated("STUDY") + " " + currentArgumentTitle.ToUpper ();
                    } else if (groupItemDeadEndState [currentArgumentGroupIndex] == 2) {
                        StudyButton.transform.GetChild (1).GetComponent<Text> ().text = TranslationController.instance.GetTranslated("WELL DONE");
                    } else if (groupItemDeadEndState [currentArgumentGroupIndex] == 1) {
                        StudyButton.transform.GetChild (1).GetComponent<Text> ().text = TranslationController.instance.GetTranslated("DEAD END");
                    }
                    StudyButton.transform.GetChild (1).GetComponent<TextShuffler> ().enabled = true;
                    StudyButton.GetComponent<HoverTween> ().original = studyHoverOriginal;
                    StudyButton.GetComponent<HoverTween> ().hoverColor = studyHoverExtra;
                    // Before tutorial step 46, the button stays disabled after a study whatever
                    // the group's state.
                    if (tController.CurrentTutorialStep < 46) {
                        StudyButton.interactable = false;
                    }
                });
                // This runs right after the delay is scheduled, not after it ends. Any reset of
                // the dead-end states it triggers is therefore already in place when the delayed
                // restore reads them.
                AddNewArguments ();
            });
        });


    }
    /// <summary>
    /// Formats the tracked last wasted time: under 60 gives "45 minutes", 135 gives "2 hours 15
    /// minutes", and 120 gives "2 hours " with no minutes part.
    /// </summary>
    string CreateTimeText ()
    {
        string formattedTimeText;
        int targetMinutes = cSheet.tManagement.last_wasted_time;
        if (targetMinutes < 60) {
            formattedTimeText = targetMinutes.ToString () + " minutes";
        } else {
            formattedTimeText = Mathf.FloorToInt ((float)targetMinutes / (float)60).ToString () + " hours ";
            int diff = targetMinutes % 60;
            if (diff > 0) {
                formattedTimeText += (targetMinutes % 60).ToString () + " minutes";
            }
        }
        return formattedTimeText;
    }
}
