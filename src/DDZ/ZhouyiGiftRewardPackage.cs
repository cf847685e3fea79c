/*
 * Subclass of BaseNetReadPackage whose result property carries a ZhouyiGiftRewardVo.
 */
namespace DDZ
{
    public class ZhouyiGiftRewardPackage : BaseNetReadPackage
    {
        public ZhouyiGiftRewardVo result { get; set; }
    }
}
