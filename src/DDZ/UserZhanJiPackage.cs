/*
 * Subclass of BaseNetReadPackage whose result property carries a UserZhanJiInfo.
 */
using DDZ.PersonalInfo;

namespace DDZ
{
    public class UserZhanJiPackage:BaseNetReadPackage
    {
        public UserZhanJiInfo result { get; set; }
    }
}
