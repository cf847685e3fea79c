/*
 * Pairs a list of CommonReward entries with the same type and playMode fields that FinishGuideVo
 * carries.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class FinishNewPlayerGuideResult
    {
        public List<CommonReward> rewards { get; set; }
        public int type { get; set; }
        public string playMode { get; set; }
    }
}
