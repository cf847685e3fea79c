/*
 * Shows the hot-list rules in a dialog opened from the hot-list window's help button. During
 * initialization, both the background mask and the close button are wired to play a sound and
 * close the dialog, and the rule text is copied from hotInfo.helpText.
 */
using UnityEngine.UI;
using UnityEngine;

namespace DDZ.UI
{
    public class UISniperAnchorHotRuleView : UIBaseView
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

            this.btn_mask.onClick.RemoveAllListeners();
            this.btn_mask.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorHotRuleView>(true, null);
            });
            this.btn_x.onClick.RemoveAllListeners();
            this.btn_x.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorHotRuleView>(true, null);
            });
            Init();
        }

        /// <summary>
        /// Reads helpText only when initView calls it, so the shown text reflects hotInfo at
        /// initialization time.
        /// </summary>
        private void Init()
        {
            var info = SniperAnchorMgr.Instance.hotInfo;
            txt_rule.text = info.helpText;
        }

    }
}
