/*
 * ProdDeliveryPackage carries a ProdDeliveryVo built from public fields. These include order and
 * product ids, CommonReward lists for items and tomorrowItems, and loosely typed assetItems.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class ProdDeliveryPackage : BaseNetReadPackage
    {
        public ProdDeliveryVo result { get; set; }
    }

    public class ProdDeliveryVo
    {
        public int userId;
        public int gameId;
        public string prodId;
        public string orderId;
        public string pic;
        public string prodName;
        public List<CommonReward> items;
        public int raffle;
        public string info;
        public string tips;
        public int realGameId;
        /// <summary>
        /// Each inner list holds object values, so readers must cast every element they use.
        /// </summary>
        public List<List<object>> assetItems;
        public List<CommonReward> tomorrowItems;
        public int firstCharge;
        public string content = "";
        public string buyType = "";
    }
}
