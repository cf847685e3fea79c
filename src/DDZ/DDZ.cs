/*
 * Declares the message shapes of the DDZ namespace for a reward turntable, a dark-card king match,
 * decorations, defending-anchor matches and the dual-dan event. Each class whose name ends in
 * Package or Package2 wraps one result object. All but DefendingAnchorResultPackage derive from
 * BaseNetReadPackage, and DarkCardKingRankListVo, derived from BaseSendActionVo, carries a page
 * number outward. Several results share nested types, so changing DarkCardsKingMatchData,
 * DefendingAnchor, DefendingDefenderInfo or DualDanPuzzleRewardItem reaches more than one message.
 * The only logic is in DefendingAnchorDonateInfoResult, which builds and caches a descending chip
 * list and converts chips to sheniu, and in an int-keyed comparer for DefendingAnchorRankType.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class DFWUseTurnTableInfoPackage : BaseNetReadPackage
    {
        public DFWUseTurnTableInfoResult result { get; set; }
    }

    public class DFWUseTurnTableInfoResult
    {
        /// <summary>
        /// reward is a public field, while every other member of this class is an auto-property. It
        /// holds a single DFWRewardItem, separate from the turntableRewards list below.
        /// </summary>
        public DFWRewardItem reward;
        public int userId { get; set; }
        public string action { get; set; }
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public string mapType { get; set; }
        /// <summary>
        /// turntableTimes is a plain int count. Nothing in this class ties it to the length of
        /// turntableRewards, so the two are read independently.
        /// </summary>
        public int turntableTimes { get; set; }
        public List<DFWRewardItem> turntableRewards { get; set; }
    }

    public class DarkCardTopTipsPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Unlike most neighbouring packages, result here is a plain public field rather than a
        /// property.
        /// </summary>
        public DarkCardTopTipsResult result;
    }
    
    public class DarkCardTopTipsResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        public string tip { get; set; }
    }
    
    public class DarkCardKingInfoPackage : BaseNetReadPackage
    {
        public DarkCardKingInfoResult result { get; set; }
    }

    public class DarkCardKingInfoResult
    {
        /// <summary>
        /// errCode and errMsg report the outcome. Unlike DFWUseTurnTableInfoResult, there is no
        /// boolean isOk here.
        /// </summary>
        public int errCode { get; set; }
        public string errMsg { get; set; }
        public string matchTips { get; set; }
        public string tabLoc { get; set; }
        /// <summary>
        /// endTime is held as a long, like the score fields in the match data, so values past the
        /// int range are kept whole.
        /// </summary>
        public long endTime { get; set; }
        /// <summary>
        /// matchData is the same DarkCardsKingMatchData type that DarkCardKingUpdateResult carries,
        /// so both replies deliver the player's match state in one shape.
        /// </summary>
        public DarkCardsKingMatchData matchData { get; set; }
        /// <summary>
        /// Each stage entry carries its own stage int, which has the same name and type as
        /// DarkCardsKingMatchData.stage.
        /// </summary>
        public List<DarkCardsKingMatchStageData> matchStages { get; set; }
    }
    /// <summary>
    /// Player-specific progress in the match. The scores are long, while rank, state, stage and the
    /// play and join counts are int.
    /// </summary>
    public class DarkCardsKingMatchData
    {
        public int rank { get; set; }
        public long historyMaxScore { get; set; }
        public int state { get; set; }
        public int dayLeftJoinCount { get; set; }
        public int stage { get; set; }
        public int currStagePlayCount { get; set; }
        public long currMatchScore { get; set; }
        public int totalJoinCount { get; set; }
    }
    /// <summary>
    /// One stage of the match. upgradeScore is a long, so it compares directly with the long scores
    /// in DarkCardsKingMatchData without a cast.
    /// </summary>
    public class DarkCardsKingMatchStageData
    {
        public int stage { get; set; }
        public string name { get; set; }
        public long upgradeScore { get; set; }
        public int totalPlayCount { get; set; }
        public int currStagePlayCount { get; set; }
        public string topTips { get; set; }
        public string tips { get; set; }
    }
    
    
    public class DarkCardKingRulePackage : BaseNetReadPackage
    {
        public DarkCardKingRuleResult result { get; set; }
    }

    public class DarkCardKingRuleResult
    {
        /// <summary>
        /// Rule text arrives only as a list of strings; the class holds nothing else.
        /// </summary>
        public List<string> rules { get; set; }
    }
    
    public class DarkCardKingUpdatePackage : BaseNetReadPackage
    {
        public DarkCardKingUpdateResult result { get; set; }
    }

    public class DarkCardKingUpdateResult
    {
        /// <summary>
        /// Carries only the error pair and a DarkCardsKingMatchData object. The stage list, tips
        /// and endTime of DarkCardKingInfoResult are not repeated here.
        /// </summary>
        public int errCode { get; set; }
        public string errMsg { get; set; }
        public DarkCardsKingMatchData matchData { get; set; }
    }
    
    public class DarkCardKingRankListPackage : BaseNetReadPackage
    {
        public DarkCardKingRankListResult result { get; set; }
    }

    public class DarkCardKingRankListResult
    {
        public int errCode { get; set; }
        public string errMsg { get; set; }
        /// <summary>
        /// ranklist holds one page of entries. The page, totalPage and perPageCount fields below
        /// describe where that page sits in the whole list.
        /// </summary>
        public List<DarkCardKingRank> ranklist { get; set; }
        public int page { get; set; }
        public int totalPage { get; set; }
        public int perPageCount { get; set; }
        //自己的数据
        public int rank { get; set; }
        /// <summary>
        /// score, nickname, avatar and headKindId match the fields of DarkCardKingRank, so the
        /// caller's own row has the same shape as a list entry, minus userId.
        /// </summary>
        public long score { get; set; }
        public string nickname { get; set; }
        public string avatar { get; set; }
        public int headKindId { get; set; }
    }

    public class DarkCardKingRank
    {
        public int userId { get; set; }
        public int rank { get; set; }
        public long score { get; set; }
        public string nickname { get; set; }
        public string avatar { get; set; }
        public int headKindId { get; set; }
    }

    /// <summary>
    /// An outgoing object derived from BaseSendActionVo. page selects which page of the rank list
    /// to ask for, and it matches the page field that DarkCardKingRankListResult carries back.
    /// </summary>
    public class DarkCardKingRankListVo : BaseSendActionVo
    {
        public int page { get; set; }
    }
    
    /// <summary>
    /// Each decoration package below wraps one result type. DecorationWearItemPackage and
    /// DecorationUnWearItemPackage both use DecorationWearItem, so wear and unwear replies share
    /// one shape.
    /// </summary>
    public class DecorationTypeListPackage : BaseNetReadPackage
    {
        public DecorationTypeList result { get; set; }
    }

    public class DecorationListPackage : BaseNetReadPackage
    {
        public DecorationResult result { get; set; }
    }
    
    public class DecorationTreasurePackage : BaseNetReadPackage
    {
        public DecorationTreasure result { get; set; }
    }
    
    public class DecorationAllWearPackage : BaseNetReadPackage
    {
        public DecorationAllWear result { get; set; }
    }
    
    
    public class DecorationSpecWearPackage : BaseNetReadPackage
    {
        public DecorationSpecWear result { get; set; }
    }
    
    public class DecorationWearItemPackage : BaseNetReadPackage
    {
        public DecorationWearItem result { get; set; }
    }
    
    public class DecorationUnWearItemPackage : BaseNetReadPackage
    {
        public DecorationWearItem result { get; set; }
    }
    
    public class DecorationBuyItemPackage : BaseNetReadPackage
    {
        public DecorationBuyItem result { get; set; }
    }
    
    public class DecorationViewNewPackage : BaseNetReadPackage
    {
        public DecorationViewNew result { get; set; }
    }
    
    public class AllDecorationItemPackage : BaseNetReadPackage
    {
        public AllDecorationItemPackageResult result { get; set; }
    }

    public class DecorationDesignationPackage : BaseNetReadPackage
    {
        public DecorationDesignation result { get; set; }
    }
    
    public class DecorationToolsRulePackage : BaseNetReadPackage
    {
        public DecorationToolsRuleInfo result { get; set; }
    }
    
    public class DefendingAnchorAttackResultPackage : BaseNetReadPackage
    {
        public DefendingAnchorAttackResult result;
    }
    
    /// <summary>
    /// Outcome of one attack round. gameResult is an int with three meanings, as its comment lists,
    /// rather than a bool.
    /// </summary>
    public class DefendingAnchorAttackResult
    {
        public int roomId;           // 房间ID
        public int anchorId;         // 守擂者ID
        public int gameResult;       // 输赢结果，1 for defender win， 0 for attacker win and defender lose， 2 for both lose
        public string defender;       // 当局比赛的主播名称
        public List<ChipDetail> winLoseDetail; // 每个玩家的输赢详情
    }

    /// <summary>
    /// One player's line in winLoseDetail. isDefender and isBankrupt are int flags, and deltaChip
    /// is a long.
    /// </summary>
    public class ChipDetail
    {
        public int userId;       // 玩家id
        public string name;         // 玩家名称
        public int isDefender;   // 是否为主播，1-是主播
        public long deltaChip;     // 本局得失积分
        public int isBankrupt;   // 自身积分小于0
    }

    public class DefendingAnchorChallengeResultPackage : BaseNetReadPackage
    {
        public DefendingAnchorChallengeResult result;
    }
    /// <summary>
    /// isOk is an int code, not a bool, and its values are listed in the block comment below. tip
    /// and code travel with it.
    /// </summary>
    public class DefendingAnchorChallengeResult
    {
        public int anchorId { get; set; }
        /**
            判断是否能挑战该守擂者
            isOk = 0	进人打牌阶段挑战100%成功
            isOk = -1	桌满挑战被拒绝
            isOk = 1	双方排队积分不足被拒绝
            isOk = 2	 牌局已经开始，无法挑战 
            isOk = 3	 已经死亡无法挑战
            isOk = 4	 终极复活惩罚 
         **/
        public int isOk { get; set; }
        public string tip { get; set; }
        /// <summary>
        /// code is a separate int from isOk, and this class gives no list of its values.
        /// </summary>
        public int code { get; set; }
    }
    
    public class DefendingAnchorSheniuPackage : BaseNetReadPackage
    {
        public DefendingAnchorSheniuResult result;
    }

    public class DefendingAnchorSheniuResult
    {
        /// <summary>
        /// sheniu is a long here, while DefendingAnchor and DefendingDefenderInfo hold their sheniu
        /// counts as int.
        /// </summary>
        public long sheniu;
    }
    
    public class DefendingAnchorDonateInfoPackage : BaseNetReadPackage
    {
        public DefendingAnchorDonateInfoResult result;
    }

    /// <summary>
    /// Donation panel data. GetViewDataList and GetSheniuNumber derive display values from chipList
    /// and chipToSheniu, and selectList offers fixed DonateItem choices.
    /// </summary>
    public class DefendingAnchorDonateInfoResult
    {
        public int anchorId;
        public string rule;
        /// <summary>
        /// GetViewDataList reads chipList by position: index 0 is the step and index 1 is the
        /// largest amount. It therefore needs at least two entries and a non-zero first entry.
        /// </summary>
        public List<long> chipList;
        public long chipLeft;
        public long sheniu;
        public long chipToSheniu; // 1神牛等于多少chip
        /// <summary>
        /// Each DonateItem pairs a chip amount with the sheniu it adds, both as long.
        /// </summary>
        public List<DonateItem> selectList;
        /// <summary>
        /// Cache behind GetViewDataList. It is filled on the first read that finds it null or
        /// empty, and it is never rebuilt after that, so later changes to chipList do not show in
        /// it.
        /// </summary>
        private List<long> ViewDataList;
        public int donateDelay;
        /// <summary>
        /// Builds a descending list of chip amounts on first read. It starts at chipList[1] and
        /// subtracts chipList[0] at each step, for chipList[1] / chipList[0] entries in all. For
        /// chipList = [100, 500], count is 5 and the list is 500, 400, 300, 200, 100. When
        /// chipList[1] is below chipList[0], count is 0, but the first Add still runs, so the list
        /// holds only chipList[1]. The property returns null while chipList is null.
        /// </summary>
        public List<long> GetViewDataList
        {
            get
            {
                // This test makes the build happen once. Because the first Add always runs, a
                // built list is never empty, so the condition stays false afterwards.
                if (ViewDataList == null || ViewDataList.Count == 0)
                {
                    if (chipList != null)
                    {
                        // The long quotient is truncated and cast to int. For [100, 550], count is
                        // 5 and the list ends at 150, so the remainder is never reached. Fewer
                        // than two entries makes the indexer throw, and chipList[0] = 0 throws a
                        // DivideByZeroException.
                        int count = (int)(chipList[1] / chipList[0]);
                        // The list is created only when it is absent, with count as its initial
                        // capacity. An existing empty list would be reused instead.
                        if (ViewDataList == null)
                            ViewDataList = new List<long>(count);
                        ViewDataList.Add(chipList[1]);
                        for (int i = 1; i < count; i++)
                        {
                            // Each entry is the previous one minus the step, so the values fall
                            // evenly and the loop never reads chipList past index 1.
                            ViewDataList.Add(ViewDataList[i-1] - chipList[0]);
                        }
                    }
                }

                return ViewDataList;
            }
        }

        /// <summary>
        /// Converts chips to whole sheniu by integer division, so fractions are dropped. For
        /// example, chip 2500 at chipToSheniu 1000 gives 2. A zero or negative rate returns 0
        /// instead of dividing, which keeps a zero rate from throwing.
        /// </summary>
        public long GetSheniuNumber(long chip)
        {
            if (chipToSheniu <= 0)
                return 0;
            // Division truncates toward zero, so a negative chip such as -2500 at rate 1000 gives
            // -2.
            return chip / chipToSheniu;
        }
    }

    public class DonateItem
    {
        public long chip { get; set; }
        public long addSheniu { get; set; }
    }
    
    public class DefendingAnchorDonatePackage : BaseNetReadPackage
    {
        public DefendingAnchorDonateResult result;
    }

    /// <summary>
    /// Donation reply. sheniu and chipLeft have the same names and long type as the fields of
    /// DefendingAnchorDonateInfoResult, and isOk is an int.
    /// </summary>
    public class DefendingAnchorDonateResult
    {
        public int anchorId;
        public int isOk;
        public string tip;
        public long sheniu;
        public long chipLeft;
    }
    
    public class DefendingAnchorDonateShowPackage : BaseNetReadPackage
    {
        public DefendingAnchorDonatehowResult result;
    }

    public class DefendingAnchorDonatehowResult
    {
        public int anchorId;
        /// <summary>
        /// showList is a plain list of strings for the anchor named by anchorId.
        /// </summary>
        public List<string> showList;
    }
    
    public class DefendingAnchorGetAttackerPackage : BaseNetReadPackage
    {
        public DefendingAnchorGetAttackerResult result;
    }

    public class DefendingAnchorGetAttackerResult
    {
        public int roomId;			
        public int anchorId;		
        /// <summary>
        /// attackerList reuses DefendingAnchorAttacker, which holds only name and avatar, with no
        /// user id.
        /// </summary>
        public List<DefendingAnchorAttacker> attackerList;
    }

    public class DefendingAnchorAttacker
    {
        public string name;
        public string avatar;
    }

    public class DefendingAnchorInfoPackage : BaseNetReadPackage
    {
        public DefendingAnchorInfoResult result;
    }

    /// <summary>
    /// Full state of one anchor's match. It holds the anchor, defenders and attackers as
    /// DefendingAnchor objects, plus the match settings and match state, alongside the pool size
    /// and an isOk and tip pair.
    /// </summary>
    public class DefendingAnchorInfoResult
    {
        public int anchorId;
        public long poolChip;
        /// <summary>
        /// identity is typed as UserIdentityEnum, so its values come from that enum rather than
        /// from a raw int.
        /// </summary>
        public UserIdentityEnum identity;
        public DefendingAnchor anchorInfo;    // 守擂者信息
        public List<DefendingAnchor> defenderList;   // 参赛者信息
        public List<DefendingAnchor> attackerList; // 进攻方
        public DefendingAnchorMatchSetting matchSetting; // 比赛设置
        public DefendingAnchorMatchState matchState; // 比赛状态
        
        // 不返回数据，表示没安排赛事
        public int isOk;
        public string tip;
        public string bgPic; // 地图背景图

    }

    /// <summary>
    /// playmode and playmodeId are strings here, while AnchorSettingItem.playmodeId is an int, so
    /// comparing the two needs a conversion.
    /// </summary>
    public class DefendingAnchorMatchSetting
    {
        public string playmode;
        public string playmodeId;
        public string playModeDesc;
        /// <summary>
        /// minChip and buyinChip are long, like the other chip amounts in these messages.
        /// </summary>
        public long minChip;
        public long buyinChip;
        public int maxRound;             // 最大比赛局数
        public int reviveRound;          // 几局复活一次
        public DefendingAnchorReviveFee reviveFee;			// 复活费用
        //七星旅社复活信息 只有playmode =7的时候才返回 
        public int qixingGroupCount;
        /// <summary>
        /// If nothing sets them, qixingRevive is null and qixingGroupCount is 0, the C# defaults,
        /// so readers should check qixingRevive before reading its members.
        /// </summary>
        public DefendingAnchorQixingRevive qixingRevive;
    }

    /// <summary>
    /// The revive cost is split by role. ReviveFeeAnchor and ReviveFeeDefender have identical
    /// itemId and count fields, but they are distinct types and cannot be assigned to each other.
    /// </summary>
    public class DefendingAnchorReviveFee
    {
        public ReviveFeeAnchor anchor;
        public ReviveFeeDefender defender;
    }
    
    public class DefendingAnchorQixingRevive
    {
        /// <summary>
        /// progressChip is a long and totalProgress is an int. Compare them with care, since
        /// totalProgress is the narrower type.
        /// </summary>
        public long progressChip;
        public int totalProgress;
    }
    
    
    public class ReviveFeeAnchor
    {
        public string itemId;
        public long count; //100000
    }

    public class ReviveFeeDefender
    {
        public string itemId;
        public long count; //100000
    }
    public class DefendingAnchorMatchState
    {
        // READY("等待中"), STARTED("进行中"), END("已结束"), WAIT("等待开赛结果");
        public MatchStateEnum state;
        public int round;         // 第几局
        public int matchResult;     // 比赛结果
        public long countDown;      // 自动开赛剩余时间, >0才会返回给前端.根据这个实现服务端自动开赛.
    }
    
    /// <summary>
    /// One participant. This type is used for the anchor, the defender list and the attacker list
    /// in DefendingAnchorInfoResult, and for anchorInfo and defenderList in DefendingAnchorResult.
    /// </summary>
    public class DefendingAnchor
    {
        public int userId;
        public string name;
        public string avatar;
        public AnchorStateEnum state;
        public int maxRound;
        public int winCount;
        public int attackCount;
        public long winChip;       // 累积收益
        public int winStreak;      // 连续获胜次数
        public int vipLevel; // vip等级
        public int sheniu;  // 神牛数量
        public long chip;   // 当前积分
        public int groupIndex;  // 分组序号
        public int reviveProgress; //复活进度（5000/5000）
        /// <summary>
        /// tableLoc pairs a table with a room. Its tableId is a long, while roomId is an int.
        /// </summary>
        public DefendingAnchorTableLoc tableLoc;
    }

    public class DefendingAnchorTableLoc
    {
        public long tableId; // 桌子ID, 报名阶段返回-1
        public int roomId; // 房间ID
    }
    
    public class DefendingAnchorListPackage:BaseNetReadPackage
    {
        public DefendingAnchorListResult result;
    }

    /// <summary>
    /// A flat list reply built from DefendingAnchorItem entries. DefendingAnchorListResult2 instead
    /// groups similar entries under named lists.
    /// </summary>
    public class DefendingAnchorListResult
    {
        public List<DefendingAnchorItem> anchorList;
        public int isAnchor { get; set; }
        public int anchorTime { get; set; }

        public int playModeIndex { get; set; }
        public string helpText { get; set; }
    }

    public class DefendingAnchorItem
    {
        public int anchorId { get; set; }
        public string name { get; set; }
        public string avatar { get; set; }
        public int roomId { get; set; }
        public long poolChip { get; set; }
        public int state { get; set; }
        public long startTime { get; set; }
    }

    public class DefendingAnchorListPackage2 : BaseNetReadPackage
    {
        public DefendingAnchorListResult2 result;
    }
    
    /// <summary>
    /// Grouped variant of the list reply. anchorSetting lists the play-mode settings, and showList
    /// holds named groups of DefendingAnchorListCell.
    /// </summary>
    public class DefendingAnchorListResult2
    {
        public List<AnchorSettingItem> anchorSetting;
        public List<DefendingAnchorList> showList;
        public int isAnchor { get; set; }
        public int anchorTime { get; set; }
        /// <summary>
        /// anchorPlaymode is an int, the same type as AnchorSettingItem.playmodeId.
        /// </summary>
        public int anchorPlaymode { get; set; }
    }

    /// <summary>
    /// One play-mode setting. basePoolChip, buyinChip and baseChip are long, and uniqueId is a
    /// string, separate from the int playmodeId.
    /// </summary>
    public class AnchorSettingItem
    {
        public int playmodeId { get; set; }
        public string name { get; set; }
        public long basePoolChip { get; set; }
        public string uniqueId { get; set; }
        public long buyinChip { get; set; }
        public long baseChip { get; set; }
    } 
    
    public class DefendingAnchorList
    {
        public List<DefendingAnchorListCell> anchorList;
        public string name { get; set; }
        public string playModeDesc { get; set; }
        public string helpText { get; set; }
    }

    /// <summary>
    /// Repeats the fields of DefendingAnchorItem and adds sortId, followed and round. It does not
    /// derive from that class, so the two types cannot be used interchangeably.
    /// </summary>
    public class DefendingAnchorListCell
    {
        public int anchorId { get; set; }
        public string name { get; set; }
        public string avatar { get; set; }
        public int roomId { get; set; }
        public long poolChip { get; set; }
        public int state { get; set; }
        public long startTime { get; set; }
        public int sortId { get; set; }
        public int followed { get; set; }
        public int round { get; set; }
    }

    public class DefendingAnchorMatchDestroyPackage : BaseNetReadPackage
    {
        public DefendingAnchorMatchDestroyResult result;
    }

    public class DefendingAnchorMatchDestroyResult
    {
        public int roomId;
        public int anchorId;		// 守擂者ID
        public int destroyReason; // 销毁原因，0-守擂者下线，1-复活钱不足，3-守擂者签退，暂时只有这三种情况。
        public string tip;			// 提示语句	
    }

    
    public class DefendingAnchorMatchResultPackage : BaseNetReadPackage
    {
        public DefendingAnchorMatchResult result;
    }

    /// <summary>
    /// Queue outcome of one round, with the defender and both side lists given as name-and-avatar
    /// objects.
    /// </summary>
    public class DefendingAnchorMatchResult
    {
        public int roomId;           // 房间ID
        public int anchorId;         // 守擂者ID
        public int queueResult;       // 输赢结果，1 for defender win， 0 for attacker win
        public int round;            // 第几轮，与defendingAnchorRoundResultPackage的局数一致
        public int defenderRemain;   // 剩余的守擂时间（还要进行的攻防局数）
        public MatchDefenderVo defender;				// 当局比赛的主播名称
        // (nickName)":"玩家/主播名",
        // (avatar)":"头像url"
        public List<MatchDefenderVo> defenderList; // 主播和玩家列表
        // (nickName)":"玩家/主播名",
        // (avatar)":"头像url
        public List<MatchAttackVo> attackerList; // 挑战者列表
        // (nickName)":"玩家/主播名",
        // (avatar)":"头像url
    }

    /// <summary>
    /// MatchDefenderVo and MatchAttackVo have identical name and avatar fields, like
    /// DefendingAnchorAttacker, but all three are separate types.
    /// </summary>
    public class MatchDefenderVo
    {
        public string name; 
        public string avatar;
    } 
    
    public class MatchAttackVo
    {
        public string name; 
        public string avatar;
    }
    
    public class DefendingAnchorMatchingRadarItemsPackage : BaseNetReadPackage
    {
        public DefendingAnchorMatchingRadarItemsResult result;
    }

    public class DefendingAnchorMatchingRadarItemsResult
    {
        public int roomId;           // 房间ID
        public int anchorId;         // 守擂者ID
        // (nickName)":"玩家/主播名",
        // (avatar)":"头像url"
        public List<DefendingAnchorMatchingRadarVo> attackerList; // 挑战者列表
    }

    /// <summary>
    /// Unlike MatchAttackVo, each radar entry also carries the player's userId, exposed as
    /// properties.
    /// </summary>
    public class DefendingAnchorMatchingRadarVo
    {
        public int userId { get; set; }
        public string name { get; set; }
        public string avatar { get; set; }
    }

    public class DefendingAnchorEnterObPackage : BaseNetReadPackage
    {
        public DefendingAnchorEnterTableResult result;
    }

    /// <summary>
    /// ok is an int rather than a bool. DefendingAnchorLeaveTableResult has the same single field
    /// but is a separate class.
    /// </summary>
    public class DefendingAnchorEnterTableResult
    {
        public int ok;              // 是否成功进桌
    }

    public class DefendingAnchorLeaveObPackage : BaseNetReadPackage
    {
        public DefendingAnchorLeaveTableResult result;
    }

    public class DefendingAnchorLeaveTableResult
    {
        public int ok;              // 是否成功离开桌子
    }

    public class DefendingAnchorObStatusPackage : BaseNetReadPackage
    {
        public DefendingAnchorObStatusInfo result;   
    }

    /// <summary>
    /// obCount is an int count, and anchorHeadUrl is a single string.
    /// </summary>
    public class DefendingAnchorObStatusInfo
    {
        public int obCount;
        public string anchorHeadUrl;
    }
    
    public class DefendingAnchorPickPackage : BaseNetReadPackage
    {
        public DefendingAnchorPickResult result;
    }

    public class DefendingAnchorPickResult
    {
        public int roomId;		// 房间ID
        public int anchorId;		// 守擂者ID
        public int isOk;			// 1成功，0失败，-1重复扣币
        public string tip;		// 提示语句
    }
    
    public class DefendingAnchorQueueResultPackage : BaseNetReadPackage
    {
        public DefendingAnchorQueueResult result;
    }

    /// <summary>
    /// The outcome field is also named result, so it is reached as package.result.result.
    /// </summary>
    public class DefendingAnchorQueueResult
    {
        public int roomId;           // 房间ID
        public int anchorId;         // 守擂者ID
        public int result;     // 输赢结果，1 for defender win， 0 for attacker win
        public int round;            // 第几轮
        // (name)":"玩家/主播名",
        // (avatar)":"头像url"
        public DefendingAnchorAttacker defender;       // 当局比赛的主播名称
        // (name)":"玩家/主播名",
        // (avatar)":"头像url
        public List<DefendingAnchorAttacker> attackerList; // 下阶段所有守擂的列表
        public int defenderRemain;   // 剩余局数
    }
    
    public class DefendingAnchorRandomSelectPackage : BaseNetReadPackage
    {
        public DefendingAnchorRandomSelectResult result;
    }
    
    public class DefendingAnchorRandomSelectResult
    {
        /// <summary>
        /// randomUserId is an int, read together with the isOk and tip pair that follows it.
        /// </summary>
        public int randomUserId { get; set; }
        public int isOk { get; set; }
        public string tip { get; set; }
    }

    /// <summary>
    /// Compares DefendingAnchorRankType values by their own equality and hashes each one as its int
    /// value. A Dictionary or HashSet given this comparer therefore groups keys by enum value, and
    /// equal values always hash alike, as IEqualityComparer requires.
    /// </summary>
    public class DefendingAnchorRankTypeEnumComparer : IEqualityComparer<DefendingAnchorRankType>
    {
        public bool Equals(DefendingAnchorRankType x, DefendingAnchorRankType y)
        {
            return x == y;
        }

        public int GetHashCode(DefendingAnchorRankType x)
        {
            // The cast uses the enum's numeric value directly as the hash, so distinct values that
            // fit in an int get distinct hashes.
            int hashCode = (int)x;
            return hashCode;
        }
    }
    
    

    public class DefendingAnchorRankPackage : BaseNetReadPackage
    {
        public DefendingAnchorRankResult result;
    }

    /// <summary>
    /// tabId is a DefendingAnchorRankType. myRankInfo uses the same DefendingAnchorRankInfo shape
    /// as each entry of rankList, so the player's own row reads like a list row.
    /// </summary>
    public class DefendingAnchorRankResult
    {
        public int roomId;
        public string action;
        public int userId;           // 当前登录的用户id
        public int anchorId; // 当前守擂者的id
        public DefendingAnchorRankType tabId;				// 标签
        public List<DefendingAnchorRankInfo> rankList; // 排名信息
        public DefendingAnchorRankInfo myRankInfo;     // 自己的排名
    }

    public class DefendingAnchorRankInfo
    {
        public string name;     // 玩家/主播名
        public string avatar;   // 头像url
        public long value;      // 排序值
        public int userId;      // 玩家/主播ID
    }


    /// <summary>
    /// Derives from BaseNetSendPackage, unlike the read packages around it, and wraps a
    /// DefendingAnchorResult.
    /// </summary>
    public class DefendingAnchorResultPackage : BaseNetSendPackage
    {
        public DefendingAnchorResult result;
    }

    /// <summary>
    /// result is an int, reached as package.result.result. anchorInfo and defenderList reuse
    /// DefendingAnchor, as DefendingAnchorInfoResult does.
    /// </summary>
    public class DefendingAnchorResult
    {
        public int roomId;
        public int result;
        public DefendingAnchor anchorInfo;    // 守擂者信息
        public List<DefendingAnchor> defenderList;   // 参赛者信息
    }
    
    public class DefendingAnchorRevivePackage : BaseNetReadPackage
    {
        public DefendingAnchorReviveResult result;
    }

    public class DefendingAnchorReviveResult
    {
        public int roomId;
        public int anchorId;
        // 0表示没扣款，1表示扣款成功，扣款失败不会返回
        public int donateId;	
        public int reviveId;
        // 判断是否能挑战该守擂者,isOk = 0表示成功，1表示失败，-1表示重复复活扣款了, 2表示开赛中,
        public int isOk;
        // 提示语
        public string tip;
        /**
         0 		不同桌可能出现的结果
         1 		该成员已成功复活过，请勿重复扣款
         2 		扣除主播入场费用不足
         3 		扣取复活金币不足
         4 		复活成功，已经扣取复活费用
         5 		复活失败，服务器出现异常，请稍后重试
         6 		未知异常
         7 		keyLock未获得
         8 		是否可复活的检测不通过
         9 		还有人忙碌中，请稍后
         10 	复活资格失效，请重新排队或选择观战
         11 	每轮有单独的复活检测
         12 	比赛已经结束，无法复活
         13 	对局中只有1个玩家的时候只能选择主播
         14 	比赛已经开始了，复活无效，等待下一个排队流程开始
         **/
        public int code;
    }
    
    public class DefendingAnchorRoundPackage : BaseNetReadPackage
    {
        public DefendingAnchorRoundResult result;
    }

    /// <summary>
    /// One entry in resultList for each round, each holding the round number, the defender name,
    /// the attacker names and the winning side.
    /// </summary>
    public class DefendingAnchorRoundResult
    {
        public int anchorId;		// 守擂者ID
        public List<DefendingAnchorRoundResultItem> resultList;
    }

    public class DefendingAnchorRoundResultItem
    {
        public string defender;			// 主播昵称
        public List<string> attackerList;	// 玩家昵称
        public int isWin;						// 0表示玩家获胜，1表示主播获胜
        public int round;						// 每一轮的结果
    }

    public class DefendingAnchorRoundStartPackage : BaseNetReadPackage
    {
        public DefendingAnchorRoundStartResult result;
    }

    /// <summary>
    /// Has the same leading fields as DefendingAnchorReviveResult (roomId, anchorId, donateId,
    /// reviveId, isOk and tip) but has no code field.
    /// </summary>
    public class DefendingAnchorRoundStartResult
    {
        public int roomId;
        public int anchorId;
        // 0表示没扣款，1表示扣款成功，扣款失败不会返回
        public int donateId;	
        public int reviveId;
        // 判断是否能挑战该守擂者,isOk = 0表示成功，1表示失败，-1表示重复复活扣款了
        public int isOk;
        // 提示语
        public string tip;
    }
    
    public class DefendingAnchorSearchPackage : BaseNetReadPackage
    {
        public DefendingAnchorSearchResult result;
    }

    public class DefendingAnchorSearchResult
    {
        // 守擂者ID
        public int anchorId;			
        // 搜索到玩家接口，0为失败，1为成功
        public int isOk;									
        // 当前赛事池子
        public long poolChip;
        // 玩家信息列表
        public List<DefendingDefenderInfo> resultList;

    }
    /// <summary>
    /// Player entry shared by the search and select-or-not replies. chip is a long, while sheniu
    /// and vipLevel are int.
    /// </summary>
    public class DefendingDefenderInfo
    {
        public int userId { get; set; }
        public int vipLevel { get; set; }
        public int sheniu { get; set; }
        public string name { get; set; }
        public string avatar { get; set; }
        public long chip { get; set; }
        
    }
    
    public class DefendingAnchorSelectOrNotPackage : BaseNetReadPackage
    {
        public DefendingAnchorSelectOrNotResult result;
    }

    public class DefendingAnchorSelectOrNotResult
    {
        public int roomId;			
        public int anchorId;		
        public int isOk;			// 1表示有玩家选择，0表示无玩家选择
        // 提示语
        public string tip;				
        public int defenderId; //被选中的玩家
        // 玩家信息列表
        public List<DefendingDefenderInfo> defenderList;	
    }
    
    public class DefendingAnchorSetTimePackage : BaseNetReadPackage
    {
        public DefendingAnchorSetTimeResult result { get; set; }
    }

    /// <summary>
    /// isOk is an int, and code and tip accompany it. No value list for either code is given here.
    /// </summary>
    public class DefendingAnchorSetTimeResult
    {
        public int isOk { get; set; }
        public int code { get; set; }
        public string tip { get; set; }
    }

    
    public class DefendingAnchorSevenStarRevivePackage : BaseNetReadPackage
    {
        public DefendingAnchorSevenStarReviveResult result;
    }
    public class DefendingAnchorSevenStarReviveResult
    {
        public int roomId;			
        public int anchorId;		
        public int isOk;			// 当前成功1，0表示扣款失败不会返回,-1表示失败
        public string tip;				// 提示语句
        /***
         0    不同桌可能出现的结果 
         1     该成员已成功复活过，请勿重复进度
         5      服务器出现异常，请稍后重试
         6     未知异常
         7     keyLock未获得
         8     是否可复活的检测不通过
         10    复活资格失效，请重新排队或选择观战
         15    终极复活复活次数已经达到上限
         16    终极复活对战进度已满，请前去挑战
        ***/
        public int code;
        public int isFull;				// 1表示满，0表示还没满
        /// <summary>
        /// poolChip is a long, matching the pool fields of the info and search replies.
        /// </summary>
        public long poolChip;				
        public int reviveProgress;			// 当前复活进度
    }
    
    public class DefendingAnchorSiginPackage : BaseNetReadPackage
    {
        public DefendingAnchorSiginResult result;
    }

    
    //上擂回包
    public class DefendingAnchorSiginResult
    {
        public int anchorId;		// 守擂者ID
        public int roomId;			// 房间ID
        public int isOk;			// 1成功，0失败，-1没货币，-2无座位可用
        /// <summary>
        /// The message field is named tips here, whereas DefendingAnchorSignInResult uses tip, so
        /// code reading either reply must use the matching name.
        /// </summary>
        public string tips;		// 提示语句
    }
    
    // 上擂返回包
    public class DefendingAnchorSignInResultPackage : BaseNetReadPackage
    {
        public DefendingAnchorSignInResult result;
    }

    public class DefendingAnchorSignInResult
    {
        public int anchorId { get; set; }
        public int isOk { get; set; } //出错返回 -1
        public string tip { get; set; }//错误返回的文字提示
        //1 进入赛事的等待开赛状态
        //2 进入赛事打牌状态，等待赛事开赛结果
        // 万一一直出现问题，总是返回2，让客户端显示1002的“正在处理中”字样
        // 10002 正在签到中，请稍后....
        // 10003 已在赛事之中，跳转到赛事中
        // 不为此两个值，弹框提示。
        public int code { get; set; }
    }
    
    public class DefendingAnchorSignOutResultPackage : BaseNetReadPackage
    {
        public DefendingAnchorSignOutResult result;
    }

    /// <summary>
    /// tip is a public field here, while anchorId and isOk are properties.
    /// </summary>
    public class DefendingAnchorSignOutResult
    {
        public int anchorId { get; set; }
        public int isOk { get; set; } //出错返回	 -1
        public string tip;//错误返回的文字提示
    }
    
    public class DefendingAnchorSignoutPackage : BaseNetReadPackage
    {
        public DefendingAnchorSignoutResult result;
    }

    
    // 下擂返回包
    public class DefendingAnchorSignoutResult
    {
        public int anchorId;		// 守擂者ID
        public int roomId;		// 房间ID
        public int isOk;			// 1成功，-1失败
        /// <summary>
        /// As in the sign-in reply, the text field is tips, not tip.
        /// </summary>
        public string tips;		// 其它提示文字
    }
    
    public class InvitaionalRoomPackage : BaseNetReadPackage
    {
        public InvitaionalRoomResult result;
    }

    /// <summary>
    /// matchId is a string, not an int like the room ids elsewhere, and isOk is an int.
    /// </summary>
    public class InvitaionalRoomResult
    {
        public string matchId;
        public int isOk;
        public string tip;
    }
    
    #region 双段位

    public class DualDanInfoPackage : BaseNetReadPackage
    {
        public DualDanInfo result{ get; set; }
    }

    /// <summary>
    /// Event summary. Start and end come both as strings and as a long endTimestamp, alongside
    /// leftTime, and the sprint phase has the same string and timestamp pairs.
    /// </summary>
    public class DualDanInfo
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public string startTime { get; set; }
        public string endTime { get; set; }
        public long endTimestamp { get; set; }
        public long leftTime { get; set; }
        /// <summary>
        /// vipRewardK is a list of ints, and nothing in this class ties its length to other fields.
        /// </summary>
        public List<int> vipRewardK { get; set; }
        public bool showSprint { get; set; }
        public string sprintStartTime { get; set; }
        public string sprintEndTime { get; set; }
        public long sprintEndTimestamp { get; set; }
        public long fireworkCount { get; set; }
        public DualDanRedPointState redPointState { get; set; }
    }

    /// <summary>
    /// Per-feature int markers for the event. The class holds one field for each of puzzle,
    /// firePass, tasks, sprint, chargeCharacter and turntable.
    /// </summary>
    public class DualDanRedPointState
    {
        public int puzzle { get; set; }
        public int firePass { get; set; }
        public int tasks { get; set; }
        public int sprint { get; set; }
        public int chargeCharacter { get; set; }
        public int turntable { get; set; }
    }

    public class DualDanPuzzleInfoPackage : BaseNetReadPackage
    {
        public DualDanPuzzleInfo result{ get; set; }
    }

    /// <summary>
    /// Puzzle board state. The bigReward and smallReward lists each pair with an int state,
    /// smallRewardTarget is an int, and pieces holds the board itself.
    /// </summary>
    public class DualDanPuzzleInfo
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public bool todayCanReceive { get; set; }
        public int tomorrowCountdown { get; set; }
        public int bigRewardState { get; set; }
        public List<DualDanPuzzleRewardItem> bigReward { get; set; }
        public int smallRewardState { get; set; }
        public List<DualDanPuzzleRewardItem> smallReward { get; set; }
        public int smallRewardTarget { get; set; }
        public bool canPayToUnlockAll { get; set; }
        public List<DualDanPuzzlePieceItem> pieces { get; set; }
    }

    /// <summary>
    /// One reward line: itemId as a string and count as a long. It is shared by the puzzle info,
    /// its pieces and the piece reward reply.
    /// </summary>
    public class DualDanPuzzleRewardItem
    {
        public long count { get; set; }
        public string itemId { get; set; }
    }

    public class DualDanPuzzlePieceItem
    {
        public int id { get; set; }
        public List<DualDanPuzzleRewardItem> rewards { get; set; }
        /// <summary>
        /// Each piece carries its own rewards list and a list of int neighbor ids, the same type as
        /// id.
        /// </summary>
        public List<int> neighbors { get; set; }
        public int state { get; set; }
        /// <summary>
        /// isTurnTable and turnTableAvailable are separate flags, so a piece can be marked as a
        /// turntable while it is not yet available.
        /// </summary>
        public bool isTurnTable { get; set; }
        public bool turnTableAvailable { get; set; }
    }
    
    public class DualDanPuzzlePieceRewardPackage : BaseNetReadPackage
    {
        public DualDanPuzzlePieceReward result { get; set; }
    }
    
    /// <summary>
    /// Reward reply for one piece. pieceId is an int, the same type as DualDanPuzzlePieceItem.id,
    /// and rewards uses the shared DualDanPuzzleRewardItem.
    /// </summary>
    public class DualDanPuzzlePieceReward
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public int pieceId { get; set; }
        public List<DualDanPuzzleRewardItem> rewards { get; set; }
        public bool isTurnTable { get; set; }
        public bool unlockWindowCanPoppedUp { get; set; }
    }

    /// <summary>
    /// Wraps DualDanPuzzleTurntableInfo as its result property, in the same pattern as the other
    /// dual-dan packages.
    /// </summary>
    public class DualDanPuzzleTurntableInfoPackage : BaseNetReadPackage
    {
        public DualDanPuzzleTurntableInfo result { get; set; }
    }
    
    #endregion
}
