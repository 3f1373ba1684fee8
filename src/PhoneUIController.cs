/*
 * Controls the phone screen: the Nectar assistant view, a contacts list rebuilt from case data,
 * starting calls from a contact, and a speech waveform animation. Static members go through self,
 * which is set in Start, so they need Start to have run. The tutorial step from tController gates
 * most behaviour: what Nectar shows, whether contacts can be called, how the leave button behaves
 * and which highlights start. OpenContacts may instead start the courtroom when case time has run
 * out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using UnityEngine.SceneManagement;
using ELVAVAN;

public class PhoneUIController : MonoBehaviourWait
{
    public MainController mController;
    public GameObject skipMenu;
    public Button skipMenuCloseButton;
    public CurrentCaseController currentCaseController;
    public CallPanelUIController callPanelUIController;
    public CallPageUIController callPageUIController;
    public static PhoneUIController self;
    public TutorialController tController;

    public GameObject Nectar;
    public GameObject Contacts;
    public GameObject CallScreen;
    public Text phoneClock;

    public GameObject SplashScreen;
    public GameObject Terminal;


    public GameObject contactPrefab;
    public Transform contactParentTransform;

    public Sprite[] soundWaveStates;
    public Image speechImage;

    public float speechRefreshRate = 0.2f;
    public bool initialised;

    public GameObject arrow;
    public Text speechText;

    public string[] NectarRandomTextsEN;
    public string[] NectarRandomTextsTR;
    public string[] NectarRandomTextsCH;
    public string[] NectarRandomTextsJP;

    public bool isSpeaking;
    /// <summary>
    /// Seconds left until the waveform sprite changes again.
    /// </summary>
    float currentCooldown;
    public NavLineTweens callLine;
    public NavLineTweens caseLine;
    public NavLineTweens mailLine;
    public NavLineTweens argLine;
    public NavLineTweens profileLine;

    public bool nectarInteractable = false;

    /// <summary>
    /// Buttons of the contacts currently listed; cleared whenever the list is rebuilt.
    /// </summary>
    List<Button> ContactButtons;

    void Start()
    {
        self = GetComponent<PhoneUIController>();
        ContactButtons = new List<Button>();
    }

    public void Initialising()
    {
        // Before step 1, Nectar is just shown. From step 46 it also says a random line in the
        // selected language, with any other language using the English list. Steps 1 to 45 leave
        // it unchanged.
        if (tController.CurrentTutorialStep < 1)
        {
            Nectar.SetActive(true);
        }
        else if (tController.CurrentTutorialStep >= 46)
        {
            Nectar.SetActive(true);
            switch (TranslationController.selectedLanguage)
            {
                case Language.en:
                    NectarPhoneSpeak(NectarRandomTextsEN[Random.Range(0, NectarRandomTextsEN.Length)]);
                    break;
                case Language.tr:
                    NectarPhoneSpeak(NectarRandomTextsTR[Random.Range(0, NectarRandomTextsTR.Length)]);
                    break;
                case Language.ch:
                    NectarPhoneSpeak(NectarRandomTextsCH[Random.Range(0, NectarRandomTextsCH.Length)]);
                    break;
                default:
                    NectarPhoneSpeak(NectarRandomTextsEN[Random.Range(0, NectarRandomTextsEN.Length)]);
                    break;
            }
        }
    }

    public static void NectarPhoneSpeak(string text)
    {
        // Toggling the text object off and on reruns its enable callbacks, even if the same text
        // is shown again.
        self.speechText.gameObject.SetActive(false);
        self.speechText.text = text;
        self.speechText.gameObject.SetActive(true);
    }

    public void NectarScreenTap()
    {
        Debug.Log("Taptap");
        // Only advances the tutorial at step 0, when Nectar has been made interactable through
        // ClickStates and is not speaking.
        if (nectarInteractable && !isSpeaking && tController.CurrentTutorialStep == 0)
        {
            tController.Step01();
        }
    }


    public void ClickStates(bool Nectar)
    {
        nectarInteractable = Nectar;
    }

    public static void ClosePhoneUI(PhoneUIScreens uiScreen)
    {
      
        // Only Nectar and Contacts have a close animation here; other screens are ignored.
        switch (uiScreen)
        {
            case PhoneUIScreens.Nectar:
                self.Nectar.GetComponent<Animator>().Play("Close");
                break;
            case PhoneUIScreens.Contacts:
                self.Contacts.GetComponent<Animator>().Play("Close");
                break;
        }
    }


    public void OpenContactsNonStatic()
    {
        OpenContacts();
    }

    public static void OpenContacts()
    {
        // With no case time left, the courtroom starts instead, except during tutorial steps 110
        // and 111.
        if (!self.currentCaseController.HasRemainingTime() && self.tController.CurrentTutorialStep != 110 && self.tController.CurrentTutorialStep != 111)
        {
            self.mController.CourtroomStart();
            return;
        }

        self.CallScreen.SetActive(false);
        self.Nectar.SetActive(false);

        // Old buttons and contact objects are removed first, so each call rebuilds the list from
        // scratch.
        if (self.ContactButtons != null)
            self.ContactButtons.Clear();

        ELVAVAN.UIHelper.DestroyChildsOf(self.contactParentTransform);

        Debug.Log(self.currentCaseController.currentCaseEntity.ClientName);
        // The client is found by name; Find returns null if no character carries the case's
        // ClientName.
        CharacterEntity client = self.currentCaseController.currentCaseEntity.Characters.Find(x => x.characterName == self.currentCaseController.currentCaseEntity.ClientName);

        self.CreateContact(client, TranslationController.instance.GetTranslated("Client"));

        // Witness keys in the taken case's potential witnesses file are dialogue unique names, and
        // the file is read only if it exists.
        if (ELVAVAN.IOHelper.FileExists(Globals.takenCasesDirectory, self.currentCaseController.CurrentCaseFileName + "-potential_witnesses.txt", false, false))
        {
            foreach (string potentialWitness in TXTReader.GetAllKeys(Globals.takenCasesDirectory, self.currentCaseController.CurrentCaseFileName + "-potential_witnesses.txt", ":"))
            {
                DialogueItemEntity tmp = self.currentCaseController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == potentialWitness);
                
                // A witness dialogue spoken by the player character is routed to the character of
                // its first default dialogue. In that case, the player character becomes the call
                // subject instead.
                if (tmp.characterName != "Player Character") {
                    CharacterEntity witness = self.currentCaseController.currentCaseEntity.Characters.Find(x => x.characterName == tmp.characterName);

                    if (tmp != null)
                    {
                        self.CreateContact(witness, TranslationController.instance.GetTranslated("Witness"));
                    }
                } else {
                    DialogueItemEntity question = self.currentCaseController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == tmp.defaultDialogues[0]);
                    CharacterEntity witness = self.currentCaseController.currentCaseEntity.Characters.Find(x => x.characterName == question.characterName);

                    if (tmp != null)
                    {
                        self.CreateContact(witness, TranslationController.instance.GetTranslated("Witness"), self.currentCaseController.currentCaseEntity.Characters.Find(x => x.characterName == tmp.characterName));
                    }
                }
            }
        }
        self.Contacts.SetActive(true);
    }
    /// <summary>
    /// Affects only buttons created since the last rebuild of the list.
    /// </summary>
    public static void ContactsInteractable(bool isInteractable)
    {
        foreach (Button button in self.ContactButtons)
        {
            button.interactable = isInteractable;
        }
    }
    void CloseSkipMenuIfActive()
    {
        if (skipMenu.activeSelf)
        {
            skipMenuCloseButton.onClick.Invoke();
        }
    }

    /// <summary>
    /// The prefab must hold at least two Text children, for name then subtitle, plus an Image and a
    /// Button, taken in hierarchy order.
    /// </summary>
    public void CreateContact(CharacterEntity c, string subTitle, CharacterEntity differentSubject = null)
    {
        GameObject go = Instantiate(contactPrefab, contactParentTransform);
        go.GetComponentsInChildren<Text>()[0].text = c.characterName;
        go.GetComponentsInChildren<Text>()[1].text = subTitle;

        // The portrait is loaded from clientImagesDirectory using the character's characterPic,
        // and the same sprite is reused for the call panel.
        Sprite characterSprite = Image2SpriteHelper.LoadNewSprite(Path.Combine(Globals.clientImagesDirectory, c.characterPic), 100.0f);
        go.GetComponentsInChildren<Image>()[0].sprite = characterSprite;

        ContactButtons.Add(go.GetComponentsInChildren<Button>()[0]);
        go.GetComponentsInChildren<Button>()[0].onClick.AddListener(() =>
        {
            CloseSkipMenuIfActive();
            // Clicks start a call only at tutorial step 4 or after step 42; otherwise they only
            // close the skip menu.
            if(tController.CurrentTutorialStep == 4 || tController.CurrentTutorialStep > 42)
            {
                PhoneSoundsController.CallSound();
                ELVAVAN.UIHelper.DestroyChildsOf(callPageUIController.GetComponent<ChatUIController>().ChatParentTransform);
                // The call subject is differentSubject when given, while the call panel still
                // shows c's picture and name.
                callPageUIController.subject = differentSubject == null ? c : differentSubject;
                callPanelUIController.Instantiate(characterSprite, c.characterName);

                // The leave button stays disabled through step 43; later it is re-enabled after
                // 0.5 seconds.
                if (tController.CurrentTutorialStep <= 43)
                    callPanelUIController.leaveButton.enabled = false;
                else
                {
                    callPanelUIController.leaveButton.enabled = false;
                    Wait(0.5f, () => { callPanelUIController.leaveButton.enabled = true; });
                }
                if (tController.CurrentTutorialStep == 4)
                {
                    tController.Step5();
                }

                callPageUIController.IsLocked(false);
                // The call nav line is extended and held open, while every other nav line is
                // allowed to shrink.
                callLine.Extend();
                callLine.SetShrinkLocked(true);
                profileLine.SetShrinkLocked(false);
                mailLine.SetShrinkLocked(false);
                argLine.SetShrinkLocked(false);
                caseLine.SetShrinkLocked(false);
            }            
        });

        // Up to step 4, each highlighter on the new contact, inactive ones included, starts
        // automatically.
        if (tController.CurrentTutorialStep <= 4)
        {
            foreach (HighlighterTween hTween in go.GetComponentsInChildren<HighlighterTween>(true))
            {
                hTween.autoStart = true;
            }            
        }
    }


    public static void Arrow(bool isOpen=true)
    {
        self.arrow.gameObject.SetActive(isOpen);
    }

    public void Speak()
    {
        // Resetting the cooldown delays the first waveform change by one full speechRefreshRate.
        currentCooldown = speechRefreshRate;
        isSpeaking = true;
    }

    public void ShutUp()
    {
        isSpeaking = false;
        speechImage.sprite = soundWaveStates[0];
    }

    private void Update()
    {
        if (isSpeaking)
        {
            currentCooldown = currentCooldown - Time.deltaTime;
            if (currentCooldown < 0)
            {
                // Picks frames 0 to 3, since the int Random.Range excludes 4, so soundWaveStates
                // needs at least four sprites.
                speechImage.sprite = soundWaveStates[Random.Range(0, 4)];
                currentCooldown = speechRefreshRate;
            }
        }
    }
}
