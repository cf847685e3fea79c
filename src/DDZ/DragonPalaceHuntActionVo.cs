/*
 * Request fields for a dragon palace draw: the activity id and the number of draws.
 */
namespace DDZ
{
    public class DragonPalaceHuntActionVo : BaseSendActionVo
    {
        public string actId { get; set; }
        public int drawCount { get; set; }
    }
}
