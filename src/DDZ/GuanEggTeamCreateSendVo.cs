/*
 * Team creation request that names only the room.
 */
namespace DDZ
{
    public class GuanEggTeamCreateSendVo : BaseSendActionVo
    {
        public int roomId { get; set; }
    }
}
