/*
 * Drives one tab button in the privilege panel. Init caches the child objects, labels the tab with
 * its index and wires the button's click to Select. Select marks the tab, tells the owner through
 * the callback, recolours the label, and can play a click sound, then reports the click to
 * analytics. The red dot reflects PrivilegeMgr's reward state for the tab's index.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace DDZ
{
    public class UIPrivilegeTab : MonoBehaviour
    {
        private static Color _selectColor = new Color(0.6392157f, 0.2627451f, 0.2078431f);

        private static Color _unSelectColor = Color.white;

        private bool _isSelect;

        private GameObject _redDot;

        private GameObject _selectObj;

        private Action<int, UIPrivilegeTab> _clickCall;

        private int _index;

        private Text _text;

        private Button _selfBtn;

        public void Init(int index, Action<int, UIPrivilegeTab> clickCall)
        {
            _index = index;
            _clickCall = clickCall;
			this._redDot = transform.Find("reddot").gameObject;
			this._selectObj = transform.Find("select").gameObject;
			_text = transform.Find("Text").GetComponent<Text>();
            // Index 2, for example, gives the label 特权2.
            _text.text = "特权" + index;
            _selfBtn = GetComponent<Button>();
            _selfBtn.onClick.AddListener(() =>
            {
                this.Select();
            });
        }

        public void SetRed()
        {
            // The dot shows reward state only as of the last call, since nothing here updates it
            // on its own.
            _redDot.SetActive(MonoSingleton<PrivilegeMgr>.Instance.HasReward(_index));
        }

        public void Select(bool isNeedVoice = true)
        {
            // Select does nothing once the tab is selected, so repeat clicks fire no callback,
            // sound or analytics. Only CancelSelect clears the flag, and this class never calls it
            // itself.
            if(!this._isSelect)
            {
                this._isSelect = true;
                this._selectObj.SetActive(true);
                _clickCall(_index, this);
                _text.color = _selectColor;
                if (isNeedVoice)
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                }

                MonoSingleton<GAHelper>.Instance.GAVipClick("tab");
            }
        }

        public void CancelSelect()
        {
            this._isSelect = false;
            this._selectObj.SetActive(false);
            _text.color = _unSelectColor;
        }
    }
}
