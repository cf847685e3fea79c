/*
 * A top-level carnival tab that shows its selection through text opacity and a "select" image. It
 * carries a red-dot object and reports its type to a callback when chosen. Init names the tab from
 * CarnivalMgr.Info when that is available and wires the button. OnClick acts only on the step from
 * unselected to selected, and CancelClick reverses it, with the owning view keeping one tab
 * selected at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// 狂欢页签
    /// </summary>
    public class UICarnivalTab:MonoBehaviour
    {
        /// <summary>
        /// 点击文字颜色
        /// </summary>
        private static Color _clickColor = new Color(1, 1, 1, 1);
        /// <summary>
        /// 未点击文字颜色
        /// </summary>
        private static Color _unClickColor = new Color(1, 1, 1, 0.4f);
        /// <summary>
        /// 点击回调
        /// </summary>
        private Action<string, UICarnivalTab> _clickCall;
        /// <summary>
        /// 点击
        /// </summary>
        public bool _isSelect;
        /// <summary>
        /// 显示文字
        /// </summary>
        public Text _text;
        /// <summary>
        /// 底图
        /// </summary>
        public GameObject _selectObj;
        /// <summary>
        /// 标识自己
        /// </summary>
        private string _selfType;
        /// <summary>
        /// 红点
        /// </summary>
        private GameObject _redObj;
        /// <summary>
        /// 按钮
        /// </summary>
        private Button _selfBtn;
        
        public void Init(string type, Action<string, UICarnivalTab> clickCall)
        {
            _clickCall = clickCall;
            _selfType = type;
            Transform transform = this.transform;
            _redObj = transform.Find("red").gameObject;
            _selectObj = transform.Find("select").gameObject;
            _text = transform.Find("Text").GetComponent<Text>();
            // Without Info, the label keeps the prefab text.
            if (MonoSingleton<CarnivalMgr>.Instance.Info != null)
            {
                // The label is the actNames entry at the position of type in showActs. For
                // example, showActs [signin, exchange] with actNames [A, B] labels "exchange" as
                // B. A type missing from showActs gives -1, and the indexer throws.
                int index = MonoSingleton<CarnivalMgr>.Instance.Info.showActs.IndexOf(type);
                List<string> actNames = MonoSingleton<CarnivalMgr>.Instance.Info.actNames;
                _text.text = actNames[index];
            }
            _selfBtn = GetComponent<Button>();
            // Button clicks use the default isNeedVoice, so they always play the sound when they
            // select the tab.
            _selfBtn.onClick.AddListener(()=> OnClick());
        }
        
        public void OnClick(bool isNeedVoice = true)
        {
            if (!_isSelect)
            {
                _isSelect = true;
                _text.color = _clickColor;
                _selectObj.SetActive(true);
                _clickCall?.Invoke(_selfType, this);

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
            _text.color = _unClickColor;
            _selectObj.SetActive(false);
        }

        /// <summary>
        /// 刷新红点
        /// </summary>
        /// <param name="isShow">是否显示</param>
        public void RefreshRed(bool isShow)
        {
            // Only toggles the red-dot object; the owning view decides the value from
            // CarnivalMgr.IsTabRed.
            _redObj.SetActive(isShow);
        }
    }
}
