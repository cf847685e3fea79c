/*
 * Leave request that names the room and the string teamId.
 */
namespace DDZ
{
    public class GuanEggTeamLeaveSendVo : BaseSendActionVo
    {
        public int roomId { get; set; }
        public string teamId { get; set; }
    }
}
