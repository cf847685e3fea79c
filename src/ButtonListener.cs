/*
 * Forwards Unity pointer down, up, exit and click events to public Action fields. Each handler
 * passes its event data to the matching field and does nothing when that field is unset.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerClickHandler
{
    /// <summary>
    /// Assigning a field with = replaces any earlier subscriber, while += adds one, so several
    /// listeners can share one button.
    /// </summary>
    public Action<PointerEventData> OnPointDown;
    public Action<PointerEventData> OnPointUp;
    public Action<PointerEventData> OnPointExit;
    public Action<PointerEventData> OnPointClick;

    public void OnPointerDown(PointerEventData eventData)
    {
        OnPointDown?.Invoke(eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        OnPointUp?.Invoke(eventData);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        OnPointExit?.Invoke(eventData);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnPointClick?.Invoke(eventData);
    }
}
