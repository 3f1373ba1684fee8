/*
 * Holds a player character's name, portrait index, four float stats and four int contact counts,
 * and writes each property change back as a key:value line in a text file through TXTReader.
 * NewCharacterSheet seeds that file once, NewPrevCharacterSheet snapshots the current values into
 * a second file, and the FillFrom methods load either file back through the same setters. Dialogue
 * gating works on two rule groups. Each rule becomes 0 or 1 through a min/max range test, a random
 * roll, or both. Each group is folded with AND (product) or OR (sum), and the two group results
 * are then folded again. Rolls that pass are recorded in latestStatCheckPoints so a passing
 * binding can raise those stats, and TimeManagement can optionally charge game minutes for the
 * groups checked.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ELVAVAN;
 
/// <summary>
/// Plain class, not a MonoBehaviour, so callers create it and must assign currentCase and
/// tManagement themselves before the paths that use them.
/// </summary>
public class CharacterSheet 
{
    /// <summary>
    /// Read only by LogStatCheckSuccess, which uses its CurrentCaseFileName to build the
    /// success-log file name.
    /// </summary>
    public CurrentCaseController currentCase;
    /// <summary>
    /// Used only when CheckStatRuleGroupBinding is called with passedTime true; it supplies
    /// per-group task minutes and receives the AddMinutes call.
    /// </summary>
    public TimeManagement tManagement;
    #region IMAGE
    /// <summary>
    /// Portrait index; the setter persists it under the key "characterImage".
    /// </summary>
    private int characterImage;
    public int CharacterImage
    {
        get { return characterImage; }
        set
        {
            // The field is updated before the write, so the in-memory value and the file line
            // agree after every assignment, including the assignments made while loading.
            characterImage = value;

                TXTReader.SetLine(Globals.appUserDataPath, Globals.characterSheetFileName, "characterImage", characterImage.ToString(), ":");
        }
    }
    #endregion
    #region NAME
    private string characterName;
    /// <summary>
    /// Full name; the setter stores it under "charactername" as given, with no trimming or casing.
    /// </summary>
    public string CharacterName
    {
        get { return characterName; }
        set
        {
            characterName = value;
            TXTReader.SetLine(Globals.appUserDataPath, Globals.characterSheetFileName, "charactername", characterName, ":");
        }
    }

    /// <summary>
    /// Splits the full name on spaces, drops empty pieces, and upper-cases the first letter of the
    /// first word, so "  jane doe" gives "Jane". CharacterName must be non-null and hold at least
    /// one non-space word, or the Split call or names[0] throws.
    /// </summary>
    public string CharacterFirstName
    {
        get 
        {
            string s = CharacterName;

            var names = s.Split(new[] { ' ' },
                                    System.StringSplitOptions.RemoveEmptyEntries);

            string firstName = names[0];
            // Only the first character is changed; the rest of the word keeps its case, so "mcKay"
            // becomes "McKay".
            return char.ToUpper(firstName[0]) + firstName.Substring(1);
        }
    }

    /// <summary>
    /// Same split as CharacterFirstName, but takes the last word, so "jane van doe" gives "Doe". A
    /// one-word name returns the same word as the first name.
    /// </summary>
    public string CharacterLastName
    {
        get 
        {
            string s = CharacterName;

            var names = s.Split(new[] { ' ' },
                                    System.StringSplitOptions.RemoveEmptyEntries);

            string lastName = names[names.Length - 1];
            return char.ToUpper(lastName[0]) + lastName.Substring(1);
        }
    }
    #endregion
    #region STATS
    private float perception;
    /// <summary>
    /// Float stat used by the rolls and range checks below. Like the other three stats, its setter
    /// writes value.ToString() with default formatting, whereas NewCharacterSheet writes "F2", so
    /// the same value can appear with different digit counts in the file.
    /// </summary>
    public float Perception
    {
        get { return perception; }
        set
        {
            perception = value;
            TXTReader.SetLine(Globals.appUserDataPath, Globals.characterSheetFileName, "perception", perception.ToString(), ":");
        }
    }

    private float intelligence;
    /// <summary>
    /// Float stat matched by the rule code "INTEL"; persisted under "intelligence".
    /// </summary>
    public float Intelligence
    {
        get { return intelligence; }
        set
        {
            intelligence = value;
            TXTReader.SetLine(Globals.appUserDataPath, Globals.characterSheetFileName, "intelligence", intelligence.ToString(), ":");
        }
    }

    private float charisma;
    /// <summary>
    /// Float stat matched by the rule code "CHAR"; persisted under "charisma".
    /// </summary>
    public float Charisma
    {
        get { return charisma; }
        set
        {
            charisma = value;
            TXTReader.SetLine(Globals.appUserDataPath, Globals.characterSheetFileName, "charisma", charisma.ToString(), ":");
        }
    }

    private float vigor;
    /// <summary>
    /// Float stat matched by the rule code "VIGOR"; persisted under "vigor".
    /// </summary>
    public float Vigor
    {
        get { return vigor; }
        set
        {
            vigor = value;
            TXTReader.SetLine(Globals.appUserDataPath, Globals.characterSheetFileName, "vigor", vigor.ToString(), ":");
        }
    }
    #endregion
    #region AFFILIATION
    private int elites;
    /// <summary>
    /// Int contact count matched by the contact code "ELIT"; persisted under "elites".
    /// </summary>
    public int Elites
    {
        get { return elites; }
        set
        {
            elites = value;
            TXTReader.SetLine(Globals.appUserDataPath, Globals.characterSheetFileName, "elites", elites.ToString(), ":");
        }
    }

    private int bureaucrats;
    /// <summary>
    /// Int contact count matched by the contact code "BUR".
    /// </summary>
    public int Bureaucrats
    {
        get { return bureaucrats; }
        set
        {
            bureaucrats = value;
            TXTReader.SetLine(Globals.appUserDataPath, Globals.characterSheetFileName, "bureaucrats", bureaucrats.ToString(), ":");
        }
    }

    private int academics;
    /// <summary>
    /// Int contact count matched by the contact code "ACAD".
    /// </summary>
    public int Academics
    {
        get { return academics; }
        set
        {
            academics = value;
            TXTReader.SetLine(Globals.appUserDataPath, Globals.characterSheetFileName, "academics", academics.ToString(), ":");
        }
    }

    private int underworld;
    /// <summary>
    /// Int contact count matched by the contact code "UND".
    /// </summary>
    public int Underworld
    {
        get { return underworld; }
        set
        {
            underworld = value;
            TXTReader.SetLine(Globals.appUserDataPath, Globals.characterSheetFileName, "underworld", underworld.ToString(), ":");
        }
    }
    #endregion
    /// <summary>
    /// Writes the initial sheet from the arguments, not from the fields; the fields stay untouched
    /// until a FillFrom call reads the file back.
    /// </summary>
    public void NewCharacterSheet(string characterName, float perception, float charisma, float intelligence, float vigor, int elites, int bureaucrats, int academics, int underworld,
        int characterImage, int intAbility, int percAbility, int charAbility, int endAbility)
    {
        // Does nothing at all when the sheet file already exists, so calling this again never
        // overwrites a saved character.
        if (!IOHelper.FileExists(Globals.appUserDataPath, Globals.characterSheetFileName, false, false))
        {
            IOHelper.FileCreate(Globals.appUserDataPath, Globals.characterSheetFileName);
            // Floats are written with two decimals, for example 3.456 becomes "3.46" in the
            // current culture's format.
            TXTReader.AddLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "perception", perception.ToString("F2"), ":");
            TXTReader.AddLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "charisma", charisma.ToString("F2"), ":");
            TXTReader.AddLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "intelligence", intelligence.ToString("F2"), ":");
            TXTReader.AddLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "vigor", vigor.ToString("F2"), ":");
            TXTReader.AddLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "charactername", characterName, ":");
            TXTReader.AddLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "elites", elites.ToString(), ":");
            TXTReader.AddLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "bureaucrats", bureaucrats.ToString(), ":");
            TXTReader.AddLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "academics", academics.ToString(), ":");
            TXTReader.AddLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "underworld", underworld.ToString(), ":");
            // The four ability counts are written only here. No property reads them, and
            // NewPrevCharacterSheet does not copy them.
            TXTReader.AddLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "intAbilities", intAbility.ToString(), ":");
            TXTReader.AddLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "percAbilities", percAbility.ToString(), ":");
            TXTReader.AddLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "charAbilities", charAbility.ToString(), ":");
            TXTReader.AddLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "endAbilties", endAbility.ToString(), ":");
            TXTReader.AddLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "characterImage", characterImage.ToString(), ":");
        }
    }

    /// <summary>
    /// Snapshots the current in-memory fields, not the main file, into the previous-sheet file so
    /// FillFromPrevLocal can restore them later.
    /// </summary>
    public void NewPrevCharacterSheet()
    {
        // Deleting first and then recreating makes each snapshot replace the old one instead of
        // appending a second set of keys.
        if (IOHelper.FileExists(Globals.appUserDataPath, Globals.prevCharacterSheetFileName, false, false))
        {
            IOHelper.FileDelete(Globals.appUserDataPath, Globals.prevCharacterSheetFileName);
        }

        IOHelper.FileCreate(Globals.appUserDataPath, Globals.prevCharacterSheetFileName);
        TXTReader.AddLineValue(Globals.appUserDataPath, Globals.prevCharacterSheetFileName, "perception", perception.ToString("F2"), ":");
        TXTReader.AddLineValue(Globals.appUserDataPath, Globals.prevCharacterSheetFileName, "charisma", charisma.ToString("F2"), ":");
        TXTReader.AddLineValue(Globals.appUserDataPath, Globals.prevCharacterSheetFileName, "intelligence", intelligence.ToString("F2"), ":");
        TXTReader.AddLineValue(Globals.appUserDataPath, Globals.prevCharacterSheetFileName, "vigor", vigor.ToString("F2"), ":");
        TXTReader.AddLineValue(Globals.appUserDataPath, Globals.prevCharacterSheetFileName, "charactername", characterName, ":");
        TXTReader.AddLineValue(Globals.appUserDataPath, Globals.prevCharacterSheetFileName, "elites", elites.ToString(), ":");
        TXTReader.AddLineValue(Globals.appUserDataPath, Globals.prevCharacterSheetFileName, "bureaucrats", bureaucrats.ToString(), ":");
        TXTReader.AddLineValue(Globals.appUserDataPath, Globals.prevCharacterSheetFileName, "academics", academics.ToString(), ":");
        TXTReader.AddLineValue(Globals.appUserDataPath, Globals.prevCharacterSheetFileName, "underworld", underworld.ToString(), ":");
        TXTReader.AddLineValue(Globals.appUserDataPath, Globals.prevCharacterSheetFileName, "characterImage", characterImage.ToString(), ":");
    }

    /// <summary>
    /// Loads every persisted value from the main sheet through the public setters. Because each
    /// setter calls TXTReader.SetLine, loading also rewrites every line it reads.
    /// </summary>
    public void FillFromLocal()
    {
        // The locals start at zero, and TryParse also sets its out value to 0 when it fails, so a
        // missing or unparsable key loads as 0.
        int currentC = 0;
        float currentF = 0;
        // float.TryParse uses the current culture, matching the culture used by ToString when the
        // value was written.
        float.TryParse(TXTReader.GetLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "perception", ":"), out currentF);
        Perception = currentF;
        float.TryParse(TXTReader.GetLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "charisma", ":"), out currentF);
        Charisma = currentF;
        float.TryParse(TXTReader.GetLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "intelligence", ":"), out currentF);
        Intelligence = currentF;
        float.TryParse(TXTReader.GetLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "vigor", ":"), out currentF);
        Vigor = currentF;
        int.TryParse(TXTReader.GetLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "elites", ":"), out currentC);
        Elites = currentC;
        int.TryParse(TXTReader.GetLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "academics", ":"), out currentC);
        Academics = currentC;
        int.TryParse(TXTReader.GetLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "bureaucrats", ":"), out currentC);
        Bureaucrats = currentC;
        int.TryParse(TXTReader.GetLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "underworld", ":"), out currentC);
        Underworld = currentC;
        int.TryParse(TXTReader.GetLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "characterImage", ":"), out currentC);
        CharacterImage = currentC;
        // The name is taken as returned, with no parsing; it is set last, after all numeric
        // values.
        CharacterName = TXTReader.GetLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "charactername", ":");
    }

    /// <summary>
    /// Same loading sequence as FillFromLocal, but reading the snapshot file. Each setter still
    /// writes to the main sheet file, so restoring a snapshot also overwrites the main sheet.
    /// </summary>
    public void FillFromPrevLocal()
    {
        int currentC = 0;
        float currentF = 0;
        float.TryParse(TXTReader.GetLineValue(Globals.appUserDataPath, Globals.prevCharacterSheetFileName, "perception", ":"), out currentF);
        Perception = currentF;
        float.TryParse(TXTReader.GetLineValue(Globals.appUserDataPath, Globals.prevCharacterSheetFileName, "charisma", ":"), out currentF);
        Charisma = currentF;
        float.TryParse(TXTReader.GetLineValue(Globals.appUserDataPath, Globals.prevCharacterSheetFileName, "intelligence", ":"), out currentF);
        Intelligence = currentF;
        float.TryParse(TXTReader.GetLineValue(Globals.appUserDataPath, Globals.prevCharacterSheetFileName, "vigor", ":"), out currentF);
        Vigor = currentF;
        int.TryParse(TXTReader.GetLineValue(Globals.appUserDataPath, Globals.prevCharacterSheetFileName, "elites", ":"), out currentC);
        Elites = currentC;
        int.TryParse(TXTReader.GetLineValue(Globals.appUserDataPath, Globals.prevCharacterSheetFileName, "academics", ":"), out currentC);
        Academics = currentC;
        int.TryParse(TXTReader.GetLineValue(Globals.appUserDataPath, Globals.prevCharacterSheetFileName, "bureaucrats", ":"), out currentC);
        Bureaucrats = currentC;
        int.TryParse(TXTReader.GetLineValue(Globals.appUserDataPath, Globals.prevCharacterSheetFileName, "underworld", ":"), out currentC);
        Underworld = currentC;
        int.TryParse(TXTReader.GetLineValue(Globals.appUserDataPath, Globals.prevCharacterSheetFileName, "characterImage", ":"), out currentC);
        CharacterImage = currentC;
        CharacterName = TXTReader.GetLineValue(Globals.appUserDataPath, Globals.prevCharacterSheetFileName, "charactername", ":");
    }

    /// <summary>
    /// Random roll for one rule: a uniform float in the range 0 to 10 passes when it is at most the
    /// stat plus the rule's modifier. For example, Perception 4 with modifier 1 passes on rolls up
    /// to 5, about half the time. A total of 10 or more always passes, and a total below 0 never
    /// does.
    /// </summary>
    public bool CheckStatRuleModifier(StatCheckRuleEntity sCheckRule)
    {
        // Stat codes are compared exactly, so they are case-sensitive; the four branches differ
        // only in which stat they read.
        if(sCheckRule.stat == "PERC")
        {
            float random = Random.Range(0f, 10f);
            if(random <= Perception + sCheckRule.modifier)
            {
                Debug.Log("SUCCEED STAT ROLL (PERCEPTION) - ROLL:" + random + " MOD:" + sCheckRule.modifier + " STAT:" + Perception);
                return true;
            }
            else
            {
                Debug.Log("FAILED STAT ROLL (PERCEPTION) - ROLL:" + random + " MOD:" + sCheckRule.modifier + " STAT:" + Perception);
                return false;
            }
        }
        else if(sCheckRule.stat == "CHAR")
        {
            float random = Random.Range(0f, 10f);
            if (random <= Charisma + sCheckRule.modifier)
            {
                Debug.Log("SUCCEED STAT ROLL (CHARISMA) - ROLL:" + random + " MOD:" + sCheckRule.modifier + " STAT:" + Charisma);
                return true;
            }
            else
            {
                Debug.Log("FAILED STAT ROLL (CHARISMA) - ROLL:" + random + " MOD:" + sCheckRule.modifier + " STAT:" + Charisma);
                return false;
            }
        }
         else if(sCheckRule.stat == "INTEL")
        {
            float random = Random.Range(0f, 10f);
            if (random <= Intelligence + sCheckRule.modifier)
            {
                Debug.Log("SUCCEED STAT ROLL (INTELLIGENCE) - ROLL:" + random + " MOD:" + sCheckRule.modifier + " STAT:" + Intelligence);
                return true;
            }
            else
            {
                Debug.Log("FAILED STAT ROLL (INTELLIGENCE) - ROLL:" + random + " MOD:" + sCheckRule.modifier + " STAT:" + Intelligence);
                return false;
            }
        }
         else if(sCheckRule.stat == "VIGOR")
        {
            float random = Random.Range(0f, 10f);
            if (random <= Vigor + sCheckRule.modifier)
            {
                Debug.Log("SUCCEED STAT ROLL (VIGOR) - ROLL:" + random + " MOD:" + sCheckRule.modifier + " STAT:" + Vigor);
                return true;
            }
            else
            {
                Debug.Log("FAILED STAT ROLL (VIGOR) - ROLL:" + random + " MOD:" + sCheckRule.modifier + " STAT:" + Vigor);
                return false;
            }
        }

        // Reached only for a code other than PERC, CHAR, INTEL or VIGOR; the roll counts as
        // failed.
        Debug.LogError("There's no such stat you idiot");
        return false;
    }

    /// <summary>
    /// Range test for one rule with no randomness. The stat passes when minVal &lt;= stat and,
    /// unless maxVal is 0, stat &lt;= maxVal. For example, min 3 and max 0 with Perception 2.5
    /// fails, and the same rule with Perception 7 passes.
    /// </summary>
    public bool CheckStatRule(StatCheckRuleEntity sCheckRule)
    {
        if (sCheckRule.stat == "PERC")
        {
            // Counts failed bounds, so either a low or a high breach alone is enough to fail.
            int falsyController = 0;
            if(sCheckRule.minVal > Perception)
            {
                falsyController++;
            }
            // A maxVal of 0 means no upper limit, so a rule cannot cap a stat at exactly 0.
            if(sCheckRule.maxVal != 0)
            {
                if(sCheckRule.maxVal < Perception)
                {
                    falsyController++;
                }
            }

            if(falsyController > 0)
            {
                Debug.Log("FAILED STAT CHECK (PERCEPTION) - MIN:" + sCheckRule.minVal + " MAX:" + sCheckRule.maxVal + " VAL:" + Perception);
                return false;
            }
            else
            {
                Debug.Log("SUCCEED STAT CHECK (PERCEPTION) - MIN:" + sCheckRule.minVal + " MAX:" + sCheckRule.maxVal + " VAL:" + Perception);
                return true;
            }
        }
        else if(sCheckRule.stat == "CHAR")
        {
            // Same two-bound test as the PERC branch, applied to Charisma.
            int falsyController = 0;
            if (sCheckRule.minVal > Charisma)
            {
                falsyController++;
            }
            if (sCheckRule.maxVal != 0)
            {
                if (sCheckRule.maxVal < Charisma)
                {
                    falsyController++;
                }
            }

            if (falsyController > 0)
            {
                Debug.Log("FAILED STAT CHECK (CHARISMA) - MIN:" + sCheckRule.minVal + " MAX:" + sCheckRule.maxVal + " VAL:" + Charisma);
                return false;
            }
            else
            {
                Debug.Log("SUCCEED STAT CHECK (CHARISMA) - MIN:" + sCheckRule.minVal + " MAX:" + sCheckRule.maxVal + " VAL:" + Charisma);
                return true;
            }
        }
        else if(sCheckRule.stat == "INTEL")
        {
            int falsyController = 0;
            if (sCheckRule.minVal > Intelligence)
            {
                falsyController++;
            }
            if (sCheckRule.maxVal != 0)
            {
                if (sCheckRule.maxVal < Intelligence)
                {
                    falsyController++;
                }
            }

            if (falsyController > 0)
            {
                Debug.Log("FAILED STAT CHECK (INTELLIGENCE) - MIN:" + sCheckRule.minVal + " MAX:" + sCheckRule.maxVal + " VAL:" + Intelligence);
                return false;
            }
            else
            {
                Debug.Log("SUCCEED STAT CHECK (INTELLIGENCE) - MIN:" + sCheckRule.minVal + " MAX:" + sCheckRule.maxVal + " VAL:" + Intelligence);
                return true;
            }
        }
        else if(sCheckRule.stat == "VIGOR")
        {
            int falsyController = 0;
            if (sCheckRule.minVal > Vigor)
            {
                falsyController++;
            }
            if (sCheckRule.maxVal != 0)
            {
                if (sCheckRule.maxVal < Vigor)
                {
                    falsyController++;
                }
            }

            if (falsyController > 0)
            {
                Debug.Log("FAILED STAT CHECK (VIGOR) - MIN:" + sCheckRule.minVal + " MAX:" + sCheckRule.maxVal + " VAL:" + Vigor);
                return false;
            }
            else
            {
                Debug.Log("SUCCEED STAT CHECK (VIGOR) - MIN:" + sCheckRule.minVal + " MAX:" + sCheckRule.maxVal + " VAL:" + Vigor);
                return true;
            }
        }

        // An unknown stat code fails the check, which also makes a Full-type rule fail without
        // rolling.
        Debug.LogError("There's no such stat you idiot");
        return false;
    }

    /// <summary>
    /// Same min/max test as CheckStatRule, applied to the int contact counts chosen by code ACAD,
    /// BUR, ELIT or UND. For example, min 2 and max 0 with Underworld 1 fails.
    /// </summary>
    public bool CheckContactRule(ContactCheckRuleEntity cCheckRule)
    {
        if(cCheckRule.Contact == "ACAD")
        {
            int falsyController = 0;
            if (cCheckRule.minVal > Academics)
            {
                falsyController++;
            }
            if (cCheckRule.maxVal != 0)
            {
                if (cCheckRule.maxVal < Academics)
                {
                    falsyController++;
                }
            }

            if (falsyController > 0)
            {
                Debug.Log("FAILED CONTACT CHECK (ACADEMICS) - MIN:" + cCheckRule.minVal + " MAX:" + cCheckRule.maxVal + " VAL:" + Academics);
                return false;
            }
            else
            {
                Debug.Log("SUCCEED CONTACT CHECK (ACADEMICS) - MIN:" + cCheckRule.minVal + " MAX:" + cCheckRule.maxVal + " VAL:" + Academics);
                return true;
            }
        }
        else if(cCheckRule.Contact == "BUR")
        {
            int falsyController = 0;
            if (cCheckRule.minVal > Bureaucrats)
            {
                falsyController++;
            }
            if (cCheckRule.maxVal != 0)
            {
                if (cCheckRule.maxVal < Bureaucrats)
                {
                    falsyController++;
                }
            }

            if (falsyController > 0)
            {
                Debug.Log("FAILED CONTACT CHECK (BUREAUCRATS) - MIN:" + cCheckRule.minVal + " MAX:" + cCheckRule.maxVal + " VAL:" + Bureaucrats);
                return false;
            }
            else
            {
                Debug.Log("SUCCEED CONTACT CHECK (BUREAUCRATS) - MIN:" + cCheckRule.minVal + " MAX:" + cCheckRule.maxVal + " VAL:" + Bureaucrats);
                return true;
            }
        }
        else if(cCheckRule.Contact == "ELIT")
        {
            int falsyController = 0;
            if (cCheckRule.minVal > Elites)
            {
                falsyController++;
            }
            if (cCheckRule.maxVal != 0)
            {
                if (cCheckRule.maxVal < Elites)
                {
                    falsyController++;
                }
            }

            if (falsyController > 0)
            {
                Debug.Log("FAILED CONTACT CHECK (ELIT) - MIN:" + cCheckRule.minVal + " MAX:" + cCheckRule.maxVal + " VAL:" + Elites);
                return false;
            }
            else
            {
                Debug.Log("SUCCEED CONTACT CHECK (ELIT) - MIN:" + cCheckRule.minVal + " MAX:" + cCheckRule.maxVal + " VAL:" + Elites);
                return true;
            }
        }
        else if(cCheckRule.Contact == "UND")
        {
            int falsyController = 0;
            if (cCheckRule.minVal > Underworld)
            {
                falsyController++;
            }
            if (cCheckRule.maxVal != 0)
            {
                if (cCheckRule.maxVal < Underworld)
                {
                    falsyController++;
                }
            }

            if (falsyController > 0)
            {
                Debug.Log("FAILED CONTACT CHECK (UNDERWORLD) - MIN:" + cCheckRule.minVal + " MAX:" + cCheckRule.maxVal + " VAL:" + Underworld);
                return false;
            }
            else
            {
                Debug.Log("SUCCEED CONTACT CHECK (UNDERWORLD) - MIN:" + cCheckRule.minVal + " MAX:" + cCheckRule.maxVal + " VAL:" + Underworld);
                return true;
            }
        }

        // An unknown contact code counts as a failed check.
        Debug.LogError("There's no such contact you idiot");
        return false;
    }

    /// <summary>
    /// Keys are "&lt;group&gt;-&lt;stat code&gt;", such as "0-PERC", with value 1 for a passed
    /// check and 0 for a failed one. The Increase methods read it to decide which stats to raise.
    /// </summary>
    public Dictionary<string, int> latestStatCheckPoints = new Dictionary<string, int>();
    /// <summary>
    /// Same key format as the stat points, keyed by contact code, for example "1-BUR".
    /// </summary>
    public Dictionary<string, int> latestContactCheckPoints = new Dictionary<string, int>();
    /// <summary>
    /// Records each raise made by IncreaseStat under "&lt;group&gt;-&lt;stat code&gt;", with the
    /// rounded amount added.
    /// </summary>
    public Dictionary<string, float> latestStatIncreases = new Dictionary<string, float>();

    /// <summary>
    /// Evaluates a dialogue item's two stat rule groups and returns whether it passes. The steps
    /// are: score each non-empty group, fold each group with its own bindingType, optionally charge
    /// time, then combine both results in IsCheckRuleGroupBindingValid, which may also raise stats.
    /// The groups list must have at least two entries, because indices 0 and 1 are read directly.
    /// </summary>
    public bool CheckStatRuleGroupBinding(DialogueItemEntity d, EStatCheckType type, bool passedTime = false, bool canIncreaseStat = true)
    {
        int timePassedOne = 0;
        int timePassedTwo = 0;

        // A null group list means the item has no stat gate, so it passes without charging time.
        if (d.statCheckRuleGroupBindings.StatCheckRuleGroups != null)
        {
            // Both groups empty also passes immediately, before any time is charged.
            if(d.statCheckRuleGroupBindings.StatCheckRuleGroups[0].StatChecks.Count == 0 && d.statCheckRuleGroupBindings.StatCheckRuleGroups[1].StatChecks.Count == 0)
            {
                return true;
            }

            // -1 marks a group with no rules, which IsCheckRuleGroupBindingValid treats as absent
            // rather than as failed.
            int result1 = -1; 
            int result2 = -1;

            if (d.statCheckRuleGroupBindings.StatCheckRuleGroups[0].StatChecks.Count > 0)
            {
                List<int> setOne = new List<int>();
                // The last argument, 0, becomes the key prefix in latestStatCheckPoints, which is
                // how group one's results are told apart later.
                FillBindingGroupValues(d.statCheckRuleGroupBindings.StatCheckRuleGroups[0].StatChecks, type, setOne, 0);

                result1 = CalculateLogicResult(d.statCheckRuleGroupBindings.StatCheckRuleGroups[0].bindingType, setOne);

                if (passedTime)
                {
                    // Task time is computed per group only when passedTime is set; otherwise both
                    // times stay 0.
                    timePassedOne = tManagement.BasicTaskTime(d.statCheckRuleGroupBindings.StatCheckRuleGroups[0]);
                }
            }

            if(d.statCheckRuleGroupBindings.StatCheckRuleGroups[1].StatChecks.Count > 0)
            {
                List<int> setTwo = new List<int>();
                FillBindingGroupValues(d.statCheckRuleGroupBindings.StatCheckRuleGroups[1].StatChecks, type, setTwo, 1);

                result2 = CalculateLogicResult(d.statCheckRuleGroupBindings.StatCheckRuleGroups[1].bindingType, setTwo);

                if(passedTime)
                {
                    timePassedTwo = tManagement.BasicTaskTime(d.statCheckRuleGroupBindings.StatCheckRuleGroups[1]);
                }
            }
            if(passedTime)
            {
                // With AND, both groups' times are charged. Otherwise only group one's time is
                // charged when its result is exactly 1. Any other result, including -1, 0, or an
                // OR sum of 2 or more, charges both times.
                if (d.statCheckRuleGroupBindings.bindingType == "AND")
                {
                    tManagement.AddMinutes(timePassedOne + timePassedTwo);
                }
                else
                {
                    if(result1 == 1)
                    {
                        tManagement.AddMinutes(timePassedOne);
                    }
                    else
                    {
                        tManagement.AddMinutes(timePassedTwo + timePassedOne);
                    }
                }
            }

            // Stat increases, if any, happen inside this call, so time is charged before any stat
            // changes.
            if(IsCheckRuleGroupBindingValid(type, d.statCheckRuleGroupBindings.bindingType, result1, result2, canIncreaseStat))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Appends one record, holding the item's uniqueName, to a per-case JSON log named
    /// "&lt;CurrentCaseFileName&gt;_stat_success_log.txt" in the taken-cases directory.
    /// </summary>
    private void LogStatCheckSuccess(DialogueItemEntity d)
    {
        StatCheckSuccessEntity newStatCheckSuccess = new StatCheckSuccessEntity();
        newStatCheckSuccess.uniqueEntityID = d.uniqueName;
        

        if (IOHelper.FileExists(Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "_stat_success_log.txt", false, false))
        {
            // The whole file is read, deserialized, extended by one entry and written back with
            // FileFill.
            StatCheckSuccessEntities statCheckSuccesses = JsonUtility.FromJson<StatCheckSuccessEntities>(IOHelper.GetFileString(Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "_stat_success_log.txt"));
            statCheckSuccesses.successEntities.Add(newStatCheckSuccess);
            IOHelper.FileFill(Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "_stat_success_log.txt", JsonUtility.ToJson(statCheckSuccesses));
        }
        else
        {
            // The first record creates a fresh list and file, so the stored JSON always holds a
            // successEntities array.
            StatCheckSuccessEntities statCheckSuccesses = new StatCheckSuccessEntities();
            statCheckSuccesses.successEntities = new List<StatCheckSuccessEntity>();
            statCheckSuccesses.successEntities.Add(newStatCheckSuccess);
            IOHelper.FileCreate(Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "_stat_success_log.txt");
            IOHelper.FileFill(Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "_stat_success_log.txt", JsonUtility.ToJson(statCheckSuccesses));
        }
    }

    /// <summary>
    /// Contact counterpart of CheckStatRuleGroupBinding, without time or stat increases. A null
    /// group list, or two empty groups, passes; indices 0 and 1 must exist otherwise.
    /// </summary>
    public bool CheckContactRuleGroupBinding(ContactCheckRuleGroupBindingEntity contactCheckRuleGroupBindings)
    {
        if (contactCheckRuleGroupBindings.contactChekRuleGroups != null)
        {
            // Both groups empty passes before any check is made.
            if(contactCheckRuleGroupBindings.contactChekRuleGroups[0].contactCheckRules.Count == 0 && contactCheckRuleGroupBindings.contactChekRuleGroups[1].contactCheckRules.Count == 0)
            {
                return true;
            }

            int result1 = -1; 
            int result2 = -1;

            if (contactCheckRuleGroupBindings.contactChekRuleGroups[0].contactCheckRules.Count > 0)
            {
                List<int> setOne = new List<int>();
                // The contact overload of FillBindingGroupValues is chosen by the rule-list type,
                // and it records into latestContactCheckPoints instead of the stat points.
                FillBindingGroupValues(contactCheckRuleGroupBindings.contactChekRuleGroups[0].contactCheckRules, setOne, 0);
                result1 = CalculateLogicResult(contactCheckRuleGroupBindings.contactChekRuleGroups[0].bindingType, setOne);
            }
            if(contactCheckRuleGroupBindings.contactChekRuleGroups[1].contactCheckRules.Count > 0)
            {
                List<int> setTwo = new List<int>();
                FillBindingGroupValues(contactCheckRuleGroupBindings.contactChekRuleGroups[1].contactCheckRules, setTwo, 1);
                result2 = CalculateLogicResult(contactCheckRuleGroupBindings.contactChekRuleGroups[1].bindingType, setTwo);
            }
            
            Debug.Log("Binding type:" + contactCheckRuleGroupBindings.bindingType);
            // OnlyMinMax together with canIncreaseStat false stops every increase path, so
            // evaluating this twice, once for the log and once for the return, only repeats the
            // log output.
            Debug.Log("RESULT:" + IsCheckRuleGroupBindingValid(EStatCheckType.OnlyMinMax, contactCheckRuleGroupBindings.bindingType, result1, result2, false));
            return IsCheckRuleGroupBindingValid(EStatCheckType.OnlyMinMax, contactCheckRuleGroupBindings.bindingType, result1, result2, false);
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Combines the two group results, where -1 means absent, 0 means failed, and 1 or more means
    /// passed. When only one group is present, that group alone decides. When both are present,
    /// they are folded with bindingType, and stat increases follow the rules below.
    /// </summary>
    private bool IsCheckRuleGroupBindingValid(EStatCheckType type, string bindingType, int bindingGroupOneResult, int bindingGroupTwoResult, bool canIncreaseStat)
    {
        Debug.Log("Result 1:" + bindingGroupOneResult);
        Debug.Log("Result 2:" + bindingGroupTwoResult);

        // Two absent groups pass.
        if (bindingGroupOneResult == -1 && bindingGroupTwoResult == -1)
        {
            return true;
        }

        else if(bindingGroupOneResult != -1 && bindingGroupTwoResult == -1)
        {
            // Only group one is present, so its result is the whole answer.
            if (bindingGroupOneResult == 0)
            {
                return false;
            }
            else
            {
                // Increases require both a type other than OnlyMinMax and canIncreaseStat.
                if(type != EStatCheckType.OnlyMinMax)
                {
                    if (canIncreaseStat)
                    {
                        IncreaseStatsForGroupOneSuccesses();
                    }
                }

                return true;
            }
        }
        else if(bindingGroupOneResult == -1 && bindingGroupTwoResult != -1)
        {
            // Only group two is present, so the mirror case applies, raising stats keyed with
            // group "1".
            if (bindingGroupTwoResult == 0)
            {
                return false;
            }
            else
            {
                if (type != EStatCheckType.OnlyMinMax)
                {
                    if(canIncreaseStat)
                    {
                        IncreaseStatsForGroupTwoSuccesses();
                    }
                }
                return true;
            }
        }

        // Both groups are present, so their results are folded as a two-item set, for example AND
        // over [2, 1] gives 2 and OR over [0, 0] gives 0.
        var setThree = new List<int>();
        setThree.Add(bindingGroupOneResult);
        setThree.Add(bindingGroupTwoResult);
            
        int binResult = CalculateLogicResult(bindingType, setThree);

        // In the AND case every recorded pass in both groups is raised, and only canIncreaseStat
        // gates it, not the check type.
        if (bindingType == "AND" && binResult != 0)
        {
            if(canIncreaseStat)
            {
                IncreaseStatsForBothGroupSuccesses();
            }
        }
        else if(bindingType == "OR" && binResult != 0)
        {
            // With OR, group one is preferred. Group two's stats are raised only when group one
            // scored 0.
            if(bindingGroupOneResult > 0)
            {
                if (type != EStatCheckType.OnlyMinMax)
                {
                    if (canIncreaseStat)
                    {
                        IncreaseStatsForGroupOneSuccesses();
                    }
                }
            }
            // The bindingGroupOneResult == 0 guard keeps group two's stats from being raised as
            // well as group one's in the same OR.
            if(bindingGroupTwoResult > 0 && bindingGroupOneResult == 0)
            {
                if (type != EStatCheckType.OnlyMinMax)
                {
                    if (canIncreaseStat)
                    {
                        IncreaseStatsForGroupTwoSuccesses();
                    }
                }
            }
        }


        // Any nonzero fold passes, so an OR sum of 2 counts the same as 1.
        if (binResult == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Raises each stat whose recorded point is 1, whatever its group prefix.
    /// </summary>
    private void IncreaseStatsForBothGroupSuccesses()
    {
        foreach (KeyValuePair<string, int> kvp in latestStatCheckPoints)
        {
            // A key such as "0-PERC" splits into group "0" and stat "PERC"; the stat codes contain
            // no '-', so index 1 is the whole code.
            string[] splitArray = kvp.Key.Split(new[] { '-' });
            string group = splitArray[0];
            string stat = splitArray[1];
            int point = kvp.Value;

            if (point == 1)
            {
                //Then increase the stat
                IncreaseStat(group, stat);
            }

        }
    }

    /// <summary>
    /// Raises only the passes recorded under prefix "1", which is the second group.
    /// </summary>
    private void IncreaseStatsForGroupTwoSuccesses()
    {
        Debug.Log("TEST INCREASE STAT: GROUP TWO");
        foreach (KeyValuePair<string, int> kvp in latestStatCheckPoints)
        {
            string[] splitArray = kvp.Key.Split(new[] { '-' });
            string group = splitArray[0];
            string stat = splitArray[1];
            int point = kvp.Value;

            if (group == "1" && point == 1)
            {
                //Then increase the stat
                IncreaseStat(group, stat);
            }

        }
    }

    /// <summary>
    /// Raises only the passes recorded under prefix "0", which is the first group.
    /// </summary>
    private void IncreaseStatsForGroupOneSuccesses()
    {
        Debug.Log("TEST INCREASE STAT: GROUP ONE");
        foreach (KeyValuePair<string, int> kvp in latestStatCheckPoints)
        {
            string[] splitArray = kvp.Key.Split(new[] { '-' });
            string group = splitArray[0];
            string stat = splitArray[1];
            int point = kvp.Value;

            if (group == "0" && point == 1)
            {
                //Then increase the stat
                IncreaseStat(group, stat);
            }
        }
    }

    /// <summary>
    /// Adds 1/(2·floor(stat)), rounded to two decimals, to the named stat, so higher stats grow
    /// more slowly. For example, Charisma 3.4 gives floor 3, then 1/6 ≈ 0.1667, which rounds to
    /// 0.17, and Charisma becomes 3.57.
    /// </summary>
    private void IncreaseStat(string group, string stat)
    {
        float incCoefficient = 0;
        Debug.Log("TEST INCREASE STAT: " + stat);


        if (stat == "PERC")
        {
            incCoefficient = 1f/(2f*Mathf.FloorToInt(Perception));
            // Rounds to hundredths: multiply by 100, round with Mathf.Round, then divide by 100.
            incCoefficient = Mathf.Round(incCoefficient * 100f) / 100f;
            Perception += incCoefficient;
            // Dictionary.Add throws if the key is already present, so each group-stat pair can be
            // recorded only once in latestStatIncreases.
            latestStatIncreases.Add(group +"-" + "PERC", incCoefficient);
        }
        if (stat == "CHAR")
        {
            incCoefficient = 1f/(2f*Mathf.FloorToInt(Charisma));
            incCoefficient = Mathf.Round(incCoefficient * 100f) / 100f;
            Charisma += incCoefficient;
            latestStatIncreases.Add(group + "-" + "CHAR", incCoefficient);
        }
        if (stat == "INTEL")
        {
            incCoefficient = 1f/(2f*Mathf.FloorToInt(Intelligence));
            incCoefficient = Mathf.Round(incCoefficient * 100f) / 100f;
            Intelligence += incCoefficient;
            latestStatIncreases.Add(group + "-" + "INTEL", incCoefficient);
        }
        if (stat == "VIGOR")
        {
            incCoefficient = 1f / (2f * Mathf.FloorToInt(Vigor));
            incCoefficient = Mathf.Round(incCoefficient * 100f) / 100f;
            Vigor += incCoefficient;
            latestStatIncreases.Add(group + "-" + "VIGOR", incCoefficient);
        }
    }

    /// <summary>
    /// Scores each stat rule in one group as 1 or 0 into bindingGroupValues, in rule order. For
    /// Full and OnlyModifier it also records the score in latestStatCheckPoints under
    /// "&lt;group&gt;-&lt;stat&gt;". Because Add rejects an existing key, a repeated stat code
    /// within one group throws.
    /// </summary>
    private void FillBindingGroupValues(List<StatCheckRuleEntity> statCheckRules, EStatCheckType type, List<int> bindingGroupValues, int group)
    {
        foreach (StatCheckRuleEntity sCheckRule in statCheckRules)
        {
            if (type == EStatCheckType.Full)
            {
                // The && short-circuits, so the random roll happens only when the range test
                // passes, and the rule needs both to score 1.
                if (CheckStatRule(sCheckRule) && CheckStatRuleModifier(sCheckRule))
                {
                    latestStatCheckPoints.Add(group.ToString() + "-" + sCheckRule.stat, 1);
                    bindingGroupValues.Add(1);
                    
                }
                else
                {
                    bindingGroupValues.Add(0);
                    latestStatCheckPoints.Add(group.ToString() + "-" + sCheckRule.stat, 0);
                    
                }
            }
            else if (type == EStatCheckType.OnlyMinMax)
            {
                // OnlyMinMax adds no points, so no stat can later be raised from these rules.
                if (CheckStatRule(sCheckRule))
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
                // OnlyModifier skips the range test and scores on the roll alone.
                if(CheckStatRuleModifier(sCheckRule))
                {
                    bindingGroupValues.Add(1);
                    latestStatCheckPoints.Add(group.ToString() + "-" + sCheckRule.stat, 1);
                    
                }
                else
                {
                    bindingGroupValues.Add(0);
                    latestStatCheckPoints.Add(group.ToString() + "-" + sCheckRule.stat, 0);
                    
                }
            }
        }
    }

    /// <summary>
    /// Contact version: each rule scores 1 or 0 from CheckContactRule, and the score is also
    /// recorded under "&lt;group&gt;-&lt;contact code&gt;". A repeated code within one group throws
    /// on Add.
    /// </summary>
    private void FillBindingGroupValues(List<ContactCheckRuleEntity> contactCheckRules, List<int> bindingGroupValues, int group)
    {
        foreach (ContactCheckRuleEntity cCheckRule in contactCheckRules)
        {
            if (CheckContactRule(cCheckRule))
            {
                latestContactCheckPoints.Add(group.ToString() + "-" + cCheckRule.Contact, 1);
                bindingGroupValues.Add(1);
            }
            else
            {
                bindingGroupValues.Add(0);
                latestContactCheckPoints.Add(group.ToString() + "-" + cCheckRule.Contact, 0);
            }
        }
    }

    /// <summary>
    /// Folds 0/1 scores. "AND" multiplies, giving 1 only if every score is 1, and 1 for an empty
    /// set. Any other string sums, giving the number of passes. For example, [1, 0, 1] gives 0
    /// under AND and 2 otherwise.
    /// </summary>
    private int CalculateLogicResult(string logicGateAllCaps, List<int> bindingGroupValueSet)
    {
            if (logicGateAllCaps == "AND")
            {
                int result = 1;
                foreach (int i in bindingGroupValueSet)
                {
                    Debug.Log("Binding Group Value Set:" + i);
                    result = result * i;
                }
                return result;
            }
            else
            {
                // Every value other than exactly "AND", including "OR" and any misspelling, takes
                // this summing path.
                int result = 0;
                foreach (int i in bindingGroupValueSet)
                {
                    Debug.Log("Binding Group Value Set:" + i);
                    result = result + i;
                }
                return result;
            }
    }
}
