/*
 * Shows donation messages one at a time as pop-up barrage items under ContentRoot. Init takes the
 * manager's donation list as the baseline. Each UI_DEFENDINGANCHOR_DONATE_SHOW event runs
 * BarrageRefresh, which compares the manager's list count with the last one seen and queues the
 * difference. Play drains that queue one entry per call and reschedules itself with Invoke every
 * two seconds until OnDisable cancels it. Each tick destroys the previous clone before making the
 * next, so at most one pop-up exists at a time.
 */
using DG.Tweening;
using Google.Protobuf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using QFramework;


namespace DDZ.UI
{
    public class UIDefendingAnchorBarrageView : UIBaseView
    {
        private Transform root;

        private GameObject barrageSampleItem;

        private GameObject popObj;

        /// <summary>
        /// Pending donation strings, filled by BarrageRefresh and consumed one per Play tick. Init
        /// recreates it empty, so entries left when the view is disabled are dropped on the next
        /// enable.
        /// </summary>
        public Queue<string> barrageQueue;

        public List<string> lastBarrageList;
        public List<string> curBarrageList;

        /// <summary>
        /// True until the first BarrageRefresh after Init; that first call only records the list as
        /// the baseline and enqueues nothing.
        /// </summary>
        public bool flag;

        /// <summary>
        /// Format for a type-1 donation: {0} is the nickname field and {1} is the third
        /// comma-separated field.
        /// </summary>
        public const string DonateShowConstStr2 = "{0}助力 {1}";

        public override void initView()
        {
            root = transform.Find("ContentRoot");
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // Init must run before Play, because Play reads barrageQueue.Count and needs the queue
            // Init creates.
            Init();

            Play();

            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_DONATE_SHOW, BarrageRefresh);
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_DONATE_SHOW, BarrageRefresh);

            // Ends the self-rescheduling Play chain, so the Play call in a later OnEnable does not
            // leave two chains running side by side.
            CancelInvoke("Play");
        }
        
        public void Init()
        {
            barrageQueue = new Queue<string>();
            // Both fields point to the same list object from the manager, so they start with equal
            // counts.
            lastBarrageList = Singleton<DefendingAnchorMgr>.Instance._donateShowList2;
            curBarrageList = Singleton<DefendingAnchorMgr>.Instance._donateShowList2;
            flag = true;
        }
     
        private void BarrageRefresh()
        {
            lastBarrageList = Singleton<DefendingAnchorMgr>.Instance._donateShowList2;
            if (!flag)
            {
                // Only growth queues anything; a shorter or equal list just becomes the new
                // baseline. Example: 5 entries last time and 8 now enqueues indices 0, 1 and 2 of
                // the new list.
                if (lastBarrageList.Count > curBarrageList.Count)
                {
                    // 这次传的助力条数比上次助力条数多
                    // 需要将上次的和这次的相比较 新增的部分添加到弹幕队列中播放
                    for (int i = 0; i < lastBarrageList.Count - curBarrageList.Count; i++)
                    {
                        barrageQueue.Enqueue(lastBarrageList[i]);
                    }
                }
            }
            flag = false;
            curBarrageList = lastBarrageList;
           
        }
   
        private void Play()
        {
            var attestationView = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIAttestationView>();
            // Destroying the previous clone first keeps at most one barrage on screen, each
            // lasting about one two-second tick.
            if (popObj)
            {
                Destroy(popObj);
            }
            if (barrageQueue.Count > 0)
            {
                {
                    Transform parentTransform = root;
                    string donateStr = barrageQueue.Dequeue();
                    string[] stringSeparators = new string[] { "," };
                    // A type-1 entry needs at least three fields, because contentDonateStrs[2] is
                    // read. A fourth field must be a whole number, because long.Parse throws
                    // otherwise.
                    string[] contentDonateStrs = donateStr.Split(stringSeparators, StringSplitOptions.None);
                    //助力信息拆分成以下
                    //长度包括3和4， 1,玩家昵称,k,显示vip时传入当前金额
                    string contentStr = "";

                    if ("1".Equals(contentDonateStrs[0], StringComparison.Ordinal))
                    {
                        string nickStr = contentDonateStrs[1];
                        contentStr = string.Format(DonateShowConstStr2, nickStr, contentDonateStrs[2]);
                        // Example: "1,A,5k,20000000000" has four fields and 20000000000 >=
                        // 10000000000, so the VIP item gets only the nickname and the formatted
                        // amount. "1,A,5k", or a smaller fourth field, falls through to the plain
                        // item showing "A助力 5k".
                        if (contentDonateStrs.Length == 4 && long.Parse(contentDonateStrs[3]) >= 10000000000)
                        {
                            barrageSampleItem = root.Find("DefendingAnchorVipBarrageItem").gameObject;
                            // The hidden template is switched on only while it is cloned and then
                            // hidden again. Only the copy stays visible, and the template stays in
                            // place for the next Find.
                            barrageSampleItem.SetActive(true);
                            popObj = Instantiate(barrageSampleItem, parentTransform).gameObject;
                            popObj.SetActive(true);
                            barrageSampleItem.SetActive(false);
                            contentStr = nickStr;
                            // The component is added when the clone lacks it, so InitItemInfo
                            // always has a target.
                            DefendingAnchorVipBarrageItem item = popObj.GetComponent<DefendingAnchorVipBarrageItem>();
                            if (item == null)
                            {
                                item = popObj.AddComponent<DefendingAnchorVipBarrageItem>();
                            }
                            item.InitItemInfo(contentStr, GameCommon.ConvertLongNum2DisplayStr(long.Parse(contentDonateStrs[3])));
                        }
                        else
                        {
                            barrageSampleItem = root.Find("DefendingAnchorBarrageItem").gameObject;
                            barrageSampleItem.SetActive(true);
                            popObj = Instantiate(barrageSampleItem, parentTransform).gameObject;
                            popObj.SetActive(true);
                            barrageSampleItem.SetActive(false);
                            DefendingAnchorBarrageItem item = popObj.GetComponent<DefendingAnchorBarrageItem>();
                            if (item == null)
                            {
                                item = popObj.AddComponent<DefendingAnchorBarrageItem>();
                            }
                            item.InitItemInfo(contentStr);
                        }
                    }
                    else
                    {
                        barrageSampleItem = root.Find("DefendingAnchorBarrageItem").gameObject;
                        barrageSampleItem.SetActive(true);
                        popObj = Instantiate(barrageSampleItem, parentTransform).gameObject;
                        popObj.SetActive(true);
                        barrageSampleItem.SetActive(false);
                        DefendingAnchorBarrageItem item = popObj.GetComponent<DefendingAnchorBarrageItem>();
                        if (item == null)
                        {
                            item = popObj.AddComponent<DefendingAnchorBarrageItem>();
                        }
                        // Entries whose first field is not "1" are shown as the whole raw string.
                        item.InitItemInfo(donateStr);
                    }
                    // Pop-in effect: the scale goes from 0 to 1.2 over 0.33 s with OutCubic, then
                    // back to 1 over 0.12 s after a 0.05 s pause, about 0.5 s in all.
                    popObj.transform.localScale = Vector3.zero;
                    Tweener popObjTweener = popObj.transform.DOScale(1.2f, 0.33f).SetEase(Ease.OutCubic);
                    popObjTweener.onComplete += () =>
                    {
                        popObj.transform.DOScale(1f, 0.12f).SetDelay(0.05f);
                    };
                }
            }
            float second = 2f;
            // Play is rescheduled on every call, even when the queue was empty, so the queue is
            // polled every two seconds while the view is enabled.
            Invoke("Play", second);
        }
    }
}
