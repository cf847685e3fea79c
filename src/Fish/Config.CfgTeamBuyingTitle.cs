/*
 * Loads team title rows from "ct_team_buying_title" into _tables, with each Id taken from the raw
 * key. The queries mirror the status table: a lookup by Id, the row with the highest TeamBonus,
 * and a random Id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 组队购买团队表
    /// </summary>
    public partial class Config
    {
        public class CfgTeamBuyingTitle
        {
            public static List<Table> _tables = new List<Table>(10);
            public class Table
            {
                public int Id;
                public string TeamTitleName;
                public float TeamBonus;
                public float TeamProbability;
                public int TeamTimeLimitMin;
                public int TeamTimeLimitMax;
            }

            public static void LoadData()
            {
                if (_tables == null)
                    _tables = new List<Table>(10);

                var roweJsons = LoadRawTable("ct_team_buying_title");
                foreach (var json in roweJsons)
                {
                    var skey = json.Key;
                    int key = int.Parse(skey);
                    var data = json.Value;

                    Table table = new Table();
                    table.Id = key;
                    table.TeamTitleName = data["team_title_name"];
                    // Bonus and probability are floats read with InvariantCulture, while both time
                    // limits are whole numbers parsed as int.
                    table.TeamBonus = float.Parse(data["team_bonus"], System.Globalization.CultureInfo.InvariantCulture);
                    table.TeamProbability = float.Parse(data["team_probability"], System.Globalization.CultureInfo.InvariantCulture);
                    table.TeamTimeLimitMin = int.Parse(data["team_timelimit_min"]);
                    table.TeamTimeLimitMax = int.Parse(data["team_timelimit_max"]);
                    _tables.Add(table);
                }
            }

            /// <summary>
            /// The first match wins. A miss logs an error and returns null.
            /// </summary>
            public static Table GetTable(int id)
            {
                for (int i = 0; i < _tables.Count; i++)
                {
                    var table = _tables[i];
                    if (table.Id == id)
                        return table;
                }

                Debug.LogError($"Not found CfgTeamBuyingTitle table : {id}");
                return null;
            }
            
            /// <summary>
            /// 获取收益最大的表
            /// </summary>
            public static Table GetMaxForBonus()
            {
                // The search starts at the first row with a threshold of 0 and moves only on a
                // strictly larger TeamBonus. Bonuses 2, 5, 5 give the second row, and if every
                // value is at or below 0 the first row stays.
                float bonus = 0;
                Table table = _tables[0];
                for (int i = 0; i < _tables.Count; i++)
                {
                    var tableMax = _tables[i];
                    if (tableMax.TeamBonus> bonus)
                    {
                        table = tableMax;
                        bonus = tableMax.TeamBonus;
                    }
                }

                return table;
            }
            
            /// <summary>
            /// 获取随机值
            /// </summary>
            public static int GetRandomTitle()
            {
                // The upper bound is exclusive, so each index from 0 to Count - 1 is equally
                // likely. Callers get an Id and look up the row with GetTable.
                int i = UnityEngine.Random.Range(0, _tables.Count);
                return  _tables[i].Id;
            }
        }
    }
}
