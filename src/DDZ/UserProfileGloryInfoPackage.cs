/*
 * Subclass of BaseNetReadPackage whose result property carries a UserProfileGloryInfo.
 */
using DDZ.PersonalInfo;

namespace DDZ
{
    public class UserProfileGloryInfoPackage:BaseNetReadPackage
    {
        public UserProfileGloryInfo result { get; set; }
    }
}
