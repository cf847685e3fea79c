/*
 * Reset-info result: the common status fields plus a gift box id.
 */
using UnityEngine;

namespace DDZ
{
    public class CumulativeRechargeResetInfoResult : BaseNetReadPackageResult
    {
        public string giftBoxId { get; set; }
    }
}
