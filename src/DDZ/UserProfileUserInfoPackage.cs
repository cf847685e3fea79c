/*
 * Subclass of BaseNetReadPackage whose result property carries a UserProfileUserInfo.
 */
using DDZ.PersonalInfo;

namespace DDZ
{
    public class UserProfileUserInfoPackage:BaseNetReadPackage
    {
        public UserProfileUserInfo result { get; set; }
    }
}
