/*
 * Matching-back request identified only by its roomId.
 */
namespace DDZ
{
    public class GuanEggTeamMatchingBackSendVo : BaseSendActionVo
    {
        public int roomId { get; set; }
    }
}
