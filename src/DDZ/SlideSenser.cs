/*
 * A Button that reports one horizontal distance per press. The pointer position is stored on
 * press, and on release onSlide gets the press x minus the release x. A move from x=500 to x=300
 * passes 200, and a rightward move passes a negative value.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ
{
    public class SlideSenser : Button,IPointerDownHandler,IPointerUpHandler
    {
        public delegate void OnSilde(float direction);

        private Vector2 touchPosition;
        public OnSilde onSlide;

        public void OnPointerDown(PointerEventData eventData)
        {
            touchPosition = eventData.position;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            Vector2 deltaVector = touchPosition - eventData.position;
            if (onSlide != null)
            {
                onSlide(deltaVector.x);
            }
        }
    }
}
