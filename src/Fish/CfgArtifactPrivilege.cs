/*
 * Loads artifact privilege rows from the "ct_artifact_privilege" config table into a static list
 * and answers lookups by item id and level with a linear scan. LoadData must run before GetTable,
 * which otherwise sees an empty list and returns null.
 */
using System.Collections.Generic;

namespace Fish
{
	public partial class Config
	{
		public class CfgArtifactPrivilege
		{
			public static List<Table> _tables = new List<Table>(100);

			
			public class Table
			{
				public int ItemId;
				public int Level;
				public int PrivilegeId;
				public int ChainPrivilegeID;
			}


			public static void LoadData()
			{
				var rawTables = Config.LoadRawTable("ct_artifact_privilege", "Config");
				if (_tables == null)
					_tables = new List<Table>(100);

				foreach (var pair in rawTables)
				{
					var row = pair.Value;
					var table = new Table();
					// int.Parse throws on a blank or non-numeric cell, which stops the load at
					// that row.
					table.ItemId = int.Parse(row["ItemId"]);
					table.Level = int.Parse(row["Level"]);
					table.PrivilegeId = int.Parse(row["PrivilegeID"]);
					table.ChainPrivilegeID = int.Parse(row["ChainPrivilegeID"]);

					_tables.Add(table);
				}
			}

			/// <summary>
			/// Returns the first entry whose ItemId and Level both match, or null when none does.
			/// </summary>
			public static Table GetTable(int itemId, int level)
			{
				for (int i = 0; i < _tables.Count; i++)
				{
					var temp = _tables[i];
					if (temp.ItemId == itemId && temp.Level == level)
						return _tables[i];
				}
				return null;
			}
		}
	}
}
