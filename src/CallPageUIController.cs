/*
 * Runs a phone conversation as a chain of dialogue items: Initialise picks the starting item for
 * the called character, CreateDialogue writes it to the chat or queues it as mail, and
 * DialogueResults resolves its checks and lists the follow-ups through GetNextDialogueItem. Other
 * speakers' follow-ups are shown at once, while player follow-ups become answer buttons whose
 * click repeats the cycle until the leave button ends the call. Update shares answerButtons to
 * fire buttons from number keys. Found arguments and evidence are recorded in per-case text files
 * so each is announced once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using ELVAVAN;

public class CallPageUIController : MonoBehaviourWait
{
    /// <summary>
    /// Rebuilt by Initialise; DialogueResults and GetNextDialogueItem clear and read its latest
    /// check collections, so Initialise must run before them.
    /// </summary>
    private CharacterSheet charSheet;
    public NavUIController navUIController;
    public TutorialController tController;
    /// <summary>
    /// The character being called; Initialise does nothing while it is null or has an empty name,
    /// and EndCall sets it back to null.
    /// </summary>
    public CharacterEntity subject;
    public MainController mController;
    public CallPanelUIController callPanelUIController;
    public Text userNameText;
    public Transform AnswerParent;
    public ScrollRect ChatHistoryScrollRect;
    public NotificationManagerNew notificationUIController;
    public CurrentCaseController currentCaseController;
    /// <summary>
    /// Used instead of currentCaseController when the unlock methods get false for their case flag.
    /// </summary>
    public CurrentCaseController nextCaseController;
    public MailController mailController;
    /// <summary>
    /// Counts answer buttons made for player lines; CreateDialogue resets it to 0 on every call,
    /// including calls made while follow-ups are being listed, and DialogueResults reads it to
    /// decide on a leave button.
    /// </summary>
    public int createdAnswerCount;
    /// <summary>
    /// While true, Update ignores number keys unless the tutorial step is above 44.
    /// </summary>
    public bool locked;

    /// <summary>
    /// Kept in creation order, so index i is fired by number key i+1 in Update.
    /// </summary>
    public List<Button> answerButtons;
    public NotepadUIController notepadUIController;

    /// <summary>
    /// Set when a follow-up is a player line, even one whose button is then not made, so
    /// DialogueResults still adds a leave button; cleared after each use.
    /// </summary>
    public bool playerMustDoSomething = false;

    public void IsLocked(bool isLocked)
    {
        locked = isLocked;
    }


    /// <summary>
    /// Clears the chat history, switches to screen 1, rebuilds the character sheet from local data,
    /// shows the user name and starts the call's first dialogue item.
    /// </summary>
    public void Initialise()
    {
        if (subject != null && subject.characterName != string.Empty)
        {
            UIHelper.DestroyChildsOf(GetComponent<ChatUIController>().ChatParentTransform);
            Debug.Log("Subject name:" + subject.characterName);
            navUIController.SetCurrentScreen(1);
            gameObject.SetActive(true);
            answerButtons = new List<Button>();
            charSheet = new CharacterSheet();
            charSheet.currentCase = currentCaseController;
            charSheet.FillFromLocal();
            charSheet.tManagement = mController.GetComponent<TimeManagement>();
            userNameText.text = TranslationController.instance.GetTranslated("user") + ": [" + charSheet.CharacterName + "]";

            DialogueItemEntity startingDialogue;

            // The client gets the case's client first dialogue; anyone else gets the first case
            // dialogue start whose speaker matches the subject and whose type is potentialWitness.
            if (subject.characterName == currentCaseController.ClientName)
            {
                startingDialogue = currentCaseController.GetClientCallFirstDialogue();
            }
            else
            {
                Debug.Log("Subject name:" + subject.characterName);
                // Find returns null when the subject has no potentialWitness start, and no
                // dialogue is then started.
                startingDialogue = currentCaseController.currentCaseEntity.CaseDialogueStarts.Find(x => x.characterName == subject.characterName && x.dialogueType == "potentialWitness");
            }

            if (startingDialogue == null)
            {
                return;
            }

            // A start spoken by the player character is shown as the attorney's line; any other
            // speaker's start is shown as the client's.
            if (startingDialogue.characterName == "Player Character")
            {
                CreateDialogue(startingDialogue,EChatType.AttorneyDialogue);
            }
            else
            {
                CreateDialogue(startingDialogue, EChatType.ClientDialogue);
            }

            // An open notepad is closed now and reopened one second later through Wait.
            if(notepadUIController.isOpen)
            {
				notepadUIController.Toggle();
				Wait(1f, () =>
				{
					notepadUIController.Toggle();
				});
            }
        }
    }

    /// <summary>
    /// Clearing subject first means a later Initialise without a new subject does nothing; screen 0
    /// is restored only when the call toggle was open and got closed.
    /// </summary>
    public void EndCall()
    {
        subject = null;
        if (GetComponent<ChatUIController>().notepadUIController.isOpen)
        {
            GetComponent<ChatUIController>().notepadUIController.Toggle();
        }
        callPanelUIController.EndCall();
        if (navUIController.CloseIfItsOpen(navUIController.callButtonToggle))
        {
            navUIController.SetCurrentScreen(0);
        }
        UIHelper.DestroyChildsOf(AnswerParent);
    }

    /// <summary>
    /// Resolves an item that has just been shown. For a chat item it runs full stat and contact
    /// checks, reports the success or fail message and stat increases, logs key dialogues, applies
    /// unlocks for client lines, lists follow-ups, and adds a leave button when needed. A mail item
    /// only lists its default follow-ups.
    /// </summary>
    public void DialogueResults(DialogueItemEntity d, EChatType chatType)
    {
        // Starting from an empty list keeps the new follow-up buttons at indexes 0, 1, 2 and so on
        // for the number keys.
        answerButtons.Clear();
        GetComponent<ChatUIController>().shuffleManager.tempAnswerTexts.Clear();
        bool isSuccess = false;
        charSheet.latestContactCheckPoints.Clear();
        charSheet.latestStatCheckPoints.Clear();
        charSheet.latestStatIncreases.Clear();
        
        // An item with no follow-ups of any kind offers only a leave button; the later leave check
        // cannot add a second one because CreateLeaveButton skips duplicates.
        if (d.defaultDialogues.Count + d.failDialogues.Count + d.successDialogues.Count == 0 && !d.isMail)
        {
            CreateLeaveButton();
        }

        if (!d.isMail)
        {
            // Both checks must pass for success. A message that has a title goes to the tablet as
            // a notification; one without a title is written into the chat as narrative through
            // the chat controller.
            if (charSheet.CheckStatRuleGroupBinding(d, EStatCheckType.Full) && charSheet.CheckContactRuleGroupBinding(d.contactCheckRuleGroupBindings))
            {
                isSuccess = true;
                if (d.successMessage.Trim() != string.Empty)
                {
                    if (d.successMessageTitle.Trim() != string.Empty)
                    {
                        TabletUIController.NectarTabletSpeak(ENotificationIcon.OS, d.successMessageTitle, d.successMessage, 4);
                    }
                    else
                    {
                        GetComponent<ChatUIController>().Narrative(d, true);
                    }
                }
                UIHelper.ScrollRectToBottom(ChatHistoryScrollRect);
            }
            else
            {
                isSuccess = false;

                if (d.failMessage.Trim() != string.Empty)
                {
                    if (d.failMessageTitle.Trim() != string.Empty)
                    {
                        TabletUIController.NectarTabletSpeak(ENotificationIcon.OS, d.failMessageTitle, d.failMessage, 4);
                    }
                    else
                    {
                        GetComponent<ChatUIController>().Narrative(d, false);
                    }
                }
                UIHelper.ScrollRectToBottom(ChatHistoryScrollRect);
                
            }

            // The increase list was cleared above, so only increases added by these checks are
            // reported.
            notificationUIController.CreateStatNotifications(charSheet.latestStatIncreases);

            // LogKeyDialogue is only called for key dialogues; when it returns true after tutorial
            // step 10, the notepad is opened, or refilled if it is already open.
            if (d.isKeyDialogue && currentCaseController.LogKeyDialogue(d))
            {
                if (tController.CurrentTutorialStep > 10)
                {
                    if (!GetComponent<ChatUIController>().notepadUIController.isOpen)
                    {
                    GetComponent<ChatUIController>().notepadUIController.Toggle();
                    }
                    else
                    {
                        GetComponent<ChatUIController>().notepadUIController.FillNotePad();
                    }
                    

                }
                UIHelper.ScrollRectToBottom(ChatHistoryScrollRect);
            }

            // Client lines apply their unlocks here; player lines apply theirs when their answer
            // button is clicked.
            if (chatType == EChatType.ClientDialogue)
            {
                currentCaseController.MarkAllowAndRestricts(d,1);
                CreateAnyUnlockedWitness(d);
                CreateAnyUnlockedArgument(d);
                CreateAnyUnlockedEvidence(d);
            }

            // Success or fail follow-ups are listed before the default ones, so with one success
            // follow-up and two default ones, key 1 fires the success answer and keys 2 and 3 the
            // defaults.
            if (isSuccess)
            {
                GetNextDialogueItem(d, "Success");
            }
            else
            {
                GetNextDialogueItem(d, "Fail");
            }
            GetNextDialogueItem(d, "Default");

            // A leave button is added when at least one answer button was made or a player line
            // was listed; if every follow-up came from another speaker, none is added here.
            if (createdAnswerCount > 0 || playerMustDoSomething)
            { 
                CreateLeaveButton(); 
            }
            else
            {
                Debug.Log("Created Answer Count: " + createdAnswerCount);
            }
            playerMustDoSomething = false;
        }
        else
        {
            GetNextDialogueItem(d, "Default");
        }

        // Before tutorial step 30 the last button in the list, the leave button when one was
        // added, is made unclickable.
        if(tController.CurrentTutorialStep < 30 && answerButtons.Count > 0)
        {
            answerButtons[answerButtons.Count-1].interactable = false;
        }
    }

    /// <summary>
    /// Adds one leave answer unless a listed button's answer text already contains the translated
    /// leave phrase. Clicking it disables every answer button, writes the phrase as the player's
    /// line and locks input. After 3 seconds it ends the call and opens contacts, and after 5
    /// seconds it unlocks input.
    /// </summary>
    void CreateLeaveButton()
    {
        Debug.Log("Creating Leave button");
        bool repeat = false;
        foreach(var item in answerButtons)
        {
            // Reads the second Text child of each button as its answer text.
            string textToCheck = item.GetComponentsInChildren<Text>()[1].text;
            Debug.Log("ButtonText:" + textToCheck);
            if (textToCheck.Contains(TranslationController.instance.GetTranslated("This is all I need for now. Thanks.")))
            {
                repeat = true;
                break;
            }
        }
        if (!repeat)
        {
			Button LeaveBtn = GetComponent<ChatUIController>().CreateAnswerItem(TranslationController.instance.GetTranslated("This is all I need for now. Thanks."), () =>
			{
				foreach(Button btn in answerButtons)
            {
                btn.interactable = false;
            }
			answerButtons[answerButtons.Count-1].interactable = false;
				GetComponent<ChatUIController>().CreateDialogueItem(charSheet.CharacterName, TranslationController.instance.GetTranslated("This is all I need for now. Thanks."), EChatType.AttorneyDialogue);
				IsLocked(true);
				Wait(3f, () =>
				{
					EndCall();
					PhoneUIController.OpenContacts();
                });
				Wait(5f, () =>
				{
					IsLocked(false);
                });
			});
            answerButtons.Add(LeaveBtn);

            // Up to tutorial step 38 the button stays in the list, but every runtime listener on
            // its click event is removed.
            if (tController.CurrentTutorialStep <= 38)
            {
                LeaveBtn.onClick.RemoveAllListeners();
            }

			
		}
	}

    /// <summary>
    /// Destroys the previous answer objects and resets the answer count, then writes a chat item to
    /// the chat or stores a mail item as new unread mail for the current case. Mail items are
    /// resolved at once through DialogueResults; chat items are not resolved here.
    /// </summary>
    public void CreateDialogue(DialogueItemEntity d, EChatType chatType)
    {
        UIHelper.DestroyChildsOf(AnswerParent);
        createdAnswerCount = 0;



        if (!d.isMail)
        {
            GetComponent<ChatUIController>().CreateDialogueItem(d, chatType);
        }
        else
        {
            MailEntity m = new MailEntity();
            m.caseName = currentCaseController.CurrentCaseFileName;
            m.entityUniqueID = d.uniqueName;
            m.isRead = false;
            // Arrival is the current game time plus mailTime minutes, formatted with invariant
            // culture; for example, 23:50 plus mailTime 20 becomes 00:10 on the next day.
            m.arrivedAt = mController.GetComponent<TimeManagement>().CurrentDate.AddMinutes(d.mailTime).ToString("MM/dd/yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture);
            mailController.AddNewMail(m);
        }

        UIHelper.ScrollRectToBottom(ChatHistoryScrollRect);
        if (d.isMail)
        {
            DialogueResults(d, chatType);
        }
    }

    /// <summary>
    /// Maps keys 1 to 9, on the top row or the keypad, to answerButtons[0] to [8] by invoking their
    /// click event. Only one key is handled per frame, checked from 1 upward, and a key with no
    /// matching button does nothing.
    /// </summary>
    void Update()
    {
		if (!locked || tController.CurrentTutorialStep > 44)
		{
			// This KeyInputs part prevents the game to be crashed when there is no Answer button present. (Example: Call to Defendant)
			try
			{
				if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
				{
					// With no tracked buttons, key 1 falls back to the first Button under
					// AnswerParent; when there is none, the out-of-range index is caught below.
					if (answerButtons.Count > 0)
					{
						answerButtons[0].GetComponent<Button>().onClick.Invoke();
					}
					else
					{
						AnswerParent.GetComponentsInChildren<Button>()[0].onClick.Invoke();
					}
				}
				else if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
				{
					if (answerButtons.Count > 1)
					{
						answerButtons[1].GetComponent<Button>().onClick.Invoke();
					}
				}
				else if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
				{
					if (answerButtons.Count > 2)
					{
						answerButtons[2].GetComponent<Button>().onClick.Invoke();
					}
				}
				else if (Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4))
				{
					if (answerButtons.Count > 3)
					{
						answerButtons[3].GetComponent<Button>().onClick.Invoke();
					}
				}
				else if (Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Keypad5))
				{
					if (answerButtons.Count > 4)
					{
						answerButtons[4].GetComponent<Button>().onClick.Invoke();
					}
				}
				else if (Input.GetKeyDown(KeyCode.Alpha6) || Input.GetKeyDown(KeyCode.Keypad6))
				{
					if (answerButtons.Count > 5)
					{
						answerButtons[5].GetComponent<Button>().onClick.Invoke();
					}
				}
				else if (Input.GetKeyDown(KeyCode.Alpha7) || Input.GetKeyDown(KeyCode.Keypad7))
				{
					if (answerButtons.Count > 6)
					{
						answerButtons[6].GetComponent<Button>().onClick.Invoke();
					}
				}
				else if (Input.GetKeyDown(KeyCode.Alpha8) || Input.GetKeyDown(KeyCode.Keypad8))
				{
					if (answerButtons.Count > 7)
					{
						answerButtons[7].GetComponent<Button>().onClick.Invoke();
					}
				}
				else if (Input.GetKeyDown(KeyCode.Alpha9) || Input.GetKeyDown(KeyCode.Keypad9))
				{
					if (answerButtons.Count > 8)
					{
						answerButtons[8].GetComponent<Button>().onClick.Invoke();
					}
				}
			}
            catch
            {
                Debug.Log("Button destroyed");
                // button destroyed
            }
		}

    }

    /// <summary>
    /// Lists follow-ups of one kind: "Success" and "Fail" pick those lists, and any other string
    /// picks the default list. Each id is looked up by uniqueName in the case dialogues.
    /// </summary>
    void GetNextDialogueItem(DialogueItemEntity d, string TypeDefaultSuccessFail)
    {
        charSheet.latestContactCheckPoints.Clear();
        charSheet.latestStatCheckPoints.Clear();
        charSheet.latestStatIncreases.Clear();
        List<string> currentList;

        if (TypeDefaultSuccessFail == "Success")
        {
            currentList = d.successDialogues;
        }
        else if (TypeDefaultSuccessFail == "Fail")
        {
            currentList = d.failDialogues;
        }
        else
        {
            currentList = d.defaultDialogues;
        }

        

        foreach (var item in currentList)
        {
            DialogueItemEntity currentDialogueItemEntity = currentCaseController.currentCaseEntity.Dialogues.Find(entity => entity.uniqueName == item);

            // A mail follow-up is queued and resolved at once, skipping every check below.
            if(currentDialogueItemEntity.isMail)
            {
                CreateDialogue(currentDialogueItemEntity, EChatType.ClientDialogue);
                continue;
            }

            // Another speaker's line is shown at once when its allow entry, if it has one, passes
            // and its restrict entry, if it has one, does not; a line with neither entry is shown
            // at once.
            if (currentDialogueItemEntity.characterName != "Player Character")
            {
                JSONAllow allow = currentCaseController.currentCaseAllows.allows.Find(x => x.SubjectName == currentDialogueItemEntity.uniqueName);
                JSONRestrict restrict = currentCaseController.currentCaseRestricts.restricts.Find(x => x.SubjectName == currentDialogueItemEntity.uniqueName);
                bool isAllowed = true;
                bool isRestricted = false;

                if (allow != null && !currentCaseController.IsAllowed(currentDialogueItemEntity))
                {
                    isAllowed = false;
                }
                if (restrict != null && currentCaseController.IsRestricted(currentDialogueItemEntity))
                {
                    isRestricted = true;
                }

                if (isAllowed && !isRestricted)
                {
                    CreateDialogue(currentDialogueItemEntity, EChatType.ClientDialogue);
                }
            }
            else
            {
                // A player line sets the flag whether or not its button is made below.
                playerMustDoSomething = true;
            }

            if(currentDialogueItemEntity.characterName == "Player Character")
            {
                // Player lines use only the min/max part of the stat check, plus the contact check
                // and the same allow and restrict rules, before they become answer buttons; a line
                // that fails the stat or contact check is hidden and only logged.
                if (charSheet.CheckStatRuleGroupBinding(currentDialogueItemEntity, EStatCheckType.OnlyMinMax) && charSheet.CheckContactRuleGroupBinding(currentDialogueItemEntity.contactCheckRuleGroupBindings))
                {
                    JSONAllow allow = currentCaseController.currentCaseAllows.allows.Find(x => x.SubjectName == currentDialogueItemEntity.uniqueName);
                    JSONRestrict restrict = currentCaseController.currentCaseRestricts.restricts.Find(x => x.SubjectName == currentDialogueItemEntity.uniqueName);
                    bool isAllowed = true;
                    bool isRestricted = false;

                    if (allow != null && !currentCaseController.IsAllowed(currentDialogueItemEntity))
                    {
                        isAllowed = false;
                    }
                    if (restrict != null && currentCaseController.IsRestricted(currentDialogueItemEntity))
                    {
                        isRestricted = true;
                    }

                    if (isAllowed && !isRestricted)
                    {
                        Button currentBtn;
                        // Unlocks run when the button is clicked, not when it is listed, and the
                        // line is then shown as the attorney's, which starts the next cycle.
                        currentBtn = GetComponent<ChatUIController>().CreateAnswerItem(currentDialogueItemEntity, () =>
                        {
                            currentCaseController.MarkAllowAndRestricts(currentDialogueItemEntity,1);
                            CreateAnyUnlockedWitness(currentDialogueItemEntity);
                            CreateAnyUnlockedArgument(currentDialogueItemEntity);
                            CreateAnyUnlockedEvidence(currentDialogueItemEntity);
                            CreateDialogue(currentDialogueItemEntity, EChatType.AttorneyDialogue);
                        });
                        answerButtons.Add(currentBtn);
                        createdAnswerCount++;
                        // The allow and restrict entries are marked with 0 as soon as the button
                        // is made, while a click later calls MarkAllowAndRestricts with 1.
                        if (allow != null)
                        {
                            currentCaseController.MarkDialoguesAllowed(currentDialogueItemEntity, 0);
                        }
                        if (restrict != null)
                        {
                            currentCaseController.MarkDialoguesRestricted(currentDialogueItemEntity, 0);
                        }
                    }
                }
                else
                {
                    Debug.Log("Dialogue " + currentDialogueItemEntity.dialogueTitle + " hidden because stat check failed");
                }
            }
		}
    }

    /// <summary>
    /// Announces each potential witness start that the case controller reports as unlocked, with
    /// the character's picture and name. It adds the character as a Witness contact when the
    /// contacts view is active, and during the early tutorial it chains further tablet messages.
    /// </summary>
    public void CreateAnyUnlockedWitness(DialogueItemEntity d, bool isCurrentCase = true)
    {
        // A false flag switches every lookup here to nextCaseController.
        CurrentCaseController caseController = isCurrentCase ? currentCaseController : nextCaseController;
        List<DialogueItemEntity> allPotentialWitnessDialogueStarts = caseController.GetAllPotentialWitnessDialogueStarts();
        if (allPotentialWitnessDialogueStarts != null && allPotentialWitnessDialogueStarts.Count > 0)
        {
            List<DialogueItemEntity> unlockedPotentialWitnessDialogues = caseController.GetUnlockedPotentialWitnessDialogues(allPotentialWitnessDialogueStarts);
			if (unlockedPotentialWitnessDialogues != null && unlockedPotentialWitnessDialogues.Count > 0)
            {  
                foreach (var unlockedWitness in unlockedPotentialWitnessDialogues)
                {
                    CharacterEntity newCharacter = caseController.currentCaseEntity.Characters.Find(x => x.characterName == unlockedWitness.characterName);

                    // If the found character is the player character, take the witness from its first default dialogue
                    if(newCharacter.characterName == "Player Character")
                    {
                        DialogueItemEntity realWitnessDialogue = caseController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == unlockedWitness.defaultDialogues[0]);
                        newCharacter = caseController.currentCaseEntity.Characters.Find(x => x.characterName == realWitnessDialogue.characterName);
                    }

                    TabletUIController.NectarTabletSpeak(ENotificationIcon.OS, "[image:'clientImages/" + newCharacter.characterPic + "']" + TranslationController.instance.GetTranslated("New Witness"), TranslationController.instance.GetTranslated("I discovered name %characterName% from your conversation. They appear to be a person of interest. I've added them to your contact list.",newCharacter.characterName), 4);

                    

                    // Create new contact
                    if (PhoneUIController.self.Contacts.gameObject.activeSelf)
                    {
                        PhoneUIController.self.CreateContact(newCharacter, TranslationController.instance.GetTranslated("Witness"), null);
                    }

                    // Up to tutorial step 38, input is locked and the typewriter's finish event is
                    // chained. When the announcement finishes, a witness explanation is spoken
                    // after 4 seconds, and when that finishes, Step39 runs after 3 seconds. Each
                    // link clears all finish listeners, so each step fires once.
                    if(tController.CurrentTutorialStep <= 38)
                    {
                        IsLocked(true);
                        TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(delegate
                        {
                            Wait(4f, () =>
                            {                               
                                    TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("Witnesses are like your minions in the battle for justice. You may extract new arguments and evidences from them or you can have them speak in court to sway the jury."), 4);
                                    
                                TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.RemoveAllListeners();
                                TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(delegate
                                {
                                    Wait(3f, () =>
                                    {
                                        tController.Step39();
                                        TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.RemoveAllListeners();
                                    });
                                });                                                                   
                            });
                        });
                    }

                }
            }
        }
    }

    /// <summary>
    /// Takes the case arguments whose uniqueName appears in d2.allows. Each one the controller
    /// reports as allowed and not yet in the case's arguments_found file is added there with its
    /// group, announced, and has its own allows and restricts marked with 1.
    /// </summary>
    public void CreateAnyUnlockedArgument(DialogueItemEntity d2, bool isCurrentCaseController = true)
    {
        CurrentCaseController caseController = isCurrentCaseController ? currentCaseController : nextCaseController;
        List<string> arguments = null;
        // When the file is missing, the list stays null and every allowed argument counts as new.
        if (IOHelper.FileExists(Globals.takenCasesDirectory, caseController.CurrentCaseFileName + "-arguments_found.txt", false, false))
        {
            arguments = TXTReader.GetAllKeys(Globals.takenCasesDirectory, caseController.CurrentCaseFileName + "-arguments_found.txt", ":");
        }

        List<DialogueItemEntity> allowedArguments = caseController.currentCaseEntity.Arguments.FindAll(x => d2.allows.Contains(x.uniqueName));

        if (allowedArguments.Count > 0)
        {
            foreach (var argument in allowedArguments)
            {
                if (caseController.IsAllowed(argument))
                {
                    bool repeat = false;

                    // The found list is read once before the loop, so entries added during this
                    // call are not in it.
                    if (arguments != null && arguments.Contains(argument.uniqueName))
                    {
                        repeat = true;
                    }
                    if (!repeat)
                    {
                        if (IOHelper.FileExists(Globals.takenCasesDirectory, caseController.CurrentCaseFileName + "-arguments_found.txt", false, true))
                        {
                            TXTReader.AddLineValue(Globals.takenCasesDirectory, caseController.CurrentCaseFileName + "-arguments_found.txt", argument.uniqueName, argument.ArgumentGroup.ToString(), ":");
							// Step 21 adds a hint to the announcement. Step 22 registers the
							// finish listener before speaking, so Step23 runs 2.5 seconds after
							// this message finishes typing and the listeners are then cleared.
							if (tController.CurrentTutorialStep == 21)
							{
								TabletUIController.NectarTabletSpeak(ENotificationIcon.Argument, TranslationController.instance.GetTranslated("Argument Extracted"), TranslationController.instance.GetTranslated("I have discovered an argument which fits Justice™ criterion. I'm filing it as '%dialogueTitle%'.",argument.dialogueTitle) +" "+ TranslationController.instance.GetTranslated("Strong arguments are important for your case. Go on. Choose highlighted answer."), 4);
							}
							else if(tController.CurrentTutorialStep == 22)
							{
								TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(delegate
								{
									Wait(2.5f, () =>
									{
										tController.Step23();
										TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.RemoveAllListeners();
									});
								});
								TabletUIController.NectarTabletSpeak(ENotificationIcon.Argument, TranslationController.instance.GetTranslated("Argument Extracted"), TranslationController.instance.GetTranslated("I have discovered an argument which fits Justice™ criterion. I'm filing it as '%dialogueTitle%'.",argument.dialogueTitle), 4);
							}
                            else
                            {
								TabletUIController.NectarTabletSpeak(ENotificationIcon.Argument, TranslationController.instance.GetTranslated("Argument Extracted"), TranslationController.instance.GetTranslated("I have discovered an argument which fits Justice™ criterion. I'm filing it as '%dialogueTitle%'.",argument.dialogueTitle), 4);
                            }

							// Only newly recorded arguments reach this line, so the marks are
							// applied once per file entry.
							caseController.MarkAllowAndRestricts(argument,1);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Follows the same steps as CreateAnyUnlockedArgument, but uses the case's evidences_found
    /// file with the value "1". Each new evidence is also written into the chat as an evidence
    /// item, and tutorial step 6 adds a hint message.
    /// </summary>
    public void CreateAnyUnlockedEvidence(DialogueItemEntity d2, bool isCurrentCaseController = true)
    {
        CurrentCaseController caseController = isCurrentCaseController ? currentCaseController : nextCaseController;
        List<string> evidences = null;
        if (IOHelper.FileExists(Globals.takenCasesDirectory, caseController.CurrentCaseFileName + "-evidences_found.txt", false, false))
        {
            evidences = TXTReader.GetAllKeys(Globals.takenCasesDirectory, caseController.CurrentCaseFileName + "-evidences_found.txt", ":");
        }

        List<DialogueItemEntity> allowedEvidences = caseController.currentCaseEntity.Evidences.FindAll(x => d2.allows.Contains(x.uniqueName));

        if (allowedEvidences.Count > 0)
        {
            foreach (var evidence in allowedEvidences)
            {
                if (caseController.IsAllowed(evidence))
                {
                    bool repeat = false;

                    if (evidences != null && evidences.Contains(evidence.uniqueName))
                    {
                        repeat = true;
                    }
                    if (!repeat)
                    {
                        if (IOHelper.FileExists(Globals.takenCasesDirectory, caseController.CurrentCaseFileName + "-evidences_found.txt", false, true))
                        {
                            TXTReader.AddLineValue(Globals.takenCasesDirectory, caseController.CurrentCaseFileName + "-evidences_found.txt", evidence.uniqueName, "1", ":");
                            GetComponent<ChatUIController>().CreateDialogueItem(evidence, EChatType.EvidenceDialogue);
							if (tController.CurrentTutorialStep == 6)
							{
								TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("I downloaded the documents. It can be used in the courtroom to boost your defense. Click the next highlighted question so we can learn more about the event."), 4);
							}

							caseController.MarkAllowAndRestricts(evidence,1);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds a map from stat name to outcome from the latest stat check points. Each key is split
    /// on '-' and its second part is the stat name; success keeps entries valued 1 and failure
    /// keeps entries valued 0, and only the first entry for each name is kept. For example, keys
    /// a-Logic=1 and b-Logic=0 with isSuccess true give {Logic: 1}.
    /// </summary>
    private Dictionary<string, int> ChooseIconSet(bool isSuccess) {
        Dictionary<string, int> statEntityList = new Dictionary<string, int>();
        if (isSuccess) {
            foreach (var item in charSheet.latestStatCheckPoints) {
                if (item.Value == 1) {
                    string[] splitter = new string[] { "-" };
                    // Empty parts are removed, so a key such as a--Logic still yields Logic as its
                    // second part.
                    string[] pair = item.Key.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
                    if (!statEntityList.ContainsKey(pair[1])) {
                            statEntityList.Add(pair[1], 1);
                    }
                }
            }
        } else {
            foreach (var item in charSheet.latestStatCheckPoints) {
                if (item.Value == 0) {
                    string[] splitter = new string[] { "-" };
                    string[] pair = item.Key.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
                     if (!statEntityList.ContainsKey(pair[1])) {
                            statEntityList.Add(pair[1], 0);
                    }
                }
            }
        } 

        return statEntityList;
    }
    
}
