/*
 * Loads one legal case from JSON text files, copying them on first use into a taken-cases folder
 * and from then on reading the case data, allow rules and restrict rules from those copies.
 * Setting CurrentCaseFileName runs the load, and the lookups below read currentCaseEntity,
 * currentCaseAllows or currentCaseRestricts, so that setter must run first. Allow and restrict
 * records gate dialogues. IsAllowed, IsRestricted and their courtroom forms evaluate them. The
 * Mark methods change their isPassed flags and write the JSON back, while the AddCourtroom methods
 * change them in memory only. Other helpers pick dialogue starts by type and title, track found
 * items in name:value text files, format the time left until the case date, and export every
 * translatable string as a $-separated table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.IO;
using System.Globalization;
using ELVAVAN;
using System.Text.RegularExpressions;

public class CurrentCaseController : MonoBehaviour
{

    //transform.name == "CurrentCaseController" bakılarak game scene'de olduğu anlaşılabilir
    public void ExportTranslation()
    {
        // Only an object with exactly this name runs the export; on any other object the call does
        // nothing.
        if (transform.name == "CurrentCaseController")
        {
            ArgumentVariationsEntity currentCaseArgumentVariations = new ArgumentVariationsEntity();
            currentCaseArgumentVariations.variations = new List<ArgumentVariationEntity>();
            // Reads the argument variations for the selected language from StreamingAssets under
            // cases/<language>/, matched to dialogues by uniqueName; each matched record's
            // textVariations are read at indexes 0 to 3 below, so it needs at least four entries.
            currentCaseArgumentVariations = JsonUtility.FromJson<ArgumentVariationsEntity>(IOHelper.GetFileString(System.IO.Path.Combine(Application.streamingAssetsPath, "cases/" + TranslationController.selectedLanguage + "/"), currentCaseFileName + "-argument-variations.txt"));

            string exportString = string.Empty;

            // Columns are joined with $ and each row holds one translatable string.
            string separator = "$";

            // The header fixes eight columns: type, key, note, a FALSE flag, a proof-read slot,
            // the game text, and two language columns that every row fills with _.
            exportString += "Type" + separator + "Key" + separator + "Dev's Note"
                          + separator + "English Text Updated?" + separator + "Proof Read English"
                          + separator + "Game Text(English)" + separator + "Simplified Chinese" + separator + "Japanese" + "\n";

            // Case info rows use the CaseEntity field name as their key, and every row follows the
            // same eight-column pattern, with FALSE in the fourth column.
            exportString += "CASE_INFO" + separator + "CaseName" + separator + "_" + separator + "FALSE" + separator + "_" + separator + currentCaseEntity.CaseName + separator + "_" + separator + "_" + "\n";
            exportString += "CASE_INFO" + separator + "ClientName" + separator + "_" + separator + "FALSE" + separator + "_" + separator + currentCaseEntity.ClientName + separator + "_" + separator + "_" + "\n";
            exportString += "CASE_INFO" + separator + "ProsecutorName" + separator + "_" + separator + "FALSE" + separator + "_" + separator + currentCaseEntity.ProsecutorName + separator + "_" + separator + "_" + "\n";
            exportString += "CASE_INFO" + separator + "JudgeName" + separator + "_" + separator + "FALSE" + separator + "_" + separator + currentCaseEntity.JudgeName + separator + "_" + separator + "_" + "\n";
            exportString += "CASE_INFO" + separator + "CaseSideClient" + separator + "_" + separator + "FALSE" + separator + "_" + separator + currentCaseEntity.CaseSideClient + separator + "_" + separator + "_" + "\n";
            exportString += "CASE_INFO" + separator + "CaseSideEnemy" + separator + "_" + separator + "FALSE" + separator + "_" + separator + currentCaseEntity.CaseSideEnemy + separator + "_" + separator + "_" + "\n";
            exportString += "CASE_INFO" + separator + "Brief" + separator + "_" + separator + "FALSE" + separator + "_" + separator + currentCaseEntity.Brief + separator + "_" + separator + "_" + "\n";
            exportString += "CASE_INFO" + separator + "EndOfStory" + separator + "_" + separator + "FALSE" + separator + "_" + separator + currentCaseEntity.EndOfStory + separator + "_" + separator + "_" + "\n";

            // Character name rows have _ as their key, so they can only be told apart by order and
            // text.
            foreach (CharacterEntity characterName in currentCaseEntity.Characters)
            {
                exportString += "CHARACTER_NAME" + separator + "_" + separator + "_" + separator + "FALSE" + separator + "_" + separator + characterName.characterName + separator + "_" + separator + "_" + "\n";
            }

            // Each highlight message adds three rows in fixed order (Speaker, Title, Content),
            // keyed only by field name, so rows of different highlights differ only in their text.
            foreach (HighlightMessageEntity highLightMessage in currentCaseEntity.HighlightMessages)
            {
                exportString += "HIGHLIGHTS" + separator + "Speaker" + separator + "_" + separator + "FALSE" + separator + "_" + separator + emptyProof(highLightMessage.Speaker, "_") + separator + "_" + separator + "_" + "\n";
                exportString += "HIGHLIGHTS" + separator + "Title" + separator + "_" + separator + "FALSE" + separator + "_" + separator + emptyProof(highLightMessage.Title, "_") + separator + "_" + separator + "_" + "\n";
                exportString += "HIGHLIGHTS" + separator + "Content" + separator + "_" + separator + "FALSE" + separator + "_" + separator + emptyProof(highLightMessage.Content, "_") + separator + "_" + separator + "_" + "\n";
            }

            // Each case result adds two rows, the goodwill title and then its description.
            foreach (CaseResultEntity caseResult in currentCaseEntity.CaseResults)
            {
                exportString += "CASE_RESULTS" + separator + "GoodWillTitle" + separator + "_" + separator + "FALSE" + separator + "_" + separator + emptyProof(caseResult.GoodWillTitle, "_") + separator + "_" + separator + "_" + "\n";
                exportString += "CASE_RESULTS" + separator + "GoodWillDescription" + separator + "_" + separator + "FALSE" + separator + "_" + separator + emptyProof(caseResult.GoodWillDescription, "_") + separator + "_" + separator + "_" + "\n";
            }

            // Dialogue rows are keyed by uniqueName so a translated row can be matched back to its
            // dialogue, and the type column says which field of that dialogue the text came from.
            foreach (DialogueItemEntity d in currentCaseEntity.Dialogues)
            {
                
                // A title row is written only for key dialogues, argument items (listed in
                // Arguments and not evidence, see IsArgumentItem), evidence and mail.
                if (d.isKeyDialogue || IsArgumentItem(d) || d.isEvidence || d.isMail)
                {
                    exportString += "DIALOGUE_TITLE" + separator + d.uniqueName + separator + "_" + separator + "FALSE" + separator + "_" + separator + emptyProof(d.dialogueTitle, "_") + separator + "_" + separator + "_" + "\n";

                }

                // Line breaks become the two characters backslash and n so each string stays on
                // one row; success, fail and variation texts use the same escaping.
                exportString += "DIALOGUE_CONTENT" + separator + d.uniqueName + separator + "_" + separator + "FALSE" + separator + "_" + separator + emptyProof(d.dialogueDescription.Replace("\n", "\\n"),"_") + separator + "_" + separator + "_" + "\n";

                if (emptyProof(d.successMessageTitle,"_") == d.successMessageTitle)
                {
                    exportString += "DIALOGUE_SUCCESS_TITLE" + separator + d.uniqueName + separator + "_" + separator + "FALSE" + separator + "_" + separator + d.successMessageTitle + separator + "_" + separator + "_" + "\n";
                }
                if (emptyProof(d.successMessage, "_") == d.successMessage)
                {
                    exportString += "DIALOGUE_SUCCESS_MESSAGE" + separator + d.uniqueName + separator + "_" + separator + "FALSE" + separator + "_" + separator + d.successMessage.Replace("\n", "\\n") + separator + "_" + separator + "_" + "\n";
                }
                if (emptyProof(d.failMessageTitle,"_") == d.failMessageTitle)
                {
                    exportString += "DIALOGUE_FAIL_TITLE" + separator + d.uniqueName + separator + "_" + separator + "FALSE" + separator + "_" + separator + d.failMessageTitle + separator + "_" + separator + "_" + "\n";
                }
                if (emptyProof(d.failMessage,"_") == d.failMessage)
                {
                    exportString += "DIALOGUE_FAIL_MESSAGE" + separator + d.uniqueName + separator + "_" + separator + "FALSE" + separator + "_" + separator + d.failMessage.Replace("\n", "\\n") + separator + "_" + separator + "_" + "\n";
                }
                if (emptyProof(d.ArgumentTitle, "_") == d.ArgumentTitle)
                {
                    exportString += "DIALOGUE_ARGUMENT_GROUP_TITLE" + separator + d.uniqueName + separator + "_" + separator + "FALSE" + separator + "_" + separator + d.ArgumentTitle + separator + "_" + separator + "_" + "\n";
                }

                // Variation rows appear only for dialogues that have a record with the same
                // uniqueName. Indexes 0, 1, 2 and 3 map to focus, spin, slant and dramatize, and
                // the note column carries a short description of each style.
                ArgumentVariationEntity argumentVariation = currentCaseArgumentVariations.variations.Find(x => x.uniqueName == d.uniqueName);
                if (argumentVariation != null)
                {
                    if (argumentVariation.textVariations[0] != "" || argumentVariation.textVariations[0] != string.Empty)
                    {
                        exportString += "DIALOGUE_FOCUS_VARIATION" + separator + d.uniqueName + separator + "emphasizes the legal or moral main point of the argument" + separator + "FALSE" + separator + "_" + separator + argumentVariation.textVariations[0].Replace("\n", "\\n") + separator + "_" + separator + "_" + "\n";
                    }

                    if (argumentVariation.textVariations[1] != "" || argumentVariation.textVariations[1] != string.Empty)
                    {
                        exportString += "DIALOGUE_SPIN_VARIATION" + separator + d.uniqueName + separator + "re-interprets argument to emphasize points other than original legal or moral basis" + separator + "FALSE" + separator + "_" + separator + argumentVariation.textVariations[1].Replace("\n", "\\n") + separator + "_" + separator + "_" + "\n";
                    }
                    if (argumentVariation.textVariations[2] != "" || argumentVariation.textVariations[2] != string.Empty)
                    {
                        exportString += "DIALOGUE_SLANT_VARIATION" + separator + d.uniqueName + separator + "emphasizes a secondary legal or moral point of the argument" + separator + "FALSE" + separator + "_" + separator + argumentVariation.textVariations[2].Replace("\n", "\\n") + separator + "_" + separator + "_" + "\n";
                    }
                    if (argumentVariation.textVariations[3] != "" || argumentVariation.textVariations[3] != string.Empty)
                    {
                        exportString += "DIALOGUE_DRAMATIZE_VARIATION" + separator + d.uniqueName + separator + "exaggerates the original point of the argument or re-interprets it very emotionally" + separator + "FALSE" + separator + "_" + separator + argumentVariation.textVariations[3].Replace("\n", "\\n") + separator + "_" + separator + "_" + "\n";
                    }
                }
            }

            // The export folder is checked first, then translationExport.txt under
            // Globals.appExportPath is created and filled with the whole table in one write.
            IOHelper.DirectoryExists(Globals.appExportPath, true);
            IOHelper.FileCreate(Globals.appExportPath, "translationExport.txt");
            IOHelper.FileFill(Globals.appExportPath, "translationExport.txt", exportString);
        }
    }

    private string emptyProof(string s, string alternative = "_")
    {
        if (s != "" || s != string.Empty)
        {
            return s;
        }
        return alternative;
    }

    /// <summary>
    /// Holds the case parsed by LoadCase; the lookups in this class read its Dialogues,
    /// CaseDialogueStarts, Arguments and Characters lists.
    /// </summary>
    public CaseEntity currentCaseEntity;
    /// <summary>
    /// Allow records: each names a subject dialogue and parallel lists ObjectNames, GroupIDs and
    /// isPassed. The Mark and AddCourtroom methods change isPassed here, and the Mark methods write
    /// this object back to the -allows.txt copy.
    /// </summary>
    public JSONAllowEntities currentCaseAllows;
    /// <summary>
    /// Restrict records with the same parallel-list layout, written back to the -restricts.txt copy
    /// by the Mark methods.
    /// </summary>
    public JSONRestrictEntities currentCaseRestricts;

    public JSONAllowEntities currentCaseCourtroomAllows;
    public JSONRestrictEntities currentCaseCourtroomRestricsts;


    public GameObject casePage;

    /// <summary>
    /// Supplies the in-game current date that GetRemainingTime and HasRemainingTime compare with
    /// the case date.
    /// </summary>
    public TimeManagement tManagement;
    /// <summary>
    /// Rebuilt by LoadPlayerWitnessStarts from the second node of each player witness branch that
    /// passes the courtroom checks.
    /// </summary>
    public List<DialogueItemEntity> playerWitnessDialogueStarts;
    /// <summary>
    /// Rebuilt by LoadEnemyWitnessStarts from the opposing courtWitness starts that pass the
    /// courtroom checks.
    /// </summary>
    public List<DialogueItemEntity> enemyWitnessDialogueStarts;

    /// <summary>
    /// Base name shared by every per-case file: the case JSON, the -allows, -restricts,
    /// -key_dialogues, -potential_witnesses and -arguments_found text files, and the
    /// -argument-variations file used by the export.
    /// </summary>
    string currentCaseFileName;

    Sprite clientSprite;
    Sprite judgeSprite;
    Sprite prosecutorSprite;

    /// <summary>
    /// TotalWitnesses is set from the number of player witness branches only while it is 0;
    /// TotalWitnessesFound is recounted on every LoadPlayerWitnessStarts call.
    /// </summary>
    public int TotalWitnesses;
    public int TotalWitnessesFound;

    #region Properties
    public Sprite ClientSprite
    {
        get
        {
            // ClientSprite and JudgeSprite load a new sprite from disk on every read, and the
            // backing field only keeps the latest result.
            clientSprite = GetCharacterSprite(currentCaseEntity.ClientName);
            return clientSprite;
        }
    }
    public Sprite JudgeSprite
    {
        get
        {
            judgeSprite = GetCharacterSprite(currentCaseEntity.JudgeName);
            return judgeSprite;
        }
    }
    public Sprite ProsecutorSprite
    {
        get
        {
            // The prosecutor sprite is loaded on the first read and then reused, so later reads do
            // not go to disk.
            if (prosecutorSprite != null)
            {
                return prosecutorSprite;
            }
            prosecutorSprite = GetCharacterSprite(currentCaseEntity.ProsecutorName);
            return prosecutorSprite;
        }
    }

    public string CurrentCaseFileName
    {
        get
        {
            return currentCaseFileName;
        }
        set
        {
            // Assigning a name loads that case at once, so this setter is how the controller
            // switches cases; assigning the same name again reloads from the taken copies.
            currentCaseFileName = value;
            LoadCase();
        }
    }
    public string ClientImageFileName
    {
        get
        {
            return currentCaseEntity.CharacterImageName;
        }
    }
    public string ClientName
    {
        get
        {
            return currentCaseEntity.ClientName;
        }
    }
    public string ProsecutorName
    {
        get
        {
            return currentCaseEntity.ProsecutorName;
        }
    }
    public string JudgeName
    {
        get
        {
            return currentCaseEntity.JudgeName;
        }
    }
    public string CaseSideClient
    {
        get
        {
            return currentCaseEntity.CaseSideClient;
        }
    }
    public string CaseSideEnemy
    {
        get
        {
            return currentCaseEntity.CaseSideEnemy;
        }
    }
    #endregion
    public Sprite GetCharacterSprite(string characterName)
    {
        // The character is found by exact name in the case's Characters list, and its characterPic
        // is joined to Globals.clientImagesDirectory; the image file is loaded fresh on each call.
        CharacterEntity s = currentCaseEntity.Characters.Find(x => x.characterName == characterName);
        Debug.Log(characterName);
        Debug.Log("Aradığı path:" + Path.Combine(Globals.clientImagesDirectory, s.characterPic));
        return Image2SpriteHelper.LoadNewSprite(Path.Combine(Globals.clientImagesDirectory, s.characterPic), 100f);
    }

    #region caseMethods
    void LoadCase()
    {
        // On the first load for the selected language, the case JSON is copied from the import
        // folder into a language subfolder of the taken cases directory. Later loads read only
        // that copy and not the import.
        if (!IOHelper.FileExists(Path.Combine(Globals.takenCasesDirectory, TranslationController.selectedLanguage.ToString()), currentCaseFileName + ".txt", false, false))
        {
            string caseString = IOHelper.GetFileString(Path.Combine(Globals.caseImportPath, TranslationController.selectedLanguage.ToString()), currentCaseFileName + ".txt");
            IOHelper.FileCreate(Path.Combine(Globals.takenCasesDirectory, TranslationController.selectedLanguage.ToString()), currentCaseFileName + ".txt");
            IOHelper.FileFill(Path.Combine(Globals.takenCasesDirectory, TranslationController.selectedLanguage.ToString()), currentCaseFileName + ".txt", caseString);
        }


        // The allow and restrict copies are not split by language. Both are copied from the import
        // folder together, and only when the allows copy is missing, so the allows file alone
        // decides whether the restricts copy is made.
        if (!IOHelper.FileExists(Globals.takenCasesDirectory, currentCaseFileName + "-allows.txt", false, false))
        {   
                IOHelper.FileCreate(Globals.takenCasesDirectory, currentCaseFileName + "-allows.txt");
                IOHelper.FileCreate(Globals.takenCasesDirectory, currentCaseFileName + "-restricts.txt");
            
                string caseAllowsString = IOHelper.GetFileString(Globals.caseImportPath, currentCaseFileName + "-allows.txt");
                
                IOHelper.FileFill(Globals.takenCasesDirectory, currentCaseFileName + "-allows.txt", caseAllowsString);
                string caseRestrictsString = IOHelper.GetFileString(Globals.caseImportPath, currentCaseFileName + "-restricts.txt");
                IOHelper.FileFill(Globals.takenCasesDirectory, currentCaseFileName + "-restricts.txt", caseRestrictsString);
        }


        Debug.Log(currentCaseFileName + ".txt");
        // All three objects are parsed from the taken copies, so any isPassed changes the Mark
        // methods wrote earlier come back when the case is loaded again.
        string s = IOHelper.GetFileString(Path.Combine(Globals.takenCasesDirectory, TranslationController.selectedLanguage.ToString()), currentCaseFileName + ".txt");
        
        currentCaseEntity = JsonUtility.FromJson<CaseEntity>(s);
        
        s = IOHelper.GetFileString(Globals.takenCasesDirectory, currentCaseFileName + "-allows.txt");
        currentCaseAllows = JsonUtility.FromJson<JSONAllowEntities>(s);

        s = IOHelper.GetFileString(Globals.takenCasesDirectory, currentCaseFileName + "-restricts.txt");
        currentCaseRestricts = JsonUtility.FromJson<JSONRestrictEntities>(s);
    }

    public DialogueItemEntity GetObjectionEntityOf(DialogueItemEntity currentDialogue)
    {
        Debug.Log("SYVEZA2: Objection entitiy'sine baktığımız:" + currentDialogue.uniqueName);
        Debug.Log("SYVEZA2: Objection entitiy'sine baktığımız:" + currentDialogue.dialogueDescription);
        // Returns the first Player Character dialogue whose defaultDialogues lists this dialogue's
        // uniqueName, that is, a player line that can follow it; returns null when there is none.
        return currentCaseEntity.Dialogues.Find(x => x.defaultDialogues.Contains(currentDialogue.uniqueName) && x.characterName == "Player Character");
    }

    public DialogueItemEntity GetProsecutorOpeningStart()
    {
        // Matches a prosecutorArguments start whose trimmed ArgumentTitle equals the marker
        // prosecutor_opening_start and returns only the first match; the attorney lookups below
        // return every courtWitness start that carries their marker.
        return currentCaseEntity.CaseDialogueStarts.Find(x => x.dialogueType == "prosecutorArguments" && x.ArgumentTitle.Trim() == "prosecutor_opening_start");
    }

    public List<DialogueItemEntity> GetAttorneyOpeningStart(){
        List<DialogueItemEntity> result = currentCaseEntity.CaseDialogueStarts.FindAll(x => x.dialogueType == "courtWitness" && x.ArgumentTitle.Trim() == "player_opening_start");
        Debug.Log("Openings count:" + result.Count);
        return result;
    }
    public List<DialogueItemEntity> GetAttorneyClosingStart(){
        return currentCaseEntity.CaseDialogueStarts.FindAll(x => x.dialogueType == "courtWitness" && x.ArgumentTitle.Trim() == "player_closing_start");
    }
    public DialogueItemEntity GetProsecutorClosingStart(){
        return currentCaseEntity.CaseDialogueStarts.Find(x => x.dialogueType == "prosecutorArguments" && x.ArgumentTitle.Trim() == "prosecutor_closing_start");
    }
    public DialogueItemEntity GetCaseMail()
    {
        // Starts are scanned in list order and the first one that is both clientDialogue and mail
        // is returned; if none matches, an error is logged and null comes back, so callers must
        // handle null.
        foreach (DialogueItemEntity d in currentCaseEntity.CaseDialogueStarts)
        {
            if (d.dialogueType == "clientDialogue" && d.isMail == true)
            {
                return d;
            }
        }
        Debug.LogError("ClientDialogue start not defined");
        return null;
    }

    public string GetRemainingTime()
    {

        DateTime now = tManagement.CurrentDate;
        // CaseDate must have the exact form month/day/year hours:minutes with two-digit fields and
        // a 24-hour clock, parsed with the invariant culture; any other form makes ParseExact
        // throw a FormatException.
        DateTime then = DateTime.ParseExact(currentCaseEntity.CaseDate, "MM/dd/yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture);
        TimeSpan dateDifference = then - now;

        // A label is plural only when its component is above 1, so 0 and 1 both take the singular;
        // a span of 2 days, 1 hour and 0 minutes becomes 2 days 1 hour 0 minute in translated
        // words.
        string dayLabel = dateDifference.Days > 1 ? TranslationController.instance.GetTranslated("days") : TranslationController.instance.GetTranslated("day");
        string hourLabel = dateDifference.Hours > 1 ? TranslationController.instance.GetTranslated("hours") : TranslationController.instance.GetTranslated("hour");
        string minuteLabel = dateDifference.Minutes > 1 ? TranslationController.instance.GetTranslated("minutes") : TranslationController.instance.GetTranslated("minute");

        // Numbers are formatted with the current culture. After the deadline every component is
        // negative, so all three labels are singular.
        return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} "+ dayLabel + " {1} " + hourLabel + " {2} " + minuteLabel, dateDifference.Days, dateDifference.Hours, dateDifference.Minutes);
    }

    public bool HasRemainingTime()
    {
        DateTime now = tManagement.CurrentDate;
        DateTime then = DateTime.ParseExact(currentCaseEntity.CaseDate, "MM/dd/yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture);
        TimeSpan dateDifference = then - now;
        // At the exact case date, and at any time after it, no time is left.
        if(dateDifference.TotalSeconds <= 0)
        {
            return false;
        }
        return true;
    }

    public List<string> DistinctStatChecks(DialogueItemEntity d)
    {
        List<string> distinctStatList = new List<string>();
        // Only the first two rule groups are read, so the binding must hold at least two. A stat
        // is listed once, in order of first appearance, and only when one of its rules has a
        // nonzero modifier.
        foreach (StatCheckRuleEntity s in d.statCheckRuleGroupBindings.StatCheckRuleGroups[0].StatChecks)
        {
            if (!(distinctStatList.Contains(s.stat)))
            {
                if (s.modifier != 0)
                {
                    distinctStatList.Add(s.stat);
                }
            }
        }
        foreach (StatCheckRuleEntity s in d.statCheckRuleGroupBindings.StatCheckRuleGroups[1].StatChecks)
        {
            if (!(distinctStatList.Contains(s.stat)))
            {
                if (s.modifier != 0)
                {
                    distinctStatList.Add(s.stat);
                }
            }
        }

        // For group 0 rules (X, 2), (Y, 0) and group 1 rules (X, -1), (Z, 3) the result is X then
        // Z; when nothing qualifies, null is returned rather than an empty list.
        if (distinctStatList.Count > 0)
        {
            return distinctStatList;
        }
        else
        {
            return null;
        }
    }

    public List<string> DistinctContactChecks(DialogueItemEntity d)
    {
        List<string> distinctContactList = new List<string>();
        // Contacts follow the same scheme over the first two contact rule groups, and a contact
        // counts when its minVal or maxVal is nonzero.
        foreach (ContactCheckRuleEntity c in d.contactCheckRuleGroupBindings.contactChekRuleGroups[0].contactCheckRules)
        {
            if (!(distinctContactList.Contains(c.Contact)))
            {
                if ((c.minVal != 0 || c.maxVal != 0))
                {
                    distinctContactList.Add(c.Contact);
                }
            }
        }
        foreach (ContactCheckRuleEntity c in d.contactCheckRuleGroupBindings.contactChekRuleGroups[1].contactCheckRules)
        {
            if (!(distinctContactList.Contains(c.Contact)))
            {
                if ((c.minVal != 0 || c.maxVal != 0))
                {
                    distinctContactList.Add(c.Contact);
                }
            }
        }

        // Returns null instead of an empty list when no contact has a nonzero bound.
        if (distinctContactList.Count > 0)
        {
            return distinctContactList;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// The first client dialogue start decides the result: for mail, the dialogue named by its first
    /// default; otherwise that start entry itself.
    /// </summary>
    public DialogueItemEntity GetClientCallFirstDialogue()
    {
        foreach (DialogueItemEntity d in currentCaseEntity.CaseDialogueStarts)
        {
            if (d.dialogueType == "clientDialogue" && d.isMail == true)
            {
                // For mail the start's defaultDialogues needs at least one entry, and Find yields
                // null when no dialogue carries that name.
                return currentCaseEntity.Dialogues.Find(x => x.uniqueName == d.defaultDialogues[0]);
            }
            else if (d.dialogueType == "clientDialogue")
            {
                return d;
            }
        }
        Debug.LogError("ClientDialogue start not defined");
        return null;
    }

    public string FindArgumentTitle(DialogueItemEntity argument)
    {
        List<DialogueItemEntity> d = new List<DialogueItemEntity>();
        // The title comes from any argument in the same ArgumentGroup, not only the one passed in,
        // so all arguments of a group share one title. The first non-blank title wins and is
        // returned untrimmed.
        d = currentCaseEntity.Arguments.FindAll(x => x.ArgumentGroup == argument.ArgumentGroup && x.ArgumentTitle.Trim() != string.Empty);
        if (d.Count > 0)
        {
            return d[0].ArgumentTitle;
        }
        else
        {
            return "Untitled Argument Group";
        }
    }

    public string FindArgumentTitle(int argumentGroup)
    {
        List<DialogueItemEntity> d = new List<DialogueItemEntity>();
        // Same lookup, keyed by a group number instead of an argument.
        d = currentCaseEntity.Arguments.FindAll(x => x.ArgumentGroup == argumentGroup && x.ArgumentTitle.Trim() != string.Empty);
        if (d.Count > 0)
        {
            return d[0].ArgumentTitle;
        }
        else
        {
            return "Untitled Argument Group";
        }
    }
    public List<string> FindAllDistinctArgumentTitles(List<DialogueItemEntity> arguments)
    {
        List<string> a = new List<string>();
        foreach (DialogueItemEntity d in arguments)
        {
            // Titles are deduplicated, so all arguments of one group add one entry and every
            // untitled group shares the single fallback entry.
            string argTitle = FindArgumentTitle(d);
            if (!(a.Contains(argTitle)))
            {
                a.Add(argTitle);
            }
        }
        return a;
    }

    public List<DialogueItemEntity> GetAllPotentialWitnessDialogueStarts()
    {
        // Returns every start of type potentialWitness, whether or not it is allowed;
        // GetUnlockedPotentialWitnessDialogues does the filtering.
        return currentCaseEntity.CaseDialogueStarts.FindAll(x => x.dialogueType == "potentialWitness");
    }

    public bool LogKeyDialogue(DialogueItemEntity d){
        // Key dialogue progress lives in a text file of name:value lines, and a dialogue is logged
        // by appending name:1.
        string filename = CurrentCaseFileName+"-key_dialogues.txt";
        // Returns true only the first time a dialogue is logged; when its line already has a
        // value, or IOHelper.FileExists returns false, nothing is written and false is returned.
        if(IOHelper.FileExists(Globals.takenCasesDirectory, filename, false, true)){
            string fileValue = TXTReader.GetLineValue(Globals.takenCasesDirectory, filename, d.uniqueName, ":");
            if (fileValue.Trim() == string.Empty)
            {
                TXTReader.AddLineValue(Globals.takenCasesDirectory, filename, d.uniqueName, "1", ":");
                return true;
            }
        }
        return false;
    }

    public List<DialogueItemEntity> GetUnlockedPotentialWitnessDialogues(List<DialogueItemEntity> potentialWitnesses)
    {
        List<DialogueItemEntity> d = new List<DialogueItemEntity>();
        string filename = CurrentCaseFileName + "-potential_witnesses.txt";
        if (IOHelper.FileExists(Globals.takenCasesDirectory, filename, false, true))
        {
            foreach (DialogueItemEntity potentialWitness in potentialWitnesses)
            {
                // Each allowed witness is moved to the value 1: a missing line is appended and a 0
                // is overwritten. Only such a move puts the witness in the result, so a witness
                // already at 1 is left out and each witness is returned by one call at most.
                if (IsAllowed(potentialWitness))
                {
                    string fileValue = TXTReader.GetLineValue(Globals.takenCasesDirectory, filename, potentialWitness.uniqueName, ":");
                    if (fileValue.Trim() == string.Empty)
                    {
                        TXTReader.AddLineValue(Globals.takenCasesDirectory, filename, potentialWitness.uniqueName, "1", ":");
                        if(!(d.Contains(potentialWitness))){
                            d.Add(potentialWitness);
                        }
                    }else if(fileValue.Trim() == "0"){
                        
                        TXTReader.SetLine(Globals.takenCasesDirectory, filename, potentialWitness.uniqueName, "1", ":");
                        if (!(d.Contains(potentialWitness)))
                        {
                            d.Add(potentialWitness);
                        }
                    }
                    
                }
            }
        }
        return d;
    }

    public bool IsFoundArgument(DialogueItemEntity d){
        string filename = CurrentCaseFileName + "-arguments_found.txt";
        // Any non-empty value for the name counts as found, including 0.
        string fileValue = TXTReader.GetLineValue(Globals.takenCasesDirectory, filename, d.uniqueName, ":");
        if (fileValue != string.Empty)
        {
            return true;
        }
        return false;
    }

    public bool IsFoundKeyDialogue(DialogueItemEntity d)
    {
        string filename = CurrentCaseFileName + "-key_dialogues.txt";
        string fileValue = TXTReader.GetLineValue(Globals.takenCasesDirectory, filename, d.uniqueName, ":");
        if (fileValue != string.Empty)
        {
            return true;
        }
        return false;
    }

    public bool IsArgumentItem(DialogueItemEntity d)
    {
        // A dialogue is an argument item when some entry of Arguments has its uniqueName and the
        // dialogue itself is not evidence; the isEvidence flag is read from d, not from the
        // Arguments entry.
        if (currentCaseEntity.Arguments.FindAll(x => x.uniqueName == d.uniqueName).Count > 0)
        {
            if (d.isEvidence == false)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    public static bool IsArgumentItemStatic(DialogueItemEntity d)
    {
        // This static form needs no loaded case: a nonzero value on any of the five moral axes
        // makes the dialogue an argument, and evidence is still excluded. With CareHarm 0 and
        // LoyaltyBetrayal -2 the result is true unless isEvidence is set.
        bool b = false;
        if (d.CareHarm != 0)
        {
            b = true;
        }
        if (d.FairnessCheating != 0)
        {
            b = true;
        }
        if (d.SanctityDegredation != 0)
        {
            b = true;
        }
        if (d.LoyaltyBetrayal != 0)
        {
            b = true;
        }
        if (d.AuthoritySubversion != 0)
        {
            b = true;
        }

        if (b)
        {
            if (d.isEvidence == false)
            {
                return true;
            }
            return false;
        }
        return b;
    }

    public bool IsRestricted(DialogueItemEntity d)
    {
        // Group ids are taken from the first restrict record for this dialogue only, because the
        // loop breaks there, and each id is kept once in order of first appearance.
        List<int> restrictGroups = new List<int>();
        foreach (JSONRestrict j in currentCaseRestricts.restricts)
        {
            if (j.SubjectName == d.uniqueName)
            {
                foreach(int i in j.GroupIDs){
                    if (!(restrictGroups.Contains(i)))
                    {
                        restrictGroups.Add(i);
                    }
                }
                break;
            }
        }
        Debug.Log("There are " + restrictGroups.Count + " different restrict groups for " + d.dialogueDescription);
        // A lone group 0 means any-of: the dialogue is restricted as soon as one of its objects
        // has isPassed 1.
        if(restrictGroups.Count == 1 && restrictGroups[0] == 0)
        {
            foreach (JSONRestrict j in currentCaseRestricts.restricts)
            {
                if (j.SubjectName == d.uniqueName)
                {
                    foreach (int i in j.isPassed) {
                        if (i == 1)
                        {
                            Debug.Log("IT'S RESTRICTED");
                            return true;
                        }
                    }
                }
            }
        }

        else
        {
            // Otherwise each group is all-of. The isPassed values of the group's entries are
            // multiplied, stopping at the first 0, and a product of 1 restricts the dialogue. With
            // GroupIDs [1, 1, 2] and isPassed [1, 0, 1], group 1 gives 0 and group 2 gives 1, so
            // it is restricted. A dialogue with no record matches nothing here and is not
            // restricted.
            foreach (JSONRestrict j in currentCaseRestricts.restricts) {
                if (j.SubjectName == d.uniqueName)
                {
                    foreach (int i in restrictGroups)
                    {
                        int groupCheck = 1;
                        int k = 0;
                        // k walks GroupIDs in step with isPassed, so both lists must have the same
                        // length and order.
                        foreach (int x in j.isPassed)
                        {
                            if (j.GroupIDs[k] == i)
                            {
                                groupCheck *= x;
                            }
                            if (groupCheck == 0)
                            {
                                Debug.Log("For group id:" + i + " it's not restricted");
                                break;
                            }
                            k++;
                        }
                        if (groupCheck == 1)
                        {
                            Debug.Log("For group id:" + i + " it's RESTRICTED");
                            return true;
                        }
                    }
                }
            }
        }
        
        Debug.Log("So it's  NOT RESTRICTED");
        return false;
    }

    public bool IsCourtroomRestricted(DialogueItemEntity d)
    {
        // Reads the same restrict records as IsRestricted and applies the same group rules, adding
        // only an early false when the dialogue has no restrict groups.
        List<int> restrictGroups = new List<int>();
        foreach (JSONRestrict j in currentCaseRestricts.restricts)
        {
            if (j.SubjectName == d.uniqueName)
            {
                foreach (int i in j.GroupIDs)
                {
                    if (!(restrictGroups.Contains(i)))
                    {
                        restrictGroups.Add(i);
                    }
                }
                break;
            }
        }
        Debug.Log("There are " + restrictGroups.Count + " different restrict groups for " + d.dialogueDescription);
        if (restrictGroups.Count == 1 && restrictGroups[0] == 0)
        {
            foreach (JSONRestrict j in currentCaseRestricts.restricts)
            {
                if (j.SubjectName == d.uniqueName)
                {
                    foreach (int i in j.isPassed)
                    {
                        if (i == 1)
                        {
                            Debug.Log("IT'S RESTRICTED");
                            return true;
                        }
                    }
                }
            }
        }

        else
        {
            if(restrictGroups.Count == 0)
            {
                Debug.Log("So it's  NOT RESTRICTED");
                return false;
            }
            foreach (JSONRestrict j in currentCaseRestricts.restricts)
            {
                if (j.SubjectName == d.uniqueName)
                {
                    foreach (int i in restrictGroups)
                    {
                        int groupCheck = 1;
                        int k = 0;
                        foreach (int x in j.isPassed)
                        {
                            if (j.GroupIDs[k] == i)
                            {
                                groupCheck *= x;
                            }
                            if (groupCheck == 0)
                            {
                                Debug.Log("For group id:" + i + " it's not restricted");
                                break;
                            }
                            k++;
                        }
                        if (groupCheck == 1)
                        {
                            Debug.Log("For group id:" + i + " it's RESTRICTED");
                            return true;
                        }
                    }
                }
            }
        }
        Debug.Log("So it's  NOT RESTRICTED");
        return false;
    }


    public bool IsCourtroomAllowed(DialogueItemEntity d)
    {
        // Same group rules as IsAllowed over the same allow records, except that a dialogue with
        // no allow record counts as allowed here, while IsAllowed treats it as not allowed.
        List<int> allowGroups = new List<int>();
        foreach (JSONAllow j in currentCaseAllows.allows)
        {
            if (j.SubjectName == d.uniqueName)
            {
                foreach (int i in j.GroupIDs)
                {
                    if (!(allowGroups.Contains(i)))
                    {
                        allowGroups.Add(i);
                    }
                }
                break;
            }
        }
        Debug.Log("There are " + allowGroups.Count + " different allow groups for " + d.dialogueDescription);
        // A lone group 0 is allowed once any object has passed; a record whose isPassed values are
        // all 0 falls through to the final false.
        if (allowGroups.Count == 1 && allowGroups[0] == 0)
        {
            foreach (JSONAllow j in currentCaseAllows.allows)
            {
                if (j.SubjectName == d.uniqueName)
                {
                    foreach (int i in j.isPassed)
                    {
                        if (i == 1)
                        {
                            Debug.Log("it's ALLOWED");
                            return true;
                        }
                    }
                }
            }
        }

        else
        {
            if(allowGroups.Count == 0)
            {
                Debug.Log("it's ALLOWED");
                return true;
            }
            foreach (JSONAllow j in currentCaseAllows.allows)
            {
                if (j.SubjectName == d.uniqueName)
                {
                    foreach (int i in allowGroups)
                    {
                        int groupCheck = 1;
                        int k = 0;
                        foreach (int x in j.isPassed)
                        {
                            if (j.GroupIDs[k] == i)
                            {
                                groupCheck *= x;
                            }
                            if (groupCheck == 0)
                            {
                                Debug.Log("For group id:" + i + " it's not allowed");
                                break;
                            }
                            k++;
                        }
                        if (groupCheck == 1)
                        {
                            Debug.Log("For group id:" + i + " it's ALLOWED");
                            return true;
                        }
                    }
                }
            }
        }
        Debug.Log("it's NOT ALLOWED");
        return false;
    }

    public bool IsAllowed(DialogueItemEntity d)
    {
        List<int> allowGroups = new List<int>();
        foreach (JSONAllow j in currentCaseAllows.allows)
        {
            if (j.SubjectName == d.uniqueName)
            {
                foreach (int i in j.GroupIDs)
                {
                    if (!(allowGroups.Contains(i)))
                    {
                        allowGroups.Add(i);
                    }
                }
                break;
            }
        }
        Debug.Log("There are " + allowGroups.Count + " different allow groups for " + d.dialogueDescription);
        // A lone group 0 uses the any-of rule, as in IsRestricted.
        if (allowGroups.Count == 1 && allowGroups[0] == 0)
        {
            Debug.Log("BAKALIM");
            foreach (JSONAllow j in currentCaseAllows.allows)
            {
                if (j.SubjectName == d.uniqueName)
                {
                    Debug.Log("VAR BOYLE BISEY");
                    Debug.Log("Allow item:" + j.SubjectName);
                    Debug.Log("D:" + d.uniqueName);

                    foreach (int i in j.isPassed)
                    {
                        Debug.Log("IsPassed:" + i);
                        if (i == 1)
                        {
                            Debug.Log("it's ALLOWED");
                            return true;
                        }
                    }
                }
            }
        }

        else
        {
            // Each group uses the all-of rule: the dialogue is allowed when every entry of at
            // least one group is 1. With no matching record, allowGroups is empty and the result
            // is false.
            foreach (JSONAllow j in currentCaseAllows.allows)
            {
                if (j.SubjectName == d.uniqueName)
                {
                    foreach (int i in allowGroups)
                    {
                        int groupCheck = 1;
                        int k = 0;
                        foreach (int x in j.isPassed)
                        {
                            if (j.GroupIDs[k] == i)
                            {
                                groupCheck *= x;
                            }
                            if (groupCheck == 0)
                            {
                                Debug.Log("For group id:" + i + " it's not allowed");
                                break;
                            }
                            k++;
                        }
                        if (groupCheck == 1)
                        {
                            Debug.Log("For group id:" + i + " it's ALLOWED");
                            return true;
                        }
                    }
                }
            }
        }
        Debug.Log("it's NOT ALLOWED");
        return false;
    }

    public void MarkAllowAndRestricts(DialogueItemEntity d, int isPassed, bool isCourtroomAllowsAndRestricts = false)
    {
        // isCourtroomAllowsAndRestricts is passed on as the objection flag, so when it is true
        // each Mark method skips rewriting the file of its own kind; a reset of the opposite kind
        // is still written to disk.
        if(d.allows.Count > 0)
        {
            MarkDialoguesAllowed(d, isPassed, isCourtroomAllowsAndRestricts);
        }

        if (d.restricts.Count > 0)
        {
            MarkDialoguesRestricted(d, isPassed, isCourtroomAllowsAndRestricts);
        }
    }

    public void MarkDialoguesAllowed(DialogueItemEntity d, int isPassed = 1, bool isObjectionAllow = false)
    {
        //Diğer Allow gruplarındaki ObjectName'leri kökten verilen d entity ile listeler.
        //Listeledikten sonra gerekli grubun isPassed'i d'nin isPassed'ine atanır.
        bool restrictFileNeedsSave = false;
        // Here d acts as an object: every allow record that lists d.uniqueName in ObjectNames gets
        // that slot set to isPassed, and the restrict record of the same subject has every
        // isPassed reset to 0. With subject W, ObjectNames [A, B] and isPassed [0, 0], marking A
        // with 1 gives [1, 0] and sets all of W's restrict flags to 0.
        foreach (JSONAllow j in currentCaseAllows.allows)
        {
            int i = 0;
            foreach (string s in j.ObjectNames)
            {
                if (s == d.uniqueName)
                {  
                    // ObjectNames and isPassed are indexed together, so i must stay equal to the
                    // name's position.
                    j.isPassed[i] = isPassed;
                    Debug.Log("HEYHEY:" + s + " enabled " + j.SubjectName);
                    
                    foreach (JSONRestrict js in currentCaseRestricts.restricts)
                    {
                        if (js.SubjectName == j.SubjectName)
                        {
                            int x = 0;
                            foreach (string a in js.ObjectNames)
                            {
                                //Çünkü bunu enabled ettirerek oluşturacağını varsayıyoruz
                               
                                    js.isPassed[x] = 0;
                                    restrictFileNeedsSave = true;
                                
                                x++;
                            }
                        }
                    }
                }
                i++;
            }
        }

        if (!(isObjectionAllow))
        {
            // The whole allow set is serialized and the file replaced by delete, create and fill;
            // the restricts file is rewritten only when some reset happened.
            IOHelper.FileDelete(Globals.takenCasesDirectory, currentCaseFileName + "-allows.txt");
            IOHelper.FileCreate(Globals.takenCasesDirectory, currentCaseFileName + "-allows.txt");
            IOHelper.FileFill(Globals.takenCasesDirectory, currentCaseFileName + "-allows.txt", JsonUtility.ToJson(currentCaseAllows));
        }

        if (restrictFileNeedsSave){
            IOHelper.FileDelete(Globals.takenCasesDirectory, currentCaseFileName + "-restricts.txt");
            IOHelper.FileCreate(Globals.takenCasesDirectory, currentCaseFileName + "-restricts.txt");
            IOHelper.FileFill(Globals.takenCasesDirectory, currentCaseFileName + "-restricts.txt", JsonUtility.ToJson(currentCaseRestricts));
        }
    }

    public void MarkDialoguesRestricted(DialogueItemEntity d, int isPassed = 1, bool isObjectionRestrict = false)
    {
        bool allowFileNeedsSave = false;
        // Mirror of MarkDialoguesAllowed: restrict slots that list d take isPassed, and the allow
        // record of the same subject has every flag reset to 0, which sets allowFileNeedsSave.
        foreach (JSONRestrict j in currentCaseRestricts.restricts)
        {
            int i = 0;
            foreach (string s in j.ObjectNames)
            {
                if (s == d.uniqueName)
                {
                    j.isPassed[i] = isPassed;
                    
                    Debug.Log("HEYHEY:" + s + " disabled " + j.SubjectName);
                    foreach (JSONAllow ja in currentCaseAllows.allows)
                    {
                        if (ja.SubjectName == j.SubjectName)
                        {
                            int x = 0;
                            foreach (string a in ja.ObjectNames)
                            {
                                Debug.Log("HEYHEY:" + a + " enables " + s + ". So changed its isPassed to 0");
                                //Çünkü bunu enabled ettirerek oluşturacağını varsayıyoruz
                                
                                    ja.isPassed[x] = 0;
                                    allowFileNeedsSave = true;
                                
                                x++;
                            }
                        }
                    }
                }
                i++;
            }
        }

        if (!(isObjectionRestrict))
        {
            // The restricts file is rewritten unless the objection flag is set; the allows file is
            // rewritten only after a reset.
            IOHelper.FileDelete(Globals.takenCasesDirectory, currentCaseFileName + "-restricts.txt");
            IOHelper.FileCreate(Globals.takenCasesDirectory, currentCaseFileName + "-restricts.txt");
            IOHelper.FileFill(Globals.takenCasesDirectory, currentCaseFileName + "-restricts.txt", JsonUtility.ToJson(currentCaseRestricts));
        }

        if (allowFileNeedsSave){
            IOHelper.FileDelete(Globals.takenCasesDirectory, currentCaseFileName + "-allows.txt");
            IOHelper.FileCreate(Globals.takenCasesDirectory, currentCaseFileName + "-allows.txt");
            IOHelper.FileFill(Globals.takenCasesDirectory, currentCaseFileName + "-allows.txt", JsonUtility.ToJson(currentCaseAllows));
        }
    }

    public List<DialogueItemEntity> GetAllArguments()
    {
        // Returns the case's own list rather than a copy, so changes made by a caller alter the
        // loaded case.
        return currentCaseEntity.Arguments;
    }

    #endregion

    #region courtroomspecificmethods
    public void AddCourtroomRestrict(string subjectName, string objectName, int groupID, int isPassed)
    {
        // Adds or updates one object in a subject's restrict record, in memory only; nothing here
        // writes the restricts file.
        JSONRestrict j = currentCaseRestricts.restricts.Find(x => x.SubjectName == subjectName);

        if (j == null)
        {//create new
            JSONRestrict n = new JSONRestrict();
            n.SubjectName = subjectName;
            n.ObjectNames = new List<string>();
            n.ObjectNames.Add(objectName);
            n.GroupIDs = new List<int>();
            n.GroupIDs.Add(groupID);
            n.isPassed = new List<int>();
            n.isPassed.Add(isPassed);
            
            currentCaseRestricts.restricts.Add(n);
            return;
        }

        //already exists
        bool objectNameAlreadyRestricted = false;
        int i = 0;
        // A new object is appended to all three parallel lists at once so they stay aligned; an
        // existing object only has its isPassed replaced, and the groupID argument is ignored for
        // it.
        foreach (string s in j.ObjectNames){
            if(s == objectName){
                objectNameAlreadyRestricted = true;
                break;
            }
            i++;
        }

        if (!objectNameAlreadyRestricted)
        {
            j.ObjectNames.Add(objectName);
            j.GroupIDs.Add(groupID);
            j.isPassed.Add(isPassed);
            return;
        }
        j.isPassed[i] = isPassed;
    }
    public void AddCourtroomAllow(string subjectName, string objectName, int groupID, int isPassed)
    {
        // Mirror of AddCourtroomRestrict for allow records, again changing memory only.
        JSONAllow j = currentCaseAllows.allows.Find(x => x.SubjectName == subjectName);
   
        if (j == null)
        {//create new
            JSONAllow n = new JSONAllow();
            n.SubjectName = subjectName;
            n.ObjectNames = new List<string>();
            n.ObjectNames.Add(objectName);
            n.GroupIDs = new List<int>();
            n.GroupIDs.Add(groupID);
            n.isPassed = new List<int>();
            n.isPassed.Add(isPassed);

            currentCaseAllows.allows.Add(n);
            return;
        }

        //already exists
        bool objectNameAlreadyRestricted = false;
        int i = 0;
        foreach (string s in j.ObjectNames)
        {
            if (s == objectName)
            {
                objectNameAlreadyRestricted = true;
                break;
            }
            i++;
        }

        if (!objectNameAlreadyRestricted)
        {
            j.ObjectNames.Add(objectName);
            j.GroupIDs.Add(groupID);
            j.isPassed.Add(isPassed);
            return;
        }
        j.isPassed[i] = isPassed;
    }

    /// <summary>
    /// Antagonist witness  Dialogue startlarını getirir
    /// </summary>
    public void LoadEnemyWitnessStarts()
    {
        // Candidates are courtWitness starts spoken by anyone other than Player Character; the
        // list is cleared and rebuilt on each call.
        List<DialogueItemEntity> t = currentCaseEntity.CaseDialogueStarts.FindAll(x => x.dialogueType == "courtWitness" && x.characterName != "Player Character");
        enemyWitnessDialogueStarts.Clear();
        foreach (DialogueItemEntity d in t)
        {
            bool isAllowed = IsAllowed(d);
            bool isRestricted = IsRestricted(d);

            bool isCourtroomAllowed = IsCourtroomAllowed(d);
            bool isCourtroomRestricted = IsCourtroomRestricted(d);

            Debug.Log("COURT CHECK");
            Debug.Log("COURT CHECK is person:" + d.characterName);
            Debug.Log("COURT CHECK is enabled:" + isAllowed);
            Debug.Log("COURT CHECK is disabled:" + isRestricted);
            Debug.Log("COURT CHECK is courtDisabled:" + isCourtroomRestricted);
            Debug.Log("COURT CHECK is courtEnabled:" + isCourtroomAllowed);
            // A start is kept when it is courtroom allowed and not courtroom restricted.
            if (!(isCourtroomRestricted) && isCourtroomAllowed)
            {
                
                enemyWitnessDialogueStarts.Add(d);
            }
        }

        Debug.Log("LOADED PROSEC WITNESS DIALOGUE COUNT:" + enemyWitnessDialogueStarts.Count);
    }
    
    public void LoadPlayerWitnessStarts()
    {
        // The list is created when null and emptied otherwise, so repeated calls rebuild it rather
        // than append to it.
        if (playerWitnessDialogueStarts == null)
        {
            playerWitnessDialogueStarts = new List<DialogueItemEntity>();
        }
        else
        {
            playerWitnessDialogueStarts.Clear();
        }

        // This player courtWitness start must exist, because its defaultDialogues, one node per
        // witness branch, are read next.
        DialogueItemEntity d = currentCaseEntity.CaseDialogueStarts.Find(x => x.characterName == "Player Character" && x.dialogueType == "courtWitness");

        if (TotalWitnesses == 0)
        {
            // TotalWitnesses keeps its first nonzero value, so later calls only recount
            // TotalWitnessesFound. Five branches of which two pass the checks give TotalWitnesses
            // 5 and TotalWitnessesFound 2.
            TotalWitnesses = d.defaultDialogues.Count;
        }
        TotalWitnessesFound = 0;

        foreach (string nodeStart in d.defaultDialogues)
        {
            DialogueItemEntity firstNode = currentCaseEntity.Dialogues.Find(x => x.uniqueName == nodeStart);
            // The gate is checked on the branch node, but the node added to the list is that
            // node's first default, so each branch node needs at least one default.
            DialogueItemEntity secondNode = currentCaseEntity.Dialogues.Find(x => x.uniqueName == firstNode.defaultDialogues[0]);
            if (IsCourtroomAllowed(firstNode) && !IsCourtroomRestricted(firstNode))
            {
                TotalWitnessesFound++;
                playerWitnessDialogueStarts.Add(secondNode);
            }
        }
    }

    public void DisableCurrentCourtroomItemSubjects(DialogueItemEntity currentDialogue)
    {
        // Each subject named in this dialogue's restricts gets this dialogue as a passed object in
        // group 0. A lone group 0 is any-of in IsCourtroomRestricted, so the subject becomes
        // courtroom restricted at once unless its record also carries other group ids.
        List<string> restrictList = currentDialogue.restricts;
        if (restrictList.Count > 0)
        {
            foreach (string restrict in restrictList)
            {

                AddCourtroomRestrict(restrict, currentDialogue.uniqueName, 0, 1);
            }
        }
    }

    public void EnableCurrentCourtroomItemSubjects(DialogueItemEntity currentDialogue)
    {
        // Each subject named in this dialogue's allows gets this dialogue as a passed object in
        // group 0, which makes a subject whose only group is 0 courtroom allowed at once.
        List<string> allowList = currentDialogue.allows;
        if (allowList.Count > 0)
        {
            Debug.Log("KUP " + currentDialogue.uniqueName + " courtroom enable etti bişeyleri ");
            foreach (string allow in allowList)
            {
                AddCourtroomAllow(allow, currentDialogue.uniqueName, 0, 1);
            }
        }

    }
    #endregion
}
