/*
 * Four BaseNetReadPackage subclasses for video replies. VideoCollectionPackage alone adds a cmd
 * string beside its VideoData result, while the other three hold only a typed result.
 */
namespace DDZ
{
	public class VideoCollectionPackage : BaseNetReadPackage
    {
        public string cmd { get; set; }
        public VideoData result { get; set; }
    }
	
	public class VideoLobbyPlayInfoPackage : BaseNetReadPackage
    {
        public VideoLobbyData result { get; set; }
    }
	
	public class VideoGameWinPlayInfoPackage : BaseNetReadPackage
    {
        public VideoGameWinData result { get; set; }
    }
	
	public class VideoRankInfoPackage : BaseNetReadPackage
    {
        public VideoRankData result { get; set; }
    }
}
