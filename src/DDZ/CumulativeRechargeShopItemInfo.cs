/*
 * Data shapes for one cumulative-recharge shop entry: CumulativeRechargeShopItemInfo describes the
 * offered item and its owned flag, and nests a CumulativeRechargeShopItemCost giving the price as
 * an item id and a long count.
 */
using UnityEngine;

namespace DDZ
{
    public class CumulativeRechargeShopItemInfo
    {
        public string desc { get; set; }
        public int id { get; set; }
        public int levelType { get; set; }
        public long count { get; set; }
        public string itemId { get; set; }
        public string extendItemId { get; set; }
        public int previewType { get; set; }
        public bool owned { get; set; }
        
        public CumulativeRechargeShopItemCost cost { get; set; }
    }
    
    public class CumulativeRechargeShopItemCost
    {
        
        public long count { get; set; }
        
        public string itemId { get; set; }
    }
}
