/*
 * Runs the end-of-demo screen. Init resets the buttons and text, fades the background to opaque
 * black, then fades the text in, and only after that shows the two buttons. One button opens a
 * store page; the other deletes the app config directory and loads the first scene.
 */
using ELVAVAN;
using Pixelplacement;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndOfDemoController : MonoBehaviour
{
    public Image bgImage;
    public Text endOfDemoText;
    public Button wlButton;
    public Button quitGameButton;

    public void Init()
    {
        wlButton.gameObject.SetActive(false);
        quitGameButton.gameObject.SetActive(false);
        endOfDemoText.color = new Color(0, 0, 0, 0);

        // Listeners are cleared first so that calling Init again does not stack duplicate click
        // handlers.
        wlButton.onClick.RemoveAllListeners();
        quitGameButton.onClick.RemoveAllListeners();
        
        wlButton.onClick.AddListener(() =>
        {
            Application.OpenURL("https://store.steampowered.com/app/1291210/Justiceexe/");
        });

        quitGameButton.onClick.AddListener(() =>
        {
            if (IOHelper.DirectoryExists(Globals.appConfigPath, false))
            {
                IOHelper.DeleteAll(Globals.appConfigPath, true);
            }
            
            SceneManager.LoadScene(0);
        });
        
        // The fades are chained through completion callbacks: 0.5 s for the background, then 1.5 s
        // for the text to go from transparent to white. The buttons therefore appear about 2 s
        // after Init.
        Tween.Color(bgImage, new Color(0, 0, 0, 0), new Color(0, 0, 0, 1), 0.5f, 0, Tween.EaseLinear, Tween.LoopType.None, null, () =>
        {
            Tween.Color(endOfDemoText, new Color(1, 1, 1, 1), 1.5f, 0, Tween.EaseLinear, Tween.LoopType.None, null, () =>
            {
                wlButton.gameObject.SetActive(true);
                quitGameButton.gameObject.SetActive(true);
            });
        });
    }
}
