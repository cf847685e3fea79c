/*
 * Carries a NewPlayerGuideResult as the result property of a BaseNetReadPackage.
 */
namespace DDZ
{
    public class NewPlayerGuidePackage : BaseNetReadPackage
    {
        public NewPlayerGuideResult result { get; set; }
    }


}
