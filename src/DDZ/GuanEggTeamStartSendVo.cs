/*
 * Start request that names the room and the string teamId.
 */
namespace DDZ
{
    public class GuanEggTeamStartSendVo : BaseSendActionVo
    {
        public int roomId { get; set; }
        public string teamId { get; set; }
    }
}
