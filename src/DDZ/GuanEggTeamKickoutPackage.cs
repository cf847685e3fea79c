/*
 * Wraps a GuanEggTeamupResult for the team kickout package on BaseNetReadPackage.
 */
namespace DDZ
{
    public class GuanEggTeamKickoutPackage : BaseNetReadPackage
    {
        public GuanEggTeamupResult result { get; set; }
    }
}
