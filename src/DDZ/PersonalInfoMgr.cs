/*
 * Holds the client-side state for viewing a player's profile and for sending table magic
 * expressions and voice messages, all on one singleton. Init subscribes ShowPersonalInfoPanel and
 * ShowPersonalInfoPanelDesignation to the "dizhu" and "decoration" message modules, along with
 * four event-center handlers, and OnDestroy removes the same set, so the two lists must stay
 * paired. The Send* methods push requests through QMsgService. The replies come back through the
 * two panel handlers, which store the result in a field, set a getUser* flag and raise a UI event.
 * Several methods identify the current game by testing table windows in a fixed order, and the
 * first active window decides which game manager supplies the table id, seat or room. Expression
 * and voice sends share one reset mechanism, with their counters kept in SmilieVoiceLimit objects.
 */
#region

using System.Collections.Generic;
using EvmeTia;
using UniFramework.Event;
using UnityEngine;
using DDZ.UI;
using DDZ.PersonalInfo;

#endregion

namespace DDZ
{
    /// <summary>
    /// 个人信息管理
    /// </summary>
    public class PersonalInfoMgr : Singleton<PersonalInfoMgr>
    {
        /// <summary>
        /// Id of the player whose profile or magic-expression window is being opened.
        /// OpenPersonalInfoWin and OpenSendMagicInfoWin set it, and RefreshData tab 1 requests
        /// glory info for this id rather than for the local user.
        /// </summary>
        public int CheckPersonalId = 0;

        /// <summary>
        /// Latest "userProfile_userInfo" result, replaced whole on each reply. It stays null until
        /// the first reply arrives, which PersonalInfoDataRefresh treats as a failed load outside a
        /// table game. RefreshDesignationWearData writes the worn designation into it.
        /// </summary>
        public UserProfileUserInfo userProfileUserInfoUser;

        public UserProfileGloryInfo userProfileGloryInfo;

        public UserProfileGameRecord userProfileGameRecord;

        /// <summary>
        /// Starts as an empty object so readers have something before the first "designation_list"
        /// reply replaces it.
        /// </summary>
        public DecorationDesignation userProfileDesignation = new DecorationDesignation();

        public CustomAvatarInfo customAvatarInfo;

        public CanUploadInfo canUploadInfo;

        public UserZhanJiInfo userZhanJiInfo;

        public OtherUserZhanJiInfo otherUserZhanJiInfo;

        /// <summary>
        /// Filled through DecorationMgr.SetDecorationInfoDic with the avatar frame and pendant of
        /// each user-info reply that carries them; this class never clears it.
        /// </summary>
        public Dictionary<string, WoreItemData> RealTimeDicWoreDecorationTab = new Dictionary<string, WoreItemData>();

        //桌内数据
        public int tableCheckPlayerSeatId = 0;
        /// <summary>
        /// The seat id just above is the target seat that SendSmilies passes to MagicSmilesMgr.
        /// This position value is kept separately and is not read anywhere in this class.
        /// </summary>
        public int tableCheckPlayerSeatPosition = 0; //客户端手动记录Position ： 0 上家， 1 对家， 2 下家  
        public PlayerInfo tableCheckPlayerInfo;
        public UserProfileUserInfo tableCheckUserInfo;
        public UserProfileGloryInfo tableCheckGloryInfo;

        //通用任意参数
        public int nowModelId;

        /// <summary>
        /// 关注cd倒计时
        /// </summary>
        public int cdSave;

        //10开关
        public bool tenCheck;

        //已获取
        public bool getUserInfo = false;
        /// <summary>
        /// The getUser* flags record which profile replies have arrived. User info, glory, game
        /// record and designation are each set by their reply handler and cleared together by
        /// ResetUserSwitches.
        /// </summary>
        public bool getUserGlory = false;
        public bool getUserRecord = false;

        /// <summary>
        /// Set only by OnDecorationReqBack and, unlike the other four flags, left untouched by
        /// ResetUserSwitches.
        /// </summary>
        public bool getUserDecoration = false; //装扮界面比较特殊，暂时没法走本页入口加载，所以单独加一个

        public bool getUserDesignation = false;

        //是否刷新网络请求得到的数据数据
        bool RefreshLinkToView = false;


        /// <summary>
        /// 桌号ID
        /// </summary>
        public int roomId;

        /// <summary>
        /// TableId
        /// </summary>
        public long tableId;

        //桌内聊天初始化标志位 为0 未初始化
        public int personalInfoInitTag = 0;

        //桌内聊天屏蔽阈值数据初始化
        public int chatBlockLimit = 6;
        /// <summary>
        /// Chat-blocking state. ClearChatBlockData empties both collections but leaves
        /// chatBlockLimit at its current value.
        /// </summary>
        public List<int> chatBlockPlayers = new List<int>();
        public Dictionary<int, int> chatCount = new Dictionary<int, int>();

        /// <summary>
        /// Maps an expression name used by the UI to the item kind id sent with it. Each "_ten"
        /// name has its own kind id, separate from the single version; for example, "flower" is
        /// 13611 and "flower_ten" is 13716. A name missing from this table makes SendSmilies show
        /// the not-open tip instead of sending.
        /// </summary>
        public readonly  Dictionary<string , int>  magicExpressionToKindId =  new Dictionary<string , int>()
        {
            {"flower_ten" , 13716},
            {"bomb_ten" , 13712},
            {"brick_ten" , 13713},
            {"jiezhi_ten" , 13714},
            {"egg_ten" , 13715},
            
            {"flower" , 13611},
            //权宜之计counteract---bomb 
            {"bomb" , 13631},
            {"brick" , 13632},
            {"jiezhi" , 13633},
            {"egg" , 13610},
            
            {"fingerHeart" , 13782},
            {"hammer" , 13783},
            {"Coingun" , 13784},
            {"Pinkpoop" , 13785},
            {"fingerHeart_ten" , 13793},
            {"hammer_ten" , 13794},
            {"Coingun_ten" , 13795},
            {"Pinkpoop_ten" , 13796},

            {"daocha" , 20001},
            {"pingdiguo" , 20002},
            {"zhuoji" , 20003},
            {"poshui" , 20004},
            {"tietiao" , 20005},
            {"tuoxie" , 20006},
            {"facaile" , 20007},
            
            {"zhadanyu" , 20016},
            
            {"huojianyu" , 20017},
            
            {"taiqiu" , 19430},
            {"longju" , 19464},
            {"qingwa" , 19465},
            {"kadingche" , 19466},

        };

        /// <summary>
        /// Reverse lookup that folds the single and ten versions into one base name, so 13611 and
        /// 13716 both give "flower". Whether an id is a ten version is tracked separately, in
        /// kindIdIsTenDic.
        /// </summary>
        public readonly  Dictionary<int,string> kindIdToMagicExpression =  new Dictionary<int,string>()
        {
            {13716 , "flower"},
            {13611 , "flower"},
            {13712 , "bomb"},
            {13631 , "bomb"},
            {13713 , "brick"},
            {13632 , "brick"},
            {13714 , "jiezhi"},
            {13633 , "jiezhi"},
            {13715 , "egg"},
            {13610 , "egg"},
            {13782 , "fingerHeart"},
            {13793 , "fingerHeart"},
            {13783 , "hammer"},
            {13794 , "hammer"},
            {13784 , "Coingun"},
            {13795 , "Coingun"},
            {13785 , "Pinkpoop"},
            {13796 , "Pinkpoop"},
            {20001 , "daocha"},
            {20002  , "pingdiguo"},
            {20003 , "zhuoji"},
            {20004 , "poshui"},
            {20005 , "tietiao"},
            {20006 , "tuoxie"},
            {20007 , "facaile"},
            {20016 , "zhadanyu"},
            {20017 , "huojianyu"},
            {19430 , "taiqiu"},
            {19464 , "longju"},
            {19465 , "qingwa"},
            {19466 , "kadingche"},
         
        };

        /// <summary>
        /// Marks which kind ids are ten versions; only 13712 to 13716 and 13793 to 13796 are true.
        /// CheckKindIdIsTen treats ids absent from this table, such as 19464, as not ten.
        /// </summary>
        public readonly Dictionary<int,bool> kindIdIsTenDic = new Dictionary<int, bool>()
        {
            {13716 , true},
            {13712 , true},
            {13713 , true},
            {13714 , true},
            {13715 , true},
            {13611 , false},
            {13631 , false},
            {13632 , false},
            {13633 , false},
            {13610 , false},
            {13782 , false},
            {13783 , false},
            {13784 , false},
            {13785 , false},
            {13793 , true},
            {13794 , true},
            {13795 , true},
            {13796 , true},
            {20001 , false},
            {20002  , false},
            {20003 , false},
            {20004 , false},
            {20005 , false},
            {20006 , false},
            {20007 , false},
            {20016 , false},
            {20017 , false},
            {19430 , false},
         
        };

        /// <summary>
        /// Separate limiters for expressions and voice. SendSmilies and IsCanSendVoices create them
        /// on first use and add them to smilieVoiceLimits, so ClearSmilieVoiceCD resets both
        /// together.
        /// </summary>
        public SmilieVoiceLimit smilieLimit;
        public SmilieVoiceLimit voiceLimit;
        public List<SmilieVoiceLimit> smilieVoiceLimits;

        #region 表情语音发送限制相关

        /// <summary>
        /// Per-channel state for the send limit. Up to maxCount counted sends pass freely; once
        /// that count is exceeded, the span from firstTime to lastTime, in seconds of
        /// Time.realtimeSinceStartup, is compared with limitTime.
        /// </summary>
        public class SmilieVoiceLimit
        {
            /// <summary>
            /// With these defaults, a window of 5 seconds and 3 free sends, a fourth send within 5
            /// s of the first is refused.
            /// </summary>
            public int limitTime = 5; 
            public int maxCount = 3;
            public int sendCount;
            public float firstTime;
            public float lastTime;
            public bool isDelay;

            /// <summary>
            /// Handle of the 10 second unblock callback that isCanSendSmilieVoice schedules.
            /// </summary>
            public UI.TimeEvent timerEvent;
        }

        #endregion


        /// <summary>
        /// Subscribes both network handlers and the four event handlers. OnDestroy must undo
        /// exactly these registrations.
        /// </summary>
        protected override void Init()
        {
            RegisterMsg();
            RegisterEvent();
        }

        //定义统一的OnDestroy方法
        public void OnDestroy()
        {
            // Unsubscribes with the same keys and delegates used in RegisterMsg and RegisterEvent.
            // A handler left registered would keep being called after teardown.
            UnRegisterMsg();
            UnRegisterEvent();
        }


        //网络
        void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ShowPersonalInfoPanel);
            QMsgService.Instance.UnregisterMsg("decoration", ShowPersonalInfoPanelDesignation);
        }

        void RegisterMsg()
        {
            // Every "dizhu" reply goes to ShowPersonalInfoPanel and every "decoration" reply goes
            // to ShowPersonalInfoPanelDesignation; each of these then switches on the action name.
            QMsgService.Instance.RegisterMsg("dizhu", ShowPersonalInfoPanel);
            QMsgService.Instance.RegisterMsg("decoration", ShowPersonalInfoPanelDesignation);
        }


        public void RegisterEvent()
        {
            // UI_PERSONAL_INFO_REFRESH_SEND carries a tab number into RefreshData. Events 2109 and
            // 3901 both make the client re-request its own user info.
            EventCenter.Instance.Register(UIEventType.UI_PERSONAL_INFO_REFRESH_SEND, RefreshData);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_WINDOW_MAGIC_SMILE_RECORD, TimeDown);
            EventCenter.Instance.Register(2109, OnGameFinish);
            EventCenter.Instance.Register(3901, OnUserExchangeDesignation);
        }

        public void UnRegisterEvent()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_PERSONAL_INFO_REFRESH_SEND, RefreshData);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_WINDOW_MAGIC_SMILE_RECORD, TimeDown);
            EventCenter.Instance.Unregister(2109, OnGameFinish);
            EventCenter.Instance.Unregister(3901, OnUserExchangeDesignation);
        }

        void TimeDown()
        {

            // Restarts the follow countdown only while time remains. Removing timer 50007 first
            // means a repeated trigger replaces the running countdown instead of adding a second
            // one that also decrements cdSave.
            if (cdSave > 0)
            {
                EventCenter.Instance.RemoveTimerEvent(50007);
                EventCenter.Instance.SendTimerHandlerEvent(50007, () => { cdSave--; }, 1, cdSave);
            }
        }


        /// <summary>
        /// 个人信息用户装扮
        /// </summary>
        /// <param name="netpackage"></param>
        public void ShowPersonalInfoPanelDesignation(TMsgBody netpackage)
        {
            // Replies without a decoded body are ignored, so no field, flag or event changes for
            // them.
            if (netpackage.registerObj == null)
            {
                return;
            }

            string action = netpackage.ActionName;
            switch (action)
            {
                // Designation replies are applied only outside a table game. Inside one, the reply
                // is dropped and getUserDesignation keeps its previous value.
                case "designation_list":
                    if (!MonoSingleton<TableManager>.Instance.IsInTableGame())
                    {
                        getUserDesignation = true;

                        userProfileDesignation = ((DecorationDesignationPackage) (netpackage.registerObj)).result;

                        // The tab 4 refresh event fires only after RefreshData has run at least
                        // once. Only RefreshData assigns RefreshLinkToView, and it only ever sets
                        // it to true.
                        if (RefreshLinkToView)
                        {
                            //发送刷新装扮数据
                            EventCenter.Instance.SendEvent(UIEventType.UI_PERSONAL_INFO_REFRESH_REQ, 4);
                        }

                        // Runs after the refresh event, so the stored user info gets the worn
                        // designation copied in and UI_REFRESHDESIGNATION follows.
                        RefreshDesignationWearData();
                    }

                    break;
            }
        }

        /// <summary>
        /// Copies the worn designation into the stored user info. It writes through
        /// userProfileUserInfoUser without a null check, so the user-info reply must have arrived
        /// first. The loop does not stop at the first match, so if several items have isWore == 1,
        /// the last one's fields win. If none is worn, a blank Designation replaces the previous
        /// one.
        /// </summary>
        private void RefreshDesignationWearData()
        {
            var wearDesignation = new Designation();

            foreach (DesignationItem item in userProfileDesignation.designationList.items)
            {
                if (item.isWore == 1)
                {
                    wearDesignation.id = item.id;
                    wearDesignation.kindId = item.kindId;
                    wearDesignation.displayName = item.displayName;
                    wearDesignation.units = item.units;
                    wearDesignation.desc = item.desc;
                    // The picture is copied only when decorationTabId is a defined DecorationType
                    // value; otherwise pic stays unset on the new object. Tab 3 takes pic_yuan,
                    // and every other defined tab takes pic.
                    if (System.Enum.IsDefined(typeof(DecorationType), item.decorationTabId))
                    {
                        if (item.decorationTabId == 3)
                        {
                            wearDesignation.pic = item.pic_yuan;
                        }
                        else
                        {
                            wearDesignation.pic = item.pic;
                        }
                    }

                    wearDesignation.expires = item.expires;
                    wearDesignation.dynamicType = item.dynamicType;
                }
            }

            userProfileUserInfoUser.user_info.designation = wearDesignation;

            // Raised even when nothing is worn, so listeners see the blank designation as well.
            EventCenter.Instance.SendEvent(UIEventType.UI_REFRESHDESIGNATION);
        }

        /// <summary>
        /// 个人信息玩家信息
        /// </summary>
        /// <param name="netpackage"></param>
        public void ShowPersonalInfoPanel(TMsgBody netpackage)
        {
            // Every "dizhu" profile reply passes through here. A null registerObj is ignored;
            // otherwise the action name chooses which package type the body is cast to, which
            // field it replaces and which UI event is raised. Actions not listed fall through with
            // no effect.
            if (netpackage.registerObj == null)
            {
                return;
            }

            string action = netpackage.ActionName;
            switch (action)
            {
                case "userProfile_userInfo":
                    // The whole previous user info is replaced. getUserInfo is marked before the
                    // display step below, which reads this field.
                    userProfileUserInfoUser = ((UserProfileUserInfoPackage) (netpackage.registerObj)).result;

                    //先很不优雅处理下
                    if (userProfileUserInfoUser.user_info.avatarFrame != null)
                    {
                        // Frame and pendant are recorded only when the reply carries them, merging
                        // them into RealTimeDicWoreDecorationTab.
                        DecorationMgr.Instance.SetDecorationInfoDic(userProfileUserInfoUser.user_info.avatarFrame,
                            RealTimeDicWoreDecorationTab);
                    }

                    if (userProfileUserInfoUser.user_info.avatarPendant != null)
                    {
                        DecorationMgr.Instance.SetDecorationInfoDic(userProfileUserInfoUser.user_info.avatarPendant,
                            RealTimeDicWoreDecorationTab);
                    }

                    getUserInfo = true;

                    //打牌界面 和 大厅界面个人信息展示差异化调用
                    ShowUiPersonalInfoView();

                    break;
                case "userProfile_gloryInfo":
                    userProfileGloryInfo = ((UserProfileGloryInfoPackage) (netpackage.registerObj)).result;

                    getUserGlory = true;

                    // The tab 1 refresh event. Like tabs 2 and 4, it fires only once RefreshData
                    // has set RefreshLinkToView.
                    if (RefreshLinkToView)
                    {
                        //发送刷新数据事件
                        EventCenter.Instance.SendEvent(UIEventType.UI_PERSONAL_INFO_REFRESH_REQ, 1);
                    }

                    break;
                case "userProfile_gameRecord":
                    userProfileGameRecord = ((UserProfileGameRecordPackage) (netpackage.registerObj)).result;

                    getUserRecord = true;

                    // If no refresh is pending, the record reply is reported through
                    // UI_GUIDE_RECORD_UPDATE instead of the profile refresh event.
                    if (RefreshLinkToView)
                    {
                        //个人信息发送事件
                        EventCenter.Instance.SendEvent(UIEventType.UI_PERSONAL_INFO_REFRESH_REQ, 2);
                    }
                    else
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_GUIDE_RECORD_UPDATE);
                    }

                    break;
                case "userProfile_changeSex":
                    UserProfileSexInfo sexPackage =
                        ((UserProfileSexPackage) (netpackage.registerObj)).result;
                    // A null sex result leaves UserData unchanged and raises no event.
                    if (sexPackage != null)
                    {
                        UserData.Instance.sex = sexPackage.sex;
                        EventCenter.Instance.SendEvent(UIEventType.UI_PERSONAL_INFO_REFRESH_SEX);
                    }

                    break;
                case "get_custom_avatars":
                    // The custom avatar list is only stored; no event is raised for this action.
                    customAvatarInfo = ((AvatarInfoPackage) (netpackage.registerObj)).result;
                    break;
                case "use_custom_avatar":
                    // For use_custom_avatar, only the event is acted on; the cast result is not
                    // stored in any field.
                    UseCustomAvatarInfo avatarResult = ((UseAvatarPackage) (netpackage.registerObj)).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_PERSONAL_INFO_USEAVATAR);
                    break;
                case "can_upload_avatar":
                    canUploadInfo = ((UseAvatarCanUploadPackage) (netpackage.registerObj)).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_PERSONAL_INFO_CANUPLOAD);
                    break;
                case "game_history_tabs":
                    // The summary tabs and the per-play-mode history go to separate fields and
                    // raise separate UI events.
                    userZhanJiInfo = ((UserZhanJiPackage) (netpackage.registerObj)).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_PERSONAL_INFO_ZHANJI_UPDATE);

                    break;
                case "game_history_playmode":
                    otherUserZhanJiInfo = ((UserZhanJiSinglePackage) (netpackage.registerObj)).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_PERSONAL_INFO_ZHANJI_UPDATE_OTHER);
                    break;
            }
        }

        /// <summary>
        /// Marks decoration data as loaded and raises the tab 3 refresh event. Unlike tabs 1, 2 and
        /// 4, it does not check RefreshLinkToView.
        /// </summary>
        public void OnDecorationReqBack()
        {
            getUserDecoration = true;

            //个人信息发送事件
            EventCenter.Instance.SendEvent(UIEventType.UI_PERSONAL_INFO_REFRESH_REQ, 3);
        }

        /// <summary>
        /// 统一界面判断，进入个人信息界面
        /// </summary>
        public void ShowUiPersonalInfoView()
        {
            // In a table game, no window opens here. If the decoration list is not loaded yet, it
            // is fetched tagged WithOpenPersonalInfoWin; if it is already loaded, this call does
            // nothing. Outside a table game, control goes to PersonalInfoDataRefresh.
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                if (DecorationMgr.Instance.decorationList == null)
                {
                    DecorationMgr.Instance.withAction = DecorationGetListWithAction.WithOpenPersonalInfoWin;
                    DecorationMgr.Instance.GetDecorationList();
                }
            }
            else
            {
                //判断棋牌室大厅个人信息是否在打开状态中，在的话刷新数据，不再打开个人信息界面
                PersonalInfoDataRefresh();
            }
        }

        public void PersonalInfoDataRefresh()
        {
            // Missing user info counts as a failed load only outside a table game. Inside one,
            // UI_DATA_GET_PERSONAL is sent even when userProfileUserInfoUser is null.
            if (userProfileUserInfoUser == null && !MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                MonoSingleton<DDZ.UI.UILoadingView>.Instance.CloseLoading();
                // Both callbacks passed to the tip run the same close logic: the lobby profile
                // window is closed if it is active, otherwise the in-game one is. If neither
                // window is open, nothing closes.
                MonoSingleton<DDZ.UI.UINoticeTip>.Instance.ShowOneButtonTip("提示",
                    "加载失败，请稍后再试！", "确定", () =>
                    {
                        if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance
                            .GetWindowActive<DDZ.UI.UIPersonalInfoView>())
                        {
                            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance
                                .CloseWindow<DDZ.UI.UIPersonalInfoView>();
                        }
                        else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance
                            .GetWindowActive<DDZ.UI.UIPersonalInfoInGameView>())
                        {
                            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance
                                .CloseWindow<DDZ.UI.UIPersonalInfoInGameView>();
                        }
                    }, () =>
                    {
                        if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance
                            .GetWindowActive<DDZ.UI.UIPersonalInfoView>())
                        {
                            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance
                                .CloseWindow<DDZ.UI.UIPersonalInfoView>();
                        }
                        else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance
                            .GetWindowActive<DDZ.UI.UIPersonalInfoInGameView>())
                        {
                            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance
                                .CloseWindow<DDZ.UI.UIPersonalInfoInGameView>();
                        }
                    }, true);
                return;
            }

            // Reached when user info is present, or whenever a table game is running.
            EventCenter.Instance.SendEvent(UIEventType.UI_DATA_GET_PERSONAL);
        }

        //打开用户信息界面
        public void OpenPersonalInfoWin(int searchId)
        {
            // Stored first, so it holds the target id whether or not a window is opened below.
            CheckPersonalId = searchId;

            //检测用户信息预存，避免重复打开用户信息界面
            if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UILobbyView>())
            {
                if (!MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UIPersonalInfoView>())
                {
                    BagMgr.Instance.SendItemListWithTabsReqMsg();
                    MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.OpenWindow<DDZ.UI.UIPersonalInfoView>();
                }
            }
            else
            {
                if (!MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UIPersonalInfoInGameView>())
                {
                    MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.OpenWindow<DDZ.UI.UIPersonalInfoInGameView>();
                }
            }
        }

        //打开发送魔法表情界面
        public void OpenSendMagicInfoWin(int searchId)
        {
            CheckPersonalId = searchId;

            // Tapping one's own seat opens the in-game profile, and any other seat opens the
            // magic-expression sender. Both paths log the same analytics event name, told apart by
            // the "photo" or "photo_other" tag.
            if (searchId == UserData.Instance.userId)
            {
                var dic = new string[] { "card1", "photo" };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "seeourtongban_btn", dic);
                MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.OpenWindow<DDZ.UI.UIPersonalInfoInGameView>();
            }
            else
            {
                var otherDic = new string[] { "card1", "photo_other" };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "seeourtongban_btn", otherDic);
                MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.OpenWindow<DDZ.UI.DDZSendMagicView>();
            }
        }

        /// <summary>
        /// Returns the seat info of the first active table window, in the order below, or null when
        /// none is active. Run, GoFast and GoFastChip tables expose it as pdkShowSeatInfo; the
        /// others expose showSeatInfo.
        /// </summary>
        public DDZ.Table.TableSeat GetUserSeatInfo()
        {
            DDZ.Table.TableSeat ret = null;

            if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableRun>())
            {
                ret = PaodekuaiManager.Instance.pdkShowSeatInfo;
            }
            else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableJD>())
            {
                ret = JingdianManager.Instance.showSeatInfo;
            }
            else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableWuWangZha>())
            {
                ret = WuWangZhaManager.Instance.showSeatInfo;
            }
            else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableJD_DoubleLandlord>())
            {
                ret = DLJingdianManager.Instance.showSeatInfo;
            }
            else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UIFriendTableJD>())
            {
                ret = FriendJingdianManager.Instance.showSeatInfo;
            }
            else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableTDLZ>())
            {
                ret = TiandilaiziManager.Instance.showSeatInfo;
            }
            else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableErdou>())
            {
                ret = ErDouManager.Instance.showSeatInfo;
            }
            else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableNormal4>())
            {
                ret = Normal4Manager.Instance.showSeatInfo;
            }
            else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableMatchJD>())
            {
                ret = MatchTableManager.Instance.showSeatInfo;
            }
            else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableXL>())
            {
                ret = DDZ.UI.XLManager.Instance.showSeatInfo;
            }
            else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableBigBang>())
            {
                ret = DDZBigBangManager.Instance.showSeatInfo;
            }
            else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableGDY>())
            {
                ret = GDYManager.Instance.showSeatInfo;
            }
            else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableTALVARIO>()) //三家跑
            {
                ret = TALVARIOManager.Instance.showSeatInfo;
            }
            else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableGDY_XL>())
            {
                ret = GDYManager_XL.Instance.showSeatInfo;
            }
            else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableGuanEgg>())
            {
                ret = DDZGuanEggManager.Instance.showSeatInfo;
            }
            else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableSuperGuanEgg>())
            {
                ret = DDZSuperGuanEggManager.Instance.showSeatInfo;
            }
            else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableJD_FansMatch>())
            {
                ret = FansMatchJDManager.Instance.showSeatInfo;
            }

            else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableGoFast>())
            {
                ret = GoFastManager.Instance.pdkShowSeatInfo;
            }
            else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableGoFastChip>())
            {
                ret = GoFastChipManager.Instance.pdkShowSeatInfo;
            }
            else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableJD_FansMatch310>())
            {
                ret = FansMatchJDManager310.Instance.showSeatInfo;
            }
            else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableDarkCard>())
            {
                ret = DarkCardManager.Instance.showSeatInfo;
            }
            else if (MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<DDZ.UI.UITableLongWangDou>())
            {
                ret = LWDManager.Instance.showSeatInfo;
            }

            return ret;
        }

        /// <summary>
        /// Clears four profile flags so the next replies set them again. getUserDecoration is not
        /// included.
        /// </summary>
        public void ResetUserSwitches()
        {
            getUserInfo = false;
            getUserGlory = false;
            getUserRecord = false;
            getUserDesignation = false;
        }

        /// <summary>
        /// Asks for checkId's user info in the "dizhu" module. The reply arrives as
        /// "userProfile_userInfo" in ShowPersonalInfoPanel.
        /// </summary>
        public void SendReqUserInfo(int checkId)
        {
            var package = QMessageTools.GetBaseSendPackage<DizhuUserProfileActionVo>("dizhu","userProfile_userInfo");

            (package.@params as DizhuUserProfileActionVo).tableUserId = checkId;

            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Asks for checkId's glory info. The reply is stored in userProfileGloryInfo and may raise
        /// the tab 1 refresh event.
        /// </summary>
        public void SendReqGloryInfo(int checkId)
        {
            var package = QMessageTools.GetBaseSendPackage<DizhuUserProfileActionVo>("dizhu","userProfile_gloryInfo");
           (package.@params as DizhuUserProfileActionVo).tableUserId = checkId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Requests the game record with no user id, which is how RefreshData tab 2 asks for the
        /// local user's record.
        /// </summary>
        public void SendReqGameRecord()
        {
            var package = QMessageTools.GetBaseSendPackage("dizhu","userProfile_gameRecord");
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Decoration data goes through DecorationMgr instead of QMsgService, tagged
        /// WithOpenPersonalInHall.
        /// </summary>
        public void SendReqDecorationInfo()
        {
            DecorationMgr.Instance.withAction = DecorationGetListWithAction.WithOpenPersonalInHall;
            DecorationMgr.Instance.GetDecorationList();
        }

        /// <summary>
        /// Uses the same action as SendReqGameRecord but adds targetUserId. The reply comes back
        /// through the same handler case and overwrites userProfileGameRecord.
        /// </summary>
        public void SendReqOtherGameRecord(int checkId)
        {
            var package = QMessageTools.GetBaseSendPackage<DizhuTargetUserIdActionVo>("dizhu","userProfile_gameRecord");
            (package.@params as DizhuTargetUserIdActionVo).targetUserId = checkId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// The switch value is sent unchanged, and ShowPersonalInfoPanel has no case for the
        /// userProfile_gameRecordSwitch reply.
        /// </summary>
        public void SendReqGameRecordSwitch(int switchId)
        {
            var package = QMessageTools.GetBaseSendPackage<DizhuSwitchActionVo>("dizhu","userProfile_gameRecordSwitch");
            (package.@params as DizhuSwitchActionVo).@switch = switchId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 获取自定义头像资料
        /// </summary>
        public void SendReqGetCustomAvatar()
        {
            var package = QMessageTools.GetBaseSendPackage("dizhu", "get_custom_avatars");
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// 使用自定义头像
        /// </summary>
        public void SendReqUseCustomAvatar(int wearIndex)
        {
            // The reply, "use_custom_avatar", raises UI_PERSONAL_INFO_USEAVATAR.
            var package = QMessageTools.GetBaseSendPackage<UseCustomAvatarActionVo>("dizhu", "use_custom_avatar");
            (package.@params as UseCustomAvatarActionVo).wearIndex = wearIndex;
            QMsgService.Instance.SendMsg(package);
        }
        /// <summary>
        /// 得到战绩数据
        /// </summary>
        public void SendZhanJi()
        {
            // The reply, "game_history_tabs", fills userZhanJiInfo.
            var package = QMessageTools.GetBaseSendPackage("dizhu", "game_history_tabs");
            QMsgService.Instance.SendMsg(package);
        }
        /// <summary>
        /// 得到具体类型的战绩记录
        /// </summary>
        public void SendZhanJi_Other(int userId)
        {
            var package = QMessageTools.GetBaseSendPackage<OtherZhanjiVo>("dizhu", "game_history_playmode");
            var param =(package.@params as OtherZhanjiVo);
            
            // tableId comes from GetCurTableId, which is 0 outside a table window. GoFast and
            // GoFastChip tables carry their own room id in tableInfo; every other case uses
            // RoomMgr's current room.
            param.tableId = GetCurTableId();
            if (DDZUIMgr.Instance.GetWindowActive<UITableGoFast>())
            {
                param.roomId = GoFastManager.Instance.tableInfo.roomId;
            } else if (DDZUIMgr.Instance.GetWindowActive<UITableGoFastChip>())
            {
                param.roomId = GoFastChipManager.Instance.tableInfo.roomId;
            } else
            {
                param.roomId = RoomMgr.Instance.curRoomId;    
            }
            param.targetUserId = userId;
            QMsgService.Instance.SendMsg(package);
            
        }
        
        /// <summary>
        /// Entry point for a tab refresh: 1 requests glory for CheckPersonalId, 2 the local user's
        /// game record, 3 the decoration list, and 4 the local user's designation. Setting
        /// RefreshLinkToView first makes the replies raise UI_PERSONAL_INFO_REFRESH_REQ with the
        /// same tab number. Any other tab value only sets the flag.
        /// </summary>
        void RefreshData(int tab)
        {
            RefreshLinkToView = true;
            //切换玩家已获取的数据
            switch (tab)
            {
                case 1:
                    SendReqGloryInfo(CheckPersonalId);
                    break;
                case 2:
                    SendReqGameRecord();
                    break;
                case 3:
                    SendReqDecorationInfo();
                    break;
                case 4:
                    SendReqDesignation(UserData.Instance.userId);
                    break;
            }
        }


        /// <summary>
        /// The reply goes through the normal user-info path, including ShowUiPersonalInfoView.
        /// </summary>
        void OnGameFinish()
        {
            //给自己发送下请求刷新一下
            SendReqUserInfo(UserData.Instance.userId);
        }

        void OnUserExchangeDesignation()
        {
            //给自己发送下请求刷新一下
            SendReqUserInfo(UserData.Instance.userId);
        }

        /// <summary>
        /// otherId selects whose designations come back. The reply is applied only outside a table
        /// game.
        /// </summary>
        public void SendReqDesignation(int otherId)
        {
            var package =
                QMessageTools.GetBaseSendPackage<GetUserDesignation>("decoration", "designation_list");
            (package.@params as GetUserDesignation).otherUserId = otherId;
            QMsgService.Instance.SendMsg(package);
        }


        /// <summary>
        /// Decides whether a send already counted by the caller may go ahead; callers increment
        /// sendCount and set the times first, so the count includes the current send. With the
        /// defaults, sends at 0, 1 and 2 s pass with counts 1 to 3. A fourth at 3 s gives 3 - 0
        /// &lt; 5 and is blocked for 10 s. A fourth at 6 s instead gives 6 - 0 &gt;= 5, so all
        /// counters reset and the send passes.
        /// </summary>
        public bool isCanSendSmilieVoice(SmilieVoiceLimit limit)
        {
            if (limit.sendCount <= limit.maxCount)
            {
                return true;
            }
            else
            {
                // While a block is active, every send is refused, and sendCount keeps rising until
                // the 10 s callback resets it.
                if (limit.isDelay)
                {
                    GameCommon.ShowTips("表情发送过于频繁，请稍后再试");
                    return false;
                }
                else
                {
                    if (limit.lastTime - limit.firstTime < limit.limitTime)
                    {
                        GameCommon.ShowTips("表情发送过于频繁，请稍后再试");
                        //10s 之后清零标识
                        if (!limit.isDelay)
                        {
                            // The callback lifts the block and resets the counters of every
                            // limiter, not only this one, because ClearSmilieVoiceCD walks the
                            // whole list.
                            limit.timerEvent = UI.Timer.DelayCallBack(10f, (args) =>
                            {
                                limit.isDelay = false;
                                ClearSmilieVoiceCD(false);
                            });
                        }

                        limit.isDelay = true;
                        return false;
                    }
                    else
                    {
                        // The burst is older than limitTime, so counting restarts. The reset also
                        // zeroes this limiter, so the send being allowed is not counted in the new
                        // window.
                        ClearSmilieVoiceCD(false);
                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// Resets counts and times on every registered limiter; with isReStartGame true, the
        /// default, it also lifts any active block. Before the first expression or voice send has
        /// created the list, it does nothing.
        /// </summary>
        public void ClearSmilieVoiceCD(bool isReStartGame =true)
        {
            if (smilieVoiceLimits==null)
            {
                return;
            }

            if (isReStartGame)
            {
                for (int i = 0; i < smilieVoiceLimits.Count; i++)
                {
                    smilieVoiceLimits[i].isDelay = false;
                }
            }
            for (int i = 0; i < smilieVoiceLimits.Count; i++)
            {
                smilieVoiceLimits[i].sendCount = 0;
                smilieVoiceLimits[i].firstTime = 0;
                smilieVoiceLimits[i].lastTime = 0;
            }
        }

        /// <summary>
        /// Counts one voice attempt and returns whether it may be sent. The limiter is created
        /// lazily and added to the shared list, so ClearSmilieVoiceCD reaches it only after the
        /// first call.
        /// </summary>
        public bool IsCanSendVoices()
        {
            if (smilieVoiceLimits == null)
            {
                smilieVoiceLimits = new List<SmilieVoiceLimit>();
            }

            if (voiceLimit == null)
            {
                voiceLimit = new SmilieVoiceLimit();
                smilieVoiceLimits.Add(voiceLimit);
            }

            voiceLimit.sendCount++;
            
            // firstTime is captured on the first counted send after each reset, marking the start
            // of the window that isCanSendSmilieVoice measures.
            if (voiceLimit.sendCount == 1)
            {
                voiceLimit.firstTime = Time.realtimeSinceStartup;
            }

            voiceLimit.lastTime = Time.realtimeSinceStartup;

            if (!isCanSendSmilieVoice(voiceLimit))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates and sends one magic expression to the player at tableCheckPlayerSeatId. The
        /// attempt is counted before the name or cost is checked, so sends refused for an unknown
        /// name or missing funds still use up the allowance.
        /// </summary>
        public void SendSmilies(string type, int cost, int times)
        {
            if (smilieVoiceLimits == null)
            {
                smilieVoiceLimits = new List<SmilieVoiceLimit>();
            }

            if (smilieLimit == null)
            {
                smilieLimit = new SmilieVoiceLimit();
                smilieVoiceLimits.Add(smilieLimit);
            }

            smilieLimit.sendCount++;
            
            if (smilieLimit.sendCount == 1)
            {
                smilieLimit.firstTime = Time.realtimeSinceStartup;
            }

            smilieLimit.lastTime = Time.realtimeSinceStartup;

            if (!isCanSendSmilieVoice(smilieLimit))
            {
                return;
            }

            var seatId = tableCheckPlayerSeatId;
            var smilesType = type;

            // Unknown expression names fall through to the not-open tip at the end.
            if (magicExpressionToKindId.ContainsKey(smilesType))
            {
                var kindId = magicExpressionToKindId[smilesType];
                // Cost is compared with UserData glory only when the user does not hold the
                // expression in magicExpressionForUser; a held expression is sent even if its cost
                // exceeds glory. Example: cost 10 with glory 5 is refused unless kindId is in that
                // dictionary.
                if (cost > UserData.Instance.glory && !DecorationMgr.Instance.magicExpressionForUser.ContainsKey(kindId))
                {
                    GameCommon.ShowTips($"星豆不足 {cost} 个");
                    return;
                }
                //改为传 vo
                if (DDZUIMgr.Instance.GetWindowActive<UITableRun>())
                {
                    // The first active table window in this chain picks the manager that supplies
                    // tableId and mySeatId. If none is active, nothing is sent and no tip is
                    // shown. The last argument is 0 for Run, JD and WuWangZha, the table's roomId
                    // for GoFast, GoFastChip, DarkCard and LongWangDou, and omitted for the
                    // others.
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        PaodekuaiManager.Instance.tableInfo.tableId, PaodekuaiManager.Instance.mySeatId, 0);
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableJD>())
                {
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        JingdianManager.Instance.tableInfo.tableId, JingdianManager.Instance.mySeatId, 0);
                    QDebug.Log("[magic smiles] MagicSmilesMgr.Instance.SendMsg_Smilies");
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>())
                {
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        WuWangZhaManager.Instance.tableInfo.tableId, WuWangZhaManager.Instance.mySeatId, 0);
                    QDebug.Log("[magic smiles] MagicSmilesMgr.Instance.SendMsg_Smilies");
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_DoubleLandlord>())
                {
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        DLJingdianManager.Instance.tableInfo.tableId,
                        DLJingdianManager.Instance.mySeatId);
                    QDebug.Log("[magic smiles] MagicSmilesMgr.Instance.SendMsg_Smilies");
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UIFriendTableJD>())
                {
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        FriendJingdianManager.Instance.tableInfo.tableId,
                        FriendJingdianManager.Instance.mySeatId);
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>())
                {
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        TiandilaiziManager.Instance.tableInfo.tableId, TiandilaiziManager.Instance.mySeatId);
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableErdou>())
                {
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        ErDouManager.Instance.tableInfo.tableId, ErDouManager.Instance.mySeatId);
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableNormal4>())
                {
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        Normal4Manager.Instance.tableInfo.tableId, Normal4Manager.Instance.mySeatId);
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>())
                {
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        MatchTableManager.Instance.tableInfo.tableId, MatchTableManager.Instance.mySeatId);
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableXL>())
                {
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        XLManager.Instance.tableInfo.tableId, XLManager.Instance.mySeatId);
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableBigBang>())
                {
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        DDZBigBangManager.Instance.tableInfo.tableId, DDZBigBangManager.Instance.mySeatId);
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY>())
                {
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        GDYManager.Instance.tableInfo.tableId, GDYManager.Instance.mySeatId);
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>())
                {
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        TALVARIOManager.Instance.tableInfo.tableId, TALVARIOManager.Instance.mySeatId);
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>())
                {
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        GDYManager_XL.Instance.tableInfo.tableId, GDYManager_XL.Instance.mySeatId);
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>())
                {
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        DDZGuanEggManager.Instance.tableInfo.tableId, DDZGuanEggManager.Instance.mySeatId);
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableSuperGuanEgg>())
                {
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        DDZSuperGuanEggManager.Instance.tableInfo.tableId,
                        DDZSuperGuanEggManager.Instance.mySeatId);
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch>())
                {
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        FansMatchJDManager.Instance.tableInfo.tableId, FansMatchJDManager.Instance.mySeatId);
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch310>())
                {
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        FansMatchJDManager310.Instance.tableInfo.tableId, FansMatchJDManager310.Instance.mySeatId);
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableGoFast>())
                {
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        GoFastManager.Instance.tableInfo.tableId, GoFastManager.Instance.mySeatId,GoFastManager.Instance.tableInfo.roomId);
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableGoFastChip>())
                {
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        GoFastChipManager.Instance.tableInfo.tableId, GoFastChipManager.Instance.mySeatId,GoFastChipManager.Instance.tableInfo.roomId);
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>())
                {
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        DarkCardManager.Instance.tableInfo.tableId, DarkCardManager.Instance.mySeatId,DarkCardManager.Instance.tableInfo.roomId);
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableLongWangDou>())
                {
                    MagicSmilesMgr.Instance.SendMsg_Smilies(type, seatId, times, kindId, cost,
                        LWDManager.Instance.tableInfo.tableId, LWDManager.Instance.mySeatId,LWDManager.Instance.tableInfo.roomId);
                }
            }
            else
            {
                GameCommon.ShowTips("此商品暂未开放");
            }
        }

        /// <summary>
        /// True only for ids present in kindIdIsTenDic with the value true. An unknown id yields
        /// false rather than throwing.
        /// </summary>
        public bool CheckKindIdIsTen(int kindId)
        {
            if (kindIdIsTenDic.ContainsKey(kindId) && kindIdIsTenDic[kindId])
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 对tableId做数据处理，此id并非是对局数据的id，而是区分发送魔法表情是用哪个桌子
        /// </summary>
        /// <returns></returns>
        public long GetCurTableId()
        {
            // Tests table windows in an order that differs from GetUserSeatInfo and SendSmilies,
            // which matters only if more than one table window is active. It returns 0 when none
            // is active, and SendZhanJi_Other sends that 0 unchanged.
            if (DDZUIMgr.Instance.GetWindowActive<UITableRun>())
            {
                return PaodekuaiManager.Instance.tableInfo.tableId;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD>())
            {
                return JingdianManager.Instance.tableInfo.tableId;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>())
            {
                return WuWangZhaManager.Instance.tableInfo.tableId;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_DoubleLandlord>()) 
            {
                return DLJingdianManager.Instance.tableInfo.tableId;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UIFriendTableJD>())
            {
                return FriendJingdianManager.Instance.tableInfo.tableId;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>())
            {
                return TiandilaiziManager.Instance.tableInfo.tableId;

            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableErdou>())
            {
                return ErDouManager.Instance.tableInfo.tableId;

            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableNormal4>())
            {
                return Normal4Manager.Instance.tableInfo.tableId;

            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>())
            {
                return MatchTableManager.Instance.tableInfo.tableId;

            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableXL>())
            {
                return XLManager.Instance.tableInfo.tableId;

            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableBigBang>())
            {
                return DDZBigBangManager.Instance.tableInfo.tableId;

            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>())
            {
                return DDZGuanEggManager.Instance.tableInfo.tableId;

            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableSuperGuanEgg>())
            {
                return DDZSuperGuanEggManager.Instance.tableInfo.tableId;

            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY>())
            {
                return GDYManager.Instance.tableInfo.tableId;

            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>())
            {
                return TALVARIOManager.Instance.tableInfo.tableId;

            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>())
            {
                return GDYManager_XL.Instance.tableInfo.tableId;
            }else if (DDZUIMgr.Instance.GetWindowActive<UITableGoFast>())
            {
                return GoFastManager.Instance.tableInfo.tableId;
            }  else if (DDZUIMgr.Instance.GetWindowActive<UITableGoFastChip>())
            {
                return GoFastChipManager.Instance.tableInfo.tableId;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch>())
            {
                return FansMatchJDManager.Instance.tableInfo.tableId;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch310>())
            {
                return FansMatchJDManager310.Instance.tableInfo.tableId;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>())
            {
                return DarkCardManager.Instance.tableInfo.tableId;
            }
            else if(DDZUIMgr.Instance.GetWindowActive<UITableLongWangDou>())
            {
                return LWDManager.Instance.tableInfo.tableId;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Empties the blocked players and the per-player chat counts; chatBlockLimit and
        /// personalInfoInitTag keep their values.
        /// </summary>
        public void ClearChatBlockData()
        {
            chatBlockPlayers.Clear();
            chatCount.Clear();
        }
    }
}
