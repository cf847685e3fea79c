/*
 * Package wrapping a cumulative-recharge shop exchange result in its result property.
 */
using UnityEngine;

namespace DDZ
{
    public class CumulativeRechargeShopExchangeInfoPackage : BaseNetReadPackage
    {
        public CumulativeRechargeShopExchangeResult result { get; set; }
    }
}
