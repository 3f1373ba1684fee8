using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The desktop's main navigation: the nav bar, its five buttons and the five screens they open.
/// Screens are numbered as in ActiveScreenType: 1 call, 2 mail, 3 case files, 4 profile,
/// 5 arguments, and 0 for no screen. ClickStates and OpenMainNav take their flags in the same
/// order. The buttons' underlines and the skip menu belong to PhoneUIController, and this class
/// uses them from there.
/// </summary>
public class NavUIController : MonoBehaviour
{
    public PhoneUIController phoneUIController;
    public CaseFilesController caseFilesController;

    public GameObject mainNav;

    public Button CallButton;
    public Button MailButton;
    public Button CaseFileButton;
    public Button ProfileButton;
    public Button ArgumentsButton;

    public GameObject CallScreen;
    public GameObject MailScreen;
    public GameObject CaseFilesScreen;
    public GameObject ProfileScreen;
    public GameObject ArgumentsScreen;

    /// <summary>
    /// The panel toggle of the call screen. CallPageUIController.EndCall closes it through
    /// CloseIfItsOpen.
    /// </summary>
    public PanelToggle callButtonToggle;

    public ActiveScreenType activeScreen;

    /// <summary>
    /// Shows the screen with this index and hides the other four; 0 hides them all. The current
    /// screen's underline stays extended, and the others are free to shrink again.
    /// </summary>
    public void SetCurrentScreen(int index)
    {
        activeScreen = (ActiveScreenType)index;

        GameObject[] screens = { CallScreen, MailScreen, CaseFilesScreen, ProfileScreen, ArgumentsScreen };
        NavLineTweens[] lines = { phoneUIController.callLine, phoneUIController.mailLine, phoneUIController.caseLine, phoneUIController.profileLine, phoneUIController.argLine };
        for (int i = 0; i < screens.Length; i++)
        {
            bool isCurrent = i + 1 == index;
            screens[i].SetActive(isCurrent);
            lines[i].SetShrinkLocked(isCurrent);
        }
    }

    /// <summary>
    /// Makes exactly the named nav buttons clickable.
    /// </summary>
    public void ClickStates(bool call, bool mail, bool caseFiles, bool profile, bool arguments)
    {
        CallButton.interactable = call;
        MailButton.interactable = mail;
        CaseFileButton.interactable = caseFiles;
        ProfileButton.interactable = profile;
        ArgumentsButton.interactable = arguments;
    }

    public void OpenMainNav(bool call, bool mail, bool caseFiles, bool profile, bool arguments)
    {
        mainNav.SetActive(true);
        ClickStates(call, mail, caseFiles, profile, arguments);
    }

    public void CloseMainNav()
    {
        mainNav.SetActive(false);
    }

    /// <summary>
    /// Closes the toggle's panel with its close animation when the panel is showing. Returns
    /// whether it did.
    /// </summary>
    public bool CloseIfItsOpen(PanelToggle toggle)
    {
        if (!toggle.anim.gameObject.activeSelf)
            return false;

        toggle.Toggle();
        return true;
    }

    /// <summary>
    /// Opens the case files as the case files button does. It also works while that button is not
    /// clickable.
    /// </summary>
    public void CaseClick()
    {
        caseFilesController.OpenCaseFile();
    }

    /// <summary>
    /// Clicks the skip menu's close button when the menu is showing, as PhoneUIController does
    /// before a call.
    /// </summary>
    public void CloseSkipMenuIfActive()
    {
        if (phoneUIController.skipMenu.activeSelf)
        {
            phoneUIController.skipMenuCloseButton.onClick.Invoke();
        }
    }
}
