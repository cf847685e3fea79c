/*
 * Shows the peak race anchor rankings under day tabs: tab 0 is the weekly board, tab 1 the current
 * day's board, and each later tab an earlier day. Awake turns each child of the tab scroll content
 * into a GameToggle whose selection calls SwitchTab. OnEnable hides tabs beyond the current day
 * and selects tab 0. SwitchTab requests page 1 of the chosen board, and UpdateRankList reloads the
 * list on page 1 and appends later pages. RankListNextPage asks for the next page of the same
 * board until totalPage is reached. PeakRaceRankListData is the page payload received by both this
 * view and the fan list view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace DDZ.UI
{
    /// <summary>
    /// One page of a board: rankList holds its rows, page its number and totalPage the page count;
    /// rank and score describe the current user and are shown by the fan list view.
    /// </summary>
    public class PeakRaceRankListData
    {
        public List<PeakRaceRankListItem> rankList;
        public int totalPage;
        public int perPageCount;
        public int page;
        public int rank;
        public long score;
    }
    
    
    public class UIPeakRaceRankingListView : UIAniBaseView
    {

        private List<MButton> ButtonList = new List<MButton>();
        private List<GameToggle> toggles = new List<GameToggle>();
        /// <summary>
        /// Starts at -1 so the first SwitchTab(0) passes the same-tab check.
        /// </summary>
        private int curTabIndex = -1;

        private enum MButtonEventID
        {
            btn_close = 1
        }

        private int totalPage = -1;
        private int curPage = 1;

        public ScrollRect lisTab;
        public Text txtCol3;
        public PeakRaceRankingListComponent lisAnchor;
        public GameObject noData;
        
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        
        public void InitUi()
        {
            var components = this.gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();
            lisTab = components.CurrentObject() as ScrollRect;
            txtCol3 = components.CurrentObject() as Text;
            lisAnchor = components.CurrentObject() as PeakRaceRankingListComponent;
            noData = components.CurrentObject() as GameObject;
        }

        private void RegisterButton()
        {
            var components = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = components.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var btn = ButtonList[i];
                AddButtonListener(btn);
            }
        }

        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i-- )
            {
                var btn = ButtonList[i];
                RemoveButtonListener(btn);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(this.OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        #region Mono

        protected override void Awake()
        {
            base.Awake();
            RegisterButton();
            var content = lisTab.transform.GetChild(0);
            for (int i = 0; i < content.childCount; i++)
            {
                // Copied so each toggle's handler keeps its own index instead of the shared loop
                // variable.
                var index = i;
                var toggle = new GameToggle(content.GetChild(i).gameObject);
                toggle.onValueChanged = (isOn) =>
                {
                    if (isOn)
                    {
                        SwitchTab(index);
                    }
                };
                toggles.Add(toggle);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            OnShow(0);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }

        #endregion

        #region Event

        public override void OnAddListener()
        {
            EventCenter.Instance.Register(EventType.HTTPPeakMatchFanRankList, UpdateRankList);
            EventCenter.Instance.Register(EventType.HTTPPeakMatchFanRankListNextPage, RankListNextPage);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventType.HTTPPeakMatchFanRankList, UpdateRankList);
            EventCenter.Instance.Unregister(EventType.HTTPPeakMatchFanRankListNextPage, RankListNextPage);
        }

        private void OnShow(int index)
        {
            // Toggle i stays visible only while i is at most currentDay. Example on day 3: toggles
            // 0 to 3 show, meaning weekly, day 3, day 1 and day 2.
            var day = PeakRaceMgr.Instance.peakMatchInfo.currentDay;
            for (int i = 0; i < toggles.Count; i++)
            {
                if (i > day)
                {
                    toggles[i].SetActive(false);
                }
                else
                {
                    toggles[i].SetActive(true);
                }
            }
            // Vertical scrolling is turned on from day 6, when up to seven toggles are visible.
            if(day > 5)
            {
                lisTab.vertical = true;
            }
            else
            {
                lisTab.vertical = false;
            }
            if (!toggles[index].IsOn)
            {
                toggles[index].IsOn = true;
            }
            else
            {
                SwitchTab(index);//选中了之后手动触发选中函数
            }
        }

        private void SwitchTab(int index)
        {
            // Reselecting the current tab returns here, so it sends no new request.
            if (curTabIndex == index)
            {
                return;
            }
            curTabIndex = index;
            curPage = 1;
            // Board choice: tab 0 is weekly, tab 1 is the current day capped at 7, and tab n from
            // 2 up is day n−1. For example, tab 3 asks for day 2, and on day 9 tab 1 asks for day
            // 7.
            if (index == 0)
            {
                PeakRaceMgr.Instance.SendPeakMatchAnchorRankList(curPage);//主播周排行榜
            }
            else if (index == 1)
            {
                var day = PeakRaceMgr.Instance.peakMatchInfo.currentDay > 7 ? 7 : PeakRaceMgr.Instance.peakMatchInfo.currentDay;
                PeakRaceMgr.Instance.SendPeakMatchAnchorDailyRankList(curPage, day);//主播每日排行榜
            }
            else
            {
                PeakRaceMgr.Instance.SendPeakMatchAnchorDailyRankList(curPage, index - 1);//主播每日排行榜
            }
            // The third column header reads as accumulated popularity for the weekly board and
            // plain popularity for daily boards.
            if (index == 0)
            {
                txtCol3.text = "累计人气值";
            }
            else
            {
                txtCol3.text = "人气值";
            }
        }

        private void UpdateRankList(System.Object obj)
        {
            var data = obj as PeakRaceRankListData;

            // Page 1 starts a board afresh: paging resets, and the list is cleared and reloaded,
            // typed as daily for tabs above 0. The reload runs before the empty check, so an empty
            // first page leaves an empty list with the no-data marker showing.
            if (data.page == 1)
            {
                totalPage = data.totalPage;
                curPage = 1;
                lisAnchor.ClearData();
                lisAnchor.ReloadData(data.rankList, data.perPageCount, curTabIndex > 0 ? PeakRaceRankListType.AnchorDailyRankList : PeakRaceRankListType.AnchorRankList);
                //无上榜数据
                if (data.rankList == null || data.rankList.Count == 0)
                {
                    noData.SetActiveEx(true);
                    return;
                }
                noData.SetActiveEx(false);
            }
            else
            {
                // Later pages are appended only while the no-data marker is hidden, so nothing is
                // added after an empty first page.
                if (!noData.activeSelf)
                {
                    lisAnchor.AddData(data.rankList, data.page);
                }
            }
        }

        private void RankListNextPage()
        {
            // Uses the same tab-to-board mapping as SwitchTab. Example with totalPage 2 on tab 4:
            // it sends one request, for page 2 of day 3, and later calls send nothing.
            if (curPage < totalPage)
            {
                curPage++;
                if (curTabIndex == 0)
                {
                    PeakRaceMgr.Instance.SendPeakMatchAnchorRankList(curPage);
                }
                else if (curTabIndex == 1)
                {
                    var day = PeakRaceMgr.Instance.peakMatchInfo.currentDay > 7 ? 7 : PeakRaceMgr.Instance.peakMatchInfo.currentDay;
                    PeakRaceMgr.Instance.SendPeakMatchAnchorDailyRankList(curPage, day);
                }
                else
                {
                    PeakRaceMgr.Instance.SendPeakMatchAnchorDailyRankList(curPage, curTabIndex - 1);
                }
            }
        }

        #endregion

        #region OnButtonClick

        public override void OnButtonClick(MButton mButton)
        {
            base.OnButtonClick(mButton);
            // The base handler runs before the repeat-click guard and sees every click.
            if (mButton == null || mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_close:
                    DDZUIMgr.Instance.CloseWindow<UIPeakRaceRankingListView>(true);
                    Resources.UnloadUnusedAssets();
                    break;
            }
        }

        #endregion
    }
}
