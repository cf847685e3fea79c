/*
 * Shows a rules window. initView finds the mask, the close button and the scroll text by fixed
 * child paths, fills the text from UIWXJBGiftMgr.Instance.wxjbGiftInfo.rules, and wires both
 * buttons to play a click sound and close this window.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIWXJBRuleView : UIBaseView
    {
        Button btn_mask;
        Button btn_x;
        Text txt_rule;
        public override void initView()
        {
            base.initView();
            btn_mask = transform.Find("BgRoot/mask").GetComponent<Button>();
            btn_x = transform.Find("ContentRoot/MainWindow/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            txt_rule = transform.Find("ContentRoot/MainWindow/ScrollView/Viewport/Text").GetComponent<Text>();

            // The text is filled only here; nothing else in this class refreshes it.
            txt_rule.text = UIWXJBGiftMgr.Instance.wxjbGiftInfo.rules;
            // Clearing listeners before adding one keeps a repeated initView from stacking
            // duplicate close handlers.
            btn_mask.onClick.RemoveAllListeners();
            btn_mask.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWXJBRuleView>();
            });
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWXJBRuleView>();
            });
        }
    }
}
