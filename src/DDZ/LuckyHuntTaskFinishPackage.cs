/*
 * LuckyHuntTaskFinishPackage carries a LuckyHuntTaskFinishResult with identifying fields, an
 * action, a txt string and a keyItemId.
 */
namespace DDZ
{
    public class LuckyHuntTaskFinishPackage : BaseNetReadPackage
    {
        public LuckyHuntTaskFinishResult result { get; set; }
    }

    public class LuckyHuntTaskFinishResult
    {
        public int userId { get; set; }
        public int gameId { get; set; }
        public string action { get; set; }
        public string txt { get; set; }
        public string keyItemId { get; set; }
    }
}
