/*
 * Shows the player's first name in the header and opens or closes the profile panel, advancing the
 * tutorial at two steps.
 */
using UnityEngine;
using TMPro;

public class HeaderUIController : MonoBehaviour
{
    public TutorialController tController;
    public TMP_Text ProfileText;
    public GameObject ProfileBG;
    public GameObject ProfilePanel;
    private bool isProfileOpen;

    private void OnEnable()
    {
        CharacterSheet s = new CharacterSheet();
        s.FillFromLocal();
        ProfileText.text = s.CharacterFirstName;

        isProfileOpen = false;
    }

    public void ProfileButton()
    {
        // Opening the profile at step 17 moves to step 18, and closing it at step 19 moves to step
        // 20.
        if (!isProfileOpen && tController.CurrentTutorialStep == 17)
            tController.Step18();

        if (isProfileOpen && tController.CurrentTutorialStep == 19)
            tController.Step20();

        // The backdrop and the panel are switched together before the flag flips, so both always
        // match isProfileOpen.
        ProfileBG.SetActive(!isProfileOpen);
        ProfilePanel.SetActive(!isProfileOpen);
        isProfileOpen = !isProfileOpen;
    }
}
