/*
 * Shows a match-found popup with a three-second auto-close countdown and two buttons that appear
 * after a delay. initView puts the window on the Popup sorting layer, hides the close and OK
 * buttons, and schedules both to reappear after 2.1 seconds. Every enable starts the countdown.
 * Whichever path ends the window (close, OK, or the countdown reaching zero), it closes the window
 * and raises SniperAnchorMatchAgainEvent.
 */
using System.Collections;
using System.Collections.Generic;

using DDZ.UI;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class UISniperAnchorMatchedView : UIBaseView
    {
        Button btn_x;
        Button okBtn;
        Animator animator;
        Text timeCount;

        private int TOTAL_TIME = 3;
        private Coroutine coroutime;
        public override void initView()
        {
            // A Canvas is added when the window has none, so that the Popup sorting layer can be
            // set on this window.
            var canvas = transform.GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }
            canvas.sortingLayerName = "Popup";
            Transform contentRoot = transform.Find("ContentRoot");
            timeCount = contentRoot.Find("timeCount").GetComponent<Text>();
            btn_x = contentRoot.Find("btn_close").GetComponent<Button>();
            // Both buttons stay hidden for 2.1 seconds, before the 3-second auto-close, so they
            // can be clicked for roughly the last second.
            btn_x.gameObject.SetActiveEx(false);
            Timer.DelayCallBack(2.1f, (objs) =>
            {
                btn_x.gameObject.SetActiveEx(true);

            });
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() =>
            {
                DDZUIMgr.Instance.CloseWindow<UISniperAnchorMatchedView>();
                // The countdown is stopped so that it cannot reach Over after a manual close.
                if (coroutime != null)
                {
                    StopCoroutine(coroutime);
                }
                EventCenter.Instance.SendEvent(SniperAnchorMgrEvent.SniperAnchorMatchAgainEvent);
            });
            okBtn = contentRoot.Find("okBtn").GetComponent<Button>();
            okBtn.gameObject.SetActiveEx(false);
            Timer.DelayCallBack(2.1f, (objs) =>
            {
                okBtn.gameObject.SetActiveEx(true);

            });
            okBtn.onClick.RemoveAllListeners();
            okBtn.onClick.AddListener(() =>
            {
                DDZUIMgr.Instance.CloseWindow<UISniperAnchorMatchedView>();
                if (coroutime != null)
                {
                    StopCoroutine(coroutime);
                }
                EventCenter.Instance.SendEvent(SniperAnchorMgrEvent.SniperAnchorMatchAgainEvent);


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
        public void Init()
        {
            timeCount.text = string.Format("{0}秒后自动关闭", TOTAL_TIME);
            coroutime = StartCoroutine(TimeCountDown(TOTAL_TIME));
        }
        /// <summary>
        /// Ticks once a second from TOTAL_TIME down to 0. Over then closes the window and raises
        /// the match-again event, as the buttons do.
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
            DDZUIMgr.Instance.CloseWindow<UISniperAnchorMatchedView>();
            EventCenter.Instance.SendEvent(SniperAnchorMgrEvent.SniperAnchorMatchAgainEvent);


        }



    }
}
