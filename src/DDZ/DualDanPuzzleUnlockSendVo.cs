/*
 * Unlock request that carries a DualDanPuzzlePriceItem as its price payload.
 */
using Newtonsoft.Json.Linq;

namespace DDZ
{
    public class DualDanPuzzleUnlockSendVo : BaseSendActionVo
    {
        public DualDanPuzzlePriceItem price { get; set; }
    }
}
