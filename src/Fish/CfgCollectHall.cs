/*
 * Loads collection hall entries (id, name, atlas, sprite, scale) from "ct_collect_hall" into a
 * static list and finds one by id with a linear scan.
 */
using System.Collections.Generic;

namespace Fish
{
	public partial class Config
	{
		public class CfgCollectHall
		{
			public static List<CollectHallTable> _collectHallTables = new List<CollectHallTable>(100);
			public class CollectHallTable
			{
				public int Id;
				public string Name;
				public string AtlasName;
				public string SpriteName;
				public float Scale;
			}

			public static void LoadData()
			{
				if (_collectHallTables == null)
					_collectHallTables = new List<CollectHallTable>(100);
				
				var rawTables = Config.LoadRawTable("ct_collect_hall", "Config");
				foreach (var pair in rawTables)
				{
					var row = pair.Value;
					var table = new CollectHallTable();
					// Id comes from the ID column, not the row key; int.Parse and float.Parse
					// throw on blank cells.
					table.Id = int.Parse(row["ID"]);
					table.Name = row["Name"];
					table.AtlasName = row["AtlasName"];
					table.SpriteName = row["SpriteName"];
					table.Scale = float.Parse(row["Scale"]);
					
					// Rows are appended to the existing list; when ids repeat, GetCollectHallTable
					// returns the earliest.
					_collectHallTables.Add(table);
				}
			}

			public static CollectHallTable GetCollectHallTable(int id)
			{
				for (int i = 0; i < _collectHallTables.Count; i++)
				{
					var temp = _collectHallTables[i];
					if (temp.Id == id)
						return temp;
				}
				return null;
			}
		}
	}
}
