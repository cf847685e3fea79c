/*
 * Data shapes for the normal store and the charge box: tab lists as they arrive, dictionaries
 * keyed by tab for lookup, product items with cost and client parameters, and the pay-method query
 * result. StoreProductItem is the only type with logic: its doubleType getter maps a stored 0 to
 * eStoreProductSpecialType.None.
 */
using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// The list and dictionary start null, unlike those in StoreChargeBoxData, and stay null until
    /// assigned.
    /// </summary>
    public class StoreNormalData
    {
        public List<string> subStoreList;
        public Dictionary<string, StoreTab> TabsDictionary;
    }

    /// <summary>
    /// Tabs as a list, where StoreNormalData holds them in a dictionary keyed by name.
    /// </summary>
    public class StoreUpdateData
    {
        public List<StoreTab> tabs;
    }

    public class StoreChargeReturnListData
    {
        public List<StoreChargeBoxTab> retList;
    }

    public class StoreQueryPayMethodData
    {
        public StoreProductItem product { get; set; }
        public string exchangeInfo { get; set; }
    }

    public class StoreTab
    {
        public string name { get; set; }
        public string subStore { get; set; }
        public List<StoreProductItem> items { get; set; }
    }
    
    public class StoreProductItem
    {
        /// <summary>
        /// Backing field for doubleType; 0 is the unset default.
        /// </summary>
        private int _doubleType;
        public string id { get; set; }
        public string name { get; set; }
        public string price { get; set; }
        public string price_diamond { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        public string buy_type { get; set; }
        public StoreCost cost { get; set; }
        public int count { get; set; }
        public int firstDouble { get; set; }

        /// <summary>
        /// A stored 0 reads back as (int)eStoreProductSpecialType.None; any other stored value,
        /// such as 2, reads back unchanged. The setter stores the value as given.
        /// </summary>
        public int doubleType
        {
            get
            {
                if (_doubleType == 0)
                {
                    return (int) eStoreProductSpecialType.None;
                }

                return _doubleType;
            }
            set { _doubleType = value; }
        }

        public long presentCoin{ get; set; }
        public int Index { get; set; }
        
        public string privilegeTotalChip { get; set; }
        public string privilegeExtraChip { get; set; }
        public int privilegeLevel { get; set; }
        public int privilegeMulti { get; set; }
        
        public StorePrams clientParams { get; set; }
        
        public string appInfo { get; set; }
    }

    public class StoreCost
    {
        public string itemId { get; set; }
        public int count { get; set; }
        public string name { get; set; }
    }

    /// <summary>
    /// originPrice and originalPrice are separate properties, and each is filled only from a field
    /// of exactly that name.
    /// </summary>
    public class StorePrams
    {
        public int diamondChange { get; set; }
        public string originPrice { get; set; }
        
        public string originalPrice { get; set; }

        public int bonus { get; set; }
    }

    /// <summary>
    /// Both collections are created with the object, so a new instance has an empty list and an
    /// empty dictionary rather than nulls.
    /// </summary>
    public class StoreChargeBoxData
    {
        public List<string> subStoreList = new List<string>();
        public Dictionary<string, StoreChargeBoxTab> TabsDictionary = new Dictionary<string, StoreChargeBoxTab>();
    }

    public class StoreChargeBoxTab
    {
        public string desc { get; set; }
        public string type { get; set; }
        public List<StoreChargeBoxItem> products { get; set; }
    }

    public class StoreChargeBoxItem
    {
        public string productId { get; set; }
        public string type { get; set; }
        public string displayName { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        public string price { get; set; }
        public string buyType { get; set; }
        /// <summary>
        /// Each time entry is a list of strings; leftSeconds is typed object, so it holds whatever
        /// value the deserializer produces and callers have to convert it.
        /// </summary>
        public List<List<string>> timeList { get; set; }
        public object leftSeconds { get; set; }

    }
}
