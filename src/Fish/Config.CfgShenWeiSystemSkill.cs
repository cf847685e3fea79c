/*
 * Loads ct_shenwei_system_skill and groups skill rows by pet in the static dictionary
 * _shenweiSystemSkillDirs. LoadData parses each raw row into a SkillInfo and appends it under that
 * row's PetId, making a new list when a pet appears for the first time. GetPetSkillListsTable then
 * returns the list for one pet. The shape matches the privilege loader.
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
        //数据库配置表CfgShenWeiSystemSkill
        public class CfgShenWeiSystemSkill
        {
            /// <summary>
            /// PetId is read only to choose the group; SkillInfo itself does not hold it.
            /// </summary>
            public class SkillInfo
            {
                public int SkillId;
                public int SkillType;
                public int SkillUnLockLevel;
                public string SkillIcon;
                public string SkillTitleKey;
                public string SkillContentKey;
                public int SkillContentRow;
            }

            //----------------------------------------------------------------------------------------------
            public static void LoadData()
            {
                //清空数据
                if (_shenweiSystemSkillDirs == null)
                    _shenweiSystemSkillDirs = new Dictionary<int, List<SkillInfo>>(100);

                var dict = LoadRawTable("ct_shenwei_system_skill", "Config");
                foreach (var pair in dict)
                {
                    var row = pair.Value;
                    SkillInfo table = new SkillInfo();
                    table.SkillId = int.Parse(row["SkillId"]);
                    table.SkillType = int.Parse(row["SkillType"]);
                    table.SkillUnLockLevel = int.Parse(row["SkillUnLockLevel"]);
                    table.SkillIcon = row["SkillIcon"];
                    table.SkillTitleKey = row["SkillTitleKey"];
                    table.SkillContentKey = row["SkillContentKey"];
                    table.SkillContentRow = int.Parse(row["SkillContentRow"]);

                    var keyPetId = int.Parse(row["PetId"]);
                    // The first row for a pet creates its list, and later rows append to it in
                    // load order.
                    if (!_shenweiSystemSkillDirs.ContainsKey(keyPetId))
                    {
                        var privilegeList = new List<SkillInfo>();
                        privilegeList.Add(table);
                        _shenweiSystemSkillDirs.Add(keyPetId, privilegeList);
                    }
                    else
                    {
                        _shenweiSystemSkillDirs[keyPetId].Add(table);
                    }
                }
            }

            public static Dictionary<int, List<SkillInfo>> _shenweiSystemSkillDirs = new Dictionary<int, List<SkillInfo>>(100);
            /// <summary>
            /// Returns the stored list itself rather than a copy. It returns null when the pet has
            /// no skill rows, so callers must check for null before iterating.
            /// </summary>
            public static List<SkillInfo> GetPetSkillListsTable(int petId)
            {
                if (!_shenweiSystemSkillDirs.ContainsKey(petId))
                {
                    return null;
                }
                return _shenweiSystemSkillDirs[petId];
            }

        }
    }
}
