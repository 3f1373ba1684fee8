/*
 * A second cursor-following tooltip with its own static self, panel and text, so a hover can
 * choose which of the two panels appears.
 */
using TMPro;
using UnityEngine;

public class TooltipLeft : MonoBehaviour
{
    [SerializeField]
    private GameObject panel;
    [SerializeField]
    private RectTransform panelRect;
    [SerializeField]
    private TMP_Text text;
    public static TooltipLeft self;

    private void Awake()
    {
        // The last TooltipLeft to wake becomes the one the static calls use.
        self = this;

        if (panelRect == null)
        {
            panelRect = panel.GetComponent<RectTransform>();
        }

        HideTooltip();
    }

    /// <summary>
    /// Re-enables the text object in case it was switched off, sets the description, then shows the
    /// panel.
    /// </summary>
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
            panel.transform.position = Camera.main.ScreenToWorldPoint(newPos);
        }
    }
}
