/*
 * Subclass of BaseNetReadPackage whose result property carries a CustomAvatarInfo.
 */
using DDZ.PersonalInfo;

namespace DDZ
{
   public class AvatarInfoPackage:BaseNetReadPackage
    {
        public CustomAvatarInfo result { get; set; }
    }
}
