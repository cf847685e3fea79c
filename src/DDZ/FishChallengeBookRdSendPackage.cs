/*
 * Fish challenge book request that adds one int bookId to the base fields.
 */
using Newtonsoft.Json;

namespace DDZ
{
    public class FishChallengeBookRdSendPackage : BaseSendActionVo
    {
        public int bookId { get; set; }
    }
}
