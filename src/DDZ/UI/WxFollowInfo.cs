/*
 * Holds reward text, a picture and a CommonReward list for the follow info in LoginInfoVo.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
    public class WxFollowInfo
    {
        public string rewardDesc { get; set; }
        public string rewardPic { get; set; }
        public List<CommonReward> rewards { get; set; }
    }
}
