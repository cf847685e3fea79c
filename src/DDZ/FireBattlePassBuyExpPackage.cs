/*
 * Holds a code with total exp, bought exp and a diamond count as ints, plus a chip count stored as
 * long.
 */
namespace DDZ
{
    public class FireBattlePassBuyExpPackage : BaseNetReadPackage
    {
        public FireBattlePassBuyExpResult result { get; set; } 
    }

    public class FireBattlePassBuyExpResult
    {
        public int code { get; set; }
        public int totalExp { get; set; }
        public int buyExp { get; set; }
        public int diamond { get; set; }
        public long chip { get; set; }
    }
}
