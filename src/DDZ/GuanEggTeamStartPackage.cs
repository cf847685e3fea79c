/*
 * Wraps a GuanEggTeamupResult for the team start package on BaseNetReadPackage.
 */
namespace DDZ
{
    public class GuanEggTeamStartPackage : BaseNetReadPackage
    {
        public GuanEggTeamupResult result { get; set; }
    }
}
