/*
 * Runs the title menu, new-game and continue flow, pause, the courtroom call, and full-screen
 * fades. Awake sets the language from the config text file. Start stores the instance in the
 * static self field, which the static overlay tweens and FadeToMainMenu depend on. NewGame clears
 * the config folder and either initialises directly or reloads scene 0. The reload path tags
 * TaskMovers with autoNew so that Finish starts the new game in the fresh scene. LoadGame turns
 * the StartedCase and FinishedCase values into case file names. InitialiseGame then shows the
 * installer when no character sheet exists, or otherwise opens the landing page.
 */
using ELVAVAN;
using Pixelplacement;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static ELVAVAN.DraggableHelper;

public class MainController : MonoBehaviourWait
{
    public PlugController plugController;
    public TranslationController translationController;
    public CallPanelUIController callPanelUIController;
    public NavUIController navUIController;
    public CurrentCaseController currentCase;
    public CurrentCaseController nextCase;
    public PhoneUIController PhoneUIController;

    public GameObject TutorialController;
    public GameObject InstallController;
    public GameObject Login;
    public GameObject OSScreen;
    public GameObject Terminal;

    public CharacterSheet charSheet;
    public GameObject phoneRenderer;
    public GameObject tabletRenderer;

    public Sprite[] statCheckIcons;
    public Sprite[] statIcons;
    public Sprite answerIcon;
    public GameObject[] caseCinematics;

    public GameObject menu;
    public CanvasGroup[] canvasGroups;
    public ELVAVAN.AnimController titleScreen;
    public Image backgroundImage;
    public Image[] overlayImages;
    public Image cinematicOverlay;

    public TaskMover tMover;
    public TextShuffler[] MenuShufflers;
    public GameObject[] resetObjects;

    public Text newGameText;
    public Text options;
    public Text quit;
    public Text continueText;

    public GameObject intro;
    /// <summary>
    /// Set to true by InitialiseGame. Once true, NewGame reloads the scene instead of initialising,
    /// and ContinueGame only resumes.
    /// </summary>
    public bool gameStarted = false;

    /// <summary>
    /// Assigned in Start, so the static overlay methods need Start to have run before they are
    /// called.
    /// </summary>
    public static MainController self;
    public static bool continueOrNewClicked = false;
    public static bool optionsClicked = false;
    public static bool loadClicked = false;

    public UITranslated intro4;
    private void Awake()
    {
        // Called in Awake, which runs before any Start, so the language is chosen before other
        // scripts start.
        SetCurrentLanguage();
    }

    private void SetCurrentLanguage()
    {
        Debug.Log("Set current language çalıştı");
        // When the config file exists, its "lang" value picks the language, and any value other
        // than en, ch or tr leaves the selection unchanged. intro4 is then re-translated. Without
        // the file, the controller's default language is used.
        if (IOHelper.FileExists(Globals.appConfigPath, Globals.appConfigFileName))
        {
            // Keys are read as "key:value" lines. This matches what CreateAppConfigIfNotExists
            // writes from the enum name, for example Language.tr writes "tr".
            string curLang = TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "lang", ":");
            switch (curLang)
            {
                case "en":
                    TranslationController.selectedLanguage = Language.en;
                    break;
                case "ch":
                    TranslationController.selectedLanguage = Language.ch;
                    break;
                case "tr":
                    TranslationController.selectedLanguage = Language.tr;
                    break;
            }

            intro4.ForceTranslation();
            return;
        }

        TranslationController.selectedLanguage = translationController.defaultLanguage;
    }

    void Start()
    {
        self = this;
    }

    public void Finish()
    {
        // After a scene reload, any "Finish"-tagged object with autoNew set starts a new game
        // while gameStarted is false, then clears its flag. NewGame sets gameStarted through
        // InitialiseGame, so later tagged objects do not start a second game.
        GameObject[] taggedGameObjects = GameObject.FindGameObjectsWithTag("Finish");

        foreach (GameObject go in taggedGameObjects)
        {
            if (go.GetComponent<TaskMover>().autoNew == true && !gameStarted)
            {
                NewGame();
                go.GetComponent<TaskMover>().autoNew = false;
            }
        }
    }

    public void FadeToMainMenu(float duration = 1.5f)
    {
        self.cinematicOverlay.gameObject.SetActive(true);
        // Fades to black over 0.7 × duration, hides the intro, then fades back over another 0.7 ×
        // duration. With the default 1.5 s this takes 2.1 s in total.
        Tween.Color(self.cinematicOverlay, new Color(0f, 0f, 0f, 1f), duration * 0.7f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () =>
        {
            intro.gameObject.SetActive(false);
            Tween.Color(self.cinematicOverlay, new Color(0f, 0f, 0f, 0f), duration * 0.7f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () => { });
        });
    }

    public static void CinematicOverlayTween(float duration, UnityAction onComplete = null)
    {
        UberOverlayTweenFull(duration, onComplete);
    }

    public static void UberOverlayTweenFull(float duration, UnityAction onComplete = null)
    {
        // completeDone is shared by all the closures, so onComplete runs once. It fires when the
        // first overlay finishes both halves, each lasting duration / 2.
        bool completeDone = false;
        foreach (Image overlayImage in self.overlayImages)
        {
            overlayImage.gameObject.SetActive(true);
            Tween.Color(overlayImage, new Color(0f, 0f, 0f, 1f), duration / 2, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () =>
                Tween.Color(overlayImage, new Color(0f, 0f, 0f, 0f), duration / 2, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () =>
                {
                    if (onComplete != null && completeDone == false)
                    {
                        completeDone = true;
                        onComplete.Invoke();
                    }
                }));
        }
    }

    /// <summary>
    /// Only fades the overlays to opaque black and leaves them there. onComplete fires once,
    /// guarded the same way as in UberOverlayTweenFull.
    /// </summary>
    public static void UberOverlayTweenOpen(float duration, UnityAction onComplete = null)
    {

        bool completeDone = false;
        foreach (Image overlayImage in self.overlayImages)
        {
            overlayImage.gameObject.SetActive(true);
            Tween.Color(overlayImage, new Color(0f, 0f, 0f, 1f), duration, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () =>
            {
                if (onComplete != null && completeDone == false)
                {
                    completeDone = true;
                    onComplete.Invoke();
                }
            });
        }
    }
    /// <summary>
    /// Fades every overlay to transparent. There is no shared guard here, so onComplete runs once
    /// per overlay image.
    /// </summary>
    public static void UberOverlayTweenClose(float duration, UnityAction onComplete = null)
    {
        foreach (Image overlayImage in self.overlayImages)
        {
            overlayImage.gameObject.SetActive(true);
            Tween.Color(overlayImage, new Color(0f, 0f, 0f, 0f), duration, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () =>
                {
                    overlayImage.gameObject.SetActive(true);

                    if (onComplete != null)
                        onComplete.Invoke();
                });
        }
    }

    /// <summary>
    /// If no game has started, this resumes and also loads the saved progress. Otherwise it only
    /// closes the menu.
    /// </summary>
    public void ContinueGame()
    {
        if (!gameStarted)
        {
            ResumeGame();
            LoadGame();
        }
        else
            ResumeGame();
    }

    public void LoadGame()
    {
        string startedCaseText = TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "StartedCase", ":");
        string finishedCaseText = TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "FinishedCase", ":");

        int startedCase = -1;
        // int.TryParse sets its out value to 0 when parsing fails, so the -1 initialisers are
        // overwritten. A missing or invalid value counts as 0.
        int.TryParse(startedCaseText, out startedCase);
        int finishedCase = -1;
        int.TryParse(finishedCaseText, out finishedCase);


        // A case is in progress. For example, StartedCase 3 and FinishedCase 2 give current case
        // "case2" and show CaseUSBs[2].
        if (startedCase > finishedCase)
        {
            currentCase.CurrentCaseFileName = "case" + (startedCase - 1);
            plugController.CaseUSBs[startedCase - 1].SetActive(true);
        }

        else if (startedCase == finishedCase)
        {
            // Every started case is finished, so the next case is also named. For example, 2 and 2
            // give current "case1" and next "case2".
            currentCase.CurrentCaseFileName = "case" + (startedCase - 1);
            nextCase.CurrentCaseFileName = "case" + startedCase;

            // After 8 seconds, if no case USB is active, the tablet prompts the player about a new
            // mail. The second argument passed is 8.
            Wait(8f, () =>
            {
                bool usbCheck = false;
                foreach (GameObject usb in plugController.CaseUSBs)
                {
                    if (usb.activeSelf)
                        usbCheck = true;
                }
                if (!usbCheck)
                    TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("It looks like you got a new mail, it probably is a new case because the grind never ends."),8);

            });

        }
        InitialiseGame();
    }

    /// <summary>
    /// Order matters here: the flags are set and the menu closes first, then the config folder is
    /// deleted before anything reads it again.
    /// </summary>
    public void NewGame()
    {
        continueOrNewClicked = true;
        ResumeGame();
        DeleteSavedGame();

        if (gameStarted)
        {
            // Each tagged TaskMover is flagged with autoNew and tMover is kept across the load.
            // After scene 0 reloads, Finish calls NewGame again with gameStarted false.
            GameObject[] taggedGameObjects = GameObject.FindGameObjectsWithTag("Finish");

            foreach (GameObject go in taggedGameObjects)
            {
                go.GetComponent<TaskMover>().autoNew = true;
                DontDestroyOnLoad(tMover.gameObject);
            }
            SceneManager.LoadScene(0);
            return;
        }
        else
            InitialiseGame();

        // If HideContinueGameIfNecessary removed the Continue entry, it is restored after 0.5 s
        // with layout on and the New Game text's colour.
        if (continueText.GetComponent<LayoutElement>().ignoreLayout)
            Wait(0.5f, () =>
            {
                continueText.GetComponent<LayoutElement>().ignoreLayout = false;
                continueText.color = newGameText.color;
            });
    }
    public bool courtroomStartTriggered = false;
    /// <summary>
    /// courtroomStartTriggered blocks repeat calls for 5 seconds. The call ends any open call whose
    /// leave button and its parent are both active. It then moves navigation to screen 0, closes
    /// the nav, disables contacts, and rings the judge. The courtroom loading object appears after
    /// 1 second.
    /// </summary>
    public void CourtroomStart()
    {
        if (!courtroomStartTriggered)
        {
            courtroomStartTriggered = true;
            if (callPanelUIController.leaveButton.gameObject.activeSelf && callPanelUIController.leaveButton.transform.parent.gameObject.activeSelf)
                callPanelUIController.leaveButton.onClick.Invoke();
            navUIController.SetCurrentScreen(0);
            navUIController.CloseMainNav();
            PhoneUIController.ContactsInteractable(false);
            callPanelUIController.IncomingCall(currentCase.JudgeSprite, currentCase.JudgeName, true);


            Wait(1f, () =>
            {
                callPanelUIController.courtroomLoadingObject.SetActive(true);
            });

            Wait(5f, () =>
            {
                courtroomStartTriggered = false;
            });
        }
    }

    private static void DeleteSavedGame()
    {
        if (IOHelper.DirectoryExists(Globals.appConfigPath))
        {
            // Removes the config folder's contents, which include the language and progress keys.
            // After this, HasSavedGame returns false.
            IOHelper.DeleteAll(Globals.appConfigPath,true);
        }
    }

    /// <summary>
    /// Outside the intro, the pause menu opens if it is closed. If it is open, it closes only once
    /// a game has started. During the intro, the intro is faded out instead.
    /// </summary>
    public void MenuToggle()
    {
        if (!intro.activeSelf)
        {
            if (!menu.activeSelf)
                PauseGame();
            else
            {
                if (gameStarted)
                    ResumeGame();
            }
        }

        else
        {
            FadeToMainMenu(2f);
        }

    }

    void ResumeGame()
    {


        continueOrNewClicked = true;
        // Restores normal time and lets the gameplay canvas groups receive clicks again before the
        // menu animations play.
        Time.timeScale = 1.0F;
        foreach (var c in canvasGroups)
        {
            c.blocksRaycasts = true;
        }
        titleScreen.PlayAnim("Close");
        menu.GetComponent<ELVAVAN.AnimController>().PlayAnim("TitleCanvasFade");

    }

    void PauseGame()
    {
        // A timeScale of 0 freezes scaled-time updates, and the canvas groups stop taking raycasts
        // so only the menu reacts.
        Time.timeScale = 0;
        foreach (var c in canvasGroups)
        {
            c.blocksRaycasts = false;
        }

        backgroundImage.color = new Color(backgroundImage.color.r, backgroundImage.color.g, backgroundImage.color.b, 255);
        phoneRenderer.SetActive(false);
        tabletRenderer.SetActive(false);

        menu.gameObject.SetActive(true);
    }

    public void QuitGame()
    {
        Application.Quit();
    }


    /// <summary>
    /// Both directory checks must pass. A missing character sheet freezes draggables and shows the
    /// installer and terminal. Otherwise the landing page opens.
    /// </summary>
    public void InitialiseGame()
    {
        gameStarted = true;

        if (IOHelper.DirectoryExists(Globals.appConfigPath, true) && IOHelper.DirectoryExists(Globals.appUserDataPath, true))
            if (!IOHelper.FileExists(Globals.appUserDataPath, Globals.characterSheetFileName))
            {
                draggablesFrozen = true;
                InstallController.SetActive(true);
                Terminal.SetActive(true);
            }

            else
                OpenLandingPage();

    }

    public void HideContinueGameIfNecessary()
    {
        // With no saved game and no game started, Continue is taken out of the layout and made
        // fully transparent.
        if (!HasSavedGame() && !gameStarted)
        {
            continueText.GetComponent<LayoutElement>().ignoreLayout = true;
            continueText.color = new Color(0, 0, 0, 0);
        }
    }

    public void OpenURL(string s)
    {
        Application.OpenURL(s);
    }

    public void QuitToMenu()
    {
        // timeScale survives a scene load: the pause menu's 0 would leave the title paused.
        Time.timeScale = 1f;
        SceneManager.LoadSceneAsync(0);
    }

    /// <summary>
    /// Default language and three volume entries at "100" are written only when the file is
    /// missing, so existing settings are kept.
    /// </summary>
    public static void CreateAppConfigIfNotExists()
    {
        if (IOHelper.DirectoryExists(Globals.appConfigPath, true))
        {
            if (!IOHelper.FileExists(Globals.appConfigPath, Globals.appConfigFileName))
            {
                IOHelper.FileCreate(Globals.appConfigPath, Globals.appConfigFileName);
                TXTReader.AddLineValue(Globals.appConfigPath, Globals.appConfigFileName, "lang", TranslationController.selectedLanguage.ToString(), ":");
                TXTReader.AddLineValue(Globals.appConfigPath, Globals.appConfigFileName, "masterSound", "100", ":");
                TXTReader.AddLineValue(Globals.appConfigPath, Globals.appConfigFileName, "sfxSound", "100", ":");
                TXTReader.AddLineValue(Globals.appConfigPath, Globals.appConfigFileName, "musicSound", "100", ":");
            }
        }
    }

    /// <summary>
    /// Returns true only when both folders and the character sheet exist and CurrentTutorialStep
    /// parses to 46 or more. For example, step 45 gives false, and an unparseable value becomes 0,
    /// which also gives false.
    /// </summary>
    bool HasSavedGame()
    {
        Debug.Log("HAS Saved game?");
        if (IOHelper.DirectoryExists(Globals.appConfigPath))
        {
            if (IOHelper.DirectoryExists(Globals.appUserDataPath))
            {
                if (IOHelper.FileExists(Globals.appUserDataPath, Globals.characterSheetFileName))
                {
                    string tutorialStepText = TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "CurrentTutorialStep", ":");
                    int tutorialStep = -1;
                    int.TryParse(tutorialStepText, out tutorialStep);

                    if (tutorialStep >= 46)
                        return true;
                    else return false;
                }
                else Debug.Log("No Charsheet:" + Globals.characterSheetFileName);

            }
            else Debug.Log("No AppUserData:" + Globals.appUserDataPath);
        }
        else Debug.Log("No Directory:" + Globals.appConfigPath);
        return false;
    }

    /// <summary>
    /// A new sheet is built from the installer's inputs only when the installer is showing, and a
    /// previous sheet is created from it. Both paths then call FillFromLocal, show the OS screen
    /// and tutorial, and enable TimeManagement, whose CurrentDate the mail code compares against.
    /// </summary>
    public void OpenLandingPage()
    {

        charSheet = new CharacterSheet();
        if (InstallController.activeSelf)
        {
            UIInstallController uIInstall = InstallController.GetComponent<UIInstallController>();
            charSheet.NewCharacterSheet(uIInstall.CharacternameText.text, uIInstall.perception, uIInstall.charisma, uIInstall.intelligence, uIInstall.vigor, uIInstall.elites, uIInstall.bureaucrats, uIInstall.academics, uIInstall.underworld, InstallController.GetComponentInChildren<ChooseCharacterUIController>().SelectedCharacter, 0, 0, 0, 0);
            charSheet.FillFromLocal();
            charSheet.NewPrevCharacterSheet();
            GetComponent<TimeManagement>().enabled = true;
            InstallController.SetActive(false);

        }
        charSheet.FillFromLocal();
        OSScreen.SetActive(true);
        TutorialController.SetActive(true);
        GetComponent<TimeManagement>().enabled = true;
    }
}
