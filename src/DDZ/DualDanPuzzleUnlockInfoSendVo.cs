/*
 * Unlock-info request that adds one boolean, isPopUp, to the base fields.
 */
namespace DDZ
{
    public class DualDanPuzzleUnlockInfoSendVo : BaseSendActionVo
    {
        public bool isPopUp { get; set; }
    }
}
