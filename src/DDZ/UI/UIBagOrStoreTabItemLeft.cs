/*
 * Left-hand tab button shared by the bag and the decoration store. UpdateData (bag) or
 * UpdateStoreDecorationData (store) binds a BagOrDecorationTabResult, sets the tab text and red
 * dot, and may select the tab by default. A tap goes through OnButtonClick, which broadcasts the
 * tab index; for a tab with no child tabs it also requests that tab's decoration list from
 * DecorationMgr and announces the list change. Awake must bind the UI references before InitView
 * and button registration use them, and OnDestroy removes the button listeners and the red-point
 * event handler. bagOrStoreState picks which DecorationMgr request is made, and only
 * UpdateStoreDecorationData sets it to 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIBagOrStoreTabItemLeft : DDZMonoBehaviour
    {
        public Text m_TextUnselect_Text;
        public Text m_TextSelect_Text;
        public GameObject m_selected_GameObject;
        public GameObject m_red_GameObject;
        public BagOrDecorationTabResult itemData;
        /// <summary>
        /// The tab's position, sent as the argument of EVENT_BAG_TABS_INDEX_CHANGE.
        /// </summary>
        private int curIndex;

        /// <summary>
        /// Set only by UpdateStoreDecorationData; UpdateTabsRedPoint reads it to choose which
        /// red-dot counter to check.
        /// </summary>
        private int curToggleType;
        
        private int bagOrStoreState; //0：背包 1：装扮商店

        /// <summary>
        /// OnButtonClick handles only eventID 1; a button with any other id does nothing.
        /// </summary>
        private enum MButtonEventID
        {
            UIBagTabItemLeft = 1
        }

        public void InitUi()
        {
            // Reset comes before the CurrentObject calls, and the four fields receive the returned
            // references in this call order.
            UIRuntimeComponents _RuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            _RuntimeComponents.Reset();
            m_TextUnselect_Text = _RuntimeComponents.CurrentObject() as Text;
            m_TextSelect_Text = _RuntimeComponents.CurrentObject() as Text;
            m_selected_GameObject = _RuntimeComponents.CurrentObject() as GameObject;
            m_red_GameObject = _RuntimeComponents.CurrentObject() as GameObject;
        }

        private List<MButton> ButtonList = new List<MButton>();
        private void RegisterButton()
        {
            UIRuntimeComponents _RuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList is replaced by the component's list, and then each entry gets its
            // listener.
            ButtonList = _RuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walking backwards keeps the remaining indices valid while RemoveButtonListener
            // deletes entries from this same list.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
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

                // Existing listeners are cleared before adding, so registering the same button
                // again does not stack OnButtonClick handlers.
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
            {
                return;
            }

            // If HasBeenClicked returns true, the click ends with no effect.
            if (mButton.HasBeenClicked())
            {
                return;
            }

            switch (mButton.eventID)
            {
                case (int) MButtonEventID.UIBagTabItemLeft:
                    SoundMgr.Instance.StopAllVoice();
                    EventCenter.Instance.SendEvent(EventEnum.EVENT_BAG_TABS_INDEX_CHANGE, curIndex);
                    // Only a tab with no child tabs requests a list here; a parent tab only
                    // broadcasts its index.
                    if (itemData.childTabs.Count < 1)
                    {
                        // Store mode calls GetDecorationListByType; bag mode raises isChangeTab
                        // and calls GetDecorationItemsByType. Both pass defaultChildTabId.
                        if (bagOrStoreState == 1)
                        {
                            Singleton<DecorationMgr>.Instance.GetDecorationListByType(itemData.defaultChildTabId);
                        }
                        else
                        {
                            MonoSingleton<BagMgr>.Instance.isChangeTab = true;
                            Singleton<DecorationMgr>.Instance.GetDecorationItemsByType(itemData.defaultChildTabId);
                        }
                        MonoSingleton<BagMgr>.Instance.bagOrStoreCurType = itemData.defaultChildTabId;
                        EventCenter.Instance.SendEvent(EventEnum.EVENT_BAG_OR_STORE_CHANGE_LIST);
                    }
                    break;
            }
        }


        /// <summary>
        /// InitUi must come first, because InitView and the button and event registration use the
        /// references it fills.
        /// </summary>
        protected void Awake()
        {
            InitUi();
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }
        protected void OnDestroy()
        {
            UnRegisterButton();
            UnRegisterEventHandler();
        }

        public void RegisterEventHandler()
        {
            // The handler is UpdateTabsRedPoint, so this event refreshes the dot by curToggleType
            // rather than by CheckRedPoint's tab lookup.
            EventCenter.Instance.Register(EventEnum.EVENT_DECORATION_REDPOINT_INIT, UpdateTabsRedPoint);
        }
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventEnum.EVENT_DECORATION_REDPOINT_INIT, UpdateTabsRedPoint);
        }

        private void InitView()
        {
            m_red_GameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Binds the tab for the bag. bagOrStoreState is not changed here, so it keeps whatever
        /// value it had.
        /// </summary>
        public void UpdateData(BagOrDecorationTabResult data, int _index)
        {
            curIndex = _index;
            itemData = data;
            m_TextUnselect_Text.text = data.tabDesc;
            m_TextSelect_Text.text = data.tabDesc;

            CheckRedPoint(data);
            //默认显示
            if (_index == 0 && MonoSingleton<BagMgr>.Instance.bagDefaultTabId == 0 || MonoSingleton<BagMgr>.Instance.bagDefaultTabId == data.defaultChildTabId)
            {
                // Because && binds tighter than ||, the tab selects itself in two cases: it is at
                // index 0 and bagDefaultTabId is 0, or, at any index, bagDefaultTabId equals its
                // defaultChildTabId (e.g. a default of 7 selects the tab whose defaultChildTabId
                // is 7).
                gameObject.GetComponent<MButton>().HasBeenClicked();
                m_selected_GameObject.SetActiveEx(true);
                EventCenter.Instance.SendEvent(EventEnum.EVENT_BAG_TABS_INDEX_CHANGE, _index);
                // A leaf tab also requests its items right away and records the type, but does not
                // send the CHANGE_LIST event that a tap sends.
                if (data.childTabs.Count < 1)
                {
                    MonoSingleton<BagMgr>.Instance.isChangeTab = true;
                    Singleton<DecorationMgr>.Instance.GetDecorationItemsByType(data.defaultChildTabId);
                    MonoSingleton<BagMgr>.Instance.bagOrStoreCurType = data.defaultChildTabId;
                }
            }
        }
        /// <summary>
        /// A leaf tab lights its dot when the red entry for its defaultChildTabId has any kindIds.
        /// A parent tab starts hidden and lights on the first child tab whose entry has any,
        /// stopping the search there.
        /// </summary>
        public void CheckRedPoint(BagOrDecorationTabResult data)
        {

            if (data.childTabs.Count < 1)
            {
                DecorationRedInfo item = MonoSingleton<RedPointMgr>.Instance.decorationRedInfo.Find(x => x.tabId == data.defaultChildTabId);
                m_red_GameObject.SetActiveEx(item != null && item.kindIds.Length > 0);
            }
            else
            {
                m_red_GameObject.SetActiveEx(false);
                foreach (var cTabs in data.childTabs)
                {
                    DecorationRedInfo item = MonoSingleton<RedPointMgr>.Instance.decorationRedInfo.Find(x => x.tabId == cTabs.decorationTabId);
                    if (item != null && item.kindIds.Length > 0)
                    {
                        m_red_GameObject.SetActiveEx(true);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 更改为第一个并加载更新商店页面1
        /// </summary>
        public void UpdateStoreDecorationData(BagOrDecorationTabResult data, int _index,int toggleType)
        {
            // Store binding sets bagOrStoreState to 1, and no code here ever sets it back to 0.
            bagOrStoreState = 1;
            curIndex = _index;
            curToggleType = toggleType;
            itemData = data;
            m_TextUnselect_Text.text = data.tabDesc;
            m_TextSelect_Text.text = data.tabDesc;

            // In the store the dot comes from the toggle-type counters, not from CheckRedPoint.
            this.UpdateTabsRedPoint();

            //默认显示
            if (toggleType == Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore)
            {
                // The tab auto-selects only when toggleType matches
                // DecorationMgr.willShowTabInDecorationStore. A true result from HasBeenClicked
                // stops it before any event is sent.
                if (gameObject.GetComponent<MButton>().HasBeenClicked())
                {
                    return;
                }
                EventCenter.Instance.SendEvent(EventEnum.EVENT_BAG_TABS_INDEX_CHANGE, _index);
                if (data.childTabs.Count < 1)
                {
                    // For a leaf tab, bagOrStoreCurType receives toggleType, while the list
                    // request uses defaultChildTabId.
                    MonoSingleton<BagMgr>.Instance.bagOrStoreCurType = toggleType;
                    MonoSingleton<BagMgr>.Instance.isChangeTab = true;
                    Singleton<DecorationMgr>.Instance.GetDecorationListByType(data.defaultChildTabId);
                }
            }	
        }

        /// <summary>
        /// Value 15 shows the dot when supermeRedpint is above 0 and 16 when legendRedpint is above
        /// 0. Any other curToggleType, including its default of 0, hides the dot.
        /// </summary>
        private void UpdateTabsRedPoint()
        {
			//衣服的红点逻辑
			if (curToggleType == 15)
			{
				m_red_GameObject.SetActiveEx(MonoSingleton<RedPointMgr>.Instance.supermeRedpint > 0);
            } else if (curToggleType == 16)//传奇的红点逻辑
            {
				m_red_GameObject.SetActiveEx(MonoSingleton<RedPointMgr>.Instance.legendRedpint > 0);
            } else
            {
                m_red_GameObject.SetActiveEx(false);
            }

        }
    }
}
