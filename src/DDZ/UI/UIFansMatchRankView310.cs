/*
 * Shows the ranking of one match, given as ViewData.anchorInfo. InitViewByData requests page 1.
 * Each FansMatchRankListResult adds its entries to rankList, which the scroller reads because this
 * view is its delegate. Building the last cell requests the next page, so scrolling to the end
 * loads more rows. Page 1 also fills the player's own summary row, myNode.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using DDZ.EnhancedUI.EnhancedScroller;
using System;

namespace DDZ.UI
{
    public class UIFansMatchRankView310 : UIAniBaseView, IEnhancedScrollerDelegate
    {
        public class ViewData : UIBaseViewData
        {
            public FansMatchInfo310 anchorInfo;

            public override void ClearData()
            {
            }
        }

        public UISoundButton btnClose;

        public EnhancedScroller lisRank;

        public RectTransform myBg;

        public RectTransform myBgSelf;

        public RectTransform myRank1;

        public RectTransform myRank2;

        public RectTransform myRank3;

        public Text myRankTex;

        public Text myName;

        public Text myPlayCount;

        public Text myCoin;

        public Text myReward;

        public RectTransform nullNode;

        public RectTransform rtCenter;

        public RectTransform noRank;

        public Text topTitle;

        public Text matchType;

        public FansMatchRankItem310 rankPre;

        public UISoundButton btnReturn;

        public RectTransform myNode;
        /// <summary>
        /// Supplies the room, anchor and match ids for every page request.
        /// </summary>
        private FansMatchInfo310 anchorInfo;

        private int totalPage = -1;

        private int curPage = 1;

        private int perPageCount = 5;

        /// <summary>
        /// Holds the entries of all pages received so far. Page 1 clears it.
        /// </summary>
        private List<FansMatchRankInfo310> rankList = new List<FansMatchRankInfo310>();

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
            lisRank = uiRuntimeComponents.CurrentObject() as EnhancedScroller;
            myBg = uiRuntimeComponents.CurrentObject() as RectTransform;
            myBgSelf = uiRuntimeComponents.CurrentObject() as RectTransform;
            myRank1 = uiRuntimeComponents.CurrentObject() as RectTransform;
            myRank2 = uiRuntimeComponents.CurrentObject() as RectTransform;
            myRank3 = uiRuntimeComponents.CurrentObject() as RectTransform;
            myRankTex = uiRuntimeComponents.CurrentObject() as Text;
            myName = uiRuntimeComponents.CurrentObject() as Text;
            myPlayCount = uiRuntimeComponents.CurrentObject() as Text;
            myCoin = uiRuntimeComponents.CurrentObject() as Text;
            myReward = uiRuntimeComponents.CurrentObject() as Text;
            nullNode = uiRuntimeComponents.CurrentObject() as RectTransform;
            rtCenter = uiRuntimeComponents.CurrentObject() as RectTransform;
            noRank = uiRuntimeComponents.CurrentObject() as RectTransform;
            topTitle = uiRuntimeComponents.CurrentObject() as Text;
            matchType = uiRuntimeComponents.CurrentObject() as Text;
            rankPre = uiRuntimeComponents.CurrentObject() as FansMatchRankItem310;
            btnReturn = uiRuntimeComponents.CurrentObject() as UISoundButton;
            myNode = uiRuntimeComponents.CurrentObject() as RectTransform;

        }

        protected override void Awake()
        {
            base.Awake();
            this.rankPre.gameObject.SetActiveEx(false);
            this.myNode.gameObject.SetActiveEx(false);
            this.btnReturn.gameObject.SetActiveEx(false);
            this.btnClose.AddListener(this.OnbtnCloseClicked);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        public override void InitViewByData(UIBaseViewData viewData)
        {
            base.InitViewByData(viewData);

            // Requires the data to be a ViewData with anchorInfo set. Otherwise the cast or the
            // field reads fail.
            this.anchorInfo = (viewData as ViewData).anchorInfo;
            MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchRankList(this.anchorInfo.roomId, this.anchorInfo.anchorId, this.anchorInfo.matchId, 1);
        }

        public override void OnAddListener()
        {
            EventCenter.Instance.Register(EventID.FansMatchRankListResult, this.UpdateRankList);
        }
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventID.FansMatchRankListResult, this.UpdateRankList);
        }

        private void UpdateRankList(object obj)
        {
            FansMatchRankListResult310 result = obj as FansMatchRankListResult310;

            // An empty result on any page shows the empty node and clears the scroller.
            if (result == null || result.ranklist == null || result.ranklist.Count == 0)
            {
                this.nullNode.gameObject.SetActiveEx(true);
                this.lisRank.ClearAll();
                return;
            }
            this.nullNode.gameObject.SetActiveEx(false);
            // Entries are added to rankList on every page; page 1 starts the list afresh.
            if (result.page == 1)
            {
                this.rankList.Clear();
            }
            this.rankList.AddRange(result.ranklist);
            // Assigning the delegate on page 1 makes the scroller load from the refreshed
            // rankList. Later pages only announce the added rows through AddData.
            if (result.page == 1)
            {
                this.totalPage = result.totalPage;
                this.curPage = 1;
                this.lisRank.Delegate = this;

                SetMyNode(result);
            }
            else
            {
                this.lisRank.AddData();
            }
            
        }

        private void RankListNextPage()
        {
            if (curPage < totalPage)
            {
                curPage++;
                MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchRankList(this.anchorInfo.roomId, this.anchorInfo.anchorId, this.anchorInfo.matchId, this.curPage);
            }
        }

        /// <summary>
        /// Ranks 1 to 3 show a badge. A rank above 3 shows its number, and a rank of 0 or less
        /// shows a fixed not-participating label. For example, rank 7 shows "7", and rank 0 shows
        /// the label.
        /// </summary>
        private void SetMyNode(FansMatchRankListResult310 result)
        {
            this.myRank1.gameObject.SetActiveEx(result.rank == 1);
            this.myRank2.gameObject.SetActiveEx(result.rank == 2);
            this.myRank3.gameObject.SetActiveEx(result.rank == 3);
            this.myRankTex.gameObject.SetActiveEx(result.rank > 3 || result.rank <= 0);
            this.myRankTex.text = result.rank > 3 ? result.rank.ToString() : "未参赛";
            this.noRank.gameObject.SetActiveEx(false);

            myName.text = result.nickname;
            myCoin.text = GameCommon.ConvertLongNum2DisplayStr(result.score);
            // Shown as wt/pt. For example, wt 3 and pt 10 give "3/10".
            myPlayCount.text = $"{result.wt}/{result.pt}";
            myReward.text = GameCommon.ConvertLongNum2DisplayStr(result.rewardChip);
            this.myNode.gameObject.SetActiveEx(true);
        }

        private void OnbtnCloseClicked()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFansMatchRankView310>();
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return this.rankList.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Each rank row is 80 units tall.
            return 80;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            FansMatchRankItem310 itemView = scroller.GetCellView(this.rankPre) as FansMatchRankItem310;
            itemView.gameObject.SetActiveEx(true);
            itemView.SetData(this.rankList[dataIndex]);
            // Reaching the last loaded row asks for the next page. RankListNextPage's curPage <
            // totalPage check stops the requests after the final page.
            if (dataIndex == this.rankList.Count - 1)
            {
                this.RankListNextPage();
            }
            return itemView;
        }
    }
}
