/*
 * Keeps a CharacterSheet that is built and filled when the scene starts, and lets UI callers
 * switch an info image between full and half opacity.
 */
using UnityEngine;
using UnityEngine.UI;

public class CaseSceneController : MonoBehaviour
{
    public CharacterSheet cSheet;

    public Image mouseInfoImage;
    // Start is called before the first frame update
    void Start()
    {
        cSheet = new CharacterSheet();
        cSheet.FillFromLocal();
    }

    public void MouseInfo(bool b)
    {
        // Only alpha changes: true gives 1 and false gives 0.5, and the image's RGB is kept.
        if (b)
        {
            mouseInfoImage.color = new Color(mouseInfoImage.color.r, mouseInfoImage.color.g, mouseInfoImage.color.b, 1f);
        }
        else
        {
            mouseInfoImage.color = new Color(mouseInfoImage.color.r, mouseInfoImage.color.g, mouseInfoImage.color.b, 0.5f);
        }
    }
}
