/*
 * Shapes the end-of-game reply for an ft table. FtGameWinResult ties together a table state
 * object, multipliers, per-seat lists, skill score changes, seat summaries, flat and per-round
 * result lists, a statics block and a play-count control. Several nested types repeat one
 * another's members, and three declare none.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class FtGameWinResultPackage : BaseNetReadPackage
    {
        public FtGameWinResult result { get; set; }
    }
    /// <summary>
    /// Table state snapshot; most members are int codes or int card lists.
    /// </summary>
    public class FtGameWinStat
    {
        public int FtGameWinState { get; set; }
        public int dizhu { get; set; }
        public List<int> basecard { get; set; }
        public List<int> topcard { get; set; }
        public int topseat { get; set; }
        public int call { get; set; }
        public int nowop { get; set; }
        public int bomb { get; set; }
        public int chuntian { get; set; }
        public int show { get; set; }
        public int super { get; set; }
        public int bcmulti { get; set; }
        public string callstr { get; set; }
        public int firstshow { get; set; }
        public int ccrc { get; set; }
        public int rangpai { get; set; }
        public int grabCard { get; set; }
        /// <summary>
        /// kickoutCard is a list of strings, while basecard, topcard and dizhuOutCards hold ints.
        /// </summary>
        public List<string> kickoutCard { get; set; }
        public int rangpaiMulti { get; set; }
        public int wildcard { get; set; }
        public int isauto { get; set; }
        public int playingFtGameWinState { get; set; }
        public List<List<int>> dizhuOutCards { get; set; }
        public List<int> baseCardFtGameWinStatus { get; set; }
        public int bombMulti { get; set; }
        public int bombCurrentMulti { get; set; }
        public string bcdesc { get; set; }
        public int tianwildcard { get; set; }
    }
    
    public class FtGameWinLuckyItemArgsItem
    {
    }
    
    /// <summary>
    /// Skill score change for one player: score, level, previous and current maximum scores,
    /// images, texts, a level-up flag and the added amount; all score fields are long, so they
    /// compare without casts.
    /// </summary>
    public class FtGameWinSkillScoreInfosItem
    {
        public long score { get; set; }
        public int level { get; set; }
        public long premaxscore { get; set; }
        public long curmaxscore { get; set; }
        public string pic { get; set; }
        public string picbig { get; set; }
        public string title { get; set; }
        public string name { get; set; }
        public string des { get; set; }
        public bool isLevelUp { get; set; }
        public long addScore { get; set; }
    }
    
    /// <summary>
    /// Per-seat summary: ints for win, bigWinner, userId and winCount, plus nickname and avatar
    /// strings; it is used both for seats and for statics.seats.
    /// </summary>
    public class FtGameWinSeatsItem
    {
        public int win { get; set; }
        public int bigWinner { get; set; }
        public int userId { get; set; }
        public string nickname { get; set; }
        public string avatar { get; set; }
        public int winCount { get; set; }

    }
    
    public class FtGameWinComplain
    {
    }

    /// <summary>
    /// Has the same members as FtDisbindWinlosesItem but is a separate type, so a value of one
    /// cannot be assigned to the other without copying fields.
    /// </summary>
    public class FtGameWinWinlosesItem
    {
        /// <summary>
        /// delta, multi and score are int here, while the skill scores in this reply are long.
        /// </summary>
        public int delta { get; set; }
        public int multi { get; set; }
        public int score { get; set; }
        public bool isDizhu { get; set; }
        public string nickname { get; set; }
        public string avatar { get; set; }
        public List<List<int>> cardsRecord { get; set; }
    }
    
    /// <summary>
    /// FtGameWinResultsItem and FtGameWinRoundFtGameWinResultsItemItem declare the same four
    /// members; results uses the first as a flat list and roundResults uses the second as a list of
    /// lists.
    /// </summary>
    public class FtGameWinResultsItem
    {
        public int @base { get; set; }
        public List<int> baseCards { get; set; }
        public List<int> userIds { get; set; }
        public List<FtGameWinWinlosesItem> winloses { get; set; }
    }
    
    public class FtGameWinRoundFtGameWinResultsItemItem
    {
        public int @base { get; set; }
        public List<int> baseCards { get; set; }
        public List<int> userIds { get; set; }
        public List<FtGameWinWinlosesItem> winloses { get; set; }
    }
    
    /// <summary>
    /// Holds only a seats list, of the same type as FtGameWinResult.seats.
    /// </summary>
    public class FtGameWinFtGameWinStatics
    {
        public List<FtGameWinSeatsItem> seats { get; set; }
    }
    
    public class FtGameWinShare
    {
    }
    
    public class FtGameWinGamePlayCountCtrl
    {
        public int gamePlayCountConf { get; set; }
        public int gamePlayCountCurrent { get; set; }
    }
    public class FtGameWinResult
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public int roomId { get; set; }
        public long tableId { get; set; }
        /// <summary>
        /// This property has the same name as its type, which C# allows; inside FtGameWinResult the
        /// name can refer to either the property or the type.
        /// </summary>
        public FtGameWinStat FtGameWinStat { get; set; }
        public int dizhuwin { get; set; }
        public int slam { get; set; }
        public int windoubles { get; set; }
        public List<int> winStreak { get; set; }
        public List<FtGameWinLuckyItemArgsItem> luckyItemArgs { get; set; }
        public int save { get; set; }
        public string gameNum { get; set; }
        public List<List<int>> cards { get; set; }
        public List<FtGameWinSkillScoreInfosItem> skillScoreInfos { get; set; }
        public List<FtGameWinSeatsItem> seats { get; set; }
        /// <summary>
        /// basemulti, publicmulti, totalmulti and seatmulti are stored separately; nothing here
        /// computes one from the others.
        /// </summary>
        public int basemulti { get; set; }
        public int publicmulti { get; set; }
        public int totalmulti { get; set; }
        public List<int> seatmulti { get; set; }
        /// <summary>
        /// seat1, seat2 and seat3 are three fixed int lists, one property each, so a fourth such
        /// list would need a new property.
        /// </summary>
        public List<int> seat1 { get; set; }
        public List<int> seat2 { get; set; }
        public List<int> seat3 { get; set; }
        /// <summary>
        /// The property and its type share the name FtGameWinComplain, as with FtGameWinStat above.
        /// </summary>
        public FtGameWinComplain FtGameWinComplain { get; set; }
        public List<List<int>> limitInfo { get; set; }
        public List<List<int>> zyyWinStreak { get; set; }
        public List<int> playUserIds { get; set; }
        /// <summary>
        /// enableFtGameWinComplain and finish are ints, not bools.
        /// </summary>
        public int enableFtGameWinComplain { get; set; }
        public string ftId { get; set; }
        public int curRound { get; set; }
        public int totalRound { get; set; }
        public List<FtGameWinResultsItem> results { get; set; }
        public List<List<FtGameWinRoundFtGameWinResultsItemItem>> roundResults { get; set; }
        public int finish { get; set; }
        public FtGameWinFtGameWinStatics statics { get; set; }
        public FtGameWinShare share { get; set; }
        public FtGameWinGamePlayCountCtrl gamePlayCountCtrl { get; set; }
    }
}
