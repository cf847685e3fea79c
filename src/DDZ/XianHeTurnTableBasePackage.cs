/*
 * Holds a turntable state result: an end time, a code and message, a period id, a supreme string
 * with a supremeChips entry and a got flag, VIP and collect-state lists, a product record and the
 * grid rewards. Both reward fields use BajieTurnTableRewards.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class XianHeTurnTableBasePackage : BaseNetReadPackage
    {
        public XianHeTurnTableBasePackageResult result { get; set; }
    }

    public class XianHeTurnTableBasePackageResult
    {
        public long endTime { get; set; }
        public int code { get; set; }
        public string errMsg { get; set; }
        public string periodId { get; set; }
        public string supreme { get; set; }
        public BajieTurnTableRewards supremeChips { get; set; } 
        public int supremeHasGot { get; set; }
        public List<int> vipK { get; set; }
        public List<int> collectState { get; set; }
        public DualDanTurntableProduct productInfo { get; set; }
        public List<BajieTurnTableRewards> grids { get; set; }
    }
}
