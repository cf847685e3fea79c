/*
 * Request and reply shapes for an encode token. SendFishGetEncodeTokenVo adds appId and token to
 * BaseSendActionVo, and the reply package inherits BaseNetReadPackage and wraps a
 * FishGetEncodeTokenVo in result.
 */
namespace DDZ.UI
{
    public class FishGetEncodeTokenResultPackage : BaseNetReadPackage
    {
        public FishGetEncodeTokenVo result { get; set; }
    }

    public class FishGetEncodeTokenVo
    {
        public string action { get; set; }
        public int code { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        public string info { get; set; }
        public string token { get; set; }
        public string clientId { get; set; }
    }

    public class SendFishGetEncodeTokenVo : BaseSendActionVo
    {
        public string appId { get; set; }

        public string token { get; set; }
    }
}
