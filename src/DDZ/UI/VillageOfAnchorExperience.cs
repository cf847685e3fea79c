/*
 * Shows an experience leaderboard for the village feature. initView finds the scroller and
 * template, then sends one experience request to VillageOfAnchorMgr. When
 * UI_VILLAGEOFANCHOR_UPDATE_EXPERIENCE fires while the window is enabled, RefreshView reads the
 * manager's experienceData. It fills the player's own row, fills up to three highlighted top slots
 * from m_maxUserList, and reloads the scroller with the full board through the delegate methods.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class VillageOfAnchorExperience : BaseVillageOfAnchorExperience, IEnhancedScrollerDelegate
    {
        private Transform itemNode;             //滚动条预设      
        private EnhancedScrollerCellView itemScrollerCellView;
        private int listCount;
        public VillageOfAnchorRankResult experienceData;
        private EnhancedScroller scrollList;
        public EnhancedScrollerCellView enCellViewComponent1;
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_VILLAGEOFANCHOR_UPDATE_EXPERIENCE, RefreshView);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_VILLAGEOFANCHOR_UPDATE_EXPERIENCE, RefreshView);
        }

        public override void initView()
        {
            base.initView();
            RegisterBtnClickEvent();
            scrollList = transform.Find("ContentRoot/Center/list").GetComponent<EnhancedScroller>();
            itemNode = transform.Find("ContentRoot/Center/ItemNode");
            itemScrollerCellView = itemNode.GetComponent<EnhancedScrollerCellView>();
            itemNode.gameObject.SetActiveEx(false);
            m_myNode.gameObject.SetActiveEx(false);
            scrollList.Delegate = this;
            // Only one request is made, when the view is initialised. The reply arrives through
            // the event that OnEnable subscribes.
            Singleton<VillageOfAnchorMgr>.Instance.SendReqExperience();
        }



        private void RegisterBtnClickEvent()
        {
            m_btn_close.RemoveAllListeners();
            m_btn_close.AddListener(() => { MonoSingleton<DDZUIMgr>.Instance.CloseWindow<VillageOfAnchorExperience>(); });
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        public void RefreshView()
        {
            experienceData = Singleton<VillageOfAnchorMgr>.Instance.experienceData;
       
            m_myNode.gameObject.SetActiveEx(experienceData.mine.rank > 0);
            if (experienceData.mine.rank > 0)
            {
                if (experienceData.mine.value > 0)
                {
                    // Same rule as the own row elsewhere: a value of 0 shows a dash, and a rank
                    // over 100 shows "100+".
                    m_myRankTex.text = experienceData.mine.rank > 100 ? "100+" : experienceData.mine.rank.ToString();
                }
                else
                {
                    m_myRankTex.text = "——";
                }
                m_myName.text = experienceData.mine.name;
                m_myValue.text = GameCommon.ConvertLongNum2DisplayStr(experienceData.mine.value);

            }
            // Caps the top slots at three. A board of 5 fills slots 0 to 2; a board of 2 fills
            // slots 0 and 1.
            int showUserCount = experienceData.board.Count < 3 ? experienceData.board.Count : 3;
            for (int i = 0; i < showUserCount; i++)
            {
                // m_maxUserList must hold at least showUserCount entries, or indexing throws.
                VillageOfAnchorExperience.MaxUserListData item = m_maxUserList[i];
                item.go.SetActiveEx(true);
                // The head key is "item:" followed by headKindId, and it is passed along with the
                // icon to SetHeadAvatar.
                string headUrl = $"item:{ experienceData.board[i].headKindId }";
                GameCommon.SetHeadAvatar(item.headURLRawImage, experienceData.board[i].icon, headUrl, 1, true, null, false);
                item.name.text = experienceData.board[i].name;
                // Top-slot values use raw ToString, while the own row and list cells use
                // ConvertLongNum2DisplayStr.
                item.value.text = experienceData.board[i].value.ToString();
            }
            // Hides the slots with no data. With board count 2 and three slots, only slot 2 is
            // hidden. With a count of 3 or more, the loop starts past the end and hides nothing.
            for (int i = experienceData.board.Count; i < m_maxUserList.Count; i++)
            {
                m_maxUserList[i].go.SetActiveEx(false);
            }
            m_center.gameObject.SetActiveEx(experienceData.board.Count > 0);
            m_nullNode.gameObject.SetActiveEx(experienceData.board.Count <= 0);
            if (experienceData.board.Count > 0)
            {
                RefreshList();
            }
        }
        public void RefreshList()
        {
            // Here listCount is updated inside RefreshList, so it is only refreshed when the board
            // is non-empty.
            listCount = experienceData.board.Count;
            scrollList.ReloadData(0);
        }


        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return listCount;
        }


        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 45;
        }



        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // Recycles the hidden template. The template must carry VillageOfAnchorExperienceItem,
            // or cellView is null.
            VillageOfAnchorExperienceItem cellView = scroller.GetCellView(itemScrollerCellView) as VillageOfAnchorExperienceItem;
            cellView.transform.name = string.Format("cellView_{0}", dataIndex);
            cellView.SetDate(experienceData.board[dataIndex], dataIndex);
            cellView.gameObject.SetActiveEx(true);
            return cellView;
        }

    }
}
