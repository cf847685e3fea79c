/*
 * Describes a collection tab response. Its result carries an isOk flag, an errMsg and a two-level
 * tree of tabs and sub-tabs, and both levels share the same id and name strings and the integer
 * show, redPoint and isNew fields.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class CollectionPackage : BaseNetReadPackage
    {
        public CollectionResult result { get; set; }
    }

    public class CollectionResult
    {
        public bool isOk { get; set; }
        public string errMsg { get; set; }
        public List<TabInfo> tabs { get; set; }
    }

    public class TabInfo
    {
        public string tabId { get; set; }
        public string tabName { get; set; }
        public int show { get; set; }
        public int redPoint { get; set; }
        public int isNew { get; set; }
        public List<SubTabInfo> subTabs { get; set; }
    }

    public class SubTabInfo
    {
        public string tabId { get; set; }
        public string tabName { get; set; }
        public int show { get; set; }
        public int redPoint { get; set; }
        public int isNew { get; set; }
    }
}
