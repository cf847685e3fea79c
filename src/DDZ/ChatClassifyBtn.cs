/*
 * A chat tab button that swaps between a "selected" and an "unselected" child object and reports
 * its selection to a callback. Show runs Init, then stores the chat type, sub-type string and
 * callback, and can relabel both texts. A click goes to OnSelect, which invokes the callback only
 * when the button moves from unselected to selected. CancelSelect only resets the visuals and the
 * flag, so the owner calls it on the previous button to move the selection.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// 聊天页签
    /// </summary>
    public class ChatClassifyBtn : MonoBehaviour
    {
        /// <summary>
        /// 自己的子类型
        /// </summary>
        public string _selfType;
        /// <summary>
        /// 聊天类型
        /// </summary>
        private ChatType _chatType;
        /// <summary>
        /// 是否选中
        /// </summary>
        private bool _isSelect;
        /// <summary>
        /// 选中状态
        /// </summary>
        private GameObject _selectObj;
        /// <summary>
        /// 未选中状态
        /// </summary>
        private GameObject _unSelectObj;
        /// <summary>
        /// 选中字体
        /// </summary>
        private Text _selectText;
        /// <summary>
        /// 未选中字体
        /// </summary>
        private Text _unSelectText;
        /// <summary>
        /// 是否初始化过
        /// </summary>
        private bool _isInit;
        /// <summary>
        /// 按钮
        /// </summary>
        private Button _selfBtn;
        /// <summary>
        /// 点击回调
        /// </summary>
        private Action<ChatType, string, ChatClassifyBtn> _clickCall;

        /// <summary>
        /// Guarded by _isInit so Show can call it every time without adding a second click
        /// listener. Needs children "selected" and "unselected", each with a "Text" child, plus a
        /// Button on this object.
        /// </summary>
        public void Init()
        {
            if (_isInit)
            {
                return;
            }
            _isInit = true;

            Transform transform = this.transform;
            _selectObj = transform.Find("selected").gameObject;
            _unSelectObj = transform.Find("unselected").gameObject;
            _selectText = transform.Find("selected/Text").GetComponent<Text>();
            _unSelectText = transform.Find("unselected/Text").GetComponent<Text>();
            _selfBtn = GetComponent<Button>();
            // Clicks always play the click sound, even when the button is already selected.
            _selfBtn.onClick.AddListener(() =>
            {
                OnSelect(true);
            });
        }

        public void Show(ChatType chatType, string type, Action<ChatType, string, ChatClassifyBtn> clickCall, string descStr = "")
        {
            Init();
            _chatType = chatType;
            _selfType = type;
            _clickCall = clickCall;

            // A null or empty descStr keeps whatever text the labels already have.
            if (!string.IsNullOrEmpty(descStr))
            {
                _selectText.text = descStr;
                _unSelectText.text = descStr;
            }
        }

        /// <summary>
        /// 点击
        /// </summary>
        public void OnSelect(bool isNeedVoice)
        {
            if (isNeedVoice)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            }

            // A second click while already selected changes nothing and does not call back again.
            if (!_isSelect)
            {
                _isSelect = true;
                _selectObj.SetActive(true);
                _unSelectObj.SetActive(false);
                _clickCall?.Invoke(_chatType, _selfType, this);
            }
        }

        /// <summary>
        /// Uses the objects found by Init, so Show or Init must have run first.
        /// </summary>
        public void CancelSelect()
        {
            _isSelect = false;
            _selectObj.SetActive(false);
            _unSelectObj.SetActive(true);
        }
    }
}
