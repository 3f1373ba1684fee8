// The desk's pages: the tablet assistant (N.E.C.T.A.R), the OS assistant and the notifications that
// the desk's flows speak through; the arguments page with its moral hexagon, the zoomed disk and
// the defence deck; the stat bars of the abilities page; the contacts level-up that ends a case;
// the profile.
using System.Linq;
using ELVAVAN;
using TMPro;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

public partial class GameScene
{
    /// <summary>The abilities page that ends a case, with its four stat rows (intelligence, perception, charisma, endurance).</summary>
    GameObject abilitiesPage;
    /// <summary>
    /// Parallel arrays indexed like the stat names in BuildStatBars (0 intelligence, 1 perception,
    /// 2 charisma, 3 endurance): the whole row, its bar and its description panel. BuildStatBars
    /// fills them and UseStatRows hands them to the case results' tweens.
    /// </summary>
    RectTransform[] statRows, statBarRects, statDescriptions;
    TabletUIController tablet;

    /// <summary>
    /// The order of these calls counts. BuildStatBars sets abilitiesPage before BuildLevelUp reads
    /// it for AbilityTree, BuildProfile needs the bars that BuildStatBars returns, and BuildDeck
    /// needs the arguments page. The wiring below needs tablet, which BuildAssistants sets.
    /// </summary>
    void BuildDeskPages()
    {
        BuildAssistants();
        var arguments = BuildArgumentsPage(argumentsScreen);
        BuildDeck(arguments);
        var bars = BuildStatBars();
        var levelUp = BuildLevelUp();
        var profile = BuildProfile(profileScreen, bars);

        // The nav bar's buttons open the pages, as their inspector listeners did.
        UnityEventTools.AddPersistentListener(navUI.ArgumentsButton.onClick, arguments.Initialise);
        // Persistent calls run in the order they were added, so one click first initialises the
        // page, then fills the deck, then the tray. The tray's controller is looked up through
        // Registered because BuildDeck does not return it. Persistent listeners are stored with
        // the scene, unlike those added at run time with AddListener.
        UnityEventTools.AddPersistentListener(navUI.ArgumentsButton.onClick, arguments.defenseDeckDropUIController.Instantiate);
        UnityEventTools.AddPersistentListener(navUI.ArgumentsButton.onClick, Registered<AllItemsDroppableUIController>().Instantiate);
        UnityEventTools.AddPersistentListener(navUI.ProfileButton.onClick, profile.Initialise);
        tablet.caseFileButton = navUI.CaseFileButton;
        levelUp.nextCaseController = main.nextCase;
        // One chained assignment, read right to left, gives the page, the level-up and the deck
        // the same current case object that main holds.
        arguments.currentCase = levelUp.currentCaseController = arguments.defenseDeckDropUIController.currentCase = main.currentCase;
    }

    void BuildAssistants()
    {
        tablet = Controller<TabletUIController>("Tablet", canvas);
        tablet.NormalColor = Color.white;
        tablet.NotificationColor = new Color(1f, 0.75f, 0.2f);
        tablet.TabletNectar = Ui("TabletNectar", tablet.transform, false);
        HideAtEnd(Animate(tablet.TabletNectar, "NECTAR_Open", "NECTAR_Close"), "NECTAR_Close");
        tablet.NectartTitle = Label("NectarTitle", Ui("TitleBar", tablet.TabletNectar.transform).transform);
        tablet.NectarSpeechText = Label("NectarSpeech", tablet.TabletNectar.transform);
        tablet.NectarSpeechText.gameObject.SetActive(false);
        var writer = tablet.NectarSpeechText.gameObject.AddComponent<TypeWriterClassic>();
        // The typewriter calls tablet.Speak when it starts writing the speech and tablet.ShutUp
        // when it finishes, so the tablet's speaking state follows the typed text.
        UnityEventTools.AddPersistentListener(writer.OnWritingStarted, tablet.Speak);
        UnityEventTools.AddPersistentListener(writer.OnWritingFinished, tablet.ShutUp);
        tablet.speechImage = Ui("SpeechImage", tablet.TabletNectar.transform).AddComponent<Image>();
        tablet.speechImage.gameObject.AddComponent<HighlighterTween>().autoStart = false;
        tablet.soundWaveStates = Sprites(4);
        tablet.notificationIcons = Sprites(8);

        // Awake hides it until a tutorial step has something to say.
        var assistant = Controller<OSAssistantUIController>("OSAssistant", canvas);
        assistant.title = Tmp("Title", assistant.transform);
        assistant.context = Tmp("Context", assistant.transform);
        assistant.speechImage = Ui("SpeechImage", assistant.transform).AddComponent<Image>();
        assistant.soundWaveStates = Sprites(4);
        var close = Button("CloseAssistant", assistant.transform, assistant.StopSpeaking, "OK");
        // The OK button hides the whole assistant. The false is stored with the listener, so every
        // click deactivates it rather than toggling it.
        UnityEventTools.AddBoolPersistentListener(close.onClick, assistant.gameObject.SetActive, false);

        // A pool of cards waiting off screen on the right, one card height apart.
        var manager = Controller<NotificationManagerNew>("Notifications", canvas);
        manager.notificationIcons = Sprites(8);
        manager.gameObject.AddComponent<NotificationsEntity>();
        for (int i = 0; i < 4; i++)
        {
            var card = Add<NotificationItemControllerNew>("Notification" + i, manager.transform);
            var rect = (RectTransform)card.transform;
            rect.sizeDelta = new Vector2(360f, 90f);
            // The position is measured from the manager's origin. With a centred pivot, a card's
            // left edge lies at Screen.width/2 and the first card's top at Screen.height/2. On a
            // 1920 by 1080 screen with the manager at its centre, card 0 sits at (1140, 495), just
            // past the right edge and flush with the top, and card 3 sits at (1140, 225).
            rect.localPosition = new Vector3(Screen.width / 2f + 180f, Screen.height / 2f - 45f - 90f * i, 0f);
            card.nManager = manager;
            // Both canvas fields take the same Canvas component, the one on canvas.
            card.parentCanvas = card.rawCanvas = canvas.GetComponent<Canvas>();
            card.iconImage = Ui("Icon", card.transform).AddComponent<Image>();
            card.titleText = Tmp("Title", card.transform);
            card.descriptionText = Tmp("Description", card.transform);
            card.highlighter2 = Ui("Highlight", card.transform, false).AddComponent<Image>();
            // Only a tutorial step lets the player close a card; the others leave by themselves.
            card.closeButton = Button("CloseNotification", card.transform, card.MoveRight);
            card.closeButton.interactable = false;
            card.CountDownTime = 6f;
            // The oldest card leaves first: the ones after it move up one place.
            UnityEventTools.AddIntPersistentListener(card.OnRightMoveComplete, manager.MoveUpTheOthers, 0);
            // The cards join the manager's list in the order 0 to 3, which is top to bottom on
            // screen.
            manager.notifications.Add(card);
        }
    }

    /// <summary>
    /// Builds the arguments page's controller with its colours, the group and argument templates,
    /// the study and variation buttons and the moral hexagon. It returns the page so that BuildDeck
    /// and the nav bar can use it.
    /// </summary>
    ArgumentsPageUIControllerNew BuildArgumentsPage(Transform screen)
    {
        var page = Controller<ArgumentsPageUIControllerNew>("ArgumentsPage", screen);
        page.ArgumentsGroupParent = Ui("ArgumentGroups", page.transform).transform;
        page.ArgumentParent = Ui("Arguments", page.transform).transform;
        page.ArgumentGroupNormalColor = page.ArgumentItemNormalColor = page.VariationNormalColor = Color.white;
        // The group, argument and variation selections share one green. The disabled variation
        // colour is white at 30% alpha, and the study button rests at 50% alpha.
        page.ArgumentGroupSelectedColor = page.ArgumentItemSelectedColor = page.VariationSelectedColor = new Color(0.2f, 1f, 0.4f);
        page.VariationDisabledColor = new Color(1f, 1f, 1f, 0.3f);
        page.studyNormalOriginal = new Color(1f, 1f, 1f, 0.5f);
        page.studyHoverOriginal = Color.white;
        page.studyHoverExtra = new Color(0.2f, 1f, 0.4f);

        // The group and argument lines; an argument's shuffle plays when its text changes.
        var group = Ui("ArgumentGroupItem", prefabs);
        group.AddComponent<Text>();
        group.AddComponent<Button>();
        group.AddComponent<ArgumentGroupItemEvents>();
        group.AddComponent<HighlighterTween>().autoStart = false;
        group.AddComponent<HostName>().prefix = "ArgumentGroup";
        page.ArgumentGroupItem = group;
        // The argument template carries both the group events and the argument events, plus a
        // hover tween that acts on its own Text.
        var item = Ui("ArgumentItem", prefabs);
        var itemText = item.AddComponent<Text>();
        item.AddComponent<Button>();
        item.AddComponent<ArgumentGroupItemEvents>();
        item.AddComponent<ArgumentItemEvents>();
        item.AddComponent<HighlighterTween>().autoStart = false;
        var itemHover = item.AddComponent<HoverTween>();
        itemHover.effectedText = itemText;
        itemHover.hoverEnabled = true;
        Shuffled(itemText);
        item.AddComponent<HostName>().prefix = "Argument";
        page.ArgumentItem = item;

        // Child 1 of the study button is its label, as of each variation button; child 2 is the icon.
        page.StudyButton = Button("Study", page.transform);
        // Adding the frame before the label keeps the label at child 1. Variation keeps the same
        // order.
        Ui("Frame", page.StudyButton.transform);
        var studyLabel = Label("Label", page.StudyButton.transform, "STUDY");
        Shuffled(studyLabel);
        var studyHover = page.StudyButton.gameObject.AddComponent<HoverTween>();
        // The hover tween recolours the Image found on the study button itself, not one of its
        // children.
        studyHover.effectedImages = page.StudyButton.GetComponent<Image>();
        studyHover.hoverEnabled = true;
        // The pointer over the study button lights it as the page's colours say.
        UnityEventTools.AddPersistentListener(page.StudyButton.gameObject.AddComponent<OnMouseEnterEvent>().PointerEnterEvent, studyHover.Hover);
        UnityEventTools.AddPersistentListener(page.StudyButton.gameObject.AddComponent<OnMouseExitEvent>().OnMouseExit, studyHover.UnHover);
        page.DefaultButton = Variation("DefaultVariation", page.transform, page.DefaultVariation, "Default");
        page.FocusButton = Variation("FocusVariation", page.transform, page.FocusVariation, "Focus");
        page.SpinButton = Variation("SpinVariation", page.transform, page.SpinVariation, "Spin");
        page.SlantButton = Variation("SlantVariation", page.transform, page.SlantVariation, "Slant");
        page.DramatizeButton = Variation("DramatizeVariation", page.transform, page.DramatiseVariation, "Dramatize");

        // The moral hexagon: one image per foundation, two for authority.
        var hexagon = Ui("MoralHexagon", page.transform).transform;
        page.careHexagon = Ui("Care", hexagon).AddComponent<Image>();
        page.fairnessHexagon = Ui("Fairness", hexagon).AddComponent<Image>();
        // Authority has two images, so authorityHexagon is an array. Only its first image is one
        // of the outline's corners below.
        page.authorityHexagon = new[] { Ui("Authority", hexagon).AddComponent<Image>(), Ui("Authority2", hexagon).AddComponent<Image>() };
        page.loyaltyHexagon = Ui("Loyalty", hexagon).AddComponent<Image>();
        page.sanctityHexagon = Ui("Sanctity", hexagon).AddComponent<Image>();
        page.hexagonGreen = new Color(0.1f, 0.9f, 0.3f);
        page.hexagonRed = new Color(0.9f, 0.15f, 0.1f);
        // A line through the five foundations' corners.
        var line = hexagon.gameObject.AddComponent<LineRenderer>();
        // Five points, one for each of the five targets passed below, in the order care, fairness,
        // authority, loyalty, sanctity.
        line.positionCount = 5;
        var outline = hexagon.gameObject.AddComponent<MoralLineRenderer>();
        Serialized(outline, "line", line);
        Serialized(outline, "targets", new[] { page.careHexagon, page.fairnessHexagon, page.authorityHexagon[0], page.loyaltyHexagon, page.sanctityHexagon }.Select(i => i.gameObject).ToArray());
        // The about panel is opened and closed by the two buttons below, each through a bool
        // stored for SetActive. Both buttons are built with a null action of their own.
        var about = Ui("AboutMorals", page.transform, false);
        page.moralFoundationsButton = Button("MoralFoundations", page.transform, null, "Moral foundations");
        UnityEventTools.AddBoolPersistentListener(page.moralFoundationsButton.onClick, about.SetActive, true);
        page.CloseAboutMoralsButton = Button("CloseAboutMorals", about.transform, null, "Close");
        UnityEventTools.AddBoolPersistentListener(page.CloseAboutMoralsButton.onClick, about.SetActive, false);
        return page;
    }

    /// <summary>The deck beside the arguments page, the disks' tray and the zoomed disk that studies a disk's group.</summary>
    void BuildDeck(ArgumentsPageUIControllerNew page)
    {
        // The disks are dragged on their own canvas, which casts the pointer at its graphics.
        var deckCanvas = Ui("DeckCanvas", page.transform).AddComponent<Canvas>();
        // A GraphicRaycaster only hits the graphics of its own canvas, so the nested deck canvas
        // needs its own raycaster for the disks and drop areas to get pointer events.
        deckCanvas.gameObject.AddComponent<GraphicRaycaster>();
        deckCanvas.gameObject.AddComponent<GraphicRaycastHelper>().raycastEventType = RaycastEventType.OnMouse;

        var deck = Controller<DefenseDeckDropUIController>("DefenseDeck", deckCanvas.transform);
        page.defenseDeckDropUIController = deck;
        page.deckDropArea = deck.gameObject;
        var deckRect = (RectTransform)deck.transform;
        deckRect.sizeDelta = new Vector2(400f, 300f);
        // With centred pivots, the deck spans x 100 to 500 and the tray below spans -500 to -100,
        // which leaves 200 units between them around the middle.
        deckRect.localPosition = new Vector3(300f, 0f, 0f);
        deck.gameObject.AddComponent<Image>();
        deck.droppableHelper = deck.gameObject.AddComponent<DroppableHelper>();
        // The deck's helper asks the deck whether a drop is allowed before it reports success. A
        // refused disk goes back to where its drag began.
        UnityEventTools.AddPersistentListener(deck.droppableHelper.DropSuccessCheck, deck.DropSuccessCheck);
        UnityEventTools.AddPersistentListener(deck.droppableHelper.OnDropSuccess, deck.OnDropSuccess);
        deck.droppableHelper.backToDragStartOnFail = true;
        deck.myCanvas = deckCanvas;
        deck.onDragParent = deckCanvas.transform;
        deck.contentTransform = Ui("DeckContent", deck.transform).transform;
        deck.readyForCaseButton = Button("ReadyForCase", deck.transform, null, "Ready for case");
        deck.DeckLimitsText = Tmp("DeckLimits", deck.transform);

        // The tray holds the disks that are not in the deck; anything dropped on it stays there.
        var tray = Controller<AllItemsDroppableUIController>("DiskTray", deckCanvas.transform);
        var trayRect = (RectTransform)tray.transform;
        trayRect.sizeDelta = new Vector2(400f, 300f);
        trayRect.localPosition = new Vector3(-300f, 0f, 0f);
        tray.gameObject.AddComponent<Image>();
        tray.droppableHelper = tray.gameObject.AddComponent<DroppableHelper>();
        // Unlike the deck, the tray wires no DropSuccessCheck and sets anythingCanDrop, so it does
        // not vet what is dropped on it.
        tray.droppableHelper.anythingCanDrop = tray.droppableHelper.MakeChildOfSlotOnSuccess = true;
        UnityEventTools.AddPersistentListener(tray.droppableHelper.OnDropSuccess, tray.OnDropSuccess);
        // The tray keeps references to both the deck and the page.
        tray.defenseDeckDropUIController = deck;
        tray.argumentsPageController = page;

        // The disk template is built under prefabs and becomes the deck's diskPrefab at the end of
        // this block.
        var disk = Add<DiskUIController>("Disk", prefabs);
        ((RectTransform)disk.transform).sizeDelta = new Vector2(80f, 80f);
        disk.gameObject.AddComponent<Image>();
        disk.gameObject.AddComponent<LayoutElement>();
        disk.gameObject.AddComponent<ZoomDiskOnHover>();
        disk.gameObject.AddComponent<HostName>().prefix = "Disk";
        // Eight colour options, indexed 0 to 7.
        disk.diskColorOptions = new[] { Color.red, new Color(1f, 0.5f, 0f), new Color(1f, 0.92f, 0.02f), Color.green, new Color(0f, 1f, 1f), new Color(0f, 0f, 1f), new Color(1f, 0f, 1f), new Color(0.5f, 0.5f, 0.5f) };
        disk.panel = Ui("Details", disk.transform, false);
        // The deck and the disk drag under the same parent, the deck canvas's transform, and the
        // drag helper works on that same canvas.
        disk.onDragParent = deck.onDragParent;
        var drag = disk.gameObject.AddComponent<DraggableHelper>();
        drag.myCanvas = deckCanvas;
        drag.dropToOrigin = true;
        // DraggableHelper reports drag starts and drag ends to the disk; the end goes through
        // OnDragEndOverride.
        UnityEventTools.AddPersistentListener(drag.OnDragStart, disk.OnDragStartActions);
        UnityEventTools.AddPersistentListener(drag.OnDragEndOverride, disk.OnDragEndActions);
        deck.diskPrefab = disk.gameObject;

        // The zoomed disk follows the pointer over the disks, so it sits on top of the canvas.
        var zoomed = Controller<ZoomedDiskUIController>("ZoomedDisk", canvas);
        zoomed.gameObject.AddComponent<Image>();
        // However near the screen's edge the disk is, the card stays on the screen.
        var screenArea = Ui("ScreenArea", canvas).AddComponent<BoxCollider2D>();
        // The area's size is read from Screen once, when this runs: on 1920 by 1080 it is a 1920
        // by 1080 box, and a later change of resolution does not resize it.
        screenArea.size = new Vector2(Screen.width, Screen.height);
        zoomed.gameObject.AddComponent<ConstrainToArea>().shapes = new[] { screenArea };
        zoomed.panel = Ui("Details", zoomed.transform, false);
        zoomed.fillImage = Ui("StudyFill", zoomed.transform).AddComponent<Image>();
        zoomed.StudyButtonText = Tmp("StudyText", Ui("StudyPrompt", zoomed.transform).transform);
        var study = Part<StudyController>(zoomed);
        study.argumentsPageUIController = page;
        study.fillImage = zoomed.fillImage;
        // The study controller and the zoomed disk share one fill image. The study button is the
        // StudyPrompt object, the parent of the study text.
        study.studyButton = zoomed.StudyButtonText.transform.parent.gameObject;
    }

    /// <summary>The abilities page's rows: a stat bar with three abilities and the button that raises the stat.</summary>
    BarSliderController[] BuildStatBars()
    {
        abilitiesPage = Ui("AbilitiesPage", canvas, false);
        // names, types and abilities are parallel arrays, so index 0 to 3 must be the same stat in
        // all three. The same order fills statRows and the bars that the profile takes.
        var names = new[] { "Intelligence", "Perception", "Charisma", "Endurance" };
        var types = new[] { SLIDER_STAT_TYPE.INT, SLIDER_STAT_TYPE.PERC, SLIDER_STAT_TYPE.CHA, SLIDER_STAT_TYPE.END };
        var abilities = new[]
        {
            new[] { "Deduction", "Cross-reference", "Eidetic memory" },
            new[] { "Keen eye", "Tell reading", "Lie detector" },
            new[] { "Silver tongue", "Crowd reading", "Jury whisperer" },
            new[] { "Night owl", "Second wind", "Iron will" },
        };
        // buttons is kept only so that, after the loop, each raise button can be linked to the
        // others.
        var bars = new BarSliderController[4];
        var buttons = new StatButtonHandler[4];
        statRows = new RectTransform[4];
        statBarRects = new RectTransform[4];
        statDescriptions = new RectTransform[4];
        for (int s = 0; s < 4; s++)
        {
            var row = Ui(names[s] + "Row", abilitiesPage.transform, false);
            statRows[s] = (RectTransform)row.transform;
            // For stat s, statRows[s] is the row, statBarRects[s] is the bar and
            // statDescriptions[s] is the description panel.
            var bar = bars[s] = Add<BarSliderController>(names[s] + "Bar", row.transform, false);
            statBarRects[s] = (RectTransform)bar.transform;
            bar.sliderStatType = types[s];
            bar.m_Slider = Ui("Slider", bar.transform).AddComponent<Slider>();
            bar.m_BGImage = Ui("Fill", bar.transform).AddComponent<Image>();
            bar.m_Value = Label("Value", bar.transform, "4.00");
            var description = Ui(names[s] + "Description", row.transform, false);
            statDescriptions[s] = (RectTransform)description.transform;
            bar.DescriptionText = Label("Text", description.transform);
            Shuffled(bar.DescriptionText);
            // descriptions holds four lines: the stat's own line first, then one per ability in
            // button order. For Charisma the third line is "Crowd reading: a charisma ability."
            bar.descriptions = new[] { names[s] + ": raise it to learn its abilities." }
                .Concat(abilities[s].Select(a => a + ": a " + names[s].ToLowerInvariant() + " ability.")).ToArray();
            // The three language arrays are the same array object as descriptions, so a change to
            // one entry shows in all four.
            bar.descriptionsCH = bar.descriptionsTR = bar.descriptionsJP = bar.descriptions;
            bar.AbilityButton = new Button[3];
            bar.buttonFrame = new Image[3];
            bar.buttonImage = new Image[3];
            bar.abilityTexts = new RectTransform[3];
            for (int a = 0; a < 3; a++)
            {
                // The button's name drops the spaces: "Eidetic memory" becomes "Eideticmemory",
                // and its enabler becomes "EideticmemoryEnabler".
                var button = bar.AbilityButton[a] = Button(abilities[s][a].Replace(" ", ""), bar.transform);
                bar.buttonFrame[a] = button.GetComponent<Image>();
                bar.buttonImage[a] = Ui("Icon", button.transform).AddComponent<Image>();
                bar.buttonImage[a].sprite = Sprites(1)[0];
                bar.abilityTexts[a] = (RectTransform)Label("Name", button.transform, abilities[s][a]).transform;
                // Ability a opens from stat 6 + a, each in its own one-point range; the top one up to the bar's end.
                var enabler = Add<AbilityEnabler>(button.name + "Enabler", button.transform);
                enabler.relatedSlider = bar.m_Slider;
                // For the three abilities the ranges are 6 to 7, 7 to 8 and 8 to 10.1.
                enabler.abilityEnabledRange = new Vector2(6f + a, a == 2 ? 10.1f : 7f + a);
                enabler.buttonFrame = bar.buttonFrame[a];
                enabler.buttonImage = bar.buttonImage[a];
                enabler.buttonTransform = button.transform;
            }
            var raise = buttons[s] = Add<StatButtonHandler>("Raise" + names[s], row.transform);
            var raiseButton = raise.gameObject.AddComponent<Button>();
            UnityEventTools.AddPersistentListener(raiseButton.onClick, raise.ClickAction);
            raise.bgImg = raise.gameObject.AddComponent<Image>();
            raise.bSlider = bar;
            // The raise button rests at 20% white, shows 50% under the pointer and turns green at
            // 80% on click.
            raise.normalColor = new Color(1f, 1f, 1f, 0.2f);
            raise.hoverColor = new Color(1f, 1f, 1f, 0.5f);
            raise.clickColor = new Color(0.2f, 1f, 0.4f, 0.8f);
        }
        for (int s = 0; s < 4; s++)
        {
            // ToArray runs the query inside this iteration, while s still names this bar. A
            // deferred Where would read s after the loop, when it is 4, and index past the end.
            // Each bar gets the other three bars, and each button gets the other three buttons.
            bars[s].others = bars.Where(b => b != bars[s]).ToArray();
            buttons[s].otherButtons = buttons.Where(b => b != buttons[s]).ToArray();
        }

        // The case results page (the courtroom's) opens these rows one after another.
        if (controllers.TryGetValue(typeof(CaseResultsTweenController), out var results))
            UseStatRows((CaseResultsTweenController)results);
        return bars;
    }

    /// <summary>Points the case results' tweens at the stat rows and hangs the rows under its abilities page.</summary>
    void UseStatRows(CaseResultsTweenController results)
    {
        // Index 0 to 3 follows the names order of BuildStatBars: intelligence, perception,
        // charisma, endurance.
        results.IntelligenceRect = statRows[0]; results.IntelligenceBarRect = statBarRects[0]; results.IntelligenceDescriptionRect = statDescriptions[0];
        results.PerceptionRect = statRows[1]; results.PerceptionBarRect = statBarRects[1]; results.PerceptionDescriptionRect = statDescriptions[1];
        results.CharismaRect = statRows[2]; results.CharismaBarRect = statBarRects[2]; results.CharismaDescriptionRect = statDescriptions[2];
        results.EnduranceRect = statRows[3]; results.EnduranceBarRect = statBarRects[3]; results.EnduranceDescriptionRect = statDescriptions[3];
        var page = results.caseResultsPageUIController;
        // Without a results page, the tweens still get their rects, but the rows are not moved.
        if (page == null) return;
        // A results page that already has an abilities object keeps it. Only otherwise is this
        // page's object hung under the results page, keeping its local layout because
        // worldPositionStays is false.
        if (page.AbilitiesCanvasObj == null)
        {
            page.AbilitiesCanvasObj = abilitiesPage;
            abilitiesPage.transform.SetParent(page.transform, false);
        }
        // The rows then move under whichever object the results page uses, and abilitiesPage is
        // pointed at it. BuildLevelUp runs later, so the level-up it builds gets that same object.
        foreach (var row in statRows) row.SetParent(page.AbilitiesCanvasObj.transform, false);
        abilitiesPage = page.AbilitiesCanvasObj;
        // A level-up controller already in controllers is pointed at the same object.
        if (controllers.TryGetValue(typeof(ContactsLevelUpUIController), out var levelUp))
            ((ContactsLevelUpUIController)levelUp).AbilityTree = abilitiesPage;
    }

    /// <summary>
    /// Builds the contacts level-up: an overlay holding the end-of-story choice among four contact
    /// groups, then the contact's reveal, story and end-case button, with five names, stories and
    /// pictures per group.
    /// </summary>
    ContactsLevelUpUIController BuildLevelUp()
    {
        var levelUp = Controller<ContactsLevelUpUIController>("ContactsLevelUp", canvas);
        var tween = Controller<ContactsLevelUpTweenController>("ContactsLevelUpTween", levelUp.transform);
        tween.contactsLevelUpUIController = levelUp;
        levelUp.AbilityTree = abilitiesPage;

        var overlay = levelUp.ContactsLevelUpUIGameObject = Ui("LevelUpOverlay", levelUp.transform, false);
        // An Image with alpha 0 is invisible but is still a raycast target by default, so the
        // overlay, while active, catches clicks meant for what lies below it.
        overlay.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        levelUp.EndOfStoryContainer = Ui("EndOfStory", overlay.transform, false);
        levelUp.EndOfStoryText = Label("EndOfStoryText", levelUp.EndOfStoryContainer.transform);
        levelUp.EndOfStoryText.gameObject.AddComponent<TypeWriterClassic>();
        levelUp.EndOfStoryOptions = Ui("EndOfStoryOptions", levelUp.EndOfStoryContainer.transform, false);
        var groups = new[] { "Academic", "Bureaucrat", "Elite", "Underworld" };
        levelUp.OptionButtons = new Button[4];
        for (int i = 0; i < 4; i++)
        {
            // Each option passes its index to SelectButton: 0 Academic, 1 Bureaucrat, 2 Elite, 3
            // Underworld. This is the same order as the name, story and picture arrays below.
            var option = levelUp.OptionButtons[i] = Button<int>(groups[i] + "Contact", levelUp.EndOfStoryOptions.transform, levelUp.SelectButton, i, groups[i]);
            var hover = option.gameObject.AddComponent<HoverTween>();
            hover.effectedText = option.GetComponentInChildren<Text>();
            hover.effectedImages = option.GetComponent<Image>();
            hover.original = Color.white;
            hover.hoverEnabled = true;
        }
        // hoverNormal and realUnhoverColor are both white.
        levelUp.hoverNormal = levelUp.realUnhoverColor = Color.white;
        levelUp.hoverHighlighted = new Color(1f, 1f, 1f, 0.6f);
        levelUp.hoverSelected = new Color(0.2f, 1f, 0.4f);

        var story = levelUp.ContactStoryResult = Ui("ContactStory", overlay.transform, false);
        levelUp.RevealingContactImage = Ui("Reveal", story.transform).AddComponent<Image>();
        levelUp.ContactImg = Ui("ContactImage", story.transform).AddComponent<Image>();
        levelUp.ContactName = Label("ContactName", story.transform);
        levelUp.ContactTitle = Label("ContactTitle", story.transform);
        Shuffled(levelUp.ContactName);
        Shuffled(levelUp.ContactTitle);
        levelUp.NewStoryText = Label("NewStory", story.transform);
        levelUp.NewStoryText.gameObject.AddComponent<TypeWriterClassic>();
        Button("EndCase", story.transform, levelUp.EndCaseButton, "End case");

        // Five contacts per group: the n-th one joins when the group reaches level n.
        levelUp.AcademicContactNames = new[] { "Dr. Ines Varga", "Prof. Malik Osei", "Dr. Hana Kurz", "Prof. Leo Brandt", "Dean Ada Moretti" };
        levelUp.BureaucratContactNames = new[] { "Clerk Tomas Ruiz", "Registrar Nell Okafor", "Deputy Ivan Sokol", "Commissioner Rae Lund", "Secretary Omar Haddad" };
        levelUp.EliteContactNames = new[] { "Lady Vera Stahl", "Mr. Julian Crane", "Ms. Selene Park", "Baron Felix Aurel", "Madam Iris Vance" };
        levelUp.UnderworldContactNames = new[] { "Sly Marco", "Old Bess", "Needle", "Two-Tone Ray", "The Widow" };
        // Stories gives five lines per group, one for each level from 1 to 5, matching the five
        // names and the five pictures from Sprites(5).
        levelUp.AcademicStory = Stories("academic");
        levelUp.BureaucratStory = Stories("bureaucrat");
        levelUp.EliteStory = Stories("elite");
        levelUp.UnderworldStory = Stories("underworld");
        // Until the scene has their translations, the other languages show the English texts.
        levelUp.AcademicContactNamesCH = levelUp.AcademicContactNamesJP = levelUp.AcademicContactNamesTR = levelUp.AcademicContactNames;
        levelUp.BureaucratContactNamesCH = levelUp.BureaucratContactNamesJP = levelUp.BureaucratContactNamesTR = levelUp.BureaucratContactNames;
        levelUp.EliteContactNamesCH = levelUp.EliteContactNamesJP = levelUp.EliteContactNamesTR = levelUp.EliteContactNames;
        levelUp.UnderworldContactNamesCH = levelUp.UnderworldContactNamesJP = levelUp.UnderworldContactNamesTR = levelUp.UnderworldContactNames;
        levelUp.AcademicStoryCH = levelUp.AcademicStoryJP = levelUp.AcademicStoryTR = levelUp.AcademicStory;
        levelUp.BureaucratStoryCH = levelUp.BureaucratStoryJP = levelUp.BureaucratStoryTR = levelUp.BureaucratStory;
        levelUp.EliteStoryCH = levelUp.EliteStoryJP = levelUp.EliteStoryTR = levelUp.EliteStory;
        levelUp.UnderworldStoryCH = levelUp.UnderworldStoryJP = levelUp.UnderworldStoryTR = levelUp.UnderworldStory;
        levelUp.AcademicContacts = Sprites(5);
        levelUp.BureaucratContacts = Sprites(5);
        levelUp.EliteContacts = Sprites(5);
        levelUp.UnderworldContacts = Sprites(5);

        // The level-up finds the courtroom loading object, the results page and the courtroom
        // through controllers. Any that is missing leaves its field unset, and the courtroom is
        // looked for only when a results page exists.
        if (controllers.TryGetValue(typeof(CallPanelUIController), out var call))
            levelUp.CourtroomLoadingObj = ((CallPanelUIController)call).courtroomLoadingObject;
        if (controllers.TryGetValue(typeof(CaseResultPageUIController), out var results))
        {
            levelUp.CaseResultsObj = results.gameObject;
            if (controllers.TryGetValue(typeof(CourtroomController), out var courtroom)) levelUp.CourtroomObj = courtroom.gameObject;
        }
        return levelUp;
    }

    /// <summary>
    /// Builds the profile page, the desktop header and the contact and ability templates. It takes
    /// the stat bars so that the profile holds the same four bars as the abilities page.
    /// </summary>
    ProfilePageController BuildProfile(Transform screen, BarSliderController[] bars)
    {
        var profile = Controller<ProfilePageController>("ProfilePage", screen);
        profile.CharacterName = Label("CharacterName", profile.transform);
        // Each stat: its icon (the tutorial's stats tour highlights them and counts those the pointer
        // visits), its name and its value.
        var icons = new Image[4];
        // Stat fills icons[stat] and then moves stat on, so the calls below set the order of
        // ProfileStatImages: intelligence, charisma, perception, endurance. That differs from the
        // bars' order of intelligence, perception, charisma, endurance.
        int stat = 0;
        Text Stat(string name, out Text value)
        {
            icons[stat] = Ui(name + "Icon", profile.transform).AddComponent<Image>();
            var counter = icons[stat].gameObject.AddComponent<PointerEnterCounter>();
            counter.tController = tutorial;
            counter.statName = name;
            // The increment comes after the three uses above, so they all write the same slot.
            icons[stat++].gameObject.AddComponent<HighlighterTween>().autoStart = false;
            value = Label(name + "Value", profile.transform);
            Label("Shadow", value.transform);
            // Stat returns the name label. The value label leaves through the out parameter,
            // straight into the profile's field.
            return Label(name, profile.transform, name);
        }
        profile.Intelligence = Stat("Intelligence", out profile.IntelVal);
        profile.Charisma = Stat("Charisma", out profile.CharismaVal);
        profile.Perception = Stat("Perception", out profile.PerceptionVal);
        profile.Endurance = Stat("Endurance", out profile.EnduranceVal);
        tutorial.ProfileStatImages = icons;
        profile.Academics = Label("Academics", profile.transform, "Academics");
        profile.Bureaucrats = Label("Bureaucrats", profile.transform, "Bureaucrats");
        profile.Elites = Label("Elites", profile.transform, "Elites");
        profile.Underworld = Label("Underworld", profile.transform, "Underworld");
        profile.ContactsParent = Ui("Contacts", profile.transform).transform;
        profile.AbilitiesParent = Ui("Abilities", profile.transform).transform;
        // The bars arrive in BuildStatBars' order, so index 1 is perception and index 2 is
        // charisma.
        profile.intelligenceBarController = bars[0];
        profile.perceptionBarController = bars[1];
        profile.charismaBarController = bars[2];
        profile.enduranceBarController = bars[3];

        // The desktop's header: the user's first name, and the card with the stats that it opens.
        var header = Add<HeaderUIController>("Header", osScreen);
        header.ProfileBG = Ui("ProfileBackground", header.transform, false);
        header.ProfilePanel = Add<ProfilePanelUIController>("ProfileCard", header.transform, false).gameObject;
        // The UserProfile button is built with header.ProfileButton as its action.
        Button("UserProfile", header.transform, header.ProfileButton);

        // Both prefabs: a name (child 0) and a picture (child 1).
        var portrait = Ui("ContactPortrait", prefabs);
        Label("Name", portrait.transform);
        Ui("Picture", portrait.transform).AddComponent<Image>().gameObject.AddComponent<HighlighterTween>().autoStart = false;
        profile.ContactPortraitPrefab = portrait;
        var ability = Ui("AbilityItem", prefabs);
        Label("Name", ability.transform);
        Ui("Icon", ability.transform).AddComponent<Image>();
        profile.AbilityItemPrefab = ability;
        return profile;
    }

    /// <summary>
    /// Builds a variation button: the frame first, then the label and the icon, both driven by one
    /// hover tween. Adding the frame first keeps the label at child 1 and the icon at child 2.
    /// </summary>
    static Button Variation(string name, Transform parent, UnityEngine.Events.UnityAction onClick, string text)
    {
        var button = Button(name, parent, onClick);
        Ui("Frame", button.transform);
        var hover = button.gameObject.AddComponent<HoverTween>();
        hover.effectedText = Label("Label", button.transform, text);
        hover.effectedImages = Ui("Icon", button.transform).AddComponent<Image>();
        hover.hoverEnabled = true;
        return button;
    }

    /// <summary>
    /// Adds a TextMeshProUGUI to a new UI object named name under parent.
    /// </summary>
    static TMP_Text Tmp(string name, Transform parent) => Ui(name, parent).AddComponent<TextMeshProUGUI>();

    /// <summary>
    /// Range(1, 5) counts 1 to 5, so Stories("elite")[0] reads "Your elite contact of level 1 owes
    /// you a favour from this case, and will remember it."
    /// </summary>
    static string[] Stories(string group) => Enumerable.Range(1, 5)
        .Select(level => "Your " + group + " contact of level " + level + " owes you a favour from this case, and will remember it.").ToArray();
}
