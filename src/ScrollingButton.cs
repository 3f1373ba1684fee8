/*
 * Passes drag and scroll events received by this object on to the ScrollRect two parents up, so
 * dragging over it still moves the scroll view.
 */
using UnityEngine;
using UnityEngine.EventSystems; // Required when using Event data.
using UnityEngine.UI;
public class ScrollingButton : MonoBehaviour, IBeginDragHandler,
IEventSystemHandler, IDragHandler, IEndDragHandler, IScrollHandler
{
    public ScrollRect currentScrollRect;
    /// <summary>
    /// Set when a drag begins, so drag events are forwarded only after the ScrollRect has received
    /// its begin-drag event.
    /// </summary>
    bool passingEvent =  false;
    void Start()
    {
        // This expects the ScrollRect to sit exactly on the grandparent. If it is not there, the
        // field ends up empty and every handler below fails when it reads gameObject.
        currentScrollRect = transform.parent.parent.GetComponent<ScrollRect>();
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        ExecuteEvents.Execute(currentScrollRect.gameObject,
                              eventData, ExecuteEvents.beginDragHandler);
        passingEvent = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (passingEvent)
        {
            ExecuteEvents.Execute(currentScrollRect.gameObject,
                              eventData, ExecuteEvents.dragHandler);
        }

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        ExecuteEvents.Execute(currentScrollRect.gameObject,
                              eventData, ExecuteEvents.endDragHandler);
    }

    public void OnScroll(PointerEventData eventData)
    {
        ExecuteEvents.Execute(currentScrollRect.gameObject,
                              eventData, ExecuteEvents.scrollHandler);
    }
}
