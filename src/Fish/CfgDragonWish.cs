/*
 * Loads "ct_dragon_wish" rows, each pairing a star count with item ids and counts for four colour
 * tiers plus a gold amount, into a static list; GetTable finds the entry for a star count.
 */
using System.Collections.Generic;
using UniFramework.Utility;

namespace Fish
{
	public partial class Config
	{
		public class CfgDragonWish
		{
			/// <summary>
			/// A capacity of 7 is only an initial size, and the list grows if the table has more
			/// rows.
			/// </summary>
			public static List<Table> _tables = new List<Table>(7);

			public class Table
			{
				public int StarNum;
				public int RedItemId;
				public int RedItemCount;
				public int PurpleItemId;
				public int PurpleItemCount;
				public int BlueItemId;
				public int BlueItemCount;
				public int GreenItemId;
				public int GreenItemCount;
				public long GoldNum;
			}

			public static void LoadData()
			{
				if (_tables == null)
					_tables = new List<Table>(7);

				var rawTables = Config.LoadRawTable("ct_dragon_wish", "Config");
				foreach (var pair in rawTables)
				{
					var row = pair.Value;
					// Every column goes through StringToValue<int>, including gold_num, whose int
					// result is then widened into the long GoldNum field.
					var table = new Table
					{
						StarNum = row["star_num"].StringToValue<int>(),
						RedItemId = row["red_item_id"].StringToValue<int>(),
						RedItemCount = row["red_item_count"].StringToValue<int>(),
						PurpleItemId = row["purple_item_id"].StringToValue<int>(),
						PurpleItemCount = row["purple_item_count"].StringToValue<int>(),
						BlueItemId = row["blue_item_id"].StringToValue<int>(),
						BlueItemCount = row["blue_item_count"].StringToValue<int>(),
						GreenItemId = row["green_item_id"].StringToValue<int>(),
						GreenItemCount = row["green_item_count"].StringToValue<int>(),
						GoldNum = row["gold_num"].StringToValue<int>(),
					};
					_tables.Add(table);
				}
			}

			/// <summary>
			/// Linear scan that returns the first row with the given StarNum, or null when none
			/// matches.
			/// </summary>
			public static Table GetTable(int starNum)
			{
				for (int i = 0; i < _tables.Count; i++)
				{
					if (_tables[i].StarNum == starNum)
						return _tables[i];
				}

				return null;
			}
		}
	}
}
