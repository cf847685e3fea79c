/*
 * Result for a single role collection reward query. It holds isOk, an integer errCode, the queried
 * shelf and reward ids, and a list of RewardItem.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using DDZ.UI;
using UnityEngine;
namespace DDZ
{
    public class RoleCollectSingleRewardPackage : BaseNetReadPackage
    {
        public RoleCollectSingleRewardResult result { get; set; }
    }

    public class RoleCollectSingleRewardResult
    {
        public bool isOk { get; set; }
        public int errCode { get; set; }
        public string queryShelfId { get; set; }
        // 目标索引
        public int queryRewardId { get; set; }
        // 已经掉在每个目标上的奖励
        public List<RewardItem> rewards { get; set; }
    }
}
