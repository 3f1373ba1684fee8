/*
 * Builds and drives the courtroom argument picker. It reads which arguments the player has found
 * for the current case from a text file split on ':', lists them as clickable groups, and fills a
 * second list with the argument items of a chosen group or of an opening, closing or follow-up
 * sequence. Clicking an item stores it as the chosen argument, keeps its variation entry, enables
 * the variation buttons that have text, and colours the hexagon graph with its moral values. A
 * variation button then rewrites that item's text and recolours the graph from a variated copy.
 * DeselectArgument drops the choice and locks the hexagon again.
 */
using ELVAVAN;
using Pixelplacement;
using Pixelplacement.TweenSystem;
using System;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// Uses Wait from its base class, with a delay of 0.5 and a callback, to stop the graph sound after
/// the hexagon is recoloured.
/// </summary>
public class CourtroomArgumentsUIController : MonoBehaviourWait
{
    // Bilgiler
    private CharacterSheet cSheet;
    /// <summary>
    /// Variation texts for every argument, looked up by uniqueName. The whole object is replaced
    /// from the case's language-specific variations file each time a list is rebuilt.
    /// </summary>
    private ArgumentVariationsEntity argumentsVariations;

    //Courtroom Calculations
    public CourtroomCalculations courtroomCalculations;

    /// <summary>
    /// Set only by UpdateMoralValues when it is given a dialogue; nothing in this class clears it.
    /// </summary>
    public DialogueItemEntity latestPlayedArgument;
    /// <summary>
    /// The argument chosen in the item list, or null when nothing is chosen. DeselectArgument
    /// returns it to null, and CreateArgItem reads a null value as the first pick.
    /// </summary>
    public DialogueItemEntity selectedArgEntity;

    UnityEngine.UI.Button selectedArgButton;
    /// <summary>
    /// Button of the chosen item. SetVariation reads its ArgumentVariationStateEntity and the
    /// second Text in its hierarchy, so it must point at an item built by this class before any
    /// variation button is used.
    /// </summary>
    public UnityEngine.UI.Button SelectedArgButton
    {
        get
        {
            return selectedArgButton;
        }
        set
        {
            selectedArgButton = value;
        }
    }

    /// <summary>
    /// uniqueName of the chosen item, empty when none. Hover handlers compare against it so that
    /// the chosen item keeps its look while the pointer moves over it and off it.
    /// </summary>
    public string currentArgumentUniqueName = string.Empty;

    /// <summary>
    /// Variation entry belonging to selectedArgEntity; for items built by CreateArgItem it can be
    /// null when the variations file has no entry for that argument.
    /// </summary>
    public ArgumentVariationEntity selectedVariationEntity;

    //Scripts
    public HexagonUIController hexagonUIController;

    //Scripts
    public CourtroomController courtroomController;
    public CourtroomUIController courtroomUIController;
    public CourtroomTweenController courtroomTweenController;
    public JurorTweenController juryTweenController;
    public ButtonSoundFX menuButtonSoundsFX;

    public TutorialController tController;

    public NotificationManagerNew notificationUIController;

    public TimeManagement tManagement;

    /// <summary>
    /// ArgumentsGroupParent holds the group entries and ArgumentParent holds the argument items;
    /// both are emptied by destroying their children before they are rebuilt.
    /// </summary>
    public Transform ArgumentsGroupParent, ArgumentParent;

    public CurrentCaseController currentCase;

    public DefenseDeckDropUIController defenseDeckDropUIController;

    /// <summary>
    /// Prefab for a group entry. Its Text, Button, ArgumentGroupItemEvents and HoverTween
    /// components are fetched right after it is instantiated.
    /// </summary>
    public GameObject ArgumentGroupItem;
    /// <summary>
    /// Prefab for an argument item in a group list, fetched for the same four components.
    /// </summary>
    public GameObject ArgumentItem;
    public GameObject deckDropArea;

    public TMP_Text remainingTime, caseName;

    /// <summary>
    /// Each of the five variation buttons needs a Text as child 1 and an Image as child 2, because
    /// VariationButtonsInteractable and MakeVariationButtonSelected recolour those by index.
    /// </summary>
    public Button moralFoundationsButton, CloseAboutMoralsButton, StudyButton, DefaultButton, DramatizeButton, FocusButton, SlantButton, SpinButton;
    public Color ArgumentGroupNormalColor, ArgumentGroupSelectedColor, ArgumentItemNormalColor, ArgumentItemSelectedColor, VariationSelectedColor, VariationNormalColor, VariationDisabledColor;
    public Slider AttorneyCareSlider, PlaintiffCareSlider, CareSliderVariation;
    public Text CareValue, CareValueCurrent;

    public Slider AttorneyFairnessSlider, PlaintiffFairnessSlider, FairnessSliderVariation;
    public Text FairnessValue, FairnessValueCurrent;

    public Slider AttorneyLoyaltySlider, PlaintiffLoyaltySlider, LoyaltySliderVariation;
    public Text LoyaltyValue, LoyaltyValueCurrent;

    public Slider AttorneyAuthoritySlider, PlaintiffAuthoritySlider, AuthoritySliderVariation;
    public Text AuthorityValue, AuthorityValueCurrent;

    public Slider AttorneySanctitySlider, PlaintiffSanctitySlider, SanctitySliderVariation;
    public Text SanctityValue, SanctityValueCurrent;

    public Text UpperLimit, MidUpper, Zero, MidLower, LowerLimit;

    private float newSliderRange;
    /// <summary>
    /// Start value of the range tween in SetSliderRange.
    /// </summary>
    private float previousSliderRange = 2f;

    public List<String> currentArgumentItems;

    /// <summary>
    /// Maps a group index from the found-arguments file, or 665 for the fallback group, to that
    /// group's Text entry.
    /// </summary>
    public Dictionary<int, UnityEngine.UI.Text> argumentGroupItems;
    public Dictionary<int, int> groupItemDeadEndState;

    /// <summary>
    /// Index of the open group, or -1 until one is clicked. While it is -1, the list-building
    /// methods disable every variation button.
    /// </summary>
    public int currentArgumentGroupIndex = -1;
    public Color studyNormalOriginal, studyHoverOriginal, studyHoverExtra;

    /// <summary>
    /// Group index and title of the first non-empty group built by GenerateArguments, or 665 and
    /// the fallback title when no arguments were found.
    /// </summary>
    public int firstArgGroupID; public String firstArgTitle;

    /// <summary>
    /// Resets the item list, wires the character sheet on first use, loads the variation texts, and
    /// rebuilds the group list. GenerateArguments relies on cSheet and argumentGroupItems being set
    /// first, which is why those steps come before the call.
    /// </summary>
    public void Initialise()
    {
        // Old argument items are destroyed and the tracking list is renewed, so add-mode filling
        // starts from nothing.
        ELVAVAN.UIHelper.DestroyChildsOf(ArgumentParent);
        argumentGroupItems = new Dictionary<int, UnityEngine.UI.Text>();
        currentArgumentItems = new List<String>();

        // The character sheet is taken from courtroomController only on first use, and is given
        // the time manager and the current case.
        if (cSheet == null)
        {
            cSheet = courtroomController.cSheet;
            cSheet.tManagement = tManagement;
            cSheet.currentCase = currentCase;
        }

        if (argumentsVariations == null)
            argumentsVariations = new ArgumentVariationsEntity();

        argumentsVariations.variations = new List<ArgumentVariationEntity>();
        // Path is streaming assets, then cases/<selected language>/, and the file name is <case
        // file>-argument-variations.txt; the parsed object replaces the one prepared above.
        argumentsVariations = JsonUtility.FromJson<ArgumentVariationsEntity>(IOHelper.GetFileString(Path.Combine(Application.streamingAssetsPath, "cases/" + TranslationController.selectedLanguage.ToString() + "/"), currentCase.CurrentCaseFileName + "-argument-variations.txt"));

        GenerateArguments();

        if (currentArgumentGroupIndex == -1)
            VariationButtonsInteractable(false, false, false, false, false);
    }

    /// <summary>
    /// As attorney the full list is always rebuilt. As witness, an existing choice is dropped
    /// instead, and the list is rebuilt only when nothing is chosen.
    /// </summary>
    public void ArgumentsButtonAction()
    {
        if (!courtroomController.turnHelper.PlayerWitness)//Oyuncu Avukat
        {
            FillAllArguments();
        }
        else//Oyuncu Tanık
        {
            if (selectedArgEntity != null)//Influence Tab'sa ve Tanık'sa, geriye dön;
            {
                DeselectArgument();
            }
            else//Tanık Statement Tab'ındaysak...
            {
                FillAllArguments();
            }
        }
    }

    /// <summary>
    /// Rebuilds the item list so it holds the arguments of every non-empty group at once, reloading
    /// the variations and the character sheet first. Groups are filled in add mode, so a uniqueName
    /// that appears in more than one group gets only one item.
    /// </summary>
    public void FillAllArguments()
    {
        UIHelper.DestroyChildsOf(ArgumentParent);
        argumentGroupItems = new Dictionary<int, UnityEngine.UI.Text>();
        currentArgumentItems = new List<String>();

        if (cSheet == null)
        {
            cSheet = courtroomController.cSheet;
            cSheet.tManagement = tManagement;
            cSheet.currentCase = currentCase;
        }

        if (argumentsVariations == null)
            argumentsVariations = new ArgumentVariationsEntity();

        argumentsVariations.variations = new List<ArgumentVariationEntity>();
        argumentsVariations = JsonUtility.FromJson<ArgumentVariationsEntity>(IOHelper.GetFileString(Path.Combine(Application.streamingAssetsPath, "cases/" + TranslationController.selectedLanguage.ToString() + "/"), currentCase.CurrentCaseFileName + "-argument-variations.txt"));
        cSheet.FillFromLocal();

        argumentGroupItems.Clear();

        // Reads the found-arguments file from the taken-cases directory with ':' as separator. The
        // position of each group in the returned list is the group index used everywhere else; a
        // null result means the fallback group is built instead.
        var lines = TXTReader.GetAllLinesGroupedByIntValue(Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-arguments_found.txt", ":");
        if (lines != null)
        {
            int index = 0;
            foreach (var line in lines)
            {
                // Empty groups are skipped but still counted, so indexes stay equal to list
                // positions; for example, groups [empty, {a}, {b}] fill groups 1 and 2.
                if (line.Count > 0)
                {
                    int indexNo = index;
                    FillArgumentGroupDetails(indexNo, true);
                }
                index++;
            }
        }
        else//Eğer Hiç Argüman da Yoksa!
        {
            // The group list is emptied so that the fallback entry is the only group shown.
            UIHelper.DestroyChildsOf(ArgumentsGroupParent);
            var argGOBJ = Instantiate(ArgumentGroupItem, ArgumentsGroupParent);

            // 665 is the key this class uses for the fallback group in every method, and
            // FillArgumentGroupDetails builds its generic argument for that key.
            int indexNo = 665;
            var argumentTitle = TranslationController.instance.GetTranslated("Wildly Unprepared");

            argumentGroupItems.Add(indexNo, argGOBJ.GetComponent<Text>());
            firstArgTitle = argumentTitle;
            firstArgGroupID = 665;


            //Event Listeners to change color
            argGOBJ.GetComponent<ArgumentGroupItemEvents>().OnPointerEnterEvent.AddListener(delegate
            {
                // The open group is not hover-tweened, so its selected look is not overridden.
                if (currentArgumentGroupIndex != indexNo)
                    argGOBJ.GetComponent<HoverTween>().Hover();

                menuButtonSoundsFX.OnMouseOverSound();
            });

            argGOBJ.GetComponent<ArgumentGroupItemEvents>().OnPointerExitEvent.AddListener(delegate
            {
                if (currentArgumentGroupIndex != indexNo)
                    argGOBJ.GetComponent<HoverTween>().UnHover();
            });

            argGOBJ.GetComponent<Text>().text = "• " + argumentTitle;

            // A click opens the group in replace mode and highlights its entry by title.
            argGOBJ.GetComponent<Button>().onClick.AddListener(delegate
            {
                currentArgumentGroupIndex = indexNo;
                FillArgumentGroupDetails(indexNo, false);
                MakeArgumentGroupSelected(argumentTitle);
                menuButtonSoundsFX.OnClickSound();
            });
        }

        // With no group open yet, no variation can be picked.
        if (currentArgumentGroupIndex == -1)
            VariationButtonsInteractable(false, false, false, false, false);
    }

    /// <summary>
    /// Clears the chosen argument and locks the hexagon. A stat already chosen on the hexagon is
    /// reset first, and the hexagon is then recoloured with no dialogue over 0.5.
    /// </summary>
    public void DeselectArgument(bool enableSendAfterDeselect = true)
    {
        Debug.Log("Deselect Argument çalıştı");

        // Locking comes before any reset; clicking an item unlocks the hexagon again.
        HexagonUIController.isLocked = true;

        if (hexagonUIController.isStatSelected)
        {
            Debug.Log("SYVEZA Argument Deselect Reset");
            hexagonUIController.ResetHexagon();
        }
        hexagonUIController.ColorHexagon(null, .5f);

        UnityAction deselectOperation = delegate
        {
            currentArgumentUniqueName = string.Empty;

            selectedArgEntity = null;
            selectedVariationEntity = null;

            if (enableSendAfterDeselect)
                Wait(.5f, () => { });
        };

        // As witness, the choice is cleared, and once the end of the dialogue is reached the
        // found-nothing transition also starts. As attorney, the same three fields are cleared
        // directly.
        if (courtroomController.turnHelper.PlayerWitness)
        {
            if (!courtroomController.dialogueEndReached)
            {
                deselectOperation();
            }
            else
            {
                deselectOperation();
                courtroomUIController.FoundNothingTransition();
            }
        }
        else
        {
            currentArgumentUniqueName = string.Empty;

            selectedArgEntity = null;
            selectedVariationEntity = null;
        }
    }

    /// <summary>
    /// Tweens the slider range from previousSliderRange to r over 0.5 with no delay, applying each
    /// intermediate value. For example, going from 2 to 4 passes through 3, which gives every
    /// slider -3..3 midway.
    /// </summary>
    private void SetSliderRange(float r)
    {
        Tween.Value(previousSliderRange, r, SetSliderMinMax, .5f, 0);
    }

    /// <summary>
    /// Makes every plaintiff, attorney and variation slider symmetric around zero: r = 1.5 gives
    /// minValue -1.5 and maxValue 1.5. The plaintiff side has no variation sliders to set.
    /// </summary>
    void SetSliderMinMax(float r)
    {
        PlaintiffAuthoritySlider.minValue = -r;
        PlaintiffAuthoritySlider.maxValue = r;

        PlaintiffCareSlider.minValue = -r;
        PlaintiffCareSlider.maxValue = r;

        PlaintiffSanctitySlider.minValue = -r;
        PlaintiffSanctitySlider.maxValue = r;

        PlaintiffFairnessSlider.minValue = -r;
        PlaintiffFairnessSlider.maxValue = r;

        PlaintiffLoyaltySlider.minValue = -r;
        PlaintiffLoyaltySlider.maxValue = r;

        AttorneyAuthoritySlider.minValue = -r;
        AuthoritySliderVariation.minValue = -r;
        AttorneyAuthoritySlider.maxValue = r;
        AuthoritySliderVariation.maxValue = r;

        AttorneyCareSlider.minValue = -r;
        CareSliderVariation.minValue = -r;
        AttorneyCareSlider.maxValue = r;
        CareSliderVariation.maxValue = r;

        AttorneySanctitySlider.minValue = -r;
        SanctitySliderVariation.minValue = -r;
        AttorneySanctitySlider.maxValue = r;
        SanctitySliderVariation.maxValue = r;

        AttorneyFairnessSlider.minValue = -r;
        FairnessSliderVariation.minValue = -r;
        AttorneyFairnessSlider.maxValue = r;
        FairnessSliderVariation.maxValue = r;

        AttorneyLoyaltySlider.minValue = -r;
        LoyaltySliderVariation.minValue = -r;
        AttorneyLoyaltySlider.maxValue = r;
        LoyaltySliderVariation.maxValue = r;
    }

    /// <summary>
    /// Enables or disables each variation button and colours its label (child 1) and icon (child 2)
    /// with the normal or disabled colour. The argument order is default, dramatize, slant, spin,
    /// focus, and the click handlers pass their flags in that order.
    /// </summary>
    public void VariationButtonsInteractable(bool defaultButt, bool dramatize, bool slant, bool spin, bool focus)
    {
        DefaultButton.interactable = defaultButt;
        DefaultButton.transform.GetChild(1).GetComponent<Text>().color = defaultButt ? VariationNormalColor : VariationDisabledColor;
        DefaultButton.transform.GetChild(2).GetComponent<Image>().color = defaultButt ? VariationNormalColor : VariationDisabledColor;
        DramatizeButton.interactable = dramatize;
        DramatizeButton.transform.GetChild(1).GetComponent<Text>().color = dramatize ? VariationNormalColor : VariationDisabledColor;
        DramatizeButton.transform.GetChild(2).GetComponent<Image>().color = dramatize ? VariationNormalColor : VariationDisabledColor;
        SlantButton.interactable = slant;
        SlantButton.transform.GetChild(1).GetComponent<Text>().color = slant ? VariationNormalColor : VariationDisabledColor;
        SlantButton.transform.GetChild(2).GetComponent<Image>().color = slant ? VariationNormalColor : VariationDisabledColor;
        SpinButton.interactable = spin;
        SpinButton.transform.GetChild(1).GetComponent<Text>().color = spin ? VariationNormalColor : VariationDisabledColor;
        SpinButton.transform.GetChild(2).GetComponent<Image>().color = spin ? VariationNormalColor : VariationDisabledColor;
        FocusButton.interactable = focus;
        FocusButton.transform.GetChild(1).GetComponent<Text>().color = focus ? VariationNormalColor : VariationDisabledColor;
        FocusButton.transform.GetChild(2).GetComponent<Image>().color = focus ? VariationNormalColor : VariationDisabledColor;
    }

    /// <summary>
    /// Adds group entries only for indexes not yet in argumentGroupItems, so existing entries are
    /// left alone. Then it appends the open group's new items in add mode. These entries play a
    /// sound on hover but, unlike those from GenerateArguments, they have no hover tween.
    /// </summary>
    private void AddNewArguments()
    {
        var lines = TXTReader.GetAllLinesGroupedByIntValue(Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-arguments_found.txt", ":");
        int index = 0;
        foreach (var line in lines)
        {
            if (line.Count > 0)
            {
                int indexNo = index;
                if (!argumentGroupItems.ContainsKey(indexNo))
                {
                    var argGOBJ = Instantiate(ArgumentGroupItem, ArgumentsGroupParent);
                    var argumentTitle = currentCase.FindArgumentTitle(indexNo);

                    argumentGroupItems.Add(indexNo, argGOBJ.GetComponent<Text>());

                    //Event Listeners to change color
                    argGOBJ.GetComponent<ArgumentGroupItemEvents>().OnPointerEnterEvent.AddListener(delegate
                    {
                        menuButtonSoundsFX.OnMouseOverSound();
                    });

                    argGOBJ.GetComponent<Text>().text = "• " + argumentTitle;

                    argGOBJ.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        currentArgumentGroupIndex = indexNo;
                        FillArgumentGroupDetails(indexNo, false);
                        MakeArgumentGroupSelected(argumentTitle);
                        menuButtonSoundsFX.OnClickSound();
                    });
                }
            }
            index++;
        }

        // Runs with currentArgumentGroupIndex as it stands, so the open group gains newly found
        // arguments without its existing items being destroyed.
        FillArgumentGroupDetails(currentArgumentGroupIndex, true);
    }

    /// <summary>
    /// Rebuilds the group list from the found-arguments file and records the first non-empty group.
    /// It needs cSheet and argumentGroupItems to be set already, as Initialise does before calling
    /// it.
    /// </summary>
    public void GenerateArguments()
    {
        cSheet.FillFromLocal();

        UIHelper.DestroyChildsOf(ArgumentsGroupParent);

        argumentGroupItems.Clear();

        
        var lines = TXTReader.GetAllLinesGroupedByIntValue(Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-arguments_found.txt", ":");
        if (lines != null)
        {
            // index only marks whether the first non-empty group has been seen; index2 is the
            // group's position in the file's list and becomes its key. For [empty, {a}, {b}] the
            // keys are 1 and 2, and firstArgGroupID is 1.
            int index = 0, index2 = 0;
            foreach (var line in lines)
            {
                if (line.Count > 0)
                {
                    var argGOBJ = Instantiate(ArgumentGroupItem, ArgumentsGroupParent);

                    int indexNo = index2;
                    // The title is taken from the current case by group index.
                    var argumentTitle = currentCase.FindArgumentTitle(indexNo);

                    // The entry's Text is stored under the group index so
                    // MakeArgumentGroupSelected can recolour it later.
                    argumentGroupItems.Add(indexNo, argGOBJ.GetComponent<Text>());

                    if (index == 0)
                    {
                        firstArgTitle = argumentTitle;
                        firstArgGroupID = index2;
                        index++;
                    }

                    //Event Listeners to change color
                    argGOBJ.GetComponent<ArgumentGroupItemEvents>().OnPointerEnterEvent.AddListener(delegate
                    {
                        if (currentArgumentGroupIndex != indexNo)
                            argGOBJ.GetComponent<HoverTween>().Hover();

                        menuButtonSoundsFX.OnMouseOverSound();
                    });

                    argGOBJ.GetComponent<ArgumentGroupItemEvents>().OnPointerExitEvent.AddListener(delegate
                    {
                        if (currentArgumentGroupIndex != indexNo)
                            argGOBJ.GetComponent<HoverTween>().UnHover();
                    });

                    argGOBJ.GetComponent<Text>().text = "• " + argumentTitle;

                    // Each click replaces the item list with this group's arguments and highlights
                    // the group.
                    argGOBJ.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        currentArgumentGroupIndex = indexNo;
                        FillArgumentGroupDetails(indexNo, false);
                        MakeArgumentGroupSelected(argumentTitle);
                        menuButtonSoundsFX.OnClickSound();
                    });
                }
                index2++;
            }
        }
        else//Eğer Hiç Argüman da Yoksa!
        {
            // No found arguments: a single fallback group is listed under key 665, titled with the
            // translated "Wildly Unprepared" text.
            var argGOBJ = Instantiate(ArgumentGroupItem, ArgumentsGroupParent);

            int indexNo = 665;
            var argumentTitle = TranslationController.instance.GetTranslated("Wildly Unprepared");

            argumentGroupItems.Add(indexNo, argGOBJ.GetComponent<Text>());
            firstArgTitle = argumentTitle;
            firstArgGroupID = 665;


            //Event Listeners to change color
            argGOBJ.GetComponent<ArgumentGroupItemEvents>().OnPointerEnterEvent.AddListener(delegate
            {
                if (currentArgumentGroupIndex != indexNo)
                    argGOBJ.GetComponent<HoverTween>().Hover();

                menuButtonSoundsFX.OnMouseOverSound();
            });

            argGOBJ.GetComponent<ArgumentGroupItemEvents>().OnPointerExitEvent.AddListener(delegate
            {
                if (currentArgumentGroupIndex != indexNo)
                    argGOBJ.GetComponent<HoverTween>().UnHover();
            });

            argGOBJ.GetComponent<Text>().text = "• " + argumentTitle;

            argGOBJ.GetComponent<Button>().onClick.AddListener(delegate
            {
                currentArgumentGroupIndex = indexNo;
                FillArgumentGroupDetails(indexNo, false);
                MakeArgumentGroupSelected(argumentTitle);
                menuButtonSoundsFX.OnClickSound();
            });
        }
    }

    /// <summary>
    /// Highlights every group entry whose text contains the title and resets all the others.
    /// Entries show a bullet before the title, which is why a containment test is used and not
    /// equality.
    /// </summary>
    public void MakeArgumentGroupSelected(string argumentTitle)
    {
        foreach (var slot in argumentGroupItems)
        {
            if (slot.Value.text.Contains(argumentTitle))
            {
                slot.Value.color = ArgumentGroupSelectedColor;
            }
            else
            {
                slot.Value.color = ArgumentGroupNormalColor;
            }
        }
    }

    /// <summary>
    /// Only interactable buttons are recoloured, so disabled ones keep the disabled colour. The
    /// chosen button gets the selected colour, and its hover is switched off so that its look holds
    /// while the pointer passes over it.
    /// </summary>
    private void MakeVariationButtonSelected(Button b, bool isSelected)
    {
        if (b.interactable)
        {
            b.transform.GetChild(1).GetComponent<Text>().color = isSelected ? VariationSelectedColor : VariationNormalColor;
            b.transform.GetChild(2).GetComponent<Image>().color = isSelected ? VariationSelectedColor : VariationNormalColor;

            b.GetComponent<HoverTween>().hoverEnabled = !isSelected;
        }
    }

    /// <summary>
    /// This wrapper and the four below let each variation button call SetVariation with its own
    /// state.
    /// </summary>
    public void DefaultVariation()
    {
        SetVariation(VariationState.DEFAULT);
    }

    public void SpinVariation()
    {
        SetVariation(VariationState.SPIN);
    }

    public void SlantVariation()
    {
        SetVariation(VariationState.SLANT);
    }

    public void FocusVariation()
    {
        SetVariation(VariationState.FOCUS);
    }

    public void DramatiseVariation()
    {
        SetVariation(VariationState.DRAMATISE);
    }

    /// <summary>
    /// Switches the chosen item to a variation. The item's button remembers the state, its text
    /// shows the variation wording (or the plain description for Default), the hexagon is coloured
    /// from the variated values, and the five buttons are marked. Picking the state the item
    /// already has changes nothing. An item must have been clicked first, and for a non-default
    /// state the variation entry must have text at that state's index.
    /// </summary>
    public void SetVariation(VariationState targetState)
    {
        var argVarEntitity = selectedVariationEntity;

        var stateEnt = this.SelectedArgButton.GetComponent<ArgumentVariationStateEntity>();
        // The second Text found in the button's hierarchy is the one rewritten.
        var textObj = this.SelectedArgButton.GetComponentsInChildren<Text>()[1];

        if (stateEnt.buttonVariationState != targetState)//Eğer Butonu basılan deyer Seçili Default'tan farklı ise, kendisini seçilmiş yap, eski seçili olanı iptal edecek.
        {
            //Updates
            stateEnt.buttonVariationState = targetState;

            // The TextShuffler under that Text stays off for as long as the new wording is being
            // set, and is turned on only after the branch below.
            textObj.GetComponentsInChildren<TextShuffler>()[0].enabled = false;

            // Default restores the argument's own description and its unvaried moral values. Every
            // other state reads textVariations at the state's index and colours the hexagon from a
            // variated copy.
            if (targetState == VariationState.DEFAULT)
            {
                textObj.text = selectedArgEntity.dialogueDescription;
                AssignCurrentMoralValues(selectedArgEntity);
            }
            else if (targetState == VariationState.SPIN)
            {
                textObj.text = argVarEntitity.textVariations[(int)VariationState.SPIN];
                AssignCurrentMoralValues(this.selectedArgEntity, argVarEntitity, (int)VariationState.SPIN);

            }
            else if (targetState == VariationState.SLANT)
            {
                textObj.text = argVarEntitity.textVariations[(int)VariationState.SLANT];
                AssignCurrentMoralValues(this.selectedArgEntity, argVarEntitity, (int)VariationState.SLANT);

            }
            else if (targetState == VariationState.FOCUS)
            {
                textObj.text = argVarEntitity.textVariations[(int)VariationState.FOCUS];
                AssignCurrentMoralValues(this.selectedArgEntity, argVarEntitity, (int)VariationState.FOCUS);

            }
            else if (targetState == VariationState.DRAMATISE)
            {
                textObj.text = argVarEntitity.textVariations[(int)VariationState.DRAMATISE];
                AssignCurrentMoralValues(this.selectedArgEntity, argVarEntitity, (int)VariationState.DRAMATISE);

            }

            textObj.GetComponentsInChildren<TextShuffler>()[0].enabled = true;

            //Seçili olmasını sağlar
            MakeVariationButtonSelected(DefaultButton, targetState == VariationState.DEFAULT);
            MakeVariationButtonSelected(SpinButton, targetState == VariationState.SPIN);
            MakeVariationButtonSelected(SlantButton, targetState == VariationState.SLANT);
            MakeVariationButtonSelected(FocusButton, targetState == VariationState.FOCUS);
            MakeVariationButtonSelected(DramatizeButton, targetState == VariationState.DRAMATISE);
        }
    }

    /// <summary>
    /// Builds one answer button for a dialogue through ChatUIController, records which variations
    /// have text, and wires click and hover handlers. An ArgumentVariationStateEntity set to
    /// Default is added to the button; it keeps the item's chosen variation so the buttons can be
    /// re-marked when the item is clicked again.
    /// </summary>
    public void CreateArgItem(DialogueItemEntity d)
    {
        //A. Create Button
        var currentArgument = d;

        // Matched by uniqueName; the result is null when the variations file has no entry for this
        // dialogue.
        var argVarEntitity = argumentsVariations.variations.Find(x => x.uniqueName == d.uniqueName);
        bool Focus = true, Spin = true, Slant = true, Dramatise = true;

        Debug.Log(d.uniqueName);
        // If the argument has no variation entry or too few texts, the exception is caught and
        // logged, and every variation flag is set to false.
        try
        {
            // A blank or whitespace-only text disables that variation's button for this item.
            if (argVarEntitity.textVariations[(int)VariationState.FOCUS].Trim() == "") Focus = false;
            if (argVarEntitity.textVariations[(int)VariationState.SPIN].Trim() == "") Spin = false;
            if (argVarEntitity.textVariations[(int)VariationState.SLANT].Trim() == "") Slant = false;
            if (argVarEntitity.textVariations[(int)VariationState.DRAMATISE].Trim() == "") Dramatise = false;
        }
        catch
        {
            Debug.Log("Variation Lost:" + d.uniqueName);
            Focus = Spin = Slant = Dramatise = false;
        }
        var tempItemUniqueName = d.uniqueName;
        // The item is created by the ChatUIController on the courtroom controller's GameObject. It
        // is given an empty action, so all of its behaviour comes from the listeners added here.
        var createdButton = courtroomController.GetComponent<ChatUIController>().CreateAnswerItem(currentArgument, actions: delegate { });

        //Set Tween Information
        createdButton.gameObject.AddComponent<ArgumentVariationStateEntity>().buttonVariationState = VariationState.DEFAULT;

        //B. Button Action Fonksiyonunu arg onclick'inde tanimlama
        createdButton.onClick.AddListener(delegate
        {
            //Value Assigning                 
            AssignCurrentMoralValues(currentArgument);

            //Actions
            HexagonUIController.isLocked = false;
            // Read before selectedArgEntity is set, so it is true only when nothing was chosen
            // before. Together with an unrevealed action bar, it reveals the hexagon skills on the
            // first pick.
            var isFirstSelection = selectedArgEntity == null;

            //Variation
            SelectedArgButton = createdButton.GetComponent<Button>();

            currentArgumentUniqueName = tempItemUniqueName;
            selectedArgEntity = currentArgument;
            selectedVariationEntity = argVarEntitity;
            // Default is always available; the other buttons follow the flags computed when this
            // item was built.
            VariationButtonsInteractable(true, Dramatise, Slant, Spin, Focus);

            // Jury probabilities are recalculated first, then the cumulative ones, on every click.
            courtroomCalculations.CalculateJuryProbabilities();
            courtroomCalculations.CalculateCumulativeProbabilities();

            // The buttons are marked from the state stored on this item, so reselecting an item
            // shows the variation it was last given.
            var ava = createdButton.GetComponent<ArgumentVariationStateEntity>();
            MakeVariationButtonSelected(DefaultButton, ava.buttonVariationState == VariationState.DEFAULT);
            MakeVariationButtonSelected(DramatizeButton, ava.buttonVariationState == VariationState.DRAMATISE);
            MakeVariationButtonSelected(SlantButton, ava.buttonVariationState == VariationState.SLANT);
            MakeVariationButtonSelected(SpinButton, ava.buttonVariationState == VariationState.SPIN);
            MakeVariationButtonSelected(FocusButton, ava.buttonVariationState == VariationState.FOCUS);


            menuButtonSoundsFX.OnClickSound();

            if (!courtroomUIController.actionBarRevealed && isFirstSelection)
                hexagonUIController.RevealSkills();

            //Diğer argument'lerdeki buton animasyonlarını ayarlamak için....
            foreach (var textBut in ArgumentParent.GetComponentsInChildren<Button>())
            {
                // Items are told apart by GameObject name. Every other button under ArgumentParent
                // is unhovered, so only the clicked item keeps its hover state.
                if (textBut.transform.name != createdButton.transform.name)
                {
                    textBut.GetComponentsInChildren<HoverTween>()[0].UnHover();
                }
            }
        });

        //C. Event Listeners to change color
        createdButton.GetComponent<ArgumentGroupItemEvents>().OnPointerEnterEvent.AddListener(delegate
        {
            // The chosen item keeps its hover state; other items tween on pointer enter and exit.
            if (currentArgumentUniqueName != tempItemUniqueName)
                createdButton.GetComponentsInChildren<HoverTween>()[0].Hover();

            menuButtonSoundsFX.OnMouseOverSound();
        });

        createdButton.GetComponent<ArgumentGroupItemEvents>().OnPointerExitEvent.AddListener(delegate
        {
            if (currentArgumentUniqueName != tempItemUniqueName)
                createdButton.GetComponentsInChildren<HoverTween>()[0].UnHover();
        });

        // The uniqueName is recorded so that add-mode filling can skip it.
        currentArgumentItems.Add(tempItemUniqueName);
    }

    /// <summary>
    /// Creates the items in list order; an empty list creates none.
    /// </summary>
    public void CreateArgItems(List<DialogueItemEntity> dialogues)
    {
        foreach (var d in dialogues)
        {
            CreateArgItem(d);
        }
    }

    /// <summary>
    /// Replaces the items with the dialogues named in d.defaultDialogues, looked up by uniqueName
    /// among the case's dialogues, and skips ids with no match. It returns how many items were
    /// made: three ids with one unknown give two items and a result of 2.
    /// </summary>
    public int CreateNextArgumentsSequence(DialogueItemEntity d)
    {
        Debug.Log("CreateNextOpeningArguments");

        UIHelper.DestroyChildsOf(ArgumentParent);

        //Eski (decision)Tree da bir sonrakileri bulmak
        List<DialogueItemEntity> dialogues = new List<DialogueItemEntity>();

        foreach (var id in d.defaultDialogues)
        {
            var dial = currentCase.currentCaseEntity.Dialogues.Find(x => x.uniqueName == id);

            if (dial != null)
                dialogues.Add(dial);

        }

        CreateArgItems(dialogues);

        return dialogues.Count;
    }

    /// <summary>
    /// Sets up like Initialise but does not build a group list, then shows the attorney's opening
    /// dialogues as items.
    /// </summary>
    public void CreatePlayerOpeningArguments()
    {
        Debug.Log("CreatePlayerOpeningArguments");

        UIHelper.DestroyChildsOf(ArgumentParent);
        argumentGroupItems = new Dictionary<int, UnityEngine.UI.Text>();
        currentArgumentItems = new List<String>();

        if (cSheet == null)
        {
            cSheet = courtroomController.cSheet;
            cSheet.tManagement = tManagement;
            cSheet.currentCase = currentCase;
        }

        if (argumentsVariations == null)
            argumentsVariations = new ArgumentVariationsEntity();

        argumentsVariations.variations = new List<ArgumentVariationEntity>();
        argumentsVariations = JsonUtility.FromJson<ArgumentVariationsEntity>(IOHelper.GetFileString(Path.Combine(Application.streamingAssetsPath, "cases/" + TranslationController.selectedLanguage.ToString() + "/"), currentCase.CurrentCaseFileName + "-argument-variations.txt"));
        cSheet.FillFromLocal();

        argumentGroupItems.Clear();

        //Eski (decision)Tree da bir sonrakileri bulmak
        var dialogues = this.currentCase.GetAttorneyOpeningStart();

        CreateArgItems(dialogues);
    }

    /// <summary>
    /// Same set-up as the opening method, then shows the attorney's closing dialogues as items.
    /// </summary>
    public void CreatePlayerClosingArguments()
    {
        Debug.Log("CreatePlayerOpeningArguments");

        UIHelper.DestroyChildsOf(ArgumentParent);
        argumentGroupItems = new Dictionary<int, UnityEngine.UI.Text>();
        currentArgumentItems = new List<String>();

        if (cSheet == null)
        {
            cSheet = courtroomController.cSheet;
            cSheet.tManagement = tManagement;
            cSheet.currentCase = currentCase;
        }

        if (argumentsVariations == null)
            argumentsVariations = new ArgumentVariationsEntity();

        argumentsVariations.variations = new List<ArgumentVariationEntity>();
        argumentsVariations = JsonUtility.FromJson<ArgumentVariationsEntity>(IOHelper.GetFileString(Path.Combine(Application.streamingAssetsPath, "cases/" + TranslationController.selectedLanguage.ToString() + "/"), currentCase.CurrentCaseFileName + "-argument-variations.txt"));
        cSheet.FillFromLocal();

        argumentGroupItems.Clear();

        List<DialogueItemEntity> dialogues = this.currentCase.GetAttorneyClosingStart();


        CreateArgItems(dialogues);
    }

    /// <summary>
    /// Fills the item list for one group. With isAdd false, the list is emptied and every argument
    /// is added. With isAdd true, existing items stay and only uniqueNames not yet in
    /// currentArgumentItems are added, so repeated calls do not duplicate items. Key 665 gives one
    /// built-in generic argument; any other key reads that group's names from the found-arguments
    /// file.
    /// </summary>
    private void FillArgumentGroupDetails(int groupID, bool isAdd)
    {
        if (!isAdd)
        {
            currentArgumentItems.Clear();
            UIHelper.DestroyChildsOf(ArgumentParent);
        }

        if (groupID == 665)
        {
            // Unique name of the built-in argument; in add mode it is skipped once it is listed.
            string xarg = "XXXXXX";
            if (!isAdd || !currentArgumentItems.Contains(xarg))
            {
                //----------|Impossible Activity|---------|---------
                DialogueItemEntity currentArgument = new DialogueItemEntity();

                currentArgument.uniqueName = xarg;
                currentArgument.ArgumentTitle = TranslationController.instance.GetTranslated("Generic");
                // Its moral values are -0.1 on authority, care, loyalty and sanctity and 0 on
                // fairness; this is what the hexagon shows when the item is clicked.
                currentArgument.AuthoritySubversion = -0.1f;
                currentArgument.CareHarm = -0.1f;
                currentArgument.characterName = "Player Character";
                currentArgument.contactCheckRuleGroupBindings = null;
                currentArgument.defaultDialogues = null;
                currentArgument.dialogueDescription = TranslationController.instance.GetTranslated("My client didn't do anything wrong.");
                currentArgument.dialogueTitle = TranslationController.instance.GetTranslated("Generic");
                currentArgument.dialogueType = "Courtroom Argument";
                currentArgument.FairnessCheating = 0.0f;
                currentArgument.isEvidence = false;
                currentArgument.isKeyDialogue = false;
                currentArgument.isMail = false;
                currentArgument.LoyaltyBetrayal = -0.1f;
                currentArgument.mailTime = 0.0f;
                currentArgument.restricts = null;
                currentArgument.restrictsGroupID = null;
                currentArgument.SanctityDegredation = -0.1f;
                currentArgument.statCheckRuleGroupBindings = null;

                //A. Create Button
                ArgumentVariationEntity argVarEntitity = new ArgumentVariationEntity();
                // The list holds four blank texts, and a blank text read by the checks below turns
                // that variation off.
                argVarEntitity.textVariations = new List<string>();
                argVarEntitity.textVariations.Add(""); argVarEntitity.textVariations.Add(""); argVarEntitity.textVariations.Add(""); argVarEntitity.textVariations.Add("");
                bool Focus = true, Spin = true, Slant = true, Dramatise = true;

                Debug.Log(xarg);
                if (argVarEntitity.textVariations[(int)VariationState.FOCUS].Trim() == "") Focus = false;
                if (argVarEntitity.textVariations[(int)VariationState.SPIN].Trim() == "") Spin = false;
                if (argVarEntitity.textVariations[(int)VariationState.SLANT].Trim() == "") Slant = false;
                if (argVarEntitity.textVariations[(int)VariationState.DRAMATISE].Trim() == "") Dramatise = false;

                //Setup
                var argumentItem = Instantiate(ArgumentItem, ArgumentParent);
                // Item text is "> [title] description" plus a newline, for example "> [Generic] My
                // client didn't do anything wrong." with the translated strings.
                argumentItem.GetComponent<Text>().text = "> [" + currentArgument.dialogueTitle + "] " + currentArgument.dialogueDescription + "\n";
                var uniqueName = xarg;

                //B. Button Action Fonksiyonunu arg onclick'inde tanimlama
                argumentItem.GetComponent<Button>().onClick.AddListener(delegate
                {
                    //Value Assigning 
                    AssignCurrentMoralValues(currentArgument);

                    //Actions
                    HexagonUIController.isLocked = false;
                    // The click stores this item and its variation entry as the current choice and
                    // unlocks the hexagon, in the same way as the group items below.
                    SelectedArgButton = argumentItem.GetComponent<Button>();
                    currentArgumentUniqueName = uniqueName;
                    
                    selectedArgEntity = currentArgument;
                    selectedVariationEntity = argVarEntitity;
                    VariationButtonsInteractable(true, Dramatise, Slant, Spin, Focus);

                    menuButtonSoundsFX.OnClickSound();
                });

                //C. Event Listeners to change color
                argumentItem.GetComponent<ArgumentGroupItemEvents>().OnPointerEnterEvent.AddListener(delegate
                {
                    if (currentArgumentUniqueName != uniqueName)
                        argumentItem.GetComponent<HoverTween>().Hover();

                    menuButtonSoundsFX.OnMouseOverSound();
                });

                argumentItem.GetComponent<ArgumentGroupItemEvents>().OnPointerExitEvent.AddListener(delegate
                {
                    if (currentArgumentUniqueName != uniqueName)
                        argumentItem.GetComponent<HoverTween>().UnHover();
                });

                currentArgumentItems.Add(uniqueName);
            }

        }
        else
        {
            // Reads the file again and takes the group at position groupID. Each name in it is
            // matched to a case argument and to its variation entry by uniqueName.
            foreach (var uniqueArgumentName in TXTReader.GetAllLinesGroupedByIntValue(Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-arguments_found.txt", ":")[groupID])
            {
                // In replace mode every name is added; in add mode, names already listed are
                // skipped.
                if (!isAdd || !currentArgumentItems.Contains(uniqueArgumentName))
                {
                    var currentArgument = currentCase.currentCaseEntity.Arguments.Find(x => x.uniqueName == uniqueArgumentName);

                    var argVarEntitity = argumentsVariations.variations.Find(x => x.uniqueName == uniqueArgumentName);
                    bool Focus = true, Spin = true, Slant = true, Dramatise = true;

                    Debug.Log(uniqueArgumentName);
                    if (argVarEntitity.textVariations[(int)VariationState.FOCUS].Trim() == "") Focus = false;
                    if (argVarEntitity.textVariations[(int)VariationState.SPIN].Trim() == "") Spin = false;
                    if (argVarEntitity.textVariations[(int)VariationState.SLANT].Trim() == "") Slant = false;
                    if (argVarEntitity.textVariations[(int)VariationState.DRAMATISE].Trim() == "") Dramatise = false;

                    //Setup
                    var argumentItem = Instantiate(ArgumentItem, ArgumentParent);
                    // Same "> [title] description" layout as the generic item.
                    argumentItem.GetComponent<Text>().text = "> [" + currentArgument.dialogueTitle + "] " + currentArgument.dialogueDescription + "\n";
                    var uniqueName = uniqueArgumentName;

                    //B. Button Action Fonksiyonunu arg onclick'inde tanimlama
                    argumentItem.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        //Value Assigning 
                        AssignCurrentMoralValues(currentArgument);

                       //Actions
                       HexagonUIController.isLocked = false;
                        SelectedArgButton = argumentItem.GetComponent<Button>();
                        currentArgumentUniqueName = uniqueName;

                        selectedArgEntity = currentArgument;
                        selectedVariationEntity = argVarEntitity;
                        VariationButtonsInteractable(true, Dramatise, Slant, Spin, Focus);

                        menuButtonSoundsFX.OnClickSound();
                    });

                    //C. Event Listeners to change color
                    argumentItem.GetComponent<ArgumentGroupItemEvents>().OnPointerEnterEvent.AddListener(delegate
                    {
                        if (currentArgumentUniqueName != uniqueName)
                            argumentItem.GetComponent<HoverTween>().Hover();

                        menuButtonSoundsFX.OnMouseOverSound();
                    });

                    argumentItem.GetComponent<ArgumentGroupItemEvents>().OnPointerExitEvent.AddListener(delegate
                    {
                        if (currentArgumentUniqueName != uniqueName)
                            argumentItem.GetComponent<HoverTween>().UnHover();
                    });

                    // Recorded so that later add-mode calls skip this argument.
                    currentArgumentItems.Add(uniqueName);
                }
            }
        }
    }

    /// <summary>
    /// Calls UpdateMoralValues with isPlaintiff true, then false, each time without a dialogue.
    /// </summary>
    public void ResetGraph()
    {
        UpdateMoralValues(true);
        UpdateMoralValues(false);
    }

    /// <summary>
    /// Records d as latestPlayedArgument when one is given; with d null, the field is left
    /// unchanged.
    /// </summary>
    public void UpdateMoralValues(bool isPlaintiff, float duration = .5f, DialogueItemEntity d = null)
    {
        if (d != null)
        {
            latestPlayedArgument = d;
        }
    }

    /// <summary>
    /// Colours the hexagon with a variated copy of d. CopyFrom fills a new entity and Variate
    /// applies the variation at variationIndex to that new entity, not to d. The graph sound is
    /// started, and a Wait callback after 0.5 stops it.
    /// </summary>
    public void AssignCurrentMoralValues(DialogueItemEntity d, ArgumentVariationEntity argVar, int variationIndex, float duration = .5f)
    {
        GraphSoundsController.Play();
        Wait(.5f, () => { GraphSoundsController.Stop(); });

        var copyD = new DialogueItemEntity();
        copyD.CopyFrom(d);
        copyD.Variate(argVar, variationIndex);

        hexagonUIController.ColorHexagon(copyD, duration);
    }

    /// <summary>
    /// Same sound handling as above, but the hexagon is coloured directly from d with no copy.
    /// </summary>
    public void AssignCurrentMoralValues(DialogueItemEntity d, float duration = .5f)
    {
        GraphSoundsController.Play();
        Wait(.5f, () => { GraphSoundsController.Stop(); });

        hexagonUIController.ColorHexagon(d, duration);
    }

    /// <summary>
    /// Upper labels get a '+' and two decimals: 1.5 shows as "+1.50".
    /// </summary>
    void ChangeUpperLimitValue(float f)
    {
        UpperLimit.text = "+" + f.ToString("F2");
    }

    void ChangeMidUpperLimitValue(float f)
    {
        MidUpper.text = "+" + f.ToString("F2");
    }

    /// <summary>
    /// Lower labels get no added sign; -1.5 shows as "-1.50" from the number's own sign.
    /// </summary>
    void ChangeMidLowerLimitValue(float f)
    {
        MidLower.text = f.ToString("F2");
    }

    void ChangeLowerLimitValue(float f)
    {
        LowerLimit.text = f.ToString("F2");
    }

    
}
