/*
 * Forwards pointer down, up and exit on this UI object to three UnityEvents, so listeners set in
 * the Inspector or added in code can react to each phase of a press.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Fish
{
    public class GuideClickButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        public UnityEvent OnUpHandler = new UnityEvent();
        public UnityEvent OnExitHandler = new UnityEvent();
        public UnityEvent OnDownHandler = new UnityEvent();

        public void OnPointerUp(PointerEventData eventData)
        {
            OnUpHandler.Invoke();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            OnExitHandler.Invoke();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            OnDownHandler.Invoke();
        }
    }
}
