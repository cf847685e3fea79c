/*
 * Shows a confirmation dialog with a message, a confirm button, a cancel button and a close
 * button. ShowTip sets the text and binds confirm to one callback, and cancel and close to
 * another. Each bound handler first removes the listeners from all three buttons, so only the
 * first press runs a callback until ShowTip binds them again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 确认界面
    /// </summary>
    public class UIDefendingAnchorReviveConfirm : UIBaseView
    {
        private Button btn_x;
        private Button cancelBtn;
        private Button confirmBtn;
        private Text content;

        public override void initView()
        {
            Transform root = transform.Find("ContentRoot");

            content = root.Find("UIWindowSmall/ContentRoot/NoticeInfo").GetComponent<Text>();
            btn_x = root.Find("UIWindowSmall/ContentRoot/btn_x").GetComponent<Button>();
            cancelBtn = root.Find("CancelBtn").GetComponent<Button>();
            confirmBtn = root.Find("ConfirmBtn").GetComponent<Button>();
            
        }
        
        private void RemoveAllListeners()
        {
            btn_x.onClick.RemoveAllListeners();
            cancelBtn.onClick.RemoveAllListeners();
            confirmBtn.onClick.RemoveAllListeners();
        }
        
        /// <summary>
        /// The handler unbinds all buttons, runs the callback, then plays the sound if a SoundMgr
        /// instance exists. A null callback still unbinds and plays the sound.
        /// </summary>
        private void BindCallback(int index, Button button, Action callback,
            string audioName = "btn_click_positive")
        {
            button.onClick.AddListener(() =>
            {
                RemoveAllListeners();

                callback?.Invoke();
                
                if (SoundMgr.Instance != null)
                {
                    SoundMgr.Instance.PlayVoice(audioName);
                }
            });
        }
        
        public void ShowTip(string content, Action callback, Action callclose)
        {
            // Clears earlier bindings so a reused dialog never fires callbacks from a previous
            // ShowTip.
            RemoveAllListeners();
            ShowDialog(content);
            BindCallback(0, confirmBtn, callback,"effect_btn_click");
            BindCallback(0, cancelBtn, callclose,"effect_btn_close");
            BindCallback(0, btn_x, callclose,"effect_btn_close");
        }

        protected override void OnEnable()
        {
            base.OnEnable();
           
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        
        }

        public void ShowDialog(string str)
        {
            content.text = str;
        }
        
    }
}
