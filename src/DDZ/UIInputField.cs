/*
 * An InputField that runs an optional callback after its normal click handling, so callers can
 * react when the field is tapped.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ
{
    public class UIInputField : InputField
    {
        private Action _clickCall;
        public Action OnClickCall { set { _clickCall = value; } }

        public override void OnPointerClick(PointerEventData eventData)
        {
            base.OnPointerClick(eventData);
            _clickCall?.Invoke();
        }
    }
}
