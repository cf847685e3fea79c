/*
 * Loads boss drop settings from "ct_boss_drop" into a static dictionary keyed by item id, one
 * entry per item.
 */
using System.Collections.Generic;

namespace Fish
{
	public partial class Config
	{
		public class CfgBossDrop
		{
			public static Dictionary<int, CfgBossDropTable> _bossDropTables = new Dictionary<int, CfgBossDropTable>(100);
			public class CfgBossDropTable
			{
				public int itemId;//1
				public string ItemStr;//2
				public string iconStr;//3
				public int DropType;//4
				public string DockStr;//5
				public int IsFlyDock;//6
				public int MaxShowCount;//7
				public int DropTiming;//8
			}


			public static void LoadData()
			{
				if (_bossDropTables == null)
					_bossDropTables = new Dictionary<int, CfgBossDropTable>(100);

				var rawTables = Config.LoadRawTable("ct_boss_drop", "Config");
				foreach (var pair in rawTables)
				{
					var row = pair.Value;
					var table = new CfgBossDropTable();
					// Convert.ToInt32 returns 0 for a null string but throws on an empty or
					// non-numeric one.
					table.itemId = System.Convert.ToInt32(row["itemId"]);
					table.ItemStr = row["ItemStr"];
					table.iconStr = row["iconStr"];
					table.DropType = System.Convert.ToInt32(row["DropType"]);
					table.DockStr = row["DockStr"];
					table.IsFlyDock = System.Convert.ToInt32(row["IsFlyDock"]);
					table.MaxShowCount = System.Convert.ToInt32(row["MaxShowCount"]);
					table.DropTiming = System.Convert.ToInt32(row["dropTiming"]);
					// Indexer assignment overwrites, so a later row with the same itemId replaces
					// the earlier one instead of throwing; a reload overwrites matching keys and
					// keeps the others.
					_bossDropTables[table.itemId] = table;
				}
			}
		}
	}
}
