/*
 * Wraps a GuanEggTeamupResult for the team ready package on BaseNetReadPackage.
 */
namespace DDZ
{
    public class GuanEggTeamReadyPackage : BaseNetReadPackage
    {
        public GuanEggTeamupResult result { get; set; }
    }
}
