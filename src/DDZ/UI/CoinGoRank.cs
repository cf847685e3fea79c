/*
 * Shows a paginated coin leaderboard window, built from CoinGoMgr.rankResult, with a header row
 * for the local player and a scrolling list of entries. OnEnable resets to page 1 and calls
 * SetView, which rebuilds the header and reloads the list. SetView is also registered for
 * UI_COINGO_RANK_UPDATE, so later data refreshes the window. As the scroller asks for rows through
 * the IEnhancedScrollerDelegate methods, GetCellView spots the row one page from the end and
 * requests the next page. When SetView then runs with page above 1, it appends rows instead of
 * reloading.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using DG.Tweening;
using QFramework;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class CoinGoRank : UIAniBaseView, IEnhancedScrollerDelegate
    {
        public UISoundButton m_btn_close_UISoundButton;

        public EnhancedScroller m_list_EnhancedScroller;

        public CoinGoRankItem m_rankPre_CoinGoRankItem;

        public RectTransform m_myBg_RectTransform;

        public RectTransform m_myBg_Self_RectTransform;

        public RectTransform m_myRank1_RectTransform;

        public RectTransform m_myRank2_RectTransform;

        public RectTransform m_myRank3_RectTransform;

        public Text m_myRankTex_Text;

        public Text m_myName_Text;

        public Text m_myCoin_Text;

        public Text m_myPlayMode_Text;

        public RectTransform m_myRewards_RectTransform;

        public RectTransform m_nullNode_RectTransform;

        public RectTransform m_center_RectTransform;

        public RectTransform m_noRank_RectTransform;

        public Text m_topTitle_Text;

        /// <summary>
        /// A snapshot of CoinGoMgr.rankResult taken in SetView; GetCellView reads rows and the page
        /// size from it.
        /// </summary>
        public CoinGoRankResult rankResult;

        /// <summary>
        /// Copied from rankResult.rankList.Count on each SetView and returned to the scroller as
        /// its cell count.
        /// </summary>
        public int curListCount;

        public int totalPage;

        /// <summary>
        /// The highest page requested so far. OnEnable resets it to 1, and SetView uses it to
        /// choose between a full reload and an append.
        /// </summary>
        public int page =1;

        /// <summary>
        /// The list size at which the last next-page request was sent, or -1 if none has been sent
        /// since the last full reload. GetCellView compares it with curListCount so the same
        /// request is not sent twice.
        /// </summary>
        private int requestedAtCount = -1;

        public override void initView()
        {
            base.initView();
            
            InitUi();
        }

        public void InitUi()
        {
            var uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();

            m_btn_close_UISoundButton = uiRuntimeComponents.CurrentObject() as UISoundButton;
            m_list_EnhancedScroller = uiRuntimeComponents.CurrentObject() as EnhancedScroller;
            m_rankPre_CoinGoRankItem = uiRuntimeComponents.CurrentObject() as CoinGoRankItem;
            m_myBg_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_myBg_Self_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_myRank1_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_myRank2_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_myRank3_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_myRankTex_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_myName_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_myCoin_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_myPlayMode_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_myRewards_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_nullNode_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_center_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_noRank_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_topTitle_Text = uiRuntimeComponents.CurrentObject() as Text;
        }

        protected override void Awake()
        {
            base.Awake();
            // Hides the row prefab and sets this class as the scroller's data source before any
            // SetView runs.
            InitView();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_COINGO_RANK_UPDATE, new EventCenter.EventNoneHandler(SetView));
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_COINGO_RANK_UPDATE, new EventCenter.EventNoneHandler(SetView));
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            // Each opening starts again from the first page, so the SetView that follows takes the
            // reload branch and clears rows left from an earlier opening.
            page = 1;
            SetView();   
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        public override void OnAddListener()
        {
            m_btn_close_UISoundButton.RemoveAllListeners();
            m_btn_close_UISoundButton.AddListener(() =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<CoinGoRank>(true, null);
            }, true, false);
        }

        public override void OnRemoveListener()
        {

        }

        public void InitView()
        {
            m_rankPre_CoinGoRankItem.gameObject.SetActiveEx(false);
            m_noRank_RectTransform.gameObject.SetActiveEx(false);
            m_myRankTex_Text.text = "";
            m_list_EnhancedScroller.Delegate = this;
        }

        public void SetView()
        {
            rankResult = MonoSingleton<CoinGoMgr>.Instance.rankResult;
            curListCount = rankResult.rankList.Count;
            totalPage = rankResult.totalPage;
            // The title comes from the challenge match at CoinGoMgr.matchPage, with a leaderboard
            // suffix added.
            m_topTitle_Text.text = MonoSingleton<CoinGoMgr>.Instance.coinGoChallengeInfoResul.challengeMatches[MonoSingleton<CoinGoMgr>.Instance.matchPage].name + "排行榜";
            m_myBg_RectTransform.gameObject.SetActiveEx(true);
            m_myBg_Self_RectTransform.gameObject.SetActiveEx(false);

            // Ranks 1 to 3 are shown only by these medal nodes, so the branches below leave the
            // rank text alone for them.
            m_myRank1_RectTransform.gameObject.SetActiveEx(rankResult.rank == 1);
            m_myRank2_RectTransform.gameObject.SetActiveEx(rankResult.rank == 2);
            m_myRank3_RectTransform.gameObject.SetActiveEx(rankResult.rank == 3);
            // Rank 0, or any rank beyond rankShow, counts as unranked. With rankShow 100, rank 150
            // shows the no-rank node and rank 42 shows the text 42.
            if (rankResult.rank == 0 || rankResult.rank > rankResult.rankShow)
            {
                m_myRankTex_Text.text = "";
                m_noRank_RectTransform.gameObject.SetActiveEx(true);
            }
            else if(rankResult.rank > 3)
            {
                m_myRankTex_Text.text = rankResult.rank.ToString();
            }
                
            m_myName_Text.text = GameCommon.ConvertLongStr2Short(UserData.Instance.userName,6);
            m_myCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(rankResult.winChip);
            m_myPlayMode_Text.text = rankResult.roomName;

            // Reward slots are fixed children of the container. With 3 slots and 2 rewards, slots
            // 0 and 1 are filled and slot 2 is hidden; rewards beyond the slot count are not
            // shown.
            for (int i = 0; i < m_myRewards_RectTransform.childCount; i++)
            {
                Transform tempItem = m_myRewards_RectTransform.transform.GetChild(i);
                var sbtn = tempItem.GetComponent<UISoundButton>();
                // Old handlers are dropped on every refresh, so a slot never keeps a handler for a
                // reward it no longer shows.
                sbtn.RemoveAllListeners();
                if (rankResult.rewards != null && i < rankResult.rewards.Count)
                {
                    // Declared inside the loop body, so each click handler captures its own reward
                    // rather than the last one.
                    CoinGoReward tempReward = rankResult.rewards[i];
                    tempItem.Find("RawImage").GetComponent<URLRawImage>().ImgUrl = tempReward.pic;
                    tempItem.Find("Text").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(tempReward.count);
                    tempItem.gameObject.SetActiveEx(true);
                    sbtn.AddListener(() =>
                    {
                        MonoSingleton<RewardInfoMgr>.Instance.ShowRewardInfo(tempReward.itemId, tempReward.pic, tempReward.desc, tempReward.tip, tempReward.count, tempItem.transform.position);
                    }, true, true);
                }
                else
                {
                    tempItem.gameObject.SetActiveEx(false);
                }

            }

            // An empty list shows the placeholder node and hides the list area.
            if (curListCount <= 0)
            {
                m_nullNode_RectTransform.gameObject.SetActiveEx(true);
                m_center_RectTransform.gameObject.SetActiveEx(false);
            }
            else
            {
                m_nullNode_RectTransform.gameObject.SetActiveEx(false);
                m_center_RectTransform.gameObject.SetActiveEx(true);
                // Page 1 means fresh data: the request guard is reset and the scroller is rebuilt.
                // A later page only appends rows to those already loaded.
                if (page == 1)
                {
                    requestedAtCount = -1;
                    m_list_EnhancedScroller.ClearAll();
                    m_list_EnhancedScroller.ReloadData();
                }
                else
                {
                    m_list_EnhancedScroller.AddData();
                }
            }
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return curListCount;
        }
        /// <summary>
        /// Every row uses a fixed height of 80.
        /// </summary>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 80;
        }
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // InitView hid the prefab, so views made from it are activated once their data is set.
            var cellView = scroller.GetCellView(m_rankPre_CoinGoRankItem) as CoinGoRankItem;
            cellView.transform.name = string.Format("cellView_{0}", dataIndex);
            cellView.SetDate(rankResult.rankList[dataIndex], dataIndex);
            cellView.gameObject.SetActiveEx(true);

            // A fetch is triggered once the row one page before the end becomes visible. For
            // example, with 40 loaded rows and 20 per page, showing row 20 requests the next page.
            // A second visit to that row before the page arrives sends no further request.
            if (dataIndex == (curListCount - rankResult.perPageCount))
            {
                // No request is sent after the last page, or when one was already sent at this
                // list size. Page is increased before sending, so the next SetView appends.
                if (page < totalPage && requestedAtCount != curListCount)
                {
                    requestedAtCount = curListCount;
                    page++;
                    MonoSingleton<CoinGoMgr>.Instance.SendMsgRank(rankResult.matchIndex,page);
                }
            }
            return cellView;
        }
    }
}
