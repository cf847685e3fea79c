/*
 * Wraps a GuanEggTeamupResult for the team leave package on BaseNetReadPackage.
 */
namespace DDZ
{
    public class GuanEggTeamLeavePackage : BaseNetReadPackage
    {
        public GuanEggTeamupResult result { get; set; }
    }
}
