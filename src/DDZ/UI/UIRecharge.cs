/*
 * A message dialog with confirm, cancel and close buttons. ShowTip sets the text and binds the
 * callbacks. Any button click first clears the listeners on all three buttons, then runs its
 * callback, then plays a sound. So each ShowTip call gets at most one answer.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 充值弹窗
    /// </summary>
    public class UIRecharge : UIBaseView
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
        /// Clears all three buttons together. It runs before new bindings and again on every click.
        /// </summary>
        private void RemoveAllListeners()
        {
            btn_x.onClick.RemoveAllListeners();
            cancelBtn.onClick.RemoveAllListeners();
            confirmBtn.onClick.RemoveAllListeners();
        }
        /// <summary>
        /// The listener runs callback only when it is not null. It plays audioName only when
        /// SoundMgr.Instance exists.
        /// </summary>
        private void BindCallback(int index,Button button, System.Action callback, string audioName = "btn_click_positive")
        {
            button.onClick.AddListener(()=> 
            {
                // Clearing first means a second click on any button does nothing until ShowTip
                // binds the buttons again.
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
            // Dropping earlier bindings stops repeated ShowTip calls from stacking callbacks on
            // one button.
            this.RemoveAllListeners();
            this.ShowDialog(content);
            this.BindCallback(0, confirmBtn, callback, "effect_btn_click");
            this.BindCallback(0, cancelBtn, callclose, "effect_btn_close");
            // The close button and the cancel button both run callclose with the same close sound.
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
