/*
 * ZhouyiGiftRewardVo holds an action, a userId and a list of ZhouyiGiftRewardSingle rewards.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class ZhouyiGiftRewardVo
    {
        public string action { get; set; }
        public int userId { get; set; }
        public List<ZhouyiGiftRewardSingle> rewards { get; set; }
    }
}
