/*
 * Ticket store request whose single added field is an int mode.
 */
using Newtonsoft.Json;

namespace DDZ
{
    public class FishChallengeTicketStoreSendPackage : BaseSendActionVo
    {
        public int mode { get; set; }
    }
}
