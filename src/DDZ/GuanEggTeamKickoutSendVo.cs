/*
 * Kick request that names the room, the string teamId and the teammateId to remove.
 */
namespace DDZ
{
    public class GuanEggTeamKickoutSendVo : BaseSendActionVo
    {
        public int roomId { get; set; }
        public string teamId { get; set; }
        public int teammateId { get; set; }
    }
}
