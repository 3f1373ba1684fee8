/*
 * Runs the screen shown after a case ends: it plays the case's closing story, lets the player pick
 * one of four contact kinds to level up, then closes the case and starts the next one. Instantiate
 * opens the screen and works out the next case name. SelectButton and SelectText show the chosen
 * contact's localized name, portrait and story lines, and SetStats stages new stat values.
 * EndCaseButton updates the finished-case counter in the config file and applies the chosen
 * contact and staged stats to a CharacterSheet. After a fade it advances game time, mails the next
 * case and copies the config folder.
 */
using UnityEngine;
using ELVAVAN;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.Events;
using UnityEngine.Audio;
using System.IO;

/// <summary>
/// Each contact kind has parallel arrays: one story array per language, one name array per
/// language, and one sprite array. Names and sprites are indexed by the player's current count for
/// that kind, and stories by the new level minus one.
/// </summary>
public class ContactsLevelUpUIController : MonoBehaviourWait {
    /// <summary>
    /// Static, so other code can check it without a reference. Instantiate sets it to true, and the
    /// fade callback in EndCaseButton sets it back to false.
    /// </summary>
    public static bool isContactsLevelUpOpen = false;

    public TutorialController tController;
    public MailController mailController;
    public CurrentCaseController currentCaseController;
    public ContactsLevelUpTweenController contactsLevelUpTweenController;
    public CallPanelUIController callPanelUIController;
    public CaseFilesController caseFilesController;
    public NotepadUIController notepadUIController;
    public PhoneUIController phoneUIController;

    public GameObject EndOfStoryContainer;
    public GameObject EndOfStoryOptions;
    public Button[] OptionButtons;
    public Text EndOfStoryText;
    public Text NewStoryText;
    /// <summary>
    /// Receives the next case's file name in Instantiate. PassTimeAndStartNewCase later asks it for
    /// that case's mail.
    /// </summary>
    public CurrentCaseController nextCaseController;

    public EndOfDemoController endOfDemoController;

    public GameObject CourtroomLoadingObj;
    public GameObject CourtroomObj;
    public GameObject CaseResultsObj;

    public NavUIController navUIController;

    /// <summary>
    /// -1 means no contact is chosen, and ResetLevelUpUI restores that value. EndCaseButton maps 0
    /// to 3 onto academic, bureaucrat, elite and underworld; any other value raises no contact.
    /// </summary>
    public int selectedContact = -1;

    /// <summary>
    /// Staged by SetStats and written into the sheet by EndCaseButton. Until SetStats is called
    /// they hold whatever values were last set.
    /// </summary>
    public float newIntVal, newPercVal, newCharVal, newEndVal;

    [TextArea()] public string[] AcademicStory;
    [TextArea()] public string[] AcademicStoryCH;
    [TextArea()] public string[] AcademicStoryJP;
    [TextArea()] public string[] AcademicStoryTR;
    public string[] AcademicContactNames;
    public string[] AcademicContactNamesCH;
    public string[] AcademicContactNamesJP;
    public string[] AcademicContactNamesTR;
    public Sprite[] AcademicContacts;

    [TextArea()] public string[] BureaucratStory;
    [TextArea()] public string[] BureaucratStoryCH;
    [TextArea()] public string[] BureaucratStoryJP;
    [TextArea()] public string[] BureaucratStoryTR;
    public string[] BureaucratContactNames;
    public string[] BureaucratContactNamesCH;
    public string[] BureaucratContactNamesJP;
    public string[] BureaucratContactNamesTR;
    public Sprite[] BureaucratContacts;

    [TextArea()] public string[] EliteStory;
    [TextArea()] public string[] EliteStoryCH;
    [TextArea()] public string[] EliteStoryJP;
    [TextArea()] public string[] EliteStoryTR;
    public string[] EliteContactNames;
    public string[] EliteContactNamesCH;
    public string[] EliteContactNamesJP;
    public string[] EliteContactNamesTR;
    public Sprite[] EliteContacts;

    [TextArea()] public string[] UnderworldStory;
    [TextArea()] public string[] UnderworldStoryCH;
    [TextArea()] public string[] UnderworldStoryJP;
    [TextArea()] public string[] UnderworldStoryTR;
    public string[] UnderworldContactNames;
    public string[] UnderworldContactNamesCH;
    public string[] UnderworldContactNamesJP;
    public string[] UnderworldContactNamesTR;
    public Sprite[] UnderworldContacts;

    public GameObject ContactStoryResult;
    public Image RevealingContactImage;
    public Image ContactImg;
    public Text ContactName;
    public Text ContactTitle;

    public Color hoverNormal;
    public Color hoverHighlighted;
    public Color hoverSelected;

    public Color realUnhoverColor;

    public GameObject ContactsLevelUpUIGameObject;

    public GameObject AbilityTree;
    public GameObject TabletRenderMask;
    public GameObject PhoneRenderMask;


    /// <summary>
    /// Puts the screen back into its closed state: nothing selected, contact image and overlay
    /// fully transparent, and story panels hidden. Clearing the end-of-story writer's listeners
    /// matters because Instantiate adds a new one on each open; without this reset, the options
    /// reveal would run once per earlier open.
    /// </summary>
    public void ResetLevelUpUI () {
        selectedContact = -1;
        ContactImg.color = new Color(1, 1, 1, 0);
        EndOfStoryText.color = new Color(1, 1, 1, 1);
        EndOfStoryContainer.gameObject.SetActive(false);
        EndOfStoryText.GetComponent<TypeWriterClassic>().OnWritingFinished.RemoveAllListeners();
        EndOfStoryOptions.gameObject.SetActive(false);
        ContactsLevelUpUIGameObject.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        ContactsLevelUpUIGameObject.gameObject.SetActive(false);
        EndOfStoryText.text = string.Empty;

    }

    public void Instantiate () {
        // Set before anything else, so the open flag is already true while the tweens below run.
        isContactsLevelUpOpen = true;


        TabletRenderMask.SetActive(false);
        PhoneRenderMask.SetActive(false);

        SongHandler.PlayTheme();

       


        int i = -1;
        // Only the character at index 4 of the current case name is parsed. For "case1" it gives i
        // = 1, and the next case becomes "case2". If that character is not a digit, TryParse
        // leaves i at 0, so the next name is "case1".
        int.TryParse(currentCaseController.CurrentCaseFileName[4].ToString(), out i);
        nextCaseController.CurrentCaseFileName = "case" + (i + 1).ToString();
        // Everything inside runs only when the intro tween reports completion. The story text is
        // filled after the container is visible.
        contactsLevelUpTweenController.InstantiateTween(() => {
            EndOfStoryContainer.gameObject.SetActive(true);

            // The writer component is switched off while its text is replaced and switched back on
            // afterward.
            EndOfStoryText.GetComponent<TypeWriterClassic>().enabled = false;
            EndOfStoryText.text = currentCaseController.currentCaseEntity.EndOfStory;
            EndOfStoryText.GetComponent<TypeWriterClassic>().enabled = true;
            // When the end-of-story text finishes writing, the contact option buttons appear and
            // the ability tree is hidden.
            EndOfStoryText.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(() => {
                EndOfStoryOptions.gameObject.SetActive(true);
                contactsLevelUpTweenController.ButtonsRevealTween();
                AbilityTree.SetActive(false);
            });
            EndOfStoryText.GetComponent<TypeWriterClassic>().enabled = true;
        });


    }

    /// <summary>
    /// The parameters are not in the field order. The endurance value is later stored as Vigor, and
    /// perception as Perception.
    /// </summary>
    public void SetStats(float newIntel, float newChar, float newEndurance, float newPerception) {
        newIntVal = newIntel;
        newCharVal = newChar;
        newEndVal = newEndurance;
        newPercVal = newPerception;
    }


    /// <summary>
    /// Returns the contact's name in the selected language. Any language other than ch, jp or tr
    /// uses the English array. An unrecognized type gives an empty string. The index must be within
    /// the matching array, or array indexing throws.
    /// </summary>
    public string SelectedContactName(string type, int index) {

        if (type == "academic") {

            if (TranslationController.selectedLanguage == Language.en) {
                return AcademicContactNames[index];

            } else if (TranslationController.selectedLanguage == Language.ch) {
                return AcademicContactNamesCH[index];

            } else if (TranslationController.selectedLanguage == Language.jp) {
                return AcademicContactNamesJP[index];

            } else if (TranslationController.selectedLanguage == Language.tr) {
                return AcademicContactNamesTR[index];

            } else {
                return AcademicContactNames[index];

            }


        } else if (type == "bureaucrat") {

            if (TranslationController.selectedLanguage == Language.en) {
                return BureaucratContactNames[index];

            } else if (TranslationController.selectedLanguage == Language.ch) {
                return BureaucratContactNamesCH[index];

            } else if (TranslationController.selectedLanguage == Language.jp) {
                return BureaucratContactNamesJP[index];

            } else if (TranslationController.selectedLanguage == Language.tr) {
                return BureaucratContactNamesTR[index];

            } else {
                return BureaucratContactNames[index];

            }


        } else if (type == "elite") {

            if (TranslationController.selectedLanguage == Language.en) {
                return EliteContactNames[index];

            } else if (TranslationController.selectedLanguage == Language.ch) {
                return EliteContactNamesCH[index];

            } else if (TranslationController.selectedLanguage == Language.jp) {
                return EliteContactNamesJP[index];

            } else if (TranslationController.selectedLanguage == Language.tr) {
                return EliteContactNamesTR[index];

            } else {
                return EliteContactNames[index];

            }


        } else if (type == "underworld") {

            if (TranslationController.selectedLanguage == Language.en) {
                return UnderworldContactNames[index];

            } else if (TranslationController.selectedLanguage == Language.ch) {
                return UnderworldContactNamesCH[index];

            } else if (TranslationController.selectedLanguage == Language.jp) {
                return UnderworldContactNamesJP[index];

            } else if (TranslationController.selectedLanguage == Language.tr) {
                return UnderworldContactNamesTR[index];

            } else {
                return UnderworldContactNames[index];

            }
        } else {
            return string.Empty;
        }
    }

    /// <summary>
    /// Picks the story array for a contact kind in the same way as SelectedContactName. An
    /// unrecognized type returns null instead of an empty array.
    /// </summary>
    public string[] ChoosenStoryArray(string type) {

        if (type == "academic") {

            if (TranslationController.selectedLanguage == Language.en) {
                return AcademicStory;

            } else if (TranslationController.selectedLanguage == Language.ch) {
                return AcademicStoryCH;

            } else if (TranslationController.selectedLanguage == Language.jp) {
                return AcademicStoryJP;

            } else if (TranslationController.selectedLanguage == Language.tr) {
                return AcademicStoryTR;

            } else {
                return AcademicStory;

            }


        } else if (type == "bureaucrat") {

            if (TranslationController.selectedLanguage == Language.en) {
                return BureaucratStory;

            } else if (TranslationController.selectedLanguage == Language.ch) {
                return BureaucratStoryCH;

            } else if (TranslationController.selectedLanguage == Language.jp) {
                return BureaucratStoryJP;

            } else if (TranslationController.selectedLanguage == Language.tr) {
                return BureaucratStoryTR;

            } else {
                return BureaucratStory;

            }


        } else if (type == "elite") {

            if (TranslationController.selectedLanguage == Language.en) {
                return EliteStory;

            } else if (TranslationController.selectedLanguage == Language.ch) {
                return EliteStoryCH;

            } else if (TranslationController.selectedLanguage == Language.jp) {
                return EliteStoryJP;

            } else if (TranslationController.selectedLanguage == Language.tr) {
                return EliteStoryTR;

            } else {
                return EliteStory;

            }


        } else if (type == "underworld") {

            if (TranslationController.selectedLanguage == Language.en) {
                return UnderworldStory;

            } else if (TranslationController.selectedLanguage == Language.ch) {
                return UnderworldStoryCH;

            } else if (TranslationController.selectedLanguage == Language.jp) {
                return UnderworldStoryJP;

            } else if (TranslationController.selectedLanguage == Language.tr) {
                return UnderworldStoryTR;

            } else {
                return UnderworldStory;

            }
        } else {
            return null;

        }
    }

    /// <summary>
    /// buttonIndex 0 to 3 stand for academic, bureaucrat, elite and underworld. The sheet is loaded
    /// fresh from local data, and here it is only read, never changed. The current count picks the
    /// name and sprite, and count + 1 is the level passed to SelectText. For example, with
    /// sheet.Academics = 2, button 0 shows AcademicContactNames[2] and AcademicContacts[2] and
    /// passes level 3.
    /// </summary>
    public void SelectButton(int buttonIndex) {

        CharacterSheet sheet = new CharacterSheet();
        sheet.FillFromLocal();

        contactsLevelUpTweenController.ButtonSelectedTween(buttonIndex);

        string selectedContactName = string.Empty;
        string selectedContactTitle = string.Empty;
        Sprite selectedContactSprite = null;
        string[] selectedContactStringArray = null;
        int level = 0;
        if (buttonIndex == 0) {
            selectedContactName = SelectedContactName("academic", sheet.Academics);
            selectedContactTitle = TranslationController.instance.GetTranslated("Academic");
            selectedContactSprite = AcademicContacts[sheet.Academics];
            selectedContactStringArray = ChoosenStoryArray("academic");
            level = sheet.Academics + 1;
        }

        if (buttonIndex == 1) {
            selectedContactName = SelectedContactName("bureaucrat", sheet.Bureaucrats);
            selectedContactTitle = TranslationController.instance.GetTranslated("Bureaucrat");
            selectedContactSprite = BureaucratContacts[sheet.Bureaucrats];

            selectedContactStringArray = ChoosenStoryArray("bureaucrat");
            level = sheet.Bureaucrats + 1;
        }

        if (buttonIndex == 2) {
            selectedContactName = SelectedContactName("elite", sheet.Elites);
            selectedContactTitle = TranslationController.instance.GetTranslated("Elite");
            selectedContactSprite = EliteContacts[sheet.Elites];

            selectedContactStringArray = ChoosenStoryArray("elite");
            level = sheet.Elites + 1;
        }

        if (buttonIndex == 3) {
            selectedContactName = SelectedContactName("underworld", sheet.Underworld);
            selectedContactTitle = TranslationController.instance.GetTranslated("Underworld");
            selectedContactSprite = UnderworldContacts[sheet.Underworld];

            selectedContactStringArray = ChoosenStoryArray("underworld");
            level = sheet.Underworld + 1;
        }


        // The reveal tween gets the name, title and sprite together. The text is chosen afterward,
        // so both always describe the same button.
        contactsLevelUpTweenController.ContactRevealTween(selectedContactName, selectedContactTitle, selectedContactSprite);
        SelectText(selectedContactStringArray, level);
    }

    /// <summary>
    /// Builds the text from the previous and the current story entries. Level 1 gives only
    /// choosenArr[0]. Level 3 gives choosenArr[1], a blank line, then choosenArr[2]. The array must
    /// hold at least `level` entries.
    /// </summary>
    public void SelectText(string[] choosenArr, int level) {

        NewStoryText.GetComponent<TypeWriterClassic>().enabled = false;
        string str = string.Empty;
        NewStoryText.GetComponent<TypeWriterClassic>().enabled = true;
        NewStoryText.GetComponent<TypeWriterClassic>().enabled = false;
        bool addJump = false;
        if (level - 2 >= 0) {
            str += choosenArr[level - 2];
            addJump = true;
        }
        if (addJump) {
            str += "\n\n";
        }
        str += choosenArr[level - 1];
        NewStoryText.text = str;
        // Listeners are cleared first so that repeated selections leave only one listener. That
        // listener switches the writer off once it finishes.
        NewStoryText.GetComponent<TypeWriterClassic>().OnWritingFinished.RemoveAllListeners();
        NewStoryText.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(() => {
            NewStoryText.GetComponent<TypeWriterClassic>().enabled = false;
        });
        NewStoryText.GetComponent<TypeWriterClassic>().enabled = true;



    }

    /// <summary>
    /// Finishes the case. The counter read from the config file controls everything else: at 2, the
    /// end-of-demo screen opens and the method returns before any other change. Otherwise the
    /// counter is written back increased by one, the sheet is updated, the case panels close, and
    /// the rest runs after the overlay fade.
    /// </summary>
    public void EndCaseButton() {
        StingerController.PlayRandomStinger();
        string finishedCountString = TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "FinishedCase", ":");
        int finishedCount = -1;
        // A missing or non-numeric value leaves finishedCount at 0, so it counts as no cases
        // finished, and 1 is written.
        int.TryParse(finishedCountString, out finishedCount);
        if (finishedCount == 2) {
            endOfDemoController.gameObject.SetActive(true);
            endOfDemoController.Init();
            return;
        }
        TXTReader.SetLine(Globals.appConfigPath, Globals.appConfigFileName, "FinishedCase", (finishedCount + 1).ToString(), ":");
        CharacterSheet sheet = new CharacterSheet();
        sheet.FillFromLocal();
        // With selectedContact still -1, no contact count changes, but the staged stats are still
        // applied.
        if (selectedContact == 0)
            sheet.Academics = sheet.Academics + 1;
        else if (selectedContact == 1)
            sheet.Bureaucrats = sheet.Bureaucrats + 1;
        else if (selectedContact == 2)
            sheet.Elites = sheet.Elites + 1;
        else if (selectedContact == 3)
            sheet.Underworld = sheet.Underworld + 1;

        // The stats are applied regardless of which contact was picked, so SetStats must run
        // before this button is pressed.
        sheet.Intelligence = newIntVal;
        sheet.Perception = newPercVal;
        sheet.Charisma = newCharVal;
        sheet.Vigor = newEndVal;

        CourtroomLoadingObj.SetActive(false);
        CourtroomObj.SetActive(false);
        CaseResultsObj.SetActive(false);
        EndOfStoryContainer.SetActive(false);
        ContactStoryResult.SetActive(false);
        // The closing steps wait for the fade to end. The open flag, render masks, call and phone
        // screens are restored first, and only then does time pass and the new case start.
        contactsLevelUpTweenController.FadeOverlay(() => {
            isContactsLevelUpOpen = false;

            PhoneRenderMask.SetActive(true);
            TabletRenderMask.SetActive(true);

            callPanelUIController.EndCall();
            this.phoneUIController.CallScreen.SetActive(false);
            PhoneUIController.ClosePhoneUI(PhoneUIScreens.Contacts);
            PassTimeAndStartNewCase();
            // finishedCount still holds the value read before the increment. A first finish (read
            // 0) copies the config folder under the "-Rosie" suffix, and a second finish (read 1)
            // uses "-Ruby".
            if (finishedCount == 0) { //it's 1 because it got increased
                CopyFilesRecursively(Globals.appConfigPath, Globals.appConfigPath + "-Rosie");
            }
            else if (finishedCount == 1) {//it's 2 because it got increased
                CopyFilesRecursively(Globals.appConfigPath, Globals.appConfigPath + "-Ruby");
            } else if (finishedCount == 2) {
                CopyFilesRecursively(Globals.appConfigPath, Globals.appConfigPath + "-Satet");
            }
            
            // Runs last, after the next case's mail and the folder copy have been set up.
            tController.Step110();
           

        });


    }

    /// <summary>
    /// Moves the game clock forward by one day (1440 minutes) and adds the next case's mail stamped
    /// with that time. It then moves the clock two more hours. After that it reloads the whole
    /// mailbox from the mail file on disk, marks unread mails from other cases as read, and writes
    /// the file back.
    /// </summary>
    private void PassTimeAndStartNewCase() {
        TimeManagement time = this.mailController.mainController.GetComponent<TimeManagement>(); ;
        time.AddMinutes(60 * 24);
        DialogueItemEntity caseMail = this.nextCaseController.GetCaseMail();
        // A null mail is only logged, and no new mail is added.
        if (caseMail == null) {
            Debug.Log("Case mail is null");
        } else {
        MailEntity newMail = new MailEntity();
        newMail.caseName = this.nextCaseController.CurrentCaseFileName;
        newMail.entityUniqueID = caseMail.uniqueName;
        newMail.isRead = false;
        // The invariant culture fixes the stored text as month/day/year with a 24-hour time,
        // whatever the player's locale.
        newMail.arrivedAt = time.CurrentDate.ToString("MM/dd/yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture);
        this.mailController.AddNewMail(newMail);
        }
        time.AddMinutes(60 * 2);
        // The file is read after AddNewMail, so the mailbox rewritten and assigned below is
        // whatever the file holds at this point.
        MailsEntity mails = JsonUtility.FromJson<MailsEntity>(IOHelper.GetFileString(Globals.appUserDataPath, Globals.mailsFileName));
        foreach (MailEntity mail in mails.mails) {
            // Mails of the case just mailed keep their unread state, so the new case mail stays
            // unread.
            if (mail.caseName != this.nextCaseController.CurrentCaseFileName) {
                if (!mail.isRead) {
                    Debug.Log("because " + mail.entityUniqueID + " is an old unread mail. We'll check it as read.");
                    mail.isRead = true;
                }
            }
        }
        // The file is replaced by delete, create and fill, so its whole content becomes the
        // serialized mailbox.
        IOHelper.FileDelete(Globals.appUserDataPath, Globals.mailsFileName);
        IOHelper.FileCreate(Globals.appUserDataPath, Globals.mailsFileName);
        IOHelper.FileFill(Globals.appUserDataPath, Globals.mailsFileName, JsonUtility.ToJson(mails));
        // The in-memory mailbox is set to the same object just written, so memory and file agree.
        mailController.mailbox = mails;
  
    }

    /// <summary>
    /// Mirrors sourcePath into targetPath. Directories are created first so that every file copy
    /// has an existing destination folder. Each destination path is made by replacing sourcePath
    /// inside the found path, and existing files are overwritten. An empty source still creates
    /// targetPath.
    /// </summary>
    public void CopyFilesRecursively(string sourcePath, string targetPath) {
        //Now Create all of the directories
        Directory.CreateDirectory(targetPath);
        // AllDirectories walks every nested level, not only the direct children.
        foreach (string dirPath in Directory.GetDirectories(sourcePath, "*", SearchOption.AllDirectories)) {
            Directory.CreateDirectory(dirPath.Replace(sourcePath, targetPath));
        }

        //Copy all the files & Replaces any files with the same name
        foreach (string newPath in Directory.GetFiles(sourcePath, "*.*", SearchOption.AllDirectories)) {
            // The third argument set to true lets repeated snapshots overwrite earlier copies
            // instead of throwing.
            File.Copy(newPath, newPath.Replace(sourcePath, targetPath), true);
        }
    }


}
