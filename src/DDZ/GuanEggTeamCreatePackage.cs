/*
 * Wraps a GuanEggTeamupResult for the team create package on BaseNetReadPackage.
 */
namespace DDZ
{
    public class GuanEggTeamCreatePackage : BaseNetReadPackage
    {
        public GuanEggTeamupResult result { get; set; }
    }
}
