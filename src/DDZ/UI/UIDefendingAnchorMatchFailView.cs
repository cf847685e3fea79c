/*
 * Shows a short popup with the round number and remaining defender count from DefendingAnchorMgr's
 * _matchResult, then closes itself after a countdown. Enabling the view runs Init, which fills the
 * texts and starts TimeCountDown. When the countdown ends, Over closes the window and sends
 * EVT_DEFENDING_ANCHOR_CLOSE. initView must run before the first enable, because Init writes to
 * the Text fields that initView looks up.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDefendingAnchorMatchFailView : UIBaseView
    {
        Button btn_x;
        Text timeCount;
        Text title;
        Text defenderRemain;

        int TOTAL_TIME = 3;

        public override void initView()
        {
            Transform contentRoot = transform.Find("ContentRoot");

            timeCount = contentRoot.Find("timeCount").GetComponent<Text>();
            title = contentRoot.Find("title").GetComponent<Text>();
            defenderRemain = contentRoot.Find("defenderRemain").GetComponent<Text>();
            btn_x = contentRoot.Find("btn_close").GetComponent<Button>();

            // Clearing first keeps a repeated initView from adding a second handler, which would
            // close the window and send the close event twice.
            btn_x.onClick.RemoveAllListeners();
            // The close button does the same as Over, but sooner, and it also stops the countdown
            // so Over cannot fire afterwards.
            btn_x.onClick.AddListener(() =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMatchFailView>();
                // coroutime is still null if the button is pressed before Init has ever run.
                if (null != coroutime)
                {
                    StopCoroutine(coroutime);
                }
                EventCenter.Instance.SendEvent(EventID.EVT_DEFENDING_ANCHOR_CLOSE);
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
        }

        Coroutine coroutime;
        public void Init()
        {
            title.text = string.Format("第{0}轮对局", Singleton<DefendingAnchorMgr>.Instance._matchResult.round);
            defenderRemain.text = string.Format("主播保卫团剩余{0}人", Singleton<DefendingAnchorMgr>.Instance._matchResult.defenderRemain);
            timeCount.text = string.Format("{0}秒后自动关闭", TOTAL_TIME);
            coroutime = StartCoroutine(TimeCountDown(TOTAL_TIME));
        }

        /// <summary>
        /// Each pass waits one second, then decrements and shows the new value. With time 3 the
        /// label reads 2, 1, 0 over three seconds, then Over runs. With time 0, Over runs at once.
        /// </summary>
        private IEnumerator TimeCountDown(int time)
        {
            while (time > 0)
            {
                yield return new WaitForSeconds(1);
                timeCount.text = string.Format("{0}秒后自动关闭", --time);
            }
            Over();
        }

        private void Over()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMatchFailView>();
            EventCenter.Instance.SendEvent(EventID.EVT_DEFENDING_ANCHOR_CLOSE);
        }
    }
}
