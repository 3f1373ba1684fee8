/*
 * Drives the first-run tutorial as a chain of numbered steps. Each step is a method that sets
 * CurrentTutorialStep, has the assistant speak through the tablet or phone, highlights one control
 * and attaches a click listener that calls the next step. Other controllers are reached through
 * serialized fields and static members, and progress is stored in the app config text file through
 * TXTReader. Start reads the saved step and, after a delay, hands it to Step, which acts only on 0
 * and 110. Many listeners stay attached after their step, so their handlers check
 * CurrentTutorialStep before advancing, and timed beats are scheduled with the base class's Wait.
 */
using System;
using System.Collections.Generic;
using ELVAVAN;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inherits Wait(delay, callback) from MonoBehaviourWait. Every timed beat in the steps below goes
/// through it, and the callbacks read this instance's fields when they run, not when they are
/// scheduled.
/// </summary>
public class TutorialController : MonoBehaviourWait
{
    #region Definitions

    //Singleton
    public static TutorialController instance = null;

    public PlugController plugController;

    //Game Controllers
    public TimeManagement timeManager;

    public MainController mController;

    public CurrentCaseController currentCaseController;

    public CallPageUIController callPageUIController;

    public CallPanelUIController callPanelUIController;

    public NotificationManagerNew notificationUIController;

    /// <summary>
    /// Disabled in Step0 and re-enabled in Step01, which turns off UI raycasts through this
    /// raycaster while the first phone line is shown.
    /// </summary>
    public GraphicRaycaster BGRaycaster;

    public CasePageUIController casePageUIController;

    public NavPanelUIController navPanelUIController;

    public StudyController studyController;

    public ArgumentsPageUIControllerNew argumentsPage;

    /// <summary>
    /// Step25 also takes the Button component from this highlighter's object, so the highlighter
    /// and the group button must share one GameObject.
    /// </summary>
    public HighlighterTween ArgumentsQualityOfLifeHighlighter;

    /// <summary>
    /// Arg1 and Arg2 highlighters must sit on the argument buttons themselves: Step26, Step28 and
    /// Step29 fetch their Button and HoverTween components through them.
    /// </summary>
    public HighlighterTween Arg1Highlighter;
    public HighlighterTween Arg2Highlighter;

    /// <summary>
    /// Activated near the end of Step44, one second before Step45 restores normal play.
    /// </summary>
    public GameObject TutorialPanel;

    /// <summary>
    /// Counts the distinct variation buttons, Dramatize and Slant, pressed during step 31; Step31
    /// advances when it reaches exactly 2. Nothing in this class resets it.
    /// </summary>
    public int clickedVariationCount = 0;

    //Helper Properties
    public Text tutStepDebugText;

    /// <summary>
    /// Gate for UpdateDebugText; while false, tutStepDebugText is never read or written.
    /// </summary>
    public bool debugText = false;

    /// <summary>
    /// Ensure each of Slant and Dramatize adds to clickedVariationCount only once, however many
    /// times it is pressed.
    /// </summary>
    bool isSlantUsed = false;
    bool isDramatizeUsed = false;

    /// <summary>
    /// Hint markers shown only when the player has not acted a few seconds after being told to
    /// (Step27, Step28, Step43), each hidden again by a listener on the matching button.
    /// </summary>
    public GameObject analysisTargeter;
    public GameObject closeMoralsTargeter;
    public GameObject closeEvidenceTargeter;

    public Button CallButton;
    public Button MailButton;
    public Button ArgumentsButton;
    public Button CaseButton;
    public Button ProfileButton;

    /// <summary>
    /// Highlighted together in Step18; every image needs a HighlighterTween component on the same
    /// object.
    /// </summary>
    public Image[] ProfileStatImages;
    /// <summary>
    /// Start replaces this with a new empty list, so entries set in the Inspector are dropped and
    /// Step18's contact loops only see images added after Start.
    /// </summary>
    public List<Image> ContactStatImages;

    /// <summary>
    /// Switched on in Step1's 12-second beat, together with the reveal of USB 0.
    /// </summary>
    public GameObject USBHighlighter;

    public PhoneUIController phoneUIController;
    public NavUIController navUIController;
    public CaseFilesController caseFileController;

    public NotepadUIController notepadUIController;

    public GameObject callScreenBlocker;

    /// <summary>
    /// Filled in Step3's 10-second beat from the first case file entry, so Step4 can stop exactly
    /// those highlights.
    /// </summary>
    public HighlighterTween[] caseVideoFileHighlighters;

    public GameObject mailObject;

    public MailController mailController;

    /// <summary>
    /// Assigned from outside at run time; Step15 wires a click on it, and the step15ButtonAction
    /// below is invoked without a null check, so both must be set before the player clicks.
    /// </summary>
    public Button step15Button;

    public Action step15ButtonAction;

    /// <summary>
    /// May still be null when Step20 runs; Step20 then polls for it. step20ButtonAction below is
    /// invoked unguarded on click.
    /// </summary>
    public Button step20Button;

    public Action step20ButtonAction;

    public int MaxStep;

    /// <summary>
    /// Current position in the tutorial. Late listeners compare against it so a click only advances
    /// the flow during the step that added the listener. Only 0, 46 and 110 are written to the
    /// config file in this class, so a restart resumes at one of those or falls back to 0.
    /// </summary>
    public int CurrentTutorialStep = 0;

    #endregion

    #region Funcs

    //Run the first object in the tutorial. 
    void Start()
    {
        instance = this;
        ContactStatImages = new List<Image>();

        // The mail controller's object is switched on here, before the delayed Step0 reads and
        // fills its mailbox.
        mailController.gameObject.SetActive(true);

        // Ensures the config file exists before the saved step is read from it and before Step0
        // writes its keys into it.
        MainController.CreateAppConfigIfNotExists();

        // Reads the text stored after the CurrentTutorialStep key and the ':' separator; an empty
        // result is treated below as a fresh start.
        var tutorialStepLineValue = TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "CurrentTutorialStep", ":");
        // int.TryParse writes 0 into CurrentTutorialStep when the text is empty or not a number. A
        // garbled value therefore also ends at step 0, but through the 1.5-second branch.
        int.TryParse(tutorialStepLineValue, out CurrentTutorialStep);

        // A fresh start runs Step0 after 0.5 s, and a saved value is replayed after 1.5 s.
        // Example: saved "110" runs Step110Auto, saved "0" reruns Step0, and saved "46", written
        // by Step45, reaches a case that does nothing.
        if (tutorialStepLineValue == string.Empty)
        {
            Wait(0.5f, () => Step(0));
        }
        else
        {
            Wait(1.5f, () => Step(CurrentTutorialStep));
        }
    }

    /// <summary>
    /// Dispatches a saved step number on load. Only 0 and 110 start anything; 46, the value Step45
    /// stores when the tutorial ends, and every other number leave the game untouched.
    /// </summary>
    public void Step(int step)
    {
        switch (step)
        {
            case 0:
                {
                    Step0();
                    break;
                }
            case 110:
                {
                    Step110Auto();
                    break;
                }
            case 46:
                {
                    break;
                }
            default:
                break;
        }
    }

    //Step:0 Starting step of the tutorial
    void Step0()
    {
        // Blocks clicks through the background raycaster until Step01 turns it back on, so the
        // only way forward is tapping the phone.
        BGRaycaster.enabled = false;
        // The skip button stays disabled for the whole tutorial; Step45 is where it becomes
        // interactable again.
        caseFileController.SkipButton.interactable = false;
        // Both the phone and the tablet typewriters are speech-locked before the first assistant
        // line is shown.
        PhoneUIController.self.speechText.GetComponent<TypeWriterClassic>().isSpeechLocked = true;
        TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().isSpeechLocked = true;

        // Writes the starting progress: step 0, case 1 started, none finished. Because Start sends
        // a saved 0 back here, these keys are rewritten on each restart until Step45 stores 46.
        TXTReader.AddLineValue(Globals.appConfigPath, Globals.appConfigFileName, "CurrentTutorialStep", "0", ":");
        TXTReader.AddLineValue(Globals.appConfigPath, Globals.appConfigFileName, "StartedCase", "1", ":");
        TXTReader.AddLineValue(Globals.appConfigPath, Globals.appConfigFileName, "FinishedCase", "0", ":");

        // Ten per-case result slots, Case0Result to Case9Result, are set to -1.
        TXTReader.AddLineValue(Globals.appConfigPath, Globals.appConfigFileName, "Case0Result", "-1", ":");
        TXTReader.AddLineValue(Globals.appConfigPath, Globals.appConfigFileName, "Case1Result", "-1", ":");
        TXTReader.AddLineValue(Globals.appConfigPath, Globals.appConfigFileName, "Case2Result", "-1", ":");
        TXTReader.AddLineValue(Globals.appConfigPath, Globals.appConfigFileName, "Case3Result", "-1", ":");
        TXTReader.AddLineValue(Globals.appConfigPath, Globals.appConfigFileName, "Case4Result", "-1", ":");
        TXTReader.AddLineValue(Globals.appConfigPath, Globals.appConfigFileName, "Case5Result", "-1", ":");
        TXTReader.AddLineValue(Globals.appConfigPath, Globals.appConfigFileName, "Case6Result", "-1", ":");
        TXTReader.AddLineValue(Globals.appConfigPath, Globals.appConfigFileName, "Case7Result", "-1", ":");
        TXTReader.AddLineValue(Globals.appConfigPath, Globals.appConfigFileName, "Case8Result", "-1", ":");
        TXTReader.AddLineValue(Globals.appConfigPath, Globals.appConfigFileName, "Case9Result", "-1", ":");

        PhoneUIController.NectarPhoneSpeak(TranslationController.instance.GetTranslated("I'm N.E.C.T.A.R, your personal assistant. " +
            "For the first few days of your career I will be showing you how things work around here. Tap your phone to continue."));

        ///Manuel Setup required to setup first case
        currentCaseController.CurrentCaseFileName = "case0";

        // The case mail is built only when the mailbox is empty, so a mailbox that already holds
        // mail is left as is. CurrentCaseFileName is set first so GetCaseMail and
        // inbox_file.caseName both see "case0".
        if (mailController.mailbox.mails.Count == 0)
        {
            var caseMail = currentCaseController.GetCaseMail();

            var inbox_file = new MailEntity();
            inbox_file.caseName = currentCaseController.CurrentCaseFileName;
            inbox_file.entityUniqueID = caseMail.uniqueName;
            inbox_file.isRead = false;
            // A fixed in-game arrival time string is stored on this first mail.
            inbox_file.arrivedAt = "03/13/2279 08:52";

            // CheckUnreadMails runs after the add, so the new unread mail is included in the
            // check.
            mailController.AddNewMail(inbox_file);
            mailController.CheckUnreadMails();
        }

        // Only the phone reacts to clicks here: all five nav flags are false and draggables stay
        // frozen until Step1's 12-second beat.
        phoneUIController.ClickStates(true);

        navUIController.ClickStates(false, false, false, false, false);

        DraggableHelper.draggablesFrozen = true;

        UpdateDebugText();
    }

    //Continue on Step:0.
    //Step:01 Targeting inbox button and mail
    public void Step01()
    {
        // Re-enables the background raycasts switched off in Step0, now that the player has to
        // reach the mail button.
        BGRaycaster.enabled = true;

        UpdateDebugText();
        PhoneUIController.NectarPhoneSpeak(TranslationController.instance.GetTranslated("First, let's check your inbox. See, its blinking."));
        // Highlight and listener form a click-to-advance pair. The click stops the highlight, runs
        // Step1, then clears the button's runtime listeners so later presses do not rerun Step1.
        // RemoveAllListeners leaves listeners assigned in the Inspector in place.
        MailButton.GetComponent<HighlighterTween>().Highlight();
        MailButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            MailButton.GetComponent<HighlighterTween>().StopHighlight();
            this.Step1();
            MailButton.onClick.RemoveAllListeners();
        });

        // The phone becomes unclickable and only the second nav flag is set, the position this
        // step pairs with the mail button.
        phoneUIController.ClickStates(false);

        navUIController.ClickStates(false, true, false, false, false);

        DraggableHelper.draggablesFrozen = true;
    }

    //Continue on Step:01.

    /// <summary>
    ///  Step:1 Reading inital email
    /// </summary>
    void Step1()
    {
        CurrentTutorialStep = 1;
        UpdateDebugText();

        // All nav entries are turned off again once the mail has been opened.
        navUIController.ClickStates(false, false, false, false, false);

        PhoneUIController.ClosePhoneUI(PhoneUIScreens.Nectar);

        // The four Wait calls are all made directly from this method, so their delays form one
        // timeline: arrow at 1.2 s, first tablet line at 2 s, second line at 10 s, and the
        // hand-off back to the phone at 12 s.
        Wait(1.2f, () =>
        {
            PhoneUIController.Arrow(true);
        });

        Wait(2f, () =>
        {
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("It seems you have your first case. Read the email carefully."),
            4f);
        });

        Wait(10f, () =>
        {
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("Ok, I'm moving back to your phone."), 4f);
        });

        Wait(12f, () =>
        {
            // At 12 s the tablet assistant hides, the phone assistant returns, USB 0 and its
            // highlighter appear, and draggables are unfrozen so the drive can be dragged.
            TabletUIController.NectarTabletHide();

            PhoneUIController.Arrow(false);

            PhoneUIController.self.Nectar.gameObject.SetActive(true);

            PhoneUIController.NectarPhoneSpeak(TranslationController.instance.GetTranslated("Justice-X provides you with a secure USB drive for each case. Plug in the blue USB drive to learn more about the case."));

            plugController.RevealUSB(0, true);
            USBHighlighter.SetActive(true);

            DraggableHelper.draggablesFrozen = false;
        });
    }

    /// <summary>
    /// Mirrors CurrentTutorialStep into the debug label. Each step calls it after changing the
    /// number, so the label shows the latest step.
    /// </summary>
    void UpdateDebugText()
    {
        if (debugText)
        {
            tutStepDebugText.text = CurrentTutorialStep.ToString();
        }
    }

    /// <summary>
    ///  Step:2
    /// </summary>
    public void Step2()
    {
        CurrentTutorialStep = 2;
        UpdateDebugText();

        PhoneUIController.NectarPhoneSpeak(TranslationController.instance.GetTranslated("Great. Now click the highlighted folder icon so we can see what our case is."));

        // Only the third nav flag is on, matching the case button highlighted next.
        navUIController.ClickStates(false, false, true, false, false);

        CaseButton.GetComponent<HighlighterTween>().Highlight();
        // The click runs Step3, then freezes draggables again, undoing the unfreeze from Step1's
        // last beat, and finally clears the case button's runtime listeners.
        CaseButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            CaseButton.GetComponent<HighlighterTween>().StopHighlight();
            Step3();
            DraggableHelper.draggablesFrozen = true;
            CaseButton.onClick.RemoveAllListeners();
        });
    }

    /// <summary>
    ///  Step:3  Inspecting USB content
    /// </summary>
    public void Step3()
    {
        CurrentTutorialStep = 3;
        UpdateDebugText();

        // Same timeline pattern as Step1: arrow at 1.2 s, first tablet line at 2 s, and the second
        // line plus the file unlock at 10 s.
        navUIController.ClickStates(false, false, false, false, false);

        PhoneUIController.ClosePhoneUI(PhoneUIScreens.Nectar);

        Wait(1.2f, () =>
        {
            PhoneUIController.Arrow(true);
        });

        Wait(2f, () =>
        {
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("When you plug in your case USB you can access" +
                " all case related content like contacts, case brief and files."), 4f);
        });

        Wait(10f, () =>
        {
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("Click case_brief.mov file so we can" +
                " learn more about the case."), 4f);

            // At 10 s the first entry under fileContentParent becomes clickable, and every
            // HighlighterTween beneath it, inactive ones included, is cached for Step4. That child
            // must exist or GetChild throws.
            caseFileController.fileContentParent.GetChild(0).GetComponent<Button>().interactable = true;
            caseVideoFileHighlighters = caseFileController.fileContentParent.GetChild(0).GetComponentsInChildren<HighlighterTween>(true);

            foreach (var VFHL in caseVideoFileHighlighters)
            {
                VFHL.Highlight();
            }
        });
    }

    public void Step4()
    {
        CurrentTutorialStep = 4;
        UpdateDebugText();

        TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("When you start working on a new case the first thing to do is talk to your client. Call Krut from your phone."), 4f);

        // The arrow raised in Step3 is lowered, and the video file highlights cached in Step3 are
        // stopped.
        PhoneUIController.Arrow(false);

        foreach (var VFHL in caseVideoFileHighlighters)
        {
            VFHL.StopHighlight();
        }

        // Contacts open one second after the instruction line is sent to the tablet.
        Wait(1f, () =>
        {
            PhoneUIController.OpenContacts();
        });
    }

    /// <summary>
    /// Steps 5, 7, 8 and 9 only record their number and hide the tablet assistant; none of them
    /// schedules the next step.
    /// </summary>
    public void Step5()
    {
        CurrentTutorialStep = 5;
        UpdateDebugText();
        TabletUIController.NectarTabletHide();
    }

    public void Step6()
    {
        CurrentTutorialStep = 6;
        UpdateDebugText();
        // Two seconds after step 6 is recorded, the tablet shows the tip about bending time with
        // shift.
        Wait(2f, () =>
        {
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("You can press shift to bend time and rush through " +
            "most annoying parts of your daily grind."), 4f);
        });

    }

    public void Step7()
    {
        CurrentTutorialStep = 7;
        UpdateDebugText();
        TabletUIController.NectarTabletHide();
    }

    public void Step8()
    {
        CurrentTutorialStep = 8;
        UpdateDebugText();
        TabletUIController.NectarTabletHide();
    }

    public void Step9()
    {
        CurrentTutorialStep = 9;
        UpdateDebugText();
        TabletUIController.NectarTabletHide();
    }

    /// <summary>
    /// Step10 Notepad and writer interaction
    /// </summary>
    public void Step10()
    {
        CurrentTutorialStep = 10;
        UpdateDebugText();

        // Timeline: the tablet is hidden now and again at 10 s. At 11 s the notepad is allowed in
        // the tutorial and the note-taking line is spoken.
        TabletUIController.NectarTabletHide();

        Wait(10f, () =>
        {
            TabletUIController.NectarTabletHide();
        });

        Wait(11f, () =>
        {
            notepadUIController.isAllowedOnTut = true;
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("Looks like there is nothing left to talk about. " +
                "I hope you took notes on key points because pen & paper is the way."), 4f);


            // Runs each time the tablet typewriter finishes a line: it opens the notepad if
            // closed, otherwise fills it when it has at most one nav button. It is not removed
            // here, so it keeps reacting to later tablet lines until a RemoveAllListeners on this
            // event; in this class that first happens in Step24's callback.
            TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(() =>
            {
                if (!notepadUIController.isOpen)
                {
                    notepadUIController.Toggle();
                }
                else
                {
                    if (notepadUIController.NavButtons.Count <= 1)
                    {
                        notepadUIController.FillNotePad();
                    }
                }
            });
        });

    }

    /// <summary>
    /// Step11 Content that the character revealed and the crossable notations
    /// </summary>
    public void Step11()
    {
        TabletUIController.NectarTabletHide();
        CurrentTutorialStep = 11;
        UpdateDebugText();

        // Records step 11 after hiding the tablet, and raises the call screen blocker over the
        // call page.
        callScreenBlocker.SetActive(true);
    }

    /// <summary>
    /// Step12 
    /// </summary>
    public void Step12()
    {
        TabletUIController.NectarTabletHide();
        CurrentTutorialStep = 12;
        UpdateDebugText();
    }

    /// <summary>
    /// Step13 Go back to contacts
    /// </summary>
    public void Step13()
    {
        CurrentTutorialStep = 13;
        UpdateDebugText();

        // Nav entries stay off for 8 s. After that, the call button is highlighted, given a
        // one-shot listener to Step14, and made the only clickable nav entry.
        navUIController.ClickStates(false, false, false, false, false);
        TabletUIController.NectarTabletHide();

        Wait(8f, () =>
        {
            CallButton.GetComponent<HighlighterTween>().Highlight();
            CallButton.onClick.AddListener(() =>
            {
                CallButton.GetComponent<HighlighterTween>().StopHighlight();
                Step14();
                CallButton.onClick.RemoveAllListeners();
            });
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("Ok, lets go back to the phone call. Your client is waiting."), 4f);
            navUIController.ClickStates(true, false, false, false, false);
        });
    }

    public void Step14()
    {
        // Forwards straight to Step15, so 14 is never stored in CurrentTutorialStep.
        Step15();
    }

    /// <summary>
    /// Step15 Select the answer that has stat highlighter
    /// </summary>
    public void Step15()
    {
        TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("The answer that I highlighted is unique because of your higher intelligence stat. Let’s use your brighter side."), 4f);
        CurrentTutorialStep = 15;
        UpdateDebugText();
        // GetComponentsInChildren(true) also returns highlighters on inactive children, so the
        // stat marker on the answer is highlighted even while hidden.
        foreach (var _hltWstep15 in step15Button.GetComponentsInChildren<HighlighterTween>(true)) //Use it to highlight better answer
        {
            _hltWstep15.Highlight();
        }

        // On click, Step17 runs first, then step15ButtonAction, then the answer button is
        // destroyed. Unity defers Destroy to the end of the frame, so this handler completes
        // normally, and the listener goes away with the button.
        step15Button.onClick.AddListener(() =>
        {
            Step17();
            step15ButtonAction.Invoke();
            Destroy((step15Button.gameObject));
        });
    }

    /// <summary>
    /// Step16
    /// </summary>
    public void Step16()
    {
        CurrentTutorialStep = 16;
        UpdateDebugText();
    }

    /// <summary>
    /// Step17  Proccess of selecion answer is completed CV revealed.
    /// </summary>
    public void Step17()
    {
        CurrentTutorialStep = 17;
        UpdateDebugText();
        // Locks the call page while the player goes to the profile; Step39 unlocks it.
        callPageUIController.IsLocked(true);
        TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("You have 3 more stats other than intelligence. Lets have a look at them from your profile. Select the highlighted button."), 4f);
        // Only the fourth nav flag is on, matching the profile button. Its click hides the tablet,
        // stops the highlight, runs Step18 and clears the button's runtime listeners.
        navUIController.ClickStates(false, false, false, true, false);
        ProfileButton.GetComponent<HighlighterTween>().Highlight();
        ProfileButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            TabletUIController.NectarTabletHide();
            ProfileButton.GetComponent<HighlighterTween>().StopHighlight();
            Step18();
            ProfileButton.onClick.RemoveAllListeners();
        });
    }

    public void Step18()
    {
        CurrentTutorialStep = 18;
        UpdateDebugText();
        navUIController.ClickStates(false, false, false, false, false);

        // All six Wait calls are scheduled at once, so the delays are a timeline: CV line at 2.5
        // s, stat highlights and names at 7 s, stat explanation at 12 s, contact highlights at 19
        // s, contact points at 28 s, and the return to the call at 34 s.
        Wait(2.5f, () =>
        {
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("This is your CV. Have a look at the stats you have."), 4f);
        });

        Wait(7f, () =>
        {
            foreach (Image _pStatImg in ProfileStatImages)
            {
                _pStatImg.GetComponent<HighlighterTween>().Highlight();
            }
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("There are 4 main stats: Perception, Intelligence, Charisma and Endurance."), 4f);
        });

        Wait(12f, () =>
        {
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("Each stat changes your gameplay experience slightly. " +
                "You can improve stats when you make unique choices as we did previously."), 4f);
        });

        Wait(19f, () =>
        {
            foreach (Image _pStatImg in ProfileStatImages)
            {
                _pStatImg.GetComponent<HighlighterTween>().StopHighlight();
            }
            // ContactStatImages starts empty in Start, so this loop and the one at 34 s only touch
            // images added to the list later.
            foreach (Image _cStatImg in ContactStatImages)
            {
                _cStatImg.GetComponent<HighlighterTween>().Highlight();
            }
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("Another key factor is your contact network. " +
                "There are 4 different types of contacts: Academics, Bureaucrats, Elites and Underworld."), 4f);
        });

        Wait(28f, () =>
        {
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("You get one contact point at the end of each case. Each contact point reveals a new legal path you can pursue."), 4f);
        });

        Wait(34f, () =>
        {
            foreach (Image _cStatImg in ContactStatImages)
            {
                _cStatImg.GetComponent<HighlighterTween>().StopHighlight();
            }
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("Let's go back to your client. He is waiting."), 4f);
            // At 34 s only the call nav entry is enabled. Its click stops every call button
            // highlight, inactive children included, then goes to Step20 and clears the call
            // button's runtime listeners.
            navUIController.ClickStates(true, false, false, false, false);

            foreach (var _hltCallButton in CallButton.GetComponentsInChildren<HighlighterTween>(true))
            {
                _hltCallButton.Highlight();
            }

            CallButton.onClick.AddListener(() =>
            {
                foreach (var _hltCallButton in CallButton.GetComponentsInChildren<HighlighterTween>(true))
                {
                    _hltCallButton.StopHighlight();
                }
                Step20();
                CallButton.onClick.RemoveAllListeners();
            });
        });
    }

    /// <summary>
    /// Step20
    /// </summary>
    public void Step20()
    {
        Debug.Log("STEP20 CALLED");
        TabletUIController.NectarTabletHide();
        // The step number is set at once, but the debug label is refreshed only when the answer
        // button has been found.
        CurrentTutorialStep = 20;
        // step20Button is filled in from outside, possibly after this call. If it is already set,
        // it is wired at once. Otherwise the nested Wait calls poll every 2 s, up to 16 times (2 s
        // to 32 s after the call). The first poll that finds it wires it and stops; if all 16
        // polls find null, nothing is wired.
        if (step20Button == null)
        {
            Wait(2f, () =>
            {
                if (step20Button != null)
                {
                    UpdateDebugText();
                    // Clicking invokes step20ButtonAction, which must be set by then, and advances
                    // to Step21. Every nested level below repeats this same wiring and
                    // highlighting.
                    step20Button.onClick.AddListener(() =>
                    {
                        step20ButtonAction.Invoke();
                        Step21();
                    });

                    foreach (var _hltCallButton in step20Button.GetComponentsInChildren<HighlighterTween>(true))
                    {
                        _hltCallButton.Highlight();
                    }
                }
                else
                {
                    Wait(2f, () =>
                    {
                        if (step20Button != null)
                        {
                            UpdateDebugText();
                            step20Button.onClick.AddListener(() =>
                            {
                                step20ButtonAction.Invoke();
                                Step21();
                            });

                            foreach (var _hltCallButton in step20Button.GetComponentsInChildren<HighlighterTween>(true))
                            {
                                _hltCallButton.Highlight();
                            }
                        }
                        else
                        {
                            Wait(2f, () =>
                            {
                                if (step20Button != null)
                                {
                                    UpdateDebugText();
                                    step20Button.onClick.AddListener(() =>
                                    {
                                        step20ButtonAction.Invoke();
                                        Step21();
                                    });

                                    foreach (var _hltCallButton in step20Button.GetComponentsInChildren<HighlighterTween>(true))
                                    {
                                        _hltCallButton.Highlight();
                                    }
                                }
                                else
                                {
                                    Wait(2f, () =>
                                    {
                                        if (step20Button != null)
                                        {
                                            UpdateDebugText();
                                            step20Button.onClick.AddListener(() =>
                                            {
                                                step20ButtonAction.Invoke();
                                                Step21();
                                            });

                                            foreach (var _hltCallButton in step20Button.GetComponentsInChildren<HighlighterTween>(true))
                                            {
                                                _hltCallButton.Highlight();
                                            }
                                        }
                                        else
                                        {
                                            Wait(2f, () =>
                                            {
                                                if (step20Button != null)
                                                {
                                                    UpdateDebugText();
                                                    step20Button.onClick.AddListener(() =>
                                                    {
                                                        step20ButtonAction.Invoke();
                                                        Step21();
                                                    });

                                                    foreach (var _hltCallButton in step20Button.GetComponentsInChildren<HighlighterTween>(true))
                                                    {
                                                        _hltCallButton.Highlight();
                                                    }
                                                }
                                                else
                                                {
                                                    Wait(2f, () =>
                                                    {
                                                        if (step20Button != null)
                                                        {
                                                            UpdateDebugText();
                                                            step20Button.onClick.AddListener(() =>
                                                            {
                                                                step20ButtonAction.Invoke();
                                                                Step21();
                                                            });

                                                            foreach (var _hltCallButton in step20Button.GetComponentsInChildren<HighlighterTween>(true))
                                                            {
                                                                _hltCallButton.Highlight();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            Wait(2f, () =>
                                                            {
                                                                if (step20Button != null)
                                                                {
                                                                    UpdateDebugText();
                                                                    step20Button.onClick.AddListener(() =>
                                                                    {
                                                                        step20ButtonAction.Invoke();
                                                                        Step21();
                                                                    });

                                                                    foreach (var _hltCallButton in step20Button.GetComponentsInChildren<HighlighterTween>(true))
                                                                    {
                                                                        _hltCallButton.Highlight();
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    Wait(2f, () =>
                                                                    {
                                                                        if (step20Button != null)
                                                                        {
                                                                            UpdateDebugText();
                                                                            step20Button.onClick.AddListener(() =>
                                                                            {
                                                                                step20ButtonAction.Invoke();
                                                                                Step21();
                                                                            });

                                                                            foreach (var _hltCallButton in step20Button.GetComponentsInChildren<HighlighterTween>(true))
                                                                            {
                                                                                _hltCallButton.Highlight();
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            Wait(2f, () =>
                                                                            {
                                                                                if (step20Button != null)
                                                                                {
                                                                                    UpdateDebugText();
                                                                                    step20Button.onClick.AddListener(() =>
                                                                                    {
                                                                                        step20ButtonAction.Invoke();
                                                                                        Step21();
                                                                                    });

                                                                                    foreach (var _hltCallButton in step20Button.GetComponentsInChildren<HighlighterTween>(true))
                                                                                    {
                                                                                        _hltCallButton.Highlight();
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    Wait(2f, () =>
                                                                                    {
                                                                                        if (step20Button != null)
                                                                                        {
                                                                                            UpdateDebugText();
                                                                                            step20Button.onClick.AddListener(() =>
                                                                                            {
                                                                                                step20ButtonAction.Invoke();
                                                                                                Step21();
                                                                                            });

                                                                                            foreach (var _hltCallButton in step20Button.GetComponentsInChildren<HighlighterTween>(true))
                                                                                            {
                                                                                                _hltCallButton.Highlight();
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            Wait(2f, () =>
                                                                                            {
                                                                                                if (step20Button != null)
                                                                                                {
                                                                                                    UpdateDebugText();
                                                                                                    step20Button.onClick.AddListener(() =>
                                                                                                    {
                                                                                                        step20ButtonAction.Invoke();
                                                                                                        Step21();
                                                                                                    });

                                                                                                    foreach (var _hltCallButton in step20Button.GetComponentsInChildren<HighlighterTween>(true))
                                                                                                    {
                                                                                                        _hltCallButton.Highlight();
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    Wait(2f, () =>
                                                                                                    {
                                                                                                        if (step20Button != null)
                                                                                                        {
                                                                                                            UpdateDebugText();
                                                                                                            step20Button.onClick.AddListener(() =>
                                                                                                            {
                                                                                                                step20ButtonAction.Invoke();
                                                                                                                Step21();
                                                                                                            });

                                                                                                            foreach (var _hltCallButton in step20Button.GetComponentsInChildren<HighlighterTween>(true))
                                                                                                            {
                                                                                                                _hltCallButton.Highlight();
                                                                                                            }
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            Wait(2f, () =>
                                                                                                            {
                                                                                                                if (step20Button != null)
                                                                                                                {
                                                                                                                    UpdateDebugText();
                                                                                                                    step20Button.onClick.AddListener(() =>
                                                                                                                    {
                                                                                                                        step20ButtonAction.Invoke();
                                                                                                                        Step21();
                                                                                                                    });

                                                                                                                    foreach (var _hltCallButton in step20Button.GetComponentsInChildren<HighlighterTween>(true))
                                                                                                                    {
                                                                                                                        _hltCallButton.Highlight();
                                                                                                                    }
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    Wait(2f, () =>
                                                                                                                    {
                                                                                                                        if (step20Button != null)
                                                                                                                        {
                                                                                                                            UpdateDebugText();
                                                                                                                            step20Button.onClick.AddListener(() =>
                                                                                                                            {
                                                                                                                                step20ButtonAction.Invoke();
                                                                                                                                Step21();
                                                                                                                            });

                                                                                                                            foreach (var _hltCallButton in step20Button.GetComponentsInChildren<HighlighterTween>(true))
                                                                                                                            {
                                                                                                                                _hltCallButton.Highlight();
                                                                                                                            }
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            Wait(2f, () =>
                                                                                                                            {
                                                                                                                                if (step20Button != null)
                                                                                                                                {
                                                                                                                                    UpdateDebugText();
                                                                                                                                    step20Button.onClick.AddListener(() =>
                                                                                                                                    {
                                                                                                                                        step20ButtonAction.Invoke();
                                                                                                                                        Step21();
                                                                                                                                    });

                                                                                                                                    foreach (var _hltCallButton in step20Button.GetComponentsInChildren<HighlighterTween>(true))
                                                                                                                                    {
                                                                                                                                        _hltCallButton.Highlight();
                                                                                                                                    }
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    Wait(2f, () =>
                                                                                                                                    {
                                                                                                                                        if (step20Button != null)
                                                                                                                                        {
                                                                                                                                            UpdateDebugText();
                                                                                                                                            step20Button.onClick.AddListener(() =>
                                                                                                                                            {
                                                                                                                                                step20ButtonAction.Invoke();
                                                                                                                                                Step21();
                                                                                                                                            });

                                                                                                                                            foreach (var _hltCallButton in step20Button.GetComponentsInChildren<HighlighterTween>(true))
                                                                                                                                            {
                                                                                                                                                _hltCallButton.Highlight();
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                    });
                                                                                                                                }
                                                                                                                            });
                                                                                                                        }
                                                                                                                    });
                                                                                                                }
                                                                                                            });
                                                                                                        }
                                                                                                    });
                                                                                                }
                                                                                            });
                                                                                        }
                                                                                    });
                                                                                }
                                                                            });
                                                                        }
                                                                    });
                                                                }
                                                            });
                                                        }
                                                    });
                                                }
                                            });
                                        }
                                    });
                                }
                            });
                        }
                    });
                }
            });
        }
        else
        {
            // The button already exists, so the listener and the highlights are attached
            // immediately, with the same wiring as the polling branches.
            UpdateDebugText();
            step20Button.onClick.AddListener(() =>
            {
                step20ButtonAction.Invoke();
                Step21();
            });

            foreach (var _hltCallButton in step20Button.GetComponentsInChildren<HighlighterTween>(true))
            {
                _hltCallButton.Highlight();
            }
        }
    }

    public void Step21()
    {
        // Steps 21 and 22 only record progress; 22 also hides the tablet first.
        CurrentTutorialStep = 21;
        UpdateDebugText();
    }

    public void Step22()
    {
        TabletUIController.NectarTabletHide();
        CurrentTutorialStep = 22;
        UpdateDebugText();
    }

    /// <summary>
    /// Step23 Arguments page.
    /// </summary>
    public void Step23()
    {
        // All four variation flags and both morals buttons are switched off before the arguments
        // page opens. Later steps enable them selectively: the morals button in Step27, the close
        // button in Step28, and variation flags in Step30 and Step31.
        argumentsPage.VariationButtonsInteractable(false, false, false, false);
        argumentsPage.CloseAboutMoralsButton.interactable = false;
        argumentsPage.moralFoundationsButton.interactable = false;
        CurrentTutorialStep = 23;
        UpdateDebugText();
        TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("Let’s look at how arguments work. Select the highlighted button."), 4f);
        // Only the fifth nav flag is on, matching the arguments button. Its click stops the
        // highlights and clears the button's runtime listeners before calling Step24.
        navUIController.ClickStates(false, false, false, false, true);

        foreach (var _hltArg in ArgumentsButton.GetComponentsInChildren<HighlighterTween>(true))
        {
            _hltArg.Highlight();
        }

        ArgumentsButton.onClick.AddListener(() =>
        {
            foreach (var _hltArg in ArgumentsButton.GetComponentsInChildren<HighlighterTween>(true))
            {
                _hltArg.StopHighlight();
            }
            ArgumentsButton.onClick.RemoveAllListeners();
            Step24();
        });
    }


    /// <summary>
    /// Step24
    /// </summary>
    public void Step24()
    {
        // Each arguments step up to Step28 sets all four variation flags to false on entry; here
        // the nav is also closed off.
        argumentsPage.VariationButtonsInteractable(false, false, false, false);
        navUIController.ClickStates(false, false, false, false, false);
        CurrentTutorialStep = 24;
        UpdateDebugText();
        Wait(1f, () =>
        {
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("This section contains a list of arguments you can use in the courtroom."), 4f);

            // One-shot chain: after the tablet finishes typing, 3.5 s pass, Step25 runs, and all
            // OnWritingFinished listeners are cleared, this one and any left from Step10 included,
            // so later lines do not repeat it.
            TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(() =>
            {
                Wait(3.5f, () =>
                {
                    Step25();
                    TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.RemoveAllListeners();
                });
            });
        });
    }


    /// <summary>
    /// Step25 Each arg group consists of sentences about the topic.
    /// </summary>
    public void Step25()
    {
        argumentsPage.VariationButtonsInteractable(false, false, false, false);
        CurrentTutorialStep = 25;
        UpdateDebugText();

        TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("Each argument group consists of one or more sentences. Let's study the 'Quality of Life' group."), 4f);
        ArgumentsQualityOfLifeHighlighter.Highlight();
        // The listener stays on the group button; the step-25 check makes later clicks do nothing,
        // and the first valid click also disables the button. The button is made interactable only
        // after the listener is attached.
        ArgumentsQualityOfLifeHighlighter.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (CurrentTutorialStep == 25)
            {
                Step26();
                ArgumentsQualityOfLifeHighlighter.StopHighlight();
                ArgumentsQualityOfLifeHighlighter.GetComponent<Button>().interactable = false;
            }
        });
        ArgumentsQualityOfLifeHighlighter.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Step26 Display arguments
    /// </summary>
    public void Step26()
    {
        argumentsPage.VariationButtonsInteractable(false, false, false, false);
        CurrentTutorialStep = 26;
        UpdateDebugText();
        // Arg2 stays disabled until Step28's 5-second beat, so only Arg1 can be chosen here.
        Arg2Highlighter.GetComponent<Button>().interactable = false;

        TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("'Quality of life' contains 2 arguments. Now click on [No Priors] argument."), 4f);
        Arg1Highlighter.GetComponent<Button>().interactable = true;
        // Hover is switched off while Arg1 is highlighted. The first valid click turns it back on
        // and disables the button so it cannot be chosen again.
        Arg1Highlighter.GetComponent<HoverTween>().hoverEnabled = false;
        Arg1Highlighter.Highlight();
        Arg1Highlighter.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (CurrentTutorialStep == 26)
            {
                Step27();
                Arg1Highlighter.StopHighlight();
                Arg1Highlighter.GetComponent<HoverTween>().hoverEnabled = true;
                Arg1Highlighter.GetComponent<Button>().interactable = false;
            }
        });


    }

    /// <summary>
    /// Step27 Analize tut about the argument just once
    /// </summary>
    public void Step27()
    {
        argumentsPage.VariationButtonsInteractable(false, false, false, false);
        CurrentTutorialStep = 27;
        UpdateDebugText();
        TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("My analysis shows the moral impact of this argument" +
            " on the judge and the jury, if you choose to use it."), 4f);

        // Chain after the analysis line finishes typing. 5.5 s later the morals button is enabled,
        // highlighted and wired to Step28, and the next line is spoken. The listeners are cleared
        // at the end of that callback so the new line's completion does not restart the chain.
        TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(() =>
        {
            Wait(5.5f, () =>
            {
                argumentsPage.moralFoundationsButton.interactable = true;
                TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("You can click on the question mark on the top right to learn more about moral values."), 4f);

                // Hint timer: 6 s after the button is enabled, if the player is still on step 27,
                // the analysis targeter appears and a listener hides it on the next press. If
                // Step28 has already started, nothing is shown.
                Wait(6f, () =>
                {
                    if (CurrentTutorialStep == 27)
                    {
                        analysisTargeter.gameObject.SetActive(true);
                        argumentsPage.moralFoundationsButton.onClick.AddListener(() =>
                        {
                            analysisTargeter.gameObject.SetActive(false);
                        });
                    }
                });

                foreach (var hlt in argumentsPage.moralFoundationsButton.GetComponentsInChildren<HighlighterTween>(true))
                {
                    hlt.Highlight();
                }
                // The press runs Step28, stops the highlights, then clears the button's runtime
                // listeners, which also drops the targeter-hiding listener if one was added.
                argumentsPage.moralFoundationsButton.onClick.AddListener(() =>
                {
                    Step28();
                    foreach (var hlt in argumentsPage.moralFoundationsButton.GetComponentsInChildren<HighlighterTween>(true))
                    {
                        hlt.StopHighlight();
                    }
                    argumentsPage.moralFoundationsButton.onClick.RemoveAllListeners();
                });
                TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.RemoveAllListeners();
            });
        });

    }

    /// <summary>
    /// Step28 About morals
    /// </summary>
    public void Step28()
    {
        argumentsPage.VariationButtonsInteractable(false, false, false, false);
        CurrentTutorialStep = 28;
        UpdateDebugText();
        // The close button's listener is attached now, but the button stays disabled from Step23
        // until the 5-second beat below.
        argumentsPage.CloseAboutMoralsButton.onClick.AddListener(() =>
        {
            Step29();
            // Called without true, so only highlighters on active children are stopped; the
            // Highlight call below uses the same form.
            foreach (var hlt in argumentsPage.CloseAboutMoralsButton.GetComponentsInChildren<HighlighterTween>())
            {
                hlt.StopHighlight();
            }
            argumentsPage.CloseAboutMoralsButton.onClick.RemoveAllListeners();
        });

        TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("You can return to this info box to refresh your knowledge on morals" +
            " whenever you want."), 4f);

        // After the line finishes typing and 5 s pass, the close button and Arg2 are enabled and
        // highlighted. 12 s after that, if still on step 28, the close targeter is shown. Clearing
        // OnWritingFinished at the end keeps the next line from rerunning this block.
        TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(() =>
        {
            Wait(5f, () =>
            {
                argumentsPage.CloseAboutMoralsButton.interactable = true;
                Arg2Highlighter.GetComponent<Button>().interactable = true;
                TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("Now close the information window and let's study the other argument: [No Work]"), 4f);

                Wait(12f, () =>
                {
                    if (CurrentTutorialStep == 28)
                    {
                        closeMoralsTargeter.gameObject.SetActive(true);
                        argumentsPage.CloseAboutMoralsButton.onClick.AddListener(() =>
                        {
                            closeMoralsTargeter.gameObject.SetActive(false);
                        });
                    }
                });

                foreach (var hlt in argumentsPage.CloseAboutMoralsButton.GetComponentsInChildren<HighlighterTween>())
                {
                    hlt.Highlight();
                }
                TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.RemoveAllListeners();
            });
        });
    }

    /// <summary>
    /// Step29 Display second arg
    /// </summary>
    public void Step29()
    {
        CurrentTutorialStep = 29;
        UpdateDebugText();
        // Same pattern as Arg1 in Step26: hover is off while highlighted, and the step-29 check
        // guards the listener. The first valid click restores hover, disables the button and goes
        // to Step30.
        Arg2Highlighter.GetComponent<HoverTween>().hoverEnabled = false;
        Arg2Highlighter.Highlight();
        Arg2Highlighter.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (CurrentTutorialStep == 29)
            {
                Step30();
                Arg2Highlighter.StopHighlight();
                Arg2Highlighter.GetComponent<HoverTween>().hoverEnabled = true;
                Arg2Highlighter.GetComponent<Button>().interactable = false;
            }
        });
    }

    /// <summary>
    /// Step30 Variations of arguments and types
    /// </summary>
    public void Step30()
    {
        CurrentTutorialStep = 30;
        UpdateDebugText();
        // Timeline: the care and fairness line now, the rhetoric line at 6 s, and at 15 s only the
        // last variation flag is set while the Focus button is highlighted and wired to Step31.
        TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("As you can see this argument is strong in care and fairness values."), 4f);

        Wait(6f, () =>
        {
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("You should be aware that being a lawyer requires as much rhetoric as" +
                " it requires knowledge. I’ve prepared different versions of the argument for you."), 4f);
        });

        Wait(15f, () =>
        {
            argumentsPage.VariationButtonsInteractable(false, false, false, true);
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("Now click on 'Focus' to see the version of the argument that emphasizes its main point."), 4f);

            foreach (var hl in argumentsPage.FocusButton.GetComponentsInChildren<HighlighterTween>())
            {
                hl.Highlight();
            }
            argumentsPage.FocusButton.onClick.AddListener(() =>
            {
                // The Focus listener stays attached; the step-30 check makes later Focus presses
                // do nothing.
                if (CurrentTutorialStep == 30)
                {
                    foreach (var hl in argumentsPage.FocusButton.GetComponentsInChildren<HighlighterTween>())
                    {
                        hl.StopHighlight();
                    }
                    Step31();
                }
            });
        });
    }

    /// <summary>
    /// Step31 User can use all types as much as they want ( atleast 1 for each ) - Step32 Info about study and calling attorneyOS
    /// </summary>
    public void Step31()
    {
        CurrentTutorialStep = 31;
        UpdateDebugText();
        // Sets the first, second and fourth variation flags and leaves the third off.
        argumentsPage.VariationButtonsInteractable(true, true, false, true);
        TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("You see? There are other variations too: Dramatize and Slant. Try them and see how your argument changes."), 4f);
        // Each listener counts its own button once through its used flag and advances when the
        // count reaches exactly 2. Example: Dramatize, Dramatize, Slant gives counts 1, 1, 2, and
        // Step32 runs on the Slant press. A press after that sees step 32 and does nothing.
        argumentsPage.DramatizeButton.onClick.AddListener(() =>
        {
            if (CurrentTutorialStep == 31)
            {
                if (!isDramatizeUsed)
                {
                    clickedVariationCount++;
                }
                isDramatizeUsed = true;
                if (clickedVariationCount == 2)
                {
                    Step32();
                }
            }
        });
        argumentsPage.SlantButton.onClick.AddListener(() =>
        {
            if (CurrentTutorialStep == 31)
            {
                if (!isSlantUsed)
                {
                    clickedVariationCount++;
                }
                isSlantUsed = true;
                if (clickedVariationCount == 2)
                {
                    Step32();
                }
            }
        });
    }


    /// <summary>
    /// Step32
    /// </summary>
    public void Step32()
    {
        CurrentTutorialStep = 32;
        UpdateDebugText();
        TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("Good. You can access all the available variations when you connect to the courtroom servers. I’ve shown variations here to help you prepare."), 4f);

        // Two chained links on the tablet typewriter. 3 s after the variations line finishes, the
        // second line is spoken and the listener list is swapped for the next link. 3.5 s after
        // that line finishes, the study line is spoken and the Study button is enabled and wired.
        // Each link clears OnWritingFinished so it runs once.
        TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(() =>
        {
            Wait(3f, () =>
            {
                TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("Speaking of preparing, you can't just rely on me while preparing for court," +
                    " right? I'm just a poor old AI."), 4f);
                TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.RemoveAllListeners();
                TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(() =>
                {
                    Wait(3.5f, () =>
                    {
                        TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("Click the study button to further study the selected argument group."), 4f);
                        argumentsPage.StudyButton.interactable = true;
                        foreach (var hlt in argumentsPage.StudyButton.GetComponentsInChildren<HighlighterTween>())
                        {
                            hlt.Highlight();
                        }
                        argumentsPage.StudyButton.onClick.AddListener(() =>
                        {
                            // Guarded to step 32. The first valid click stops the highlights,
                            // forces a hover on the Study button, moves to Step33 and then
                            // disables the button.
                            if (CurrentTutorialStep == 32)
                            {
                                Debug.Log("EVENT EKLENDI");
                                foreach (var hlt in argumentsPage.StudyButton.GetComponentsInChildren<HighlighterTween>())
                                {
                                    hlt.StopHighlight();
                                }
                                argumentsPage.StudyButton.GetComponent<HoverTween>().Hover();
                                Step33();
                                argumentsPage.StudyButton.interactable = false;
                            }
                        });
                        TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.RemoveAllListeners();
                    });
                });
            });
        });
    }

    /// <summary>
    /// Step33
    /// </summary>
    public void Step33()
    {
        CurrentTutorialStep = 33;
        UpdateDebugText();
        // Waits 16 s from the study click and clears tablet typing listeners. It then sends the
        // player back to the call with only the call nav entry enabled and a one-shot listener to
        // Step34.
        Wait(16f, () =>
        {
            TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.RemoveAllListeners();
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("That's enough for now. Krut is still waiting on the line. Let's return to the call."), 4f);
            navUIController.ClickStates(true, false, false, false, false);
            CallButton.GetComponent<HighlighterTween>().Highlight();
            CallButton.onClick.AddListener(() =>
            {
                Step34();
                CallButton.GetComponent<HighlighterTween>().StopHighlight();
                CallButton.onClick.RemoveAllListeners();
            });

        });
    }

    /// <summary>
    /// Step34
    /// </summary>
    public void Step34()
    {
        CurrentTutorialStep = 34;
        UpdateDebugText();
        TabletUIController.NectarTabletSpeak(
            TranslationController.instance.GetTranslated(
            "Now use your notepad and go back to 'Events of the Incident Day'. We can ask our client for witnesses."), 4f);

        // Toggle is called only when isOpen is false, the same check Step10 uses. NavButtons must
        // hold at least one button, because index 0 is the one enabled, highlighted and wired
        // here.
        if (!notepadUIController.isOpen)
        {
            notepadUIController.Toggle();
        }

        notepadUIController.NavButtons[0].interactable = true;
        notepadUIController.NavButtons[0].GetComponent<HighlighterTween>().Highlight();
        // Guarded to step 34. The first valid click stops the highlight, advances to Step35,
        // disables the nav button and hides the tablet.
        notepadUIController.NavButtons[0].onClick.AddListener(() =>
        {
            if (CurrentTutorialStep == 34)
            {
                notepadUIController.NavButtons[0].GetComponent<HighlighterTween>().StopHighlight();
                Step35();
                notepadUIController.NavButtons[0].interactable = false;
                TabletUIController.NectarTabletHide();
            }
        });
    }

    /// <summary>
    /// Step35
    /// </summary>
    public void Step35()
    {
        // Steps 35 to 37 only record progress; 36 also hides the tablet.
        CurrentTutorialStep = 35;
        UpdateDebugText();
    }

    /// <summary>
    /// Step36
    /// </summary>
    public void Step36()
    {
        CurrentTutorialStep = 36;
        UpdateDebugText();
        TabletUIController.NectarTabletHide();
    }

    /// <summary>
    /// Step37
    /// </summary>
    public void Step37()
    {
        CurrentTutorialStep = 37;
        UpdateDebugText();
    }

    /// <summary>
    /// Step38
    /// </summary>
    public void Step38()
    {
        // Locks the call page as step 38 is recorded; Step39 lifts the lock 4 s after its line.
        callPageUIController.IsLocked(true);
        CurrentTutorialStep = 38;
        UpdateDebugText();
    }

    /// <summary>
    /// Step39
    /// </summary>
    public void Step39()
    {
        navUIController.ClickStates(false, false, false, false, false);
        CurrentTutorialStep = 39;
        UpdateDebugText();
        // The end-of-call line is spoken at once; the controls for ending the call are set up 4 s
        // later.
        TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("You discovered everything there is to learn from your client."
            + " End the conversation and let me show you other tasks you can do via AttorneyOS."), 4f);

        Wait(4f, () =>
        {
            // Unlocks the call page, then sets both enabled and interactable on the call panel's
            // leave button and highlights it.
            callPageUIController.IsLocked(false);
            phoneUIController.callPanelUIController.leaveButton.enabled = true;
            phoneUIController.callPanelUIController.leaveButton.interactable = true;
            foreach (var _hltW in phoneUIController.callPanelUIController.leaveButton.GetComponentsInChildren<HighlighterTween>(true))
            {
                _hltW.Highlight();
            }

            // The done button is the last entry of answerButtons, so that list must not be empty
            // when this beat runs.
            Button DoneButton = callPageUIController.answerButtons[callPageUIController.answerButtons.Count - 1];
            DoneButton.interactable = true;
            // First listener on the done button. It disables every answer button and posts the
            // attorney's closing line under the name that CharacterSheet.FillFromLocal loads. It
            // then locks the page, ends the call and opens contacts at 3 s, and unlocks the page
            // at 5 s.
            DoneButton.onClick.AddListener(() =>
            {
                foreach (var _btn in callPageUIController.answerButtons)
                {
                    _btn.interactable = false;
                }
                callPageUIController.answerButtons[callPageUIController.answerButtons.Count - 1].interactable = false;

                var charSheet = new CharacterSheet();
                charSheet.FillFromLocal();

                callPageUIController.GetComponent<ChatUIController>().CreateDialogueItem(charSheet.CharacterName,
                            TranslationController.instance.GetTranslated("This is all I need for now. Thanks."), EChatType.AttorneyDialogue);

                callPageUIController.IsLocked(true);
                Wait(3f, () =>
                {
                    callPageUIController.EndCall();
                    PhoneUIController.OpenContacts();
                });

                Wait(5f, () =>
                {
                    callPageUIController.IsLocked(false);
                });
            });

            foreach (var _hltW in DoneButton.GetComponentsInChildren<HighlighterTween>(true))
            {
                _hltW.Highlight();
            }
            // Either the leave button or the done button advances to Step40. Both listeners check
            // for step 39, so whichever is pressed first moves the step on and later presses do
            // nothing.
            phoneUIController.callPanelUIController.leaveButton.onClick.AddListener(() =>
            {
                if (CurrentTutorialStep == 39)
                {
                    foreach (var _hltW in phoneUIController.callPanelUIController.leaveButton.GetComponentsInChildren<HighlighterTween>(true))
                    {
                        _hltW.StopHighlight();
                    }
                    Step40();
                }
            });
            DoneButton.onClick.AddListener(() =>
            {
                if (CurrentTutorialStep == 39)
                {
                    foreach (var _hltW in phoneUIController.callPanelUIController.leaveButton.GetComponentsInChildren<HighlighterTween>(true))
                    {
                        _hltW.StopHighlight();
                    }
                    Step40();
                }
            });
        });
    }

    /// <summary>
    /// Step40
    /// </summary>
    public void Step40()
    {
        // Clears tablet typing listeners left from earlier steps before the next line is spoken,
        // so none of them react to it.
        TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.RemoveAllListeners();
        CurrentTutorialStep = 40;
        UpdateDebugText();
        Wait(1f, () =>
        {
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("There's one more thing you should see before I let you do your job freely." +
                " Select the case folder please."), 4f);

            // After 1 s only the third nav flag is on and the case file nav button is highlighted.
            // Its step-40-guarded click stops the highlight, hides the tablet and goes to Step41.
            navUIController.ClickStates(false, false, true, false, false);

            navUIController.CaseFileButton.GetComponent<HighlighterTween>().Highlight();
            navUIController.CaseFileButton.onClick.AddListener(() =>
            {
                if (CurrentTutorialStep == 40)
                {
                    navUIController.CaseFileButton.GetComponent<HighlighterTween>().StopHighlight();
                    TabletUIController.NectarTabletHide();
                    Step41();
                }
            });
        });
    }

    /// <summary>
    /// Step41
    /// </summary>
    public void Step41()
    {
        // The evidence close button stays disabled until Step43 enables it.
        caseFileController.EvidenceCloseButton.interactable = false;
        CurrentTutorialStep = 41;
        UpdateDebugText();
        // The phone's contacts screen is closed. 1.5 s later the phone assistant reappears and
        // points to the evidence file.
        PhoneUIController.ClosePhoneUI(PhoneUIScreens.Contacts);

        Wait(1.5f, () =>
        {
            phoneUIController.Nectar.gameObject.SetActive(true);

            PhoneUIController.NectarPhoneSpeak(TranslationController.instance.GetTranslated("Take a look at our new file: [damage_report.doc]." +
                " It's the evidence file that we found while talking to Krut. Lets see what the damage report" +
                " looks like. Select the damage_report.doc file."));


            // Every entry in EvidenceFiles is enabled, highlighted and wired. keyVal is the
            // foreach variable, so each lambda captures its own entry and stops only that file's
            // highlights. The first file clicked during step 41 calls Step42; with no entries,
            // nothing can advance the step.
            foreach (KeyValuePair<string, GameObject> keyVal in caseFileController.EvidenceFiles)
            {
                keyVal.Value.GetComponent<Button>().interactable = true;
                foreach (var _hltW in keyVal.Value.GetComponentsInChildren<HighlighterTween>(true))
                {
                    _hltW.Highlight();
                }
                keyVal.Value.GetComponent<Button>().onClick.AddListener(() =>
                {
                    if (CurrentTutorialStep == 41)
                    {
                        foreach (var _hltW in keyVal.Value.GetComponentsInChildren<HighlighterTween>(true))
                        {
                            _hltW.StopHighlight();
                        }
                        keyVal.Value.GetComponent<Button>().interactable = true;
                        Step42();
                    }
                });
            }
        });
    }

    /// <summary>
    /// Step42
    /// </summary>
    public void Step42()
    {
        CurrentTutorialStep = 42;
        UpdateDebugText();
        PhoneUIController.NectarPhoneSpeak(TranslationController.instance.GetTranslated("Evidences can be combined with arguments in the courtroom. If you use them with a" +
            " relevant argument, they boost its moral impact. Its important to understand what an evidence file is about." +
            " Using them out of context can make your defense weaker."));

        // After the evidence explanation finishes typing on the phone, 4 s pass, the phone typing
        // listeners are cleared, and Step43 runs.
        PhoneUIController.self.speechText.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(() =>
        {
            Wait(4f, () =>
            {
                PhoneUIController.self.speechText.GetComponent<TypeWriterClassic>().OnWritingFinished.RemoveAllListeners();
                Step43();
            });
        });
    }

    /// <summary>
    /// Step43
    /// </summary>
    public void Step43()
    {
        // The whole step is deferred by 5 s, so CurrentTutorialStep still reads 42 during that
        // gap. Then the close button is enabled, highlighted and wired to Step44, and 8 s later
        // the close targeter appears if the step is still 43.
        Wait(5f, () =>
        {
            CurrentTutorialStep = 43;
            UpdateDebugText();
            PhoneUIController.NectarPhoneSpeak(TranslationController.instance.GetTranslated("Close the evidence file once you've inspected it. Then we will move on."));
            caseFileController.EvidenceCloseButton.interactable = true;

            Wait(8f, () =>
            {
                if (CurrentTutorialStep == 43)
                {
                    closeEvidenceTargeter.gameObject.SetActive(true);
                    caseFileController.EvidenceCloseButton.onClick.AddListener(() =>
                    {
                        closeEvidenceTargeter.gameObject.SetActive(false);
                    });
                }
            });

            foreach (var _hltW in caseFileController.EvidenceCloseButton.GetComponentsInChildren<HighlighterTween>(true))
            {
                _hltW.Highlight();
            }
            caseFileController.EvidenceCloseButton.onClick.AddListener(() =>
            {
                if (CurrentTutorialStep == 43)
                {
                    foreach (var _hltW in caseFileController.EvidenceCloseButton.GetComponentsInChildren<HighlighterTween>(true))
                    {
                        _hltW.StopHighlight();
                    }
                    Step44();
                }
            });
        });
    }

    /// <summary>
    /// Step44
    /// </summary>
    public void Step44()
    {
        CurrentTutorialStep = 44;
        UpdateDebugText();
        // Timeline from this call: remaining-time highlights at 1.5 s, their removal with the
        // preparation line at 8 s, the shift tip with skip highlights at 15 s, the farewell at 24
        // s, and skip highlights stopped at 25 s.
        Wait(1.5f, () =>
        {
            PhoneUIController.NectarPhoneSpeak(TranslationController.instance.GetTranslated("Hey, by the way, time is running out." +
                " Look at the remaining time to connect to the courtroom servers."));

            caseFileController.RemainingTimeTitle.GetComponent<HighlighterTween>().Highlight();
            caseFileController.RemainingTime.GetComponent<HighlighterTween>().Highlight();
        });

        Wait(8f, () =>
        {
            PhoneUIController.NectarPhoneSpeak(TranslationController.instance.GetTranslated("You must talk with witnesses, find more arguments, evidence and" +
            " study well to be prepared for court."));
            caseFileController.RemainingTimeTitle.GetComponent<HighlighterTween>().StopHighlight();
            caseFileController.RemainingTime.GetComponent<HighlighterTween>().StopHighlight();
        });

        Wait(15f, () =>
        {
            PhoneUIController.NectarPhoneSpeak(TranslationController.instance.GetTranslated("Time is a critical resource in general but sometimes -e.g. waiting"
                + " for an e-mail from someone, you might want to wait for something. You can press shift button anytime to make" +
                " things faster."));

            foreach (var _hltW in caseFileController.SkipButton.GetComponentsInChildren<HighlighterTween>())
            {
                _hltW.Highlight();
            }
        });

        Wait(24f, () =>
        {
            Wait(1f, () =>
            {
                foreach (var _hltW in caseFileController.SkipButton.GetComponentsInChildren<HighlighterTween>())
                {
                    _hltW.StopHighlight();
                }
            });

            PhoneUIController.NectarPhoneSpeak(TranslationController.instance.GetTranslated("Take care of yourself. Justice-X™ will send you the bills for" +
                " this assistance service soon."));

            // After the farewell finishes typing, the phone screen closes and the tutorial panel
            // appears 2 s later, and Step45 runs at 3 s. Both delays start from the same end of
            // typing.
            PhoneUIController.self.speechText.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(() =>
            {
                Wait(2f, () =>
                {
                    PhoneUIController.ClosePhoneUI(PhoneUIScreens.Nectar);
                    PhoneUIController.self.speechText.GetComponent<TypeWriterClassic>().OnWritingFinished.RemoveAllListeners();
                    TutorialPanel.gameObject.SetActive(true);
                });
                Wait(3f, () =>
                {
                    Step45();
                });
            });
        });
    }

    /// <summary>
    /// Step45
    /// </summary>
    public void Step45()
    {
        // Restores normal play. It unlocks the case brief, reopens contacts and clears both
        // assistant typing listener lists. It also enables all five nav entries, the leave and
        // skip buttons, and unfreezes draggables.
        caseFileController.UnlockFile("case_brief");
        phoneUIController.OpenContactsNonStatic();
        phoneUIController.speechText.GetComponent<TypeWriterClassic>().OnWritingFinished.RemoveAllListeners();
        TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.RemoveAllListeners();
        navUIController.ClickStates(true, true, true, true, true);
        callPanelUIController.leaveButton.interactable = true;
        caseFileController.SkipButton.interactable = true;
        CurrentTutorialStep = 45;
        UpdateDebugText();

        // Stores 46 rather than 45. Start hands 46 to Step, which does nothing with it, so a
        // restart after this point begins without the tutorial.
        TXTReader.SetLine(Globals.appConfigPath, Globals.appConfigFileName, "CurrentTutorialStep", "46", ":");

        DraggableHelper.draggablesFrozen = false;
    }

    //Step110 Auto
    public void Step110Auto()
    {
        // Restore path for a saved 110, reached from Start through Step. It opens the main nav
        // with the third flag off and, 6 s later, has the phone assistant announce a new mail.
        navUIController.OpenMainNav(true, true, false, true, true);

        Wait(6f, () =>
        {
            phoneUIController.Nectar.SetActive(true);
            PhoneUIController.NectarPhoneSpeak(TranslationController.instance.GetTranslated("It looks like you got a new mail, " +
                "it probably is a new case because the grind never ends."));
        });
    }

    //Step110 Optional
    public void Step110()
    {
        Debug.Log("Step 110 başladı");
        // Saves 110 first, so a restart from here goes to Step110Auto. If the notepad is open, it
        // is locked and then toggled from its open state. The mail announcement follows after 1.5
        // s instead of Step110Auto's 6 s.
        TXTReader.SetLine(Globals.appConfigPath, Globals.appConfigFileName, "CurrentTutorialStep", "110", ":");
        CurrentTutorialStep = 110;
        navUIController.OpenMainNav(true, true, false, true, true);
        navUIController.CaseClick();

        if (notepadUIController.isOpen)
        {
            notepadUIController.LockState(true);
            notepadUIController.Toggle();
        }

        Wait(1.5f, () =>
        {
            phoneUIController.Nectar.SetActive(true);
            PhoneUIController.NectarPhoneSpeak(TranslationController.instance.GetTranslated("It looks like you got a new mail, " +
                "it probably is a new case because the grind never ends."));
        });
    }

    public void Step111()
    {
        CurrentTutorialStep = 111;
        DraggableHelper.draggablesFrozen = false;
        // The -1 initialiser never survives: int.TryParse sets finishedCaseCount to 0 when
        // FinishedCase is missing or not a number.
        int finishedCaseCount = -1;
        int.TryParse(TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "FinishedCase", ":"), out finishedCaseCount);
        Wait(1f, () =>
        {
            TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("A wild case usb appeared. Plug in the new USB drive to learn more about the case."), 8f);
            // Reveals the USB whose index equals the finished-case count. In the callback, a
            // plugged drive gets the backwards highlighter. Otherwise, if the previous case's
            // drive (count - 1) is active, its dragging is disabled, the forward highlighter is
            // shown and that drive is revealed with false. Example: FinishedCase 2 reveals USB 2
            // and handles USB 1. The unplugged branch needs a count of at least 1.
            plugController.RevealUSB(finishedCaseCount, true, null, () =>
            {
                if (PlugController.isPlugged)
                {
                    plugController.usbHighlighterBackwards.SetActive(true);
                }
                else if (plugController.CaseUSBs[finishedCaseCount - 1].activeSelf)
                {
                    plugController.CaseUSBs[finishedCaseCount - 1].GetComponent<DraggableHelper>().enabled = false;
                    plugController.usbHighlighter.SetActive(true);

                    plugController.RevealUSB(finishedCaseCount - 1, false);
                }
            });
        });
    }

    #endregion
}
