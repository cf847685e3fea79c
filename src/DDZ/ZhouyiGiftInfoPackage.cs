/*
 * Subclass of BaseNetReadPackage whose result property carries a ZhouyiGiftInfoVo.
 */
namespace DDZ
{
   public class ZhouyiGiftInfoPackage : BaseNetReadPackage
    {
        public ZhouyiGiftInfoVo result { get; set; }
    }
}
