/*
 * Wraps a GuanEggTeamupResult for the check-user-state package on BaseNetReadPackage.
 */
namespace DDZ
{
    public class GuanEggTeamCheckUserStatePackage : BaseNetReadPackage
    {
        public GuanEggTeamupResult result { get; set; }
    }
}
