/*
 * Adds no members to BaseNetReadPackage, so only its type distinguishes it.
 */
namespace DDZ
{
    public class PrivilegeRedPointPackage : BaseNetReadPackage
    {
    }
}
