/*
 * Result for a single Doushen reward query. It holds isOk, an integer errCode, the same
 * queryShelfId and queryRewardId names as the matching ActionVo, and a list of RewardItem.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using DDZ.UI;
using UnityEngine;
namespace DDZ
{
    public class DoushenRewardCollectSingleRewardPackage : BaseNetReadPackage
    {
        public DoushenRewardCollectSingleRewardResult result { get; set; }
    }

    public class DoushenRewardCollectSingleRewardResult
    {
        public bool isOk { get; set; }
        public int errCode { get; set; }
        public string queryShelfId { get; set; }
        public int queryRewardId { get; set; }
        public List<RewardItem> rewards { get; set; }
    }
}
