/*
 * Shows the player's four stats with two decimals whenever the profile panel is enabled. At
 * tutorial step 18 it locks the details button and advances the tutorial to step 20 after a Wait
 * of 45.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using ELVAVAN;

public class ProfilePanelUIController : MonoBehaviourWait
{
    public TutorialController tController;

    private CharacterSheet cSheet;

    public TMP_Text PerceptionValText;
    public TMP_Text CharismaValText;
    public TMP_Text IntelligemceValText;
    public TMP_Text EnduranceValText;

    public Button ProfileDetailsButton;

    private void OnEnable()
    {
        cSheet = new CharacterSheet();
        cSheet.FillFromLocal();
        PerceptionValText.text = cSheet.Perception.ToString("F2");
        CharismaValText.text = cSheet.Charisma.ToString("F2");
        IntelligemceValText.text = cSheet.Intelligence.ToString("F2");
        // The endurance label displays the Vigor value.
        EnduranceValText.text = cSheet.Vigor.ToString("F2");

        if (tController.CurrentTutorialStep == 18)
        {
            ProfileDetailsButton.interactable = false;
            Wait(45, () =>
             {
                 tController.Step20();
             });
        }
        else
        {
            ProfileDetailsButton.interactable = true;
        }
    }
}
