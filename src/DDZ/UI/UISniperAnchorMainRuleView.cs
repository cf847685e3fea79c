
/*
 * Shows the event's rules text in a scrolling panel, with two ways to close it. The text comes
 * from SniperAnchorMgr.entranceInfo.helpText and is set once, at the end of initView, so it
 * reflects entranceInfo at that moment. Both the background mask and the close button play the
 * negative click sound and close the window.
 */
using DDZ.UI;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class UISniperAnchorMainRuleView : UIBaseView
    {
        private Button btn_mask;
        private Button btn_x;
        private Text txt_rule;
        public override void initView()
        {
            base.initView();
            btn_mask = transform.Find("BgRoot/mask").GetComponent<Button>();
            btn_x = transform.Find("ContentRoot/MainWindow/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            txt_rule = transform.Find("ContentRoot/MainWindow/ScrollView/Viewport/Text").GetComponent<Text>();
            btn_mask.onClick.RemoveAllListeners();
            btn_mask.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                DDZUIMgr.Instance.CloseWindow<UISniperAnchorMainRuleView>();
            });
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                DDZUIMgr.Instance.CloseWindow<UISniperAnchorMainRuleView>();
            });
            // Init writes to txt_rule, so it has to run after the lookups above.
            Init();
        }

        private void Init()
        {
            txt_rule.text = SniperAnchorMgr.Instance.entranceInfo.helpText;
        }
    }
}
