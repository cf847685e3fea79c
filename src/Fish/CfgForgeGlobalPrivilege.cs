/*
 * Maps gun level ids from "ct_forge_global_privilege" to their gun level and a list of privilege
 * ids parsed from an underscore-separated cell.
 */
using System.Collections.Generic;

namespace Fish
{
	public partial class Config
	{
		public class CfgForgeGlobalPrivilege
		{
			public static Dictionary<int, Table> _tableLookup = new Dictionary<int, Table>();

			
			public class Table
			{
				public int GunLevelID;
				public long GunLevel;
				public List<int> PrivilegeList = new List<int>();
			}


			public static void LoadData()
			{
				if (_tableLookup == null)
					_tableLookup = new Dictionary<int, Table>();
				var rawTables = Config.LoadRawTable("ct_forge_global_privilege", "Config");
				foreach (var pair in rawTables)
				{
					var row = pair.Value;

					var table = new Table();
					table.GunLevelID = int.Parse(row["GunLevelID"]);
					// GunLevel is parsed as long, so values beyond int range are accepted.
					table.GunLevel = long.Parse(row["GunLevel"]);
					var privileges = row["PrivilegeID"];
					// The entry goes into the dictionary before its privileges are parsed, and the
					// list is then filled through the same reference. Dictionary.Add throws on a
					// repeated GunLevelID, including on a second LoadData call, because the
					// dictionary is not cleared.
					_tableLookup.Add(table.GunLevelID, table);
					if (!string.IsNullOrEmpty(privileges))
					{
						// Pieces that fail int.TryParse, such as the empty piece in "3__4", are
						// dropped, giving [3, 4].
						var strPrivilieges = privileges.Split('_');
						if (strPrivilieges != null && strPrivilieges.Length > 0)
						{
							for (int i = 0; i < strPrivilieges.Length; i++)
							{
								int privilegeId = 0;
								if (int.TryParse(strPrivilieges[i], out privilegeId))
								{
									table.PrivilegeList.Add(privilegeId);
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Returns null for an unknown gun level id.
			/// </summary>
			public static Table GetTable(int gunLevelId)
			{
				return _tableLookup.ContainsKey(gunLevelId)
					? _tableLookup[gunLevelId]
					: null;
			}
		}
	}
}
