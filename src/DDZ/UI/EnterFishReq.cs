/*
 * Data holders for entering another play mode. The send types extend BaseSendActionVo with a where
 * string or a target game id, and ReportEnterBuyuPackage wraps the EnterFishVo reply in result.
 */
namespace DDZ.UI
{
    public class EnterFishVo
    {
        public string action { get; set; }

        public int code { get; set; }

        public int userId { get; set; }
    }

    public class SendEnterFishVo : BaseSendActionVo
    {
        public string where { get; set; }
    }

    /// <summary>进入玩法</summary>
    public class SendEnterPluginsVo : BaseSendActionVo
    {
        public int enterGameId { get; set; }
    }

    public class ReportEnterBuyuPackage : BaseNetReadPackage
    {

        public EnterFishVo result { get; set; }
    }
}
