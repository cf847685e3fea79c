/*
 * Carries a LingZuanGouMainResult as the result property of a BaseNetReadPackage.
 */
namespace DDZ
{
    public class LingZuanGouMainPackage : BaseNetReadPackage
    {
        public LingZuanGouMainResult result { get; set; }
    }
}
