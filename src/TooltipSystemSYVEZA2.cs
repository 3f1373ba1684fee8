using UnityEngine;

/// <summary>
/// Same pattern with its own static instance, independent of TooltipSystemSYVEZA. It takes no
/// cooldown argument.
/// </summary>
public class TooltipSystemSYVEZA2 : MonoBehaviour
{
    private static TooltipSystemSYVEZA2 current;

    public TooltipSYVEZA2 tooltip;

    public void Awake()
    {
        current = this;
    }

    public static void Show(string content,  float xMultiplier, float yMultiplier, string header = "")
    {
        current.tooltip.SetText(content, xMultiplier, yMultiplier, header);
        current.tooltip.gameObject.SetActive(true);
    }
    public static void Hide()
    {
        current.tooltip.gameObject.SetActive(false);
    }
}
