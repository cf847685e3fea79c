/*
 * Data types for bag, item and tab replies, plus BagData, a shared holder for the bag item list
 * that is created lazily. Most classes are marked [Serializable] and expose public fields so a
 * serializer can fill them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class BagUpdateResult
    {
        public List<BagItem> normal_list;

        public List<BagItem> special_list;
    }

    public class BagListTabsData
    {
        public List<BagListTabData> tabs;
        public string error;
        public bool expires;
        public long itemId;
    }

    [Serializable]
    public class BagListTabData
    {
        public int tab;
        public List<BagListTabItem> items;
    }

    [Serializable]
    public class BagListTabItem
    {
        public long id;
        public int kindId;
        public int gameId;
        public int catagoryId;
        public int sortId;
        public string catagoryDesc;
        public string name;
        public string units;
        public string desc;
        public string pic;
        public long count;
        public int maskinbag;
        public List<BagListTabItemAction> actions;
        public int expires;
        public int stage;
        public int exp;
        public bool isNew;
    }

    [Serializable]
    public class BagListTabItemAction
    {
        public string action;
        public string type;
        public string name;
        public string message;
        public BagListTabItemParams @params;
    }

    [Serializable]
    public class BagListTabItemParams
    {
        public int tab;
        public int bindPhone;
        public int confirm;
        public string desc;
        public int needAddress;
        public string type;
        public long price;
        public string units;
    }

    public class BagData
    {
        private static BagData _instance;

        /// <summary>
        /// Created on the first access through ??, and every later access returns that same object.
        /// </summary>
        public static BagData Instance
        {
            get
            {
                return _instance ?? (_instance = new BagData());
            }
        }

        #region 数据定义

        /// <summary>
        /// Starts at 1; nothing in this class changes it.
        /// </summary>
        public int toUpdate = 1;

        public List<BagItem> bagItemList = new List<BagItem>();

        #endregion

        public void Clear()
        {
            // Replaces the list instead of clearing it, so a reference taken earlier keeps the old
            // items.
            bagItemList = new List<BagItem>();
        }
    }

    [Serializable]
    public class BagItem
    {
        public int id;

        public string name;

        /// <summary>
        /// Held as text, while num holds the amount as a number.
        /// </summary>
        public string count;

        public string desc;

        public string pic;

        public bool canUse = false;

        /// <summary>
        /// long类型 如果超过2^31-1  一定要用long
        /// </summary>
        public long num;
        public int gameId;
    }

    [Serializable]
    public class BagTabsResult
    {
        public List<BagOrDecorationTabResult> tabInfo;
    }

    [Serializable]
    public class BagOrDecorationTabResult
    {
        public int defaultChildTabId;
        public string tabDesc;
        public int tipsType;
        public string roleItemId;
        public List<DecorationTab> childTabs;
    }
}
