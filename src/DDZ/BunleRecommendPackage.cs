/*
 * Subclass of BaseNetReadPackage whose result property carries a BunleRecommendInfo.
 */
using DDZ.UI;

namespace DDZ
{
    public class BunleRecommendPackage : BaseNetReadPackage
    {
        public BunleRecommendInfo result { get; set; }
    }
}
