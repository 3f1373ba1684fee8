/*
 * Runs the numeric side of a twelve-juror trial. Each juror holds five moral values, and
 * CalculateGoodwill combines them with an argument's five values into signed goodwill. Initialise
 * resets credibility, round lists and knowledge flags, and rolls new juror morals; the
 * probability, colour and round methods all read the JuryMorals, JuryCumulativeTotalGWs and
 * juryProbs it prepares. CalculateJuryProbabilities feeds CalculateCumulativeProbabilities, which
 * fills the percentage labels. CalculateGoodwillRoundData applies an argument and any ability,
 * updating the per-step lists and totals that the sentiment and valence texts read. NewRound
 * clears per-round totals, and UpdateGoodwills folds them into the trial totals.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;
using ELVAVAN;
using TMPro;
using AdvancedInputFieldPlugin;

/// <summary>
/// This class is designed to handle all events in the courtroom. 
/// Some of the task that this class should be responsible from are:
/// 1. Calculating every necessary value related to calculations
/// 2. Managing essential values of the current round, metrics and stc.
/// 3. Responding to any changes in the courtroom and deciding how they should affect the state of the game
/// </summary>
public class CourtroomCalculations : MonoBehaviour
{
    #region [Class References]
    /// <summary>
    /// Scene references used by the calculations. cController supplies the sentiment and valence
    /// texts and the fallback prosecutor name. The two UI controllers supply the selected argument
    /// and receive label text and bar colours. jurorTweenController stores per-juror argument
    /// colours and runs the goodwill bar gradient.
    /// </summary>
    public CourtroomController cController;
    public CourtroomUIController courtroomUIController;
    public CourtroomArgumentsUIController courtroomArgsUIController;
    public JurorTweenController jurorTweenController;
    #endregion

    #region [Case Metrics]
    /// <summary>
    /// This group of variables will be used to show an estimation of how the jury would react to the player if the player performs one of the argument ability choices.
    /// </summary>
    public float bestCasePlayerTotalGW, worstCasePlayerTotalGW, bestCaseEnemyTotalGW, worstCaseEnemyTotalGW;
    /// <summary>
    /// To be able to determine who is the 'winner' of the round, some values related to minimum team goodwill, total player goodwill and stuff should be kept.
    /// </summary>
    public float MinEndRoundGW, MaxEndRoundGW, PlayerEndRoundTotalGW, EnemyEndRoundTotalGW, EndRoundMaxEffect, EndRoundRatio;
    /// <summary>
    /// To determine the maximum possible gap between player end enemy gw, worst and best conditions should be compared. Worst and best case values for arguments are kept in the dictionaries below.
    /// </summary>
    public Dictionary<string, float[]> argumentBestCaseTotal, argumentWorstCaseTotal;
    /// <summary>
    /// Morals of the judge.
    /// </summary>
    public float[] JudgeMorals;
    /// <summary>
    /// Cumulative total GW int that points to the left (enemy)
    /// </summary>
    public float EnemyCumulativeGW;
    /// <summary>
    /// Cumulative total GW int that points to the right (player)
    /// </summary>
    public float PlayerCumulativeGW;
    /// <summary>
    /// Number of arguments that could be brought to court in the current trial.
    /// </summary>
    public int TotalArgumentCount;
    /// <summary>
    /// Goodwill amounts that every jury produces in the current round.
    /// </summary>
    public float[] JuryCurrentGWs;
    /// <summary>
    /// Per-juror goodwill for the latest step, split by moral and indexed by juror 0 to 11.
    /// CalculateGoodwillRoundData fills these from slots 3 to 7 of the goodwill array, in the order
    /// Authority, Care, Sanctity, Fairness, Loyalty. CalculateValence uses the same 0 to 4 moral
    /// order when it scans them.
    /// </summary>
    public float[] JuryCurrentAuths, JuryCurrentCares, JuryCurrentSanctities, JuryCurrentFairness, JuryCurrentLoyalties;
    #endregion

    #region [Cap Credibility Variables]
    /// <summary>
    /// Both sides start each trial at 100, and ResetVals restores that value. TurnCredibilityData
    /// reads these fields to project a turn's credibility before and after, but it does not change
    /// them.
    /// </summary>
    public float playerCredibility = 100f;
    public float enemyCredibility = 100f;
    #endregion

    #region [Round Tracking]
    /// <summary>
    /// Precision of each juror's moral estimate, indexed [juror, moral]. GWEffectRange uses it to
    /// size the band drawn around the true moral: 0 spans the full range and 1 collapses the band
    /// to the value itself. The colour methods also reuse it as the alpha of that moral's two
    /// colours.
    /// </summary>
    public float[,] tmpJuryMoralPrecisions = new float[12, 5];
    /// <summary>
    /// Per-step history for the current round. Each CalculateGoodwillRoundData call appends one
    /// entry to every list in this group, so entry k in any list belongs to the same step; that
    /// method returns the position. NewRound clears all of these lists, while ResetVals clears only
    /// the two side totals and isPlayerStep.
    /// </summary>
    public List<float[]> juryRoundGoodwills = new List<float[]>();
    public List<float> juryRoundMinGoodwills = new List<float>();
    public List<float> juryRoundMaxGoodwills = new List<float>();
    public List<float> juryRoundMaxEffects = new List<float>();
    /// <summary>
    /// Goodwill credited to each side per step. On enemy steps the values are swapped, so these
    /// lists always name the side that benefits, not the side that spoke.
    /// </summary>
    public List<float> roundTotalPlayerGW = new List<float>();
    public List<float> roundTotalEnemyGW = new List<float>();
    public List<bool> isPlayerStep = new List<bool>();
    /// <summary>
    /// Signed goodwill per juror, where positive favours the player no matter who spoke. NewRound
    /// replaces the end-of-round array; the cumulative array lasts the whole trial. The probability
    /// methods use the cumulative array's sign to decide which side a juror currently leans toward.
    /// </summary>
    public float[] JuryEndRoundTotalGWs = new float[12];
    public float[] JuryCumulativeTotalGWs = new float[12];
    /// <summary>
    /// Twelve juror moral records. AssignJuryMorals sets up entries 0 to 10 one way and entry 11
    /// another. Each record carries separate known-to-player and known-to-enemy flags per moral;
    /// the abilities set these flags and the forecasts read them.
    /// </summary>
    public JuryMoralEntity[] JuryMorals = new JuryMoralEntity[12];
    #endregion

    #region [Randomization]
    /// <summary>
    /// Shuffled in place on every Initialise call.
    /// </summary>
    public string[] randomName;
    /// <summary>
    /// This 2 'List's are to save the arguments encountered during the game.
    /// </summary>
    public List<string> usedArgumentUniqueNames;
    /// <summary>
    /// Parallel to usedArgumentUniqueNames: the entry at the same index counts repeat uses, so it
    /// reads 0 after an argument's first step and 1 after its second. A non-zero count zeroes that
    /// argument's computed goodwill in CalculateGoodwillRoundData and raises its cost in
    /// TurnCredibilityData.
    /// </summary>
    public List<int> usedArgumentCount;
    #endregion

    #region [Plaintiff-Prosecutor Section]
    public PlaintiffEntity plaintiffEntity;
    #endregion

    #region [Necessary Variables]
    /// <summary>
    /// We need to implement a singleton for this class. It is required to have only one instance of this class therefore we have singleton pattern
    /// </summary>
    public static CourtroomCalculations instance;
    /// <summary>
    /// Pool of prosecutor names. Initialise picks one entry at random and falls back to the case
    /// controller's name when the pick is empty.
    /// </summary>
    public string[] RandomProsecutorNamesArr;
    public string SelectedProsecutorName;
    /// <summary>
    /// To emulate the behavior of the prosecutor, we need to move the prosecutor. This value keeps the access of this object. 
    /// </summary>
    public ProsecutorBehaviour prosecBehaviour;
    /// <summary>
    /// In order to arrange juries in terms of the certainity of the possibility of agree & convertion, we need this array.
    /// </summary>
    public JuryProbabilities[] juryProbs;
    #endregion

    #region [Unity Functions]
    /// <summary>
    /// Only sets the static instance; if several components exist, the one whose Awake runs last is
    /// kept. Nothing trial-related is prepared here, so those fields stay unset until Initialise
    /// runs.
    /// </summary>
    void Awake()
    {
        instance = this; //<-- store the only instance of 'CourtroomCalculations' in this variable.
    }
    #endregion //<-end of unity functions region

    /// <summary>
    /// This function is used to initialise necessary variabled and set the trial up 
    /// </summary>
    /// <param name="Arguments">An array consisted of all possible arguments that could be brought to court in the trial</param>
    public void Initialise(List<DialogueItemEntity> Arguments, CharacterSheet cSheet)
    {
        // Starts a trial: prepares the prosecutor, clears trial state, rebuilds the best and worst
        // case dictionaries, shuffles the name and title pools, rolls juror morals, and clears
        // every knowledge flag and probability. It must run before the colour, probability and
        // round methods, because they index the dictionaries and juryProbs that it creates. The
        // FinishedCase entry of the app config is read first and passed to the prosecutor.
        string unparsedTutorText = TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "FinishedCase", ":");

        int intTextTmp = -1;

        // int.TryParse writes 0 to intTextTmp when the config value is missing or not a whole
        // number. InitialiseProsecutor therefore receives either the parsed value or 0.
        int.TryParse(unparsedTutorText, out intTextTmp);

        prosecBehaviour.InitialiseProsecutor(intTextTmp);

        // Random.Range with int bounds excludes the upper bound, so every entry of the pool can be
        // picked, each with the same chance.
        SelectedProsecutorName = RandomProsecutorNamesArr[Random.Range(0, RandomProsecutorNamesArr.Length)];

        // An empty entry in the pool means the case's own prosecutor name is used instead.
        if(SelectedProsecutorName == string.Empty || SelectedProsecutorName == "")
        {
            SelectedProsecutorName = cController.currentCaseController.ProsecutorName;
        }

        //Reset All Necessary Values
        ResetVals();
        // ResetVals has just cleared the previous trial's lists, including the used-argument
        // names; that list is then replaced with a new empty one below. The plaintiff is rebuilt
        // with the same fixed constructor values every trial.
        plaintiffEntity = new PlaintiffEntity(5,4,5,4,1,1,1,0,0,0,0,0);

        //Initialise Lists
        usedArgumentUniqueNames = new List<string>();
        // Saved for CalculateJuryEffectColors, which sizes each juror's colour array by this count
        // and walks the arguments up to it. The argument list passed there must therefore hold at
        // least this many entries.
        TotalArgumentCount = Arguments.Count;

        // New dictionaries every trial. CalculateJuryEffectColors inserts one key per argument
        // unique name with Dictionary.Add, which throws on a key already present. Keeping the old
        // dictionaries, or passing two arguments with the same unique name, would fail there.
        argumentWorstCaseTotal = new Dictionary<string, float[]>();
        argumentBestCaseTotal = new Dictionary<string, float[]>();

        // Fisher–Yates shuffles of the name and title pools. The Chinese titles are shuffled only
        // when Chinese is the selected language.
        Shuffle(ref randomName);
        Shuffle(ref TranslationController.instance.juryTitleEN);
        if (TranslationController.selectedLanguage == Language.ch)
            Shuffle(ref TranslationController.instance.juryTitleCH);
        // Rolls new morals for all twelve jurors and assigns their portraits and voice genders,
        // before the knowledge flags are cleared below.
        AssignJuryMorals();

        // juryProbs is created once and then kept across trials. Each entry's juryIndex is how the
        // subset code maps a JuryProbabilities object back to its juror, so it must equal the
        // entry's array position.
        if (juryProbs == null)
        {
            juryProbs = new JuryProbabilities[12];

            for (int i = 0; i < 12; i++)
            {
                juryProbs[i] = new JuryProbabilities();
                juryProbs[i].juryIndex = i;
            }
        }

        // Neither side knows any moral at the start of a trial, and every juror starts with zero
        // cumulative goodwill.
        for (int i = 0; i < 12; i++)
        {
            JuryMorals[i].CareKnownToEnemy = false;
            JuryMorals[i].CareKnownToPlayer = false;

            JuryMorals[i].AuthKnownToEnemy = false;
            JuryMorals[i].AuthKnownToPlayer = false;

            JuryMorals[i].FairnessKnownToEnemy = false;
            JuryMorals[i].FairnessKnownToPlayer = false;

            JuryMorals[i].LoyaltyKnownToEnemy = false;
            JuryMorals[i].LoyaltyKnownToPlayer = false;

            JuryMorals[i].SanctityKnownToEnemy = false;
            JuryMorals[i].SanctityKnownToPlayer = false;

            JuryCumulativeTotalGWs[i] = 0.0f;
        }

        // Zeroes the forecasts so that no label or bar is built from the previous trial's numbers.
        ClearJuryProbabilities();
    }

    /// <summary>
    /// Zeroes the agree probability, convert probability and goodwill range of all twelve entries.
    /// It does nothing when juryProbs has not been created yet.
    /// </summary>
    private void ClearJuryProbabilities()
    {
        if (juryProbs != null)
        {
            for (int i = 0; i < 12; i++)
            {
                juryProbs[i].AgreeProbability = 0.0f;
                juryProbs[i].ConvertProbability = 0.0f;
                juryProbs[i].GoodwillRange = Vector2.zero;
            }
        }
    }

    /// <summary>
    /// Returns both credibilities to 100 and zeroes the side totals, per-juror goodwill arrays and
    /// used-argument records. The juror loop runs only when the array length is non-zero, but then
    /// it always walks indices 0 to 11, so a non-empty array needs at least twelve entries.
    /// </summary>
    private void ResetVals()
    {
        playerCredibility = 100.0f;
        enemyCredibility = 100.0f;

        //Reset Round & Match Values.
        roundTotalEnemyGW.Clear();
        roundTotalPlayerGW.Clear();
        isPlayerStep.Clear();

        if (JuryEndRoundTotalGWs.Length != 0)
        {
            for (int i = 0; i < 12; i++)
            {
                JuryEndRoundTotalGWs[i] = 0.0f;
                JuryCumulativeTotalGWs[i] = 0.0f;
            }
        }

        // These are zeroed here, whereas NewRound starts the minimum at 9999 and the maximum at
        // -9999 so that the first step's values replace them.
        MinEndRoundGW = 0;
        MaxEndRoundGW = 0;
        PlayerEndRoundTotalGW = 0;
        EnemyEndRoundTotalGW = 0;
        EndRoundMaxEffect = 0;
        EndRoundRatio = 0;
        EnemyCumulativeGW = 0;
        PlayerCumulativeGW = 0;

        usedArgumentUniqueNames.Clear();
        usedArgumentCount.Clear();
    }

    /// <summary>
    /// Forecasts, from the player's point of view, how each juror may react to the selected
    /// argument and its variation. A moral the player knows adds an exact goodwill to
    /// ExpectedGoodwill. An unknown moral adds a range, found by evaluating CalculateGoodwill with
    /// the juror moral at -1.3 and at 1.3. Each juror ends with a goodwill range, an agree
    /// probability and a convert probability in juryProbs, which CalculateCumulativeProbabilities
    /// reads.
    /// </summary>
    public void CalculateJuryProbabilities()
    {
        // With no selected argument, every juror's forecast is zeroed in the else branch.
        DialogueItemEntity arg = courtroomArgsUIController.selectedArgEntity;

        if (arg != null)
        {
            ArgumentVariationEntity variationEntity = courtroomArgsUIController.selectedVariationEntity;
            // Variate is applied to tweakedArg, the copy filled by CopyFrom, so the forecast can
            // include the variation without calling Variate on the selected entity itself.
            DialogueItemEntity tweakedArg = new DialogueItemEntity();
            tweakedArg.CopyFrom(arg);

            // The button's variation state, cast to int, is passed as the variation level. DEFAULT
            // means the argument's own moral values are used unchanged.
            if (courtroomArgsUIController.SelectedArgButton.GetComponent<ArgumentVariationStateEntity>().buttonVariationState != VariationState.DEFAULT)
            {
                tweakedArg.Variate(variationEntity, (int)(courtroomArgsUIController.SelectedArgButton.GetComponent<ArgumentVariationStateEntity>().buttonVariationState));
            }
            
            for (int i = 0; i < 12; i++)
            {
                // GWRange collects the spread from unknown morals and ExpectedGoodwill the exact
                // sum from known morals. The two are combined only after all five morals have been
                // processed.
                Vector2 GWRange = Vector2.zero;
                float ExpectedGoodwill = 0.0f;
                //If we do not know the auth of a juror we should create a goodwill range(if argument has a effect on auth)
                if (JuryMorals[i].AuthKnownToPlayer)
                {
                    Debug.Log("Auth known:" + JuryMorals[i]);
                    // Known moral example: Authority 0.5 against an argument value of 2 adds 2 +
                    // 0.5 = 2.5 to the expected goodwill.
                    ExpectedGoodwill += CalculateGoodwill(JuryMorals[i].Authority, tweakedArg.AuthoritySubversion);
                    Debug.Log("Created goodwill:" + ExpectedGoodwill);
                }
                else
                {
                    Vector2 tmpAuth = Vector2.zero;

                    // For an unknown moral, the range ends come from juror values of ±1.3. With an
                    // argument value of 2, CalculateGoodwill(-1.3, 2) = -3.3 and
                    // CalculateGoodwill(1.3, 2) = 3.3, giving (-3.3, 3.3). For -2 the next branch
                    // swaps the inputs so that x still holds -3.3. An argument value of 0 leaves
                    // the range at zero.
                    if(tweakedArg.AuthoritySubversion > 0)
                    {
                        tmpAuth = new Vector2(CalculateGoodwill(-1.3f, tweakedArg.AuthoritySubversion), CalculateGoodwill(1.3f, tweakedArg.AuthoritySubversion));
                    }
                    else if(tweakedArg.AuthoritySubversion < 0)
                    {
                        tmpAuth = new Vector2(CalculateGoodwill(1.3f, tweakedArg.AuthoritySubversion), CalculateGoodwill(-1.3f, tweakedArg.AuthoritySubversion));
                    }

                    GWRange += tmpAuth;
                    Debug.Log("Auth mod vector:" + tmpAuth);
                }

                // Care, Fairness, Loyalty and Sanctity follow the same known-or-range pattern as
                // Authority, each with its own knowledge flag and argument field.
                if (JuryMorals[i].CareKnownToPlayer)
                {
                    Debug.Log("Care Known:" + JuryMorals[i].Care);
                    ExpectedGoodwill += CalculateGoodwill(JuryMorals[i].Care, tweakedArg.CareHarm);
                }
                else
                {
                    Vector2 tmpCare = Vector2.zero;

                    if (tweakedArg.CareHarm > 0)
                    {
                        tmpCare = new Vector2(CalculateGoodwill(-1.3f, tweakedArg.CareHarm), CalculateGoodwill(1.3f, tweakedArg.CareHarm));
                    }
                    else if (tweakedArg.CareHarm < 0)
                    {
                        tmpCare = new Vector2(CalculateGoodwill(1.3f, tweakedArg.CareHarm), CalculateGoodwill(-1.3f, tweakedArg.CareHarm));
                    }
                    
                    GWRange += tmpCare;
                    Debug.Log("Care mod vector:" + tmpCare);
                }

                if (JuryMorals[i].FairnessKnownToPlayer)
                {
                    Debug.Log("Fairness Known:" + JuryMorals[i].Fairness);
                    ExpectedGoodwill += CalculateGoodwill(JuryMorals[i].Fairness, tweakedArg.FairnessCheating);
                }
                else
                {
                    Vector2 tmpFairness = Vector2.zero;

                    if (tweakedArg.FairnessCheating > 0)
                    {
                        tmpFairness = new Vector2(CalculateGoodwill(-1.3f, tweakedArg.FairnessCheating), CalculateGoodwill(1.3f, tweakedArg.FairnessCheating));
                    }
                    else if (tweakedArg.FairnessCheating < 0)
                    {
                        tmpFairness = new Vector2(CalculateGoodwill(1.3f, tweakedArg.FairnessCheating), CalculateGoodwill(-1.3f, tweakedArg.FairnessCheating));
                    }

                    Debug.Log("Fairness mod vector:" + tmpFairness);
                    GWRange += tmpFairness;
                }

                if (JuryMorals[i].LoyaltyKnownToPlayer)
                {
                    Debug.Log("Loyalty Known:" + JuryMorals[i].Loyalty);
                    ExpectedGoodwill += CalculateGoodwill(JuryMorals[i].Loyalty, tweakedArg.LoyaltyBetrayal);
                }
                else
                {
                    Vector2 tmpLoyalty = Vector2.zero;

                    if (tweakedArg.LoyaltyBetrayal > 0)
                    {
                        tmpLoyalty = new Vector2(CalculateGoodwill(-1.3f, tweakedArg.LoyaltyBetrayal), CalculateGoodwill(1.3f, tweakedArg.LoyaltyBetrayal));
                    }
                    else if (tweakedArg.LoyaltyBetrayal < 0)
                    {
                        tmpLoyalty = new Vector2(CalculateGoodwill(1.3f, tweakedArg.LoyaltyBetrayal), CalculateGoodwill(-1.3f, tweakedArg.LoyaltyBetrayal));
                    }

                    GWRange += tmpLoyalty;
                    Debug.Log("Loyalty mod vector:" + tmpLoyalty);
                }

                if (JuryMorals[i].SanctityKnownToPlayer)
                {
                    Debug.Log("Sanctity Known:" + JuryMorals[i].Sanctity);
                    ExpectedGoodwill += CalculateGoodwill(JuryMorals[i].Sanctity, tweakedArg.SanctityDegredation);
                }
                else
                {
                    Vector2 tmpSanctity = Vector2.zero;

                    if (tweakedArg.SanctityDegredation > 0)
                    {
                        tmpSanctity = new Vector2(CalculateGoodwill(-1.3f, tweakedArg.SanctityDegredation), CalculateGoodwill(1.3f, tweakedArg.SanctityDegredation));
                    }
                    else if (tweakedArg.SanctityDegredation < 0)
                    {
                        tmpSanctity = new Vector2(CalculateGoodwill(1.3f, tweakedArg.SanctityDegredation), CalculateGoodwill(-1.3f, tweakedArg.SanctityDegredation));
                    }

                    GWRange += tmpSanctity;
                    Debug.Log("Sanctity mod vector:" + tmpSanctity);
                }

                Debug.Log("Total Known GW For Jury " + i + ": " + ExpectedGoodwill);
                Debug.Log("Range For Jury " + i + ":" + GWRange);
                // Shifts the unknown-moral range by the exact known sum. Example: a known total of
                // 2.5 and an unknown range of (-3.3, 3.3) give (-0.8, 5.8).
                GWRange += new Vector2(ExpectedGoodwill, ExpectedGoodwill);
                Debug.Log("Expected Range For Jury " + i + ":" + GWRange);

                // The same range shifted by what the juror has gathered over the trial; only the
                // convert forecast uses it. GWRange itself stays unshifted for the agree forecast
                // and for the stored range.
                Vector2 cumulativeRange = new Vector2(JuryCumulativeTotalGWs[i] + GWRange.x, JuryCumulativeTotalGWs[i] + GWRange.y);

                //Probability that the juror agrees with the argument
                if (GWRange.y > 0.0f && GWRange.x >= 0.0f)
                {
                    // The agree probability is the share of the range above zero, treating
                    // goodwill as spread evenly across the range. Example: (-0.8, 5.8) gives 5.8 /
                    // (0.8 + 5.8) ≈ 0.88. A range wholly at or above zero with a positive top
                    // gives 1; a top at or below zero gives 0.
                    juryProbs[i].AgreeProbability = 1.0f;
                }
                else if (GWRange.y > 0.0f && GWRange.x < 0.0f)
                {
                    juryProbs[i].AgreeProbability = GWRange.y / (Mathf.Abs(GWRange.x) + GWRange.y);
                }
                else if (GWRange.y <= 0.0f)
                {
                    juryProbs[i].AgreeProbability = 0.0f;
                }

                //Probability that the juror changes side
                if (cumulativeRange.y > 0.0f && cumulativeRange.x >= 0.0f)
                {
                    // The convert probability is the chance that the juror's side flips. A juror
                    // counts as on the player's side only when its cumulative total is above zero,
                    // so a juror at exactly zero is treated as on the other side. When the shifted
                    // range is wholly positive, the result is 0 for a positive juror and 1 for any
                    // other.
                    if (JuryCumulativeTotalGWs[i] > 0.0f)
                        juryProbs[i].ConvertProbability = 0.0f;
                    else
                        juryProbs[i].ConvertProbability = 1.0f;
                }
                else if (cumulativeRange.y > 0.0f && cumulativeRange.x < 0.0f)
                {
                    // When the shifted range straddles zero, the flip chance is the share lying on
                    // the far side. Example: cumulative 2 with range (-4, 1) shifts to (-2, 3);
                    // the juror is positive, so the chance is 1 - 3/5 = 0.4. A juror at -2 with
                    // the same range shifts to (-6, -1) and falls into the branch below.
                    if (JuryCumulativeTotalGWs[i] > 0.0f)
                        juryProbs[i].ConvertProbability = 1.0f - cumulativeRange.y / (Mathf.Abs(cumulativeRange.x) + cumulativeRange.y);
                    else
                        juryProbs[i].ConvertProbability = cumulativeRange.y / (Mathf.Abs(cumulativeRange.x) + cumulativeRange.y);
                }
                else if (cumulativeRange.y <= 0.0f)
                {
                    // When the shifted range is at or below zero, a negative juror stays put (0),
                    // and every other juror flips (1), including one at exactly zero.
                    if (JuryCumulativeTotalGWs[i] < 0.0f)
                        juryProbs[i].ConvertProbability = 0.0f;
                    else
                        juryProbs[i].ConvertProbability = 1.0f;
                }

                // The stored range leaves out the cumulative shift.
                juryProbs[i].GoodwillRange = GWRange;
            }
        }
        else
        {
            for (int i = 0; i < 12; i++)
            {
                juryProbs[i].AgreeProbability = 0.0f;
                juryProbs[i].ConvertProbability = 0.0f;
                juryProbs[i].GoodwillRange = new Vector2(0.0f, 0.0f);
            }
        }
    }

    /// <summary>
    /// This method is called at the beginning of every turn. We need to calculate probabilities based on juror conversion rates and stuff, so we do need to to this so often as we can.
    /// </summary>
    public void CalculateCumulativeProbabilities()
    {
        // Turns the convert probabilities into the chance that the net number of jurors changing
        // side is +1, +2, +3, -1, -2, -3 or 0, where + counts toward the player. Each value sums
        // two kinds of term. ConvertProbability gives exactly n jurors flipping one way with no
        // one else flipping. PlusOne21 gives k+n jurors flipping one way while k others flip back.
        // It reads juryProbs and JuryCumulativeTotalGWs, so CalculateJuryProbabilities must first
        // have run for the same argument.
        if (courtroomArgsUIController.selectedArgEntity != null)
        {
            // skipCount is the number of jurors with no chance of flipping. A PlusOne21 term is
            // evaluated only when at least chosen + other jurors could flip, because otherwise
            // every product in it would be zero. Example: PlusOne21(2, 1, 1) needs three flippers,
            // so it runs while skipCount ≤ 12 - 3 = 9, and each larger pair lowers the limit by
            // two.
            int skipCount = 0;

            //Count juries that have no chance of converting
            for (int i = 0; i < 12; i++)
            {
                if (juryProbs[i].ConvertProbability == 0.0f)
                {
                    skipCount++;
                }
            }

            //Two states +1
            float oneProb = 0.0f;
            //Check possibility for all 1.
            oneProb += ConvertProbability(1, 1);
            //All 1 and remaining is 1
            if (skipCount <= 9)
                oneProb += PlusOne21(2, 1, 1);

            //All 1 and remaining is 2
            if (skipCount <= 7)
                oneProb += PlusOne21(3, 2, 1);

            //All 1 and remaining is 3
            if (skipCount <= 5)
                oneProb += PlusOne21(4, 3, 1);

            //All 1 and remaining is 4
            if (skipCount <= 3)
                oneProb += PlusOne21(5, 4, 1);

            //All 1 and remaining is 5
            if (skipCount <= 1)
                oneProb += PlusOne21(6, 5, 1);

            // The label shows a whole percent after a percent sign, and F0 rounds, so 0.876
            // appears as %88. The terms can be added because each one fixes exactly which jurors
            // flip and in which direction, so no set of flips is counted twice.
            courtroomUIController.OneProb.text = "%" + (oneProb * 100.0f).ToString("F0");

            //Two states +2
            float twoProb = 0.0f;
            //All +2
            twoProb += ConvertProbability(2, 1);

            //2 and remaining is 1
            if (skipCount <= 8)
                twoProb += PlusOne21(3, 1, 1);

            //2 and remaining is 2
            if (skipCount <= 6)
                twoProb += PlusOne21(4, 2, 1);

            //2 and remaining is 3
            if (skipCount <= 4)
                twoProb += PlusOne21(5, 3, 1);

            //2 and remaining is 4
            if (skipCount <= 2)
                twoProb += PlusOne21(6, 4, 1);

            //2 and remaining is 5
            if (skipCount == 0)
                twoProb += PlusOne21(7, 5, 1);

            // For +2 the pairs satisfy chosen = other + 2. PlusOne21(3, 1, 1) needs four flippers
            // and runs while skipCount ≤ 8. The last pair, (7, 5), needs all twelve jurors, hence
            // the skipCount == 0 test.
            courtroomUIController.TwoProb.text = "%" + (twoProb * 100.0f).ToString("F0");

            //All 3
            float threeProb = 0.0f;
            // +3 starts with exactly three flips toward the player. The pairs (4,1) to (7,4) need
            // 5 to 11 flippers, which gives skip limits of 7, 5, 3 and 1.
            threeProb += ConvertProbability(3, 1);

            if (skipCount <= 7)
                threeProb += PlusOne21(4, 1, 1);

            //All 3 and remaining is 2
            if (skipCount <= 5)
                threeProb += PlusOne21(5, 2, 1);

            //All 3 and remaining is 3
            if (skipCount <= 3)
                threeProb += PlusOne21(6, 3, 1);

            //All 3 and remaining is 4
            if (skipCount <= 1)
                threeProb += PlusOne21(7, 4, 1);

            courtroomUIController.ThreeProb.text = "%" + (threeProb * 100.0f).ToString("F0");

            //All -1
            float minusOneProb = 0.0f;
            // The minus values repeat the plus pattern with sign -1, so ConvertProbability and
            // PlusOne21 count flips toward the enemy instead. A juror can only flip that way when
            // its cumulative goodwill is above zero.
            minusOneProb += ConvertProbability(1, -1);

            if (skipCount <= 9)
                minusOneProb += PlusOne21(2, 1, -1);

            //All -1 and remaining is 2
            if (skipCount <= 7)
                minusOneProb += PlusOne21(3, 2, -1);

            //All -1 and remaining is 3
            if (skipCount <= 5)
                minusOneProb += PlusOne21(4, 3, -1);

            //All -1 and remaining is 4
            if (skipCount <= 3)
                minusOneProb += PlusOne21(5, 4, -1);

            //All -1 and remaining is 5
            if (skipCount <= 1)
                minusOneProb += PlusOne21(6, 5, -1);

            courtroomUIController.Minus1Prob.text = "%" + (minusOneProb * 100.0f).ToString("F0");

            //All -2
            float minusTwoProb = 0.0f;
            minusTwoProb += ConvertProbability(2, -1);

            if (skipCount <= 8)
                minusTwoProb += PlusOne21(3, 1, -1);

            //All -2 and remaining is 2
            if (skipCount <= 6)
                minusTwoProb += PlusOne21(4, 2, -1);

            //All -2 and remaining is 3
            if (skipCount <= 4)
                minusTwoProb += PlusOne21(5, 3, -1);

            //All -2 and remaining is 4
            if (skipCount <= 2)
                minusTwoProb += PlusOne21(6, 4, -1);

            //All -2
            if (skipCount == 0)
                minusTwoProb += PlusOne21(7, 5, -1);

            courtroomUIController.Minus2Prob.text = "%" + (minusTwoProb * 100.0f).ToString("F0");

            //All -3
            float minusThreeProb = 0.0f;
            minusThreeProb += ConvertProbability(3, -1);

            if (skipCount <= 7)
                minusThreeProb += PlusOne21(4, 1, -1);

            //All -3
            if (skipCount <= 5)
                minusThreeProb += PlusOne21(5, 2, -1);

            //All -3
            if (skipCount <= 3)
                minusThreeProb += PlusOne21(6, 3, -1);

            //All -3
            if (skipCount <= 1)
                minusThreeProb += PlusOne21(7, 4, -1);

            courtroomUIController.Minus3Prob.text = "%" + (minusThreeProb * 100.0f).ToString("F0");

            // Net zero starts from the chance that no one flips, then adds k jurors flipping each
            // way for k = 1 to 6. PlusOne21(k, k, 1) needs 2k flippers, which gives skip limits of
            // 10, 8, 6, 4, 2 and 0.
            float zeroProb = ProbabilityZero();

            //All 0
            if (skipCount <= 10)
                zeroProb += PlusOne21(1, 1, 1);

            //All 0 and remaining is 2
            if (skipCount <= 8)
                zeroProb += PlusOne21(2, 2, 1);

            //All 0 and remaining is 3
            if (skipCount <= 6)
                zeroProb += PlusOne21(3, 3, 1);

            //All 0 and remaining is 4
            if (skipCount <= 4)
                zeroProb += PlusOne21(4, 4, 1);

            //All 0 and remaining is 5
            if (skipCount <= 2)
                zeroProb += PlusOne21(5, 5, 1);

            //All 0
            if (skipCount == 0)
                zeroProb += PlusOne21(6, 6, 1);

            courtroomUIController.ZeroProb.text = "%" + (zeroProb * 100.0f).ToString("F0");
        }
        else
        {
            // Without a selected argument all seven labels read %0, because concatenating the
            // float 0 produces the text 0.
            courtroomUIController.OneProb.text = "%" + 0.0f;
            courtroomUIController.TwoProb.text = "%" + 0.0f;
            courtroomUIController.ThreeProb.text = "%" + 0.0f;
            courtroomUIController.Minus1Prob.text = "%" + 0.0f;
            courtroomUIController.Minus2Prob.text = "%" + 0.0f;
            courtroomUIController.Minus3Prob.text = "%" + 0.0f;
            courtroomUIController.ZeroProb.text = "%" + 0.0f;
        }
    }

    /// <summary>
    /// The selected argument's goodness over this turn for the jury is computed here and a sentiment text is returned depending on how many juries were for or against it.
    /// </summary>
    /// <returns>An empty string if there is no additional outcome, the output string is the outcome of the current turn otherwise.</returns>
    public string RoundGoodwillCountsBySign()
    {
        // Counts jurors whose latest goodwill is below or above zero; jurors at exactly zero are
        // counted in neither. JuryCurrentGWs stores positive as the player's side, so plusCount
        // means jurors leaning to the player. The two counts then select a text from
        // generalSentimentEN, translated by GetTranslatedSentiment.
        int minusCount = 0;
        int plusCount = 0;
        foreach (float roundGW in JuryCurrentGWs)
        {
            if (roundGW < 0)
                minusCount++;
            else if (roundGW > 0)
                plusCount++;
        }

        string outcome = string.Empty;

        // Buckets first on the plus count (12, 7-11, 3-6, 1-2, 0) and then on the minus count. The
        // two counts add up to at most 12, so every possible pair reaches one branch. Random.Range
        // with ints excludes its upper bound, so Range(1, 4) picks text 1, 2 or 3. Example: 8 plus
        // and 4 minus land in 7-11 and 3-6, giving one of texts 1 to 3.
        if (plusCount == 12)
            outcome = cController.GetTranslatedSentiment(cController.generalSentimentEN[0]);
        else if (plusCount >= 7 && plusCount <= 11)
        {
            if (minusCount >= 3 && minusCount <= 6)
            {
                int sentimentRandomizer = UnityEngine.Random.Range(1, 4);
                outcome = cController.GetTranslatedSentiment(cController.generalSentimentEN[sentimentRandomizer]);
            }
            else if (minusCount >= 1 && minusCount <= 2)
            {
                // Range(27, 29) picks text 27 or 28 for 7-11 plus with 1-2 minus.
                int sentimentRandomizer = UnityEngine.Random.Range(27, 29);
                outcome = cController.GetTranslatedSentiment(cController.generalSentimentEN[sentimentRandomizer]);
            }
            else if (minusCount == 0)
                outcome = cController.GetTranslatedSentiment(cController.generalSentimentEN[4]);
        }
        else if (plusCount >= 3 && plusCount <= 6)
        {
            if (minusCount >= 7 && minusCount <= 11)
            {
                // For 3-6 plus, 7-11 minus picks texts 5 to 7, 3-6 minus picks 8 to 10, 1-2 minus
                // picks 11 to 13, and no minus gives 14.
                int sentimentRandomizer = UnityEngine.Random.Range(5, 8);
                outcome = cController.GetTranslatedSentiment(cController.generalSentimentEN[sentimentRandomizer]);
            }
            else if (minusCount >= 3 && minusCount <= 6)
            {
                int sentimentRandomizer = UnityEngine.Random.Range(8, 11);
                outcome = cController.GetTranslatedSentiment(cController.generalSentimentEN[sentimentRandomizer]);
            }
            else if (minusCount >= 1 && minusCount <= 2)
            {
                int sentimentRandomizer = UnityEngine.Random.Range(11, 14);
                outcome = cController.GetTranslatedSentiment(cController.generalSentimentEN[sentimentRandomizer]);
            }
            else if (minusCount == 0)
                outcome = cController.GetTranslatedSentiment(cController.generalSentimentEN[14]);
        }
        else if (plusCount >= 1 && plusCount <= 2)
        {
            // For 1-2 plus, 7-11 minus gives text 15, 3-6 minus picks 16 to 18, 1-2 minus picks 19
            // or 20, and no minus gives 21.
            if (minusCount >= 7 && minusCount <= 11)
                outcome = cController.GetTranslatedSentiment(cController.generalSentimentEN[15]);
            else if (minusCount >= 3 && minusCount <= 6)
            {
                int sentimentRandomizer = UnityEngine.Random.Range(16, 19);
                outcome = cController.GetTranslatedSentiment(cController.generalSentimentEN[sentimentRandomizer]);
            }
            else if (minusCount >= 1 && minusCount <= 2)
            {
                int sentimentRandomizer = UnityEngine.Random.Range(19, 21);
                outcome = cController.GetTranslatedSentiment(cController.generalSentimentEN[sentimentRandomizer]);
            }
            else if (minusCount == 0)
                outcome = cController.GetTranslatedSentiment(cController.generalSentimentEN[21]);
        }
        else if (plusCount == 0)
        {
            // With no juror positive, the minus count alone selects texts 22 to 26. Text 26 covers
            // the case where every juror's goodwill is exactly zero.
            if (minusCount == 12)
                outcome = cController.GetTranslatedSentiment(cController.generalSentimentEN[22]);
            else if (minusCount >= 7 && minusCount <= 11)
                outcome = cController.GetTranslatedSentiment(cController.generalSentimentEN[23]);
            else if (minusCount >= 3 && minusCount <= 6)
                outcome = cController.GetTranslatedSentiment(cController.generalSentimentEN[24]);
            else if (minusCount >= 1 && minusCount <= 2)
                outcome = cController.GetTranslatedSentiment(cController.generalSentimentEN[25]);
            else if (minusCount == 0)
                outcome = cController.GetTranslatedSentiment(cController.generalSentimentEN[26]);
        }

        return outcome;
    }

    /// <summary>
    /// This function calculates valence of the argument: when an argument has some interesting valences we need to post some interesting strings.
    /// </summary>
    /// <returns>Text of the outcome</returns>

    public string CalculateValence()
    {
        // Builds a short text about the strongest moral reactions the player can see. It scans
        // every juror and moral, but only where the player knows that moral, and keeps the moral
        // with the single largest positive part and the one with the most negative part. It then
        // counts how many jurors with that moral known share each sign, and maps moral index and
        // count to valence texts. Moral indices are 0 Authority, 1 Care, 2 Sanctity, 3 Fairness, 4
        // Loyalty.
        string outCome = string.Empty;

        // -1 means no moral was found for that sign. The ±999 starting values are beaten by any
        // real per-moral goodwill of the matching sign.
        int mostPossitiveGW = -1;
        int mostNegativeGW = -1;
        float mostMostPositiveValue = -999.0f;
        float mostMostNegativeValue = 999.0f;

        for (int moralIndex = 0; moralIndex < 5; moralIndex++)
        {
            for (int i = 0; i < 12; i++)
            {
                // The same positive and negative update repeats for each moral. A later moral
                // replaces the pick only with a strictly larger or smaller value, so ties keep the
                // earlier moral: Care at 3.0 beats a later Fairness at 3.0.
                if (moralIndex == 0)
                {
                    if (JuryCurrentAuths[i] > 0.0f && JuryMorals[i].AuthKnownToPlayer)
                    {
                        if (mostMostPositiveValue < JuryCurrentAuths[i])
                        {
                            mostMostPositiveValue = JuryCurrentAuths[i];
                            mostPossitiveGW = 0;
                        }
                    }
                    else if (JuryCurrentAuths[i] < 0.0f && JuryMorals[i].AuthKnownToPlayer)
                    {
                        if (mostMostNegativeValue > JuryCurrentAuths[i])
                        {
                            mostMostNegativeValue = JuryCurrentAuths[i];
                            mostNegativeGW = 0;
                        }
                    }
                }
                else if (moralIndex == 1)
                {
                    if (JuryCurrentCares[i] > 0.0f && JuryMorals[i].CareKnownToPlayer == true)
                    {
                        if (mostMostPositiveValue < JuryCurrentCares[i])
                        {
                            mostMostPositiveValue = JuryCurrentCares[i];
                            mostPossitiveGW = 1;
                        }
                    }
                    else if (JuryCurrentCares[i] < 0.0f && JuryMorals[i].CareKnownToPlayer == true)
                    {
                        if (mostMostNegativeValue > JuryCurrentCares[i])
                        {
                            mostMostNegativeValue = JuryCurrentCares[i];
                            mostNegativeGW = 1;
                        }
                    }
                }
                else if (moralIndex == 2)
                {
                    if (JuryCurrentSanctities[i] > 0.0f && JuryMorals[i].SanctityKnownToPlayer)
                    {
                        if (mostMostPositiveValue < JuryCurrentSanctities[i])
                        {
                            mostMostPositiveValue = JuryCurrentSanctities[i];
                            mostPossitiveGW = 2;
                        }
                    }
                    else if (JuryCurrentSanctities[i] < 0.0f && JuryMorals[i].SanctityKnownToPlayer)
                    {
                        if (mostMostNegativeValue > JuryCurrentSanctities[i])
                        {
                            mostMostNegativeValue = JuryCurrentSanctities[i];
                            mostNegativeGW = 2;
                        }
                    }
                }
                else if (moralIndex == 3)
                {
                    if (JuryCurrentFairness[i] > 0.0f && JuryMorals[i].FairnessKnownToPlayer)
                    {
                        if (mostMostPositiveValue < JuryCurrentFairness[i])
                        {
                            mostMostPositiveValue = JuryCurrentFairness[i];
                            mostPossitiveGW = 3;
                        }
                    }
                    else if (JuryCurrentFairness[i] < 0.0f && JuryMorals[i].FairnessKnownToPlayer)
                    {
                        if (mostMostNegativeValue > JuryCurrentFairness[i])
                        {
                            mostMostNegativeValue = JuryCurrentFairness[i];
                            mostNegativeGW = 3;
                        }
                    }
                }
                else if (moralIndex == 4)
                {
                    if (JuryCurrentLoyalties[i] > 0.0f && JuryMorals[i].LoyaltyKnownToPlayer)
                    {
                        if (mostMostPositiveValue < JuryCurrentLoyalties[i])
                        {
                            mostMostPositiveValue = JuryCurrentLoyalties[i];
                            mostPossitiveGW = 4;
                        }
                    }
                    else if (JuryCurrentLoyalties[i] < 0.0f && JuryMorals[i].LoyaltyKnownToPlayer)
                    {
                        if (mostMostNegativeValue > JuryCurrentLoyalties[i])
                        {
                            mostMostNegativeValue = JuryCurrentLoyalties[i];
                            mostNegativeGW = 4;
                        }
                    }
                }
            }
        }

        // tmpPosGW and tmpNegGW point at the arrays for the picked morals. They stay null when
        // nothing was picked, and the counting loop reads them only after checking that the pick
        // is not -1.
        float[] tmpPosGW = null;
        float[] tmpNegGW = null;

        if (mostPossitiveGW == 0)
        {
            tmpPosGW = JuryCurrentAuths;
        }
        else if (mostPossitiveGW == 1)
        {
            tmpPosGW = JuryCurrentCares;
        }
        else if (mostPossitiveGW == 2)
        {
            tmpPosGW = JuryCurrentSanctities;
        }
        else if (mostPossitiveGW == 3)
        {
            tmpPosGW = JuryCurrentFairness;
        }
        else if (mostPossitiveGW == 4)
        {
            tmpPosGW = JuryCurrentLoyalties;
        }

        if (mostNegativeGW == 0)
        {
            tmpNegGW = JuryCurrentAuths;

        }
        else if (mostNegativeGW == 1)
        {
            tmpNegGW = JuryCurrentCares;
        }
        else if (mostNegativeGW == 2)
        {
            tmpNegGW = JuryCurrentSanctities;
        }
        else if (mostNegativeGW == 3)
        {
            tmpNegGW = JuryCurrentFairness;
        }
        else if (mostNegativeGW == 4)
        {
            tmpNegGW = JuryCurrentLoyalties;
        }

        //Counting Part
        int mostPositiveGWEarnedPeople = 0;
        int mostNegativeGWEarnedPeople = 0;

        // Counts jurors for the picked morals, again only where the player knows that moral.
        // Example: if Care was picked as most positive and four jurors with known Care have a
        // positive Care part, mostPositiveGWEarnedPeople becomes 4.
        for (int i = 0; i < 12; i++)
        {
            if (mostPossitiveGW != -1)
            {
                if (tmpPosGW[i] > 0.0f)
                {
                    if (mostPossitiveGW == 0 && JuryMorals[i].AuthKnownToPlayer)
                    {
                        mostPositiveGWEarnedPeople++;
                    }
                    else if (mostPossitiveGW == 1 && JuryMorals[i].CareKnownToPlayer)
                    {
                        mostPositiveGWEarnedPeople++;
                    }
                    else if (mostPossitiveGW == 2 && JuryMorals[i].SanctityKnownToPlayer)
                    {
                        mostPositiveGWEarnedPeople++;
                    }
                    else if (mostPossitiveGW == 3 && JuryMorals[i].FairnessKnownToPlayer)
                    {
                        mostPositiveGWEarnedPeople++;
                    }
                    else if (mostPossitiveGW == 4 && JuryMorals[i].LoyaltyKnownToPlayer)
                    {
                        mostPositiveGWEarnedPeople++;
                    }
                }
            }

            if (mostNegativeGW != -1)
            {
                if (tmpNegGW[i] < 0.0f)
                {
                    if (mostNegativeGW == 0 && JuryMorals[i].AuthKnownToPlayer)
                    {
                        mostNegativeGWEarnedPeople++;
                    }
                    else if (mostNegativeGW == 1 && JuryMorals[i].CareKnownToPlayer)
                    {
                        mostNegativeGWEarnedPeople++;
                    }
                    else if (mostNegativeGW == 2 && JuryMorals[i].SanctityKnownToPlayer)
                    {
                        mostNegativeGWEarnedPeople++;
                    }
                    else if (mostNegativeGW == 3 && JuryMorals[i].FairnessKnownToPlayer)
                    {
                        mostNegativeGWEarnedPeople++;
                    }
                    else if (mostNegativeGW == 4 && JuryMorals[i].LoyaltyKnownToPlayer)
                    {
                        mostNegativeGWEarnedPeople++;
                    }
                }
            }
        }

        // When the same moral is both the strongest positive and the strongest negative, a single
        // neutral text replaces the pair.
        if (mostNegativeGW == mostPossitiveGW && mostNegativeGW != -1)
        {
            outCome = GetNeutralValence(mostPossitiveGW, mostNegativeGWEarnedPeople, mostPositiveGWEarnedPeople);
        }
        else
        {
            // Otherwise each side yields its own text, which is empty when no moral was picked or
            // the count is outside its bands. When both texts exist they are joined by a
            // connector, with the side that reached more jurors first and ties favouring the
            // positive side.
            string posValence = GetPositiveValence(mostPossitiveGW, mostPositiveGWEarnedPeople);
            string negValence = GetNegativeValence(mostNegativeGW, mostNegativeGWEarnedPeople);

            if (posValence != string.Empty && negValence != string.Empty)
            {
                string[] valences = null;
                if (TranslationController.selectedLanguage == Language.en)
                {
                    valences = cController.valenceTextsEN;
                }
                else if (TranslationController.selectedLanguage == Language.ch) 
                {
                    valences = cController.valenceTextsCH;
                }

                // Random.Range(50, 54) excludes 54, so connector texts 50, 51, 52 and 53 can be
                // picked.
                int joinerIndex = Random.Range(50, 54);

                if (mostPositiveGWEarnedPeople >= mostNegativeGWEarnedPeople)
                    outCome = posValence + valences[joinerIndex] + "," + negValence;
                else
                    outCome = negValence + valences[joinerIndex] + "," + posValence;
            }
            else if (posValence != string.Empty)
            {
                outCome = posValence;
            }
            else if (negValence != string.Empty)
            {
                outCome = negValence;
            }
        }

        return outCome;
    }

    /// <summary>
    /// Picks a neutral text only when both counts are in the 1-3 band (texts 0 to 4) or both are in
    /// the 4-6 band (texts 5 to 9). Any other pairing, such as 2 negative and 5 positive, returns
    /// an empty string. Within each band of five the order is Care, Fairness, Authority, Loyalty,
    /// Sanctity, that is moral indices 1, 3, 0, 4, 2.
    /// </summary>
    private string GetNeutralValence(int mostPlusGWEarnedByIndex, int minusGWPeopleCount, int plusGWPeopleCount)
    {
        string outCome = string.Empty;
        string[] valences = null;
        // The text table follows the selected language; English and Chinese texts sit in separate
        // arrays on the case controller.
        if (TranslationController.selectedLanguage == Language.en)
        {
            valences = cController.valenceTextsEN;
        }
        else if (TranslationController.selectedLanguage == Language.ch)
        {
            valences = cController.valenceTextsCH;
        }

        if (minusGWPeopleCount >= 1 && minusGWPeopleCount <= 3 && plusGWPeopleCount >= 1 && plusGWPeopleCount <= 3)
        {
            if (mostPlusGWEarnedByIndex == 1)
            {
                outCome = valences[0];
            }
            else if (mostPlusGWEarnedByIndex == 3)
            {
                outCome = valences[1];
            }
            else if (mostPlusGWEarnedByIndex == 0)
            {
                outCome = valences[2];
            }
            else if (mostPlusGWEarnedByIndex == 4)
            {
                outCome = valences[3];
            }
            else if (mostPlusGWEarnedByIndex == 2)
            {
                outCome = valences[4];
            }
        }
        else if (minusGWPeopleCount >= 4 && minusGWPeopleCount <= 6 && plusGWPeopleCount >= 4 && plusGWPeopleCount <= 6)
        {
            if (mostPlusGWEarnedByIndex == 1)
            {
                outCome = valences[5];
            }
            else if (mostPlusGWEarnedByIndex == 3)
            {
                outCome = valences[6];
            }
            else if (mostPlusGWEarnedByIndex == 0)
            {
                outCome = valences[7];
            }
            else if (mostPlusGWEarnedByIndex == 4)
            {
                outCome = valences[8];
            }
            else if (mostPlusGWEarnedByIndex == 2)
            {
                outCome = valences[9];
            }
        }

        return outCome;
    }

    /// <summary>
    /// Maps the count of jurors with negative goodwill into the bands 1-3, 4-6, 7-9 and 10-12,
    /// which use texts 10-14, 15-19, 20-24 and 25-29. Each band follows the order Care, Fairness,
    /// Authority, Loyalty, Sanctity. A count of 0 or a moral index of -1 returns an empty string.
    /// Example: Loyalty (index 4) with 8 jurors gives text 23.
    /// </summary>
    private string GetNegativeValence(int mostMinusGWEarnedByIndex, int minusGWPeopleCount)
    {
        string outCome = string.Empty;
        string[] valences = null;
        if (TranslationController.selectedLanguage == Language.en)
        {
            valences = cController.valenceTextsEN;
        }
        else if (TranslationController.selectedLanguage == Language.ch)
        {
            valences = cController.valenceTextsCH;
        }

        if (minusGWPeopleCount >= 1 && minusGWPeopleCount <= 3)
        {
            if (mostMinusGWEarnedByIndex == 1)
            {
                outCome = valences[10];
            }
            else if (mostMinusGWEarnedByIndex == 3)
            {
                outCome = valences[11];
            }
            else if (mostMinusGWEarnedByIndex == 0)
            {
                outCome = valences[12];
            }
            else if (mostMinusGWEarnedByIndex == 4)
            {
                outCome = valences[13];
            }
            else if (mostMinusGWEarnedByIndex == 2)
            {
                outCome = valences[14];
            }
        }
        else if (minusGWPeopleCount >= 4 && minusGWPeopleCount <= 6)
        {
            if (mostMinusGWEarnedByIndex == 1)
            {
                outCome = valences[15];
            }
            else if (mostMinusGWEarnedByIndex == 3)
            {
                outCome = valences[16];
            }
            else if (mostMinusGWEarnedByIndex == 0)
            {
                outCome = valences[17];
            }
            else if (mostMinusGWEarnedByIndex == 4)
            {
                outCome = valences[18];
            }
            else if (mostMinusGWEarnedByIndex == 2)
            {
                outCome = valences[19];
            }
        }
        else if (minusGWPeopleCount >= 7 && minusGWPeopleCount <= 9)
        {
            if (mostMinusGWEarnedByIndex == 1)
            {
                outCome = valences[20];
            }
            else if (mostMinusGWEarnedByIndex == 3)
            {
                outCome = valences[21];
            }
            else if (mostMinusGWEarnedByIndex == 0)
            {
                outCome = valences[22];
            }
            else if (mostMinusGWEarnedByIndex == 4)
            {
                outCome = valences[23];
            }
            else if (mostMinusGWEarnedByIndex == 2)
            {
                outCome = valences[24];
            }
        }
        else if (minusGWPeopleCount >= 10 && minusGWPeopleCount <= 12)
        {
            if (mostMinusGWEarnedByIndex == 1)
            {
                outCome = valences[25];
            }
            else if (mostMinusGWEarnedByIndex == 3)
            {
                outCome = valences[26];
            }
            else if (mostMinusGWEarnedByIndex == 0)
            {
                outCome = valences[27];
            }
            else if (mostMinusGWEarnedByIndex == 4)
            {
                outCome = valences[28];
            }
            else if (mostMinusGWEarnedByIndex == 2)
            {
                outCome = valences[29];
            }
        }

        return outCome;
    }

    /// <summary>
    /// Same banding as the negative texts, but starting at index 30: 1-3 jurors use 30-34, 4-6 use
    /// 35-39, 7-9 use 40-44 and 10-12 use 45-49. A count of 0 gives an empty string. Example:
    /// Authority (index 0) with 2 jurors gives text 32.
    /// </summary>
    private string GetPositiveValence(int mostPlusGWEarnedByIndex, int plusGWPeopleCount)
    {
        string outCome = string.Empty;
        string[] valences = null;
        if (TranslationController.selectedLanguage == Language.en)
        {
            valences = cController.valenceTextsEN;
        }
        else if (TranslationController.selectedLanguage == Language.ch)
        {
            valences = cController.valenceTextsCH;
        }

        if (plusGWPeopleCount >= 1 && plusGWPeopleCount <= 3)
        {
            if (mostPlusGWEarnedByIndex == 1)
            {
                outCome = valences[30];
            }
            else if (mostPlusGWEarnedByIndex == 3)
            {
                outCome = valences[31];
            }
            else if (mostPlusGWEarnedByIndex == 0)
            {
                outCome = valences[32];
            }
            else if (mostPlusGWEarnedByIndex == 4)
            {
                outCome = valences[33];
            }
            else if (mostPlusGWEarnedByIndex == 2)
            {
                outCome = valences[34];
            }
        }
        else if (plusGWPeopleCount >= 4 && plusGWPeopleCount <= 6)
        {
            if (mostPlusGWEarnedByIndex == 1)
            {
                outCome = valences[35];
            }
            else if (mostPlusGWEarnedByIndex == 3)
            {
                outCome = valences[36];
            }
            else if (mostPlusGWEarnedByIndex == 0)
            {
                outCome = valences[37];
            }
            else if (mostPlusGWEarnedByIndex == 4)
            {
                outCome = valences[38];
            }
            else if (mostPlusGWEarnedByIndex == 2)
            {
                outCome = valences[39];
            }
        }
        else if (plusGWPeopleCount >= 7 && plusGWPeopleCount <= 9)
        {
            if (mostPlusGWEarnedByIndex == 1)
            {
                outCome = valences[40];
            }
            else if (mostPlusGWEarnedByIndex == 3)
            {
                outCome = valences[41];
            }
            else if (mostPlusGWEarnedByIndex == 0)
            {
                outCome = valences[42];
            }
            else if (mostPlusGWEarnedByIndex == 4)
            {
                outCome = valences[43];
            }
            else if (mostPlusGWEarnedByIndex == 2)
            {
                outCome = valences[44];
            }
        }
        else if (plusGWPeopleCount >= 10 && plusGWPeopleCount <= 12)
        {
            if (mostPlusGWEarnedByIndex == 1)
            {
                outCome = valences[45];
            }
            else if (mostPlusGWEarnedByIndex == 3)
            {
                outCome = valences[46];
            }
            else if (mostPlusGWEarnedByIndex == 0)
            {
                outCome = valences[47];
            }
            else if (mostPlusGWEarnedByIndex == 4)
            {
                outCome = valences[48];
            }
            else if (mostPlusGWEarnedByIndex == 2)
            {
                outCome = valences[49];
            }
        }

        return outCome;
    }

    /// <summary>
    /// The chance that no juror flips, treating jurors as independent: the product of 1 - convert
    /// probability over all twelve. Example: every juror at 0.1 gives 0.9^12 ≈ 0.28. One juror
    /// certain to flip makes the result 0.
    /// </summary>
    public float ProbabilityZero()
    {
        float joinedProb = 1.0f;
        for (int i = 0; i < 12; i++)
            joinedProb *= (1 - juryProbs[i].ConvertProbability);

        return joinedProb;
    }

    /// <summary>
    /// The chance that exactly count jurors flip toward the side given by sign while all others
    /// keep their side. For every subset of count jurors, it multiplies the members' convert
    /// probabilities by the non-members' 1 - convert probabilities, then sums over the subsets. A
    /// member counts only if it currently leans the other way: below zero for sign &gt; 0, above
    /// zero for sign &lt; 0. Otherwise that subset contributes 0, so a juror at exactly zero never
    /// counts as flipping here.
    /// </summary>
    public float ConvertProbability(int count, int sign)
    {

        // Each call walks all 4095 non-empty bit patterns of the twelve jurors and keeps those
        // with exactly count bits set; for count 2 that leaves 66 subsets.
        List<List<JuryProbabilities>> subsets = ItemCombinations(juryProbs.ToList(), count, count);

        float result = 0.0f;

        foreach (List<JuryProbabilities> juryList in subsets)
        {
            float subProb = 1.0f;

            for (int i = 0; i < 12; i++)
            {
                // Membership is found by juryIndex, so each juryProbs entry must carry its own
                // position as juryIndex.
                JuryProbabilities tmp = juryList.Find(x => x.juryIndex == i);

                if (sign > 0)
                {
                    if (tmp != null)
                    {
                        if (JuryCumulativeTotalGWs[i] < 0.0f)
                        {
                            subProb *= juryProbs[i].ConvertProbability;
                        }
                        else
                        {
                            subProb *= 0.0f;
                            // A subset containing a member already on the target side is
                            // impossible, so the loop stops early with the product at zero.
                            break;
                        }
                    }
                    else
                        subProb *= (1.0f - juryProbs[i].ConvertProbability);
                }
                else if (sign < 0)
                {
                    if (tmp != null)
                    {
                        if (JuryCumulativeTotalGWs[i] > 0.0f)
                        {
                            subProb *= juryProbs[i].ConvertProbability;
                        }
                        else
                        {
                            subProb *= 0.0f;
                            break;
                        }
                    }
                    else
                        subProb *= (1.0f - juryProbs[i].ConvertProbability);
                }
            }

            // Example: sign 1, count 1, and only juror 3 can flip (cumulative -1, probability
            // 0.5). The subset {3} gives 0.5 × 1 for the other eleven jurors, every other
            // single-juror subset gives 0, and the result is 0.5.
            result += subProb;

        }

        return result;
    }

    /// <summary>
    /// The chance that exactly choosenCount jurors flip toward the sign's side while otherCount
    /// different jurors flip away from it and everyone else holds. Outer subsets with a member
    /// already on the target side are skipped. For each remaining outer subset, inner subsets of
    /// otherCount are drawn from the other jurors, skipping any with a member already on the
    /// opposite side. Each surviving pair's product is added to the result.
    /// </summary>
    public float PlusOne21(int choosenCount, int otherCount, int sign)
    {
        List<JuryProbabilities> juryList_1 = juryProbs.ToList();
        List<List<JuryProbabilities>> subsets = ItemCombinations(juryList_1, choosenCount, choosenCount);
        int narracom = 0;

        float combinedProb = 0.0f;
        float subProb = 1.0f;

        foreach (List<JuryProbabilities> juryList in subsets)
        {
            bool successDetector = false;

            for (int i = 0; i < juryList.Count; i++)
            {
                int tmpIndex = juryList[i].juryIndex;

                // Rejects the outer subset when one member already leans toward the target side. A
                // member at exactly zero cumulative goodwill is not rejected.
                if (JuryCumulativeTotalGWs[tmpIndex] > 0.0f && sign > 0 || JuryCumulativeTotalGWs[tmpIndex] < 0.0f && sign < 0)
                {
                    successDetector = true;
                    break;
                }
            }

            if (!successDetector)
            {
                // The inner subset is drawn only from jurors outside the outer one, so no juror is
                // counted as flipping both ways.
                List<JuryProbabilities> skippableJuryList = new List<JuryProbabilities>();

                foreach (JuryProbabilities juryProb in juryList_1)
                {
                    //If not contain by the prior combination, then it is another one we count (soon).
                    if (!juryList.Contains(juryProb))
                    {
                        skippableJuryList.Add(juryProb);
                    }
                }

                List<List<JuryProbabilities>> otherSubsets = ItemCombinations(skippableJuryList, otherCount, otherCount);

                foreach (List<JuryProbabilities> otherList in otherSubsets)
                {
                    successDetector = false;

                    for (int i = 0; i < otherList.Count; i++)
                    {
                        int tmpIndex = otherList[i].juryIndex;
                        // Rejects the inner subset when one member already leans toward the
                        // opposite side, since that member could not flip away from the target.
                        if (JuryCumulativeTotalGWs[tmpIndex] < 0.0f && sign > 0 || JuryCumulativeTotalGWs[tmpIndex] > 0.0f && sign < 0)
                        {
                            successDetector = true;
                            break;
                        }
                    }

                    if (!successDetector)
                    {
                        subProb = 1.0f;

                        for (int i = 0; i < 12; i++)
                        {
                            JuryProbabilities tmp = juryList.Find(x => x.juryIndex == i);
                            JuryProbabilities tmp2 = otherList.Find(x => x.juryIndex == i);

                            // Outer members multiply in their convert probability when they lean
                            // away from the target side. Inner members multiply in theirs when
                            // they lean toward it. A member at exactly zero leaves the product
                            // unchanged, and non-members multiply in 1 - convert probability.
                            if(tmp != null)
                            {
                                if((JuryCumulativeTotalGWs[i] < 0.0f && sign > 0) || (JuryCumulativeTotalGWs[i] > 0.0f && sign < 0))
                                {
                                    subProb *= juryProbs[i].ConvertProbability;
                                }
                                else
                                if ((JuryCumulativeTotalGWs[i] > 0.0f && sign > 0) || (JuryCumulativeTotalGWs[i] < 0.0f && sign < 0))
                                {
                                    subProb *= 0.0f;
                                }
                            }else if(tmp2 != null)
                            {
                                if ((JuryCumulativeTotalGWs[i] < 0.0f && sign > 0) || (JuryCumulativeTotalGWs[i] > 0.0f && sign < 0))
                                {
                                    subProb *= 0.0f;
                                }
                                else
                                if ((JuryCumulativeTotalGWs[i] > 0.0f && sign > 0) || (JuryCumulativeTotalGWs[i] < 0.0f && sign < 0))
                                {
                                    subProb *= juryProbs[i].ConvertProbability;
                                }
                            }
                            else
                            {
                                subProb *= (1.0f - juryProbs[i].ConvertProbability);
                            }

                            if (subProb == 0.0f)
                                break; //We wont need calculations if probability is zero
                        }

                        // Example with sign 1: jurors 0 and 1 sit at -1 with probability 0.5,
                        // juror 2 at +1 with probability 0.2, and all others at +1 with
                        // probability 0. Only the outer subset {0,1} survives, and the inner
                        // subset {2} gives 0.5 × 0.5 × 0.2 = 0.05. Every other inner subset gives
                        // 0, so PlusOne21(2, 1, 1) returns 0.05.
                        combinedProb += subProb;
                        narracom++;
                    }
                }
            }
        }

        return combinedProb;
    }

    #region [CombinationCalculations (We Need Those For Probability Calculations)]
    /// <summary>
    /// Generates every combination of the input list whose item count lies between the given bounds.
    /// </summary>
    public static List<List<T>> ItemCombinations<T>(List<T> inputList, int minimumItems = 1, int maximumItems = int.MaxValue)
    {
        // This just gives us a count of how many subsets we'll get (without the empty set) - no point in letting it have to resize the list as we add items to it
        int totalSubSetCount = (int)System.Math.Pow(2, inputList.Count) - 1;
        // Capacity is reserved for every subset, even when the size filter keeps far fewer. Bit i
        // of the pattern stands for item i, so every item index must fit in an int's bits; here
        // the lists hold at most twelve jurors, giving 4095 patterns.
        List<List<T>> subSetList = new List<List<T>>(totalSubSetCount + 1);
        if (minimumItems == 0)
            subSetList.Add(new List<T>()); // we start from 1 instead of 0, add the empty set first

        // When the bounds admit every size, no bit counting is needed and every pattern from 1 to
        // 2^n - 1 becomes a list. Otherwise a pattern is kept only if its set-bit count lies
        // within the bounds, inclusive at both ends.
        if (minimumItems <= 1 && maximumItems >= inputList.Count)
        {
            for (int bitPattern = 1; bitPattern <= totalSubSetCount; bitPattern++)
                subSetList.Add(GenerateCombination(inputList, bitPattern));
        }
        else
        {
            // This is the same outer loop, but we check the min and max ranges by counting the bits in the bit pattern each iteration
            for (int bitPattern = 1; bitPattern <= totalSubSetCount; bitPattern++)
            {
                int bitCount = CountBits(bitPattern);
                if (bitCount >= minimumItems && bitCount <= maximumItems)
                    subSetList.Add(GenerateCombination(inputList, bitPattern));
            }
        }
        // Subsets come out in increasing bit-pattern order, and each keeps the input order of its
        // items. Example: inputs [a, b, c] with both bounds at 2 give [a, b], [a, c] and [b, c],
        // from patterns 3, 5 and 6.
        return subSetList;
    }

    /// <summary>
    /// This method will generate a List that is the combination of the items
    /// in the inputList based on the bits that are set in the bitPattern 
    /// parameter.
    /// </summary>
    private static List<T> GenerateCombination<T>(List<T> inputList, int bitPattern)
    {
        // Example: bitPattern 5 is binary 101, so items 0 and 2 are copied.
        List<T> returnList = new List<T>(inputList.Count);
        for (int i = 0; i < inputList.Count; i++)
        {
            if (((bitPattern >> i) & 1) == 1)
                returnList.Add(inputList[i]);
        }
        return returnList;
    }

    private static int CountBits(int bitPattern)
    {
        // Kernighan's Algorithm, O(log(n)) (faster than checking all 32 bits of an int one by one)
        int setBits = 0;
        // Example: 12 is binary 1100. One pass leaves 1000 and the next leaves 0, so two set bits
        // are counted.
        while (bitPattern != 0)
        {
            setBits++;
            bitPattern &= (bitPattern - 1); // drop the lowest bit each time through the loop
        }
        return setBits;
    }
    #endregion //end of 'CombinationCalculatios'

    /// <summary>
    /// Shuffles the given texts in place.
    /// </summary>
    /// <param name="texts">Texts to shuffle</param>
    public void Shuffle(ref string[] texts)
    {
        // Forward Fisher–Yates shuffle. Position i swaps with a random position from i to the end
        // (the int Random.Range excludes the upper bound), which gives every ordering the same
        // chance. The array is changed in place.
        for (int i = 0; i < texts.GetLength(0); ++i)
        {
            string temp = texts[i];
            int randomIndex = Random.Range(i, texts.GetLength(0));
            texts[i] = texts[randomIndex];
            texts[randomIndex] = temp;
        }
    }

    /// <summary>
    /// Builds, for every juror and argument, the colour set shown for that argument, plus the
    /// argument's summed best and worst case goodwill. Each juror's new colour array is added to
    /// JuryArgumentColors with Dictionary.Add, so that dictionary must not already hold the juror's
    /// key. Arguments must follow the same order as, and be at least as long as,
    /// TotalArgumentCount.
    /// </summary>
    public void CalculateJuryEffectColors(List<DialogueItemEntity> Arguments)
    {
        for (int juryIndex = 0; juryIndex < 12; juryIndex++)
        {
            ArgumentColorAsset[] tmpJuryArgColorVals = new ArgumentColorAsset[TotalArgumentCount];
            jurorTweenController.JuryArgumentColors.Add(juryIndex, tmpJuryArgColorVals);
            
            float[] juryMoralVals = JuryMorals[juryIndex].ConvertToFloatArr();

            for (int argIndex = 0; argIndex < TotalArgumentCount; argIndex++)
            {
                int tmp = juryIndex;
                int tmp2 = argIndex;

                // CumulativeProbabilityFunc adds into these four fields, so they are zeroed before
                // each juror-argument pair. The dictionaries then receive only that pair's
                // amounts.
                bestCasePlayerTotalGW = 0.0f;
                worstCasePlayerTotalGW = 0.0f;
                bestCaseEnemyTotalGW = 0.0f;
                worstCaseEnemyTotalGW = 0.0f;

                // The two [player, enemy] total arrays for each argument are created only while
                // handling juror 0. Jurors 1 to 11 add into the same arrays, so each ends as a sum
                // over all twelve jurors.
                if (tmp == 0)
                {
                    float[] tmpArrBest = new float[2];
                    float[] tmpArrWorst = new float[2];

                    argumentBestCaseTotal.Add(Arguments[tmp2].uniqueName, tmpArrBest);
                    argumentWorstCaseTotal.Add(Arguments[tmp2].uniqueName,tmpArrWorst);
                }
                // Passed as maxMoralArg 3 and maxMoralVal 1. The colour code derives its strongest
                // goodwill from these as CalculateGoodwill(3, 1) = 4.
                GenerateJuryEffectColor(tmp, tmp2, 
                    Arguments[tmp2].uniqueName, juryMoralVals,
                    Arguments[tmp2].ToMoralArray(), 3f, 1f);
            }
        }
    }

    /// <summary>
    /// Recomputes every juror-argument colour for the arguments of the current case, writing into
    /// the ArgumentColorAsset objects that CalculateJuryEffectColors created. The best and worst
    /// case totals are added to again, on top of what the dictionaries already hold.
    /// </summary>
    public void UpdateJuryEffectColors()
    {
        List<DialogueItemEntity> Arguments = courtroomArgsUIController.currentCase.currentCaseEntity.Arguments;

        for (int i = 0; i < 12; i++)
        {
            float[] juryMoralVals = JuryMorals[i].ConvertToFloatArr();

            for (int j = 0; j < TotalArgumentCount; j++)
            {
                bestCasePlayerTotalGW = 0.0f;
                worstCasePlayerTotalGW = 0.0f;
                bestCaseEnemyTotalGW = 0.0f;
                worstCaseEnemyTotalGW = 0.0f;

                UpdateJuryEffectColor(i, j, Arguments[j].uniqueName,
                    juryMoralVals, Arguments[j].ToMoralArray(), 3f, 1f);
            }
        }
    }

    /// <summary>
    /// Refreshes one juror's colours for one argument. For each of the five morals it draws a
    /// goodwill range with GWEffectRange, drops the moral chosen by GetEliminatedMoralIndex, and
    /// turns the other four ranges into colour pairs and effect rates. All five ranges still feed
    /// CumulativeProbabilityFunc and the argument's totals. The colours are sorted by the juror's
    /// tweener and stored in the existing asset for this juror and argument.
    /// </summary>
    public void UpdateJuryEffectColor(int juryIndex, int argIndex, string argUniqueName, float[] juryMoralVals, float[] argumentMoralVals = null, float maxMoralArg = 3f, float maxMoralVal = 1f)
    {
        // With the default limits this is CalculateGoodwill(3, 1) = 4, and colours reach full
        // strength at half of it, a goodwill magnitude of 2.
        float maxGW = CalculateGoodwill(maxMoralArg, maxMoralVal);

        // Four slots, because one of the five morals is left out.
        float[] gwEffectRates = new float[4];
        float[] tmpJuryMoralPrecisions = new float[5];
        // A flat copy of this juror's five precisions, since GetEliminatedMoralIndex takes a
        // one-dimensional array.
        tmpJuryMoralPrecisions[0] = this.tmpJuryMoralPrecisions[juryIndex, 0];
        tmpJuryMoralPrecisions[1] = this.tmpJuryMoralPrecisions[juryIndex, 1];
        tmpJuryMoralPrecisions[2] = this.tmpJuryMoralPrecisions[juryIndex, 2];
        tmpJuryMoralPrecisions[3] = this.tmpJuryMoralPrecisions[juryIndex, 3];
        tmpJuryMoralPrecisions[4] = this.tmpJuryMoralPrecisions[juryIndex, 4];

        // GWEffectRange draws a new random value on every call, so the ranges inside
        // GetEliminatedMoralIndex and the ranges in the loop below come from separate draws.
        int eliminatedMoralIndex = GetEliminatedMoralIndex(argumentMoralVals, juryMoralVals, tmpJuryMoralPrecisions);

        Vector2[] gwRanges = new Vector2[5];
        Color[,] valueColors = new Color[4, 2];

        int colorCounter = 0;
        for (int i = 0; i < 5; i++)
        {
            gwRanges[i] = GWEffectRange(juryMoralVals[i], argumentMoralVals[i], this.tmpJuryMoralPrecisions[juryIndex, i], maxMoralVal);

            // The share of the range's total magnitude that lies on the lower end. Example: range
            // (-1, 3) gives 1 / (1 + 3) = 0.25.
            float effectRate = Mathf.Abs(gwRanges[i].x) / (Mathf.Abs(gwRanges[i].x) + Mathf.Abs(gwRanges[i].y));

            if (i != eliminatedMoralIndex)
            {
                gwEffectRates[colorCounter] = effectRate;

                //Assign Colors:
                Color weakest = gwRanges[i].x <= 0.0f ? courtroomUIController.barRedWeak : courtroomUIController.barBlueWeak;
                // Each end picks red when it is at or below zero and blue when above, then moves
                // from the weak shade to the strong one by |goodwill| / 2. Color.Lerp clamps that
                // factor, so 2 or more means full strength. Example: a lower end of -1 gives the
                // red halfway between weak and strong.
                Color strongest = gwRanges[i].x <= 0.0f ? courtroomUIController.barRedStrong : courtroomUIController.barBlueStrong;
                Color firstColor = Color.Lerp(weakest, strongest, Mathf.Abs(gwRanges[i].x) / (maxGW / 2.0f));

                Color weakest2 = gwRanges[i].y <= 0.0f ? courtroomUIController.barRedWeak : courtroomUIController.barBlueWeak;
                Color strongest2 = gwRanges[i].y <= 0.0f ? courtroomUIController.barRedStrong : courtroomUIController.barBlueStrong;
                Color secondColor = Color.Lerp(weakest2, strongest2, Mathf.Abs(gwRanges[i].y) / (maxGW / 2.0f));

                valueColors[colorCounter, 0] = firstColor;
                // Both colours take this moral's precision for the juror as their alpha, so a less
                // precisely known moral is drawn more transparent.
                valueColors[colorCounter, 0].a = this.tmpJuryMoralPrecisions[juryIndex, i];

                valueColors[colorCounter, 1] = secondColor;
                valueColors[colorCounter, 1].a = this.tmpJuryMoralPrecisions[juryIndex, i];

                colorCounter++;
            }
        }

        //Accumulate the best and worst case totals of this juror
        CumulativeProbabilityFunc(gwRanges);

        // Index 0 holds the player's amount and index 1 the enemy's. The eliminated moral still
        // counts here, because all five ranges went to CumulativeProbabilityFunc.
        argumentBestCaseTotal[argUniqueName][0] += bestCasePlayerTotalGW;
        argumentBestCaseTotal[argUniqueName][1] += bestCaseEnemyTotalGW;

        argumentWorstCaseTotal[argUniqueName][0] += worstCasePlayerTotalGW;
        argumentWorstCaseTotal[argUniqueName][1] += worstCaseEnemyTotalGW;

        // Clones are passed so the sorting callback works on arrays separate from valueColors and
        // gwEffectRates. Color is a struct, so cloning the array copies the colours themselves.
        Color[,] colors = (Color[,])valueColors.Clone();
        float[] rates = (float[])gwEffectRates.Clone();

        jurorTweenController.JuryTweeners[juryIndex].BubbleSortColors(colors, rates, (Color[,] sortedCols, float[] sortedRats) =>
        {
            Color[,] cols = (Color[,])sortedCols.Clone();
            float[] rats = (float[])sortedRats.Clone();

            // This overload writes into an ArgumentColorAsset that must already exist for this
            // juror and argument; GenerateJuryEffectColor is the one that creates it.
            jurorTweenController.JuryArgumentColors[juryIndex][argIndex].colors = cols;
            jurorTweenController.JuryArgumentColors[juryIndex][argIndex].rates = rats;
        });
    }

    /// <summary>
    /// Same computation as UpdateJuryEffectColor, except the sorted result goes into a new
    /// ArgumentColorAsset tagged with the argument's unique name. It adds to argumentBestCaseTotal
    /// and argumentWorstCaseTotal by key, so both dictionaries must already hold argUniqueName;
    /// CalculateJuryEffectColors ensures this while handling juror 0.
    /// </summary>
    public void GenerateJuryEffectColor(int juryIndex, int argIndex, string argUniqueName, float[] juryMoralVals, float[] argumentMoralVals = null, float maxMoralArg = 3f, float maxMoralVal = 1f)
    {
        Debug.Log("ArgumentUniqueNAme: " + argUniqueName);
        float maxGW = CalculateGoodwill(maxMoralArg, maxMoralVal);

        float[] gwEffectRates = new float[4];
        float[] tmpJuryMoralPrecisions = new float[5];
        tmpJuryMoralPrecisions[0] = this.tmpJuryMoralPrecisions[juryIndex, 0];
        tmpJuryMoralPrecisions[1] = this.tmpJuryMoralPrecisions[juryIndex, 1];
        tmpJuryMoralPrecisions[2] = this.tmpJuryMoralPrecisions[juryIndex, 2];
        tmpJuryMoralPrecisions[3] = this.tmpJuryMoralPrecisions[juryIndex, 3];
        tmpJuryMoralPrecisions[4] = this.tmpJuryMoralPrecisions[juryIndex, 4];

        int eliminatedMoralIndex = GetEliminatedMoralIndex(argumentMoralVals, juryMoralVals, tmpJuryMoralPrecisions);

        Vector2[] gwRanges = new Vector2[5];
        Color[,] valueColors = new Color[4, 2];

        int colorCounter = 0;
        for (int i = 0; i < 5; i++)
        {
            gwRanges[i] = GWEffectRange(juryMoralVals[i], argumentMoralVals[i], this.tmpJuryMoralPrecisions[juryIndex, i], maxMoralVal);

            float effectRate = Mathf.Abs(gwRanges[i].x) / (Mathf.Abs(gwRanges[i].x) + Mathf.Abs(gwRanges[i].y));

            if (i != eliminatedMoralIndex)
            {
                gwEffectRates[colorCounter] = effectRate;

                //Assign Colors:
                Color weakest = gwRanges[i].x <= 0.0f ? courtroomUIController.barRedWeak : courtroomUIController.barBlueWeak;
                Color strongest = gwRanges[i].x <= 0.0f ? courtroomUIController.barRedStrong : courtroomUIController.barBlueStrong;
                Color firstColor = Color.Lerp(weakest, strongest, Mathf.Abs(gwRanges[i].x) / (maxGW / 2.0f));

                Color weakest2 = gwRanges[i].y <= 0.0f ? courtroomUIController.barRedWeak : courtroomUIController.barBlueWeak;
                Color strongest2 = gwRanges[i].y <= 0.0f ? courtroomUIController.barRedStrong : courtroomUIController.barBlueStrong;
                Color secondColor = Color.Lerp(weakest2, strongest2, Mathf.Abs(gwRanges[i].y) / (maxGW / 2.0f));

                valueColors[colorCounter, 0] = firstColor;
                valueColors[colorCounter, 0].a = this.tmpJuryMoralPrecisions[juryIndex, i];

                valueColors[colorCounter, 1] = secondColor;
                valueColors[colorCounter, 1].a = this.tmpJuryMoralPrecisions[juryIndex, i];

                colorCounter++;
            }
        }

        //Accumulate the best and worst case totals of this juror
        CumulativeProbabilityFunc(gwRanges);

        argumentBestCaseTotal[argUniqueName][0] += bestCasePlayerTotalGW;
        argumentBestCaseTotal[argUniqueName][1] += bestCaseEnemyTotalGW;

        argumentWorstCaseTotal[argUniqueName][0] += worstCasePlayerTotalGW;
        argumentWorstCaseTotal[argUniqueName][1] += worstCaseEnemyTotalGW;

        Color[,] colors = (Color[,])valueColors.Clone();
        float[] rates = (float[])gwEffectRates.Clone();

        jurorTweenController.JuryTweeners[juryIndex].BubbleSortColors(colors, rates, (Color[,] sortedCols, float[] sortedRats) =>
        {
            Color[,] cols = (Color[,])sortedCols.Clone();
            float[] rats = (float[])sortedRats.Clone();

            // Replaces whatever the slot held with a new asset before filling it.
            jurorTweenController.JuryArgumentColors[juryIndex][argIndex] = new ArgumentColorAsset();
            jurorTweenController.JuryArgumentColors[juryIndex][argIndex].colors = cols;
            jurorTweenController.JuryArgumentColors[juryIndex][argIndex].rates = rats;
            jurorTweenController.JuryArgumentColors[juryIndex][argIndex].uniqueArgumentID = argUniqueName;
        });
    }

    /// <summary>
    /// Returns, per juror index, the time at which that juror's decision plays. Randomized splits
    /// totalDuration into twelve gaps within rangeVector, and each juror starts after
    /// decisionAnimDuration plus every gap up to and including its own. Linear spaces jurors evenly
    /// from 0. Any other result type returns null.
    /// </summary>
    public Dictionary<int, float> GenerateJuryDecisionTimes(Vector2 rangeVector, float totalDuration, JuryEffectResultType type, float decisionAnimDuration = 0.5f)
    {
        Dictionary<int, float> juryTimes = new Dictionary<int, float>();

        if (type == JuryEffectResultType.Randomized)
        {
            float[] randomizedTime = new float[12];

            RandomNumbers(rangeVector.x, rangeVector.y, totalDuration, 0, ref randomizedTime);

            for (int i = 0; i < 12; i++)
            {
                float tmpTime = decisionAnimDuration;

                // Example: gaps of 1 each with decisionAnimDuration 0.5 put juror 0 at 1.5, juror
                // 1 at 2.5 and juror 11 at 12.5.
                for (int j = 0; j <= i; j++)
                {
                    tmpTime += randomizedTime[j];
                }

                juryTimes.Add(i, tmpTime);
            }

            return juryTimes;
        }
        else if (type == JuryEffectResultType.Linear)
        {
            for (int i = 0; i < 12; i++)
            {
                // Example: totalDuration 6 gives 0, 0.5, 1.0 and so on up to 5.5. Juror 0 always
                // starts at 0, and decisionAnimDuration plays no part here.
                juryTimes.Add(i, i * (totalDuration / 12.0f));
            }

            return juryTimes;
        }

        return null;
    }

    /// <summary>
    /// Projects one turn's credibility effect without changing any credibility field. The result
    /// slots are: 0 cost, 1 judge goodwill, 2 credibility returned, 3 credibility right after
    /// paying the cost, and 4 credibility after the return. Slots 3 and 4 start from the player's
    /// or the enemy's current credibility.
    /// </summary>
    public float[] TurnCredibilityData(DialogueItemEntity currentItem, bool isPlayer)
    {
        float[] data = new float[5];

        //This region is responsible from calculating the credibility cost and stuff.

        //1- Credibility cost function will calculate how much it worth to speak in the courtroom
        data[0] = this.CalculateCredibilityCost();

        //2 - Calculate how much the judge gw will be
        float JudgeGoodwill = CalculateJudgeGoodWill(currentItem.ToMoralArray())[0];
        // Judge goodwill is slot 0, the total, of the judge's goodwill array for the argument's
        // morals.
        data[1] = JudgeGoodwill;

        //3 - Check whether the argument has been used before
        int index = usedArgumentUniqueNames.FindIndex(x => x == currentItem.uniqueName);

        //4 - If the argument is found in the used arguments
        if (index != -1)
        {
            // The stored count is the number of repeat uses, so each earlier repeat multiplies the
            // cost by 1.25 and halves the judge goodwill. Example: a count of 2 gives a cost of 10
            // × 1.25² = 15.625 and a quarter of the judge goodwill. An argument missing from the
            // list, or with count 0, keeps the base values.
            for (int i = 0; i < usedArgumentCount[index]; i++)
            {
                Debug.Log("Same argument. Increasing credibility ");
                //5 - If similar args are detected credibility cost will be increased and the judge goodwill will be decreased.
                data[0] = data[0] * 1.25f;
                data[1] = data[1] * 0.5f;
            }
        }

        //let's push it forward 1.CredibilityTaken 2.CredibilityReturned 3.PlayerCredibilityRn 4.PlayerCredibilityLater
        data[2] = this.CalculateCredibilityReturn(data[0], data[1]);
        // Example for the player at 100 credibility, cost 10 and judge goodwill 10: the return is
        // 10 × 0.6 = 6, so slot 3 is 90 and slot 4 is 96.
        if (isPlayer)
        {
            data[3] = this.playerCredibility - data[0];
            data[4] = this.playerCredibility - data[0] + data[2];
        }
        else
        {
            data[3] = this.enemyCredibility - data[0];
            data[4] = this.enemyCredibility - data[0] + data[2];
        }
        return data;
    }

    /// <summary>
    /// Clears everything tied to the current round: per-juror end-of-round goodwill, side totals,
    /// extremes and the per-step lists. Per-juror cumulative goodwill and the side cumulative
    /// totals are kept. UpdateGoodwills therefore has to run before this call to fold the round's
    /// totals in.
    /// </summary>
    public void NewRound()
    {
        JuryEndRoundTotalGWs = new float[12];
        PlayerEndRoundTotalGW = 0;
        EnemyEndRoundTotalGW = 0;
        // Sentinels, so that the first step's Mathf.Min and Mathf.Max in
        // CalculateGoodwillRoundData replace them.
        MinEndRoundGW = 9999;
        MaxEndRoundGW = -9999;
        EndRoundMaxEffect = 0;
        EndRoundRatio = 0;

        juryRoundGoodwills.Clear();
        juryRoundMinGoodwills.Clear();
        juryRoundMaxGoodwills.Clear();
        juryRoundMaxEffects.Clear();
        roundTotalPlayerGW.Clear();
        roundTotalEnemyGW.Clear();
        isPlayerStep.Clear();
    }

    /// <summary>
    /// Adds this round's side totals into the trial totals. It should run once per round, because a
    /// second call before NewRound would add the same round again.
    /// </summary>
    public void UpdateGoodwills()
    {
        PlayerCumulativeGW += PlayerEndRoundTotalGW;
        EnemyCumulativeGW += EnemyEndRoundTotalGW;
    }

    /// <summary>
    /// This function will return min value of all gw values in the cumulative array
    /// </summary>
    public float MinNegativeGWCumulative
    {
        // The smallest per-juror cumulative goodwill, never above 0. Example: totals -3, 2 and 5
        // give -3; if every total is positive, the result is 0.
        get
        {
            float tmpVal = 9999;

            for (int i = 0; i < 12; i++)
            {
                if (JuryCumulativeTotalGWs[i] < tmpVal)
                {
                    tmpVal = JuryCumulativeTotalGWs[i];
                }
            }

            if(tmpVal > 0)
            {
                tmpVal = 0.0f;
            }

            return tmpVal;
        }
    }

    /// <summary>
    /// This function will return the max value of all gw values in the cumulative array
    /// </summary>
    public float MaxPositiveCumulativeGW
    {
        // The largest per-juror cumulative goodwill, never below 0. Example: totals -3, 2 and 5
        // give 5; if every total is negative, the result is 0.
        get
        {
            float tmpVal = -9999;

            for (int i = 0; i < 12; i++)
            {
                if (JuryCumulativeTotalGWs[i] > tmpVal)
                {
                    tmpVal = JuryCumulativeTotalGWs[i];
                }
            }

            if (tmpVal < 0)
            {
                tmpVal = 0.0f;
            }

            return tmpVal;
        }
    }

    /// <summary>
    /// Logs the extreme cumulative goodwill values and returns the gw rates of two sides.
    /// </summary>
    public float[] GoodwillRates()
    {
        float[] rates = new float[3];

        // Both properties clamp at zero, so minCumu ≤ 0 ≤ maxCumu here.
        float minCumu = MinNegativeGWCumulative;
        float maxCumu = MaxPositiveCumulativeGW;

        Debug.Log("Minimum Negative Cumulative Goodwill:" + minCumu);
        Debug.Log("Maximum Positive Cumulative Goodwill:" + maxCumu);

        float maxValue = Mathf.Min(Mathf.Abs(minCumu), Mathf.Abs(maxCumu));
        float partialRate = (maxValue * 2.0f * 0.4f) / (2.0f);

        return rates;
    }

    /// <summary>
    /// Applies one argument step to all twelve jurors and records it. Each juror's goodwill comes
    /// from its morals and the argument's morals, and the chosen ability may change it for selected
    /// jurors. It is then stored with positive meaning the player's side. The step is appended to
    /// the per-step lists and added to the end-of-round and cumulative totals, and the round's
    /// extremes and ratio are updated. Ability index -1 means no ability.
    /// </summary>
    public int CalculateGoodwillRoundData(string uniqueArgName, float[] ArgMoralValues, bool isPlayerTurn, int choosenAbilityIndex, int[] selectedJuries)
    {
        // A null selection is treated as no selected jurors.
        if (selectedJuries == null)
            selectedJuries = new int[0];


        // juryArray lists the jurors not selected this step. A selection holds a juror's index,
        // negated to carry a negative guess, so both i and -i are checked. Juror 0 has no negative
        // form and always reads as a positive guess.
        int[] juryArray = new int[12 - selectedJuries.Length];
        int juryCounter = 0;

        for (int i = 0; i < 12; i++)
        {
            if (System.Array.IndexOf(selectedJuries, i) == -1 && System.Array.IndexOf(selectedJuries, -i) == -1)
            {
                Debug.Log("Jury " + i + " is not selected this round, current:" + juryCounter);
                juryArray[juryCounter] = i;
                juryCounter++;
            }
        }

        // The unselected jurors are put in random order, so PERC GUESS reveals its moral on a
        // random unselected juror.
        new System.Random().Shuffle(juryArray);

        Debug.Log("Calculating goodwill data:" + uniqueArgName);

        #region [Declarations]
        int knownMoralCount = 0;

        //argMoralValues will keep the with effect/without effect info. If that value is 0, we should skip generation of these values
        List<int> nonZeroArgumentIndexes = new List<int>();
        List<int> zeroArgumentsIndexes = new List<int>();

        #endregion

        #region [Precision Management]
        // Only BIG DATA uses knownMoralCount: the number of moral flags the acting side already
        // knows, out of 12 × 5 = 60.
        if (choosenAbilityIndex == 8)
        {
            if (isPlayerTurn)
            {
                for (int i = 0; i < 12; i++)
                {
                    if (JuryMorals[i].AuthKnownToPlayer)
                        knownMoralCount++;

                    if (JuryMorals[i].CareKnownToPlayer)
                        knownMoralCount++;

                    if (JuryMorals[i].FairnessKnownToPlayer)
                        knownMoralCount++;

                    if (JuryMorals[i].LoyaltyKnownToPlayer)
                        knownMoralCount++;

                    if (JuryMorals[i].SanctityKnownToPlayer)
                        knownMoralCount++;
                }
            }
            else
            {
                for (int i = 0; i < 12; i++)
                {
                    if (JuryMorals[i].AuthKnownToEnemy)
                        knownMoralCount++;

                    if (JuryMorals[i].CareKnownToEnemy)
                        knownMoralCount++;

                    if (JuryMorals[i].FairnessKnownToEnemy)
                        knownMoralCount++;

                    if (JuryMorals[i].LoyaltyKnownToEnemy)
                        knownMoralCount++;

                    if (JuryMorals[i].SanctityKnownToEnemy)
                        knownMoralCount++;
                }
            }
        }
        #endregion

        #region [Determineation of Non/Zero Arg Indices for +1 process]
        // Splits the five moral indices by whether the argument sets them. PERC GUESS only reveals
        // morals that the argument actually touches.
        for (int i = 0; i < 5; ++i)
        {
            if (ArgMoralValues[i] != 0)
                nonZeroArgumentIndexes.Add(i);
            else
                zeroArgumentsIndexes.Add(i);

            Debug.Log("Morals:" + ArgMoralValues[i]);
        }

        Debug.Log("Non-zero argument count:" + nonZeroArgumentIndexes.Count);
        Debug.Log("Other morals count:" + zeroArgumentsIndexes.Count);
        Debug.Log("Choosen ability: " + choosenAbilityIndex);
        Debug.Log("Selected Jury Count: " + selectedJuries.Length);
        #endregion

        //This variable will keep track of usedArgument(same unique names)
        int argCountIndex = StoreUsedArguments(uniqueArgName);

        //These are important for jury bar calculations

        float[] juryGWs = new float[12];
        //Smallest and largest goodwill produced by a single jury this step
        float minGoodWillIndex = 999;
        // minGoodWillIndex and maxGoodWillIndex hold goodwill values, not indices; the first
        // juror's goodwill replaces their ±999 starting values.
        float maxGoodWillIndex = -999;
        // Local side totals, seen from the speaker: PlayerGWs sums goodwill above zero, toward the
        // speaker, and EnemyGWs sums the magnitude below zero. They are swapped into player and
        // enemy terms when stored.
        float PlayerGWs = 0;
        float EnemyGWs = 0;

        #region [Risk Analyzation]
        for (int i = 0; i < 12; i++)
        {
            float[] tmpJuryMoralVals = JuryMorals[i].ConvertToFloatArr();

            // Layout of goodwillValues: 0 is the total, 1 the largest positive moral part (0 if
            // none), 2 the most negative part (0 if none), and 3 to 7 the per-moral parts, stored
            // here as Authority, Care, Sanctity, Fairness, Loyalty. Slots 8 and 9 hold the moral
            // indices of the parts in slots 1 and 2, or -1 if none.
            float[] goodwillValues = CalculateGoodwill(tmpJuryMoralVals, ArgMoralValues);
            float tmpProducedGoodWill = goodwillValues[0];

            // StoreUsedArguments has already counted this step, so the count is 0 only on an
            // argument's first use. On any repeat, the computed goodwill is set to zero before any
            // ability runs.
            if (usedArgumentCount[argCountIndex] > 0)
            {
                tmpProducedGoodWill = 0;
                JuryCurrentAuths[i] = 0;
                JuryCurrentCares[i] = 0;
                JuryCurrentSanctities[i] = 0;
                JuryCurrentFairness[i] = 0;
                JuryCurrentLoyalties[i] = goodwillValues[7];
            }
            else
            {
                JuryCurrentAuths[i] = goodwillValues[3];
                JuryCurrentCares[i] = goodwillValues[4];
                JuryCurrentSanctities[i] = goodwillValues[5];
                JuryCurrentFairness[i] = goodwillValues[6];
                JuryCurrentLoyalties[i] = goodwillValues[7];
            }

            #region [Abilities for jury goodwills]
            // Abilities change only jurors whose index, ignoring a negative sign, is in
            // selectedJuries. Every other juror keeps the goodwill computed above.
            if (choosenAbilityIndex != -1)
            {
                //NETWORK BREAK
                if (choosenAbilityIndex == 0)
                {
                    //You will gain exact no goodwill
                    for (int j = 0; j < selectedJuries.Length; j++)
                    {
                        if (Mathf.Abs(selectedJuries[j]) == i)
                        {
                            Debug.Log("Jury " + i + " generates no goodwill because of network disruption");
                            Debug.Log("Total goodwill was: " + tmpProducedGoodWill);
                            // Network disruption: the selected juror produces no goodwill, in
                            // total or per moral.
                            tmpProducedGoodWill = 0;

                            JuryCurrentAuths[i] = 0;
                            JuryCurrentCares[i] = 0;
                            JuryCurrentFairness[i] = 0;
                            JuryCurrentLoyalties[i] = 0;
                            JuryCurrentSanctities[i] = 0;

                        }
                    }

                }
                //IMPRESSIVE SPEECH
                else if (choosenAbilityIndex == 1)
                {
                    for (int j = 0; j < selectedJuries.Length; j++)
                    {
                        if (Mathf.Abs(selectedJuries[j]) == i)
                        {
                            Debug.Log("Jury " + i + " generates extra goodwill because of impressive speech");
                            Debug.Log("Total goodwill was: " + tmpProducedGoodWill);
                            // Impressive speech adds half the largest positive moral part to the
                            // total and raises that moral's stored part by half. Example: parts
                            // 2.5 and -1 give a total of 1.5, which becomes 1.5 + 1.25 = 2.75.
                            // With no positive part, slot 1 is 0 and slot 8 is -1, so nothing
                            // changes.
                            tmpProducedGoodWill += goodwillValues[1] * 0.5f;

                            // Slot 8 holds the index as a float, and FloorToInt turns it back into
                            // a moral index 0 to 4, or -1.
                            int maxEffectMoral = Mathf.FloorToInt(goodwillValues[8]);

                            if (maxEffectMoral == 0)
                            {
                                JuryCurrentAuths[i] += JuryCurrentAuths[i] * 0.5f;
                            }
                            else if (maxEffectMoral == 1)
                            {
                                JuryCurrentCares[i] += JuryCurrentCares[i] * 0.5f;
                            }
                            else if (maxEffectMoral == 2)
                            {
                                JuryCurrentSanctities[i] += JuryCurrentSanctities[i] * 0.5f;
                            }
                            else if (maxEffectMoral == 3)
                            {
                                JuryCurrentFairness[i] += JuryCurrentFairness[i] * 0.5f;
                            }
                            else if (maxEffectMoral == 4)
                            {
                                JuryCurrentLoyalties[i] += JuryCurrentLoyalties[i] * 0.5f;
                            }

                            Debug.Log("New Total Goodwill is: " + tmpProducedGoodWill);
                        }
                    }
                }
                //PERC GUESS
                else if (choosenAbilityIndex == 2)
                {
                    for (int j = 0; j < selectedJuries.Length; j++)
                    {
                        if (Mathf.Abs(selectedJuries[j]) == i)
                        {
                            bool percGuessSuccessful = false;

                            // A guess is right when its sign matches the juror's goodwill toward
                            // the speaker: a non-negative entry for goodwill above zero, a
                            // negative entry for goodwill below zero. Goodwill of exactly zero
                            // never makes a guess right.
                            if ((tmpProducedGoodWill > 0.0f && selectedJuries[j] >= 0))
                            {
                                Debug.Log("JURY(" + i + "): Correct PERC GUESS");
                                Debug.Log("TGW:" + tmpProducedGoodWill);
                                percGuessSuccessful = true;
                            }
                            else if ((tmpProducedGoodWill < 0.0f && selectedJuries[j] < 0))
                            {
                                Debug.Log("JURY(" + i + "): Correct PERC GUESS");
                                Debug.Log("TGW:" + tmpProducedGoodWill);
                                percGuessSuccessful = true;
                            }

                            if (percGuessSuccessful)
                            {
                                // On a right guess, the argument's non-zero morals are tried in
                                // random order, and the first one the acting side does not yet
                                // know for this juror is revealed. If every such moral is already
                                // known, the first one in the shuffled order is still used for the
                                // second reveal below.
                                int[] ArrayStack = nonZeroArgumentIndexes.ToArray();

                                System.Random rand = new System.Random();

                                rand.Shuffle(ArrayStack);

                                //choosen the random moral among all to reveal
                                int choosenIndex = -1;

                                bool isAConditionTrue = false;

                                for (int x = 0; x < ArrayStack.Length; x++)
                                {
                                    if (ArrayStack[x] == 0)
                                    {
                                        if ((isPlayerTurn && JuryMorals[i].AuthKnownToPlayer) || (!isPlayerTurn && JuryMorals[i].AuthKnownToEnemy))
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            Debug.Log("Authority picked");
                                            if (isPlayerTurn)
                                            {
                                                JuryMorals[i].AuthKnownToPlayer = true;
                                            }
                                            else
                                            {
                                                JuryMorals[i].AuthKnownToEnemy = true;
                                            }
                                            isAConditionTrue = true;
                                        }
                                    }
                                    else if (ArrayStack[x] == 1)
                                    {
                                        if ((isPlayerTurn && JuryMorals[i].CareKnownToPlayer) || (!isPlayerTurn && JuryMorals[i].CareKnownToEnemy))
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            Debug.Log("Care picked");
                                            if (isPlayerTurn)
                                            {
                                                JuryMorals[i].CareKnownToPlayer = true;
                                            }
                                            else
                                            {
                                                JuryMorals[i].CareKnownToEnemy = true;
                                            }
                                            isAConditionTrue = true;
                                        }
                                    }
                                    else if (ArrayStack[x] == 2)
                                    {
                                        if ((isPlayerTurn && JuryMorals[i].SanctityKnownToPlayer) || (!isPlayerTurn && JuryMorals[i].SanctityKnownToEnemy))
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            Debug.Log("Sanctity picked");
                                            if (isPlayerTurn)
                                            {
                                                JuryMorals[i].SanctityKnownToPlayer = true;
                                            }
                                            else
                                            {
                                                JuryMorals[i].SanctityKnownToEnemy = true;
                                            }
                                            isAConditionTrue = true;
                                        }
                                    }
                                    else if (ArrayStack[x] == 3)
                                    {
                                        if ((isPlayerTurn && JuryMorals[i].FairnessKnownToPlayer) || (!isPlayerTurn && JuryMorals[i].FairnessKnownToEnemy))
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            Debug.Log("Fairness picked");
                                            if (isPlayerTurn)
                                            {
                                                JuryMorals[i].FairnessKnownToPlayer = true;
                                            }
                                            else
                                            {
                                                JuryMorals[i].FairnessKnownToEnemy = true;
                                            }
                                            isAConditionTrue = true;
                                        }
                                    }
                                    else if (ArrayStack[x] == 4)
                                    {
                                        if ((isPlayerTurn && JuryMorals[i].LoyaltyKnownToPlayer) || (!isPlayerTurn && JuryMorals[i].LoyaltyKnownToEnemy))
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            Debug.Log("Loyalty picked");
                                            if (isPlayerTurn)
                                            {
                                                JuryMorals[i].LoyaltyKnownToPlayer = true;
                                            }
                                            else
                                            {
                                                JuryMorals[i].LoyaltyKnownToEnemy = true;
                                            }
                                            isAConditionTrue = true;
                                        }
                                    }

                                    if (isAConditionTrue)
                                    {
                                        choosenIndex = ArrayStack[x];
                                        break;
                                    }
                                }

                                if (!isAConditionTrue)
                                    choosenIndex = ArrayStack[0];

                                //Conditions for player and enemy is same: if choosen moral is not known to player, reveal it.
                                for (int arrayLength = 0; arrayLength < juryArray.Length; arrayLength++)
                                {
                                    // The same moral is then revealed on the first unselected
                                    // juror, in shuffled juryArray order, for which the acting
                                    // side does not yet know it. At most one juror is revealed,
                                    // and none if all of them already know it.
                                    if (choosenIndex == 0)
                                    {
                                        if ((isPlayerTurn && JuryMorals[juryArray[arrayLength]].AuthKnownToPlayer) || (!isPlayerTurn && JuryMorals[juryArray[arrayLength]].AuthKnownToEnemy))
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            if (isPlayerTurn)
                                                JuryMorals[juryArray[arrayLength]].AuthKnownToPlayer = true;
                                            else
                                                JuryMorals[juryArray[arrayLength]].AuthKnownToEnemy = true;

                                            break;
                                        }
                                    }
                                    else if (choosenIndex == 1)
                                    {
                                        if ((isPlayerTurn && JuryMorals[juryArray[arrayLength]].CareKnownToPlayer) || (!isPlayerTurn && JuryMorals[juryArray[arrayLength]].CareKnownToEnemy))
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            if (isPlayerTurn)
                                                JuryMorals[juryArray[arrayLength]].CareKnownToPlayer = true;
                                            else
                                                JuryMorals[juryArray[arrayLength]].CareKnownToEnemy = true;

                                            break;
                                        }
                                    }
                                    else if (choosenIndex == 2)
                                    {
                                        if ((isPlayerTurn && JuryMorals[juryArray[arrayLength]].SanctityKnownToPlayer) || (!isPlayerTurn && JuryMorals[juryArray[arrayLength]].SanctityKnownToEnemy))
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            if (isPlayerTurn)
                                                JuryMorals[juryArray[arrayLength]].SanctityKnownToPlayer = true;
                                            else
                                                JuryMorals[juryArray[arrayLength]].SanctityKnownToEnemy = true;

                                            break;
                                        }
                                    }
                                    else if (choosenIndex == 3)
                                    {
                                        if ((isPlayerTurn && JuryMorals[juryArray[arrayLength]].FairnessKnownToPlayer) || (!isPlayerTurn && JuryMorals[juryArray[arrayLength]].FairnessKnownToEnemy))
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            if (isPlayerTurn)
                                                JuryMorals[juryArray[arrayLength]].FairnessKnownToPlayer = true;
                                            else
                                                JuryMorals[juryArray[arrayLength]].FairnessKnownToEnemy = true;

                                            break;
                                        }
                                    }
                                    else if (choosenIndex == 4)
                                    {
                                        if ((isPlayerTurn && JuryMorals[juryArray[arrayLength]].LoyaltyKnownToPlayer) || (!isPlayerTurn && JuryMorals[juryArray[arrayLength]].LoyaltyKnownToEnemy))
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            if (isPlayerTurn)
                                                JuryMorals[juryArray[arrayLength]].LoyaltyKnownToPlayer = true;
                                            else
                                                JuryMorals[juryArray[arrayLength]].LoyaltyKnownToEnemy = true;

                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                //ARROGANT SPEECH
                else if (choosenAbilityIndex == 3)
                {
                    for (int j = 0; j < selectedJuries.Length; j++)
                    {
                        if (Mathf.Abs(selectedJuries[j]) == i)
                        {
                            Debug.Log("Jury " + i + " generates extra goodwill because of arrogant speech");
                            Debug.Log("Total goodwill was: " + tmpProducedGoodWill);
                            // Arrogant speech subtracts half of the most negative part, which is
                            // zero or below, so the total rises by half that part's size, and the
                            // stored part is halved. Example: parts 2.5 and -1 give 1.5, which
                            // becomes 1.5 + 0.5 = 2.0, while the stored -1 becomes -0.5.
                            tmpProducedGoodWill -= goodwillValues[2] * 0.5f;
                            Debug.Log("New Total Goodwill is: " + tmpProducedGoodWill);

                            // Slot 9 names the moral with the most negative part, and only that
                            // moral's stored part is halved.
                            int maxEffectMoral = Mathf.FloorToInt(goodwillValues[9]);

                            if (maxEffectMoral == 0)
                            {
                                JuryCurrentAuths[i] -= JuryCurrentAuths[i] * 0.5f;
                            }
                            else if (maxEffectMoral == 1)
                            {
                                JuryCurrentCares[i] -= JuryCurrentCares[i] * 0.5f;
                            }
                            else if (maxEffectMoral == 2)
                            {
                                JuryCurrentSanctities[i] -= JuryCurrentSanctities[i] * 0.5f;
                            }
                            else if (maxEffectMoral == 3)
                            {
                                JuryCurrentFairness[i] -= JuryCurrentFairness[i] * 0.5f;
                            }
                            else if (maxEffectMoral == 4)
                            {
                                JuryCurrentLoyalties[i] -= JuryCurrentLoyalties[i] * 0.5f;
                            }
                        }
                    }
                }
                //FORCE MOTIVATION
                else if (choosenAbilityIndex == 4)
                {
                    for (int j = 0; j < selectedJuries.Length; j++)
                    {
                        if (Mathf.Abs(selectedJuries[j]) == i)
                        {
                            Debug.Log("Jury " + i + " generates aligned goodwill because of hack");
                            Debug.Log("Total goodwill was: " + tmpProducedGoodWill);
                            // Force motivation replaces the juror's goodwill with what a juror
                            // whose morals equal the argument's would produce.
                            // CalculateGoodwill(a, a) is 2|a| for each non-zero moral, so the
                            // result is never below zero. Example: argument morals (2, 0, -1, 0,
                            // 0) give 4 + 2 = 6.
                            float tmpTotalGW = 0.0f;
                            for (int arg = 0; arg < ArgMoralValues.Length; arg++)
                            {
                                Debug.Log("Arg " + arg + " Moral:" + ArgMoralValues[arg]);
                                float goodwill = CalculateGoodwill(ArgMoralValues[arg], ArgMoralValues[arg]);
                                Debug.Log("Produced GW:" + goodwill);
                                tmpTotalGW += goodwill;

                                if (arg == 0)
                                {
                                    JuryCurrentAuths[i] = goodwill;
                                }
                                else if (arg == 1)
                                {
                                    JuryCurrentCares[i] = goodwill;
                                }
                                else if (arg == 2)
                                {
                                    JuryCurrentSanctities[i] = goodwill;
                                }
                                else if (arg == 3)
                                {
                                    JuryCurrentFairness[i] = goodwill;
                                }
                                else if (arg == 4)
                                {
                                    JuryCurrentLoyalties[i] = goodwill;
                                }

                            }
                            Debug.Log("New Total Goodwill is: " + tmpTotalGW);
                            tmpProducedGoodWill = tmpTotalGW;
                        }
                    }
                }
                //UNLOCK DATA
                else if (choosenAbilityIndex == 5)
                {
                    for (int j = 0; j < selectedJuries.Length; j++)
                    {
                        if (Mathf.Abs(selectedJuries[j]) == i)
                        {
                            Debug.Log("Jury " + i + " will be unlocked on phishing");

                            // Unlock data reveals to the acting side each of this juror's morals
                            // that the argument sets to a non-zero value; goodwill is unchanged.
                            for (int arg = 0; arg < ArgMoralValues.Length; arg++)
                            {
                                Debug.Log("Arg " + arg + " Moral:" + ArgMoralValues[arg]);

                                if (ArgMoralValues[arg] != 0.0f)
                                {
                                    if (arg == 0)
                                    {
                                        if (isPlayerTurn)
                                        {
                                            JuryMorals[i].AuthKnownToPlayer = true;
                                        }
                                        else
                                        {
                                            JuryMorals[i].AuthKnownToEnemy = true;
                                        }
                                        Debug.Log("Auth is unlocked");
                                    }
                                    else if (arg == 1)
                                    {
                                        if (isPlayerTurn)
                                        {
                                            JuryMorals[i].CareKnownToPlayer = true;
                                        }
                                        else
                                        {
                                            JuryMorals[i].CareKnownToEnemy = true;
                                        }
                                        Debug.Log("Care is unlocked");
                                    }
                                    else if (arg == 2)
                                    {
                                        if (isPlayerTurn)
                                        {
                                            JuryMorals[i].SanctityKnownToPlayer = true;
                                        }
                                        else
                                        {
                                            JuryMorals[i].SanctityKnownToEnemy = true;
                                        }
                                        Debug.Log("Sanctity is unlocked");
                                    }
                                    else if (arg == 3)
                                    {
                                        if (isPlayerTurn)
                                        {
                                            JuryMorals[i].FairnessKnownToPlayer = true;
                                        }
                                        else
                                        {
                                            JuryMorals[i].FairnessKnownToEnemy = true;
                                        }
                                        Debug.Log("Fairness is unlocked");
                                    }
                                    else if (arg == 4)
                                    {
                                        if (isPlayerTurn)
                                        {
                                            JuryMorals[i].LoyaltyKnownToPlayer = true;
                                        }
                                        else
                                        {
                                            JuryMorals[i].LoyaltyKnownToEnemy = true;
                                        }
                                        Debug.Log("Loyalty is unlocked");
                                    }
                                }

                            }
                        }
                    }
                }
                //SHAME
                else if (choosenAbilityIndex == 6)
                {
                    for (int j = 0; j < selectedJuries.Length; j++)
                    {
                        if (Mathf.Abs(selectedJuries[j]) == i)
                        {
                            Debug.Log("Jury " + i + " wont generate negative goodwill this turn because of shame");
                            Debug.Log("Total goodwill was: " + tmpProducedGoodWill);
                            // Shame recomputes each moral with CalculateGoodwill, passing the
                            // juror's current part for that moral as the first input, and raises
                            // any negative result to zero, so the new total is never negative.
                            // Example: a current part of -2.5 with argument value 2 gives -4.5,
                            // stored as 0; a part of 2.5 gives 4.5.
                            float tmpTotalGW = 0.0f;
                            for (int arg = 0; arg < ArgMoralValues.Length; arg++)
                            {
                                Debug.Log("Arg " + arg + " Moral:" + ArgMoralValues[arg]);
                                float tmpVal = 0.0f;
                                if (arg == 0)
                                {
                                    tmpVal = JuryCurrentAuths[i];
                                }
                                else if (arg == 1)
                                {
                                    tmpVal = JuryCurrentCares[i];
                                }
                                else if (arg == 2)
                                {
                                    tmpVal = JuryCurrentSanctities[i];
                                }
                                else if (arg == 3)
                                {
                                    tmpVal = JuryCurrentFairness[i];
                                }
                                else if (arg == 4)
                                {
                                    tmpVal = JuryCurrentLoyalties[i];
                                }
                                float goodwill = CalculateGoodwill(tmpVal, ArgMoralValues[arg]);

                                if (goodwill < 0.0f)
                                    goodwill = 0.0f;

                                tmpTotalGW += goodwill;

                                if (arg == 0)
                                {
                                    JuryCurrentAuths[i] = goodwill;
                                }
                                else if (arg == 1)
                                {
                                    JuryCurrentCares[i] = goodwill;
                                }
                                else if (arg == 2)
                                {
                                    JuryCurrentSanctities[i] = goodwill;
                                }
                                else if (arg == 3)
                                {
                                    JuryCurrentFairness[i] = goodwill;
                                }
                                else if (arg == 4)
                                {
                                    JuryCurrentLoyalties[i] = goodwill;
                                }
                            }
                            Debug.Log("New Total Goodwill is: " + tmpTotalGW);
                            tmpProducedGoodWill = tmpTotalGW;
                        }
                    }

                }
                //FOSTER ADVOCACY
                else if (choosenAbilityIndex == 7)
                {
                    for (int jq = 0; jq < selectedJuries.Length; jq++)
                    {
                        if (Mathf.Abs(selectedJuries[jq]) == i)
                        {
                            Debug.Log("Jury " + i + " will be the foster advocate");

                            // Foster advocacy acts on the jurors seated left and right of the
                            // selected one, found through the child order of the juror container.
                            // -1 marks a missing neighbour, and JuryFloat.index maps a seat back
                            // to a juror index.
                            int[] indexes = courtroomUIController.LeftRightCenterJurySiblingIndexes(i);

                            Transform Container = courtroomUIController.jurorsGraphicRaycaster.transform;

                            Debug.Log("Foster Advocate:" + Container.GetChild(indexes[1]).name);

                            //If left is present
                            if (indexes[0] != -1)
                            {
                                int leftInd = Container.GetChild(indexes[0]).GetComponent<JuryFloat>().index;

                                Debug.Log("Left One:" + Container.GetChild(indexes[0]).name);
                                Debug.Log("Arg Auth:" + ArgMoralValues[0]);
                                Debug.Log("Jury Auth:" + JuryMorals[i].Authority);
                                Debug.Log("Jury -1 Auth:" + JuryMorals[leftInd].Authority);
                                // For each moral where the selected juror's sign matches the
                                // argument's, the neighbour's goodwill for that moral is added
                                // once more if the neighbour matches too, and subtracted if it
                                // does not. Example: argument Authority 2 with neighbour Authority
                                // 0.5 adds 2.5; with neighbour -0.5 the goodwill is -2.5, and
                                // subtracting it adds 2.5. A moral of 0 on either juror gives no
                                // change.
                                if ((JuryMorals[i].Authority > 0 && ArgMoralValues[0] > 0) ||
                                    (JuryMorals[i].Authority < 0 && ArgMoralValues[0] < 0))
                                {
                                    Debug.Log("Foster jury aligns with authority.");
                                    if ((JuryMorals[leftInd].Authority > 0 && ArgMoralValues[0] > 0) ||
                                        (JuryMorals[leftInd].Authority < 0 && ArgMoralValues[0] < 0))
                                    {
                                        Debug.Log("Left jury aligns with authority too. We will increase the effect");
                                        float gW = CalculateGoodwill(JuryMorals[leftInd].Authority, ArgMoralValues[0]);

                                        juryGWs[leftInd] += gW;
                                        JuryCurrentGWs[leftInd] += gW;
                                        JuryCurrentAuths[leftInd] += gW;
                                    }
                                    else
                                    {
                                        Debug.Log("Left jury not aligns with authority. We will delete its effect");
                                        float gW = CalculateGoodwill(JuryMorals[leftInd].Authority, ArgMoralValues[0]);

                                        juryGWs[leftInd] -= gW;
                                        JuryCurrentGWs[leftInd] -= gW;
                                        JuryCurrentAuths[leftInd] -= gW;
                                    }
                                }
                                Debug.Log("Arg Care:" + ArgMoralValues[1]);
                                Debug.Log("Jury Care:" + JuryMorals[i].Care);
                                Debug.Log("Jury -1 Care:" + JuryMorals[leftInd].Care);
                                if ((JuryMorals[i].Care > 0 && ArgMoralValues[1] > 0) ||
                                    (JuryMorals[i].Care < 0 && ArgMoralValues[1] < 0))
                                {
                                    Debug.Log("Foster jury aligns with care.");
                                    if ((JuryMorals[leftInd].Care > 0 && ArgMoralValues[1] > 0) ||
                                        (JuryMorals[leftInd].Care < 0 && ArgMoralValues[1] < 0))
                                    {
                                        Debug.Log("Left jury aligns with care too. We will increase the effect");
                                        float gW = CalculateGoodwill(JuryMorals[leftInd].Care, ArgMoralValues[1]);

                                        juryGWs[leftInd] += gW;
                                        JuryCurrentGWs[leftInd] += gW;
                                        JuryCurrentCares[leftInd] += gW;
                                    }
                                    else
                                    {
                                        Debug.Log("Left jury not aligns with care. We will delete its effect");
                                        float gW = CalculateGoodwill(JuryMorals[leftInd].Care, ArgMoralValues[1]);

                                        juryGWs[leftInd] -= gW;
                                        JuryCurrentGWs[leftInd] -= gW;
                                        JuryCurrentCares[leftInd] -= gW;
                                    }
                                }
                                Debug.Log("Arg Sanc:" + ArgMoralValues[2]);
                                Debug.Log("Jury Sanc:" + JuryMorals[i].Sanctity);
                                Debug.Log("Jury -1 Sanc:" + JuryMorals[leftInd].Sanctity);
                                if ((JuryMorals[i].Sanctity > 0 && ArgMoralValues[2] > 0) ||
                                    (JuryMorals[i].Sanctity < 0 && ArgMoralValues[2] < 0))
                                {
                                    Debug.Log("Foster jury aligns with sanctity.");
                                    if ((JuryMorals[leftInd].Sanctity > 0 && ArgMoralValues[2] > 0) ||
                                        (JuryMorals[leftInd].Sanctity < 0 && ArgMoralValues[2] < 0))
                                    {
                                        Debug.Log("Left jury aligns with sanctity too. We will increase the effect");
                                        float gW = CalculateGoodwill(JuryMorals[leftInd].Sanctity, ArgMoralValues[2]);

                                        juryGWs[leftInd] += gW;
                                        JuryCurrentGWs[leftInd] += gW;
                                        JuryCurrentSanctities[leftInd] += gW;
                                    }
                                    else
                                    {
                                        Debug.Log("Left jury not aligns with sanctity. We will delete its effect");
                                        float gW = CalculateGoodwill(JuryMorals[leftInd].Sanctity, ArgMoralValues[2]);

                                        juryGWs[leftInd] -= gW;
                                        JuryCurrentGWs[leftInd] -= gW;
                                        JuryCurrentSanctities[leftInd] -= gW;
                                    }
                                }
                                Debug.Log("Arg Fair:" + ArgMoralValues[3]);
                                Debug.Log("Jury Fair:" + JuryMorals[i].Fairness);
                                Debug.Log("Jury -1 Fair:" + JuryMorals[i].Fairness);
                                if ((JuryMorals[i].Fairness > 0 && ArgMoralValues[3] > 0) ||
                                    (JuryMorals[i].Fairness < 0 && ArgMoralValues[3] < 0))
                                {
                                    Debug.Log("Foster jury aligns with fair.");
                                    if ((JuryMorals[leftInd].Fairness > 0 && ArgMoralValues[3] > 0) ||
                                        (JuryMorals[leftInd].Fairness < 0 && ArgMoralValues[3] < 0))
                                    {
                                        Debug.Log("Left jury aligns with fair too. We will increase the effect");
                                        float gW = CalculateGoodwill(JuryMorals[leftInd].Fairness, ArgMoralValues[3]);

                                        juryGWs[leftInd] += gW;
                                        JuryCurrentGWs[leftInd] += gW;
                                        JuryCurrentFairness[leftInd] += gW;
                                    }
                                    else
                                    {
                                        Debug.Log("Left jury not aligns with fair. We will delete its effect");
                                        float gW = CalculateGoodwill(JuryMorals[leftInd].Fairness, ArgMoralValues[3]);

                                        juryGWs[leftInd] -= gW;
                                        JuryCurrentGWs[leftInd] -= gW;
                                        JuryCurrentFairness[leftInd] -= gW;
                                    }
                                }
                                Debug.Log("Arg Loyal:" + ArgMoralValues[4]);
                                Debug.Log("Jury Loyal:" + JuryMorals[i].Loyalty);
                                Debug.Log("Jury -1 Loyal:" + JuryMorals[leftInd].Loyalty);
                                if ((JuryMorals[i].Loyalty > 0 && ArgMoralValues[4] > 0) ||
                                    (JuryMorals[i].Loyalty < 0 && ArgMoralValues[4] < 0))
                                {
                                    Debug.Log("Foster jury aligns with loyalty.");
                                    if ((JuryMorals[leftInd].Loyalty > 0 && ArgMoralValues[4] > 0) ||
                                        (JuryMorals[leftInd].Loyalty < 0 && ArgMoralValues[4] < 0))
                                    {
                                        Debug.Log("Left jury aligns with loyalty too. We will increase the effect");
                                        float gW = CalculateGoodwill(JuryMorals[leftInd].Loyalty, ArgMoralValues[4]);

                                        juryGWs[leftInd] += gW;
                                        JuryCurrentGWs[leftInd] += gW;
                                        JuryCurrentLoyalties[leftInd] += gW;
                                    }
                                    else
                                    {
                                        Debug.Log("Left jury not aligns with loyalty. We will delete its effect");
                                        float gW = CalculateGoodwill(JuryMorals[leftInd].Loyalty, ArgMoralValues[4]);

                                        juryGWs[leftInd] -= gW;
                                        JuryCurrentGWs[leftInd] -= gW;
                                        JuryCurrentLoyalties[leftInd] -= gW;
                                    }
                                }

                            }
                            //if right container sibling index is different than -1
                            if (indexes[2] != -1)
                            {
                                // The right-hand neighbour gets the same treatment as the left
                                // one.
                                int rightInd = Container.GetChild(indexes[2]).GetComponent<JuryFloat>().index;

                                Debug.Log("Left One:" + Container.GetChild(indexes[2]).name);
                                Debug.Log("Arg Auth:" + ArgMoralValues[0]);
                                Debug.Log("Jury Auth:" + JuryMorals[i].Authority);
                                Debug.Log("Jury -1 Auth:" + JuryMorals[rightInd].Authority);
                                if ((JuryMorals[i].Authority > 0 && ArgMoralValues[0] > 0) ||
                                    (JuryMorals[i].Authority < 0 && ArgMoralValues[0] < 0))
                                {
                                    Debug.Log("Foster jury aligns with authority.");
                                    if ((JuryMorals[rightInd].Authority > 0 && ArgMoralValues[0] > 0) ||
                                        (JuryMorals[rightInd].Authority < 0 && ArgMoralValues[0] < 0))
                                    {
                                        Debug.Log("Left jury aligns with authority too. We will increase the effect");
                                        float gW = CalculateGoodwill(JuryMorals[rightInd].Authority, ArgMoralValues[0]);

                                        juryGWs[rightInd] += gW;
                                        JuryCurrentGWs[rightInd] += gW;
                                        JuryCurrentAuths[rightInd] += gW;
                                    }
                                    else
                                    {
                                        Debug.Log("Left jury not aligns with authority. We will delete its effect");
                                        float gW = CalculateGoodwill(JuryMorals[rightInd].Authority, ArgMoralValues[0]);

                                        juryGWs[rightInd] -= gW;
                                        JuryCurrentGWs[rightInd] -= gW;
                                        JuryCurrentAuths[rightInd] -= gW;
                                    }
                                }
                                Debug.Log("Arg Care:" + ArgMoralValues[1]);
                                Debug.Log("Jury Care:" + JuryMorals[i].Care);
                                Debug.Log("Jury -1 Care:" + JuryMorals[rightInd].Care);
                                if ((JuryMorals[i].Care > 0 && ArgMoralValues[1] > 0) ||
                                    (JuryMorals[i].Care < 0 && ArgMoralValues[1] < 0))
                                {
                                    Debug.Log("Foster jury aligns with care.");
                                    if ((JuryMorals[rightInd].Care > 0 && ArgMoralValues[1] > 0) ||
                                        (JuryMorals[rightInd].Care < 0 && ArgMoralValues[1] < 0))
                                    {
                                        Debug.Log("Left jury aligns with care too. We will increase the effect");
                                        float gW = CalculateGoodwill(JuryMorals[rightInd].Care, ArgMoralValues[1]);

                                        juryGWs[rightInd] += gW;
                                        JuryCurrentGWs[rightInd] += gW;
                                        JuryCurrentCares[rightInd] += gW;
                                    }
                                    else
                                    {
                                        Debug.Log("Left jury not aligns with care. We will delete its effect");
                                        float gW = CalculateGoodwill(JuryMorals[rightInd].Care, ArgMoralValues[1]);

                                        juryGWs[rightInd] -= gW;
                                        JuryCurrentGWs[rightInd] -= gW;
                                        JuryCurrentCares[rightInd] -= gW;
                                    }
                                }
                                Debug.Log("Arg Sanc:" + ArgMoralValues[2]);
                                Debug.Log("Jury Sanc:" + JuryMorals[i].Sanctity);
                                Debug.Log("Jury -1 Sanc:" + JuryMorals[rightInd].Sanctity);
                                if ((JuryMorals[i].Sanctity > 0 && ArgMoralValues[2] > 0) ||
                                    (JuryMorals[i].Sanctity < 0 && ArgMoralValues[2] < 0))
                                {
                                    Debug.Log("Foster jury aligns with sanctity.");
                                    if ((JuryMorals[rightInd].Sanctity > 0 && ArgMoralValues[2] > 0) ||
                                        (JuryMorals[rightInd].Sanctity < 0 && ArgMoralValues[2] < 0))
                                    {
                                        Debug.Log("Left jury aligns with sanctity too. We will increase the effect");
                                        float gW = CalculateGoodwill(JuryMorals[rightInd].Sanctity, ArgMoralValues[2]);

                                        juryGWs[rightInd] += gW;
                                        JuryCurrentGWs[rightInd] += gW;
                                        JuryCurrentSanctities[rightInd] += gW;
                                    }
                                    else
                                    {
                                        Debug.Log("Left jury not aligns with sanctity. We will delete its effect");
                                        float gW = CalculateGoodwill(JuryMorals[rightInd].Sanctity, ArgMoralValues[2]);

                                        juryGWs[rightInd] -= gW;
                                        JuryCurrentGWs[rightInd] -= gW;
                                        JuryCurrentSanctities[rightInd] -= gW;
                                    }
                                }
                                Debug.Log("Arg Fair:" + ArgMoralValues[3]);
                                Debug.Log("Jury Fair:" + JuryMorals[i].Fairness);
                                Debug.Log("Jury -1 Fair:" + JuryMorals[i].Fairness);
                                if ((JuryMorals[i].Fairness > 0 && ArgMoralValues[3] > 0) ||
                                    (JuryMorals[i].Fairness < 0 && ArgMoralValues[3] < 0))
                                {
                                    Debug.Log("Foster jury aligns with fair.");
                                    if ((JuryMorals[rightInd].Fairness > 0 && ArgMoralValues[3] > 0) ||
                                        (JuryMorals[rightInd].Fairness < 0 && ArgMoralValues[3] < 0))
                                    {
                                        Debug.Log("Left jury aligns with fair too. We will increase the effect");
                                        float gW = CalculateGoodwill(JuryMorals[rightInd].Fairness, ArgMoralValues[3]);

                                        juryGWs[rightInd] += gW;
                                        JuryCurrentGWs[rightInd] += gW;
                                        JuryCurrentFairness[rightInd] += gW;
                                    }
                                    else
                                    {
                                        Debug.Log("Left jury not aligns with fair. We will delete its effect");
                                        float gW = CalculateGoodwill(JuryMorals[rightInd].Fairness, ArgMoralValues[3]);

                                        juryGWs[rightInd] -= gW;
                                        JuryCurrentGWs[rightInd] -= gW;
                                        JuryCurrentFairness[rightInd] -= gW;
                                    }
                                }
                                Debug.Log("Arg Loyal:" + ArgMoralValues[4]);
                                Debug.Log("Jury Loyal:" + JuryMorals[i].Loyalty);
                                Debug.Log("Jury -1 Loyal:" + JuryMorals[rightInd].Loyalty);
                                if ((JuryMorals[i].Loyalty > 0 && ArgMoralValues[4] > 0) ||
                                    (JuryMorals[i].Loyalty < 0 && ArgMoralValues[4] < 0))
                                {
                                    Debug.Log("Foster jury aligns with loyalty.");
                                    if ((JuryMorals[rightInd].Loyalty > 0 && ArgMoralValues[4] > 0) ||
                                        (JuryMorals[rightInd].Loyalty < 0 && ArgMoralValues[4] < 0))
                                    {
                                        Debug.Log("Left jury aligns with loyalty too. We will increase the effect");
                                        float gW = CalculateGoodwill(JuryMorals[rightInd].Loyalty, ArgMoralValues[4]);

                                        juryGWs[rightInd] += gW;
                                        JuryCurrentGWs[rightInd] += gW;
                                        JuryCurrentLoyalties[rightInd] += gW;
                                    }
                                    else
                                    {
                                        Debug.Log("Left jury not aligns with loyalty. We will delete its effect");
                                        float gW = CalculateGoodwill(JuryMorals[rightInd].Loyalty, ArgMoralValues[4]);

                                        juryGWs[rightInd] -= gW;
                                        JuryCurrentGWs[rightInd] -= gW;
                                        JuryCurrentLoyalties[rightInd] -= gW;
                                    }
                                }
                            }
                        }
                    }
                }
                //BIG DATA
                else if (choosenAbilityIndex == 8)
                {
                    for (int j = 0; j < selectedJuries.Length; j++)
                    {
                        if (Mathf.Abs(selectedJuries[j]) == i)
                        {
                            Debug.Log("Big data applied to jury " + i);
                            // Big data raises only positive goodwill, by 5% per known moral.
                            // Example: 10 known morals turn 3 into 3 × 1.5 = 4.5. Negative or zero
                            // goodwill is left as it is.
                            float val = (float)knownMoralCount * 0.05f;
                            Debug.Log("Known moral:" + knownMoralCount);
                            Debug.Log("Old Goodwill:" + tmpProducedGoodWill);

                            if (tmpProducedGoodWill > 0.0f)
                            {
                                tmpProducedGoodWill += tmpProducedGoodWill * val;
                            }

                            Debug.Log("New Goodwill:" + tmpProducedGoodWill);
                        }
                    }
                }
                //LOBBYING
                else if (choosenAbilityIndex == 9)
                {
                    for (int j = 0; j < selectedJuries.Length; j++)
                    {
                        if (Mathf.Abs(selectedJuries[j]) == i)
                        {
                            Debug.Log("Jury " + i + " will be the lobbying jury");
                            int[] indexes = courtroomUIController.LeftRightCenterJurySiblingIndexes(i);

                            Transform Container = courtroomUIController.jurorsGraphicRaycaster.transform;

                            // Lobbying gives each neighbour half of the goodwill that the
                            // centre-seat juror's own morals would produce for this argument,
                            // moral by moral, whatever the neighbour's own morals are. Example:
                            // that juror's Care 0.5 with argument Care 2 gives 2.5, so the
                            // neighbour gains 1.25 on Care.
                            int lobbyMaker = Container.GetChild(indexes[1]).GetComponent<JuryFloat>().index;

                            Debug.Log("Lobby Maker:" + Container.GetChild(indexes[1]).name);

                            //If left is present
                            if (indexes[0] != -1)
                            {
                                int leftInd = Container.GetChild(indexes[0]).GetComponent<JuryFloat>().index;

                                Debug.Log("Left One:" + Container.GetChild(indexes[0]).name);
                                Debug.Log("Arg Auth:" + ArgMoralValues[0]);
                                Debug.Log("Jury Auth:" + JuryMorals[i].Authority);
                                Debug.Log("Jury -1 Auth:" + JuryMorals[leftInd].Authority);

                                float gW = CalculateGoodwill(JuryMorals[lobbyMaker].Authority, ArgMoralValues[0]);
                                juryGWs[leftInd] += gW * (0.5f);
                                JuryCurrentGWs[leftInd] += gW * (0.5f);
                                JuryCurrentAuths[leftInd] += gW * (0.5f);

                                Debug.Log("Arg Care:" + ArgMoralValues[1]);
                                Debug.Log("Jury Care:" + JuryMorals[i].Care);
                                Debug.Log("Jury -1 Care:" + JuryMorals[leftInd].Care);

                                gW = CalculateGoodwill(JuryMorals[lobbyMaker].Care, ArgMoralValues[1]);
                                juryGWs[leftInd] += gW * (0.5f);
                                JuryCurrentGWs[leftInd] += gW * (0.5f);
                                JuryCurrentCares[leftInd] += gW * (0.5f);

                                Debug.Log("Arg Sanc:" + ArgMoralValues[2]);
                                Debug.Log("Jury Sanc:" + JuryMorals[i].Sanctity);
                                Debug.Log("Jury -1 Sanc:" + JuryMorals[leftInd].Sanctity);

                                gW = CalculateGoodwill(JuryMorals[lobbyMaker].Sanctity, ArgMoralValues[2]);
                                juryGWs[leftInd] += gW * (0.5f);
                                JuryCurrentGWs[leftInd] += gW * (0.5f);
                                JuryCurrentSanctities[leftInd] += gW * (0.5f);

                                Debug.Log("Arg Fair:" + ArgMoralValues[3]);
                                Debug.Log("Jury Fair:" + JuryMorals[i].Fairness);
                                Debug.Log("Jury -1 Fair:" + JuryMorals[i].Fairness);
                                gW = CalculateGoodwill(JuryMorals[lobbyMaker].Fairness, ArgMoralValues[3]);
                                juryGWs[leftInd] += gW * (0.5f);
                                JuryCurrentGWs[leftInd] += gW * (0.5f);
                                JuryCurrentFairness[leftInd] += gW * (0.5f);

                                Debug.Log("Arg Loyal:" + ArgMoralValues[4]);
                                Debug.Log("Jury Loyal:" + JuryMorals[i].Loyalty);
                                Debug.Log("Jury -1 Loyal:" + JuryMorals[leftInd].Loyalty);

                                gW = CalculateGoodwill(JuryMorals[lobbyMaker].Loyalty, ArgMoralValues[4]);
                                juryGWs[leftInd] += gW * (0.5f);
                                JuryCurrentGWs[leftInd] += gW * (0.5f);
                                JuryCurrentLoyalties[leftInd] += gW * (0.5f);
                            }
                            //if right container sibling index is different than -1
                            if (indexes[2] != -1)
                            {
                                // The right neighbour receives the same half share.
                                int leftInd = Container.GetChild(indexes[2]).GetComponent<JuryFloat>().index;

                                Debug.Log("Left One:" + Container.GetChild(indexes[2]).name);
                                Debug.Log("Arg Auth:" + ArgMoralValues[0]);
                                Debug.Log("Jury Auth:" + JuryMorals[i].Authority);
                                Debug.Log("Jury -1 Auth:" + JuryMorals[leftInd].Authority);

                                float gW = CalculateGoodwill(JuryMorals[lobbyMaker].Authority, ArgMoralValues[0]);
                                juryGWs[leftInd] += gW * (0.5f);
                                JuryCurrentGWs[leftInd] += gW * (0.5f);
                                JuryCurrentAuths[leftInd] += gW * (0.5f);

                                Debug.Log("Arg Care:" + ArgMoralValues[1]);
                                Debug.Log("Jury Care:" + JuryMorals[i].Care);
                                Debug.Log("Jury -1 Care:" + JuryMorals[leftInd].Care);

                                gW = CalculateGoodwill(JuryMorals[lobbyMaker].Care, ArgMoralValues[1]);
                                juryGWs[leftInd] += gW * (0.5f);
                                JuryCurrentGWs[leftInd] += gW * (0.5f);
                                JuryCurrentCares[leftInd] += gW * (0.5f);

                                Debug.Log("Arg Sanc:" + ArgMoralValues[2]);
                                Debug.Log("Jury Sanc:" + JuryMorals[i].Sanctity);
                                Debug.Log("Jury -1 Sanc:" + JuryMorals[leftInd].Sanctity);

                                gW = CalculateGoodwill(JuryMorals[lobbyMaker].Sanctity, ArgMoralValues[2]);
                                juryGWs[leftInd] += gW * (0.5f);
                                JuryCurrentGWs[leftInd] += gW * (0.5f);
                                JuryCurrentSanctities[leftInd] += gW * (0.5f);

                                Debug.Log("Arg Fair:" + ArgMoralValues[3]);
                                Debug.Log("Jury Fair:" + JuryMorals[i].Fairness);
                                Debug.Log("Jury -1 Fair:" + JuryMorals[i].Fairness);
                                gW = CalculateGoodwill(JuryMorals[lobbyMaker].Fairness, ArgMoralValues[3]);
                                juryGWs[leftInd] += gW * (0.5f);
                                JuryCurrentGWs[leftInd] += gW * (0.5f);
                                JuryCurrentFairness[leftInd] += gW * (0.5f);

                                Debug.Log("Arg Loyal:" + ArgMoralValues[4]);
                                Debug.Log("Jury Loyal:" + JuryMorals[i].Loyalty);
                                Debug.Log("Jury -1 Loyal:" + JuryMorals[leftInd].Loyalty);

                                gW = CalculateGoodwill(JuryMorals[lobbyMaker].Loyalty, ArgMoralValues[4]);
                                juryGWs[leftInd] += gW * (0.5f);
                                JuryCurrentGWs[leftInd] += gW * (0.5f);
                                JuryCurrentLoyalties[leftInd] += gW * (0.5f);
                            }
                        }
                    }
                }
                //HAWK VISION
                else if (choosenAbilityIndex == 10)
                {
                    for (int j = 0; j < selectedJuries.Length; j++)
                    {
                        if (Mathf.Abs(selectedJuries[j]) == i)
                        {
                            bool percGuessSuccessful = false;

                            if ((tmpProducedGoodWill > 0.0f && selectedJuries[j] >= 0))
                            {
                                Debug.Log("JURY(" + i + "): Correct HAWK EYE GUESS");
                                Debug.Log("TGW:" + tmpProducedGoodWill);
                                percGuessSuccessful = true;
                            }
                            else if ((tmpProducedGoodWill < 0.0f && selectedJuries[j] < 0))
                            {
                                Debug.Log("JURY(" + i + "): Correct HAWK EYE GUESS");
                                Debug.Log("TGW:" + tmpProducedGoodWill);
                                percGuessSuccessful = true;
                            }

                            if (percGuessSuccessful) //if one of the conditions are positive
                            {
                                // Only the acting side's knowledge is checked.
                                bool isAuthKnown = isPlayerTurn ? JuryMorals[i].AuthKnownToPlayer : JuryMorals[i].AuthKnownToEnemy;
                                bool isCareKnown = isPlayerTurn ? JuryMorals[i].CareKnownToPlayer : JuryMorals[i].CareKnownToEnemy;
                                bool isSanctityKnown = isPlayerTurn ? JuryMorals[i].SanctityKnownToPlayer : JuryMorals[i].SanctityKnownToEnemy;
                                bool isFairnessKnown = isPlayerTurn ? JuryMorals[i].FairnessKnownToPlayer : JuryMorals[i].FairnessKnownToEnemy;
                                bool isLoyaltyKnown = isPlayerTurn ? JuryMorals[i].LoyaltyKnownToPlayer : JuryMorals[i].LoyaltyKnownToEnemy;

                                // When the acting side already knows all five of this juror's
                                // morals, every positive part is doubled and the total grows by
                                // the same amounts. Example: parts 2, 1 and -1 (total 2) become 4,
                                // 2 and -1 (total 5).
                                if (isAuthKnown && isCareKnown && isSanctityKnown && isFairnessKnown && isLoyaltyKnown)
                                {
                                    if (JuryCurrentAuths[i] > 0.0f)
                                    {
                                        Debug.Log("Jury authority gw will be multiplied by 2");
                                        tmpProducedGoodWill += JuryCurrentAuths[i];
                                        JuryCurrentAuths[i] = JuryCurrentAuths[i] * 2.0f;
                                    }
                                    if (JuryCurrentCares[i] > 0.0f)
                                    {
                                        Debug.Log("Jury care gw will be multiplied by 2");
                                        tmpProducedGoodWill += JuryCurrentCares[i];
                                        JuryCurrentCares[i] = JuryCurrentCares[i] * (2f);
                                    }
                                    if (JuryCurrentFairness[i] > 0.0f)
                                    {
                                        Debug.Log("Jury fairness gw will be multiplied by 2");
                                        tmpProducedGoodWill += JuryCurrentFairness[i];
                                        JuryCurrentFairness[i] = JuryCurrentFairness[i] * (2f);
                                    }
                                    if (JuryCurrentLoyalties[i] > 0.0f)
                                    {
                                        Debug.Log("Jury loyalty gw will be multiplied by 2");
                                        tmpProducedGoodWill += JuryCurrentLoyalties[i];
                                        JuryCurrentLoyalties[i] = JuryCurrentLoyalties[i] * (2f);
                                    }
                                    if (JuryCurrentSanctities[i] > 0.0f)
                                    {
                                        Debug.Log("Jury sanctity gw will be multiplied by 2");
                                        tmpProducedGoodWill += JuryCurrentSanctities[i];
                                        JuryCurrentSanctities[i] = JuryCurrentSanctities[i] * (2f);
                                    }
                                }
                                else
                                {
                                    // With any moral still hidden, a right guess reveals all five
                                    // to the acting side instead, so the next right guess on this
                                    // juror takes the doubling branch.
                                    if (isPlayerTurn)
                                    {
                                        JuryMorals[i].AuthKnownToPlayer = true;
                                        JuryMorals[i].CareKnownToPlayer = true;
                                        JuryMorals[i].SanctityKnownToPlayer = true;
                                        JuryMorals[i].FairnessKnownToPlayer = true;
                                        JuryMorals[i].LoyaltyKnownToPlayer = true;
                                    }
                                    else
                                    {
                                        JuryMorals[i].AuthKnownToEnemy = true;
                                        JuryMorals[i].CareKnownToEnemy = true;
                                        JuryMorals[i].SanctityKnownToEnemy = true;
                                        JuryMorals[i].FairnessKnownToEnemy = true;
                                        JuryMorals[i].LoyaltyKnownToEnemy = true;
                                    }
                                }
                            }
                        }
                    }
                }
                //POLARIZE 
                else if (choosenAbilityIndex == 11)
                {
                    for (int j = 0; j < selectedJuries.Length; j++)
                    {
                        if (Mathf.Abs(selectedJuries[j]) == i)
                        {
                            Debug.Log("Jury " + i + " will be the polarized jury");
                            // Polarize pushes the selected juror away from its neighbours. For
                            // each neighbour and each moral, it subtracts half of the goodwill
                            // that the neighbour's moral would produce for this argument. Example:
                            // a neighbour's Authority 0.5 with argument Authority 2 gives 2.5, so
                            // the juror loses 1.25 on Authority and in total.
                            int[] indexes = courtroomUIController.LeftRightCenterJurySiblingIndexes(i);

                            Transform Container = courtroomUIController.jurorsGraphicRaycaster.transform;

                            int lobbyMaker = Container.GetChild(indexes[1]).GetComponent<JuryFloat>().index;

                            Debug.Log("Lobby Maker:" + Container.GetChild(indexes[1]).name);

                            //If left is present
                            if (indexes[0] != -1)
                            {
                                int leftInd = Container.GetChild(indexes[0]).GetComponent<JuryFloat>().index;

                                Debug.Log("Left One:" + Container.GetChild(indexes[0]).name);
                                Debug.Log("Arg Auth:" + ArgMoralValues[0]);
                                Debug.Log("Jury Auth:" + JuryMorals[i].Authority);
                                Debug.Log("Jury -1 Auth:" + JuryMorals[leftInd].Authority);

                                float gW = CalculateGoodwill(JuryMorals[leftInd].Authority, ArgMoralValues[0]);

                                JuryCurrentAuths[i] += (-0.5f) * gW;
                                tmpProducedGoodWill += (-0.5f) * gW;

                                Debug.Log("Arg Care:" + ArgMoralValues[1]);
                                Debug.Log("Jury Care:" + JuryMorals[i].Care);
                                Debug.Log("Jury -1 Care:" + JuryMorals[leftInd].Care);

                                gW = CalculateGoodwill(JuryMorals[leftInd].Care, ArgMoralValues[1]);
                                JuryCurrentCares[i] += (-0.5f) * gW;
                                tmpProducedGoodWill += (-0.5f) * gW;

                                Debug.Log("Arg Sanc:" + ArgMoralValues[2]);
                                Debug.Log("Jury Sanc:" + JuryMorals[i].Sanctity);
                                Debug.Log("Jury -1 Sanc:" + JuryMorals[leftInd].Sanctity);

                                gW = CalculateGoodwill(JuryMorals[leftInd].Sanctity, ArgMoralValues[2]);
                                JuryCurrentSanctities[i] += (-0.5f) * gW;
                                tmpProducedGoodWill += (-0.5f) * gW;

                                Debug.Log("Arg Fair:" + ArgMoralValues[3]);
                                Debug.Log("Jury Fair:" + JuryMorals[i].Fairness);
                                Debug.Log("Jury -1 Fair:" + JuryMorals[i].Fairness);
                                gW = CalculateGoodwill(JuryMorals[leftInd].Fairness, ArgMoralValues[3]);
                                JuryCurrentFairness[i] += (-0.5f) * gW;
                                tmpProducedGoodWill += (-0.5f) * gW;

                                Debug.Log("Arg Loyal:" + ArgMoralValues[4]);
                                Debug.Log("Jury Loyal:" + JuryMorals[i].Loyalty);
                                Debug.Log("Jury -1 Loyal:" + JuryMorals[leftInd].Loyalty);

                                gW = CalculateGoodwill(JuryMorals[leftInd].Loyalty, ArgMoralValues[4]);
                                JuryCurrentSanctities[i] += (-0.5f) * gW;
                                tmpProducedGoodWill += (-0.5f) * gW;
                            }
                            //if right container sibling index is different than -1
                            if (indexes[2] != -1)
                            {
                                // The right neighbour is subtracted the same way, so two
                                // like-minded neighbours double the push.
                                int rightInd = Container.GetChild(indexes[2]).GetComponent<JuryFloat>().index;

                                Debug.Log("Right One:" + Container.GetChild(indexes[2]).name);
                                Debug.Log("Arg Auth:" + ArgMoralValues[0]);
                                Debug.Log("Jury Auth:" + JuryMorals[i].Authority);
                                Debug.Log("Jury +1 Auth:" + JuryMorals[rightInd].Authority);

                                float gW = CalculateGoodwill(JuryMorals[rightInd].Authority, ArgMoralValues[0]);

                                JuryCurrentAuths[i] += (-0.5f) * gW;
                                tmpProducedGoodWill += (-0.5f) * gW;

                                Debug.Log("Arg Care:" + ArgMoralValues[1]);
                                Debug.Log("Jury Care:" + JuryMorals[i].Care);
                                Debug.Log("Jury +1 Care:" + JuryMorals[rightInd].Care);

                                gW = CalculateGoodwill(JuryMorals[rightInd].Care, ArgMoralValues[1]);
                                JuryCurrentCares[i] += (-0.5f) * gW;
                                tmpProducedGoodWill += (-0.5f) * gW;

                                Debug.Log("Arg Sanc:" + ArgMoralValues[2]);
                                Debug.Log("Jury Sanc:" + JuryMorals[i].Sanctity);
                                Debug.Log("Jury +1 Sanc:" + JuryMorals[rightInd].Sanctity);

                                gW = CalculateGoodwill(JuryMorals[rightInd].Sanctity, ArgMoralValues[2]);
                                JuryCurrentSanctities[i] += (-0.5f) * gW;
                                tmpProducedGoodWill += (-0.5f) * gW;

                                Debug.Log("Arg Fair:" + ArgMoralValues[3]);
                                Debug.Log("Jury Fair:" + JuryMorals[i].Fairness);
                                Debug.Log("Jury +1 Fair:" + JuryMorals[i].Fairness);
                                gW = CalculateGoodwill(JuryMorals[rightInd].Fairness, ArgMoralValues[3]);
                                JuryCurrentFairness[i] += (-0.5f) * gW;
                                tmpProducedGoodWill += (-0.5f) * gW;

                                Debug.Log("Arg Loyal:" + ArgMoralValues[4]);
                                Debug.Log("Jury Loyal:" + JuryMorals[i].Loyalty);
                                Debug.Log("Jury +1 Loyal:" + JuryMorals[rightInd].Loyalty);

                                gW = CalculateGoodwill(JuryMorals[rightInd].Loyalty, ArgMoralValues[4]);
                                JuryCurrentSanctities[i] += (-0.5f) * gW;
                                tmpProducedGoodWill += (-0.5f) * gW;
                            }
                        }
                    }
                }
            }
            #endregion

            //For left or right positive goodwill increase
            if (tmpProducedGoodWill < minGoodWillIndex)
                minGoodWillIndex = tmpProducedGoodWill;

            if (tmpProducedGoodWill > maxGoodWillIndex)
                maxGoodWillIndex = tmpProducedGoodWill;

            #region [TotalGoodwillCounting]
            // Goodwill here is still seen from the speaker, and zero goodwill adds to neither
            // side.
            if (tmpProducedGoodWill > 0)
            {
                PlayerGWs += tmpProducedGoodWill;
            }
            else if(tmpProducedGoodWill < 0.0f)
            {
                EnemyGWs += Mathf.Abs(tmpProducedGoodWill);
            }
            #endregion

            // juryGWs keeps the speaker's point of view, and this is what juryRoundGoodwills
            // records for the step.
            juryGWs[i] = tmpProducedGoodWill;

            // From here on the sign is turned so that positive favours the player. On an enemy
            // step, goodwill of 2 toward the enemy is stored as -2 in the current, end-of-round
            // and cumulative arrays.
            JuryCurrentGWs[i] = isPlayerTurn ? tmpProducedGoodWill : -tmpProducedGoodWill;
            JuryEndRoundTotalGWs[i] += isPlayerTurn ? tmpProducedGoodWill : -tmpProducedGoodWill;
            JuryCumulativeTotalGWs[i] += isPlayerTurn ? tmpProducedGoodWill : -tmpProducedGoodWill;
        }
        #endregion

        // The largest goodwill magnitude among the jurors this step. Example: a min of -1.5 and a
        // max of 3 give 3.
        float maxEffect = Mathf.Max(Mathf.Abs(maxGoodWillIndex), Mathf.Abs(minGoodWillIndex));

        // On an enemy step the speaker's gains belong to the enemy, so the two local totals are
        // swapped before being stored.
        if (isPlayerTurn)
        {
            roundTotalPlayerGW.Add(PlayerGWs);
            roundTotalEnemyGW.Add(EnemyGWs);
        }
        else
        {
            roundTotalPlayerGW.Add(EnemyGWs);
            roundTotalEnemyGW.Add(PlayerGWs);
        }

        juryRoundMinGoodwills.Add(minGoodWillIndex);
        juryRoundMaxGoodwills.Add(maxGoodWillIndex);
        juryRoundMaxEffects.Add(maxEffect);
        juryRoundGoodwills.Add(juryGWs);
        isPlayerStep.Add(isPlayerTurn);

        // The round extremes use each step's min and max as seen from the speaker.
        MinEndRoundGW = Mathf.Min(minGoodWillIndex, MinEndRoundGW);
        MaxEndRoundGW = Mathf.Max(maxGoodWillIndex, MaxEndRoundGW);
        // The round side totals get the same swap on enemy steps, matching the per-step lists.
        PlayerEndRoundTotalGW += isPlayerTurn ? PlayerGWs : EnemyGWs;
        EnemyEndRoundTotalGW += isPlayerTurn ? EnemyGWs : PlayerGWs;

        EndRoundMaxEffect = Mathf.Max(Mathf.Abs(MaxEndRoundGW), Mathf.Abs(MinEndRoundGW));
        // The enemy's share of the round's goodwill so far. Example: player 6 and enemy 2 give 2 /
        // 8 = 0.25.
        EndRoundRatio = (EnemyEndRoundTotalGW) / (PlayerEndRoundTotalGW + EnemyEndRoundTotalGW);

        // The index of this step in every per-step list, since each list received one entry above.
        return roundTotalEnemyGW.Count - 1;
    }

    #region [Goodwill Helper]
    /// <summary>
    /// Stores the argument as used or increases its use count.
    /// </summary>
    /// <returns>Index of the usedArgument array and count array</returns>
    private int StoreUsedArguments(string uniqueArgName)
    {
        // A first use adds the name with a count of 0, and each later use adds 1 to that count, so
        // a third use leaves it at 2. The returned index points into both parallel lists.
        int argCountIndex = usedArgumentUniqueNames.FindIndex(0, x => x == uniqueArgName);
        if (argCountIndex != -1)
        {
            usedArgumentCount[argCountIndex] += 1;
        }
        else
        {
            usedArgumentUniqueNames.Add(uniqueArgName);
            usedArgumentCount.Add(0);
            argCountIndex = usedArgumentCount.Count - 1;
        }

        return argCountIndex;
    }

    /// <summary>
    /// When a player use Explatory Speech ability this is the function to call. Two basic tasks will be executed here:
    /// 1- Reveal 1 morals of targeted jury(at that turn)
    /// 2- Reveal 1 moral of another jury.
    /// </summary>
    /// <param name="isPlayerTurn">true is player, false is enemy</param>
    private void ExplatorySpeechActions(bool isPlayerTurn, List<int> nonZeroArgumentIndexes, int i)
    {
        // For the acting side, reveals one moral of juror i, picked at random from the argument's
        // non-zero morals that are not yet known. It then reveals the same moral on one other
        // random juror who does not know it yet. Known morals are removed from the caller's own
        // nonZeroArgumentIndexes list, so the caller sees the shorter list afterwards.
        if (isPlayerTurn)
        {
            //If the player is playing the ability

            //Reveal 1 arg known for player.
            #region [Jury Data Revealing AtTurnJury/Player]
            Debug.Log("None-zero argument count:" + nonZeroArgumentIndexes.Count);
            // ArrayStack keeps the full pool from before the removals. When every moral is already
            // known, the pick comes from ArrayStack instead: juror i gains nothing new, but the
            // second reveal still uses that moral.
            int[] ArrayStack = nonZeroArgumentIndexes.ToArray();

            for (int j = 0; j < nonZeroArgumentIndexes.Count; j++)
            {
                if (nonZeroArgumentIndexes[j] == 0 && JuryMorals[i].AuthKnownToPlayer)
                {
                    nonZeroArgumentIndexes.Remove(0);//<- erased from pool because it is already known.
                    Debug.Log("Authority is already known to player so its deleted");
                }
                else if (nonZeroArgumentIndexes[j] == 1 && JuryMorals[i].CareKnownToPlayer)
                {
                    nonZeroArgumentIndexes.Remove(1);//<- erased from pool because it is already known.
                    Debug.Log("Care is already known to player so its deleted");
                }
                else if (nonZeroArgumentIndexes[j] == 2 && JuryMorals[i].SanctityKnownToPlayer)
                {
                    nonZeroArgumentIndexes.Remove(2);//<- erased from pool because it is already known.
                    Debug.Log("Sanctity is already known to player so its deleted");
                }
                else if (nonZeroArgumentIndexes[j] == 3 && JuryMorals[i].FairnessKnownToPlayer)
                {
                    nonZeroArgumentIndexes.Remove(3);//<- erased from pool because it is already known.
                    Debug.Log("Fairness is already known to player so its deleted");
                }
                else if (nonZeroArgumentIndexes[j] == 4 && JuryMorals[i].LoyaltyKnownToPlayer)
                {
                    nonZeroArgumentIndexes.Remove(4);//<- erased from pool because it is already known.
                    Debug.Log("Loyalty is already known to player so its deleted");
                }
            }


            int choosen = -1;

            if (nonZeroArgumentIndexes.Count > 0)
                choosen = nonZeroArgumentIndexes[UnityEngine.Random.Range(0, nonZeroArgumentIndexes.Count)];
            else
                choosen = ArrayStack[UnityEngine.Random.Range(0, ArrayStack.Length)];

            Debug.Log("Choosen moral index:" + choosen);

            if (nonZeroArgumentIndexes.Count > 0)
            {
                //Mark players known morals one of the args
                if (choosen == 0)
                {
                    Debug.Log("Now, player knows Auth moral of Jury " + i);
                    JuryMorals[i].AuthKnownToPlayer = true;
                }
                else if (choosen == 1)
                {
                    Debug.Log("Now, player knows Care moral of Jury " + i);
                    JuryMorals[i].CareKnownToPlayer = true;
                }
                else if (choosen == 2)
                {
                    Debug.Log("Now, player knows Sanctity moral of Jury " + i);
                    JuryMorals[i].SanctityKnownToPlayer = true;
                }
                else if (choosen == 3)
                {
                    Debug.Log("Now, player knows Fairness moral of Jury " + i);
                    JuryMorals[i].FairnessKnownToPlayer = true;
                }
                else if (choosen == 4)
                {
                    Debug.Log("Now, player knows Loyalty moral of Jury " + i);
                    JuryMorals[i].LoyaltyKnownToPlayer = true;
                }
            }

            #endregion

            #region [Jury Data Revealing]
            //Reveal moral of 1 random jury except jury at turn.
            int[] randJury = new int[12] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
            // Jurors are tried in random order, skipping juror i. hasBeenRevealed stops the reveal
            // after the first juror that did not know the chosen moral.
            System.Random rand = new System.Random();

            rand.Shuffle(randJury);
            int hasBeenRevealed = 0;
            for (int randIndex = 0; randIndex < 12; randIndex++)
            {
                if (randJury[randIndex] != i && hasBeenRevealed == 0)
                {
                    Debug.Log("Choosen Jury: " + randJury[randIndex]);
                    if (choosen == 0 && !JuryMorals[randJury[randIndex]].AuthKnownToPlayer)
                    {
                        Debug.Log("Now other jury " + randJury[randIndex] + " revealed authority");
                        JuryMorals[randJury[randIndex]].AuthKnownToPlayer = true;
                        hasBeenRevealed++;
                    }
                    else if (choosen == 1 && !JuryMorals[randJury[randIndex]].CareKnownToPlayer)
                    {
                        Debug.Log("Now other jury " + randJury[randIndex] + " revealed authority");
                        JuryMorals[randJury[randIndex]].CareKnownToPlayer = true;
                        hasBeenRevealed++;
                    }
                    else if (choosen == 2 && !JuryMorals[randJury[randIndex]].SanctityKnownToPlayer)
                    {
                        Debug.Log("Now other jury " + randJury[randIndex] + " revealed authority");
                        JuryMorals[randJury[randIndex]].SanctityKnownToPlayer = true;
                        hasBeenRevealed++;
                    }
                    else if (choosen == 3 && !JuryMorals[randJury[randIndex]].FairnessKnownToPlayer)
                    {
                        Debug.Log("Now other jury " + randJury[randIndex] + " revealed authority");
                        JuryMorals[randJury[randIndex]].FairnessKnownToPlayer = true;
                        hasBeenRevealed++;
                    }
                    else if (choosen == 4 && !JuryMorals[randJury[randIndex]].LoyaltyKnownToPlayer)
                    {
                        Debug.Log("Now other jury " + randJury[randIndex] + " revealed authority");
                        JuryMorals[randJury[randIndex]].LoyaltyKnownToPlayer = true;
                        hasBeenRevealed++;
                    }
                }
            }
            #endregion
        }
        else //if it is an enemy ability
        {
            //Reveal 1 arg known for enemy.

            #region [Jury Data Revealing AtTurnJury/Player]
            Debug.Log("None-zero argument count:" + nonZeroArgumentIndexes.Count);
            // The enemy branch mirrors the player branch, but reads and sets the known-to-enemy
            // flags.
            int[] ArrayStack = nonZeroArgumentIndexes.ToArray();

            for (int j = 0; j < nonZeroArgumentIndexes.Count; j++)
            {
                if (nonZeroArgumentIndexes[j] == 0 && JuryMorals[i].AuthKnownToEnemy)
                {
                    nonZeroArgumentIndexes.Remove(0);//<- erased from pool because it is already known.
                    Debug.Log("Authority is already known to player so its deleted");
                }
                else if (nonZeroArgumentIndexes[j] == 1 && JuryMorals[i].CareKnownToEnemy)
                {
                    nonZeroArgumentIndexes.Remove(1);//<- erased from pool because it is already known.
                    Debug.Log("Care is already known to player so its deleted");
                }
                else if (nonZeroArgumentIndexes[j] == 2 && JuryMorals[i].SanctityKnownToEnemy)
                {
                    nonZeroArgumentIndexes.Remove(2);//<- erased from pool because it is already known.
                    Debug.Log("Sanctity is already known to player so its deleted");
                }
                else if (nonZeroArgumentIndexes[j] == 3 && JuryMorals[i].FairnessKnownToEnemy)
                {
                    nonZeroArgumentIndexes.Remove(3);//<- erased from pool because it is already known.
                    Debug.Log("Fairness is already known to player so its deleted");
                }
                else if (nonZeroArgumentIndexes[j] == 4 && JuryMorals[i].LoyaltyKnownToEnemy)
                {
                    nonZeroArgumentIndexes.Remove(4);//<- erased from pool because it is already known.
                    Debug.Log("Loyalty is already known to player so its deleted");
                }
            }


            int choosen = -1;

            if (nonZeroArgumentIndexes.Count > 0)
                choosen = nonZeroArgumentIndexes[UnityEngine.Random.Range(0, nonZeroArgumentIndexes.Count)];
            else
                choosen = ArrayStack[UnityEngine.Random.Range(0, ArrayStack.Length)];

            Debug.Log("Choosen moral index:" + choosen);

            if (nonZeroArgumentIndexes.Count > 0)
            {
                //Mark enemy known morals one of the args
                if (choosen == 0)
                {
                    Debug.Log("Now, player knows Auth moral of Jury " + i);
                    JuryMorals[i].AuthKnownToEnemy = true;
                }
                else if (choosen == 1)
                {
                    Debug.Log("Now, player knows Care moral of Jury " + i);
                    JuryMorals[i].CareKnownToEnemy = true;
                }
                else if (choosen == 2)
                {
                    Debug.Log("Now, player knows Sanctity moral of Jury " + i);
                    JuryMorals[i].SanctityKnownToEnemy = true;
                }
                else if (choosen == 3)
                {
                    Debug.Log("Now, player knows Fairness moral of Jury " + i);
                    JuryMorals[i].FairnessKnownToEnemy = true;
                }
                else if (choosen == 4)
                {
                    Debug.Log("Now, player knows Loyalty moral of Jury " + i);
                    JuryMorals[i].LoyaltyKnownToEnemy = true;
                }
            }

            #endregion

            #region [Jury Data Revealing]
            //Reveal moral of 1 random jury except jury at turn.
            int[] randJury = new int[12] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
            System.Random rand = new System.Random();

            rand.Shuffle(randJury);
            int hasBeenRevealed = 0;
            for (int randIndex = 0; randIndex < 12; randIndex++)
            {
                if (randJury[randIndex] != i && hasBeenRevealed == 0)
                {
                    Debug.Log("Choosen Jury: " + randJury[randIndex]);
                    if (choosen == 0 && !JuryMorals[randJury[randIndex]].AuthKnownToEnemy)
                    {
                        Debug.Log("Now other jury " + randJury[randIndex] + " revealed authority");
                        JuryMorals[randJury[randIndex]].AuthKnownToEnemy = true;
                        hasBeenRevealed++;
                    }
                    else if (choosen == 1 && !JuryMorals[randJury[randIndex]].CareKnownToEnemy)
                    {
                        Debug.Log("Now other jury " + randJury[randIndex] + " revealed authority");
                        JuryMorals[randJury[randIndex]].CareKnownToEnemy = true;
                        hasBeenRevealed++;
                    }
                    else if (choosen == 2 && !JuryMorals[randJury[randIndex]].SanctityKnownToEnemy)
                    {
                        Debug.Log("Now other jury " + randJury[randIndex] + " revealed authority");
                        JuryMorals[randJury[randIndex]].SanctityKnownToEnemy = true;
                        hasBeenRevealed++;
                    }
                    else if (choosen == 3 && !JuryMorals[randJury[randIndex]].FairnessKnownToEnemy)
                    {
                        Debug.Log("Now other jury " + randJury[randIndex] + " revealed authority");
                        JuryMorals[randJury[randIndex]].FairnessKnownToEnemy = true;
                        hasBeenRevealed++;
                    }
                    else if (choosen == 4 && !JuryMorals[randJury[randIndex]].LoyaltyKnownToEnemy)
                    {
                        Debug.Log("Now other jury " + randJury[randIndex] + " revealed authority");
                        JuryMorals[randJury[randIndex]].LoyaltyKnownToEnemy = true;
                        hasBeenRevealed++;
                    }
                }
            }
            #endregion
        }
    }

    /// <summary>
    /// Returns the lowest and highest goodwill that a moral within an uncertainty band around
    /// juryMoralVal would give for argumentMoralVal. The band's half-width is maxMoralVal × (1 -
    /// rangePrecision); both sides shrink by one random amount, and the band is clipped to
    /// ±maxMoralVal. A precision of 0 or below uses the full ±maxMoralVal. Example: moral 0.4,
    /// precision 0.5 and random 0.2 give the band (0.1, 0.7), and an argument value of 2 yields
    /// (2.1, 2.7).
    /// </summary>
    public Vector2 GWEffectRange(float juryMoralVal, float argumentMoralVal, float rangePrecision, float maxMoralVal = 1f)
    {
        float boundsDif = maxMoralVal * (1f - rangePrecision);

        float randomVal = UnityEngine.Random.Range(0f, boundsDif);

        float lower = juryMoralVal - boundsDif + randomVal;
        float upper = juryMoralVal + boundsDif - randomVal;

        lower = lower < -maxMoralVal ? -maxMoralVal : lower;
        upper = upper > maxMoralVal ? maxMoralVal : upper;

        float a = rangePrecision > 0.0f ? lower : -maxMoralVal;
        float b = rangePrecision > 0.0f ? upper : maxMoralVal;

        float gw1 = CalculateGoodwill(a, argumentMoralVal);
        float gw2 = CalculateGoodwill(b, argumentMoralVal);

        // Min and Max order the two ends because goodwill flips sign when the band crosses zero.
        // Example: band (-0.3, 0.5) with argument 2 gives -2.3 and 2.5. A precision of 1 makes the
        // band a single point, so both ends are the same value.
        float lowerGW = Mathf.Min(gw1, gw2);
        float upperGW = Mathf.Max(gw1, gw2);

        return new Vector2(lowerGW, upperGW);
    }

    /// <summary>
    /// This function will be used to calculate players base credibility cost for their turns.
    /// </summary>
    /// <returns>Credibility taking from the player for 1 turn</returns>
    public float CalculateCredibilityCost()
    {
        // Every turn has the same base cost of 10; TurnCredibilityData then scales it for repeated
        // arguments.
        return 10.0f;//CHANGABLE CONSTANT.
    }

    /// <summary>
    /// A base of 10, plus ten for each unit of a variant's magnitude. Example: variants 0.2 and
    /// -0.1 give 10 + 2 + 1 = 13.
    /// </summary>
    public float CalculateCredibilityCost(float[] variant)
    {
        //Set the base credibility rate of the game, we then plus or minus the resulting multiplier from variants
        //that the player has brought to the table.
        float FACT_CRED_RETURN = 10.0f;

        foreach (float num in variant)
        {
            FACT_CRED_RETURN += Mathf.Abs(num) / 0.1f;
        }

        return FACT_CRED_RETURN;
    }

    /// <summary>
    /// This function will be used to calculate the goodwill that a moral produces according to the moral value and the value that the argument sent
    /// </summary>
    /// <param name="juriMoral">This is the moral value of the juror or the judge</param>
    /// <param name="givenMoral">This is the moral value that the player sent in that specific argument</param>
    /// <returns>The goodwill produced.</returns>
    public float CalculateGoodwill(float juriMoral, float givenMoral)
    {
        //Normal goodwill calculation logic and function implementation
        if (givenMoral == 0f || juriMoral == 0f) {
            // Mathf.Sign returns 1 for 0, so without this early return a zero moral would still be
            // treated as positive. Either value at zero produces no goodwill.
            return 0;
        }
        // The result is ±(|juriMoral| + |givenMoral|): positive when the two signs agree and
        // negative when they differ. Example: (0.5, 2) gives 2.5, (-0.5, 2) gives -2.5, and (-0.5,
        // -2) gives 2.5.
        return ( Mathf.Sign(juriMoral) * givenMoral) + ( Mathf.Sign(givenMoral) * juriMoral );
    }

    /// <summary>
    /// Runs the judge's morals through the array form of CalculateGoodwill; callers use slot 0, the
    /// total.
    /// </summary>
    public float[] CalculateJudgeGoodWill(float[] givenMoral)
    {
        //Normal goodwill calcuylation logic and function implementation
        float[] goodwillValues = CalculateGoodwill(JudgeMorals, givenMoral);
        return goodwillValues;
    }

    /// <summary>
    /// Per-moral goodwill for a whole moral set, walking juriMoral's length, so givenMoral must be
    /// at least as long. The ±99 starting values become 0 when no part of that sign exists, and
    /// slots 8 and 9 then stay -1. Example: morals (0.5, -0.5) against (2, 2) give parts 2.5 and
    /// -2.5, a total of 0, slot 1 = 2.5 at index 0 and slot 2 = -2.5 at index 1.
    /// </summary>
    private float[] CalculateGoodwill(float[] juriMoral, float[] givenMoral)
    {
        //Normal goodwill calcuylation logic and function implementation
        float[] outArray = new float[10];
        float maxGoodwill = -99.0f;
        float minGoodwill = 99.0f;
        float totalGW = 0.0f;
        float maxIndex = -1f;
        float minIndex = -1f;
        for (int i = 0; i < juriMoral.Length; i++)
        {
            if (givenMoral[i] != 0.0f && juriMoral[i] != 0.0f)
            {
                float goodwill = Mathf.Sign(juriMoral[i]) * givenMoral[i]
                                + Mathf.Sign(givenMoral[i]) * juriMoral[i];
                outArray[i + 3] = goodwill;
                totalGW += goodwill;
                // Only strictly positive parts compete for the maximum and only strictly negative
                // ones for the minimum. Among equal parts, the first keeps the slot.
                if (goodwill > 0.0f && goodwill > maxGoodwill)
                {
                    maxGoodwill = goodwill;
                    maxIndex = i;
                }
                else if (goodwill < 0.0f && goodwill < minGoodwill)
                {
                    minGoodwill = goodwill;
                    minIndex = i;
                }
            }
            else
                outArray[i + 3] = 0;
        }
        outArray[0] = totalGW;
        Debug.Log("Total Goodwill Produced by Jury:" + outArray[0]);
        outArray[1] = maxGoodwill != -99.0f ? maxGoodwill : 0.0f;
        Debug.Log("Largest Positive Goodwill:" + outArray[1]);
        outArray[2] = minGoodwill != 99.0f ? minGoodwill : 0.0f;
        Debug.Log("Largest Negative Goodwill:" + outArray[2]);
        outArray[8] = maxIndex;
        outArray[9] = minIndex;
        return outArray;
    }

    /// <summary>
    /// A variant of the goodwill sum in which variationArr is added to each argument moral before
    /// the formula is applied. Whether a moral counts is still decided by the unvaried argument
    /// value, and only slot 0, the total, is read in this file. Example: juror 0.5, argument 1 and
    /// variation 0.5 give 1 × 1.5 + 1 × 0.5 = 2.
    /// </summary>
    public float[] CalculateGoodwill(float[] juriMoral, float[] givenMoral, float[] variationArr)
    {
        //Normal goodwill calcuylation logic and function implementation
        float[] outArray = new float[10];
        float maxMoral = 0.0f;
        float minMoral = 0.0f;
        float totalGW = 0.0f;
        float _maxIndex = -1f;
        float _minIndex = -1f;
        for (int i = 0; i < juriMoral.Length; i++)
        {
            if (givenMoral[i] != 0.0f && juriMoral[i] != 0.0f)
            {
                float goodwill = Mathf.Sign(juriMoral[i]) * (givenMoral[i] + variationArr[i])
                                + Mathf.Sign(givenMoral[i] + variationArr[i]) * juriMoral[i];

                totalGW += goodwill;
                outArray[i + 3] = goodwill;
                if (givenMoral[i] >= maxMoral)
                {
                    maxMoral = goodwill;
                    _maxIndex = i;
                }
                if (givenMoral[i] <= minMoral)
                {
                    minMoral = goodwill;
                    _minIndex = i;
                }
            }
        }

        outArray[0] = totalGW;
        outArray[1] = maxMoral;
        outArray[2] = minMoral;
        outArray[8] = _maxIndex;
        outArray[9] = _minIndex;

        return outArray;
    }

    /// <summary>
    /// This function is important since it prevents player to spam the same argument repeatedly in the trial
    /// and decides on how much fair should an argument be evaluated.
    /// </summary>
    /// <param name="cost">This is the cost values that are affecting the credibility. More credibiltiy cost means that the player has used more valuable
    /// stuff and more derivatives and more data like that. The value should be same or less than the credibility cost.</param>
    /// <param name="judgeGoodwill">Variable goodwill that statement-state has produced. This part plays an important role it resembles the judge
    /// opinion on this outside view change.</param>
    /// <returns>The amount that the player will return</returns>
    public float CalculateCredibilityReturn(float cost, float judgeGoodwill)
    {
        // The return factor is 0.45 plus 0.015 per point of judge goodwill. Example: a cost of 10
        // returns 4.5 at judge goodwill 0 and 6 at 10. Judge goodwill of -30 returns 0, and lower
        // values make the return negative.
        float factor = (judgeGoodwill / 10.0f) * 0.15f + 0.45f;
        return cost * factor;
    }

    /// <summary>
    /// Sums the lower ends of the ranges as the worst case and the upper ends as the best case.
    /// Each sum is filed under the player when above zero, and under the enemy as a magnitude when
    /// at or below zero. Callers zero the four fields before each call, so afterwards they hold one
    /// juror's figures. Example: lower ends summing to -1.5 and upper ends to 3.2 give a worst-case
    /// enemy 1.5 and a best-case player 3.2.
    /// </summary>
    public void CumulativeProbabilityFunc(Vector2[] minGwMaxGw)
    {
        float worstCase = 0.0f;
        float bestCase = 0.0f;

        for (int i = 0; i < minGwMaxGw.Length; i++)
        {
            worstCase += minGwMaxGw[i].x;
            bestCase += minGwMaxGw[i].y;
        }

        if (worstCase <= 0)
        {
            worstCaseEnemyTotalGW += Mathf.Abs(worstCase);
        }
        else
        {
            worstCasePlayerTotalGW = Mathf.Abs(worstCase);
        }

        if (bestCase <= 0)
        {
            bestCaseEnemyTotalGW += Mathf.Abs(bestCase);
        }
        else
        {
            bestCasePlayerTotalGW += Mathf.Abs(bestCase);
        }

    }

    /// <summary>
    /// This function is important since it prevents player to spam the same argument repeatedly in the trial
    /// and decides on how much fair should an argument be evaluated.
    /// </summary>
    /// <param name="cost">This is the cost values that are affecting the credibility. More credibiltiy cost means that the player has used more valuable
    /// stuff and more derivatives and more data like that. The value should be same or less than the credibility cost.</param>
    /// <param name="judgeMorals">Morals of the judge the argument is evaluated against.</param>
    /// <returns>The amount that the player will return</returns>
    public float CalculateCredibilityReturn(float cost, float[] judgeMorals, DialogueItemEntity arg, float[] variations = null)
    {
        float judgeGoodwill = 0;
        if (variations != null)
        {
            judgeGoodwill = CalculateGoodwill(judgeMorals, arg.ToMoralArray(), variations)[0];
        }
        else
        {
            judgeGoodwill = CalculateGoodwill(judgeMorals, arg.ToMoralArray())[0];
        }

        float factor = (judgeGoodwill / 10.0f) * 0.15f + 0.45f;

        return cost * factor;
    }

    public void GoodwillBarProbabilities()
    {
        // Draws the goodwill bar for the latest played argument. It projects the enemy's share of
        // all goodwill in the argument's worst and best case, then tweens a six-colour gradient
        // whose stops sit at the lower bound, an in-between point and the upper bound. It does
        // nothing without a played argument, or when that argument's name has no precomputed
        // totals.
        string argName = courtroomArgsUIController.latestPlayedArgument != null ? courtroomArgsUIController.latestPlayedArgument.uniqueName : null;
        if (courtroomArgsUIController.latestPlayedArgument != null && argumentWorstCaseTotal.ContainsKey(argName))
        {
            // Each side's projection adds the argument's precomputed worst or best total to the
            // trial total and to this round's total so far.
            float plyrWCTG = argumentWorstCaseTotal[argName][0] + PlayerCumulativeGW + PlayerEndRoundTotalGW;
            float enemWCTG = argumentWorstCaseTotal[argName][1] + EnemyCumulativeGW + EnemyEndRoundTotalGW;
            float plyrBCTG = argumentBestCaseTotal[argName][0] + PlayerCumulativeGW + PlayerEndRoundTotalGW;
            float enemBCTG = argumentBestCaseTotal[argName][1] + EnemyCumulativeGW + EnemyEndRoundTotalGW;

            // The enemy's share in each case. Example: a worst case of player 6 and enemy 4 gives
            // 0.4, and a best case of player 10 and enemy 2 gives 2/12 ≈ 0.17.
            float worstRate = enemWCTG / (enemWCTG + plyrWCTG);
            float bestRate = enemBCTG / (enemBCTG + plyrBCTG);

            float bestDif = Mathf.Abs(enemBCTG - enemWCTG);
            float wrstDif = Mathf.Abs(plyrBCTG - plyrWCTG);

            // difRate is the smaller case-to-case spread divided by the larger. Continuing the
            // example, the enemy spread is |2 - 4| = 2 and the player spread is |10 - 6| = 4, so
            // difRate is 0.5. The middle stop then sits halfway between the bounds, at about 0.17
            // + 0.23 × 0.5 ≈ 0.28.
            float difRate = Mathf.Min(bestDif, wrstDif) / Mathf.Max(bestDif, wrstDif);

            float lowerBound = Mathf.Min(worstRate, bestRate);
            float upperBound = Mathf.Max(worstRate, bestRate);

            // With no spread at all the ratio would be 0/0, so the midpoint of the two bounds is
            // used instead.
            if(bestDif == 0 && wrstDif == 0)
            {
                difRate = (upperBound + lowerBound) / 2.0f;
            }

            float difInBound = ((upperBound - lowerBound) * difRate) + lowerBound;

            // The lower stop turns stronger red as the enemy share rises, and the upper stop turns
            // stronger blue as the upper bound falls. difRate mixes the middle colour between the
            // two.
            Color lowerBoundColor = Color.Lerp(courtroomUIController.barRed, courtroomUIController.barRedStrong, lowerBound);
            Color upperBoundColor = Color.Lerp(courtroomUIController.barBlue, courtroomUIController.barBlueStrong, (1f - upperBound));
            Color difFromBoundsColor = Color.Lerp(lowerBoundColor, upperBoundColor, difRate);

            jurorTweenController.RealFill.TweenGradient(courtroomUIController.barRed, lowerBoundColor, difFromBoundsColor,
                difFromBoundsColor, upperBoundColor, courtroomUIController.barBlue, 0.5f, null, lowerBound, difInBound, upperBound);
        }
    }

    public void GoodwillBarProbabilities(string uniqueName)
    {
        // The same bar computation for a named argument, but without this round's totals. The name
        // must already be a key of both dictionaries, or the indexer throws KeyNotFoundException.
        float worRoundGWPlyr = argumentWorstCaseTotal[uniqueName][0] + PlayerCumulativeGW;
        float worRoundGWEnem = argumentWorstCaseTotal[uniqueName][1] + EnemyCumulativeGW;
        float bestRoundGWPlyr = argumentBestCaseTotal[uniqueName][0] + PlayerCumulativeGW;
        float bestRoundGWEnem = argumentBestCaseTotal[uniqueName][1] + EnemyCumulativeGW;
        float bestEnemRate = 0.5f;
        float worEnemRate = 0.5f;
        bestEnemRate = bestRoundGWEnem / (bestRoundGWEnem + bestRoundGWPlyr);
        worEnemRate = worRoundGWEnem / (worRoundGWEnem + worRoundGWPlyr);

        float bestDif = Mathf.Abs(bestRoundGWEnem - worRoundGWEnem);
        float wrstDif = Mathf.Abs(bestRoundGWPlyr - worRoundGWPlyr);
        float difRate = Mathf.Min(bestDif, wrstDif) / Mathf.Max(bestDif, wrstDif);

        float lowerBound = Mathf.Min(bestEnemRate, worEnemRate);
        float upperBound = Mathf.Max(bestEnemRate, worEnemRate);

        float difInBound = ((upperBound - lowerBound) * difRate) + lowerBound;

        Color lowerBoundColor = Color.Lerp(courtroomUIController.barRed, courtroomUIController.barRedStrong, lowerBound);
        Color upperBoundColor = Color.Lerp(courtroomUIController.barBlue, courtroomUIController.barBlueStrong, (1f - upperBound));
        Color difFromBoundsColor = Color.Lerp(lowerBoundColor, upperBoundColor, difRate);

        jurorTweenController.RealFill.TweenGradient(courtroomUIController.barRed, lowerBoundColor, difFromBoundsColor,
            difFromBoundsColor, upperBoundColor, courtroomUIController.barBlue, 0.5f, null, lowerBound, difInBound, upperBound);
    }
    #endregion //End of goodwill helper region

    #region [Empowered Shuffle(Unity Lacks)]
    /// <summary>
    /// Shuffles the given jury indices in place.
    /// </summary>
    /// <param name="juryIndices">Indices to shuffle</param>
    public void Shuffle(ref int[] juryIndices)
    {
        // The same forward Fisher–Yates shuffle as the string version, using UnityEngine.Random.
        for (int i = 0; i < juryIndices.GetLength(0); ++i)
        {
            int temp = juryIndices[i];
            int randomIndex = UnityEngine.Random.Range(i, juryIndices.GetLength(0));
            juryIndices[i] = juryIndices[randomIndex];
            juryIndices[randomIndex] = temp;
        }
    }
    #endregion

    #region [Jury Moral and Character Assignment Methods]
    public void AssignJuryMorals()
    {
        // Portrait indices 0 to 11 are shuffled and the first eleven go to jurors 0 to 10, so one
        // index is left out each trial.
        int[] imageIndices = new int[12] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };

        Shuffle(ref imageIndices);

        for (int i = 0; i < 11; i++)
        {
            // Jurors 0 to 10 roll their morals with AssignRandom(true). Their voice gender follows
            // the portrait: -1 for indices above 8 and 1 otherwise.
            JuryMorals[i].AssignRandom(true);
            courtroomUIController.AssignJuryImage(i, imageIndices[i]);

            if (imageIndices[i] > 8)
                JurySoundsController.self.gender[i] = -1;
            else
                JurySoundsController.self.gender[i] = 1;
        }

        // Juror 11 is set apart: it rolls with AssignRandom(false), gets gender 0 and always uses
        // the last sprite in JurySprites.
        JuryMorals[11].AssignRandom(false);
        JurySoundsController.self.gender[11] = 0;
        courtroomUIController.AssignJuryImage(11, courtroomUIController.JurySprites.Length - 1);
    }

    private void RandomNumbers(float lowerBound, float upperBound, float sum, int index, ref float[] numbers)
    {
        // Fills numbers from index onward with values in [lowerBound, upperBound] that add up to
        // sum. Each pick is narrowed so the remaining slots can still reach the sum, the narrowed
        // bounds are passed on, and the last slot takes whatever is left. Example: twelve slots in
        // [0.5, 1.5] summing to 12 let the first pick range from max(0.5, 12 - 16.5) to min(1.5,
        // 12 - 5.5), that is 0.5 to 1.5.
        int next = index + 1;
        if (next == numbers.Length)
        {
            numbers[index] = sum;
            return;
        }

        int remainingNumbers = numbers.Length - next;
        float remainingSum = lowerBound * remainingNumbers;
        float remainingCap = upperBound * remainingNumbers;

        float lower = Mathf.Max(lowerBound, sum - remainingCap);
        float upper = Mathf.Min(upperBound, sum - remainingSum);

        numbers[index] = UnityEngine.Random.Range(lower, upper);
        RandomNumbers(lower, upper, sum - numbers[index], next, ref numbers);
    }

    private int GetEliminatedMoralIndex(float[] argMorals, float[] juryMoralVals, float[] rangePrecisions)
    {
        // Picks the moral whose goodwill range scores lowest on (|x| + |y|) / |x + y + min/max
        // ratio|, where the ratio is the smaller end's magnitude over the larger one's. One-sided
        // ranges score low and ranges that straddle zero score high. Example: (2.1, 2.7) scores
        // 4.8 / 5.58 ≈ 0.86, while (-2.3, 2.5) scores 4.8 / 1.12 ≈ 4.3, so the first one is
        // eliminated.
        float litBrightRatio = 99999;
        int higherIndex = 0;
        for (int i = 0; i < juryMoralVals.Length; i++)
        {
            Vector2 gwRange = GWEffectRange(juryMoralVals[i], argMorals[i], rangePrecisions[i], 1f);
            float sineRate = Mathf.Min(Mathf.Abs(gwRange.x), Mathf.Abs(gwRange.y)) / Mathf.Max(Mathf.Abs(gwRange.x), Mathf.Abs(gwRange.y));
            float tmpLitBrightRate = (Mathf.Abs(gwRange.x) + Mathf.Abs(gwRange.y)) / (Mathf.Abs(gwRange.x + gwRange.y + sineRate));

            // Ties keep the earlier moral. A moral that the argument does not touch has the range
            // (0, 0), whose score is 0/0 = NaN. NaN never compares below anything, so that moral
            // is never picked, and index 0 is returned when no score qualifies.
            if(tmpLitBrightRate < litBrightRatio)
            {
                litBrightRatio = tmpLitBrightRate;
                higherIndex = i;
            }
        }
        return higherIndex;
    }
    #endregion
}
