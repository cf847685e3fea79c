/*
 * Read package whose result adds action, user and game ids and an int final flag to the inherited
 * read fields.
 */
namespace DDZ
{
    public class TableCallRoundEndPackage : BaseNetReadPackage
    {
        public TableCallRoundEndResult result { get; set; }
    }

    public class TableCallRoundEndResult : BaseNetReadPackage
    {
        public string action { get; set; }

        public int userId { get; set; }

        public int gameId { get; set; }

        //此次搜牌 是否搜完
        public int final { get; set; }
    }
}
