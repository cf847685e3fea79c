/*
 * Data holders for a decoration package result: a list of tabs, each with its id and its items.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class AllDecorationItemPackageResult
    {
        public List<DecorationItemTabInfo> decorations { get; set; }
    }

    public class DecorationItemTabInfo
    {
        public int tabId { get; set; }
        public List<DecorationItemInfo> items { get; set; }

    } 

    public class DecorationItemInfo
    {
        public int kindId;
        public int tabId;
        /// <summary>
        /// Defaults to C; nothing here ties it to the levelType string.
        /// </summary>
        public DecorationLevelType level = DecorationLevelType.C;

        public string itemId { get; set; }

        public string levelType { get; set; }

    }
}
