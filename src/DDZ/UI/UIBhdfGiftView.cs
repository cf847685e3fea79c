/*
 * Runs a three-tab diamond gift window driven by the shared gift data in UIBhdfGiftMgr. Awake
 * builds the tab lists, renders the chosen or pinned bundle, wires every MButton to OnButtonClick,
 * registers event handlers and starts a one-second countdown that closes the window when time runs
 * out. Clicks switch tabs, buy, receive, open rules or jump to a game. The UI_BHDF_GIFT_UPDATE and
 * UI_BHDF_GIFT_RECVRD events redraw the view from the manager's giftInfo and recvInfo. Virtual
 * hooks let subclasses change the tracking tag, rule entry, close target and settlement view
 * without touching this flow.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using EvmeTia;

namespace DDZ.UI
{
    public partial class UIBhdfGiftView : UIBaseView
    {
        /// <summary>
        /// Values match the eventID set on each MButton; OnButtonClick casts that integer to this
        /// enum, and unmatched values fall to the default branch and do nothing. Each tab has two
        /// IDs, one per tab state, and both select the same tab.
        /// </summary>
        private enum MButtonEventID
        {
            icon_diamond_bg = 1,
            btn_bhdf_tab1 = 2,
            btn_bhdf_tab1_ = 3,
            btn_bhdf_tab2 = 4,
            btn_bhdf_tab2_ = 5,
            btn_bhdf_tab3 = 6,
            btn_bhdf_tab3_ = 7,
            bg_bhdf_info = 8,
            btn_close = 9,
            icon_detail = 10,
            btn_bhdf_go = 11,
            btn_bhdf_buy = 12,
            btn_bhdf_gobig = 13,
            btn_bhdf_rv = 14,
            btn_closeTarget = 15,
        }

        List<MButton> ButtonList { get; set; } = new List<MButton>();
        /// <summary>
        /// Index of the shown bundle, which subclasses also use for receive requests. The value -1
        /// means nothing has been chosen yet, and RefreshUI replaces it with the pinned bundle
        /// index.
        /// </summary>
        protected int selectedIndex = -1;
        private List<GameObject> selectedTabs = new List<GameObject>();
        private List<GameObject> unselectedTabs = new List<GameObject>();
        private List<Text> tabTexts = new List<Text>();

        private Coroutine _tCoroutine;
        /// <summary>
        /// Realtime moment the countdown measures from. TimeCounter sets it when it starts and
        /// every RefreshUI sets it again, so giftInfo.endTime is counted in seconds from the latest
        /// refresh.
        /// </summary>
        private float enterTime;
        /// <summary>
        /// Original info text with its aaaa and bbbb placeholders, kept so each tab switch
        /// substitutes fresh numbers into an untouched template.
        /// </summary>
        private string infoDesc = string.Empty;

        void RegisterButton()
        {
            UIRuntimeComponents Com = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = Com.ButtonList;
            // ButtonList now refers to the component's own list, so AddButtonListener's Contains
            // check stops re-adding. This loop therefore only swaps each button's listeners for
            // OnButtonClick.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes each button from ButtonList,
            // which would shift later indices in a forward loop.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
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
                // Clearing the listeners first means that calling this twice still leaves a single
                // OnButtonClick listener.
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

        
        protected override void Awake()
        {
            base.Awake();
            // InitLogicData must run before InitView: RefreshUI indexes the tab lists it fills,
            // and infoDesc must be captured before the info text is overwritten.
            InitLogicData();
            InitView();
            RegisterButton();
            RegisterEventHandler();

            // RefreshUI has already set enterTime, and TimeCounter sets it again synchronously
            // before its first wait.
            _tCoroutine = StartCoroutine(TimeCounter());

            TrackExchargePoint();
        }
        /// <summary>
        /// Tracks the window opening and renames the scene. Subclasses swap the tag and the scene
        /// name, and OnDestroy sets the name back to "hall".
        /// </summary>
        protected virtual void TrackExchargePoint()
        {
            string[] eventV2 = new string[] { "card1", "baihua11_main", "card3", "baihua" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "baihua11_win", eventV2);
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall_baihua11");
        }
        /// <summary>
        /// Opening the store from the diamond icon sends event 1100, which lands in
        /// UpdateTopUserData here. UnRegisterEventHandler, called from OnDestroy, mirrors every
        /// registration.
        /// </summary>
        public void RegisterEventHandler()
        {
            //注册监听事件
            EventCenter.Instance.Register(1100, UpdateTopUserData);
            EventCenter.Instance.Register(UIEventType.UI_BHDF_GIFT_UPDATE, RefreshUI);
            EventCenter.Instance.Register(UIEventType.UI_BHDF_GIFT_RECVRD, ShowRecvReward);
            EventCenter.Instance.Register(100, HandleConnected);
        }
        public void UnRegisterEventHandler()
        {
            //注销监听事件
            EventCenter.Instance.Unregister(1100, UpdateTopUserData);
            EventCenter.Instance.Unregister(UIEventType.UI_BHDF_GIFT_UPDATE, RefreshUI);
            EventCenter.Instance.Unregister(UIEventType.UI_BHDF_GIFT_RECVRD, ShowRecvReward);
            EventCenter.Instance.Unregister(100, HandleConnected);
        }
        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }
        void InitLogicData()
        {
            selectedTabs.Add(m_btn_bhdf_tab1_GameObject);
            selectedTabs.Add(m_btn_bhdf_tab2_GameObject);
            selectedTabs.Add(m_btn_bhdf_tab3_GameObject);

            unselectedTabs.Add(m_btn_bhdf_tab1__GameObject);
            unselectedTabs.Add(m_btn_bhdf_tab2__GameObject);
            unselectedTabs.Add(m_btn_bhdf_tab3__GameObject);

            tabTexts.Add(m_txt_diamond1_Text);
            tabTexts.Add(m_txt_diamond2_Text);
            tabTexts.Add(m_txt_diamond3_Text);

            // Captured before any refresh replaces the placeholders in m_text_inof_Text.
            infoDesc = m_text_inof_Text.text;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            UnRegisterEventHandler();
            // Undoes the scene name set by TrackExchargePoint.
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
        }

        public override void OnAddListener()
        {

        }

        public override void OnRemoveListener()
        {

        }

        public void InitView()
        {
            RefreshUI();
        }

        public void SetView()
        {


        }

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            // Clicks for which HasBeenClicked reports true are dropped before dispatch.
            if (mButton.HasBeenClicked())
            {
                return;
            }

            MButtonEventID eventID = (MButtonEventID)mButton.eventID;
            switch (eventID)
            {
                // Opens the in-game store. Once it opens, the callback sends 1100 so the diamond
                // text here refreshes, and it asks the store to show its diamond tab first.
                case MButtonEventID.icon_diamond_bg:
                    {
                        DDZUIMgr.Instance.OpenWindow<UIStoreViewInGame>(
                            (_) =>
                            {
                                EventCenter.Instance.SendEvent(1100);
                                EventCenter.Instance.SendEvent(UIEventType.UI_STORE_IN_GAME_TAB_FIRST_SHOW, "diamond");
                            });
                        break;
                    }
                case MButtonEventID.btn_bhdf_tab1:
                    {
                        SelecteTab(0);
                        break;
                    }
                case MButtonEventID.btn_bhdf_tab1_:
                    {
                        SelecteTab(0);
                        break;
                    }
                case MButtonEventID.btn_bhdf_tab2:
                    {
                        SelecteTab(1);
                        break;
                    }
                case MButtonEventID.btn_bhdf_tab2_:
                    {
                        SelecteTab(1);
                        break;
                    }
                case MButtonEventID.btn_bhdf_tab3:
                    {
                        SelecteTab(2);
                        break;
                    }
                case MButtonEventID.btn_bhdf_tab3_:
                    {
                        SelecteTab(2);
                        break;
                    }
                // Only this path sends UI_PUSH_WINDOW_CLOSED; the timeout and GotoGame call
                // CloseView without it.
                case MButtonEventID.btn_close:
                    {
                        CloseView();
                        EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
                        break;
                    }
                case MButtonEventID.icon_detail:
                    {
                        OpenRule();
                        break;
                    }
                case MButtonEventID.btn_bhdf_go:
                    {
                        GotoGame();
                        break;
                    }
                case MButtonEventID.btn_bhdf_buy:
                    {
                        BugItem();
                        break;
                    }
                case MButtonEventID.btn_bhdf_gobig:
                    {
                        GotoGame();
                        break;
                    }
                case MButtonEventID.btn_bhdf_rv:
                    {
                        ReceiveItem();
                        break;
                    }
                case MButtonEventID.bg_bhdf_info:
                    {
                        OpenGoal();
                        break;
                    }
                case MButtonEventID.btn_closeTarget:
                    {
                        m_PopTarget_GameObject.SetActive(false);
                        break;
                    }
                default: break;


            }
        }
        /// <summary>
        /// Closes this window type and sends the bhdfGift red point. After the timer has expired,
        /// it also hides the gift icon on the UIJiesuanXL settlement view when GetWindowView
        /// returns one.
        /// </summary>
        protected virtual void CloseView()
        {
            DDZUIMgr.Instance.CloseWindow<UIBhdfGiftView>();
            RedPointMgr.Instance.SendOneRedPoint("bhdfGift");

            if (CheckIsEndTime())
            {
                var view = DDZUIMgr.Instance.GetWindowView<UIJiesuanXL>();
                view?.ShowDFGiftIcon(false);
            }
        }
        protected virtual void OpenRule()
        {
            BaseConfigItem configItem;
            if (ConfigFormMgr.Instance.TryGetConfigItem("rule", out configItem, "bhdfGift"))
            {
                this.SetRuleContent(configItem, "baihua");
            }
        }
        protected virtual void OpenGoal()
        {
            m_PopTarget_GameObject.SetActive(true);

            string[] eventV2 = new string[] { "card1", "baihua11_goal", "card3", "baihua" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "baihua11_win", eventV2);
        }

        /// <summary>
        /// Builds the rule popup data from the config entry, leaving title or content at their
        /// defaults when a key is missing. It then tracks the view with pointV as the tag.
        /// </summary>
        protected void SetRuleContent(BaseConfigItem configItem, string pointV = "baihua")
        {
            CommonRuleViewData data = new CommonRuleViewData();
            string title; if (configItem.TryGetString(out title, "title")) data.title = title;
            string content; if (configItem.TryGetString(out content, "content")) data.content = content;

            DDZUIMgr.Instance.OpenWindow<UICommonRule>(
                null, data);

            string[] eventV2 = new string[] { "card1", "baihua11_rule", "card3", pointV };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "baihua11_win", eventV2);
        }
        
        private IEnumerator TimeCounter()
        {
            enterTime = Time.realtimeSinceStartup;
            var waitSeconds = WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
            // If endTime is already zero or less, the loop never runs and the window closes at
            // once.
            while (!CheckIsEndTime())
            {
                // Shows endTime minus the whole seconds elapsed: with endTime 125 and 4.7 s
                // elapsed, the floor gives 4 and 121 seconds are formatted. The same one-second
                // wait object is reused on every tick.
                m_txt_LeftTime_Text.text = GameUtils.GetLastTimeStrFor2Unit(MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo.endTime - Mathf.FloorToInt((Time.realtimeSinceStartup - enterTime)));
                yield return waitSeconds;
            }
            if(CheckIsEndTime())
            {
                CloseView();
            }
        }

        /// <summary>
        /// True once the whole seconds since enterTime reach endTime. For example, with endTime 3
        /// it turns true at 3.0 s, not at 2.9 s.
        /// </summary>
        protected bool CheckIsEndTime()
        {
            return Mathf.FloorToInt((Time.realtimeSinceStartup - enterTime)) >= MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo.endTime;
        }

        /// <summary>
        /// Ignores a repeat of the current tab, so clicking either state of the tab already shown
        /// causes no redraw.
        /// </summary>
        private void SelecteTab(int index)
        {
            if (selectedIndex == index)
            {
                return;
            }

            if (index <= 3)
            {
                selectedIndex = index;
                SetSelectedTabInfo(selectedIndex);
            }
        }
        /// <summary>
        /// 购买
        /// </summary>
        private void BugItem()
        {
            // A purchase requires loaded gift data and a selected index inside bundleList;
            // otherwise only an error is logged.
            if (MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo != null && selectedIndex >= 0 && selectedIndex < MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo.bundleList.Count)
            {
                // With enough diamonds, the bundle is bought directly as an exchange. Otherwise
                // the store is asked for payment methods given the price and the current balance;
                // for example, a price of 300 against 250 diamonds takes the else path.
                if (UserData.Instance.diamond >= MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo.bundleList[selectedIndex].diamondPrice)
                {
                    MonoSingleton<StoreMgr>.Instance.BuyProduct("exchange", MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo.bundleList[selectedIndex].productId, MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo.bundleList[selectedIndex].diamondPrice.ToString(), MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo.bundleList[selectedIndex].diamondPrice.ToString() + "钻石", "1", "", SKProductType.XYNormal);
                }
                else
                {
                    string strEx = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr("exchange", MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo.bundleList[selectedIndex].productId, "", MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo.bundleList[selectedIndex].diamondPrice.ToString(), null, "", "1", "");
                    MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo.bundleList[selectedIndex].diamondPrice, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", strEx);
                }
            }
            else
            {
                QDebug.LogError("数据错误!");
            }

        }
        /// <summary>
        /// 领取
        /// </summary>
        protected virtual void ReceiveItem()
        {
            MonoSingleton<UIBhdfGiftMgr>.Instance.SendMsgBhdfRecvInfo(selectedIndex, "baihua");
        }
        /// <summary>
        /// 前往桌面
        /// </summary>
        private void GotoGame()
        {
            // The window closes first, and the destination then depends on whether the player is
            // at a table.
            CloseView();
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                // Inside a table game, the target mode is stored and the room is left; only "bdk"
                // opens its main window right away.
                MonoSingleton<SecondaryHallMgr>.Instance.CurrentPlayMode = MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo.jumpToPlayMode;
                TableMsgSender.Instance.SendMsg_RoomLeave();
                if (MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo.jumpToPlayMode == "bdk")
                {
                    DDZUIMgr.Instance.OpenWindow<UIGoFastMain>();
                }          
            }
            else
            {
                // Outside a table, "bdk" opens its own main window and every other mode goes
                // through the secondary hall.
                if (MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo.jumpToPlayMode == "bdk")
                {
                    DDZUIMgr.Instance.OpenWindow<UIGoFastMain>();
                }
                else
                {
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall(MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo.jumpToPlayMode);
                }
            }

            SetGoToGameTrackPoint();

        }

        protected virtual void SetGoToGameTrackPoint()
        {
            string[] eventV2 = new string[] { "card1", "qianwang", "card3", "baihua" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "baihua11_btn", eventV2);
        }

        #region refresh ui

        /// <summary>
        /// Handler for event 1100, and also part of every refresh; shows the user's diamond
        /// balance.
        /// </summary>
        void UpdateTopUserData()
        {
            m_txt_curDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }

        /// <summary>
        /// Handler for UI_BHDF_GIFT_UPDATE, and also the first render from Awake.
        /// </summary>
        private void RefreshUI()
        {
            UpdateTopUserData();
            // Only the first refresh falls back to the pinned bundle; later refreshes keep the tab
            // the player picked.
            if (selectedIndex < 0)
                selectedIndex = MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo.pinnedBundleIndex;
            SetSelectedTabInfo(selectedIndex);
            // Restarts the countdown base, so giftInfo.endTime is read as the seconds left from
            // this moment.
            enterTime = Time.realtimeSinceStartup;
            // Substitutes the formatted deltaChip for the ## placeholder in the target popup text.
            m_txt_targetShow_Text.text = m_txt_targetShow_Text.text.Replace("##", GameCommon.ConvertLongNum2DisplayStr(MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo.deltaChip));
        }

        /// <summary>
        /// Redraws all three tabs and, when index lies within bundleList, the detail panel for that
        /// bundle.
        /// </summary>
        private void SetSelectedTabInfo(int index)
        {
            var info = MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo;
            // Fixed at three tabs, so bundleList needs at least three entries or the price lookup
            // fails.
            for (int i = 0; i < 3; ++i)
            {
                selectedTabs[i].SetActive(index == i);
                unselectedTabs[i].SetActive(index != i);
                tabTexts[i].text = GameCommon.ConvertLongNum2DisplayStr(info.bundleList[i].diamondPrice) + "钻石";
                // The selected tab's price text takes the fixed color, and the others turn white.
                tabTexts[i].color = (index == i) ? new Color(0.6039216f, 0.13333334f, 0.11372549f, 1.0f) : Color.white;
            }

            if (index < info.bundleList.Count)
            {
                m_txt_NowNum_Text.text = GameCommon.ConvertLongNum2DisplayStr(info.bundleList[index].chipCount);

                m_txt_MaxNum_Text.text = GameCommon.ConvertLongNum2DisplayStr(info.bundleList[index].maxReturnChip);
                // A positive currentReturnChip shows its number, while zero or less shows the
                // image instead, so exactly one of the two is visible.
                m_txt_CurrentNum_Text.gameObject.SetActive(info.bundleList[index].currentReturnChip > 0);
                m_txt_info2_RawImage.gameObject.SetActive(info.bundleList[index].currentReturnChip <= 0);
                if (m_txt_CurrentNum_Text.gameObject.activeSelf)
                {
                    m_txt_CurrentNum_Text.text = GameCommon.ConvertLongNum2DisplayStr(info.bundleList[index].currentReturnChip);
                }
                // Fills the stored template, so every tab switch starts from the original
                // placeholders; for example, bbbb becomes the chosen bundle's maxReturnChip.
                m_text_inof_Text.text = infoDesc.Replace("aaaa", GameCommon.ConvertLongNum2DisplayStr(info.deltaChip)).Replace("bbbb", GameCommon.ConvertLongNum2DisplayStr(info.bundleList[index].maxReturnChip));

                // Status picks the action: 0 shows buy, the limit text and go; 1 shows the large
                // go button; 2 shows receive; 3 shows the grey button. Any other value hides them
                // all.
                var status = info.bundleList[index].status;
                m_btn_bhdf_buy_GameObject.SetActive(status == 0);
                m_text_xiangou_GameObject.SetActive(status == 0);
                m_btn_bhdf_go_GameObject.SetActive(status == 0);
                m_btn_bhdf_gobig_GameObject.SetActive(status == 1);
                m_btn_bhdf_rv_GameObject.SetActive(status == 2);
                m_btn_bhdf_grey_GameObject.SetActive(status == 3);

                if (m_btn_bhdf_buy_GameObject.activeSelf)
                {
                    m_txt_buyCost_Text.text = GameCommon.ConvertLongNum2DisplayStr(info.bundleList[index].diamondPrice);
                }
            }
        }

        /// <summary>
        /// Handler for UI_BHDF_GIFT_RECVRD. It marks the received bundle as status 3 in the shared
        /// giftInfo, shows the rewards, redraws if that bundle is on screen and checks whether
        /// every bundle is done.
        /// </summary>
        private void ShowRecvReward()
        {
            var data = MonoSingleton<UIBhdfGiftMgr>.Instance.recvInfo;
            if (data != null)
            {
                if (MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo != null && MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo.bundleList.Count > data.bundleIndex)
                {
                    MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo.bundleList[data.bundleIndex].status = 3;
                }
                List<RewardItem> itemList = new List<RewardItem>();
                foreach (var item in data.rewards)
                {
                    string itemId = item.itemId;
                    // Item config overrides the reward's picture and description when an entry
                    // exists; otherwise the values from recvInfo are kept.
                    string pic; if (ConfigFormMgr.Instance.TryGetString("item", out pic, itemId, "imagePath")) item.pic = pic;
                    string desc; if (ConfigFormMgr.Instance.TryGetString("item", out desc, itemId, "desc")) item.desc = desc;

                    string displayPic = item.pic;
                    string introDesc = item.desc;
                    long count = item.count;
                    itemList.Add(new RewardItem(itemId, displayPic, introDesc, count, 0));
                }
                UIRewardPopupsMgr.Instance.OpenWindowNormal(itemList, null, "确定", null, "", null, null);
                if (this.selectedIndex == data.bundleIndex)
                {
                    SetSelectedTabInfo(selectedIndex);
                }

                // All bundles at status 3 counts as complete, and so does an empty bundleList. The
                // first unfinished index is logged and ends the scan.
                bool complete = true;
                for (int i = 0; i < MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo.bundleList.Count; ++i)
                {
                    if (MonoSingleton<UIBhdfGiftMgr>.Instance.giftInfo.bundleList[i].status != 3)
                    {
                        QDebug.LogError("bhdf&&bhdf rv index:" + i);
                        complete = false;
                        break;
                    }
                }

                if (complete)
                {
                    CompleteOnJiesuanPage();
                }
            }
        }

        #endregion

        #region handler reconnected

        private void HandleConnected()
        {
            QDebug.LogError("Reconnected baihua_bundle_info:百花巅峰1+1");
            // Handler for event 100. It waits half a second before requesting fresh gift info
            // through the subclass-specific RefreshOnReconnected.
            GameCommon.DelayCallBack(0.5f, RefreshOnReconnected);
        }

        /// <summary>
        /// Called once every bundle has been received; hides the gift icon on the UIJiesuanXL
        /// settlement view when GetWindowView returns it.
        /// </summary>
        protected virtual void CompleteOnJiesuanPage()
        {
            var view = DDZUIMgr.Instance.GetWindowView<UIJiesuanXL>();
            view?.ShowDFGiftIcon(false);
        }

        protected virtual void RefreshOnReconnected()
        {
            MonoSingleton<UIBhdfGiftMgr>.Instance.SendMsgBhdfGiftInfo("baihua");
        }
        #endregion
    }
}
