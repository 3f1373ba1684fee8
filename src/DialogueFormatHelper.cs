/*
 * Replaces player and prosecutor placeholders in dialogue text and strips bracketed prefixes from
 * evidence text, through static methods. The single component instance is stored in Awake, and
 * FormatDialogueText reads the prosecutor name through it, so Awake must have run before that
 * method is called.
 */
using UnityEngine;

public class DialogueFormatHelper : MonoBehaviour
{
    public CourtroomCalculations courtroomCalculations;
    private static DialogueFormatHelper instance;

    private void Awake() {
        instance = this;
    }

    public static string FormatDialogueText(string s)
    {
        // The character sheet is reloaded from local storage on every call, so a name change
        // applies to the next text formatted.
        CharacterSheet currentCharacterSheet = new CharacterSheet();
        currentCharacterSheet.FillFromLocal();
        string result = s.Replace("[Player_Name]", currentCharacterSheet.CharacterFirstName);

        // if it contains player placeholders
        if (result.Contains("layer_"))
        {
            result = result.Replace("[player_name]", currentCharacterSheet.CharacterFirstName);
            result = result.Replace("[Player_Surname]", currentCharacterSheet.CharacterLastName);
            result = result.Replace("[player_surname]", currentCharacterSheet.CharacterLastName);
            result = result.Replace("[player_Surname]", currentCharacterSheet.CharacterLastName);
            
        }

        // Every prosecutor variant, name or surname, is replaced with the same
        // SelectedProsecutorName.
        if (result.Contains("rosecutor_"))
        {
            result = result.Replace("[Prosecutor_Surname]", instance.courtroomCalculations.SelectedProsecutorName);
            result = result.Replace("[Prosecutor_surname]", instance.courtroomCalculations.SelectedProsecutorName);
            result = result.Replace("[Prosecutor_Name]", instance.courtroomCalculations.SelectedProsecutorName);
            result = result.Replace("[Prosecutor_name]", instance.courtroomCalculations.SelectedProsecutorName);
            result = result.Replace("[prosecutor_name]", instance.courtroomCalculations.SelectedProsecutorName);
            result = result.Replace("[prosecutor_surname]", instance.courtroomCalculations.SelectedProsecutorName);
        }
        result = result.Trim();
        return result;
    }

    /// <summary>
    /// Keeps only the text after the last ']'. For example, "[tag] Knife found" gives "Knife
    /// found", and text ending in ']' gives an empty string.
    /// </summary>
    public static string FormatEvidenceText(string s)
    {
        string result = string.Empty;
        if (s.Split(']').Length > 1)
        {
            result = s.Split(']')[s.Split(']').Length - 1];
        }
        else
        {
            result = s;
        }
        result = result.Trim();
        return result;
    }
}
