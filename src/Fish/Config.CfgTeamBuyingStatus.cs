/*
 * Loads team-purchase status rows from "ct_team_buying_status" into _tables, using each raw key as
 * the Id. Every numeric column is read as a float with InvariantCulture. Three queries read the
 * list: GetTable finds a row by Id, GetRandomTable returns a random Id, and GetMaxForBonus returns
 * the row with the largest PersonBonus.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 组队购买状态表
    /// </summary>
    public partial class Config
    {
        public class CfgTeamBuyingStatus
        {
            public static List<Table> _tables = new List<Table>(4);
            public class Table
            {
                public int Id;
                public string PersonTitle;
                public float PersonBonus;
                public float PersonProbability;
                public float RealTimeLimitMin;
                public float RealTimeLimitMax;
                public float DisplayTime;
            }

            public static void LoadData()
            {
                if (_tables == null)
                    _tables = new List<Table>(4);

                var roweJsons = LoadRawTable("ct_team_buying_status");
                foreach (var json in roweJsons)
                {
                    var skey = json.Key;
                    int key = int.Parse(skey);
                    var data = json.Value;

                    Table table = new Table();
                    table.Id = key;
                    table.PersonTitle = data["person_title"];
                    table.PersonBonus = float.Parse(data["person_bonus"],System.Globalization.CultureInfo.InvariantCulture);
                    table.PersonProbability = float.Parse(data["person_probability"], System.Globalization.CultureInfo.InvariantCulture);
                    table.RealTimeLimitMin = float.Parse(data["real_timelimit_min"], System.Globalization.CultureInfo.InvariantCulture);
                    table.RealTimeLimitMax = float.Parse(data["real_timelimit_max"], System.Globalization.CultureInfo.InvariantCulture);
                    table.DisplayTime = float.Parse(data["display_time"], System.Globalization.CultureInfo.InvariantCulture);
                    _tables.Add(table);
                }
            }

            /// <summary>
            /// The first match in list order wins. A miss logs an error and returns null.
            /// </summary>
            public static Table GetTable(int id)
            {
                for (int i = 0; i < _tables.Count; i++)
                {
                    var table = _tables[i];
                    if (table.Id == id)
                        return table;
                }

                Debug.LogError($"Not found CfgTeamBuyingStatus table : {id}");
                return null;
            }

            /// <summary>
            /// 获取随机值
            /// </summary>
            public static int GetRandomTable()
            {
                // Random.Range with ints excludes the upper bound, so any row can be picked. The
                // result is the row's Id, not the row itself, so pass it to GetTable to read the
                // row's fields.
                int i = UnityEngine.Random.Range(0, _tables.Count);
                return  _tables[i].Id;
            }
            
            
            /// <summary>
            /// 获取收益最大的表
            /// </summary>
            public static Table GetMaxForBonus()
            {
                // The search starts from the first row with a threshold of 0 and replaces its pick
                // only on a strictly larger bonus, so ties keep the earlier row. Bonuses 0.1, 0.3,
                // 0.3 return the second row. If no bonus exceeds 0, the first row is returned.
                float bonus = 0;
                Table table = _tables[0];
                for (int i = 0; i < _tables.Count; i++)
                {
                    var tableMax = _tables[i];
                    if (tableMax.PersonBonus > bonus)
                    {
                        table = tableMax;
                        bonus = tableMax.PersonBonus;
                    }
                }

                return table;
            }
        }
    }
}
