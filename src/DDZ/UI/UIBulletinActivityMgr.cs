/*
 * Runs the activity and bulletin window's network layer as one shared manager. It builds requests
 * for activity lists, activity details and reward claims. It registers reply handlers on
 * QMsgService and turns each reply into stored state, EventCenter events, tips or reward popups.
 * Opening the window takes two steps: OpenWindow sends the list request, and the "act_wx_activity"
 * reply fills the actId/typeId maps, recomputes the red-point count and opens the view unless
 * forceClose is set. Several later requests read their actId from TypeIdToActId, so that list
 * reply must arrive first. The flags forceClose, isCanClickTab and the no-request table are state
 * shared across these calls.
 */
using System;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using Newtonsoft.Json;
using QFramework;
using UnityEngine;
using UnityEngine.Networking;

namespace DDZ.UI
{
    /// <summary>
    /// Init is overridden from the Singleton base. It creates four of the collections and registers
    /// the activity names, the message handlers and the no-request flags.
    /// </summary>
    public class UIBulletinActivityMgr : Singleton<UIBulletinActivityMgr>
    {
    #region 常量定义 ——action名称

        private const string AN_LIST = "list";

        /// <summary>
        /// Each action name is passed as the second argument to QMessageTools.GetBaseSendPackage
        /// and is matched against the reply's ActionName in one of the handler switches. A sent
        /// string and its case label must therefore stay identical.
        /// </summary>
        public const string AN_GET_PROCLAIM_INFO = "getProclaimInfo";
        public const string AN_GET_ACTIVITY_INFO = "getActivityInfo";

        public const string AN_GET_ACTIVITY_SEASON_CHARGE_BOX_INFO = "seasonChargeBox_info";
        public const string AN_GET_ACTIVITY_VIDEO_REWARD_INFO = "videoReward_info";
        public const string AN_GET_ACTIVITY_BUYU_REWAEDS_INFO = "newfish_login_info";
        /// <summary>
        /// The two login activities' reward-get actions are sent with a rewardId, an isHigh flag
        /// and an actId that all come from the caller, not from TypeIdToActId.
        /// </summary>
        public const string AN_GET_ACTIVITY_BUYU_REWAEDS_GET = "newfish_login_reward";
        public const string AN_GET_ACTIVITY_MAJIANG_REWAEDS_INFO = "newmj_login_info";
        public const string AN_GET_ACTIVITY_MAJIANG_REWAEDS_GET = "newmj_login_reward";
        public const string AN_GET_ACTIVITY_VIDEO_REWARD_SELECT = "videoReward_selectReward";
        public const string AN_GET_ACTIVITY_VIDEO_REWARD_GET = "videoReward_getReward";
        /// <summary>
        /// These two are sent under the "act" module. The exchange reply is matched in
        /// MsgCDKEYExchangeHandlre (module "act"), and the "receive" reply is matched in
        /// ParseMsgCDK (module "activity_request").
        /// </summary>
        public const string AN_GET_ACTIVITY_CDKEY_EXCHANGE_GET = "exchange";
        public const string AN_GET_ACTIVITY_FUNSWELFARE_REWARD_GET = "receive";
        /// <summary>
        /// No request in this class sends this action. A reply whose ActionName is empty carries it
        /// in params.action, and MsgActWxHandler reads it there to set pushSeasonChargeBox.
        /// </summary>
        public const string AN_SEASON_CHARGE_BOX_POPWND = "seasonChargeBox_popwnd";
        public const string AN_GET_ACTIVITY_BAOXIANG = "getProductCollectionInfos";
        public const string AN_GET_ACTIVITY_DUIHUAN = "ui_info";
        public const string AN_GET_ACTIVITY_DAILYGAME = "daily_task";
        public const string AN_GET_ACTIVITY_DAILYGAME_REWARD_GET = "daily_task_reward";
        public const string AN_GET_ACTIVITY_ArenaOB = "invitational_act_info";

        /// <summary>
        /// Sign-in box info replies go to ParseMsgSigninBox. Reward replies are handled inline and
        /// raise an event only when errcode is 0.
        /// </summary>
        public const string AN_SIGNIN_BOX = "get_newer_signin_info";
        public const string AN_SIGNIN_BOX_GETREWARD = "get_newer_signin_reward";

        public const string AN_GET_ACTIVITY_TOMORROWGIFT_INFO = "tomorrow_gift_info";

        public const string AN_DEFENDING_ANCHOR_DESC = "defending_anchor_desc";
        public const string AN_DEFENDING_ANCHOR_RANKLIST = "defending_anchor_ranklist";
        public const string AN_GET_VOTING = "activity_voting_info";
        public const string AN_VOTING_VOTE = "activity_voting_vote";
        public const string AN_GET_CHUNJIEZHUTI = "chunjiezhutihua_info";
        public const string AN_GET_MYSTERYSTORE = "mystery_shop_v2_info";
        public const string AN_GET_WISHCHENZE = "wish_savings_book_info";
        public const string AN_GET_ACTIVITY_BIND_PHONE = "phone_bind_info";
        public const string AN_GET_ACTIVITY_END_GAME_MATCH = "endgame_match_info";
        public const string AN_GET_ACTIVITY_CARNIVAL  = "carnival_info";
        public const string AN_GET_ACTIVITY_CARNIVAL_DY  = "new_year_bundle";
        /// <summary>
        /// The subscribe info reply sets showIosSubscribeRedPoint. The reward reply recomputes the
        /// red-point count and shows the rewards popup.
        /// </summary>
        public const string AN_GET_ACTIVITY_IOS_SUBSCRIBE  = "subscription_try_info";
        public const string AN_GET_ACTIVITY_IOS_SUBSCRIBE_REWARD  = "subscription_try_reward";
    #endregion

    #region 常量定义 ——活动系统typeId 
        /// <summary>
        /// A typeId arrives as Act.typeId in the server's activity list. It is the key for
        /// registeredActivity, for the no-request flags and for TypeIdToActId, so a request that
        /// needs an activity's actId looks it up by typeId.
        /// </summary>
        public const string ACTIVITY_TYPEID_VIDEO_REWARD = "ddz.act.wx.videoReward";
        public const string ACTIVITY_TYPEID_BUYU_REWARD = "ddz.act.wx.newfishLogin";
        public const string ACTIVITY_TYPEID_CDKEY_EXCHANGE = "ddz.act.wx.exchangeCode";
        public const string ACTIVITY_TYPEID_SCOREBOARD = "ddz.act.wx.scoreBoard";
        /// <summary>
        /// The star-coin typeId has its own view name and is not in the no-request list. The six
        /// daily-task typeIds below all map to GN_DAILYGAME and are all in that list.
        /// </summary>
        public const string ACTIVITY_TYPEID_DAILY_STARCOIN_GAME  = "ddz.act.wx.smallTarget2";
        public const string ACTIVITY_TYPEID_DAILYGAME  = "ddz.act.wx.dailyTask";
        public const string ACTIVITY_TYPEID_DAILYGAME_BOMB  = "ddz.act.wx.dailyTaskComboBomb";
        public const string ACTIVITY_TYPEID_DAILYGAME_BIGBANG  = "ddz.act.wx.dailyTaskBigBang";
        public const string ACTIVITY_TYPEID_DAILYGAME_QIXING  = "ddz.act.wx.dailyTaskQixing";
        public const string ACTIVITY_TYPEID_DAILYGAME_CLASSIC  = "ddz.act.wx.dailyTaskClassic";
        public const string ACTIVITY_TYPEID_DAILYGAME_QIXING3D  = "ddz.act.wx.dailyTaskQiXing3D";
        public const string ACTIVITY_TYPEID_SIGNIN_BOX = "ddz.act.wx.newerSignin";
        /// <summary>
        /// The anchor description and rank list are separate typeIds with separate view names. Only
        /// the description typeId is in the no-request list.
        /// </summary>
        public const string ACTIVITY_TYPEID_DEFENDING_ANCHOR_DESC = "ddz.act.defending_anchor_desc";
        public const string ACTIVITY_TYPEID_DEFENDING_ANCHOR_RANKLIST = "ddz.act.defending_anchor";
        public const string ACTIVITY_TYPEID_BINDE_PHONE = "ddz.act.wx.phoneBind";
        public const string ACTIVITY_TYPEID_CARVINAL  = "ddz.act.wx.carnival";
        public const string ACTIVITY_TYPEID_CARVINAL_DY  = "ddz.act.wx.newYearBundle";
        public const string ACTIVITY_TYPEID_IOS_ZFB_REWARD = "ddz.act.wx.alipay";
        public const string ACTIVITY_TYPEID_ARENAOB = "ddz.act.wx.invitational";
        public const string ACTIVITY_TYPEID_TOMORROWGIFT = "ddz.act.wx.tomorrowGift";
        public const string ACTIVITY_TYPEID_IOS_SUBSCRIBE  = "ddz.act.subscriptionTry";

    #endregion

    #region 常量定义 ——活动系统界面名字标示

        /// <summary>
        /// The GN_ values are the view names stored as values in registeredActivity. Some are
        /// private and are reached only through that map.
        /// </summary>
        private const string GN_VIDEO_REWARD = "VideoReward";
        private const string GN_BUYU_REWARD = "BuyuRewards";
        private const string GN_CDKEY_EXCHANGE = "CDKEYExc";
        private const string GN_IOSZFB_REWARD = "IOSZFBReward";
        private const string GN_TOMORROW_GIFT = "TomorrowGift";
        private const string GN_SCOREBOARD = "Scoreboard";
        private const string GN_DAILYGAME = "DailyGame";
        /// <summary>
        /// This constant is public. MsgActWxHandler also uses it as a reply action name, so the
        /// view name and the action name share one string.
        /// </summary>
        public const string GN_DAILY_STARCOIN_GAME = "smallTargetRulesV2";
        private const string GN_RECRUITMENT = "Recruitment";
        private const string GN_BINDE_PHONE = "BindPhone";
        private const string GN_CARNIVAL = "Carnival";
        private const string GN_CARNIVAL_DY = "Carnival_dy";
        private const string GN_IOS_SUBSCRIBE = "UISubscribeActivity";
        private const string GN_ARENAOB = "ArenaOB";
        private const string GN_SIGNINBOX = "SignInBox";
        private const string GN_DEFENDING_ANCHOR_DESC = "Defending_Anchor_Desc";
        private const string GN_DEFENDING_ANCHOR_RANKLIST = "Defending_Anchor_RankList";
        private const string GN_VOTING = "Voting";
        /// <summary>
        /// This activity id is sent for the CDK info request, the CDK exchange, the fans-welfare
        /// info request and the fans-welfare reward claim alike.
        /// </summary>
        public const string CDKEY_EXCHANGE_ACTIVITYID = "activity_code_duihuanma_0201";
        public const string CDKEY_EXCHANGE_INFO = "exchange_info";
        public const string FUNSWELFARE_INFO = "fans_welfare_ui";
        public const string GN_QINGMING = "Qingming";
        /// <summary>
        /// Both values are compared with the actId the server gives for the carnival typeId. The
        /// match picks whether the carnival entry shows GN_CARNIVAL or GN_QINGMING.
        /// </summary>
        public const string CARNIVAL_ACT_ID = "carnival";
        public const string QINGMING_ACT_ID = "carnival_common";
        public const string CDKEY_EXCHANGE_ACTIVITYID_ROLE = "activity_code_duihuanma_anchor_role";
        public const string ACTIVITY_TYPEID_PUBLICIZE = "ddz.act.wx.publicize";
        private const string GN_ONEPIC = "OnePic";
        /// <summary>
        /// Replies to this group of actions, and to the dual-dan sprint action, are parsed together
        /// in MsgActWxHandler and raise UI_ACTIVITY_BONUSMATCHRULES.
        /// </summary>
        public const string AN_BONUSMATCHRULES = "bonusMatchRules";
        public const string AN_3DFISH = "3d_fish_info";
        public const string AN_CHIPCHALLENGE = "chip_challenge_info";
        public const string AN_FRIENDTABLE = "friend_table_info";
        public const string AN_THEMERECOMMOND = "theme_release_info";
        public const string AN_DRAGONPALACETREASURE = "treasure";
        public const string AN_RICHMAN = "grand_festival_info";
        public const string ACTIVITY_TYPEID_BONUSMATCHRULES = "ddz.act.wx.bonusMatch";
        public const string ACTIVITY_TYPEID_3DFISH = "ddz.act.wx.3d_fish";
        public const string ACTIVITY_TYPEID_CHIPCHALLENGE = "ddz.act.chip_challenge";
        public const string ACTIVITY_TYPEID_FRIENDTABLE = "ddz.act.wx.friendTable";
        public const string ACTIVITY_TYPEID_THEMERECOMMOND = "ddz.act.themeRelease";
        public const string ACTIVITY_TYPEID_QUESTIONNAIRE = "ddz.act.wenjuandiaocha";
        public const string ACTIVITY_TYPEID_DRAGONPALACETREASURE = "ddz.act.treasure";
        public const string ACTIVITY_TYPEID_RICHMAN = "ddz.act.grandFestival";
        public const string ACTIVITY_TYPEID_VOTING = "ddz.act.activityVoting";
        public const string ACTIVITY_TYPEID_CHUNJIEZHUTI = "ddz.act.chunjiezhutihua";
        public const string ACTIVITY_TYPEID_MYSTERYSTORE = "ddz.act.mysteryShopV2";
        public const string ACTIVITY_TYPEID_WISHCHENZE = "ddz.act.wishSavingsBook";
        public const string ACTIVITY_TYPEID_RECRUITMENT = "ddz.act.activityRecruitment";
        /// <summary>
        /// Some ACTID constants are sent directly as the actId of a request, without the
        /// TypeIdToActId lookup. This covers subscribe, voting, push message, lucky hunt and the
        /// seven-charge requests. Others serve as values in registeredActivity.
        /// </summary>
        public const string ACTIVITY_ACTID_BONUSMATCHRULES = "activity_bonusMatch";
        public const string ACTIVITY_ACTID_3DFISH = "activity_3d_fish";
        public const string ACTIVITY_ACTID_CHIPCHALLENGE = "chip_challenge";
        public const string ACTIVITY_ACTID_FRIENDTABLE = "activity_friend_table";
        public const string ACTIVITY_ACTID_QUESTIONNAIRE = "wenjuandiaocha";
        public const string ACTIVITY_ACTID_DRAGONPALACETREASURE = "treasure";
        public const string ACTIVITY_ACTID_RICHMAN = "actGrandFestival";
        public const string ACTIVITY_ACTID_SUBSCRIBE = "subscriptionTry";
        public const string ACTIVITY_ACTID_VOTING = "activityVoting0531";
        public const string ACTIVITY_ACTID_FANINTIMACY = "fanIntimacy";
        public const string ACTIVITY_ACTID_CHUNJIEZHUTI = "chunjiezhutihua";
        public const string ACTIVITY_ACTID_MYSTERYSTORE = "mysteryShopV2";
        public const string ACTIVITY_ACTID_WISHCHENZE = "wishSavingsBook";
        private const string GN_BOUNSMATCH = "BonusMatch";
        private const string GN_3DFISH = "3DFish";
        private const string GN_CHIPCHALLENGE = "ChipChallenge";
        private const string GN_FRIENDTABLE = "FriendTable";
        private const string GN_THEMERECOMMOND = "ThemeRecommond";
        private const string GN_QUESTIONNAIRE = "Wenjuandiaocha";
        private const string GN_DRAGONPALACETREASURE = "DragonPalaceTreasure";
        /// <summary>
        /// Holds the view name for ACTIVITY_TYPEID_RICHMAN, in the same role as the GN_ constants.
        /// </summary>
        private const string RichMan = "RichMan";
        public const string ACTIVITY_TYPEID_PUSH_MESSAGE = "ddz.act.wx.pushMessage";
        public const string ACTIVITY_ACTID_PUSH_MESSAGE = "activity_pushMessage";
        private const string GN_PUSH_MESSAGE = "PushMessage";
        public const string AN_GET_PUSH_MESSAGE_REWAED = "push_message_reward";
        public const string ACTIVITY_TYPEID_LUCKY_HUNT = "ddz.act.luckyHunt";
        public const string ACTIVITY_ACTID_LUCKY_HUNT = "lucky_hunt";
        private const string GN_LUCKY_HUNT = "LuckyHunt";
        public const string AN_GET_LUCKY_HUNT_INFO = "lucky_hunt_info";
        public const string ACTIVITY_TYPEID_DUALDAN = "ddz.act.dualDan";
        public const string ACTIVITY_ACTID_DUALDAN = "dual_dan";
        public const string AN_GET_DUALDAN_INFO = "dual_dan_info";
        public const string ACTIVITY_TYPEID_DUALDANSPRINT = "ddz.act.dualDanSprint";
        public const string ACTIVITY_ACTID_DUALDANSPRINT = "dual_dan_sprint";
        public const string AN_GET_DUALDANSPRINT_INFO = "dual_dan_sprint_info";
        public const string ACTIVITY_TYPEID_PEAKRACE = "ddz.act.peakMatch";
        public const string ACTIVITY_ACTID_PEAKRACE = "peakMatch";
        public const string AN_GET_PEAKRACE_INFO = "peakMatch_info";
        public const string ACTIVITY_TYPEID_JINBIPENGZHANG = "ddz.act.jinbipengzhang";
        public const string AN_GET_JINBIPENGZHANG_INFO = "jinbipengzhang_info";
        public const string GN_JINBIPENGZHANG = "jinbipengzhang";
        public const string ACTIVITY_TYPEID_SEVEN_CHARGE = "ddz.act.wx.weeklyPay";
        public const string ACTIVITY_ACTID_SEVEN_CHARGE = "activity_weeklyPay";
        private const string GN_SEVEN_CHARGE = "SevenChargeComponent";
        public const string AN_GET_SEVEN_CHARGE_INFO = "weekly_pay_info";
        /// <summary>
        /// One typeId shared by several actIds, including the role and turntable ones below. They
        /// all write the same registeredActivity key.
        /// </summary>
        public const string ACTIVITY_TYPEID_COMMON_ONE_BUTTON = "ddz.act.common_one_button";
        public const string ROLE_GET_ACTIVE_ID = "activity_anchor_role";
        public const string ACTIVITY_ACTID_SIXIANGZHUANPAN = "siXiangZhuanPan";
        public const string ACTIVITY_ACTID_BAJIEZHUANPAN = "baJieZhuanPan";
        public const string ACTIVITY_ACTID_FEEDMONKEY = "feedMonkey";
        public const string ACTIVITY_ACTID_FUHAOBAOBAOWU = "fuhaobaobaowu";
        public const string ACTIVITY_ACTID_GOLDENTOWER = "goldenTower";
        public const string ACTIVITY_ACTID_JIJIACHOUJIANG = "rolePieceInfo";
        public const string ACTIVITY_ACTID_AMUSEMENTPARK = "amusementParkEntrance";

        /// <summary>
        /// Creates collections and registers activity names, handlers and no-request flags. It runs
        /// once for the singleton instance.
        /// </summary>
        protected override void Init()
        {
            // Replaces the instances from the field initializers with new ones.
            // RegisterNoReqActivity therefore adds into an empty dictionary, where Add would throw
            // ArgumentException on a key already present. benefit, ActIdToTypeId and TypeIdToActId
            // keep their initializer instances.
            this.registeredActivity = new Dictionary<string, string>();
            this.noReSeqActTypeIds = new List<string>();
            this.noReSeqActTypeIdDic = new Dictionary<string, bool>();
            this.proclaimResulDict = new Dictionary<string, ProclaimResult>();
            // Handler registration does not depend on the two registries around it. The no-request
            // step only needs the fresh list and dictionary created just above.
            this.RegisterActivity();
            this.RegisterMsgHandler();
            this.RegisterNoReqActivity();
        }
        /// <summary>
        /// Maps each typeId to a view name or id. ActivityRegistered only checks for the key, so
        /// adding a line here makes that typeId count as registered. Indexer assignment keeps the
        /// last value written for a repeated key.
        /// </summary>
        private void RegisterActivity()
        {
            // These six literals equal the matching GN_ constants. If one side changes, the two no
            // longer agree.
            this.registeredActivity[ACTIVITY_TYPEID_VIDEO_REWARD] = "VideoReward";
            this.registeredActivity[ACTIVITY_TYPEID_BUYU_REWARD] = "BuyuRewards";
            this.registeredActivity[ACTIVITY_TYPEID_CDKEY_EXCHANGE] = "CDKEYExc";
            this.registeredActivity[ACTIVITY_TYPEID_SCOREBOARD] = "Scoreboard";
            this.registeredActivity[ACTIVITY_TYPEID_RECRUITMENT] = "Recruitment";
            this.registeredActivity[ACTIVITY_TYPEID_TOMORROWGIFT] = "TomorrowGift";

            this.registeredActivity[ACTIVITY_TYPEID_DAILY_STARCOIN_GAME] = GN_DAILY_STARCOIN_GAME ;
            this.registeredActivity[ACTIVITY_TYPEID_ARENAOB] = GN_ARENAOB;
            this.registeredActivity[ACTIVITY_TYPEID_DAILYGAME] = GN_DAILYGAME;
            this.registeredActivity[ACTIVITY_TYPEID_DAILYGAME_BOMB] = GN_DAILYGAME;
            this.registeredActivity[ACTIVITY_TYPEID_DAILYGAME_BIGBANG] = GN_DAILYGAME;
            this.registeredActivity[ACTIVITY_TYPEID_DAILYGAME_QIXING] = GN_DAILYGAME;
            this.registeredActivity[ACTIVITY_TYPEID_DAILYGAME_CLASSIC] = GN_DAILYGAME;
            this.registeredActivity[ACTIVITY_TYPEID_DAILYGAME_QIXING3D] = GN_DAILYGAME;
            this.registeredActivity[ACTIVITY_TYPEID_PUBLICIZE] = GN_ONEPIC;
            this.registeredActivity[ACTIVITY_TYPEID_BINDE_PHONE] = GN_BINDE_PHONE;
            // This is the starting value for the carnival entry. MsgActWxListHandler rewrites it
            // to GN_CARNIVAL or GN_QINGMING from the actId the server sends for this typeId.
            this.registeredActivity[ACTIVITY_TYPEID_CARVINAL] = GN_CARNIVAL;
            this.registeredActivity[ACTIVITY_TYPEID_CARVINAL_DY] = GN_CARNIVAL_DY;
            this.registeredActivity[ACTIVITY_TYPEID_SIGNIN_BOX] = GN_SIGNINBOX;
            this.registeredActivity[ACTIVITY_TYPEID_DEFENDING_ANCHOR_DESC] = GN_DEFENDING_ANCHOR_DESC;
            this.registeredActivity[ACTIVITY_TYPEID_DEFENDING_ANCHOR_RANKLIST] = GN_DEFENDING_ANCHOR_RANKLIST;
            this.registeredActivity[ACTIVITY_TYPEID_BONUSMATCHRULES] = GN_BOUNSMATCH;
            this.registeredActivity[ACTIVITY_TYPEID_3DFISH] = GN_3DFISH;
            this.registeredActivity[ACTIVITY_TYPEID_CHIPCHALLENGE] = GN_CHIPCHALLENGE;
            this.registeredActivity[ACTIVITY_TYPEID_FRIENDTABLE] = GN_FRIENDTABLE;
            this.registeredActivity[ACTIVITY_TYPEID_THEMERECOMMOND] = GN_THEMERECOMMOND;
            this.registeredActivity[ACTIVITY_TYPEID_QUESTIONNAIRE] = GN_QUESTIONNAIRE;
            this.registeredActivity[ACTIVITY_TYPEID_DRAGONPALACETREASURE] = GN_DRAGONPALACETREASURE;
            this.registeredActivity[ACTIVITY_TYPEID_RICHMAN] = RichMan;
            this.registeredActivity[ACTIVITY_TYPEID_VOTING]  = GN_VOTING;
            // For these entries the value is an actId constant rather than a GN_ view name.
            this.registeredActivity[ACTIVITY_TYPEID_DUALDAN] = ACTIVITY_ACTID_DUALDAN;
            this.registeredActivity[ACTIVITY_TYPEID_DUALDANSPRINT] = ACTIVITY_ACTID_DUALDANSPRINT;
            // This value for ACTIVITY_TYPEID_COMMON_ONE_BUTTON is replaced by the later
            // assignments to the same key below.
            this.registeredActivity[ACTIVITY_TYPEID_COMMON_ONE_BUTTON] = ROLE_GET_ACTIVE_ID;
            this.registeredActivity[ACTIVITY_TYPEID_CHUNJIEZHUTI] = ACTIVITY_ACTID_CHUNJIEZHUTI;
            this.registeredActivity[ACTIVITY_TYPEID_MYSTERYSTORE] = ACTIVITY_ACTID_MYSTERYSTORE;
            this.registeredActivity[ACTIVITY_TYPEID_WISHCHENZE]   = ACTIVITY_ACTID_WISHCHENZE;
            this.registeredActivity[ACTIVITY_TYPEID_PUSH_MESSAGE]   = GN_PUSH_MESSAGE;

            
            this.registeredActivity[ACTIVITY_TYPEID_LUCKY_HUNT]  = GN_LUCKY_HUNT;
            this.registeredActivity[ACTIVITY_TYPEID_PEAKRACE]      = ACTIVITY_ACTID_PEAKRACE; 
            this.registeredActivity[ACTIVITY_TYPEID_JINBIPENGZHANG] = GN_JINBIPENGZHANG; 

            // All five lines write the same key, and each replaces the one before. After this
            // block the entry holds ACTIVITY_ACTID_JIJIACHOUJIANG.
            this.registeredActivity[ACTIVITY_TYPEID_COMMON_ONE_BUTTON] = ACTIVITY_ACTID_SIXIANGZHUANPAN;
            this.registeredActivity[ACTIVITY_TYPEID_COMMON_ONE_BUTTON] = ACTIVITY_ACTID_BAJIEZHUANPAN;
            this.registeredActivity[ACTIVITY_TYPEID_COMMON_ONE_BUTTON] = ACTIVITY_ACTID_FEEDMONKEY;
            this.registeredActivity[ACTIVITY_TYPEID_COMMON_ONE_BUTTON] = ACTIVITY_ACTID_FUHAOBAOBAOWU;
            this.registeredActivity[ACTIVITY_TYPEID_COMMON_ONE_BUTTON] = ACTIVITY_ACTID_JIJIACHOUJIANG;
            this.registeredActivity[ACTIVITY_TYPEID_SEVEN_CHARGE]  = GN_SEVEN_CHARGE; 
        }

        /// <summary>
        /// Lists the typeIds whose boolean flag lives in noReSeqActTypeIdDic. SetNoReqActDic
        /// rejects any typeId outside this list, and NoReq returns false for one. Every flag starts
        /// false.
        /// </summary>
        private void RegisterNoReqActivity()
        {
            this.noReSeqActTypeIds.Add(ACTIVITY_TYPEID_VIDEO_REWARD);
            this.noReSeqActTypeIds.Add(ACTIVITY_TYPEID_BUYU_REWARD);
            this.noReSeqActTypeIds.Add(ACTIVITY_TYPEID_CDKEY_EXCHANGE);
            this.noReSeqActTypeIds.Add(ACTIVITY_TYPEID_TOMORROWGIFT);
            this.noReSeqActTypeIds.Add(ACTIVITY_TYPEID_SCOREBOARD);
            this.noReSeqActTypeIds.Add(ACTIVITY_TYPEID_DAILYGAME);
            this.noReSeqActTypeIds.Add(ACTIVITY_TYPEID_DAILYGAME_BOMB);
            this.noReSeqActTypeIds.Add(ACTIVITY_TYPEID_DAILYGAME_BIGBANG);
            this.noReSeqActTypeIds.Add(ACTIVITY_TYPEID_DAILYGAME_QIXING);
            this.noReSeqActTypeIds.Add(ACTIVITY_TYPEID_DAILYGAME_QIXING3D);
            this.noReSeqActTypeIds.Add(ACTIVITY_TYPEID_DAILYGAME_CLASSIC);
            this.noReSeqActTypeIds.Add(ACTIVITY_TYPEID_SIGNIN_BOX);
            this.noReSeqActTypeIds.Add(ACTIVITY_TYPEID_DEFENDING_ANCHOR_DESC);
            this.noReSeqActTypeIds.Add(ACTIVITY_TYPEID_BONUSMATCHRULES);
            this.noReSeqActTypeIds.Add(ACTIVITY_TYPEID_ARENAOB);         
            this.noReSeqActTypeIds.Add(ACTIVITY_TYPEID_RECRUITMENT);
            this.noReSeqActTypeIds.Add(ACTIVITY_TYPEID_PUSH_MESSAGE);
            this.noReSeqActTypeIds.Add(ACTIVITY_TYPEID_LUCKY_HUNT);
            this.noReSeqActTypeIds.Add(ACTIVITY_TYPEID_JINBIPENGZHANG);
            this.noReSeqActTypeIds.Add(ACTIVITY_TYPEID_SEVEN_CHARGE);

            //初始化
            foreach(string actTypeName in noReSeqActTypeIds)
            {
                // Dictionary.Add throws on a duplicate key, so each constant may appear in the
                // list above only once. A repeated entry would make Init throw partway through.
                this.noReSeqActTypeIdDic.Add(actTypeName, false);
            }
        }

        /// <summary>
        /// Puts every listed typeId's flag back to false. The indexer cannot throw here, because
        /// RegisterNoReqActivity added every key in the list.
        /// </summary>
        public void ResetNoReqActivityLabel()
        {
            foreach(string actTypeName in noReSeqActTypeIds)
            {
                this.noReSeqActTypeIdDic[actTypeName] = false;
            }
        }        

        /// <summary>
        /// Binds each reply module name to one handler, which then switches on ActionName. The
        /// activity list reply arrives under "dizhu", so SendMsgActWxList and MsgActWxListHandler
        /// form a pair.
        /// </summary>
        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("act_wx", MsgActWxHandler);
            QMsgService.Instance.RegisterMsg("dizhu", MsgActWxListHandler);
            QMsgService.Instance.RegisterMsg("store", HandlerBaoxiangOpen);
            QMsgService.Instance.RegisterMsg("act", MsgCDKEYExchangeHandlre);
            QMsgService.Instance.RegisterMsg("activity_request", ParseMsgCDK);
        }

        #endregion

        /// <summary>
        /// The reply is handled by the "act_wx_activity" case of MsgActWxListHandler. That case
        /// opens the window, so callers set forceClose before calling to choose whether the view
        /// appears.
        /// </summary>
        private void SendMsgActWxList()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage(
                "dizhu","act_wx_activity");
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// The actId is stored on MastersTournamentMgr before the request goes out, so that manager
        /// already holds it when the preview reply is parsed by ParseMsgScoreboardPreview.
        /// </summary>
        public void SendMsgScoreBoardActivityPreview(string actId)
        {
            MonoSingleton<MastersTournamentMgr>.Instance.mastersTournamentActId = actId;
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTWXActIdVo>(
                "act_wx", "scoreboardActivity_preview");
            (package.@params as ACTWXActIdVo).actId = actId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// A generic act_wx request carrying only an actId. It clears isCanClickTab, and
        /// MsgActWxHandler sets it true again at the end of handling any act_wx reply, whether or
        /// not an action case matched.
        /// </summary>
        public void SendMsgActWxWithActId(string actId, string actionName)
        {
            isCanClickTab = false;
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTWXActIdVo>(
                "act_wx", actionName);
            (package.@params as ACTWXActIdVo).actId = actId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// The reply comes back under "activity_request". ParseMsgCDK raises UI_ACTIVITY_CDK_UPDATE
        /// with the whole response when errcode is 0.
        /// </summary>
        public void SendCDKInfoMsg()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTCdkVo>(
                "act", CDKEY_EXCHANGE_INFO);
            (package.@params as ACTCdkVo).activityId = CDKEY_EXCHANGE_ACTIVITYID;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Uses the same activity id as the CDK requests. The reply's ruleText is kept in
        /// funsWelfareRuleDesc before the update event is sent.
        /// </summary>
        public void SendFunsWelfareInfoMsg()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTunsWelfarekVo>(
                "act", FUNSWELFARE_INFO);
            (package.@params as ACTunsWelfarekVo).activityId = CDKEY_EXCHANGE_ACTIVITYID;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Rule and reward requests for the tomorrow gift use the fixed actId
        /// "activityTomorrowGift" instead of a TypeIdToActId lookup.
        /// </summary>
        public void SendMsgTomorrowGiftRule()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTWXActIdVo>(
                "act_wx", "tomorrow_gift_rule");
            (package.@params as ACTWXActIdVo).actId = "activityTomorrowGift";
            QMsgService.Instance.SendMsg(package);           
        }

        /// <summary>
        /// On success the reward reply also makes WelfareMgr request its list again.
        /// </summary>
        public void SendMsgTomorrowGiftReward()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTWXActIdVo>(
                "act_wx", "tomorrow_gift_reward");
            (package.@params as ACTWXActIdVo).actId = "activityTomorrowGift";
            QMsgService.Instance.SendMsg(package);           
        }

        /// <summary>
        /// The TypeIdToActId indexer throws KeyNotFoundException when no list reply has yet mapped
        /// the video reward typeId. Call this only after the list has arrived with that activity.
        /// </summary>
        public void SendMsgVideoRewardSelect()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTWXActIdVo>(
                "act_wx", AN_GET_ACTIVITY_VIDEO_REWARD_SELECT);
            (package.@params as ACTWXActIdVo).actId = TypeIdToActId[ACTIVITY_TYPEID_VIDEO_REWARD];
            QMsgService.Instance.SendMsg(package);
        }      

        /// <summary>
        /// isHighMulti is copied into the request unchanged. The actId comes from TypeIdToActId,
        /// with the same precondition as the select request.
        /// </summary>
        public void SendMsgVideoRewardGet(int isHighMulti)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTWXActIdGetVideoRewardVo>(
                "act_wx", AN_GET_ACTIVITY_VIDEO_REWARD_GET);
            ACTWXActIdGetVideoRewardVo paramVo = (package.@params as ACTWXActIdGetVideoRewardVo);
            paramVo.actId = TypeIdToActId[ACTIVITY_TYPEID_VIDEO_REWARD];
            paramVo.isHighMulti = isHighMulti;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// The reply case hands the result straight to
        /// MastersTournamentMgr.ParseMsgScoreboardActivityEnter without checking an error code
        /// here.
        /// </summary>
        public void SendMsgScoreBoardActivityEnter(string actId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTWXActIdVo>(
                "act_wx", "scoreboardActivity_enter");
            (package.@params as ACTWXActIdVo).actId = actId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Handles the "dizhu" module. The activity list reply rebuilds the id maps and red points
        /// and may open the window; the tomorrow-gift tip reply stores two maximum values.
        /// </summary>
        void MsgActWxListHandler(TMsgBody netpackage)
        {
            string action = netpackage.ActionName;
            switch (action)
            {
                case "act_wx_activity":
                    // Stored before the emptiness check, so GetTypeIdByActId, GetPreActivityData
                    // and UpdateActivityRedPointInfo see this reply even when it lists nothing.
                    actWxResult = (netpackage.registerObj as BulletinListPackage).result;
                    // Treats the reply as empty when the result or list is null, or when both act
                    // and proclaim are null. The red-point count is then set to 0 and the method
                    // returns, so the window is not opened and no bind-phone request is sent. A
                    // list with proclaim entries but a null act continues.
                    if (actWxResult == null || actWxResult.activityList == null || (actWxResult.activityList.act == null && actWxResult.activityList.proclaim == null))
                    {
                        MonoSingleton<RedPointMgr>.Instance.UpdateActivityRedpointData(0);
                        return;
                    }
                    // Writes both directions for each entry. When two entries share a typeId,
                    // TypeIdToActId keeps the later entry's actId. Entries from earlier replies
                    // are overwritten, never removed.
                    for (int i = 0; actWxResult.activityList.act != null && i < actWxResult.activityList.act.Count; i++)
                    {
                        this.ActIdToTypeId[actWxResult.activityList.act[i].actId] = actWxResult.activityList.act[i].typeId;
                        this.TypeIdToActId[actWxResult.activityList.act[i].typeId] = actWxResult.activityList.act[i].actId;
                        // For the carnival typeId the actId picks the view. An actId matching
                        // neither constant leaves the previous value, which is GN_CARNIVAL until a
                        // Qingming actId has been seen.
                        if (actWxResult.activityList.act[i].typeId == ACTIVITY_TYPEID_CARVINAL)
                        {
                            if (actWxResult.activityList.act[i].actId == CARNIVAL_ACT_ID)
                            {
                                this.registeredActivity[ACTIVITY_TYPEID_CARVINAL] = GN_CARNIVAL;

                            }
                            else if (actWxResult.activityList.act[i].actId == QINGMING_ACT_ID)
                            {
                                this.registeredActivity[ACTIVITY_TYPEID_CARVINAL] = GN_QINGMING;
                            }
                        }
                    }
                    // Recomputes the count from the stored list before UI_ACTIVITY_RED_REFRESH is
                    // sent.
                    UpdateActivityRedPointInfo();
                    EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_RED_REFRESH);
                    // UpdateHasRewardInfo sets forceClose, so its refresh updates data and red
                    // points without opening the view. OpenWindow clears the flag so this reply
                    // opens it.
                    if (!forceClose)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBulletinActivityView>();
                    }
                    // Whenever the list includes the bind-phone activity, its info is requested
                    // automatically. The reply is routed to BindPhoneMgr.ParseActivityInfo.
                    if (this.TypeIdToActId.ContainsKey(ACTIVITY_TYPEID_BINDE_PHONE))
                    {
                        SendMsgActWxWithActId(this.TypeIdToActId[ACTIVITY_TYPEID_BINDE_PHONE], AN_GET_ACTIVITY_BIND_PHONE);
                        this._isSendBindPhone = true;
                    }
                    break;
                // Copies the two maxima into fields and then sends the tip event. Listeners get no
                // payload with the event.
                case "tomorrow_gift_tip":
                    ActivityTomorrowGiftTipResult tipResult = (netpackage.registerObj as BulletinTomorrowGiftTipPackage).result;
                    tomorrowGiftTip_MaxChip = tipResult.maxChip;
                    tomorrowGiftTip_MaxDiamond = tipResult.maxDiamond;
                    EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_TOMORROW_GIFT_TIP);
                    break;
            }
        }

        /// <summary>
        /// Handles "act" module replies. Only the CDK exchange action is acted on.
        /// </summary>
        void MsgCDKEYExchangeHandlre(TMsgBody netpackage)
        {
            string action = netpackage.ActionName;
            switch(action)
            {
                case AN_GET_ACTIVITY_CDKEY_EXCHANGE_GET:
                    this.actCDKEYResult = (netpackage.registerObj as BulletinActCDKEYRewardPackage).result;
                    // Here status 0 means the exchange failed. errMsg is shown and no popup opens.
                    // Any other status builds the reward popup.
                    if(actCDKEYResult.status == 0)
                    {
                        GameCommon.ShowTips(actCDKEYResult.errMsg);
                        return;
                    }

                    // Builds one RewardItem per exchangeInfo entry in server order, passing 0 as
                    // the last constructor argument as the other popups here do.
                    List<RewardItem> items = new List<RewardItem>();

                    foreach(var reward in actCDKEYResult.exchangeInfo)
                    {
                        string itemId = reward.itemId;
                        string pic = reward.pic;
                        string desc = reward.desc;
                        int count = reward.count;
                        items.Add(new RewardItem(itemId, pic, desc, count, 0));
                    }

                    UIRewardPopupsMgr.Instance.OpenWindowNormal(items,null,"确定");
                    
                    break;
            }
        }

        /// <summary>
        /// Ignores its argument and only sends the CDK reward event.
        /// </summary>
        void CDKEYgeterrmsg(ACTCDKEYExchangeRewardGetResult actCDKEYResult)
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_CDKEY_REWARD_ITEM);
        }

        /// <summary>
        /// Called from ParseMsgCDK after the status check, when funsWelfareRewardResult already
        /// holds the result. The parameter itself is not read.
        /// </summary>
        void FunsWelfareShowReward(FunsWelfareRewardGetResult actIOSCDKEYResult)
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_FUNSWELFARE_REWARD_ITEM);
        }

        /// <summary>
        /// Dispatches every act_wx reply by ActionName. Each case either delegates to a ParseMsg
        /// method or checks the result inline and sends an EventCenter event. Most inline cases
        /// drop a failed reply without showing anything.
        /// </summary>
        void MsgActWxHandler (TMsgBody netpackage)
        {
            string action = netpackage.ActionName;
            switch (action)
            {
                case AN_GET_PROCLAIM_INFO:
                    // Proclaim replies go into the cache that GetProClaimTitleAndContent reads
                    // from.
                    this.AddProclaimResultToDict((netpackage.registerObj as BulletinProclaimPackage).result);
                    break;
                case AN_GET_ACTIVITY_SEASON_CHARGE_BOX_INFO:
                    this.ParseMsgSeasonChargeBoxInfo(netpackage);
                    break;
                case AN_GET_ACTIVITY_VIDEO_REWARD_INFO:
                    this.ParseMsgVideoRewardInfo(netpackage);
                    break;
                case AN_GET_ACTIVITY_VIDEO_REWARD_SELECT:
                    this.ParseMsgVideoRewardSelect(netpackage);
                    break;
                case AN_GET_ACTIVITY_VIDEO_REWARD_GET:
                    this.ParseMsgVideoRewardGet(netpackage);
                    break;
                case AN_GET_ACTIVITY_BUYU_REWAEDS_INFO:
                    this.ParseMsgBuyuRewardInfo(netpackage);
                    break;
                case AN_GET_ACTIVITY_BUYU_REWAEDS_GET:
                    this.ParseMsgBuyuRewardGet(netpackage);
                    break;
                case AN_GET_ACTIVITY_TOMORROWGIFT_INFO:
                    this.ParseMsgTomorrowGiftInfo(netpackage);
                    break;
                case "tomorrow_gift_rule":
                    this.ParseMsgTomorrowGiftRule(netpackage);
                    break;
                case "tomorrow_gift_reward":
                    this.ParseMsgTomorrowGiftReward(netpackage);
                    break;
                case AN_GET_ACTIVITY_MAJIANG_REWAEDS_INFO:
                    this.ParseMsgMajiangRewardInfo(netpackage);
                    break;
                case AN_GET_ACTIVITY_MAJIANG_REWAEDS_GET:
                    this.ParseMsgMajiangRewardGet(netpackage);
                    break;
                case AN_GET_ACTIVITY_BAOXIANG:
                    this.ParseMsgBaoxiangRewardGet(netpackage);
                    break;
                case AN_GET_ACTIVITY_DUIHUAN:
                    this.ParseMsgDuiJiangGet(netpackage);
                    break;
                case AN_GET_ACTIVITY_DAILYGAME:
                    this.ParseMsgDailyGame(netpackage);
                    break;
                case GN_DAILY_STARCOIN_GAME:
                    this.ParseMsgDailyGameStarCoin(netpackage);
                    break;

                case AN_GET_ACTIVITY_ArenaOB:
                    this.ParseMsgArenaOB(netpackage);
                    break;
                case AN_GET_ACTIVITY_DAILYGAME_REWARD_GET:
                    // The daily-task reward response is forwarded as is. No error code is checked
                    // here.
                    ActDailyGameRewardReceiveResp resp = (netpackage.registerObj as ActDailyGameRewardPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_ACT_DAILYGAME_REWARD_GET, resp);
                    break;
                case "scoreboardActivity_preview":
                    this.ParseMsgScoreboardPreview(netpackage);
                    break;
                case "scoreboardActivity_enter":
                    ScoreboardActivityEnterResult result = (netpackage.registerObj as ScoreboardActivityEnterPackage).result;
                    MonoSingleton<MastersTournamentMgr>.Instance.ParseMsgScoreboardActivityEnter(result);
                    break;
                case "activity_recruitment_info":
                    this.ParseMsgRecruitmentPreview(netpackage);
                    break;
                case "activity_recruitment_apply":
                    this.ParseMsgRecruitmentApply(netpackage);
                    break;
                case "do_func":
                    this.HandlerExchange(netpackage);
                    break;
                // The request for this reply is sent automatically from MsgActWxListHandler when
                // the list includes the bind-phone activity.
                case AN_GET_ACTIVITY_BIND_PHONE:
                    MonoSingleton<BindPhoneMgr>.Instance.ParseActivityInfo(netpackage);
                    break;
                case AN_GET_ACTIVITY_IOS_SUBSCRIBE:
                    this.ParseMsgIOSSubscribe(netpackage);
                    break;
                case AN_GET_ACTIVITY_IOS_SUBSCRIBE_REWARD:
                    this.ParseMsgIOSSubscribeReward(netpackage);
                    break;
                case AN_GET_ACTIVITY_END_GAME_MATCH:
                    this.ParseMsgEndGameMatch(netpackage);
                    break;
                case AN_GET_ACTIVITY_CARNIVAL:
                    this.ParseMsgCarvinal(netpackage);
                    break;
                case AN_GET_ACTIVITY_CARNIVAL_DY:
                    this.ParseMsgCarvinalDy(netpackage);
                    break;
                // An empty ActionName is treated as a pushed message. Its real action is in the
                // package's params, and only the season charge box popup value sets a flag.
                case "":
                    string popwnd = (netpackage.registerObj as BulletinSeasonChargeBoxPopwndPackage).@params.action;
                    if (popwnd == AN_SEASON_CHARGE_BOX_POPWND)
                    {
                        this.ParseMsgSeasonChargeBoxPopwnd();
                    }
                    break;
                case AN_SIGNIN_BOX:
                    this.ParseMsgSigninBox(netpackage);
                    break;
                case AN_SIGNIN_BOX_GETREWARD:
                    // On errcode 0 the event carries the inner result. Any other code is ignored
                    // without a tip.
                    ActivitySigninBoxRewardResp signinBoxRewardResult = (netpackage.registerObj as ActSigninBoxRewardsPackage).result;
                    if (signinBoxRewardResult.errcode == 0)
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_SIGNINBOX_GETREWARD,signinBoxRewardResult.result);
                    }
                    break;
                case AN_DEFENDING_ANCHOR_DESC:
                    Defending_Anchor_DescResp desc = (netpackage.registerObj as ActDefending_Anchor_DescPackage).result;
                    if (desc != null && desc.errcode == 0)
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_DEFENDING_ANCHOR_DESC,desc.result);
                    }
                    break;
                case AN_DEFENDING_ANCHOR_RANKLIST:
                    Defending_Anchor_RankResp rank = (netpackage.registerObj as ActDefending_Anchor_RankPackage).result;
                    if (rank != null && rank.errcode == 0)
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_DEFENDING_ANCHOR_RANKLIST,rank.result);
                    }
                    break;
            
                // votingResultData is written before the errcode check, so it holds even a failed
                // info reply's result. VotingIsShowRedPoint reads that field. A non-zero code
                // shows errmsg instead of sending the event.
                case AN_GET_VOTING: 
                    ActivityVotingResult votingResult = (netpackage.registerObj as ActivityVotingPackage).result;
                    if (votingResult == null)
                    {
                        break;
                    }

                    votingResultData = votingResult.result;
                    if (votingResult.errcode == 0)
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_VOTING,votingResult.result);
                    }
                    else
                    {
                        GameCommon.ShowTips(votingResult.errmsg);
                    }
                    break;

                // A null result or non-zero errcode breaks before anything is stored. A failed
                // vote therefore leaves votingResultData as the last info or vote reply set it.
                case AN_VOTING_VOTE:
                    ActivityVotingResult votingResult2 = (netpackage.registerObj as ActivityVotingPackage).result;
                    if (votingResult2 == null || votingResult2.errcode != 0)
                    {
                        break;
                    }
                    votingResultData = votingResult2.result;
                    if (votingResult2.errcode == 0)
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_VOTING,votingResult2.result);
                    }
                    else
                    {
                        GameCommon.ShowTips(votingResult2.errmsg);
                    }
                    break;
                case AN_GET_CHUNJIEZHUTI:
                    var chunjieResult = (netpackage.registerObj as ActivityChunJieZhuTiPackage).result;
                    if (chunjieResult == null)
                    {
                        break;
                    }
                    EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_CHUNJIEZHUTI, chunjieResult);
                    break;   
                case AN_GET_PEAKRACE_INFO:
                    ActivityPeakRaceResult peakRaceResult = (netpackage.registerObj as ActivityPeakRacePackage).result;
                    if (peakRaceResult == null)
                    {
                        break;
                    }
                    EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_PEAK_RACE, peakRaceResult);
                    break;   
                // The dual-dan reply is read through BulletinCarnivalPackage, like the grouped
                // cases below, but raises its own event.
                case AN_GET_DUALDAN_INFO:
                    var dualDanResult = (netpackage.registerObj as BulletinCarnivalPackage).result;
                    if (dualDanResult == null || dualDanResult.errcode != 0)
                    {
                        break;
                    }
                    EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_DUALDAN, dualDanResult);
                    break;
                case AN_GET_MYSTERYSTORE:
                    ActivityMysteryStoreResult mysteryStoreResult = (netpackage.registerObj as ActivityMysteryStorePackage).result;
                    if(mysteryStoreResult == null || mysteryStoreResult.errcode != 0)
                    {
                        break;
                    }
                    EventCenter.Instance.SendEvent(UIEventType.UI_MYSTERYSTORE_ACTIVITY, mysteryStoreResult);
                    break;
                case AN_GET_WISHCHENZE:
                    var wishDaldalinResult = (netpackage.registerObj as ActivityWishDaldalinPackage).result;
                    if (wishDaldalinResult == null || wishDaldalinResult.errcode != 0)
                    {
                        break;
                    }
                    EventCenter.Instance.SendEvent(UIEventType.UI_WISHCHENZE_ACTIVITY, wishDaldalinResult);
                    break;
                // These eight actions share one package type and one event. Listeners get the
                // whole result and must tell the activities apart themselves.
                case AN_BONUSMATCHRULES:
                case AN_3DFISH:
                case AN_CHIPCHALLENGE:
                case AN_FRIENDTABLE:
                case AN_DRAGONPALACETREASURE:
                case AN_THEMERECOMMOND:
                case AN_RICHMAN:
                case AN_GET_DUALDANSPRINT_INFO:
                    var carnivalResult = (netpackage.registerObj as BulletinCarnivalPackage).result;
                    if (carnivalResult == null || carnivalResult.errcode != 0)
                    {
                        break;
                    }
                    EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_BONUSMATCHRULES, carnivalResult);
                    break;
                case AN_GET_PUSH_MESSAGE_REWAED:
                    var getRewardResult = (netpackage.registerObj as ActivityPushMessageRewardPackage).result;
                    if (getRewardResult == null || getRewardResult.errcode != 0)
                    {
                        break;
                    }
                    EventCenter.Instance.SendEvent(UIEventType.UI_ACT_PUSH_MESSAGE_REWARDS, getRewardResult.result);
                    break;
                case AN_GET_LUCKY_HUNT_INFO:
                    var luckyHuntInfoResult = (netpackage.registerObj as ActivityLuckyHuntInfoPackage).result;
                    if (luckyHuntInfoResult == null || luckyHuntInfoResult.errcode != 0)
                    {
                        break;
                    }
                    EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_LUCKY_HUNT, luckyHuntInfoResult.result);
                    break;
                 // This reply also uses BulletinCarnivalPackage and sends the full result rather
                 // than an inner result field.
                 case AN_GET_JINBIPENGZHANG_INFO:
                    var jinbipengzhangResult = (netpackage.registerObj as BulletinCarnivalPackage).result;
                    if (jinbipengzhangResult == null || jinbipengzhangResult.errcode != 0)
                    {
                        break;
                    }
                    EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_JINBIPENGZHANG, jinbipengzhangResult);
                    break;
                case AN_GET_SEVEN_CHARGE_INFO:
                    var sevenChargeInfoResult = (netpackage.registerObj as ActivitySevenChargeInfoPackage).result;
                    if (sevenChargeInfoResult == null || sevenChargeInfoResult.errcode != 0)
                    {
                        break;
                    }
                    EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_SEVEN_CHARGE, sevenChargeInfoResult.result);
                    break;
                default:
                    break;
            }
            // Runs after every case, including default and the error breaks. It re-enables the
            // tabs that SendMsgActWxWithActId disabled.
            isCanClickTab = true;
        }

        /// <summary>
        /// On errcode 0 the inner daily-task data is sent with the update event. Any other code is
        /// dropped without a tip.
        /// </summary>
        public void ParseMsgDailyGame(TMsgBody netpackage)
        {
            ActivityDailyGameResp result = (netpackage.registerObj as ActDailyGamePackage).result;
            if(result.errcode == 0)
            {
                DailyGameResp dailyResult = result.result;
                EventCenter.Instance.SendEvent(UIEventType.UI_ACT_DAILYGAME_UPDATE, dailyResult);
            }
        }

        /// <summary>
        /// Handles the star-coin reply matched by GN_DAILY_STARCOIN_GAME. It follows the same rule:
        /// an event on 0, silence otherwise.
        /// </summary>
        public void ParseMsgDailyGameStarCoin(TMsgBody netpackage)
        {
            ActivityDailyStarCoinGameResp result = (netpackage.registerObj as ActDailyGameStarCoinPackage).result;
            if(result.errcode == 0)
            {
                DailyGameStarCoinResp dailyResult = result.result;
                EventCenter.Instance.SendEvent(UIEventType.UI_ACT_DAILYGAME_STARCOIN_UPDATE, dailyResult);
            }
        }

        /// <summary>
        /// On errcode 0 the inner result is sent as UI_ACTIVITY_ArenaOB. Otherwise nothing happens.
        /// </summary>
        public void ParseMsgArenaOB(TMsgBody netpackage)
        {
            ActivityArenaOBResp result = (netpackage.registerObj as ActArenaOBPackage).result;
            if(result.errcode == 0)
            {
                ArenaOBResp _arenaOBResult = result.result;
                EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_ArenaOB, _arenaOBResult);
            }
        }

        /// <summary>
        /// Handles the "activity_request" module, which covers CDK info, fans-welfare info and the
        /// fans-welfare reward claim.
        /// </summary>
        public void ParseMsgCDK(TMsgBody netpackage)
        {
            string action = netpackage.ActionName;
            switch(action)
            {
                case CDKEY_EXCHANGE_INFO:
                    ActivityCDKResp result = (netpackage.registerObj as ActCDKPackage).result;
                    if(result.errcode == 0)
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_CDK_UPDATE, result);
                    }
                    break;


                case FUNSWELFARE_INFO:
                    ActivityFunsWelfareInfoResult funsWelfareInfoResult = (netpackage.registerObj as ActFunsWelfareInfoPackage).result;
                    // ruleText is stored and the event is sent without any error field being
                    // checked.
                    funsWelfareRuleDesc = funsWelfareInfoResult.ruleText;
                    EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_FUNSWELFARE_UPDATE, funsWelfareInfoResult);
                    break;
                case AN_GET_ACTIVITY_FUNSWELFARE_REWARD_GET:
                    funsWelfareRewardResult = (netpackage.registerObj as BulletinActFunsWelfareRewardPackage).result;
                    // status 0 means failure here, as in the CDK exchange. errMsg is shown and
                    // FunsWelfareShowReward is skipped.
                    if (funsWelfareRewardResult.status == 0)
                    {
                        GameCommon.ShowTips(funsWelfareRewardResult.errMsg);
                        return;
                    }
                    this.FunsWelfareShowReward(funsWelfareRewardResult);
                    break;
            }
        }

        /// <summary>
        /// The result is kept in baoxiangRewardsGetResult, and the success event carries no
        /// payload. On an error the window is closed before the tip, so the tip shows over whatever
        /// is beneath it.
        /// </summary>
        private void ParseMsgBaoxiangRewardGet(TMsgBody netpackage)
        {
            this.baoxiangRewardsGetResult = ((( netpackage.registerObj as BulletinBaoxiangPackage ).result));
            if (this.baoxiangRewardsGetResult.errcode != 0)
            {
                this.CloseWindow();
                GameCommon.ShowTips(this.baoxiangRewardsGetResult.errmsg);
                return;
            }
            EventCenter.Instance.SendEvent(UIEventType.UI_BAOXIANG_UPDATE);
        }

        /// <summary>
        /// Stores the result in duihuanGetResult, where HandlerExchange later clears it before
        /// requesting a refresh. Errors show errmsg without closing the window.
        /// </summary>
        private void ParseMsgDuiJiangGet(TMsgBody netpackage)
        {
            this.duihuanGetResult = (netpackage.registerObj as BulletinDuiHuanPackage).result;
            if (duihuanGetResult.errcode == 0)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_DUIHUAN_UPDATE);
            }
            else
            {
                GameCommon.ShowTips(duihuanGetResult.errmsg);
            }
        }

        /// <summary>
        /// On errcode 0 the preview is stored in scoreboardActivityPreview before
        /// UI_SCOREBOARD_SHOW_LED is sent. Any other code is dropped silently.
        /// </summary>
        private void ParseMsgScoreboardPreview(TMsgBody netpackage)
        {
            ScoreboardActivityPreviewResult result = (netpackage.registerObj as ScoreboardActivityPreviewPackage).result;
            if (result.errcode == 0)
            {
                scoreboardActivityPreview = result.result;
                EventCenter.Instance.SendEvent(UIEventType.UI_SCOREBOARD_SHOW_LED);
            }
        }

        /// <summary>
        /// recruitmentApplied is copied from the preview's hasApplied. The apply reply overwrites
        /// the same field.
        /// </summary>
        private void ParseMsgRecruitmentPreview(TMsgBody netpackage)
        {
            RecruitmentActivityPreviewResult result = (netpackage.registerObj as RecruitmentActivityPreviewPackage).result;
            if (result.errcode == 0)
            {
                this.recruitmentActivityPreview = result.result;
                this.recruitmentApplied = this.recruitmentActivityPreview.hasApplied;
                EventCenter.Instance.SendEvent(UIEventType.UI_RECRUITMENT_ACTIVITY);
            }
        }

        /// <summary>
        /// On success the stored apply data replaces recruitmentApplied. The server's tip is shown
        /// before the apply event is sent.
        /// </summary>
        private void ParseMsgRecruitmentApply(TMsgBody netpackage)
        {
            RecruitmentActivityApplyResult result = (netpackage.registerObj as RecruitmentActivityApplyPackage).result;
            if (result.errcode == 0)
            {
                this.recruitmentActivityApply = result.result;
                this.recruitmentApplied = this.recruitmentActivityApply.hasApplied;
                GameCommon.ShowTips(this.recruitmentActivityApply.tip);
                EventCenter.Instance.SendEvent(UIEventType.UI_RECRUITMENT_ACTIVITY_APPLY);
            }
        }

        /// <summary>
        /// The first result per actId is kept, and later ones with the same actId are not stored.
        /// UI_BULLETIN_RECEIVED is still sent with the actId every time.
        /// </summary>
        private void AddProclaimResultToDict(ProclaimResult proclaimResult)
        {
            if (!this.proclaimResulDict.ContainsKey(proclaimResult.actId))
            {
                this.proclaimResulDict.Add(proclaimResult.actId, proclaimResult);
            }
            EventCenter.Instance.SendEvent(UIEventType.UI_BULLETIN_RECEIVED, proclaimResult.actId);
        }

        /// <summary>
        /// Returns cached text when the proclaim is known. Otherwise both outputs stay empty and
        /// the proclaim is requested. The caller then waits for UI_BULLETIN_RECEIVED with this
        /// actId and calls again to get the text.
        /// </summary>
        public void GetProClaimTitleAndContent(out string title, out string content, string actId)
        {
            title = "";
            content = "";
            if(this.proclaimResulDict.ContainsKey(actId))
            {
                title = this.proclaimResulDict[actId].result.proclaimDesc;
                content = this.proclaimResulDict[actId].result.proclaimContent;
            }
            else
            {
                this.SendMsgActWxWithActId(actId, AN_GET_PROCLAIM_INFO);
            }
        }

        /// <summary>
        /// Only raises the flag. Nothing in this class resets it to false.
        /// </summary>
        private void ParseMsgSeasonChargeBoxPopwnd()
        {
            this.pushSeasonChargeBox = true;
        }

        /// <summary>
        /// In the video reward, majiang and season charge handlers, an error closes the window
        /// before showing errmsg. A null errmsg passes null to ShowTips.
        /// </summary>
        private void ParseMsgVideoRewardInfo(TMsgBody netpackage)
        {
            ActivityVideoRewardInfoResult result = (netpackage.registerObj as BulletinVideoRewardInfoPackage).result;
            if (result.errcode != 0)
            {
                this.CloseWindow();
                GameCommon.ShowTips(result.errmsg?.ToString());
                return;
            }
            EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_VIDEO_REWARD_INFO_RECEIVED, result.result);
        }

        /// <summary>
        /// The select result is stored before the check, so videoRewardSelectResult also holds
        /// failed replies. The success event carries no payload.
        /// </summary>
        private void ParseMsgVideoRewardSelect(TMsgBody netpackage)
        {
            this.videoRewardSelectResult = (netpackage.registerObj as BulletinVideoRewardSelectPackage).result;
            if (this.videoRewardSelectResult.errcode != 0)
            {
                this.CloseWindow();
                GameCommon.ShowTips(this.videoRewardSelectResult.errmsg?.ToString());
                return;
            }
            EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_VIDEO_REWARD_SELECT_RECEIVED);
        }

        private void ParseMsgVideoRewardGet(TMsgBody netpackage)
        {
            ActivityVideoRewardGetResult result = (netpackage.registerObj as BulletinVideoRewardGetPackage).result;
            if (result.errcode != 0)
            {
                this.CloseWindow();
                GameCommon.ShowTips(result.errmsg?.ToString());
                return;
            }
            EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_VIDEO_REWARD_GET_RECEIVED, result.result);
        }

        /// <summary>
        /// Stored before the check. Unlike the video reward errors, a failure shows the tip but
        /// leaves the window open.
        /// </summary>
        private void ParseMsgBuyuRewardInfo(TMsgBody netpackage)
        {
            this.buyuRewardsInfoResult = (netpackage.registerObj as BulletinBuyuRewardsInfoPackage).result;
            if (this.buyuRewardsInfoResult.errcode != 0)
            {
                GameCommon.ShowTips(this.buyuRewardsInfoResult.errmsg?.ToString());
                return;
            }
            EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_BUYU_REWARDS_INFO_RECEIVED, this.buyuRewardsInfoResult .result);
        }

        /// <summary>
        /// On success the reward event is sent first, then WelfareMgr is asked to reload its list.
        /// </summary>
        private void ParseMsgBuyuRewardGet(TMsgBody netpackage)
        {
            ActivityBuyuRewardsGetResult result = (netpackage.registerObj as BulletinBuyuRewardsGetPackage).result;
            if (result.errcode != 0)
            {
                GameCommon.ShowTips(result.errmsg?.ToString());
                return;
            }

            EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_BUYU_REWARDS_GET_RECEIVED, result.result);
            MonoSingleton<WelfareMgr>.Instance.SendMsgList();
        }

        /// <summary>
        /// Errors show a tip without closing the window. On success the inner result goes out with
        /// UI_ACTIVITY_TOMORROW_GIFT_INFO.
        /// </summary>
        private void ParseMsgTomorrowGiftInfo(TMsgBody netpackage)
        {
            ActivityTomorrowGiftResult result = (netpackage.registerObj as BulletinTomorrowGiftPackage).result;
            if (result.errcode != 0)
            {
                GameCommon.ShowTips(result.errmsg?.ToString());
                return;
            }
            EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_TOMORROW_GIFT_INFO, result.result);
        }

        /// <summary>
        /// Stored in tomorrowGiftRuleResult before the check, so the field also keeps a failed
        /// reply.
        /// </summary>
        private void ParseMsgTomorrowGiftRule(TMsgBody netpackage)
        {
            tomorrowGiftRuleResult = (netpackage.registerObj as BulletinTomorrowGiftRulePackage).result;
            if (tomorrowGiftRuleResult.errcode != 0)
            {
                GameCommon.ShowTips(tomorrowGiftRuleResult.errmsg?.ToString());
                return;
            }
            EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_TOMORROW_GIFT_RULE, tomorrowGiftRuleResult.result);
        }

        /// <summary>
        /// After a successful claim WelfareMgr reloads its list, as it does after the buyu reward
        /// claim.
        /// </summary>
        private void ParseMsgTomorrowGiftReward(TMsgBody netpackage)
        {
            ActivityTomorrowGiftRewardResult result = (netpackage.registerObj as BulletinTomorrowGiftRewardPackage).result;
            if (result.errcode != 0)
            {
                GameCommon.ShowTips(result.errmsg?.ToString());
                return;
            }
            EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_TOMORROW_GIFT_REWARD, result.result);
            MonoSingleton<WelfareMgr>.Instance.SendMsgList();
        }

        /// <summary>
        /// Majiang errors close the window before the tip.
        /// </summary>
        private void ParseMsgMajiangRewardInfo(TMsgBody netpackage)
        {
            ActivityMajiangRewardsInfoResult result = (netpackage.registerObj as BulletinMajiangRewardsInfoPackage).result;
            if (result.errcode != 0)
            {
                this.CloseWindow();
                GameCommon.ShowTips(result.errmsg?.ToString());
                return;
            }
            EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_MAJIANG_REWARDS_INFO_RECEIVED, result.result);
        }

        private void ParseMsgMajiangRewardGet(TMsgBody netpackage)
        {
            ActivityMajiangRewardsGetResult result = (netpackage.registerObj as BulletinMajiangRewardsGetPackage).result;
            if (result.errcode != 0)
            {
                this.CloseWindow();
                GameCommon.ShowTips(result.errmsg?.ToString());
                return;
            }
            EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_MAJIANG_REWARDS_GET_RECEIVED, result.result);
        }

        /// <summary>
        /// An error closes the window. On success only the sub-result is sent with the event.
        /// </summary>
        private void ParseMsgSeasonChargeBoxInfo(TMsgBody netpackage)
        {
            ActivitySeasonInfoResult result = (netpackage.registerObj as BulletinSeasonChargePackage).result;
            if (result.errcode != 0)
            {
                this.CloseWindow();
                GameCommon.ShowTips(result.errmsg?.ToString());
                return;
            }
            ActivitySeasonInfoSubResult subResult = result.result;
            EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_SEASON_CHARGE_BOX_INFO_RECEIVED, subResult);
        }

        /// <summary>
        /// Writes a debug log line and does nothing else.
        /// </summary>
        public void ChargeReturnProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            QDebug.Log("ChargeRebateProdDeliveryMsgRspHandler--->in");
        }

        /// <summary>
        /// Accepts only typeIds listed by RegisterNoReqActivity. Any other id logs an error and
        /// leaves the dictionary unchanged, so flags are never created for new ids.
        /// </summary>
        public void SetNoReqActDic(string typeId, bool noReq)
        {
            if (!this.noReSeqActTypeIds.Contains(typeId))
            {
                QDebug.LogError("unregistered typeId: " + typeId);
                return;
            }
            this.noReSeqActTypeIdDic[typeId] = noReq;
        }

        /// <summary>
        /// TryGetValue leaves result false when the typeId is missing, so an unregistered id reads
        /// as false rather than throwing.
        /// </summary>
        public bool NoReq(string typeId)
        {
            bool result =  false;
            this.noReSeqActTypeIdDic.TryGetValue(typeId, out result );
            return result;
        }

        #region 界面状态

        /// <summary>
        /// Refreshes list data and red points without showing the view. forceClose stays true until
        /// OpenWindow or OpenFuliWindow clears it.
        /// </summary>
        public void UpdateHasRewardInfo()
        {
            this.forceClose = true;
            SendMsgActWxList();
        }

        //activity活动系统
        public bool ActivityRegistered(string typeId) { return this.registeredActivity.ContainsKey(typeId); }

        public string GetTypeIdByActId(string actId)
        {
            // Starting from an empty list keeps both loops valid when actWxResult or its lists are
            // missing.
            List<Act> dataList = new List<Act>();

            // Looks up the list from the last reply first, then the benefit list. The first
            // matching actId wins, and an empty string means neither list has it. A reply with no
            // activity list or no act entries is skipped.
            if (this.actWxResult != null && this.actWxResult.activityList != null && this.actWxResult.activityList.act != null) dataList = this.actWxResult.activityList.act;

            foreach (var item in dataList)
            {
                if (actId == item.actId) return item.typeId;
            }
            // When benefit is null, dataList still holds the first list, and the second loop
            // searches it again with the same outcome.
            if (this.benefit != null) dataList = this.benefit;

            foreach (var item in dataList)
            {
                if (actId == item.actId) return item.typeId;
            }
            return "";
        }

        public string webviewUrl = "";
        /// <summary>
        /// Set by OpenWindowActivity and cleared by CloseWindow.
        /// </summary>
        public string defaultTabId = "";
        public bool showActivity = true ;

        //关闭按钮停止活动请求
        public bool forceClose = false;

        //活动系统数据
        public List<Act> benefit = new List<Act>();
        /// <summary>
        /// The last activity list reply, stored even when empty. GetPreActivityData dereferences it
        /// without null checks.
        /// </summary>
        public ActWxResult actWxResult ;
        public Dictionary<string, ProclaimResult> proclaimResulDict;
        public string curActId;

        public RmbProductPackageResult productPackageResult;
        /// <summary>
        /// These initializers are replaced by the instances Init creates. Code that held the
        /// earlier references would see separate collections.
        /// </summary>
        public List<string> noReSeqActTypeIds = new List<string>();
        public Dictionary<string, bool> noReSeqActTypeIdDic = new Dictionary<string, bool>();
        public Dictionary<string, string> registeredActivity = new Dictionary<string, string>();

        /// <summary>
        /// Filled by MsgActWxListHandler. The requests that index TypeIdToActId directly need that
        /// reply to have mapped their typeId first.
        /// </summary>
        public Dictionary<string, string> ActIdToTypeId = new Dictionary<string, string>();
        public Dictionary<string, string> TypeIdToActId = new Dictionary<string, string>();

        public bool pushSeasonChargeBox = false;

        public ACTCDKEYExchangeRewardGetResult actCDKEYResult;
        public FunsWelfareRewardGetResult funsWelfareRewardResult;

        public ActivityVideoRewardSelectResult videoRewardSelectResult;

        public ActivityBaoxiangResult baoxiangRewardsGetResult;
        public ActivityDuiHuanResult duihuanGetResult;

        public ScoreboardActivityPreview scoreboardActivityPreview;

        public RecruitmentActivityPreview recruitmentActivityPreview;
        public RecruitmentActivityApply recruitmentActivityApply;
        /// <summary>
        /// Copied from the server's hasApplied value by the preview and apply handlers.
        /// </summary>
        public int recruitmentApplied;

        //活动 ——选取活动tab的序号
        public int tomorrowGiftRuleSelectIdx = 1;
        public ActivityTomorrowGiftRuleResult tomorrowGiftRuleResult;

        public ActivityBuyuRewardsInfoResult buyuRewardsInfoResult;

        /// <summary>
        /// Written by the "tomorrow_gift_tip" reply just before UI_ACTIVITY_TOMORROW_GIFT_TIP is
        /// sent.
        /// </summary>
        public long tomorrowGiftTip_MaxChip;
        public int tomorrowGiftTip_MaxDiamond;
        /// <summary>
        /// Set true after the list handler sends the bind-phone info request. It is not reset in
        /// this class.
        /// </summary>
        private bool _isSendBindPhone;
        public string funsWelfareRuleDesc;
        /// <summary>
        /// True when the subscribe info reply has dailyState 0.
        /// </summary>
        public bool showIosSubscribeRedPoint;
        public ActivityVotingResultData votingResultData;

        /// <summary>
        /// Cleared by SendMsgActWxWithActId and set again at the end of MsgActWxHandler.
        /// </summary>
        public bool isCanClickTab = true;

        public bool fromPush { get; protected set; }

        /// <summary>
        /// Does not open the view itself. It records the flags, clears forceClose and requests the
        /// list; the view opens when the "act_wx_activity" reply is handled.
        /// </summary>
        public void OpenWindow(bool showActivity = true, bool fromPush = false)
        {
            this.fromPush = fromPush;
            this.showActivity = showActivity;
            this.forceClose = false;

            SendMsgActWxList();
        }

        /// <summary>
        /// Records the same flags as OpenWindow and clears forceClose, but sends no list request,
        /// so no view opens from this call.
        /// </summary>
        public void OpenFuliWindow(bool showActivity = true, bool fromPush = false)
        {
            this.fromPush = fromPush;
            this.showActivity = showActivity;
            this.forceClose = false;
        }

        /// <summary>
        /// Sets the tab to select and then runs the normal open path. The tab id stays set until
        /// CloseWindow clears it.
        /// </summary>
        public void OpenWindowActivity(string id)
        {
            defaultTabId = id;
            OpenWindow();
        }

        /// <summary>
        /// Also called from several reply error paths. Those paths clear defaultTabId and play the
        /// close sound as well.
        /// </summary>
        public void CloseWindow()
        {
            defaultTabId = "";
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>(true);
            SoundMgr.Instance.PlayVoice("effect_btn_close");
        }
        /// <summary>
        /// Counts activities that have a reward and whose local red point for today is on. For
        /// example, take three acts: the first has a reward and its local check is true, the second
        /// has a reward but its check is false, the third has no reward. The result is 1. The count
        /// is pushed to RedPointMgr even when there is no list, in which case it is 0.
        /// </summary>
        public void UpdateActivityRedPointInfo()
        {
            int number = 0;
            if (actWxResult != null && actWxResult.activityList != null && actWxResult.activityList.act != null)
            {
                try
                {
                    List<Act> actList = actWxResult.activityList.act;

                    for (int i = 0; i < actList.Count; i++)
                    {
                        // The && short-circuits, so RedPointMgr's per-day check runs only for
                        // entries whose hasRewardBool is true.
                        string actId = actList[i].actId;

                        //需求改固定红点放活动大厅 根据活动自实现改动红点方法
                        bool showRedPoint = actList[i].hasRewardBool && MonoSingleton<RedPointMgr>.Instance.GetActivityLocalRedPointToday(actId);

                        if (showRedPoint)
                        {
                            number++;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // number keeps whatever it had counted before the exception. If the first two
                    // of three acts qualify and the third throws, 2 is reported below.
                    QDebug.LogError("UIBulletinActivityMgr.MsgActWxHandler error, err=" + ex.Message);
                }
            }
            MonoSingleton<RedPointMgr>.Instance.UpdateActivityRedpointData(number);
        }

        /// <summary>
        /// The exchange code is sent in a nested actionParams object with location "activity". The
        /// reply is handled by MsgCDKEYExchangeHandlre.
        /// </summary>
        public void SendMsgCDKEYExcRewardGet(string excode)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTCDKEYExchangeVo>(
                "act", AN_GET_ACTIVITY_CDKEY_EXCHANGE_GET);
            ACTCDKEYExchangeVo paramVo = (package.@params as ACTCDKEYExchangeVo);
            paramVo.activityId = CDKEY_EXCHANGE_ACTIVITYID;
            paramVo.actionParams = new ACTCDKEYExchangeCode();
            paramVo.actionParams.exchangeCode = excode;
            paramVo.actionParams.location = "activity"; 
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Only the activityId is set. The reply arrives in ParseMsgCDK as the "receive" action.
        /// </summary>
        public void SendMsgFunsWelfareRewardGet()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTFunswelfareReceieveVo>(
                "act", AN_GET_ACTIVITY_FUNSWELFARE_REWARD_GET);
            ACTFunswelfareReceieveVo paramVo = (package.@params as ACTFunswelfareReceieveVo);
            paramVo.activityId = CDKEY_EXCHANGE_ACTIVITYID;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Sent under the "user" module with the id of the game entered. No handler in this class
        /// matches its reply.
        /// </summary>
        public void SendMsgLoginBuyuSuccess(int enterGameId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<UserEnterAnotherGameVo>("user", "enter_other_game");
            (package.@params as UserEnterAnotherGameVo).enterGameId = enterGameId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Reward id, high flag and actId come from the caller. The reply goes to
        /// ParseMsgBuyuRewardGet, which refreshes WelfareMgr on success.
        /// </summary>
        public void SendMsgGetLoginBuyuRewards(string getId, int isHigh, string actId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTWXGetBuyuRewardsVo>("act_wx", AN_GET_ACTIVITY_BUYU_REWAEDS_GET);

            ACTWXGetBuyuRewardsVo paramVo = (package.@params as ACTWXGetBuyuRewardsVo);
            paramVo.rewardId = getId; 
            paramVo.isHigh = isHigh;
            paramVo.actId = actId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Same shape as the buyu claim. Its reply goes to ParseMsgMajiangRewardGet, which closes
        /// the window on error.
        /// </summary>
        public void SendMsgGetLoginMajiangRewards(string getId, int isHigh, string actId)
        {

            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTWXGetMajiangRewardsVo>("act_wx", AN_GET_ACTIVITY_MAJIANG_REWAEDS_GET);

            ACTWXGetMajiangRewardsVo paramVo = (package.@params as ACTWXGetMajiangRewardsVo);
            paramVo.rewardId = getId; 
            paramVo.isHigh = isHigh;
            paramVo.actId = actId;
            QMsgService.Instance.SendMsg(package);
        }
        #endregion
        /// <summary>
        /// Repeats the last confirmed purchase without asking again. It does nothing until
        /// BuyBaoxiang's confirm callback has stored lastBuyBaoxiangData.
        /// </summary>
        public void BuyBaoxiangAgain()
        {
            if(lastBuyBaoxiangData == null)
            {
                return;
            }
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<BuyStoreVo>(
                "store","buy");
            (package.@params as BuyStoreVo).prodId = lastBuyBaoxiangData.productInfo.id;
            QMsgService.Instance.SendMsg(package);
            EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "BaoXiangBuyAgainClick", "item", this.lastBuyBaoxiangData.productInfo.name);
        }

        /// <summary>
        /// The purchase and the stored lastBuyBaoxiangData happen only inside the confirm callback,
        /// so cancelling leaves the previous record and sends nothing.
        /// </summary>
        public void BuyBaoxiang(ProductCollectionInfosItem _data)
        {
            MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提示", "您确认购买并打开" + _data.productInfo.name + "吗？"
            , "取消", "确定", null, () =>
            {
                this.lastBuyBaoxiangData = _data;
                BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<BuyStoreVo>(
                    "store","buy");
                (package.@params as BuyStoreVo).prodId = _data.productInfo.id;
                QMsgService.Instance.SendMsg(package);
                EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "BaoXiangQueRenClick", "item", _data.productInfo.name);
            });
        }
        public OpenBoxRewardsResult baoxiangReward;
        ProductCollectionInfosItem lastBuyBaoxiangData;
        /// <summary>
        /// Only "show_auto_open_box_rewards" is acted on among "store" replies. The reward is
        /// stored before the popup view opens.
        /// </summary>
        void HandlerBaoxiangOpen(TMsgBody netpackage)
        {
            if (netpackage.ActionName == "show_auto_open_box_rewards")
            {
                this.baoxiangReward = (netpackage.registerObj as OpenBoxRewardsPackage).result;
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBaoxiangRewardPopupsView>();
            }
        }

        /// <summary>
        /// Sends the exchange under action "do_func" with the fixed actId "activity_exchange".
        /// HandlerExchange processes the reply.
        /// </summary>
        public void ExchengItem(string exchangeId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ExchangeItemsVo>(
                "act_wx", "do_func");
            ExchangeItemsVo vo =(package.@params as ExchangeItemsVo);
            vo.exchangeId = exchangeId;
            vo.actId = "activity_exchange";
            QMsgService.Instance.SendMsg(package);
        }
        /// <summary>
        /// A non-zero errcode shows errmsg, and a status other than 1 shows failInfo; both paths
        /// return before any refresh. Success shows a popup when a reward exists, then reloads the
        /// exchange info.
        /// </summary>
        void HandlerExchange(TMsgBody netpackage)
        {
            ExchangeReturnResult result2 = (netpackage.registerObj as ExchangeReturnPackage).result;
            if(result2.errcode != 0)
            {
                GameCommon.ShowTips(result2.errmsg);
                return;
            }
            if(result2.result.status != 1)
            {
                GameCommon.ShowTips(result2.result.failInfo);
                return;
            }
            if(result2.result.reward != null)
            {
                List<RewardItem> items = new List<RewardItem>();
                string itemId = result2.result.reward.itemId;
                long count = result2.result.reward.count;

                string pic;
                // pic_yuan is preferred when it is non-empty, otherwise pic is used.
                if (!string.IsNullOrEmpty(result2.result.reward.pic_yuan))
                {
                    pic = result2.result.reward.pic_yuan;
                }
                else
                {
                    pic = result2.result.reward.pic;
                }

                string desc = result2.result.reward.name;

                RewardItem item = new RewardItem(itemId, pic, desc, count, 0);
                items.Add(item);

                UIRewardPopupsMgr.Instance.OpenWindowNormal(items,null,"确定");
            }
            // Clears the cached exchange data before requesting "ui_info" again, so
            // ParseMsgDuiJiangGet stores fresh data. This also runs when status is 1 but no reward
            // was given.
            duihuanGetResult = null;
            SendMsgActWxWithActId("activity_exchange", AN_GET_ACTIVITY_DUIHUAN);
        }

        /// <summary>
        /// Null results and non-zero codes are dropped silently. Otherwise the whole result goes
        /// out with UI_ACTIVITY_END_GAME_MATCH.
        /// </summary>
        private void ParseMsgEndGameMatch(TMsgBody netpackage)
        {
            ActivityEndGameMatchResult result = (netpackage.registerObj as BulletinEndGameMatchPackage).result;

            if (result != null && result.errcode == 0)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_END_GAME_MATCH, result);
            }
        }

        /// <summary>
        /// On a non-null result with errcode 0 the whole carnival result is sent. Anything else is
        /// dropped.
        /// </summary>
        private void ParseMsgCarvinal(TMsgBody netpackage)
        {
            ActivityCarnivalResult result = (netpackage.registerObj as BulletinCarnivalPackage).result;
            if (result != null && result.errcode == 0)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_CARVINAL, result);
            }
        }

        /// <summary>
        /// On success the red-point flag becomes true when dailyState is 0 and false otherwise, and
        /// then the event is sent.
        /// </summary>
        private void ParseMsgIOSSubscribe(TMsgBody netpackage)
        {
            ActivityIOSSubscribeResult result = (netpackage.registerObj as BulletinIOSSubscribePackage).result;
            if (result != null && result.errcode == 0)
            {
                this.showIosSubscribeRedPoint = result.result.dailyState == 0;
                EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_IOS_SUBSCRIBE,result);
            }
        }

        /// <summary>
        /// Only null is checked, not errcode. The red-point count is recomputed, the rewards are
        /// shown, and the event is sent.
        /// </summary>
        private void ParseMsgIOSSubscribeReward(TMsgBody netpackage)
        {
            ActivityIOSSubscribeRewardResult result = (netpackage.registerObj as BulletinIOSSubscribeRewardPackage).result;
            if (result != null)
            {
                //更新订阅活动显示并显示订阅领取的的额外奖励
                UpdateActivityRedPointInfo();
                this.ShowRewards(result.result.rewards);
                EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_IOS_SUBSCRIBE_RERWARD);
            }
        }

        /// <summary>
        /// A null or empty list returns without opening a popup. Otherwise there is one RewardItem
        /// per reward, in order.
        /// </summary>
        void ShowRewards(List<Reward> rewards)
        {
            if (rewards == null || rewards.Count == 0)
            {
                return;
            }
            List<RewardItem> items = new List<RewardItem>();
            
            for (int i = 0; i < rewards.Count; i++)
            {
                string itemId = rewards[i].itemId;
                string pic = rewards[i].pic;
                string desc = rewards[i].desc;
                long count = rewards[i].count;

                items.Add(new RewardItem(itemId, pic, desc, count, 0));
            }

            UIRewardPopupsMgr.Instance.OpenWindowNormal(items,null,"确定");
        }
        
        /// <summary>
        /// Sends the whole Dy carnival result only for a non-null result with errcode 0.
        /// </summary>
        private void ParseMsgCarvinalDy(TMsgBody netpackage)
        {
            ActivityCarnivalDyResult result = (netpackage.registerObj as BulletinCarnivalDyPackage).result;
            if (result != null && result.errcode == 0)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_CARVINAL_DY, result);
            }
        }

        /// <summary>
        /// Returns the first act with this typeId, or null when none matches. It needs a received
        /// list with a non-null act collection, because actWxResult and its members are
        /// dereferenced directly.
        /// </summary>
        public Act GetPreActivityData(string typeId)
        {
            foreach(var act in this.actWxResult.activityList.act)
            {
                if (act.typeId == typeId) return act;
            }
            return null;
        }


        /// <summary>
        /// On errcode 0 the inner result is sent as UI_ACTIVITY_SIGNINBOX_UPDATE. Other codes are
        /// ignored.
        /// </summary>
        public void ParseMsgSigninBox(TMsgBody netpackage)
        {
            ActivitySigninBoxResp resp = (netpackage.registerObj as ActSigninBoxPackage).result;
            if(resp.errcode == 0)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_SIGNINBOX_UPDATE, resp.result);
            }
        }

        /// <summary>
        /// The actId is read through the TypeIdToActId indexer, which throws when the sign-in
        /// typeId was not in a received list. rewardIndex is passed unchanged.
        /// </summary>
        public void SendMsgSigninBoxRewardGet(int rewardIndex)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTWXActIdGetSigninBoxRewardVo>(
                "act_wx", AN_SIGNIN_BOX_GETREWARD);
            ACTWXActIdGetSigninBoxRewardVo paramVo = (package.@params as ACTWXActIdGetSigninBoxRewardVo);
            paramVo.actId = TypeIdToActId[ACTIVITY_TYPEID_SIGNIN_BOX];
            paramVo.rewardIndex = rewardIndex;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// rankType goes to the server unchanged. The reply raises
        /// UI_ACTIVITY_DEFENDING_ANCHOR_RANKLIST only when errcode is 0.
        /// </summary>
        public void SendMsgDefending_Anchor_Rank(int rankType)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTWXActIdDefend_RankVo>(
                "act_wx", AN_DEFENDING_ANCHOR_RANKLIST);
            ACTWXActIdDefend_RankVo paramVo = (package.@params as ACTWXActIdDefend_RankVo);
            paramVo.actId = TypeIdToActId[ACTIVITY_TYPEID_DEFENDING_ANCHOR_RANKLIST];
            paramVo.rankType = rankType;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Reuses the rank request parameter type but sets only actId, which comes from the
        /// TypeIdToActId indexer for the bonus match typeId.
        /// </summary>
        public void SendMsgBounchMatchRules()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTWXActIdDefend_RankVo>(
                "act_wx", AN_BONUSMATCHRULES);
            ACTWXActIdDefend_RankVo paramVo = (package.@params as ACTWXActIdDefend_RankVo);
            paramVo.actId = TypeIdToActId[ACTIVITY_TYPEID_BONUSMATCHRULES];
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Uses the fixed ACTIVITY_ACTID_SUBSCRIBE instead of a map lookup. The reply goes to
        /// ParseMsgIOSSubscribeReward.
        /// </summary>
        public void SendMsgIOSSubscribeReward()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTWXActIdVo>("act_wx", AN_GET_ACTIVITY_IOS_SUBSCRIBE_REWARD);
            (package.@params as ACTWXActIdVo).actId = ACTIVITY_ACTID_SUBSCRIBE;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// The reply updates votingResultData only when it succeeds, and then resends
        /// UI_ACTIVITY_VOTING.
        /// </summary>
        public void SendMsgUseVoting(string vote)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ActivityVotingVo>("act_wx", AN_VOTING_VOTE);
            ActivityVotingVo paramVo = (package.@params as ActivityVotingVo);
            paramVo.actId = ACTIVITY_ACTID_VOTING;
            paramVo.vote = vote;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// True only when voting data has been received and its voted field is null or empty.
        /// </summary>
        public bool VotingIsShowRedPoint()
        {
            if (votingResultData != null  &&  string.IsNullOrEmpty(votingResultData.voted))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The reply raises UI_ACT_PUSH_MESSAGE_REWARDS with the inner result on errcode 0.
        /// </summary>
        public void SendMsgPushMessageReward()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTWXActIdVo>("act_wx", AN_GET_PUSH_MESSAGE_REWAED);
            (package.@params as ACTWXActIdVo).actId = ACTIVITY_ACTID_PUSH_MESSAGE;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// On success the reply raises UI_ACTIVITY_LUCKY_HUNT with the inner result.
        /// </summary>
        public void SendMsgLuckyHuntInfo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTWXActIdVo>("act_wx", AN_GET_LUCKY_HUNT_INFO);
            (package.@params as ACTWXActIdVo).actId = ACTIVITY_ACTID_LUCKY_HUNT;
            QMsgService.Instance.SendMsg(package);
        }
        
        /// <summary>
        /// Sent with the fixed seven-charge actId under action "weekly_pay_role".
        /// </summary>
        public void SendMsgSevenChargeRoleReward()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTWXActIdVo>("act_wx", "weekly_pay_role");
            (package.@params as ACTWXActIdVo).actId = ACTIVITY_ACTID_SEVEN_CHARGE;
            QMsgService.Instance.SendMsg(package);
        }
        
        /// <summary>
        /// Same actId as the role request but under action "weekly_pay_box".
        /// </summary>
        public void SendMsgSevenChargeBoxReward()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<ACTWXActIdVo>("act_wx", "weekly_pay_box");
            (package.@params as ACTWXActIdVo).actId = ACTIVITY_ACTID_SEVEN_CHARGE;
            QMsgService.Instance.SendMsg(package);
        }


    }
}
