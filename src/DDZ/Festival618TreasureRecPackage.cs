/*
 * Response to claiming a 618 red packet: result gives a status code, its text, the treasureId
 * claimed and the rewards.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    // 领取红包礼包响应包
    public class Festival618TreasureRecPackage : BaseNetReadPackage
    {
        public Festival618TreasureRecResp result { get; set; }
    }

    // 领取红包礼包数据类
    public class Festival618TreasureRecResp
    {
        public int code { get; set; }
        public string info { get; set; }
        
        public int treasureId { get; set; }
       
        public List<Reward> reward { get; set; }
    }
}
