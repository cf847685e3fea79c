/*
 * Donate-show request whose roomId and anchorId are public fields, not properties.
 */
namespace DDZ
{
    public class DefendingAnchorDonateShowVo : BaseSendActionVo
    {
        public int roomId;
        public int anchorId;
    }
}
