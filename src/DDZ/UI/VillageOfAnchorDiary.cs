/*
 * Shows a two-tab rank board for the village feature. Picking a tab sets curSelectType to 1 or 2
 * and asks VillageOfAnchorMgr for that rank. When the manager raises
 * UI_VILLAGEOFANCHOR_UPDATE_RANK, RefreshView reads the manager's rankData, fills the player's own
 * row, and reloads the scroller. The scroller then calls back through the
 * IEnhancedScrollerDelegate methods to size and fill cells from listCount and rankData.board. The
 * event is subscribed only while the object is enabled, so updates that arrive while it is
 * disabled are ignored.
 */
using UnityEngine;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine.UI;


namespace DDZ.UI
{
    public class VillageOfAnchorDiary : BaseVillageOfAnchorDiary, IEnhancedScrollerDelegate
    {
        private Transform itemNode;             //滚动条预设      
        private EnhancedScrollerCellView itemScrollerCellView;
        private int listCount;
        public VillageOfAnchorRankResult rankData;
        private EnhancedScroller scrollList;
        public int curSelectType = 1;
        public EnhancedScrollerCellView enCellViewComponent1;
        /// <summary>
        /// Mutes the click sound for the first SelectToggle1 call, which is the one initView
        /// triggers. Opening the window stays silent, and later tab clicks play the sound.
        /// </summary>
        private bool isFiurstShow = true;
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_VILLAGEOFANCHOR_UPDATE_RANK, RefreshView);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_VILLAGEOFANCHOR_UPDATE_RANK, RefreshView);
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
            // The toggle listener is already attached at this point. If the toggle was off, this
            // assignment also runs SelectToggle1, and the explicit call below runs it again.
            m_toggle1.isOn = true;
            SelectToggle1(true);
            // Forces the initial tab visuals directly: tab 1 selected, tab 2 unselected.
            m_toggle1.transform.Find("Select").gameObject.SetActiveEx(true);
            m_toggle1.transform.Find("UnSelect").gameObject.SetActiveEx(false);
            m_toggle2.transform.Find("Select").gameObject.SetActiveEx(false);
            m_toggle2.transform.Find("UnSelect").gameObject.SetActiveEx(true);
        }

  

        private void RegisterBtnClickEvent()
        {
            m_toggle1.onValueChanged.RemoveAllListeners();
            m_toggle1.onValueChanged.AddListener((isOn) =>
            {
                SelectToggle1(isOn);
            });

            m_toggle2.onValueChanged.RemoveAllListeners();
            m_toggle2.onValueChanged.AddListener((isOn) =>
            {
                SelectToggle2(isOn);
            });


            m_btn_close.RemoveAllListeners();
            m_btn_close.AddListener(() => { MonoSingleton<DDZUIMgr>.Instance.CloseWindow<VillageOfAnchorDiary>(); });
        }


        /// <summary>
        /// With isOn false this only swaps the Select/UnSelect images. Only isOn true changes
        /// curSelectType and sends a rank request.
        /// </summary>
        public void SelectToggle1(bool isOn) {
            if (isFiurstShow)
            {
                isFiurstShow = false;
            }
            else
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            }
                m_toggle1.transform.Find("Select").gameObject.SetActiveEx(isOn);
            m_toggle1.transform.Find("UnSelect").gameObject.SetActiveEx(!isOn);
            if (isOn)
            {
                curSelectType = 1;
                Singleton<VillageOfAnchorMgr>.Instance.SendReqRank(1);
            }
        }
        public void SelectToggle2(bool isOn)
        {
            // Unlike tab 1, tab 2 plays the click sound on every call, including calls where isOn
            // is false.
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            m_toggle2.transform.Find("Select").gameObject.SetActiveEx(isOn);
            m_toggle2.transform.Find("UnSelect").gameObject.SetActiveEx(!isOn);
            if (isOn)
            {
                curSelectType = 2;
                Singleton<VillageOfAnchorMgr>.Instance.SendReqRank(2);
            }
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
            // Reads whatever the manager holds last. The title, reward icons and cells are then
            // drawn according to curSelectType at the moment the event arrives.
            rankData = Singleton<VillageOfAnchorMgr>.Instance.rankData;
            m_titleName.text = curSelectType == 2 ? "薅走金币" : "投喂次数";
            // The own row appears only for rank above 0. Within it, a value of 0 shows a dash in
            // place of the rank. Ranks above 100 collapse, so 137 shows "100+" and 42 shows "42".
            m_myNode.gameObject.SetActiveEx(rankData.mine.rank > 0);
            if (rankData.mine.rank > 0)
            {
                if (rankData.mine.value > 0)
                {
                    m_myRankTex.text = rankData.mine.rank > 100 ? "100+" : rankData.mine.rank.ToString();
                }
                else
                {
                    m_myRankTex.text = "——";
                }
                m_myName.text = rankData.mine.name;
                m_myGold.text = GameCommon.ConvertLongNum2DisplayStr(rankData.mine.value);
                // Exactly one reward picture shows, chosen by the current tab.
                m_rewardPic1.gameObject.SetActiveEx(curSelectType == 2);
                m_rewardPic2.gameObject.SetActiveEx(curSelectType == 1);


            }
            // listCount must be set before ReloadData, because GetNumberOfCells returns it. When
            // the board is empty, the list is hidden and the empty-state node is shown, without
            // reloading.
            listCount = rankData.board.Count;
            m_center.gameObject.SetActiveEx(listCount > 0);
            m_nullNode.gameObject.SetActiveEx(listCount <= 0);
            if (listCount > 0)
            {
                RefreshList();
            }

        }
        public void RefreshList()
        {
            // Rebuilding the scroller calls GetNumberOfCells, GetCellViewSize and GetCellView
            // below.
            scrollList.ReloadData(0);
        }


        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return listCount;
        }


        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row is a fixed 45 units tall, whatever its data.
            return 45;
        }



        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // Cells are recycled from the hidden itemNode template. The as-cast gives null unless
            // that template carries a VillageOfAnchorRankItem.
            VillageOfAnchorRankItem cellView = scroller.GetCellView(itemScrollerCellView) as VillageOfAnchorRankItem;
            cellView.transform.name = string.Format("cellView_{0}", dataIndex);
            // The tab type is passed to each cell so rows can render differently per tab.
            cellView.SetDate(rankData.board[dataIndex], dataIndex, curSelectType);
            cellView.gameObject.SetActiveEx(true);
            return cellView;
        }


    }
}
