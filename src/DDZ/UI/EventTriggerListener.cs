/*
 * Forwards the EventSystem's pointer and drag callbacks on a GameObject to delegates that can be
 * set, passing along the object the component sits on. GetListener returns the object's existing
 * listener or adds one, so all callers share one instance per object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace DDZ.UI
{
    /// <summary>
    /// Passes a UI object's pointer and drag events on to delegates, with the object they came from.
    /// </summary>
    public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler,
        IPointerEnterHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public delegate void PointerEventDelegate(GameObject go, PointerEventData eventData);

        public PointerEventDelegate onPointerClick;
        public PointerEventDelegate onPointerDown;
        public PointerEventDelegate onPointerUp;
        public PointerEventDelegate onPointerEnter;
        public PointerEventDelegate onBeginDrag;
        public PointerEventDelegate onDrag;
        public PointerEventDelegate onEndDrag;

        /// <summary>
        /// Because the one component is shared, assigning a delegate with = replaces any handler
        /// set before, while += adds to it.
        /// </summary>
        public static EventTriggerListener GetListener(GameObject go)
        {
            EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
            if (listener == null)
                listener = go.AddComponent<EventTriggerListener>();
            return listener;
        }

        /// <summary>
        /// An unset delegate is skipped by ?.Invoke, so events nobody handles do nothing.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) { onPointerClick?.Invoke(gameObject, eventData); }
        public void OnPointerDown(PointerEventData eventData) { onPointerDown?.Invoke(gameObject, eventData); }
        public void OnPointerUp(PointerEventData eventData) { onPointerUp?.Invoke(gameObject, eventData); }
        public void OnPointerEnter(PointerEventData eventData) { onPointerEnter?.Invoke(gameObject, eventData); }
        /// <summary>
        /// The drag handlers make this object the drag target, so a ScrollRect above it no longer
        /// receives drags that start on it.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData) { onBeginDrag?.Invoke(gameObject, eventData); }
        public void OnDrag(PointerEventData eventData) { onDrag?.Invoke(gameObject, eventData); }
        public void OnEndDrag(PointerEventData eventData) { onEndDrag?.Invoke(gameObject, eventData); }
    }
}
