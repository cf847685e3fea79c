/*
 * Lucky egg message shapes. LuckyEggBreakEggVo and LuckyEggInfoVo extend BaseSendActionVo with an
 * egg index or a reconnect flag. LuckyEggInfoPackage carries a LuckyEggInfoResult whose product
 * nests a LuckyEggProduct with a list of Reward items.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class LuckyEggBreakEggVo : BaseSendActionVo
    {
        public int eggIndex { get; set; }
    }

    public class LuckyEggInfoVo : BaseSendActionVo
    {
        public bool reconnect { get; set; }
    }

    public class LuckyEggInfoPackage : BaseNetReadPackage
    {
        public LuckyEggInfoResult result { get; set; }
    }

    public class LuckyEggInfoResult
    {
        public string action { get; set; }
        public string msg { get; set; }
        /// <summary>
        /// Kept as an int rather than a bool, so callers compare it with a number.
        /// </summary>
        public int isOk { get; set; }
        public int countdown { get; set; }
        public string eggDesc { get; set; }      
        public bool haveBuy { get; set; }
        public bool reconnect { get; set; }
        public LuckyEggProduct product { get; set; }
    }
    
    public class LuckyEggProduct
    {
        public string name { get; set; }
        public string desc { get; set; }
        public int price { get; set; }
        public string productId { get; set; }
        public int remain { get; set; }
        public int buyLimit { get; set; }
        public string buyType { get; set; }
        public List<Reward> items { get; set; }
    }
}
