/*
 * Keeps the player's mail as a list of MailEntity records stored as JSON in the user data folder,
 * and drives the inbox list, the mail view and the unread badge. On enable it loads or creates
 * that file and then refreshes the badge. AddNewMail adds a mail unless its ID is already present,
 * saves, and refreshes the badge. OpenInbox shows only mails whose arrival time has been reached
 * on the TimeManagement clock. It builds one button per mail whose dialogue is found in the
 * current or next case, and clicks the first button itself. OpenMail fills the mail view, marks
 * the mail read and saves, and unlocks content after a delay.
 */
using ELVAVAN;
using Pixelplacement;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class MailController : MonoBehaviourWait
{
    public MainController mainController;
    public TutorialController tutorialController;

    public MailsEntity mailbox;
    public CallPageUIController callPageUIController;
    public GameObject mailPrefab;
    public GameObject inboxObject;
    public Image mailIcon;
    public Sprite unreadMailSprite;
    public Sprite mailSprite;
    public GameObject mailObject;
    public CurrentCaseController currentCaseController;
    /// <summary>
    /// Used for every mail whose caseName differs from the current case's file name.
    /// </summary>
    public CurrentCaseController nextCaseController;
    public Transform mailContentParent;
    /// <summary>
    /// Holds the inbox buttons in creation order; their GameObject names are "0", "1", … so
    /// MakeButtonSelected can find one by name.
    /// </summary>
    public List<Button> mailButtons;
    /// <summary>
    /// Set to 1 by OpenInbox and to 0 by CloseInbox.
    /// </summary>
    int state;
    public void OnEnable()
    {
        // Rebuilt on each enable, so buttons from an earlier inbox are dropped before OpenInbox
        // fills the list again.
        mailButtons = new List<Button>();
        CreateMailboxIfNotExists();
        CheckUnreadMails();
    }

    /// <summary>
    /// Shows the unread sprite and badge if at least one mail is unread and has already arrived on
    /// the game clock. The loop stops at the first such mail, so the counter is only ever 0 or 1.
    /// Each call that finds one plays the arrival sound again.
    /// </summary>
    public void CheckUnreadMails()
    {
        int numOfUnreadMails = 0;

        foreach (MailEntity mail in mailbox.mails)
        {
            // arrivedAt must match month/day/year with a 24-hour hour:minute under the invariant
            // culture, or ParseExact throws a FormatException.
            DateTime arrivedTime = DateTime.ParseExact(mail.arrivedAt, "MM/dd/yyyy HH:mm", CultureInfo.InvariantCulture);
            if (mail.isRead == false)
            {
                Debug.Log(mail.entityUniqueID + " is not READ");
                // A result of 0 or less means the mail arrived at or before the current game time.
                // Mails dated later count as neither read nor unread until the clock passes them.
                if (DateTime.Compare(arrivedTime, mainController.GetComponent<TimeManagement>().CurrentDate) <= 0)
                {
                    Debug.Log("Because " + mail.entityUniqueID + " is unread!!!");
                    mailIcon.sprite = unreadMailSprite;
                    // The icon's first child acts as the badge and is shown together with the
                    // unread sprite.
                    mailIcon.transform.GetChild(0).gameObject.SetActive(true);

                    MailSoundsController.MailArrived();

                    numOfUnreadMails++;
                    break;
                }
            }
        }
        // No unread arrived mail was found, so the plain sprite is restored and the badge is
        // hidden.
        if (numOfUnreadMails == 0)
        {
            mailIcon.sprite = mailSprite;
            mailIcon.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// A save file that exists but is malformed is still handed to FromJson; a missing or empty
    /// file gets a fresh empty mailbox.
    /// </summary>
    private void CreateMailboxIfNotExists()
    {
        // If the file exists but holds only whitespace, the mailbox starts empty instead of being
        // parsed.
        if (IOHelper.FileExists(Globals.appUserDataPath, Globals.mailsFileName))
        {
            string json = IOHelper.GetFileString(Globals.appUserDataPath, Globals.mailsFileName);
            mailbox = string.IsNullOrWhiteSpace(json) ? new MailsEntity { mails = new List<MailEntity>() } : JsonUtility.FromJson<MailsEntity>(json);
            return;
        }

        // A missing file is created and the mailbox starts empty in memory. In this class, only
        // AddNewMail and OpenMail write the mailbox to the file.
        IOHelper.FileCreate(Globals.appUserDataPath, Globals.mailsFileName);
        mailbox = new MailsEntity();
        mailbox.mails = new List<MailEntity>();
    }
    public void AddNewMail(MailEntity m)
    {
        // A mail whose entityUniqueID is already stored is not added again. The file is still
        // rewritten and the badge still refreshed.
        if (mailbox.mails.FindAll(x => x.entityUniqueID == m.entityUniqueID).Count == 0)
            mailbox.mails.Add(m);
        else Debug.Log("SATETCHECK");
        // The whole mailbox is serialized and written over the file on each call.
        IOHelper.FileFill(Globals.appUserDataPath, Globals.mailsFileName, JsonUtility.ToJson(mailbox));

        CheckUnreadMails();
    }
    public void OpenMail(MailEntity mail)
    {
        DialogueItemEntity relatedDialogueEntities = null;
        CharacterEntity relatedCharacter = null;
        // A mail is matched to the current case by file name. Any other mail is looked up in the
        // next case, which also advances the tutorial through Step111.
        if (mail.caseName == currentCaseController.CurrentCaseFileName)
        {
            Debug.Log("SATETCHECK");
            relatedDialogueEntities = currentCaseController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == mail.entityUniqueID);
            relatedCharacter = currentCaseController.currentCaseEntity.Characters.Find(x => x.characterName == relatedDialogueEntities.characterName);
        }
        else
        {
            Debug.Log("SATETCHECK");
            relatedDialogueEntities = nextCaseController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == mail.entityUniqueID);
            relatedCharacter = nextCaseController.currentCaseEntity.Characters.Find(x => x.characterName == relatedDialogueEntities.characterName);
            tutorialController.Step111();
        }

        // The unlocks run 3.5 seconds later, and only if the mail view's parent is still active
        // then. Case membership is checked again at that moment against the current case name.
        Wait(3.5f, () =>
        {
            if (mailObject.transform.parent.gameObject.activeSelf)
            {
                bool mailBelongsToCurrent = mail.caseName == currentCaseController.CurrentCaseFileName;
                if (mailBelongsToCurrent)
                    currentCaseController.MarkAllowAndRestricts(relatedDialogueEntities, 1);
                else
                    nextCaseController.MarkAllowAndRestricts(relatedDialogueEntities, 1);
                callPageUIController.CreateAnyUnlockedWitness(relatedDialogueEntities, mailBelongsToCurrent);
                callPageUIController.CreateAnyUnlockedArgument(relatedDialogueEntities, mailBelongsToCurrent);
                callPageUIController.CreateAnyUnlockedEvidence(relatedDialogueEntities, mailBelongsToCurrent);
            }

        });

        MailObjectUIController ctrl = mailObject.GetComponent<MailObjectUIController>();
        Debug.Log("CHARPIC:" + relatedCharacter.characterPic);
        Sprite charSprite = Image2SpriteHelper.LoadNewSprite(Path.Combine(Globals.clientImagesDirectory, relatedCharacter.characterPic));
        // UnityEngine.Random.Range with integer bounds excludes the maximum, so this passes 0, 1
        // or 2.
        ctrl.AssignMailValues(relatedDialogueEntities.dialogueTitle, charSprite, relatedCharacter.characterName, UnityEngine.Random.Range(0, 3), mainController.charSheet.CharacterName, relatedDialogueEntities.dialogueDescription, mail.arrivedAt);


        // The stored entry is found by ID and marked read, then the file is saved. The badge is
        // refreshed before the view is shown.
        mailbox.mails.Find(x => x.entityUniqueID == mail.entityUniqueID).isRead = true;
        IOHelper.FileFill(Globals.appUserDataPath, Globals.mailsFileName, JsonUtility.ToJson(mailbox));
        CheckUnreadMails();
        ctrl.gameObject.SetActive(true);
    }
    public void CloseInbox()
    {
        state = 0;
    }
    /// <summary>
    /// The button whose name equals s has hovering turned off, so it keeps its current hover look
    /// as the selected one. Every other button has hovering turned back on and is unhovered.
    /// </summary>
    public void MakeButtonSelected(string s)
    {
        foreach (Button button in mailButtons)
        {
            if (button.gameObject.name == s)
            {
                var hts = button.GetComponentsInChildren<HoverTween>(true);
                foreach (HoverTween hoverTween in hts)
                {
                    hoverTween.hoverEnabled = false;
                }
            }
            else
            {
                var hts = button.GetComponentsInChildren<HoverTween>(true);
                foreach (HoverTween hoverTween in hts)
                {
                    hoverTween.hoverEnabled = true;
                    hoverTween.UnHover();

                }
            }


        }

    }
    public void OpenInbox()
    {
        state = 1;
        List<MailEntity> allMails = new List<MailEntity>();
        foreach (var mail in mailbox.mails)
        {
            DateTime arrivedTime = DateTime.ParseExact(mail.arrivedAt, "MM/dd/yyyy HH:mm", CultureInfo.InvariantCulture);

            // Only mails that have arrived on the game clock are listed. Later mails are left out
            // of this pass.
            if (DateTime.Compare(arrivedTime, mainController.GetComponent<TimeManagement>().CurrentDate) <= 0)
                allMails.Add(mail);
            else Debug.Log("Uymadı");
        }
        IComparer<MailEntity> comparer = new MailComparer();
        // Sorted with MailComparer before building, so button "0" is the first mail in that order.
        allMails.Sort(comparer);
        mailButtons.Clear();
        // The old rows are deleted first so that repeated calls do not stack duplicate buttons.
        TransformHelper.DeleteChilds(mailContentParent);
        // i only counts created buttons, so names stay consecutive. For example, if the second of
        // three mails has no dialogue, the buttons are named "0" and "1".
        int i = 0;
        foreach (var mail in allMails)
        {
            DialogueItemEntity relatedDialogueEntities = null;

            if (mail.caseName == currentCaseController.CurrentCaseFileName)
            {
                Debug.Log("SATETCHECK");
                relatedDialogueEntities = currentCaseController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == mail.entityUniqueID);
                CharacterEntity relatedCharacter = currentCaseController.currentCaseEntity.Characters.Find(x => x.characterName == relatedDialogueEntities.characterName);
            }
            else
            {
                Debug.Log("SATETCHECK");
                // The next case is used only when its entity exists, has a non-blank CaseName, and
                // its file name matches the mail. Otherwise the dialogue stays null and the mail
                // gets no button.
                if (!(nextCaseController.currentCaseEntity == null || nextCaseController.currentCaseEntity.CaseName == null || nextCaseController.currentCaseEntity.CaseName.Trim() == string.Empty))
                    if (mail.caseName == nextCaseController.CurrentCaseFileName)
                    {
                        Debug.Log("CASENAME MAIL:" + mail.caseName);
                        Debug.Log("CurrentCaseFileName:" + currentCaseController.CurrentCaseFileName);
                        relatedDialogueEntities = nextCaseController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == mail.entityUniqueID);
                        Debug.Log("CHARNAME:" + relatedDialogueEntities.characterName);
                        CharacterEntity relatedCharacter = nextCaseController.currentCaseEntity.Characters.Find(x => x.characterName == relatedDialogueEntities.characterName);
                    }
            }
            if (relatedDialogueEntities != null)
            {
                GameObject mailObj = Instantiate(mailPrefab, mailContentParent);
                mailObj.name = i.ToString();
                // The prefab is expected to have at least two Text components: the first holds the
                // title, the second the description.
                Text mailTitle = mailObj.GetComponentsInChildren<Text>()[0];
                Text mailDesc = mailObj.GetComponentsInChildren<Text>()[1];
                mailTitle.text = DialogueFormatHelper.FormatDialogueText(relatedDialogueEntities.dialogueTitle);
                mailDesc.text = DialogueFormatHelper.FormatDialogueText(relatedDialogueEntities.dialogueDescription);


                // The foreach variables are fresh on each iteration, so each listener opens its
                // own mail and selects its own button.
                mailObj.GetComponent<Button>().onClick.AddListener(() =>
                {
                    OpenMail(mail);
                    MakeButtonSelected(mailObj.name);
                });

                // The first listed mail is opened at once, and its hover effect is forced on and
                // then locked.
                if (i == 0)
                {
                    mailObj.GetComponent<Button>().onClick.Invoke();
                    var hts = mailObj.GetComponentsInChildren<HoverTween>(true);
                    foreach (HoverTween hoverTween in hts)
                    {
                        hoverTween.Hover();
                        hoverTween.hoverEnabled = false;
                    }
                }
                i++;
                mailButtons.Add(mailObj.GetComponent<Button>());
            }
            else Debug.Log("SATETCHECK");
        }


    }
}
