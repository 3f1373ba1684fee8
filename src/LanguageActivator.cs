/*
 * Each time the object is enabled, turns on the objects for the selected language and turns off
 * the others. For any language other than en or ch, nothing changes.
 */
using UnityEngine;

public class LanguageActivator : MonoBehaviour
{
    public GameObject[] ENObjects;
    public GameObject[] CHObjects;

    void OnEnable()
    {
        if(TranslationController.selectedLanguage == Language.en)
        {
            foreach (GameObject item in CHObjects)
                item.SetActive(false);
            // If an object is in both arrays, this second loop wins, so it ends up active for
            // English.
            foreach (GameObject item in ENObjects)
                item.SetActive(true);
        }
        else if(TranslationController.selectedLanguage == Language.ch)
        {
            foreach (GameObject item in CHObjects)
                item.SetActive(true);
            foreach (GameObject item in ENObjects)
                item.SetActive(false);
        }
    }
}
