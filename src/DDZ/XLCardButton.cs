/*
 * A Button subclass that runs extra callbacks on press and release after the base handling, and
 * skips both when not interactable. SetAction must supply both callbacks before the first pointer
 * event.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ
{
    public class XLCardButton : Button
    {
        Action pointDownAction;
        Action pointUpAction;


        public override void OnPointerUp(PointerEventData eventData)
        {
            if (!interactable)
            {
                return;
            }
            base.OnPointerUp(eventData);
            // Invoked without a null check, so a callback must already be set.
            pointUpAction.Invoke();
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            if (!interactable)
            {
                return;
            }
            base.OnPointerDown(eventData);
            pointDownAction.Invoke();
        }

        /// <summary>
        /// 设置一开始的，按下和弹起的事件
        /// </summary>
        /// <param name="down"></param>
        /// <param name="up"></param>
        public void SetAction(Action down, Action up)
        {
            pointDownAction = down;
            pointUpAction = up;
        }
    }
}
