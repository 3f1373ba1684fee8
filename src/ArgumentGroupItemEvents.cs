/*
 * Passes pointer enter and exit events on to two UnityEvents set in the inspector, so hover
 * reactions can be wired up without code.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ArgumentGroupItemEvents : EventTrigger
{
    public UnityEngine.Events.UnityEvent OnPointerEnterEvent;
    public UnityEngine.Events.UnityEvent OnPointerExitEvent;

    public override void OnPointerEnter(PointerEventData data)
    {
        OnPointerEnterEvent.Invoke();
    }
 
    public override void OnPointerExit(PointerEventData eventData)
    {
        OnPointerExitEvent.Invoke();
    }
}
