/*
 * UserProfileSexInfo itself extends BaseNetReadPackage and is nested as the result of
 * UserProfileSexPackage.
 */
using DDZ.PersonalInfo;

namespace DDZ
{
    public class UserProfileSexPackage:BaseNetReadPackage
    {
        public UserProfileSexInfo result { get; set; }
    }

    public class UserProfileSexInfo : BaseNetReadPackage
    {
        public int sex { get; set; }
    }
}
