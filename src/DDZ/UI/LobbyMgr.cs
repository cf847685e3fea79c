/*
 * Holds lobby state for the card game client and turns server replies for the hall, quick start,
 * room entry, room leave and table leave into window changes, manager registrations and UI events.
 * Init registers seven handlers with QMsgService and the public Destroy removes the same ones. The
 * hall info handler fills many public flags, the icon layouts and the unlock states in UserData,
 * then fires refresh events last. The quick start handler first unregisters a fixed set of
 * play-mode managers through TableManagerCleanMsg, then registers the single manager that the room
 * type calls for. The room leave handler picks the window to reopen from the table window that is
 * active and from SecondaryHallMgr.JumpPlayMode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Cinemachine;

namespace DDZ.UI
{
    /// <summary>
    /// Singleton component: other code reaches it as LobbyMgr.Instance or
    /// MonoSingleton&lt;LobbyMgr&gt;.Instance, and most of its public fields act as shared state
    /// that other managers read.
    /// </summary>
    public class LobbyMgr : MonoSingleton<LobbyMgr>
    {
        public string[] roomName = { "", "初级场", "中级场", "高级场", "大师场", "星耀场", "巅峰场" };

        /// <summary>
        /// Chooses the path in OpenLobbyView and ShowLobbyUI. When true the lobby opens only
        /// through ShowLobbyUI. When false OpenLobbyView opens UILobbyView directly and then runs
        /// the requested after-open action. Nothing in this class writes it.
        /// </summary>
        public bool lobbyRefresh = true;
        public string sharepic = "";
        public bool isFirstInHall = true;
        /// <summary>
        /// Backing field for gamePlayCountCurrent. It is written only through the private setter,
        /// which keeps IsNewUser in step with it.
        /// </summary>
        private int _gamePlayCountCurrent = 0;

        private Sessions session1;
        private Sessions session2;
        private Sessions session3;
        private Sessions session4;
        /// <summary>
        /// Set to true by every quick_start message. This class never sets it back to false.
        /// </summary>
        public bool isQuickStart = false;
        public bool signGoForChangEShow = false;
        public bool isLegalAvatar = false;
        public bool fankuiopen = false;
        /// <summary>
        /// Copied from ptUnlockRank in hall info. The rank mode counts as unlocked only when this
        /// value is 0.
        /// </summary>
        public int count_paiwei = 0;
        /// <summary>
        /// Copied from ptUnlockMatch in hall info. The big-prize mode counts as unlocked only when
        /// this value is 0.
        /// </summary>
        public int count_dajiang = 0;
        public bool showBuyuIcon = false;//捕鱼图标
        public bool showFriend = false;//好友图标
        public bool noAutoFish = false;//自动捕鱼  初始开关
        public bool openturntable = false;
        public bool showYuchang = false;//养殖场
        public bool showMajiang = false;//麻将圈
        public bool showNeweSignBtn = false;
        public bool showVideoCollectionBtn = false;
        public bool showDefendingAnchor = false;//主播守擂
        public DefendingAnchorInfo defendingAnchorInfo = null;
        /// <summary>
        /// Both timeouts are copied from every hall info reply, and gameWinTimeout is also handed
        /// to VideoMgr.
        /// </summary>
        public int hallTimeout;
        public int gameWinTimeout;
        public bool showArenaIcon = false;
        public bool showZhouYiGiftIcon = false;
        public bool showVillageIcon = false;
        public int loginDays = 0;
        public int registerdays = 0;
        public int chargeTotal = 0;//充值次数  付费达人专用
        public bool adclosed;
        public bool showLiveCDK = false;//直播充值cdk
        public bool showLiveCanju = false;//直播间邀约
        public bool showChangeNameIcon = false;//修改昵称图标
        public bool isShowChangeHead = false;//修改头像
        public bool showLiveInfo = false; //显示在线主播信息
        public bool chipChallenge = false;
        public bool dailyTreasureHunt = false;
        public bool allowBackHallMsg = false;
        public bool balloonInHall = false;//气球指引开关
        public bool matchOpen = false;

        /// <summary>
        /// Set to true only in the general coin-table leave branch of RecvMsg_RoomLeave_Handler.
        /// </summary>
        public bool _isBackFromTable = false; // 返回登录副作用开关丶
        public bool _isNewUserAutoGoTable = false; // 新手福利开局
        public bool _newUserAutoTableEnable = false; // 可以自动为新手开局
        public AnchorMatchIconInfo anchorMatchIconInfo = null; // 锦标赛信息

        public PlayGuide playGuide = null;
        private float idleTimeForGuide = 0;

        private List<IconList> _iconList = null;
        public bool showFishDeadLine = false;//捕鱼到期线展示开关
        public bool closeFishDeadLine = false;
        public int showLobbyBagGuideTag = 0; //大厅福袋引导标记
        public int curLobbyGuideHandIndex;

        /// <summary>
        /// Read-only to other classes, since only this class can set it. Each write also recomputes
        /// IsNewUser: a count of 0 makes it true and a count of 3 makes it false.
        /// </summary>
        public int gamePlayCountCurrent
        {
            get
            {
                return this._gamePlayCountCurrent;
            }
            private set
            {
                IsNewUser = value == 0;
                this._gamePlayCountCurrent = value;
            }
        }
        /// <summary>
        /// Has a public setter, so other code can overwrite it. The next write to
        /// gamePlayCountCurrent recomputes it anyway.
        /// </summary>
        public bool IsNewUser { get; set; }
        /// <summary>
        /// Rebuilt from scratch on every hall info reply and holds only the guide play modes that
        /// also appear in the lobby layout.
        /// </summary>
        public List<string> playGuideModeList = new List<string>();
        public string curGuidePlayMode = "";

        /// <summary>
        /// The initial capacity of 8 only matters until the first hall info or icon refresh,
        /// because those replace the whole list reference instead of adding to it.
        /// </summary>
        public List<LobbyIconLayoutData> topRight = new List<LobbyIconLayoutData>(8);
        public List<IconLayoutDrawer> leftIcon = new List<IconLayoutDrawer>(8);
                
        public bool needChangeLayerOrder = false;

        //去完成后需要弹出来的活动弹窗Dic  [完成状态Icon, 弹出活动名]
        public Dictionary<string, string> LobbyScrollImgDic = new Dictionary<string, string>();

        //优先显示图标与缺省图标Dic
        public Dictionary<string, string> LobbyActivityBtnPrefabDic = new Dictionary<string, string>
        {
            {"doushen", "lobbyIcon_doushen"},
            {"infiniteCoin", "btn_infiniteCoin"},
            {"firstChargeV2", "btn_firstChargeV2"},
            {"playModeChallenge", "btn_playModeChallenge"},
            {"gameManual", "btn_gameManual"},
            {"douYiDou", "btn_sharkChargeCommon_lobby"},
            {"mondayGift","btn_mondayGift"},
            {"mysteryShopV2","btn_mysteryShop"},
            {"signIn","btn_signIn"},
            {"alipay1fengou","btn_alipay1fengou"},
            {"accumulatePay","btn_accumulatePay"},
            {"marblesGame","btn_marblesGame"},
            {"rolePieceInfo","btn_rolePieceInfo"},
            {"surveySystem","btn_surveySystem"},
            {"goBackBundle","btn_goBackBundle"},
            {"goBackBundleV3","btn_goBackBundleV3"},
            {"exclusiveSignIn","btn_exclusiveSignIn"},
            {"activityCarnival","btn_activityCarnival"},
            {"treasure","btn_treasure"},
            {"grandFestival","btn_grandFestival"},
            {"jumpToRoom","btn_jumpToRoom"}, 
            {"pokerUnion","btn_pokerUnion"},
            {"dailyGacha","btn_dailyGacha"},
            {"hyll","btn_hyll"},
            {"chipChallenge","btn_chipChallenge"},
            {"sniping","btn_sniping"},
            {"defendingAnchor","btn_defendingAnchor"},
            {"anchorCupMatch","btn_anchorCupMatch"},
            {"live", "btn_live"},
            {"cumulativeRecharge", "btn_cumulativeRecharge"},
            {"anchorReplay", "btn_anchorReplay"},
            {"luckyHunt", "btn_luckyHunt"},
            {"friendlyMatch","btn_friendlyMatch"},
            {"activityCollection" , "btn_activityCollection"},
            {"peakMatch", "btn_peakMatch"},
            {"newcomerGuideAct", "btn_newPlayerBookGuideAct"},
            {"advancedGuideAct", "btn_advanceedGuideAct"},
            {"excellentGuideAct", "btn_excellentGuideAct"},
            {"zeroDiamondBundle", "btn_zeroDiamondBundle"},
            {"topOnceMore", "btn_topOnceMore"},
            {"infiniteSurpriseBundle", "btn_unlimitedGift"},
            {"legendWish", "btn_legendWish"},
            {"bhdfGift", "btn_bhdfGift"},
            {"fishChallenge", "btn_fishChallenge"},
            {"yearCollect", "btn_yearCollect"},
            {"gemWorkshop", "btn_gemWorkshop"},
            {"fansMatch", "btn_fansMatch"},
        };

        /// <summary>
        /// Written only when a check_icon_lock reply says the icon is not locked. It is set before
        /// UI_LOBBY_ICON_CHECK_LOCK fires, so listeners can read it when they handle that event.
        /// </summary>
        public string curCheckLockIconName = "";

        public string curLockButUnLockIcon = "";

        /// <summary>
        /// Unity calls Awake when the component is created, so the message handlers are registered
        /// from that point on.
        /// </summary>
        protected void Awake()
        {
            Init();
        }

        protected override void Init()
        {
            // Puts in two fixed entries. Both keys also appear in LobbyActivityBtnPrefabDic, and
            // the value "bdk" is the same string that the room leave code tests in JumpPlayMode.
            LobbyScrollImgDic["activityCarnival"] = "djhl";
            LobbyScrollImgDic["jumpToRoom"] = "bdk";
            RegisterMsg();
        }

        /// <summary>
        /// This is an ordinary public method, not a Unity callback, so something must call it
        /// explicitly. Until it runs, the seven handlers stay registered with QMsgService.
        /// </summary>
        public void Destroy()
        {
            UnRegisterMsg();
        }

        /// <summary>
        /// 注册消息（需要mono管理生命周期）
        /// </summary>
        private void RegisterMsg()
        {
            // The "dizhu" route carries several unrelated actions, and DizhuMsgRspHandler tells
            // them apart by ActionName.
            QMsgService.Instance.RegisterMsg("dizhu", DizhuMsgRspHandler);
            QMsgService.Instance.RegisterMsg("hall_info", HallInfoMsgRspHandler);
            QMsgService.Instance.RegisterMsg("quick_start", RecvMsg_QuickStart_Handler);
            QMsgService.Instance.RegisterMsg("quick_start_res", RecvMsg_QuickStartRes_Handler);
            QMsgService.Instance.RegisterMsg("room", RecvMsg_Room_Handler);
            QMsgService.Instance.RegisterMsg("room_leave", RecvMsg_RoomLeave_Handler);
            QMsgService.Instance.RegisterMsg("table_leave",RecvMsg_TableLeave_Handler);

        }


        /// <summary>
        /// Mirrors RegisterMsg route by route. Method-group delegates for the same instance method
        /// on the same object compare equal, so each unregister matches its registration.
        /// </summary>
        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", DizhuMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("hall_info", HallInfoMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("quick_start", RecvMsg_QuickStart_Handler);
            QMsgService.Instance.UnregisterMsg("quick_start_res", RecvMsg_QuickStartRes_Handler);
            QMsgService.Instance.UnregisterMsg("room", RecvMsg_Room_Handler);
            QMsgService.Instance.UnregisterMsg("room_leave", RecvMsg_RoomLeave_Handler);
            QMsgService.Instance.UnregisterMsg("table_leave", RecvMsg_TableLeave_Handler);

        }

        /// <summary>
        /// Handles only an empty action name or "enter_room_queue" and returns on any other action.
        /// A result and an error are handled independently, so one package can trigger both
        /// branches.
        /// </summary>
        private void RecvMsg_Room_Handler(TMsgBody netpackage)
        {
            if (!netpackage.ActionName.Equals("") && !netpackage.ActionName.Equals("enter_room_queue"))
            {
                return;
            }
            
            // Both values come from the same RoomCmdPackage, and either of them can be null.
            RoomCmdResult recData = (netpackage.registerObj as RoomCmdPackage).result;
            RoomCmdError recError = (netpackage.registerObj as RoomCmdPackage).error;
            if (recData != null)
            {
                RoomMgr.Instance.SetCurRoomInfo(recData.roomId, recData.mixId);
                TableLogicCtrl.Instance.ProcessMsg_Room(recData);
                // Fans match rooms are not recorded as the last quick start data. Every other room
                // from a room result is recorded.
                if (!RoomMgr.Instance.IsFansMatchRoom(recData.roomId))
                {
                    QuickStartLogicCtrl.Instance.UpdateLastQuickStartData(recData.roomId, recData.mixId);
                }
            }
            if (recError != null)
            {
                // Errors are acted on only while the UITableMatchJD window is active. With any
                // other window open they are ignored.
                if (DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>())
                {
                    // A code of 0 or more goes back to the match room view. A code of -1 shows one
                    // of two tips, chosen by whether a match game is in progress. Other negative
                    // codes do nothing.
                    if (recError.code >= 0)
                    {
                        MatchMgr.Instance.ToShowMatchRoomView();
                    }
                    else if (recError.code == -1)
                    {
                        if (MatchTableManager.Instance.inGame)
                        {
                            GameCommon.ShowTips("正在对局中无法退出。");
                        }
                        else
                        {
                            GameCommon.ShowTips("已经匹配到对手，即将开局");
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Has three top-level cases, tried in order: the player is at a coin table, the
        /// UIFriendTableJD window is active, or a jump to another play mode is pending. The cleanup
        /// at the end runs whichever case applies, including when none does.
        /// </summary>
        private void RecvMsg_RoomLeave_Handler(TMsgBody netpackage)
        {
            RoomLeaveCmdResult recData = (netpackage.registerObj as RoomLeaveCmdPackage).result;
            if (TableManager.Instance.IsInCoinTabel())
            {
                // The GDY, GDY_XL and TALVARIO flags need both their table window and their
                // bankrupt new-round flag. The GoFast flag needs only one of its two windows to be
                // active.
                bool isGDYRound = DDZUIMgr.Instance.GetWindowActive<UITableGDY>() && GDYManager.Instance.isBankruptNewRound;
                bool isGDYRound1 = DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>() && GDYManager_XL.Instance.isBankruptNewRound;
                bool isTALVARIORound = DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>() && TALVARIOManager.Instance.isBankruptNewRound;
                bool isGoFastRoom = DDZUIMgr.Instance.GetWindowActive<UITableGoFast>() || DDZUIMgr.Instance.GetWindowActive<UITableGoFastChip>();
                // The tests run in order and the first match wins. Reasons 10 and 11 are also 0 or
                // more, so a true restart flag takes them first. For example, reason 10 with
                // UITableGoFast active takes the GoFast branch and never stores targetTaskResult.
                if (recData.reason >= 0 && isGDYRound)
                {
                    GDYManager.Instance.StartNewGame();
                }
                else if (recData.reason >= 0 && isGDYRound1)
                {
                    GDYManager_XL.Instance.StartNewGame();
                }
                else if (recData.reason >= 0 && isTALVARIORound)
                {
                    TALVARIOManager.Instance.StartNewGame();
                }
                else if (recData.reason >= 0 && isGoFastRoom)
                {
                    // JumpPlayMode is cleared after each jump it causes, so the next room leave
                    // does not repeat it.
                    if (SecondaryHallMgr.Instance.JumpPlayMode == "bdk")
                    {
                        DDZUIMgr.Instance.OpenWindow<UIGoFastMain>();
                        SecondaryHallMgr.Instance.JumpPlayMode = "";
                    }
                    else if (String.IsNullOrEmpty(SecondaryHallMgr.Instance.JumpPlayMode))
                    {
                        //金币引导第一阶段获得宝箱破产返回大厅
                        if (TableManager.Instance.isBankruptToLobby)
                        {
                            // The flag is cleared before the lobby opens, so it affects only one
                            // leave.
                            TableManager.Instance.isBankruptToLobby = false;
                            DDZUIMgr.Instance.OpenWindow<UILobbyView>();
                            PushWindowMgr.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_BACK_TO_HALL, "bdk");
                        }
                        else
                        {
                            DDZUIMgr.Instance.OpenWindow<UIGoFastMain>();
                        }
                    }
                    else
                    {
                        SecondaryHallMgr.Instance.OpenSecondaryHall(SecondaryHallMgr.Instance.JumpPlayMode);
                        SecondaryHallMgr.Instance.JumpPlayMode = "";
                    }
                    EventCenter.Instance.SendEvent(4200); // UIDialogBoxMgr中显示破产对话框
                    // These two events hide the local table background and the table view after
                    // the GoFast return.
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LOCAL_BG_SHOW, false);
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW, false);
                }
                else if (recData.reason == 10)
                {
                    // Reason 10 only stores the small-target result. It opens no window and does
                    // none of the general cleanup below.
                    TargetTaskMgr.Instance.targetTaskResult = recData.smallTarget;
                }
                else if (recData.reason == 11)
                {
                    // Reason 11 stores the guide info first, then either requests activity info
                    // with autoOpen set or opens UIJiesuanGuide directly, depending on autoJoin.
                    GameGuideRewardMgr.Instance.guideInfo = recData.guideInfo;
                    if (recData.guideInfo.autoJoin)
                    {
                        GameGuideRewardMgr.Instance.autoOpen = true;
                        GameGuideRewardMgr.Instance.GetActivityInfo();
                    }else
                    {
                        DDZUIMgr.Instance.OpenWindow<UIJiesuanGuide>();
                    }
                    
                    
                }
                else if (recData.reason >= 0)
                {
                    // Covers every other reason of 0 or more. The play mode here comes from the
                    // selected mode index and is used only for the pop-window requests.
                    HallInfo.Instance.isPlayNotice = false;
                    string playMode = RoomMgr.Instance.GetPlayModeByListIndex(HallInfo.Instance.roomList.selectModeInit);

                    //金币引导第一阶段获得宝箱破产返回大厅
                    if (TableManager.Instance.isBankruptToLobby)
                    {
                        // Same bankrupt return as in the GoFast branch, but the pop-window request
                        // carries the play mode taken from the selected mode index.
                        TableManager.Instance.isBankruptToLobby = false;
                        DDZUIMgr.Instance.OpenWindow<UILobbyView>();
                        PushWindowMgr.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_BACK_TO_HALL, playMode);
                    }
                    else if (SecondaryHallMgr.Instance.JumpPlayMode == "bdk")
                    {
                        DDZUIMgr.Instance.OpenWindow<UIGoFastMain>();
                        SecondaryHallMgr.Instance.JumpPlayMode = "";
                    }
                    else if (String.IsNullOrEmpty(SecondaryHallMgr.Instance.JumpPlayMode))
                    {
                        // The return room and mix ids are written before OpenSecondaryHall is
                        // called, so they are already set while it runs. The hall opens for the
                        // selected session's play mode, which can differ from the play mode passed
                        // to the pop-window request.
                        PushWindowMgr.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DESK_BACK_SUB_HALL, playMode);

                        SecondaryHallMgr.Instance.fromRoomId = recData.roomId;
                        SecondaryHallMgr.Instance.fromMixId = recData.mixId;
                        string fromPlayMode = RoomMgr.Instance.selectedSession.playMode;
                        SecondaryHallMgr.Instance.OpenSecondaryHall(fromPlayMode);
                    }
                    else
                    {
                        SecondaryHallMgr.Instance.OpenSecondaryHall(SecondaryHallMgr.Instance.JumpPlayMode);
                        SecondaryHallMgr.Instance.JumpPlayMode = "";
                    }
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0); // 重拉好友牌桌列表
                    // Records that the player came back from a table. No code in this class reads
                    // it.
                    _isBackFromTable = true;
                    // The duo bao flag set for XueLiu rooms during quick start is cleared here
                    // when the player leaves the table.
                    if (XLManager.Instance.isDuoBaoPlayMode)
                        XLManager.Instance.isDuoBaoPlayMode = false;
                    // Queued GDY and TALVARIO actions are dropped so they do not replay at the next
                    // table.
                    if (GDYManager.Instance.actionList.Count > 0)
                        GDYManager.Instance.actionList.Clear();
                    if (TALVARIOManager.Instance.actionList.Count > 0)
                        TALVARIOManager.Instance.actionList.Clear();

                    EventCenter.Instance.SendEvent(4200); // UIDialogBoxMgr中显示破产对话框
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LOCAL_BG_SHOW, false);
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW, false);

                    // Switches the 3D table with argument 0 and clears its data, as the last step
                    // of the general leave.
                    DDZ3DTableMgr.Instance.SetTableActive(0);
                    DDZ3DTableMgr.Instance.Clear3DTableData();
                }
                else if (recData.reason == -1)
                {
                    // Reason -1 means leaving was refused: a tip is shown and the match view is
                    // closed.
                    GameCommon.ShowTips("当前正在对局，无法退出牌桌");
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);
                }
            }
            else if(DDZUIMgr.Instance.GetWindowActive<UIFriendTableJD>())
            {
                // Leaving a friend table unregisters the friend table handlers before requesting
                // the friend table config, then sends the same three hide events as the coin-table
                // path.
                if (recData.reason >= 0)
                {
                    FriendTableManager.Instance.UNDYRegisterMsg();
                    FriendTableManager.Instance.SendMsg_GetFtConfig();
                    EventCenter.Instance.SendEvent(4200);
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LOCAL_BG_SHOW, false); // 关闭金币场破产对话框
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW, false); // 关闭今日宝箱图片
                }
                else if (recData.reason == -1)
                {
                    GameCommon.ShowTips("当前正在对局，无法退出牌桌");
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);
                }
            }
            else if (!String.IsNullOrEmpty(SecondaryHallMgr.Instance.JumpPlayMode))//从二级大厅跳转到其他玩法
            {
                // Reached only when the player is at neither kind of table. If JumpPlayMode is
                // empty, nothing happens here besides the cleanup below.
                if (SecondaryHallMgr.Instance.JumpPlayMode == "bdk")
                {
                    DDZUIMgr.Instance.OpenWindow<UIGoFastMain>();
                    SecondaryHallMgr.Instance.JumpPlayMode = "";
                }
                else
                {
                    SecondaryHallMgr.Instance.OpenSecondaryHall(SecondaryHallMgr.Instance.JumpPlayMode);
                    SecondaryHallMgr.Instance.JumpPlayMode = "";
                }
            }

            // Runs on every room_leave whatever branch was taken, so sniper results and blocked
            // chat data never carry over to the next table.
            SniperAnchorMgr.Instance.supeiResult = null;
            SniperAnchorMgr.Instance.matchRadarMissInfo = null;

            PersonalInfoMgr.Instance.ClearChatBlockData();//离开牌桌 清空屏蔽的聊天信息  
        }
       
        /// <summary>
        /// Ignores table-leave messages for any room other than the current one. Only reason 0
        /// returns to the lobby, and other reasons do nothing.
        /// </summary>
        private void RecvMsg_TableLeave_Handler(TMsgBody netpackage)
        {
            FromTableToHallRectResult fromTableToHallRect = (netpackage.registerObj as FromTableToHallRectResultPackage).result;
            if (fromTableToHallRect.roomId != RoomMgr.Instance.curRoomId)
                return;
            if (fromTableToHallRect.reason == 0)//多宝进入翻牌模式开关
            {
                TableLogicCtrl.Instance.EnterLobby();
            }
        }
        /// <summary>
        /// Resets the friend-table flag, which only the friend branch sets again, then records the
        /// room and sends the enter-scene event before choosing a manager. The room-type tests run
        /// in a fixed order and the first match wins, so moving a test changes which manager gets a
        /// room that passes several tests.
        /// </summary>
        private void RecvMsg_QuickStart_Handler(TMsgBody netpackage)
        {
            FriendTableManager.Instance.isFriendTable = false;
            QuickStartReadVo recData = (netpackage.registerObj as TableQuickStartPackage).result;
            isQuickStart = true;

            // The room-type tests use this converted id. SetCurRoomInfo and the GoFast table check
            // use the raw roomId.
            int bigRoomId = GlobalFunc.Instance.ToBigRoomId(recData.roomId);
            RoomMgr.Instance.SetCurRoomInfo(recData.roomId, recData.mixId);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_ENTER_SCENE);

            if (MatchMgr.Instance.IsMatchRoom(bigRoomId))
            {
                Debug.Log("<color=red>-------->>>> 比赛场 <<<<--------</color>");

                MatchMgr.Instance.desGetType = MatchDesGetType.Default;
                MatchMgr.Instance.isInvitational = recData.isInvitational;

                // Match rooms always turn the lai-zi flag off, while the JD branch sets it from
                // the room itself.
                JingdianManager.Instance.isGoLaiziPlayMode = false;//比赛场 跑道模式
                
                TableManagerCleanMsg();
                MatchTableManager.Instance.RegisterMsg();
            }
            else if (PaodekuaiManager.Instance.isPDKRoom(bigRoomId))
            {
                TableManagerCleanMsg();
                PaodekuaiManager.Instance.RegisterMsg();
            }
            else if (RoomMgr.Instance.isDLJDRoom(bigRoomId))
            {
                TableManagerCleanMsg();
                DLJingdianManager.Instance.RegisterMsg();
            }
            else if (RoomMgr.Instance.isWWZRoom(bigRoomId))
            {
                TableManagerCleanMsg();
                WuWangZhaManager.Instance.RegisterMsg();
            }
            else if(RoomMgr.Instance.isJDRoom(bigRoomId))
            {
                // The flag is set before TableManagerCleanMsg and RegisterMsg, so it is already in
                // place when the JD manager starts listening.
                JingdianManager.Instance.isGoLaiziPlayMode = RoomMgr.Instance.isGoLaiziPlayMode(bigRoomId);
                TableManagerCleanMsg();
                JingdianManager.Instance.RegisterMsg();
            }
            else if (RoomMgr.Instance.isGuanEggRoom(bigRoomId))
            {
                TableManagerCleanMsg();
                DDZGuanEggManager.Instance.RegisterMsg();
            }
            else if (RoomMgr.Instance.isSuperGuanEggRoom(bigRoomId))
            {
                TableManagerCleanMsg();
                DDZSuperGuanEggManager.Instance.RegisterMsg();
            }
            else if (RoomMgr.Instance.isTDLZRoom(bigRoomId))
            {
                TableManagerCleanMsg();
                TiandilaiziManager.Instance.RegisterMsg();
            }
            else if (RoomMgr.Instance.isERDOURoom(bigRoomId))
            {
                TableManagerCleanMsg();
                ErDouManager.Instance.RegisterMsg();
            }
            else if (RoomMgr.Instance.isNormal4Room(bigRoomId))
            {
                TableManagerCleanMsg();
                Normal4Manager.Instance.RegisterMsg();
            }
            else if (RoomMgr.Instance.isXueLiuRoom(bigRoomId))
            {
                // Sets the duo bao mode flag for this room. The general room leave branch clears
                // XLManager.isDuoBaoPlayMode again.
                RoomMgr.Instance.DealDuoBaoModeFlag(bigRoomId);
                TableManagerCleanMsg();
                XLManager.Instance.RegisterMsg();
            }
            else if (RoomMgr.Instance.isBigBangRoom(bigRoomId))
            {
                TableManagerCleanMsg();
                DDZBigBangManager.Instance.RegisterMsg();
            }
            else if (RoomMgr.Instance.isGanDengYanRoom(bigRoomId))
            {
                TableManagerCleanMsg();
                GDYManager.Instance.RegisterMsg();
            }
            else if (RoomMgr.Instance.isQiwangwuersanRoom(bigRoomId))
            {
                TableManagerCleanMsg();
                TALVARIOManager.Instance.RegisterMsg();
            }
            else if (RoomMgr.Instance.isGanDengYan_XLRoom(bigRoomId))
            {
                TableManagerCleanMsg();
                GDYManager_XL.Instance.RegisterMsg();
            }
            else if (RoomMgr.Instance.isFriendlyMatch_BombGoGoRoom(bigRoomId))
            {
                // A point type of 1 turns on score mode and any other value turns it off. The 310
                // branch below does the same for its own manager.
                int pointType = RoomMgr.Instance.GetFriendlyMatch_BombGoGo_Type(bigRoomId);
                FansMatchJDManager.Instance.isMatch_Score = (pointType == 1);
                TableManagerCleanMsg();
                FansMatchJDManager.Instance.RegisterMsg();
            }
            else if (RoomMgr.Instance.isFansMatch_BombGoGoGoRoom310(bigRoomId))
            {
                TableManagerCleanMsg();   
                int pointType = RoomMgr.Instance.GetFansMatch_BombGoGoGo_Type310(bigRoomId);
                FansMatchJDManager310.Instance.isMatch_Score = (pointType == 1);
                FansMatchJDManager310.Instance.RegisterMsg();
            }
            else if (RoomMgr.Instance.isGoFastRoom(bigRoomId))
            {
                TableManagerCleanMsg();
                // The 10000L literal makes the product a long, so a large roomId cannot overflow
                // int. For example, roomId 123 matches only tableId 1230000. On a match, the room
                // id is written into tableInfo and isReconnectRevive is set before the managers
                // register.
                if (recData.tableId == (recData.roomId * 10000L))
                {
                    GoFastManager.Instance.tableInfo.roomId = recData.roomId;
                    GoFastContrlMgr.Instance.isReconnectRevive = true;
                }
                GoFastContrlMgr.Instance.RegisterMsg();
                GoFastManager.Instance.RegisterMsg();
            }
            else if (RoomMgr.Instance.isGoFastChipRoom(bigRoomId))
            {
                TableManagerCleanMsg();
                if (recData.tableId == (recData.roomId * 10000L))
                {
                    GoFastChipManager.Instance.tableInfo.roomId = recData.roomId;
                    GoFastContrlMgr.Instance.isReconnectRevive = true;
                }
                // GoFastContrlMgr registers together with whichever of the two GoFast managers
                // fits the room.
                GoFastContrlMgr.Instance.RegisterMsg();
                GoFastChipManager.Instance.RegisterMsg();
            }
            else if (recData.tableType.Equals("friend", StringComparison.Ordinal))//好友桌
            {
                // Every friend table requests the friend list and sets the friend flag. Only play
                // mode "123" clears the other managers and registers FriendJingdianManager. Other
                // friend modes leave the current registrations as they are.
                FriendTableManager.Instance.SendMsg_GetFriendList(1);
                FriendTableManager.Instance.isFriendTable = true;
                if (recData.playMode.Equals("123", StringComparison.Ordinal))//经典好友桌
                {
                    Debug.Log("<color=red>-------->>>> 好友桌-经典房 <<<<--------</color>");

                    TableManagerCleanMsg();
                    FriendJingdianManager.Instance.RegisterMsg();
                }
                
            }
            else
            {
                
                // Fallback for rooms that match none of the earlier tests. Bxp guan dan rooms
                // reuse DDZGuanEggManager, and anything still unmatched goes to TableLogicCtrl
                // with the full quick start data.
                if (RoomMgr.Instance.isDarkCardRoom(bigRoomId))
                {
                    TableManagerCleanMsg();
                    DarkCardManager.Instance.RegisterMsg();
                }
                else if(RoomMgr.Instance.isLongWangDouRoom(bigRoomId))
                {
                    TableManagerCleanMsg();
                    LWDManager.Instance.RegisterMsg();
                }
                else if (RoomMgr.Instance.isBxpGuanDanRoom(bigRoomId))
                {
                    TableManagerCleanMsg();
                    DDZGuanEggManager.Instance.RegisterMsg();
                }
                else
                {
                    TableManagerCleanMsg();
                    TableLogicCtrl.Instance.ProcessMsg_QuickStart(recData);
                }
            }
        }

        /// <summary>
        /// Unregisters eighteen play-mode managers. Every branch calls it before registering its
        /// own manager, so a manager from an earlier table that is in this list stops receiving
        /// table messages.
        /// </summary>
        internal static void TableManagerCleanMsg()
        {
            LWDManager.Instance.UNRegisterMsg();
            XLManager.Instance.UNRegisterMsg();
            PaodekuaiManager.Instance.UNRegisterMsg();
            JingdianManager.Instance.UNRegisterMsg();
            FriendJingdianManager.Instance.UNRegisterMsg();
            TiandilaiziManager.Instance.UNRegisterMsg();
            ErDouManager.Instance.UNRegisterMsg();
            Normal4Manager.Instance.UNRegisterMsg();
            MatchTableManager.Instance.UNRegisterMsg();
            DDZBigBangManager.Instance.UNRegisterMsg();
            DDZGuanEggManager.Instance.UNRegisterMsg();
            GDYManager.Instance.UNRegisterMsg();
            GDYManager_XL.Instance.UNRegisterMsg();
            DLJingdianManager.Instance.UNRegisterMsg();
            DDZSuperGuanEggManager.Instance.UNRegisterMsg();
            TALVARIOManager.Instance.UNRegisterMsg();
            DarkCardManager.Instance.UNRegisterMsg();
            WuWangZhaManager.Instance.UNRegisterMsg();

        }
        /// <summary>
        /// 接收快速开始准备消息回调
        /// </summary>
        /// <param name="netpackage"></param>
        private void RecvMsg_QuickStartRes_Handler(TMsgBody netpackage)
        {
            // Closes the loading view and records the room before storing guideRoom. guideRoom is
            // stored before the data goes to TableLogicCtrl, so it is already set during that
            // call.
            UILoadingView.Instance.CloseLoading();
            QuickStartResReadVo recData = (netpackage.registerObj as TableQuickStartResPackage).result;
            RoomMgr.Instance.SetCurRoomInfo(recData.roomId, recData.mixId);
            EventCenter.Instance.SendEvent(1312);

            guideRoom = recData.@params.guideRoom;

            TableLogicCtrl.Instance.ProcessMsg_QuickStartRes(recData);
            
        }
        /// <summary>
        /// Overwritten by every quick_start_res reply.
        /// </summary>
        public GuideRoom guideRoom;
        /// <summary>
        /// Dispatches on ActionName. Actions not listed here are ignored.
        /// </summary>
        private void DizhuMsgRspHandler(TMsgBody netpackage)
        {
            if (netpackage.ActionName == "quick_start_pre")
            {
                LastQuickStartDataVo recData = (netpackage.registerObj as LastQuickStartDataPackage).result;
                // A null result is only logged and is still passed on to UpdateLastQuickStartData.
                if (recData == null)
                {
                    GameCommon.ColorDebug("fenrovia say lastQuickStartData = null 1");
                }
                QuickStartLogicCtrl.Instance.UpdateLastQuickStartData(recData);
            }
            else if(netpackage.ActionName == "refresh_area_icon")
            {
                LobbyIconInfo info = (netpackage.registerObj as LobbyIconInfoPackage).result;
                // A null list keeps the previous layout. The top-right refresh event fires only
                // when that list was replaced, while the left refresh event always fires.
                if (info.topRight != null)
                {
                    topRight = info.topRight;
                    EventCenter.Instance.SendEvent(UIEventType.UI_LOBBY_REFRESH_TOP_RIGHT_ICON);
                }
                if (info.left != null)
                {
                    leftIcon = info.left;
                }
                EventCenter.Instance.SendEvent(UIEventType.UI_LOBBY_REFRESH_LEFT_ICON);
            }
            else if(netpackage.ActionName == "refresh_area_icon_push")
            {
                // The push form is handled exactly like the reply to refresh_area_icon, only read
                // from a different package type.
                LobbyIconInfo info = (netpackage.registerObj as LobbyIconInfoPushPackage).result;
                if (info.topRight != null)
                {
                    topRight = info.topRight;
                    EventCenter.Instance.SendEvent(UIEventType.UI_LOBBY_REFRESH_TOP_RIGHT_ICON);
                }
                if (info.left != null)
                {
                    leftIcon = info.left;
                }
                EventCenter.Instance.SendEvent(UIEventType.UI_LOBBY_REFRESH_LEFT_ICON);
            }
            else if(netpackage.ActionName == "partnerInteraction")
            {
                LobbyPartnerInterActionInfo info = (netpackage.registerObj as LobbyPartnerInterActionPackage).result;
                // A null or empty reward list shows no popup. Otherwise each reward is copied
                // field by field into a RewardItem, and all of them are shown in one popup.
                if (info.rewards != null && info.rewards.Count > 0)
                {
                    List<RewardItem> result = new List<RewardItem>();
                    foreach(Reward value in info.rewards)
                    {
                        string itemId = value.itemId;
                        string pic = value.pic;
                        string desc = value.desc;
                        long count = value.count;
                        result.Add(new RewardItem(itemId, pic, desc, count));
                    }
                    UIRewardPopupsMgr.Instance.OpenWindowNormal(result);
                }
            }
            else if(netpackage.ActionName == "newPlayerPointerGuide")
            {
                LobbyNewPlayerPointerGuideInfo info = (netpackage.registerObj as LobbyNewPlayerPointerGuidePackage).result;

            }else if(netpackage.ActionName == "check_icon_lock")
            {
                LobbyIconLockCheckInfo info = (netpackage.registerObj as LobbyIconLockCheckPackage).result;
                // Only the value 1 means locked, which shows the server tip or a default tip when
                // that one is empty. Any other value stores the icon name and fires the check
                // event.
                if(info.isLocked == 1)
                {
                    if (String.IsNullOrEmpty(info.tips))
                    {
                        GameCommon.ShowTips("活动未开启");
                    } else
                    {
                        GameCommon.ShowTips(info.tips);
                    }

                }
                else
                {
                    curCheckLockIconName = info.icon;
                    EventCenter.Instance.SendEvent(UIEventType.UI_LOBBY_ICON_CHECK_LOCK);
                }

            }
            else if(netpackage.ActionName == "dark_cards_mingxing_notify")
            {
                DarkCardTopTipsResult info = (netpackage.registerObj as DarkCardTopTipsPackage).result;
                // The result is stored before the window opens, so it is already there when
                // DarkCardTopTips opens.
                MonoSingleton<DarkCardManager>.Instance.darkCardTopTipsResult = info;
                DDZUIMgr.Instance.OpenWindow<DarkCardTopTips>();
            }
            return;
        }

        /// <summary>
        /// Writes the count, which also updates IsNewUser, then recomputes the unlock flags with
        /// the same thresholds as the hall info handler. Keep both blocks in step. For example,
        /// count 8 unlocks the first three count-based modes but not canJu, which needs 9.
        /// </summary>
        public void SetGamePlayCountCurrent(int count)
        {
            this.gamePlayCountCurrent = count;
            {//解锁状态
            UserData.Instance.unLockMode.qipaiHejiUnlock = gamePlayCountCurrent >= 4;
            // Uses the dajiang and paiwei counters stored by the last hall info reply, not values
            // passed in.
            UserData.Instance.unLockMode.daJiangUnlock = count_dajiang == 0;
            UserData.Instance.unLockMode.paiWeiUnlock = count_paiwei == 0;
            UserData.Instance.unLockMode.yueZhuoUnlock = gamePlayCountCurrent >= 8;
            UserData.Instance.unLockMode.zudui2V2Unlock = gamePlayCountCurrent >= 8;
            UserData.Instance.unLockMode.canJuUnlock = gamePlayCountCurrent >= 9;
            }

            // Sends 0 where the hall info handler sends the reply's isEnterHall.
            EventCenter.Instance.SendEvent(UIEventType.LOBBY_MODE_UI_UPDATE, 0);
        }

        /// <summary>
        /// Keeps the whole last hall info reply. Its isEnterHall is read when the final events are
        /// sent.
        /// </summary>
        public HallInfoVo _hallInfo = null;
        private void HallInfoMsgRspHandler(TMsgBody netpackage)
        {
            // A reply with no package is dropped and changes no state.
            if (netpackage.registerObj == null) return;
            HallInfoVo recData = (netpackage.registerObj as HallInfoPackage).result;
            _hallInfo = recData;
            // The count is set first because showBuyuIcon and the unlock flags further down read
            // it.
            this.gamePlayCountCurrent = recData.gamePlayCountCtrl.gamePlayCountCurrent;
            chargeTotal = recData.chargeTotal;
            PaodekuaiManager.Instance.updateRoominfo(recData.sessions);
            isShowChangeHead = recData.switchConf.newHeadSwitch == 1;
            DDZGuanEggManager.Instance.LoadingDesc = recData.switchConf.guandanDesc;
            count_paiwei = recData.ptUnlockRank;
            count_dajiang = recData.ptUnlockMatch;
            topRight = recData.iconLayout.topRight;
            leftIcon = recData.iconLayout.left;
            showNeweSignBtn = recData.signInIcon;
            showArenaIcon = recData.arenaIcon;
            showVillageIcon = recData.pokerUnion;
            showVideoCollectionBtn = recData.anchorVideosIcon;
            anchorMatchIconInfo = recData.anchorMatchIconInfo;
            showDefendingAnchor = recData.defendingAnchor == 1 ? true : false;
            showZhouYiGiftIcon = recData.mondayGift;
            showLiveInfo = recData.showLiveInfo;
            chipChallenge = recData.chipChallenge;
            if (chipChallenge)
            {
                CoinGoMgr.Instance.SendMsgChallengeInfo(false);
            }

            // Nothing in this handler sets defendingAnchorInfo. If it is present with a location
            // other than -1, and DefendingAnchorMgr holds no info yet, the info is requested with
            // its room id and location.
            if(MonoSingleton<LobbyMgr>.Instance.defendingAnchorInfo != null && MonoSingleton<LobbyMgr>.Instance.defendingAnchorInfo.location != -1)
            {
                if (Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo == null)
                {
                    Singleton<DefendingAnchorMgr>.Instance.SendInfo(MonoSingleton<LobbyMgr>.Instance.defendingAnchorInfo.roomId, MonoSingleton<LobbyMgr>.Instance.defendingAnchorInfo.location);
                }
            }

            // The list is cleared and rebuilt on every reply. It stays empty when playGuide or its
            // mode list is null.
            playGuideModeList.Clear();
            playGuide = recData.playGuide;

            // 活动快捷入口信息
            MonoSingleton<LobbyEnterMgr>.Instance.LobbyShowLayoutEnterDataDict = recData.hallLayoutAll.layout;
            // The layout is stored before the loop below, which reads it.
            MonoSingleton<LobbyEnterMgr>.Instance.hasMoreButton = recData.hallLayoutAll.hasMoreButton;
            if (playGuide != null && playGuide.playModeList != null)
            {
                // Walks every layout row in order and adds each play mode that is in the guide
                // list, skipping duplicates. For example, guide [A,B] and layout [[B,C],[A,B]]
                // give [B,A]. Guide modes that are not in the layout are left out.
                for (int i = 0; i < MonoSingleton<LobbyEnterMgr>.Instance.LobbyShowLayoutEnterDataDict.Count; i++)
                {
                    for (int j = 0; j < MonoSingleton<LobbyEnterMgr>.Instance.LobbyShowLayoutEnterDataDict[i].Count; j++)
                    {
                        //还没去玩就玩儿这个模式
                        if (playGuide.playModeList.Contains(MonoSingleton<LobbyEnterMgr>.Instance.LobbyShowLayoutEnterDataDict[i][j].playMode)
                            && !playGuideModeList.Contains(MonoSingleton<LobbyEnterMgr>.Instance.LobbyShowLayoutEnterDataDict[i][j].playMode))
                        {
                            playGuideModeList.Add(MonoSingleton<LobbyEnterMgr>.Instance.LobbyShowLayoutEnterDataDict[i][j].playMode);
                        }
                    }
                }
            }

            // Reset first and set again only if a session has play mode "match". Only the first
            // such session is stored, because the loop breaks on it.
            matchOpen = false;
            hallTimeout = recData.hallTimeout;
            gameWinTimeout = recData.gameWinTimeout;
            VideoMgr.Instance.gameWinTimeout = recData.gameWinTimeout;
            for (int i = 0; i < recData.sessions.Count; i++)
            {
                Sessions value = recData.sessions[i];

                // 比赛场
                if (value.playMode == "match")
                {
                    if (HallInfo.Instance.sessionsDictionary.ContainsKey("match"))
                    {
                        HallInfo.Instance.sessionsDictionary["match"] = value;
                    }
                    else
                    {
                        HallInfo.Instance.sessionsDictionary.Add(value.playMode, value);
                    }
                    matchOpen = true;

                    RoomMgr.Instance.sessionMatch = value; // 赋值 比赛场 session
                    break;
                }
            }

            // Both conditions must hold. For example, with showFishIcon 1 and fishOpenGameNum 3, a
            // count of 2 hides the icon and a count of 3 shows it.
            if (recData.switchConf.showFishIcon == 1 && LobbyMgr.Instance.gamePlayCountCurrent >= recData.switchConf.fishOpenGameNum)
            {
                showBuyuIcon = true;
            }
            else
            {
                showBuyuIcon = false;
            }

            // The farm entry shows only when fish_farmclosed is 0.
            showYuchang = recData.switchConf.fish_farmclosed == 0;
            loginDays = recData.loginDays;

            // Entries are applied in order and any unknown entry clears both flags. For example,
            // ["almsRewardTotal","other"] leaves PochanMgr.productFlag false. When the list is
            // null, both flags keep their earlier values.
            if (recData.keepPopwndList != null)
            {
                foreach (var item in recData.keepPopwndList)
                {
                    switch (item)
                    {
                        case "almsRewardTotal":
                            Singleton<PochanMgr>.Instance.productFlag = true;
                            break;
                        case "todotask_zy":
                            ZhuanyunMgr.Instance.productFlag = true;
                            break;
                        default:
                            Singleton<PochanMgr>.Instance.productFlag = false;
                            ZhuanyunMgr.Instance.productFlag = false;
                            break;
                    }
                }
            }

    
            {//解锁状态
            // Same thresholds as SetGamePlayCountCurrent, computed after all counters from this
            // reply have been stored.
            UserData.Instance.unLockMode.qipaiHejiUnlock = gamePlayCountCurrent >= 4;
            UserData.Instance.unLockMode.daJiangUnlock = count_dajiang == 0;
            UserData.Instance.unLockMode.paiWeiUnlock = count_paiwei == 0;
            UserData.Instance.unLockMode.yueZhuoUnlock = gamePlayCountCurrent >= 8;
            UserData.Instance.unLockMode.zudui2V2Unlock = gamePlayCountCurrent >= 8;
            UserData.Instance.unLockMode.canJuUnlock = gamePlayCountCurrent >= 9;
            }

            
            // The sub-hall layout is replaced only when the reply carries one.
            if(recData.subHallLayout != null)
            {
                MonoSingleton<LobbyEnterMgr>.Instance.ModeDataDict = recData.subHallLayout;
            }
            
            // The events go out last, after all state has been updated, so every listener sees the
            // values from this reply.
            EventCenter.Instance.SendEvent(UIEventType.LOBBY_MODE_UI_UPDATE, _hallInfo.isEnterHall);
            EventCenter.Instance.SendEvent(UIEventType.UI_ANCHOR_REFRASH_COMPETITIOM_REFRASH_HALL);
            EventCenter.Instance.SendEvent(UIEventType.ROOM_UPDATE_HALL_INFO);
            EventCenter.Instance.SendEvent(UIEventType.UI_LOBBY_REFRESH_TOP_RIGHT_ICON);
            EventCenter.Instance.SendEvent(UIEventType.UI_LOBBY_REFRESH_LEFT_ICON);
                                                  
        }

        public bool _isEnterFromLobby = true;

        // 后台申请的小红点更新
        public void SendReqLobbyActivityIconInfo(string area = null)
        {
            // A null area turns into "topRight". The reply comes back to the "dizhu" handler under
            // the same action name.
            BaseNetSendPackage npcvo = QMessageTools.GetBaseSendPackage<HallIconActionVo>("dizhu", "refresh_area_icon");
            HallIconActionVo param = npcvo.@params as HallIconActionVo;
            param.area = area == null ? "topRight" : area;
            QMsgService.Instance.SendMsg(npcvo);
        }

        public void SendReqHallInfo(int isEnterHall = 0)
        {
            // The request carries the current user id and the isEnterHall value, which defaults to
            // 0.
            BaseNetSendPackage npcvo = QMessageTools.GetBaseSendPackage<HallInfoActionVo>("hall", "info");

            HallInfoActionVo param = npcvo.@params as HallInfoActionVo;
            param.tableUserId = UserData.Instance.userId;
            param.isEnterHall = isEnterHall;
            QMsgService.Instance.SendMsg(npcvo);
        }

        //点击大厅固定伙伴位置，发送伙伴交互请求
        public void SendReqLobbyPartnerInterActionInfo(string partnerID)
        {
            // The dizhu handler's partnerInteraction branch reads replies with this action name
            // and shows any rewards in them.
            BaseNetSendPackage npcvo = QMessageTools.GetBaseSendPackage<LobbyPartnerInterActionVo>("dizhu", "partnerInteraction");

            LobbyPartnerInterActionVo param = npcvo.@params as LobbyPartnerInterActionVo;
            param.partnerId = partnerID;
            QMsgService.Instance.SendMsg(npcvo);
        }

        public void SendReqLobbyActivityIconLock(string iconName)
        {
            // The reply is handled by the check_icon_lock branch, which either shows a lock tip or
            // stores the icon name.
            BaseNetSendPackage npcvo = QMessageTools.GetBaseSendPackage<HallIconActionLockVo>("dizhu", "check_icon_lock");

            HallIconActionLockVo param = npcvo.@params as HallIconActionLockVo;
            param.icon = iconName;
            QMsgService.Instance.SendMsg(npcvo);
        }


        /// <summary>
        /// 打开大厅
        /// </summary>
        /// <param name="action">打开时需要做的事情</param>
        public void OpenLobbyView(AfterLobbyOpenAction action = AfterLobbyOpenAction.Null)
        {
            // When lobbyRefresh is true, only the two avatar ids checked below lead to any action,
            // and the action argument is ignored. When it is false, the lobby opens only if it is
            // not already active, and the callback then runs the action. Null and other values do
            // nothing.
            Debug.Log("<color=red>开始进入游戏</color>：" + Time.realtimeSinceStartup);

            if (lobbyRefresh)
            {
                if (UserData.Instance.currAvatar == 10001 || UserData.Instance.currAvatar == 10002)
                {
                    isLegalAvatar = true;
                    ShowLobbyUI();
                    return;
                }
            }
            else if (!DDZUIMgr.Instance.GetWindowActive<UILobbyView>())//当已经加载完成后可以直接打开
            {
                DDZUIMgr.Instance.OpenWindow<UILobbyView>(view =>
                {
                    switch (action)
                    {
                        case AfterLobbyOpenAction.SignInForChangE:
                            UISignInForFreshMgr.Instance.OpenWindow();
                            break;
                        case AfterLobbyOpenAction.Buyu:
                            ScenesMgr.Instance.EnterBuyu("lobby_open");
                            break;
                    }

                });
            }
        }

        /// <summary>
        /// Acts only when lobbyRefresh is true: it closes the loading view and opens UILobbyView
        /// unless it is already active.
        /// </summary>
        public void ShowLobbyUI()
        {
            if (this.lobbyRefresh )
            {

                UILoadingView.Instance.CloseLoading();

                if (!DDZUIMgr.Instance.GetWindowActive<UILobbyView>())
                {
                    DDZUIMgr.Instance.OpenWindow<UILobbyView>();
                }
            }
        }

        /// <summary>
        /// Returns true when T has no window config or its prefab is already local, so the caller
        /// can open it. Otherwise it returns false. A load starts only when the icon has an
        /// inactive "loading" child, so tapping again while loading starts nothing new.
        /// </summary>
        public bool DownLoadingView<T>(GameObject iconObj) where T : UIBaseView
        {
            UIWindow window = null;
            Singleton<UGUIConfig>.Instance.UIWindowsConfig.TryGetValue(typeof(T), out window);
            if (window != null && !ResourceMgr.Instance.HasInLocal(window.PrefabPath))
            {
                Transform loading = iconObj.transform.Find("loading");
                if (loading != null && !loading.gameObject.activeSelf)
                {
                    loading.gameObject.SetActive(true);
                    iconObj.transform.Find("IconText")?.gameObject.SetActive(false);
                    iconObj.transform.Find("time")?.gameObject.SetActive(false);
                    Text txtProgress = loading.GetComponent<Text>();
                    ResourceMgr.Instance.LoadAsyncWithProgress(window.PrefabPath, typeof(GameObject), (float per) =>
                    {
                        // Progress is shown as a rounded percentage. For example, per 0.456 gives
                        // 45.6, which shows as 46%.
                        txtProgress.text = "加载中.." + Mathf.RoundToInt(per * 100f) + "%";
                    }, (UnityEngine.Object obj) =>
                    {
                        // When loading finishes, the loader is hidden and the icon text is shown
                        // again. Only "IconText" is turned back on here, not "time".
                        loading.gameObject.SetActive(false);
                        iconObj.transform.Find("IconText")?.gameObject.SetActive(true);
                    }, false);
                }
                return false;
            }
            return true;
        }
    }
}
