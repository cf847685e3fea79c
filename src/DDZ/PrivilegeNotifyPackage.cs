/*
 * PrivilegeNotifyPackage carries a PrivilegeNotifyResult holding only the int currentLevel.
 */
namespace DDZ
{
    public class PrivilegeNotifyPackage : BaseNetReadPackage
    {
        public PrivilegeNotifyResult result { get; set; }
    }

    public class PrivilegeNotifyResult
    {
        public int currentLevel { get; set; }
    }
}
