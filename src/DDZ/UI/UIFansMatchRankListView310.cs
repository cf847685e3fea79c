/*
 * Shows fan match history under a row of tabs. The first tab lists the player's own entries, and
 * there is one tab per anchor returned with page 1 of the player's history. Enabling the view
 * requests page 1 of the user history. Result events then rebuild the tabs and fill or extend the
 * list, and FansMatchLisNextPage asks for the next page of whichever tab is selected. curTabIndex
 * is 0 for the player's tab and n for tabs[n-1]. After a click, a 0.3-second cooldown kept by
 * Update blocks further tab switches.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;

namespace DDZ.UI
{
    public class UIFansMatchRankListView310 : UIAniBaseView
    {
        /// <summary>
        /// Wraps one cloned tab object. It needs children named selected and unselected, each with
        /// a Text child. Both texts hold the same string, so selecting a tab only swaps which child
        /// is visible.
        /// </summary>
        public class TabItem
        {
            public Action onClick;

            private GameObject resGo;
            private GameObject objSelect;
            private GameObject objUnselect;
            private Text txtSelect;
            private Text txtUnselect;
            private UISoundButton btnTab;

            public TabItem(GameObject obj)
            {
                this.resGo = obj;
                this.objSelect = obj.transform.Find("selected").gameObject;
                this.objUnselect = obj.transform.Find("unselected").gameObject;
                this.txtSelect = obj.transform.Find("selected/Text").GetComponent<Text>();
                this.txtUnselect = obj.transform.Find("unselected/Text").GetComponent<Text>();
                this.btnTab = obj.GetComponent<UISoundButton>();
                this.btnTab.AddListener(this.OnbtnTabClicked);
            }

            public void SetText(string text)
            {
                this.txtSelect.text = text;
                this.txtUnselect.text = text;
            }

            public void Select(bool select)
            {
                this.objSelect.SetActiveEx(select);
                this.objUnselect.SetActiveEx(!select);
            }

            public void SetActive(bool active)
            {
                this.resGo.SetActiveEx(active);
            }

            private void OnbtnTabClicked()
            {
                this.onClick?.Invoke();
            }
        }

        public UISoundButton btnClose;

        public GameObject lisTab;

        public GameObject tabItem;

        public FansMatchRankingListComponent310 lisContent;

        public FansMatchRankingListItem310 itemNode;

        public GameObject objNoData;

        /// <summary>
        /// Anchor tabs, reused across refreshes. Surplus tabs are hidden, not destroyed.
        /// </summary>
        private List<TabItem> tabs = new List<TabItem>();

        /// <summary>
        /// Created the first time page 1 of the user history arrives, and reused after that.
        /// </summary>
        private TabItem userTab;

        /// <summary>
        /// -1 until the user tab exists. After that, 0 means the user tab and n means tabs[n-1].
        /// </summary>
        private int curTabIndex = -1;

        /// <summary>
        /// Set from each page-1 result. curPage counts the pages requested for the current tab.
        /// </summary>
        private int totalPage = -1;

        private int curPage = 1;

        /// <summary>
        /// Cleared by a tab click and restored by Update after 0.3 seconds.
        /// </summary>
        private bool canSwitchTab = true;

        private float timeBuffer = 0;
        /// <summary>
        /// Kept so that RankListNextPage can turn curTabIndex into an anchor id.
        /// </summary>
        private List<FansMatchUserHistoryAnchorItem310> anchorList;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();

            btnClose = uiRuntimeComponents.CurrentObject() as UISoundButton;
            lisTab = uiRuntimeComponents.CurrentObject() as GameObject;
            tabItem = uiRuntimeComponents.CurrentObject() as GameObject;
            lisContent = uiRuntimeComponents.CurrentObject() as FansMatchRankingListComponent310;
            itemNode = uiRuntimeComponents.CurrentObject() as FansMatchRankingListItem310;
            objNoData = uiRuntimeComponents.CurrentObject() as GameObject;

        }

        protected override void Awake()
        {
            base.Awake();
            this.btnClose.AddListener(this.OnbtnCloseClicked);
            this.tabItem.SetActiveEx(false);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchUserHistory(1);
        }
        private void Start()
        {
            this.rectTransform.anchoredPosition3D = new Vector3(0, 0, -500);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        private void Update()
        {
            if (!this.canSwitchTab)
            {
                // The time is summed across frames. For example, after a click, four frames of 0.1
                // s reach 0.4 > 0.3, which re-enables switching and resets the buffer.
                this.timeBuffer += Time.deltaTime;
                if (this.timeBuffer > 0.3f)
                {
                    this.timeBuffer = 0;
                    this.canSwitchTab = true;
                }
            }
        }

        public override void OnAddListener()
        {
            EventCenter.Instance.Register(EventID.FansMatchUserHistoryResult, this.UpdateUserHistory);
            EventCenter.Instance.Register(EventID.FansMatchAnchorHistoryResult, this.UpdateAnchorHistory);
            EventCenter.Instance.Register(EventID.FansMatchLisNextPage, this.RankListNextPage);
        }
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventID.FansMatchUserHistoryResult, this.UpdateUserHistory);
            EventCenter.Instance.Unregister(EventID.FansMatchAnchorHistoryResult, this.UpdateAnchorHistory);
            EventCenter.Instance.Unregister(EventID.FansMatchLisNextPage, this.RankListNextPage);
        }

        /// <summary>
        /// Anchors are taken only from page 1, so later pages extend the list without rebuilding
        /// the tabs.
        /// </summary>
        private void UpdateUserHistory(object obj)
        {
            FansMatchUserHistoryResult310 result = obj as FansMatchUserHistoryResult310;
            if (result.page == 1)
                this.UpdateAnchorList(result.anchors);
            this.UpdateHistoryList(result.history, result.page, result.totalPage);
        }

        /// <summary>
        /// Anchor history carries no anchor list, so the tabs stay as they are.
        /// </summary>
        private void UpdateAnchorHistory(object obj)
        {
            FansMatchAnchorHistoryResult310 result = obj as FansMatchAnchorHistoryResult310;
            this.UpdateHistoryList(result.history, result.page, result.totalPage);
        }

        /// <summary>
        /// Builds the user tab once, then sizes the anchor tab pool to match the anchors and
        /// rebinds each tab's text and click handler.
        /// </summary>
        private void UpdateAnchorList(List<FansMatchUserHistoryAnchorItem310> anchors)
        {
            this.anchorList = anchors;
            if (this.userTab == null)
            {
                this.userTab = GenerateTabItem();
                this.userTab.SetText("我参加的");
                this.userTab.SetActive(true);
                this.userTab.Select(true);
                this.curTabIndex = 0;
                this.userTab.onClick = () =>
                {
                    // Clicking the selected tab, or clicking during the cooldown, does nothing.
                    if (this.curTabIndex == 0) return;
                    if (!this.canSwitchTab) return;
                    this.canSwitchTab = false;
                    // curTabIndex is not 0 here, so the tab being left is the anchor tab
                    // tabs[curTabIndex-1].
                    this.tabs[this.curTabIndex - 1].Select(false);
                    this.curTabIndex = 0;
                    this.userTab.Select(true);
                    MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchUserHistory(1);
                };
            }

            if (anchors != null && anchors.Count > 0)
            {
                // The pool grows by the shortfall. For example, 2 tabs and 5 anchors create 3
                // more. In the other direction, 5 tabs and 2 anchors hide tabs[2] to tabs[4].
                if (anchors.Count > this.tabs.Count)
                {
                    int repNum = anchors.Count - this.tabs.Count;
                    for (int i = 0; i < repNum; i++)
                    {
                        TabItem item = GenerateTabItem();
                        this.tabs.Add(item);
                    }
                }
                else
                {
                    for (int i = anchors.Count; i < this.tabs.Count; i++)
                    {
                        tabs[i].SetActive(false);
                    }
                }

                for (int i = 0; i < anchors.Count; i++)
                {
                    tabs[i].SetText(anchors[i].name);
                    tabs[i].SetActive(true);
                    // Copied on each pass because a C# for-loop variable is shared by all
                    // closures. Without the copy, every tab would see the final value of i.
                    int index = i + 1;
                    tabs[i].onClick = () =>
                    {
                        if (curTabIndex == index) return;
                        if (!canSwitchTab) return;

                        canSwitchTab = false;
                        if (curTabIndex == 0)
                        {
                            userTab.Select(false);
                        }
                        else
                        {
                            this.tabs[this.curTabIndex - 1].Select(false);
                        }
                        curTabIndex = index;
                        this.tabs[this.curTabIndex - 1].Select(true);
                        // Uses the anchors list captured by this call and always requests page 1
                        // of that anchor.
                        MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchAnchorHistory(anchors[curTabIndex - 1].anchorId, 1);
                    };
                }

            }
            else
            {
                // With no anchors, every pooled tab is hidden and only the user tab remains.
                foreach (var item in tabs)
                    item.SetActive(false);
            }
        }

        /// <summary>
        /// Page 1 resets the paging state and replaces the list contents. Later pages are appended.
        /// The no-data marker is only set or cleared on page 1.
        /// </summary>
        private void UpdateHistoryList(List<FansMatchHistoryItem310> historyItems, int page, int totalPage)
        {
            if (page == 1)
            {
                this.totalPage = totalPage;
                this.curPage = 1;
                if (historyItems == null || historyItems.Count == 0)
                {
                    this.lisContent.ClearData();
                    this.objNoData.SetActiveEx(true);
                    return;
                }
                this.lisContent.ReloadData(historyItems, 5);
                this.objNoData.SetActiveEx(false);
            }
            else
            {
                this.lisContent.AddData(historyItems);
            }
        }

        private void RankListNextPage()
        {
            // Stops at the last page. For example, with totalPage 3, a request at curPage 3 sends
            // nothing.
            if (curPage < totalPage)
            {
                curPage++;
                if (this.curTabIndex == 0)
                {
                    MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchUserHistory(this.curPage);
                } else
                {
                    MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchAnchorHistory(this.anchorList[this.curTabIndex - 1].anchorId, this.curPage);
                }
            }
        }

        /// <summary>
        /// Clones the template under lisTab. Awake hid the template, so the clone starts hidden
        /// until SetActive(true) is called.
        /// </summary>
        private TabItem GenerateTabItem()
        {
            return new TabItem(GameObject.Instantiate(this.tabItem, this.lisTab.transform));
        }


        private void OnbtnCloseClicked()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFansMatchRankListView310>();
        }

    }
}
