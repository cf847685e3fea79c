/*
 * Shows the welfare list in a looping scroll view. Awake registers three events and requests the
 * list, the check-in info and the shared fishing-activity info. UIWIN_DATA_INIT triggers SetView,
 * which sizes the scroll view from WelfareMgr.welfareListResult. The receive and charge-success
 * events re-request the list. RefreshTaskItem fills each recycled cell by index. OnDestroy
 * unregisters, asks for red-point state and refreshes the secondary hall if that window is active.
 */
namespace DDZ.UI
{
    using System.Collections.Generic;
    using UnityEngine;

    public partial class WelfareLobby : UIAniBaseView
    {    
        public MScrollView m_list_MScrollView;
        public GameObject m_itemPre_GameObject;

        /// <summary>
        /// Replaced in RegisterButton by the runtime component's button list, then emptied in
        /// UnRegisterButton.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        WelfareListResult welfareListResult;
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents runtimeComponent = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponent.Reset();
            m_list_MScrollView = runtimeComponent.CurrentObject() as MScrollView;
            m_itemPre_GameObject = runtimeComponent.CurrentObject() as GameObject;

        }
        private void RegisterButton()
        {
            UIRuntimeComponents runtimeComponent = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponent.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                AddButtonListener(button);
            }
        }
        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes the button from this same list,
            // and forward iteration would skip the entry shifted into the freed slot.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                RemoveButtonListener(button);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // The Contains check keeps a button from being listed twice, and clearing
                // listeners first leaves a single OnButtonClick callback.
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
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
        protected override void Awake()
        {
            base.Awake();
            // Events are registered in Awake and unregistered in OnDestroy, so list updates are
            // handled for the whole life of the window, even while it is disabled.
            RegisterEventHandler();
            InitView();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(WEL_EventID.UIWIN_DATA_INIT, SetView);
            EventCenter.Instance.Register(WEL_EventID.ONREVCEIVED_SECCESSED, UpdateWelfareList);
            EventCenter.Instance.Register(WEL_EventID.ONREWARD_GET_CHARGE_SUCCEED, UpdateWelfareList);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(WEL_EventID.UIWIN_DATA_INIT, SetView);
            EventCenter.Instance.Unregister(WEL_EventID.ONREVCEIVED_SECCESSED, UpdateWelfareList);
            EventCenter.Instance.Unregister(WEL_EventID.ONREWARD_GET_CHARGE_SUCCEED, UpdateWelfareList);
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterEventHandler();
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISecondaryHallView>())
            {
                MonoSingleton<SecondaryHallMgr>.Instance.refreshLeft = true;
                MonoSingleton<SecondaryHallMgr>.Instance.SendSecondHallInfo();
            }
            MonoSingleton<RedPointMgr>.Instance.SendRedPointHallQueryRedPointStateReqMsg();
        }


        //向服务器请求福利列表
        private void InitView()
        {
            MonoSingleton<WelfareMgr>.Instance.SendMsgList();
            MonoSingleton<UICheckInMgr>.Instance.SendMsgGetInfo();
            // Uses the same act id and action name as WelfareBuyu, so the fishing window's info is
            // prefetched with the lobby.
            Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId("newfishLogin02", WelfareBuyu.AN_GET_ACTIVITY_BUYU_REWAEDS_INFO);
        }
        private void SetView()
        {
            welfareListResult = MonoSingleton<WelfareMgr>.Instance.welfareListResult;
            // The cell count equals the list size, so welfareListResult must be filled before
            // UIWIN_DATA_INIT fires.
            m_list_MScrollView.InitForLoop(m_itemPre_GameObject, 3, welfareListResult.welfareList.Count, RefreshTaskItem);
        }

        private void RefreshTaskItem(MScrollView.ItemInfo itemInfo)
        {
            GameObject itemGameObject = itemInfo.itemGO;
            int itemIndex = itemInfo.itemIndex;
            WelfareLobbyItem item;

            // Cells without a WelfareLobbyItem are left as they are. Those with one are renamed by
            // index (index 4 becomes "cellView_4"), bound to their entry and shown.
            if (itemGameObject.TryGetComponent(out item))
            {
                item.transform.name = string.Format("cellView_{0}", itemIndex);
                item.SetDate(welfareListResult.welfareList[itemIndex]);
                item.gameObject.SetActiveEx(true);
            }
        }

        private void UpdateWelfareList()
        {
            // After a claim or charge, the list is fetched again from the server instead of being
            // edited locally.
            MonoSingleton<WelfareMgr>.Instance.SendMsgList();
        }
    }
}
