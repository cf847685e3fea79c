/*
 * Loads popup gift layout rows from "ct_update_gift_client" into _updateGiftTables, turning packed
 * cells into lists with two split helpers. GetUpdateGiftTable later finds a row by its
 * TitleIconName.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 弹框礼包表
    /// </summary>
    public partial class Config
    {
        public class CfgUpdateGift
        {
            public static List<UpdateGiftTable> _updateGiftTables = new List<UpdateGiftTable>(1000);

            public class UpdateGiftTable
            {
                public string TitleName;
                public string TitleIconName;
                public List<string> PlayerIconName;
                public float PlayerScale;
                public bool PlayIsOverTurn;
                public List<float> BgPosList;
                public List<float> EffectPosList;
                public List<float> PlayerPosList;
                public List<float> PanelsPosList;
            }

            public static void LoadData()
            {
                if (_updateGiftTables == null)
                    _updateGiftTables = new List<UpdateGiftTable>(1000);

                var roweJsons = LoadRawTable("ct_update_gift_client");
                foreach (var json in roweJsons)
                {
                    var data = json.Value;
                    UpdateGiftTable giftTable = new UpdateGiftTable();
                    giftTable.TitleName = data["TitleName"];
                    giftTable.TitleIconName = data["TitleIconName"];
                    // Player icon names are '/'-separated and kept as strings.
                    giftTable.PlayerIconName = StringToStringList(data["PlayerIconName"], '/');
                    // PlayIsOverTurn is true only when IsOverTurn is exactly 1.
                    giftTable.PlayIsOverTurn = int.Parse(data["IsOverTurn"]) == 1;
                    giftTable.PlayerScale = float.Parse(data["PlayerScale"], System.Globalization.CultureInfo.InvariantCulture);
                    // Each position cell is a comma-separated list of floats, parsed by
                    // StringToFloatList.
                    giftTable.BgPosList = StringToFloatList(data["BgPos"], ',');
                    giftTable.EffectPosList = StringToFloatList(data["EffectPos"], ',');
                    giftTable.PlayerPosList = StringToFloatList(data["PlayerPos"], ',');
                    giftTable.PanelsPosList = StringToFloatList(data["PanelsPos"], ',');
                    _updateGiftTables.Add(giftTable);
                }
            }

            /// <summary>
            /// Splits str on the separator and parses each part with InvariantCulture, so
            /// "1.5,-2,0" gives [1.5, -2, 0]. Every part must be a number; an empty part, such as
            /// one left by a trailing separator, makes float.Parse throw.
            /// </summary>
            public static List<float> StringToFloatList(string str, char separator)
            {
                List<float> posList = new List<float>();
                var bgPos = str.Split(separator);

                foreach (var pos in bgPos)
                {
                    posList.Add(float.Parse(pos, System.Globalization.CultureInfo.InvariantCulture));
                }

                return posList;
            }
            
            /// <summary>
            /// Splits without trimming or filtering, so empty parts are kept: "a//b" with '/' gives
            /// ["a", "", "b"].
            /// </summary>
            public static List<string> StringToStringList(string str, char separator)
            {
                List<string> posList = new List<string>();
                var bgPos = str.Split(separator);

                foreach (var pos in bgPos)
                {
                    posList.Add(pos);
                }

                return posList;
            }

            /// <summary>
            /// Compares TitleIconName by ordinal string equality and returns the first match in
            /// load order. A miss logs an error and returns null.
            /// </summary>
            public static UpdateGiftTable GetUpdateGiftTable(string titleIconName)
            {
                for (int i = 0; i < _updateGiftTables.Count; i++)
                {
                    var group = _updateGiftTables[i];
                    if (group.TitleIconName == titleIconName)
                        return group;
                }

                Debug.LogError("Not found ct_update_gift_client table : " + titleIconName);
                return null;
            }
        }
    }
}
