/*
 * Loads chip-count bands from "ct_star_checkin_icon" and maps a count to the icon name of the band
 * it falls in.
 */
using System.Collections.Generic;
using UniFramework.Utility;

namespace Fish
{
	public partial class Config
	{
		/// <summary>
		/// 星星签到
		/// </summary>
		public class CfgStarCheckinIcon
		{
			public static List<Table> _tables = new List<Table>();

			public class Table
			{
				public long ChipDown;

				public long ChipUp;

				public string IconName;
			}

			public static void LoadData()
			{
				if (_tables == null)
				{
					_tables = new List<Table>();
				}

				var roweJsons = LoadRawTable("ct_star_checkin_icon");
				foreach (var json in roweJsons)
				{
					Table table = new Table();
					var data = json.Value;

					table.ChipDown = long.Parse(data["chip_down"]);
					table.ChipUp = long.Parse(data["chip_up"]);
					table.IconName = data["icon_name"];
					_tables.Add(table);
				}
			}

			/// <summary>
			/// Bands are half-open, with ChipDown inclusive and ChipUp exclusive, and are tried in
			/// file order. With rows [0,100) and [100,1000), a count of 100 picks the second row. A
			/// count in no band, such as 5000, falls back to the last row's icon.
			/// </summary>
			public static string GetIconNameByNum(long num)
			{
				for (int i = 0; i < _tables.Count; i++)
				{
					if (num >= _tables[i].ChipDown && num < _tables[i].ChipUp)
					{
						return _tables[i].IconName;
					}
				}

				return _tables[_tables.Count - 1].IconName;
			}
		}
	}
}
