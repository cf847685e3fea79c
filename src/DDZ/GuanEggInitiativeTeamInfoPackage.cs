/*
 * Wraps a GuanEggTeamupResult as the result property of a BaseNetReadPackage.
 */
namespace DDZ
{
    public class GuanEggInitiativeTeamInfoPackage : BaseNetReadPackage
    {
        public GuanEggTeamupResult result { get; set; }
    }
}
