/*
 * Shows a paged anchor list with two tabs, supported anchors (My) and all anchors (All). Choosing
 * a tab, by button or on enable, resets paging and asks PeakRaceMgr for page 1 of 10 entries.
 * Replies arrive through EventCenter as PeakRaceAnchorListData in UpdateAnchorList, which reloads
 * the list component for the first page and appends later pages. The list component raises a
 * next-page event, and AnchorListNextPage requests the following page until totalPage is reached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using DDZ;

namespace DDZ.UI
{
    /// <summary>
    /// Payload of one anchor list reply. anchorType lets the view drop replies for a tab no longer
    /// selected, totalPage bounds the paging, and prePageCount goes to the list component, which
    /// uses it to pick the row that asks for the next page.
    /// </summary>
    public class PeakRaceAnchorListData
    {
        public List<PeakRaceAnchorItem> anchorList;
        public int totalPage;
        public int prePageCount;
        public PeakRaceAnchorType anchorType;
    }

    public class pre_anchor : DDZMonoBehaviour
    {
        //button object id, can f2 to rename
        private enum MButtonEventID
        {
            toggle_my = 1,
            toggle_all = 2,
        };

        #region UI

        public GameObject m_unselected_my_GameObject;
        public GameObject m_selected_my_GameObject;
        public GameObject m_unselected_all_GameObject;
        public GameObject m_selected_all_GameObject;
        public GameObject m_lisAnchor_GameObject;
        public Text m_txt_empty_tip_Text;

        #endregion

        private List<MButton> ButtonList = new List<MButton>();

        private pre_anchorListComponent anchorListComponent;

        PeakRaceAnchorType curTabIndex;

        /// <summary>
        /// -1 marks that no reply has arrived since the last tab switch, so the next reply reloads
        /// the list instead of appending to it.
        /// </summary>
        int totalPage = -1;
        int curPage = 1;

        public void InitUi()
        {
            UIRuntimeComponents runtimeComps = gameObject.GetComponent<UIRuntimeComponents>();
            // After Reset, successive CurrentObject calls hand out the bound objects in turn, so
            // these assignments must stay in the same order as the components listed on the
            // prefab.
            runtimeComps.Reset();
            m_unselected_my_GameObject = runtimeComps.CurrentObject() as GameObject
            ; m_selected_my_GameObject = runtimeComps.CurrentObject() as GameObject
            ; m_unselected_all_GameObject = runtimeComps.CurrentObject() as GameObject
            ; m_selected_all_GameObject = runtimeComps.CurrentObject() as GameObject
            ; m_lisAnchor_GameObject = runtimeComps.CurrentObject() as GameObject
            ; m_txt_empty_tip_Text = runtimeComps.CurrentObject() as Text
;
        }
        //button response

        private void RegisterButton()
        {
            UIRuntimeComponents runtimeComps = gameObject.GetComponent<UIRuntimeComponents>(); ;
            ButtonList = runtimeComps.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                AddButtonListener(btn);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes each button from ButtonList,
            // which would shift later indices in a forward loop.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                RemoveButtonListener(btn);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // The Contains check keeps a button from being listed twice, and clearing its
                // listeners first leaves a single OnButtonClick handler when a button is
                // registered again.
                if (!ButtonList.Contains(mButton))
                    ButtonList.Add(mButton);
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

            if (mButton.HasBeenClicked()) return;

            // eventID 1 selects the My tab and 2 the All tab; other ids do nothing.
            int id = mButton.eventID;
            switch(id)
            {
                case (int)MButtonEventID.toggle_my:
                    {
                        GameCommon.ColorDebug("devuser say toggle_my");
                        ShowToggle(PeakRaceAnchorType.My);
                        return;
                    }
                case (int)MButtonEventID.toggle_all:
                    {
                        GameCommon.ColorDebug("devuser say toggle_all");
                        ShowToggle(PeakRaceAnchorType.All);
                        return;
                    }
            }
        }

        #region MonoBehaviour

        protected void Awake()
        {
            InitUi();
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_PEAK_RACE_UPDATE_ANCHOR, UpdateAnchorList);
            EventCenter.Instance.Register(UIEventType.UI_PEAK_RACE_UPDATE_ANCHOR_NEXTPAGE, AnchorListNextPage);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_PEAK_RACE_UPDATE_ANCHOR, UpdateAnchorList);
            EventCenter.Instance.Unregister(UIEventType.UI_PEAK_RACE_UPDATE_ANCHOR_NEXTPAGE, AnchorListNextPage);
        }

        protected void OnEnable()
        {
            SetView();
        }

        protected void OnDisable()
        {
            // Resets the stored tab so the next OnEnable opens on My, whichever tab was showing
            // before.
            PeakRaceMgr.Instance.willShowAnchorTab = PeakRaceAnchorType.My;
            ShowToggle(PeakRaceAnchorType.My);
        }

        protected void OnDestroy()
        {
            UnRegisterButton();
            UnRegisterEventHandler();
        }

        #endregion

        #region EventListener

        public void OnAddListener()
        {

        }

        public void OnRemoveListener()
        {

        }



        #endregion

        #region UI初始化

        public void InitView()
        {
            m_txt_empty_tip_Text.gameObject.SetActiveEx(false);
            // Adds or fetches the list component on the list object; it becomes the scroller's
            // delegate on its first data load.
            anchorListComponent = GameObjectEx.TryAddComponent<pre_anchorListComponent>(m_lisAnchor_GameObject);
        }

        public void SetView()
        {
            ShowToggle(PeakRaceMgr.Instance.willShowAnchorTab);
        }
        #endregion

        /// <summary>
        /// Also resets paging to page 1 with totalPage -1, so the reply to the request sent here is
        /// treated as a fresh list; both selected and unselected pairs are switched to highlight
        /// the chosen tab.
        /// </summary>
        private void ShowToggle(PeakRaceAnchorType tabIndex = PeakRaceAnchorType.My)
        {
            curTabIndex = tabIndex;

            totalPage = -1;
            curPage = 1;
            if (tabIndex == PeakRaceAnchorType.My)
            {
                PeakRaceMgr.Instance.SendPeakMatchSupportedAnchorList(curPage, 10);
            }
            else if (tabIndex == PeakRaceAnchorType.All)
            {
                PeakRaceMgr.Instance.SendPeakMatchAllAnchorList(curPage, 10);
            }

            m_unselected_my_GameObject.SetActiveEx(tabIndex != PeakRaceAnchorType.My);
            m_selected_my_GameObject.SetActiveEx(tabIndex == PeakRaceAnchorType.My);

            m_unselected_all_GameObject.SetActiveEx(tabIndex != PeakRaceAnchorType.All);
            m_selected_all_GameObject.SetActiveEx(tabIndex == PeakRaceAnchorType.All);
        }

        private void UpdateAnchorList(object obj)
        {
            PeakRaceAnchorListData data = obj as PeakRaceAnchorListData;
            // Replies that arrive while this view is inactive, or for a tab no longer shown, are ignored.
            if(data == null || data.anchorType != curTabIndex || !gameObject.activeSelf) return;
            // The empty tip appears only on the My tab when the reply has no anchors; the All tab
            // always hides it.
            if (curTabIndex == PeakRaceAnchorType.My)
            {
                if (data.anchorList == null || data.anchorList.Count == 0)
                {
                    m_txt_empty_tip_Text.text = "暂未加入主播粉丝团，点击\"全部主播\"为主播赠送礼物";
                    m_txt_empty_tip_Text.gameObject.SetActiveEx(true);
                }
                else
                {
                    m_txt_empty_tip_Text.gameObject.SetActiveEx(false);
                }
            }
            else
            {
                m_txt_empty_tip_Text.gameObject.SetActiveEx(false);
            }

            // First reply after a tab switch keeps the server's page count and replaces the list;
            // e.g. a reply with 7 anchors gives rows of 5 and 2. Later replies append their rows.
            if (totalPage < 0)
            {
                totalPage = data.totalPage;
                anchorListComponent.ReloadData(data.anchorList, data.prePageCount,
                    curTabIndex == PeakRaceAnchorType.My ? PeakRaceAnchorType.My : PeakRaceAnchorType.All);
            }
            else
            {
                anchorListComponent.AddData(data.anchorList, data.prePageCount);
            }
        }

        private void AnchorListNextPage()
        {
            // curPage is bumped before the reply comes, so repeated next-page events request each
            // page once; with totalPage 3, pages 2 and 3 are requested and further events do
            // nothing.
            if (curPage < totalPage)
            {
                curPage++;
                if (curTabIndex == PeakRaceAnchorType.My)
                {
                    PeakRaceMgr.Instance.SendPeakMatchSupportedAnchorList(curPage, 10);
                }
                else if (curTabIndex == PeakRaceAnchorType.All)
                {
                    PeakRaceMgr.Instance.SendPeakMatchAllAnchorList(curPage, 10);
                }
            }
        }
    }
}
