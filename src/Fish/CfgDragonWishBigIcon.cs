/*
 * Loads display data for large item icons from "ct_dragon_wish_big_icon" into a static list: a
 * directory, icon and small icon names, and an X/Y scale and offset. GetTable finds an entry by
 * item id.
 */
using System.Collections.Generic;
using UniFramework.Utility;

namespace Fish
{
	public partial class Config
	{
		public class CfgDragonWishBigIcon
		{
			public static List<Table> _tables = new List<Table>(7);

			public class Table
			{
				public int ItemId;
				public string Dir;
				public string IconName;
				public float ScaleX;
				public float ScaleY;
				public float OffsetX;
				public float OffsetY;
				public string SmallIconName;
			}

			public static void LoadData()
			{
				if (_tables == null)
					_tables = new List<Table>(7);

				var rawTables = Config.LoadRawTable("ct_dragon_wish_big_icon", "Config");
				foreach (var pair in rawTables)
				{
					var row = pair.Value;
					// Text columns also pass through StringToValue<string>, and the four layout
					// values through StringToValue<float>.
					var table = new Table
					{
						ItemId = row["item_id"].StringToValue<int>(),
						Dir = row["dir"].StringToValue<string>(),
						IconName = row["icon_name"].StringToValue<string>(),
						ScaleX = row["scale_x"].StringToValue<float>(),
						ScaleY = row["scale_y"].StringToValue<float>(),
						OffsetX = row["offset_x"].StringToValue<float>(),
						OffsetY = row["offset_y"].StringToValue<float>(),
                        SmallIconName = row["small_icon_name"].StringToValue<string>(),
					};
					_tables.Add(table);
				}
			}

			/// <summary>
			/// Returns the first entry whose ItemId matches, or null; entries with the same id
			/// after the first are never returned.
			/// </summary>
			public static Table GetTable(int itemId)
			{
				for (int i = 0; i < _tables.Count; i++)
				{
					if (_tables[i].ItemId == itemId)
						return _tables[i];
				}

				return null;
			}
		}
	}
}
