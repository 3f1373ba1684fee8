/*
 * Drives the desk scene through scripted host commands and direct controller calls, then checks
 * shown text, saved files and config values. Each test writes its preconditions to disk first
 * (config lines, character sheet, case progress files, mail.txt) and only then boots, so
 * everything is read at load. Continue builds a save past the tutorial and enters it from the
 * title menu. Run feeds commands in order, and its waits let timed UI advance between clicks.
 * Scene, Named, Answers and Keys read state back for the assertions.
 */
using System;
using System.IO;
using System.Linq;
using ELVAVAN;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The desktop's jobs on the shipped case0: the tutorial, mail, taking the case, the phone and the notepad.</summary>
public class DeskTests : GameTest
{
    static readonly string Cases = Globals.takenCasesDirectory;

    /// <summary>A game saved after the tutorial with case0 started, continued from the title menu.</summary>
    static Host Continue(params string[] config)
    {
        // Defaults describe a game past the tutorial: step 46 is the value the full tutorial test
        // sees saved at its end, with one case started and none finished.
        var lines = new[] { "lang:en", "masterSound:100", "sfxSound:100", "musicSound:100", "CurrentTutorialStep:46", "StartedCase:1", "FinishedCase:0" };
        // A passed line replaces any default with the same text before its first colon, and then
        // all passed lines are appended. Example: Continue("CurrentTutorialStep:110") drops
        // "CurrentTutorialStep:46" and adds the new line, so the key still appears once. A new key
        // such as "SpentMinutes:1600" is simply added.
        Config(lines.Where(l => !config.Any(c => c.Split(':')[0] == l.Split(':')[0])).Concat(config).ToArray());
        // Folder for the lang:en setting; the USB test later finds case0.txt copied into it.
        Directory.CreateDirectory(Path.Combine(Cases, "en"));
        // Written before Boot, so the loaded stats are exactly these; intelligence 5.00 is the
        // value the stat tests see raised to 5.1.
        File.WriteAllLines(Path.Combine(Globals.appUserDataPath, Globals.characterSheetFileName), new[]
            { "perception:4.00", "charisma:4.00", "intelligence:5.00", "vigor:4.00", "charactername:Ada Stone", "elites:1", "bureaucrats:0", "academics:0", "underworld:0", "characterImage:0" });
        // Boots, waits 4 for the title menu, clicks Continue to load the save and waits 2 for the
        // desk to settle, so callers start at the desk.
        var host = Boot();
        Run(host, "wait 4", "click Continue", "wait 2");
        return host;
    }

    /// <summary>
    /// Commands run strictly in order; the "wait N" commands advance time so timed steps finish
    /// before the next click.
    /// </summary>
    static void Run(Host host, params string[] commands)
    {
        foreach (var command in commands) host.Execute(command);
    }

    /// <summary>Case progress saved before, as "uniqueName:value" lines.</summary>
    static void Found(string file, params string[] lines)
    {
        // Overwrites any earlier file of that name, so each call sets the whole saved list. The
        // directory is created here because Found runs before Continue boots.
        Directory.CreateDirectory(Cases);
        File.WriteAllLines(Path.Combine(Cases, "case0-" + file + ".txt"), lines);
    }

    static void Mails(string json)
    {
        // Created here because Mails runs before any boot.
        Directory.CreateDirectory(Globals.appUserDataPath);
        // The given objects, comma-separated, are wrapped as {"mails":[...]}, and the file is
        // replaced. One object gives a one-mail inbox.
        File.WriteAllText(Path.Combine(Globals.appUserDataPath, "mail.txt"), "{\"mails\":[" + json + "]}");
    }

    /// <summary>
    /// The exact text of the call-ending answer, colour tag included; calls list it last in
    /// Answers.
    /// </summary>
    const string EndCall = "<color=#00C400>[End Call]</color>This is all I need for now. Thanks.";

    /// <summary>The answers the call offers now, in their order.</summary>
    static string[] Answers() => Scene<CallPageUIController>().answerButtons.Select(b => b.transform.GetChild(0).GetComponent<Text>().text).ToArray();

    /// <summary>
    /// Reads the saved case file, skips blank lines and keeps each line's text before the first
    /// colon, so "rXSb2l8Z2Ag:1" yields "rXSb2l8Z2Ag". The result keeps file order, which the array
    /// assertions depend on.
    /// </summary>
    static string[] Keys(string file) => File.ReadAllLines(Path.Combine(Cases, "case0-" + file + ".txt")).Where(l => l != "").Select(l => l.Split(':')[0]).ToArray();

    /// <summary>
    /// Returns the first loaded active component of that type; the desk has one of each controller
    /// these tests look up.
    /// </summary>
    static T Scene<T>() where T : Component => Object.FindObjectOfType<T>();

    /// <summary>The active object of that name, as the player sees it.</summary>
    static GameObject Named(string name) => Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == name)?.gameObject;

    // ---- The tutorial ----

    [Fact]
    public void ANewGamePlaysTheWholeTutorialAndSavesItsEnd()
    {
        // No config is written here, so the title offers NewGame. The commands click through
        // character creation with the Elites choice, then install, and the long wait lets the
        // tutorial start.
        var host = Boot();
        Run(host, "wait 4", "click NewGame", "wait 1", "click Portrait0", "click Next", "type CharacterName Ada Stone",
            "click Detective", "click Next", "click Elites", "click Next", "click Install", "wait 8");
        // Kept to read the live step after each stage. The saved config value is checked
        // separately, at the start and at the end.
        var tutorial = Scene<TutorialController>();
        Assert.Equal("0", ConfigValue("CurrentTutorialStep"));
        Assert.Contains(host.ShownTexts(), t => t.StartsWith("I'm N.E.C.T.A.R"));

        // The blinking inbox, the case USB (twelve seconds later), the case files and the briefing film.
        Run(host, "click TapPhone", "click Mail", "wait 13", "drag case0 USBSlot", "wait 1", "click CaseFiles", "wait 11", "click case_brief", "wait 6");
        // After the briefing film the tutorial is at step 4, and the brief can no longer be
        // clicked.
        Assert.Equal(4, tutorial.CurrentTutorialStep);
        Assert.False(Named("case_brief").GetComponent<Button>().interactable);

        // The client's call: the highlighted answers, a note, the friend's mail (the newest, it opens), the intelligence answer.
        Run(host, "click Call Krut Mendel", "wait 8", "key Alpha1", "wait 8", "key Alpha1", "wait 12", "key Alpha1", "wait 8", "key Alpha1", "wait 8",
            "key Alpha1", "wait 20", "click Note1", "wait 12", "click Mail", "wait 10");
        // The friend's mail text is shown once the mail screen opens, since the newest mail opens
        // itself.
        Assert.Contains(host.ShownTexts(), t => t.StartsWith("The market board is talking."));
        Run(host, "click Calls", "wait 3", "key Alpha2", "wait 12");
        // The intelligence answer brings the tutorial to step 17.
        Assert.Equal(17, tutorial.CurrentTutorialStep);

        // The profile, two more answers that find arguments, and the arguments page.
        Run(host, "click Profile", "wait 36", "click Calls", "wait 3", "click Answer1", "wait 12", "click Answer1", "wait 20",
            "click Arguments", "wait 12", "click ArgumentGroup1", "wait 3", "click Argument1", "wait 14", "click MoralFoundations", "wait 12",
            "click CloseAboutMorals", "wait 2", "click Argument2", "wait 20", "click FocusVariation", "wait 2", "click DramatizeVariation",
            "click SlantVariation", "wait 25", "click Study", "wait 20");
        // The arguments walkthrough and the study end at step 33.
        Assert.Equal(33, tutorial.CurrentTutorialStep);

        // Back to the call for a witness, then the evidence file; the tutorial saves its end.
        Run(host, "click Calls", "wait 5", "click Note1", "wait 12", "click Answer3", "wait 8", "click Answer1", "wait 8", "click Answer1", "wait 30",
            "click Answer1", "wait 6", "click CaseFiles", "wait 4", "click damage_report", "wait 30", "click CloseEvidence", "wait 40");
        // The saved end step is the same 46 that Continue writes for a finished tutorial.
        Assert.Equal("46", ConfigValue("CurrentTutorialStep"));
        Assert.Contains("Tutorial complete: the desk is yours.", host.ShownTexts());
        // Once the tutorial ends, the Arguments button stays usable.
        Assert.True(Scene<NavUIController>().ArgumentsButton.interactable);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void AGameSavedAfterTheTutorialResumesWithTheDeskFree()
    {
        // The first launch leaves the mail file empty.
        Directory.CreateDirectory(Globals.appUserDataPath);
        // An empty mail file must load as an empty inbox without an exception.
        File.WriteAllText(Path.Combine(Globals.appUserDataPath, "mail.txt"), "");
        var host = Continue();
        Run(host, "wait 3");

        var phone = Scene<PhoneUIController>();
        // The live step comes from the config that Continue wrote.
        Assert.Equal(46, Scene<TutorialController>().CurrentTutorialStep);
        Assert.True(Scene<NavUIController>().CaseFileButton.interactable);
        // At step 46 the phone's speech is one of its random English lines.
        Assert.Contains(phone.speechText.text, phone.NectarRandomTextsEN);
        // Saving must not append a second CurrentTutorialStep line; exactly one is allowed.
        Assert.Single(File.ReadAllLines(Path.Combine(Globals.appConfigPath, Globals.appConfigFileName)), l => l.StartsWith("CurrentTutorialStep"));
        Assert.Empty(Scene<MailController>().mailbox.mails);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void AfterACaseStep110LeadsThroughTheNewMailToTheNextUsbAndSaves112()
    {
        // One unread mail for the next case; its id is used as given.
        Mails("{\"caseName\":\"case1\",\"entityUniqueID\":\"PgkMO4DZ2Ag\",\"arrivedAt\":\"03/14/2279 10:00\",\"isRead\":false}");
        // Step 110 with one case finished; SpentMinutes is a new key, so it is appended.
        var host = Continue("CurrentTutorialStep:110", "FinishedCase:1", "SpentMinutes:1600");
        Run(host, "wait 10");
        // While step 110 leads to the mail, the case files button stays disabled.
        Assert.False(Scene<NavUIController>().CaseFileButton.interactable);
        Assert.Contains("It looks like you got a new mail, it probably is a new case because the grind never ends.", host.ShownTexts());

        // The USB is dragged from the opened mail rather than from the desk.
        Run(host, "click Mail", "wait 5", "drag case1 USBSlot", "wait 3");

        // Plugging the new USB saves step 112 and raises StartedCase from 1 to 2.
        Assert.Equal("112", ConfigValue("CurrentTutorialStep"));
        Assert.Equal("2", ConfigValue("StartedCase"));
        Assert.Equal("case1", Scene<MainController>().currentCase.CurrentCaseFileName);
        // The new case's client contact is present.
        Assert.NotNull(Named("Call Mira Solen"));
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void TheNavShowsOneScreenAtATimeByItsIndex()
    {
        var host = Continue();
        var nav = Scene<NavUIController>();

        Run(host, "drag case0 USBSlot", "wait 2", "click CaseFiles", "wait 1");
        // The CaseFiles screen type casts to 3.
        Assert.Equal(3, (int)nav.activeScreen);
        // The screens are listed as Call, Mail, CaseFiles, Profile and Arguments, and exactly one
        // of them is active.
        Assert.Equal(new[] { false, false, true, false, false }, new[] { nav.CallScreen, nav.MailScreen, nav.CaseFilesScreen, nav.ProfileScreen, nav.ArgumentsScreen }.Select(s => s.activeSelf));

        Run(host, "click Mail", "wait 1");
        // Switching replaces the active screen, with no stacking.
        Assert.Equal(ActiveScreenType.Mail, nav.activeScreen);
        Assert.Equal(new[] { false, true, false, false, false }, new[] { nav.CallScreen, nav.MailScreen, nav.CaseFilesScreen, nav.ProfileScreen, nav.ArgumentsScreen }.Select(s => s.activeSelf));
    }

    // ---- Mail ----

    [Fact]
    public void TheInboxListsTheMailThatHasArrivedAndOpeningItMarksItRead()
    {
        // Two case0 mails arriving at 08:52 and 09:30.
        Mails("{\"caseName\":\"case0\",\"entityUniqueID\":\"ChulBT6Z2Ag\",\"arrivedAt\":\"03/13/2279 08:52\",\"isRead\":false}," +
            "{\"caseName\":\"case0\",\"entityUniqueID\":\"h8FgNpbZ2Ag\",\"arrivedAt\":\"03/13/2279 09:30\",\"isRead\":false}");
        // Going by the next test, the clock reads 09:00 at zero minutes, so the 08:52 mail has
        // arrived and the 09:30 one has not.
        var host = Continue("SpentMinutes:0");
        // The unread dot is the mail icon's first child.
        Assert.True(Named("MailIcon").transform.GetChild(0).gameObject.activeSelf);

        Run(host, "click Mail", "wait 4");

        var shown = host.ShownTexts();
        // Only the arrived mail is listed.
        Assert.Contains("I need a lawyer", shown);
        Assert.Contains("03/13/2279 08:52", shown);
        Assert.DoesNotContain("Re: Krut Mendel", shown);
        // Read back from disk: opening the mail saves its isRead flag.
        var mails = JsonUtility.FromJson<MailsEntity>(File.ReadAllText(Path.Combine(Globals.appUserDataPath, "mail.txt"))).mails;
        Assert.True(mails.Single(m => m.entityUniqueID == "ChulBT6Z2Ag").isRead);
        // The last unread mail was read, so the dot goes out.
        Assert.False(Named("MailIcon").transform.GetChild(0).gameObject.activeSelf);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void AMailArrivesOnceTheClockReachesItsTime()
    {
        Mails("{\"caseName\":\"case0\",\"entityUniqueID\":\"h8FgNpbZ2Ag\",\"arrivedAt\":\"03/13/2279 09:30\",\"isRead\":false}");
        // 29 minutes past 09:00 is 09:29, one minute short of the mail.
        var host = Continue("SpentMinutes:29");
        var mail = Scene<MailController>();
        var clock = Scene<MainController>().GetComponent<TimeManagement>();

        // Called directly, with no host command, so the inbox is built at 09:29.
        mail.OpenInbox();
        mail.CheckUnreadMails();
        // The mail has not arrived, so there is no row and no dot.
        Assert.Equal(0, mail.mailContentParent.childCount);
        Assert.False(mail.mailIcon.transform.GetChild(0).gameObject.activeSelf);

        // 30 minutes reaches 09:30, and the mail counts as arrived.
        clock.AddMinutes(1);
        // Only this check lights the dot; advancing the clock alone is not relied on.
        mail.CheckUnreadMails();
        Assert.True(mail.mailIcon.transform.GetChild(0).gameObject.activeSelf);
        // The inbox is built again so the new row appears; the earlier build still holds zero
        // rows.
        mail.OpenInbox();
        Assert.Equal(1, mail.mailContentParent.childCount);
    }

    // ---- Taking a case ----

    [Fact]
    public void PluggingTheCaseUsbCopiesTheCaseAndOpensItsContactsAndFiles()
    {
        // Saved progress of one found evidence and one witness, read when the case loads.
        Found("evidences_found", "t1zhpiFZ2Ag:1");
        Found("potential_witnesses", "2frzx2UZ2Ag:1");
        var host = Continue();

        Run(host, "drag case0 USBSlot", "wait 2");

        // Plugging copies the case text into the language folder and writes the allows file.
        Assert.True(File.Exists(Path.Combine(Cases, "en", "case0.txt")));
        Assert.True(File.Exists(Path.Combine(Cases, "case0-allows.txt")));
        Assert.NotNull(Named("Call Krut Mendel"));
        // The seeded witness gets a contact alongside the client.
        Assert.NotNull(Named("Call Ilsa Brandt"));
        Run(host, "click CaseFiles", "wait 3", "click damage_report", "wait 1");
        var shown = host.ShownTexts();
        // The title is shown with a newline on both sides, exactly.
        Assert.Contains("\nThe Night Market Crash\n", shown);
        Assert.Contains("case_brief", shown);
        Assert.Contains("damage_report.doc", shown);
        Assert.Contains("City damage report, Quay Row, 23:52. One tea stall destroyed. Repair cost 4200 credits. Pod registration: not recorded.", shown);

        // Moving the USB to the tray unloads the case: its contacts disappear and a prompt is
        // shown.
        Run(host, "drag case0 USBTray", "wait 2");
        Assert.Null(Named("Call Krut Mendel"));
        Assert.Contains("You must plug your case usb to continue.", host.ShownTexts());
        Assert.Empty(Exceptions);
    }

    // ---- The phone ----

    [Fact]
    public void CallingTheClientAndAWitnessUnlocksEvidenceKeyDialoguesAndMail()
    {
        // One key dialogue already found; new ones are appended after it.
        Found("key_dialogues", "rXSb2l8Z2Ag:1");
        Found("potential_witnesses", "2frzx2UZ2Ag:1");
        var host = Continue();
        Run(host, "drag case0 USBSlot", "wait 2", "click Call Krut Mendel", "wait 8");
        Assert.Contains("Thank you for calling. I did not know who else to ask.", host.ShownTexts());

        // Four answers down to the contact check: only the Elites friend is offered.
        Run(host, "key Alpha1", "wait 8", "key Alpha1", "wait 10", "key Alpha1", "wait 6", "key Alpha1", "wait 6");
        Assert.Equal(new[] { "<color=#00C400>[Elite] </color>A friend on the market board knows the stall owners. I will ask her what she heard.", EndCall }, Answers());
        Run(host, "key Alpha1", "wait 8");
        // The evidence file keeps only its seeded entry.
        Assert.Equal(new[] { "t1zhpiFZ2Ag" }, Keys("evidences_found"));
        // The friend answer adds its key dialogue after the seeded one.
        Assert.Equal(new[] { "rXSb2l8Z2Ag", "iW37H8IZ2Ag" }, Keys("key_dialogues"));
        // The friend's mail is written into mail.txt.
        Assert.Contains("h8FgNpbZ2Ag", File.ReadAllText(Path.Combine(Globals.appUserDataPath, "mail.txt")));

        // A topic logged before asks again; its intelligence answer passes, raises the stat and posts the gain.
        Run(host, "click Topic1", "wait 12", "key Alpha2", "wait 8");
        // The new notification sits at position 0.
        Assert.Contains(Object.FindObjectsOfType<NotificationItemControllerNew>(), n => n.CurrentPosition == 0 && n.titleText.text == "Intelligence Improved");
        Assert.Contains("The crash was logged at 23:52, twelve minutes after Krut's last drop.", host.ShownTexts());
        // The sheet now holds 5.1, up from 5.00.
        Assert.Equal("5.1", TXTReader.GetLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "intelligence"));

        Run(host, "click Answer2", "wait 4", "click Call Ilsa Brandt", "wait 8");
        Assert.Contains("Hello? Who is this? It is late.", host.ShownTexts());
        // The calls spend clock time, so SpentMinutes is at least 1.
        Assert.True(int.Parse(ConfigValue("SpentMinutes")) >= 1);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void AStatCheckPassesWithinItsRangeAndRaisesTheStatAndFailsBelowIt()
    {
        Continue();
        // The shift-log question with the intelligence check, taken from the loaded case.
        var shiftLog = Scene<MainController>().currentCase.currentCaseEntity.Dialogues.Single(d => d.uniqueName == "qrBzEWAZ2Ag");
        var sheet = new CharacterSheet { tManagement = Scene<MainController>().GetComponent<TimeManagement>() };
        // Loads the sheet Continue wrote, with intelligence at 5.00.
        sheet.FillFromLocal();

        // 5.00 lies within the check's range, so it passes and raises intelligence to 5.1.
        Assert.True(sheet.CheckStatRuleGroupBinding(shiftLog, EStatCheckType.Full));
        Assert.Equal(5.1f, sheet.Intelligence, 3);

        sheet.Intelligence = 3.9f;
        // Cleared so the second check starts from no recorded points, as the first one did.
        sheet.latestStatCheckPoints.Clear();
        // 3.9 is below the range, so the check fails.
        Assert.False(sheet.CheckStatRuleGroupBinding(shiftLog, EStatCheckType.Full, passedTime: true));
        // A failed check leaves the stat unchanged.
        Assert.Equal(3.9f, sheet.Intelligence, 3);
        // The failed try still takes its time: 30 minutes, its minimum 4 being below its bonus 6.
        Assert.Equal("30", ConfigValue("SpentMinutes"));
    }

    [Fact]
    public void AnAllowOpensADialogueAndARestrictClosesItAgain()
    {
        Continue();
        var caseController = Scene<MainController>().currentCase;
        var dialogue = (Func<string, DialogueItemEntity>)(name => caseController.currentCaseEntity.Dialogues.Single(d => d.uniqueName == name));
        // The dialogue starts out not allowed.
        var anyoneElse = dialogue("3ooHmSwa2Ag");
        Assert.False(caseController.IsAllowed(anyoneElse));

        // Marking this dialogue as passed (1) allows the target.
        caseController.MarkAllowAndRestricts(dialogue("iW37H8IZ2Ag"), 1);
        Assert.True(caseController.IsAllowed(anyoneElse));
        Assert.False(caseController.IsRestricted(anyoneElse));

        // Passing this one restricts the target and takes back the allow.
        caseController.MarkAllowAndRestricts(dialogue("10jgAEoZ2Ag"), 1);
        Assert.True(caseController.IsRestricted(anyoneElse));
        Assert.False(caseController.IsAllowed(anyoneElse));
        // The saved record lists the passed flag, group 0, the marking dialogue and the target.
        Assert.Contains("\"isPassed\":[1],\"GroupIDs\":[0],\"ObjectNames\":[\"10jgAEoZ2Ag\"],\"SubjectName\":\"3ooHmSwa2Ag\"", File.ReadAllText(Path.Combine(Cases, "case0-restricts.txt")));
    }

    // ---- The notepad ----

    [Fact]
    public void ANoteOfAKeyDialogueAsksItsTopicAgain()
    {
        // Both key dialogues are saved, so the notepad lists both topics.
        Found("key_dialogues", "rXSb2l8Z2Ag:1", "iW37H8IZ2Ag:1");
        var host = Continue();
        Run(host, "drag case0 USBSlot", "wait 2", "click Call Krut Mendel", "wait 8", "click NotepadToggle", "wait 3");
        Assert.Contains("-Events of the Incident Day", host.ShownTexts());
        Assert.Contains("-The Night Shift", host.ShownTexts());

        // Note2 is clicked first and Note1 second; each one replays its topic, and the answers
        // shown afterwards belong to Note1.
        Run(host, "click Note2", "wait 12", "click Note1", "wait 14");

        var shown = host.ShownTexts();
        Assert.Contains("Ok. Let's go back to The Night Shift", shown);
        Assert.Contains("That night my pod reported a sensor fault. I logged it and flew on slowly. Maybe I should not have.", shown);
        Assert.Contains("Ok. Let's go back to Events of the Incident Day", shown);
        // Note1's answers, with the intelligence answer highlighted and EndCall last.
        Assert.Equal(new[] { "Did anyone see you land at the depot?", "<color=#00C400>[Intelligence] </color>Your shift log ends at 23:40. When did the crash happen?",
            "Was anyone else on Quay Row that night?", EndCall }, Answers());
        Assert.Empty(Exceptions);
    }
}
