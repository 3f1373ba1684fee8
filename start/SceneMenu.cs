// The title menu and its pages: new game and install, continue, options, load and restore, the
// pause menu, and the end-of-demo screen.
using System;
using System.Linq;
using ELVAVAN;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class GameScene
{
    /// <summary>
    /// The MainController that BuildMenu creates; BuildInstall, BuildOptions and BuildLoad all read
    /// it, so it must be assigned before any of them runs.
    /// </summary>
    MainController main;

    /// <summary>
    /// The order of steps matters: main is set before anything touches it, and the menu and its
    /// Options and Load buttons are built before BuildOptions and BuildLoad attach to them.
    /// </summary>
    void BuildMenu()
    {
        // Its Awake loads the translations that MainController's Awake already uses.
        var translation = Controller<TranslationController>("TranslationController", canvas);
        // The two title arrays line up by position, twelve each, so entry i in English matches
        // entry i in Chinese; keep both the same length and order when editing.
        translation.juryTitleEN = new[] { "Engineer", "Nurse", "Teacher", "Farmer", "Clerk", "Miner", "Pilot", "Chef", "Artist", "Guard", "Student", "Retiree" };
        translation.juryTitleCH = new[] { "工程师", "护士", "教师", "农民", "职员", "矿工", "飞行员", "厨师", "艺术家", "保安", "学生", "退休人员" };

        main = Controller<MainController>("Main", canvas);
        // TimeManagement is added to Main's object and registered in controllers under its type,
        // then disabled at once, so it stays off until other code enables it.
        controllers[typeof(TimeManagement)] = main.gameObject.AddComponent<TimeManagement>();
        main.GetComponent<TimeManagement>().enabled = false;

        main.tMover = Ui("TaskMover", null).AddComponent<TaskMover>();
        main.tMover.gameObject.tag = "Finish";
        // overlayImages gets a one-element array holding the overlay image.
        main.overlayImages = new[] { Ui("Overlay", canvas, false).AddComponent<Image>() };
        main.cinematicOverlay = Ui("CinematicOverlay", canvas, false).AddComponent<Image>();

        // The intro plays once, then fades to the title menu.
        main.intro = Ui("Intro", canvas);
        main.intro4 = Label("IntroText", main.intro.transform, "Welcome").gameObject.AddComponent<UITranslated>();
        // The event fires three seconds into the Intro state and calls FadeToMainMenu.
        Animate(main.intro, "Intro").runtimeAnimatorController.AddEvent("Intro", 3f, a => main.FadeToMainMenu());

        // Open comes first, so it is the default state, and Close hides the title screen when it
        // ends.
        main.titleScreen = Animated(Ui("TitleScreen", canvas), "Open", "Close");
        HideAtEnd(main.titleScreen, "Close");
        // The title's logo in the language read at start.
        var logo = main.titleScreen.gameObject.AddComponent<LanguageActivator>();
        logo.ENObjects = new[] { Ui("LogoEN", main.titleScreen.transform) };
        logo.CHObjects = new[] { Ui("LogoCH", main.titleScreen.transform, false) };

        main.menu = Ui("Menu", canvas);
        var menuAnimation = Animated(main.menu, "Open", "TitleCanvasFade");
        var menuStates = menuAnimation.GetComponent<Animator>().runtimeAnimatorController;
        // Both events sit at time zero of Open and are added in this order: the continue check
        // runs before Finish.
        menuStates.AddEvent("Open", 0f, a => main.HideContinueGameIfNecessary());
        menuStates.AddEvent("Open", 0f, a => main.Finish());
        HideAtEnd(menuAnimation, "TitleCanvasFade");
        // Main keeps the Text of these buttons rather than the Button components.
        main.newGameText = Button("NewGame", main.menu.transform, main.NewGame, "New Game").GetComponentInChildren<Text>();
        main.continueText = Button("Continue", main.menu.transform, main.ContinueGame, "Continue").GetComponentInChildren<Text>();
        main.continueText.gameObject.AddComponent<LayoutElement>();
        // Options and Load get no click action here; BuildOptions and BuildLoad attach the
        // page-opening listeners to these same buttons.
        var options = Button("Options", main.menu.transform, null, "Options");
        main.options = options.GetComponentInChildren<Text>();
        var load = Button("Load", main.menu.transform, null, "Load");
        Button("QuitToMenu", main.menu.transform, main.QuitToMenu, "Quit to menu");
        main.quit = Button("Quit", main.menu.transform, main.QuitGame, "Quit").GetComponentInChildren<Text>();
        // Only the Text objects under the menu at this point get UITranslated; MenuButton below
        // sits on the canvas, outside the menu, and is not covered.
        foreach (var label in main.menu.GetComponentsInChildren<Text>())
            label.gameObject.AddComponent<UITranslated>();
        Button("MenuButton", canvas, main.MenuToggle, "Menu");

        BuildInstall();
        BuildOptions(options);
        BuildLoad(load);

        // The Wishlist and Quit buttons get no click action here.
        var endOfDemo = Controller<EndOfDemoController>("EndOfDemo", canvas, false);
        endOfDemo.wlButton = Button("Wishlist", endOfDemo.transform, null, "Wishlist");
        endOfDemo.quitGameButton = Button("QuitGame", endOfDemo.transform, null, "Quit");
    }

    void BuildInstall()
    {
        main.Terminal = Ui("Terminal", canvas, false);
        var install = Controller<UIInstallController>("Install", canvas, false);
        main.InstallController = install.gameObject;
        install.CharacternameText = Ui("CharacterName", install.transform).AddComponent<InputField>();
        install.PrevButton = Button("Previous", install.transform, install.PrevStep, "Previous");
        install.NextButton = Button("Next", install.transform, install.NextStep, "Next");
        // Next starts off; any choice button below turns it on.
        install.NextButton.interactable = false;
        // A persistent listener needs a UnityAction<bool> bound to a method on a Unity object, so
        // the delegate targets the compiler-generated setter of the interactable property on
        // NextButton itself.
        var enableNext = (UnityAction<bool>)Delegate.CreateDelegate(typeof(UnityAction<bool>), install.NextButton, "set_interactable");

        var portraits = Add<ChooseCharacterUIController>("Portraits", install.transform);
        portraits.characterButtons = new Button[3];
        // Three portrait buttons, each passing its index, 0 to 2, to SetSelectedCharacter.
        for (int i = 0; i < portraits.characterButtons.Length; i++)
            portraits.characterButtons[i] = Button("Portrait" + i, portraits.transform, portraits.SetSelectedCharacter, i);
        // Each archetype button shows its display name and passes its lowercase key to
        // SetArchetype.
        foreach (var (name, archetype) in new[] { ("Detective", "detective"), ("Analyst", "analyst"), ("Orator", "orator"), ("Outlaster", "outlaster") })
            Button(name, install.transform, install.SetArchetype, archetype, name);
        // Every button under install, inactive ones included, except Previous and Next, gets a
        // listener that sets Next interactable; the Install button is created after this loop and
        // does not get it.
        foreach (var button in install.GetComponentsInChildren<Button>(true))
            if (button != install.PrevButton && button != install.NextButton)
                UnityEventTools.AddBoolPersistentListener(button.onClick, enableNext, true);
        // The contacts are toggles: the first one on is the choice, and their ready button, Next,
        // stays off until one is on.
        var contacts = install.gameObject.AddComponent<ContactPointsUIController>();
        contacts.installController = install;
        contacts.readyButton = install.NextButton;
        // Each toggle gets its own label and calls CheckIsReady whenever its value changes.
        contacts.contactToggles = new[] { "Elites", "Bureaucrats", "Academics", "Underworld" }.Select(name =>
        {
            var toggle = Ui(name, install.transform).AddComponent<Toggle>();
            Label("Label", toggle.transform, name);
            UnityEventTools.AddVoidPersistentListener(toggle.onValueChanged, contacts.CheckIsReady);
            return toggle;
        }).ToArray();
        // The name needs two letters to install.
        var login = install.gameObject.AddComponent<ProfileUIController>();
        login.LoginButton = Button("Install", install.transform, main.OpenLandingPage, "Install");
        login.LoginButton.interactable = false;
        login.userNameHover = login.LoginButton.GetComponent<HoverTween>();
        // The check runs on every text change and is handed the InputField itself, not the new
        // string.
        install.CharacternameText.onValueChanged.AddListener(text => login.CheckLoginAvailability(install.CharacternameText));
    }

    void BuildOptions(Button open)
    {
        var options = Controller<OptionsController>("OptionsPage", canvas, false);
        // Clicking Options activates the page, which starts in its default Open state.
        UnityEventTools.AddBoolPersistentListener(open.onClick, options.gameObject.SetActive, true);
        options.optionsScreenAnimator = Animate(options.gameObject, "Open", "Close");
        HideAtEnd(options.optionsScreenAnimator, "Close");
        // The language list holds two entries, English and Chinese.
        options.LanguageOptions = new[] { "English", "中文" };
        options.audioMixer = new AudioMixer("MasterSound", "MusicSound", "SFXSound", "JurySound", "KeystrokeSound", "NectarSound");
        // Each slider runs from 0 to 100 in whole steps, as Slider below sets up.
        options.masterVolume = Slider("MasterVolume", options.transform, options.SetMasterSound);
        options.musicVolume = Slider("MusicVolume", options.transform, options.SetMusicSound);
        options.sfxVolume = Slider("SfxVolume", options.transform, options.SetSFXSound);
        Button("NextLanguage", options.transform, options.NextLanguage, ">");
        Button("PreviousLanguage", options.transform, options.PrevLanguage, "<");
        Button("Apply", options.transform, options.ApplyButton, "Apply");
        Button("Revert", options.transform, options.RevertButton, "Revert");
    }

    void BuildLoad(Button open)
    {
        var loadPage = Controller<LoadController>("LoadPage", canvas, false);
        // The two listeners are added in this order, so the page is activated before
        // CreateLoadObjects runs.
        UnityEventTools.AddBoolPersistentListener(open.onClick, loadPage.gameObject.SetActive, true);
        UnityEventTools.AddPersistentListener(open.onClick, loadPage.CreateLoadObjects);
        loadPage.mController = main;
        // The CanvasGroup goes on the menu built in BuildMenu, which is why this method must run
        // after the menu exists.
        loadPage.titleScreenCanvasGroup = main.menu.AddComponent<CanvasGroup>();
        loadPage.loadPageCanvasGroup = loadPage.gameObject.AddComponent<CanvasGroup>();
        loadPage.loadScreenAnimator = Animate(loadPage.gameObject, "Open", "Close");
        HideAtEnd(loadPage.loadScreenAnimator, "Close");
        loadPage.backgroundFade = Ui("BackgroundFade", loadPage.transform, false).AddComponent<Image>();
        // English titles and client names for the second, third and fourth cases shown on the load
        // page.
        loadPage.RosieTitleEN = "The Second Case";
        loadPage.RosieClientEN = "Second Client";
        loadPage.RubyTitleEN = "The Third Case";
        loadPage.RubyClientEN = "Third Client";
        loadPage.SatetHeaderEN = "The Fourth Case";
        loadPage.SatetClientEN = "Fourth Client";
        Button("Back", loadPage.transform, loadPage.RevertButton, "Back");

        // The entry is built under prefabs and handed to the load page as its LoadObjectPrefab.
        var entry = Add<LoadObjectController>("LoadObject", prefabs);
        entry.headerText = Label("Header", entry.transform);
        entry.contentText = Label("Content", entry.transform);
        entry.button = Button("Restore", entry.transform, null, "Restore");
        var restoreName = entry.button.gameObject.AddComponent<HostName>();
        restoreName.prefix = "Restore";
        restoreName.place = entry.transform;
        entry.canvasGroup = entry.gameObject.AddComponent<CanvasGroup>();
        loadPage.LoadObjectPrefab = entry.gameObject;

        var popup = Controller<RestorePopupController>("RestorePopup", loadPage.transform);
        var panel = Ui("Panel", popup.transform, false).transform;
        popup.maskImage = Ui("Mask", panel).AddComponent<Image>();
        popup.titleText = Label("Title", panel);
        popup.contentText = Label("Content", panel);
        // No closes the popup; Yes gets no click action here.
        popup.buttonNo = Button("No", Ui("NoBorder", panel).transform, popup.ClosePopup);
        popup.buttonYes = Button("Yes", Ui("YesBorder", panel).transform);
        // The border images go on each button's parent, the NoBorder and YesBorder objects.
        popup.buttonNoBorder = popup.buttonNo.transform.parent.gameObject.AddComponent<Image>();
        popup.buttonYesBorder = popup.buttonYes.transform.parent.gameObject.AddComponent<Image>();
        popup.buttonNoText = Label("NoText", popup.buttonNo.transform, "NO");
        popup.buttonYesText = Label("YesText", popup.buttonYes.transform, "RESTORE");
        popup.titleEN = "ARE YOU SURE?";
        // Keep the three percent-wrapped tokens intact when editing, since they mark where the
        // case number, client name and case title go.
        popup.contentEN = "If you click restore, game will start from the beginning of %case_count% in which you will get a fresh start with your client %client_name% in the case  called %case_title%.";
    }

    /// <summary>
    /// The minimum stays at the Slider default of zero, so the range is 0 to 100 in whole numbers.
    /// </summary>
    static Slider Slider(string name, Transform parent, UnityAction onChange)
    {
        var slider = Ui(name, parent).AddComponent<Slider>();
        slider.maxValue = 100;
        slider.wholeNumbers = true;
        // The new value is dropped, so onChange receives no argument.
        slider.onValueChanged.AddListener(value => onChange());
        return slider;
    }

    /// <summary>An Animator whose controller has these states, each half a second long; the first is the default.</summary>
    static Animator Animate(GameObject go, params string[] states)
    {
        var animator = go.AddComponent<Animator>();
        animator.runtimeAnimatorController = new RuntimeAnimatorController();
        foreach (var state in states)
            animator.runtimeAnimatorController.AddState(state, 0.5f);
        return animator;
    }

    /// <summary>
    /// Adds the Animator through Animate and then an AnimController; callers that need the states
    /// fetch the Animator with GetComponent, as BuildMenu does for the menu.
    /// </summary>
    static AnimController Animated(GameObject go, params string[] states)
    {
        Animate(go, states);
        return go.AddComponent<AnimController>();
    }

    /// <summary>The clip hides its object when it ends, as the Close clips do.</summary>
    static void HideAtEnd(Component animated, string state) =>
        animated.GetComponent<Animator>().runtimeAnimatorController.AddEvent(state, 0.5f, a => a.gameObject.SetActive(false));
}
