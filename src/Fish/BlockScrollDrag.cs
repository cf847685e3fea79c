/*
 * Claims drag events for this object so they are not handed up to a parent scroll view, and starts
 * the drag without a movement threshold.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Fish
{
    public class BlockScrollDrag : MonoBehaviour,  IBeginDragHandler, IDragHandler, IEndDragHandler, IInitializePotentialDragHandler
    {
        public void OnInitializePotentialDrag(PointerEventData eventData)
        {
            // With no threshold, a drag begins on the first pointer movement.
            eventData.useDragThreshold = false;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
        }

        public void OnDrag(PointerEventData eventData)
        {
        }

        public void OnEndDrag(PointerEventData eventData)
        {
        }
    }
}
