/*
 * Shows the retention prompt of the shake-charge offer, asking the player to confirm giving up a
 * discount. initView finds the child widgets by path, fills the discount text from
 * SharkChargeMgr's viewInfo, hides the close button and wires the two buttons, and OnEnable
 * reports the window to GAHelper. Cancel closes both this tip and the gift window beneath it,
 * while Continue closes only the tip, and each raises its own EventCenter notification.
 */
using UnityEngine;
using UnityEngine.UI;
using EvmeTia;

namespace DDZ.UI
{
    public class UISharkChargeTip : UIAniBaseView
    {
        GameObject winTitle;
        Text titleText;
        Text noticeText;
        Text buttonOneText;
        Text buttonTwoText;
        Button buttonCancel;
        Button buttonContinue;
        Button buttonClose;
        Button buttonMask;
        GameObject buttonOneGo;
        GameObject buttonTwoGo;
        GameObject buttonThreeGo;

        Transform contextroot;
        SharkChargeViewInfo viewInfo;
        bool isDy;

        public override void initView()
        {
            // Decides which gift window CloseView closes: the Dy variant when this channel flag is
            // set, and the common one otherwise.
            isDy = Singleton<AppInfoManager>.Instance.isNeededChannel("DOUYINZB");

            var tran = transform;
            winTitle = tran.Find("ContentRoot/UIWindowSmall/ContentRoot/BgParent/WinTitle").gameObject;
            titleText = tran.Find("ContentRoot/UIWindowSmall/ContentRoot/BgParent/WinTitle").GetComponent<Text>();
            noticeText = tran.Find("ContentRoot/UIWindowSmall/ContentRoot/NoticeInfo").GetComponent<Text>();
            buttonOneText = tran.Find("ContentRoot/ButtonOne/Button/text").GetComponent<Text>();
            buttonTwoText = tran.Find("ContentRoot/ButtonTwo/Button/text").GetComponent<Text>();
            buttonOneGo = tran.Find("ContentRoot/ButtonOne").gameObject;
            buttonTwoGo = tran.Find("ContentRoot/ButtonTwo").gameObject;
            buttonThreeGo = tran.Find("ContentRoot/UIWindowSmall/ContentRoot/btn_x").gameObject;
            buttonCancel = tran.Find("ContentRoot/ButtonOne/Button").GetComponent<Button>();
            buttonContinue = tran.Find("ContentRoot/ButtonTwo/Button").GetComponent<Button>();
            buttonClose = tran.Find("ContentRoot/UIWindowSmall/ContentRoot/btn_x").GetComponent<Button>();
            buttonMask = tran.Find("BgRoot/Mask/MaskBtn").GetComponent<Button>();
            contextroot = tran.Find("ContentRoot");

            titleText.text = "真要放弃？";
            noticeText.supportRichText = true;
            // The discount is read once here, so the text shows the value current when the view is
            // built; the rich-text tags depend on supportRichText being set above.
            viewInfo = MonoSingleton<SharkChargeMgr>.Instance.viewInfo;
            noticeText.text = string.Format("本次为<color=#417BDA><size=35>最低折扣，</size></color><color=#FE3333><size=35>{0}折</size></color>", viewInfo.product.discount);

            // Only Cancel and Continue get listeners; the close button is hidden.
            buttonClose.gameObject.SetActive(false);
            buttonCancel.onClick.AddListener(ClickCancel);
            buttonContinue.onClick.AddListener(ClickContinue);
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // Reads the scene string, remaining shake count, discount and price from
            // SharkChargeMgr anew each time the window is shown.
            MonoSingleton<GAHelper>.Instance.GAShakeChargeWindowShow("retain_window",
                    MonoSingleton<SharkChargeMgr>.Instance.GetCurSceneStrForGA(),
                    MonoSingleton<SharkChargeMgr>.Instance.LeftSharkCount,
                    MonoSingleton<SharkChargeMgr>.Instance.viewInfo.product.discount,
                    MonoSingleton<SharkChargeMgr>.Instance.viewInfo.product.price);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        void CloseView()
        {
            // The gift window is closed first, then this tip.
            if (isDy)
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<SharkChargeGiftViewDy>();
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<SharkChargeGiftViewCommon>();
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISharkChargeTip>();
        }

        void ClickCancel()
        {
            // The click sound and the close start together, and the cancel notification fires
            // after both windows have been asked to close.
            SoundMgr.Instance.PlayVoice("btn_click_negative", null);
            CloseView();
            EventCenter.Instance.SendEvent(NotificationId.SHARKCHARGE_CLICK_MID_WINDOW_CANCEL);

            MonoSingleton<GAHelper>.Instance.GAShakeChargeBtnClick("retain_refuse",
                    MonoSingleton<SharkChargeMgr>.Instance.GetCurSceneStrForGA(),
                    MonoSingleton<SharkChargeMgr>.Instance.LeftSharkCount);
        }

        void ClickContinue()
        {
            // Here the tip closes only in the sound callback, after the positive click sound has
            // played, while the continue notification and analytics go out immediately.
            SoundMgr.Instance.PlayVoiceWithCallback("btn_click_positive", () =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISharkChargeTip>();
            });
            EventCenter.Instance.SendEvent(NotificationId.SHARKCHARGE_CLICK_MID_WINDOW_CONTINUE);

            MonoSingleton<GAHelper>.Instance.GAShakeChargeBtnClick("retain_continue",
                    MonoSingleton<SharkChargeMgr>.Instance.GetCurSceneStrForGA(),
                    MonoSingleton<SharkChargeMgr>.Instance.LeftSharkCount);
        }
    }
}
