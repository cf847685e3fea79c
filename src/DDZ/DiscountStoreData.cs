/*
 * Plain data classes that hold the results of two server replies on the dizhu channel:
 * getTableBuyItemsInfo and gp_tehui_info. DiscountStoreMgr receives each reply, casts the
 * message's registered object to TableBuyItemsInfoPackage or TeHuiInfoPackage, and keeps the
 * package's result. The table reply nests one TableBuyItemsInfo with four entries, each a count
 * plus a fakeTableProduct. The other reply carries several lists of entries that share a pic,
 * countDesc, tip and ProductInfo shape. None of the classes has logic of its own.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// Uses public fields rather than auto-properties, unlike every other class in this file.
    /// </summary>
    public class DecorationRewardData
    {
        public string kindId;
        public string picUrl;
        public string pic_dynamic_v2;
        public string textColor;
    }

    /// <summary>
    /// DiscountStoreMgr stores result when a getTableBuyItemsInfo reply arrives, and its
    /// GetTableBuyItemsInfo returns result.tableBuyItemsInfo, or null before any reply.
    /// </summary>
    public class TableBuyItemsInfoPackage : BaseNetReadPackage
    {
        public TableBuyItemsInfoResult result { get; set; }
    }

    public class TableBuyItemsInfoResult
    {
        public string action { get; set; }

        public int userId { get; set; }

        public int gameId { get; set; }

        public string clientId { get; set; }

        public TableBuyItemsInfo tableBuyItemsInfo { get; set; }
    }

    public class TableBuyItemsInfo
    {
        public ShowBaseCard showBaseCard { get; set; }

        public SuperJiabei superJiabei { get; set; }

        public CardMarker cardMarker { get; set; }

        public RefundCard refundCard { get; set; }
    }

    public class RefundCard{
        public int count { get; set; }

        public fakeTableProduct productInfo { get; set; }
    }

    public class ShowBaseCard
    {
        /// <summary>
        /// GetTableKDPCount returns this count once a table reply has been stored, and -1 before
        /// that.
        /// </summary>
        public int count { get; set; }

        public fakeTableProduct productInfo { get; set; }
    }

    public class SuperJiabei
    {
        public int count { get; set; }

        public fakeTableProduct productInfo { get; set; }
    }

    public class CardMarker
    {
        public int count { get; set; }
        public int countType { get; set; }

        public fakeTableProduct productInfo { get; set; }

        public string pic { get; set; }
    }

    /// <summary>
    /// DiscountStoreMgr stores result when a gp_tehui_info reply arrives, and GetTeHuiInfo hands it
    /// out unchanged.
    /// </summary>
    public class TeHuiInfoPackage : BaseNetReadPackage
    {
        public TeHuiInfoResult result { get; set; }
    }
    public class TeHuiInfoResult{
        public string info {get;set;}

        /// <summary>
        /// The manager compares this with "refundCard" and, on a match, opens UIDiscountStoreView
        /// on page 4; the request side sends "cardMarker" unless told otherwise.
        /// </summary>
        public string firstShow {get;set;}

        public List<TeHuiCardMarkerInfo> cardMarkerInfoList {get;set;}

        public List<TeHuiShowBaseCardInfo> showBaseCardInfoList {get;set;}

        public List<TeHuiSuperJiabeiInfo> superJiabeiInfoList {get;set;}

        public List<RefundInfo> refundCardInfoList {get;set;}

        /// <summary>
        /// The three price lists hold the same entry type and differ only in their name suffix.
        /// </summary>
        public List<PriceProductListInfo> priceProductList_1{get;set;}

        public List<PriceProductListInfo> priceProductList_3 {get;set;}
        
        public List<PriceProductListInfo> priceProductList_6 {get;set;}
        
    }

    /// <summary>
    /// This class, RefundInfo, TeHuiShowBaseCardInfo, TeHuiSuperJiabeiInfo and PriceProductListInfo
    /// declare the same four members, so a change to one shape must be repeated in the others to
    /// keep them alike.
    /// </summary>
    public class TeHuiCardMarkerInfo 
    {
        public string pic {get;set;}

        public string countDesc {get;set;}

        public string tip {get;set;}

        public ProductInfo productInfo {get;set;}
    
    }
    public class RefundInfo
    {
        public string pic {get;set;}

        public string countDesc {get;set;}

        public string tip {get;set;}

        public ProductInfo productInfo {get;set;}
    
    }
    public class TeHuiShowBaseCardInfo
    {
        public string pic {get;set;}

        public string countDesc {get;set;}

        public string tip {get;set;}

        public ProductInfo productInfo {get;set;}
    
    }

    public class TeHuiSuperJiabeiInfo 
    {
        public string pic {get;set;}

        public string countDesc {get;set;}

        public string tip {get;set;}

        public ProductInfo productInfo {get;set;}
    }

    public class PriceProductListInfo
    {
        public string pic {get;set;}

        public string countDesc {get;set;}

        public string tip {get;set;}

        public ProductInfo productInfo {get;set;}
    }
}
