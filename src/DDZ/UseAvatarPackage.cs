/*
 * Subclass of BaseNetReadPackage whose result property carries a UseCustomAvatarInfo.
 */
using DDZ.PersonalInfo;

namespace DDZ
{
    public class UseAvatarPackage:BaseNetReadPackage
    {
        public UseCustomAvatarInfo result { get; set; }
    }
}
