/*
 * Coupon item id and int count, used as the shop info result's exchangeCoupon.
 */
using UnityEngine;

namespace DDZ
{
    public class CumulativeRechargeShopTicketInfo
    {
        public int count { get; set; }
        public string itemId { get; set; }
    }
}
