/*
 * User-state check request identified only by its roomId.
 */
namespace DDZ
{
    public class GuanEggTeamCheckUserStateSendVo : BaseSendActionVo
    {
        public int roomId { get; set; }
    }
}
