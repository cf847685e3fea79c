/*
 * Request body that adds a long roomId to the shared base fields.
 */
namespace DDZ
{
    public class BhdfGiftGameEndSendPackage : BaseSendActionVo
    {
        public long roomId { get; set; }
    }
}
