/*
 * Loads "ct_wing" into _wingLookup, mapping each wing ID to the privilege IDs listed in its row's
 * PrivilegeID cell. The ID is taken from each row's raw key. Rows are parsed the same way as in
 * the VIP privilege table, but GetTable logs an error when the ID is unknown.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 翅膀
    /// </summary>
    public partial class Config
    {
        public class CfgWingAddition
        {
            public static Dictionary<int, Table> _wingLookup = new Dictionary<int, Table>();

            public class Table
            {
                public int WingId;
                public List<int> PrivilegeList = new List<int>();
            }

            public static void LoadData()
            {
                if (_wingLookup == null)
                {
                    _wingLookup = new Dictionary<int, Table>();
                }

                var rowJsons = LoadRawTable("ct_wing");
                foreach (var json in rowJsons)
                {
                    var skey = json.Key;
                    int key = int.Parse(skey);
                    var data = json.Value;

                    var table = new Table();
                    table.WingId = key;
                    // The table is stored before its list is filled. Because it is the same
                    // object, the list parsed below is what the lookup holds. A repeated wing ID
                    // keeps the first row's table, and the later row's list is dropped.
                    if (!_wingLookup.ContainsKey(key))
                    {
                        _wingLookup.Add(key, table);
                    }

                    var privilegeId = data["PrivilegeID"];
                    if (!string.IsNullOrEmpty(privilegeId))
                    {
                        // IDs are split on '_' and non-integer parts are skipped. For example,
                        // "4__9" gives [4, 9], because the empty middle part fails TryParse.
                        var pIdStrs = privilegeId.Split('_');
                        if (pIdStrs != null && pIdStrs.Length > 0)
                        {
                            for (int i = 0; i < pIdStrs.Length; i++)
                            {
                                if (int.TryParse(pIdStrs[i], out var pId))
                                {
                                    table.PrivilegeList.Add(pId);
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Returns the stored table for a known ID. On a miss it logs an error, then returns
            /// null.
            /// </summary>
            public static Table GetTable(int wingId)
            {
                if (_wingLookup.ContainsKey(wingId))
                {
                    return _wingLookup[wingId];
                }

                Debug.LogError($"Not found CfgWindAddition table : {wingId}");
                return null;
            }
        }
    }
}
