/*
 * Static access to one tooltip. Awake stores this instance and Show or Hide act on it, so both
 * fail until an instance has run Awake, and the last instance to wake is the one used.
 */
using UnityEngine;

public class TooltipSystemSYVEZA : MonoBehaviour
{
    private static TooltipSystemSYVEZA current;

    public TooltipSYVEZA tooltip;

    public void Awake()
    {
        current = this;
    }

    public static void Show(string content, string cooldown, float xMultiplier , float yMultiplier , string header="")
    {
        current.tooltip.SetText(content, cooldown, xMultiplier, yMultiplier,header);
        current.tooltip.gameObject.SetActive(true);
    }
    public static void Hide()
    {
        current.tooltip.gameObject.SetActive(false);
    }
}
