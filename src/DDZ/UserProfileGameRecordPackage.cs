/*
 * Subclass of BaseNetReadPackage whose result property carries a UserProfileGameRecord.
 */
using DDZ.PersonalInfo;

namespace DDZ
{
   public class UserProfileGameRecordPackage:BaseNetReadPackage
    {
        public UserProfileGameRecord result { get; set; }
    }
}
