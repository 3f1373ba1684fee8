/*
 * Runs a loading counter from 0 to 100 percent with translated text, reveals the phone at 10
 * percent, then shows "Synced" and plays the animator's "Close" state. OpenNav shows the
 * navigation object, makes sure the splash screen is active and hides this object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AttorneyLoadingText : MonoBehaviour
{
    [SerializeField]
    Text LoadingText;

    [SerializeField]
    Animator anim;
    [SerializeField]
    GameObject phone;

    public GameObject navigation;

    public PhoneUIController phoneUIController;

    string originalText;

    public void LoadStart()
    {
        StartCoroutine("Load");
    }

    IEnumerator Load()
    {
        // For i below 9 a coin flip adds an extra step, so early percentages may jump by two; from
        // 9 on the steps are single, so i always reaches 10 and the phone is always shown.
        for(int i = 0; i <= 100; i++)
        {
            LoadingText.text = TranslationController.instance.GetTranslated(LoadingText.transform) + i.ToString() + "%";

            // Realtime waits keep the counter running even when time scale is zero.
            yield return new WaitForSecondsRealtime(0.025f);

            if (i == 10)
            {
                phone.SetActive(true);
            }
            else if(i < 9 && UnityEngine.Random.Range(0,2) == 0)
            {
                i++;
            }
        }

        LoadingText.text = TranslationController.instance.GetTranslated("Synced");
        yield return new WaitForSecondsRealtime(0.1f);
        anim.Play("Close");
        yield break;
    }

    public void OpenNav()
    {
        navigation.SetActive(true);
        if (!phoneUIController.SplashScreen.activeSelf)
        {
            phoneUIController.SplashScreen.SetActive(true);
        }
        this.gameObject.SetActive(false);
    }
}
