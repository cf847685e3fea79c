/*
 * Subclass of BaseNetReadPackage whose result property carries a ShowAlmsVo.
 */
namespace DDZ
{
    public class PochanShowAlmsPackage : BaseNetReadPackage
    {
        public ShowAlmsVo result { get; set; }
    }
}
