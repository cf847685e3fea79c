/*
 * Maps music names from "ct_game_music" to their priority in a static dictionary and looks them up
 * by name.
 */
using System.Collections.Generic;

namespace Fish
{
	public partial class Config
	{
		public class CfgGameMusic
		{
			public static Dictionary<string, MusicData> _bossMusicTables = new Dictionary<string, MusicData>(100);

			public class MusicData
			{
				public int priority;
				public string musicName;
			}
			
			public static void LoadData()
			{
				if (_bossMusicTables == null)
					_bossMusicTables = new Dictionary<string, MusicData>(100);

				var rawTables = Config.LoadRawTable("ct_game_music", "Config");
				foreach (var pair in rawTables)
				{
					var row = pair.Value;
					var table = new MusicData();
					table.priority = System.Convert.ToInt32(row["priority"]);
					table.musicName = row["name"];
					// Keyed by the name column, so a later row with the same name overwrites the
					// earlier one.
					_bossMusicTables[table.musicName] = table;
				}
			}
			
			/// <summary>
			/// Returns null for a missing name; a null key makes ContainsKey throw
			/// ArgumentNullException.
			/// </summary>
			public static MusicData GetMusicCfg(string key)
			{
				if (_bossMusicTables.ContainsKey(key))
				{
					return _bossMusicTables[key];
				}

				return null;
			}
		}
	}
}
