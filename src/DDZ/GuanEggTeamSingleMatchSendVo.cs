/*
 * Single-match request that adds only an int roomId.
 */
namespace DDZ
{
    public class GuanEggTeamSingleMatchSendVo : BaseSendActionVo
    {
        public int roomId { get; set; }
    }
}
