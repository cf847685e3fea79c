/*
 * Declares no members beyond those inherited from BaseNetReadPackage; it only names the report
 * package type.
 */
namespace DDZ
{
    public class HallShare3SuccessReportPackage : BaseNetReadPackage
    {
    }
}
