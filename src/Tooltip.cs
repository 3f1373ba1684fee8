/*
 * Shows a text panel that follows the mouse, reached through a static self set in Awake. Callers
 * use the static ShowTooltip and HideTooltip, which need Awake to have run first.
 */
using TMPro;
using UnityEngine;

public class Tooltip : MonoBehaviour
{
    [SerializeField]
    private GameObject panel;
    [SerializeField]
    private RectTransform panelRect;
    [SerializeField]
    private TMP_Text text;
    [SerializeField]
    private float horizontalPadding = 50f;
    [SerializeField]
    private float verticalPadding = 10f;
    public static Tooltip self;

    private void Awake()
    {
        self = this;

        if(panelRect == null)
        {
            panelRect = panel.GetComponent<RectTransform>();
        }

        // The panel starts hidden until ShowTooltip is called.
        HideTooltip();
    }

    public static void ShowTooltip(string description)
    {
        self.text.gameObject.SetActive(true);
        self.text.text = description;
        self.panel.SetActive(true);
    }

    public static void HideTooltip()
    {
        if (self.panel.activeSelf)
            self.panel.SetActive(false);
    }

    private void Update()
    {
        if (panel.activeSelf == true)
        {
            Vector3 newPos = Input.mousePosition;
            newPos.z = 100f; //distance of the panel to the camera
            // Each frame while the panel is visible, the mouse's screen point is converted to a
            // world point 100 units in front of the main camera.
            panel.transform.position = Camera.main.ScreenToWorldPoint(newPos);
        }
    }
}
