/*
 * Shows the guided-play reward panel: a tip naming the mode and the number of games, one card per
 * daily target, an extra-reward block with a three-step progress bar, and a button that leaves the
 * current table and quick-starts the activity's mode. Every view method reads the activity from
 * GameGuideRewardMgr.guideActivityInfo instead of keeping its own copy, so a refresh means
 * re-running InitItems or UpdateExtraRewards. InitUi binds the widget fields, InitView fills the
 * texts and wires the three buttons, and OnEnable/OnDisable add and remove the two refresh events
 * around each showing. The claim buttons only send requests; card states change when the manager's
 * reply edits the shared activity data.
 */
using DDZ.UI;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class GameGuideReward : UIAniBaseView
{
        /// <summary>
        /// Widget references filled by InitUi, which assigns them in this same order.
        /// </summary>
        public UISoundButton m_closeBtn;
        public UISoundButton m_skipTo_UISoundButton;
        public Text m_tip_Text;
        public GameObject m_item_GameObject;
        public GameObject m_content_GameObject;
        public RectTransform m_extraRewardsPanel_RectTransform;
        public RectTransform m_extraRewardsIcon_RectTransform;
        public GameObject m_progressBar_GameObject;
        public GameObject m_getRewardsBtn_GameObject;

        /// <summary>
        /// InitView dereferences several of the fields bound by InitUi, so they have to be bound
        /// before InitView runs.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            var runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // After Reset, each CurrentObject call yields a different stored object, so these
            // assignments must keep the order in which the component lists its objects; an object
            // of another type leaves the field null through the as-cast.
            runtimeComponents.Reset();
            m_closeBtn = runtimeComponents.CurrentObject() as UISoundButton;
            m_skipTo_UISoundButton = runtimeComponents.CurrentObject() as UISoundButton;
            m_tip_Text = runtimeComponents.CurrentObject() as Text;
            m_item_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_content_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_extraRewardsPanel_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_extraRewardsIcon_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_progressBar_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_getRewardsBtn_GameObject = runtimeComponents.CurrentObject() as GameObject;
        }
        protected override void Awake()
        {
            base.Awake();
            // Fills the panel from whatever activity data the manager holds at this moment; later
            // changes reach the view only through the two events registered in OnEnable.
            InitView();
        }

        public void RegisterEventHandler()
        {
            // When these events fire, InitItems redraws the daily cards and UpdateExtraRewards
            // redraws the extra-reward block.
            EventCenter.Instance.Register(UIEventType.UI_GAMEGUIDEREWARD_UPDATE_ACTIVITY, new EventCenter.EventNoneHandler(InitItems));
            EventCenter.Instance.Register(UIEventType.UI_EXTRA_GAMEGUIDEREWARD_UPDATE_ACTIVITY, new EventCenter.EventNoneHandler(UpdateExtraRewards));
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_GAMEGUIDEREWARD_UPDATE_ACTIVITY, new EventCenter.EventNoneHandler(InitItems));
            EventCenter.Instance.Unregister(UIEventType.UI_EXTRA_GAMEGUIDEREWARD_UPDATE_ACTIVITY, new EventCenter.EventNoneHandler(UpdateExtraRewards));
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Subscribing here and unsubscribing in OnDisable limits refreshes to the time the
            // panel is enabled; SetView then records one analytics event for each enable.
            RegisterEventHandler();
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        /// <summary>
        /// Buttons are wired directly in InitView, so these base hooks stay empty.
        /// </summary>
        public override void OnAddListener()
        {

        }

        public override void OnRemoveListener()
        {

        }

        #region InitView
        public void InitView() 
        {
            // These defaults only cover the tip text; the extra-reward block below is
            // skipped when activityInfo is null.
            string playName = "";
            // Fallback count shown when no activity is loaded; with a targetNumber of 3 the value
            // becomes "3次".
            string task_info = "0次";            
            // -1 means no room. With this value the skip button's handler does nothing at all.
            int roomId = -1;
            string mixId = "";
            string playMode = "";
            var activityInfo = MonoSingleton<GameGuideRewardMgr>.Instance.guideActivityInfo;
            if (activityInfo != null)
            {
                playName = activityInfo.playName;
                task_info = string.Format("{0}次", activityInfo.targetNumber);
                roomId = activityInfo.roomId;
                mixId = activityInfo.mixId;
                playMode = activityInfo.playMode;
            }
            
            // The name and count sit inside Unity rich-text colour tags; with no activity the name
            // is empty and the count reads 0次.
            string tip = "<color=#E74521>" + playName + "</color>任意对局<color=#E74521>" + task_info + "</color>即可打卡领奖";
            m_tip_Text.text = tip;
            
            // Picks which of the progress bar, claim button or finished badge is visible before
            // the icon and its description are filled in below.
            UpdateExtraRewards();
            if (activityInfo != null)
            {
                // Needs the icon's first child to have a descendant named "Text"; Transform.Find
                // returns null otherwise and the GetComponent call then throws.
                var rewardText = m_extraRewardsIcon_RectTransform.GetChild(0).Find("Text").GetComponent<Text>();
                rewardText.text = activityInfo.extraRewards.desc;

                // The picture address goes to URLRawImage, and the RawImage on the same object is
                // switched on here.
                var textImage = m_extraRewardsIcon_RectTransform.GetComponent<URLRawImage>();
                textImage.ImgUrl = activityInfo.extraRewards.pic;
                textImage.GetComponent<UnityEngine.UI.RawImage>().enabled = true;
            }

            // Clearing first means any repeated InitView call leaves exactly one handler on each
            // button.
            m_getRewardsBtn_GameObject.GetComponent<UISoundButton>().RemoveAllListeners();
            m_getRewardsBtn_GameObject.GetComponent<UISoundButton>().AddListener(() =>
            {
                GameCommon.ColorDebug("dev say click extra reward");
                // Only sends the claim request; the block changes once the manager's reply sets
                // extraRewards.state to 3 and UpdateExtraRewards runs again.
                MonoSingleton<GameGuideRewardMgr>.Instance.SendGetExtraReward();
            });
            
            m_closeBtn.RemoveAllListeners();
            m_closeBtn.AddListener(() =>
            {
                // Tells other code the guide panel was dismissed, then closes it through
                // CloseView.
                EventCenter.Instance.SendEvent(EventIDs.GAME_GUIDE_REWARD_CLOSE);
                CloseView();
            });

            m_skipTo_UISoundButton.RemoveAllListeners();
            m_skipTo_UISoundButton.AddListener(() =>
            {
                // With roomId -1 the click does nothing: the panel stays open and the push list is
                // kept.
                if (roomId != -1)
                {
                    // The tutorial check below applies only when isDuoBaoLingjiMode returns false
                    // for this room.
                    if (!MonoSingleton<RoomMgr>.Instance.isDuoBaoLingjiMode(roomId))
                    {
                        // These modes are matched ignoring case, unlike the == comparisons in the
                        // table branches further down.
                        if (playMode.Equals("xueliubabao", System.StringComparison.OrdinalIgnoreCase)
                            ||
                            playMode.Equals("xueliubabao_duobao", System.StringComparison.OrdinalIgnoreCase)
                            || playMode.Equals("xueliubabao_mirror", System.StringComparison.OrdinalIgnoreCase)
                            || playMode.Equals("xueliubabao_baihua", System.StringComparison.OrdinalIgnoreCase)
                            || playMode.Equals("bomb_shuangdizhu", System.StringComparison.OrdinalIgnoreCase)
                            || playMode.Equals("gandengyan", System.StringComparison.OrdinalIgnoreCase)
                            || playMode.Equals("zhahongyan", System.StringComparison.OrdinalIgnoreCase)
                            || playMode.Equals("combo_bomb_joker", System.StringComparison.OrdinalIgnoreCase)
                            || playMode.Equals("super_guandan", System.StringComparison.OrdinalIgnoreCase)
                            || playMode.Equals("qiwangwuersan", System.StringComparison.OrdinalIgnoreCase))

                        {
                            // A player who has not finished this mode's table tutorial gets the
                            // tutorial start popup instead; the return skips the quick start, the
                            // push-list clearing and the closing of this panel.
                            if (!MonoSingleton<GuideMgr>.Instance.TableGuideIsFinish(playMode))
                            {
                                var viewDataInfo = new UIGuideStartPopupView.ViewData();
                                viewDataInfo.playMode = playMode;
                                viewDataInfo.enterType = "other";
                                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGuideStartPopupView>(null, viewDataInfo);
                                return;
                            }
                        }
                    }
                    GameCommon.ColorDebug("dev say 快开");
                    // Analytics payload of alternating key/value pairs: card1 is the mode, card2
                    // the fixed "gift_new", card3 the place the panel was opened from.
                    var dataInfos = new string[]
                    {
                        "card1", playMode,
                        "card2", "gift_new",
                        "card3", GetSceneName()
                    };
                    GAManager.Instance.track(GAManager.EventType.game, "playGuide_btn", dataInfos);

                    // Only the first active table window in this chain is handled, so the order of
                    // the checks decides the path when several are open. Most branches close their
                    // own result window and, when the target mode is the table's own mode, restart
                    // through that mode's manager; otherwise they send UI_TABLE_TO_TABLE and a
                    // server quick-start for the new mode.
                    if (DDZUIMgr.Instance.GetWindowActive<UITableRun>())
                    {
                        DDZUIMgr.Instance.CloseWindow<UIJiesuanPDK>(true);
                        EventCenter.Instance.SendEvent(EventIDs.TABLE_QUICK_START);

                        //由于跑得快快速开局又细分了玩法，所以这里单独处理
                        if (playMode == "pdk")
                        {
                            MonoSingleton<PaodekuaiManager>.Instance.StartGame(roomId, mixId);
                        }
                        else
                        {
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_TO_TABLE);
                            TableMsgSender.Instance.SendMsg_QuickStart(roomId, mixId, playMode, false); //通知服务器快速匹配玩法
                        }
                    }
                    else if (DDZUIMgr.Instance.GetWindowActive<UITableBigBang>())
                    {
                        DDZUIMgr.Instance.CloseWindow<UIJiesuanBigbang>(true);
                        EventCenter.Instance.SendEvent(EventIDs.TABLE_ITEM_USE_START_GAME);
                        // Same sequence as the other table branches: the start event, then the
                        // give-up event with payload 1, then the mode-specific start.
                        EventCenter.Instance.SendEvent<int>(EventIDs.ROOM_GIVE_UP_ROOM, 1); //通知服务器开启房间退回上次匹配界面

                        if (playMode == "BigBang")
                        {
                            MonoSingleton<DDZBigBangManager>.Instance.StartGame(roomId, mixId, false);
                        }
                        else
                        {
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_TO_TABLE);
                            TableMsgSender.Instance.SendMsg_QuickStart(roomId, mixId, playMode, false); //通知服务器快速匹配玩法
                        }
                    }
                    else if (DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>())
                    {
                        DDZUIMgr.Instance.CloseWindow<UIJiesuanGuanEgg>(true);
                        EventCenter.Instance.SendEvent(EventIDs.TABLE_ITEM_USE_START_GAME);
                        EventCenter.Instance.SendEvent<int>(EventIDs.ROOM_GIVE_UP_ROOM, 1); //通知服务器开启房间退回上次匹配界面

                        if (playMode == "guandan")
                        {
                            MonoSingleton<DDZGuanEggManager>.Instance.StartGame(roomId, mixId, false);
                        }
                        else
                        {
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_TO_TABLE);
                            TableMsgSender.Instance.SendMsg_QuickStart(roomId, mixId, playMode, false); //通知服务器快速匹配玩法
                        }
                    }
                    else if (DDZUIMgr.Instance.GetWindowActive<UITableSuperGuanEgg>())
                    {
                        DDZUIMgr.Instance.CloseWindow<UIJiesuanSuperGuanEgg>(true);
                        EventCenter.Instance.SendEvent(EventIDs.TABLE_ITEM_USE_START_GAME);
                        EventCenter.Instance.SendEvent<int>(EventIDs.ROOM_GIVE_UP_ROOM, 1); //通知服务器开启房间退回上次匹配界面

                        if (playMode == "super_guandan")
                        {
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.StartGame(roomId, mixId, false);
                        }
                        else
                        {
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_TO_TABLE);
                            TableMsgSender.Instance.SendMsg_QuickStart(roomId, mixId, playMode, false); //通知服务器快速匹配玩法
                        }
                    }
                    else if (DDZUIMgr.Instance.GetWindowActive<UITableJD>())
                    {
                        DDZUIMgr.Instance.CloseWindow<UIJiesuanJD>(true);
                        DDZUIMgr.Instance.CloseWindow<UISniperAnchorPopView>(true);
                        EventCenter.Instance.SendEvent(EventIDs.TABLE_ITEM_USE_START_GAME_JD);
                        EventCenter.Instance.SendEvent<int>(EventIDs.ROOM_GIVE_UP_ROOM, 1); //通知服务器开启房间退回上次匹配界面
                        // Clears the previous match result before any new start from this table.
                        SniperAnchorMgr.Instance.matchResult = null;

                        // With no selected session nothing is started from this table, but the
                        // push list is still cleared and the panel closed below.
                        if (MonoSingleton<RoomMgr>.Instance.selectedSession != null)
                        {
                            //普通精典匹配用startgamejd
                            if (playMode == MonoSingleton<RoomMgr>.Instance.selectedSession.playMode)
                            {
                                MonoSingleton<JingdianManager>.Instance.StartGame(roomId, mixId, false);
                            }
                            else
                            {
                                // For combo_bomb the session's mode is rewritten and the table is
                                // switched to classic before the quick-start message; any other
                                // mode only gets the table-to-table event.
                                if (playMode == "combo_bomb")
                                {
                                    MonoSingleton<RoomMgr>.Instance.selectedSession.playMode = "combo_bomb";
                                    EventCenter.Instance.SendEvent(EventIDs.TABLE_TRUN_TO_JINGDIAN);
                                    EventCenter.Instance.SendEvent(EventIDs.TABLE_GIVE_UP_JINGDIAN);
                                }
                                else
                                {
                                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_TO_TABLE);
                                }
                                TableMsgSender.Instance.SendMsg_QuickStart(roomId, mixId, playMode, false);
                            }
                        }
                    }
                    else if (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>())
                    {
                        DDZUIMgr.Instance.CloseWindow<UIJiesuanWuWangZha>(true);
                        DDZUIMgr.Instance.CloseWindow<UISniperAnchorPopView>(true);
                        EventCenter.Instance.SendEvent(EventIDs.TABLE_ITEM_USE_START_GAME_JD);
                        EventCenter.Instance.SendEvent<int>(EventIDs.ROOM_GIVE_UP_ROOM, 1); //通知服务器开启房间退回上次匹配界面
                        SniperAnchorMgr.Instance.matchResult = null;

                        if (playMode == "combo_bomb_joker")
                        {
                            MonoSingleton<WuWangZhaManager>.Instance.StartGame(roomId, mixId, false);
                        }
                        else
                        {
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_TO_TABLE);
                            TableMsgSender.Instance.SendMsg_QuickStart(roomId, mixId, playMode, false);
                        }
                    }
                    else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY>())//干瞪眼
                    {
                        // The GDY and TALVARIO branches also clear their manager's sniper result
                        // before closing the result window.
                        MonoSingleton<GDYManager>.Instance.ClearSniperResult();
                        DDZUIMgr.Instance.CloseWindow<UIJiesuanGDY>(true);
                        EventCenter.Instance.SendEvent(EventIDs.TABLE_ITEM_USE_START_GAME_GDY);
                        EventCenter.Instance.SendEvent<int>(EventIDs.ROOM_GIVE_UP_ROOM, 1); //通知服务器开启房间退回上次匹配界面

                        if (playMode == "gandengyan") //干瞪眼
                        {
                            MonoSingleton<GDYManager>.Instance.StartGame(roomId, mixId, false);
                        }
                        else
                        {
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_TO_TABLE);
                            TableMsgSender.Instance.SendMsg_QuickStart(roomId, mixId, playMode, false);
                        }
                    }
                    else if (DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>())//炸弧洪
                    {
                        MonoSingleton<TALVARIOManager>.Instance.ClearSniperResult();
                        DDZUIMgr.Instance.CloseWindow<UIJiesuanTALVARIO>(true);
                        EventCenter.Instance.SendEvent(EventIDs.TABLE_ITEM_USE_START_GAME_TALVARIO);
                        EventCenter.Instance.SendEvent<int>(EventIDs.ROOM_GIVE_UP_ROOM, 1); //通知服务器开启房间退回上次匹配界面

                        if (playMode == "qiwangwuersan") //七王五二三（炸弧洪）
                        {
                            MonoSingleton<TALVARIOManager>.Instance.StartGame(roomId, mixId, false);
                        }
                        else
                        {
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_TO_TABLE);
                            TableMsgSender.Instance.SendMsg_QuickStart(roomId, mixId, playMode, false);
                        }
                    }
                    else if (DDZUIMgr.Instance.GetWindowActive<UITableXL>())  //血流这里退出所有算血流
                    {
                        // This branch accepts four xueliubabao variants for an in-place restart
                        // rather than one mode, and sets LobbyMgr.isQuickStart before either path.
                        EventCenter.Instance.SendEvent(EventIDs.TABLE_XL_SWITCH_BTNS_STATUS);
                        DDZUIMgr.Instance.CloseWindow<UIJiesuanXL>(true);

                        // The hint panel is closed only if it is open.
                        if (DDZUIMgr.Instance.GetWindowActive<XLHintPanel>())
                        {
                            DDZUIMgr.Instance.CloseWindow<XLHintPanel>(true);
                        }

                        EventCenter.Instance.SendEvent(EventIDs.TABLE_XL_GIVE_UP_XL); //通知服务器开启新房间退回上次匹配界面
                        MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;

                        if (playMode == "xueliubabao" || playMode == "xueliubabao_duobao" || playMode == "xueliubabao_mirror" || playMode == "xueliubabao_zhulu")
                        {
                            MonoSingleton<XLManager>.Instance.SendStartGame(roomId, mixId);
                        }
                        else
                        {
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_TO_TABLE);
                            TableMsgSender.Instance.SendMsg_QuickStart(roomId, mixId, playMode, false);
                        }
                    }
                    else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_DoubleLandlord>())//二人精典匹配桌
                    {
                        DDZUIMgr.Instance.CloseWindow<UIJiesuanDLJD>(true);
                        DDZUIMgr.Instance.CloseWindow<UISniperAnchorPopView>(true);
                        EventCenter.Instance.SendEvent(EventIDs.TABLE_ITEM_USE_START_GAME_JD);
                        EventCenter.Instance.SendEvent<int>(EventIDs.ROOM_GIVE_UP_ROOM, 1); //通知服务器开启房间退回上次匹配界面
                        SniperAnchorMgr.Instance.matchResult = null;

                        if (playMode == "bomb_shuangdizhu")
                        {
                            MonoSingleton<DLJingdianManager>.Instance.StartGame(roomId, mixId, false);//开启双地主炸弹局
                        }
                        else
                        {
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_TO_TABLE);
                            TableMsgSender.Instance.SendMsg_QuickStart(roomId, mixId, playMode, false); //通知服务器快速匹配玩法
                        }
                    }
                    else //一般对局结束弹窗
                    {
                        // With no known table window open, only the quick-start message is sent
                        // and no result window is closed.
                        TableMsgSender.Instance.SendMsg_QuickStart(roomId, mixId, playMode, false); //通知服务器继续匹配下一局
                    }
                    //清除推送
                    Singleton<PushWindowMgr>.Instance.ClearPushList();
                    // Reached on every room path except the tutorial-popup return, so the panel
                    // closes after any quick start.
                    CloseView();
                }
            });
            // Cards are drawn last, after all buttons are wired.
            InitItems();
        }


        /// <summary>
        /// Shows one of three extra-reward layouts from extraRewards.state: 1 progress bar, 2 claim
        /// button, 3 finished badge. Any other value, or no activity, leaves the block as it was.
        /// </summary>
        private void UpdateExtraRewards()
        {
            var activityInfo = MonoSingleton<GameGuideRewardMgr>.Instance.guideActivityInfo;
            if (activityInfo == null) return;
            var rewardState = activityInfo.extraRewards.state;
            switch (rewardState)
            {
                case 1:     //未达成
                    {
                        m_getRewardsBtn_GameObject.SetActive(false);
                        m_progressBar_GameObject.SetActive(true);
                        m_extraRewardsPanel_RectTransform.transform.Find("finnishedRewardsBtn").gameObject.SetActive(false);
                        var targetList = activityInfo.targetInfo;
                        var count = 0;
                        // Targets in state 2 or 3 (claimable or claimed) count as progress.
                        for (int i = 0; i < targetList.Count; i++)
                        {
                            if (targetList[i].state == 3 || targetList[i].state == 2)
                            {
                                count += 1;
                            }
                        }
                        // With a count of 0 the fill child is hidden.
                        m_progressBar_GameObject.transform.Find("fill").gameObject.SetActive(count != 0);
                        // The bar has three fixed steps: with 2 counted targets the slider gets
                        // 2/3 ≈ 0.67 and the label shows a red 2 followed by /3 in the darker
                        // colour, because the white /3 is used only while the count is below 2.
                        m_progressBar_GameObject.GetComponent<Slider>().value =  count/3f;
                        m_progressBar_GameObject.transform.Find("progress").GetComponent<Text>().text = string.Format("<color=#FF5E4E>{0}</color>", count) + (count < 2 ? "<color=#FFFFFF>/3</color>" : "<color=#B05B3B>/3</color>");
                    }
                    break;
                case 2:     //待领取
                    {
                        m_getRewardsBtn_GameObject.SetActive(true);
                        m_progressBar_GameObject.SetActive(false);
                        m_extraRewardsPanel_RectTransform.transform.Find("finnishedRewardsBtn").gameObject.SetActive(false);
                    }
                    break;
                case 3:     //已领取
                    {
                        m_getRewardsBtn_GameObject.SetActive(false);
                        m_progressBar_GameObject.SetActive(false);
                        m_extraRewardsPanel_RectTransform.transform.Find("finnishedRewardsBtn").gameObject.SetActive(true);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Records one analytics event with the activity's mode and the opening place; nothing is
        /// sent when no activity data is held.
        /// </summary>
        public void SetView()
        {
            var activityInfo = MonoSingleton<GameGuideRewardMgr>.Instance.guideActivityInfo;
            if (activityInfo != null)
            {
                var dataInfo = new string[]
                {
                    "card1", activityInfo.playMode,
                    "card2", GetSceneName()
                };
                GAManager.Instance.track(GAManager.EventType.game, "playGuide_window", dataInfo);
            }
        }

        /// <summary>
        /// Reuses existing content children by index and clones the item template only for indices
        /// beyond them: with 7 targets and 3 children, children 0–2 are refilled and four clones
        /// are added. Children past the list length are left as they are.
        /// </summary>
        private void InitItems()
        {
            var activityInfo = MonoSingleton<GameGuideRewardMgr>.Instance.guideActivityInfo;
            if (activityInfo == null) return;
            var rewardList = activityInfo.targetInfo;
            if (rewardList == null) return;
            int currentCount = m_content_GameObject.transform.childCount;
            for (int i = 0; i < rewardList.Count; i ++ )
            {
                Transform item;
                if (i < currentCount)
                {
                    item = m_content_GameObject.transform.GetChild(i);
                }
                else
                {
                    item = UnityEngine.Object.Instantiate(m_item_GameObject, m_content_GameObject.transform).transform;
                }
                UpdateItem(item.gameObject, i, rewardList[i]);
            }
        }

       

        /// <summary>
        /// Fills one daily card from its target. The card's UIRuntimeComponents supplies its
        /// widgets in order after Reset, as in InitUi. State 5 is locked, 4 shows finishedGO, 3
        /// claimed, 2 claimable, and any other value shows now/total progress.
        /// </summary>
        private void UpdateItem(GameObject parent, int index, TaskInfo targetInfo)
        {
            var runtimeComponents = parent.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            var dayText = runtimeComponents.CurrentObject() as Text;
            var numText = runtimeComponents.CurrentObject() as Text;
            var finishedGO = runtimeComponents.CurrentObject() as GameObject;
            var receivedGO = runtimeComponents.CurrentObject() as GameObject;
            var lockedGO = runtimeComponents.CurrentObject() as GameObject;
            var infoText = runtimeComponents.CurrentObject() as Text;
            var receiveBtn = runtimeComponents.CurrentObject() as UISoundButton;
            var item_bg = runtimeComponents.CurrentObject() as Image;
            var backgroundGO = runtimeComponents.CurrentObject() as GameObject;
            var numBg = runtimeComponents.CurrentObject() as RectTransform;
            // Activates the card, which may be a fresh clone of the template.
            parent.SetActiveEx(true);
            numText.text = "×" + GameCommon.ConvertLongNum2DisplayStrNew(targetInfo.rewards.count);
            var rewardState = targetInfo.state;
            finishedGO.SetActiveEx(rewardState == 4);
            receivedGO.SetActiveEx(rewardState == 3);
            lockedGO.SetActiveEx(rewardState == 5);
            // Locked cards hide both the number backing and the background object.
            numBg.gameObject.SetActive(rewardState != 5);
            // The number backing follows the text's preferred width plus 10 units of padding: a
            // count 50 units wide gives a 60 × 24 backing. The width is read right after the text
            // is set.
            numBg.sizeDelta = new Vector2(numText.preferredWidth + 10, 24f);
            backgroundGO.SetActiveEx(rewardState != 5);
            receiveBtn.gameObject.SetActiveEx(rewardState == 2);
            
            receiveBtn.RemoveAllListeners();
            // Each card's handler captures its own index; the manager stores it so the reply can
            // mark that target claimed.
            receiveBtn.AddListener(() =>
            {
                GameCommon.ColorDebug("dev say click reward index:" + index);
                MonoSingleton<GameGuideRewardMgr>.Instance.SendGetReward(index);
            });
            // index is zero-based, so card 0 reads 第1天.
            dayText.text = string.Format("第{0}天", index + 1);
            // Default background; locked (5) and claimable (2) cards switch to their own sprite
            // below.
            var path_item_bg = "UI/Atlas/gameGuideReward/item_bg.png";
            if (rewardState == 5)
            {
                infoText.text = "<color=#737373>未解锁</color>";
                infoText.fontSize = 24;
                path_item_bg = "UI/Atlas/gameGuideReward/item_lock.png";
                dayText.text = string.Format("<color=#737373>第{0}天</color>", index + 1);
            }
            else if (rewardState == 3) //已领取
            {
                infoText.text = "<color=#AC4A16>已领取</color>";
                infoText.fontSize = 32;
            }
            else if (rewardState == 2) //待领取
            {
                infoText.text = "<color=#AC4A16>领取</color>";
                infoText.fontSize = 32;
                path_item_bg = "UI/Atlas/gameGuideReward/item_receive.png";
            }
            else
            {
                // With now 1 and total 3 this reads 已对局1/3, with the 1 in red.
                infoText.text = string.Format("<color=#AF6137>已对局<color=#FE4A4A>{0}</color>/{1}</color>", targetInfo.now, targetInfo.total);
                infoText.fontSize = 24;
            }
            
            // The sprite arrives asynchronously; a null result leaves the current sprite,
            // otherwise SetNativeSize resizes the image to the loaded sprite.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path_item_bg, typeof(Sprite), (obj =>
            {
                if (obj == null)
                {
                    return;
                }

                item_bg.sprite = obj as Sprite;
                item_bg.SetNativeSize();


            }), true, false);

        }

        /// <summary>
        /// Tags analytics with where the panel appears: the secondary hall (auto or button, from
        /// autoOpen), the welfare lobby, or otherwise end_auto / end_btn. The secondary hall is
        /// checked first when both windows are active.
        /// </summary>
        private string GetSceneName()
        {
            string sceneName = "";
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISecondaryHallView>())
            {
                if (MonoSingleton<GameGuideRewardMgr>.Instance.autoOpen)
                {
                    sceneName = "second_hall_auto";
                }
                else
                {
                    sceneName = "second_hall_btn";
                }
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<WelfareLobby>())
            {
                sceneName = "welfare";
            }
            else
            {
                if (MonoSingleton<GameGuideRewardMgr>.Instance.autoOpen)
                {
                    sceneName = "end_auto";
                }
                else
                {
                    sceneName = "end_btn";
                }
            }
            return sceneName;
        }
        /// <summary>
        /// 关闭界面
        /// </summary>
        private void CloseView()
        {
            // Closing only while the window is active means later calls send no further
            // UI_PUSH_WINDOW_CLOSED.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GameGuideReward>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GameGuideReward>(true);
                EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
            }
        }
        #endregion
    }
}
