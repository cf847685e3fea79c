/*
 * Runs the peak race main screen: labels for coin, diamond and gift coin, a remaining-time label,
 * and five tabs whose panels load on demand. Awake calls InitView, which fills the tab
 * dictionaries, refreshes the labels and opens the tab named by PeakRaceMgr.willShowTab. Awake
 * then wires the buttons and subscribes to events that stay subscribed until OnDestroy. A tab
 * switch passes through ShowToggle, which applies the Task and Shop restrictions and updates the
 * tab visuals. It then passes through ShowUI, which shows or hides cached panels and, the first
 * time, loads, instantiates and scripts the tab's prefab. With less than one hour left, a minute
 * countdown coroutine keeps the remaining-time label current.
 */
using FMODUnity;
using QFramework;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{

    public class UIPeakRaceMain : UIAniSceneBaseView
    {

        /// <summary>
        /// Values run from 0 to 4 in this order, and ShowIntToggle relies on that when it casts an
        /// int.
        /// </summary>
        public enum ToggleType
        {
            Main,
            Situation,
            Anchor,
            Task,
            Shop
        }

        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// IDs start at 1 and rise by one, so btn_help is 2 and toggle_type_shop is 9;
        /// OnButtonClick compares them with each button's eventID.
        /// </summary>
        private enum MButtonEventID
        {
            btn_close = 1,
            btn_help,
            btn_coin,
            btn_diamond,
            toggle_type_main,
            toggle_type_situation,
            toggle_type_anchor,
            toggle_type_task,
            toggle_type_shop
        }

        public Text m_txtCoin_Text;

        public Text m_txtDiamond_Text;

        public Text m_txtDaibi_Text;

        public RectTransform m_content_RectTransform;

        public RectTransform m_toggle_type_main_RectTransform;
        public RectTransform m_toggle_type_situation_RectTransform;
        public RectTransform m_toggle_type_anchor_RectTransform;
        public RectTransform m_toggle_type_task_RectTransform;
        public RectTransform m_toggle_type_shop_RectTransform;

        public Text m_leftTime_Text;

        /// <summary>
        /// Tab button rects keyed by tab; ShowToggle and UpdateTabRedPoint look up their
        /// "selected", "unselected" and "redPoint" children by name.
        /// </summary>
        public Dictionary<ToggleType, RectTransform> _toggleDic = new Dictionary<ToggleType, RectTransform>();
        public Dictionary<ToggleType, string> _panelNameDic = new Dictionary<ToggleType, string>();
        /// <summary>
        /// Instantiated panels keyed by tab. An entry appears only once that tab's prefab has
        /// loaded; after that the panel is kept and only shown or hidden.
        /// </summary>
        public Dictionary<ToggleType, GameObject> _panelDic = new Dictionary<ToggleType, GameObject>();

        /// <summary>
        /// The running countdown, kept so UpdateUI can stop it before starting a new one.
        /// </summary>
        private Coroutine corLeftTime;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // Fields are bound from successive CurrentObject calls after Reset, so this line order
            // must follow the order of the component entries; a mismatch gives the wrong object or
            // null.
            var components = this.gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();
            m_txtCoin_Text = components.CurrentObject() as Text;
            m_txtDiamond_Text = components.CurrentObject() as Text;
            m_txtDaibi_Text = components.CurrentObject() as Text;
            m_content_RectTransform = components.CurrentObject() as RectTransform;
            m_toggle_type_main_RectTransform = components.CurrentObject() as RectTransform;
            m_toggle_type_situation_RectTransform = components.CurrentObject() as RectTransform;
            m_toggle_type_anchor_RectTransform = components.CurrentObject() as RectTransform;
            m_toggle_type_task_RectTransform = components.CurrentObject() as RectTransform;
            m_toggle_type_shop_RectTransform = components.CurrentObject() as RectTransform;
            m_leftTime_Text = components.CurrentObject() as Text;
        }

        private void RegisterButton()
        {
            var components = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = components.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var btn = ButtonList[i];
                AddButtonListener(btn);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backward because RemoveButtonListener removes each button from the same list;
            // ButtonList is the component's list, so Clear empties that list too.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var btn = ButtonList[i];
                RemoveButtonListener(btn);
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
                mButton.RemoveAllListeners();
                mButton.AddListener(this.OnButtonClick);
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

        #region Mono

        protected override void Awake()
        {
            base.Awake();
            // InitView reads the label and toggle fields, so they must already be bound when Awake
            // runs (InitUi assigns them); it also runs before any event is subscribed.
            InitView();
            RegisterButton();
            // Events are subscribed here and dropped only in OnDestroy, so they stay subscribed
            // while the view is disabled; OnAddListener and OnRemoveListener do nothing in this
            // class.
            RegisterEventHandler();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventType.HTTPGameData, UpdateUserTopAssets);
            // The explicit delegate type selects the UpdateDaibi overload that takes the response
            // object; the parameterless one is called from UpdateUI.
            EventCenter.Instance.Register(EventType.HTTPPeakMatchMySendGift, new EventCenter.EventObjectHandler(UpdateDaibi));
            EventCenter.Instance.Register(EventType.ShowPeakRaceMain, ShowIntToggle);
            EventCenter.Instance.Register(EventType.UpdatePeakRaceMain, UpdateUI);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventType.HTTPGameData, UpdateUserTopAssets);
            EventCenter.Instance.Unregister(EventType.HTTPPeakMatchMySendGift, new EventCenter.EventObjectHandler(UpdateDaibi));
            EventCenter.Instance.Unregister(EventType.ShowPeakRaceMain, ShowIntToggle);
            EventCenter.Instance.Unregister(EventType.UpdatePeakRaceMain, UpdateUI);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            UnRegisterEventHandler();
        }

        #endregion

        #region Event

        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }

        public void InitView()
        {
            // InitLeftToggle has to run first: the later calls read _toggleDic, and ShowUI indexes
            // _panelNameDic, whose indexer throws KeyNotFoundException for a tab with no entry.
            InitLeftToggle();
            UpdateUserTopAssets();
            UpdateUI();
            // If the requested tab is Task or Shop and ShowToggle refuses it, only a tip appears
            // and no panel is opened.
            ShowToggle(PeakRaceMgr.Instance.willShowTab);
        }

        public void SetView()
        {
        }

        #endregion

        #region OnButtonClick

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
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_close:
                    CloseView();
                    break;
                case (int)MButtonEventID.btn_help:
                    {
                        GameCommon.ColorDebug("fenrovia say btn_help");

                        // Help opens only when the peakRace config has a "rule" item. Title and
                        // content are copied only when present; otherwise the CommonRuleViewData
                        // fields keep their defaults.
                        if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out BaseConfigItem item, "peakRace"))
                        {
                            var data = new CommonRuleViewData();
                            if (item.TryGetString(out string title, new[] { "title" }))
                            {
                                data.title = title;
                            }
                            if (item.TryGetString(out string content, new[] { "content" }))
                            {
                                data.content = content;
                            }

                            DDZUIMgr.Instance.OpenWindow<UICommonRule>(null, data);
                        }
                    }
                    break;
                case (int)MButtonEventID.btn_coin:
                    GameCommon.ColorDebug("fenrovia say btn_coin");
                    StoreMgr.Instance.ShowStoreView("coin", StoreReturnView.Lobby);
                    break;
                case (int)MButtonEventID.btn_diamond:
                    GameCommon.ColorDebug("fenrovia say btn_diamond");
                    StoreMgr.Instance.ShowStoreView("diamond", StoreReturnView.Lobby);
                    break;
                case (int)MButtonEventID.toggle_type_main:
                    GameCommon.ColorDebug("fenrovia say toggle_type_main");
                    ShowToggle(ToggleType.Main);
                    break;
                case (int)MButtonEventID.toggle_type_situation:
                    GameCommon.ColorDebug("fenrovia say toggle_type_situation");
                    ShowToggle(ToggleType.Situation);
                    break;
                case (int)MButtonEventID.toggle_type_anchor:
                    GameCommon.ColorDebug("fenrovia say toggle_type_anchor");
                    ShowToggle(ToggleType.Anchor);
                    break;
                case (int)MButtonEventID.toggle_type_task:
                    GameCommon.ColorDebug("fenrovia say toggle_type_task");
                    ShowToggle(ToggleType.Task);
                    break;
                case (int)MButtonEventID.toggle_type_shop:
                    GameCommon.ColorDebug("fenrovia say toggle_type_shop");
                    ShowToggle(ToggleType.Shop);
                    break;
            }
        }

        /// <summary>
        /// Schedules 100 tab switches 0.01 seconds apart, cycling Task, Shop, Anchor and Situation
        /// by index % 4. For example, index 5 fires after 0.05 seconds, and 5 % 4 = 1 selects Shop.
        /// Every switch goes through ShowToggle, so the restrictions and first-time panel loads
        /// apply just as they do for clicks.
        /// </summary>
        private void Test()
        {
            for (int i = 0; i < 100; i++)
            {
                // A for loop has one shared variable, so without this copy each delayed callback
                // would read i after the loop ended, which is 100.
                var index = i;
                GameCommon.DelayExecute(i * 0.01f, (object[] obj) =>
                {
                    if (index % 4 == 0)
                    {
                        ShowToggle(ToggleType.Task);
                    }
                    else if (index % 4 == 1)
                    {
                        ShowToggle(ToggleType.Shop);
                    }
                    else if (index % 4 == 2)
                    {
                        ShowToggle(ToggleType.Anchor);
                    }
                    else if (index % 4 == 3)
                    {
                        ShowToggle(ToggleType.Situation);
                    }
                });
            }
        }

        private void CloseView()
        {
            // Closing, reopening the lobby, requesting hall red point states and unloading unused
            // assets all happen only while this window is active.
            if (DDZUIMgr.Instance.GetWindowActive<UIPeakRaceMain>())
            {
                DDZUIMgr.Instance.CloseWindow<UIPeakRaceMain>(true);
                LobbyMgr.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
                RedPointMgr.Instance.SendRedPointHallQueryRedPointStateReqMsg();

                Resources.UnloadUnusedAssets();
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// 更新金币
        /// </summary>
        void UpdateUserTopAssets()
        {
            m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            // The gift coin label shows 0 when no match info is loaded; all three values go
            // through ConvertLongNum2DisplayStr.
            m_txtDaibi_Text.text = GameCommon.ConvertLongNum2DisplayStr(PeakRaceMgr.Instance.peakMatchInfo != null ?
                PeakRaceMgr.Instance.peakMatchInfo.giftCoin : 0);
        }

        /// <summary>
        /// Gift response handler: it writes newGiftCoinCount back into peakMatchInfo, so
        /// UpdateUserTopAssets and the parameterless UpdateDaibi later show the same count, then it
        /// updates the label. An argument that is not a PeakMatchSendGift is ignored.
        /// </summary>
        private void UpdateDaibi(object obj)
        {
            PeakMatchSendGift data = obj as PeakMatchSendGift;
            if (data == null)
            {
                return;
            }
            PeakRaceMgr.Instance.peakMatchInfo.giftCoin = data.newGiftCoinCount;
            m_txtDaibi_Text.text = GameCommon.ConvertLongNum2DisplayStr(data.newGiftCoinCount);
        }
        /// <summary>
        /// Refreshes the gift coin label from cached match info and leaves it unchanged when none
        /// is loaded.
        /// </summary>
        private void UpdateDaibi()
        {
            var peakMatchInfo = PeakRaceMgr.Instance.peakMatchInfo;
            if (peakMatchInfo == null)
            {
                return;
            }

            m_txtDaibi_Text.text = GameCommon.ConvertLongNum2DisplayStr(peakMatchInfo.giftCoin);
        }

        #endregion

        #region Toggle

        /// <summary>
        /// 初始化tabbutton
        /// </summary>
        private void InitLeftToggle()
        {
            _toggleDic[ToggleType.Main] = m_toggle_type_main_RectTransform;
            _toggleDic[ToggleType.Situation] = m_toggle_type_situation_RectTransform;
            _toggleDic[ToggleType.Anchor] = m_toggle_type_anchor_RectTransform;
            _toggleDic[ToggleType.Task] = m_toggle_type_task_RectTransform;
            _toggleDic[ToggleType.Shop] = m_toggle_type_shop_RectTransform;

            _panelNameDic[ToggleType.Main] = "pre_main";
            _panelNameDic[ToggleType.Situation] = "pre_situation";
            _panelNameDic[ToggleType.Anchor] = "pre_anchor";
            _panelNameDic[ToggleType.Task] = "pre_task";
            _panelNameDic[ToggleType.Shop] = "pre_shop";
        }

        private void ShowIntToggle(int showType)
        {
            // Example: 1 becomes Situation and 3 becomes Task; only 0 to 4 name a tab with a panel
            // entry.
            var tType = (ToggleType)showType;
            ShowToggle(tType);
        }

        /// <summary>
        /// 选择界面
        /// </summary>
        private void ShowToggle(ToggleType showType = ToggleType.Main)
        {
            // Both gates return before anything visible changes, so the current tab and panel stay
            // selected. Example: on currentDay 8, choosing Shop only shows the event-ended tip,
            // while Main, Situation and Anchor still open. An anchor user is refused Task and Shop
            // on any day.
            var peakMatchInfo = PeakRaceMgr.Instance.peakMatchInfo;
            if (peakMatchInfo != null && peakMatchInfo.isAnchor)
            {
                //主播不会显示任务和商店
                if (showType == ToggleType.Task || showType == ToggleType.Shop)
                {
                    GameCommon.ShowTips("参赛选手无法访问");
                    return;
                }
            }
            if(peakMatchInfo != null && peakMatchInfo.currentDay > 7)
            {
                if (showType == ToggleType.Task || showType == ToggleType.Shop)
                {
                    GameCommon.ShowTips("活动已结束");
                    return;
                }
            }
            // Tabs whose rect is null are skipped; the others show "selected" only on the chosen
            // tab and "unselected" on every other tab.
            foreach (var kv in _toggleDic)
            {
                var rtf = kv.Value;

                if (rtf)
                {
                    var rtfUnselect = rtf.Find("unselected");
                    rtf.Find("selected").gameObject.SetActiveEx(kv.Key == showType);
                    rtfUnselect.gameObject.SetActiveEx(kv.Key != showType);
                }
            }

            ShowUI(showType);
        }

        private void ShowUI(ToggleType showType = ToggleType.Main)
        {
            // An empty name is logged and leaves every panel as it was.
            string panelName = _panelNameDic[showType];
            if (string.IsNullOrEmpty(panelName))
            {
                GameCommon.ColorDebug("fenrovia say 不存在panelName,showType = " + showType);
                return;
            }

            //关闭其它子面板
            foreach (var kv in _panelDic)
            {
                // Example: switching to Anchor with Main and Task cached hides both and shows
                // Anchor if it is cached; an uncached tab leaves every panel hidden until its load
                // completes.
                var pGb = kv.Value;

                if (pGb)
                {
                    pGb.SetActiveEx(kv.Key == showType);
                }
            }

            // Loading is asynchronous, so several selections of an uncached tab can start several
            // loads; the callback's second ContainsKey check lets only the first completed load
            // create the panel.
            if (!_panelDic.ContainsKey(showType))
            {
                //第一次会新建
                MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Prefabs/View/peakRace/" + panelName + ".prefab", typeof(GameObject), (UnityEngine.Object obj) =>
                {
                    if (obj == null)
                    {
                        return;
                    }

                    if (_panelDic.ContainsKey(showType))
                    {
                        //如果加载过，就return
                        return;
                    }

                    // The instance is placed under m_content_RectTransform and gets its tab's
                    // script before it is cached and shown.
                    var newGb = GameObject.Instantiate(obj as GameObject, this.m_content_RectTransform);
                    if (newGb == null)
                    {
                        return;
                    }
                    AddScriptToPanel(newGb, showType);
                    _panelDic[showType] = newGb;
                    newGb.SetActiveEx(true);
                });
            }
        }

        private void AddScriptToPanel(GameObject obj, ToggleType showType = ToggleType.Main)
        {
            if (obj == null)
            {
                return;
            }
            // Each tab gets its own panel component, from pre_main for Main through pre_shop for
            // Shop.
            if (showType == ToggleType.Main)
            {
                obj.TryAddComponent<pre_main>();
            }
            else if (showType == ToggleType.Situation)
            {
                obj.TryAddComponent<pre_situation>();
            }
            else if (showType == ToggleType.Anchor)
            {
                obj.TryAddComponent<pre_anchor>();
            }
            else if (showType == ToggleType.Task)
            {
                obj.TryAddComponent<pre_task>();
            }
            else if (showType == ToggleType.Shop)
            {
                obj.TryAddComponent<pre_shop>();
            }
        }

        #endregion


        #region 面板相关数据更新

        /// <summary>
        /// Minute countdown: each step waits 60 seconds, subtracts 60 and clamps at 0 before
        /// updating the label. It never ends by itself and stops only through StopCoroutine or when
        /// this object's coroutines stop. Example from 150: the value becomes 90 after one minute,
        /// 30 after two, and 0 from then on.
        /// </summary>
        private IEnumerator IECountDown(int leftTime)
        {
            while (true)
            {
                yield return new WaitForSeconds(60);
                leftTime -= 60;
                if (leftTime < 0)
                {
                    leftTime = 0;
                }
                m_leftTime_Text.text = "活动剩余:" + GameCommon.GetTimeFormatHourMin(leftTime);
            }
        }

        #endregion

        #region 红点

        /// <summary>
        /// All red points are cleared first, so none lingers when match info is gone. Then Task
        /// lights when dailyTasks is above 0 and Shop when dailyChargeTasks is; for example, counts
        /// of 2 and 0 light Task only.
        /// </summary>
        private void UpdateTabRedPoint()
        {
            foreach (var kv in _toggleDic)
            {
                var rtf = kv.Value;
                if (rtf)
                {
                    var goRedPoint = rtf.Find("redPoint");
                    if (goRedPoint)
                    {
                        goRedPoint.gameObject.SetActiveEx(false);
                    }
                }
            }
            var peakMatchInfo = PeakRaceMgr.Instance.peakMatchInfo;
            if (peakMatchInfo == null)
            {
                return;
            }
            var redPoint = peakMatchInfo.redPoint;
            int taskCount = redPoint.dailyTasks;
            int shopCount = redPoint.dailyChargeTasks;
            m_toggle_type_task_RectTransform.Find("redPoint").gameObject.SetActiveEx(taskCount > 0);
            m_toggle_type_shop_RectTransform.Find("redPoint").gameObject.SetActiveEx(shopCount > 0);
        }

        #endregion


        private void UpdateUI()
        {
            var peakMatchInfo = PeakRaceMgr.Instance.peakMatchInfo;
            if(peakMatchInfo != null)
            {
                // leftTime is in seconds, since IECountDown takes 60 off per 60-second wait. From
                // 3600 up, the label is set once in day/hour form; below that, for example at
                // 1800, it uses hour/minute form and a countdown keeps it moving.
                if (peakMatchInfo.leftTime >= 3600)
                {
                    m_leftTime_Text.text = "活动剩余:" + GameCommon.GetTimeFormatDayHour(peakMatchInfo.leftTime);
                }
                else
                {
                    m_leftTime_Text.text = "活动剩余:" + GameCommon.GetTimeFormatHourMin(peakMatchInfo.leftTime);
                    // Stopping the old coroutine keeps a single countdown running when UpdateUI
                    // runs again, as it does on each UpdatePeakRaceMain event.
                    if (corLeftTime != null)
                    {
                        StopCoroutine(corLeftTime);
                    }
                    corLeftTime = StartCoroutine(IECountDown(peakMatchInfo.leftTime));
                }
            }
            else
            {
                m_leftTime_Text.text = "";
            }
            // These run with or without match info, and each checks for null itself.
            UpdateTabRedPoint();
            UpdateDaibi();
        }
    }
}
