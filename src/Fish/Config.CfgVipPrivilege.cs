/*
 * Loads "ct_vip_privilege" into _vipLookup, which maps a VIP level to the list of privilege IDs in
 * its row's PrivilegeID cell. The level is taken from each row's raw key. GetTable returns null
 * for an unknown level and logs nothing.
 */
using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// VIP特权表
    /// </summary>
    public partial class Config
    {
        public class CfgVipPrivilege
        {
            public static Dictionary<int, Table> _vipLookup = new Dictionary<int, Table>();

            public class Table
            {
                public int VipLevel;
                public List<int> PrivilegeList = new List<int>();
            }

            public static void LoadData()
            {
                if (_vipLookup == null)
                {
                    _vipLookup = new Dictionary<int, Table>();
                }

                var rowJsons = LoadRawTable("ct_vip_privilege");
                foreach (var json in rowJsons)
                {
                    var skey = json.Key;
                    int key = int.Parse(skey);
                    var data = json.Value;

                    var table = new Table();
                    table.VipLevel = key;
                    var privilegeId = data["PrivilegeID"];
                    // A repeated level keeps the first row's table. The later row's privileges are
                    // parsed into a table that is never stored.
                    if (!_vipLookup.ContainsKey(key))
                    {
                        _vipLookup.Add(key, table);
                    }

                    if (!string.IsNullOrEmpty(privilegeId))
                    {
                        // Privilege IDs are '_'-separated, and parts that are not integers are
                        // skipped, so "3_7_x" gives [3, 7]. An empty cell leaves the list empty.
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

            public static Table GetTable(int vipLevel)
            {
                if (_vipLookup.ContainsKey(vipLevel))
                {
                    return _vipLookup[vipLevel];
                }

                return null;
            }
        }
    }
}
