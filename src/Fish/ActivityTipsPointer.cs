/*
 * Shows an activity tip while the pointer is held on this object. A press broadcasts
 * ACTIVITY_TIPS_SHOW with the object's world position, the Inspector-set title and text, and the
 * autoHide flag; releasing sends ACTIVITY_TIPS_HIDE.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Fish
{
    public class ActivityTipsPointer : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public string title;
        public string desc;
        public bool autoHide = true;
        public void OnPointerDown(PointerEventData eventData)
        {
            EventCenter.Trigger("ACTIVITY_TIPS_SHOW", transform.position, title, desc, autoHide);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // When autoHide is false, no hide event is sent on release, so the tip stays up until
            // something else hides it.
            if (autoHide)
            {
                EventCenter.Trigger("ACTIVITY_TIPS_HIDE");
            }
        }
    }
}
