/*
 * Unready request that adds only an int roomId.
 */
namespace DDZ
{
    public class GuanEggTeamUnreadySendVo : BaseSendActionVo
    {
        public int roomId { get; set; }
    }
}
