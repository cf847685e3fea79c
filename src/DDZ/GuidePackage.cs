/*
 * GuidePackage declares no members of its own; it only names a package type on top of
 * BaseNetReadPackage.
 */
namespace DDZ
{
    public class GuidePackage : BaseNetReadPackage
    {
    }
}
