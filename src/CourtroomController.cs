using ELVAVAN;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The courtroom's hub. Enabling its object starts a trial (the judge's call turns it off and on) and
/// disabling it leaves the trial. The witnesses' and the prosecutor's lines, the player's speeches and
/// the jury's reactions all run through it; TurnHelper decides whose turn it is.
/// </summary>
public class CourtroomController : MonoBehaviourWait
{
    public CurrentCaseController currentCaseController;
    public CourtroomUIController courtroomUIController;
    public CourtroomArgumentsUIController courtroomArgumentsUIController;
    public CourtroomCalculations courtroomCalculations;
    public TurnHelper turnHelper;
    public NotepadUIController notepadUIController;

    // The player's sheet, refilled from the saved sheet when a trial starts. The courtroom's other
    // controllers keep this same object.
    [NonSerialized] public CharacterSheet cSheet;

    // The notes the notepad offers in the courtroom: key dialogues found before the trial and those
    // reached during it.
    [NonSerialized] public List<DialogueItemEntity> keyDialogues = new List<DialogueItemEntity>();

    // Questions offered for the current line. The rest answer is numbered after them.
    public int createdAnswerCount;
    // The player's witness has nothing more to say on the current line of questioning.
    public bool dialogueEndReached;
    // Set while the player's speech or objection cuts into the testimony under way.
    public bool isWitnessSpeechInterrupted;

    // The jury's reaction texts, filled in the scene. generalSentimentEN follows
    // CourtroomCalculations.RoundGoodwillCountsBySign (0..28, by how many jurors gained and lost
    // goodwill). The valence texts hold 0..9 split, 10..29 negative and 30..49 positive reactions
    // per moral and jurors count, and 50..53 the words that join two reactions.
    public string[] generalSentimentEN = new string[29];
    public string[] valenceTextsEN = new string[54];
    public string[] valenceTextsCH = new string[54];

    const string PlayerCharacter = "Player Character";

    // Counts the lines started. A callback that finds a newer count has been overtaken and does
    // nothing, so a new line of questioning (a note, a new witness) drops the old one.
    int speechCount;
    DialogueItemEntity lineBeingSpoken;
    EChatType lineBeingSpokenChatType;
    bool lineBeingSpokenOnPlayersTurn;
    bool trialStarted;

    JurorTweenController Jurors { get { return courtroomCalculations.jurorTweenController; } }

    void OnEnable()
    {
        // The object may be enabled before any case has been taken; a trial needs the taken case.
        if (currentCaseController == null || string.IsNullOrEmpty(currentCaseController.CurrentCaseFileName))
            return;

        trialStarted = true;
        if (cSheet == null)
            cSheet = new CharacterSheet();
        cSheet.currentCase = currentCaseController;
        cSheet.tManagement = currentCaseController.tManagement;
        cSheet.FillFromLocal();

        speechCount++;
        lineBeingSpoken = null;
        createdAnswerCount = 0;
        dialogueEndReached = false;
        isWitnessSpeechInterrupted = false;
        turnHelper.currentWitness = null;
        keyDialogues = FoundKeyDialogues();

        // The prosecutor is picked and the jurors' morals drawn first: the plaintiff's frame shows the
        // prosecutor, and the jurors' effect colours, worked out from the morals once the jury panel
        // is open (see EnsureJuryEffectColors), are new for each trial.
        courtroomCalculations.Initialise(currentCaseController.currentCaseEntity.Arguments, cSheet);
        Jurors.JuryArgumentColors = null;
        courtroomUIController.Initialise(ProsecutorSprite(), courtroomCalculations.SelectedProsecutorName);
        courtroomArgumentsUIController.Initialise();

        courtroomUIController.hexagonUIController.ResetHexagon();
        ResetProbabilityTexts();
        UIHelper.DestroyChildsOf(GetComponent<ChatUIController>().AnswerParentTransform);

        // The notepad leaves the phone's notes for the witnesses' key dialogues.
        if (notepadUIController.isOpen)
            notepadUIController.Toggle();
        notepadUIController.isCourtroom = true;
    }

    void OnDisable()
    {
        if (!trialStarted)
            return;
        trialStarted = false;

        // Callbacks of lines still under way are dropped with the trial.
        speechCount++;
        lineBeingSpoken = null;
        createdAnswerCount = 0;
        dialogueEndReached = false;
        isWitnessSpeechInterrupted = false;
        keyDialogues.Clear();
        HexagonUIController.selectedStatIndex = -1;

        ChatUIController chat = GetComponent<ChatUIController>();
        if (chat != null && chat.AnswerParentTransform != null)
            UIHelper.DestroyChildsOf(chat.AnswerParentTransform);

        // The notepad goes back to the phone, without the courtroom's notes and unlocked.
        if (notepadUIController != null)
        {
            if (notepadUIController.isOpen)
                notepadUIController.Toggle();
            notepadUIController.isCourtroom = false;
            notepadUIController.LockState(false);
            notepadUIController.NavButtons.Clear();
            if (notepadUIController.contentTransform != null)
                UIHelper.DestroyChildsOf(notepadUIController.contentTransform);
        }
    }

    #region Translation

    public string GetTranslated(string key)
    {
        return TranslationController.instance.GetTranslated(key);
    }

    /// <summary>
    /// Placeholders written %name% (the agreement's [%ClientSide%] too) are filled in order.
    /// </summary>
    public string GetTranslated(string key, params string[] replacers)
    {
        return TranslationController.instance.GetTranslated(key, replacers);
    }

    /// <summary>
    /// Translates an entry of generalSentimentEN into the selected language. An entry the scene left
    /// empty gives an empty text.
    /// </summary>
    public string GetTranslatedSentiment(string sentimentEN)
    {
        if (string.IsNullOrEmpty(sentimentEN))
            return string.Empty;
        return TranslationController.instance.GetTranslated(sentimentEN);
    }

    #endregion

    #region Conversation

    /// <summary>
    /// Speaks d and moves on from it: the jury weighs it if it carries a moral load, a prosecution
    /// line may be objected to, and then its follow-ups come. isPlayerTurn tells whose statement or
    /// examination the line belongs to. The prosecutor's openings and closings and the notepad's
    /// notes come this way; a missing d ends the statement at once.
    /// </summary>
    public void ProgressFunction(bool isPlayerTurn, DialogueItemEntity d)
    {
        Say(d, d == null ? EChatType.WitnessDialogue : ChatTypeOf(d), isPlayerTurn);
    }

    /// <summary>
    /// The courtroom's counterpart of CallPageUIController.DialogueResults, for the line a witness
    /// starts with on the stand. TurnHelper hands over that line with its speaker style, since
    /// nobody has shown it yet, so it is said first; then, as on the phone, what was said opens and
    /// closes items (for this trial only), a key dialogue becomes a note, the speaker's checks choose
    /// the success or fail branch, the next line of the witness or prosecutor is spoken, and on the
    /// player's turn the player's lines become questions, with the rest answer after them. When the
    /// prosecution has nothing more to say, its examination ends.
    /// </summary>
    public void DialogueResults(DialogueItemEntity d, EChatType chatType)
    {
        Say(d, chatType, IsPlayersTurn());
    }

    /// <summary>
    /// Makes the speech of the argument chosen on the action bar, in its chosen variation, with the
    /// skill and the jurors marked for it. On an opening or closing the argument's follow-ups are
    /// offered next, and the statement ends when there are none. On a witness turn the testimony
    /// being spoken is cut and goes on after the speech.
    /// </summary>
    public void ProgressArgumentFunction()
    {
        DialogueItemEntity chosen = courtroomArgumentsUIController.selectedArgEntity;
        if (chosen == null)
            return;

        EnsureJuryEffectColors();
        DialogueItemEntity spoken = ChosenVariation(chosen);
        // The skill and its jurors are read now: the send button clears them once this returns.
        int ability = HexagonUIController.selectedStatIndex;
        int[] markedJurors = MarkedJurors();
        bool isOpening = turnHelper.PlayerOpening;
        bool isClosing = turnHelper.PlayerClosing;
        if (isOpening || isClosing)
            ClearAnswers();

        Action resumeTestimony = null;
        if (turnHelper.PlayerWitness && lineBeingSpoken != null)
        {
            DialogueItemEntity cut = lineBeingSpoken;
            EChatType cutChatType = lineBeingSpokenChatType;
            bool cutOnPlayersTurn = lineBeingSpokenOnPlayersTurn;
            lineBeingSpoken = null;
            isWitnessSpeechInterrupted = true;
            int count = ++speechCount;
            resumeTestimony = () =>
            {
                if (count != speechCount)
                    return;
                isWitnessSpeechInterrupted = false;
                AfterLineSpoken(cut, cutChatType, cutOnPlayersTurn, count);
            };
        }

        ApplyCourtroomRules(chosen);
        courtroomUIController.Speech(EChatType.AttorneyDialogue, cSheet.CharacterName, spoken.dialogueDescription, () =>
        {
            ScoreSpeech(spoken, true, ability, markedJurors, () =>
            {
                courtroomUIController.hexagonUIController.ResetClicks();
                if (isOpening && turnHelper.PlayerOpening)
                    NextArguments(chosen, () => turnHelper.PlayerOpening = false);
                else if (isClosing && turnHelper.PlayerClosing)
                    NextArguments(chosen, () => turnHelper.PlayerClosing = false);
                if (resumeTestimony != null)
                    resumeTestimony();
            });
        });
    }

    /// <summary>
    /// Both sides have passed on calling witnesses: the trial goes to the closing statements, whose
    /// end brings the jury's verdict and the results page.
    /// </summary>
    public void EndOfTheGame()
    {
        speechCount++;
        lineBeingSpoken = null;
        ClearAnswers();
        turnHelper.JudgeRequestClosingStatement();
    }

    /// <summary>
    /// Resets the jury prediction readouts to zero.
    /// </summary>
    public void ResetProbabilityTexts()
    {
        courtroomUIController.JuryAgreeProbability.text = "%0";
        courtroomUIController.JuryConvertProbability.text = "%0";
        courtroomUIController.JuryGWRange.text = "[-0.0,+0.0]";
        courtroomUIController.Minus3Prob.text = "%0";
        courtroomUIController.Minus2Prob.text = "%0";
        courtroomUIController.Minus1Prob.text = "%0";
        courtroomUIController.ZeroProb.text = "%0";
        courtroomUIController.OneProb.text = "%0";
        courtroomUIController.TwoProb.text = "%0";
        courtroomUIController.ThreeProb.text = "%0";
    }

    void Say(DialogueItemEntity d, EChatType chatType, bool isPlayerTurn)
    {
        EnsureJuryEffectColors();
        int count = ++speechCount;
        lineBeingSpoken = null;
        isWitnessSpeechInterrupted = false;
        ClearAnswers();

        if (d == null)
        {
            Results(null, chatType, isPlayerTurn, count);
            return;
        }
        // A start with no text of its own only leads to its follow-ups.
        if (string.IsNullOrEmpty(d.dialogueDescription))
        {
            AfterLineSpoken(d, chatType, isPlayerTurn, count);
            return;
        }

        lineBeingSpoken = d;
        lineBeingSpokenChatType = chatType;
        lineBeingSpokenOnPlayersTurn = isPlayerTurn;
        courtroomUIController.Speech(chatType, d, () =>
        {
            if (count != speechCount)
                return;
            lineBeingSpoken = null;
            AfterLineSpoken(d, chatType, isPlayerTurn, count);
        });
    }

    void AfterLineSpoken(DialogueItemEntity d, EChatType chatType, bool isPlayerTurn, int count)
    {
        Action moveOn = () =>
        {
            if (count == speechCount)
                Results(d, chatType, isPlayerTurn, count);
        };
        bool playersLine = IsPlayersLine(chatType, isPlayerTurn);

        // A sustained objection strikes the line, so the jury does not weigh it.
        DialogueItemEntity objection = isPlayerTurn ? null : ObjectionTo(d);
        if (objection != null)
            OfferObjection(objection, sustained =>
            {
                if (sustained)
                    moveOn();
                else
                    ScoreIfArgument(d, playersLine, moveOn);
            });
        else
            ScoreIfArgument(d, playersLine, moveOn);
    }

    void Results(DialogueItemEntity d, EChatType chatType, bool isPlayerTurn, int count)
    {
        List<DialogueItemEntity> next = new List<DialogueItemEntity>();
        if (d != null)
        {
            ApplyCourtroomRules(d);
            if (d.isKeyDialogue)
                AddKeyDialogue(d);

            // The abilities of the side the line belongs to decide its branch, as the player's do
            // on the phone.
            bool success = PassesChecks(d, IsPlayersLine(chatType, isPlayerTurn), EStatCheckType.Full);
            next.AddRange(FollowUps(success ? d.successDialogues : d.failDialogues));
            next.AddRange(FollowUps(d.defaultDialogues));
        }

        DialogueItemEntity nextLine = next.Find(x => x.characterName != PlayerCharacter);
        if (nextLine != null)
        {
            Wait(0.5f, () =>
            {
                if (count == speechCount)
                    ProgressFunction(isPlayerTurn, nextLine);
            });
            return;
        }

        if (!isPlayerTurn)
        {
            EndOfProsecutionsTurn();
            return;
        }

        OfferQuestions(next.FindAll(x => x.characterName == PlayerCharacter && PassesChecks(x, true, EStatCheckType.OnlyMinMax)));
    }

    void OfferQuestions(List<DialogueItemEntity> questions)
    {
        ChatUIController chat = GetComponent<ChatUIController>();
        createdAnswerCount = 0;
        foreach (DialogueItemEntity q in questions)
        {
            DialogueItemEntity question = q;
            chat.CreateAnswerItem(question, () => ProgressFunction(true, question));
            createdAnswerCount++;
        }
        dialogueEndReached = createdAnswerCount == 0;

        if (turnHelper.PlayerWitness)
        {
            // Containing the phone's leave line, this answer is tagged [Rest] by ChatUIController.
            string rest = GetTranslated("This is all I need for now. Thanks.") + " " + GetTranslated("Defense rests, your honor.");
            chat.CreateAnswerItem(rest, () =>
            {
                speechCount++;
                ClearAnswers();
                turnHelper.EndPlayerWitness();
            });
        }
    }

    void EndOfProsecutionsTurn()
    {
        if (turnHelper.EnemyOpening)
            turnHelper.EnemyOpening = false;
        else if (turnHelper.EnemyClosing)
            turnHelper.EnemyClosing = false;
        else if (turnHelper.EnemyWitness)
            turnHelper.JudgeWitnessRequest(true);
    }

    void NextArguments(DialogueItemEntity played, Action endStatement)
    {
        int offered = played.defaultDialogues == null ? 0 : courtroomArgumentsUIController.CreateNextArgumentsSequence(played);
        if (offered == 0)
            endStatement();
    }

    List<DialogueItemEntity> FollowUps(List<string> uniqueNames)
    {
        List<DialogueItemEntity> lines = new List<DialogueItemEntity>();
        if (uniqueNames == null)
            return lines;
        foreach (string uniqueName in uniqueNames)
        {
            DialogueItemEntity line = currentCaseController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == uniqueName);
            // Mails have no place in the courtroom.
            if (line != null && !line.isMail && IsOpenInCourt(line))
                lines.Add(line);
        }
        return lines;
    }

    bool IsOpenInCourt(DialogueItemEntity d)
    {
        return currentCaseController.IsCourtroomAllowed(d) && !currentCaseController.IsCourtroomRestricted(d);
    }

    /// <summary>
    /// What is said in court opens and closes items for the rest of the trial, in memory only.
    /// </summary>
    void ApplyCourtroomRules(DialogueItemEntity d)
    {
        if (d.allows != null)
            currentCaseController.EnableCurrentCourtroomItemSubjects(d);
        if (d.restricts != null)
            currentCaseController.DisableCurrentCourtroomItemSubjects(d);
    }

    /// <summary>
    /// The player's sheet checks the player's side; the prosecution's lines are checked against the
    /// plaintiff's abilities. In court no time passes and no stat grows.
    /// </summary>
    bool PassesChecks(DialogueItemEntity d, bool playersSide, EStatCheckType type)
    {
        // Items built in code have no rule bindings and nothing to check.
        if (d.statCheckRuleGroupBindings == null || d.contactCheckRuleGroupBindings == null)
            return true;
        if (playersSide)
            return cSheet.CheckStatRuleGroupBinding(d, type, false, false) && cSheet.CheckContactRuleGroupBinding(d.contactCheckRuleGroupBindings);

        PlaintiffEntity prosecution = courtroomCalculations.plaintiffEntity;
        return prosecution.CheckStatRuleGroupBinding(d, type, false, false) && prosecution.CheckContactRuleGroupBinding(d.contactCheckRuleGroupBindings);
    }

    void AddKeyDialogue(DialogueItemEntity d)
    {
        if (keyDialogues.Exists(k => k.uniqueName == d.uniqueName))
            return;
        keyDialogues.Add(d);
        currentCaseController.LogKeyDialogue(d);
        if (notepadUIController.isOpen && !notepadUIController.lockState)
            notepadUIController.FillCourtroomNotePad();
    }

    List<DialogueItemEntity> FoundKeyDialogues()
    {
        List<DialogueItemEntity> all = currentCaseController.currentCaseEntity.KeyDialogues;
        if (all == null || !IOHelper.FileExists(Globals.takenCasesDirectory, currentCaseController.CurrentCaseFileName + "-key_dialogues.txt"))
            return new List<DialogueItemEntity>();
        return all.FindAll(d => currentCaseController.IsFoundKeyDialogue(d));
    }

    void ClearAnswers()
    {
        createdAnswerCount = 0;
        UIHelper.DestroyChildsOf(GetComponent<ChatUIController>().AnswerParentTransform);
    }

    EChatType ChatTypeOf(DialogueItemEntity d)
    {
        if (d.characterName == PlayerCharacter)
            return EChatType.AttorneyDialogue;
        if (d.characterName == currentCaseController.ProsecutorName)
            return EChatType.ProsecutorDialogue;
        return EChatType.WitnessDialogue;
    }

    bool IsPlayersTurn()
    {
        return turnHelper.PlayerOpening || turnHelper.PlayerWitness || turnHelper.PlayerClosing;
    }

    // The prosecutor's own lines always count for the prosecution.
    static bool IsPlayersLine(EChatType chatType, bool isPlayerTurn)
    {
        return isPlayerTurn && chatType != EChatType.ProsecutorDialogue;
    }

    Sprite ProsecutorSprite()
    {
        // GetCharacterSprite needs the prosecutor among the case's characters.
        string prosecutor = currentCaseController.ProsecutorName;
        if (currentCaseController.currentCaseEntity.Characters.Exists(c => c.characterName == prosecutor))
            return currentCaseController.ProsecutorSprite;
        return null;
    }

    #endregion

    #region Player's speech

    /// <summary>
    /// The argument with the variation chosen on its button (the default one unless the variation
    /// belongs to this argument).
    /// </summary>
    DialogueItemEntity ChosenVariation(DialogueItemEntity chosen)
    {
        Button button = courtroomArgumentsUIController.SelectedArgButton;
        ArgumentVariationEntity variation = courtroomArgumentsUIController.selectedVariationEntity;
        if (button == null || variation == null || variation.uniqueName != chosen.uniqueName)
            return chosen;

        ArgumentVariationStateEntity state = button.GetComponent<ArgumentVariationStateEntity>();
        if (state == null || state.buttonVariationState == VariationState.DEFAULT)
            return chosen;

        DialogueItemEntity varied = new DialogueItemEntity();
        varied.CopyFrom(chosen);
        varied.Variate(variation, (int)state.buttonVariationState);
        return varied;
    }

    /// <summary>
    /// The jurors marked with the chosen skill. A mark against (right click) is passed as a negative
    /// index, as CalculateGoodwillRoundData reads it.
    /// </summary>
    int[] MarkedJurors()
    {
        List<int> marked = new List<int>();
        foreach (JuryColorController juror in Jurors.JuryColorControllers)
        {
            if (juror.juryClickState == JURY_CLICK_STATE.NONE)
                continue;
            bool against = juror.juryClickState == JURY_CLICK_STATE.ENEMY || juror.juryClickState == JURY_CLICK_STATE.HAWK_EYE_ENEMY;
            marked.Add(against ? -juror.juryIndex : juror.juryIndex);
        }
        return marked.ToArray();
    }

    #endregion

    #region Jury

    /// <summary>
    /// Plays the end of a round: the round's goodwill is added to each side's total and the jurors
    /// show their verdicts on the round, then move to their places by goodwill. onEffectsEnd runs when
    /// the effect has played. Competition has each juror decide at a random moment over the
    /// courtroom's competition duration.
    /// </summary>
    public void JuryEffectsRoundResult(JuryEffectResultType type, Action onEffectsEnd, bool hasSizeEffects)
    {
        CourtroomCalculations calc = courtroomCalculations;
        CourtroomTweenController tweens = courtroomUIController.cTweenController;
        calc.UpdateGoodwills();

        float duration = tweens.JuryResultCompetitionDuration;
        if (type == JuryEffectResultType.Linear)
            duration = tweens.JuryResultLinearDuration;
        else if (type == JuryEffectResultType.Instant || type == JuryEffectResultType.Lean)
            duration = tweens.JuryResultInstantDuration;

        // The gaps between decisions lie between duration/24 and duration/8, so twelve of them can
        // add up to the duration. Types without decision times have every juror react at once.
        JuryEffectResultType timing = type == JuryEffectResultType.Competition ? JuryEffectResultType.Randomized : type;
        Dictionary<int, float> decisionTimes = calc.GenerateJuryDecisionTimes(new Vector2(duration / 24f, duration / 8f), duration, timing);
        float lastDecision = decisionTimes == null ? 0f : decisionTimes.Values.Max();

        // The tween finishes Unity, Instant, Linear and Lean; the others play as Unity, each juror's
        // sound on its own decision time.
        JuryEffectResultType played = type == JuryEffectResultType.Instant || type == JuryEffectResultType.Linear || type == JuryEffectResultType.Lean ? type : JuryEffectResultType.Unity;
        // The round's goodwill is signed from the player's side, so it is shown as the player's turn.
        float ratio = float.IsNaN(calc.EndRoundRatio) ? 0.5f : calc.EndRoundRatio;
        Jurors.JuryResultTween(true, decisionTimes, calc.JuryEndRoundTotalGWs, calc.EnemyEndRoundTotalGW, calc.PlayerEndRoundTotalGW,
            calc.EndRoundMaxEffect, hasSizeEffects, ratio, 0.5f, lastDecision, lastDecision + 1f, played, () =>
            {
                Jurors.MoveJuries();
                if (onEffectsEnd != null)
                    onEffectsEnd();
            });
    }

    void ScoreIfArgument(DialogueItemEntity line, bool playersSide, Action then)
    {
        if (!CurrentCaseController.IsArgumentItemStatic(line))
            then();
        else if (playersSide)
            ScoreSpeech(line, true, -1, null, then);
        else
            ProsecutorsChoice(line, then);
    }

    /// <summary>
    /// The prosecutor backs its argument with one of the skills ProsecutorBehaviour gave it, on as
    /// many jurors as the skill has charges (HexagonUIController.PlayerSelect's table, from the
    /// prosecutor's stats), shown as the plaintiff browsing the hexagon.
    /// </summary>
    void ProsecutorsChoice(DialogueItemEntity line, Action then)
    {
        ProsecutorBehaviour prosecutor = courtroomCalculations.prosecBehaviour;
        int skill = prosecutor.selectedProsecSkillIndices[UnityEngine.Random.Range(0, prosecutor.selectedProsecSkillIndices.Count)];
        // Skills 0-3 take their charges from intelligence, charisma, perception and endurance.
        int charges = skill < 4 ? Mathf.Clamp((prosecutor.statValues[new[] { 0, 2, 1, 3 }[skill]] + 1) / 2, 1, 5) : new[] { 2, 2, 3, 2, 3, 2, 1, 3 }[skill - 4];
        int[] jurors = Enumerable.Range(0, 12).OrderBy(j => UnityEngine.Random.value).Take(charges).ToArray();
        HexagonUIController hexagon = courtroomUIController.hexagonUIController;
        hexagon.PlaintiffDecisionEffect(skill, () =>
        {
            hexagon.ResetHexagon();
            ScoreSpeech(line, false, skill, jurors, then);
        });
    }

    /// <summary>
    /// Weighs a speech with a moral load: the jurors' goodwill for the round, the speaker's
    /// credibility, the jurors' reaction and the goodwill bar's outlook, then the narrator's account of
    /// the jury.
    /// </summary>
    void ScoreSpeech(DialogueItemEntity line, bool playersSide, int ability, int[] markedJurors, Action then)
    {
        CourtroomCalculations calc = courtroomCalculations;
        calc.CalculateGoodwillRoundData(line.uniqueName, line.ToMoralArray(), playersSide, ability, markedJurors);
        // Called after the line is stored as used, so a repeat pays more and the judge likes it less.
        SetCredibility(playersSide, calc.TurnCredibilityData(line, playersSide)[4]);

        if (JuryEffectColorsReady())
            Jurors.RevealJuryEffects(line.uniqueName);
        JurySoundsController.JurySounds();
        courtroomArgumentsUIController.UpdateMoralValues(!playersSide, courtroomUIController.cTweenController.scrollRectMoveDuration, line);
        calc.GoodwillBarProbabilities();

        string valence = HasValenceTexts() ? calc.CalculateValence() : string.Empty;
        Narrate(new string[] { calc.RoundGoodwillCountsBySign(), valence }, 0, then);
    }

    void Narrate(string[] texts, int index, Action then)
    {
        if (index >= texts.Length)
        {
            then();
            return;
        }
        if (string.IsNullOrEmpty(texts[index]))
        {
            Narrate(texts, index + 1, then);
            return;
        }
        courtroomUIController.Speech(EChatType.Narrative, string.Empty, texts[index], () => Narrate(texts, index + 1, then));
    }

    void SetCredibility(bool playersSide, float credibility)
    {
        Image bar;
        if (playersSide)
        {
            courtroomCalculations.playerCredibility = credibility;
            bar = courtroomUIController.playerCredbilityBarImgInner;
        }
        else
        {
            courtroomCalculations.enemyCredibility = credibility;
            bar = courtroomUIController.enemyCredibilityBarImgInner;
        }

        // The bar shows credibility out of 100, from red when empty to green when full.
        float fill = Mathf.Clamp01(credibility / 100f);
        bar.fillAmount = fill;
        bar.color = Color.Lerp(courtroomUIController.redCredibility, courtroomUIController.greenCredibility, fill);
    }

    /// <summary>
    /// Works out, once per trial, the colour each juror shows for each argument. The colours are
    /// sorted by coroutines on the jurors, so this waits until the jury panel is open; the first
    /// line then gives them the time to finish.
    /// </summary>
    void EnsureJuryEffectColors()
    {
        if (Jurors.JuryArgumentColors != null || !Jurors.JuryTweeners.All(t => t.gameObject.activeInHierarchy))
            return;
        Jurors.JuryArgumentColors = new Dictionary<int, ArgumentColorAsset[]>();
        courtroomCalculations.CalculateJuryEffectColors(currentCaseController.currentCaseEntity.Arguments);
    }

    /// <summary>
    /// Until every sorted colour is in, the jurors are not recoloured.
    /// </summary>
    bool JuryEffectColorsReady()
    {
        Dictionary<int, ArgumentColorAsset[]> colors = Jurors.JuryArgumentColors;
        if (colors == null || colors.Count < 12)
            return false;
        foreach (ArgumentColorAsset[] jurorColors in colors.Values)
            foreach (ArgumentColorAsset asset in jurorColors)
                if (asset == null)
                    return false;
        return true;
    }

    /// <summary>
    /// Valence texts exist for English and Chinese only, and only when the scene has filled them.
    /// </summary>
    bool HasValenceTexts()
    {
        string[] texts = null;
        if (TranslationController.selectedLanguage == Language.en)
            texts = valenceTextsEN;
        else if (TranslationController.selectedLanguage == Language.ch)
            texts = valenceTextsCH;
        return texts != null && texts.Length >= 54 && texts.All(t => !string.IsNullOrEmpty(t));
    }

    #endregion

    #region Objections

    /// <summary>
    /// The player's objection to a prosecution line: the player's line that leads to it, if it is open
    /// in this trial and the player's sheet allows it.
    /// </summary>
    DialogueItemEntity ObjectionTo(DialogueItemEntity line)
    {
        if (FindObjectOfType<ObjectionHelper>() == null)
            return null;
        DialogueItemEntity objection = currentCaseController.GetObjectionEntityOf(line);
        if (objection == null || !IsOpenInCourt(objection) || !PassesChecks(objection, true, EStatCheckType.OnlyMinMax))
            return null;
        return objection;
    }

    /// <summary>
    /// Offers the timed Objection button. Clicked in time, the player picks the grounds among four;
    /// the right ones sustain the objection. ruled gets whether it was sustained.
    /// </summary>
    void OfferObjection(DialogueItemEntity objection, Action<bool> ruled)
    {
        CourtroomUIController ui = courtroomUIController;
        ui.CreateObjectionChance(
            () => ui.HideActionBarButtons("enemy", () =>
            {
                ui.ClearActionBar();
                ChooseGrounds(objection, ruled);
            }),
            () => ui.HideActionBarButtons("enemy", () =>
            {
                ui.ClearActionBar();
                ruled(false);
            }));
    }

    void ChooseGrounds(DialogueItemEntity objection, Action<bool> ruled)
    {
        isWitnessSpeechInterrupted = true;
        CourtroomUIController ui = courtroomUIController;
        string grounds = null;
        string[] options = FindObjectOfType<ObjectionHelper>().ShuffledUserObjections(objection, real => grounds = real);
        foreach (string option in options)
        {
            if (option == null)
                continue;
            string picked = option;
            ui.AddActionBarButton(GetTranslated(picked), () => ui.HideActionBarButtons("player", () =>
            {
                ui.ClearActionBar();
                Rule(picked == grounds, objection, ruled);
            }));
        }
        ui.RevealActionBarButtons("player");
    }

    void Rule(bool sustained, DialogueItemEntity objection, Action<bool> ruled)
    {
        courtroomUIController.Speech(EChatType.AttorneyDialogue, objection, () =>
        {
            string judge = GetTranslated("Honorable Judge") + " " + currentCaseController.JudgeName;
            courtroomUIController.Speech(EChatType.JudgeDialogue, judge, GetTranslated(sustained ? "Sustained." : "Overruled."), () =>
            {
                isWitnessSpeechInterrupted = false;
                if (sustained)
                    ApplyCourtroomRules(objection);
                ruled(sustained);
            });
        });
    }

    #endregion
}
