/*
 * Fills one mail view: the sender's avatar, a generated sender address, and a subject and body
 * with placeholders resolved by DialogueFormatHelper.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MailObjectUIController : MonoBehaviour
{
    public TutorialController tutorialController;

    public Image SenderAvatar;
    public Text fromText;
    public Text subjectText;
    public Text contentText;
    public Text arrivedDateText;

    /// <summary>
    /// This overload also sets the arrival date text.
    /// </summary>
    public void AssignMailValues(string bigTitleText,
                                 Sprite senderAvatar,
                                 string senderCharacterName,
                                 int senderType,
                                 string characterName,
                                 string content,
                                 string arrivedAt)
    {

        SenderAvatar.sprite = senderAvatar;
        fromText.text = CreateMailAddress(senderCharacterName, senderType);
        subjectText.text = DialogueFormatHelper.FormatDialogueText(bigTitleText);
        contentText.text = DialogueFormatHelper.FormatDialogueText(content);
        arrivedDateText.text = arrivedAt;
    }

    /// <summary>
    /// This overload leaves arrivedDateText unchanged.
    /// </summary>
    public void AssignMailValues(string bigTitleText,
                             Sprite senderAvatar,
                             string senderCharacterName,
                             int senderType,
                             string characterName,
                             string content,
                             bool isTutorial)
    {
        SenderAvatar.sprite = senderAvatar;
        fromText.text = CreateMailAddress(senderCharacterName, senderType);
        subjectText.text = DialogueFormatHelper.FormatDialogueText(bigTitleText);
        contentText.text = DialogueFormatHelper.FormatDialogueText(content);
    }

    /// <summary>
    /// Builds an address from the sender's name: spaces become underscores and the whole name is
    /// lower-cased. Types 0 to 2 append a fixed domain, and any other type returns the bare name.
    /// For example, "Case Worker" with type 1 gives "case_worker" followed by the type 1 domain.
    /// </summary>
    private string CreateMailAddress(string text, int mailType)
    {
        string result = text.Replace(' ', '_');
        result = result.ToLower();
        switch (mailType)
        {
            case 0:
                result += "@lumen.ai";
                break;
            case 1:
                result += "@bmail.com";
                break;
            case 2:
                result += "@attorney.os";
                break;
            default:
                break;
        }

        return result;
    }
}
