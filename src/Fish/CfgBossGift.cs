/*
 * Loads two boss-gift tables, version display info from "ct_boss_gift_versioninfo" and per-boss
 * info from "ct_boss_gift_bossinfo", into two static dictionaries keyed by each row's key string.
 * Both dictionaries are cleared before they are filled, so LoadData can be rerun.
 */
using System.Collections.Generic;

namespace Fish
{
	public partial class Config
	{
		public class CfgBossGift
		{
			public class BossGiftVersionInfo 
			{
				public string version;
				public string title;
				public string activity_atlas;
				public string activity_sprite;
				public string avatar;
				public string dock_hall_sprite;
				public string dock_game_sprite;
				public float lihui_pos_x;
				public float lihui_pos_y;
			}
			
			public class BossGiftBossInfo 
			{
				public string fishId;
				public string fish_book_atlas;
				public string fish_book_sprite;
				public string multiple;
				public string name;
			}
			
			/// <summary>
			/// Keyed by the raw row key of the version table; values hold atlas, sprite and avatar
			/// names plus the lihui_pos_x and lihui_pos_y pair.
			/// </summary>
			public static Dictionary<string, BossGiftVersionInfo> _bossgift_versions_dict = new Dictionary<string, BossGiftVersionInfo>();
			
			public static Dictionary<string, BossGiftBossInfo> _bossgift_bosses_dict = new Dictionary<string, BossGiftBossInfo>();

			/// <summary>
			/// Dictionary.Add throws on a repeated key, so each table needs unique row keys; if
			/// that happens in the first table, the exception stops the load before the boss
			/// dictionary is filled.
			/// </summary>
			public static void LoadData()
			{
				if (_bossgift_versions_dict == null)
					_bossgift_versions_dict = new Dictionary<string, BossGiftVersionInfo>();
				_bossgift_versions_dict.Clear();

				var rawTables = Config.LoadRawTable("ct_boss_gift_versioninfo", "Config");
				foreach (var pair in rawTables)
				{
					var rowID = pair.Key;
					var rowDataArray = pair.Value;
					var table = new BossGiftVersionInfo();
					table.title = rowDataArray["title"];
					table.activity_atlas = rowDataArray["activity_atlas"];
					table.avatar = rowDataArray["avatar"];
					table.activity_sprite = rowDataArray["activity_sprite"];
					table.dock_hall_sprite = rowDataArray["dock_hall_sprite"];
					table.dock_game_sprite = rowDataArray["dock_game_sprite"];
					// float.Parse throws on a blank cell, so both position columns must be filled
					// in every row.
					table.lihui_pos_x = float.Parse(rowDataArray["lihui_pos_x"]);
					table.lihui_pos_y = float.Parse(rowDataArray["lihui_pos_y"]);
					_bossgift_versions_dict.Add(rowID, table);
				}
				
				if (_bossgift_bosses_dict == null)
					_bossgift_bosses_dict = new Dictionary<string, BossGiftBossInfo>();
				_bossgift_bosses_dict.Clear();

				var rawTables2 = Config.LoadRawTable("ct_boss_gift_bossinfo", "Config");
				foreach (var pair in rawTables2)
				{
					var rowID = pair.Key;
					var rowDataArray = pair.Value;
					var table = new BossGiftBossInfo();
					table.fish_book_atlas = rowDataArray["fish_book_atlas"];
					table.fish_book_sprite = rowDataArray["fish_book_sprite"];
					table.multiple = rowDataArray["multiple"];
					table.name = rowDataArray["name"];
					_bossgift_bosses_dict.Add(rowID, table);
				}
			}
		}
	}
}
