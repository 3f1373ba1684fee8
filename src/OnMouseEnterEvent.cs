/*
 * Passes each pointer-enter event from the UI event system to the PointerEnterEvent configured in
 * the inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class OnMouseEnterEvent : MonoBehaviour, IPointerEnterHandler
{
    public UnityEvent PointerEnterEvent;
    public void OnPointerEnter(PointerEventData eventData)
    {
        PointerEnterEvent.Invoke();
    }
}
