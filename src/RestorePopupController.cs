/*
 * Shows a confirmation popup that, when confirmed, resets the app's saved data to the start of a
 * chosen case and then hands control back to LoadController. InitialisePopup hides the content,
 * activates the panel and fills the localized text. It then runs a two-stage anchor and size tween
 * on the panel, and only after that reveals and fades in the text and buttons. It also rebinds the
 * Yes button so a confirm wipes Globals.appConfigPath, copies in the case's snapshot folder and
 * closes the popup. Closing plays the same steps in reverse.
 */
using ELVAVAN;
using Pixelplacement;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RestorePopupController : MonoBehaviour
{
    /// <summary>
    /// Static reference assigned in Awake, so it points at the most recently awakened instance.
    /// </summary>
    public static RestorePopupController instance;

    [SerializeField]
    public Image maskImage;

    [SerializeField]
    public Text titleText, contentText;

    [SerializeField]
    public Image buttonNoBorder, buttonNoBorder2, buttonYesBorder, buttonYesBorder2;

    [SerializeField]
    public Button buttonNo, buttonYes;

    [SerializeField]
    public Text buttonNoText, buttonYesText;

    [TextArea(2, 10)]
    public string titleEN, titleCH;

    [TextArea(2, 10)]
    public string contentEN, contentCH;

    public UnityAction RestoreAction;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Opens the popup for one case. whichCase, clientName and caseTitle fill the body's
    /// placeholders in that order, and caseIndex picks the folder the Yes button restores from.
    /// </summary>
    public void InitialisePopup(string whichCase, string caseTitle, string clientName, int caseIndex)
    {
        // Content stays hidden while the panel grows and appears only in the PanelOpening
        // callback, once the final key is reached.
        ContentState(false);
        maskImage.transform.parent.gameObject.SetActive(true);


        // No replacers are passed here, so the chosen title must contain no %...% token; otherwise
        // the lookup into the empty array throws.
        titleText.text = GetTranslatedTitle("ARE YOU SURE?");
        // Replacers are used by position, not by name: the first token found gets whichCase, the
        // second clientName and the third caseTitle. A translated text must therefore list its
        // tokens in that order.
        contentText.text = GetTranslatedContent("If you click restore, game will start from the beginning of %case_count% in which you will get a fresh start with your client %client_name% in the case  called %case_title%.", whichCase, clientName, caseTitle);

        // The panel moves from the first anchor/size key to the second in 0.2 s, then to the third
        // in 0.3 s; ClosePopup plays the same keys backwards.
        PanelOpening(maskImage.transform.parent.GetComponent<RectTransform>(), new Vector2(-28.1f, 79), new Vector2(40.7f, 69.6f), new Vector2(38.2f, -33.9f), new Vector2(-1040.1f, -1115), new Vector2(-368.64f, -1096.1f), new Vector2(-368.64f, -889.04f), () =>
        {
            ContentState(true);
            FadeInContent();
        }, 0.2f, 0.3f, Tween.EaseLinear, Tween.EaseIn);




        // Values other than 1, 2 or 3 leave the Yes button's current listeners in place.
        // RemoveAllListeners clears code-added listeners, so reopening the popup does not stack
        // handlers.
        if (caseIndex == 1)
        {
            buttonYes.onClick.RemoveAllListeners();
            buttonYes.onClick.AddListener(() =>
            {
                // The live folder is cleared before copying, so files absent from the snapshot do
                // not survive. The snapshot is a sibling path made by appending a suffix.
                IOHelper.DeleteAll(Globals.appConfigPath, false);
                CopyFilesRecursively(Globals.appConfigPath + "-Rosie", Globals.appConfigPath);
                // The load page stops taking clicks while the popup closes;
                // RevertButtonAndContinue runs only after the close animation ends.
                LoadController.instance.loadPageCanvasGroup.blocksRaycasts = false;
                ClosePopup(() =>
                {
                    LoadController.instance.RevertButtonAndContinue();
                });
            });
        }
        else if (caseIndex == 2)
        {
            // Same sequence as case 1, restoring from a different suffix folder.
            buttonYes.onClick.RemoveAllListeners();
            buttonYes.onClick.AddListener(() =>
            {
                IOHelper.DeleteAll(Globals.appConfigPath, false);
                CopyFilesRecursively(Globals.appConfigPath + "-Ruby", Globals.appConfigPath);
                LoadController.instance.loadPageCanvasGroup.blocksRaycasts = false;
                ClosePopup(() =>
                {
                    LoadController.instance.RevertButtonAndContinue();
                });
            });
        }
        else if (caseIndex == 3)
        {
            buttonYes.onClick.RemoveAllListeners();
            buttonYes.onClick.AddListener(() =>
            {
                IOHelper.DeleteAll(Globals.appConfigPath, false);
                CopyFilesRecursively(Globals.appConfigPath + "-Satet", Globals.appConfigPath);
                LoadController.instance.loadPageCanvasGroup.blocksRaycasts = false;
                ClosePopup(() =>
                {
                    LoadController.instance.RevertButtonAndContinue();
                });
            });
        }
    }

    /// <summary>
    /// Mirrors every subdirectory and file of sourcePath into targetPath, overwriting existing
    /// files. Directories are created first so each file's destination folder exists; a missing
    /// sourcePath makes the Directory calls throw.
    /// </summary>
    public void CopyFilesRecursively(string sourcePath, string targetPath)
    {
        //Now Create all of the directories
        foreach (string dirPath in Directory.GetDirectories(sourcePath, "*", SearchOption.AllDirectories))
        {
            // Maps by string replacement, e.g. with sourcePath X-Ruby and targetPath X,
            // X-Ruby/saves becomes X/saves.
            Directory.CreateDirectory(dirPath.Replace(sourcePath, targetPath));
        }

        //Copy all the files & Replaces any files with the same name
        foreach (string newPath in Directory.GetFiles(sourcePath, "*.*", SearchOption.AllDirectories))
        {
            File.Copy(newPath, newPath.Replace(sourcePath, targetPath), true);
        }
    }

    /// <summary>
    /// Picks titleEN for English, and titleCH for Chinese unless it is blank, in which case
    /// titleEN. Any other language uses s. Each %...% token is then replaced in turn by the next
    /// replacer.
    /// </summary>
    public string GetTranslatedTitle(string s, params string[] replacers)
    {
        string t = string.Empty;
        if (TranslationController.selectedLanguage == Language.en)
        {
            t = titleEN;
        }
        else if (TranslationController.selectedLanguage == Language.ch)
        {
            if (titleCH.Trim() != string.Empty)
            {
                t = titleCH;
            }
            else
            {
                t = titleEN;
            }
        }
        else
        {
            t = s;
        }

        // The lazy match runs from one % to the next, so %a% and %b% are found separately rather
        // than as one span.
        MatchCollection matches = new Regex("%.*?\\%").Matches(t);

        int count = 0;
        foreach (Match m in matches)
        {
            // Needs at least as many replacers as tokens. Replace swaps every copy of the token,
            // so a repeated token is already gone by its own turn, yet it still uses up a replacer
            // slot.
            t = t.Replace(m.ToString(), replacers[count]);
            count++;
        }

        return t;
    }

    /// <summary>
    /// Runs RestoreAction, which must be assigned first because Invoke is called without a null
    /// check.
    /// </summary>
    public void Restore()
    {
        RestoreAction.Invoke();
    }

    /// <summary>
    /// Same language choice and token replacement as GetTranslatedTitle, applied to contentEN and
    /// contentCH.
    /// </summary>
    public string GetTranslatedContent(string s, params string[] replacers)
    {
        string t = string.Empty;
        if (TranslationController.selectedLanguage == Language.en)
        {
            t = contentEN;
        }
        else if (TranslationController.selectedLanguage == Language.ch)
        {
            if (contentCH.Trim() != string.Empty)
            {
                t = contentCH;
            }
            else
            {
                t = contentEN;
            }
        }
        else
        {
            t = s;
        }

        MatchCollection matches = new Regex("%.*?\\%").Matches(t);

        int count = 0;
        foreach (Match m in matches)
        {
            t = t.Replace(m.ToString(), replacers[count]);
            count++;
        }

        return t;
    }

    /// <summary>
    /// Content fades out over 0.2 s. The background fade and the reversed panel tween then start
    /// together, both lasting 0.5 s, and finally the panel and backgroundFade are deactivated.
    /// </summary>
    public void ClosePopup()
    {
        FadeOutContent(() =>
        {
            Tween.Color(LoadController.instance.backgroundFade, new Color(0, 0, 0, 0), 0.5f, 0, Tween.EaseLinear);
            PanelOpening(maskImage.transform.parent.GetComponent<RectTransform>(), new Vector2(38.2f, -33.9f), new Vector2(40.7f, 69.6f), new Vector2(-28.1f, 79), new Vector2(-368.64f, -889.04f), new Vector2(-368.64f, -1096.1f), new Vector2(-1040.1f, -1115), () =>
            {
                ContentState(false);
                maskImage.transform.parent.gameObject.SetActive(false);
                LoadController.instance.backgroundFade.gameObject.SetActive(false);
            }, 0.2f, 0.3f, Tween.EaseLinear, Tween.EaseIn);
        });
    }

    /// <summary>
    /// Same sequence as ClosePopup(), then calls onClosePopupEnd once everything is hidden; it must
    /// be non-null because it is invoked unchecked.
    /// </summary>
    public void ClosePopup(UnityAction onClosePopupEnd)
    {
        FadeOutContent(() =>
        {
            Tween.Color(LoadController.instance.backgroundFade, new Color(0, 0, 0, 0), 0.5f, 0, Tween.EaseLinear);
            PanelOpening(maskImage.transform.parent.GetComponent<RectTransform>(), new Vector2(38.2f, -33.9f), new Vector2(40.7f, 69.6f), new Vector2(-28.1f, 79), new Vector2(-368.64f, -889.04f), new Vector2(-368.64f, -1096.1f), new Vector2(-1040.1f, -1115), () =>
            {
                ContentState(false);
                maskImage.transform.parent.gameObject.SetActive(false);
                LoadController.instance.backgroundFade.gameObject.SetActive(false);
                onClosePopupEnd.Invoke();
            }, 0.2f, 0.3f, Tween.EaseLinear, Tween.EaseIn);
        });
    }

    /// <summary>
    /// The buttons are toggled through the parents of their border images.
    /// </summary>
    void ContentState(bool b)
    {
        titleText.gameObject.SetActive(b);
        contentText.gameObject.SetActive(b);
        buttonNoBorder.transform.parent.gameObject.SetActive(b);
        buttonYesBorder.transform.parent.gameObject.SetActive(b);
    }

    /// <summary>
    /// Tweens text, borders and labels to full alpha over 0.2 s while keeping each colour's RGB.
    /// The Yes parts reuse the No button's colours, so both buttons end up matching No.
    /// </summary>
    public void FadeInContent()
    {

        var titleTextColor = titleText.color;
        titleTextColor.a = 1;
        var contentTextColor = contentText.color;
        contentTextColor.a = 1;
        var borderColor = buttonNoBorder.color;
        borderColor.a = 1;
        var borderColor2 = buttonNoBorder2.color;
        borderColor2.a = 1;
        var buttonTextColor = buttonNoText.color;
        buttonTextColor.a = 1;

        Tween.Color(titleText, titleTextColor, 0.2f, 0, Tween.EaseLinear);
        Tween.Color(contentText, contentTextColor, 0.2f, 0, Tween.EaseLinear);
        Tween.Color(buttonNoBorder, borderColor, 0.2f, 0, Tween.EaseLinear);
        Tween.Color(buttonYesBorder, borderColor, 0.2f, 0, Tween.EaseLinear);
        Tween.Color(buttonNoBorder2, borderColor2, 0.2f, 0, Tween.EaseLinear);
        Tween.Color(buttonYesBorder2, borderColor2, 0.2f, 0, Tween.EaseLinear);
        Tween.Color(buttonNoText, buttonTextColor, 0.2f, 0, Tween.EaseLinear);
        // Hover comes back only when the last tween finishes, and ForceUnHover resets both buttons
        // to their unhovered look.
        Tween.Color(buttonYesText, buttonTextColor, 0.2f, 0, Tween.EaseLinear, Tween.LoopType.None, null, () =>
        {
            buttonNo.GetComponent<HoverTween>().hoverEnabled = true;
            buttonYes.GetComponent<HoverTween>().hoverEnabled = true;
            buttonNo.GetComponent<HoverTween>().ForceUnHover();
            buttonYes.GetComponent<HoverTween>().ForceUnHover();
        });
    }

    /// <summary>
    /// Disables hover, tweens the same elements to zero alpha over 0.2 s, and calls
    /// onFadeOutFinished when the final tween completes.
    /// </summary>
    public void FadeOutContent(UnityAction onFadeOutFinished)
    {
        buttonNo.GetComponent<HoverTween>().hoverEnabled = false;
        buttonYes.GetComponent<HoverTween>().hoverEnabled = false;
        var titleTextColor = titleText.color;
        titleTextColor.a = 0;
        var contentTextColor = contentText.color;
        contentTextColor.a = 0;
        var borderColor = buttonNoBorder.color;
        borderColor.a = 0;
        var borderColor2 = buttonNoBorder2.color;
        borderColor2.a = 0;
        var buttonTextColor = buttonNoText.color;
        buttonTextColor.a = 0;

        Tween.Color(titleText, titleTextColor, 0.2f, 0, Tween.EaseLinear, Tween.LoopType.None, null, null);
        Tween.Color(contentText, contentTextColor, 0.2f, 0, Tween.EaseLinear, Tween.LoopType.None, null, null);
        Tween.Color(buttonNoBorder, borderColor, 0.2f, 0, Tween.EaseLinear, Tween.LoopType.None, null, null);
        Tween.Color(buttonYesBorder, borderColor, 0.2f, 0, Tween.EaseLinear, Tween.LoopType.None, null, null);
        Tween.Color(buttonNoBorder2, borderColor2, 0.2f, 0, Tween.EaseLinear, Tween.LoopType.None, null, null);
        Tween.Color(buttonYesBorder2, borderColor2, 0.2f, 0, Tween.EaseLinear, Tween.LoopType.None, null, null);
        Tween.Color(buttonNoText, buttonTextColor, 0.2f, 0, Tween.EaseLinear, Tween.LoopType.None, null, null);
        Tween.Color(buttonYesText, buttonTextColor, 0.2f, 0, Tween.EaseLinear, Tween.LoopType.None, null, () =>
        {
            onFadeOutFinished.Invoke();
        });
    }

    /// <summary>
    /// Chains two AnchorSizeTween calls, first key to second and then second to third, each with
    /// its own duration and curve, then calls onFinishedAction. With 0.2 and 0.3 the whole move
    /// takes 0.5 s.
    /// </summary>
    void PanelOpening(RectTransform rect, Vector2 firstKeyAnchor, Vector2 secondKeyAnchor, Vector2 thirdKeyAnchor, Vector2 firstKeySize, Vector2 secondKeySize, Vector2 thirdKeySize, UnityAction onFinishedAction, float firstDuration, float secondDuration, AnimationCurve firstAnimCurve, AnimationCurve secondAnimCurve)
    {
        AnchorSizeTween(rect, firstKeyAnchor, secondKeyAnchor, firstKeySize, secondKeySize, () =>
        {
            AnchorSizeTween(rect, secondKeyAnchor, thirdKeyAnchor, secondKeySize, thirdKeySize, () =>
            {
                if (onFinishedAction != null)
                {
                    onFinishedAction.Invoke();
                }
            }, secondDuration, secondAnimCurve);
        }, firstDuration, firstAnimCurve);
    }

    void AnchorSizeTween(RectTransform rect, Vector2 firstKeyAnchor, Vector2 secondKeyAnchor, Vector2 firstKeySize, Vector2 secondKeySize, UnityAction onFinishedAction, float duration, AnimationCurve firstAnimCurve)
    {
        Tween.AnchoredPosition(rect, firstKeyAnchor, secondKeyAnchor, duration, 0, firstAnimCurve, Tween.LoopType.None, null, null);
        // Position and size tweens share duration and curve, so only the size tween's completion
        // triggers the callback.
        Tween.Size(rect, firstKeySize, secondKeySize, duration, 0, firstAnimCurve, Tween.LoopType.None, null, () =>
        {
            if(onFinishedAction != null)
            {
                onFinishedAction.Invoke();
            }
        });
    }
}
