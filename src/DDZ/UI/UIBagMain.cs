/*
 * Runs the bag screen. It binds its widgets from a UIRuntimeComponents list, shows the user's
 * chip, diamond and glory totals, and builds two levels of category tabs from
 * BagMgr.bagTabsResult. Awake wires the buttons and EventCenter handlers, calls
 * BagMgr.SendTabsReqMsg, sets up three scrollers, and has DDZ3DMgr enter the bag and load a
 * background and stage prefab; OnDestroy undoes these steps in turn. Later changes arrive as
 * events: UpdateScroll regroups the chosen category's items into rows in
 * DecorationMgr.showItemInfo, shows one of three panels and, for decoration categories, previews
 * an item. The handlers share and reset the row list, BagMgr.isChangeTab and selectItemData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Serialization;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
	/// <summary>
	/// Its active life runs from Awake to OnDestroy. Event handlers are attached and detached only
	/// in those two methods, so the int-argument callbacks below receive events only while this
	/// window exists.
	/// </summary>
	public class UIBagMain : UIBaseView
    {
        /// <summary>
        /// The first member is 1 and the rest count up, so btn_close is 7. The eventID set on each
        /// MButton must use these same numbers, because OnButtonClick casts that ID straight to
        /// this enum.
        /// </summary>
        enum MButtonEventID
        {
            btn_coin = 1,   //+号金币按钮
            btn_diamond, //+钻石按钮
            btn_fuka,//+福卡按钮
            dui,//检查兑换按钮
            getMoreBtn,//获取更多角色按钮
            xiangQingBtn,//角色详情按钮

            btn_close//点击返回大厅的按钮

        }

        /// <summary>
        /// RegisterButton replaces this list with the one held by UIRuntimeComponents, and
        /// UnRegisterButton empties it when the view is destroyed.
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// InitUi runs right after the base initialisation, so the fields below are bound before
        /// other code in this class reads them.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// 这里把控件都放到UI内容中定义，方便修改和阅读UI组件代码
        /// </summary>
        public RectTransform m_LeftContent_RectTransform;
        /// <summary>
        /// These fields are public, but InitUi assigns every one of them from UIRuntimeComponents.
        /// Any value set on them before InitUi runs is therefore replaced.
        /// </summary>
        public RectTransform m_RightContent_RectTransform;
        /// <summary>
        /// This is a template. UpdateTabsRight instantiates it under m_RightContent_RectTransform
        /// when there are more sub-tabs than child objects.
        /// </summary>
        public GameObject m_UIBagTabItemRight_GameObject;
        /// <summary>
        /// This is a template. UpdateTabsLeft instantiates one copy under
        /// m_LeftContent_RectTransform for each top-level tab.
        /// </summary>
        public GameObject m_UIBagTabItemLeft_GameObject;
        public Text m_txtFuka_Text;
        public Text m_txtDiamond_Text;
        public Text m_txtCoin_Text;
        /// <summary>
        /// InitScroll reads a UIDecorationInGameData component from this object with GetComponent
        /// and does not add one, so the component must already be present.
        /// </summary>
        public RectTransform m_haveDecoration_RectTransform;
        public GameObject m_propGObj_GameObject;
        public GameObject m_decorationGObj_GameObject;
        public GameObject m_haveProp_GameObject;
        public GameObject m_roleGObj_GameObject;
        public GameObject m_haveRole_GameObject;
        /// <summary>
        /// Awake adds the preview component to this object at runtime.
        /// </summary>
        public GameObject m_UIBagOrDecorationPreview_bag_GameObject;
        public GameObject m_getMoreBtn_GameObject;
        public GameObject m_xiangQingBtn_GameObject;
        public Image m_xiangQingBtnIcon_Image;
        /// <summary>
        /// UpdateXiangQing sets this marker from roleInfo.detailRedPoint. The button's click
        /// listener hides it again.
        /// </summary>
        public GameObject m_xangQingRed_GameObject;

        /// <summary>
        /// 初始化UI内容控件定义
        /// </summary>
        public void InitUi()
        {
            // The fields are filled in a fixed order from successive CurrentObject calls after
            // Reset. Reordering these lines, or the stored objects, would put objects into the
            // wrong fields. Where a slot holds a different type, the as cast leaves the field
            // null.
            UIRuntimeComponents uIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uIRuntimeComponents.Reset();
            m_LeftContent_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_RightContent_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_UIBagTabItemRight_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_UIBagTabItemLeft_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_txtFuka_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_txtDiamond_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_txtCoin_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_haveDecoration_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_propGObj_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_decorationGObj_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_haveProp_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_roleGObj_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_haveRole_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_UIBagOrDecorationPreview_bag_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_getMoreBtn_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_xiangQingBtn_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_xiangQingBtnIcon_Image = uIRuntimeComponents.CurrentObject() as Image;
            m_xangQingRed_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;


        }

        //按钮组件registerButtons
        private void RegisterButton()
        {
            UIRuntimeComponents uIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();

            // After this assignment, the loop below walks the component's own list.
            ButtonList = uIRuntimeComponents.ButtonList;


            // Each button is already in ButtonList at this point, so AddButtonListener adds no
            // entries. It only replaces each button's listeners with OnButtonClick.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // The loop runs from the end because RemoveButtonListener removes the current entry
            // from ButtonList. Going backwards means that removal does not shift the entries still
            // to be visited.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            // Clear leaves the capacity in place; TrimExcess then shrinks it.
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton == null)
                return;
            // The Contains check keeps the same button from being stored twice when it is
            // registered again.
            if (!ButtonList.Contains(mButton))
            {
                ButtonList.Add(mButton);
            }
            // All existing listeners are removed first, so each button ends up with exactly one
            // OnButtonClick handler no matter how often it is registered.
            mButton.RemoveAllListeners();
            mButton.AddListener(OnButtonClick);
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton == null)
                return;

            // This uses onClick.RemoveAllListeners on the button's event, and then drops the
            // button from ButtonList.
            mButton.onClick.RemoveAllListeners();
            ButtonList.Remove(mButton);
        }

        protected override void Awake()
        {

            base.Awake();
            // Buttons and event handlers are registered before the tab request is sent, so tab and
            // scroll events raised while handling that request reach this view.
            RegisterButton();
            RegisterEventHandler();
            UpdateUserTopAssets();
            MonoSingleton<BagMgr>.Instance.SendTabsReqMsg();

            // InitScroll must run before any UpdateScroll or ClearContent event, because those
            // handlers use the scroller fields it sets.
            InitScroll();

            // The preview component is created here and used by UpdateScroll and CheckClickData.
            bagOrDecorationPreview = m_UIBagOrDecorationPreview_bag_GameObject.AddComponent<UIBagOrDecorationPreview_bag>();

            Singleton<DDZ3DMgr>.Instance.EnterBag();
            Singleton<DDZ3DMgr>.Instance.ChangeBG("ThreeDScene/BG/lobby/lobby.prefab");
            Singleton<DDZ3DMgr>.Instance.ChangeStage("ThreeDScene/Stage/disc/disc.prefab");

        }

        public void RegisterEventHandler()
        {
            // Each handler registered here has a matching Unregister in UnRegisterEventHandler. A
            // handler added here without that pair would stay attached after the window is
            // destroyed.
            EventCenter.Instance.Register(EventConst.OnUserInfoChanged, UpdateUserTopAssets);
            EventCenter.Instance.Register(EventConst.OnUpdateTabsLeft, UpdateTabsLeft);
            EventCenter.Instance.Register(EventConst.OnUpdateTabsRight, UpdateTabsRight);
            EventCenter.Instance.Register(EventConst.OnUpdateDecorationBagScroll, UpdateScroll);
            EventCenter.Instance.Register(EventConst.OnCheckClickDecorationData, CheckClickData);
            EventCenter.Instance.Register(EventConst.OnResetSelectState, ResetSelectState);
            EventCenter.Instance.Register(EventConst.OnRefreshRedPoint, RefreshRedPoint);
            EventCenter.Instance.Register(EventConst.OnClearContent, ClearContent);
            EventCenter.Instance.Register(EventConst.OnUpdateXiangQing, UpdateXiangQing);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventConst.OnUserInfoChanged, UpdateUserTopAssets);
            EventCenter.Instance.Unregister(EventConst.OnUpdateTabsLeft, UpdateTabsLeft);
            EventCenter.Instance.Unregister(EventConst.OnUpdateTabsRight, UpdateTabsRight);
            EventCenter.Instance.Unregister(EventConst.OnUpdateDecorationBagScroll, UpdateScroll);
            EventCenter.Instance.Unregister(EventConst.OnCheckClickDecorationData, CheckClickData);
            EventCenter.Instance.Unregister(EventConst.OnResetSelectState, ResetSelectState);
            EventCenter.Instance.Unregister(EventConst.OnRefreshRedPoint, RefreshRedPoint);
            EventCenter.Instance.Unregister(EventConst.OnClearContent, ClearContent);
            EventCenter.Instance.Unregister(EventConst.OnUpdateXiangQing, UpdateXiangQing);

        }

        /// <summary>
        /// 按钮点击回调（框架调用）
        /// </summary>
        /// <param name="mButton"></param>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            // The base handler runs before the HasBeenClicked check.
            base.OnButtonClick(mButton);

            // When HasBeenClicked reports true, the click is dropped before the switch.
            if (mButton.HasBeenClicked())
                return;

            #region 命中按钮
            // An eventID with no matching case, including xiangQingBtn, leaves the switch without
            // doing anything. The detail button gets its own listener in UpdateXiangQing.
            MButtonEventID clickedButton = (MButtonEventID)mButton.eventID;

            switch (clickedButton)
            {
                case MButtonEventID.btn_close:
                    {
                        // The lobby window is opened before this one is closed.
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILobbyView>();
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagMain>();
                    }
                    break;
                case MButtonEventID.btn_coin:
                    {
                        SoundMgr.Instance.PlayVoice("btn_click_positive");
                        // The store opens on its coin page with MyBag as the return target. This
                        // window is then closed, and its OnDestroy cleanup runs.
                        MonoSingleton<StoreMgr>.Instance.ShowStoreView("coin", StoreReturnView.MyBag);
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagMain>();
                    }
                    break;
                case MButtonEventID.btn_diamond:
                    {
                        SoundMgr.Instance.PlayVoice("btn_click_positive");
                        MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.MyBag);
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagMain>();
                    }
                    break;
                case MButtonEventID.btn_fuka:
                    {
                        break;
                    }
                case MButtonEventID.dui:
                    {
                        // This button sends StoreMgr's tools-rule message and leaves the bag
                        // window open.
                        MonoSingleton<StoreMgr>.Instance.SendToolsRuleMsg();
                        break;
                    }
                case MButtonEventID.getMoreBtn:
                    {
                        // This button opens the decoration store with true, and this window stays
                        // open.
                        Singleton<DecorationMgr>.Instance.OpenDecorationStore(true);
                        break;
                    }
            }

            #endregion
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Cleanup runs in this order: stop all sounds, have DDZ3DMgr leave the bag, drop the
            // button listeners, detach the event handlers, and finally clear BagMgr's data.
            SoundMgr.Instance.StopAllVoice();
            Singleton<DDZ3DMgr>.Instance.ExitBag();
            UnRegisterButton();
            UnRegisterEventHandler();
            MonoSingleton<BagMgr>.Instance.ClearnData();
        }

        public void UpdateXiangQing(int kindId)
        {
            // The button is hidden first. It becomes visible again only when a role item with this
            // kindId has roleInfo and showDetail set to true.
            GameObjectEx.SetActiveEx(m_xiangQingBtn_GameObject, false);

            // The search always uses the Role category list, whatever tab is showing. The first
            // item whose kindId matches decides the result, and the loop stops there.
            List<DecorationItem> itemList = Singleton<DecorationMgr>.Instance.decorationList[(int)DecorationType.Role].items;
            if (itemList.Count > 0)
            {
                foreach (DecorationItem itemInfo in itemList)
                {
                    if (kindId == itemInfo.kindId)
                    {
                        if (itemInfo.roleInfo == null)
                            break;

                        if(!itemInfo.roleInfo.showDetail)
                            break;
                        
                        GameObjectEx.SetActiveEx(m_xiangQingBtn_GameObject, true);
                        // Replacing the listeners makes the lambda the button's only handler. The
                        // lambda captures the itemInfo that matched.
                        m_xiangQingBtn_GameObject.GetComponent<MButton>().RemoveAllListeners();
                        m_xiangQingBtn_GameObject.GetComponent<MButton>().AddListener(btn =>
                        {
                            GameObjectEx.SetActiveEx(m_xangQingRed_GameObject, false);
                            GameCommon.ShowRoleDetailView(itemInfo.roleInfo.roleItemId);
                            // The tracking parameters are key and value pairs: card1=enter,
                            // card2=beibao_juese, card3=the role item ID.
                            string[] paramArr = new string[] { "card1", "enter", "card2", "beibao_juese", "card3", itemInfo.roleInfo.roleItemId };
                            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "jijia_xiangqing", paramArr);

                        });

                        GameObjectEx.SetActiveEx(m_xangQingRed_GameObject, itemInfo.roleInfo.detailRedPoint);
                        GameCommon.LoadImageByItemId(m_xiangQingBtnIcon_Image, "role", itemInfo.roleInfo.roleItemId, "headIcon");

                        break;
                    }

                }
            }
        }

        public void RefreshRedPoint()
        {
            // Every left-tab child is expected to carry UIBagOrStoreTabItemLeft. Each one
            // re-checks its red point against its own itemData.
            for (int i = 0; i < m_LeftContent_RectTransform.childCount; i++)
            {
                var leftItem = m_LeftContent_RectTransform.GetChild(i).GetComponent<UIBagOrStoreTabItemLeft>();
                leftItem.CheckRedPoint(leftItem.itemData);
            }

            RefreshRightRedPoint();
        }

        public void RefreshRightRedPoint()
        {
            for (int i = 0; i < m_RightContent_RectTransform.childCount; i++)
            {
                var rightItem = m_RightContent_RectTransform.GetChild(i).gameObject;
                // Right-tab children hidden by UpdateTabsRight are pooled leftovers, so they are
                // skipped.
                if (rightItem.activeSelf)
                {
                    rightItem.GetComponent<UIBagOrStoreTabItemRight>().CheckRedPoint();
                }
            }
        }

        private void ClearContent()
        {
            // All three scrollers are cleared, whatever tab is currently showing.
            PropDataView.scroller.ClearAll();
            roleDataView.scroller.ClearAll();
            decorationDataView.scroller.ClearAll();
        }


        private void UpdateTabsLeft()
        {
            // If the tab result or its tabInfo is missing, the method returns and no tabs are
            // built.
            if (MonoSingleton<BagMgr>.Instance.bagTabsResult == null ||
                    MonoSingleton<BagMgr>.Instance.bagTabsResult.tabInfo == null)
            {
                return;
            }

            int tabIndex = 0;
            foreach (var item in MonoSingleton<BagMgr>.Instance.bagTabsResult.tabInfo)
            {
                // New tab objects are added on each call, and existing children stay in place. The
                // index passed on is the tab's position in tabInfo.
                var tabItem = GameObjectEx.TryAddComponent<UIBagOrStoreTabItemLeft>(GameObject.Instantiate(m_UIBagTabItemLeft_GameObject, m_LeftContent_RectTransform));
                tabItem.UpdateData(item, tabIndex);
                tabIndex++;
            }

        }

        private void UpdateTabsRight(int _index)
        {
            // _index refers to a top-level tab in bagTabsResult.tabInfo.
            var subTabsInfo = MonoSingleton<BagMgr>.Instance.bagTabsResult.tabInfo[_index].childTabs;

            // When a tab has no sub-tabs, the right column's grandparent is hidden and its
            // children are left as they are.
            GameObjectEx.SetActiveEx(m_RightContent_RectTransform.parent.parent.gameObject, subTabsInfo.Count > 0);

            if (subTabsInfo.Count > 0)
            {
                int cellIndex = 0;
                // Children are reused as a pool. With 5 existing children and 3 sub-tabs, maxCount
                // is 5: children 0 to 2 are filled and activated, and 3 to 4 are deactivated. With
                // 2 children and 4 sub-tabs, children 0 to 1 are reused and two new ones are
                // instantiated.
                int maxCount = m_RightContent_RectTransform.childCount > subTabsInfo.Count ? m_RightContent_RectTransform.childCount : subTabsInfo.Count;
                for (int i = 0; i < maxCount; i++)
                {
                    if (i < subTabsInfo.Count)
                    {
                        var item = subTabsInfo[i];
                        UIBagOrStoreTabItemRight tabItem;
                        if (i < m_RightContent_RectTransform.childCount)
                        {
                            var gObj = m_RightContent_RectTransform.GetChild(i).gameObject;
                            GameObjectEx.SetActiveEx(gObj, true);
                            tabItem = GameObjectEx.TryAddComponent<UIBagOrStoreTabItemRight>(gObj);
                        }
                        else
                        {
                            tabItem = GameObjectEx.TryAddComponent<UIBagOrStoreTabItemRight>(GameObject.Instantiate(m_UIBagTabItemRight_GameObject, m_RightContent_RectTransform));
                        }

                        tabItem.UpdateData(item, cellIndex);
                        cellIndex++;
                    }
                    else
                    {
                        GameObjectEx.SetActiveEx(m_RightContent_RectTransform.GetChild(i).gameObject, false);
                    }
                }


            }
        }

        private void InitScroll()
        {
            // The decoration view comes from GetComponent. The prop and role views are added if
            // they are missing.
            decorationDataView = m_haveDecoration_RectTransform.GetComponent<UIDecorationInGameData>();
            decorationDataView.InitView();

            PropDataView = GameObjectEx.TryAddComponent<UIBagPropEnhancedScroller>(m_haveProp_GameObject);
            PropDataView.InitView();
            roleDataView = GameObjectEx.TryAddComponent<UIBagRoleEnhancedScroller>(m_haveRole_GameObject);
            roleDataView.InitView();
        }

        public void UpdateScroll(int tabId)
        {
            // BagMgr.bagOrStoreCurType must equal tabId. Otherwise the event is ignored before any
            // shared rows are rebuilt.
            if (MonoSingleton<BagMgr>.Instance.bagOrStoreCurType != tabId)
            {//因为请求数据，所以会leftchange和rightchange都会调用本方法，最终只用拿到rightchange的数据
                return;
            }
            // showItemInfo is rebuilt first, because every branch below reads its row count.
            SetCommonShowData(tabId);
            GameObjectEx.SetActiveEx(m_propGObj_GameObject, tabId == (int)DecorationType.Prop);
            GameObjectEx.SetActiveEx(m_roleGObj_GameObject, tabId == (int)DecorationType.Role);
            // The three panels are exclusive. Prop shows the prop panel, Role shows the role
            // panel, and every other tab ID shows the decoration panel.
            GameObjectEx.SetActiveEx(m_decorationGObj_GameObject, !(tabId == (int)DecorationType.Prop) && !(tabId == (int)DecorationType.Role));

            GameObjectEx.SetActiveEx(m_getMoreBtn_GameObject, tabId == (int)DecorationType.Role);


            // The detail button is hidden on other tabs. On the Role tab it stays as
            // UpdateXiangQing last left it.
            if (tabId != (int)DecorationType.Role)
            {
                GameObjectEx.SetActiveEx(m_xiangQingBtn_GameObject, false);
            }
            //更换过标签
            if (tabId == (int)DecorationType.Role)
            {
                Singleton<DDZ3DMgr>.Instance.ShowRole();
            }
            else
            {
                Singleton<DDZ3DMgr>.Instance.HideRole();
            }

            #region 显示数据


            // The Prop and Role branches return early. Only decoration tabs reach the preview code
            // at the end of this method.
            if (tabId == (int)DecorationType.Prop)
            {//展示道具

                GameObjectEx.SetActiveEx(PropDataView.emptyContent, Singleton<DecorationMgr>.Instance.showItemInfo.Count < 1);
                // After a tab change the scroller is cleared and reloaded, and the flag is reset.
                // Otherwise only the visible cells are refreshed, so the scroll position stays
                // where it was.
                if (MonoSingleton<BagMgr>.Instance.isChangeTab)
                {
                    PropDataView.scroller.ClearAll();
                    PropDataView.scroller.ReloadData(); //第0个
                    MonoSingleton<BagMgr>.Instance.isChangeTab = false;
                }
                else
                {
                    PropDataView.scroller.RefreshActiveCellViews();//刷新被数据刷新
                }




                bagOrDecorationPreview.HideView();
                return;

            }
            else if (tabId == (int)DecorationType.Role)
            {//展示角色
                // The role list is reloaded on every call, whether or not isChangeTab is set. The
                // flag is reset here as well.
                roleDataView.scroller.ClearAll();
                roleDataView.scroller.ReloadData();//第0个
                MonoSingleton<BagMgr>.Instance.isChangeTab = false;
                GameObjectEx.SetActiveEx(roleDataView.imageBg, Singleton<DecorationMgr>.Instance.showItemInfo.Count > 0);
                return;

            }
            else
            {//展示装饰品
                if (MonoSingleton<BagMgr>.Instance.isChangeTab)
                {//切换了标签，则刷新当前标签下的数据
                    if (Singleton<DecorationMgr>.Instance.showItemInfo.Count > 0)
                    {
                        // The jump to index 0 happens only when rows exist, and before the clear
                        // and reload.
                        decorationDataView.scroller.JumpToDataIndex(0, 0f, 0f);
                    }
                    decorationDataView.scroller.ClearAll();
                    decorationDataView.scroller.ReloadData(); //第0个
                    // Clearing the stored selection on a tab change makes the preview below fall
                    // back to the first item of the new category.
                    selectItemData = null;
                    MonoSingleton<BagMgr>.Instance.isChangeTab = false;

                }
                else
                {
                    decorationDataView.scroller.RefreshActiveCellViews();//刷新被数据刷新
                }



            }

            // In this example, selecting a new decoration tab with rows gives a null
            // selectItemData, so showItemInfo[0][0] is previewed. Once the user taps an item,
            // CheckClickData stores it and later refreshes preview that item instead.
            if (Singleton<DecorationMgr>.Instance.showItemInfo.Count > 0)
            {//预览
                if (selectItemData != null)
                {
                    bagOrDecorationPreview.ShowView(selectItemData);
                }
                else
                {
                    bagOrDecorationPreview.ShowView(Singleton<DecorationMgr>.Instance.showItemInfo[0][0]);

                }
                GameObjectEx.SetActiveEx(decorationDataView.emptyContent, false);
                GameObjectEx.SetActiveEx(decorationDataView.scrollBg, true);
            }
            else
            {
                GameObjectEx.SetActiveEx(decorationDataView.emptyContent, true);
                GameObjectEx.SetActiveEx(decorationDataView.scrollBg, false);
                bagOrDecorationPreview.HideView();
            }

            #endregion


        }
        public void SetCommonShowData(int tabId)
        {
            // tabId is used directly as an index into decorationList, so it must be a valid
            // position in that list.
            List<DecorationItem> itemList = Singleton<DecorationMgr>.Instance.decorationList[tabId].items;
            List<DecorationItem> tempItemList = new List<DecorationItem>();


            // The shared row list is emptied before it is refilled. Any view still bound to the
            // old rows sees the new contents.
            Singleton<DecorationMgr>.Instance.showItemInfo.Clear();

            for (int i = 0; i < itemList.Count; i++)
            {
                var itemInfo = itemList[i];
                tempItemList.Add(itemInfo);
            }

            // Items are grouped into rows of 3, or 4 for props. For example, 7 decoration items
            // become rows of 3, 3 and 1, because a row is closed when it is full or at the last
            // item.
            int xNum = 3;
            if (tabId == (int)DecorationType.Prop)
            {
                xNum = 4;
            }
            bool isHaveWear = true;
            List<DecorationItem> itemChildList = new List<DecorationItem>();
            for (int j = 0; j < tempItemList.Count; j++)
            {
                itemChildList.Add(tempItemList[j]);
                if (j == tempItemList.Count - 1 || itemChildList.Count == xNum)
                {
                    if (itemChildList.Count > 0)
                    {
                        var temp = new List<DecorationItem>();
                        foreach (var itemInfo in itemChildList)
                        {
                            // The selection flag is reset from isWore == 1. An item is therefore
                            // selected only when it is worn.
                            itemInfo.isSelected = itemInfo.isWore == 1;
                            temp.Add(itemInfo);
                            if (isHaveWear)
                            {
                                // isHaveWear stays true until the first worn item is found. After
                                // that it stays false for the remaining items.
                                isHaveWear = itemInfo.isWore != 1 ? true : false;
                            }
                        }
                        Singleton<DecorationMgr>.Instance.showItemInfo.Add(temp);
                        itemChildList.Clear();
                    }

                }
            }
            tempItemList.Clear();

            //无任何用户穿戴该类型的装饰品时，默认选中第一个
            if (Singleton<DecorationMgr>.Instance.showItemInfo.Count > 0 & isHaveWear)
            {
                // When no item in the category is worn, the first item in the first row is
                // selected. An empty category produces no rows, and nothing is selected.
                Singleton<DecorationMgr>.Instance.showItemInfo[0][0].isSelected = true;
            }
        }

        /// <summary>
        /// _id is compared with kindId. Only the first match across all rows is stored and
        /// previewed. The isOut flag lets that match end the outer loop too. With no match, the
        /// selection and preview stay unchanged.
        /// </summary>
        public void CheckClickData(int _id)
        {
            bool isOut = false;
            foreach (var rowInfo in Singleton<DecorationMgr>.Instance.showItemInfo)
            {
                foreach (var itemInfo in rowInfo)
                {
                    if (itemInfo.kindId == _id)
                    {
                        selectItemData = itemInfo;
                        bagOrDecorationPreview.ShowView(itemInfo);
                        isOut = true;
                        break;
                    }

                }
                if (isOut)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Every shown item is marked unselected. selectItemData and the preview are left as they
        /// are.
        /// </summary>
        public void ResetSelectState()
        {
            foreach (var rowInfo in Singleton<DecorationMgr>.Instance.showItemInfo)
            {
                foreach (var itemInfo in rowInfo)
                {
                    itemInfo.isSelected = false;
                }
            }
        }
        /// <summary>
        /// 更新顶部资产
        /// </summary>
        private void UpdateUserTopAssets()
        {
            //金币
            m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            //钻石
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);

            //福卡
            m_txtFuka_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.glory);
        }

        /// <summary>
        /// Set in Awake and used by UpdateScroll and CheckClickData.
        /// </summary>
        private UIBagOrDecorationPreview_bag bagOrDecorationPreview;
        /// <summary>
        /// This holds the item last picked through CheckClickData. It is cleared when the
        /// decoration tab changes, and null means the first shown item is previewed.
        /// </summary>
        public DecorationShowItem selectItemData;

        //装饰品内容区域
        public UIDecorationInGameData decorationDataView;
        //道具内容区域
        public UIBagPropEnhancedScroller PropDataView;
        //角色内容区域
        [FormerlySerializedAs("orStoreRoleDataView")]
        [FormerlySerializedAs("RoleDataView")]
        public UIBagRoleEnhancedScroller roleDataView;

        /// <summary>
        /// This builds a fixed tab result with three top tabs: the first has no sub-tabs, the
        /// second has two and the third has three. It then writes the result to
        /// BagMgr.bagTabsResult, replacing what was there. UpdateTabsRight(0) on this data would
        /// hide the right column.
        /// </summary>
        private void TestData()
        {
            BagTabsResult tabsResult = new BagTabsResult();
            tabsResult.tabInfo = new List<BagOrDecorationTabResult>();
            BagOrDecorationTabResult decorationTab1 = new BagOrDecorationTabResult()
            {
                tabDesc = "道具",
                defaultChildTabId = 100,
                childTabs = new List<DecorationTab>()
            };
            BagOrDecorationTabResult decorationTab2 = new BagOrDecorationTabResult()
            {
                tabDesc = "头像",
                defaultChildTabId = 8,
                childTabs = new List<DecorationTab>()
            };
            DecorationTab childTab1 = new DecorationTab()
            {
                decorationTabId = 8,
                decorationTabDesc = "头像",
            };
            DecorationTab childTab2 = new DecorationTab()
            {
                decorationTabId = 3,
                decorationTabDesc = "头像框",
            };
            decorationTab2.childTabs.Add(childTab1);
            decorationTab2.childTabs.Add(childTab2);

            BagOrDecorationTabResult decorationTab3 = new BagOrDecorationTabResult()
            {
                tabDesc = "头1像1",
                defaultChildTabId = 8,
                childTabs = new List<DecorationTab>()
            };
            DecorationTab childTab11 = new DecorationTab()
            {
                decorationTabId = 8,
                decorationTabDesc = "头像44",
            };
            DecorationTab childTab12 = new DecorationTab()
            {
                decorationTabId = 3,
                decorationTabDesc = "头像55框",
            };
            DecorationTab childTab13 = new DecorationTab()
            {
                decorationTabId = 3,
                decorationTabDesc = "头像66框",
            };
            decorationTab3.childTabs.Add(childTab11);
            decorationTab3.childTabs.Add(childTab12);
            decorationTab3.childTabs.Add(childTab13);


            tabsResult.tabInfo.Add(decorationTab1);
            tabsResult.tabInfo.Add(decorationTab2);
            tabsResult.tabInfo.Add(decorationTab3);

            MonoSingleton<BagMgr>.Instance.bagTabsResult = tabsResult;


        }

    }


}
