/*
 * A confirm/cancel dialog. ShowTip writes the message and binds one callback to confirm, plus a
 * shared close callback to cancel and to the close button. A click clears every button's listeners
 * before the callback runs, so the dialog answers once until ShowTip is called again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIRechargeTip : UIBaseView
    {
        private Button btn_x;
        private Button cancelBtn;
        private Button confirmBtn;
        private Text content;
        public override void initView()
        {
            var ContentRoot = transform.Find("ContentRoot");
            content = ContentRoot.Find("UIWindowSmall/ContentRoot/NoticeInfo").GetComponent<Text>();
            btn_x = ContentRoot.Find("UIWindowSmall/ContentRoot/btn_x").GetComponent<Button>();
            cancelBtn = ContentRoot.Find("CancelBtn").GetComponent<Button>();
            confirmBtn = ContentRoot.Find("ConfirmBtn").GetComponent<Button>();
        }
        /// <summary>
        /// Clears the listeners on all three buttons. This keeps callbacks from earlier ShowTip
        /// calls from firing.
        /// </summary>
        private void RemoveAllListeners()
        {
            btn_x.onClick.RemoveAllListeners();
            cancelBtn.onClick.RemoveAllListeners();
            confirmBtn.onClick.RemoveAllListeners();
        }
        /// <summary>
        /// The listener first clears all bindings, then runs callback if it is not null, then plays
        /// audioName if a SoundMgr instance exists.
        /// </summary>
        private void BindCallback(int index,Button button, System.Action callback, string audioName = "btn_click_positive")
        {
            button.onClick.AddListener(()=> 
            {
                // After this line, none of the three buttons reacts until ShowTip binds them
                // again.
                RemoveAllListeners();
                //对话框完成回调
                if (callback != null)
                {
                    callback();
                }

                //播放按钮声音
                if (SoundMgr.Instance != null)
                {
                    SoundMgr.Instance.PlayVoice(audioName);
                }
            });
        }

        public void ShowTip(string content, System.Action callback, System.Action callclose)
        {
            // Clearing before binding keeps each button at one listener, even when ShowTip is
            // called many times.
            this.RemoveAllListeners();
            this.ShowDialog(content);
            this.BindCallback(0, confirmBtn, callback, "effect_btn_click");
            this.BindCallback(0, cancelBtn, callclose, "effect_btn_close");
            // Cancel and the close button share callclose, so the caller sees both as the same
            // answer.
            this.BindCallback(0, btn_x, callclose, "effect_btn_close");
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
