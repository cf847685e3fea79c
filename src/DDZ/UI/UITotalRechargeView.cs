/*
 * Shows the entries of TotalRechargeMgr.totalRechargeCloneList in a recycling scroller, with a
 * countdown to the activity's end time. OnEnable registers three events and then requests the
 * info; the info reply runs Init, which sets the countdown text, reloads the scroller and starts a
 * one-second countdown coroutine. The refresh event only sends the request again, so the next info
 * reply redraws everything. The scroller pulls its cell count and cells through the delegate
 * methods below, which read the manager's list. OnDisable removes the event handlers and scrolls
 * back to the top, so the next opening starts there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;
using EvmeTia;
using Spine.Unity;

namespace DDZ.UI
{
    public class UITotalRechargeView : UIAniBaseView, IEnhancedScrollerDelegate
    {
        private const string scrollerPath = "ContentRoot/scroller";
        private EnhancedScroller scroller;
        private EnhancedScrollerCellView cellViewPrefab;
        private Button btn_close;
        private UISoundButton rechargeBtn;
        private Text endTime;
        private Transform contentRoot;
        private Button uiMaskBtn;

        public override void initView()
        {
            base.initView();
            contentRoot = transform.Find("ContentRoot");
            scroller = contentRoot.Find("scroller").GetComponent<EnhancedScroller>();
            // Setting the delegate makes the scroller call GetNumberOfCells, GetCellViewSize and
            // GetCellView on this view.
            scroller.Delegate = this;
            cellViewPrefab = contentRoot.Find("prefabs/TotalRechargeItem").GetComponent<EnhancedScrollerCellView>();
            endTime = contentRoot.Find("endTime").GetComponent<Text>();
            uiMaskBtn = contentRoot.Find("uiMaskBtn").GetComponent<Button>();

            btn_close = contentRoot.Find("btn_close").GetComponent<Button>();
            // Each button's listeners are cleared before one is added, so running initView again
            // leaves one handler, not two.
            btn_close.onClick.RemoveAllListeners();
            btn_close.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITotalRechargeView>(true);
            });

            rechargeBtn = contentRoot.Find("rechargeBtn").GetComponent<UISoundButton>();
            rechargeBtn.RemoveAllListeners();
            rechargeBtn.AddListener(() => {
                // Opens the store on its diamond page, with TotalRecharge as the view to go back
                // to.
                MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.TotalRecharge);
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "TotalRecharge", new string []{"card1", "pay_btn"});
            });

            uiMaskBtn.onClick.RemoveAllListeners();
            // The mask hides itself when clicked and announces it; the TotalRechargeMask event
            // shows it again through ShowMask.
            uiMaskBtn.onClick.AddListener(() => {
                this.uiMaskBtn.gameObject.SetActive(false);
                EventCenter.Instance.SendEvent(EventMsg.ShowTotalRechargeViewBtn);
            });
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Handlers are registered before the request goes out, so the reply event is caught.
            RegisterEvent();
            Request();
        }

        private void RegisterEvent()
        {
            EventCenter.Instance.Register(EventMsg.TotalRechargeInfoRsp, Init);
            EventCenter.Instance.Register(EventMsg.TotalRechargeInfoRspRefresh, Refresh);
            EventCenter.Instance.Register(EventMsg.TotalRechargeMask, ShowMask);
        }

        private void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(EventMsg.TotalRechargeInfoRsp, Init);
            EventCenter.Instance.Unregister(EventMsg.TotalRechargeInfoRspRefresh, Refresh);
            EventCenter.Instance.Unregister(EventMsg.TotalRechargeMask, ShowMask);
        }

        private void Request()
        {
            TotalRechargeMgr.Instance.SendInfo();
        }

        private void ShowMask()
        {
            this.uiMaskBtn.gameObject.SetActive(true);
        }

        private void Init()
        {
            var info = TotalRechargeMgr.Instance.totalRechargeInfo;
            // The remaining seconds are the end time minus the current UTC seconds; for example an
            // end time of 1000 and a current time of 400 give 600.
            endTime.text = GameUtils.GetLastTimeStrSp(int.Parse((info.endTime - GameUtils.GetUniversalTimeSec()).ToString()));
            ReloadScrollerData();
            // Counts down from the same remaining value, one step per real second.
            StartCoroutine(TimeCountDown(info.endTime - GameUtils.GetUniversalTimeSec()));
        }

        IEnumerator TimeCountDown(long time)
        {
            // The loop redraws and then waits a second; with a remaining time of 0 or less it
            // never runs, and the zero text is shown at once.
            while (time > 0)
            {
                endTime.text = GameUtils.GetLastTimeStrSp(int.Parse(time.ToString()));
                yield return new WaitForSeconds(1f);
                time--;
            }

            endTime.text = "00时00分00秒";
        }

        private void Refresh()
        {
            Request();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnregisterEvent();
            SetScrollerPosition();
        }

        private void SetScrollerPosition()
        {
            var scrollRect = scroller.GetComponent<ScrollRect>();
            // Vector2.one is the top-left of a ScrollRect, because a vertical position of 1 is the
            // top.
            scrollRect.normalizedPosition = Vector2.one;
        }

        // call this to reload the data in the scroller
        private void ReloadScrollerData()
        {
            scroller.ReloadData();
        }


        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // Gives zero cells until the info reply has arrived, so an early reload draws an empty
            // list.
            return TotalRechargeMgr.Instance.totalRechargeInfo != null ? TotalRechargeMgr.Instance.totalRechargeCloneList.Count : 0;
        }


        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every cell gets the same height of 118 units.
            return 118f;
        }


        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The scroller hands back a recycled view when one of this prefab's type is free; the
            // cast assumes that the prefab carries TotalRechargeItem.
            TotalRechargeItem cellView = scroller.GetCellView(cellViewPrefab) as TotalRechargeItem;
            cellView.name = "Cell " + dataIndex.ToString();
            // Passes the entry's own index field together with the entry itself.
            cellView.SetData(TotalRechargeMgr.Instance.totalRechargeCloneList[cellIndex].index, TotalRechargeMgr.Instance.totalRechargeCloneList[cellIndex]);
            return cellView;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Clearing the delegate stops the scroller from calling back into this view once it is
            // gone.
            if (scroller != null)
            {
                scroller.Delegate = null;
                scroller.ClearAll();
                scroller = null;
            }
        }

    }
}
