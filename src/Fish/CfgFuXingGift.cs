/*
 * Loads FuXingGift rows from "ct_fuxing_gift", each mapping an activity id string to a main prefab
 * name and a dock icon name, and finds one by activity id.
 */
using System.Collections.Generic;

namespace Fish
{
    public partial class Config
    {
        public class CfgFuXingGift
        {
            public static List<FuXingGiftTable> _fuXingGiftTables = new List<FuXingGiftTable>(100);
            public class FuXingGiftTable
            {
                public string ActivityId;       // 活动类型ID
                public string MainPrefabName;   // 活动预制体名字
                public string FishDockIconName; // 左侧ICON名字
            }

            public static void LoadData()
            {
                // The list is recreated only when it is null and is never cleared, so rows from an
                // earlier load stay ahead of new ones.
                if (_fuXingGiftTables == null)
                    _fuXingGiftTables = new List<FuXingGiftTable>(100);

                var rawTables = Config.LoadRawTable("ct_fuxing_gift", "Config");
                foreach (var pair in rawTables)
                {
                    var row = pair.Value;
                    var table = new FuXingGiftTable();
                    table.ActivityId = row["ActivityId"];
                    table.MainPrefabName = row["MainPrefabName"];
                    table.FishDockIconName = row["FishDockIconName"];
                    _fuXingGiftTables.Add(table);
                }
            }

            /// <summary>
            /// Strings are compared with ==, which is ordinal, so case and whitespace must match
            /// exactly; a null activityID matches only a row whose ActivityId is null. Returns the
            /// first match, or null.
            /// </summary>
            public static FuXingGiftTable GetFuXingGiftTable(string activityID)
            {
                for (int i = 0; i < _fuXingGiftTables.Count; i++)
                {
                    var temp = _fuXingGiftTables[i];
                    if (temp.ActivityId == activityID)
                        return temp;
                }
                return null;
            }
        }
    }
}
