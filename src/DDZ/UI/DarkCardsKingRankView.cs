/*
 * Drives a leaderboard panel from the rank info held by DarkCardsKingMgr. RefreshData shows either
 * the list or an empty placeholder. UpdateRankInfo resets the scroller for page 1 or appends for
 * later pages, then fills the local player's own row and, only on its first run, the top-three
 * podium. As the scroller's delegate, the view reports the loaded row count, a fixed row height
 * and filled rank-item cells. GetCellView asks the manager for the next page five rows before the
 * end of the newest page; the field page tracks the last page requested, while the manager's page
 * is the last one received.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DarkCardsKingRankView : DDZMonoBehaviour, IEnhancedScrollerDelegate
    {
        /// <summary>
        /// Shown when the rank list has rows; m_empty_GameObject is shown instead when it has none.
        /// </summary>
        public GameObject m_rank_GameObject;

        public GameObject m_empty_GameObject;

        #region Top

        /// <summary>
        /// Podium slots for ranks one to three, each wrapped by a TopItem.
        /// </summary>
        public GameObject m_first_GameObject;

        public GameObject m_second_GameObject;

        public GameObject m_third_GameObject;
        #endregion

        #region Rank
        /// <summary>
        /// Template whose EnhancedScrollerCellView, a DarkCardsKingRankItem, is handed to the
        /// scroller as the cell prefab.
        /// </summary>
        public GameObject m_rankItem_GameObject;

        /// <summary>
        /// Widgets of the local player's own entry, filled by UpdateRankInfo from the manager's
        /// rank info rather than from a list row.
        /// </summary>
        public Text m_rankidx_Text;

        public URLRawImage m_head_URLRawImage;

        public Text m_playerName_Text;

        public Text m_scoreText_Text;

        public GameObject m_effectRoot_GameObject;

        public ScrollRect m_ScrollView_ScrollRect;
        public EnhancedScroller m_ScrollView_EnhancedScroller;
        public Image chenghao;
        /// <summary>
        /// Row count reported to the scroller; it is set from the list before ReloadData or AddData
        /// runs.
        /// </summary>
        private int curListCount = 0;
        private int page = 0;
        private int totalPage = 0;
        /// <summary>
        /// Created and filled once; later UpdateRankInfo calls leave the podium as it was first
        /// set.
        /// </summary>
        private TopItem first;
        private TopItem sec;
        private TopItem third;
        #endregion

        public void InitUi()
        {
            var uIBehaviourBind = this.gameObject.GetComponent<UIRuntimeComponents>();
            uIBehaviourBind.Reset();

            m_rank_GameObject = uIBehaviourBind.CurrentObject() as GameObject;
            m_empty_GameObject = uIBehaviourBind.CurrentObject() as GameObject;
            m_first_GameObject = uIBehaviourBind.CurrentObject() as GameObject;
            m_second_GameObject = uIBehaviourBind.CurrentObject() as GameObject;
            m_third_GameObject = uIBehaviourBind.CurrentObject() as GameObject;
            m_rankItem_GameObject = uIBehaviourBind.CurrentObject() as GameObject;
            m_rankidx_Text = uIBehaviourBind.CurrentObject() as Text;
            m_head_URLRawImage = uIBehaviourBind.CurrentObject() as URLRawImage;
            m_playerName_Text = uIBehaviourBind.CurrentObject() as Text;
            m_scoreText_Text = uIBehaviourBind.CurrentObject() as Text;
            m_effectRoot_GameObject = uIBehaviourBind.CurrentObject() as GameObject;
            m_ScrollView_ScrollRect = uIBehaviourBind.CurrentObject() as ScrollRect;
            m_ScrollView_EnhancedScroller = uIBehaviourBind.CurrentObject() as EnhancedScroller;
            chenghao = uIBehaviourBind.CurrentObject() as Image;
        }

        private void RegisterButton()
        {
            var curBtnBind = this.gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = curBtnBind.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!this.ButtonList.Contains(mButton))
                {
                    this.ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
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

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            if (mButton.HasBeenClicked())
                return;

            _ = mButton.eventID;
            
        }

        /// <summary>
        /// InitUi must run before InitView, which sets the scroller's Delegate from the bound
        /// field; the delegate has to be in place before any reload asks it for cells.
        /// </summary>
        protected void Awake()
        {
            InitUi();
            InitView();
            RegisterButton();
        }

        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }

        protected void OnEnable()
        {

        }

        protected void OnDisable()
        {

        }

        protected void OnDestroy()
        {
            UnRegisterButton();
        }

        #region Public


        public void OnAddListener()
        {

        }

        public void OnRemoveListener()
        {

        }

        // Functions 方法组 -------------------------------------------          

        public void InitView()
        {
            //滚动视图
            m_ScrollView_EnhancedScroller.Delegate = this;
        }
        /// <summary>
        /// UpdateRankInfo reads ranklist[0] without a check, so it is only called here when the
        /// list has at least one row.
        /// </summary>
        public void RefreshData()
        {
            if (MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo.ranklist.Count > 0)
            {
                m_rank_GameObject.SetActiveEx(true);
                m_empty_GameObject.SetActiveEx(false);
                UpdateRankInfo();
            }
            else {
                m_rank_GameObject.SetActiveEx(false);
                m_empty_GameObject.SetActiveEx(true);
            }
            
        }

        public void UpdateRankInfo()
        {
            // Set before the reload so that GetNumberOfCells returns the new count when the
            // scroller asks.
            curListCount = MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo.ranklist.Count;
            totalPage = MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo.totalPage;
            // Page 1 means a fresh list: the local page is reset and the scroller is cleared and
            // rebuilt, so the next-page trigger starts again from the first page.
            if (MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo.page == 1)
            {
                page = 1;
                m_ScrollView_EnhancedScroller.ClearAll();
                m_ScrollView_EnhancedScroller.ReloadData();
            }
            else
            {
                m_ScrollView_EnhancedScroller.AddData();
            }
            //获取成号
            int chenghaoIdx = MonoSingleton<DarkCardsKingMgr>.Instance.GetAnDouWangChengHaoIdxByRank(MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo.rank);
            //个人信息
            var rank = MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo.rank.ToString();
            // A rank of -1 is shown as 未上榜 (not on the list).
            if (rank.Equals("-1"))
            {
                rank = "未上榜";
            }
            m_rankidx_Text.text = rank;

            // Removes avatar children left from an earlier call before SetHeadAvatar adds new
            // ones. Unity's Destroy takes effect only after the current frame's update, so
            // childCount stays fixed during the loop and indexing by i reaches every child.
            if (m_head_URLRawImage.transform.childCount > 0)
            {
                for (int i = 0; i < m_head_URLRawImage.transform.childCount; i++)
                {
                    Destroy(m_head_URLRawImage.transform.GetChild(i).gameObject);
                }
            }
            GameCommon.SetHeadAvatar(m_head_URLRawImage, MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo.avatar, string.Format("item:{0}", MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo.headKindId));

            m_playerName_Text.text = GameCommon.ConvertLongStr2Short(MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo.nickname);
            var score = GameCommon.ConvertLongNum2DisplayStr(MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo.score);
            // A score text of "-1" shows 暂无积分 (no score yet) and hides the title image. Otherwise
            // the image is shown only when GetAnDouWangChengHaoIdxByRank gave an index other than
            // -1, and that index selects the icon path.
            if (score.Equals("-1")) {
                score = "暂无积分";
                chenghao.gameObject.SetActiveEx(false);
            }
            else if (chenghaoIdx != -1)
            {
                chenghao.gameObject.SetActiveEx(true);
                GameCommon.LoadImage(chenghao, MonoSingleton<DarkCardsKingMgr>.Instance.chenghaoIconPathList[chenghaoIdx], ImageSizeType.NativeSize, null);
            }
            else
            {
                chenghao.gameObject.SetActiveEx(false);
            }
            m_scoreText_Text.text = score;

            // Slot one always has data, since RefreshData only reaches here with a non-empty list.
            if (first == null)
            {
                first = new TopItem(m_first_GameObject);
                first.SetData(MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo.ranklist[0]);
            }
            if (sec == null)
            {
                sec = new TopItem(m_second_GameObject);
                // When the list has fewer rows than the slot needs, SetData(null) hides the slot's
                // name and score. For example, a two-row list fills first and second and leaves
                // third hidden.
                if (MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo.ranklist.Count < 2)
                {
                    sec.SetData(null);
                }
                else
                {
                    sec.SetData(MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo.ranklist[1]);
                }
            }

            if (third == null)
            {
                third = new TopItem(m_third_GameObject);
                if (MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo.ranklist.Count < 3)
                {
                    third.SetData(null);
                }
                else
                {
                    third.SetData(MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo.ranklist[2]);
                }
            }
        }

        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Wraps one podium GameObject; its UIRuntimeComponents must bind head, effect root, name
        /// and score in that order.
        /// </summary>
        private class TopItem
        {
            private GameObject resGo = null;

            private URLRawImage head = null;

            private GameObject effectRoot;

            private Text name = null;

            private Text score = null;

            public TopItem(GameObject obj)
            {
                resGo = obj;
                var uIBehaviourBind = obj.GetComponent<UIRuntimeComponents>();
                uIBehaviourBind.Reset();
                head = uIBehaviourBind.CurrentObject() as URLRawImage;
                effectRoot = uIBehaviourBind.CurrentObject() as GameObject;
                name = uIBehaviourBind.CurrentObject() as Text;
                score = uIBehaviourBind.CurrentObject() as Text;

            }

            public void SetData(DarkCardKingRank data)
            {
                if (data != null)
                {
                    // Uses the same deferred-destroy clearing as the player's own avatar, so
                    // repeated SetData calls do not stack avatars.
                    if (head.transform.childCount > 0)
                    {
                        for (int i = 0; i < head.transform.childCount; i++)
                        {
                            Destroy(head.transform.GetChild(i).gameObject);
                        }
                    }
                    GameCommon.SetHeadAvatar(head, data.avatar, string.Format("item:{0}", data.headKindId), 1);

                    name.text = GameCommon.ConvertLongStr2Short(data.nickname);
                    score.text = GameCommon.ConvertLongNum2DisplayStr(data.score);
                    // Loads the effect for this rank under effectRoot and, once it is loaded,
                    // plays its "ddz_chenghao_adw_Idle" Animator state; the loaded object must
                    // carry an Animator.
                    MonoSingleton<DarkCardsKingMgr>.Instance.LoadAnDouWangChengHaoByRank(data.rank, effectRoot.transform, (GameObject obj) => {
                        obj.GetComponent<Animator>().Play("ddz_chenghao_adw_Idle");
                    });
                    name.gameObject.SetActiveEx(true);
                    // Toggles the score's parent, so an empty slot hides the whole score container
                    // and not just the text.
                    score.transform.parent.gameObject.SetActiveEx(true);
                }
                else
                {
                    name.gameObject.SetActiveEx(false);
                    score.transform.parent.gameObject.SetActiveEx(false);
                }
            }
        }

        /// <summary>
        /// Equals ranklist.Count as of the last UpdateRankInfo.
        /// </summary>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return curListCount;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row is 90 units tall.
            return 90f;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The scroller returns a reused or new cell built from the rank item template; the
            // cast to DarkCardsKingRankItem relies on the template carrying that component.
            EnhancedScrollerCellView cellView = scroller.GetCellView(m_rankItem_GameObject.GetComponent<EnhancedScrollerCellView>());

            DarkCardsKingRankItem item = cellView as DarkCardsKingRankItem;

            // Names the cell by its row index, which changes when a reused cell shows another row.
            item.transform.name = string.Format("cellView_{0}", dataIndex);

            // dataIndex stays below curListCount, which comes from ranklist.Count, so ranklist
            // must hold every row shown and not only the newest page.
            item.SetData(MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo.ranklist[dataIndex]);
            item.gameObject.SetActiveEx(true);
            //提前5条获取下一页数据
            // Only once the last requested page has arrived, so a second visit to the row asks for
            // no page beyond it.
            if (page < totalPage && page == MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo.page && dataIndex == MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo.page * MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRankInfo.perPageCount - 5)
            {
                // Example with perPageCount 20 and totalPage 3: after page 1 arrives, building row
                // 15 raises page to 2 and requests it. Once page 2 arrives, the trigger moves to
                // row 35 and requests page 3. After that, page < totalPage fails and no more
                // requests are sent.
                page++;
                MonoSingleton<DarkCardsKingMgr>.Instance.SendDarkCardsKingRankList(page);
            }
            return item;
        }

        public void RefreshListView()
        {
            // Refreshes the cells now on screen without changing the reported row count.
            m_ScrollView_EnhancedScroller.RefreshActiveCellViews();
        }
        #endregion
    }
}
