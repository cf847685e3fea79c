/*
 * Loads ct_shenwei_system_source, where each row gives one pet's source entries as
 * semicolon-separated lists, and finds a pet's row by id. LoadData splits both list columns with
 * StringToStringList and appends one PetSourceInfo per row to _ShenWeiSourceTables.
 * GetShenWeiSystemSourceTable scans that list.
 */
using QFramework;
using System;
using System.Collections.Generic;
using UnityEngine;
using UniFramework.Utility;
using UniFramework.Event;

namespace Fish
{
    public partial class Config
    {
        //数据库配置表CfgShenWeiSystemSource
        public class CfgShenWeiSystemSource
        {
            public class PetSourceInfo
            {
                public int PetId;
                public List<string> PetSourceType;
                public List<string> PetSourceDescKey;
            }

            //----------------------------------------------------------------------------------------------
            public static void LoadData()
            {
                //清空数据
                if (_ShenWeiSourceTables == null)
                    _ShenWeiSourceTables = new List<PetSourceInfo>(100);

                var dict = LoadRawTable("ct_shenwei_system_source", "Config");
                foreach (var pair in dict)
                {
                    var row = pair.Value;
                    PetSourceInfo table = new PetSourceInfo();
                    table.PetId = int.Parse(row["PetId"]);
                    // The two columns are split separately, and their resulting lengths are not
                    // compared with each other.
                    table.PetSourceType = StringToStringList(row["PetSourceType"], ';');
                    table.PetSourceDescKey = StringToStringList(row["PetSourceDescKey"], ';');
                    //添加到列表
                    _ShenWeiSourceTables.Add(table);
                }
            }

            /// <summary>
            /// Keeps empty parts: "1;;3" gives three items, with the middle one empty. An empty
            /// cell gives a one-item list holding an empty string.
            /// </summary>
            public static List<string> StringToStringList(string str, char separator)
            {
                List<string> Stringlist = new List<string>();
                string[] stringParts = str.Split(separator);
                foreach (string part in stringParts)
                {
                    Stringlist.Add(part);
                }
                return Stringlist;
            }

            public static List<PetSourceInfo> _ShenWeiSourceTables = new List<PetSourceInfo>(100);
            /// <summary>
            /// Linear search in which the first row with the pet id wins. A miss returns null
            /// without logging.
            /// </summary>
            public static PetSourceInfo GetShenWeiSystemSourceTable(int petId)
            {
                for (int i = 0; i < _ShenWeiSourceTables.Count; i++)
                {
                    var table = _ShenWeiSourceTables[i];
                    if (table.PetId == petId)
                        return table;
                }

                return null;
            }

        }
    }
}
