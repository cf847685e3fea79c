/*
 * Shows a round-start banner. Enabling registers Init for DEF_ANCHOR_INFO_REFRESH and requests
 * fresh anchor info. When that info arrives, Init shows the root, writes the current round and
 * starts a countdown that closes the window. The close button closes it early, stops the countdown
 * and raises DEF_ANCHOR_ROUND_START. Closing at the end of the countdown does not raise that
 * event.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DDZ.UI
{
    public class UIDefendingAnchorRoundPlayView : UIBaseView
    {
        private int TOTAL_TIME = 3;
        private Button btn_x;
        private Coroutine coroutime;
        private Text roundTxt;
        private Transform root;
        public override void initView()
        {
            root = transform.Find("ContentRoot");
            roundTxt = root.Find("roundStart/root/zi/02/Text").GetComponent<Text>();
            btn_x = root.Find("btn_close").GetComponent<Button>();
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorRoundPlayView>();
                if (coroutime != null)
                {
                    StopCoroutine(coroutime);
                }

                EventCenter.Instance.SendEvent(EVENT_TYPE.DEF_ANCHOR_ROUND_START);
            });
        }
        
        #region event 
        protected override void OnEnable()
        {
            base.OnEnable();
            // Init is registered before SendInfo, so a refresh raised in response reaches it.
            EventCenter.Instance.Register(EVENT_TYPE.DEF_ANCHOR_INFO_REFRESH, Init);
            Singleton<DefendingAnchorMgr>.Instance.SendInfo(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            EventCenter.Instance.Unregister(EVENT_TYPE.DEF_ANCHOR_INFO_REFRESH, Init);
        }
        #endregion

        public void Init()
        {
            root.gameObject.SetActive(true);
            // coroutime holds the latest countdown, which the close button stops.
            coroutime = StartCoroutine(TimeCountDown(TOTAL_TIME));
            int round = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchState.round;
            roundTxt.text = $"第{round.ToString()}轮";
        }

        IEnumerator TimeCountDown(int time)
        {
            // With TOTAL_TIME 3 the loop waits 1 s three times, so Over runs about 3 s after Init.
            while (time > 0)
            {
                yield return new WaitForSeconds(1);
                time--;
            }

            Over();
        }

        void Over()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorRoundPlayView>();
        }
    }
}
