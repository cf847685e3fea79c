/*
 * Start-fishing request whose single added field is an int mode.
 */
using Newtonsoft.Json;

namespace DDZ
{
    public class FishChallengeStartFishSendPackage : BaseSendActionVo
    {
        public int mode { get; set; }
    }
}
