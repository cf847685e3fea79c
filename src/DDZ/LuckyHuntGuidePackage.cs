/*
 * LuckyHuntGuidePackage carries a LuckyHuntGuideResult holding only a user id, a game id, an
 * action and an int code.
 */
namespace DDZ
{
    public class LuckyHuntGuidePackage : BaseNetReadPackage
    {
        public LuckyHuntGuideResult result { get; set; }
    }

    public class LuckyHuntGuideResult
    {
        public int userId { get; set; }
        public int gameId { get; set; }
        public string action { get; set; }
        public int code { get; set; }
    }
}
