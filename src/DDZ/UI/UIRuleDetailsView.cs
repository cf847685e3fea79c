/*
 * Runs a dialog whose close button, confirm button and background mask all do the same thing: play
 * the negative click sound and close this window through DDZUIMgr.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIRuleDetailsView : UIAniBaseView
    {
        private const string Btn_close_path = "btn_close";
        private const string Btn_confirm_path = "btn_confirm";
        private const string Btn_mask_path = "mask";

        Button Btn_close;
        Button Btn_confirm;

        Button Btn_mask;
        public override void initView()
        {
            base.initView();

            // These paths are relative to this view's transform. If a child is missing, Find
            // returns null and the GetComponent call throws.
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
        private void closeViewFun()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIRuleDetailsView>(true);
        }

    }
}
