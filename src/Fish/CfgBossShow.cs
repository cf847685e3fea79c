/*
 * Builds the boss showcase list from "ct_boss_show", one Table per row, with the row key parsed as
 * the boss id, and serves lookups by that id. Loading fills defaults for blank optional cells,
 * rewrites two resource path prefixes, splits a '|' list of room ids and tolerates columns that
 * may be absent. GetTable is a linear scan that returns the first match.
 */
using System;
using System.Collections.Generic;
using UniFramework.Utility;

namespace Fish
{
	public partial class Config
	{
		public class CfgBossShow
		{
			public static List<Table> _tables = new List<Table>(100);

			
			public class Table
			{
				public int bossId;
				public int bossType;
				public string bossName1;
				public string bossName2;
				public string bossDesc1;
				public string bossDesc2;
				public string bossHeadAtlas;
				public string bossHead;
				public int battleState;
				public string resLocation;
				public string bgMusic;
				public string enterMusic;
				public string bgImage;
				public float showTime;
				public bool canRotation;
				public bool showSourceBtn;
				public bool showEnterRoomBtn;
				public int skinId;
				public float showUITime;
				/// <summary>
				/// After loading this is never empty for a blank roomId cell, which yields the
				/// single entry 0.
				/// </summary>
				public List<int> roomIds = new List<int>();
				public int skipEnterAnim;
				public bool ShowBomb;
				public float BombCD;
				public string ImgBg;
				public string Video;
				public string TagName;
				public string ListHeadIcon;
			}

			public static void LoadData()
			{
				if (_tables == null)
					_tables = new List<Table>(100);
				var rawTables = Config.LoadRawTable("ct_boss_show", "Config");

				foreach (var pair in rawTables)
				{
					// The row key, not a column, supplies bossId and must parse as an integer.
					var bossId = int.Parse(pair.Key);
					var row = pair.Value;
					var table = new Table();
					table.bossId = bossId;
					table.bossType = int.Parse(row["bossType"]);
					table.bossName1 = row["bossName1"];
					table.bossName2 = row["bossName2"];
					table.bossDesc1 = row["bossDesc1"];
					table.bossDesc2 = row["bossDesc2"];
					table.bossHeadAtlas = row["bossHeadAtlas"];
					table.bossHead = row["bossHead"];
					// A blank battleState becomes -1, which keeps it distinct from a real 0.
					if (string.IsNullOrEmpty(row["battleState"]))
						table.battleState = -1;
					else
						table.battleState = int.Parse(row["battleState"]);
					table.resLocation = row["resLocation"];
					// Path remap: "BossShow/skin_101" becomes "BossShow/Prefab/skin_101", and
					// "CannonSkin/PrefabVip/x" becomes "CannonSkin/Prefab/x"; other paths are
					// kept.
					if (table.resLocation.StartsWith("BossShow/skin_"))
					{
						table.resLocation = table.resLocation.Replace("BossShow/skin_", "BossShow/Prefab/skin_");
					}
					else if (table.resLocation.StartsWith("CannonSkin/PrefabVip/"))
					{
						table.resLocation = table.resLocation.Replace("CannonSkin/PrefabVip/", "CannonSkin/Prefab/");
					}
					table.bgMusic = row["bgMusic"];
					table.enterMusic = row["enterMusic"];
					table.bgImage = row["bgImage"];
					table.showTime = float.Parse(row["showTime"]);
					// These flag columns are true only for the value 1; a blank cell or any other
					// number gives false.
					if (string.IsNullOrEmpty(row["canRotation"]))
						table.canRotation = false;
					else
						table.canRotation = int.Parse(row["canRotation"]) == 1;
					var showSourceBtn = row["showSourceBtn"];
					if (string.IsNullOrEmpty(showSourceBtn))
						table.showSourceBtn = false;
					else
						table.showSourceBtn = int.Parse(showSourceBtn) == 1;
					var showEnterRoomBtn = row["showEnterRoomBtn"];
					if (string.IsNullOrEmpty(showEnterRoomBtn))
					{
						table.showEnterRoomBtn = false;
					}
					else
					{
						table.showEnterRoomBtn = int.Parse(showEnterRoomBtn) == 1;
					}
					var skinId = row["skinId"];
					if (string.IsNullOrEmpty(skinId))
						table.skinId = 0;
					else
						table.skinId = int.Parse(skinId);
					var roomId = row["roomId"];
					table.roomIds.Clear();
					if (string.IsNullOrEmpty(roomId))
					{
						table.roomIds.Add(0);
					}
					else
					{
						// Example: "3||5|x" splits to "3", "5" and "x" with the empty piece
						// removed, then "x" fails TryParse, so roomIds becomes [3, 5]. If every
						// piece fails, the list stays empty.
						var roomIds = roomId.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
						if (roomIds != null && roomIds.Length > 0)
						{
							for (int i = 0; i < roomIds.Length; i++)
							{
								int id = 0;
								if (Int32.TryParse(roomIds[i], out id))
								{
									table.roomIds.Add(id);
								}
							}
						}
					}

					var showTime = row["showUITime"];
					// A blank showUITime falls back to showTime, so showTime has to be parsed
					// first.
					if (string.IsNullOrEmpty(showTime))
						table.showUITime = table.showTime;
					else
						table.showUITime = float.Parse(showTime);
					// skip_enter_anim, show_bomb, bombCD and tag_name are checked with ContainsKey
					// because the column may be absent; missing ones leave 0, false, 0 or null.
					if (row.ContainsKey("skip_enter_anim"))
					{
						var skipAnim = row["skip_enter_anim"];
						if (string.IsNullOrEmpty(skipAnim))
						{
							table.skipEnterAnim = 0;
						}
						else
						{
							table.skipEnterAnim = skipAnim.StringToValue<int>();
						}
					}
					else
					{
						table.skipEnterAnim = 0;
					}

					// When show_bomb or bombCD is present, a blank cell makes Parse throw.
					if (row.ContainsKey("show_bomb"))
					{
						table.ShowBomb = int.Parse(row["show_bomb"]) == 1;
					}

					if (row.ContainsKey("bombCD"))
					{
						table.BombCD = float.Parse(row["bombCD"]);
					}
					
					// img_bg, video and list_head_icon are read without a ContainsKey check.
					table.ImgBg = row["img_bg"];
					table.Video = row["video"];
					if (row.ContainsKey("tag_name"))
						table.TagName = row["tag_name"];
					
					table.ListHeadIcon = row["list_head_icon"];

					_tables.Add(table);
				}
			}

			public static Table GetTable(int bossId)
			{
				for (int i = 0; i < _tables.Count; i++)
				{
					var temp = _tables[i];
					if (temp.bossId == bossId)
						return temp;
				}
				return null;
			}
		}
	}
}
