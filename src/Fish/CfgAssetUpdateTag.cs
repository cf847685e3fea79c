/*
 * Reads the "ct_asset_update_tag" config table and sorts each row into one of four static lists by
 * its download_method value, so download code can pick discard, normal, silent or scene-room
 * assets separately. SubAssetInfo is a separate accumulator that gathers distinct tags for a
 * sub-asset and keeps the lowest weapon-unlock value passed to it. LoadData clears all four lists
 * first, so a reload replaces their contents rather than extending them.
 */
using System.Collections.Generic;
using UnityEngine;
using UniFramework.Utility;

namespace Fish
{
    public partial class Config
    {
        /// <summary>
        /// 资源更新标签，用于资源下载和加载管理。
        /// </summary>
        public class CfgAssetUpdateTag
        {
            /// <summary>
            /// 不需要提前下载的资源
            /// </summary>
            public static List<Table> _discardTables = new List<Table>(128);

            /// <summary>
            /// 按优先级正常下载的资源
            /// </summary>
            public static List<Table> _normalTables = new List<Table>(128);

            /// <summary>
            /// 静默下载的资源
            /// </summary>
            public static List<Table> _silentTables = new List<Table>(128);

            /// <summary>
            /// 场景资源
            /// </summary>
            public static List<Table> _roomTables = new List<Table>(16);

            /// <summary>
            /// Holds one row as read: text columns are kept verbatim and numeric columns go through
            /// StringConvert.StringToValue.
            /// </summary>
            public class Table
            {
                public string FunctionTag;
                public string FunctionName;
                public int DownloadMethod;
                public int WeaponUnlock;
                public int DownloadPriorityA;
                public int DownloadPriorityB;
                public string SubAssetNameA;
                public string SubAssetNameB;
                public int SubAssetPriorityA;
                public int SubAssetPriorityB;
            }

            /// <summary>
            /// Accumulates, for one sub-asset, the distinct tags added to it plus its weapon-unlock
            /// value and priority.
            /// </summary>
            public class SubAssetInfo
            {
                public readonly List<string> TagList = new List<string>();
                public string GroupName;
                public string SubName;
                public int WeaponUnlock;
                public int Priority;

                /// <summary>
                /// Ignores a tag already present, so TagList holds each tag once in first-added
                /// order; Contains is a linear scan.
                /// </summary>
                public void AddTag(string tag)
                {
                    if (TagList.Contains(tag))
                        return;

                    TagList.Add(tag);
                }

                /// <summary>
                /// Keeps the smaller of the current and given value: with WeaponUnlock 5, passing 3
                /// gives 3 and then passing 8 leaves 3. A new instance starts at 0, so the field
                /// must be assigned before the first call if it is meant to hold a value above
                /// zero.
                /// </summary>
                public void SetWeaponUnlock(int weaponUnlock)
                {
                    WeaponUnlock = Mathf.Min(WeaponUnlock, weaponUnlock);
                }
            }

            public static void LoadData()
            {
                // Each list is recreated if null and then cleared, so repeated loads do not
                // accumulate rows.
                if (_discardTables == null)
                    _discardTables = new List<Table>(128);
                _discardTables.Clear();
                if (_normalTables == null)
                    _normalTables = new List<Table>(128);
                _normalTables.Clear();
                if (_silentTables == null)
                    _silentTables = new List<Table>(128);
                _silentTables.Clear();
                if (_roomTables == null)
                    _roomTables = new List<Table>(16);
                _roomTables.Clear();

                var rawTables = Config.LoadRawTable("ct_asset_update_tag", "Config");
                foreach (var pair in rawTables)
                {
                    var row = pair.Value;
                    var table = new Table
                    {
                        FunctionTag = row["function_tag"],
                        FunctionName = row["function_name"],
                        DownloadMethod = StringConvert.StringToValue<int>(row["download_method"]),
                        WeaponUnlock = StringConvert.StringToValue<int>(row["weapon_unlock"]),
                        DownloadPriorityA = StringConvert.StringToValue<int>(row["download_priority_a"]),
                        DownloadPriorityB = StringConvert.StringToValue<int>(row["download_priority_b"]),

                        SubAssetNameA = row["sub_asset_name_a"],
                        SubAssetPriorityA = StringConvert.StringToValue<int>(row["sub_asset_priority_a"]),
                        SubAssetNameB = row["sub_asset_name_b"],
                        SubAssetPriorityB = StringConvert.StringToValue<int>(row["sub_asset_priority_b"]),
                    };

                    // Routing is 0 discard, 1 normal, 2 silent, 3 room; any other value, such as 4
                    // or -1, leaves the row out of every list.
                    switch (table.DownloadMethod)
                    {
                        case 0:
                            _discardTables.Add(table);
                            break;
                        case 1:
                            _normalTables.Add(table);
                            break;
                        case 2:
                            _silentTables.Add(table);
                            break;
                        case 3:
                            _roomTables.Add(table);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }
}
