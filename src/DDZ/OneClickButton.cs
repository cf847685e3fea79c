/*
 * A Button that ignores further clicks and submits for ClickedCDTime seconds after it accepts one.
 * Each accepted event sets _clicked, and a coroutine clears it after that much unscaled time, so
 * changing Time.timeScale does not change the lock length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ
{
    [AddComponentMenu("UI/Button OneClick", 30)]
    public class OneClickButton : Button
    {
        [SerializeField] public float ClickedCDTime = 0.3f;

        private bool _clicked;

        protected override void OnEnable()
        {
            base.OnEnable();
            // Coroutines stop when the object is deactivated, so this reset keeps a lock from
            // outlasting a deactivation during the cooldown.
            _clicked = false;
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            if (_clicked) return;
            _clicked = true;
            base.OnPointerClick(eventData);
            // The click handler may deactivate the button, and a coroutine cannot start on an
            // inactive object. In that case _clicked stays set until OnEnable clears it.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(OnClickedTime());
            }
        }

        public override void OnSubmit(BaseEventData eventData)
        {
            if (_clicked) return;
            _clicked = true;
            base.OnSubmit(eventData);
            StartCoroutine(OnClickedTime());
        }

        IEnumerator OnClickedTime()
        {
            var elapsedTime = 0f;
            // If ClickedCDTime is 0 or less, the loop is skipped and the lock clears at once.
            while (elapsedTime < ClickedCDTime)
            {
                elapsedTime += Time.unscaledDeltaTime;
                yield return null;
            }
            _clicked = false;
        }
    }
}
