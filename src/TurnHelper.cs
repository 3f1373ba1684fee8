/*
 * Runs one courtroom trial as a chain of turns: the judge's opening request, the prosecutor's and
 * then the defense's opening statements, alternating witness examinations, both closing
 * statements, and finally the verdict. Control moves forward through nested completion callbacks:
 * each Speech call takes a callback that runs once the line has been shown, and Wait inserts a
 * delay before the next step. The bool properties act as phase triggers, where setting one to true
 * starts a phase and setting it to false ends it. currentTurn is the shared state those getters
 * read, while enemyWitnessSummoned, currentWitness and the skip counters carry witness-phase
 * progress between turns. The verdict step counts the jurors whose cumulative goodwill is
 * positive, picks a CaseResults entry, stores its index in the app config file and then opens the
 * results page.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ELVAVAN;
using UnityEngine;
using UnityEngine.Events;

public class TurnHelper : MonoBehaviourWait
{
    /// <summary>
    /// Enemy witness entries already called in this trial, in the order they were called;
    /// StartEnemyWitness compares its Count with the number of available starts to decide whether
    /// the prosecutor has anyone left to call.
    /// </summary>
    public List<DialogueItemEntity> enemyWitnessSummoned = new List<DialogueItemEntity>();
    /// <summary>
    /// When true, setting EnemyOpening to true jumps straight to the prosecutor's closing statement
    /// instead of the opening one.
    /// </summary>
    public bool skipToClosing = false;

    /// <summary>
    /// Assigned in Start, so it reads null until this component's Start has run.
    /// </summary>
    public static TurnHelper instance;
    public CourtroomController cController;
    public CourtroomCalculations cCalculations;
    public CurrentCaseController currentCaseController;
    public CourtroomUIController courtroomUIController;
    public CourtroomArgumentsUIController courtroomArgumentsUIController;
    public CourtroomTweenController courtroomTweenController;
    public CaseResultPageUIController caseResultsUI;
    /// <summary>
    /// The phase the trial is in. The bool property getters compare against it, and each Start...
    /// method sets it before any speech plays, so checks made during the speech animations already
    /// see the new phase.
    /// </summary>
    public ETurn currentTurn;

    /// <summary>
    /// Set to true only in the cross-examination branch of StartPlayerWitness, where the player
    /// calls the witness already on the stand; nothing in this class sets it back to false.
    /// </summary>
    public bool isCrossExamination;

    /// <summary>
    /// The witness on the stand. StartEnemyWitness clears it and then sets it to the prosecutor's
    /// newly called witness, or leaves it null when no enemy witness is left. StartPlayerWitness
    /// uses it to choose between a first call, a witness change and a cross-examination.
    /// </summary>
    public DialogueItemEntity currentWitness;

    /// <summary>
    /// Set to 1 when the prosecutor has no witness left to call, and back to 0 when the prosecutor
    /// calls one.
    /// </summary>
    public int enemySkipCount = 0;
    /// <summary>
    /// Reset to 0 whenever the player calls a witness. StartEnemyWitness ends the game when it
    /// reads 1 at the moment the prosecutor also has no witnesses left.
    /// </summary>
    public int playerSkipCount = 0;

    void Start()
    {
        // Any script that reads TurnHelper.instance relies on this assignment having already run.
        TurnHelper.instance = this;
    }

    public void ResetTHelper()
    {
        // Returns the per-trial counters and the summoned list to their starting values, so a new
        // trial can call every enemy witness again.
        enemySkipCount = 0;
        playerSkipCount = 0;
        enemyWitnessSummoned.Clear();
        currentTurn = ETurn.EnemyOpening;
        // The EnemyWitness setter only acts on true, so this assignment starts nothing.
        EnemyWitness = false;
    }

    public void StartEnemyOpeningStatement()
    {
        // NewRound is called here, at the start of each enemy turn, so the round totals that are
        // judged later cover only this turn.
        currentTurn = ETurn.EnemyOpening;
        cCalculations.NewRound();
        // ProgressFunction receives the case's prosecutor opening dialogue start and runs the
        // prosecutor's statement from there.
        cController.ProgressFunction(false, currentCaseController.GetProsecutorOpeningStart());
    }

    public void StartEnemyClosingStatement()
    {
        Debug.Log("Start Enemy Closing Statement");
        // Mirrors StartEnemyOpeningStatement, except that it loads the prosecutor's closing
        // dialogue start.
        currentTurn = ETurn.EnemyClosing;
        cCalculations.NewRound();
        cController.ProgressFunction(false, currentCaseController.GetProsecutorClosingStart());
    }
    public void EndEnemyClosingStatement()
    {
        // After the prosecutor's closing line and a one-second pause, the defense closing begins
        // through the PlayerClosing setter.
        courtroomUIController.Speech(EChatType.ProsecutorDialogue, cCalculations.SelectedProsecutorName, cController.GetTranslated("This is all I have to say for now. I expect wisdom of jury to sort fact from the fiction."), () => {
            Wait(1f, () =>
            {
                PlayerClosing = true;
            });
        });
    }

    #region Properties

    /// <summary>
    /// Setting this to true begins the prosecutor's opening, or the closing when skipToClosing is
    /// on. Setting it to false ends the opening and, after the wrap-up line, hands the turn to the
    /// defense opening.
    /// </summary>
    public bool EnemyOpening
    {
        get { return currentTurn == ETurn.EnemyOpening; }
        set
        {
            if (value)
            {
                if (!skipToClosing)
                {
                    StartEnemyOpeningStatement();
                }
                else
                {
                    StartEnemyClosingStatement();
                }
            }
            else
            {
                EndEnemyOpeningStatement();
            }
        }
    }

    /// <summary>
    /// Setting this to true starts the prosecutor's closing statement, and setting it to false ends
    /// it, which leads on to the defense closing.
    /// </summary>
    public bool EnemyClosing
    {
        get { return currentTurn == ETurn.EnemyClosing; }
        set
        {
            if (value)
            {
                Debug.Log("Enemy Closing TRUE SET");
                StartEnemyClosingStatement();
            }
            else
            {
                EndEnemyClosingStatement();
            }
        }
    }

    /// <summary>
    /// Setting this to true starts the defense opening, and setting it to false ends it and
    /// triggers the jury reaction that opens the witness phase.
    /// </summary>
    public bool PlayerOpening
    {
        get { return currentTurn == ETurn.PlayerOpening; }
        set
        {
            if (value)
            {
                StartPlayerOpeningStatement();
            }
            else
            {
                EndPlayerOpeningStatement();
            }
        }
    }

    /// <summary>
    /// Setting this to true starts the defense closing, and setting it to false ends it and leads
    /// to the verdict.
    /// </summary>
    public bool PlayerClosing
    {
        get { return currentTurn == ETurn.PlayerClosing; }
        set
        {
            if (value)
            {
                StartPlayerClosingStatement();
            }
            else
            {
                EndPlayerClosingStatement();
            }
        }
    }

    /// <summary>
    /// There is no false branch, so this setter can only start an enemy witness turn;
    /// JudgeEnemyWitnessResponse is the path in this class that sets it.
    /// </summary>
    public bool EnemyWitness
    {
        get { return currentTurn == ETurn.EnemyWitness; }
        set
        {
            if (value)
            {
                this.StartEnemyWitness();
            }
        }
    }

    /// <summary>
    /// Read-only: the player witness turn is entered only by calling StartPlayerWitness with the
    /// chosen witness.
    /// </summary>
    public bool PlayerWitness
    {
        get { return currentTurn == ETurn.PlayerWitness; }
    }

    #endregion

    /////////////// FUNCTIONS FOR OPENINGS START

    public void JudgeRequestOpeningStatement()
    {
        // Jurors become clickable from this point of the trial onward.
        courtroomUIController.jurorsGraphicRaycaster.enabled = true;

        // GetTranslated receives the client, the enemy and the client again for the placeholders.
        // The loop below then resolves any %...% tokens that are still left in the returned text.
        string result =
            cController.GetTranslated("This is the case of %CaseSideClient% v. %CaseSideEnemy%. Counsel of %CaseSideEnemy% shall start.", new string[]
            {
            cController.currentCaseController.CaseSideClient,
            cController.currentCaseController.CaseSideEnemy,
            cController.currentCaseController.CaseSideClient });

        MatchCollection variables = null;
        // The lazy pattern matches each %name% token on its own rather than one long span from the
        // first % to the last. For example, "%A% v. %B%" gives the two matches "%A%" and "%B%".
        variables = new Regex(@"%.*?\%").Matches(result);
        // Tokens are filled in the order they appear: the first with the client and the second and
        // third with the enemy. Because Replace substitutes every occurrence, the text
        // "%CaseSideClient% v. %CaseSideEnemy%. Counsel of %CaseSideEnemy%" is fully resolved by
        // the first two matches, and the third match then finds nothing left to replace.
        string[] replacements = { currentCaseController.CaseSideClient, currentCaseController.CaseSideEnemy, currentCaseController.CaseSideEnemy };

        int i = 0;

        foreach (Match variableMatched in variables)
        {
            result = result.Replace(variableMatched.ToString(), replacements[i]);
            i++;
        }

        // The judge speaks, the prosecutor acknowledges, and only after both speeches and
        // one-second pauses does the prosecutor's opening begin.
        courtroomUIController.Speech(EChatType.JudgeDialogue, cController.GetTranslated("Honorable Judge") + " " + currentCaseController.JudgeName, result, () => {
            Wait(1f, () =>
            {
                this.courtroomUIController.Speech(EChatType.ProsecutorDialogue, cCalculations.SelectedProsecutorName, cController.GetTranslated("Of course, Your Honor..."), () => {
                    Wait(1f, () =>
                    {
                        EnemyOpening = true;
                    });
                });
            });
        });
    }

    public void EndEnemyOpeningStatement()
    {
        // Uses the same closing line as the prosecutor's closing statement, but hands over to the
        // defense opening instead of the defense closing.
        courtroomUIController.Speech(EChatType.ProsecutorDialogue, cCalculations.SelectedProsecutorName, cController.GetTranslated("This is all I have to say for now. I expect wisdom of jury to sort fact from the fiction."), () => {
            Wait(1f, () =>
            {
                PlayerOpening = true;
            });
        });
    }

    /////////////// FUNCTIONS FOR OPENINGS END


    public void StartPlayerOpeningStatement()
    {
        Debug.Log("Player opening statement launched");

        // Sets the turn before any UI work, so the PlayerOpening getter is already true while the
        // judge speaks.
        currentTurn = ETurn.PlayerOpening;
        // Clears any argument selection left from the prosecutor's turn before the defense picks
        // its arguments.
        courtroomArgumentsUIController.DeselectArgument(true);

        // The judge's announcement is followed by 1 s and 0.5 s delays, then the attorney's
        // acknowledgement and another 0.5 s pause, and only then are the opening argument choices
        // created.
        courtroomUIController.Speech(EChatType.JudgeDialogue, cController.GetTranslated("Honorable Judge") + " " + currentCaseController.JudgeName, cController.GetTranslated("Defense can now give their opening statements."), () => {
            Wait(1f, () =>
            {
                Wait(0.5f, () => {
                    courtroomUIController.Speech(EChatType.AttorneyDialogue, cController.cSheet.CharacterName, cController.GetTranslated("Of course, Your Honor..."), () => {
                        Wait(0.5f, () =>
                        {
                            courtroomArgumentsUIController.CreatePlayerOpeningArguments();
                        });
                    });
                });
            });
        });
    }

    public void StartPlayerClosingStatement()
    {
        currentTurn = ETurn.PlayerClosing;

        // Hides the player's action bar and clears it once the 0.25 s hide has finished, so no
        // witness or page buttons from earlier stay clickable during the closing.
        courtroomUIController.HideActionBarButtons("player", ()=> { courtroomUIController.ClearActionBar(); }, 0.25f);

        courtroomArgumentsUIController.DeselectArgument(true);

        courtroomUIController.Speech(EChatType.JudgeDialogue, cController.GetTranslated("Honorable Judge") + " " + currentCaseController.JudgeName, cController.GetTranslated("Defense can now make their last speech."), () => {
            Wait(1f, () =>
            {
                Wait(0.5f, () => {
                    courtroomUIController.Speech(EChatType.AttorneyDialogue, cController.cSheet.CharacterName, cController.GetTranslated("Of course, Your Honor..."), () => {
                        // Unlike the opening, the closing arguments are created straight after the
                        // attorney's line, with no extra pause.
                        courtroomArgumentsUIController.CreatePlayerClosingArguments();
                    });
                });
            });
        });
    }

    public void EndPlayerOpeningStatement()
    {
        //Clear all Question Now
        UIHelper.DestroyChildsOf(this.courtroomUIController.GetComponent<ChatUIController>().AnswerParentTransform);
        courtroomUIController.ResetPlayerUI("player", () => { courtroomUIController.ClearActionBar(); });

        courtroomUIController.Speech(EChatType.AttorneyDialogue, cController.cSheet.CharacterName, cController.GetTranslated("This is all I have to say for now. I expect wisdom of jury to sort fact from the fiction."), () => {
            // Once the defense's wrap-up line has played, the jury reacts and the judge opens the
            // witness phase.
            JudgeTurnPlayerOpeningEnd();
        });
    }

    public void EndPlayerClosingStatement()
    {
        // The graph is removed before the final speech; this is the only place in this class that
        // calls DestroyGraph.
        courtroomTweenController.DestroyGraph();
        courtroomUIController.ResetPlayerUI("player", () => { courtroomUIController.ClearActionBar(); });

        courtroomUIController.Speech(EChatType.AttorneyDialogue, cController.cSheet.CharacterName, cController.GetTranslated("This is all I have to say for now. I expect wisdom of jury to sort fact from the fiction."), () => {
            JudgeTurnPlayerClosingEnd();
        });
    }


    public void JudgeTurnPlayerOpeningEnd()
    {
        // The jury reaction for the round runs first, and its completion callback is where the
        // judge invites the prosecutor to begin examining witnesses.
        cController.JuryEffectsRoundResult(JuryEffectResultType.Competition ,() =>
        {
            JudgeEnemyWitnessResponse(cController.GetTranslated("Counsels shall start examining their witnesses now. %OpposingCounsel% can start.", new string[] { cCalculations.SelectedProsecutorName }));
        }, true);
    }

    public void JudgeTurnPlayerClosingEnd()
    {
        // The jury keeps mumbling through the deliberation until StopMumbling is called, just
        // before the gavel and the decision line.
        courtroomUIController.jurySoundsController.StartMumbling();
        string judgeText = cController.GetTranslated("Before letting the jury declare a verdict, we shall give them a moment to finalize their discussion.", new string[] { });
        string judgeText2 = cController.GetTranslated("In the light of the information presented by %characterName% and %prosecutorName% a verdict has been reached.", new string[] { this.cController.cSheet.CharacterName, currentCaseController.currentCaseEntity.ProsecutorName });
        // Counts the jurors whose cumulative goodwill is above zero; a juror at exactly 0 does not
        // count.
        int greenTotal = 0;

        for (int i = 0; i < cCalculations.JuryCumulativeTotalGWs.Length; i++)
        {
            if (cCalculations.JuryCumulativeTotalGWs[i] > 0) greenTotal++;
        }
        Debug.Log("Player Cumulative:" + cCalculations.PlayerCumulativeGW);
        Debug.Log("Enemy Cumulative:" + cCalculations.EnemyCumulativeGW);

        // Exactly 6 positive jurors is treated as a split jury and resolved by comparing the two
        // sides' cumulative goodwill. Any other count picks a result by threshold in the else
        // branch.
        if (greenTotal == 6)
        {
            int selectedCaseResult = 0;

            // The comparison uses absolute values, so the sign of each side's total is ignored.
            // For example, enemy -8 and player 5 gives |-8| > |5|, so the enemy side wins the
            // split.
            if (Mathf.Abs(cCalculations.EnemyCumulativeGW) > Mathf.Abs(cCalculations.PlayerCumulativeGW))
            {
                // A split always lands on one of the two middle results. With 5 results, an enemy
                // win picks index 5/2-1 = 1 and any other outcome picks index 2.
                selectedCaseResult = (this.currentCaseController.currentCaseEntity.CaseResults.Count / 2) - 1;
            }
            else
            {
                selectedCaseResult = (this.currentCaseController.currentCaseEntity.CaseResults.Count / 2);
            }

            Debug.Log("Selected case result:" + selectedCaseResult);
            // Clamps the index to the last entry; with a single result, the split index 1/2 = 0
            // needs no change.
            selectedCaseResult = Mathf.Min(selectedCaseResult, currentCaseController.currentCaseEntity.CaseResults.Count - 1);
            Debug.Log("Selected case result:" + selectedCaseResult);
            string resultText = currentCaseController.currentCaseEntity.CaseResults[selectedCaseResult].GoodWillDescription; ;
            // The two sentinels start the search for the jurors with the highest and lowest
            // cumulative goodwill. Strict comparisons keep the first juror on ties, and a value
            // that never beats a sentinel leaves that index at -1.
            float highestGW = -999f;
            float lowestGW = 999f;

            int highestJuryIndex = -1;
            int lowestJuryIndex = -1;

            // Only the first 12 jurors are scanned, whereas the count above walks the whole array.
            for (int i = 0; i < 12; i++)
            {
                if (cCalculations.JuryCumulativeTotalGWs[i] > highestGW)
                {
                    highestGW = cCalculations.JuryCumulativeTotalGWs[i];
                    highestJuryIndex = i;
                }

                if (cCalculations.JuryCumulativeTotalGWs[i] < lowestGW)
                {
                    lowestGW = cCalculations.JuryCumulativeTotalGWs[i];
                    lowestJuryIndex = i;
                }
            }

            // Tells the notepad that the courtroom phase is over before the verdict narration
            // plays.
            cController.GetComponent<ChatUIController>().notepadUIController.isCourtroom = false;

            // Three narrative lines, separated by one-second pauses, describe the judge guiding
            // the split jury. Only after the last one is the results button added and the decision
            // shown.
            this.courtroomUIController.Speech(EChatType.Narrative, "", cController.GetTranslated("It looks like jury is split and they are asking for guidance from the judge."), () =>
            {
                this.Wait(1f, () =>
                {
                    this.courtroomUIController.Speech(EChatType.Narrative, "", cController.GetTranslated("Judge explained to jury some legal intricacies and commented on each parties' performance."), () =>
                    {
                        this.Wait(1f, () =>
                        {
                            this.courtroomUIController.Speech(EChatType.Narrative, "", cController.GetTranslated("Some jurors seemed to change their mind and, the result is, by a narrow margin...."), () =>
                            {
                                courtroomUIController.ClearActionBar();
                                // The Analyse Case Results button hides the bar, plays the closing
                                // tween and only then saves the result and opens the results page,
                                // so the page appears after the courtroom has closed.
                                this.courtroomUIController.AddActionBarButton(this.cController.GetTranslated("Analyse Case Results"), () =>
                                 {
                                     this.courtroomUIController.HideActionBarButtons("player", null, 0.25f);
                                     this.courtroomTweenController.CloseCourtroomTween(() =>
                                        {
                                            // Builds the config key from the case file name with
                                            // its first letter capitalised. For example, "case1"
                                            // gives the key "Case1Result", whose value is the
                                            // selected result index.
                                            string upcasedString = char.ToUpper(currentCaseController.CurrentCaseFileName[0]) + currentCaseController.CurrentCaseFileName.Substring(1);
                                            Debug.Log("Set Set:" + upcasedString + "Result:" + selectedCaseResult.ToString());
                                            TXTReader.SetLine(Globals.appConfigPath, Globals.appConfigFileName, upcasedString + "Result", selectedCaseResult.ToString());
                                            caseResultsUI.Init(currentCaseController.currentCaseEntity.CaseResults[selectedCaseResult].GoodWillTitle, resultText, this.currentCaseController.currentCaseEntity.HighlightMessages, highestJuryIndex, lowestJuryIndex, selectedCaseResult);

                                        }
                                        );
                                 });
                                this.courtroomUIController.jurySoundsController.StopMumbling();

                                JurySoundsController.PlayGavelThree();
                                // Results in the upper half of the list are shown in green and the
                                // rest in red. With 5 results, indices 2 to 4 are green and
                                // indices 0 and 1 are red.
                                if (selectedCaseResult >= (this.currentCaseController.currentCaseEntity.CaseResults.Count / 2))
                                {
                                    this.courtroomUIController.Speech(EChatType.Highlight, "", "[" + this.cController.GetTranslated("DECISION") + ":" + currentCaseController.currentCaseEntity.CaseResults[selectedCaseResult].GoodWillTitle + "] <color=#00FF00>" + resultText + "</color>", () =>
                                    {
                                        Wait(1f, () =>
                                         {
                                             courtroomUIController.RevealActionBarButtons("player");
                                         });
                                    });
                                }
                                else
                                {
                                    this.courtroomUIController.Speech(EChatType.Highlight, "", "[" + this.cController.GetTranslated("DECISION") + ":" + currentCaseController.currentCaseEntity.CaseResults[selectedCaseResult].GoodWillTitle + "] <color=#FF0000>" + resultText + "</color>", () =>
                                    {
                                        Wait(1f, () =>
                                         {
                                             courtroomUIController.RevealActionBarButtons("player");
                                         });
                                    });
                                }

                            });
                        });

                    });

                });
            });
        }
        else
        {
            Debug.Log("Player Jury Count:" + greenTotal);

            int selectedCaseResult = 0;

            // If no result has a GoodWillPoint at or below greenTotal, index 0 is used.
            int n = 0;
            // There is no break, so the last entry whose GoodWillPoint is at or below greenTotal
            // wins. With points [0, 3, 7, 9, 12] and greenTotal 8, index 2 is picked.
            foreach (CaseResultEntity result in this.currentCaseController.currentCaseEntity.CaseResults)
            {
                if (result.GoodWillPoint <= greenTotal)
                {
                    selectedCaseResult = n;
                    Debug.Log(result.GoodWillPoint + " is smaller or equal to " + greenTotal);
                }
                else
                {
                    Debug.Log(result.GoodWillPoint + " is greater than " + greenTotal);
                }
                n++;
            }

            Debug.Log("Selected case result:" + selectedCaseResult);
            // The loop index can never go past Count-1, so this clamp changes nothing here; it
            // keeps the same shape as the split branch.
            selectedCaseResult = Mathf.Min(selectedCaseResult, currentCaseController.currentCaseEntity.CaseResults.Count - 1);
            Debug.Log("Selected case result:" + selectedCaseResult);
            string resultText = currentCaseController.currentCaseEntity.CaseResults[selectedCaseResult].GoodWillDescription; ;
            float highestGW = -999f;
            float lowestGW = 999f;

            int highestJuryIndex = -1;
            int lowestJuryIndex = -1;

            // Finds the highest and lowest jurors the same way as in the split branch, so the
            // results page receives the same kind of indices whichever branch ran.
            for (int i = 0; i < 12; i++)
            {
                if (cCalculations.JuryCumulativeTotalGWs[i] > highestGW)
                {
                    highestGW = cCalculations.JuryCumulativeTotalGWs[i];
                    highestJuryIndex = i;
                }

                if (cCalculations.JuryCumulativeTotalGWs[i] < lowestGW)
                {
                    lowestGW = cCalculations.JuryCumulativeTotalGWs[i];
                    lowestJuryIndex = i;
                }
            }

            cController.GetComponent<ChatUIController>().notepadUIController.isCourtroom = false;

            // In this branch the judge speaks directly, the jury round effects play, and the
            // verdict line comes before the decision, instead of the three narrative lines used
            // for a split.
            this.courtroomUIController.Speech(EChatType.JudgeDialogue, cController.GetTranslated("Honorable Judge") + " " + currentCaseController.JudgeName, judgeText, () => {
                this.Wait(1f, () =>
                {
                    cController.JuryEffectsRoundResult(JuryEffectResultType.Competition, () =>
                    {
                        this.courtroomUIController.Speech(EChatType.JudgeDialogue, cController.GetTranslated("Honorable Judge") + " " + currentCaseController.JudgeName, judgeText2, () =>
                        {
                            this.Wait(1f, () =>
                            {
                                courtroomUIController.ClearActionBar();
                                this.courtroomUIController.AddActionBarButton(this.cController.GetTranslated("Analyse Case Results"), () =>
                                 {
                                     this.courtroomUIController.HideActionBarButtons("player", null, 0.25f);
                                     this.courtroomTweenController.CloseCourtroomTween(() =>
                                        {
                                            string upcasedString = char.ToUpper(currentCaseController.CurrentCaseFileName[0]) + currentCaseController.CurrentCaseFileName.Substring(1);
                                            Debug.Log("Set Set:" + upcasedString + "Result:" + selectedCaseResult.ToString());
                                            TXTReader.SetLine(Globals.appConfigPath, Globals.appConfigFileName, upcasedString + "Result", selectedCaseResult.ToString());
                                            caseResultsUI.Init(currentCaseController.currentCaseEntity.CaseResults[selectedCaseResult].GoodWillTitle, resultText, this.currentCaseController.currentCaseEntity.HighlightMessages, highestJuryIndex, lowestJuryIndex, selectedCaseResult);
                                        }
                                        );
                                 });
                                this.courtroomUIController.jurySoundsController.StopMumbling();
                                JurySoundsController.PlayGavelThree();
                                // Uses the same colour rule as the split branch: indices at or
                                // above Count/2 are green.
                                if (selectedCaseResult >= (this.currentCaseController.currentCaseEntity.CaseResults.Count / 2))
                                {
                                    this.courtroomUIController.Speech(EChatType.Highlight, "", "[" + this.cController.GetTranslated("DECISION") + ":" + currentCaseController.currentCaseEntity.CaseResults[selectedCaseResult].GoodWillTitle + "] <color=#00FF00>" + resultText + "</color>", () =>
                                    {
                                        Wait(1f, () =>
                                        {
                                            courtroomUIController.RevealActionBarButtons("player");
                                        });
                                    });
                                }
                                else
                                {
                                    this.courtroomUIController.Speech(EChatType.Highlight, "", "[" + this.cController.GetTranslated("DECISION") + ":" + currentCaseController.currentCaseEntity.CaseResults[selectedCaseResult].GoodWillTitle + "] <color=#FF0000>" + resultText + "</color>", () =>
                                    {
                                        Wait(1f, () =>
                                         {
                                             courtroomUIController.RevealActionBarButtons("player");
                                         });
                                    });
                                }
                            });
                        });
                    }, true);
                });
            });
        }
    }

    public void StartEnemyWitness()
    {
        // Sets the turn first so the EnemyWitness getter is already true during the speeches that
        // follow.
        currentTurn = ETurn.EnemyWitness;

        // Puts the judge back on the stand while the prosecutor decides whom to call.
        courtroomTweenController.RevealStand(cController.currentCaseController.JudgeSprite, cController.currentCaseController.JudgeName, false, null);

        // Starts a fresh round so this witness's goodwill changes are tallied separately from the
        // last one.
        cCalculations.NewRound();

        currentCaseController.LoadEnemyWitnessStarts();
        // Cleared before the search, so it stays null when every enemy witness has already been
        // called.
        currentWitness = null;

        // Compares counts only, so this holds once as many entries have been added to
        // enemyWitnessSummoned as there are enemy witness starts.
        if (enemyWitnessSummoned.Count == currentCaseController.enemyWitnessDialogueStarts.Count)
        {
            this.courtroomUIController.Speech(EChatType.ProsecutorDialogue, this.cCalculations.SelectedProsecutorName, cController.GetTranslated("Dear Judge, defense has no witnesses to call right now."), () =>
            {
                this.Wait(1f, () =>
                 {
                     // When the player counter reads 1 while the prosecutor also has nothing left,
                     // the game ends instead of the turn going back to the player.
                     if (playerSkipCount == 1)
                     {
                         this.cController.EndOfTheGame();
                         return;
                     }
                     // Records that the prosecutor passed before handing the choice of witness to
                     // the player.
                     enemySkipCount = 1;
                     Debug.Log("JudgeWitnessReq2");
                     // The player's witness menu opens without a jury round in between, because
                     // the true branch of JudgeWitnessRequest does not call
                     // JuryEffectsRoundResult.
                     this.JudgeWitnessRequest(true);
                 });
            });
            return;
        }
        else
        {
            // The prosecutor does have a witness to call, so any earlier pass is cleared.
            enemySkipCount = 0;
        }

        // Takes the first start in list order that has not been summoned yet, so enemy witnesses
        // are called in the order of enemyWitnessDialogueStarts.
        foreach (DialogueItemEntity questionableWitness in currentCaseController.enemyWitnessDialogueStarts)
        {
            if (!enemyWitnessSummoned.Contains(questionableWitness))
            {
                enemyWitnessSummoned.Add(questionableWitness);
                currentWitness = questionableWitness;
                break;
            }
        }

        this.courtroomUIController.Speech(EChatType.ProsecutorDialogue, this.cCalculations.SelectedProsecutorName, cController.GetTranslated("Of course, your honor. I want to call %currentWitness% to the stand.", new string[] { currentWitness.characterName }), () =>
        {
            courtroomArgumentsUIController.ResetGraph();
            Wait(1f, () =>
            {
                courtroomTweenController.RevealStand(currentCaseController.GetCharacterSprite(currentWitness.characterName), currentWitness.characterName);
                // The courtroom dialogue is looked up by type "courtWitness" and by the witness's
                // uniqueName, not by object identity, so it can be a different entry from the one
                // recorded in enemyWitnessSummoned.
                DialogueItemEntity d = currentCaseController.currentCaseEntity.CaseDialogueStarts.Find(x => x.dialogueType == "courtWitness" && x.uniqueName == currentWitness.uniqueName);
                // When the prosecutor is the one testifying, the lines use the prosecutor's chat
                // style instead of the witness style.
                if (d.characterName == currentCaseController.ProsecutorName)
                {
                    cController.DialogueResults(d, EChatType.ProsecutorDialogue);
                }
                else
                {
                    cController.DialogueResults(d, EChatType.WitnessDialogue);
                }
            });
        });


    }

    public void StartPlayerWitness(DialogueItemEntity d)
    {
        // Resets the controller's answer count and dialogue-end flag before the new examination.
        cController.createdAnswerCount = 0;
        cController.dialogueEndReached = false;

        NotepadUIController notePadUIController = cController.GetComponent<ChatUIController>().notepadUIController;


        // The notepad is closed if it is open and locked either way, so the player cannot use it
        // while the call-to-stand speech plays; each branch below unlocks and toggles it
        // afterwards.
        if (notePadUIController.isOpen)
        {
            notePadUIController.Toggle();
            notePadUIController.LockState(true);
        }
        else
        {
            notePadUIController.LockState(true);
        }

        UIHelper.DestroyChildsOf(cController.GetComponent<ChatUIController>().AnswerParentTransform);

        EChatType currentChatType;
        // A dialogue belonging to the player's own character uses attorney styling; any other
        // character is styled as a witness.
        if (d.characterName == "Player Character")
        {
            currentChatType = EChatType.AttorneyDialogue;
        }
        else
        {
            currentChatType = EChatType.WitnessDialogue;
        }

        // Calling a witness counts as not passing, so the counter goes back to 0.
        this.playerSkipCount = 0;

        currentTurn = ETurn.PlayerWitness;

        // The shared last step of all three branches runs the chosen dialogue. Each branch calls
        // it after a short delay once the witness has been revealed on the stand.
        Action finalizeAction = () =>
        {
            cController.DialogueResults(d, currentChatType);
        };


        // No one is on the stand, which happens when StartEnemyWitness found no witness to call,
        // so the player simply calls d.
        if (currentWitness == null)
        {
            courtroomUIController.Speech(EChatType.AttorneyDialogue, cController.cSheet.CharacterName, cController.GetTranslated("Your honor. I want to call %characterName% to the stand.", new string[] { d.characterName }), () =>
            {
                currentWitness = d;
                notePadUIController.LockState(false);
                notePadUIController.Toggle();
                Sprite currentSprite = currentCaseController.GetCharacterSprite(d.characterName);
                courtroomTweenController.RevealStand(currentSprite, d.characterName);
                Wait(0.6f, finalizeAction);
            });
        }
        else if (currentWitness.characterName != d.characterName)
        {
            // Changing witness first shows a random jury status line about the outgoing witness,
            // then settles the round's jury effects before the new call.
            courtroomUIController.Speech(EChatType.Narrative, " ", this.StatusTextAndJudgeResponse(currentWitness.characterName)[0]);


            // NewRound runs only after the jury effects for the outgoing witness have been
            // applied, so those effects use the previous round's totals.
            cController.JuryEffectsRoundResult(JuryEffectResultType.Competition, () =>
            {
                cCalculations.NewRound();

                // This is a second, separate random pick, so the status text and the judge's
                // response can come from different draws.
                courtroomUIController.Speech(EChatType.JudgeDialogue, cController.GetTranslated("Honorable Judge") + " " + currentCaseController.JudgeName, StatusTextAndJudgeResponse(currentWitness.characterName)[1], () =>
                {
                    Wait(1f, () =>
                    {
                        courtroomUIController.Speech(EChatType.AttorneyDialogue, cController.cSheet.CharacterName, cController.GetTranslated("Your honor.I want to call %characterName% to the stand.", new string[] { d.characterName }), () =>
                        {
                            currentWitness = d;
                            notePadUIController.LockState(false);
                            notePadUIController.Toggle();
                            Sprite currentSprite = currentCaseController.GetCharacterSprite(d.characterName);
                            courtroomTweenController.RevealStand(currentSprite, d.characterName);
                            Wait(0.7f, finalizeAction);
                        });

                    });
                });
            }, true);
        }
        else
        {
            // The same witness is already on the stand, so no new round starts and the examination
            // continues as a cross-examination.
            this.courtroomArgumentsUIController.UpdateMoralValues(false, this.courtroomTweenController.scrollRectMoveDuration);
            notePadUIController.LockState(false);
            notePadUIController.Toggle();
            courtroomUIController.Speech(EChatType.AttorneyDialogue, cController.cSheet.CharacterName, cController.GetTranslated("Yes, your honor. I want to cross examine ") + d.characterName, () =>
                    {
                        courtroomTweenController.RevealStand(currentCaseController.GetCharacterSprite(d.characterName), d.characterName);
                        isCrossExamination = true;
                        Wait(0.7f, finalizeAction);
                    });
        }

    }

    public void EndPlayerWitness()
    {
        // The wrap-up line names the witness who is on the stand now.
        string s = cController.GetTranslated("This is all I need for now, %personname%. Thanks. Defense rests, your honor.", new string[] { currentWitness.characterName });
        // Locks the notepad while the defense's wrap-up line plays.
        cController.GetComponent<ChatUIController>().notepadUIController.LockState(true);
        courtroomUIController.Speech(EChatType.AttorneyDialogue, cController.cSheet.CharacterName, s, () =>
        {
            Wait(1f, () =>
            {
                JudgeTurnPlayerWitnessEndTurnEnd();
            });
        });

    }


    public void JudgeTurnPlayerWitnessEndTurnEnd()
    {
        // When neither side gained or lost goodwill this round, the judge's remark and the jury
        // effects are skipped and the prosecutor is invited straight away.
        if (cCalculations.PlayerEndRoundTotalGW == 0 && cCalculations.EnemyEndRoundTotalGW == 0)
        {
            JudgeEnemyWitnessResponse(cController.GetTranslated("Will defense call another witness?"));
        }
        else
        {
            // This judge remark is not chained: the jury effects start right after it is queued
            // instead of waiting for its callback.
            courtroomUIController.Speech(EChatType.JudgeDialogue, cController.GetTranslated("Honorable Judge") + " " + currentCaseController.JudgeName, StatusTextAndJudgeResponse(currentWitness.characterName)[1]);


            cController.JuryEffectsRoundResult(JuryEffectResultType.Competition, () =>
            {
                JudgeEnemyWitnessResponse(cController.GetTranslated("Will defense call another witness?"));
            }, true);
        }
    }

    private void JudgeEnemyWitnessResponse(string demandText)
    {
        courtroomUIController.Speech(EChatType.JudgeDialogue, cController.GetTranslated("Honorable Judge") + " " + currentCaseController.JudgeName, demandText, () =>
        {
            Wait(1f, () =>
            {
                // Through the EnemyWitness setter this calls StartEnemyWitness, which is how each
                // witness turn passes back to the prosecutor.
                EnemyWitness = true;
            });
        });
    }

    public void JudgeWitnessRequest(bool isPlayer)
    {
        Debug.Log("Judge Witness Request");

        // Stores the previous witness's name before the stand is reset, so the judge can offer to
        // continue with that witness.
        string previousWitness = currentWitness == null ? string.Empty : currentWitness.characterName;

        // Clears the notepad contents and navigation buttons so notes from the last witness do not
        // carry over into the choice of the next one.
        UIHelper.DestroyChildsOf(cController.notepadUIController.contentTransform);
        cController.notepadUIController.NavButtons.Clear();
        if (cController.notepadUIController.isOpen)
        {
            cController.notepadUIController.Toggle();
        }

        courtroomTweenController.RevealStand(cController.currentCaseController.JudgeSprite, cController.currentCaseController.JudgeName, false, null);

        if (isPlayer)
        {
            this.courtroomArgumentsUIController.UpdateMoralValues(false, this.courtroomTweenController.scrollRectMoveDuration);
            //IS PLAYER
            this.currentCaseController.LoadPlayerWitnessStarts();
            // Sorting by name orders the buttons and makes the first-letter page labels below run
            // in order.
            this.currentCaseController.playerWitnessDialogueStarts.Sort((d1, d2) => String.Compare(d1.characterName, d2.characterName));

            // With more than 4 witnesses the buttons are split into pages of 4, each labelled with
            // the first letters of its first and last names.
            if (this.currentCaseController.playerWitnessDialogueStarts.Count > 4)
            {
                int currentSearchCount = 0;
                int currentPageCount = 0;
                bool searchingFirstLetterInRange = true;
                List<string> alphabetSeries = new List<string>();
                List<UnityAction> paginationActions = new List<UnityAction>();
                foreach (DialogueItemEntity playerWitness in this.currentCaseController.playerWitnessDialogueStarts)
                {
                    // One action per witness, stored in sorted order, so page buttons can look
                    // them up as page * 4 + offset.
                    paginationActions.Add(() =>
                    {
                        StartPlayerWitness(playerWitness);
                        this.courtroomUIController.HideActionBarButtons("player", this.courtroomUIController.ClearActionBar, 0.25f);
                    });
                    // Opens a page label at every fourth witness and closes it at the fourth
                    // member of the page. For example, six names starting A to F give "A...D"
                    // after index 3, and then "E" is opened at index 4.
                    if (currentSearchCount % 4 == 0 && searchingFirstLetterInRange == true) { alphabetSeries.Add(playerWitness.characterName[0].ToString()); searchingFirstLetterInRange = false; }
                    else if (currentSearchCount % 4 == 3 && searchingFirstLetterInRange == false) { alphabetSeries[currentPageCount] = alphabetSeries[currentPageCount] + "..." + playerWitness.characterName[0].ToString(); searchingFirstLetterInRange = true; currentPageCount++; }

                    currentSearchCount++;
                }

                // After the decrement, currentSearchCount is the last index. If a page was left
                // open, its label is closed with the last witness's initial, so "E" becomes
                // "E...F" for six names, or "E...E" when the last page holds one name.
                currentSearchCount--;
                if (currentSearchCount % 4 < 3 && searchingFirstLetterInRange == false) { alphabetSeries[currentPageCount] = alphabetSeries[currentPageCount] + "..." + this.currentCaseController.playerWitnessDialogueStarts[this.currentCaseController.playerWitnessDialogueStarts.Count - 1].characterName[0].ToString(); }

                currentSearchCount = 0;
                currentPageCount = 0;
                foreach (string actionBarButtonText in alphabetSeries)
                {
                    // A fresh local is made for each page, so each page button's closure keeps its
                    // own start index.
                    int startIndex = currentPageCount * 4;
                    this.courtroomUIController.AddActionBarButton(actionBarButtonText, () =>
                    {
                        int indexer = startIndex;
                        this.courtroomUIController.HideActionBarButtons("player", () =>
                        {
                            this.courtroomUIController.ClearActionBar();
                            // The "<<" button goes back by running JudgeWitnessRequest(true)
                            // again, which rebuilds the page list and replays the judge's
                            // question.
                            this.courtroomUIController.AddActionBarButton("<<", () =>
                            {
                                this.courtroomUIController.HideActionBarButtons("player", () =>
                                {
                                    this.courtroomUIController.ClearActionBar();
                                    JudgeWitnessRequest(true);

                                }, 0.25f);
                            });
                            // Adds up to four witness buttons, stopping early on a short last
                            // page.
                            for (int c = 0; c < 4; c++)
                            {
                                if ((indexer + c) < paginationActions.Count)
                                {
                                    // The for loop variable is shared across iterations, so it is
                                    // copied here; otherwise every button's callback would see the
                                    // final value of c.
                                    int x = c;
                                    this.courtroomUIController.AddActionBarButton(this.currentCaseController.playerWitnessDialogueStarts[indexer + x].characterName, () =>
                                    {
                                        paginationActions[indexer + x]();
                                    });
                                }
                            }
                            this.courtroomUIController.RevealActionBarButtons("player");
                        }, 0.25f);
                    });

                    currentPageCount++;

                }

            }
            else
            {
                foreach (DialogueItemEntity playerWitness in this.currentCaseController.playerWitnessDialogueStarts)
                {
                    this.courtroomUIController.AddActionBarButton(playerWitness.characterName, () =>
                    {
                        StartPlayerWitness(playerWitness);
                        this.courtroomUIController.HideActionBarButtons("player", this.courtroomUIController.ClearActionBar, 0.25f);
                    });
                }
            }

            // WAIVE passes on calling a witness. It sends the action, makes all five variation
            // buttons non-interactable and clears the witness-interruption flag.
            this.courtroomUIController.AddActionBarButton(this.cController.GetTranslated("WAIVE"), () =>
            {
                courtroomUIController.SendButtonActionNew();
                courtroomArgumentsUIController.VariationButtonsInteractable(false, false, false, false, false);
                this.cController.isWitnessSpeechInterrupted = false;
            });

            string judgeText = string.Empty;

            // An empty name means no witness was on the stand, so the judge only offers a new
            // call.
            if (previousWitness != string.Empty)
            {
                judgeText = cController.GetTranslated("Would you continue examination of %characterName% or call a new witness to testify?", new string[] { previousWitness });

            }
            else
            {
                judgeText = cController.GetTranslated("Would you call a new witness to testify?");
            }

            this.courtroomUIController.Speech(EChatType.JudgeDialogue, cController.GetTranslated("Honorable Judge") + " " + currentCaseController.JudgeName, judgeText, () => {
                Wait(1f, () =>
                {
                    courtroomUIController.RevealActionBarButtons("player");
                    Wait(0.25f, () =>
                    {
                        Debug.Log("CurrentTurn JudgeOptions Oldu!");
                        // The turn switches to JudgeOptions a quarter second after the buttons are
                        // revealed, so during the reveal the turn still reads as the previous
                        // phase.
                        currentTurn = ETurn.JudgeOptions;
                    });
                });
            });
        }
        else
        {
            //IS ENEMY
            cController.JuryEffectsRoundResult(JuryEffectResultType.Competition, () =>
            {
                // The enemy path settles the round's jury effects before the judge hands the
                // witness turn to the prosecutor.
                JudgeEnemyWitnessResponse(cController.GetTranslated("%OpposingCounsel% can start examining their witnesses.", new string[] { cCalculations.SelectedProsecutorName }));
            }, true);
        }
    }

    public void JudgeRequestClosingStatement()
    {
        Debug.Log("JUDGEREQUESTCLOSING STATEMENT");
        // Hides the player's action bar before the judge announces the closing statements.
        courtroomUIController.HideActionBarButtons("player", null, 0.25f);

        courtroomUIController.Speech(EChatType.JudgeDialogue, cController.GetTranslated("Honorable Judge") + " " + currentCaseController.JudgeName, cController.GetTranslated("As no witnesses are left to examine, it's time we proceed to closing statements. Opposing counsell shall start."), () => {

            Wait(1f, () =>
            {
                courtroomUIController.Speech(EChatType.ProsecutorDialogue, cCalculations.SelectedProsecutorName, cController.GetTranslated("Of course, Your Honor..."), () => {
                    Wait(1f, () =>
                    {
                        // The graph is reset just before the prosecutor's closing starts through
                        // the EnemyClosing setter.
                        courtroomArgumentsUIController.ResetGraph();
                        Debug.Log("ENEMY CLOSING TRUE");
                        EnemyClosing = true;
                    });

                });
            });
        });
    }

    //#MARK: Private Functions
    /// <summary>
    /// Picks a random jury status text and a random judge response about the previous witness
    /// </summary>
    private string[] StatusTextAndJudgeResponse(string previousWitness)
    {
        // Eight translated variants of the jury status line, all naming the previous witness.
        string[] ANats = new string[8];
        ANats[0] = cController.GetTranslated("It looks like jury is chatting about %previousWitness% privately.", new string[] { previousWitness });
        ANats[1] = cController.GetTranslated("It looks like jury is chatting about %previousWitness% in a private channel.", new string[] { previousWitness });
        ANats[2] = cController.GetTranslated("It looks like jury is chatting about %previousWitness% in DMs.", new string[] { previousWitness });
        ANats[3] = cController.GetTranslated("It looks like jury is chatting about %previousWitness% among themselves.", new string[] { previousWitness });
        ANats[4] = cController.GetTranslated("It looks like jury is talking about %previousWitness% privately.", new string[] { previousWitness });
        ANats[5] = cController.GetTranslated("It looks like jury is talking about %previousWitness% in a private channel.", new string[] { previousWitness });
        ANats[6] = cController.GetTranslated("It looks like jury is talking about %previousWitness% in DMs.", new string[] { previousWitness });
        ANats[7] = cController.GetTranslated("It looks like jury is talking about %previousWitness% among themselves.", new string[] { previousWitness });
        // The int overload of Random.Range excludes its upper bound, so this picks 0 to 7 and the
        // judge pick below picks 0 to 2.
        int one = UnityEngine.Random.Range(0, 8);

        string[] judgeResponses = new string[3];
        judgeResponses[0] = cController.GetTranslated("Let's not waste taxpayer's bandwidth.");
        judgeResponses[1] = cController.GetTranslated("Deliberation shall be swift and quiet.");
        judgeResponses[2] = cController.GetTranslated("We shall keep composure of the process.");
        int two = UnityEngine.Random.Range(0, 3);

        // Index 0 is the narrative line about the jury and index 1 is the judge's response.
        return new string[] { ANats[one], judgeResponses[two] };
    }
}
