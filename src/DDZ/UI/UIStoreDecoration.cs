/*
 * Drives the decoration store screen. It builds the left and right tab bars from DecorationMgr's
 * tab list. When a tab is selected, it switches between a product grid, a role scroller, a
 * treasure panel and lazily loaded blind box, JiJiaChouJiang and LegendWish panels, and changes
 * the 3D background, stage and roles to match. Awake binds the serialized parts, buttons and event
 * handlers, then asks DecorationMgr for the tab list; UpdateTabInfo completes the setup once that
 * list exists. Most work runs from EventCenter callbacks, and OnClickToggle acts only for the tab
 * that BagMgr.bagOrStoreCurType already names. Product rows are built into
 * StoreMgr.decoration_showInfo, which the grid, preview and selection handlers all read, and
 * OnDestroy clears it together with the shared BagMgr and 3D state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;
using UnityEngine.UI;
using Pb;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class UIStoreDecoration : UIAniSceneBaseView
    {
        /// <summary>
        /// These references are assigned in InitUi, in the order they are listed here, not through
        /// the Inspector.
        /// </summary>
        [HideInInspector] public RectTransform m_listContainer_RectTransform;
        [HideInInspector] public UIStoreDecorationTreasure m_treasure_UIStoreDecorationTreasure;
        [HideInInspector] public UIStoreDecorationPanel m_decoration_UIStoreDecorationPanel;
        [HideInInspector] public RectTransform m_LeftContent_RectTransform;
        [HideInInspector] public GameObject m_UIBagTabItemLeft_GameObject;
        [HideInInspector] public RectTransform m_RightContent_RectTransform;
        [HideInInspector] public GameObject m_UIBagTabItemRight_GameObject;
        [HideInInspector] public GameObject m_haveRole_GameObject;
        [HideInInspector] public GameObject m_UIBagOrDecorationPreview_store_GameObject;
        [HideInInspector] public Toggle m_ToggleState_Toggle;
        [HideInInspector] public RectTransform m_JiJiaChouJiangGObj_RectTransform;

        /// <summary>
        /// Created by InitView on m_haveRole_GameObject and null until tab data exists.
        /// ClearContent and the USER_ROLE branch of OnClickToggle use it, so they rely on InitView
        /// having run past its early return.
        /// </summary>
        public UIStoreRoleEnhancedScroller mHaveRoleEnhancedScroller;
        //储存工具树的数据
        public List<BagOrDecorationTabResult> decorationTypeList;
        //储存当前 tabid
        private int curTabId;
        /// <summary>
        /// Holds the buttons taken from UIRuntimeComponents in RegisterButton; UnRegisterButton
        /// removes their listeners and empties it.
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();
        public Dictionary<int, MButton> btnDict = new Dictionary<int, MButton>();
        UIBagOrDecorationPreview_store m_decorationPreview;
        /// <summary>
        /// 1 when only items with own == 0 are listed, 0 otherwise; loaded from and saved to
        /// PlayerPrefs under show_notHave_decoration.
        /// </summary>
        int ShowNotHave;
        /// <summary>
        /// Tab shown by the last OnClickToggle. -1 means none, which makes the next OnClickToggle
        /// clear and reload the scroller instead of refreshing only its visible cells.
        /// </summary>
        int lastShowTabId = -1;
        /// <summary>
        /// Blind box panels keyed by the curTabId value read when each load finished;
        /// OpenBlindBoxView loads one panel per key and afterwards only toggles visibility.
        /// </summary>
        public Dictionary<int, GameObject> _panelDic = new Dictionary<int, GameObject>();
        /// <summary>
        /// JiJiaChouJiang panels keyed the same way, filled by OpenJiJiaChouJiangView.
        /// </summary>
        public Dictionary<int, GameObject> _jiJiaPanelDic = new Dictionary<int, GameObject>();
        /// <summary>
        /// LegendWish panels keyed the same way, filled by OpenLegendWishView; each is also kept in
        /// _actPanelList.
        /// </summary>
        public Dictionary<int, GameObject> _legendWishDic = new Dictionary<int, GameObject>();
        /// <summary>
        /// Runs the base setup, then InitUi binds the serialized references; unlike InitView, this
        /// step does not need tab data.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// After Reset, each CurrentObject call is read in sequence, so these assignments must keep
        /// exactly this order; a mismatch makes the as casts yield null for the affected fields.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents mRuntimeMono = this.gameObject.GetComponent<UIRuntimeComponents>();
            mRuntimeMono.Reset();
            m_listContainer_RectTransform = mRuntimeMono.CurrentObject() as RectTransform;
            m_treasure_UIStoreDecorationTreasure = mRuntimeMono.CurrentObject() as UIStoreDecorationTreasure;
            m_decoration_UIStoreDecorationPanel = mRuntimeMono.CurrentObject() as UIStoreDecorationPanel;
            m_LeftContent_RectTransform = mRuntimeMono.CurrentObject() as RectTransform;
            m_UIBagTabItemLeft_GameObject = mRuntimeMono.CurrentObject() as GameObject;
            m_RightContent_RectTransform = mRuntimeMono.CurrentObject() as RectTransform;
            m_UIBagTabItemRight_GameObject = mRuntimeMono.CurrentObject() as GameObject;
            m_haveRole_GameObject = mRuntimeMono.CurrentObject() as GameObject;
            m_UIBagOrDecorationPreview_store_GameObject = mRuntimeMono.CurrentObject() as GameObject;
            m_ToggleState_Toggle = mRuntimeMono.CurrentObject() as Toggle;
            m_JiJiaChouJiangGObj_RectTransform = mRuntimeMono.CurrentObject() as RectTransform;
        }

        /// <summary>
        /// Takes the button list from UIRuntimeComponents and routes every button's clicks to
        /// OnButtonClick. AddButtonListener clears earlier listeners first, so running this twice
        /// still leaves one listener per button.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents mRuntimeMono = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = mRuntimeMono.ButtonList;
            for (var i = ButtonList.Count - 1; i >= 0; --i)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Walks backwards because RemoveButtonListener removes each button from ButtonList; a
        /// forward index would skip the element that shifts into the removed slot. Clear and
        /// TrimExcess then drop anything that remains.
        /// </summary>
        private void UnRegisterButton()
        {
            for (var i = ButtonList.Count - 1; i >= 0; --i)
            {
                var mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// A null button is ignored. The button is added to ButtonList only if it is not already
        /// there, and its listeners are replaced by OnButtonClick.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// A null button is ignored; otherwise its onClick listeners are cleared and it is dropped
        /// from ButtonList.
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// Switches the app background mode first. InitView returns early if DecorationMgr has no
        /// tab list yet, and UpdateTabsLeft likewise returns on an empty list. Buttons and
        /// handlers, UpdateTabInfo among them, are registered before GetDecorationTypeList is
        /// called, so they are in place before the tab list is requested.
        /// </summary>
        protected override void Awake()
        {
            EventCenter.Instance.SendEvent(EventEnum.SET_APP_BG_MODE.Id(), ResConfig.Name.hall_zhuangbanshangcheng);
            base.Awake();
            InitView();
            RegisterButton();
            RegisterEventHandler();
            UpdateTabsLeft();
            Singleton<DecorationMgr>.Instance.GetDecorationTypeList();
        }

        /// <summary>
        /// Each event id is paired with one handler. UnRegisterEventHandler must list the same
        /// pairs so that OnDestroy detaches all of them.
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventEnum.STORE_GET_USER_TYPE_ID_LIST.Id(), InitTreasureView);
            EventCenter.Instance.Register(EventEnum.STORE_BUY_DECORATION_RET_RET.Id(), RefreshListView);
            EventCenter.Instance.Register(EventEnum.BAG_OR_STORE_DECORATION_SHOW_TABS_RIGHT.Id(), UpdateTabsRight);
            EventCenter.Instance.Register(EventEnum.BAG_OR_STORE_DECORATION_SHOW_TABS_MAIN.Id(), OnClickToggle);
            EventCenter.Instance.Register(EventEnum.BLIND_BOX_CLICK_MAIN.Id(), OpenBlindBoxView);
            EventCenter.Instance.Register(EventEnum.STORE_DECORATION_RET.Id(), UpdateBlindBoxBg);
            EventCenter.Instance.Register(EventEnum.STORE_DECORATION_SHOW_DETAIL.Id(), CheckClickDetailData);
            EventCenter.Instance.Register(EventEnum.STORE_DECORATION_CLICK_TO_TAB.Id(), UpdateTabsState);
            EventCenter.Instance.Register(EventEnum.STORE_DECORATION_REQ_ITEM_LIST.Id(), GetDecorationList);
            EventCenter.Instance.Register(EventEnum.STORE_DECORATION_SELECT_SHOW.Id(), ResetSelectState);
            EventCenter.Instance.Register(EventEnum.ON_CLICK_BLIND_BOX.Id(), ClearContent);
            EventCenter.Instance.Register(EventEnum.FROM_JIJIACHOUJIANG_TO_MAIN_VIEW.Id(), OpenJiJiaChouJiangView);
            EventCenter.Instance.Register(EventEnum.OPEN_LEGENDWISH_VIEW.Id(), OpenLegendWishView);
            EventCenter.Instance.Register(EventEnum.REQ_DECORATION_DATA.Id(), UpdateTabInfo);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventEnum.STORE_GET_USER_TYPE_ID_LIST.Id(), InitTreasureView);
            EventCenter.Instance.Unregister(EventEnum.STORE_BUY_DECORATION_RET_RET.Id(), RefreshListView);
            EventCenter.Instance.Unregister(EventEnum.BAG_OR_STORE_DECORATION_SHOW_TABS_RIGHT.Id(), UpdateTabsRight);
            EventCenter.Instance.Unregister(EventEnum.BAG_OR_STORE_DECORATION_SHOW_TABS_MAIN.Id(), OnClickToggle);
            EventCenter.Instance.Unregister(EventEnum.BLIND_BOX_CLICK_MAIN.Id(), OpenBlindBoxView);
            EventCenter.Instance.Unregister(EventEnum.STORE_DECORATION_RET.Id(), UpdateBlindBoxBg);
            EventCenter.Instance.Unregister(EventEnum.STORE_DECORATION_SHOW_DETAIL.Id(), CheckClickDetailData);
            EventCenter.Instance.Unregister(EventEnum.STORE_DECORATION_CLICK_TO_TAB.Id(), UpdateTabsState);
            EventCenter.Instance.Unregister(EventEnum.STORE_DECORATION_REQ_ITEM_LIST.Id(), GetDecorationList);
            EventCenter.Instance.Unregister(EventEnum.STORE_DECORATION_SELECT_SHOW.Id(), ResetSelectState);
            EventCenter.Instance.Unregister(EventEnum.ON_CLICK_BLIND_BOX.Id(), ClearContent);
            EventCenter.Instance.Unregister(EventEnum.FROM_JIJIACHOUJIANG_TO_MAIN_VIEW.Id(), OpenJiJiaChouJiangView);
            EventCenter.Instance.Unregister(EventEnum.OPEN_LEGENDWISH_VIEW.Id(), OpenLegendWishView);
            EventCenter.Instance.Unregister(EventEnum.REQ_DECORATION_DATA.Id(), UpdateTabInfo);
        }

        /// <summary>
        /// Sends the open tracking event each time the view is enabled, not only on its first
        /// creation.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            SetView();

        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        /// <summary>
        /// Restores the hall background mode and stops voices. It also resets state that other
        /// screens read: BagMgr.bagOrStoreShowDecId returns to -1, StoreMgr.decoration_showInfo is
        /// emptied, and the 3D role leaves the left position while the extra roles are cleared.
        /// Buttons and handlers are detached last.
        /// </summary>
        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(EventEnum.SET_APP_BG_MODE.Id(), ResConfig.Name.hall);
            base.OnDestroy();
            SoundMgr.Instance.StopAllVoice();
            MonoSingleton<BagMgr>.Instance.bagOrStoreShowDecId = -1;
            MonoSingleton<StoreMgr>.Instance.decoration_showInfo.Clear();
            Singleton<DDZ3DMgr>.Instance.RoleInLeft(false);
            Singleton<DDZ3DMgr>.Instance.ClearSeveralRole();
            UnRegisterButton();
            UnRegisterEventHandler();
        }

        /// <summary>
        /// 添加按钮监听
        /// </summary>
        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }

        #region 点击事件处理

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            if (mButton.HasBeenClicked())
            {
                return;
            }

        }
        #endregion
        public void InitView()
        {

            decorationTypeList = Singleton<DecorationMgr>.Instance.decorationTypeList;
            // Without tab data this returns before creating the preview and scrollers. UpdateTabInfo
            // calls this again once the data arrives, before m_decorationPreview or
            // mHaveRoleEnhancedScroller are used.
            if (decorationTypeList == null || decorationTypeList.Count == 0) { return; }

            m_decorationPreview = m_UIBagOrDecorationPreview_store_GameObject.TryAddComponent<UIBagOrDecorationPreview_store>();
            m_decoration_UIStoreDecorationPanel.InitView();
            mHaveRoleEnhancedScroller = m_haveRole_GameObject.TryAddComponent<UIStoreRoleEnhancedScroller>();
            mHaveRoleEnhancedScroller.InitView();
            // isOn is set before the listener is attached, so loading the saved value does not
            // fire OnClickStateToggle. RemoveAllListeners keeps repeated InitView calls from
            // stacking listeners.
            ShowNotHave = PlayerPrefs.GetInt("show_notHave_decoration", 0);
            m_ToggleState_Toggle.isOn = ShowNotHave == 1;
            m_ToggleState_Toggle.onValueChanged.RemoveAllListeners();
            m_ToggleState_Toggle.onValueChanged.AddListener(OnClickStateToggle);

            // _actPanelList is created on first use and emptied on every InitView that gets past
            // the early return.
            if (_actPanelList == null)
            {
                _actPanelList = new List<GameObject>();
            }
            _actPanelList.Clear();
        }

        /// <summary>
        /// Saves the choice, then forgets the last tab and the preselected decoration, so
        /// OnClickToggle rebuilds the rows instead of refreshing them. It passes bagOrStoreCurType,
        /// which always satisfies the guard at the top of OnClickToggle.
        /// </summary>
        public void OnClickStateToggle(bool isOn)
        {
            ShowNotHave = isOn ? 1 : 0;
            PlayerPrefs.SetInt("show_notHave_decoration", ShowNotHave);
            lastShowTabId = -1;
            MonoSingleton<BagMgr>.Instance.bagOrStoreShowDecId = -1;
            OnClickToggle(MonoSingleton<BagMgr>.Instance.bagOrStoreCurType);
        }
        public void SetView()
        {
            //发单埋点
            MonoSingleton<EvmeTia.GAManager>.Instance.track("UIDecorationViewOpen");
        }
        /// <summary>
        /// Forwards the tab id received with STORE_DECORATION_REQ_ITEM_LIST to DecorationMgr's list
        /// request.
        /// </summary>
        public void GetDecorationList(int id)
        {
            //发送请求
            Singleton<DecorationMgr>.Instance.GetDecorationListByType(id);
        }

        /// <summary>
        /// Activates the Right container and clears isRightMove before base.ViewAni runs, so the
        /// base animation starts from that state.
        /// </summary>
        protected override void ViewAni()
        {
            this.isRightMove = false;
            this.Right.gameObject.SetActive(true);
            base.ViewAni();
        }

        /// <summary>
        /// Finds the first left tab whose item data has this defaultChildTabId and calls
        /// HasBeenClicked on its MButton. Hidden children are scanned as well, and every child must
        /// carry UIBagOrStoreTabItemLeft. With no match, all tabs stay as they were.
        /// </summary>
        private void UpdateTabsState(int tabId)
        {
            for (int i = 0; i < m_LeftContent_RectTransform.childCount; i++)
            {
                GameObject chlidItem = m_LeftContent_RectTransform.GetChild(i).gameObject;
                int childTabId = chlidItem.GetComponent<UIBagOrStoreTabItemLeft>().itemData.defaultChildTabId;
                if (tabId == childTabId)
                {
                    chlidItem.GetComponent<MButton>().HasBeenClicked();
                    break;
                }
            }
        }

        /// <summary>
        /// Takes the latest tab list, builds the view on first arrival and makes sure
        /// willShowTabInDecorationStore names a tab that exists. Example: with tabs whose ids are 5
        /// and 8, a stored id of 3 becomes 5, while a stored 8 is kept. It expects at least one
        /// tab, since the fallback reads decorationTypeList[0].
        /// </summary>
        private void UpdateTabInfo()
        {
            decorationTypeList = Singleton<DecorationMgr>.Instance.decorationTypeList;
            if (m_decorationPreview == null)
            {
                InitView();
            }
            bool changeWillShowTabId = true;
            for (int i = 0; i < decorationTypeList.Count; i++)
            {
                if (decorationTypeList[i].defaultChildTabId == Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore)
                {
                    changeWillShowTabId = false;
                    break;
                }
            }
            GameCommon.ColorDebug("kestrel say changeWillShowTabId:" + changeWillShowTabId.ToString());
            if (changeWillShowTabId)
            {
                Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore = decorationTypeList[0].defaultChildTabId;
            }
            UpdateTabsLeft();
        }
        //更新商城数据逻辑
        private void UpdateTabsLeft()
        {
            if (decorationTypeList == null || decorationTypeList.Count == 0) { return; }
            int lineIndex = 0;
            GameCommon.ColorDebug("kestrel say tab 1:" + decorationTypeList.Count.ToString() + "   m_LeftContent_RectTransform.childCount:" + m_LeftContent_RectTransform.childCount.ToString());
            // Existing left children are reused by index. When the list is shorter, the surplus
            // children are hidden; otherwise the extra entries are instantiated from
            // m_UIBagTabItemLeft_GameObject. A LOOSE_COIN tab gets no item, but lineIndex still
            // advances, so lineIndex always equals the list index. Example without LOOSE_COIN: 4
            // tabs and 6 children fill children 0 to 3 and hide 4 and 5, while 6 tabs and 4
            // children fill 0 to 3 and instantiate two more. Equal counts take the else branch,
            // whose instantiate loop then runs zero times.
            if (decorationTypeList.Count < m_LeftContent_RectTransform.childCount)
            {
                for (int index = 0; index < decorationTypeList.Count; index++)
                {
                    var or = decorationTypeList[index];
                    int tab = or.defaultChildTabId;
                    if (tab == (int)DecorationTabType.LOOSE_COIN)
                    {
                        lineIndex += 1;
                        continue;
                    }
                    Transform tt = m_LeftContent_RectTransform.GetChild(index);
                    tt.gameObject.SetActiveEx(true);
                    tt.gameObject.TryAddComponent<UIBagOrStoreTabItemLeft>().UpdateStoreDecorationData(or, lineIndex, tab);
                    lineIndex += 1;
                }
                for (int index = decorationTypeList.Count; index < m_LeftContent_RectTransform.childCount; index++)
                {
                    GameObject leftItem = m_LeftContent_RectTransform.GetChild(index).gameObject;
                    leftItem.SetActiveEx(false);
                }
            }
            else
            {
                for (int index = 0; index < m_LeftContent_RectTransform.childCount; index++)
                {
                    var or = decorationTypeList[index];
                    int tab = or.defaultChildTabId;
                    if (tab == (int)DecorationTabType.LOOSE_COIN)
                    {
                        lineIndex += 1;
                        continue;
                    }
                    Transform tt = m_LeftContent_RectTransform.GetChild(index);
                    tt.gameObject.SetActiveEx(true);
                    tt.gameObject.TryAddComponent<UIBagOrStoreTabItemLeft>().UpdateStoreDecorationData(or, lineIndex, tab);
                    lineIndex += 1;
                }
                for (int index = m_LeftContent_RectTransform.childCount; index < decorationTypeList.Count; index++)
                {
                    var or = decorationTypeList[index];
                    int tab = or.defaultChildTabId;
                    if (tab == (int)DecorationTabType.LOOSE_COIN)
                    {
                        lineIndex += 1;
                        continue;
                    }
                    // 工具栏数据元素增加
                    UIBagOrStoreTabItemLeft itemBagTabItemLeft = Instantiate(m_UIBagTabItemLeft_GameObject, m_LeftContent_RectTransform).TryAddComponent<UIBagOrStoreTabItemLeft>();
                    itemBagTabItemLeft.UpdateStoreDecorationData(or, lineIndex, tab);
                    lineIndex += 1;
                }
            }
        }

        /// <summary>
        /// _index is a position in decorationTypeList, not a tab id. The grandparent of
        /// m_RightContent_RectTransform is shown only when that tab has child tabs; with none, the
        /// existing right children are left untouched. Example: 2 children and 4 child tabs reuse
        /// children 0 and 1 and instantiate 2 and 3, while 5 children and 3 child tabs fill 0 to 2
        /// and hide 3 and 4.
        /// </summary>
        private void UpdateTabsRight(int _index)
        {
            List<DecorationTab> childTabs = decorationTypeList[_index].childTabs;
            m_RightContent_RectTransform.parent.parent.gameObject.SetActiveEx(childTabs.Count > 0);
            if (childTabs.Count > 0)
            {
                int thisLineIndex = 0;
                // 右边栏数据元素增加
                int maxRightTabNumber = m_RightContent_RectTransform.childCount > childTabs.Count ?
                    m_RightContent_RectTransform.childCount : childTabs.Count;
                for (int _indexTabs = 0; _indexTabs < maxRightTabNumber; _indexTabs++)
                {
                    if (_indexTabs < childTabs.Count)
                    {
                        UIBagOrStoreTabItemRight itemBagTabItemRight;
                        var ft = childTabs[_indexTabs];
                        if (_indexTabs < m_RightContent_RectTransform.childCount)
                        {
                            Transform tt = m_RightContent_RectTransform.GetChild(_indexTabs);
                            tt.gameObject.SetActiveEx(true);
                            itemBagTabItemRight = tt.gameObject.TryAddComponent<UIBagOrStoreTabItemRight>();
                        }
                        else
                        {
                            itemBagTabItemRight = Instantiate(m_UIBagTabItemRight_GameObject, m_RightContent_RectTransform).TryAddComponent<UIBagOrStoreTabItemRight>();
                        }
                        itemBagTabItemRight.UpdateStoreDecorationData(ft, thisLineIndex);
                        thisLineIndex += 1;
                    }
                    else
                    {
                        Transform tt = m_RightContent_RectTransform.GetChild(_indexTabs);
                        tt.gameObject.SetActiveEx(false);
                    }

                }
            }
        }

        // 更新装饰商城显示预览界面
        public void SetDetailView()
        {
            // Shows the first item of the first row built by SetCommonShowData; when there are no
            // rows, the preview is hidden instead.
            if (MonoSingleton<StoreMgr>.Instance.decoration_showInfo.Count > 0)
            {
                m_decorationPreview.ShowView(MonoSingleton<StoreMgr>.Instance.decoration_showInfo[0][0]);
            }
            else
            {
                m_decorationPreview.HideView();
            }
        }

        /// <summary>
        /// Searches the rows in order and shows the first item whose kindId equals _id; the inner
        /// break and the outer return end the search at that match. With no match, the preview
        /// keeps what it was showing.
        /// </summary>
        public void CheckClickDetailData(int _id)
        {
            bool showDetailData = false;
            foreach (var itemArr in MonoSingleton<StoreMgr>.Instance.decoration_showInfo)
            {
                foreach (var item in itemArr)
                {
                    if (item.kindId == _id)
                    {
                        m_decorationPreview.ShowView(item);
                        showDetailData = true;
                        break;
                    }
                }
                if (showDetailData)
                {
                    return;
                }
            }

        }

        /// <summary>
        /// Clears isSelected on every item in every row; it does not choose a new selection.
        /// </summary>
        public void ResetSelectState()
        {
            foreach (var itemArr in MonoSingleton<StoreMgr>.Instance.decoration_showInfo)
            {
                foreach (var item in itemArr)
                {
                    item.isSelected = false;
                }
            }
        }

        /// <summary>
        /// After a buy result, only the visible cells of the product grid are redrawn; the rows in
        /// decoration_showInfo are not rebuilt.
        /// </summary>
        public void RefreshListView()
        {
            m_decoration_UIStoreDecorationPanel.RefreshActiveCells();
        }

        /// <summary>
        /// Runs on ON_CLICK_BLIND_BOX and empties both scrollers. Both must already exist, which
        /// InitView ensures once tab data is present.
        /// </summary>
        private void ClearContent()
        {
            this.m_decoration_UIStoreDecorationPanel.scroller.ClearAll();
            this.mHaveRoleEnhancedScroller.scroller.ClearAll();
        }

        /// <summary>
        /// Acts only when tabId equals BagMgr.bagOrStoreCurType, so callers must set that value
        /// first. It cancels any pending item list request and hides the list container's children,
        /// the panels in _actPanelList, the treasure and JiJiaChouJiang containers and the 3D
        /// roles. Then exactly one branch shows the content for the tab. lastShowTabId is written
        /// at the end, after the branches have compared against the previous value.
        /// </summary>
        public void OnClickToggle(int tabId)
        {
            if (MonoSingleton<BagMgr>.Instance.bagOrStoreCurType != tabId)
            {
                return;
            }
            EventCenter.Instance.SendEvent(EventEnum.STORE_CANCEL_REQ_ITEM_LIST.Id(), tabId);
            curTabId = tabId;
            Singleton<DecorationMgr>.Instance.withAction = DecorationGetListWithAction.WithNull;

            string[] itemArr;
            // Panels loaded into the list container, such as the blind box views, are hidden here.
            // LegendWish panels sit under Right and are hidden through _actPanelList instead.
            for (int i = 0; i < m_listContainer_RectTransform.childCount; i++)
            {
                m_listContainer_RectTransform.GetChild(i).gameObject.SetActiveEx(false);
            }

            for (int j = 0; j < _actPanelList.Count; j++)
            {
                GameObject panel = _actPanelList[j];
                if (panel != null)
                {
                    panel.SetActiveEx(false);
                }
            }

            EventCenter.Instance.SendEvent(EventEnum.STORE_DECORATION_CLICK_TAB_CHANGESHOW.Id(), tabId);

            m_treasure_UIStoreDecorationTreasure.gameObject.SetActiveEx(false);
            m_JiJiaChouJiangGObj_RectTransform.gameObject.SetActiveEx(false);

            Singleton<DDZ3DMgr>.Instance.HideRole();
            Singleton<DDZ3DMgr>.Instance.HideSeveralRole();

            // Both blind box tabs only set the theme and request the box info here. The panel
            // appears later through OpenBlindBoxView on BLIND_BOX_CLICK_MAIN, and UpdateBlindBoxBg
            // sets the scene on STORE_DECORATION_RET.
            if (tabId == (int)DecorationTabType.BLIND_COIN_SUPPREME
                || tabId == (int)DecorationTabType.BLIND_COIN_LEGEND)
            {
                m_decorationPreview.gameObject.SetActiveEx(false);
                m_ToggleState_Toggle.gameObject.SetActiveEx(false);

                string blindBoxType = "";
                if (tabId == (int)DecorationTabType.BLIND_COIN_SUPPREME)
                {
                    blindBoxType = "supreme";
                }
                else
                {
                    blindBoxType = "legend";
                }
                GameCommon.ColorDebug("kestrel say 盲盒");
                EventCenter.Instance.SendEvent(EventEnum.ON_OTHER_TAB_CLICK.Id());
                MonoSingleton<ActBlindBoxMgr>.Instance.SetBlindBoxThemeType(blindBoxType);
                MonoSingleton<ActBlindBoxMgr>.Instance.SendReqBlindBoxInfo(MonoSingleton<ActBlindBoxMgr>.Instance.GetBlindBoxThemeType());
            }
            else if (tabId == (int)DecorationTabType.JI_JIA_CHOU_JIANG)
            {
                //加入吉家抽奖特殊逻辑
                string roleItemId = "item:17065";
                // The fixed role id is used unless the manager's MainData already has a non-empty
                // roleItemId. The chosen id drives the role, the stage and background, and the
                // data request alike; PlayShow runs from the ChangeRole callback.
                if (Singleton<JiJiaChouJiangMgr>.Instance.MainData != null && !string.IsNullOrEmpty(Singleton<JiJiaChouJiangMgr>.Instance.MainData.roleItemId))
                {
                    roleItemId = Singleton<JiJiaChouJiangMgr>.Instance.MainData.roleItemId;
                }
                Singleton<DDZ3DMgr>.Instance.RoleInCenter(true);
                Singleton<DDZ3DMgr>.Instance.ShowRole();
                Singleton<DDZ3DMgr>.Instance.ChangeRole(roleItemId, () =>
                {
                    Singleton<DDZ3DMgr>.Instance.PlayShow(true);
                });
                GameCommon.ChangeStageAndBGByRoleItemId(roleItemId);

                m_JiJiaChouJiangGObj_RectTransform.gameObject.SetActiveEx(true);
                m_decorationPreview.gameObject.SetActiveEx(false);
                m_ToggleState_Toggle.gameObject.SetActiveEx(false);
                EventCenter.Instance.SendEvent(EventEnum.ON_OTHER_TAB_CLICK.Id());
                Singleton<JiJiaChouJiangMgr>.Instance.SendReqMainData(roleItemId);
            }
            else if (tabId == (int)DecorationTabType.LEGENDWISH)
            {
                // Uses the fixed LegendWish background and stage, requests LegendWish data and
                // shows the several-role set. The panel itself is loaded by OpenLegendWishView on
                // OPEN_LEGENDWISH_VIEW.
                GameCommon.ColorDebug("kestrel say 天灯奇缘");
                m_decorationPreview.gameObject.SetActiveEx(false);
                m_ToggleState_Toggle.gameObject.SetActiveEx(false);
                UpdateLegendWishBg();
                EventCenter.Instance.SendEvent(EventEnum.ON_OTHER_TAB_CLICK.Id());
                MonoSingleton<LegendWishMgr>.Instance.SendReqLegendWishInfo();
                Singleton<DDZ3DMgr>.Instance.ShowSeveralRole();

            }
            else if (tabId == (int)DecorationTabType.DISCOUNT_COIN)
            {
                //桌面摆件
                Singleton<DecorationMgr>.Instance.GetDecorationTreasure();
                // The treasure panel is activated before InitTreasureView runs, since that
                // method's activeSelf check would otherwise skip it. InitTreasureView also runs
                // again on STORE_GET_USER_TYPE_ID_LIST.
                m_ToggleState_Toggle.gameObject.SetActiveEx(false);
                m_treasure_UIStoreDecorationTreasure.gameObject.SetActiveEx(true);
                EventCenter.Instance.SendEvent(EventEnum.ON_OTHER_TAB_CLICK.Id());
                InitTreasureView();
            }
            else
            {
                // Every other tab first rebuilds its rows in decoration_showInfo, because the
                // grid, the role scroller and the preview all read those rows.
                SetCommonShowData(curTabId);

                m_ToggleState_Toggle.gameObject.SetActiveEx(true);
                Singleton<DDZ3DMgr>.Instance.ChangeBG("ThreeDScene/BG/lobby/lobby.prefab");
                Singleton<DDZ3DMgr>.Instance.ChangeStage("ThreeDScene/Stage/disc/disc.prefab");

                if (tabId == (int)DecorationTabType.USER_ROLE)
                {
                    //显示的是角色ui
                    Singleton<DDZ3DMgr>.Instance.ShowRole();
                    Singleton<DDZ3DMgr>.Instance.RoleInRight(false);
                    EventCenter.Instance.SendEvent(EventEnum.ON_OTHER_TAB_CLICK.Id());
                    m_decoration_UIStoreDecorationPanel.gameObject.SetActiveEx(false);
                    mHaveRoleEnhancedScroller.gameObject.SetActiveEx(true);
                    // Returning to the same tab with the not-owned filter off only refreshes the
                    // visible cells. A different tab, the filter on, or lastShowTabId reset to -1
                    // by OnClickStateToggle leads to a full clear and reload instead.
                    if (lastShowTabId == tabId && ShowNotHave == 0)
                    {
                        mHaveRoleEnhancedScroller.RefreshActiveCells();
                    }
                    else
                    {
                        InitRoleView();
                    }
                }
                else
                {
                    m_decoration_UIStoreDecorationPanel.gameObject.SetActiveEx(true);
                    mHaveRoleEnhancedScroller.gameObject.SetActiveEx(false);
                    // Same choice as for roles, applied to the product grid; InitListView also
                    // updates the preview after reloading.
                    if (lastShowTabId == tabId && ShowNotHave == 0)
                    {
                        m_decoration_UIStoreDecorationPanel.RefreshActiveCells();
                    }
                    else
                    {
                        InitListView(tabId);
                    }
                }

            }
            lastShowTabId = tabId;
            // The tracking event carries the tab id under params01 for every tab type, including
            // the special tabs.
            itemArr = new string[] { "params01", tabId.ToString() };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "DecorationClickTab", itemArr);
        }

        /// <summary>
        /// Reloads only when tabId equals curTabId, which OnClickToggle sets before calling here.
        /// ClearAll runs before ReloadData, and the preview is then updated from the freshly built
        /// rows.
        /// </summary>
        public void InitListView(int tabId)
        {
            if (curTabId == tabId)
            {
                m_decoration_UIStoreDecorationPanel.scroller.ClearAll();
                m_decoration_UIStoreDecorationPanel.scroller.ReloadData();
                // 更新右边预览界面
                SetDetailView();
            }
        }

        /// <summary>
        /// The role scroller is always cleared before it reloads.
        /// </summary>
        public void InitRoleView()
        {
            mHaveRoleEnhancedScroller.scroller.ClearAll();
            mHaveRoleEnhancedScroller.scroller.ReloadData();
        }

        /// <summary>
        /// Does nothing while the treasure panel is inactive, so the STORE_GET_USER_TYPE_ID_LIST
        /// event only updates it while that tab is showing.
        /// </summary>
        public void InitTreasureView()
        {
            if (m_treasure_UIStoreDecorationTreasure.gameObject.activeSelf)
            {
                m_treasure_UIStoreDecorationTreasure.SetView();
            }
        }

        // 规划数据
        public void SetCommonShowData(int tabId)
        {
            // Reads decorationList for tabId, which must hold an entry for it. The products are
            // split into rows of up to three in decoration_showInfo. With ShowNotHave 1, only
            // items with own == 0 are kept and packed together. Otherwise all items are kept, and
            // any whose kindId matches bagOrStoreShowDecId is selected. Example: 7 products give
            // rows of 3, 3 and 1.
            List<DecorationProduct> _items = Singleton<DecorationMgr>.Instance.decorationList[tabId].products;
            List<DecorationShowItem> target = new List<DecorationShowItem>();
            bool isSelectItem = false;
            MonoSingleton<StoreMgr>.Instance.decoration_showInfo.Clear();
            for (int i = 0; i < _items.Count; i++)
            {
                DecorationProduct _item = _items[i];
                DecorationShowItem temp = _item;
                target.Add(temp);
            }
            int showNumMax = 3;
            List<DecorationShowItem> tempArr = new List<DecorationShowItem>();
            for (int i = 0; i < target.Count; i++)
            {
                // Every item starts unselected, so no selection from an earlier build carries
                // over.
                target[i].isSelected = false;
                if (ShowNotHave == 1)
                {
                    if (target[i].own == 0)
                    {
                        tempArr.Add(target[i]);
                    }
                }
                else
                {
                    if (MonoSingleton<BagMgr>.Instance.bagOrStoreShowDecId == target[i].kindId)
                    {
                        isSelectItem = true;
                        target[i].isSelected = true;
                    }
                    tempArr.Add(target[i]);
                }
                // A row is flushed when it holds three items or at the last product, and the Count
                // check skips an empty flush. Example with the filter on: for products 1 to 5
                // where 2 and 5 are owned, 1, 3 and 4 form one row at the fourth product, and the
                // last step flushes nothing.
                if (i == target.Count - 1 || tempArr.Count == showNumMax)
                {
                    if (tempArr.Count > 0)
                    {
                        // The row is copied because tempArr is cleared and reused for the next
                        // row.
                        List<DecorationShowItem> tempList = new List<DecorationShowItem>();
                        foreach (DecorationShowItem item in tempArr)
                        {
                            tempList.Add(item);
                        }
                        MonoSingleton<StoreMgr>.Instance.decoration_showInfo.Add(tempList);
                        tempArr.Clear();
                    }
                }
            }
            target.Clear();
            if (MonoSingleton<StoreMgr>.Instance.decoration_showInfo.Count > 0)
            {
                // In filter mode no item is ever matched, so the first item of the first row is
                // selected; an empty product list leaves nothing selected.
                if (!isSelectItem)
                {
                    MonoSingleton<StoreMgr>.Instance.decoration_showInfo[0][0].isSelected = true;
                }
            }
        }

        /// <summary>
        /// Acts only while a blind box tab is current. The first time for a curTabId, it loads the
        /// blind box prefab into the list container and records the panel once the load completes.
        /// Later calls show the panel for curTabId and hide the others. The load callback reads
        /// curTabId when it runs, not when the load starts.
        /// </summary>
        private void OpenBlindBoxView(int refreshCode = 0)
        {
            if (MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationTabType.BLIND_COIN_SUPPREME
                || MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationTabType.BLIND_COIN_LEGEND)
            {

                if (!_panelDic.ContainsKey(curTabId))
                {
                    GameCommon.LoadPrefab(m_listContainer_RectTransform, "UI/Prefabs/View/ActBlindBox/ActBlindBoxMain.prefab", (GameObject obj) =>
                    {
                        AddScriptToPanel(obj, curTabId);
                        _panelDic[curTabId] = obj;
                        obj.SetActiveEx(true);
                    }, false);
                }
                else
                {
                    foreach (KeyValuePair<int, GameObject> item in _panelDic)
                    {
                        GameObject panel = item.Value;
                        if (panel)
                        {
                            panel.SetActiveEx(item.Key == curTabId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Attaches ActBlindBoxMain to a loaded panel; a null object is ignored.
        /// </summary>
        private void AddScriptToPanel(GameObject obj, int tabId)
        {
            if (obj == null)
            {
                return;
            }
            obj.TryAddComponent<ActBlindBoxMain>();
        }

        /// <summary>
        /// Looks up the background and stage prefab paths in the blindbox config for the supreme or
        /// legend role id, and applies each one only when it is found. An empty string, or any
        /// other type string, changes nothing.
        /// </summary>
        private void UpdateBlindBoxBg(string blindBoxType)
        {
            if (string.IsNullOrEmpty(blindBoxType))
            {
                return;
            }
            GameCommon.ColorDebug("kestrel say ActBlindBoxMgr.Instance.supremeRoleId:" + MonoSingleton<ActBlindBoxMgr>.Instance.supremeRoleId);
            GameCommon.ColorDebug("kestrel say ActBlindBoxMgr.Instance.legendRoleId:" + MonoSingleton<ActBlindBoxMgr>.Instance.legendRoleId);
            if (blindBoxType == "supreme")
            {
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("blindbox", out string bg, MonoSingleton<ActBlindBoxMgr>.Instance.supremeRoleId, "mangheBgPrefabPath"))
                {
                    Singleton<DDZ3DMgr>.Instance.ChangeBG(bg);
                }
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("blindbox", out string stage, MonoSingleton<ActBlindBoxMgr>.Instance.supremeRoleId, "stagePrefabPath"))
                {
                    Singleton<DDZ3DMgr>.Instance.ChangeStage(stage);
                }
            }
            else if (blindBoxType == "legend")
            {
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("blindbox", out string bg, MonoSingleton<ActBlindBoxMgr>.Instance.legendRoleId, "mangheBgPrefabPath"))
                {
                    Singleton<DDZ3DMgr>.Instance.ChangeBG(bg);
                }
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("blindbox", out string stage, MonoSingleton<ActBlindBoxMgr>.Instance.legendRoleId, "stagePrefabPath"))
                {
                    Singleton<DDZ3DMgr>.Instance.ChangeStage(stage);
                }
            }
        }

        /// <summary>
        /// Only LegendWish panels are added here. They are loaded under Right, outside
        /// m_listContainer_RectTransform, so OnClickToggle hides them through this list.
        /// </summary>
        private List<GameObject> _actPanelList;//活动面板集合，切换可显示
        /// <summary>
        /// Does not check the current tab type. The first call for a curTabId loads the panel under
        /// the JiJiaChouJiang container, adds JiJiaChouJiangMain and sends REQ_JIJIACHOUJIANG_ANI.
        /// Later calls toggle visibility and send FROM_JIJIACHOUJIANG_TO_MAIN_VIEW_CELL and
        /// REQ_JIJIACHOUJIANG_ANI once for each stored panel that still exists.
        /// </summary>
        private void OpenJiJiaChouJiangView()
        {
            if (!_jiJiaPanelDic.ContainsKey(curTabId))
            {
                GameCommon.LoadPrefab(m_JiJiaChouJiangGObj_RectTransform, "UI/Prefabs/View/JiJiaChouJiangPre/JiJiaChouJiangMain.prefab", (GameObject obj) =>
                {
                    if (obj == null)
                    {
                        return;
                    }
                    obj.TryAddComponent<JiJiaChouJiangMain>();
                    _jiJiaPanelDic[curTabId] = obj;
                    obj.SetActiveEx(true);
                    EventCenter.Instance.SendEvent(EventEnum.REQ_JIJIACHOUJIANG_ANI.Id());
                }, false);
            }
            else
            {
                foreach (KeyValuePair<int, GameObject> item in _jiJiaPanelDic)
                {
                    GameObject panel = item.Value;
                    if (panel)
                    {
                        panel.SetActiveEx(item.Key == curTabId);
                        EventCenter.Instance.SendEvent(EventEnum.FROM_JIJIACHOUJIANG_TO_MAIN_VIEW_CELL.Id());
                        EventCenter.Instance.SendEvent(EventEnum.REQ_JIJIACHOUJIANG_ANI.Id());
                    }
                }
            }
        }

        /// <summary>
        /// Works like OpenBlindBoxView for the LEGENDWISH tab, but loads under Right and also
        /// records the panel in _actPanelList so that tab switches can hide it. A null load result
        /// is not recorded, so a later call will try to load it again.
        /// </summary>
        private void OpenLegendWishView()
        {
            if (MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationTabType.LEGENDWISH)
            {
                if (!_legendWishDic.ContainsKey(curTabId))
                {
                    GameCommon.LoadPrefab(Right, "UI/Prefabs/View/LegendWish/LegendWishMain.prefab", (GameObject obj) =>
                    {
                        if (obj != null)
                        {
                            _actPanelList.Add(obj);
                            _legendWishDic[curTabId] = obj;
                            obj.TryAddComponent<LegendWishMain>();
                            obj.SetActiveEx(true);
                        }
                    }, false);
                }
                else
                {
                    foreach (KeyValuePair<int, GameObject> item in _legendWishDic)
                    {
                        GameObject panel = item.Value;
                        if (panel)
                        {
                            panel.SetActiveEx(item.Key == curTabId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Switches the 3D scene to the fixed LegendWish background and stage; OnClickToggle calls
        /// it before requesting LegendWish data.
        /// </summary>
        private void UpdateLegendWishBg()
        {
            //天灯奇缘 背景设置
            string bgPath = "ThreeDScene/BG/BG_chuanshuoxuyuan_changjing_B/BG_tiandengqiyuan_changjing_B.prefab";
            string stagePath = "ThreeDScene/Stage/stage_tiandengqiyuan_changjing_F/stage_tiandengqiyuan_changjing_F.prefab";
            Singleton<DDZ3DMgr>.Instance.ChangeBG(bgPath);
            Singleton<DDZ3DMgr>.Instance.ChangeStage(stagePath);
        }

    }
}
