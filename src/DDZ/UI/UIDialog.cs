/*
 * Shows a small text prompt with confirm, cancel and close buttons whose callbacks are rebound on
 * every ShowTip call. Confirm runs the first callback, and both cancel and the close cross run the
 * second.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDialog : UIBaseView
    {
        private Button btn_x;
        private Button cancelBtn;
        private Button confirmBtn;
        private Text content;

        public override void initView()
        {
            Debug.Log("---------------------------------------------------------");
            var root = transform.Find("ContentRoot");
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
        /// Each click first strips the listeners from all three buttons, so only the first click
        /// after a ShowTip runs a callback. The callback may be null, and the sound plays after it
        /// only when SoundMgr exists. The handler does not close the window itself.
        /// </summary>
        private void BindCallback(int index,Button button, Action callback, string audioName= "btn_click_positive")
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

        public void ShowTip(string content, Action callback, Action callclose )
        {
            // Clearing before binding keeps a dialog reused for a second tip from also firing the
            // first tip's callbacks.
            this.RemoveAllListeners();
            ShowDialog(content);
            BindCallback(0,confirmBtn, callback, "effect_btn_click");
            BindCallback(0,cancelBtn, callclose, "effect_btn_close");
            BindCallback(0, btn_x, callclose, "effect_btn_close");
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
