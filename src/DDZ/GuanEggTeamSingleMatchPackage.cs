/*
 * Wraps a GuanEggTeamupResult for the single match package on BaseNetReadPackage.
 */
namespace DDZ
{
    public class GuanEggTeamSingleMatchPackage : BaseNetReadPackage
    {
        public GuanEggTeamupResult result { get; set; }
    }
}
