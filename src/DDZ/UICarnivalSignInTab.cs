/*
 * A sign-in sub-tab that marks itself selected by recolouring its label and showing a "select"
 * image, then reports its type to the owner's callback. OnClick does nothing while the tab is
 * selected, so the selection flips back only through CancelClick, which the owner calls on the
 * previous tab. CancelClick picks a separate unselected colour when CarnivalMgr reports
 * IsFromQingming.
 */
using System;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// 狂欢签到页签
    /// </summary>
    public class UICarnivalSignInTab : MonoBehaviour
    {
        /// <summary>
        /// 点击文字颜色
        /// </summary>
        private static Color _clickColor = new Color(163/255f, 67/255f, 53/255f, 1);
        /// <summary>
        /// 未点击文字颜色
        /// </summary>
        private static Color _unClickColor = new Color(125/255f, 139/255f, 188/255f, 1);
        /// <summary>
        /// 青冥未点击文字颜色
        /// </summary>
        private static Color _qingmingUnClickColor = new Color(131/255f, 201/255f, 199/255f, 1);

        /// <summary>
        /// 自己的按钮
        /// </summary>
        private Button _selfBtn;
        /// <summary>
        /// 选中图片
        /// </summary>
        private GameObject _selectObj;
        /// <summary>
        /// 文字
        /// </summary>
        private Text _text;
        /// <summary>
        /// 类型
        /// </summary>
        private string _type;
        /// <summary>
        /// 点击回调
        /// </summary>
        private Action<string, UICarnivalSignInTab> _clickCall;
        /// <summary>
        /// 是否当前选中
        /// </summary>
        private bool _isSelect;
        
        /// <summary>
        /// There is no _isInit guard: each call adds another click listener, so Init runs once per
        /// tab.
        /// </summary>
        public void Init(string type, Action<string, UICarnivalSignInTab> clickCall)
        {
            _type = type;
            _clickCall = clickCall;
            Transform transform = this.transform;
            _selectObj = transform.Find("select").gameObject;
            _text = transform.Find("Text").GetComponent<Text>();
            _selfBtn = GetComponent<Button>();
            _selfBtn.onClick.AddListener(() =>
            {
                OnClick();
            });
        }

        /// <summary>
        /// Button clicks use the default true, so a selecting click plays the sound.
        /// </summary>
        public void OnClick(bool isNeedVoice = true)
        {
            if (!_isSelect)
            {
                _isSelect = true;
                _text.color = _clickColor;
                _selectObj.SetActive(true);
                // The callback runs before the sound. Passing false selects the tab silently.
                _clickCall?.Invoke(_type, this);
                if (isNeedVoice)
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                }
            }
        }

        /// <summary>
        /// 取消点击
        /// </summary>
        public void CancelClick()
        {
            _isSelect = false;
            // Checked on every deselect rather than cached, so the colour follows CarnivalMgr's
            // current answer.
            if (MonoSingleton<CarnivalMgr>.Instance.IsFromQingming())
            {
                _text.color = _qingmingUnClickColor;
            }
            else
            {
                _text.color = _unClickColor;
            }
            _selectObj.SetActive(false);
        }
    }
}
