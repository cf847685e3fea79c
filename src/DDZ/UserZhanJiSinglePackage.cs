/*
 * Subclass of BaseNetReadPackage whose result property carries an OtherUserZhanJiInfo.
 */
using DDZ.PersonalInfo;

namespace DDZ
{
    public class UserZhanJiSinglePackage:BaseNetReadPackage
    {
        public OtherUserZhanJiInfo result { get; set; }
    }
}
