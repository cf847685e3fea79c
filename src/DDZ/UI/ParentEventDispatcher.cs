/*
 * Forwards pointer click, press, release and drag events that land on this object up to its
 * ancestors, so a child that catches raycasts does not swallow input meant for a parent. Each
 * interface method passes the event data and its matching ExecuteEvents function to one generic
 * helper, which picks the handler type T.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace DDZ.UI
{
    /// <summary>
    /// Put on a role's area so that the clicks and drags it takes reach the handlers above it;
    /// disabled, it passes nothing on.
    /// </summary>
    public class ParentEventDispatcher : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public void OnPointerClick(PointerEventData eventData) { PassToParent(eventData, ExecuteEvents.pointerClickHandler); }
        public void OnPointerDown(PointerEventData eventData) { PassToParent(eventData, ExecuteEvents.pointerDownHandler); }
        public void OnPointerUp(PointerEventData eventData) { PassToParent(eventData, ExecuteEvents.pointerUpHandler); }
        public void OnBeginDrag(PointerEventData eventData) { PassToParent(eventData, ExecuteEvents.beginDragHandler); }
        public void OnDrag(PointerEventData eventData) { PassToParent(eventData, ExecuteEvents.dragHandler); }
        public void OnEndDrag(PointerEventData eventData) { PassToParent(eventData, ExecuteEvents.endDragHandler); }

        private void PassToParent<T>(PointerEventData eventData, ExecuteEvents.EventFunction<T> handler) where T : IEventSystemHandler
        {
            // On a root object there is no parent, so the event is dropped here. Otherwise
            // ExecuteHierarchy starts at the parent itself and climbs, stopping at the first
            // object that handles T.
            if (transform.parent != null)
                ExecuteEvents.ExecuteHierarchy(transform.parent.gameObject, eventData, handler);
        }
    }
}
