/*
 * Top info bar for the match. It shows record, rank, score and a remaining-time countdown from
 * FansMatchManager310's fansMatchTableShow. On enable it refreshes that data and, after 2 seconds,
 * shows one of two tips. Refresh, revive and revive-start events update the score and toggle the
 * tip while registered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 水友赛顶部信息
    /// </summary>
    public class UIFansMatchJiesuanTipView310 : UIBaseView
    {
        private Text supeiTip;
        private Text matchEndTip;

        /// <summary>
        /// Hidden until the first refresh finds table data.
        /// </summary>
        private GameObject matchNode;
        private Text record;
        private Text rank;
        private QUICountdown leftTime;
        private Text score;
        public override void initView()
        {
            base.initView();

            UIRuntimeComponents tempCom = this.gameObject.GetComponent<UIRuntimeComponents>();
            tempCom.Reset();
            supeiTip = tempCom.CurrentObject() as Text;
            matchEndTip = tempCom.CurrentObject() as Text;

            matchNode = tempCom.CurrentObject() as GameObject;
            record = tempCom.CurrentObject() as Text;
            rank = tempCom.CurrentObject() as Text;
            leftTime = tempCom.CurrentObject() as QUICountdown;
            score = tempCom.CurrentObject() as Text;
        }


        protected override void Awake()
        {
            base.Awake();
            // The countdown's third string is the text shown once time is up.
            leftTime.InitUI("", "", 3);
            leftTime.SetLeftAndRightStr("", "", "比赛即将截止");
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            StartCoroutine(ShowSupeiTips());
            //刷新比赛信息
            RefreshMatchInfo();
        }

        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH_TABLESHOW_REFRESH, RefreshMatchInfo);

            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH310_ONREVIVE, OnMatchRevive);
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH310_REVIVESTART, OnReviveStart);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH_TABLESHOW_REFRESH, RefreshMatchInfo);

            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH310_ONREVIVE, OnMatchRevive);
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH310_REVIVESTART, OnReviveStart);
        }

        /// <summary>
        /// The tip appears only when no revive has started by then. With leftSeconds 6 the first
        /// tip shows; with 5 or less the match-end tip shows.
        /// </summary>
        private IEnumerator ShowSupeiTips()
        {
            yield return new WaitForSeconds(2f);
            if (MonoSingleton<FansMatchManager310>.Instance.reviveStartResult == null)
            {
                if (MonoSingleton<FansMatchManager310>.Instance.fansMatchTableShow.leftSeconds > 5)
                    supeiTip.gameObject.SetActiveEx(true);
                else
                    matchEndTip.gameObject.SetActiveEx(true);
            }
        }

        private void RefreshMatchInfo()
        {
            FansMatchTableShowResult310 res = MonoSingleton<FansMatchManager310>.Instance.fansMatchTableShow;
            if (res != null)
            {
                matchNode.SetActiveEx(true);
                // For example, wt 3 and pt 5 render as "战绩： 3/5".
                record.text = string.Format("战绩： {0}/{1}", res.wt, res.pt);
                rank.text = string.Format("排名：{0}/{1}", res.rank, res.totalCount);
                score.text = GameCommon.ConvertLongNum2DisplayStr(res.score);
                // Started only once, so repeated refresh events do not restart it. Its duration
                // comes from the manager's leftSeconds, not from res.
                if (!leftTime.isPlaying)
                {
                    // When the countdown ends, the first tip is swapped for the match-end tip.
                    leftTime.Play(MonoSingleton<FansMatchManager310>.Instance.leftSeconds, CountdownFormat.MMSS, -1, (state) =>
                    {
                        //比赛即将截止
                        supeiTip.gameObject.SetActiveEx(false);
                        matchEndTip.gameObject.SetActiveEx(true);
                    }, null);
                }
            }
        }


        /// <summary>
        /// The score comes from reviveResult rather than the table data, and the first tip is shown
        /// again after a revive.
        /// </summary>
        private void OnMatchRevive()
        {
            score.text = GameCommon.ConvertLongNum2DisplayStr(MonoSingleton<FansMatchManager310>.Instance.reviveResult.score);
            supeiTip.gameObject.SetActiveEx(true);
        }

        /// <summary>
        /// Hides the tip while a revive is in progress; OnMatchRevive shows it again.
        /// </summary>
        private void OnReviveStart()
        {
            supeiTip.gameObject.SetActiveEx(false);
        }
    }
}
