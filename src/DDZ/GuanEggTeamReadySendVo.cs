/*
 * Ready request identified by a single int roomId.
 */
namespace DDZ
{
    public class GuanEggTeamReadySendVo : BaseSendActionVo
    {
        public int roomId { get; set; }
    }
}
