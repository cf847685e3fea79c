/*
 * Subclass of BaseNetReadPackage whose result property carries a CanUploadInfo.
 */
using DDZ.PersonalInfo;

namespace DDZ
{
   public class UseAvatarCanUploadPackage : BaseNetReadPackage
    {
        public CanUploadInfo result { get; set; }
    }
}
