/*
 * Donation request that names the anchor and room, with chip as a long amount.
 */
namespace DDZ
{
    public class DefendingAnchorDonateVo : BaseSendActionVo
    {
        public int anchorId;
        public int roomId;
        public long chip;
    }
}
