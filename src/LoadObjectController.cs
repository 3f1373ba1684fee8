using Pixelplacement;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One entry of the Load page: a copy of the saves made after a finished case. LoadController
/// fills the fields; clicking the entry asks RestorePopupController whether to restore the copy.
/// </summary>
public class LoadObjectController : MonoBehaviour
{
    public Text headerText;
    public Text contentText;
    public Button button;
    public CanvasGroup canvasGroup;

    public string folderPath;
    public int caseIndex;
    public string Header;
    public string Content;
    public string whichCase;
    public string caseTitle;
    public string clientName;

    void Start()
    {
        headerText.text = Header;
        contentText.text = Content;
        button.onClick.AddListener(() => RestorePopupController.instance.InitialisePopup(whichCase, caseTitle, clientName, caseIndex));
    }

    /// <summary>
    /// Fades the entry out, then removes it from the list.
    /// </summary>
    public void Fade()
    {
        button.interactable = false;
        Tween.Value(1f, 0f, (a) => canvasGroup.alpha = a, 0.25f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () => Destroy(gameObject));
    }
}
