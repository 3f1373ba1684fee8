// The courtroom: the hub that the judge's call turns off and on, the agreement, the twelve jurors,
// the action bar, the hexagon of skills, the prosecutor, the turns of the trial, and the results
// page that leads to the contacts level-up.
using System.Collections.Generic;
using System.Linq;
using ELVAVAN;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

public partial class GameScene
{
    static readonly string[] CourtSkillNames =
    {
        "NetworkDisruption", "ImpressiveSpeech", "ExploratorySpeech", "ArrogantSpeech", "Hack", "Phishing",
        "Shaming", "FosterAdvocate", "BigDataAnalytics", "EncourageLobbying", "HawkEye", "Polarization"
    };

    void BuildCourtroom()
    {
        // Started before any trial: the jurors' sounds (the options page mutes them too), the turns,
        // the prosecutor and the skills' tooltip.
        var sounds = Controller<JurySoundsController>("JurySounds", canvas);
        sounds.gameObject.AddComponent<AudioSource>();
        var clip = new[] { AudioClip.Create("Jury", 44100, 1, 44100, false) };
        sounds.MaleAffirmative = sounds.FemaleAffirmative = sounds.MaleNegative = sounds.FemaleNegative = sounds.MaleNeutral =
            sounds.FemaleNeutral = sounds.RoboAffirmative = sounds.RoboNegative = sounds.RoboNeutr = sounds.establishedConnection = sounds.juryMumblings = clip;
        sounds.gender = new int[12];
        Controller<TurnHelper>("TurnHelper", canvas);
        Controller<ProsecutorBehaviour>("Prosecutor", canvas).gameObject.AddComponent<PlaintiffDecisionMaker>();
        var tooltips = Controller<TooltipSystemSYVEZA>("SkillTooltips", canvas);
        tooltips.tooltip = Add<TooltipSYVEZA>("Tooltip", tooltips.transform, false);
        var juryTooltips = Controller<TooltipSystemSYVEZA2>("JuryTooltips", canvas);
        juryTooltips.tooltip = Add<TooltipSYVEZA2>("Tooltip", juryTooltips.transform, false);

        // The hub: inactive until the judge's call. Its chat holds the player's answers and arguments.
        var court = Controller<CourtroomController>("Courtroom", canvas, false);
        var ui = Part<CourtroomUIController>(court);
        var chat = Wire(court.gameObject.AddComponent<ChatUIController>());
        chat.AnswerParentTransform = Ui("Answers", court.transform).transform;
        chat.AnswerPrefab = CourtAnswerPrefab();
        var calc = Controller<CourtroomCalculations>("Calculations", court.transform);
        var args = Controller<CourtroomArgumentsUIController>("Arguments", court.transform);
        var hexagon = Controller<HexagonUIController>("Hexagon", court.transform);
        var objections = Controller<ObjectionHelper>("Objections", court.transform);
        var tweens = Controller<CourtroomTweenController>("CourtroomTweens", court.transform);
        var jurors = Part<JurorTweenController>(tweens);

        BuildCourtTexts(court);
        BuildCourtCalculations(calc);
        BuildCourtSpeech(ui, tweens, court.transform);
        BuildCourtJury(ui, tweens, jurors, court.transform);
        BuildCourtActionBar(ui, court.transform);
        BuildCourtHexagon(hexagon);
        BuildCourtArguments(args, court.transform);
        objections.ObjectionsList = new[] { "Hearsay", "Leading Question", "Speculation", "Relevance", "Argumentative", "Badgering the Witness", "Asked and Answered" };
        tweens.controlPanelOpeningSeq1Duration = tweens.controlPanelOpeningSeq2Duration = tweens.characterFrameOpeningDuration = 0.25f;
        tweens.credibilityBarFillDuration = tweens.scrollRectMoveDuration = tweens.GraphRiseDuration = 0.25f;
        // The panels' visibility as a trial starts, which DefState restores.
        foreach (var panel in new Transform[] { ui.DialoguesRect, ui.infoBox, ui.stenographer, ui.actionBar, tweens.agreementPanel, tweens.juryPanel })
            panel.gameObject.AddComponent<CourtroomObjStates>().objDefState = panel.gameObject.activeSelf;

        BuildCaseResults();

        // The witness stand is the call panel's caller: the stand reshuffles the name it shows.
        if (controllers.TryGetValue(typeof(CallPanelUIController), out var call) && ((CallPanelUIController)call).characterName.GetComponent<TextShuffler>() == null)
            Shuffled(((CallPanelUIController)call).characterName);
    }

    static Image[] CourtImages(string name, Transform parent, int count) =>
        Enumerable.Range(0, count).Select(i => Ui(name + i, parent).AddComponent<Image>()).ToArray();

    /// <summary>An answer of the courtroom's chat: its number, its text (child 0), a number key.</summary>
    GameObject CourtAnswerPrefab()
    {
        var answer = Label("Answer", prefabs);
        answer.gameObject.AddComponent<Button>();
        answer.gameObject.AddComponent<ButtonShortcut>();
        answer.gameObject.AddComponent<ArgumentGroupItemEvents>();
        var hover = answer.gameObject.AddComponent<HoverTween>();
        hover.effectedText = Shuffled(Label("Text", answer.transform));
        return answer.gameObject;
    }

    /// <summary>The narrator's account of the jury after each argument: how many jurors gained or lost
    /// goodwill (CourtroomCalculations.RoundGoodwillCountsBySign), and which moral moved them.</summary>
    static void BuildCourtTexts(CourtroomController court)
    {
        string split = "Most jurors agree, but some of them frown.", most = "Most jurors agree; one or two frown.";
        string against = "Most jurors frown; a few of them nod.", even = "The jury is split down the middle.";
        string some = "Some jurors nod; one or two frown.", few = "Several jurors frown; one or two nod.";
        court.generalSentimentEN = new[]
        {
            "The whole jury nods along.", split, split, split, "Most jurors agree; the others stay still.",
            against, against, against, even, even, even, some, some, some, "Some jurors nod; the others stay still.",
            "Most jurors frown; one or two nod.", few, few, few, "Hardly anyone reacts.", "Hardly anyone reacts.",
            "One or two jurors nod; the others stay still.", "The whole jury frowns.", "Most jurors frown.",
            "Several jurors frown; nobody nods.", "One or two jurors frown; the others stay still.",
            "The jury does not react at all.", most, most
        };
        // Valence: 0..9 a split over one moral, 10..29 the jurors put off and 30..49 those won over (by
        // moral and by how many), 50..53 the words that join two of them.
        string[] morals = { "care", "fairness", "authority", "loyalty", "sanctity" };
        string[] counts = { "A few jurors", "Several jurors", "Most jurors", "Nearly all jurors" };
        court.valenceTextsEN = morals.Select(m => "A few jurors are split over " + m + ".")
            .Concat(morals.Select(m => "The jury is divided over " + m + "."))
            .Concat(counts.SelectMany(c => morals.Select(m => c + " are put off by the appeal to " + m)))
            .Concat(counts.SelectMany(c => morals.Select(m => c + " warm to the appeal to " + m)))
            .Concat(new[] { ". However", ". Meanwhile", ". At the same time", ". Still" }).ToArray();
    }

    static void BuildCourtCalculations(CourtroomCalculations calc)
    {
        calc.JuryMorals = Enumerable.Range(0, 12).Select(i => new JuryMoralEntity()).ToArray();
        calc.juryProbs = Enumerable.Range(0, 12).Select(i => new JuryProbabilities { juryIndex = i }).ToArray();
        // A judge without leanings.
        calc.JudgeMorals = new float[5];
        calc.JuryCurrentGWs = new float[12];
        calc.JuryCurrentAuths = new float[12];
        calc.JuryCurrentCares = new float[12];
        calc.JuryCurrentSanctities = new float[12];
        calc.JuryCurrentFairness = new float[12];
        calc.JuryCurrentLoyalties = new float[12];
        calc.usedArgumentUniqueNames = new List<string>();
        calc.usedArgumentCount = new List<int>();
        calc.randomName = new[] { "Ada", "Bram", "Cleo", "Dax", "Edda", "Finn", "Gia", "Hugo", "Iris", "Jon", "Kai", "Lux" };
        calc.RandomProsecutorNamesArr = new[] { "Victor Crane", "Mara Holt", "Silas Vane" };
    }

    /// <summary>The speaker line, the chat of the trial and its bubbles, the agreement to accept.</summary>
    void BuildCourtSpeech(CourtroomUIController ui, CourtroomTweenController tweens, Transform court)
    {
        ui.SpeakerText = Shuffled(Label("Speaker", court));
        ui.SpeakingText = Shuffled(Label("Speaking", court));
        ui.SpeakingText.gameObject.AddComponent<TypeWriterClassic>().enabled = false;
        ui.DialoguesRect = (RectTransform)Ui("Dialogues", court, false).transform;
        ui.ChatParentTransform = Ui("Chat", ui.DialoguesRect).transform;
        ui.ChatAttorneyPrefabMultiline = CourtBubble("Bubble", true);
        ui.ChatNarrativeMultiline = CourtBubble("Narrative", false);
        ui.infoBox = (RectTransform)Ui("InfoBox", court, false).transform;
        ui.stenographer = (RectTransform)Ui("Stenographer", court, false).transform;

        var agreement = (RectTransform)Ui("Agreement", court, false).transform;
        tweens.agreementPanel = agreement;
        ui.AgreementText = Label("AgreementText", agreement);
        ui.AgreementToggles = Enumerable.Range(1, 3).Select(i => Ui("Agree" + i, agreement).AddComponent<Toggle>()).ToArray();
        foreach (var toggle in ui.AgreementToggles)
            toggle.onValueChanged.AddListener(on => ui.IsAgreementAccepted());

        // The frames of both sides grow from the image's grandparent.
        ui.PlaintiffImage = CourtPortrait("Plaintiff", court);
        ui.AttorneyProfile = CourtPortrait("Attorney", court);
    }

    /// <summary>A chat bubble: its text types itself out when a ghost text is there to copy.</summary>
    GameObject CourtBubble(string name, bool typed)
    {
        var bubble = Add<ChatBubbleUIController>(name, prefabs);
        bubble.content = Label("Content", bubble.transform);
        if (!typed) return bubble.gameObject;
        var writer = bubble.content.gameObject.AddComponent<TypeWriterClassic>();
        writer.speed = 0.01f;
        writer.enabled = false;
        bubble.ghostScript = Label("Ghost", bubble.transform);
        return bubble.gameObject;
    }

    static Image CourtPortrait(string name, Transform parent)
    {
        var frame = Ui(name + "Frame", parent).transform;
        var image = Ui(name, Ui(name + "Mask", frame).transform).AddComponent<Image>();
        image.gameObject.AddComponent<HoverTween>();
        return image;
    }

    /// <summary>
    /// The jury panel: twelve frames under the jury's parent (its raycaster, gradient and grid), each
    /// frame carrying the juror's place (JuryFloat) and, as child 0, the juror: its colours, gradient
    /// and portrait. A click on a juror points at it, as the pointer's entering did.
    /// </summary>
    void BuildCourtJury(CourtroomUIController ui, CourtroomTweenController tweens, JurorTweenController jurors, Transform court)
    {
        var panel = tweens.juryPanel = (RectTransform)Ui("JuryPanel", court, false).transform;
        panel.gameObject.AddComponent<Image>();
        ui.JuryParentBG = Ui("JuryBackground", panel).transform;
        ui.JuryParentBG.gameObject.AddComponent<Image>();
        ui.JuryParentShadow = Ui("JuryShadow", panel).transform;
        var parent = Ui("Jurors", panel);
        parent.AddComponent<Image>();
        parent.AddComponent<GridLayoutGroup>();
        ui.jurorsGraphicRaycaster = parent.AddComponent<GraphicRaycaster>();
        jurors.JuryParentTweener = CourtGradient(parent);
        jurors.RealFill = CourtGradient(Ui("RealFill", panel));
        jurors.juryRevealDuration = jurors.juryDataTweenerDuration = jurors.juryFrameTweenerDuration = 0.25f;

        ui.JurySprites = Sprites(12);
        ui.juryBGSprite = Sprites(1)[0];
        jurors.JuryTweeners = new GradientTweener[12];
        jurors.JuryColorControllers = new JuryColorController[12];
        ui.JuryMasks = new Image[12];
        ui.JuryImages = new Image[12];
        ui.JuryCommodoreSprites = new Image[12];
        for (int i = 0; i < 12; i++)
        {
            var frame = Add<JuryFloat>("JurorFrame" + i, parent.transform);
            frame.index = i;
            Wire(frame.gameObject.AddComponent<TooltipTriggerSYVEZA2>()).yMultiplier = 1f;
            var juror = Add<JuryColorController>("Juror" + i, frame.transform);
            juror.juryIndex = i;
            var select = juror.gameObject.AddComponent<Button>();
            UnityEventTools.AddPersistentListener(select.onClick, juror.SetJuryTransformName);
            jurors.JuryColorControllers[i] = juror;
            jurors.JuryTweeners[i] = CourtGradient(juror.gameObject);
            juror.gameObject.AddComponent<RevealTween>().autoStart = false;

            ui.JuryMasks[i] = Ui("Mask", frame.transform, false).AddComponent<Image>();
            Ui("Pixels", ui.JuryMasks[i].transform).AddComponent<Image>();
            var commodore = ui.JuryCommodoreSprites[i] = Ui("Signal", juror.transform).AddComponent<Image>();
            juror.cSprite = commodore.gameObject.AddComponent<CommodoreSprite>();
            juror.cSprite.sprites = Sprites(2);
            commodore.gameObject.AddComponent<RevealTween>().autoStart = false;

            juror.careImg = Ui("Care", juror.transform).AddComponent<Image>();
            juror.fairnessImg = Ui("Fairness", juror.transform).AddComponent<Image>();
            juror.loyaltyImg = Ui("Loyalty", juror.transform).AddComponent<Image>();
            juror.sanctityImg = Ui("Sanctity", juror.transform).AddComponent<Image>();
            juror.authorityImg = CourtImages("Authority", juror.transform, 2);
            juror.bgImg = Ui("Background", juror.transform).AddComponent<Image>();
            Ui("Wave", juror.bgImg.transform, false).AddComponent<Image>().gameObject.AddComponent<WaveEffect>();
            Label("Digits", Ui("DigitsHolder", juror.bgImg.transform, false).transform).gameObject.AddComponent<RandomizeDigits>();
            juror.profilePic = ui.JuryImages[i] = Ui("Portrait", juror.transform).AddComponent<Image>();
            Ui("BigData", juror.profilePic.transform, false);
            juror.silhouettePic = Ui("SilhouetteLeft", juror.transform).AddComponent<Image>();
            juror.silhouettePicRight = Ui("SilhouetteRight", juror.transform).AddComponent<Image>();
            juror.AllyParticles = Enumerable.Range(0, 3).Select(p => Ui("Ally" + p, juror.transform).AddComponent<ParticleSystem>()).ToArray();
            juror.EnemyParticles = Enumerable.Range(0, 3).Select(p => Ui("Enemy" + p, juror.transform).AddComponent<ParticleSystem>()).ToArray();
        }
    }

    /// <summary>A gradient tweener with a material of its own, on an image.</summary>
    static GradientTweener CourtGradient(GameObject go)
    {
        if (go.GetComponent<Image>() == null) go.AddComponent<Image>();
        var gradient = go.AddComponent<GradientTweener>();
        gradient.gradientMat = new Material(Shader.Find("UI/Default"));
        gradient.defaultGradientColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        return gradient;
    }

    /// <summary>The action bar's two buttons (plain, and timed as the objection is), the send button.</summary>
    void BuildCourtActionBar(CourtroomUIController ui, Transform court)
    {
        ui.actionBar = (RectTransform)Ui("ActionBar", court, false).transform;
        ui.ActionBarParent = Ui("ActionButtons", ui.actionBar).transform;
        ui.actionBar.gameObject.AddComponent<UITweenController>().rect = ui.actionBar;
        // The host clicks an action bar button by its label.
        var plain = Button("ActionBarButton", prefabs, null, "");
        plain.gameObject.AddComponent<ArgumentGroupItemEvents>();
        plain.gameObject.AddComponent<HostName>();
        ui.ActionBarButton = plain.gameObject;

        var timed = Button("ActionBarFillButton", prefabs, null, "");
        timed.gameObject.AddComponent<ArgumentGroupItemEvents>();
        timed.gameObject.AddComponent<HostName>();
        Label("Shadow", timed.transform);
        var fill = Ui("Fill", timed.transform).AddComponent<Image>();
        fill.gameObject.AddComponent<FillTween>();
        var hover = fill.gameObject.AddComponent<HoverTween>();
        hover.effectedImages = fill;
        hover.effectedImages2 = Ui("Fill2", fill.transform).AddComponent<Image>();
        hover.effectedImages3 = Ui("Fill3", fill.transform).AddComponent<Image>();
        ui.ActionBarFillButton = timed.gameObject;

        // "Send for the current turn": the speech of the chosen argument, or the end of the witness's turn.
        Button("Send", ui.actionBar, ui.SendButtonAction, "Send");
    }

    /// <summary>
    /// The skills: each slot has its counter (child 0) and, under child 1, its icon (child 1). Slots are
    /// hidden until an argument is chosen; a click picks the skill for the next speech.
    /// </summary>
    void BuildCourtHexagon(HexagonUIController hexagon)
    {
        hexagon.Selectables = new Image[12];
        hexagon.SelectablesContent = new Image[12];
        hexagon.SkillCooldowns = Enumerable.Repeat(3, 12).ToArray();
        for (int i = 0; i < 12; i++)
        {
            var slot = Button(CourtSkillNames[i], hexagon.transform, hexagon.PlayerSelect, i);
            slot.gameObject.SetActive(false);
            hexagon.Selectables[i] = slot.GetComponent<Image>();
            Ui("Counter", slot.transform, false).AddComponent<ParticleSystem>();
            var icon = Ui("Icon", slot.transform).transform;
            Ui("Back", icon);
            hexagon.SelectablesContent[i] = Ui("Content", icon).AddComponent<Image>();
            // Its tooltip: the skill and its cooldown, with the turns left while it cools down.
            var tooltip = slot.gameObject.AddComponent<TooltipTriggerSYVEZA>();
            tooltip.skillIndex = i;
            tooltip.header = CourtSkillNames[i];
            tooltip.cooldown = hexagon.SkillCooldowns[i];
            tooltip.xMultiplier = tooltip.yMultiplier = 1f;
        }
        hexagon.GreyedStats = Sprites(12);
        hexagon.ColoredStats = Sprites(12);
        hexagon.CurrentCooldowns = new int[12];
        hexagon.SkillCooldownMasks = CourtImages("Cooldown", hexagon.transform, 12);
        hexagon.authorityHexagon = CourtImages("Authority", hexagon.transform, 2);
        hexagon.authorityJuryHexagon = CourtImages("JuryAuthority", hexagon.transform, 2);
        // One shade per half point of a moral, up to 3.
        hexagon.hexagonGreens = Enumerable.Range(0, 7).Select(s => Color.Lerp(Color.white, Color.green, s / 6f)).ToArray();
        hexagon.hexagonReds = Enumerable.Range(0, 7).Select(s => Color.Lerp(Color.white, Color.red, s / 6f)).ToArray();
    }

    /// <summary>The arguments found before the trial, by group, and the variation buttons.</summary>
    void BuildCourtArguments(CourtroomArgumentsUIController args, Transform court)
    {
        var page = Ui("CourtArguments", court).transform;
        Button("CourtArgumentsList", page, args.ArgumentsButtonAction, "Arguments");
        args.ArgumentsGroupParent = Ui("Groups", page).transform;
        args.ArgumentParent = Ui("List", page).transform;
        args.ArgumentGroupItem = CourtListItem("ArgumentGroup");
        args.ArgumentItem = CourtListItem("Argument");
        args.DefaultButton = CourtVariationButton("CourtDefault", page, args.DefaultVariation);
        args.DramatizeButton = CourtVariationButton("CourtDramatise", page, args.DramatiseVariation);
        args.SlantButton = CourtVariationButton("CourtSlant", page, args.SlantVariation);
        args.SpinButton = CourtVariationButton("CourtSpin", page, args.SpinVariation);
        args.FocusButton = CourtVariationButton("CourtFocus", page, args.FocusVariation);
        args.VariationNormalColor = Color.white;
        args.VariationSelectedColor = Color.green;
        args.VariationDisabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
    }

    GameObject CourtListItem(string name)
    {
        var item = Label(name, prefabs);
        item.gameObject.AddComponent<Button>();
        item.gameObject.AddComponent<ArgumentGroupItemEvents>();
        item.gameObject.AddComponent<HoverTween>().effectedText = item;
        item.gameObject.AddComponent<HostName>().prefix = "Court" + name;
        return item.gameObject;
    }

    /// <summary>A variation button: its label is child 1 and its icon child 2.</summary>
    static Button CourtVariationButton(string name, Transform parent, UnityEngine.Events.UnityAction onClick)
    {
        var button = Button(name, parent, onClick);
        Ui("Back", button.transform);
        Label("Label", button.transform, name.Substring(5));
        Ui("Icon", button.transform).AddComponent<Image>();
        return button;
    }

    /// <summary>
    /// The results page (its result and highlight pages are children 0 and 1) and its tweens; the
    /// abilities page with the stat rows, and the level-up after it, are the desk pages'.
    /// </summary>
    void BuildCaseResults()
    {
        var results = Controller<CaseResultPageUIController>("CaseResults", canvas, false);
        var tweens = Part<CaseResultsTweenController>(results);
        results.caseResultsTweenController = tweens;
        tweens.caseResultsPageUIController = results;
        results.ResultsCanvasObj = results.gameObject;
        var resultPage = Ui("ResultPage", results.transform).transform;
        var highlightPage = Ui("HighlightPage", results.transform).transform;
        tweens.CaseResultRect = (RectTransform)resultPage;
        tweens.HighlightRect = (RectTransform)highlightPage;
        results.ResultDescription = Label("ResultDescription", resultPage);
        results.evidenceImages = CourtImages("Evidence", resultPage, 5);
        results.argumentsImages = CourtImages("Argument", resultPage, 5);
        results.witnessImages = CourtImages("Witness", resultPage, 5);
        results.coffeeImages = CourtImages("Coffee", resultPage, 5);
        results.highlightParent = Ui("Highlights", highlightPage).transform;
        var node = Add<HighlightNodeUIController>("Highlight", prefabs);
        results.highlightNodePrefab = node.gameObject;
        results.ProceedButton = Button("Proceed", results.transform, null, "PROCEED");
        var label = results.ProceedButton.gameObject.AddComponent<TextShuffler>();
        label.exampleText = results.ProceedButton.GetComponentInChildren<Text>();
        label.enabled = false;
        tweens.ScrollRectMoveDuration = 4f;
        tweens.Header = (RectTransform)Ui("AbilitiesHeader", results.transform).transform;

        // The level-up ends the case: it closes the courtroom and this page.
        if (controllers.TryGetValue(typeof(ContactsLevelUpUIController), out var found))
        {
            var levelUp = (ContactsLevelUpUIController)found;
            levelUp.CourtroomObj = controllers[typeof(CourtroomController)].gameObject;
            levelUp.CaseResultsObj = results.gameObject;
        }
        if (statRows != null) UseStatRows(tweens);
    }
}
