/*
 * Top bar of the hall with mail, setting, gold, diamond and card controls. Only the setting button
 * gets a handler, and it opens the settings panel.
 */
using Core;
using DG.Tweening;
using QFramework;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.UI;

namespace Hall
{
    public class UIHallTopView : ViewController
    {
        public UIScaleButton btn_mail;
        public UIScaleButton btn_setting;
        public RectTransform node_gold;
        public UIScaleButton btn_gold;
        public RectTransform node_diamond;
        public UIScaleButton btn_diamond;
        public RectTransform node_card;
        public UIScaleButton btn_card;

        private void Awake()
        {
            btn_setting.onClick.AddListener(OnClickSetting);
        }
        
        private void OnClickSetting()
        {
            UIKit.OpenPanel<UISettingView>();
        }
    }
}
