/*
 * Lets the number keys 1 to 8 click this object's Button. Each frame, if the key matching
 * ShortCutIndex was pressed, it invokes the click listeners and plays the hover effect on the
 * first HoverTween found under the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonShortcut : MonoBehaviour
{
    public Button btn;
    public int ShortCutIndex;
    void Awake()
    {
        // Replaces any Button assigned in the inspector with the Button on this same object.
        btn = GetComponent<Button>();
    }

    // Update is called once per frame
    void Update()
    {
        if ((ShortCutIndex == 1 && Input.GetKeyDown(KeyCode.Alpha1)) || (ShortCutIndex == 2 && Input.GetKeyDown(KeyCode.Alpha2)) 
            || (ShortCutIndex == 3 && Input.GetKeyDown(KeyCode.Alpha3)) || (ShortCutIndex == 4 && Input.GetKeyDown(KeyCode.Alpha4))
            || (ShortCutIndex == 5 && Input.GetKeyDown(KeyCode.Alpha5)) || (ShortCutIndex == 6 && Input.GetKeyDown(KeyCode.Alpha6)) 
            || (ShortCutIndex == 7 && Input.GetKeyDown(KeyCode.Alpha7)) || (ShortCutIndex == 8 && Input.GetKeyDown(KeyCode.Alpha8))){
            btn.onClick.Invoke();
            // GetComponentsInChildren also searches the button's own object, and at least one
            // HoverTween must exist for index 0.
            btn.GetComponentsInChildren<HoverTween>()[0].Hover();
        }
    }
}
