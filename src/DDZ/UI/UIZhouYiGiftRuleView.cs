/*
 * Shows the gift rule text in a popup window. initView finds the mask button, close button and
 * scrolling text by path, wires both buttons to play a click sound and close this window through
 * DDZUIMgr, then fills the text from the rule held by ZhouyiGiftShopInfoManager.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIZhouYiGiftRuleView : UIBaseView
    {
        private Button btn_mask, btn_x;
        private Text txt_rule;

        public override void initView()
        {
            base.initView();
            btn_mask = transform.Find("BgRoot/mask").GetComponent<Button>();
            btn_x = transform.Find("ContentRoot/MainWindow/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            txt_rule = transform.Find("ContentRoot/MainWindow/ScrollView/Viewport/Text").GetComponent<Text>();
            // Listeners are cleared before adding, so a repeated initView leaves each button with
            // one close handler.
            btn_mask.onClick.RemoveAllListeners();
            btn_mask.onClick.AddListener(
                () => {
                    SoundMgr.Instance.PlayVoice("btn_click_negative");

                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZhouYiGiftRuleView>();
                });

            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(
                () => {
                    SoundMgr.Instance.PlayVoice("btn_click_negative");

                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZhouYiGiftRuleView>();
                });
            Init();
        }

        private void Init()
        {
            // Init runs only from initView, so the rule is read once, when the view is built.
            txt_rule.text = MonoSingleton<ZhouyiGiftShopInfoManager>.Instance.zhouyiGiftInfo.rule;

        }

    }
}
