/*
 * Shows the result of a failed match from SniperAnchorMgr.matchResult and closes itself after a
 * three-second countdown. Each enable runs Init, which picks one of two layouts and starts the
 * countdown coroutine. The close button closes the window early and stops the countdown. OnDisable
 * clears matchResult, so the manager has to set it again before the window next opens.
 */
using System.Collections;
using System.Collections.Generic;

using DDZ.UI;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class UISniperAnchorMatchFailView : UIBaseView
    {
        Button btn_x;
        Animator animator;
        Text award;
        Text tips;
        Text timeCount;
        Text subTitle;

       GameObject matchFailBox;

        /// <summary>
        /// The number of seconds before the window closes itself, shown in timeCount.
        /// </summary>
        private int TOTAL_TIME = 3;
        private Coroutine coroutime;

        public override void initView()
        {
            Transform contentRoot = transform.Find("ContentRoot");
            timeCount = contentRoot.Find("timeCount").GetComponent<Text>();
            btn_x = contentRoot.Find("btn_close").GetComponent<Button>();
            award = contentRoot.Find("matchFailBox/award").GetComponent<Text>();
            matchFailBox = contentRoot.Find("matchFailBox").gameObject;
            tips = contentRoot.Find("tips").GetComponent<Text>();
            subTitle = contentRoot.Find("subTitle").GetComponent<Text>();
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() =>
            {
                DDZUIMgr.Instance.CloseWindow<UISniperAnchorMatchFailView>();
                if (coroutime != null)
                {
                    StopCoroutine(coroutime);
                }
            });
         
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            Init();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            SniperAnchorMgr.Instance.matchResult = null;
        }
        public void Init()
        {
            MatchResult matchResult = SniperAnchorMgr.Instance.matchResult;
            // A missCountTotal of -1 switches to a thanks-only layout, with the reward box and
            // tips hidden. Otherwise the first missReward entry is shown, and the tip counts the
            // rewards left: a total of 3 with a missCount of 1 reads "2/3".
            if (matchResult.missCountTotal == -1) 
            {
                tips.gameObject.SetActive(false);
                subTitle.text = "感谢您的积极参与";
                matchFailBox.SetActive(false);
            }
            else
            {
                tips.gameObject.SetActive(true);
                subTitle.text = "感谢参与，对局成功将收到参与奖：";
                matchFailBox.SetActive(true);
                award.text = matchResult.missReward[0].desc;
                tips.text = string.Format("今日参与奖励：{0}/{1}次", matchResult.missCountTotal- matchResult.missCount, matchResult.missCountTotal);
            }
               
            timeCount.text = string.Format("{0}秒后自动关闭", TOTAL_TIME);
            coroutime = StartCoroutine(TimeCountDown(TOTAL_TIME));
        }
        /// <summary>
        /// Ticks once a second: the label shows 3, then 2, 1 and 0, after which Over closes the
        /// window about three seconds after Init.
        /// </summary>
        IEnumerator TimeCountDown(int time)
        {
            while (time > 0)
            {
                yield return new WaitForSeconds(1);
                time--;
                timeCount.text = string.Format("{0}秒后自动关闭", time);
            }
            Over();
        }

        void Over()
        {
            DDZUIMgr.Instance.CloseWindow<UISniperAnchorMatchFailView>();
        }


    }
}
