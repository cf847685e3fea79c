/*
 * Top bar for the decoration store: it shows balances and a title, plus currency buttons that
 * change with the selected store tab. Awake fills the fields from UIRuntimeComponents, hides the
 * tab-specific nodes, binds every MButton to OnButtonClick and subscribes to EventCenter events;
 * OnDestroy undoes the buttons and the subscriptions. curTabId is set by ChangeStoreState events.
 * It decides which of the ticket, chouJiangBi, legendWish or fuka nodes show, whether the Refresh
 * handlers act, and which rule entry the rule button opens. A coroutine shows the legend-wish
 * countdown, one second per step.
 */
using System.Collections;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class UIStoreDecorationTopNew : DDZMonoBehaviour
    {
        /// <summary>
        /// Compared against MButton.eventID in OnButtonClick, so the numbers, not the names, decide
        /// which branch runs.
        /// </summary>
        private enum MButtonEventID
        {
            btn_legendWish = 1,
            btn_ticket = 2,
            btn_coin = 3,
            btn_diamond = 4,
            btn_fuka = 5,
            btn_setting = 6,
            btn_chouJiangBi = 7,
            btn_close = 8,
            btn_rule = 9,
        }

        public GameObject m_btn_ticket_GameObject;
        public GameObject m_btn_coin_GameObject;
        public GameObject m_btn_diamond_GameObject;
        public GameObject m_node_fuka_GameObject;

        public Text m_txtTicket_Text;
        public Text m_txtCoin_Text;
        public Text m_txtDiamond_Text;
        public Text m_txtFuka_Text;

        public GameObject m_btn_setting_GameObject;
        public GameObject m_btn_rule_GameObject;

        public Image m_ticket_Image;
        public Toggle m_ToggleState_Toggle;
        public GameObject m_btn_chouJiangBi_GameObject;
        public Text m_txt_chouJiangBi_Text;
        public Text m_txt_title_Text;
		public GameObject m_btn_legendWish_GameObject;
        public Text m_txtLegendWish_Text;
        public Text m_txt_leftTime_Text;

        /// <summary>
        /// After RegisterButton this holds the same list object as UIRuntimeComponents.ButtonList,
        /// so removing or clearing entries here also changes that component's list.
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// The running legend-wish countdown, or null. ChangeBtnState is the only place that stops
        /// and clears it.
        /// </summary>
        private Coroutine _tCoroutine;
        /// <summary>
        /// Starts at 13 and is reset to 13 in InitView; that value is handled like any tab other
        /// than 15, 16, 22 or 23.
        /// </summary>
        private int curTabId = 13;
        /// <summary>
        /// A one-second wait, created in InitView and reused by every countdown step.
        /// </summary>
        private WaitForSeconds _forSeconds;
        public void InitUi()
        {
            // Each field takes the next CurrentObject after Reset, so the order of these lines
            // must match the order of objects on that component. Otherwise a field gets the wrong
            // object, or null from the as-cast.
            var CompoentItem = gameObject.GetComponent<UIRuntimeComponents>();
            CompoentItem.Reset();
            m_btn_ticket_GameObject = CompoentItem.CurrentObject() as GameObject;
            m_btn_coin_GameObject = CompoentItem.CurrentObject() as GameObject;
            m_btn_diamond_GameObject = CompoentItem.CurrentObject() as GameObject;
            m_node_fuka_GameObject = CompoentItem.CurrentObject() as GameObject;
            m_txtTicket_Text = CompoentItem.CurrentObject() as Text;
            m_txtCoin_Text = CompoentItem.CurrentObject() as Text;
            m_txtDiamond_Text = CompoentItem.CurrentObject() as Text;
            m_txtFuka_Text = CompoentItem.CurrentObject() as Text;
            m_btn_setting_GameObject = CompoentItem.CurrentObject() as GameObject;
            m_btn_rule_GameObject = CompoentItem.CurrentObject() as GameObject;
            m_ticket_Image = CompoentItem.CurrentObject() as Image;
            m_ToggleState_Toggle = CompoentItem.CurrentObject() as Toggle;
            m_btn_chouJiangBi_GameObject = CompoentItem.CurrentObject() as GameObject;
            m_txt_chouJiangBi_Text = CompoentItem.CurrentObject() as Text;
            m_txt_title_Text = CompoentItem.CurrentObject() as Text;
            m_btn_legendWish_GameObject = CompoentItem.CurrentObject() as GameObject;
            m_txtLegendWish_Text = CompoentItem.CurrentObject() as Text;
            m_txt_leftTime_Text = CompoentItem.CurrentObject() as Text;
        }
        private void RegisterButton()
        {
            var CompoentItem = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = CompoentItem.ButtonList;
            // Each button is already in the shared list, so AddButtonListener only rebinds its
            // listener to OnButtonClick and adds no duplicate.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Iterates from the end because RemoveButtonListener removes each entry from this same
            // list; a forward loop would skip entries.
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
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

                // Existing listeners are cleared before OnButtonClick is added, so the button ends
                // up with this handler rather than earlier ones.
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

        /// <summary>
        /// Dispatches on eventID; an id with no branch does nothing.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null) { return; }
            if (mButton.HasBeenClicked())
            {
                return;
            }
            var eventId = mButton.eventID;
            if (eventId == (int)MButtonEventID.btn_fuka)
            {
                GameCommon.ColorDebug("devtester say btn_fuka");
                StoreMgr.Instance.SendToolsRuleMsg();
            }
            else if (eventId == (int)MButtonEventID.btn_close)
            {
                GameCommon.ColorDebug("devtester say btn_close");
                // Closes the decoration window if it is open and always returns to the lobby.
                // Unlike UIStoreDecorationTop's back action, there is no WelfareLobby check.
                if (DDZUIMgr.Instance.GetWindowActive<UIStoreDecoration>() == true) DDZUIMgr.Instance.CloseWindow<UIStoreDecoration>();
                LobbyMgr.Instance.OpenLobbyView();
            }
            else if (eventId == (int)MButtonEventID.btn_coin)
            {
                GameCommon.ColorDebug("devtester say btn_coin");
                StoreMgr.Instance.ShowStoreView("coin");
            }
            else if (eventId == (int)MButtonEventID.btn_diamond)
            {
                // The callback passed to OpenWindow broadcasts an asset refresh and a store-state
                // change to "diamond".
                DDZUIMgr.Instance.OpenWindow<UIStoreViewInGame>(view=>
                {
                    EventCenter.Instance.SendEvent(EventCenter.EventEnum.UpdateUserAssets);
                    EventCenter.Instance.SendEvent(EventCenter.EventEnum.ChangeStoreState, "diamond");
                });
            }
            else if (eventId == (int)MButtonEventID.btn_ticket)   //普通卡活动
            {
                GameCommon.ColorDebug("devtester say btn_ticket");
                if (!DDZUIMgr.Instance.GetWindowActive<ActBlindBoxBuy>()) DDZUIMgr.Instance.OpenWindow<ActBlindBoxBuy>();
            }
            else if (eventId == (int)MButtonEventID.btn_setting)
            {
                GameCommon.ColorDebug("devtester say btn_setting");
                DDZUIMgr.Instance.OpenWindow<UISettingView>();
            }
            else if (eventId == (int)MButtonEventID.btn_chouJiangBi)
            {
                GameCommon.ColorDebug("devtester say btn_chouJiangBi");
                // The purchase window opens only when both MainData and its product exist, with
                // initialVal set to 1.
                if (Singleton<JiJiaChouJiangMgr>.Instance.MainData != null && Singleton<JiJiaChouJiangMgr>.Instance.MainData.product != null)
                {
                    UIFestivalZPBuyViewData viewData = new UIFestivalZPBuyViewData();
                    viewData.initialVal = 1;
                    viewData.product = Singleton<JiJiaChouJiangMgr>.Instance.MainData.product;
                    DDZUIMgr.Instance.OpenWindow<JiJiaChouJiangGouMai>(curData: viewData);
                }

            }
            else if (eventId == (int)MButtonEventID.btn_legendWish)    //许愿卡活动
            {
                GameCommon.ColorDebug("devtester say btn_legendWish");
                GAManager.Instance.track(GAManager.EventType.game, "legendWish", "card1", "main", "card2", "btnBuy");
                // usePropCount is reset to 1 only when the buy window is not already shown, so an
                // open window keeps its current count.
                if (DDZUIMgr.Instance.GetWindowActive<LegendWishBuy>() != true)
                {
                    LegendWishMgr.Instance.usePropCount = 1;
                    DDZUIMgr.Instance.OpenWindow<LegendWishBuy>();
                }
            }
            else if (eventId == (int)MButtonEventID.btn_rule)
            {
                string tableKey = "";
                string tableKeyGA = "";
                // Maps the tab to a rule entry and an analytics label. For example, tab 15 looks
                // up the rule item blindBox_superme and tracks supreme_preview. Tabs other than
                // 15, 16, 22 and 23 set neither key.
                if (curTabId == 15)
                {
                    tableKey = "blindBox_superme";
                    tableKeyGA = "supreme_preview";
                }
                else if (curTabId == 16)
                {
                    tableKey = "blindBox_legend";
                    tableKeyGA = "legend_preview";
                }
                else if(curTabId == 22)
                {
                    tableKey = "jijiaMibao";
                    tableKeyGA = "jijiaMibao";
                }
                else if(curTabId == 23)
                {
                    tableKey = "legendWish";
                    tableKeyGA = "legendWish";
                }

                GAManager.Instance.track(GAManager.EventType.game, "blindbox", "card1", tableKeyGA);
                BaseConfigItem item;
                // The rule window opens only if the config item exists. Title and content are
                // copied only when present; otherwise they keep the CommonRuleViewData defaults.
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out item, tableKey))
                {
                    var _viewData = new CommonRuleViewData();
                    if (item.TryGetString(out string title, "title"))
                    {
                        _viewData.title = title;
                    }

                    if (item.TryGetString(out string content, "content"))
                    {
                        _viewData.content = content;
                    }

                    DDZUIMgr.Instance.OpenWindow<UICommonRule>(null, _viewData);
                }
            }

        }

        #region Unity API
        protected void Awake()
        {
            // Order matters: InitUi fills the fields that InitView uses, and buttons and events
            // are wired only after that.
            InitUi();
            InitView();
            RegisterButton();
            RegisterEventHandler(); //注册事件
        }

        public void RegisterEventHandler()
        {
            // Each registration has a matching Unregister in UnRegisterEventHandler, which only
            // OnDestroy calls, so the handlers stay subscribed while the object is disabled.
            EventCenter.Instance.Register(EventCenter.EventEnum.UpdateUserAssets, UpdateUserTopAssets);
            EventCenter.Instance.Register(EventCenter.EventEnum.ChangeStoreState, ChangeBtnState);
            EventCenter.Instance.Register(EventCenter.EventEnum.RefreshNormalCardInfo, RefreshTicketInfo);
            EventCenter.Instance.Register(EventCenter.EventEnum.RefreshLegendWish, RefreshLegendWish);
            EventCenter.Instance.Register(EventCenter.EventEnum.RefreshChouJiangBi, RefreshChouJiangBi);
            EventCenter.Instance.Register(EventCenter.EventEnum.RefreshUIStoreTittle, RefreshTittle);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventCenter.EventEnum.UpdateUserAssets, UpdateUserTopAssets);
            EventCenter.Instance.Unregister(EventCenter.EventEnum.ChangeStoreState, ChangeBtnState);
            EventCenter.Instance.Unregister(EventCenter.EventEnum.RefreshNormalCardInfo, RefreshTicketInfo);
            EventCenter.Instance.Unregister(EventCenter.EventEnum.RefreshLegendWish, RefreshLegendWish);
            EventCenter.Instance.Unregister(EventCenter.EventEnum.RefreshChouJiangBi, RefreshChouJiangBi);
            EventCenter.Instance.Unregister(EventCenter.EventEnum.RefreshUIStoreTittle, RefreshTittle);
        }

        protected void OnEnable()
        {
            // Only balances refresh on enable; the tab-specific nodes keep whatever the last
            // ChangeStoreState event set.
            SetView();
        }

        protected void OnDisable()
        {
        }

        protected void OnDestroy()
        {
            UnRegisterButton();
            UnRegisterEventHandler(); //销毁时反注册事件
        }

        public void OnAddListener()
        {
        }

        public void OnRemoveListener()
        {
        }
        #endregion

        #region Public API
        public void InitView()
        {
            // Back to the starting state: tab-specific nodes hidden, countdown text empty, tab 13.
            // The rule button and the coin and diamond buttons are left as they are.
            _forSeconds = new WaitForSeconds(1);
            m_btn_ticket_GameObject.SetActiveEx(false);
            m_node_fuka_GameObject.SetActiveEx(false);
            m_btn_chouJiangBi_GameObject.SetActiveEx(false);
            m_btn_legendWish_GameObject.SetActiveEx(false);
            m_txt_leftTime_Text.text = "";
            curTabId = 13;
        }

        public void SetView()
        {
            UpdateUserTopAssets();
        }
        #endregion

        #region Event Handle
        void UpdateUserTopAssets()
        {
            m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            m_txtFuka_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.glory);
        }
        void ChangeBtnState(int tabId)
        {
            // The tab is stored before anything else because the Refresh calls below check
            // curTabId.
            curTabId = tabId;
            if (m_txt_leftTime_Text != null)
            {
                m_txt_leftTime_Text.text = "";
            }

            // Any running countdown is stopped on every tab change, which lets a new one start the
            // next time RefreshLegendWish runs on tab 23.
            if (_tCoroutine != null)
            {
                GameCommon.ColorDebug("devtester say 关闭倒计时");
                StopCoroutine(_tCoroutine);
                _tCoroutine = null;
            }
            // Tabs 15 and 16 hand the ticket button to RefreshTicketInfo. Tab 22 hands the
            // chouJiangBi button to RefreshChouJiangBi. Tab 23 leaves the legend-wish button to
            // the RefreshLegendWish event. Any other tab shows the fuka node and hides the rule
            // button.
            if (tabId == 15 || tabId == 16)
            {
                m_btn_legendWish_GameObject.SetActiveEx(false);
                m_btn_chouJiangBi_GameObject.SetActiveEx(false);
                m_node_fuka_GameObject.SetActiveEx(false);
                m_btn_rule_GameObject.SetActiveEx(true);
                RefreshTicketInfo();
            }
            else if (tabId == 22)       //吉吉抽奖币
            {
                m_btn_legendWish_GameObject.SetActiveEx(false);
                m_btn_ticket_GameObject.SetActiveEx(false);
                m_node_fuka_GameObject.SetActiveEx(false);
                m_btn_rule_GameObject.SetActiveEx(true);
                RefreshChouJiangBi();
            }
            else if (tabId == 23)       //吉吉许愿卡
            {
                m_btn_chouJiangBi_GameObject.SetActiveEx(false);
                m_btn_ticket_GameObject.SetActiveEx(false);
                m_node_fuka_GameObject.SetActiveEx(false);
                m_btn_rule_GameObject.SetActiveEx(true);
            }
            else
            {
                m_btn_legendWish_GameObject.SetActiveEx(false);
                m_btn_chouJiangBi_GameObject.SetActiveEx(false);
                m_btn_ticket_GameObject.SetActiveEx(false);
                m_btn_rule_GameObject.SetActiveEx(false);
                m_node_fuka_GameObject.SetActiveEx(true);
            }
        }
        void RefreshTicketInfo()
        {
            // Acts only on tabs 15 and 16, so a RefreshNormalCardInfo event on other tabs is
            // ignored. The ticket button appears only when blind-box data exists.
            if (curTabId == 15 || curTabId == 16)
            {
                RedPointMgr.Instance.SendOneRedPoint("decorationStore");
                if (ActBlindBoxMgr.Instance.blindBoxInfoResult != null)
                {
                    m_btn_ticket_GameObject.SetActiveEx(true);
                    m_txtTicket_Text.text = GameCommon.ConvertLongNum2DisplayStr(ActBlindBoxMgr.Instance.blindBoxInfoResult.blindBoxItemCount);
                    var iconStr = "";
                    // Only the "supreme" and "legend" themes choose an icon path.
                    if (ActBlindBoxMgr.Instance.GetBlindBoxThemeType() == "supreme")
                    {
                        iconStr = "Extend/Item/Icon/BlindBox/icon_mh_01.png";
                    }
                    else if (ActBlindBoxMgr.Instance.GetBlindBoxThemeType() == "legend")
                    {
                        iconStr = "Extend/Item/Icon/BlindBox/icon_mh_02.png";
                    }

                    GameCommon.LoadImage(m_ticket_Image, iconStr);
                }
            }
        }
        void RefreshChouJiangBi()
        {
            // Acts only on tab 22. The button appears once MainData is loaded and the count text
            // exists.
            if (curTabId == 22)
            {
                RedPointMgr.Instance.SendOneRedPoint("decorationStore");
                if (Singleton<JiJiaChouJiangMgr>.Instance.MainData != null && m_txt_chouJiangBi_Text != null)
                {
                    m_btn_chouJiangBi_GameObject.SetActiveEx(true);
                    m_txt_chouJiangBi_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<JiJiaChouJiangMgr>.Instance.MainData.coinItemCount);
                }
            }
        }
        void RefreshLegendWish()
        {
            // Acts only on tab 23, and shows the button and count only when legend-wish info has
            // arrived.
            if (curTabId == 23)
            {
                RedPointMgr.Instance.SendOneRedPoint("decorationStore");
                LegendWishInfoResult info = LegendWishMgr.Instance.legendWishInfoResult;
                if (info != null)
                {
                    m_btn_legendWish_GameObject.SetActiveEx(true);
                    if (m_txtLegendWish_Text != null) m_txtLegendWish_Text.text = GameCommon.ConvertLongNum2DisplayStr(info.coinItemCount);
                    if (m_txt_leftTime_Text != null)
                    {
                        // A countdown starts only if none is held. CountDownFunction does not
                        // clear _tCoroutine when it ends, so a finished countdown restarts only
                        // after ChangeBtnState clears the field.
                        if (_tCoroutine == null)
                        {

                            _tCoroutine = StartCoroutine(CountDownFunction());
                        }
                    }
                }
            }
        }

        void RefreshTittle(int _tabId)
        {
            // Finds the top tab that owns _tabId, either as its defaultChildTabId or as one of its
            // childTabs, and uses that tab's tabDesc. The fixed default title stays if no tab
            // matches.
            List<BagOrDecorationTabResult> decorationTypeTabs = Singleton<DecorationMgr>.Instance.decorationTypeList;
            string tittleString = "装扮商城";
            for (int i = 0; i < decorationTypeTabs.Count; i++)
            {
                var topTab = decorationTypeTabs[i];
                int realTabId = topTab.defaultChildTabId;
                if (topTab.childTabs.Count > 0)
                {
                    foreach (var childTab in topTab.childTabs)
                    {
                        if (childTab.decorationTabId == _tabId)
                        {
                            realTabId = childTab.decorationTabId;
                        }
                    }
                }

                // Example: a top tab with defaultChildTabId 13 and children 15 and 16 matches
                // _tabId 13 through the default and _tabId 16 through the child. The break makes
                // the first matching top tab win.
                if (realTabId == _tabId)
                {
                    tittleString = topTab.tabDesc;
                    break;
                }
            }

            m_txt_title_Text.text = tittleString;
        }

        IEnumerator CountDownFunction()
        {
            GameCommon.ColorDebug("devtester say 开启倒计时");
            // The info is read once, so later changes to legendWishInfoResult do not affect a
            // countdown that is already running.
            var info = LegendWishMgr.Instance.legendWishInfoResult;
            if (info == null)
            {
                m_txt_leftTime_Text.text = "";
                yield break;
            }

            // Counts down through zero: a countdown of 2 shows 2, 1 and 0 about a second apart,
            // then ends with the 0 text still showing. A negative value skips the loop.
            int seconds = info.countdown;
            while (seconds >= 0)
            {
                m_txt_leftTime_Text.text = "剩余时间：" + GameCommon.GetTimeFormatDayHourMin(seconds);
                seconds--;
                yield return _forSeconds;
            }
        }
        #endregion
    }
}
