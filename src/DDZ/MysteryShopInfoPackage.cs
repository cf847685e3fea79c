/*
 * MysteryShopInfoPackage carries a MysteryShopInfoVo listing MysteryProduct entries, each with
 * string price fields, a float bonus and MysteryReward content. The Vo also holds an error code
 * and message, timers and bonus data.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class MysteryShopInfoPackage : BaseNetReadPackage
    {
        public MysteryShopInfoVo result { get; set; }
    }
    
    public class MysteryReward
    {
        public string itemId { get; set; }
        public long count { get; set; }
        public int levelType { get; set; }
        public string displayName { get; set; }
    }

    public class MysteryProduct
    {
        public string id { get; set; }
        public string name { get; set; }
        public string price { get; set; }
        public string priceurl { get; set; }
        /// <summary>
        /// bonus is a float, while currentBonus on MysteryShopInfoVo is an int and bonusList holds
        /// strings.
        /// </summary>
        public float bonus { get; set; }
        public List<MysteryReward> content { get; set; }
    }
    
    public class MysteryShopInfoVo
    {
        public int errCode { get; set; }
        public int leftSeconds { get; set; }
        public int refreshCD { get; set; }
        public int isZhounian { get; set; }
        public string errMsg { get; set; }
        public string zhounianTime { get; set; }
        public string zhounianTip { get; set; }
        public int currentBonus { get; set; }
        public List<string> bonusList { get; set; }
        public List<MysteryProduct> products { get; set; }
    }
}
