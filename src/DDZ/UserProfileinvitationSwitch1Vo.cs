/*
 * Invitation switch request with int switch and doubleCheck public fields.
 */
using Newtonsoft.Json;

namespace DDZ
{
    public class UserProfileinvitationSwitch1Vo : BaseSendActionVo
    {
        public int @switch;
        public int doubleCheck;
    }
}
