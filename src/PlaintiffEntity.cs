/*
 * Holds a plaintiff's four float stats, four ability counts and four integer contact levels, and
 * tests dialogue check rules against them. Single rules are judged either by an inclusive min/max
 * range (CheckStatRule, CheckContactRule) or by a random 0–10 roll against stat plus modifier
 * (CheckStatRuleModifier). The two group-binding methods turn every rule of each of two groups
 * into 0 or 1 through FillBindingGroupValues. They reduce each group with its gate in
 * CalculateLogicResult, then join the two group results with the binding's own gate in
 * IsCheckRuleGroupBindingValid. A group with no rules yields -1 and is left out, and when both
 * groups are empty the check passes.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlaintiffEntity
{
    /// <summary>
    /// Stats are floats read by both the range checks and the rolls; because rolls are drawn from 0
    /// to 10, a stat plus modifier of 10 or more always succeeds and one below 0 always fails.
    /// </summary>
    public float Perception;
    public float Intelligence;
    public float Charisma;
    public float Vigor;
    public int IntAbilities;
    public int PercAbilities;
    public int CharAbilities;
    public int EndAbilities;
    /// <summary>
    /// Contact levels, compared only by CheckContactRule's min/max range; no roll uses them.
    /// </summary>
    public int Academics;
    public int Bureaucrats;
    public int Elites;
    public int Underworld;

    /// <summary>
    /// Parameter order differs from field order: charisma comes before intelligence, the contacts
    /// run elites, bureaucrats, academics, underworld, and the four ability counts come last, so
    /// callers must follow this signature rather than the field list.
    /// </summary>
    public PlaintiffEntity(float perception, float charisma, float intelligence, float vigor, int elites, int bureaucrats, int academics, int underworld, int intAbility, int percAbility, int charAbility, int endAbility)
    {
        Perception = perception;
        Intelligence = intelligence;
        Charisma = charisma;
        Vigor = vigor;
        IntAbilities = intAbility;
        PercAbilities = percAbility;
        CharAbilities = charAbility;
        EndAbilities = endAbility;
        Academics = academics;
        Bureaucrats = bureaucrats;
        Elites = elites;
        Underworld = underworld;
    }

    #region Plaintiff Functions
    /// <summary>
    /// Rolls a float in 0–10 and succeeds when the roll is at or below the chosen stat plus the
    /// rule's modifier; each call draws a fresh random value and logs the outcome. Example:
    /// Perception 6 with modifier -1 gives a threshold of 5, so a roll of 4.3 passes and a roll of
    /// 7.8 fails.
    /// </summary>
    public bool CheckStatRuleModifier(StatCheckRuleEntity sCheckRule)
    {
        if (sCheckRule.stat == "PERC")
        {
            // Unity's float Random.Range includes both ends, so the roll can be exactly 0 or
            // exactly 10.
            float rand = Random.Range(0f, 10f);

            if (rand <= Perception + sCheckRule.modifier)
            {
                Debug.Log("SUCCEED STAT ROLL (PERCEPTION) - ROLL:" + rand + " MOD:" + sCheckRule.modifier + " STAT:" + Perception);
                return true;
            }
            else
            {
                Debug.Log("FAILED STAT ROLL (PERCEPTION) - ROLL:" + rand + " MOD:" + sCheckRule.modifier + " STAT:" + Perception);
                return false;
            }
        }
        else if (sCheckRule.stat == "CHAR")
        {
            float rand = Random.Range(0f, 10f);

            if (rand <= Charisma + sCheckRule.modifier)
            {
                Debug.Log("SUCCEED STAT ROLL (CHARISMA) - ROLL:" + rand + " MOD:" + sCheckRule.modifier + " STAT:" + Charisma);
                return true;
            }
            else
            {
                Debug.Log("FAILED STAT ROLL (CHARISMA) - ROLL:" + rand + " MOD:" + sCheckRule.modifier + " STAT:" + Charisma);
                return false;
            }
        }
        else if (sCheckRule.stat == "INTEL")
        {
            float rand = Random.Range(0f, 10f);

            if (rand <= Intelligence + sCheckRule.modifier)
            {
                Debug.Log("SUCCEED STAT ROLL (INTELLIGENCE) - ROLL:" + rand + " MOD:" + sCheckRule.modifier + " STAT:" + Intelligence);
                return true;
            }
            else
            {
                Debug.Log("FAILED STAT ROLL (INTELLIGENCE) - ROLL:" + rand + " MOD:" + sCheckRule.modifier + " STAT:" + Intelligence);
                return false;
            }
        }
        else if (sCheckRule.stat == "VIGOR")
        {
            float rand = Random.Range(0f, 10f);

            if (rand <= Vigor + sCheckRule.modifier)
            {
                Debug.Log("SUCCEED STAT ROLL (VIGOR) - ROLL:" + rand + " MOD:" + sCheckRule.modifier + " STAT:" + Vigor);
                return true;
            }
            else
            {
                Debug.Log("FAILED STAT ROLL (VIGOR) - ROLL:" + rand + " MOD:" + sCheckRule.modifier + " STAT:" + Vigor);
                return false;
            }
        }
        else
        {
            // Any stat code other than the exact strings "PERC", "CHAR", "INTEL" and "VIGOR" logs
            // an error and counts as a failed roll; the string comparison is case-sensitive.
            Debug.LogError("There's no such stat you idiot");
            return false;
        }
    }


    /// <summary>
    /// Passes when the stat lies inside [minVal, maxVal], both bounds inclusive, and a maxVal of 0
    /// means there is no upper bound. Nothing random is drawn, so the same rule and stats always
    /// give the same answer. Example: min 3, max 7 rejects Perception 7.5, while min 3, max 0
    /// accepts Perception 9.
    /// </summary>
    public bool CheckStatRule(StatCheckRuleEntity sCheckRule)
    {
        if (sCheckRule.stat == "PERC")
        {
            // Despite its name this counts violated bounds; any count above zero is a failure.
            int isCheckSuccess = 0;

            if (sCheckRule.minVal > Perception)
            {
                isCheckSuccess++;
            }
            // A maxVal of 0 is read as "no cap", not as a cap at 0.
            if (sCheckRule.maxVal != 0 && sCheckRule.maxVal < Perception)
            {
                isCheckSuccess++;
            }
            if (isCheckSuccess > 0)
            {
                Debug.Log("FAILED STAT CHECK (PERCEPTION) - MIN:" + sCheckRule.minVal + " MAX:" + sCheckRule.maxVal + " VAL:" + Perception);
                return false;
            }

            Debug.Log("SUCCEED STAT CHECK (PERCEPTION) - MIN:" + sCheckRule.minVal + " MAX:" + sCheckRule.maxVal + " VAL:" + Perception);
            return true;
        }
        else if (sCheckRule.stat == "CHAR")
        {
            int isCheckSuccess = 0;

            if (sCheckRule.minVal > Charisma)
            {
                isCheckSuccess++;
            }
            if (sCheckRule.maxVal != 0 && sCheckRule.maxVal < Charisma)
            {
                isCheckSuccess++;
            }
            if (isCheckSuccess > 0)
            {
                Debug.Log("FAILED STAT CHECK (CHARISMA) - MIN:" + sCheckRule.minVal + " MAX:" + sCheckRule.maxVal + " VAL:" + Charisma);
                return false;
            }

            Debug.Log("SUCCEED STAT CHECK (CHARISMA) - MIN:" + sCheckRule.minVal + " MAX:" + sCheckRule.maxVal + " VAL:" + Charisma);
            return true;
        }
        else if (sCheckRule.stat == "INTEL")
        {
            int isCheckSuccess = 0;

            if (sCheckRule.minVal > Intelligence)
            {
                isCheckSuccess++;
            }
            if (sCheckRule.maxVal != 0 && sCheckRule.maxVal < Intelligence)
            {
                isCheckSuccess++;
            }
            if (isCheckSuccess > 0)
            {
                Debug.Log("FAILED STAT CHECK (INTELLIGENCE) - MIN:" + sCheckRule.minVal + " MAX:" + sCheckRule.maxVal + " VAL:" + Intelligence);
                return false;
            }

            Debug.Log("SUCCEED STAT CHECK (INTELLIGENCE) - MIN:" + sCheckRule.minVal + " MAX:" + sCheckRule.maxVal + " VAL:" + Intelligence);
            return true;
        }
        else if (sCheckRule.stat == "VIGOR")
        {
            int isCheckSuccess = 0;

            if (sCheckRule.minVal > Vigor)
            {
                isCheckSuccess++;
            }
            if (sCheckRule.maxVal != 0 && sCheckRule.maxVal < Vigor)
            {
                isCheckSuccess++;
            }
            if (isCheckSuccess > 0)
            {
                Debug.Log("FAILED STAT CHECK (VIGOR) - MIN:" + sCheckRule.minVal + " MAX:" + sCheckRule.maxVal + " VAL:" + Vigor);
                return false;
            }

            Debug.Log("SUCCEED STAT CHECK (VIGOR) - MIN:" + sCheckRule.minVal + " MAX:" + sCheckRule.maxVal + " VAL:" + Vigor);
            return true;
        }
        else
        {
            // Unknown stat codes fail here the same way they fail in CheckStatRuleModifier.
            Debug.LogError("There's no such stat you idiot");
            return false;
        }
    }

    /// <summary>
    /// Applies the same inclusive range test as CheckStatRule to the integer contact level selected
    /// by "ACAD", "BUR", "ELIT" or "UND". A maxVal of 0 again means no upper bound, and any other
    /// code logs an error and fails. Example: minVal 2 with Bureaucrats 1 fails on the lower bound.
    /// </summary>
    public bool CheckContactRule(ContactCheckRuleEntity cCheckRule)
    {
        if (cCheckRule.Contact == "ACAD")
        {
            int isCheckSuccess = 0;

            if (cCheckRule.minVal > Academics)
            {
                isCheckSuccess++;
            }
            if (cCheckRule.maxVal != 0 && cCheckRule.maxVal < Academics)
            {
                isCheckSuccess++;
            }
            if (isCheckSuccess > 0)
            {
                Debug.Log("FAILED CONTACT CHECK (ACADEMICS) - MIN:" + cCheckRule.minVal + " MAX:" + cCheckRule.maxVal + " VAL:" + Academics);
                return false;
            }

            Debug.Log("SUCCEED CONTACT CHECK (ACADEMICS) - MIN:" + cCheckRule.minVal + " MAX:" + cCheckRule.maxVal + " VAL:" + Academics);
            return true;
        }
        else if (cCheckRule.Contact == "BUR")
        {
            int isCheckSuccess = 0;

            if (cCheckRule.minVal > Bureaucrats)
            {
                isCheckSuccess++;
            }
            if (cCheckRule.maxVal != 0 && cCheckRule.maxVal < Bureaucrats)
            {
                isCheckSuccess++;
            }
            if (isCheckSuccess > 0)
            {
                Debug.Log("FAILED CONTACT CHECK (BUREAUCRATS) - MIN:" + cCheckRule.minVal + " MAX:" + cCheckRule.maxVal + " VAL:" + Bureaucrats);
                return false;
            }

            Debug.Log("SUCCEED CONTACT CHECK (BUREAUCRATS) - MIN:" + cCheckRule.minVal + " MAX:" + cCheckRule.maxVal + " VAL:" + Bureaucrats);
            return true;
        }
        else if (cCheckRule.Contact == "ELIT")
        {
            int isCheckSuccess = 0;

            if (cCheckRule.minVal > Elites)
            {
                isCheckSuccess++;
            }
            if (cCheckRule.maxVal != 0 && cCheckRule.maxVal < Elites)
            {
                isCheckSuccess++;
            }
            if (isCheckSuccess > 0)
            {
                Debug.Log("FAILED CONTACT CHECK (ELIT) - MIN:" + cCheckRule.minVal + " MAX:" + cCheckRule.maxVal + " VAL:" + Elites);
                return false;
            }

            Debug.Log("SUCCEED CONTACT CHECK (ELIT) - MIN:" + cCheckRule.minVal + " MAX:" + cCheckRule.maxVal + " VAL:" + Elites);
            return true;
        }
        else if (cCheckRule.Contact == "UND")
        {
            int isCheckSuccess = 0;

            if (cCheckRule.minVal > Underworld)
            {
                isCheckSuccess++;
            }
            if (cCheckRule.maxVal != 0 && cCheckRule.maxVal < Underworld)
            {
                isCheckSuccess++;
            }
            if (isCheckSuccess > 0)
            {
                Debug.Log("FAILED CONTACT CHECK (UNDERWORLD) - MIN:" + cCheckRule.minVal + " MAX:" + cCheckRule.maxVal + " VAL:" + Underworld);
                return false;
            }

            Debug.Log("SUCCEED CONTACT CHECK (UNDERWORLD) - MIN:" + cCheckRule.minVal + " MAX:" + cCheckRule.maxVal + " VAL:" + Underworld);
            return true;
        }
        else
        {
            Debug.LogError("There's no such contact you idiot");
            return false;
        }
    }

    /// <summary>
    /// Evaluates a dialogue item's two stat rule groups and combines their results. type picks
    /// which test each rule gets: range only, roll only, or both. Returns true when the item has no
    /// groups list or both groups are empty. The method indexes [0] and [1] directly, so it assumes
    /// the list holds at least two groups, and groups past the second are never read.
    /// </summary>
    public bool CheckStatRuleGroupBinding(DialogueItemEntity d, EStatCheckType type, bool passedTime, bool canIncreaseStat)
    {
        if (d.statCheckRuleGroupBindings.StatCheckRuleGroups != null)
        {
            // Fist (First-Second): Logic Gate
            if (d.statCheckRuleGroupBindings.StatCheckRuleGroups[0].StatChecks.Count == 0 && d.statCheckRuleGroupBindings.StatCheckRuleGroups[1].StatChecks.Count == 0)
            {
                return true;
            }

            // -1 marks a group that was not evaluated, and IsCheckRuleGroupBindingValid leaves
            // such a group out instead of treating it as a failure.
            int bindingGroupOneResult = -1;
            int bindingGroupTwoResult = -1;

            // Second (Binding group one - two): Logic Gate
            if (d.statCheckRuleGroupBindings.StatCheckRuleGroups[0].StatChecks.Count > 0)
            {
                List<int> currentBindingGroupsLogicGateValues = new List<int>();

                // Rules are evaluated in list order, so when rolls are involved the random draws
                // follow that order too. Every rule is evaluated, even after an AND group has
                // already met a 0.
                this.FillBindingGroupValues(d.statCheckRuleGroupBindings.StatCheckRuleGroups[0].StatChecks, type, currentBindingGroupsLogicGateValues, 0);

                // Third (boolean values): Logic Gate
                bindingGroupOneResult = CalculateLogicResult(d.statCheckRuleGroupBindings.StatCheckRuleGroups[0].bindingType, currentBindingGroupsLogicGateValues);
            }

            if (d.statCheckRuleGroupBindings.StatCheckRuleGroups[1].StatChecks.Count > 0)
            {

                List<int> currentBindingGroupsLogicGateValues = new List<int>();

                this.FillBindingGroupValues(d.statCheckRuleGroupBindings.StatCheckRuleGroups[1].StatChecks, type, currentBindingGroupsLogicGateValues, 1);

                // Third (boolean values): Logic Gate
                bindingGroupTwoResult = CalculateLogicResult(d.statCheckRuleGroupBindings.StatCheckRuleGroups[1].bindingType, currentBindingGroupsLogicGateValues);
            }

            // OR group results can be above 1; downstream only 0 counts as a failure.
            if (!IsCheckRuleGroupBindingValid(type, d.statCheckRuleGroupBindings.bindingType, bindingGroupOneResult, bindingGroupTwoResult, canIncreaseStat))
            {
                return false;
            }

            return true;
        }
        else
        {
            return true;
        }
    }


    /// <summary>
    /// Contact counterpart of CheckStatRuleGroupBinding, with the same two-group indexing,
    /// empty-group pass and -1 sentinels. Contact checks are pure range tests with no roll, so the
    /// result is fixed for given contact levels.
    /// </summary>
    public bool CheckContactRuleGroupBinding(ContactCheckRuleGroupBindingEntity contactCheckRuleGroupBindings)
    {
        if (contactCheckRuleGroupBindings.contactChekRuleGroups != null)
        {
            // Fist (First-Second): Logic Gate
            if (contactCheckRuleGroupBindings.contactChekRuleGroups[0].contactCheckRules.Count == 0 && contactCheckRuleGroupBindings.contactChekRuleGroups[1].contactCheckRules.Count == 0)
            {
                return true;
            }

            int bindingGroupOneResult = -1;
            int bindingGroupTwoResult = -1;

            // Second (Binding group one - two): Logic Gate
            if (contactCheckRuleGroupBindings.contactChekRuleGroups[0].contactCheckRules.Count > 0)
            {
                List<int> currentBindingGroupsLogicGateValues = new List<int>();

                this.FillBindingGroupValues(contactCheckRuleGroupBindings.contactChekRuleGroups[0].contactCheckRules, currentBindingGroupsLogicGateValues, 0);

                // Third (boolean values): Logic Gate
                bindingGroupOneResult = CalculateLogicResult(contactCheckRuleGroupBindings.contactChekRuleGroups[0].bindingType, currentBindingGroupsLogicGateValues);
            }

            if (contactCheckRuleGroupBindings.contactChekRuleGroups[1].contactCheckRules.Count > 0)
            {

                List<int> currentBindingGroupsLogicGateValues = new List<int>();

                this.FillBindingGroupValues(contactCheckRuleGroupBindings.contactChekRuleGroups[1].contactCheckRules, currentBindingGroupsLogicGateValues, 1);

                // Third (boolean values): Logic Gate
                bindingGroupTwoResult = CalculateLogicResult(contactCheckRuleGroupBindings.contactChekRuleGroups[1].bindingType, currentBindingGroupsLogicGateValues);
            }

            if (!IsCheckRuleGroupBindingValid(EStatCheckType.OnlyMinMax, contactCheckRuleGroupBindings.bindingType, bindingGroupOneResult, bindingGroupTwoResult, false))
            {
                return false;
            }

            return true;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// The logic gate for the binding that binds the first and the second groups of binding group. 
    /// </summary>
    private bool IsCheckRuleGroupBindingValid(EStatCheckType type, string bindingType, int bindingGroupOneResult, int bindingGroupTwoResult, bool canIncreaseStat)
    {

        // Both groups are empty, so there is nothing to check and the binding passes.
        if (bindingGroupOneResult == -1 && bindingGroupTwoResult == -1)
        {
            return true;
        }

        // and, or
        if (bindingGroupOneResult != -1 && bindingGroupTwoResult == -1)
        {
            // With only one group evaluated, the binding's own gate is ignored and that group's
            // result decides alone: 0 fails and any positive value passes.
            if (bindingGroupOneResult == 0)
            {
                return false;
            }
            return true;
        }
        if (bindingGroupOneResult == -1 && bindingGroupTwoResult != -1)
        {
            if (bindingGroupTwoResult == 0)
            {
                return false;
            }
            return true;
        }

        // Both groups were evaluated, so their results are gated again with bindingType. Example:
        // group results 2 (an OR group with two passes) and 0 give 0 under "AND" and 2 under any
        // other gate, so only the non-AND binding passes.
        List<int> bindingGroupValues = new List<int>();

        bindingGroupValues.Add(bindingGroupOneResult);
        bindingGroupValues.Add(bindingGroupTwoResult);

        int bindingBornResult = CalculateLogicResult(bindingType, bindingGroupValues);

        if (bindingBornResult == 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Appends one 0 or 1 per rule to the caller's list, in rule order, and the caller then reduces
    /// that list. A type other than Full, OnlyMinMax or OnlyModifier appends nothing, which leaves
    /// an empty list that CalculateLogicResult turns into 1 for "AND" and 0 otherwise.
    /// </summary>
    private void FillBindingGroupValues(List<StatCheckRuleEntity> statCheckRules, EStatCheckType type, List<int> bindingGroupValues, int group)
    {
        foreach (StatCheckRuleEntity scrE in statCheckRules)
        {
            if (type == EStatCheckType.Full)
            {
                // With Full, && short-circuits, so the modifier roll happens only when the range
                // check passes. The random stream is therefore consumed only on range successes.
                if (this.CheckStatRule(scrE) && this.CheckStatRuleModifier(scrE))
                {
                    bindingGroupValues.Add(1);
                }
                else
                {
                    bindingGroupValues.Add(0);
                }
            }
            else if (type == EStatCheckType.OnlyMinMax)
            {
                if (this.CheckStatRule(scrE))
                {
                    bindingGroupValues.Add(1);
                }
                else
                {
                    bindingGroupValues.Add(0);
                }
            }
            else if (type == EStatCheckType.OnlyModifier)
            {
                // Roll only: the rule's min/max limits are not consulted.
                if (this.CheckStatRuleModifier(scrE))
                {
                    bindingGroupValues.Add(1);
                }
                else
                {
                    bindingGroupValues.Add(0);
                }
            }
        }
    }
    /// <summary>
    /// Contact version: each rule is range-checked with CheckContactRule and yields 1 on pass and 0
    /// on fail.
    /// </summary>
    private void FillBindingGroupValues(List<ContactCheckRuleEntity> contactCheckRules, List<int> bindingGroupValues, int group)
    {
        foreach (ContactCheckRuleEntity scrE in contactCheckRules)
        {
            if (this.CheckContactRule(scrE))
            {
                bindingGroupValues.Add(1);
            }
            else
            {
                bindingGroupValues.Add(0);
            }
        }
    }

    /// <summary>
    /// Reduces 0/1 values with a gate name. "AND" multiplies them, so a single 0 gives 0. Any other
    /// string, including null or lowercase "and", sums them, so the OR result counts passes and can
    /// exceed 1. Example: [1, 0, 1] gives 0 for "AND" and 2 otherwise. Callers treat 0 as failure
    /// and any other value as a pass.
    /// </summary>
    private int CalculateLogicResult(string logicGateAllCaps, List<int> bindingGroupValueSet)
    {
        int logicGateResult = -1;

        if (logicGateAllCaps == "AND")
        {
            int andValue = 1;
            foreach (int i in bindingGroupValueSet)
            {
                andValue *= i;
            }
            logicGateResult = andValue;
        }
        else
        {
            int orValue = 0;
            foreach (int i in bindingGroupValueSet)
            {
                orValue += i;
            }
            logicGateResult = orValue;
        }


        return logicGateResult;
    }

    #endregion
}
