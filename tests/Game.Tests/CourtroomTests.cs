using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ELVAVAN;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The courtroom trial, played through the start's scene on the shipped case0.</summary>
public class CourtroomTests : GameTest
{
    Host host;
    CourtroomController court;
    readonly HashSet<string> said = new HashSet<string>();

    [Fact]
    public void ATrialFromTheJudgesCallToTheVerdictSavesTheResultAndTheEndOfTheCase()
    {
        UnityEngine.Random.InitState(7);
        StartTrial();
        AcceptTheAgreement();

        // Opening: the first argument, hacked on two jurors; then its follow-up, without a skill.
        Until(() => Offered("MmLASpMZ2Ag"));
        host.Execute("click MmLASpMZ2Ag");
        host.Execute("click Hack");
        foreach (var juror in new[] { 3, 5 })
        {
            host.Execute("click Juror" + juror);
            host.Execute("key Mouse0");
        }
        Until(() => OnBar("Make Speech"));
        host.Execute("click Make Speech");
        Until(() => Offered("dEWUriMZ2Ag"));
        // The hacked jurors' morals followed the argument's: 2 x (0.2 + 0.4 + 0.2).
        Assert.Equal(1.6f, court.courtroomCalculations.JuryCurrentGWs[3], 3);
        Assert.Equal(1.6f, court.courtroomCalculations.JuryCurrentGWs[5], 3);
        host.Execute("click dEWUriMZ2Ag");
        host.Execute("click Send");

        // The prosecution's witness: a leading question, objected to and struck.
        Until(() => OnBar("Objection"));
        host.Execute("click Objection");
        Until(() => OnBar("Leading Question"));
        host.Execute("click Leading Question");

        // The same witness, cross-examined: a question that reaches a key dialogue, its note that
        // asks it again, then rest.
        Until(() => OnBar("Ilsa Brandt"));
        host.Execute("wait 1");
        host.Execute("click Ilsa Brandt");
        Until(() => Offered("Xl0igLzZ2Ag"));
        host.Execute("click Xl0igLzZ2Ag");
        Until(() => Offered("close"));
        host.Execute("click Note1");
        Until(() => Offered("close"));
        host.Execute("click close");
        Until(() => OnBar("WAIVE"));
        host.Execute("wait 1");
        host.Execute("click WAIVE");

        Until(() => Offered("GpDKy9JZ2Ag"));
        host.Execute("click GpDKy9JZ2Ag");
        host.Execute("click Send");
        Until(() => OnBar("Analyse Case Results"));
        host.Execute("click Analyse Case Results");
        CaseResultPageUIController results = null;
        Until(() => (results = Object.FindObjectOfType<CaseResultPageUIController>()) != null && results.ResultDescription.text != "");

        Assert.Contains(said, s => s.Contains("Sustained."));
        Assert.Contains(said, s => s.Contains("Remind us A Plain Grey Pod"));
        Assert.DoesNotContain(said, s => s.Contains("I suppose so"));
        Assert.Contains("AEij3DyZ2Ag", File.ReadAllText(Path.Combine(Globals.takenCasesDirectory, "case0-key_dialogues.txt")));
        var verdict = court.currentCaseController.currentCaseEntity.CaseResults[int.Parse(ConfigValue("Case0Result"))];
        Assert.StartsWith("It's a " + verdict.GoodWillTitle + ". " + verdict.GoodWillDescription, results.ResultDescription.text);

        // The results lead to the abilities page and the contacts level-up, which ends the case.
        host.Execute("wait 2");
        host.Execute("click Proceed");
        Until(() => Object.FindObjectsOfType<Button>().Any(b => b.name == "RaisePerception"));
        host.Execute("click RaisePerception");
        host.Execute("wait 4");
        host.Execute("click Proceed");
        Until(() => Object.FindObjectsOfType<Button>().Any(b => b.name == "AcademicContact"));
        host.Execute("click AcademicContact");
        Until(() => Object.FindObjectsOfType<Button>().Any(b => b.name == "EndCase"));
        host.Execute("click EndCase");
        Until(() => ConfigValue("FinishedCase") == "1");
        Assert.False(court.gameObject.activeSelf);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void EachJurorGainsGoodwillPerMoralBySignAndAnArgumentSaidAgainGainsNothing()
    {
        var calc = Calculations();
        calc.JuryMorals[0].Authority = 0.5f;
        calc.JuryMorals[0].Care = -0.2f;
        calc.JuryMorals[1].Care = 0.8f;
        // Authority, care, sanctity, fairness, loyalty.
        float[] argument = { 1f, 1f, 0f, 0f, 0f };

        calc.CalculateGoodwillRoundData("first", argument, true, -1, null);
        // A moral agreed with adds both values; one disagreed with takes them off.
        Assert.Equal(1.5f, calc.JuryCurrentAuths[0], 3);
        Assert.Equal(-1.2f, calc.JuryCurrentCares[0], 3);
        Assert.Equal(0.3f, calc.JuryCurrentGWs[0], 3);
        Assert.Equal(1.8f, calc.JuryCurrentGWs[1], 3);
        Assert.Equal(0f, calc.JuryCurrentGWs[2]);

        // The prosecution's goodwill counts against the player.
        calc.CalculateGoodwillRoundData("second", argument, false, -1, null);
        Assert.Equal(-1.8f, calc.JuryCurrentGWs[1], 3);
        Assert.Equal(0f, calc.JuryCumulativeTotalGWs[1], 3);
        Assert.Equal(2.1f, calc.EnemyEndRoundTotalGW, 3);

        calc.CalculateGoodwillRoundData("first", argument, true, -1, null);
        Assert.Equal(0f, calc.JuryCurrentGWs[1]);
    }

    /// <summary>
    /// Every juror holds authority 0.5 (known to the player) and care -0.2; the argument is
    /// authority 1, care 1, so an untouched juror gains 1.5 - 1.2 = 0.3. The skill marks juror 4.
    /// </summary>
    [Theory]
    [InlineData(0, 4, 0f, 1)]      // network disruption: no goodwill
    [InlineData(1, 4, 1.05f, 1)]   // impressive speech: half the best moral more
    [InlineData(2, 4, 0.3f, 2)]    // exploratory speech, guessed right: a moral revealed
    [InlineData(3, 4, 0.9f, 1)]    // arrogant speech: half the worst moral less
    [InlineData(4, 4, 4f, 1)]      // hack: the juror's morals align with the argument's
    [InlineData(5, 4, 0.3f, 2)]    // phishing: the argument's morals revealed
    [InlineData(6, 4, 2.5f, 1)]    // shaming: no loss, the gains fed back
    [InlineData(7, 3, 1.8f, 1)]    // foster advocate: the neighbour's shared moral counts twice
    [InlineData(8, 4, 0.48f, 1)]   // big data: 5% per moral known (12)
    [InlineData(9, 3, 0.45f, 1)]   // lobbying: the neighbour gains half of the juror's goodwill
    [InlineData(10, 4, 0.3f, 5)]   // hawk eye, guessed right: all morals revealed
    [InlineData(11, 4, 0f, 1)]     // polarization: half of each neighbour's goodwill turned around
    public void EachAbilityChangesTheGoodwillOrTheKnowledgeOfTheJurorsItMarks(int ability, int juror, float goodwill, int known)
    {
        var calc = Calculations();
        foreach (var moral in calc.JuryMorals)
        {
            moral.Authority = 0.5f;
            moral.Care = -0.2f;
            moral.AuthKnownToPlayer = true;
        }

        calc.CalculateGoodwillRoundData("argument", new[] { 1f, 1f, 0f, 0f, 0f }, true, ability, new[] { 4 });

        Assert.Equal(goodwill, calc.JuryCurrentGWs[juror], 3);
        var m = calc.JuryMorals[4];
        Assert.Equal(known, new[] { m.AuthKnownToPlayer, m.CareKnownToPlayer, m.SanctityKnownToPlayer, m.FairnessKnownToPlayer, m.LoyaltyKnownToPlayer }.Count(k => k));
    }

    [Fact]
    public void TheProsecutorLearnsASkillForAStatRaisedToSixAndBacksItsArgumentsWithOne()
    {
        // The second case raises the prosecutor's best stat to 6: intelligence, perception,
        // charisma and endurance give skills 4, 7, 5 and 6.
        var prosecutor = new GameObject("Prosecutor").AddComponent<ProsecutorBehaviour>();
        for (int seed = 0; seed < 8; seed++)
        {
            UnityEngine.Random.InitState(seed);
            prosecutor.InitialiseProsecutor(1);
            int raised = Array.IndexOf(prosecutor.statValues, 6);
            Assert.Equal(new[] { 0, 1, 2, 3, new[] { 4, 7, 5, 6 }[raised] }, prosecutor.selectedProsecSkillIndices);
        }

        // In court the prosecutor hacks as many jurors as the skill has charges (2): their morals
        // follow its opening argument (care 0.4, sanctity 0.2), against the player.
        StartTrial();
        court.courtroomCalculations.prosecBehaviour.selectedProsecSkillIndices = new List<int> { 4 };
        AcceptTheAgreement();
        Until(() => court.courtroomCalculations.usedArgumentUniqueNames.Contains("mRFZSMoZ2Ag"));
        Assert.Equal(2, court.courtroomCalculations.JuryCurrentGWs.Count(g => Mathf.Abs(g + 1.2f) < 0.001f));
    }

    [Fact]
    public void TheProsecutionTakesItsSuccessOrFailLineByThePlaintiffsRoll()
    {
        TranslationController.selectedLanguage = Language.en;
        var caseController = new GameObject("Case").AddComponent<CurrentCaseController>();
        Directory.CreateDirectory(Path.Combine(Globals.takenCasesDirectory, "en"));
        caseController.CurrentCaseFileName = "case0";
        // The prosecution's opening rolls charisma: its success and fail lines follow it.
        var opening = caseController.GetProsecutorOpeningStart();

        Assert.True(new PlaintiffEntity(5, 10, 5, 4, 1, 1, 1, 0, 0, 0, 0, 0).CheckStatRuleGroupBinding(opening, EStatCheckType.Full, false, false));
        Assert.False(new PlaintiffEntity(5, -1, 5, 4, 1, 1, 1, 0, 0, 0, 0, 0).CheckStatRuleGroupBinding(opening, EStatCheckType.Full, false, false));
    }

    /// <summary>
    /// Case0's results need 0, 4, 7 and 10 jurors won. Six won is a split jury: the side with more
    /// goodwill in all takes the middle result on its side.
    /// </summary>
    [Theory]
    [InlineData(7, 1f, 2)]
    [InlineData(6, -1f, 1)]
    public void TheVerdictTakesTheResultForTheJurorsWonAndSavesIt(int won, float playerEdge, int result)
    {
        StartTrial();
        AcceptTheAgreement();
        Until(() => Offered("MmLASpMZ2Ag"));
        var calc = court.courtroomCalculations;
        for (int i = 0; i < 12; i++)
            calc.JuryCumulativeTotalGWs[i] = i < won ? 1f : -1f;
        calc.PlayerCumulativeGW = 5f + playerEdge;
        calc.EnemyCumulativeGW = -5f;

        court.turnHelper.JudgeTurnPlayerClosingEnd();
        Until(() => OnBar("Analyse Case Results"));
        host.Execute("click Analyse Case Results");
        Until(() => ConfigValue("Case0Result") != "-1");

        Assert.Equal(result.ToString(), ConfigValue("Case0Result"));
    }

    /// <summary>
    /// A saved game on case0 whose deadline has passed (the client has named Ilsa Brandt as a
    /// witness): plugging its USB opens the phone's contacts, which bring the judge's call, and it
    /// is answered.
    /// </summary>
    void StartTrial()
    {
        Config("lang:en", "masterSound:100", "sfxSound:100", "musicSound:100", "CurrentTutorialStep:112",
            "StartedCase:1", "FinishedCase:0", "Case0Result:-1", "SpentMinutes:1500");
        File.WriteAllLines(Path.Combine(Globals.appUserDataPath, Globals.characterSheetFileName), new[] { "perception:6", "intelligence:7",
            "charisma:6", "vigor:5", "charactername:Sam Lee", "characterImage:0", "elites:1", "bureaucrats:0", "academics:0", "underworld:0" });
        Directory.CreateDirectory(Path.Combine(Globals.takenCasesDirectory, "en"));
        File.WriteAllText(Path.Combine(Globals.takenCasesDirectory, "case0-allows.txt"), File.ReadAllText(Path.Combine(Globals.caseImportPath, "case0-allows.txt"))
            .Replace("\"y1EjeroZ2Ag\", \"ObjectNames\": [\"10jgAEoZ2Ag\"], \"GroupIDs\": [0], \"isPassed\": [0]", "\"y1EjeroZ2Ag\", \"ObjectNames\": [\"10jgAEoZ2Ag\"], \"GroupIDs\": [0], \"isPassed\": [1]"));
        File.Copy(Path.Combine(Globals.caseImportPath, "case0-restricts.txt"), Path.Combine(Globals.takenCasesDirectory, "case0-restricts.txt"));

        host = Boot();
        host.Execute("click Continue");
        host.Execute("wait 2");
        host.Execute("drag case0 USBSlot");
        host.Execute("wait 3");
        host.Execute("click Answer");
        Until(() => (court = Object.FindObjectOfType<CourtroomController>()) != null);
    }

    void AcceptTheAgreement()
    {
        host.Execute("click Agree1");
        host.Execute("click Agree2");
        host.Execute("click Agree3");
    }

    /// <summary>The courtroom's calculations, its jurors in their places (the hub on, with no trial).</summary>
    CourtroomCalculations Calculations()
    {
        Boot();
        court = Object.FindObjectOfType<MainController>().callPanelUIController.courtroomController;
        court.gameObject.SetActive(true);
        return court.courtroomCalculations;
    }

    void Until(Func<bool> done, float seconds = 90f)
    {
        for (float t = 0; t < seconds && !done(); t += 0.5f)
        {
            host.Execute("wait 0.5");
            if (court != null)
                foreach (var text in court.courtroomUIController.ChatParentTransform.GetComponentsInChildren<Text>())
                    said.Add(text.text);
        }
        Assert.True(done(), "Timed out; said: " + string.Join(" / ", said.TakeLast(5)));
    }

    bool Offered(string answer) =>
        court.GetComponent<ChatUIController>().AnswerParentTransform.Cast<Transform>().Any(a => a.name == answer && a.gameObject.activeSelf);

    bool OnBar(string label) =>
        court.courtroomUIController.ActionBarButtons.Any(b => b && b.name == label && b.interactable && b.gameObject.activeInHierarchy);
}
