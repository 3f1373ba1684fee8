/*
 * Builds the chat and answer lists of a conversation screen from dialogue entities or plain
 * strings, instantiating prefabs under two parents and filling their text. Speech bubbles register
 * with the shuffle manager. Their length feeds two running counters, and the word setter turns
 * every 220 words (Language.en) or 200 characters (Language.ch) into game minutes on the
 * TimeManagement of the main controller. Answer buttons are numbered from the child count of the
 * answer parent and wired to a caller-supplied action. They are then adjusted for the tutorial's
 * current step: some are highlighted, some lose their listeners, and some are handed to the
 * tutorial controller for later use.
 */
using ELVAVAN;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static ChatBubbleUIController;

public class ChatUIController : MonoBehaviourWait

{
    public ShuffleManager shuffleManager;
    public TutorialController tController;
    public MainController mController;
    /// <summary>
    /// Parent of every chat bubble, narrative note and status notification created here.
    /// </summary>
    public Transform ChatParentTransform;

    /// <summary>
    /// Parent of the answer buttons; its child count right after each instantiation gives the new
    /// answer's number and shortcut index.
    /// </summary>
    public Transform AnswerParentTransform;

    public GameObject EvidencePrefab;

    public GameObject ClientDialoguePrefabSingleLine;
    public GameObject ClientDialoguePrefabMultiline;
    public GameObject AttorneyDialoguePrefabSingleLine;
    public GameObject AttorneyDialoguePrefabMultiline;

    public GameObject ProsecutorDialoguePrefab;

    public GameObject JudgeDialoguePrefab;

    public GameObject SuccessNotificationPrefab;

    public GameObject FailNotificationPrefab;

    public GameObject AnswerPrefab;

    /// <summary>
    /// Narrative prefabs for one to four stat-check icons; Narrative picks one by the count of the
    /// icon set.
    /// </summary>
    public GameObject NarrativeDialoguePrefab;
    public GameObject Narrative2DialoguePrefab;
    public GameObject Narrative3DialoguePrefab;
    public GameObject Narrative4DialoguePrefab;

    public GameObject margin15Prefab;
    public NotepadUIController notepadUIController;

    public CurrentCaseController CurrentCaseController;

    /// <summary>
    /// Mirrors of the private counters, written by the property accessors so the values can be
    /// watched in the inspector.
    /// </summary>
    public int DEBUG_WORDS_PASSED;
    public int DEBUG_CHARS_PASSED;

    Sprite ClientImage;
    Sprite AttorneyImage;
    Sprite ProsecutorImage;
    Sprite JudgeImage;

    /// <summary>
    /// Running totals since the last conversion to game minutes; the conversion keeps only the
    /// remainder.
    /// </summary>
    int totalCharactersPassed;
    int totalWordsPassed;
    string currentWitnessName = string.Empty;

    /// <summary>
    /// Filled in OnEnable; its CharacterName labels the attorney's bubbles.
    /// </summary>
    CharacterSheet CharacterSheet = new CharacterSheet();

    private void OnEnable()
    {
        CharacterSheet.FillFromLocal();
    }

    /// <summary>
    /// Setting this does not run the minute conversion itself; that runs only from the
    /// TotalWordsPassed setter.
    /// </summary>
    public int TotalCharactersPassed
    {
        get
        {
            return totalCharactersPassed;
        }
        set
        {
            totalCharactersPassed = value;
            DEBUG_CHARS_PASSED = totalCharactersPassed;
        }
    }

    /// <summary>
    /// Every assignment, including the += in the dialogue methods, stores the value and then runs
    /// the minute conversion.
    /// </summary>
    public int TotalWordsPassed
    {
        get
        {
            DEBUG_WORDS_PASSED = totalWordsPassed;
            return totalWordsPassed;
        }
        set
        {
            totalWordsPassed = value;
            DEBUG_WORDS_PASSED = totalWordsPassed;
            CheckIfItExceeds220Words();
        }
    }

    /// <summary>
    /// Language.en converts words, Language.ch converts characters, and any other selected language
    /// adds no minutes. With Language.en, 530 words gives 530 / 220 = 2 minutes and leaves 530 %
    /// 220 = 90 words. With Language.ch, 450 characters gives 2 minutes, leaves 50 characters and
    /// resets the word total to 0.
    /// </summary>
    void CheckIfItExceeds220Words()
    {
        if (TranslationController.selectedLanguage == Language.en)
        {
            if (totalWordsPassed >= 220)
            {
                int minutesToAdd = totalWordsPassed / 220;
                mController.GetComponent<TimeManagement>().AddMinutes(minutesToAdd);
                totalWordsPassed %= 220;
            }
        }
        else if (TranslationController.selectedLanguage == Language.ch)
        {
            if (totalCharactersPassed >= 200)
            {
                int minutesToAdd = totalCharactersPassed / 200;
                mController.GetComponent<TimeManagement>().AddMinutes(minutesToAdd);
                totalCharactersPassed %= 200;
                totalWordsPassed = 0;
            }
        }
    }

    /// <summary>
    /// Picks the prefab by icon count, with null or a single entry using the plain one, and names
    /// the object after d.uniqueName. With no icon set it plays a random stinger and shows the
    /// success or fail message of d in a bubble headed by the translated "Private Note" label.
    /// </summary>
    public void Narrative(DialogueItemEntity d, bool isSuccess, Dictionary<string, int> iconSet = null)
    {
        GameObject g = null;

        if (iconSet == null || iconSet.Count == 1)
        {
            g = Instantiate(NarrativeDialoguePrefab, ChatParentTransform);
        }
        else if (iconSet.Count == 2)
        {
            g = Instantiate(Narrative2DialoguePrefab, ChatParentTransform);
        }
        else if (iconSet.Count == 3)
        {
            g = Instantiate(Narrative3DialoguePrefab, ChatParentTransform);
        }
        else if (iconSet.Count == 4)
        {
            g = Instantiate(Narrative4DialoguePrefab, ChatParentTransform);
        }
        ChatBubbleUIController bubbleUIController = g.GetComponent<ChatBubbleUIController>();
        if (isSuccess && iconSet == null)//Default success
        {
            StingerController.PlayRandomStinger();
            bubbleUIController.InstantiateChatBubbleNormal("[" + TranslationController.instance.GetTranslated("Private Note") + "]", DialogueFormatHelper.FormatDialogueText(d.successMessage));
        }
        else if (!isSuccess && iconSet == null)//Default fail
        {
            StingerController.PlayRandomStinger();
            bubbleUIController.InstantiateChatBubbleNormal("[" + TranslationController.instance.GetTranslated("Private Note") + "]", DialogueFormatHelper.FormatDialogueText(d.failMessage));
        }
        else if (isSuccess && iconSet != null)//Success with popups
        {
            // With an icon set, the entries are turned into parallel lists of icons and pass
            // flags.
            List<Sprite> icons = new List<Sprite>();
            List<bool> iconState = new List<bool>();
            GetIconsAndStates(iconSet, icons, iconState);
            Debug.Log("STAT CHECKLI BURAYA BAKMALISIN");
        }
        else if (!isSuccess && iconSet != null) //Fail with popups
        {
            List<Sprite> icons = new List<Sprite>();
            List<bool> iconState = new List<bool>();
            GetIconsAndStates(iconSet, icons, iconState);
            Debug.Log("STAT CHECKLI BURAYA BAKMALISIN");
        }
        g.name = d.uniqueName;
    }

    /// <summary>
    /// Each key is split on '-', and its second part picks a sprite from
    /// mController.statCheckIcons: PERC 0, CHAR 1, INTEL 2, VIGOR 3. For example, a key such as
    /// "A-INTEL" adds statCheckIcons[2]. A key with no '-' makes parts[1] throw. An unknown tag
    /// adds no icon but still adds a flag, so the two lists can differ in length. A value of 1
    /// gives true, and any other value gives false.
    /// </summary>
    private void GetIconsAndStates(Dictionary<string, int> iconSet, List<Sprite> icons, List<bool> iconState)
    {
        foreach (var iconStat in iconSet)
        {
            string[] parts = iconStat.Key.Split('-');
            //PERC,CHAR,INTEL,VIGOR
            if (parts[1] == "PERC")
            {
                icons.Add(mController.statCheckIcons[0]);
            }
            else if (parts[1] == "CHAR")
            {
                icons.Add(mController.statCheckIcons[1]);
            }
            else if (parts[1] == "INTEL")
            {
                icons.Add(mController.statCheckIcons[2]);
            }
            else if (parts[1] == "VIGOR")
            {
                icons.Add(mController.statCheckIcons[3]);
            }

            if (iconStat.Value == 1)
            {
                iconState.Add(true);
            }
            else
            {
                iconState.Add(false);
            }

        }
    }

    /// <summary>
    /// Instantiates a success or fail notification under the chat parent and names it after
    /// d.uniqueName. For witness-found and key-found types, the icon set is replaced by a single
    /// WITNESS or KEY entry with value 1.
    /// </summary>
    public void ChatStatusMessage(DialogueItemEntity d, EChatType chatItemType, Dictionary<string, int> iconSet = null)
    {
        GameObject g = null;
        g = SelectChoosePrefab(chatItemType, g);
        GameObject chatStatusItem = Instantiate(g, ChatParentTransform);
        chatStatusItem.name = d.uniqueName;

        if (chatItemType == EChatType.WitnessFoundDialogue)
        {
            iconSet = new Dictionary<string, int>();
            iconSet.Add("WITNESS", 1);
        }
        else if (chatItemType == EChatType.KeyDialogueFound)
        {
            iconSet = new Dictionary<string, int>();
            iconSet.Add("KEY", 1);
        }

        if (chatItemType == EChatType.SuccessDialogue)
        {
            Debug.Log("SAKSES");
        }
        else if (chatItemType == EChatType.FailDialogue)
        {
            Debug.Log("FEYIL");
        }
    }

    /// <summary>
    /// Witness-found, key-found and success types share the success prefab, and fail uses the fail
    /// prefab. Any other type returns choosenPrefab unchanged, which is null when called from
    /// ChatStatusMessage.
    /// </summary>
    GameObject SelectChoosePrefab(EChatType chatItemType, GameObject choosenPrefab)
    {
        switch (chatItemType)
        {
            case EChatType.WitnessFoundDialogue:
            case EChatType.KeyDialogueFound:
            case EChatType.SuccessDialogue:
                choosenPrefab = SuccessNotificationPrefab;
                break;

            case EChatType.FailDialogue:
                choosenPrefab = FailNotificationPrefab;
                break;
        }

        return choosenPrefab;
    }


    /// <summary>
    /// Instantiates one answer button, numbers and labels it, and outside the courtroom registers
    /// its text for shuffling. It wires a click listener that runs actions, advances the tutorial
    /// and optionally hides the answer. The tutorial block after that then adjusts the button for
    /// the step that is current at creation time. Returns the Button on the new object.
    /// </summary>
    public Button CreateAnswerItem(DialogueItemEntity dialogueItemEntity, System.Action actions, bool destroyAnswer = false)
    {
        Debug.Log("CreateAnswerItem");
        // From tutorial step 45 on, each new answer unlocks the notepad.
        if (tController.CurrentTutorialStep >= 45) notepadUIController.LockState(false);

        GameObject g = null;

        // Stat and contact checks of the entity; both null means a plain answer without tags.
        List<string> intValues = CurrentCaseController.DistinctStatChecks(dialogueItemEntity);
        List<string> charValues = CurrentCaseController.DistinctContactChecks(dialogueItemEntity);


        g = Instantiate(AnswerPrefab, AnswerParentTransform);

        // 1-Based Index in Inspector
        ButtonShortcut g_button_shortcut = g.GetComponent<ButtonShortcut>();
        // The answer was just appended, so childCount is its 1-based position: with two answers
        // already shown, the new one gets shortcut 3 and label "3-) ".
        if (g_button_shortcut != null)
        {
            g_button_shortcut.ShortCutIndex = AnswerParentTransform.childCount;
        }

        // Tutorial step 8 forces the plain form even when the entity has checks.
        if ((intValues == null && charValues == null) || tController.CurrentTutorialStep == 8)
        {
            if (GetComponent<CourtroomController>() == null)
            {
                g.GetComponent<Text>().text = AnswerParentTransform.childCount.ToString() + "-) ";
            }
            else
            {
                g.GetComponent<Text>().text = AnswerParentTransform.childCount.ToString() + "-) ";
            }
            g.transform.GetChild(0).GetComponent<Text>().text = DialogueFormatHelper.FormatDialogueText(dialogueItemEntity.dialogueDescription);
            // The answer text goes to the shuffle manager only when there is no
            // CourtroomController on this object.
            if (GetComponent<CourtroomController>() == null)
            {
                shuffleManager.AddToAnswerShuffle(g.transform.GetChild(0).GetComponent<Text>());
            }
        }
        else
        {
            // Each check code becomes a translated bracketed tag, with stat checks first and
            // contact checks after; codes not listed add nothing. For INTEL then ACAD, the prefix
            // is "[Intelligence] [Academic] ", shown in green before the formatted description.
            string statValues = string.Empty;
            if (intValues != null)
            {
                foreach (string item in intValues)
                {
                    switch (item)
                    {
                        case "INTEL":
                            statValues += "[" + TranslationController.instance.GetTranslated("Intelligence") + "] ";
                            break;

                        case "PERC":
                            statValues += "[" + TranslationController.instance.GetTranslated("Perception") + "] ";
                            break;
                        case "CHAR":
                            statValues += "[" + TranslationController.instance.GetTranslated("Charisma") + "] ";
                            break;
                        case "VIGOR":
                            statValues += "[" + TranslationController.instance.GetTranslated("Endurance") + "] ";
                            break;

                    }
                }
            }
            if (charValues != null)
            {
                foreach (string item in charValues)
                {
                    switch (item)
                    {
                        case "ACAD":
                            statValues += "[" + TranslationController.instance.GetTranslated("Academic") + "] ";
                            break;
                        case "BUR":
                            statValues += "[" + TranslationController.instance.GetTranslated("Bureaucrat") + "] ";
                            break;
                        case "ELIT":
                            statValues += "[" + TranslationController.instance.GetTranslated("Elite") + "] ";
                            break;
                        case "UND":
                            statValues += "[" + TranslationController.instance.GetTranslated("Underworld") + "] ";
                            break;
                    }
                }
            }

            if (GetComponent<CourtroomController>() != null)
            {
                g.GetComponent<Text>().text = AnswerParentTransform.childCount.ToString() + "-) ";
            }
            else
            {
                g.GetComponent<Text>().text = AnswerParentTransform.childCount.ToString() + "-) ";
            }

            g.transform.GetChild(0).GetComponent<Text>().text = "<color=#00C400>" + statValues + "</color>" + DialogueFormatHelper.FormatDialogueText(dialogueItemEntity.dialogueDescription);
            if (GetComponent<CourtroomController>() == null)
            {
                shuffleManager.AddToAnswerShuffle(g.transform.GetChild(0).GetComponent<Text>());
            }
        }

        g.name = dialogueItemEntity.uniqueName;

        Button button = g.GetComponent<Button>();
        // The tutorial step is read when the button is clicked, not when it is created, so the
        // answer advances whichever listed step is current then. actions runs before the step
        // change, and the answer is hidden last when destroyAnswer is set.
        g.GetComponent<Button>().onClick.AddListener(() =>
        {
            actions.Invoke();
            if (tController.CurrentTutorialStep == 5)
            {
                tController.Step6();
            }
            else if (tController.CurrentTutorialStep == 6)
            {
                tController.Step7();
            }
            else if (tController.CurrentTutorialStep == 7)
            {
                tController.Step8();
            }
            else if (tController.CurrentTutorialStep == 8)
            {
                tController.Step9();
            }
            else if (tController.CurrentTutorialStep == 9)
            {
                tController.Step10();
            }
            else if (tController.CurrentTutorialStep == 13)
            {
                tController.Step14();
            }
            else if (tController.CurrentTutorialStep == 21)
            {
                tController.Step22();
            }
            else if (tController.CurrentTutorialStep == 35)
            {
                tController.Step36();
            }
            else if (tController.CurrentTutorialStep == 36)
            {
                tController.Step37();
            }
            else if (tController.CurrentTutorialStep == 37)
            {
                tController.Step38();
            }
            if (destroyAnswer) g.SetActive(false);
        });








        // Tutorial adjustments at creation time. On guided steps the expected answer is
        // highlighted, and where only one answer may be taken, the others lose every click
        // listener, including the one added above.
        if (tController.CurrentTutorialStep == 5)
        {
            HighlightAnswer(g);
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("Click the first answer or press the number '1' key instead."), 4f);
        }
        else if (tController.CurrentTutorialStep == 6)
        {
            // At step 6 only the answer with this uniqueName stays clickable. Every other answer
            // loses the listeners of the first Button found in it, searching from its root.
            if (dialogueItemEntity.uniqueName == "IG5CqskZ2Ag")
            {
                HighlightAnswer(g);
            }
            else
            {
                g.GetComponentsInChildren<Button>()[0].onClick.RemoveAllListeners();
            }
        }
        else if (tController.CurrentTutorialStep == 7)
        {
            HighlightAnswer(g);
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("Good. You are learning fast, deducing important aspects of the case. Go on, ask another question."), 4f);
        }
        else if (tController.CurrentTutorialStep == 8)
        {
            HighlightAnswer(g);
        }
        else if (tController.CurrentTutorialStep == 9)
        {
            HighlightAnswer(g);
            string charsValue = string.Empty;
            // Step 9 reads charValues[0], so the answer created at this step needs at least one
            // contact check. The translated contact name fills %Contact% in the tablet line.
            if (charValues[0] == "ACAD")
            {
                charsValue = TranslationController.instance.GetTranslated("Academic");
            }
            else if (charValues[0] == "BUR")
            {
                charsValue = TranslationController.instance.GetTranslated("Bureaucrat");
            }
            else if (charValues[0] == "ELIT")
            {
                charsValue += TranslationController.instance.GetTranslated("Elite");
            }
            else if (charValues[0] == "UND")
            {
                charsValue += TranslationController.instance.GetTranslated("Underworld");
            }
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("A unique question is available because you have a friend in %Contact%. You can't survive in the law world without friends. Select the highlighted question.", charsValue), 4f);
        }
        else if (tController.CurrentTutorialStep == 11 || tController.CurrentTutorialStep == 12)
        {
            // At steps 11 and 12 no answer keeps its listeners. The answer with this uniqueName
            // has its Button and action stored on the tutorial controller for a later step, and
            // Step12 is called once per answer created.
            if (dialogueItemEntity.uniqueName == "qrBzEWAZ2Ag")
            {
                tController.step15Button = button;
                tController.step15ButtonAction = actions;
            }
            g.GetComponent<Button>().onClick.RemoveAllListeners();
            tController.Step12();
        }
        else if (tController.CurrentTutorialStep > 15 && tController.CurrentTutorialStep <= 20)
        {
            // Steps 16 to 20 work the same way, storing the matching answer's Button and action
            // for step 20.
            if (dialogueItemEntity.uniqueName == "-ZYrksMZ2Ag")
            {
                tController.step20Button = g.GetComponent<Button>();
                tController.step20ButtonAction = actions;
            }
            g.GetComponent<Button>().onClick.RemoveAllListeners();

        }
        else if (tController.CurrentTutorialStep == 21)
        {
            HighlightAnswer(g);
        }
        else if (tController.CurrentTutorialStep == 35)
        {
            // At step 35 only this answer is highlighted and clickable.
            if (dialogueItemEntity.uniqueName == "3ooHmSwa2Ag")
            {
                HighlightAnswer(g);
                TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("Click the third question or press the '3' key."), 4f);
            }
            else
            {
                g.GetComponent<Button>().onClick.RemoveAllListeners();
            }
        }
        else if (tController.CurrentTutorialStep == 36)
        {
            HighlightAnswer(g);
        }
        else if (tController.CurrentTutorialStep == 37)
        {
            HighlightAnswer(g);
        }
        return g.GetComponent<Button>();
    }

    /// <summary>
    /// The true argument includes inactive children, so highlighters on hidden parts of the answer
    /// are started too.
    /// </summary>
    private static void HighlightAnswer(GameObject g)
    {
        foreach (var ht in g.GetComponentsInChildren<HighlighterTween>(true))
        {
            ht.Highlight();
        }
    }

    /// <summary>
    /// Creates a closing or free-text answer with no tutorial handling. Its number is
    /// createdAnswerCount + 1 of the CallPageUIController, or of the CourtroomController when one
    /// is present, so one of the two must sit on this object.
    /// </summary>
    public Button CreateAnswerItem(string text, System.Action actions, bool destroyAnswer = false)
    {
        if (tController.CurrentTutorialStep >= 45) notepadUIController.LockState(false);
        GameObject g = null;
        g = Instantiate(AnswerPrefab, AnswerParentTransform);
        if (GetComponent<CourtroomController>() == null)
        {
            g.GetComponent<Text>().text = (GetComponent<CallPageUIController>().createdAnswerCount + 1).ToString() + "-) ";
        }
        else
        {
            g.GetComponent<Text>().text = (GetComponent<CourtroomController>().createdAnswerCount + 1).ToString() + "-) ";
        }
        // Text equal to the translated closing phrase gets a green "[End Call]" tag, and text that
        // only contains it gets "[Rest]"; anything else is shown plain.
        if (text != TranslationController.instance.GetTranslated("This is all I need for now. Thanks.") && !text.Contains(TranslationController.instance.GetTranslated("This is all I need for now. Thanks.")))
        {
            g.transform.GetChild(0).GetComponent<Text>().text = DialogueFormatHelper.FormatDialogueText(text);
        }
        else if (text == TranslationController.instance.GetTranslated("This is all I need for now. Thanks."))
        {
            g.transform.GetChild(0).GetComponent<Text>().text = "<color=#00C400>" + TranslationController.instance.GetTranslated("[End Call]") + "</color>" + DialogueFormatHelper.FormatDialogueText(text);
        }
        else
        {
            g.transform.GetChild(0).GetComponent<Text>().text = "<color=#00C400>" + TranslationController.instance.GetTranslated("[Rest]") + "</color>" + DialogueFormatHelper.FormatDialogueText(text);
        }
        // Every answer from this overload is named "close", whatever its text.
        g.name = "close";
        Button button = g.GetComponent<Button>();
        g.GetComponent<Button>().onClick.AddListener(() =>
        {
            actions.Invoke();
            if (destroyAnswer) g.SetActive(false);
        });
        return g.GetComponent<Button>();
    }

    /// <summary>
    /// Instantiates a bubble for an attorney, client or evidence line, names it after d.uniqueName
    /// and adds its length to the counters.
    /// </summary>
    public void CreateDialogueItem(DialogueItemEntity d, EChatType type)
    {
        GameObject g = null;
        ChatBubbleUIController bubbleUIController = null;

        // Descriptions up to the per-language limit use the single-line prefab. With Language.en,
        // a 60-character line exceeds 55 and gets the multiline one.
        int normalChatLineLimit = TranslationController.selectedLanguage == Language.ch ? 39 : 55;
        if (type == EChatType.AttorneyDialogue)
        {
            if (d.dialogueDescription.Length <= normalChatLineLimit) //One line
            {
                Debug.Log("Length: " + d.dialogueDescription.Length);
                g = Instantiate(AttorneyDialoguePrefabSingleLine, ChatParentTransform);
            }
            else // more than one line
            {
                g = Instantiate(AttorneyDialoguePrefabMultiline, ChatParentTransform);
            }

            bubbleUIController = g.GetComponent<ChatBubbleUIController>();

            shuffleManager.AddToChatShuffle(bubbleUIController.ghostScript);
            // When the typewriter finishes, DialogueResults on the CallPageUIController of this
            // object receives the dialogue and its type. The listener is attached before the
            // bubble text is set.
            bubbleUIController.content.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(() =>
            {
                GetComponent<CallPageUIController>().DialogueResults(d, type);
                Debug.Log("OnWritingFinished worked for:" + bubbleUIController.transform.name);
            });
            // The attorney is labelled with the name from the CharacterSheet, not from the entity.
            bubbleUIController.InstantiateChatBubbleNormal(CharacterSheet.CharacterName, DialogueFormatHelper.FormatDialogueText(d.dialogueDescription));
        }
        else if (type == EChatType.ClientDialogue)
        {
            if (d.dialogueDescription.Length <= normalChatLineLimit)
            {
                g = Instantiate(ClientDialoguePrefabSingleLine, ChatParentTransform);
            }
            else // more than one line
            {
                g = Instantiate(ClientDialoguePrefabMultiline, ChatParentTransform);
            }

            bubbleUIController = g.GetComponent<ChatBubbleUIController>();

            shuffleManager.AddToChatShuffle(bubbleUIController.ghostScript);
            bubbleUIController.content.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(() =>
            {
                GetComponent<CallPageUIController>().DialogueResults(d, type);
                // This one client line, during tutorial steps 11 or 12, points the player to mail.
                // It highlights the mail button and calls ClickStates with only the second flag
                // true. It then adds a one-shot listener that stops the highlight, moves to Step13
                // and removes every mail button listener, itself included.
                if (d.uniqueName == "rXSb2l8Z2Ag")
                {
                    if (tController.CurrentTutorialStep == 11 || tController.CurrentTutorialStep == 12)
                    {
                        TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("It looks like your friend replied to the email I sent. Let's take a look and see what they wrote."), 4f);
                        MailSoundsController.MailSent();

                        tController.MailButton.GetComponent<HighlighterTween>().Highlight();
                        tController.navUIController.ClickStates(false, true, false, false, false);
                        tController.MailButton.onClick.AddListener(() =>
                        {
                            tController.MailButton.GetComponent<HighlighterTween>().StopHighlight();

                            tController.Step13();

                            tController.MailButton.onClick.RemoveAllListeners();
                        });
                    }
                }
            });
            bubbleUIController.InstantiateChatBubbleNormal(d.characterName, DialogueFormatHelper.FormatDialogueText(d.dialogueDescription));
        }
        else if (type == EChatType.EvidenceDialogue)
        {
            // Evidence lines get no shuffle entry and no typewriter callback, but their
            // description still counts toward the totals.
            g = Instantiate(EvidencePrefab, ChatParentTransform);
            g.GetComponent<EvidenceChatItemUIController>().Instantiate(d);
        }

        g.name = d.uniqueName;




        // Characters are added before words because only the TotalWordsPassed setter runs the
        // minute conversion, and with Language.ch that conversion reads the character total.
        // Characters count the raw description; words count the formatted text.
        TotalCharactersPassed += d.dialogueDescription.Length;
        TotalWordsPassed += WordHelper.WordCount(DialogueFormatHelper.FormatDialogueText(d.dialogueDescription));

        return;
    }
    /// <summary>
    /// Plain-string variant. Attorney and client bubbles always use the single-line prefab and get
    /// their text here, while prosecutor, witness and judge bubbles are only instantiated and
    /// registered for shuffling.
    /// </summary>
    public void CreateDialogueItem(string author, string s, EChatType type)
    {
        GameObject g = null;
        ChatBubbleUIController bubbleUIController = null;
        if (type == EChatType.ProsecutorDialogue)
        {
            g = Instantiate(ProsecutorDialoguePrefab, ChatParentTransform);
            bubbleUIController = g.GetComponent<ChatBubbleUIController>();
            shuffleManager.AddToChatShuffle(bubbleUIController.ghostScript);
            // The prosecutor sprite is fetched from the case controller the first time it is
            // needed and kept afterwards.
            if (ProsecutorImage == null)
            {
                CreateProsecutorImage();
            }
        }
        else if (type == EChatType.AttorneyDialogue)
        {
            g = Instantiate(AttorneyDialoguePrefabSingleLine, ChatParentTransform);
            bubbleUIController = g.GetComponent<ChatBubbleUIController>();
            shuffleManager.AddToChatShuffle(bubbleUIController.ghostScript);
            bubbleUIController.InstantiateChatBubbleNormal(CharacterSheet.CharacterName, DialogueFormatHelper.FormatDialogueText(s));
        }
        else if (type == EChatType.ClientDialogue)
        {
            g = Instantiate(ClientDialoguePrefabSingleLine, ChatParentTransform);

            bubbleUIController = g.GetComponent<ChatBubbleUIController>();
            shuffleManager.AddToChatShuffle(bubbleUIController.ghostScript);
            bubbleUIController.InstantiateChatBubbleNormal(author, DialogueFormatHelper.FormatDialogueText(s));
        }
        else if (type == EChatType.WitnessDialogue)
        {
            g = Instantiate(ClientDialoguePrefabSingleLine, ChatParentTransform);

            bubbleUIController = g.GetComponent<ChatBubbleUIController>();
            shuffleManager.AddToChatShuffle(bubbleUIController.ghostScript);
        }
        else if (type == EChatType.JudgeDialogue)
        {
            g = Instantiate(JudgeDialoguePrefab, ChatParentTransform);
            bubbleUIController = g.GetComponent<ChatBubbleUIController>();
            shuffleManager.AddToChatShuffle(bubbleUIController.ghostScript);
        }


        // Every object from this overload is named "navButton".
        g.name = "navButton";
        // Characters are added before words so that the conversion run by the word setter sees
        // them.
        totalCharactersPassed += s.Length;
        TotalWordsPassed += WordHelper.WordCount(DialogueFormatHelper.FormatDialogueText(s));
    }

    /// <summary>
    /// Copy the current case's client and prosecutor sprites into the private fields; the
    /// prosecutor one is also filled on first use by CreateDialogueItem.
    /// </summary>
    public void CreateClientImage()
    {
        ClientImage = CurrentCaseController.ClientSprite;
    }
    public void CreateProsecutorImage()
    {
        ProsecutorImage = CurrentCaseController.ProsecutorSprite;
    }

}
