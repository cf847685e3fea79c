/*
 * Subclass of BaseNetReadPackage whose result property carries a SendAlmsVo.
 */
using DDZ.UI;

namespace DDZ
{
    public class PochanSendAlmsPackage : BaseNetReadPackage
    {
        public SendAlmsVo result { get; set; }
    }
}
