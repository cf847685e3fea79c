/*
 * Carries an IntegrationInfoResult as the result property of a BaseNetReadPackage.
 */
namespace DDZ
{
    public class IntegrationInfoPackage : BaseNetReadPackage
    {
        public IntegrationInfoResult result { get; set; }
    }
}
