/*
 * Declares plain data records that group table state: a whole-table snapshot, TableInfo, which
 * nests seat records, a stat record, a room config and many optional side records, plus standalone
 * records built around seats, tiles, timeouts, actions and chip amounts. Apart from
 * TableSeat.realAvatarId, no member holds logic, and no member has an initializer apart from one
 * constant. Every reference-typed member therefore starts null, and every number starts at zero,
 * until something assigns it. Members mix public fields and auto-properties, so code that reads
 * them by reflection has to look at both kinds.
 */
using System.Collections.Generic;
using DDZ;
using DDZ.PersonalInfo;
using DDZ.UI;
using UnityEngine;

namespace DDZ.Table
{
	/// <summary>
	/// Element type of TableInfo.players. Identity, chips, actions and formation all sit together
	/// here as public fields.
	/// </summary>
	public class XLReconnectPlayerInfo
	{
		public int seatId;

		public int userId;

		public string name;

		public int sex;

		public int state;

		public string stateStr;

		public string purl;

		public bool trustee;

		public bool online;

		public long userChips;

		/// <summary>
		/// Arrays and lists in these records have no initializer, so this stays null, not empty,
		/// when nothing assigns it.
		/// </summary>
		public XLBaseActions[] actions;

		public bool hasHu;

		public XLReconnectPlayerTiles tiles;

		public int bankruptState;

		public int goldenBellCount;

		public XLZhuLuFormation formation;

		/// <summary>
		/// The same RecommendationInfo list shape also appears on XLKaiPaiInfo, XLMoPaiInfo,
		/// XLChuPaiInfo and XLZhaPaiInfo, so one reader can serve all of them.
		/// </summary>
		public List<RecommendationInfo> recommendation;
	}

	/// <summary>
	/// Seat data can sit here in three unrelated shapes: players as XLReconnectPlayerInfo[],
	/// playerInfos as XLSitInfo[], and seat1 to seat4 as TableSeat. Nothing in the class keeps them
	/// in step, so a reader must use whichever one was filled and null-check the rest.
	/// </summary>
	public class TableInfo
	{
		public int tileRemainingCount;

		public XLReconnectPlayerInfo[] players;

		public int seatId;

		public int timeout;

		public int windSeatId;

		public int roomFee;

		public XLSitInfo[] playerInfos;

		public GDY_XL_EYE eye;

		public List<int> goldenBellSeatIds { get; set; }

		public List<int> texiaoRates { get; set; }

		public bool showGuideTip { get; set; }

		public int round { get; set; }

		public int totalRound { get; set; }

		public List<int> existTiles { get; set; }

		public int baihuaState { get; set; }

		public List<int> mirrorGroup { get; set; }

		public int chooseTime { get; set; }

		public int basecardMp { get; set; }

		public bool isReconnect { get; set; }

		/// <summary>
		/// This is int while tableId is long, and XLKaiPaiInfo and XLBankruptInfo carry roomId as
		/// long. Copying a roomId from those records into this one needs an explicit narrowing
		/// cast.
		/// </summary>
		public int roomId { get; set; }

		public long tableId { get; set; }

		public string playMode { get; set; }

		public List<int> basecardShow { get; set; }

		public List<int> baseCardsStatus { get; set; }

		public string roomName { get; set; }

		public RoomConfig config { get; set; }

		public TableStat stat { get; set; }

		public List<int> myCardNote { get; set; }

		public List<JiabeiInfo> jiabeiInfo { get; set; }

		/// <summary>
		/// These are four fixed properties rather than a list. Code that maps a seat number to a
		/// TableSeat has to switch over them, and any seat never assigned stays null.
		/// </summary>
		public TableSeat seat1 { get; set; }

		public TableSeat seat2 { get; set; }

		public TableSeat seat3 { get; set; }

		public TableSeat seat4 { get; set; }

		public FtInfo ftInfo { get; set; }

		public DisbindInfo disbind { get; set; }

		public long currBaseScore { get; set; }

		public int enableBaseCardItem { get; set; }

		public int baseCardItemDiamondPrice { get; set; }

		public bool showBaseCardState { get; set; }

		public List<ChatInfo> chatInfo { get; set; }

		public long bombChipPool { get; set; }

		public int curTrickBombNumber { get; set; }

		public int curBombSenderSeatId { get; set; }

		public List<int> bankruptSeatIds { get; set; }

		public MatchInfos mInfos { get; set; }

		public bool isInvitational { get; set; }

		public InvitationalInfo invitationalInfo { get; set; }

		public List<RefundCardInfo> refundCardInfo { get; set; }

		public List<int> allDropTiles { get; set; }

		public List<ReportData> reportData { get; set; }

		public List<ReportData> settlementReportOption { get; set; }

		public List<int> duobaoCards { get; set; }

		public PerTargetTaskData smallTarget { get; set; }

		public int jipai { get; set; }

		public List<int> completeList { get; set; }

		public int cuopaiState { get; set; }

		public int cuoSeatId { get; set; }

		public int cuopaiTime { get; set; }

		public int cuoTile { get; set; }

		public DefenceInfo defenceInfo { get; set; }

		public List<int> mirrorTransformTo { get; set; }

		public List<int> wordIdList { get; set; }

		public List<CardInfoLingJi> cardInfoList { get; set; }

		public List<int> manaList { get; set; }

		public List<SuperGuanEggLockCardsGroup> lockCardsGroups { get; set; }

		public List<int> unlockCards { get; set; }

		/// <summary>
		/// Keyed by string, unlike TableScoreInfo.scoreUpdate, which is keyed by int. A numeric key
		/// has to be turned into its exact text form before a lookup here.
		/// </summary>
		public Dictionary<string, int> winSeqDict { get; set; }

		public int maxFormMulti { get; set; }

		public int winDance { get; set; }

		public bool inHighTime { get; set; }

		public int tableKindId { get; set; }

		public FansMatchInfo fansMatchInfo { get; set; }

		public BombInfo bombInfo { get; set; }

		public int bombNumber { get; set; }

		public int totalHealthPoint { get; set; }

		public List<int> healthPoints { get; set; }
	}

	public class GDY_XL_EYE
	{
		public int open { get; set; }

		public int red { get; set; }

		public int fire { get; set; }
	}

	/// <summary>
	/// Here level is a string while damage is an int, so any comparison on level has to parse it
	/// first.
	/// </summary>
	public class CardInfoLingJi
	{
		public string cardId { get; set; }

		public string level { get; set; }

		public string name { get; set; }

		public int damage { get; set; }
	}

	public class DefenceInfo
	{
		public List<int> defenderIds { get; set; }

		public List<int> challengeIds { get; set; }

		public int roomId { get; set; }

		public int anchorId { get; set; }

		public string roomName { get; set; }
	}

	public class InvitationalInfo
	{
		public int matchType { get; set; }

		public string matchLogo { get; set; }

		public int invitationalEndTime { get; set; }

		/// <summary>
		/// A plain array, so its length is fixed once assigned, and it may be null.
		/// </summary>
		public string[] teamName { get; set; }
	}

	public class RefundCardInfo
	{
		public int userId;

		public bool refundCard;
	}

	public class MatchInfos
	{
		public List<int> scores { get; set; }

		public List<int> rank { get; set; }

		public int all { get; set; }

		public int basescore { get; set; }

		public int riseRule { get; set; }

		public int roundNum { get; set; }

		public int totalRound { get; set; }

		public int curGame { get; set; }

		public int totalGame { get; set; }

		public int riseCount { get; set; }
	}

	public class FansMatchInfo
	{
		public int anchorId { get; set; }

		public int roomId { get; set; }

		public long baseScore { get; set; }

		public long outScore { get; set; }
	}

	public class ChatInfo
	{
		public int freeChatExpire { get; set; }

		public int inAct { get; set; }

		public int kindId { get; set; }

		public List<ChatMsg> chat { get; set; }
	}

	public class ChatMsg
	{
		public int idx { get; set; }

		public string msg { get; set; }
	}

	public class JiabeiInfo
	{
		public int userId { get; set; }

		public bool sjb { get; set; }

		public int canBuy { get; set; }

		public int sjb_count { get; set; }

		public int sjb_day { get; set; }

		public int jiabeiLimitChip { get; set; }

		public string buyType { get; set; }

		public long price { get; set; }
	}

	/// <summary>
	/// Reached both from TableInfo.seat1 to seat4 and from XLSitInfo.playerInfo. The nested
	/// user_info, glory_info and roleInfo objects can each be null on their own.
	/// </summary>
	public class TableSeat
	{
		public int dragonCardCount { get; set; }

		public int uid { get; set; }

		public int state { get; set; }

		public int robot { get; set; }

		public int call { get; set; }

		public int call2 { get; set; }

		public List<int> card { get; set; }

		public List<int> disCards { get; set; }

		public int bankruptState { get; set; }

		public int leftOptime { get; set; }

		public int show { get; set; }

		/// <summary>
		/// The @ prefix lets the keyword double name an int property. Reflection and nameof report
		/// the name as double, without the @.
		/// </summary>
		public int @double { get; set; }

		public long chip { get; set; }

		public long buyinChip { get; set; }

		public long userRealChip { get; set; }

		public string name { get; set; }

		public string purl { get; set; }

		public int headKindId { get; set; }

		public int sex { get; set; }

		public int titleGrade { get; set; }

		public int medals { get; set; }

		public int privilegeLevel { get; set; }

		public UserInfo user_info { get; set; }

		public GloryInfo glory_info { get; set; }

		public int cardNote { get; set; }

		public int cardNoteByTimes { get; set; }

		public int cardNoteInfinite { get; set; }

		public List<DecorationItem> decoration { get; set; }

		public long mscore { get; set; }

		/// <summary>
		/// Typed object, so it can hold a value of any type. Read it through realAvatarId, which
		/// works on its text form instead of its runtime type.
		/// </summary>
		public object avatarId { get; set; }

		public bool isXianshou { get; set; }

		public List<int> huanpaiOutCards { get; set; }

		public int armourCount { get; set; }

		/// <summary>
		/// Folds avatarId into one of three results: 0 when it is null, otherwise 10001 or 10002.
		/// </summary>
		public int realAvatarId
		{
			get
			{
				// Null is the only input that yields 0.
				if (avatarId == null)
				{
					return 0;
				}
				// When parsing fails, result is left at 0, and the check below then turns it into
				// 10002.
				int.TryParse(avatarId.ToString(), out var result);
				// Any value other than the two accepted ones is replaced. For example, "10001"
				// gives 10001, 7 gives 10002, and "abc" parses to 0 and gives 10002.
				if (result != 10001 && result != 10002)
				{
					result = 10002;
				}
				return result;
			}
		}

		/// <summary>
		/// Each inner list can have its own length, and the outer list or any inner one may be
		/// null.
		/// </summary>
		public List<List<int>> outCards { get; set; }

		public int baseCardItem { get; set; }

		public List<ReportData> reportData { get; set; }

		public string gameNum { get; set; }

		public string roleId { get; set; }

		public RoleEffectInfo roleInfo { get; set; }

		public string anchorPkTag { get; set; }
	}

	public class ReportData
	{
		public int id { get; set; }

		public string name { get; set; }
	}

	/// <summary>
	/// Several members that read like flags, such as chuntian, show, isauto and rangpai, are int
	/// rather than bool. Their type does not limit them to two values, so tests should compare
	/// against specific numbers.
	/// </summary>
	public class TableStat
	{
		public int state { get; set; }

		public int dizhu { get; set; }

		public List<int> basecard { get; set; }

		public List<int> topcard { get; set; }

		/// <summary>
		/// Nested lists of card ids. Unlike topcard, which is flat, each inner list here may differ
		/// in length.
		/// </summary>
		public List<List<int>> topSortCards { get; set; }

		public List<int> allWildSet { get; set; }

		public int topCardTypeId { get; set; }

		public int topCardPoint { get; set; }

		public int topBombTypeId { get; set; }

		public int topseat { get; set; }

		public int call { get; set; }

		public int nowop { get; set; }

		public int opLeftTime { get; set; }

		public int bomb { get; set; }

		/// <summary>
		/// bombMulti is long while bombCurrentMulti and tableMultiTotal are int. Arithmetic that
		/// mixes them is carried out in long, and storing the result back into an int needs a cast.
		/// </summary>
		public long bombMulti { get; set; }

		public int bombCurrentMulti { get; set; }

		public int chuntian { get; set; }

		public int show { get; set; }

		public string bcdesc { get; set; }

		public int bcmulti { get; set; }

		public int jiabei { get; set; }

		public int ccrc { get; set; }

		public int grabCard { get; set; }

		public int wildcard { get; set; }

		public int tianwildcard { get; set; }

		public List<int> baseCardStatus { get; set; }

		public int isauto { get; set; }

		public int canCatchCards { get; set; }

		public int rangpai { get; set; }

		public int dizhuCard { get; set; }

		public int revealMulti { get; set; }

		public List<List<int>> discardCards { get; set; }

		public List<int> identity { get; set; }

		public BigBangInfo bigBangState { get; set; }

		public bool isNewTrick { get; set; }

		public bool isNewTrickCardSent { get; set; }

		public int tableMultiTotal { get; set; }

		public List<int> seatMultiList { get; set; }

		public List<int> tipCard { get; set; }

		public List<List<int>> gdyTipCard { get; set; }

		public List<List<int>> qwwesTipCard { get; set; }
		public List<int> revivingSeat { get; set; }

		public int doubleDizhu { get; set; }

		public int doubleDizhuSeat { get; set; }
	}

	/// <summary>
	/// Each of the three sub-records carries its own opTime, so this block has no single timer.
	/// </summary>
	public class BigBangInfo
	{
		public BBIdentiry identity { get; set; }

		public BBExchang exchange { get; set; }

		public BBDiscard discard { get; set; }
	}

	public class BBIdentiry
	{
		public List<int> res { get; set; }

		public int opTime { get; set; }
	}

	/// <summary>
	/// The res member here is a list of lists, while BBIdentiry.res is a flat list. The same name
	/// has a different shape in each type.
	/// </summary>
	public class BBExchang
	{
		public List<List<int>> res { get; set; }

		public int opTime { get; set; }

		public int direction { get; set; }
	}

	public class BBDiscard
	{
		public List<int> hasDropped { get; set; }

		public List<List<int>> exchangeInCards { get; set; }

		public List<List<int>> tip { get; set; }

		public List<List<int>> res { get; set; }

		public int opTime { get; set; }
	}

	public class PDKSeatInfo
	{
		public int punished { get; set; }

		public int pdkPunish { get; set; }

		public int pdkChuntian { get; set; }

		public int bankrupt { get; set; }
	}

	/// <summary>
	/// The room's seat count lives here as maxseat, while TableInfo always has exactly four
	/// TableSeat slots.
	/// </summary>
	public class RoomConfig
	{
		/// <summary>The id the 310 fans-match seat passes where the other tables pass the player's seat position, 1001.</summary>
		public static class GamePlayID
		{
			public const int DDZJingdianMPai310 = 1001;
		}

		public int maxseat { get; set; }

		public int basemulti { get; set; }

		public int grab { get; set; }

		public int optime { get; set; }

		public int roommulti { get; set; }

		/// <summary>
		/// Fee and limit amounts are long, while chipScore and basemulti are int.
		/// </summary>
		public long sfee { get; set; }

		public long winCoinLimit { get; set; }

		public long baseScore { get; set; }

		public int chipScore { get; set; }

		public int warningCount { get; set; }

		public int isAntiCheating { get; set; }

		public int comboBombAdvancedEffect { get; set; }

		public int multiplelimit { get; set; }
	}

	public class KeepWinStreakInfo
	{
		public KeepWinStreakCost cost { get; set; }

		public KeepWinStreakProduct product { get; set; }

		public int winStreakForMoreReward { get; set; }
	}

	public class KeepWinStreakCost
	{
		public int count { get; set; }
	}

	/// <summary>
	/// Every member is a string, including price. JiabeiInfo.price is a long, so a price from here
	/// must be parsed before any arithmetic.
	/// </summary>
	public class KeepWinStreakProduct
	{
		public string id { get; set; }

		public string name { get; set; }

		public string price { get; set; }

		public string buy_type { get; set; }
	}

	public class FtInfo
	{
		public string ftId { get; set; }

		public int creator { get; set; }

		public int curRound { get; set; }

		/// <summary>
		/// Here playMode is a PlayMode object, while TableInfo.playMode is a string. The same name
		/// holds different types in the two records.
		/// </summary>
		public PlayMode playMode { get; set; }

		public int totalRound { get; set; }

		public int @double { get; set; }

		public int goodCard { get; set; }

		public int pokerMode { get; set; }

		public int opTime { get; set; }

		public int useCardNote { get; set; }

		public int fee { get; set; }

		public int voice { get; set; }

		public int chat { get; set; }

		public int canExtend { get; set; }

		public List<int> extendRounds { get; set; }
	}

	public class PlayMode
	{
		public string name { get; set; }

		public string displayName { get; set; }
	}

	public class DisbindInfo
	{
		public int reqSeatId { get; set; }

		public List<int> states { get; set; }

		public int optime { get; set; }
	}

	/// <summary>
	/// Element type of XLReconnectPlayerInfo.actions and of the actions lists on several event
	/// records. It holds both a single tile and a tiles array.
	/// </summary>
	public class XLBaseActions
	{
		public string name;

		public int[] tiles;

		public long multiple;

		public int tile;

		public int level;

		public int fromSeatIndex;

		public List<int> patterns;

		public string type;

		public string fanCode;

		/// <summary>
		/// A jagged array, so each inner array has its own length and may itself be null.
		/// </summary>
		public int[][] history;

		public int step;

		public bool auto;

		public string cardId;
	}

	/// <summary>
	/// Amounts are long, while deltaChipsMode is int.
	/// </summary>
	public class XLChipsInfo
	{
		public long[] deltaChips;

		public long[] userChips;

		public int[] deltaChipsMode;

		public string preActionName;

		/// <summary>
		/// Three levels of nesting. Every level is a separate list that may be null or ragged.
		/// </summary>
		public List<List<List<long>>> qualeTraDeltaChips;
	}

	/// <summary>
	/// userId and seatId here are separate from the uid and state inside playerInfo, and nothing in
	/// this class ties them together.
	/// </summary>
	public class XLSitInfo
	{
		public string purl;

		public int sex;

		public int seatId;

		public int userId;

		public TableSeat playerInfo;

		public long userChips;

		public List<DecorationItem> decoration { get; set; }
	}

	public class XLRoundFlowInfo
	{
		/// <summary>
		/// Each entry is a string array of free length, so readers must check the length before
		/// indexing.
		/// </summary>
		public List<string[]> roundFlow;

		public long totalDeltaChip;
	}

	public class TableScoreInfo
	{
		/// <summary>
		/// Keyed by int. Compare TableInfo.winSeqDict, which is keyed by string.
		/// </summary>
		public Dictionary<int, int> scoreUpdate { get; set; }
	}

	public class XLRoundFlowDetailInfo
	{
		public int flowId;

		public RoundFlowDetail flowDetail;
	}

	public class XLRoundFlowAllDetailInfo
	{
		public List<XLRoundFlowDetailInfo> details;
	}

	public class RoundFlowDetail
	{
		public List<string> defence;

		public string formation;

		public List<string> origin;

		public List<List<string>> combo;
	}

	/// <summary>
	/// Here actions is a List&lt;int&gt;, whereas XLMoPaiInfo, XLChuPaiInfo and XLZhaPaiInfo use
	/// XLBaseActions lists under the same name.
	/// </summary>
	public class XLKaiPaiInfo
	{
		public List<RecommendationInfo> recommendation;

		public string action { get; set; }

		public long gameId { get; set; }

		public long roomId { get; set; }

		public long tableId { get; set; }

		public int seatId { get; set; }

		public int windSeatId { get; set; }

		public int tileRemainingCount { get; set; }

		public List<int> tiles { get; set; }

		public string name { get; set; }

		public int level { get; set; }

		public List<int> actions { get; set; }

		public int timeout { get; set; }

		public List<XLHintCardData> huInfo { get; set; }

		public XLZhuLuFormation myFormation { get; set; }
	}

	public class XLExchangeTilesInfo
	{
		public List<int> exchangeTiles;

		public List<XLHintCardData> huInfo;
	}

	public class XLMoPaiInfo
	{
		public int tileRemainingCount;

		public int tile;

		public int seatId;

		public List<XLBaseActions> actions;

		public int timeout;

		public List<XLHintCardData> huInfo;

		/// <summary>
		/// String keys map to lists of XLHintCardData. XLZhaPaiInfo.tingInfo has the same shape, so
		/// one reader can handle both.
		/// </summary>
		public Dictionary<string, List<XLHintCardData>> tingInfo;

		public List<int> handPile;

		public List<int> zhaPile;

		public int isNianpai;

		public int isNianpaiMax;

		public bool willManualCuo;

		public int cuopaiTime;

		public bool shareFlag;

		public int shareTile;

		public int cuopaiItemCount;

		public List<RecommendationInfo> recommendation;

		public bool firstMoPai;
	}

	public class XLChuPaiInfo
	{
		public int tile;

		public int timeout;

		public int seatId;

		public int goToNextCard;

		public List<XLBaseActions> actions;

		public List<XLHintCardData> huInfo;

		public List<RecommendationInfo> recommendation;

		public bool dbqjFlag;
	}

	public class XLZhaPaiInfo
	{
		public int seatId;

		public List<int> patterns;

		public List<XLBaseActions> actions;

		public string type;

		public int fromSeatIndex;

		public int timeout;

		public Dictionary<string, List<XLHintCardData>> tingInfo;

		public List<RecommendationInfo> recommendation;

		public RoleEffects roleEffects;
	}

	public class XLTuoGuanInfo
	{
		public int seatId;

		public bool status;
	}

	public class XLLingjiAutoInfo
	{
		public bool auto;
	}

	public class XLGuoPaiInfo
	{
		public int seatId;

		public List<XLHintCardData> huInfo;
	}

	public class XLHuPaiInfo
	{
		public int kaihuEffect;

		public int seatId;

		public int tile;

		public string type;

		public int fromSeatIndex;

		public int timeout;

		public string fanCode;

		public List<XLHintCardData> huInfo;

		public RoleEffects roleEffects;
	}

	/// <summary>
	/// Shares its seat, tile, type, fanCode and huInfo members with XLHuPaiInfo. On top of those it
	/// carries actions, a step counter and an XLChipsInfo.
	/// </summary>
	public class XLLingjiInfo
	{
		public int seatId;

		public int tile;

		public string type;

		public int fromSeatIndex;

		public int timeout;

		public string fanCode;

		public List<XLHintCardData> huInfo;

		public List<XLBaseActions> actions;

		public int windSeatId;

		public bool completed;

		public bool auto;

		public string cardId;

		public int step;

		public bool breakLimit;

		public XLChipsInfo chips;

		public RoleEffects roleEffects;
	}

	public class XLLingjiMana
	{
		public List<int> manaList;
	}

	/// <summary>
	/// This actions member is an array of AskExchangeActions, a third type used under the name
	/// actions in this file.
	/// </summary>
	public class XLAskExchangeInfo
	{
		public int exchangeType;

		public int timeout;

		public AskExchangeActions[] actions;
	}

	public class AskExchangeActions
	{
		public int level;

		public string name;

		public List<int> tiles { get; set; }
	}

	public class XLPlayOverInfo
	{
		public List<XLPlayOverPlayerInfo> players;

		public bool isLiuJu;

		public bool voteDismiss;

		public int roundId;

		public int bigRoomId;

		/// <summary>
		/// Elements are typed object, so each value needs a type check or cast before use. The same
		/// applies to roundScoreFlow.
		/// </summary>
		public List<List<object>> roundDetails;

		public List<List<object>> roundScoreFlow;

		public string bestHuDesc;

		public XLPlayOverGoldInfo gold_queue_res;

		public string tableNo;

		public string maxFanXing;

		public string maxFanXingDesc;

		public int maxFanXingValue;

		public Dictionary<string, int> allHuTiles;

		public int huCount;

		public PerTargetTaskData smallTarget { get; set; }

		public TableCallGameWin popupMessage { get; set; }

		public JiesuanEffectsInfo showEffects { get; set; }

		public TeachingVideoUrl teachingVideo;

		public string gameNum { get; set; }

		public bool showReportIcon { get; set; }

		public int baihuaBundle { get; set; }

		public RoleEffects roleEffects { get; set; }
	}

	public class TeachingVideoUrl
	{
		public string linkUrl;

		public string videoPic;
	}

	public class XLPlayOverPlayerInfo
	{
		public string name;

		public string purl;

		/// <summary>
		/// This is double while deltaChips below is long. Moving between the two needs an explicit
		/// cast, and the cast drops any fraction.
		/// </summary>
		public double tableChips;

		public int seatId;

		public int userId;

		public XLPlayOverPlayerTilesInfo tiles;

		public string winMode;

		public List<string> fanXing;

		public int currentRoundChips;

		public int currentRoundZhaChips;

		public int deltaChipsMode;

		public long deltaChips;

		public bool bankrupt;

		public string maxFanXingDesc;

		public string maxHuFanCode;

		public XLPlayOverMaxHuCardsInfo maxHuCards;

		public int firstHuTurnCount;

		public int maxMultiple;

		public int chargeTimesInOneGame;

		public int huTimes;

		public int chuTimes;

		public int zimoTimes;

		public string roleId;

		public int roleLevel;

		public int headKindId;
	}

	public class XLPlayOverPlayerTilesInfo
	{
		public int nowTile;

		public List<int> handPile;

		public XLPlayOverPlayerTilesZhaInfo zhaPile;
	}

	public class XLPlayOverPlayerTilesZhaInfo
	{
		public int tile;

		public List<int> patterns;

		public int fromSeatIndex;

		public string name;
	}

	/// <summary>
	/// Chip and score amounts here are int, narrower than the long amounts in XLChipsInfo and
	/// XLBankruptProcessPlayerInfo.
	/// </summary>
	public class XLPlayOverGoldInfo
	{
		public int deltaChip;

		public int finalChip;

		public int deltaScore;

		/// <summary>
		/// The @ prefix lets the keyword base name a field. Reflection reports the name as base.
		/// </summary>
		public int @base;

		public int deltaChipMode;

		public int takeInChip;
	}

	/// <summary>
	/// Reuses XLPlayOverPlayerTilesZhaInfo, the same type used by
	/// XLPlayOverPlayerTilesInfo.zhaPile.
	/// </summary>
	public class XLPlayOverMaxHuCardsInfo
	{
		public int huTile;

		public List<int> handPile;

		public XLPlayOverPlayerTilesZhaInfo zhaPile;
	}

	public class XLBankruptInfo
	{
		public long roomId;

		public long tableId;

		/// <summary>
		/// The same list shape as TableInfo.bankruptSeatIds.
		/// </summary>
		public List<int> bankruptSeatIds;

		public int bankruptTimeOut;

		public int reviveTimeOut;

		public ResurgenceGiftData reviveBundle;

		public RoleEffects roleEffects;
	}

	public class XLBankruptProcessInfo
	{
		public XLBankruptProcessPlayerInfo player;
	}

	public class XLBankruptProcessPlayerInfo
	{
		public int userId;

		public int seatId;

		/// <summary>
		/// bankruptState is an int here, as it is on XLReconnectPlayerInfo and TableSeat.
		/// </summary>
		public int bankruptState;

		public long userChips;

		public int goldenBellCount;

		public XLWXJBInfo infiniteCoinInfo;
	}

	public class XLWXJBInfo
	{
		public GameWinTodoTask todoTask;
	}

	public class XLBankruptResetTimeInfo
	{
		public int userId;

		public int seatId;

		public int chargingTimeOut;
	}

	public class XLUseGoldBellInfo
	{
		public int userId;

		public int seatId;

		public long amount;

		public int bellCount;

		/// <summary>
		/// A list of long amounts carried next to the single amount above.
		/// </summary>
		public List<long> qualetraAmount;
	}

	public class XLDefendObMagicInfo
	{
		public int toSeat;

		public int kindId;
	}

	public class XLMoQualeTraInfo
	{
		public int seatId { get; set; }

		public int tileRemainingCount { get; set; }

		public int cardType { get; set; }

		public int characterId { get; set; }

		public int newBao { get; set; }

		public int effectValue { get; set; }

		public List<int> duobaoCards { get; set; }

		public XLZhuLuFormation myFormation { get; set; }

		/// <summary>
		/// Both members use XLZhuLuFormation, the type also held by XLReconnectPlayerInfo.formation
		/// and XLKaiPaiInfo.myFormation.
		/// </summary>
		public XLZhuLuFormation curSeatFormation { get; set; }

		public List<XLZhuLuAddFormation> addFormation { get; set; }

		public List<XLHintCardData> huInfo { get; set; }

		public string globalTip { get; set; }
	}

	/// <summary>
	/// A shared formation record. cardStates and buffStates are open-length int lists that may be
	/// null.
	/// </summary>
	public class XLZhuLuFormation
	{
		public int atkMulti { get; set; }

		public int combo { get; set; }

		public int defence { get; set; }

		public List<int> cardStates { get; set; }

		public List<int> buffStates { get; set; }

		public bool allowChangeAfterHu { get; set; }
	}

	public class XLZhuLuAddFormation
	{
		public int formId { get; set; }

		public int value { get; set; }
	}

	public class AutoNianpaiInfo
	{
		public int seatId;

		public bool shareFlag;

		public int shareTile;
	}

	public class TableBrightIdentityStart
	{
		public int tableState { get; set; }

		public int stateTime { get; set; }

		public int serverCard { get; set; }

		public int landlordSeat { get; set; }

		public int identityInfo { get; set; }
	}

	public class TableBrightIdentityUser
	{
		public int seatId { get; set; }

		/// <summary>
		/// isReveal is an int, so its type does not limit it to two values.
		/// </summary>
		public int isReveal { get; set; }

		public int revealMultiple { get; set; }
	}
}
