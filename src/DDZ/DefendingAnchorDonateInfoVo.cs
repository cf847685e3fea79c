/*
 * Donate-info request whose anchorId and roomId are public fields, not properties.
 */
namespace DDZ
{
    public class DefendingAnchorDonateInfoVo : BaseSendActionVo
    {
        public int anchorId;
        public int roomId;
    }
}
