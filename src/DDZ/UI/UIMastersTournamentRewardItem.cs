/*
 * Shows one reward record: board type, date, score, placing, and the reward icon and name, with a
 * collected tag and a red dot driven by the record's state. SetData fills all fields and remembers
 * the record. RefreshCellView finds the entry with the same issueNum in the manager's current list
 * and applies it again. A click on the background sends a collect request only while the record is
 * NEED_GET.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIMastersTournamentRewardItem : EnhancedScrollerCellView
    {
        private Button bg_btn;
        private Text txt_bangdan;  // 类型
        private Text txt_riqi;  // 日期
        private Text txt_jifen;  // 分数
        private Text txt_paiming;  // 排名
        private URLRawImage rewardIcon;  // 奖励图标
        private Text rewardName;  // 名称
        private GameObject img_tagGot;  // 已领取
        private GameObject redPoint;  // 红点
        private ScoreboardActivityReward _reward;
        private int _dataIndex;

        private void Awake()
        {
            bg_btn = this.transform.Find("img_bg").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(bg_btn, GetRewardBtn, true, true);
            txt_bangdan = this.transform.Find("txt_bangdan").GetComponent<Text>();
            txt_riqi = this.transform.Find("txt_riqi").GetComponent<Text>();
            txt_jifen = this.transform.Find("txt_jifen").GetComponent<Text>();
            txt_paiming = this.transform.Find("txt_paiming").GetComponent<Text>();
            rewardIcon = this.transform.Find("reward/img_reward").GetComponent<URLRawImage>();
            rewardName = this.transform.Find("reward/txt_reward").GetComponent<Text>();
            img_tagGot = this.transform.Find("got_bg").gameObject;
            redPoint = this.transform.Find("redPoint").gameObject;
        }

        /// <summary>
        /// If no entry with the same issueNum is found, the cell keeps showing its previous data.
        /// </summary>
        public override void RefreshCellView()
        {
            Debug.Log("RefreshCellView rank = " + _reward.issueNum);
            ScoreboardActivityRewardInfo info = MonoSingleton<MastersTournamentMgr>.Instance.GetScoreboardActivityRewardInfo();
            var count = info.rewardInfo.Count;
            for (int i = 0; i < count; i++)
            {
                var item = info.rewardInfo[i];
                if (item.issueNum == _reward.issueNum)
                {
                    SetData(_dataIndex, item);
                    break;
                }
            }
        }

        public void SetData(int dataIndex, ScoreboardActivityReward reward)
        {
            _dataIndex = dataIndex;
            _reward = reward;
            // Only rankType 1 is shown as the daily board; every other value shows the total
            // board.
            txt_bangdan.text = reward.rankType == 1 ? "日榜" : "总榜";
            txt_riqi.text = reward.dateTime;
            txt_jifen.text = reward.score.ToString();
            // A rank of 0 or below shows the "not ranked" text instead of a number.
            if (reward.rank > 0)
            {
                txt_paiming.text = reward.rank.ToString();
            }
            else
            {
                txt_paiming.text = "未上榜";
            }
            // The collected tag and the red dot are driven separately: GETED shows the tag and
            // NEED_GET shows the dot.
            img_tagGot.SetActive(reward.state == StateType.GETED);

            if (reward.state == StateType.NEED_GET)
            {
                redPoint.SetActive(true);
            }
            else
            {
                redPoint.SetActive(false);
            }

            rewardName.text = reward.rewardName;
            // An empty URL is not assigned, so the icon keeps whatever it showed before.
            if (reward.img != "")
            {
                rewardIcon.ImgUrl = reward.img;
            }
        }


        private void GetRewardBtn(Button btn)
        {
            // Clicks in any other state are ignored, so no request is sent for rewards already
            // collected or not yet earned.
            if (_reward.state != StateType.NEED_GET) return;

            MonoSingleton<MastersTournamentMgr>.Instance.SendMsgScoreBoardActivityGainReward(_reward.issueNum);
        }
    }
}
