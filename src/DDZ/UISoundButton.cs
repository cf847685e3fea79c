/*
 * A Button that plays a click sound before its normal click handling. It is configured through its
 * own AddListener overloads, which also register the callback on onClick.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace DDZ
{
    [AddComponentMenu("UI/UISoundButton", 31)]
    public class UISoundButton : Button
    {
        /// <summary>
        /// These settings belong to the button, not to a listener: the latest AddListener call
        /// decides the sound for a click, whichever callbacks are registered.
        /// </summary>
        private bool _playSfx = false;
        private bool _isPositive = false;
        private string _soundName;

        public override void OnPointerClick(PointerEventData eventData)
        {
            if (_playSfx)
            {
                var st = "";
                // A name set by the string overload wins; otherwise the positive or negative
                // default clip is chosen.
                if(!string.IsNullOrEmpty(_soundName))
                {
                    st = _soundName;
                }
                else
                {
                    st = _isPositive ? "btn_click_positive" : "btn_click_negative";
                }

                SoundMgr.Instance.PlayVoice(st, null);
            }
            base.OnPointerClick(eventData);
        }

        /// <summary>
        /// This overload does not clear _soundName, so a name set earlier by the other overload
        /// keeps playing.
        /// </summary>
        public void AddListener(UnityAction cal, bool playSfx = true, bool isPositive = true)
        {
            _playSfx = playSfx;
            _isPositive = isPositive;
            onClick.AddListener(cal);
        }

        public void AddListener(UnityAction cal,string soundName)
        {
            _playSfx = true;
            _isPositive = true;
            this._soundName = soundName;
            onClick.AddListener(cal);
        }

        /// <summary>
        /// Unhooks callbacks only; the sound settings stay until the next AddListener call.
        /// </summary>
        public void RemoveAllListeners()
        {
            onClick.RemoveAllListeners();
        }

        public void RemoveListener(UnityAction call)
        {
            onClick.RemoveListener(call);
        }
    }
}
