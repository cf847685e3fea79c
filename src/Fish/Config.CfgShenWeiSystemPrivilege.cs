/*
 * Loads ct_shenwei_system_privilege and groups its privilege rows by pet. LoadData parses each raw
 * row into a PrivilegeInfo and appends it to the list stored under that row's PetId in
 * _shenweiSystemPrivilegeDirs. The list is created on the first row for a pet.
 * GetPetPrivilegeListsTable returns that list for a given pet id.
 */
using QFramework;
using System.Collections.Generic;
using UnityEngine;
using UniFramework.Utility;
using UniFramework.Event;

namespace Fish
{
    public partial class Config
    {
        //数据库配置表CfgShenWeiSystemPrivilege
        public class CfgShenWeiSystemPrivilege
        {
            /// <summary>
            /// The PetId column only chooses the group and is not stored in this row.
            /// </summary>
            public class PrivilegeInfo
            {
                public int PrivilegeId;
                public int PrivilegeType;
                public int PrivilegeGlobalId;
                public int PrivilegeUnLockLevel;
                public string PrivilegeDescKey;
            }

            //----------------------------------------------------------------------------------------------
            public static void LoadData()
            {
                //清空数据
                if (_shenweiSystemPrivilegeDirs == null)
                    _shenweiSystemPrivilegeDirs = new Dictionary<int, List<PrivilegeInfo>>(100);

                var dict = LoadRawTable("ct_shenwei_system_privilege", "Config");
                foreach (var pair in dict)
                {
                    var row = pair.Value;
                    PrivilegeInfo table = new PrivilegeInfo();
                    table.PrivilegeId = int.Parse(row["PrivilegeId"]);
                    table.PrivilegeType = int.Parse(row["PrivilegeType"]);
                    table.PrivilegeGlobalId = int.Parse(row["PrivilegeGlobalId"]);
                    table.PrivilegeUnLockLevel = int.Parse(row["PrivilegeUnLockLevel"]);
                    table.PrivilegeDescKey = row["PrivilegeDescKey"];

                    var keyPetId= int.Parse(row["PetId"]);
                    // The first row for a pet creates its list, and later rows append to it. The
                    // order within a pet therefore follows the order rows come from LoadRawTable.
                    if (!_shenweiSystemPrivilegeDirs.ContainsKey(keyPetId))
                    {
                        var privilegeList = new List<PrivilegeInfo>();
                        privilegeList.Add(table);
                        _shenweiSystemPrivilegeDirs.Add(keyPetId, privilegeList);
                    }
                    else
                    {
                        _shenweiSystemPrivilegeDirs[keyPetId].Add(table);
                    }
                }
            }

            public static Dictionary<int, List<PrivilegeInfo>> _shenweiSystemPrivilegeDirs = new Dictionary<int, List<PrivilegeInfo>>(100);
            /// <summary>
            /// Returns the cached list itself, not a copy, so changes made by the caller alter the
            /// shared data. A pet with no privilege rows gets null rather than an empty list.
            /// </summary>
            public static List<PrivilegeInfo> GetPetPrivilegeListsTable(int petId)
            {
                if (!_shenweiSystemPrivilegeDirs.ContainsKey(petId))
                {
                    return null;
                }
                return _shenweiSystemPrivilegeDirs[petId];
            }

        }
    }
}
