/*
 * ShowAlmsVo holds int counters and the same three CommonReward lists as SendAlmsVo. Its
 * kickOutBurialIdNew starts as an empty string rather than null.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class ShowAlmsVo
    {
        public string kickOutBurialIdNew = "";
        public int almsTimesLeft;
        public int almsTimesVideoLeft;
        public int almsTimesSend;
        public int simpleShareTotal;
        public int simpleShareLeft;

        public List<CommonReward> almsRewardTotal;
        public List<CommonReward> almsRewardBasic;
        public List<CommonReward> almsRewardBonus;
    }
}
