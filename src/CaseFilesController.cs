/*
 * Builds and drives the case-file screen for the current case. OpenCaseFile rebuilds the brief
 * entry only when the case title changes, then GenerateEvidences adds one file entry per key in
 * the case's "-evidences_found.txt" that has no entry yet. Clicking an entry calls OpenEvidence,
 * which shows it in a panel and, on the first open, runs the three CreateAnyUnlocked* methods
 * after a 1-second Wait. Those methods append newly unlocked arguments and evidences to the
 * per-case text files and announce witnesses, arguments and evidences on the tablet. Evidence keys
 * written there become file entries on a later GenerateEvidences call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;
using System;
using ELVAVAN;

public class CaseFilesController : MonoBehaviourWait
{
	public MainController mController;
	public CurrentCaseController currentCaseController;
	public NavUIController navUIController;
	public TutorialController tController;

	public Image ClientImage;
	public Text ClientName;
	public Text CaseBrief;
	public Text RemainingTimeTitle;
	public Text RemainingTime;
	public Text ClientMessage;
	public Text CaseTitle;
	public Text EvidenceTitle;
	public Text EvidenceDescription;
	public Image EvidenceImage;
	public Button EvidenceCloseButton;
	public Button SkipButton;
	public GameObject SkipMenu;
	public CurrentCaseController nextCaseController;
	public AnimController caseAnimController;

	/// <summary>
	/// True while the evidence panel counts as open. OpenEvidence sets it and CloseEvidence clears
	/// it, so the open animation and the unlock checks run once per open rather than on every
	/// evidence switch.
	/// </summary>
	private bool isEvidenceOpen;

	//File Section
	public GameObject filePrefab;
	public Transform fileContentParent;
	/// <summary>
	/// Maps evidence unique names to their file entries. It keeps GenerateEvidences from creating a
	/// second entry for a key it has already shown, and it is cleared only when OpenCaseFile
	/// rebuilds the list for a different case.
	/// </summary>
	public Dictionary<string, GameObject> EvidenceFiles;

	private void Start()
	{
		if (EvidenceFiles == null)
		{
			EvidenceFiles = new Dictionary<string, GameObject>();
		}
	}
    
    /// <summary>
    /// Reports whether the current case is one the player has already finished, by comparing the
    /// case number with the FinishedCase value in the app config file.
    /// </summary>
    public bool IsPrevCase() 
    {
        // Only the fifth character of the file name is read, so "case2" gives 2. A non-digit
        // leaves currentCaseNum at 0, because TryParse sets its out value to 0 on failure.
        var tmpCaseNum = currentCaseController.CurrentCaseFileName[4].ToString();
        var currentCaseNum = -1;
        int.TryParse(tmpCaseNum, out currentCaseNum);

        var tmpFinished = TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "FinishedCase", ":");
        var finishedCase = -1;
        int.TryParse(tmpFinished, out finishedCase);

        // A FinishedCase of 3 makes case1 a previous case (1 < 3) and case3 a current one. A
        // missing or unparsable value gives 0, so no case counts as previous.
        if(currentCaseNum < finishedCase) 
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Refreshes the case-file screen for the current case and switches to screen index 3. The
    /// remaining time and new evidence entries are refreshed on every call, even when the rest is
    /// kept.
    /// </summary>
    public void OpenCaseFile() 
	{
        var isPrev = IsPrevCase();

		isEvidenceOpen = false;
		string CaseTitleText = currentCaseController.currentCaseEntity.CaseName;
		int cCaseNum = -1;
		string CaseFileName = currentCaseController.CurrentCaseFileName;
		int.TryParse(CaseFileName[4].ToString(), out cCaseNum);
		Debug.Log("CASE FILE NAME: " + CaseFileName);
		// The title test decides whether this is a different case. If the title already contains
		// the case name, the existing entries, brief and client data are left in place, and only
		// evidences added since the last call are appended.
		if (!CaseTitle.text.Contains(CaseTitleText))
		{
			UIHelper.DestroyChildsOf(fileContentParent);
			EvidenceFiles.Clear();
			CaseTitle.text = "\n" + CaseTitleText + "\n";
			ClientImage.sprite = currentCaseController.ClientSprite;
			ClientName.text = currentCaseController.ClientName;
            
            if(!isPrev) {
                CaseBrief.text = "\n" + currentCaseController.currentCaseEntity.Brief + "\n";
            }
            else {
                // For a finished case, the brief is extended with the good-will text of the stored
                // "Case<n>Result" outcome. A missing or unparsable result parses to 0 and selects
                // CaseResults[0].
                var tmpResult = TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "Case" + cCaseNum + "Result", ":");
                var caseResult = -1;
                int.TryParse(tmpResult, out caseResult);
                
                // The TextShuffler is disabled while the brief text is replaced and enabled again
                // afterwards.
                var textShuffler = CaseBrief.GetComponent<TextShuffler>();
                textShuffler.enabled = false;

                CaseBrief.text = "\n" + currentCaseController.currentCaseEntity.Brief + "\n\n" + currentCaseController.currentCaseEntity.CaseResults[caseResult].GoodWillDescription + "\n\n";

                textShuffler.enabled = true;
            }

			ClientMessage.text = currentCaseController.GetCaseMail().dialogueDescription;
            
            var caseBrief = TranslationController.instance.GetTranslated("case_brief");
			// The brief entry is created first, so it sits before the evidence entries under
			// fileContentParent. Clicking it opens the overlay over 1.5 seconds, then closes it in
			// 0.25 seconds and activates this case's cinematic. The stinger plays at click time,
			// not after the overlay.
			CreateFile(caseBrief, ".MOV", () => {
				MainController.UberOverlayTweenOpen(1.5f, () => {
					MainController.UberOverlayTweenClose(0.25f, null);
					GetCurrentCaseCinematic().SetActive(true);
				});

                StingerController.PlayRandomStinger();
			});
		}
		else 
        {
			Debug.Log("CaseTitleText:" + CaseTitleText);
			Debug.Log("CaseTitleContain:" + CaseTitle.text);
		}

		UpdateRemainingTimeText();
		GenerateEvidences();
        
		navUIController.SetCurrentScreen(3);
	}

    /// <summary>
    /// Plays the skip menu's "Close" animation, but only when the menu is active.
    /// </summary>
    public void CloseSkipMenu() 
    {
        if(SkipMenu.activeSelf) {
            var animController = SkipMenu.GetComponent<AnimController>();
            animController.PlayAnim("Close");
        }
    }

	public void UpdateRemainingTimeText()
	{
		RemainingTime.text = "\n" + currentCaseController.GetRemainingTime();
	}

	public void LockFile(string fileName)
	{
		FileLocked(fileName);
	}

	public void UnlockFile(string fileName) 
	 {
		 FileLocked(fileName, false);
	 }

	/// <summary>
	/// Sets interactable to the opposite of state on every child of fileContentParent whose
	/// GameObject name equals fileName, so entries that share a name are locked or unlocked
	/// together. state true locks them.
	/// </summary>
	public void FileLocked(string fileName, bool state = true) 
	{
		foreach (Transform child in fileContentParent)
		{
			if (child.name == fileName)
			{
				child.GetComponent<Button>().interactable = !state;
			}
		}
	}

	/// <summary>
	/// Instantiates one file entry under fileContentParent and names the GameObject after fileName,
	/// which is the name FileLocked matches on. The prefab must hold at least two Text components:
	/// the first gets the name and the second the type, and inactive ones are included in the
	/// search.
	/// </summary>
	public GameObject CreateFile(string fileName, string fileType, Action buttonAction)
	{
		GameObject fileObj = Instantiate(filePrefab, fileContentParent);
		fileObj.name = fileName;
		Text[] texts = fileObj.transform.GetComponentsInChildren<Text>(true);

		texts[0].text = fileName;
		texts[1].text = fileType;

		fileObj.GetComponent<Button>().onClick.AddListener(() => buttonAction());

		// Before tutorial step 42, each new entry is created locked. Because the object is already
		// parented, FileLocked finds it, along with any earlier sibling of the same name.
		if (tController.CurrentTutorialStep < 42) 
		{
			FileLocked(fileName, true);
		}

		return fileObj;
	}

	/// <summary>
	/// Adds a file entry for each found evidence that has none yet. The display name and type come
	/// from the image file name quoted in the evidence description.
	/// </summary>
	public void GenerateEvidences()
	{

		if (IOHelper.FileExists(Globals.takenCasesDirectory, currentCaseController.CurrentCaseFileName + "-evidences_found.txt", false))
		{
			foreach (string evidenceUnique in TXTReader.GetAllKeys(Globals.takenCasesDirectory, currentCaseController.CurrentCaseFileName + "-evidences_found.txt", ":"))
			{
				if (!EvidenceFiles.ContainsKey(evidenceUnique))
				{
					DialogueItemEntity currentArgument = currentCaseController.currentCaseEntity.Evidences.Find(x => x.uniqueName == evidenceUnique);
					Debug.Log(currentArgument.uniqueName);
					// Takes the text between the first pair of single quotes. For a description
					// holding 'docs/report-pdf.png', imagePath is "docs/report-pdf.png" and
					// imageName2 is "report-pdf.png".
					string imagePath = currentArgument.dialogueDescription.Split('\'')[1];
					System.Array imageName1 = imagePath.Split('/');
					string imageName2 = imageName1.GetValue(imageName1.Length - 1).ToString();
					string imageType = imageName2.Split('.')[1];
					// Removes "-" plus the last dash-separated part of the name before the first
					// dot. "report-pdf.png" becomes "report.png", and fileType is "pdf".
					string fileName = imageName2.Replace("-" + imageName2.Split('.')[0].Split('-')[(imageName2.Split('.')[0].Split('-').Length - 1)], String.Empty);
					string fileType = imageName2.Split('.')[0].Split('-')[(imageName2.Split('.')[0].Split('-').Length - 1)];

					// With the example above, the entry is created as "report" with type ".PDF".
					// Clicking it opens this evidence entity.
					GameObject EvidenceFile = CreateFile(fileName.Split('.')[0], "." + fileType.ToUpper(), () => OpenEvidence(currentArgument));
					EvidenceFiles.Add(evidenceUnique, EvidenceFile);

					// Hover at 2 seconds and unhover at 2.5 seconds briefly highlight the newly
					// added entry.
					Wait(2f, () =>
					{
						EvidenceFile.GetComponent<HoverTween>().Hover();
					});
					Wait(2.5f, () =>
					{
						EvidenceFile.GetComponent<HoverTween>().UnHover();
					});
				}
			}
		}
	}

	/// <summary>
	/// Announces each unlocked potential witness of the current case or the next case, and adds
	/// them as a contact when the phone's contact list is showing.
	/// </summary>
	public void CreateAnyUnlockedWitness(DialogueItemEntity d, bool isCurrentCase = true)
	{
		var targetController = isCurrentCase ? currentCaseController : nextCaseController;

		List<DialogueItemEntity> potentialWitnesses = targetController.GetAllPotentialWitnessDialogueStarts();
		if (potentialWitnesses != null && potentialWitnesses.Count > 0)
		{
			List<DialogueItemEntity> unlockedWitnesses = targetController.GetUnlockedPotentialWitnessDialogues(potentialWitnesses);
			if (unlockedWitnesses != null && unlockedWitnesses.Count > 0)
			{
				foreach (DialogueItemEntity unlockedWitness in unlockedWitnesses)
				{
					CharacterEntity currentCharacter = targetController.currentCaseEntity.Characters.Find(x => x.characterName == unlockedWitness.characterName);
					// When the unlocking dialogue belongs to the player character, the witness
					// shown is the speaker of that dialogue's first default dialogue.
					if (currentCharacter.characterName == "Player Character")
					{
						DialogueItemEntity realWitnessDialogue = targetController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == unlockedWitness.defaultDialogues[0]);
						currentCharacter = targetController.currentCaseEntity.Characters.Find(x => x.characterName == realWitnessDialogue.characterName);
					}
					TabletUIController.NectarTabletSpeak(ENotificationIcon.OS, "[image:'clientImages/" + currentCharacter.characterPic + "']" + TranslationController.instance.GetTranslated("New Witness"), TranslationController.instance.GetTranslated("I discovered name %characterName% from your conversation. They appear to be a person of interest. I've added them to your contact list.",new string[]{currentCharacter.characterName}), 4f);

					if (PhoneUIController.self.Contacts.gameObject.activeSelf)
					{
						PhoneUIController.self.CreateContact(currentCharacter, TranslationController.instance.GetTranslated("Witness"));
					}

					// Up to tutorial step 38, listeners are chained on the tablet's
					// writing-finished event. When the witness message finishes, a 4-second wait
					// speaks the explanation. The listeners are cleared before the next one is
					// added, so Step39 fires 3 seconds after the explanation finishes rather than
					// after the first message.
					if (tController.CurrentTutorialStep <= 38) 
					{
						TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(() => {
							Wait(4f, () => {
								TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("Witnesses are like your minions in the battle for justice. You may extract new arguments and evidences from them or you can have them speak in court to sway the jury."), 4f);
								TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.RemoveAllListeners();

								TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(() => {
									Wait(3f, () => {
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
	/// Records each argument named in d2.allows that the target controller allows and that is not
	/// yet in "-arguments_found.txt". Each line is written as uniqueName:ArgumentGroup, and the
	/// argument is then announced and marked.
	/// </summary>
	public void CreateAnyUnlockedArgument(DialogueItemEntity d2, bool isCurrentCaseController = true)
	{
		var targetController = isCurrentCaseController ? currentCaseController : nextCaseController;

		// The keys are read once before the loop, so this list is a snapshot of the file at the
		// start of the call.
		List<string> FoundArguments = null;
		if (IOHelper.FileExists(Globals.takenCasesDirectory, targetController.CurrentCaseFileName + "-arguments_found.txt", false))
		{
			FoundArguments = TXTReader.GetAllKeys(Globals.takenCasesDirectory, targetController.CurrentCaseFileName + "-arguments_found.txt", ":");
		}

		List<DialogueItemEntity> FoundArgumentEntities = targetController.currentCaseEntity.Arguments.FindAll(x => d2.allows.Contains(x.uniqueName));
		if (FoundArgumentEntities.Count > 0)
		{
			foreach (DialogueItemEntity entity in FoundArgumentEntities)
			{
				if (targetController.IsAllowed(entity))
				{
					bool entityAdded = false;
					if (FoundArguments != null)
					{
						if (FoundArguments.Contains(entity.uniqueName))
						{
							entityAdded = true;
						}
					}

					if (!entityAdded)
					{
						// The second existence check, with its extra flag set, must pass before
						// the line is written and the argument is announced.
						if (IOHelper.FileExists(Globals.takenCasesDirectory, targetController.CurrentCaseFileName + "-arguments_found.txt", false, true))
						{
							TXTReader.AddLineValue(Globals.takenCasesDirectory, targetController.CurrentCaseFileName + "-arguments_found.txt", entity.uniqueName, entity.ArgumentGroup.ToString(), ":");

							if (tController.CurrentTutorialStep == 21)
							{
								TabletUIController.NectarTabletSpeak(ENotificationIcon.Argument, TranslationController.instance.GetTranslated("Argument Extracted"), TranslationController.instance.GetTranslated("I have discovered an argument which fits Justice™ criterion. I'm filing it as '%dialogueTitle%'.", new string[]{entity.dialogueTitle}) + " " + TranslationController.instance.GetTranslated("Strong arguments are important for your case. Go on. Choose highlighted answer."), 4f);
							}
							else if (tController.CurrentTutorialStep == 22) 
							{
								// At step 22, the listener is attached before speaking so that
								// Step23 runs 2.5 seconds after this message finishes typing. It
								// then clears the event's listeners.
								TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(() => {
									Wait(2.5f, () => {
										tController.Step23();
										TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.RemoveAllListeners();
									});
								});

								TabletUIController.NectarTabletSpeak(ENotificationIcon.Argument, TranslationController.instance.GetTranslated("Argument Extracted"), TranslationController.instance.GetTranslated("I have discovered an argument which fits Justice™ criterion. I'm filing it as '%dialogueTitle%'.", new string[]{entity.dialogueTitle}), 4f);
							}
							else
							{
								TabletUIController.NectarTabletSpeak(ENotificationIcon.Argument, TranslationController.instance.GetTranslated("Argument Extracted"), TranslationController.instance.GetTranslated("I have discovered an argument which fits Justice™ criterion. I'm filing it as '%dialogueTitle%'.", new string[]{entity.dialogueTitle}), 4f);
							}


							// Marked with 1 after the write.
							targetController.MarkAllowAndRestricts(entity, 1, false);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Works like CreateAnyUnlockedArgument but for evidences. It writes uniqueName:1 to
	/// "-evidences_found.txt" and adds an evidence item to the ChatUIController on this GameObject.
	/// The next GenerateEvidences call turns these keys into file entries.
	/// </summary>
	public void CreateAnyUnlockedEvidence(DialogueItemEntity d2, bool isCurrentCaseController = true)
	{
		var targetController = isCurrentCaseController ? currentCaseController : nextCaseController;

		List<string> FoundEvidences = null;
		if (IOHelper.FileExists(Globals.takenCasesDirectory, targetController.CurrentCaseFileName + "-evidences_found.txt", false))
		{
			FoundEvidences = TXTReader.GetAllKeys(Globals.takenCasesDirectory, targetController.CurrentCaseFileName + "-evidences_found.txt", ":");
		}

		List<DialogueItemEntity> FoundEvidenceEntities = targetController.currentCaseEntity.Evidences.FindAll(x => d2.allows.Contains(x.uniqueName));
		if (FoundEvidenceEntities.Count > 0)
		{
			foreach (DialogueItemEntity entity in FoundEvidenceEntities)
			{
				if (targetController.IsAllowed(entity))
				{
					bool entityAdded = false;
					if (FoundEvidences != null)
					{
						if (FoundEvidences.Contains(entity.uniqueName))
						{
							entityAdded = true;
						}
					}

					if (!entityAdded)
					{
						if (IOHelper.FileExists(Globals.takenCasesDirectory, targetController.CurrentCaseFileName + "-evidences_found.txt", false, true))
						{
							TXTReader.AddLineValue(Globals.takenCasesDirectory, targetController.CurrentCaseFileName + "-evidences_found.txt", entity.uniqueName, "1", ":");

							GetComponent<ChatUIController>().CreateDialogueItem(entity, EChatType.EvidenceDialogue);

							if (tController.CurrentTutorialStep == 6)
							{
								TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("I downloaded the documents. It can be used in the courtroom to boost your defense. Click the next highlighted question so we can learn more about the event."), 4f);
							}


							targetController.MarkAllowAndRestricts(entity, 1, false);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Loads the evidence image from the quoted path under StreamingAssets and fills the panel.
	/// </summary>
	public void OpenEvidence(DialogueItemEntity d)
	{
		string imagePath = d.dialogueDescription.Split('\'')[1];
		EvidenceImage.sprite = Image2SpriteHelper.LoadNewSprite(Path.Combine(Application.streamingAssetsPath, imagePath));
		EvidenceImage.preserveAspect = true;
		EvidenceTitle.text = d.dialogueTitle;
		EvidenceDescription.text = DialogueFormatHelper.FormatEvidenceText(d.dialogueDescription);
        
        // Only the first open plays the animation and sound and, after a 1-second Wait, runs the
        // witness, argument and evidence unlock checks. Switching evidences while the panel is
        // open only replaces its contents.
        if(!isEvidenceOpen) {
            caseAnimController.PlayAnim("OpenEvidence");
            PanelToggleSoundsController.OpenPanelSound();
            isEvidenceOpen = true;
            Wait(1f, () => {
                CreateAnyUnlockedWitness(d);
                CreateAnyUnlockedArgument(d);
                CreateAnyUnlockedEvidence(d);
            });
        }

        // The title is set again 2 seconds later, as a delayed rewrite of the same value.
        Wait(2f, () => {
			EvidenceTitle.text = d.dialogueTitle;
        });
    }
    
	/// <summary>
	/// Clears isEvidenceOpen, so the next OpenEvidence animates again and reruns the unlock checks.
	/// </summary>
	public void CloseEvidence() 
	{
        caseAnimController.PlayAnim("CloseEvidence");
		PanelToggleSoundsController.ClosePanelSound();
		isEvidenceOpen = false;
        
    }

	/// <summary>
	/// Maps "case0" to "case3" onto caseCinematics entries 0 to 3. Any other file name returns
	/// null.
	/// </summary>
	public GameObject GetCurrentCaseCinematic()
	{
		switch (currentCaseController.CurrentCaseFileName)
		{
			case "case0":
				return mController.caseCinematics[0];
			case "case1":
				return mController.caseCinematics[1];
			case "case2":
				return mController.caseCinematics[2];
			case "case3":
				return mController.caseCinematics[3];

			default:
				return null;
		}
	}
}
