/*
 * Data shapes for a turntable activity. BajieTurnTableBasePackage wraps a result holding an end
 * time, a code and error text, a supreme reward with its claimed state, VIP and collect-state
 * lists, product info and the reward grid. BajieTurnTableActionVo and CaishenZengliActionVo carry
 * the request fields method and rewardId.
 */
using System.Collections.Generic;
using DDZ;
namespace DDZ
{
    public class BajieTurnTableBasePackage : BaseNetReadPackage {
        public BajieTurnTableBasePackageResult result { get; set; }
    }

    public class BajieTurnTableBasePackageResult
    {
        public long endTime { get; set; }
        public int code { get; set; }
        public string errMsg { get; set; }
        public string supreme { get; set; }
        public BajieTurnTableRewards supremeChips { get; set; }
        public int supremeHasGot { get; set; }
        public List<int> vipK { get; set; }
        public List<int> collectState { get; set; }
        public DualDanTurntableProduct productInfo { get; set; }
        public List<BajieTurnTableRewards> grids { get; set; }
    }

    public class BajieTurnTableRewards
    {
        public string itemId { get; set; }
        public long count { get; set; }
        /// <summary>
        /// Starts at 1, so a reward whose levelType is never assigned reads as 1.
        /// </summary>
        public int levelType { get; set; } = 1;
    }
    public class BajieTurnTableActionVo : BaseSendActionVo {
        public string method { get; set; }
    }

    public class CaishenZengliActionVo : BaseSendActionVo {
        public long rewardId { get; set; }
    }

    public class BajieTurnTableGachaGetPackage : BaseNetReadPackage {

        public BajieTurnTableGachaGetPackageResult result { get; set; }

    }
}
