/*
 * Loads the ct_shenwei_system table, one PetInfo per pet, and answers lookups by pet id. LoadData
 * parses each raw row into a PetInfo and appends it to _ShenWeiTables. StringToIntList and
 * StringToStringList split the semicolon-separated columns. GetShenWeiSystemTable and Contain both
 * scan that list in order, so they see only rows already loaded. A separate copy of
 * StringToStringList is also defined in CfgShenWeiSystemSource.
 */
using QFramework;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UniFramework.Utility;
using UniFramework.Event;

namespace Fish
{
    public partial class Config
    {
        //数据库配置表CfgShenWeiSystem
        public class CfgShenWeiSystem
        {
            /// <summary>
            /// One pet's configuration. Flags such as IsNew, IsRotation and IsSkipShowAnim come
            /// from int columns where only 1 counts as true.
            /// </summary>
            public class PetInfo
            {
                public int PetId;
                public int PetPiectItemId;
                public int PetMaxLevel;
                public string Bgm;
                public string PetName;
                public string PetDesc;
                public string PrefabName;
                public string NoticeImg;
                public string IdleToHighMusic;
                public string HighToIdleMusic;
                public float ShowTime;
                public float ShowUiTime;
                public bool IsNew;
                public bool IsRotation;
                public bool IsSkipShowAnim;
                public List<int> CannonIds;
                public List<int> CannonUnlockLevels;
                public List<string> PetHeadImg;
                public float PersonalOffsetX;
                public float PersonalRotateY;
            }

            //----------------------------------------------------------------------------------------------
            public static void LoadData()
            {
                //清空数据
                if (_ShenWeiTables == null)
                    _ShenWeiTables = new List<PetInfo>(100);

                var dict = LoadRawTable("ct_shenwei_system", "Config");
                foreach (var pair in dict)
                {
                    var row = pair.Value;
                    PetInfo table = new PetInfo();
                    table.PetId = int.Parse(row["PetId"]);
                    table.PetName = row["PetName"];
                    table.PetDesc = row["PetDesc"];
                    table.PrefabName = row["PrefabName"];
                    table.Bgm = row["Bgm"];
                    table.NoticeImg = row["NoticeImg"];
                    table.IdleToHighMusic = row["IdleToHighMusic"];
                    table.HighToIdleMusic = row["HighToIdleMusic"];
                    table.IsNew = int.Parse(row["IsNew"]) == 1;
                    table.PetMaxLevel = int.Parse(row["PetMaxLevel"]);
                    table.IsSkipShowAnim = int.Parse(row["IsSkipShowAnim"]) == 1;
                    // The column is PetPieceItemId, but the field it fills is spelled
                    // PetPiectItemId, and callers must use that field name.
                    table.PetPiectItemId = int.Parse(row["PetPieceItemId"]);
                    // float.Parse uses the invariant culture here, like the gift table, so the
                    // decimal separator does not depend on the device.
                    table.ShowTime = float.Parse(row["ShowTime"], CultureInfo.InvariantCulture);
                    table.ShowUiTime = float.Parse(row["ShowUiTime"], CultureInfo.InvariantCulture);
                    table.IsRotation = int.Parse(row["IsRotation"]) == 1;
                    // CannonIds and CannonUnlockLevels are parsed independently from their own
                    // columns. Nothing here checks that their counts match.
                    table.CannonIds = StringToIntList(row["CannonIds"],';');
                    table.CannonUnlockLevels = StringToIntList(row["CannonUnlockLevels"], ';');
                    table.PetHeadImg = StringToStringList(row["PetHeadImg"],';');
                    // These two go through StringConvert.StringToValue rather than float.Parse,
                    // unlike ShowTime and ShowUiTime above.
                    table.PersonalOffsetX = StringConvert.StringToValue<float>(row["personal_offset_x"]);
                    table.PersonalRotateY = StringConvert.StringToValue<float>(row["personal_rotate_y"]);
                    //添加到列表
                    _ShenWeiTables.Add(table);
                }
            }

            /// <summary>
            /// Parses every part with int.Parse; "101;102" with ';' gives [101, 102]. An empty cell
            /// or a trailing separator produces an empty part, which throws FormatException.
            /// </summary>
            public static List<int> StringToIntList(string str, char separator)
            {
                List<int> intList = new List<int>();
                string[] stringParts = str.Split(separator);
                foreach (string part in stringParts)
                {
                    intList.Add(int.Parse(part));
                }
                return intList;
            }
            /// <summary>
            /// Keeps every part as it is, empty ones included, so "a;;b" gives ["a", "", "b"]. An
            /// empty cell gives one empty string, not an empty list.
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

            public static List<PetInfo> _ShenWeiTables = new List<PetInfo>(100);
            /// <summary>
            /// Returns the first pet with a matching id. If none is loaded, it returns null without
            /// logging.
            /// </summary>
            public static PetInfo GetShenWeiSystemTable(int petId)
            {
                for (int i = 0; i < _ShenWeiTables.Count; i++)
                {
                    var table = _ShenWeiTables[i];
                    if (table.PetId == petId)
                        return table;
                }

                return null;
            }
            /// <summary>
            /// Same scan as GetShenWeiSystemTable, but it only reports whether a match exists.
            /// </summary>
            public static bool Contain(int petId)
            {
                for (int i = 0; i < _ShenWeiTables.Count; i++)
                {
                    if (_ShenWeiTables[i].PetId == petId)
                        return true;
                }
                return false;
            }

        }
    }
}
