/*
 * Request fields for one supply pass reward: the level, the flag and the activity id.
 */
namespace DDZ
{
    public class DragonPalaceSupplyGetSingleRewardActionVo : BaseSendActionVo
    {
        public int level { get; set; }
        public string flag { get; set; }
        public string actId { get; set; }
    }
}
