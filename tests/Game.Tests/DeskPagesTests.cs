/*
 * Plays the desk's pages in a booted game, then checks the saved files, config values and visible
 * UI that result. Most tests call SavedCase first, which writes the config, character sheet and
 * case0 files and can rewrite the case's JSON through a change callback. Continue then boots the
 * host, continues the game and opens the arguments page. Host commands run in order as strings
 * ("click", "wait", "drag", "hover", "hold"). Each wait must therefore outlast the timed studies
 * and animations before an assert reads their results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ELVAVAN;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The desk's pages played through the start's scene on the shipped case0: the arguments page and
/// its study, the notifications and the tablet assistant, the defence deck, the contacts level-up
/// that ends a case, and the profile.
/// </summary>
public class DeskPagesTests : GameTest
{
    /// <summary>
    /// Unique names of entries in the shipped case0. They are used to find entities, lines in the
    /// case files and the deck's saved items.
    /// </summary>
    const string NoPriors = "BVfJSTsZ2Ag", CleanTests = "7S2riR1Z2Ag", PoorLight = "zwtg1kbZ2Ag", IlsaBrandt = "2frzx2UZ2Ag";
    /// <summary>
    /// For example, "-allows.txt" gives takenCasesDirectory/case0-allows.txt.
    /// </summary>
    static string CaseFile(string suffix) => Path.Combine(Globals.takenCasesDirectory, "case0" + suffix);

    [Fact]
    public void StudyingAGroupFindsItsNextArgumentAndAVariationRecoloursTheHexagon()
    {
        // Clean Tests asks for intelligence 1 with a bonus of 5: the roll always passes and raises the stat.
        SavedCase(change: c => c.Arguments.Find(a => a.uniqueName == CleanTests).statCheckRuleGroupBindings.StatCheckRuleGroups[0].StatChecks
            .Add(new StatCheckRuleEntity { stat = "INTEL", minVal = 1, modifier = 5 }));
        // SavedCase wrote the edited case0 before this boot, so the game loads the case with the
        // extra stat check.
        var host = Continue();
        var page = Object.FindObjectOfType<ArgumentsPageUIControllerNew>();

        // Another group's lines go before the new ones are named by their place.
        host.Execute("click ArgumentGroup1");
        host.Execute("click ArgumentGroup2");
        Assert.Contains(page.ArgumentParent.Cast<Transform>(), line => line.name == "Argument1" && line.GetComponent<UnityEngine.UI.Text>().text.Contains("[No Priors]"));
        host.Execute("click Study");
        // Thirteen seconds lets the study finish before its saved result and notifications are
        // checked.
        host.Execute("wait 13");

        // Found arguments are saved as uniqueName:group; Clean Tests belongs to group 2, Quality
        // of Life.
        Assert.Contains(CleanTests + ":2", File.ReadAllLines(CaseFile("-arguments_found.txt")));
        Assert.Contains("[Argument Extracted]", host.ShownTexts());
        // Position 0 is the top card of the notification stack.
        Assert.Contains(Object.FindObjectsOfType<NotificationItemControllerNew>(), n => n.CurrentPosition == 0 && n.titleText.text == "Intelligence Improved");
        // The tablet's first speech is typed out whole and stays up a while.
        host.Execute("wait 4");
        Assert.Contains("After 30 minutes  of work, you have found the argument: [ Clean Tests ]. It's under Quality of Life", host.ShownTexts());

        host.Execute("wait 26");
        host.Execute("click Argument2");
        host.Execute("wait 1");
        // The colour is kept here to prove that choosing the variation changes it.
        var palette = page.careHexagon.color;
        host.Execute("click SpinVariation");
        host.Execute("wait 2");

        // Clean Tests: care 0.1 from the palette's first green, then blended with Spin's variation
        // (+0); fairness 0.3 with Spin's +0.1 (Focus's would be +0.2).
        Assert.NotEqual(palette, page.careHexagon.color);
        // Care is offset by 0.5, so t = 0.1 + 0.5 = 0.6.
        Same(Color.Lerp(page.hexagonRed, page.hexagonGreen, 0.1f + 0.5f), page.careHexagon.color);
        // Fairness maps -1..1 onto 0..1: (0.3 + 0.1 + 1) / 2 = 0.7.
        Same(Color.Lerp(page.hexagonRed, page.hexagonGreen, (0.3f + 0.1f + 1f) / 2f), page.fairnessHexagon.color);
        Assert.Contains("> [Clean Tests] Careful pilots do not fly recklessly; the tests prove his habits.\n", host.ShownTexts());

        // Default shows the argument's own values from the palette: fairness 0.3 is its second green.
        host.Execute("click DefaultVariation");
        host.Execute("wait 2");
        Same(page.hexagonUIController.hexagonGreens[1], page.fairnessHexagon.color);
        // The assert's message lists every collected exception, so a failure shows them.
        Assert.True(Exceptions.Count == 0, string.Join("\n", Exceptions));
    }

    /// <summary>
    /// Each row gives the group to study, the study button's label afterwards and the SpentMinutes
    /// it leaves: 165 = 30 + 9 * 15, and 6 = 4 + 10 / 5.
    /// </summary>
    [Theory]
    [InlineData("ArgumentGroup2", "STUDY QUALITY OF LIFE", "165")]
    [InlineData("ArgumentGroup1", "DEAD END", "6")]
    public void AStudyCanBePoorOrMeetADeadEndAndStillCostsTime(string group, string label, string spentMinutes)
    {
        // Poor: Clean Tests, the one argument Quality of Life can still give, asks for intelligence
        // 9 (the character has 5): 30 + 9 * 15 minutes. Dead end: nothing is left to find in
        // Doubtful Identification: 4 + 10 / vigor 5 minutes.
        SavedCase(change: c => c.Arguments.Find(a => a.uniqueName == CleanTests).statCheckRuleGroupBindings.StatCheckRuleGroups[0].StatChecks
            .Add(new StatCheckRuleEntity { stat = "INTEL", minVal = 9 }));
        var host = Continue();
        var page = Object.FindObjectOfType<ArgumentsPageUIControllerNew>();

        host.Execute("click " + group);
        host.Execute("click Study");
        // Forty-five seconds outlasts either study.
        host.Execute("wait 45");

        // Neither study finds an argument, so the file keeps only the two lines SavedCase seeded.
        Assert.Equal(2, File.ReadAllLines(CaseFile("-arguments_found.txt")).Length);
        Assert.Equal(label, page.StudyButton.GetComponentInChildren<UnityEngine.UI.Text>().text);
        // Only the dead end disables the button; a poor study leaves it clickable.
        Assert.Equal(label != "DEAD END", page.StudyButton.interactable);
        // SavedCase writes no SpentMinutes, and the test expects the config to hold the study's
        // cost alone.
        Assert.Equal(spentMinutes, ConfigValue("SpentMinutes"));
    }

    [Fact]
    public void HoldingSpaceOverAZoomedDiskStudiesItsGroupOnce()
    {
        SavedCase();
        // The test boots by hand rather than through Continue, because deck.txt must be written
        // after the case loads and before the arguments page opens.
        var host = Boot();
        host.Execute("click Continue");
        host.Execute("wait 3");
        // No Priors comes from the case the game loaded, so the deck item carries the same data.
        var noPriors = Object.FindObjectOfType<MainController>().currentCase.currentCaseEntity.Arguments.Find(a => a.uniqueName == NoPriors);
        // deck.txt holds a DeckJsonObject as JSON. Its one item becomes DeckContent/Disk1.
        File.WriteAllText(Path.Combine(Globals.appUserDataPath, "deck.txt"), JsonUtility.ToJson(new DeckJsonObject { deckItems = new List<DialogueItemEntity> { noPriors } }));
        host.Execute("click Arguments");

        host.Execute("hover DeckContent/Disk1");
        // Hovering zooms the disk, and the prompt names the disk's own group.
        Assert.Equal("hold space key to study \n'Quality of Life' disks", ZoomedDiskUIController.self.StudyButtonText.text);
        host.Execute("hold Space 1.5");
        // Holding Space for 1.5 seconds starts the study, which locks the zoomed disk's
        // StudyController.
        Assert.True(ZoomedDiskUIController.self.GetComponent<StudyController>().isLocked);
        host.Execute("wait 40");

        // The study finds Clean Tests once, and isStudying is cleared when it ends.
        Assert.Contains(CleanTests + ":2", File.ReadAllLines(CaseFile("-arguments_found.txt")));
        Assert.False(ArgumentsPageUIControllerNew.isStudying);
        Assert.True(Exceptions.Count == 0, string.Join("\n", Exceptions));
    }

    [Fact]
    public void AVariationBlendsEachFoundationFromRedToGreenAndLeavesAZeroOneGrey()
    {
        SavedCase();
        var host = Continue();
        var page = Object.FindObjectOfType<ArgumentsPageUIControllerNew>();
        var argument = new DialogueItemEntity();
        // The edits below go to a new DialogueItemEntity filled by CopyFrom, not to the entry in
        // the case's list.
        argument.CopyFrom(page.currentCase.currentCaseEntity.Arguments[0]);
        argument.CareHarm = 0.25f;
        argument.FairnessCheating = -0.7f;
        argument.LoyaltyBetrayal = 0.4f;
        // Each variation list holds a single entry, matching the index 0 passed to
        // AssignMoralValues below.
        var variation = new ArgumentVariationEntity
        {
            textVariations = new List<string> { "focus" }, careHarmVariations = new List<float> { 0f },
            fairnessCheationgVariations = new List<float> { 0.2f }, loyaltyBetrayalVariations = new List<float> { -0.4f },
            authoritySubversionVariations = new List<float> { 0f }, sanctityDegredationVariations = new List<float> { 0f },
        };

        page.AssignMoralValues(argument, variation, 0);
        host.Execute("wait 1");

        // Care is offset by 0.5, the others map -1..1 onto red..green; loyalty 0.4 - 0.4 stays grey.
        Same(Color.Lerp(page.hexagonRed, page.hexagonGreen, 0.75f), page.careHexagon.color);
        // Fairness: (-0.7 + 0.2 + 1) / 2 = 0.25.
        Same(Color.Lerp(page.hexagonRed, page.hexagonGreen, 0.25f), page.fairnessHexagon.color);
        // Loyalty: 0.4 - 0.4 = 0, which the test expects as mid grey 0.5 in every channel.
        Same(new Color(0.5f, 0.5f, 0.5f), page.loyaltyHexagon.color);
        // Applying the variation does not write back to the entity's CareHarm.
        Assert.Equal(0.25f, argument.CareHarm);
    }

    [Fact]
    public void AStudyThatTurnsUpAWitnessPostsANotificationAndTheTabletSpeaksThenBothGoAway()
    {
        // Adding Ilsa Brandt to Clean Tests' allows makes finding that argument also turn up the
        // witness.
        SavedCase(change: c => c.Arguments.Find(a => a.uniqueName == CleanTests).allows.Add(IlsaBrandt));
        var host = Continue();
        var tablet = Object.FindObjectOfType<TabletUIController>();

        host.Execute("click ArgumentGroup2");
        host.Execute("click Study");
        host.Execute("wait 13");

        var card = Object.FindObjectsOfType<NotificationItemControllerNew>().Single(n => n.CurrentPosition == 0);
        Assert.Equal("Potential Witness Found", card.titleText.text);
        Assert.Contains("Ilsa Brandt", card.descriptionText.text);
        // The witness is saved as uniqueName:1 in the potential witnesses file, which SavedCase
        // emptied.
        Assert.Equal("1", TXTReader.GetLineValue(Globals.takenCasesDirectory, "case0-potential_witnesses.txt", IlsaBrandt));
        Assert.Equal("[Argument Extracted]", tablet.NectartTitle.text);

        host.Execute("wait 8");
        // After eight seconds the card has left the stack and its position reads -1.
        Assert.Equal(-1, card.CurrentPosition);
        host.Execute("wait 30");
        // The tablet's speech panel is hidden about 38 seconds after it opened.
        Assert.False(tablet.TabletNectar.activeSelf);
        Assert.True(Exceptions.Count == 0, string.Join("\n", Exceptions));
    }

    [Fact]
    public void FoundArgumentsDraggedFromTheTrayIntoTheDeckAreSavedAndCounted()
    {
        SavedCase();
        var host = Continue();
        var deck = Object.FindObjectOfType<DefenseDeckDropUIController>();
        var tray = Object.FindObjectOfType<AllItemsDroppableUIController>();
        Assert.Equal("(0/5)", deck.DeckLimitsText.text);
        // SavedCase seeded two found arguments, so the tray starts with two disks and the deck
        // with none.
        Assert.Equal(2, tray.GetComponentsInChildren<DiskUIController>().Length);

        host.Execute("drag DiskTray/Disk1 DefenseDeck");
        host.Execute("drag DiskTray/Disk2 DefenseDeck");

        // Poor Light (Doubtful Identification, group 1) and No Priors (Quality of Life, group 2).
        var saved = JsonUtility.FromJson<DeckJsonObject>(File.ReadAllText(Path.Combine(Globals.appUserDataPath, "deck.txt")));
        // Items are saved in the order they were dragged.
        Assert.Equal(new[] { PoorLight, NoPriors }, saved.deckItems.Select(d => d.uniqueName));
        Assert.Equal("(2/5)", deck.DeckLimitsText.text);
        // Positive totals are shown with a leading plus sign.
        Assert.Equal(("+1.3", "-0.1"), (deck.FairnessText.text, deck.SubversionText.text));
        Assert.Empty(tray.GetComponentsInChildren<DiskUIController>());
        Assert.Equal("Quality of Life", deck.contentTransform.GetChild(1).GetComponent<DiskUIController>().ArgumentGroupTitle.text);
        // Two of the five places filled is not enough to start the case.
        Assert.False(deck.readyForCaseButton.interactable);
        Assert.True(Exceptions.Count == 0, string.Join("\n", Exceptions));
    }

    [Fact]
    public void AFullDeckTakesNoMoreDisksAndIsReadyForTheCase()
    {
        SavedCase();
        // Five placeholder items that carry only unique names fill the deck to its limit before
        // boot.
        var full = new DeckJsonObject { deckItems = Enumerable.Range(0, 5).Select(i => new DialogueItemEntity { uniqueName = "disk" + i }).ToList() };
        File.WriteAllText(Path.Combine(Globals.appUserDataPath, "deck.txt"), JsonUtility.ToJson(full));
        var host = Continue();
        var deck = Object.FindObjectOfType<DefenseDeckDropUIController>();
        // The No Priors disk is found first so the test can check where it ends up after the
        // refused drop.
        var disk = Object.FindObjectsOfType<DiskUIController>().Single(d => d.currenDialogueItemEntity.uniqueName == NoPriors);

        host.Execute("drag DiskTray/Disk2 DefenseDeck");

        Assert.Equal(5, JsonUtility.FromJson<DeckJsonObject>(File.ReadAllText(Path.Combine(Globals.appUserDataPath, "deck.txt"))).deckItems.Count);
        Assert.Equal("(5/5)", deck.DeckLimitsText.text);
        Assert.True(deck.readyForCaseButton.interactable);
        // The refused disk goes back under the tray.
        Assert.Same(Object.FindObjectOfType<AllItemsDroppableUIController>().transform, disk.transform.parent);
    }

    [Fact]
    public void TheLevelUpAfterTheVerdictRaisesAStatAndAContactEndsTheCaseAndTheProfileShowsThem()
    {
        SavedCase();
        var host = Continue();
        // Verdict fills the results page directly, so no trial has to be played.
        Verdict();

        host.Execute("wait 2");
        host.Execute("click Proceed");
        host.Execute("wait 5");
        // Perception rises from 6 to 7, as checked through the character sheet below.
        host.Execute("click RaisePerception");
        host.Execute("wait 1");
        host.Execute("click Proceed");
        host.Execute("wait 10");
        // Choosing the academic contact raises academics from 0 to 1 and shows the contact's name.
        host.Execute("click AcademicContact");
        host.Execute("wait 1");
        Assert.Contains("Dr. Ines Varga", host.ShownTexts());
        host.Execute("click EndCase");
        host.Execute("wait 2");

        Assert.Equal("1", ConfigValue("FinishedCase"));
        var sheet = new CharacterSheet();
        sheet.FillFromLocal();
        Assert.Equal((7f, 5f, 1), (sheet.Perception, sheet.Intelligence, sheet.Academics));
        var mails = JsonUtility.FromJson<MailsEntity>(File.ReadAllText(Path.Combine(Globals.appUserDataPath, Globals.mailsFileName))).mails;
        Assert.Contains(mails, m => m.caseName == "case1" && !m.isRead);
        // A second config folder, named from appConfigPath plus a suffix, gets its own config
        // file.
        Assert.True(File.Exists(Path.Combine(Globals.appConfigPath + "-Rosie", Globals.appConfigFileName)));
        Assert.Equal("case1", Object.FindObjectOfType<MainController>().nextCase.CurrentCaseFileName);

        host.Execute("click Profile");
        Assert.Equal("7", Object.FindObjectOfType<ProfilePageController>().PerceptionVal.text);
        // The profile lists each contact level with a tab separator and two decimals.
        Assert.Contains("Academics\t\t1.00", host.ShownTexts());
        Assert.Contains("Dr. Ines Varga", host.ShownTexts());
        Assert.True(Exceptions.Count == 0, string.Join("\n", Exceptions));
    }

    [Fact]
    public void AfterTwoFinishedCasesTheLevelUpShowsTheEndOfTheDemoAndSavesNothing()
    {
        // Two finished cases writes StartedCase:3 and FinishedCase:2.
        SavedCase(finishedCases: 2);
        var host = Continue();
        // What the results page's Proceed does once the stat bars have opened.
        Object.FindObjectOfType<ContactsLevelUpUIController>().Instantiate();
        host.Execute("wait 10");
        host.Execute("click EliteContact");
        host.Execute("click EndCase");
        host.Execute("wait 3");

        Assert.True(Object.FindObjectOfType<EndOfDemoController>() != null);
        Assert.Contains("Wishlist", host.ShownTexts());
        // FinishedCase stays at 2, so finishing the level-up saves no progress.
        Assert.Equal("2", ConfigValue("FinishedCase"));
        var sheet = new CharacterSheet();
        sheet.FillFromLocal();
        // Intelligence and elites keep their seeded values of 5 and 0.
        Assert.Equal((5f, 0), (sheet.Intelligence, sheet.Elites));
        // No config folder for a next case is created.
        Assert.False(Directory.Exists(Globals.appConfigPath + "-Satet"));
    }

    /// <summary>The trial's verdict, as its last turn hands it to the results page.</summary>
    static void Verdict()
    {
        var results = Object.FindObjectOfType<ContactsLevelUpUIController>().CaseResultsObj.GetComponent<CaseResultPageUIController>();
        results.gameObject.SetActive(true);
        // Init receives the outcome, its description, an empty highlight list and three numbers.
        // The level-up flow then reads them from the page.
        results.Init("Win", "The jury believed Krut.", new List<HighlightMessageEntity>(), 0, 11, 0);
    }

    /// <summary>
    /// A continued game past the tutorial, case0 taken: its client call found No Priors (Quality
    /// of Life, which opens the way to Clean Tests) and Poor Light (Doubtful Identification).
    /// </summary>
    static void SavedCase(int finishedCases = 0, Action<CaseEntity> change = null)
    {
        // StartedCase runs one ahead of FinishedCase, which marks the taken case as the one in
        // play.
        Config("lang:en", "masterSound:100", "sfxSound:100", "musicSound:100", "CurrentTutorialStep:46",
            "StartedCase:" + (finishedCases + 1), "FinishedCase:" + finishedCases);
        // The sheet is stored as key:value lines; the study tests rely on its intelligence of 5.
        File.WriteAllLines(Path.Combine(Globals.appUserDataPath, Globals.characterSheetFileName), new[]
        {
            "perception:6.00", "charisma:5.00", "intelligence:5.00", "vigor:5.00", "charactername:Ada Quill",
            "elites:0", "bureaucrats:0", "academics:0", "underworld:0", "characterImage:0",
        });
        // A folder is made for each language, even though only en may get an edited case file.
        foreach (var language in new[] { "en", "ch", "tr" })
            Directory.CreateDirectory(Path.Combine(Globals.takenCasesDirectory, language));
        var allows = JsonUtility.FromJson<JSONAllowEntities>(File.ReadAllText(Path.Combine(Globals.caseImportPath, "case0-allows.txt")));
        // No Priors is marked passed in every allow entry that lists it, at its index in
        // ObjectNames, so only the copy written below changes.
        foreach (var allow in allows.allows.Where(a => a.ObjectNames.Contains(NoPriors)))
            allow.isPassed[allow.ObjectNames.IndexOf(NoPriors)] = 1;
        File.WriteAllText(CaseFile("-allows.txt"), JsonUtility.ToJson(allows));
        File.Copy(Path.Combine(Globals.caseImportPath, "case0-restricts.txt"), CaseFile("-restricts.txt"));
        // No Priors is seeded in group 2 and Poor Light in group 1.
        File.WriteAllLines(CaseFile("-arguments_found.txt"), new[] { NoPriors + ":2", PoorLight + ":1" });
        // The witnesses file starts empty, so any line in it comes from the test.
        File.WriteAllText(CaseFile("-potential_witnesses.txt"), "");
        if (change == null) return;
        // The change is applied to the shipped English case0, and the result is written to the
        // taken-cases en folder.
        var entity = JsonUtility.FromJson<CaseEntity>(File.ReadAllText(Path.Combine(Globals.caseImportPath, "en", "case0.txt")));
        change(entity);
        File.WriteAllText(Path.Combine(Globals.takenCasesDirectory, "en", "case0.txt"), JsonUtility.ToJson(entity));
    }

    /// <summary>Continues the saved game and opens the arguments page.</summary>
    static Host Continue()
    {
        var host = Boot();
        host.Execute("click Continue");
        // The wait gives the continued game time to load before the arguments page is clicked.
        host.Execute("wait 3");
        host.Execute("click Arguments");
        return host;
    }

    static void Same(Color expected, Color actual)
    {
        // Alpha is ignored, and each colour channel may differ by less than 1e-4.
        Assert.True(Mathf.Abs(expected.r - actual.r) < 1e-4f && Mathf.Abs(expected.g - actual.g) < 1e-4f && Mathf.Abs(expected.b - actual.b) < 1e-4f,
            $"expected {expected}, got {actual}");
    }
}
