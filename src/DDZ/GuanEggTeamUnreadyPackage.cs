/*
 * Wraps a GuanEggTeamupResult for the team unready package on BaseNetReadPackage.
 */
namespace DDZ
{
    public class GuanEggTeamUnreadyPackage : BaseNetReadPackage
    {
        public GuanEggTeamupResult result { get; set; }
    }
}
