/*
 * Gives press feedback: the object shrinks to 95% over about a sixth of a second when pressed, and
 * grows back when released or when the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Fish
{
    /// <summary>
    /// 按钮缩放特效脚本
    /// </summary>
    public class ButtonEffect : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerExitHandler
    {
        public void OnPointerDown(PointerEventData eventData)
        {
            gameObject.RunAction(GAction.ScaleTo(0.16666667f, 0.95f, 0.95f, 1));
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            gameObject.RunAction(GAction.ScaleTo(0.16666667f, 1, 1, 1));
        }

        /// <summary>
        /// Restoring on exit keeps the button from staying shrunk when the pointer slides off
        /// before release.
        /// </summary>
        public void OnPointerExit(PointerEventData eventData)
        {
            gameObject.RunAction(GAction.ScaleTo(0.16666667f, 1, 1, 1));
        }
    }
}
