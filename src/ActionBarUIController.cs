/*
 * Exposes one inspector-assigned action bar button and has no behaviour of its own.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ActionBarUIController : MonoBehaviour
{
    public Button LeaveCallButton;
}
