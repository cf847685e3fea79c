/*
 * Groups several login and hall package types, each deriving from BaseNetReadPackage and adding
 * one typed payload. Most expose that payload as result, while LogoutPackage exposes a CommonError
 * instead.
 */
using DDZ.UI;

namespace DDZ
{
    public class LoginPackage : BaseNetReadPackage
    {
        public LoginInfoVo result { get; set; }
    }
    public class LoginVoiceListPackage : BaseNetReadPackage
    {
        public LoginVoiceListInfoVo result { get; set; }
    }


    public class HallInfoPackage : BaseNetReadPackage
    {
        public HallInfoVo result { get; set; }
    }


    public class LogoutPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Logout carries only an error object, named error rather than result like its sibling
        /// packages.
        /// </summary>
        public CommonError error { get; set; }

    }

    public class LoginNewUserRewardPackage : BaseNetReadPackage
    {
        public LoginNewUserRewardInfoVo result { get; set; }
    }
    
    public class AnchorMatchIconInfoPackage : BaseNetReadPackage
    {
        public AnchorMatchIconInfo result { get; set; }
    }
}
