/*
 * Shows this object's tooltip string on pointer enter, in the right or left panel depending on
 * isLeft. Both panels are hidden on exit, on start and when the object is disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TooltipOnHover : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
{
    [TextArea]
    [SerializeField]
    public string tooltip = "";
    public bool isLeft = false;

    public void Start()
    {
        Tooltip.HideTooltip();
        TooltipLeft.HideTooltip();
    }

    private void OnDisable()
    {
        // Hiding on disable keeps a tooltip from staying up after its object disappears under the
        // cursor.
        Tooltip.HideTooltip();
        TooltipLeft.HideTooltip();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!isLeft)
        {             
            Tooltip.ShowTooltip(tooltip);
        }
        else
        {
            TooltipLeft.ShowTooltip(tooltip);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Tooltip.HideTooltip();
        TooltipLeft.HideTooltip();
    }
}
