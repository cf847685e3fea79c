/*
 * Package wrapping the cumulative-recharge shop info result in its result property.
 */
using UnityEngine;

namespace DDZ
{
    public class CumulativeRechargeShopInfoInfoPackage : BaseNetReadPackage
    {
        public CumulativeRechargeShopInfoResult result { get; set; }
    }
}
