/*
 * Declares the body shapes of table messages as plain members with no logic, so there is no call
 * order to keep. With Json.NET, which the file imports, each public field or property takes the
 * JSON value whose key matches its name, case-insensitively. Absent keys leave ints at 0, bools
 * false, and lists, dictionaries and nested objects null, so readers must null-check before use.
 * TableCallGameWin is the largest shape and nests, directly or through a chain, each type declared
 * between it and TableCallCard. The XLReconnect tile types nest into a per-player tile record.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DDZ.Table
{
    //***************************************
    //牌桌消息内容
    //***************************************

    // 游戏结束
    public class TableCallGameWin
    {
        /// <summary>
        /// Nullable, unlike the other ints in this type, so an absent or null finish key reads as
        /// null and can be told apart from an explicit 0.
        /// </summary>
        public int? finish;
        public GameWinParams @params;


        public PerTargetTaskData smallTarget { get; set; }

        public TableStat stat { get; set; }

        public int dizhuwin { get; set; }

        public List<int> identity { get; set; }

        public int nowin { get; set; }

        /// <summary>
        /// Nested lists keep one inner list per JSON sub-array, and inner lengths may differ:
        /// [[3,4],[5]] gives cards[0] with two ints and cards[1] with one.
        /// </summary>
        public List<List<int>> cards { get; set; }
        public List<string> resultTag { get; set; }
        public int basemulti { get; set; }
        /// <summary>
        /// publicmulti and finalmulti are long while basemulti is int. A JSON number too large for
        /// an int member makes Json.NET throw rather than truncate, so only these two can take
        /// values beyond int range.
        /// </summary>
        public long publicmulti { get; set; }
        public long finalmulti { get; set; }

        public List<int> seatmulti { get; set; }

        /// <summary>
        /// Elements are typed object, so Json.NET stores each as a primitive (long, double, string
        /// or bool) or as a JObject or JArray for nested values. Callers must check or convert each
        /// element's runtime type.
        /// </summary>
        public List<object> seat1 { get; set; }
        public List<object> seat2 { get; set; }
        public List<object> seat3 { get; set; }
        public List<object> seat4 { get; set; }

        public List<object> seat1Chip { get; set; }
        public List<object> seat2Chip { get; set; }
        public List<object> seat3Chip { get; set; }

        public List<string> roles { get; set; }
        public List<int> rolesLevel { get; set; }

        public int rank { get; set; }
        public int totalRank { get; set; }
        public List<List<long>> limitInfo { get; set; }
        public List<int> playUserIds { get; set; }
        public int mendRoomFee { get; set; }
        public List<object> calcDetails { get; set; }
        public UserTitleInfo userTitleInfo { get; set; }
        public int winStreakBeforeLose { get; set; }
        public List<int> closeDoor { get; set; } // 全关的索引列表
        public KeepWinStreakInfo keepWinStreakInfo { get; set; }

        public long isKickOutCoin { get; set; }

        public string firstLoseBurialId { get; set; }

        public int almsTimesLeft { get; set; }

        public int almsTimesVideoLeft { get; set; }

        public long partitionChip { get; set; }
        public long canDoubleWinChip { get; set; }

        public long doubleWinChipLimit { get; set; }

        /// <summary>
        /// The totals use AlmsRewardTotal, which carries only a count, while the basic and bonus
        /// lists use UI.AlmsReward. Each of the three lists is null when its key is absent.
        /// </summary>
        public List<AlmsRewardTotal> almsRewardTotal { get; set; }
        public List<UI.AlmsReward> almsRewardBasic { get; set; }
        public List<UI.AlmsReward> almsRewardBonus { get; set; }


        
        public int showType { get; set; }
        /// <summary>
        /// Holds one Baopei object, so the JSON value under baopeiDic must be a single object with
        /// Baopei's fields, not a map of entries.
        /// </summary>
        public Baopei baopeiDic { get; set; }
        public Mianshu mianshu { get; set; }
        public Zhuanyun todotask_zy { get; set; }
        public UI.NewZhuanyunDict newZhuanyunDict { get; set; }
        public bool lessThanBrokeCoin { get; set; }
        /// <summary>首获胜位置 (1,2,3)</summary>
        public int firstWinSeatId { get; set; }

        /// <summary>底分数组 </summary>
        public List<int> baseScore { get; set; }
        /// <summary>炸弹倍率数组 例 [1,3]</summary>
        public List<int> bombDelta { get; set; }
        public List<PDKSeatInfo> seatInfo { get; set; }

        public FtGameWinStat FtGameWinStat { get; set; }

        public SpecialSettlement specialSettlement { get; set; }

        /// <summary>
        /// A flat list of ints here, while TableCallCard.outCards is a list of lists. A JSON array
        /// of arrays under this key therefore fails to deserialize into this type.
        /// </summary>
        public List<int> outCards { get; set; }

        public long saveTime { get; set; }

        public string action { get; set; }

        public long gameId { get; set; }

        public long roomId { get; set; }

        public long tableId { get; set; }

        public int slam { get; set; }

        public int windoubles { get; set; }

        public List<int> winStreak { get; set; }

        public List<FtGameWinLuckyItemArgsItem> luckyItemArgs { get; set; }

        public int save { get; set; }

        public string gameNum { get; set; }

        public List<FtGameWinSkillScoreInfosItem> skillScoreInfos { get; set; }

        public List<FtGameWinSeatsItem> seats { get; set; }

        public int totalmulti { get; set; }

        public FtGameWinComplain FtGameWinComplain { get; set; }

        public List<List<int>> zyyWinStreak { get; set; }

        public int enableFtGameWinComplain { get; set; }

        public string ftId { get; set; }

        public int curRound { get; set; }

        public int totalRound { get; set; }

        public List<FtGameWinResultsItem> results { get; set; }

        /// <summary>
        /// Two levels of lists: roundResults[i][j] is the j-th item of the i-th JSON sub-array, and
        /// sub-arrays can differ in length.
        /// </summary>
        public List<List<FtGameWinRoundFtGameWinResultsItemItem>> roundResults { get; set; }

        public FtGameWinFtGameWinStatics statics { get; set; }

        public FtGameWinShare share { get; set; }

        public FtGameWinGamePlayCountCtrl gamePlayCountCtrl { get; set; }

        public WinnerDouble winnerDouble { get; set; }

        public RoomLevelUpPrompt roomLevelUpPrompt { get; set; }

        public bool roomLevelUpPromptReward { get; set; }

        public long startTime { get; set; }

        public long finishTime { get; set; }
        public UI.BrokeGiftPack brokeGiftPack { get; set; }

        public ScoreRankingScoreUpDetail scoreRankingScoreUpDetail { get; set; }

        public int bulletCount { get; set; }

        public int isMatch { get; set; }

        public List<int> playModeCountList { get; set; }

        /// <summary>
        /// JSON true and false values map one-to-one by position. An absent key leaves the list
        /// null rather than empty.
        /// </summary>
        public List<bool> refundCardInfo { get; set; }

        public ResurgenceGiftData reviveBundle { get; set; }

        public List<UI.RuChangKaGift> entryTicketReviveBundle { get; set; }

        public bool topOnceMoreBundle { get; set; }

        public JiesuanEffectsInfo showEffects { get; set; }

        public bool showReportIcon { get; set; }
        public bool icPop { get; set; }

        public List<int> riseStatus { get; set; }
        public List<int> seatRanksIndex { get; set; }
        public int winType { get; set; }
        public int winTypeMulti { get; set; }
        public bool isInvitational { get; set; }
        public int invitationalWaitTime { get; set; }
        public DarkCardsKingPop darkCardsKingPop { get; set; }
        public DarkCardStarTip darkCardsMingXing { get; set; }
        public List<int> winRank { get; set; }
        public List<int> multiList { get; set; }
        public int winSeat { get; set; }
        public List<int> loseSeatList { get; set; }
        public int nongminWinDouble { get; set; }
        public int winSeatId { get; set; }
        /// <summary>
        /// JSON object keys become the string keys, so a lookup by a number needs its string form,
        /// such as winSeqDict["2"]. Each value must be a JSON integer that fits in an int.
        /// </summary>
        public Dictionary<string, int> winSeqDict { get; set; }
        /// <summary>
        /// Maps each JSON key to a list of longs: {"2":[10,-10]} yields one entry keyed "2" whose
        /// list holds two values. TableCallTrickSettle.winLoseChips and
        /// TableCallBombSettle.loseChips use the same shape.
        /// </summary>
        public Dictionary<string,List<long>> winLoseChips { get; set; }
        public bool isShowWindow { get; set; }
        public List<int> settleSeatIds { get; set; }
        public string settleText { get; set; }
        public List<int> scores { get; set; }
        public List<int> specialSeatAddMultiList { get; set; }
        public int specialTableAddMulti { get; set; }
        public List<int> specialTableCards { get; set; }
        public int tableMulti { get; set; }
        
        public BankruptChipState bankruptChipState { get; set; }
        public RoleEffects roleEffects { get; set; }
        public int baihuaBundle { get; set; }
    }

    /// <summary>
    /// Filled from TableCallGameWin.darkCardsKingPop. The score fields are long, while rank and
    /// dayLeftJoinCount are int and overflow-check as ints. rewards is null when the key is absent.
    /// </summary>
    public class DarkCardsKingPop
    {
        public string popType { get; set; }
        public string desc { get; set; }
        public int rank { get; set; }
        public List<UI.Reward> rewards { get; set; }
        public long currMatchScore { get; set; }
        public long upgradeScore { get; set; }
        public long haixuanScore { get; set; }
        public int dayLeftJoinCount { get; set; }
    }

    public class GameWinParams
    {
        public GameWinTodoTask todoTask;
    }

    public class GameWinTodoTask
    {
        public string action;
        public GameWinTodoTaskParams @params;
    }

    public class GameWinTodoTaskParams
    {
        public UI.UserInfiniteCoinInfo userInfiniteCoinInfo;
    }

    /// <summary>
    /// Products arrive both as three fixed slots, product1 to product3, and as the newProducts
    /// list. These are independent members that Json.NET fills separately, and any of them may be
    /// null.
    /// </summary>
    public class ResurgenceGiftData
    {
        public ResurgenceGiftProduct product1 { get; set; }

        public ResurgenceGiftProduct product2 { get; set; }

        public ResurgenceGiftProduct product3 { get; set; }

        public bool upFlag { get; set; }

        public bool downFlag { get; set; }

        public ResurgenceGiftUpDownInfo upDownInfo { get; set; }

        public List<ResurgenceGiftProduct> newProducts { get; set; }
        /// <summary>
        /// 是否使用新弹窗
        /// </summary>
        public bool showConfirmation { get; set; }
    }

    /// <summary>
    /// beforePrice and currentPrice are int while ResurgenceGiftProduct.price is long, so copying a
    /// product price into them takes an explicit cast.
    /// </summary>
    public class ResurgenceGiftUpDownInfo
    {
        public int beforePrice { get; set; }

        public string beforeProductId { get; set; }

        public int currentPrice { get; set; }

        public string currentProductId { get; set; }
    }

    /// <summary>
    /// Amounts mix widths: price, chipCount and privilegeChipCount are long, while originalPrice,
    /// privilegeOriginalPrice, discount, rate and the counts are int. A JSON value too large for an
    /// int member fails deserialization of the whole body.
    /// </summary>
    public class ResurgenceGiftProduct
    {
        public string buyType { get; set; }

        public long price { get; set; }

        public int discount { get; set; }

        public string productId { get; set; }

        public int originalPrice { get; set; }

        public string des { get; set; }

        public int privilegeOriginalPrice { get; set; }

        public int privilegeMulti { get; set; }

        public int privilegeLevel { get; set; }

        public string privilegeDes { get; set; }

        public int rate { get; set; }

        public long privilegeChipCount { get; set; }

        public long chipCount { get; set; }

        public int goldenBellCount { get; set; }

        /// <summary>
        /// 四川麻将，免费重修次数
        /// </summary>
        public int freeReviveCount { get; set; }

        /// <summary>
        /// 四川麻将，免费复活剩余次数（时效），-1是无限次数数
        /// </summary>
        public string freeReviveEpt { get; set; }

        /// <summary>
        /// 亲友重修赠送籼米
        /// </summary>
        public bool isQXRevivalCoin { get; set; }
        // 重修ICON角标文字
        public string tag { get; set; }
    }

        /// <summary>
        /// Declared at namespace level like the other types despite the deeper indentation, so its
        /// full name is DDZ.Table.SpecialSettlement. roomId is int here but long in
        /// TableCallGameWin, so copying that value in needs an explicit cast.
        /// </summary>
        public class SpecialSettlement
        {
            /// <summary>
            /// 是否展示
            /// </summary>
            public int isShow { get; set; }

            public long diamondCount { get; set; }

            public int roomId { get; set; }

            public string id { get; set; }

            public string name { get; set; }

            public string price { get; set; }

            public string buy_type { get; set; }
        }

        /// <summary>
        /// Holds a score rise split into parts for bombs, straights, planes, pairs and round end,
        /// plus a double rate. Nothing in this type makes the parts add up to scoreUpTotal.
        /// </summary>
        public class ScoreRankingScoreUpDetail
        {
            public int scoreUpTotal { get; set; }

            public int byBombs { get; set; }

            public int byShunZi { get; set; }

            public int byFeiJi { get; set; }

            public int byLianDui { get; set; }

            public int byRoundOver { get; set; }

            public double scoreAdditionRate { get; set; }
        }

    public class Params2
    {
        public string id { get; set; }

        public string name { get; set; }

        public string price { get; set; }
    }

    public class SubAction
    {
        public Params2 @params { get; set; }
    }

    public class Params
    {
        public SubAction sub_action { get; set; }
    }

    /// <summary>
    /// Coin amounts are long, while counts, prices, levels and the timer are int. visiable is
    /// matched by that exact spelling, as in Zhuanyun and Baopei; a differently spelled key leaves
    /// it false.
    /// </summary>
    public class Mianshu
    {
        public Params @params { get; set; }
        public bool visiable { get; set; }
        public int packageCount { get; set; }

        public long lostCoin { get; set; }
        public long totalCoin { get; set; }
        public int closeSeconds { get; set; }
        public int remainReturnShowTimes { get; set; }
        public int originalPrice { get; set; }
        public int privilegeLevel { get; set; }
        public long privilegeExtraCoin { get; set; }

        public long privilegeTotalCoin { get; set; }
        public int isBaochang { get; set; }
        public bool showConfirmation { get; set; }
        public string buyType { get; set; }
    }

    public class Zhuanyun
    {
        public UI.RoomParamsParam @params { get; set; }

        public bool visiable { get; set; }
    }

    /// <summary>
    /// Mirrors part of Mianshu with lostCoin, visiable and closeSeconds. remainBaopeiTimes reads 0
    /// when the key is absent, the same as an explicit zero.
    /// </summary>
    public class Baopei
    {
        public long lostCoin { get; set; }
        public bool visiable { get; set; }
        public int remainBaopeiTimes { get; set; }
        public int closeSeconds { get; set; }
    }

    public class AlmsRewardTotal
    {
        public int count { get; set; }
    }

    /// <summary>
    /// productInfo nests the offer and is null when absent. totalChip is long while remainTimes and
    /// limitTime are int.
    /// </summary>
    public class WinnerDouble
    {
        public long totalChip { get; set; }

        public int remainTimes { get; set; }

        public int limitTime { get; set; }

        public WinnerDoubleProductInfo productInfo { get; set; }
    }

    public class WinnerDoubleProductInfo
    {
        public string productId { get; set; }

        public long addChip { get; set; }

        public long price { get; set; }

        public string displayName { get; set; }
    }

    public class RoomLevelUpPrompt
    {
        public string desc { get; set; }

        public string roomName { get; set; }

        public int targetRoomId { get; set; }

        public string mixId { get; set; }

        public int winMulti { get; set; }

        public int loseMulti { get; set; }
    }

    public class UserTitleInfo
    {
        public int title { get; set; }
        public int medals { get; set; }

        public int totalMedals { get; set; }
        public int winStreak { get; set; }
        public bool winStreakExtraMedals { get; set; }
        /// <summary>
        /// The @ escapes the C# keyword, so the JSON key is protected.
        /// </summary>
        public bool @protected { get; set; }

        // The title reply's own fields, which UserTitleMgr keeps in the same object.
        public int code { get; set; }
        /// <summary>
        /// freshTag and needRefresh are typed object, so Json.NET keeps whatever value arrives: a
        /// bool, long, double or string as that primitive, and an object or array as JObject or
        /// JArray. Readers must test the runtime type before use.
        /// </summary>
        public object freshTag { get; set; }
        public object needRefresh { get; set; }
        public string seasonEndTime { get; set; }
        public List<string> freshmanTips { get; set; }
    }

    // 出牌
    public class TableCallCard
    {
        /// <summary>
        /// 股子数量
        /// </summary>
        public int bombNumber;
        /// <summary>
        /// bombNumber and bombPassCount are public fields, unlike the auto-properties around them.
        /// Json.NET fills both kinds by name, so the JSON mapping is the same.
        /// </summary>
        public int bombPassCount;
        public int dragonCardCount { get; set; }
        public int seatId { get; set; }
        public List<int> cards { get; set; } //刚进入牌桌返回已出的牌，目前用于断线重连

        public TableStat stat { get; set; }

        public List<int> myCardNote { get; set; }

        /// <summary>
        /// 已出的牌，只有当回合结束清空牌桌时才清空此数组
        /// </summary>
        public List<List<int>> outCards { get; set; }

        /// <summary>
        /// 手牌
        /// </summary>
        public List<int> handCards { get; set; }

        public int topCardTypeId { get; set; }

        public int topBombTypeId { get; set; }

        /// <summary>
        /// 只有长度为1时表示该玩家打出一张大牌而导致此墩结束但是本局不结束，该墩赢家可以先出
        /// </summary>
        public bool isTrickEnd { get; set; }

        public int issvr { get; set; }

        public long bigBangBombMulti { get; set; }

        public long cardMulti { get; set; } // 本墩张倍

        public int completeRank { get; set; }
        public List<int> teamUserCards { get; set; } /*队友的手牌*/
        public List<int> completeList { get; set; }

        public int tileRemainingCount { get; set; } //桌面剩余的麻将数量

        public long bombMulti { get; set; } // 炸弹倍数

        public long tableMultiTotal { get; set; }

        public int playCardTypeId { get; set; } // 玩家出牌的牌型

        public int playBombTypeId { get; set; } // 玩家出牌的牌型  炸弹

        /// <summary>
        /// 升楼 加倍
        /// </summary>
        public int upStairsMulti { get; set; }
        /// <summary>
        /// 升楼倍数 超过3倍时文本展示
        /// </summary>
        public string upStairsTip { get; set; }
        /// <summary>
        /// One inner list per JSON sub-array: [[3,3],[5]] gives sortCards.Count 2, with inner lists
        /// of two ints and one int.
        /// </summary>
        public List<List<int>> sortCards { get; set; }

        /// <summary>
        /// 地主的加倍，农民翻倍 跟加倍按钮绑定
        /// </summary>
        public int addMulti { get; set; }
        /// <summary>
        /// 插棍直接加在倍率上（一次75倍）
        /// </summary>
        public int plusStickMulti { get; set; }
        /// <summary>
        /// buff叠加后，用于结算显示的倍率
        /// </summary>
		public int plusBombMulti { get; set; }
        /// <summary>
        /// 春天 25倍
        /// </summary>
        public List<int> specialSeatAddMultiList { get; set; }
        /// <summary>
        /// 春天 25倍
        /// </summary>
        public int specialTableAddMulti { get; set; }

        public int stickCardTimes { get; set; }
    }

    /// <summary>
    /// Carries a single card as an int next to list forms (cardList, handCards, drawSequence,
    /// myCardNote). Each list is null when its key is absent, while card, sendNum and
    /// tileRemainingCount read 0.
    /// </summary>
    public class TableCallCentralCard
    {
        public int seatId { get; set; }

        public int card { get; set; }

        public int sendNum { get; set; }
        /// <summary>
        /// 当前发的壹个位置的牌 or 全量的手牌
        /// </summary>
        public List<int> cardList { get; set; }

        public bool isPeekCard { get; set; }

        public bool noPlayTip { get; set; }

        public bool peekSuccess { get; set; }

        public List<int> myCardNote { get; set; }

        public List<int> handCards { get; set; }

        public List<int> drawSequence { get; set; }

        public bool lastSend { get; set; }

        public int tileRemainingCount { get; set; }
    }

    public class TableCallBombSettle
    {
        public int bombNumber { get; set; }

        /// <summary>
        /// A public field among properties, filled by name all the same. {"1":[-20]} gives one
        /// entry keyed "1" holding a single long.
        /// </summary>
        public Dictionary<string, List<long>> loseChips;
        /// <summary>
        /// 牌桌筹码累计
        /// </summary>
        public long chipHeapChipTotal { get; set; }
        public int winSeatId { get; set; }
        public BombInfo bombInfo { get; set; }

        public RoleEffects roleEffects { get; set; }
    }

    /// <summary>
    /// totalMulti is a single int, and bombHistory keeps the JSON strings in their sent order.
    /// </summary>
    public class BombInfo
    {
        public int totalMulti { get; set; }

        public List<string> bombHistory { get; set; }
    }


    public class TableCallJieFeng
    {
        public int jiefengSeatId { get; set; }
    }

    public class TableCallEmoji
    {
        public int seatId { get; set; }

        public string emojiName { get; set; }
    }

    public class TableCallBombFinalSettle
    {
        public int winSeatId { get; set; }
        public long winChip { get; set; }
        public long finalChip { get; set; }
        public int bombCount { get; set; }
    }

    public class TableCallTrickSettle
    {
        public int winSeatId { get; set; }

        public Dictionary<string, List<long>> winLoseChips { get; set; }

        public int multi { get; set; }

        public string patternName { get; set; }

        public RoleEffects roleEffects { get; set; }
    }


    /// <summary>
    /// Unlike TableCallTrickSettle, each key maps to a QiWangTrickSettle object instead of a list
    /// of longs, so the JSON values must be objects carrying deltaChip, finalChip and the other
    /// fields.
    /// </summary>
    public class TableCallQiWangTrickSettle
    {
        public Dictionary<string, QiWangTrickSettle> winLoseChips { get; set; }
        public int winSeatId { get; set; }
        public int tableMulti { get; set; }
        public int tableInitMulti { get; set; }
        public bool isFinal { get; set; }
        public RoleEffects roleEffects { get; set; }
    }

    public class QiWangTrickSettle
    {
        public long deltaChip { get; set; }
        public long finalChip { get; set; }
        public bool getTop { get; set; }
        public long holdScoreMulti { get; set; }
        public long guangtouMulti { get; set; }
        public int score { get; set; }
    }

    /// <summary>
    /// Elements are typed object, so each arrives as a primitive or as a JObject and must be
    /// inspected before use. seatId and tuoGuan read 0 and false when absent.
    /// </summary>
    public class TableCallRobot
    {
        public List<object> robots { get; set; }

        public int seatId { get; set; }

        public bool tuoGuan { get; set; }
    }

    public class TableCallSuperGuanEggLockCardInfoResult
    {
        public int roomId { get; set; }

        public long tableId { get; set; }

        public int seatId { get; set; }

        public List<SuperGuanEggLockCardsGroup> lockCardsGroups { get; set; }

        public List<int> unlockCards { get; set; }
    }

    // 发牌
    public class TableCallGameStart
    {
        public string action { get; set; }
        public int gameId { get; set; }

        public int roomId { get; set; }
        public long tableId { get; set; }
        public TableStat stat { get; set; }

        public List<int> myCardNote { get; set; }

        public List<int> seatCards { get; set; }

        public int jipai { get; set; }

        public bool canJiabei { get; set; }
        public bool isXianshou { get; set; }
        public int isDoubleDizhu { get; set; }
        public string roundId { get; set; }
        /// <summary>
        /// Keys are the JSON object's property names as strings, and each value is a list of ints.
        /// An absent key leaves the whole dictionary null.
        /// </summary>
        public Dictionary<string, List<int>> showCards { get; set; }
    }

    public class TableCallStartJiabei
    {
        public int optime { get; set; }
        public int jiabeiMp { get; set; }
        public int jiabeiAtk { get; set; }
        public int superJiabeiMp { get; set; }
        public int superJiabeiAtk { get; set; }
    }

    public class TableCallCAll
    {
        public int seatId { get; set; }
        public int call { get; set; }
        public int callMulti { get; set; }
    }

    public class TableCallNext
    {
        public int callMp { get; set; }
        public int callAtk { get; set; }
        public int seatId { get; set; }

        public int grab { get; set; }

        public TableStat stat { get; set; }

        public int opTime { get; set; }

        public int seenTime { get; set; }

        public int canCatchCards { get; set; }

        public int autoPass { get; set; }

        public bool isJiefeng { get; set; }
        public int redDizhuSeat { get; set; }
        public int doubleDizhuStart { get; set; }
        public int firstOutSeat { get; set; }
        public List<int> teamUserCards { get; set; }
    }

    public class TableCallBRIGHTID
    {
        public int landLordCard { get; set; }

        public int landlordSeat { get; set; }

        public int brightTime { get; set; }
    }

    //光抢亮牌
    public class TableCallBawangCallStart
    {
        public int seatId { get; set; }
        public int timerSeconds { get; set; }
    }

    public class TableCallBawangCall
    {
        public int seatId { get; set; }
        public int callMulti { get; set; }
        public RoleEffects roleEffects { get; set; }
    }

    // 准备
    public class TableCallGameReady
    {
        /// <summary>
        /// Const members are static, so Json.NET neither reads nor writes them. They are shared
        /// values that sit beside the message fields and never come from the body.
        /// </summary>
        public const int CALL_GAMEREADY = 20, CALL_START_GAME = 30; // the seat panels' states for game_ready and game_start
        public string action { get; set; }

        public long gameId { get; set; }

        public long roomId { get; set; }

        public long tableId { get; set; }

        public List<int> basecard { get; set; }

        public int dragonCardCount { get; set; }


        public List<int> kickoutCard { get; set; }

        /// <summary>
        /// firstSeat is an int field and firstChupaiSeat a long field. Assigning the latter to an
        /// int takes an explicit cast.
        /// </summary>
        public int firstSeat;

        public long firstChupaiSeat;

        public int rangpai { get; set; }

        public int grabCard { get; set; }

        /// <summary>
        /// cards0 to cards3, like sendCards0 to sendCards3 below, are four separate members rather
        /// than one indexed list. Choosing one by a number means branching on that number, and any
        /// absent one stays null.
        /// </summary>
        public List<int> cards0 { get; set; }

        public List<int> cards1 { get; set; }

        public List<int> cards2 { get; set; }

        public List<int> cards3 { get; set; }

        public string roundId { get; set; }
        public string gameNum { get; set; }

        public List<long> tchip { get; set; }

        public List<int> basecardShow { get; set; }

        public List<bool> showBaseCardStates { get; set; }
        public List<int> myCardNote { get; set; }

        public List<int> show { get; set; }

        public string bcdesc { get; set; }
        public int bcmulti { get; set; }

        public int tianWildCard { get; set; }

        public FtInfo ftInfo { get; set; }

        public int baseCardItem { get; set; }
        public int playModeCount { get; set; }



        public int landlordCard { get; set; }
        public int landlordSeat { get; set; }

        public int identity { get; set; }

        public int isRevealed { get; set; }
        public int opTime { get; set; }

        public int wildCard { get; set; }
        public List<int> allWildSet { get; set; }


        public int tileRemainingCount { get; set; }


        public bool shouChuRoulette { get; set; }

        public List<int> sendCards0 { get; set; }
        public List<int> sendCards1 { get; set; }
        public List<int> sendCards2 { get; set; }
        public List<int> sendCards3 { get; set; }
    }

    public class TableCallSmile
    {
        public int fromseat { get; set; }

        public int toseat { get; set; }

        public int kindId { get; set; }

        public int directCost { get; set; }
        public int userId { get; set; }
    }

    public class TableCallSmileUpDate
    {
        public int kindId { get; set; }

        public int count { get; set; }
    }

    public class TableCallAppRankSkillReward
    {
        public int seatId { get; set; }

        public int count { get; set; }
        public long currTableChip { get; set; }
    }
    /// <summary>
    /// Has no members, so Json.NET accepts any JSON object for it and ignores every key. The type
    /// itself carries no data.
    /// </summary>
    public class TableCallBaihuaHightime
    {
    }
    /// <summary>
    /// jiabei_end keeps its underscore as the JSON key.
    /// </summary>
    public class TableUserJiaBei
    {
        public int seatId { get; set; }
        public int multi { get; set; }
        public bool succ { get; set; }
        public bool jiabei_end { get; set; }
    }

    public class TableCallWildCard
    {
        public int wildcard { get; set; }
        public int wildCardBig { get; set; }
    }

    public class TableCallShow
    {
        public int seatId { get; set; }
        public int seatMulti { get; set; }
        public List<int> seatCards { get; set; }
    }

    public class TableCallStartSwitchCard
    {
        public int opTime { get; set; }
        public bool isXianshou { get; set; }
    }

    public class TableCallSwitchCard
    {
        public int seatId { get; set; }
        public List<int> outCards { get; set; }
    }

    public class TableCallEndSwitchCard
    {
        public List<int> myCardNote { get; set; }
        public List<List<int>> outCards { get; set; }
        public List<List<int>> seatCards { get; set; }
    }

    /// <summary>
    /// XLReconnectPlayerTiles.zhaPile holds one of these, not a list. Its patterns field is null
    /// when absent.
    /// </summary>
    public class XLReconnectZhaTile
    {
        public List<int> patterns;
    }

    /// <summary>
    /// XLReconnectPlayerTiles keeps these in an array, and its baoPile is a jagged int[][] whose
    /// inner arrays each come from one JSON sub-array: [[1,2],[3]] gives inner lengths 2 and 1.
    /// Arrays keep the size they were deserialized with.
    /// </summary>
    public class XLReconnectHuTile
    {
        public int tile;
    }

    //玩家牌墩
    public class XLReconnectPlayerTiles
    {
        // 玩家当前的手牌
        public int nowTile;

        // 玩家的手牌
        public List<int> handPile;

        // 玩家的炸堆
        public XLReconnectZhaTile zhaPile;

        // 玩家的弃牌
        public List<int> dropPile;

        // 玩家弃牌的金色索引列表
        public List<int> dropPileGoldenIndex;

        // 玩家的胡牌
        public XLReconnectHuTile[] huPiles;

        // 玩家的包牌
        public int[][] baoPile;
    }
}
