/*
 * Package wrapping the cumulative-recharge reset-info result in its result property.
 */
using UnityEngine;

namespace DDZ
{
    public class CumulativeRechargeResetInfoInfoPackage : BaseNetReadPackage
    {
        public CumulativeRechargeResetInfoResult result { get; set; }
    }
}
