/*
 * Builds a lookup from cannon id, taken from each "ct_cannon" row key, to the privilege ids listed
 * in that row's PrivilegeID cell.
 */
using System.Collections.Generic;

namespace Fish
{
	public partial class Config
	{
		public class CfgCannonAddition
		{
			public static Dictionary<int, Table> _cannonLookup = new Dictionary<int, Table>();

			public class Table
			{
				public int CannonId;
				public List<int> PrivilegeList = new List<int>();
			}


			public static void LoadData()
			{
				if (_cannonLookup == null)
					_cannonLookup = new Dictionary<int, Table>();

				var rawTables = Config.LoadRawTable("ct_cannon", "Config");
				foreach (var pair in rawTables)
				{
					var cannonId = int.Parse(pair.Key);
					var row = pair.Value;
					var table = new Table();
					table.CannonId = cannonId;
					// An id that is already in the lookup keeps its existing entry.
					if (!_cannonLookup.ContainsKey(cannonId))
						_cannonLookup.Add(cannonId, table);

					var privileges = row["PrivilegeID"];
					if (!string.IsNullOrEmpty(privileges))
					{
						// Example: "12_7__x" splits into "12", "7", "" and "x"; the empty and "x"
						// pieces fail TryParse and are skipped, giving [12, 7]. A blank cell
						// leaves the list empty.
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
			/// Returns null for an unknown cannon id instead of throwing.
			/// </summary>
			public static Table GetTable(int cannonId)
			{
				return _cannonLookup.ContainsKey(cannonId) ? _cannonLookup[cannonId] : null;
			}
		}
	}
}
