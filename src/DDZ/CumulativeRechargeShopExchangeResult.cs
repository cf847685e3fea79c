/*
 * Shop exchange result: common status fields, the gift box id, and the list of reward items
 * returned.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class CumulativeRechargeShopExchangeResult : BaseNetReadPackageResult
    {
        public string giftBoxId { get; set; }
        
        public List<CumulativeRechargeBigRewardItem> rewards { get; set; }
    }
}
