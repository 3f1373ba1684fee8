/*
 * Enables the login button, with its hover effect, once the name field holds at least two
 * characters.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileUIController : MonoBehaviour
{
    public Button LoginButton;
    public HoverTween userNameHover;

    public void CheckLoginAvailability(InputField inputField)
    {
        if (inputField.text.Length >= 2)
        {
            LoginButton.interactable = true;
            userNameHover.Hover();
        }
        else
        {
            LoginButton.interactable = false;
            userNameHover.UnHover();
        }
    }
}
