/*
 * Wraps a GuanEggTeamupResult for the matching-back package on BaseNetReadPackage.
 */
namespace DDZ
{
    public class GuanEggTeamMatchingBackPackage : BaseNetReadPackage
    {
        public GuanEggTeamupResult result { get; set; }
    }
}
