/*
 * Shows a details window that three buttons, close, confirm and the background mask, all dismiss
 * through one shared handler.
 */
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI
{
    public class UIPolicyDetailsView : UIAniBaseView
    {
        /// <summary>
        /// Paths are resolved relative to the view's own transform after base.initView has run.
        /// </summary>
        private const string Btn_close_path = "btn_close";
        private const string Btn_confirm_path = "btn_confirm";
        private const string Btn_mask_path = "mask";
        private Button Btn_close;
        private Button Btn_confirm;
        private Button Btn_mask;
        public override void initView()
        {
            base.initView();
            Btn_close = transform.Find(Btn_close_path).GetComponent<Button>();
            Btn_confirm = transform.Find(Btn_confirm_path).GetComponent<Button>();
            Btn_mask = transform.Find(Btn_mask_path).GetComponent<Button>();
            Btn_close.onClick.AddListener(closeViewFun);
            Btn_confirm.onClick.AddListener(closeViewFun);
            Btn_mask.onClick.AddListener(closeViewFun);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        /// <summary>
        /// Plays the negative click sound and asks DDZUIMgr to close this window, whichever of the
        /// three buttons was pressed.
        /// </summary>
        private void closeViewFun()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPolicyDetailsView>(true);
        }
    }

}
