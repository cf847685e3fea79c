/*
 * A press-and-hold tip on the COMMON_TIPS events. A press sends the world position, title, text
 * and autoHide flag to COMMON_TIPS_SHOW, and release sends COMMON_TIPS_HIDE only when autoHide is
 * set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Fish
{
    public class CommonTipsPointer : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public string title;
        public string desc;
        public bool autoHide = true;
        public void OnPointerDown(PointerEventData eventData)
        {
            EventCenter.Trigger("COMMON_TIPS_SHOW", transform.position, title, desc, autoHide);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (autoHide)
            {
                EventCenter.Trigger("COMMON_TIPS_HIDE");
            }
        }
    }
}
