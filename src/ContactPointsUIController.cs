/*
 * Enables the ready button only while a contact toggle is on, and reports that toggle's index to
 * the install controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContactPointsUIController : MonoBehaviour
{
    public UIInstallController installController;
    public Toggle[] contactToggles;
    public Button readyButton;

    private void OnEnable()
    {
        CheckIsReady();
    }

    /// <summary>
    /// Only the first toggle that is on counts; with none on, SetContactChoice is not called and
    /// the button is disabled.
    /// </summary>
    public void CheckIsReady()
    {
        bool isReady = false;
        int idx = 0;
        foreach (Toggle tog in contactToggles)
        {
            if (tog.isOn)
            {
                isReady = true;
                installController.SetContactChoice(idx);
                break;
            }
            idx++;
        }

        if (isReady)
        {
            readyButton.interactable = true;
        }
        else
        {
            readyButton.interactable = false;
        }
    }
}
