/*
 * Writes a string looked up by this transform into a legacy UI Text or, failing that, a
 * TextMeshPro text on the same object. The lookup runs on every enable, in Awake when loadEarly is
 * set, and on ForceTranslation.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class UITranslated : MonoBehaviour
{
    public bool loadEarly;

    private string lastCache = string.Empty;

    private TMPro.TMP_Text currentTextTMP;

    private Text currentText;

    private void Awake()
    {
        if (loadEarly)
        {
            LoadTranslation();
        }
    }

    private void OnEnable()
    {
        LoadTranslation();
    }

    public void ForceTranslation()
    {
        LoadTranslation();
    }

    private void LoadTranslation()
    {
        if(currentText == null)
        {
            currentText = GetComponent<Text>();
        }
        // TextMeshPro is looked up only when no legacy Text exists, so the legacy Text takes
        // priority.
        if(currentText == null)
        {
            currentTextTMP = GetComponent<TMPro.TMP_Text>();
        }

        string trans = TranslationController.instance.GetTranslated(transform);

        // Before First cache, GetTranslation is nonsense. It literally returns what is currently on screen
        // Below is easier than setting up a translation-to-self
        if (!trans.Contains(lastCache) || lastCache == string.Empty)
        {
            // The text is rewritten only when the cache is empty or the new string does not
            // contain the last one. For example, with "Play" cached, "Play now" is skipped.
            if(currentText != null)
                currentText.text = trans;
            if(currentTextTMP != null)
                currentTextTMP.text = trans;

            lastCache = trans;
        }
    }
}
