/*
 * Wraps a GuanEggTeamupResult for the team join package on BaseNetReadPackage.
 */
namespace DDZ
{
    public class GuanEggTeamJoinPackage : BaseNetReadPackage
    {
        public GuanEggTeamupResult result { get; set; }
    }
}
