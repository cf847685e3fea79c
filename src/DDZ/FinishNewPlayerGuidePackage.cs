/*
 * Carries a FinishNewPlayerGuideResult as the result property of a BaseNetReadPackage.
 */
namespace DDZ
{
    public class FinishNewPlayerGuidePackage : BaseNetReadPackage
    {
        public FinishNewPlayerGuideResult result { get; set; }
    }
}
