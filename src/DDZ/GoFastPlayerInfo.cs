/*
 * Per-seat player record holding seat and user ids, health and its change, card count, role data,
 * and chip, settlement and match amounts. The eliminated, reviving, timeout and
 * continue_considering members are ints rather than bools, so callers compare them as numbers.
 * Money-like amounts such as chip, settleDelt, settleMulti, topLimit and matchDelt use long, while
 * hp, rank and counts use int. rewardPercentage is a string, so it must be parsed before any
 * arithmetic.
 */
namespace DDZ
{
    public class GoFastPlayerInfo
    {
        public int seatId { get; set; }
        public int userId { get; set; }
        public int eliminated { get; set; }
        public int hp { get; set; }
        public string rewardPercentage { get; set; }
        public string name { get; set; }
        public string purl { get; set; }
        public int hpDelta { get; set; }
        public int cardCount { get; set; }
        public int reviving { get; set; }
        public int timeout { get; set; }
        public string roleId { get; set; }
        public int roleLevel { get; set; }
        public int continue_considering { get; set; }
        public long chip { get; set; }
        public long settleDelt { get; set; }
        public long settleMulti { get; set; }
        public int rank { get; set; }
        public long topLimit { get; set; }
        public long matchDelt { get; set; }
    }
}
