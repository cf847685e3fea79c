/*
 * Team chat request that carries a roomId and an int msgId.
 */
namespace DDZ
{
    public class GuanEggTeamChatSendVo : BaseSendActionVo
    {
        public int roomId { get; set; }
        public int msgId { get; set; }
    }
}
