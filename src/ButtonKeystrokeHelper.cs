/*
 * Lets a keyboard shortcut of one to three keys click the Button on this object, or invoke the
 * Function event when the object has no Button. Start counts the configured keys once, and Update
 * uses that count each frame to pick which check to run. In every check the first key must go down
 * this frame while any other keys are held, and a non-interactable Button blocks the shortcut.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ButtonKeystrokeHelper : MonoBehaviour
{
    #region FIRST
    public KeyCode shortCutKey;
    #endregion
    #region SECOND
    public KeyCode shortCutKey2;
    #endregion
    #region THIRD
    public KeyCode shortCutKey3;
    #endregion
    [Tooltip("Calls function if there's no button")]public UnityEvent Function;
    Button b;

    int keyCount;
    // Start is called before the first frame update
    void Start()
    {
        // The first key always counts, and the second and third count only when set to something
        // other than None, so keyCount ends up between 1 and 3.
        keyCount = 1;

        if (shortCutKey2 != KeyCode.None)
            keyCount+=1;
        if (shortCutKey3 != KeyCode.None)
            keyCount += 1;

        b = GetComponent<Button>();
    }

    // Update is called once per frame
    void Update()
    {
        if (keyCount == 1)
        {
            if (Input.GetKeyDown(shortCutKey) && ButtonState())
            {
                if (b != null)
                    b.onClick.Invoke();
                else
                    Function.Invoke();
            }
        }
        else if(keyCount == 2)
        {
            bool k1 = Input.GetKeyDown(shortCutKey);
            // The extra keys use GetKey rather than GetKeyDown, so they act as held modifiers:
            // holding shortCutKey2 and then pressing shortCutKey fires once, on the frame
            // shortCutKey goes down.
            bool k2 = Input.GetKey(shortCutKey2);
            bool special = ButtonState();

            if (k1 && k2 && special)
            {
                if (b!=null)
                    b.onClick.Invoke();
                else
                    Function.Invoke();
            }
        }
        else if(keyCount == 3)
        {
            if (Input.GetKeyDown(shortCutKey) && Input.GetKey(shortCutKey2) && Input.GetKey(shortCutKey3) && ButtonState())
            {
                if (b != null)
                    b.onClick.Invoke();
                else
                    Function.Invoke();
            }

        }
    }


    /// <summary>
    /// Returns true when there is no Button, so the Function fallback can run. Otherwise it reports
    /// whether the Button is interactable.
    /// </summary>
    bool ButtonState()
    {
        if (b!=null)
        {
            if (b.interactable)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return true;
    }
}
