/*
 * Shows the rule text for the current play mode in a popup; the mask and the close button both
 * close it with the negative click sound.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDefendingAnchorMainRuleView : UIBaseView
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
            btn_mask.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainRuleView>();
            });
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainRuleView>();
            });
            // Runs after the buttons are bound, so the text is filled when the view is
            // initialized.
            Init();
        }

        /// <summary>
        /// Takes the helpText of the showList entry whose playModeDesc equals the current match
        /// setting's. If several entries match, the last one wins, and if none match, the text is
        /// empty.
        /// </summary>
        private void Init()
        {
            string _helpText = "";
            var _info = Singleton<DefendingAnchorMgr>.Instance._defendAnchorListData2;
            foreach (var itemRule in _info.showList)
            {
                if (itemRule.playModeDesc ==
                    Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchSetting.playModeDesc)
                {
                    _helpText = itemRule.helpText;
                }
            }
            txt_rule.text = _helpText;
        }
    }
}
