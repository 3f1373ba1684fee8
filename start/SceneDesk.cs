// The desktop (AttorneyOS): the nav bar and its five screens, the phone with the assistant, the
// contacts and the call panel, the call page with its chat, answers, key-dialogue panel and
// notepad, the inbox, the case files, the case USBs and their slot, the tutorial, the two case
// controllers and the sound, shuffle and fast-forward helpers the desk calls statically.
using System.Linq;
using System.Reflection;
using ELVAVAN;
using TMPro;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

public partial class GameScene
{
    // For the pages built after the desk: the OS screen, the nav and the screens their pages go in.
    Transform osScreen, profileScreen, argumentsScreen;
    NavUIController navUI;
    TutorialController tutorial;

    void BuildDesk()
    {
        var os = Ui("OSScreen", canvas, false);
        main.OSScreen = os;
        osScreen = os.transform;
        main.currentCase = Controller<CurrentCaseController>("CurrentCase", canvas);
        main.nextCase = Add<CurrentCaseController>("NextCase", canvas);
        BuildSounds();
        // The desk's fast-forward icons are handed to the controller when the desktop opens.
        var icons = os.AddComponent<FFIconSetter>();
        icons.ff1 = Registered<FastForwardTweenController>().FF1;
        icons.ff2 = Registered<FastForwardTweenController>().FF2;

        // The main camera the canvas is drawn through, copied into a texture each frame; the
        // pointer's two tooltips (TooltipOnHover's) follow the pointer through it.
        var camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.gameObject.tag = "MainCamera";
        camera.gameObject.AddComponent<CopyToTexture>().mainCamera = camera;
        camera.gameObject.AddComponent<RenderToTexture>();
        foreach (var tooltip in new Component[] { Ui("Tooltip", canvas).AddComponent<Tooltip>(), Ui("TooltipLeft", canvas).AddComponent<TooltipLeft>() })
        {
            var panel = Ui("Panel", tooltip.transform);
            Serialized(tooltip, "panel", panel);
            Serialized(tooltip, "text", Tmp("Text", panel.transform));
        }

        navUI = Controller<NavUIController>("Nav", osScreen);
        navUI.CallScreen = Ui("CallScreen", osScreen, false);
        navUI.MailScreen = Ui("MailScreen", osScreen, false);
        navUI.CaseFilesScreen = Ui("CaseFilesScreen", osScreen, false);
        navUI.ProfileScreen = Ui("ProfileScreen", osScreen, false);
        navUI.ArgumentsScreen = Ui("ArgumentsScreen", osScreen, false);
        profileScreen = navUI.ProfileScreen.transform;
        argumentsScreen = navUI.ArgumentsScreen.transform;
        navUI.mainNav = Ui("MainNav", osScreen);
        // The Profile and Arguments pages add their own Initialise to these buttons.
        navUI.CallButton = NavButton("Calls", navUI.SetCurrentScreen, 1);
        navUI.MailButton = NavButton("Mail", navUI.SetCurrentScreen, 2);
        navUI.CaseFileButton = NavButton("CaseFiles", null, 0);
        UnityEventTools.AddPersistentListener(navUI.CaseFileButton.onClick, navUI.CaseClick);
        navUI.ProfileButton = NavButton("Profile", null, 0);
        navUI.ArgumentsButton = NavButton("Arguments", navUI.SetCurrentScreen, 5);
        navUI.callButtonToggle = navUI.CallScreen.AddComponent<PanelToggle>();
        navUI.callButtonToggle.anim = Animate(navUI.CallScreen, "Open", "Close");

        BuildPhone();
        // The screen and the phone, for the render masks that show them on the desk's objects.
        var raw = Add<RawCanvasController>("RawCanvas", canvas);
        raw.ScreenTransform = osScreen;
        raw.PhoneTransform = Registered<PhoneUIController>().transform;
        BuildCallPage();
        BuildMail();
        BuildCaseFiles();
        BuildPlug();
        BuildTutorial();
        // The case after the current one, where a finished case's next mail and USB come from.
        Registered<PlugController>().nextCaseController = Registered<MailController>().nextCaseController = Registered<CallPageUIController>().nextCaseController
            = Registered<CaseFilesController>().nextCaseController = Registered<FastForwardTweenController>().nextCaseController = main.nextCase;
    }

    T Registered<T>() where T : Component => (T)controllers[typeof(T)];

    Button NavButton(string name, UnityEngine.Events.UnityAction<int> screen, int index)
    {
        var button = screen == null ? Button(name, navUI.mainNav.transform, null, name) : Button(name, navUI.mainNav.transform, screen, index, name);
        button.gameObject.AddComponent<HighlighterTween>().autoStart = false;
        return button;
    }

    void BuildSounds()
    {
        var sounds = Ui("Sounds", canvas).transform;
        var keys = Sound<KeystrokeSoundsController>("KeystrokeSounds", sounds);
        keys.keystrokeSounds1 = Clips("Key1", 2);
        keys.keystrokeSounds2 = Clips("Key2", 2);
        keys.keystrokeSounds3 = Clips("Key3", 2);
        var nectar = Sound<NectarSoundsController>("NectarSounds", sounds);
        nectar.nectarRealSpeak = Clips("Speak", 2);
        nectar.nectarShortNoise = Clips("ShortNoise", 2);
        nectar.nectarHardNoise = Clips("HardNoise", 2);
        var notepad = Sound<NotepadSoundsController>("NotepadSounds", sounds);
        notepad.notepadMovementSounds = Clips("Move", 3);
        notepad.notepadWritingSounds = Clips("Write", 2);
        Sound<PhoneSoundsController>("PhoneSounds", sounds);
        Sound<MailSoundsController>("MailSounds", sounds);
        Sound<PanelToggleSoundsController>("PanelSounds", sounds);
        Sound<BonusSoundsController>("BonusSounds", sounds);
        Sound<GraphSoundsController>("GraphSounds", sounds);
        var stinger = Sound<StingerController>("Stingers", sounds);
        stinger.stingerAudioSource = stinger.GetComponent<AudioSource>();
        stinger.stingerSounds = Clips("Stinger", 3);
        Controller<SongHandler>("Songs", sounds);
        Controller<ShuffleManager>("ShuffleManager", canvas);
        Controller<DialogueFormatHelper>("DialogueFormatHelper", canvas);

        // Shift fast-forwards the clock; the post-processing it and the study tween drive.
        var tweener = Controller<PostProcessTweener>("PostProcess", canvas);
        tweener.FastForwardVolumePhone = Volume("FastForwardPhone", typeof(RLProArtefacts), typeof(RLProBleed), typeof(RLProGlitch1));
        tweener.FastForwardVolumeScreen = Volume("FastForwardScreen");
        tweener.StudyVolumeScreen = Volume("StudyScreen");
        tweener.StudyGlobalVignette = Volume("StudyVignette", typeof(DepthOfField), typeof(ChromaticAberration), typeof(RLProUltimateVignette));
        tweener.StudySlidesObj = Ui("StudySlides", canvas, false);
        // The study's slides change picture now and then.
        var slides = tweener.StudySlidesObj.AddComponent<SpriteSlideShow>();
        slides.targetImage = tweener.StudySlidesObj.AddComponent<Image>();
        slides.sprites = Sprites(4);
        slides.ChangeMinTime = 0.5f;
        slides.ChangeMaxTime = 1.5f;
        var forward = Controller<FastForwardTweenController>("FastForward", canvas);
        forward.maxSpeed = 3.5f;
        forward.maxSpeedReachTime = 1f;
        forward.animCurve = Pixelplacement.Tween.EaseLinear;
        var icons = Ui("FastForwardIconsOnDesk", canvas).transform;
        forward.FF1 = Ui("FF1", icons, false).AddComponent<Image>();
        forward.FF2 = Ui("FF2", icons, false).AddComponent<Image>();
    }

    /// <summary>A private [SerializeField] field, set as the inspector saved it.</summary>
    static void Serialized(Component component, string field, object value) =>
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);

    T Sound<T>(string name, Transform parent) where T : Component
    {
        var sound = Controller<T>(name, parent);
        sound.gameObject.AddComponent<AudioSource>();
        return sound;
    }

    static AudioClip[] Clips(string name, int count) =>
        Enumerable.Range(0, count).Select(i => AudioClip.Create(name + i, 44100, 1, 44100, false)).ToArray();

    PostProcessVolume Volume(string name, params System.Type[] settings)
    {
        var volume = Ui(name, canvas, false).AddComponent<PostProcessVolume>();
        volume.profile = new PostProcessProfile();
        var add = typeof(PostProcessProfile).GetMethod(nameof(PostProcessProfile.AddSettings));
        foreach (var type in settings) add.MakeGenericMethod(type).Invoke(volume.profile, null);
        return volume;
    }

    void BuildPhone()
    {
        var phone = Controller<PhoneUIController>("Phone", osScreen);
        // The phone boots when the desktop opens: the splash goes and the assistant comes up.
        phone.SplashScreen = Label("Splash", phone.transform, "AttorneyOS").gameObject;
        Animate(phone.gameObject, "Boot").runtimeAnimatorController.AddEvent("Boot", 1f, a =>
        {
            phone.SplashScreen.SetActive(false);
            phone.Initialising();
        });
        phone.Nectar = Panel("Nectar", phone.transform);
        phone.speechText = Label("NectarSpeech", phone.Nectar.transform);
        var writer = Writer(phone.speechText, TypeWriterSoundStyle.Other);
        writer.PlayKeystrokes = false;
        writer.PlayNectarSounds = true;
        UnityEventTools.AddPersistentListener(writer.OnWritingStarted, phone.Speak);
        UnityEventTools.AddPersistentListener(writer.OnWritingFinished, phone.ShutUp);
        phone.speechImage = Ui("SoundWave", phone.Nectar.transform).AddComponent<Image>();
        phone.soundWaveStates = Sprites(4);
        Button("TapPhone", phone.Nectar.transform, phone.NectarScreenTap, "Tap");
        phone.NectarRandomTextsEN = new[] { "Plug in your case USB to get to work.", "Another day, another case." };
        phone.NectarRandomTextsTR = new[] { "Çalışmak için dava USB'sini tak." };
        phone.NectarRandomTextsCH = new[] { "插入案件U盘开始工作。" };
        phone.NectarRandomTextsJP = new[] { "Plug in your case USB to get to work." };
        phone.arrow = Ui("Arrow", phone.transform, false);
        Wire(phone.arrow.AddComponent<ArrowUIController>()).ArrowText = Ui("ArrowText", phone.arrow.transform).AddComponent<TextMeshProUGUI>();
        phone.Contacts = Panel("Contacts", phone.transform);
        phone.contactParentTransform = Ui("ContactList", phone.Contacts.transform).transform;

        // A contact: portrait and call button, name, and whether client or witness.
        var contact = Ui("Contact", prefabs);
        contact.AddComponent<Image>();
        contact.AddComponent<Button>();
        contact.AddComponent<HostName>().prefix = "Call ";
        Label("Name", contact.transform);
        Label("Role", contact.transform);
        Ui("Frame", contact.transform).AddComponent<Image>().gameObject.AddComponent<HighlighterTween>().autoStart = false;
        phone.contactPrefab = contact;

        var call = Controller<CallPanelUIController>("CallPanel", phone.transform);
        call.gameObject.AddComponent<AudioSource>();
        call.callPanel = phone.CallScreen = Ui("CallView", call.transform, false);
        call.avatar = Ui("Avatar", call.callPanel.transform).AddComponent<Image>();
        call.characterName = Shuffled(Label("Caller", call.callPanel.transform));
        call.statusText = Label("Status", call.callPanel.transform);
        call.leaveButton = Button("HangUp", call.callPanel.transform, call.RedHangUp, "Hang up");
        call.leaveButton.gameObject.AddComponent<HighlighterTween>().autoStart = false;
        call.callPanel.AddComponent<ActionBarUIController>().LeaveCallButton = call.leaveButton;
        call.leaveIncomingButton = Button("Decline", call.callPanel.transform, null, "Decline");
        call.leaveIncomingButton.gameObject.AddComponent<TweenGoTo>().vector3Offset = new Vector3(0, -100, 0);
        call.openIncomingButton = Button("Answer", call.callPanel.transform, call.OpenCall, "Answer");
        call.leaveIncomingButton.gameObject.SetActive(false);
        call.openIncomingButton.gameObject.SetActive(false);
        call.courtroomLoadingObject = Ui("CourtroomLoading", osScreen, false);
        Registered<FastForwardTweenController>().CourtroomLoading = call.courtroomLoadingObject;
        HideAtEnd(Animated(call.courtroomLoadingObject, "Open", "Close"), "Close");

        // Lines under the nav buttons.
        phone.callLine = Add<NavLineTweens>("Line", navUI.CallButton.transform);
        phone.mailLine = Add<NavLineTweens>("Line", navUI.MailButton.transform);
        phone.caseLine = Add<NavLineTweens>("Line", navUI.CaseFileButton.transform);
        phone.profileLine = Add<NavLineTweens>("Line", navUI.ProfileButton.transform);
        phone.argLine = Add<NavLineTweens>("Line", navUI.ArgumentsButton.transform);
    }

    /// <summary>An inactive panel that opens and closes with clips; its Close clip ends with AnimEnd, which hides it.</summary>
    static GameObject Panel(string name, Transform parent)
    {
        var panel = Ui(name, parent, false);
        var anim = Animated(panel, "Open", "Close");
        UnityEventTools.AddBoolPersistentListener(anim.OnAnimEnd, panel.SetActive, false);
        anim.GetComponent<Animator>().runtimeAnimatorController.AddEvent("Close", 0.5f, a => anim.AnimEnd());
        return panel;
    }

    /// <summary>A typewriter on the label, off until its text is set, one character a frame.</summary>
    static TypeWriterClassic Writer(Text text, TypeWriterSoundStyle style, bool enabled = true)
    {
        var writer = text.gameObject.AddComponent<TypeWriterClassic>();
        writer.speed = 0.01f;
        writer.soundStyle = style;
        writer.enabled = enabled;
        return writer;
    }

    void BuildCallPage()
    {
        // The call page is not on the call screen that the nav bar switches off and on: the chat
        // lines' typewriters would type again and answer again each time it came back. The first
        // call shows it, and it stays.
        var page = Controller<CallPageUIController>("CallPage", osScreen, false);
        var chat = Wire(page.gameObject.AddComponent<ChatUIController>());
        page.userNameText = Label("User", page.transform);
        var history = Ui("ChatHistory", page.transform).AddComponent<ScrollRect>();
        history.content = (RectTransform)Ui("Content", history.transform).transform;
        history.content.gameObject.AddComponent<VerticalLayoutGroup>();
        history.content.gameObject.AddComponent<ContentSizeFitter>();
        page.ChatHistoryScrollRect = history;
        chat.ChatParentTransform = history.content;
        page.AnswerParent = chat.AnswerParentTransform = Ui("Answers", page.transform).transform;

        chat.ClientDialoguePrefabSingleLine = Bubble("ClientLine", TypeWriterSoundStyle.Client, EContainerType.Left);
        chat.ClientDialoguePrefabMultiline = Bubble("ClientLines", TypeWriterSoundStyle.Client, EContainerType.Left);
        chat.AttorneyDialoguePrefabSingleLine = Bubble("AttorneyLine", TypeWriterSoundStyle.Attorney, EContainerType.Right);
        chat.AttorneyDialoguePrefabMultiline = Bubble("AttorneyLines", TypeWriterSoundStyle.Attorney, EContainerType.Right);
        chat.NarrativeDialoguePrefab = chat.Narrative2DialoguePrefab = chat.Narrative3DialoguePrefab = chat.Narrative4DialoguePrefab = Bubble("Narrative", TypeWriterSoundStyle.Other, EContainerType.Narrative);
        var evidence = Ui("EvidenceLine", prefabs).AddComponent<EvidenceChatItemUIController>();
        evidence.fileName = Label("File", evidence.transform);
        evidence.gameObject.AddComponent<ScrollingButton>();
        chat.EvidencePrefab = evidence.gameObject;

        // An answer: its number, then its text; the player clicks it (Answer1, Answer2…) or presses its number key.
        var answer = Ui("Answer", prefabs);
        answer.AddComponent<Text>();
        answer.AddComponent<Button>();
        answer.AddComponent<HostName>().prefix = "Answer";
        answer.AddComponent<HighlighterTween>().autoStart = false;
        Shuffled(Label("Text", answer.transform));
        chat.AnswerPrefab = answer;

        var navPanel = Controller<NavPanelUIController>("KeyDialogues", page.transform);
        navPanel.contentTransform = Ui("Topics", navPanel.transform).transform;
        var topic = Ui("Topic", prefabs);
        topic.AddComponent<TextMeshProUGUI>();
        topic.AddComponent<Button>();
        topic.AddComponent<TextSizer>();
        topic.AddComponent<SpriteToolTipShower>();
        topic.AddComponent<HostName>().prefix = "Topic";
        navPanel.prefab169 = navPanel.prefab1610 = topic;

        // The notepad stays on the desk; its clips show and hide the page with the notes.
        var notepad = Controller<NotepadUIController>("Notepad", osScreen);
        var notes = Ui("NotepadPage", notepad.transform, false);
        notepad.contentTransform = Ui("Notes", notes.transform).transform;
        notepad.aController = Animated(notepad.gameObject, "Closed", "Open", "Close");
        var clips = notepad.GetComponent<Animator>().runtimeAnimatorController;
        clips.AddEvent("Open", 0f, a => notes.SetActive(true));
        clips.AddEvent("Close", 0.5f, a => notes.SetActive(false));
        Button("NotepadToggle", osScreen, notepad.Toggle, "Notepad");
        var note = Ui("Note", prefabs);
        Writer(note.AddComponent<Text>(), TypeWriterSoundStyle.NoteTaking, false);
        note.AddComponent<Button>();
        note.AddComponent<HighlighterTween>().autoStart = false;
        note.AddComponent<HostName>().prefix = "Note";
        notepad.NoteObjectPrefab = note;
    }

    /// <summary>A chat bubble: author, the typed content, and its ghost copy that the shuffle effect scrambles.</summary>
    GameObject Bubble(string name, TypeWriterSoundStyle style, EContainerType container)
    {
        var bubble = Ui(name, prefabs).AddComponent<ChatBubbleUIController>();
        bubble.writer = Label("Author", bubble.transform);
        bubble.content = Label("Content", bubble.transform);
        Writer(bubble.content, style, false);
        // The ghost copy keeps the bubble's size while the content is typed; it is not drawn.
        bubble.ghostScript = Shuffled(Label("Ghost", bubble.transform));
        bubble.ghostScript.enabled = false;
        // Its sizer takes the width of the screen's aspect ratio, and the bubble takes the sizer's size.
        var sizer = Tmp("Sizer", bubble.transform).gameObject.AddComponent<TextSizer>();
        var ratio = bubble.gameObject.AddComponent<ContainerAspectRatioSettings>();
        ratio.contType = container;
        ratio.txtSizer = sizer;
        var resizer = sizer.gameObject.AddComponent<ParentResizer>();
        resizer.width = resizer.height = resizer.resizeOnInstantiate = true;
        return bubble.gameObject;
    }

    static Text Shuffled(Text text)
    {
        var shuffler = text.gameObject.AddComponent<TextShuffler>();
        shuffler.exampleText = text;
        shuffler.speed = 0.01f;
        shuffler.enabled = false;
        return text;
    }

    void BuildMail()
    {
        var mail = Controller<MailController>("MailBox", osScreen, false);
        mail.mailIcon = Ui("MailIcon", navUI.MailButton.transform).AddComponent<Image>();
        Ui("Unread", mail.mailIcon.transform, false);
        mail.inboxObject = Ui("Inbox", navUI.MailScreen.transform);
        mail.mailContentParent = Ui("MailList", mail.inboxObject.transform).transform;
        // The open mail sits on the mail screen: closing the screen before the unlocks skips them.
        mail.mailObject = Add<MailObjectUIController>("OpenMail", navUI.MailScreen.transform).gameObject;
        var item = Ui("MailItem", prefabs);
        item.AddComponent<Button>();
        var hover = item.AddComponent<HoverTween>();
        hover.hoverEnabled = true;
        hover.effectedText = Label("Title", item.transform);
        Label("Preview", item.transform);
        mail.mailPrefab = item;
        UnityEventTools.AddPersistentListener(navUI.MailButton.onClick, mail.OpenInbox);
    }

    void BuildCaseFiles()
    {
        // The controller is on the desk from the start (its Start makes the evidence list that the
        // first open fills); what it shows is on the case files screen. A found evidence that
        // unlocks another evidence writes it into the call's chat, through a chat UI of its own.
        var screen = navUI.CaseFilesScreen.transform;
        var files = Controller<CaseFilesController>("CaseFiles", osScreen);
        var page = Registered<CallPageUIController>();
        var chat = files.gameObject.AddComponent<ChatUIController>();
        chat.ChatParentTransform = page.GetComponent<ChatUIController>().ChatParentTransform;
        chat.EvidencePrefab = page.GetComponent<ChatUIController>().EvidencePrefab;
        Wire(chat);
        files.CaseTitle = Label("CaseTitle", screen);
        files.ClientName = Label("ClientName", screen);
        files.ClientImage = Ui("ClientImage", screen).AddComponent<Image>();
        files.CaseBrief = Shuffled(Label("CaseBrief", screen));
        files.ClientMessage = Label("ClientMessage", screen);
        files.RemainingTimeTitle = Label("RemainingTimeTitle", screen, "Remaining time");
        files.RemainingTime = Label("RemainingTime", screen);
        files.RemainingTimeTitle.gameObject.AddComponent<HighlighterTween>().autoStart = false;
        files.RemainingTime.gameObject.AddComponent<HighlighterTween>().autoStart = false;
        files.fileContentParent = Ui("Files", screen).transform;
        var file = Ui("File", prefabs);
        file.AddComponent<Image>();
        file.AddComponent<Button>();
        file.AddComponent<HoverTween>().hoverEnabled = true;
        file.AddComponent<HighlighterTween>().autoStart = false;
        Label("Name", file.transform);
        Label("Type", file.transform);
        files.filePrefab = file;

        // The evidence viewer opens and closes with the case files' clips.
        var viewer = Ui("Evidence", screen, false).transform;
        files.EvidenceTitle = Label("EvidenceTitle", viewer);
        files.EvidenceDescription = Label("EvidenceDescription", viewer);
        files.EvidenceImage = Ui("EvidenceImage", viewer).AddComponent<Image>();
        files.EvidenceCloseButton = Button("CloseEvidence", viewer, files.CloseEvidence, "Close");
        files.EvidenceCloseButton.gameObject.AddComponent<HighlighterTween>().autoStart = false;
        files.caseAnimController = Animated(files.gameObject, "Idle", "OpenEvidence", "CloseEvidence");
        var clips = files.GetComponent<Animator>().runtimeAnimatorController;
        clips.AddEvent("OpenEvidence", 0f, a => viewer.gameObject.SetActive(true));
        clips.AddEvent("CloseEvidence", 0.5f, a => viewer.gameObject.SetActive(false));

        // The skip (fast-forward) menu: until the tutorial's step 44 a blocker covers it.
        files.SkipMenu = Ui("SkipMenu", osScreen, false);
        var disabler = files.SkipMenu.AddComponent<AnimationDisabler>();
        Animated(files.SkipMenu, "Open", "Close").GetComponent<Animator>().runtimeAnimatorController.AddEvent("Close", 0.5f, a => disabler.Close());
        files.SkipButton = Button("Skip", screen, null, "Skip time");
        UnityEventTools.AddBoolPersistentListener(files.SkipButton.onClick, files.SkipMenu.SetActive, true);
        var blocker = Add<TutorialBlocker>("TutorialBlocker", files.SkipMenu.transform);
        blocker.blocker = Label("Blocker", files.SkipMenu.transform, "Not yet: finish the tutorial first.").gameObject;
        blocker.blocker.SetActive(false);
        UnityEventTools.AddPersistentListener(files.SkipMenu.AddComponent<OnEnableAction>().OnEnabled, blocker.Block);
        var close = Button("CloseSkipMenu", files.SkipMenu.transform, files.CloseSkipMenu, "Close");
        UnityEventTools.AddPersistentListener(close.onClick, blocker.UnBlock);
        var phone = Registered<PhoneUIController>();
        phone.skipMenu = files.SkipMenu;
        phone.skipMenuCloseButton = close;

        // The case's page beside its files: name, client, brief and the time left to the trial.
        var casePage = Controller<CasePageUIController>("CasePage", screen);
        casePage.RemainingTime = Ui("CaseRemainingTime", casePage.transform).AddComponent<TextMeshProUGUI>();
        var cases = Add<CasesUIController>("Cases", screen);
        cases.casesGameObject = Ui("CaseList", cases.transform);
        cases.oldCases = Ui("OldCases", cases.transform, false);
        cases.currentCaseObject = Add<CaseObjectUIController>("CurrentCaseCard", cases.casesGameObject.transform).gameObject;

        // Each case's briefing film: at its end the tutorial moves on and the film closes.
        main.caseCinematics = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            var film = Add<CinematicHandler>("Case" + i + "Cinematic", osScreen, false);
            var anim = Animated(film.gameObject, "Play");
            UnityEventTools.AddBoolPersistentListener(anim.OnAnimEnd, film.gameObject.SetActive, false);
            var states = film.GetComponent<Animator>().runtimeAnimatorController;
            states.AddEvent("Play", 0.5f, a => film.CheckTutorial());
            states.AddEvent("Play", 0.5f, a => anim.AnimEnd());
            main.caseCinematics[i] = film.gameObject;
        }
    }

    void BuildPlug()
    {
        // The sticks are dragged on the main canvas, which casts the pointer at its graphics.
        canvas.gameObject.AddComponent<GraphicRaycaster>();
        canvas.gameObject.AddComponent<GraphicRaycastHelper>().raycastEventType = RaycastEventType.OnMouse;
        var plug = Controller<PlugController>("USBSlot", osScreen);
        plug.gameObject.AddComponent<Image>();
        plug.transform.localPosition = new Vector3(0f, -400f, 0f);
        var slot = plug.gameObject.AddComponent<DroppableHelper>();
        slot.anythingCanDrop = slot.snapToOrigin = slot.MakeChildOfSlotOnSuccess = true;
        // The physics' part: a stick dropped on the slot lies in its trigger, and leaves it when it
        // is dragged off.
        DraggableHelper inTrigger = null;
        slot.OnDropSuccess.AddListener(() =>
        {
            inTrigger = slot.droppedObj;
            plug.gameObject.SendMessage("OnTriggerEnter2D", inTrigger.GetComponent<Collider2D>());
        });
        var tray = Ui("USBTray", osScreen).transform;
        tray.localPosition = new Vector3(-600f, -400f, 0f);
        plug.CaseUSBs = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            var usb = Ui("case" + i, tray, false);
            usb.AddComponent<Image>();
            usb.AddComponent<BoxCollider2D>();
            var drag = usb.AddComponent<DraggableHelper>();
            drag.myCanvas = canvas.GetComponent<Canvas>();
            drag.OnDragStart.AddListener(() =>
            {
                if (inTrigger != drag) return;
                inTrigger = null;
                plug.gameObject.SendMessage("OnTriggerExit2D", usb.GetComponent<Collider2D>());
            });
            plug.CaseUSBs[i] = usb;
        }
        plug.usbHighlighter = Label("USBHighlighter", osScreen, "Plug in the USB").gameObject;
        plug.usbHighlighterBackwards = Label("USBHighlighterBackwards", osScreen, "Unplug the USB").gameObject;
        plug.usbHighlighter.SetActive(false);
        plug.usbHighlighterBackwards.SetActive(false);
        plug.loadingPC = Ui("LoadingPC", osScreen, false);
        plug.loadingPhone = Ui("LoadingPhone", osScreen, false);
        Animated(plug.loadingPhone, "Load");
        // The OS's loading screens: the PC counts to 100 %, waking the phone at 10 %, then opens
        // the nav; the phone's load ends in its assistant. Nothing in the scene starts them.
        var loading = plug.loadingPC.AddComponent<AttorneyLoadingText>();
        Serialized(loading, "LoadingText", Label("LoadingText", plug.loadingPC.transform, "Loading "));
        Serialized(loading, "anim", Animate(plug.loadingPC, "Open", "Close"));
        Serialized(loading, "phone", plug.loadingPhone);
        loading.navigation = navUI.mainNav;
        loading.phoneUIController = Registered<PhoneUIController>();
        plug.loadingPC.GetComponent<Animator>().runtimeAnimatorController.AddEvent("Close", 0.5f, a => loading.OpenNav());
        Serialized(plug.loadingPhone.AddComponent<AnimationHook>(), "anim", loading.phoneUIController.Nectar.GetComponent<Animator>());

    }

    void BuildTutorial()
    {
        tutorial = Controller<TutorialController>("TutorialController", canvas, false);
        main.TutorialController = tutorial.gameObject;
        tutorial.CallButton = navUI.CallButton;
        tutorial.MailButton = navUI.MailButton;
        tutorial.CaseButton = navUI.CaseFileButton;
        tutorial.ProfileButton = navUI.ProfileButton;
        tutorial.ArgumentsButton = navUI.ArgumentsButton;
        tutorial.USBHighlighter = Registered<PlugController>().usbHighlighter;
        tutorial.callScreenBlocker = Ui("CallScreenBlocker", navUI.CallScreen.transform, false);
        tutorial.TutorialPanel = Label("TutorialDone", osScreen, "Tutorial complete: the desk is yours.").gameObject;
        tutorial.analysisTargeter = Ui("AnalysisTargeter", osScreen, false);
        tutorial.closeMoralsTargeter = Ui("CloseMoralsTargeter", osScreen, false);
        tutorial.closeEvidenceTargeter = Ui("CloseEvidenceTargeter", osScreen, false);
        tutorial.TutorialPanel.SetActive(false);
        // The targeters fade in when a step points at them.
        foreach (var targeter in new[] { tutorial.analysisTargeter, tutorial.closeMoralsTargeter, tutorial.closeEvidenceTargeter })
        {
            targeter.AddComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            var fade = targeter.AddComponent<FadeTween>();
            fade.fadeType = FadeType.FadeIn;
            fade.duration = 0.5f;
        }
    }
}

/// <summary>
/// The host clicks buttons by name, and a copied prefab keeps one name for every copy: this names
/// a copy as the player sees it, after the text in its children ("Call " + the contact's name) or,
/// when its text is its own (typed, or a number), by its place in the list ("Note1", "Answer2").
/// </summary>
public class HostName : MonoBehaviour
{
    public string prefix;
    /// <summary>When set, the copy is named by this object's place in its list ("Restore2"), whatever its text.</summary>
    public Transform place;

    void Start()
    {
        var text = place != null ? null : GetComponentInChildren<Text>()?.text;
        name = prefix + (string.IsNullOrEmpty(text) || GetComponent<Text>() != null ? ((place != null ? place : transform).GetSiblingIndex() + 1).ToString() : text);
    }
}
