/*
 * Holds a PrivilegeVo in result, a public field rather than a property.
 */
namespace DDZ
{
    public class PrivilegeInfoPackage : BaseNetReadPackage
    {
        public PrivilegeVo result;
    }
}
