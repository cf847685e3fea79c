/*
 * Shows the tournament rules window. initView finds the close button and the rule text inside the
 * scroll view. The text is filled from the manager's activity info only after the opening
 * animation finishes. The close button asks the UI manager to close this window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIMastersTournamentRuleView : UIAniBaseView
    {
        private Button _closeBtn;  // 关闭按键
        private Transform content;  // 滑动框的内容
        private List<Transform> dailyRewardsTra;
        private List<Transform> totleRewardsTra;
        private ScoreboardActivityInfo scoreboardActivityRule;
        private Text ruleText;
        public override void initView()
        {
            base.initView();
            _closeBtn = transform.Find("ContentRoot/MainWindow/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(_closeBtn, CloseWinBtnFunc, true, false);
            content = transform.Find("ContentRoot/MainWindow/ScrollView/Viewport/Content");
            ruleText = content.Find("TextRule").GetComponent<Text>();
        }
        protected override void OnEnable()
        {
            base.OnEnable();
        }

        /// <summary>
        /// The rule text is read here rather than in initView, so each opening shows the manager's
        /// current activity info.
        /// </summary>
        protected override void AniFinsh()
        {
            scoreboardActivityRule = MonoSingleton<MastersTournamentMgr>.Instance.GetScoreboardActivityInfo();
            ruleText.text = scoreboardActivityRule.ruleDetail;  // 文字规则
        }

        /// <summary>
        /// 返回按键
        /// </summary>
        /// <param name="btn"></param>
        private void CloseWinBtnFunc(Button btn)
        {
            // Closing goes through DDZUIMgr by window type instead of deactivating this object
            // directly.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIMastersTournamentRuleView>(true, null);
        }
    }
}
