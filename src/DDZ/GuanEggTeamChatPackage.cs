/*
 * Defines a package whose result is GuanEggTeamChat: an error code and message, the sending user
 * id, a room id and a message id.
 */
namespace DDZ
{
    public class GuanEggTeamChatPackage : BaseNetReadPackage
    {
        public GuanEggTeamChat result { get; set; }
    }

    public class GuanEggTeamChat
    {
        public int errCode { get; set; }
        public string errMsg { get; set; }
        public int fromUserId { get; set; }
        public int roomId { get; set; }
        public int msgId { get; set; }
    }
}
