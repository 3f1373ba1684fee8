/*
 * Invokes the OnMouseExit UnityEvent whenever the UI event system reports the pointer leaving this
 * object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class OnMouseExitEvent : MonoBehaviour, IPointerExitHandler
{
    public UnityEvent OnMouseExit;

    public void OnPointerExit(PointerEventData eventData)
    {
        OnMouseExit.Invoke();
    }
}
