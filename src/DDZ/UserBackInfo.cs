/*
 * Declares data classes for UserBack, NianPai, iOS subscription and free-store reward payloads,
 * plus StoreFreeRewardMgr, a lazily created singleton that runs the free-store reward exchange
 * with the server. Init registers one handler for the "dizhu" command and one for the ad-finished
 * event. A finished ad's caller string picks either the one-step storeFreeReward_reward request or
 * the two-step sfr2_random then sfr2_reward exchange. Replies are dispatched by action name and
 * show a reward popup, then request sfr2_info. That reply refills the cached info and banner lists
 * and raises ECT.SFR2Info for readers of those lists.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using Newtonsoft.Json;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    public class UserBackRedPoint
    {
        public int homepage { get; set; }
        public int loginReward { get; set; }
        public int dailyTask { get; set; }
        public int privilege { get; set; }
        public int recentUpdate { get; set; }
    }

    //获得回流首页数据(action=homepage)
    public class UserBackHomepageResult
    {
        /// <summary>
        /// Most result classes here repeat this action/userId/gameId/tip/isOk header. isOk is an
        /// int here, but the Qixing result classes further down use a bool spelled isOK.
        /// </summary>
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        public string tip { get; set; }
        public string helpText { get; set; }
        public int isOk { get; set; }
        public int remainTime { get; set; }
        /// <summary>
        /// goBackReward and dailyTaskFinalReward reuse UserBackRewardInfo, whose count is an int,
        /// unlike UserBackNewLoginReward.count, which is a long.
        /// </summary>
        public List<UserBackRewardInfo> goBackReward { get; set; }
        public int goBackRewardGot { get; set; }
        public List<UserBackRewardInfo> dailyTaskFinalReward { get; set; }
        public int dailyTaskFinalRewardGot { get; set; }
    }

    //获取回流最近更新列表(action=userbackUpdatePage)
    public class UserBackUpdatePageResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        public int isOk { get; set; }
        public string tip { get; set; }
        /// <summary>
        /// Each update entry carries a single reward object, not a list, alongside its picture,
        /// button text and jump target.
        /// </summary>
        public List<UserBackUpdateInfo> updateList { get; set; }
    }

    public class UserBackUpdateInfo
    {
        public string updateId { get; set; }
        public string bgUrl { get; set; }
        public string buttonText { get; set; }
        public string jumpTo { get; set; }
        public UserBackRewardInfo reward { get; set; }
    }

    //获取回流登录奖励数据(action=userbackLoginReward)
    public class UserBackLoginRewardData
    {
        public List<UserBackRewardInfo> reward { get; set; }
        public int status { get; set; }
    }

    public class UserBackRewardInfo
    {
        public string itemId { get; set; }
        public int count { get; set; }
        public string pic { get; set; }
        public string pic_yuan { get; set; }
        public string desc { get; set; }
        public string tips { get; set; }
    }

    //领取回流登录奖励数据(action=userbackLoginRewardGet)
    public class UserBackLoginRewardResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string tip { get; set; }
        public int isOk { get; set; }
        public int index { get; set; }
        public string updateId { get; set; }
        public List<UserBackRewardInfo> rewards { get; set; }
    }

    //获取回流签到数据(action=userbackSignInV3)
    public class UserBackSignInNewResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        public int isOk { get; set; }
        public string tip { get; set; }
        /// <summary>
        /// Same fields as UserBackSignInResult except loginRewards, which here is a flat list of
        /// UserBackNewLoginReward rather than UserBackSignInReward groups. Code moving between the
        /// two shapes must change the element type.
        /// </summary>
        public List<UserBackNewLoginReward> loginRewards { get; set; }
        public int currentDays { get; set; }
        public int extraUnlocked { get; set; }
        public string extraUnlockProduct { get; set; }
        /// <summary>
        /// extraUnlockPrice is an int here, whereas NianPaiProductInfo and UserBackChangwankaResult
        /// hold their price as a long.
        /// </summary>
        public int extraUnlockPrice { get; set; }
        public string extraUnlockProductName { get; set; }
        public int extraUnlockDiscount { get; set; }
        /// <summary>
        /// rewardsGot is a list of int lists, so each inner list can have its own length; index
        /// into both levels only after checking Count.
        /// </summary>
        public List<List<int>> rewardsGot { get; set; }
    }

    //获取回流签到数据(action=userback/v3/signIn)
    public class UserBackSignInResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        public int isOk { get; set; }
        public string tip { get; set; }
        public List<UserBackSignInReward> loginRewards { get; set; }
        public int currentDays { get; set; }
        public int extraUnlocked { get; set; }
        public string extraUnlockProduct { get; set; }
        public int extraUnlockPrice { get; set; }
        public string extraUnlockProductName { get; set; }
        public int extraUnlockDiscount { get; set; }
        public List<List<int>> rewardsGot { get; set; }
    }

    public class UserBackSignInReward
    {
        public List<UserBackRewardInfo> freeRewards { get; set; }
        public List<UserBackRewardInfo> extraRewards { get; set; }
        /// <summary>
        /// This property named loginRewards holds one UserBackNewLoginReward, not a list, even
        /// though UserBackSignInResult.loginRewards is a list.
        /// </summary>
        public UserBackNewLoginReward loginRewards { get; set; }
    }

    //领取回流签到奖励数据(action=userback/v3/getSignInReward)
    public class UserBackSignInGetRewardResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        public int isOk { get; set; }
        public string tip { get; set; }
        public List<UserBackRewardInfo> rewards { get; set; }
    }

    //购买回流签到奖励数据(action=userback/v3/buyProduct)
    public class UserBackSignInBuyProductResult
    {
        /// <summary>
        /// Only the shared header fields, so the purchase outcome is carried by isOk and tip alone.
        /// </summary>
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        public int isOk { get; set; }
        public string tip { get; set; }
    }

    public class UserBackNewLoginReward
    {
        public string itemId { get; set; }
        public long count { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        public int isSpecial { get; set; }
        public int status { get; set; }
    }

    //获得任务列表(action=userbackTaskList)
    public class UserBackTaskInfo
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int isOk { get; set; }
        public string tip { get; set; }
        public int currentExp { get; set; }
        /// <summary>
        /// dailyTasks is a list of task groups, each group itself a list of UserBackTaskInfoData.
        /// </summary>
        public List<List<UserBackTaskInfoData>> dailyTasks { get; set; }
        public List<UserBackBoxInfoData> expRewards { get; set; }
        /// <summary>
        /// expRewardsState is a separate int list next to expRewards; nothing here ties its length
        /// to expRewards, so index into it with a bounds check.
        /// </summary>
        public List<int> expRewardsState { get; set; }
    }

    public class UserBackTaskInfoData
    {
        /// <summary>
        /// taskId is an int here but a string in UserBackTaskRewardResult, so matching a claim
        /// reply to a task needs a conversion.
        /// </summary>
        public int taskId { get; set; }
        public int subTaskId { get; set; }
        public string desc { get; set; }
        public int state { get; set; }         //状态 - 1：领完了,2：去完成,3：待领取
        public int expCount { get; set; }
        /// <summary>
        /// progress and totalProgress are plain ints; a ratio computed from them must guard against
        /// totalProgress being zero.
        /// </summary>
        public int progress { get; set; }
        public int totalProgress { get; set; }
        public string todo { get; set; }   //任务跳转的标志eventA去场次页面eventC去商城  eventH话费
    }

    public class UserBackBoxInfoData
    {
        public int exp { get; set; }
        /// <summary>
        /// Uses UserBackRewardInfoData, which has the same members as UserBackRewardInfo minus
        /// pic_yuan.
        /// </summary>
        public List<UserBackRewardInfoData> rewards { get; set; }
    }

    public class UserBackRewardInfoData
    {
        public int count { get; set; }
        public string itemId { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        public string tips { get; set; }
    }

    //user/v3/taskList 任务跳转传参
    public class UserBackTaskJump
    {
        public string jumpType { get; set; }
        public UserBackJumpMode @params { get; set; }
    }
    public class UserBackJumpMode
    {
        public string playMode { get; set; }
        public string tab { get; set; }
    }

    //领取回流登录任务奖励
    public class UserBackTaskRewardResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        public string taskId { get; set; }
        public int isOk { get; set; }
        public string tip { get; set; }
        public int subTaskId { get; set; }
        public int expAdd { get; set; }
        public int expNow { get; set; }
    }

    public class UserBackChangwankaResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        public string pic { get; set; }
        public string desc { get; set; }
        public int sendDays { get; set; }
        public int originalSendDays { get; set; }
        /// <summary>
        /// price is a long while originalPrice is an int, so comparing or subtracting them widens
        /// originalPrice to long.
        /// </summary>
        public long price { get; set; }
        public int originalPrice { get; set; }
        public string productId { get; set; }
        public string name { get; set; }
        public int status { get; set; }
    }

    public class UserBackPrivilegeResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        public int isOk { get; set; }
        public string tip { get; set; }
        public List<string> privilegeInfo { get; set; }
        /// <summary>
        /// cumulativeRewardState is a bool here but an int in UserBackNewPrivilegeResult.
        /// privilegeInfo is a string list, where that class has a single privilegeMulti string.
        /// </summary>
        public bool cumulativeRewardState { get; set; }
        public int doushenOpen { get; set; }
    }

    public class UserBackNewPrivilegeResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        public int isOk { get; set; }
        public string tip { get; set; }
        public string privilegeMulti { get; set; }
        public int cumulativeRewardState { get; set; }
        public int doushenOpen { get; set; }
        public int monthlyCardButtonState { get; set; }
        public int monthlyCardTrailLeftTime { get; set; }
        public YueKaPreInfo monthlyCardInfo { get; set; }
    }

    public class UserBackPrivilegeGetCumulativeResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        public int isOk { get; set; }
        public string tip { get; set; }
    }

    //获取包含xx产品的礼包信息
    public class NianPaiProductResult
    {
        /// <summary>
        /// Despite the Result suffix, this class carries only header fields and no product data;
        /// NianPaiProductInfoResult holds the product under cuopaiProductInfo.
        /// </summary>
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        public int roomId { get; set; }
        public string clientId { get; set; }
    }

    public class NianPaiProductInfoResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        public int roomId { get; set; }
        public string clientId { get; set; }
        public NianPaiProductInfo cuopaiProductInfo { get; set; }
    }

    public class NianPaiProductInfo
    {
        public string productId { get; set; }
        public long price { get; set; }
        public string buyType { get; set; }
        public string pic { get; set; }
        public int itemCount { get; set; }  //卡片数量
        public string appInfo { get; set; }
        public string displayName { get; set; }
    }

    //获取撮牌配置开关
    public class NianPaiSettingInfoResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        public int roomId { get; set; }
        public string clientId { get; set; }
        public int cuopaiSetting { get; set; }  //撮牌配置开关
        public int cuopaiSwitch { get; set; }   //是否展示撮牌（玩家选择的开关状态）
        public int cuopaiItemCount { get; set; }    //发送聊天的消息的道具数量
    }
    //购买礼包道具（看视频领到的 不是购买）
    public class NianPaiProductBuyResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int cuopaiItemAddCount { get; set; }  //购买成功后增加的 撮牌道具数量
    }
    //客户端发送 撮牌开关 状态
    public class NianPaiSettingSwitchResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public int cuopaiSwitch { get; set; }  
    }

        public class StoreIOSSubInfoResult
        {
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public string desc {  get; set; }
        public int subType { get; set; }
        public int dailyState { get; set; }
        public int showBaseCardCount { get; set; }
        public int qixingReviveCount { get; set; }
        public string expireTime { get; set; }
        /// <summary>
        /// expireTime is a string and leftSeconds an int; neither is derived from the other here.
        /// </summary>
        public int leftSeconds { get; set; }
        public  List<PrivilegeItem> privileges { get; set; }
        public List<Reward> dailyRewards { get; set; }
        public List<Reward> subRewards { get; set; }
        public  List< StoreProductItem> products { get; set; }
        /// <summary>
        /// mail is a public field, unlike every other member, which is a property; Newtonsoft.Json,
        /// imported above, handles public fields by default, so it still maps to a mail key.
        /// </summary>
        public string mail;
    }



    public class  StoreIOSSubRewardsResult {
        public string action { get; set; }
        public  int userId { get; set; }
        /// <summary>
        /// Reports failure through errMsg rather than the isOk/tip pair the UserBack results use.
        /// </summary>
        public string errMsg { get; set; }
        public List<Reward> rewards { get; set; }
    }



    /*
     * 特权
     */

    public class  PrivilegeItem {
        public int count { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        public string type { get; set; }
    }
    /*
      * 奇形精品购点击炸弹领取
      */
    public class IOSSubQixingReviveResult {
        public bool isOK { get; set; }
        public string errMsg { get; set; }
        public List<Reward> rewards { get; set; }
    }


    public class RevivalCoinQixingResult {
        /// <summary>
        /// Same shape as IOSSubQixingReviveResult: a bool flag, an error message and a Reward list.
        /// </summary>
        public bool isOK { get; set; }
        public string errMsg { get; set; }
        public List<Reward> rewards { get; set; }
    }

    public class StoreFreeRewardRewardMsgVo : BaseSendActionVo
    {
        /// <summary>
        /// Filled by SendMsgStoreFreeRewardReward. From the ad handler, isHighMulti is 0 for coin
        /// and diamond and 1 for the special reward.
        /// </summary>
        public int typeId { get; set; }
        public int isHighMulti { get; set; }
    }

    /*
  * 免费领金币、钻石等物品
  */

    public class StoreFreeRewardInfo
    {
        /*
         * typeId： 1：金币；2：钻石
         */
        public int typeId { get; set; }
        public int limit { get; set; }
        public int userCount { get; set; }
        /// <summary>
        /// range is a list of ints with no fixed length here, so index into it only after checking
        /// Count.
        /// </summary>
        public List<int> range { get; set; }
        /// <summary>
        /// chip and multi are nullable, so a reply without them leaves null rather than 0 and
        /// readers must check HasValue.
        /// </summary>
        public int? chip { get; set; }
        public int? multi { get; set; }
    }

    /*
     * reward
     */
    public class StoreFreeRewardRewardItem
    {
        public string itemId { get; set; }
        /// <summary>
        /// There is no pic member, which is why the popup built from these items passes an empty
        /// picture string.
        /// </summary>
        public int count { get; set; }
    }

    /*
 * leftCount
 * type typeId
 */
    public class StoreFreeRewardRewardResult
    {
        /// <summary>
        /// Stored whole on the manager as storeFreeRewardRewardResult when a storeFreeReward_reward
        /// reply arrives; only reward is read there.
        /// </summary>
        public List<StoreFreeRewardRewardItem> reward { get; set; }
        public int leftCount { get; set; }
        public int type { get; set; }
        public int isHighMulti { get; set; }
    }

    public class StoreFreeRewardMgr
    {

        /// <summary>
        /// Action names sent and received under the shared "dizhu" command; ParseMsgStoreFreeReward
        /// switches on these exact strings.
        /// </summary>
        private const string AN_STORE_FREE_REWARD_REWARD = "storeFreeReward_reward";
        /// <summary>
        /// Caller-type markers matched by substring in WatchVedioHandler. The first routes to the
        /// one-step reward request, and the second to the sfr2 random-then-reward exchange.
        /// </summary>
        public const string STR_ADS_FOR_FREE_STORE_REWARD = "playAdsForFreeStoreReward";
        public const string STORE_FREE_AD_REWARD = "store_free_ad_reward";

        public const string ANCTION_SFR2_INFO = "sfr2_info";
        public const string ANCTION_SFR2_RANDOM = "sfr2_random";
        public const string ANCTION_SFR2_REWARD = "sfr2_reward";
        public const int INT_FREE_REWARD_TYPE_CHIP = 1;  //金币
        public const int INT_FREE_REWARD_TYPE_DIAMOND = 2;  //钻石
        public const int INT_FREE_REWARD_TYPE_SPECIAL = 3; //特殊的奖励
        /// <summary>
        /// Shares the value 3 with INT_FREE_REWARD_TYPE_SPECIAL, so both names select the same
        /// switch cases.
        /// </summary>
        public const int INT_FREE_REWARD_TYPE_ITEM = 3; //特殊的奖励

        /// <summary>
        /// One command name serves every request and the registered reply handler, so replies for
        /// other dizhu actions also reach ParseMsgStoreFreeReward and fall to its default case.
        /// </summary>
        private const string cmdName = "dizhu";

        private static StoreFreeRewardMgr instance;
        public static StoreFreeRewardMgr Instance
        {
            get
            {
                // Created on first access; with the private constructor below, code outside the
                // class reaches the manager only through this property.
                return instance ?? (instance = new StoreFreeRewardMgr());
            }
        }

        /// <summary>
        /// Last storeFreeReward_reward reply, replaced on each such reply; null until the first one
        /// arrives.
        /// </summary>
        public StoreFreeRewardRewardResult storeFreeRewardRewardResult;
        /// <summary>
        /// Both lists are created in Init and refilled in place by DealRewardInfo. The getters
        /// below return these same objects, so a held reference sees later refills.
        /// </summary>
        List<StoreFreeReward2InfoItem> sfr2InfoList;
        List<StoreFreeBannerInfoItem> sfr2BannerInfoList;
        /// <summary>
        /// Set by the first Init, so repeated Init calls do not register the handlers twice or
        /// replace the lists.
        /// </summary>
        bool _inited;
        StoreFreeRewardMgr()
        {
        }

        public void Init()
        {
            if (_inited) return;

            _inited = true;
            sfr2InfoList = new List<StoreFreeReward2InfoItem>();
            sfr2BannerInfoList = new List<StoreFreeBannerInfoItem>();
            RegisterMsgHandler();
        }
        public void Destroy()
        {
            UnRegisterMsgHandler();
        }
        public void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg(cmdName, ParseMsgStoreFreeReward);
            // The ad-finished event delivers a "result#callerType" string to WatchVedioHandler.
            EventCenter.Instance.Register(ECT.FreeRewardWatchAD, WatchVedioHandler);
        }

        public void UnRegisterMsgHandler()
        {
            // Passes the same method groups as RegisterMsgHandler, since delegates built from the
            // same instance method compare equal and can be matched for removal.
            QMsgService.Instance.UnregisterMsg(cmdName, ParseMsgStoreFreeReward);
            EventCenter.Instance.Unregister(ECT.FreeRewardWatchAD, WatchVedioHandler);
        }

        private void ParseMsgStoreFreeReward(TMsgBody netpackage)
        {
            // Each branch casts registerObj to the package type for its action; any other action
            // is ignored.
            switch (netpackage.ActionName)
            {
                case AN_STORE_FREE_REWARD_REWARD:
                    {
                        StoreFreeRewardRewardMsgHandler(netpackage);
                    }
                    break;
                case ANCTION_SFR2_INFO:
                    {
                        DealRewardInfo(netpackage);
                    }
                    break;
                case ANCTION_SFR2_RANDOM:
                    {
                        DealRewardRandom(netpackage);
                    }
                    break;
                case ANCTION_SFR2_REWARD:
                    {
                        DealSFR2Reward(netpackage);
                    }
                    break;
                default:
                    break;
            }
        }

        private void StoreFreeRewardRewardMsgHandler(TMsgBody netpackage)
        {
            // registerObj must be a StoreFreeRewardPackage for this action, otherwise the explicit
            // cast throws InvalidCastException.
            storeFreeRewardRewardResult = ((StoreFreeRewardPackage)netpackage.registerObj).result;
            if (storeFreeRewardRewardResult.reward != null && storeFreeRewardRewardResult.reward.Count > 0)
            {
                
                // Any open normal popup is closed in both branches, so an empty or null reward
                // list still dismisses it.
                UIRewardPopupsMgr.Instance.CloseWindowNormal();
                List<RewardItem> list = new List<RewardItem>();
                for (int i = 0; i < storeFreeRewardRewardResult.reward.Count; i++)
                {
                    StoreFreeRewardRewardItem item = storeFreeRewardRewardResult.reward[i];
                    // Descriptions come from GeneralRewardUtil by item id, since the reply items
                    // carry only itemId and count.
                    string desc = GeneralRewardUtil.GetDescByItemId(item.itemId);
                    list.Add(new RewardItem(item.itemId, "", desc, item.count));
                }
                UIRewardPopupsMgr.Instance.OpenWindowNormal(list, null, "确定");
            }
            else
            {
                UIRewardPopupsMgr.Instance.CloseWindowNormal();
            }
            // Init returns at once if it has already run. Calling it here makes sure the sfr2
            // lists exist before the requested sfr2_info reply is handled, and the info is
            // re-requested whether or not any reward was given.
            Init();
            SendSFR2Info();
        }

        void WatchVedioHandler(string param)
        {
            // param is "result#callerType". ss[1] throws IndexOutOfRangeException when there is no
            // '#', and int.Parse throws FormatException on a non-numeric result.
            string[] ss = param.Split('#');
            int result = int.Parse(ss[0]);
            string callerType = ss[1];

            // Only result 1 acts; any other result requests nothing.
            if (result == 1)//看完视频
            {
                if (callerType.Contains(STR_ADS_FOR_FREE_STORE_REWARD))
                {
                    // For example, "1#playAdsForFreeStoreReward-2" gives result 1, tmp[1] "2" and
                    // typeId 2, so a diamond request with isHighMulti 0 is sent and
                    // FreeStoreDiamondWatchVedioOver is tracked. tmp[1] is the second
                    // dash-separated piece, so an earlier dash in the caller string would shift
                    // it.
                    string[] tmp = callerType.Split('-');
                    int typeId = int.Parse(tmp[1]);
                    switch (typeId)
                    {
                        case INT_FREE_REWARD_TYPE_CHIP:
                        case INT_FREE_REWARD_TYPE_DIAMOND:
                            SendMsgStoreFreeRewardReward(typeId, 0);
                            Instance.ClickGetButtonReport(typeId, true, false);
                            break;
                        // Type 3 is sent with isHighMulti 1. Because watchVedioOver is true, the
                        // report tracks FreeStoreSpecialWatchVedioOver, not the Multi event.
                        case INT_FREE_REWARD_TYPE_SPECIAL:
                            SendMsgStoreFreeRewardReward(typeId, 1);
                            Instance.ClickGetButtonReport(INT_FREE_REWARD_TYPE_SPECIAL, true, true);
                            break;
                    }
                }
                else if (callerType.Contains(STORE_FREE_AD_REWARD))
                {
                    // Same parsing as above. Types 1 to 3 start the two-step exchange by asking
                    // the server to roll rewards, and any other type is dropped.
                    string[] tmp = callerType.Split('-');
                    int typeId = int.Parse(tmp[1]);
                    switch (typeId)
                    {
                        case 1:
                        case 2:
                        case 3:
                            {
                                SendSFR2Random(typeId);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        public void SendMsgStoreFreeRewardReward(int typeId, int isHighMulti)
        {
            // The cast below assumes @params is the StoreFreeRewardRewardMsgVo named by the
            // generic argument.
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<StoreFreeRewardRewardMsgVo>(cmdName, AN_STORE_FREE_REWARD_REWARD);
            StoreFreeRewardRewardMsgVo dataVo = (StoreFreeRewardRewardMsgVo)sendPackage.@params;
            dataVo.typeId = typeId;
            dataVo.isHighMulti = isHighMulti;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void ClickGetButtonReport(int typeId, bool watchVedioOver, bool isHighMulti)
        {
            // Maps type and outcome to one analytics event; types outside 1 to 3 track nothing.
            switch (typeId)
            {
                case INT_FREE_REWARD_TYPE_CHIP:
                    {
                        if (watchVedioOver)
                            EvmeTia.GAManager.Instance.track("FreeStoreCoinWatchVedioOver");
                        else
                            EvmeTia.GAManager.Instance.track("FreeStoreClickCoinGetButton");
                    }
                    break;
                case INT_FREE_REWARD_TYPE_DIAMOND:
                    {
                        if (watchVedioOver)
                            EvmeTia.GAManager.Instance.track("FreeStoreDiamondWatchVedioOver");
                        else
                            EvmeTia.GAManager.Instance.track("FreeStoreDiamondClickGetButton");
                    }
                    break;
                case INT_FREE_REWARD_TYPE_SPECIAL:
                    {
                        // watchVedioOver is checked first, so isHighMulti only chooses between the
                        // Multi and Base click events when no video was finished.
                        if (watchVedioOver) EvmeTia.GAManager.Instance.track("FreeStoreSpecialWatchVedioOver");
                        else if (isHighMulti) EvmeTia.GAManager.Instance.track("FreeStoreSpecialClickButtonMulti");
                        else EvmeTia.GAManager.Instance.track("FreeStoreSpecialClickButtonBase");
                    }
                    break;
            }
        }

        /// <summary>
        /// 播放广告
        /// </summary>
        /// <param name="callerType"></param>
        public void PlayAds(string callerType)
        {

            QDebug.Log("PlayAds begin " + callerType);
        }

        public List<StoreFreeReward2InfoItem> GetStoreFreeRewardInfo()
        {
            // Returns the live cached list, not a copy: it is empty until the first sfr2_info
            // reply and null if Init has not run.
            return sfr2InfoList;
        }

        public List<StoreFreeBannerInfoItem> GetFreeBannerInfo()
        {
            return sfr2BannerInfoList;
        }

        public void SendSFR2Info()
        {
            // Sends the action with no extra fields set; the reply is handled by DealRewardInfo.
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<BaseSendActionVoImpl>(cmdName, ANCTION_SFR2_INFO);
            BaseSendActionVoImpl dataVo = (BaseSendActionVoImpl)sendPackage.@params;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendSFR2Random(int typeId)
        {
            // First step of the two-step exchange; DealRewardRandom echoes the reply's rolled
            // rewards back through SendSFR2Reward.
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<Store2RandomMsgVo>(cmdName, ANCTION_SFR2_RANDOM);
            Store2RandomMsgVo dataVo = (Store2RandomMsgVo)sendPackage.@params;
            dataVo.typeId = typeId;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendSFR2Reward(int typeId, List<Store2RandomItem> list)
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<Store2RewardMsgVo>(cmdName, ANCTION_SFR2_REWARD);
            Store2RewardMsgVo dataVo = (Store2RewardMsgVo)sendPackage.@params;
            dataVo.typeId = typeId;
            // index and isHighMulti are fixed at -100 and 0 for every call; only typeId and the
            // reward list vary.
            dataVo.index = -100;
            dataVo.isHighMulti = 0;
            // list is the rewards from the sfr2_random reply, passed through unchanged.
            dataVo.rewardReturn = list;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        private void DealRewardInfo(TMsgBody netpackage)
        {
            // Clears before refilling so the cache holds only the latest reply. If rewardInfo is
            // null, the loop below throws after this clear, leaving the info list empty and the
            // banner list unchanged.
            sfr2InfoList.Clear();
            StoreFreeReward2InfoResult result = ((StoreSfrd2InfoPackage)netpackage.registerObj).result;
            for (int i = 0; i < result.rewardInfo.Count; i++)
            {
                sfr2InfoList.Add(result.rewardInfo[i]);
            }
            sfr2BannerInfoList.Clear();
            for (int i = 0; i < result.bannerInfo.Count; i++)
            {
                sfr2BannerInfoList.Add(result.bannerInfo[i]);
            }
            // Raised only after both lists are refilled, so listeners can read them through the
            // getters.
            EventCenter.Instance.SendEvent(ECT.SFR2Info);
        }

        private void DealRewardRandom(TMsgBody netpackage)
        {
            Store2RandomResult result = ((StoreSfrd2RandomPackage)netpackage.registerObj).result;
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            // Code 0 means success. The rolled rewards go straight back to the server, with no
            // popup until the sfr2_reward reply.
            if (result.code == 0)
            {
                SendSFR2Reward(result.typeId, result.rewards);
            }
            else
            {
                // Any nonzero code only shows a failure tip, and the exchange stops here.
                GameCommon.ShowTips("领奖失败");
            }
        }

        private void DealSFR2Reward(TMsgBody netpackage)
        {
            Store2RewardResult result = ((StoreSfrd2RewardPackage)netpackage.registerObj).result;
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            // Code 0 shows the rewards and then re-requests sfr2_info to refresh the cached lists;
            // a nonzero code only shows a tip and skips the refresh.
            if (result.code == 0)
            {
                List<RewardItem> reward = new List<RewardItem>();
                // The null check sits in the loop condition, so a null reward list yields an empty
                // popup rather than an exception.
                for (int i = 0; result.reward != null && i < result.reward.Count; i++)
                {
                    Store2RandomItem item = result.reward[i];
                    string desc = GeneralRewardUtil.GetDescByItemId(item.itemId);
                    reward.Add(new RewardItem(item.itemId, item.pic, desc, item.count));
                }
                UIRewardPopupsMgr.Instance.OpenWindowNormal(reward, null, "确定");
                SendSFR2Info();

                return;
            }
            else
            {
                GameCommon.ShowTips("领奖失败");
            }
        }
    }
}
