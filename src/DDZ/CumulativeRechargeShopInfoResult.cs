/*
 * Shop info result: common status fields plus the gift box id, a red-point flag, the shop item
 * list and exchange coupon info.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class CumulativeRechargeShopInfoResult : BaseNetReadPackageResult
    {
        public string giftBoxId { get; set; }
        
        public bool redPoint { get; set; }
        
        public List<CumulativeRechargeShopItemInfo> shopItems { get; set; }
        
        public CumulativeRechargeShopTicketInfo exchangeCoupon { get; set; }
    }
}
