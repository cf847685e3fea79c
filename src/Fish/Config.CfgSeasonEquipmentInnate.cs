/*
 * Loads the ct_season_equipment_innate table and looks rows up by node id and level. LoadData
 * fills two static stores from the same rows: the flat list _tables, and _innateLookUp, which
 * groups rows by node id in load order. GetTable reads only the grouped store and picks a row by
 * its position. The level lookup therefore relies on each node's rows being listed in ascending
 * level order, starting at level 1.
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
        #region 数据库配置表CfgSeasonEquipmentInnate
        public class CfgSeasonEquipmentInnate
        {
            public class Table
            {
                public int Id;
                public string Icon;
                public int Level;
                public int Cost;
                public int NodeType;
                public int PropertyAdd;
                public int ItemId;
                public long ItemNum;
            }


            //----------------------------------------------------------------------------------------------
            public static void LoadData()
            {
                if (_tables == null)
                    _tables = new List<Table>();
                //清空数据
                if (_innateLookUp == null)
                    _innateLookUp = new Dictionary<int, List<Table>>();

                var dict = LoadRawTable("ct_season_equipment_innate", "Config");
                foreach (var pair in dict)
                {
                    var row = pair.Value;
                    Table table = new Table();
                    table.Id = int.Parse(row["node_id"]);
                    table.Icon = row["icon"];
                    table.Level = int.Parse(row["level"]);
                    table.Cost = int.Parse(row["cost"]);
                    table.NodeType = int.Parse(row["node_type"]);
                    table.PropertyAdd = int.Parse(row["property_add"]);
                    // item_id is optional. An empty cell leaves ItemId and ItemNum at 0, and
                    // item_num is read only when item_id has a value.
                    if (!String.IsNullOrEmpty(row["item_id"]))
                    {
                        table.ItemId = int.Parse(row["item_id"]);
                        table.ItemNum = long.Parse(row["item_num"]);
                    }
                    //添加到列表
                    _tables.Add(table);

                    // Rows that share a node_id collect in one list, in the order they come from
                    // the raw table.
                    if (!_innateLookUp.ContainsKey(table.Id))
                    {
                        _innateLookUp.Add(table.Id, new List<Table>());
                    }
                    _innateLookUp[table.Id].Add(table);
                }
            }

            public static List<Table> _tables = new List<Table>();
            public static Dictionary<int, List<Table>> _innateLookUp = new Dictionary<int, List<Table>>();

            /// <summary>
            /// Returns the level-th row loaded for Id, so level 1 gives index 0; the Level field
            /// itself is not compared. An unknown Id gives null. Level 0, or a level past the row
            /// count, throws ArgumentOutOfRangeException.
            /// </summary>
            public static Table GetTable(int Id, int level)
            {
                if (_innateLookUp.ContainsKey(Id))
                    return _innateLookUp[Id][level - 1];

                return null;
            }
        }
        #endregion
    }
}
