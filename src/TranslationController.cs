using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ELVAVAN;
using UnityEngine;

/// <summary>
/// Translates the game's texts. A key is the English text itself (or an id such as a notification
/// name), and translations.txt in StreamingAssets holds, for each key, the contents per language
/// code. A key with no content for the selected language falls back to its "en" content, and then
/// to the key itself.
/// </summary>
public class TranslationController : MonoBehaviour
{
    public static TranslationController instance;
    public static Language selectedLanguage;

    public Language defaultLanguage = Language.en;

    // Passed by ref to be shuffled per trial, so they must stay fields.
    public string[] juryTitleEN;
    public string[] juryTitleCH;

    public string translationsFileName = "translations.txt";

    private Dictionary<string, TranslationEntity> translations = new Dictionary<string, TranslationEntity>();

    // The first text seen on each object is its key, so the object can be translated again after
    // the language changes.
    private Dictionary<Transform, string> shownTextKeys = new Dictionary<Transform, string>();

    private void Awake()
    {
        instance = this;
        UITranslationsEntity entity = JsonUtility.FromJson<UITranslationsEntity>(IOHelper.GetFileString(Application.streamingAssetsPath, translationsFileName));
        foreach (TranslationEntity t in entity.translations)
            translations[t.uniqueName] = t;
    }

    public static int GetLanguageIndex()
    {
        return (int)selectedLanguage;
    }

    public static void SetLanguage(int index)
    {
        selectedLanguage = (Language)index;
    }

    /// <summary>
    /// Placeholders written %name% are filled by the replacers in order of appearance.
    /// </summary>
    public string GetTranslated(string key, params string[] replacers)
    {
        string t = Lookup(key);
        int i = 0;
        foreach (Match m in new Regex("%.*?\\%").Matches(t))
        {
            if (i >= replacers.Length)
                break;
            t = t.Replace(m.Value, replacers[i++]);
        }
        return t;
    }

    /// <summary>
    /// Translates the text that the object's Text or TMP_Text shows.
    /// </summary>
    public string GetTranslated(Transform shownText)
    {
        if (!shownTextKeys.TryGetValue(shownText, out string key))
        {
            UnityEngine.UI.Text text = shownText.GetComponent<UnityEngine.UI.Text>();
            key = text != null ? text.text : shownText.GetComponent<TMPro.TMP_Text>().text;
            shownTextKeys[shownText] = key;
        }
        return Lookup(key);
    }

    public string GetTranslatedTooltip(string key)
    {
        return Lookup(key);
    }

    public string GetTranslatedNotification(string key)
    {
        return Lookup(key);
    }

    /// <summary>
    /// Jury titles are not in the translations file: a juror's Chinese title sits at the same
    /// index as its English one.
    /// </summary>
    public string GetTranslatedJuryTitle(string title)
    {
        if (selectedLanguage == Language.ch)
            return juryTitleCH[Array.IndexOf(juryTitleEN, title)];
        return title;
    }

    private string Lookup(string key)
    {
        if (key == null || !translations.TryGetValue(key, out TranslationEntity t))
            return key;
        int index = t.variationName.IndexOf(selectedLanguage.ToString());
        if (index < 0)
            index = t.variationName.IndexOf(Language.en.ToString());
        return index < 0 ? key : t.content[index];
    }
}
