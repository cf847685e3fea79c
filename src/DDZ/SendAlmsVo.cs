/*
 * SendAlmsVo holds a typeId and three CommonReward lists: total, basic and bonus.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class SendAlmsVo
    {
        public int typeId;
        public List<CommonReward> almsRewardTotal;
        public List<CommonReward> almsRewardBasic;
        public List<CommonReward> almsRewardBonus;
    }
}
