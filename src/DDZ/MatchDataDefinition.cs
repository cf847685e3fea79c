/*
 * Holds the JSON response shapes for match results, match rankings, the peak race event, anchor
 * and system competitions, and the turntable draw. Each shape is read by binding JSON keys to
 * member names. Most responses come as a type ending in Package or PKG that derives from
 * BaseNetReadPackage and holds a single result member. That member points to a payload class,
 * which nests the list and object classes declared alongside it. Payloads mix auto-properties and
 * public fields; Newtonsoft.Json binds both the same way, so the member names themselves are the
 * wire contract. Several payload types, such as DailyTaskItem and DistributionRules, are shared by
 * more than one response.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// Unlike the package types below, this payload does not derive from BaseNetReadPackage and has
    /// no result wrapper, so it is read as the payload itself. Keys left out of the JSON leave the
    /// defaults: 0 for the ints, null for the strings and lists, and false for isInvitational.
    /// </summary>
    public class MatchOverRes
    {
        public int roomId { get; set; }
        public string mixId { get; set; }
        public string rewardId { get; set; }
        public int reason { get; set; }
        public int rank { get; set; }
        public int score { get; set; }
        public string info { get; set; }
        public int mucount { get; set; }
        public string date { get; set; }
        public string time { get; set; }
        public string mname { get; set; }
        /// <summary>
        /// Null when the key is absent, so code that iterates reward, feeList or rankHist has to
        /// check for null first.
        /// </summary>
        public List<Reward> reward { get; set; }
        public string rewardDesc { get; set; }
        public List<MatchFee> feeList { get; set; }
        public int matchSwitch { get; set; }
        public string bgUrl { get; set; }
        public string effectName { get; set; }
        public string fontColor { get; set; }
        /// <summary>
        /// A nested list: each inner List&lt;int&gt; is read from one inner JSON array, and nothing
        /// here requires the inner arrays to share a length.
        /// </summary>
        public List<List<int>> rankHist { get; set; }
        /// <summary>
        /// Typed with a class nested under Table, so the JSON object under this key binds by that
        /// class's own member names.
        /// </summary>
        public Table.ResurgenceGiftData reviveBundle { get; set; }
        public bool isInvitational { get; set; }
        public int uiType { get; set; }
    }


    /// <summary>
    /// Wraps the ranking payload, which the JSON carries under the key result to match the member
    /// name.
    /// </summary>
    public class MatchRankPackage : BaseNetReadPackage
    {
        public MatchRankRes result { get; set; }
    }
    public class MatchRankRes
    {
        public int roomId { get; set; }
        public string mixId { get; set; }
        public int totalCount { get; set; }
        /// <summary>
        /// totalCount is read separately from this list, so the number of entries here is not tied
        /// to it.
        /// </summary>
        public List<MatchRankData> mranks { get; set; }
    }
    public class MatchRankData
    {
        public int userId { get; set; }
        public string name { get; set; }
        public int score { get; set; }
        public int rank { get; set; }
    }

    public class NewYearCompetitionReadVoPKG : BaseNetReadPackage
    {
        public NewYearCompetitionReadVo result { get; set; }
    }
    public class NewYearCompetitionReadVo
    {
        /// <summary>
        /// A public field rather than a property; Newtonsoft.Json binds it all the same, and an
        /// absent key leaves it at 0.
        /// </summary>
        public int starBean;
    }

    public class PeakMatchInfoPackage : BaseNetReadPackage
    {
        public PeakMatchInfo result { get; set; }
    }
    public class PeakMatchInfo
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public int leftTime { get; set; }
        /// <summary>
        /// Declared as a long, so coin totals above the int range still fit.
        /// </summary>
        public long giftCoin { get; set; }
        public List<string> peakAnchorAvatarList { get; set; }
        public int currentDay { get; set; }
        public bool isAnchor { get; set; }
        /// <summary>
        /// The class is named PeakMacthRedPoint as spelled. Renaming the class does not affect
        /// binding, but renaming dailyTasks or dailyChargeTasks would stop their keys from binding.
        /// </summary>
        public PeakMacthRedPoint redPoint { get; set; }
    }

    public class PeakMacthRedPoint
    {
        public int dailyTasks { get; set; }
        public int dailyChargeTasks { get; set; }
    }

    // 排行榜请求响应
    public class PeakRaceRankListPackage : BaseNetReadPackage
    {
        public PeakRaceRankList result { get; set; }
    }
    /// <summary>
    /// A paged reply. page, totalPage and perPageCount describe the slice held in rankList, while
    /// rank, score and rankShow are separate top-level values.
    /// </summary>
    public class PeakRaceRankList
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public List<PeakRaceRankListItem> rankList { get; set; }
        public int page { get; set; }
        public int totalPage { get; set; }
        public int perPageCount { get; set; }
        public int rank { get; set; }
        /// <summary>
        /// score is an int here, while PeakRaceRankListItem.score is a long, so a JSON number above
        /// int.MaxValue converts only into the item member.
        /// </summary>
        public int score { get; set; }
        public int rankShow { get; set; }
    }
    public class PeakRaceRankListItem
    {
        /// <summary>
        /// The snake-case user_id differs from the camelCase keys around it. Case-insensitive
        /// matching does not cover the underscore, so the member must keep exactly this spelling to
        /// bind.
        /// </summary>
        public int user_id { get; set; }
        public int rank { get; set; }
        public string name { get; set; }
        public string avatar { get; set; }
        public long score { get; set; }
        public List<RewardItem> rewards { get; set; }
    }

    // 今日排行榜请求响应
    public class PeakRaceTodayRankListPackage : BaseNetReadPackage
    {
        public PeakRaceTodayRankListResult result { get; set; }
    }
    /// <summary>
    /// Carries the same paging and rank members as PeakRaceRankList, plus currentDay, leftTime and
    /// existSupportedAnchor. Its items carry fansCount in place of the rewards list.
    /// </summary>
    public class PeakRaceTodayRankListResult
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public int currentDay { get; set; }
        public int leftTime { get; set; }
        public bool existSupportedAnchor { get; set; }
        public List<PeakRaceTodayRankListItem> rankList { get; set; }
        public int page { get; set; }
        public int totalPage { get; set; }
        public int perPageCount { get; set; }
        public int rank { get; set; }
        public int score { get; set; }
        public int rankShow { get; set; }
    }
    public class PeakRaceTodayRankListItem
    {
        public int user_id { get; set; }
        public int rank { get; set; }
        public string name { get; set; }
        public string avatar { get; set; }
        public long score { get; set; }
        public long fansCount { get; set; }
    }

    // 排位赛主播列表请求响应
    public class PeakRaceAnchorListPackage : BaseNetReadPackage
    {
        public PeakRaceAnchorListResult result { get; set; }
    }
    /// <summary>
    /// Paged like the rank lists, but it has no rank or score members of its own.
    /// </summary>
    public  class PeakRaceAnchorListResult
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public int page { get; set; }
        public int totalPage { get; set; }
        public int perPageCount { get; set; }
        public List<PeakRaceAnchorItem> anchorList { get; set; }
    }

    public class PeakRaceAnchorItem
    {
        public int id { get; set; }
        public string avatar { get; set; }
        public int rank { get; set; }
        /// <summary>
        /// A bool that reads as false when the key is absent.
        /// </summary>
        public bool pokerUnionJoined { get; set; }
        public string name { get; set; }
    }

    // 获取主播信息
    public class PeakMatchAnchorInfoPackage : BaseNetReadPackage
    {
        public PeakMatchAnchorInfo result { get; set; }
    }
    /// <summary>
    /// Puts the anchor's profile strings, the anchor's rank and score, the gift catalogue in gifts,
    /// and the canSendGift flag into one reply.
    /// </summary>
    public class PeakMatchAnchorInfo
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public List<PeakMatchAnchorGift> gifts { get; set; }
        public string avatar { get; set; }
        public int anchorUserId { get; set; }
        public string introduction { get; set; }
        public string name { get; set; }
        public string platform { get; set; }
        public string preferredGameplay { get; set; }
        public int rank { get; set; }
        public long score { get; set; }
        public bool canSendGift { get; set; }
    }
    public class PeakMatchAnchorGift
    {
        public int id { get; set; }
        /// <summary>
        /// The price is a list of RewardItem, so one gift can be priced in several items at once.
        /// </summary>
        public List<RewardItem> price { get; set; }
        public int score { get; set; }
    }

    // 送礼物（通用）
    public class PeakMatchSendGiftPackage : BaseNetReadPackage
    {
        public PeakMatchSendGift result { get; set; }
    }
    /// <summary>
    /// Carries newGiftCoinCount, rank, score and backRewards together with giftId, so a single
    /// reply holds every value that changes after a send.
    /// </summary>
    public class PeakMatchSendGift
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public long newGiftCoinCount { get; set; }
        public List<RewardItem> backRewards { get; set; }
        public int rank { get; set; }
        public long score { get; set; }
        public int giftId { get; set; }
    }

    // 任务信息
    public class PeakRaceTaskInfoPackage : BaseNetReadPackage
    {
        public PeakRaceTaskInfoResult result { get; set; }
    }
    public class PeakRaceTaskInfoResult
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public long timestamp { get; set; }
        public PeakRaceSignInInfo signInInfo { get; set; }
        /// <summary>
        /// DailyTaskItem is also used by PeakRaceChargeInfoResult.dailyChargeTasks, so any change
        /// to it alters both replies.
        /// </summary>
        public List<DailyTaskItem> dailyTasks { get; set; }
    }
    public class PeakRaceSignInInfo
    {
        public int progress { get; set; }
        /// <summary>
        /// progress is a single int, and each node in nodeList carries its own int goal, so the two
        /// compare directly.
        /// </summary>
        public List<nodeRewardInfo> nodeList { get; set; }
    }
    /// <summary>
    /// The lowercase class name does not take part in binding; only goal, rewards and recvStat must
    /// match the JSON keys.
    /// </summary>
    public class nodeRewardInfo
    {
        public int goal { get; set; }
        public List<RewardItem> rewards { get; set; }
        public int recvStat { get; set; }
    }

    public class DailyTaskItem
    {
        public int taskId { get; set; }
        public int subTaskId { get; set; }
        public string taskType { get; set; }
        public string desc { get; set; }
        public int sortId { get; set; }
        public int state { get; set; }
        public List<RewardItem> rewards { get; set; }
        /// <summary>
        /// progress and totalProgress are longs here, unlike the int progress of
        /// PeakRaceSignInInfo.
        /// </summary>
        public long progress { get; set; }
        public string todo { get; set; }
        public long totalProgress { get; set; }
    }

    // 充值赛事情信息
    public class PeakRaceChargeInfoPackage : BaseNetReadPackage
    {
        public PeakRaceChargeInfoResult result { get; set; }
    }
    public class PeakRaceChargeInfoResult
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public long timestamp { get; set; }
        /// <summary>
        /// Reuses DailyTaskItem, so charge tasks and daily tasks share one item shape.
        /// </summary>
        public List<DailyTaskItem> dailyChargeTasks { get; set; }
    }

    // 领取任务奖励
    public class PeakRaceTaskRewardsPackage : BaseNetReadPackage
    {
        public PeakRaceTaskRewardsResult result { get; set; }
    }
    /// <summary>
    /// taskId and subTaskId have the same int pair as DailyTaskItem, which lets a reply be matched
    /// to the task entry it refers to.
    /// </summary>
    public class PeakRaceTaskRewardsResult
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public List<RewardItem> rewards { get; set; }
        public int taskId { get; set; }
        public int subTaskId { get; set; }
        /// <summary>
        /// signinProgress is an int, the same type as PeakRaceSignInInfo.progress.
        /// </summary>
        public int signinProgress { get; set; }
    }

    // 领取签到奖励
    public class PeakRaceSignInRewardsPackage : BaseNetReadPackage
    {
        public PeakRaceSignInRewardsResult result { get; set; }
    }
    public class PeakRaceSignInRewardsResult
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public List<RewardItem> rewards { get; set; }
        public int day { get; set; }
    }

    // 主播获得的礼物
    public class PeakMatchAnchorReceivedGiftPackage : BaseNetReadPackage
    {
        public PeakMatchAnchorReceivedGift result { get; set; }
    }
    public class PeakMatchAnchorReceivedGift
    {
        /// <summary>
        /// Has no isOk or errMsg, unlike the other peak race payloads, and message is null when its
        /// key is absent.
        /// </summary>
        public List<PeakMatchAnchorReceivedGiftItem> message { get; set; }
    }

    public class PeakMatchAnchorReceivedGiftItem
    {
        public string user { get; set; }
        /// <summary>
        /// gift is an int, the same type as PeakMatchAnchorGift.id.
        /// </summary>
        public int gift { get; set; }
    }

    // 领取排位赛最惊喜 礼物 和 TOP50粉丝
    public class PeakMatchTopFansPackage : BaseNetReadPackage
    {
        public PeakMatchTopFans result {  get; set; }
    }
    public class PeakMatchTopFans
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        /// <summary>
        /// A list of plain strings rather than objects, so each fan entry arrives as one string
        /// value.
        /// </summary>
        public List<string> fansList { get; set; }
    }

    // 奖励信息
    public class PeakMatchRewardsInfoPackage : BaseNetReadPackage
    {
        public PeakMatchRewardsInfo result { get; set; }
    }
    /// <summary>
    /// This payload has its own member named result, so the reward list sits one level deeper, at
    /// result.result in the package's JSON.
    /// </summary>
    public class PeakMatchRewardsInfo
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public List<PeakMatchRewardsItem> result { get; set; }
    }
    public class PeakMatchRewardsItem
    {
        public string id { get; set; }
        public string name { get; set; }
        public string introduction { get; set; }
        public List<PeakMatchRewardsItemReward> rewards { get; set; }
    }
    /// <summary>
    /// Ties one rewards list to a start and end int pair. JSON key order does not matter to
    /// binding, so end coming before start in the JSON is harmless.
    /// </summary>
    public class PeakMatchRewardsItemReward
    {
        public int end { get; set; }
        public List<RewardItem> rewards { get; set; }
        public int start { get; set; }
    }


    // 主播比赛信息
    public class AhchorCompetitionReadVoPKG : BaseNetReadPackage
    {
        public AhchorCompetitionReadVo result {get; set;}
    }
    /// <summary>
    /// Uses public fields throughout. matchBaseInfo and matchOptionsInfo are null if their keys are
    /// absent.
    /// </summary>
    public class AhchorCompetitionReadVo
    {
        public long userChips;
        public List<ChampionRecordOne> championRecord;
        public MatchBaseInfo matchBaseInfo;
        public MatchOptionsInfo matchOptionsInfo;
    }
    public class ChampionRecordOne
    {
        public int matchTime;
        public string matchModeDesc;
        public string championName;
        public string championBonus;
    }

    public class MatchBaseInfo
    {
        public string name;
        public string icon;
        public string anchorName;
        public long matchCost;
        public int state;
        public int code;
        public List<string> matchRules;
    }
    public class MatchOptionsInfo
    {
        /// <summary>
        /// Holds four option lists whose entries each carry a bool selected flag. The flags are
        /// read as given, and nothing here makes exactly one entry per list selected.
        /// </summary>
        public List<Participant> participants;
        public List<StartDelayTime> startDelayTime;
        public List<PlayDesc> playDesc;
        public List<MatchMode> matchMode;
    }
    public class Participant
    {
        public int id;
        public int count;
        public string desc;
        public long rewardsChipLimit;
        public bool selected;
        /// <summary>
        /// DistributionRules is also used by SetUpMatchMode and AnchorCupMatchInfo, so its shape is
        /// shared by three payloads.
        /// </summary>
        public List<DistributionRules> distributionRules;
    }
    public class DistributionRules
    {
        public string rankDesc;
        public List<RewardAnchor> rewards;
    }
    public class RewardAnchor
    {
        public int count;
        /// <summary>
        /// ratio is a double, so fractional values such as 0.25 read without loss, unlike the int
        /// count beside it.
        /// </summary>
        public double ratio;
        public string itemId;
        public string rewardDesc;
        public string shortDesc;
        public string pic;
    }
    public class StartDelayTime
    {
        public int id;
        public int minutes;
        public string desc;
        public bool selected;
    }
    public class PlayDesc
    {
        public int id;
        public string type;
        public string desc;
        public bool selected;
    }

    public class MatchMode
    {
        /// <summary>
        /// id is a string here, while Participant, StartDelayTime and PlayDesc use int ids.
        /// </summary>
        public string id;
        public string name;
        public bool selected;
        public List<RankRule> rankRules;
        public List<LimitCondition> limitConditions;
    }
    public class RankRule
    {
        /// <summary>
        /// playDescId is an int, the same type as PlayDesc.id.
        /// </summary>
        public int playDescId;
        public string desc;
    }
    public class LimitCondition
    {
        public int playDescId;
        /// <summary>
        /// desc is a list of strings here, but a single string in RankRule.
        /// </summary>
        public List<string> desc;
    }

    /// <summary>
    /// Holds a chosen setup as display strings, with totalBonus kept as a long and the mode details
    /// in a nested SetUpMatchMode.
    /// </summary>
    public class MatchSetUpInfo
    {
        public int anchorUserId;
        public string anchorName;
        public string participantsDesc;
        public string matchStartTime;
        public string matchDurationDesc;
        public long totalBonus;
        public string playDesc;
        public int code;
        public SetUpMatchMode matchMode;
    }
    public class SetUpMatchMode
    {
        public string desc;
        public string rankRulesDesc;
        public List<string> limitConditionsDesc;
        /// <summary>
        /// A capitalised member with the same name as its type, which C# allows. A
        /// distributionRules key still binds to it, because Newtonsoft.Json falls back to
        /// case-insensitive name matching.
        /// </summary>
        public List<DistributionRules> DistributionRules;
    }

    public class CreateAnchorCompetitionVoPKG : BaseNetReadPackage
    {
        public CreateAnchorCompetitionVo result {get; set;}
    }
    /// <summary>
    /// Reports status through errCode and errMsg fields rather than the isOk pair used by the peak
    /// race payloads.
    /// </summary>
    public class CreateAnchorCompetitionVo
    {
        public int errCode;
        public string errMsg;
    }

    public class AnchorAddBonusVoPKG : BaseNetReadPackage
    {
        public AnchorAddBonusVo result {get; set;}
    }
    public class AnchorAddBonusVo
    {
        public int errCode;
        public string errMsg;
        /// <summary>
        /// userChips and matchCost arrive as longs next to the error fields, so one reply carries
        /// both the status and the updated amounts.
        /// </summary>
        public long userChips;
        public long matchCost;
    }

    public class RefrashAnchorTableInfoVoPKG : BaseNetReadPackage
    {
        public  RefrashAnchorTableInfo result {get; set;}
    }

    /// <summary>
    /// A flat set of public fields. Each int reads as 0 and each string as null when its key is
    /// absent.
    /// </summary>
    public class RefrashAnchorTableInfo
    {
        public int state;
        public int rank;
        public int code;
        public string icon;
        public int matchStartExpire;
        public int matchEndExpire;
        public string matchRecordDesc;
        public long matchRecordValue;
        public int totalNumber;
        public int championUserId;
        public string championName;
        public string name;
        public int matchType;
    }

    public class AhchorCompetitionGetCodeInfoReadVoPKG : BaseNetReadPackage
    {
        public AhchorCompetitionGetCodeInfoReadVo result {get; set;}
    }

    /// <summary>
    /// anchorCupMatchInfo is null if its key is absent, while userId, infoType and haveJoined fall
    /// back to their value-type defaults.
    /// </summary>
    public class AhchorCompetitionGetCodeInfoReadVo
    {
        public int userId;
        public int infoType;
        public bool haveJoined;
        public AnchorCupMatchInfo anchorCupMatchInfo;
    }
    /// <summary>
    /// The base class of PreCompetitionDetails, so any member added or renamed here also changes
    /// how that payload binds.
    /// </summary>
    public class AnchorCupMatchInfo
    {
        public string icon;
        public string name;
        public int code;
        public int state;
        public bool joined;
        public long matchCost;
        public int tickets;
        public bool isFull;
        public int signUpStartExpire;
        public int matchStartExpire;
        public int matchEndExpire;
        public string matchModeDesc;
        public List<string> introduce;
        public List<string> matchRules;
        public List<string> limitConditionsDesc;
        public List<DistributionRules> distributionRules;
        public MatchRecord matchRecord;
        /// <summary>
        /// A list of RewardDetails objects, each with a name and a pic string.
        /// </summary>
        public List<RewardDetails> rewardsList;
    }

    public class RewardDetails
    {
        public string name;
        public string pic;
    }

    public class MatchRecord
    {
        public int winCount;
        public int topRank;
    }
    
    public class CompetitionResultInfoVoPKG : BaseNetReadPackage
    {
        public CompetitionResultInfo result {get; set;}
    }

    /// <summary>
    /// championUserId is an int, the same type as RefrashAnchorTableInfo.championUserId.
    /// </summary>
    public class CompetitionResultInfo
    {
        public int rank;
        public string icon;
        public int totalNumber;
        public string championName;
        public int championUserId;
        public bool haveReward;
    }

    public class AhchorCompetitionSignUoOrWithdrawalVoPKG : BaseNetReadPackage
    {
        public AhchorCompetitionSignUoOrWithdrawalReadVo result {get; set;}
    }

    /// <summary>
    /// Status comes from errCode and errMsg. actionType, matchType and matchId are read alongside
    /// them.
    /// </summary>
    public class AhchorCompetitionSignUoOrWithdrawalReadVo
    {
        public int errCode;
        public int actionType;
        public int matchType;
        public string errMsg;
        public string matchId;
    }

    public class SystemCompetitionListReadVoPKG : BaseNetReadPackage
    {
        public SystemCompetitionListReadVo result {get; set;}
    }

    /// <summary>
    /// Holds header strings, three lists of different item types and a nested help object. Each
    /// list is null when its key is absent.
    /// </summary>
    public class SystemCompetitionListReadVo
    {
        public int starBean;
        public string title;
        public string rewardName;
        public string rewardImage;
        public string endDate;
        public string rules;
        public List<PreSystemCompetitionInfo> cupMatchInfos;
        public List<PreSystemCompetitionAbstract> coverInfo;
        public List<PreSystemCompetitionHistory> totalMatchRecord;
        public SystemCompetitionHelp help;
    }
    
    public class PreSystemCompetitionAbstract
    {
        public string level;
        public string name;
        public string icon;
    }
    
    /// <summary>
    /// signUpStartTime is a string, while the four countdown members are ints.
    /// </summary>
    public class PreSystemCompetitionInfo
    {
        public string id;
        public string level;
        public string icon;
        public string name;
        public bool joined;
        public int state;
        public int championStarBean;
        public string signUpStartTime;
        public int signUpStartCountdown;
        public int signUpEndCountdown;
        public int matchStartCountdown;
        public int matchEndCountdown;
        public string playType;
        public string championReward;
    }
    
    /// <summary>
    /// Shares the winCount and topRank members with MatchRecord, with level, icon and name added.
    /// </summary>
    public class PreSystemCompetitionHistory
    {
        public string level;
        public string icon;
        public string name;
        public int winCount;
        public int topRank;
    }
    
    public class SystemCompetitionHelp
    {
        public string rule;
        public List<PreSystemCompetitionDes> introduce;
    }
    
    public class PreSystemCompetitionDes
    {
        public string level;
        public string text;
        public string name;
    }

    public class PreSystemCompetitionDetailsReadVoPKG: BaseNetReadPackage
    {
        public PreSystemCompetitionDetailsReadVo result {get; set;}
    }

    public class PreSystemCompetitionDetailsReadVo
    {
        public PreCompetitionDetails matchDetails;
    }
    
    /// <summary>
    /// Inherits every AnchorCupMatchInfo field, so one JSON object fills both the base members and
    /// id, level, skipType and rewardDetails.
    /// </summary>
    public class PreCompetitionDetails : AnchorCupMatchInfo
    {
        public string id;
        public string level;
        public string skipType;
        /// <summary>
        /// A single string, separate from the inherited rewardsList of RewardDetails objects.
        /// </summary>
        public string rewardDetails;
    }

    public class CheckSystemCompetitionCanSignUpReadVoPKG : BaseNetReadPackage
    {
        public CheckSystemCompetitionCanSignUpReadVo result {get; set;}
    }

    public class CheckSystemCompetitionCanSignUpReadVo
    {
        public string name;
        public string icon;
    }

    // 四象转盘
    public class SiXiangZhuanPanMainPackage: BaseNetReadPackage
    {
        public SiXiangZhuanPanMainResult result {get; set;}
    }

    /// <summary>
    /// code and errMsg form the status pair here rather than isOk.
    /// </summary>
    public class SiXiangZhuanPanMainResult
    {
        public string action { get; set; }
        public string errMsg { get; set; }
        public int code { get; set; }
        public int supremeItem { get; set; }
        public int supremeHasGot { get; set; }
        public List<int> vipK { get; set; }
        public long supremeChips { get; set; }
        public int endTime { get; set; }
        public SiXiangZhuanPanPlateInfo plateInfo { get; set; }
        public SiXiangZhuanPanFormulaInfo formulaInfo { get; set; }
        public DualDanTurntableProduct productInfo { get; set; }
    }

    /// <summary>
    /// bottom and bottomChips, and cover and coverChips, are parallel lists read independently of
    /// each other; their lengths are not checked against each other.
    /// </summary>
    public class SiXiangZhuanPanPlateInfo
    {
        public List<int> bottom { get; set; }
        public List<long> bottomChips { get; set; }
        public List<int> cover { get; set; }
        public List<long> coverChips { get; set; }
        public int pointPos { get; set; }
    }

    public class SiXiangZhuanPanFormulaInfo
    {
        /// <summary>
        /// Each inner list in formulas is one int sequence. formulaReward, rewardState and
        /// collectState are flat lists with no length check tying them to formulas.
        /// </summary>
        public List<List<int>> formulas { get; set; }
        public List<long> formulaReward { get; set; }
        public List<int> rewardState { get; set; }
        public List<int> collectState { get; set; }
    }
    
    public class SiXiangZhuanPanDrawPackage: BaseNetReadPackage
    {
        public SiXiangZhuanPanDrawResult result {get; set;}
    }

    /// <summary>
    /// The draw reply reuses the key names plateInfo and formulaInfo from the main reply, but binds
    /// them to narrower types.
    /// </summary>
    public class SiXiangZhuanPanDrawResult
    {
        public string action { get; set; }
        public string module { get; set; }
        public string method { get; set; }
        public string errMsg { get; set; }
        public int code { get; set; }
        public int raffleCoinCount { get; set; }
        public List<RewardItem> reward { get; set; }
        public int pointPos { get; set; }
        public int holyBeast { get; set; }
        public long formulaChips { get; set; }
        public List<int> formulaIndexes { get; set; }
        public int supreme { get; set; }
        public int supremeHasGot { get; set; }
        /// <summary>
        /// SiXiangZhuanPanCoverList keeps only cover and pointPos. Other keys under plateInfo are
        /// dropped, because Newtonsoft.Json ignores JSON members with no match by default.
        /// </summary>
        public SiXiangZhuanPanCoverList plateInfo { get; set; }
        /// <summary>
        /// SiXiangZhuanPanCollect keeps only rewardState and collectState, so formula lists or
        /// rewards under this key are not read.
        /// </summary>
        public SiXiangZhuanPanCollect formulaInfo { get; set; }

        // 额外奖励是否提醒
        public int needStop { get; set; }
        // 额外奖励是否提醒类型
        public int stopReason { get; set; }

        // 合并后的奖励
        public List<RewardItem> mergedRewards { get; set; }
    }

    public class SiXiangZhuanPanCoverList
    {
        public List<int> cover { get; set; }
        public int pointPos { get; set; }
    }

    public class SiXiangZhuanPanCollect
    {
        public List<int> rewardState { get; set; }
        public List<int> collectState { get; set; }
    }

}
