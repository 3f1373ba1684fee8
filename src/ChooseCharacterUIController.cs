/*
 * Highlights the chosen character button and resets the rest, reapplying the stored selection each
 * time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseCharacterUIController : MonoBehaviour
{
    public Color normalCharacterColor;
    public Color higlightedCharacterColor;

    public Button[] characterButtons;

    public int SelectedCharacter;

    private void OnEnable()
    {
        SetSelectedCharacter(SelectedCharacter);
    }

    /// <summary>
    /// An index outside the button array leaves every button in the normal color.
    /// </summary>
    public void SetSelectedCharacter(int i)
    {
        SelectedCharacter = i;

        for (int j = 0; j < characterButtons.Length; j++)
        {
            if (j == SelectedCharacter)
            {
                characterButtons[j].GetComponent<Image>().color = higlightedCharacterColor;
            }
            else
            {
                characterButtons[j].GetComponent<Image>().color = normalCharacterColor;
            }
        }
    }
}
