/*
 * Loads "ct_small_game_center" rows into _dataGameCenters, keeping only those whose isOpen column
 * is 1. The list is cleared first, so each LoadData call replaces the previous contents instead of
 * adding to them.
 */
using System.Collections.Generic;
using System.Globalization;
using UniFramework.Utility;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 其他游戏表
    /// </summary>
    public partial class Config
{
	public class CfgSmallGameCenter
	{
		public static List<DataGameCenter> _dataGameCenters = new List<DataGameCenter>();

		public class DataGameCenter
		{
			public int id;
			public string name;
			public int isOpen;
			public string videoName;
			public float delayTime;
			public float posX;
			public float posY;
			public float posZ;
			public int star;
			public int scoreFlag;
			public long score;
        }
        public static void LoadData()
		{
			if (_dataGameCenters == null)
			{
				_dataGameCenters = new List<DataGameCenter>();
			}
			
			var rowJsons = LoadRawTable("ct_small_game_center");
			_dataGameCenters.Clear();
			foreach (var json in rowJsons)
			{
				var data = json.Value;

				DataGameCenter dataGameCenter = new DataGameCenter();
				// Rows with any other isOpen value are skipped before their remaining columns are
				// parsed, so a closed row's other cells are never read. Every kept entry therefore
				// has isOpen equal to 1.
				if (int.Parse(data["isOpen"]) == 1)
				{
					dataGameCenter.id = int.Parse(data["id"]);
					dataGameCenter.name = data["name"];
					dataGameCenter.isOpen = int.Parse(data["isOpen"]);
					dataGameCenter.videoName = data["videoName"];
					// Parsed with InvariantCulture, like the other tables, so dot-decimal values
					// such as "1.5" read the same on every locale.
					dataGameCenter.delayTime = float.Parse(data["delayTime"], CultureInfo.InvariantCulture);
					dataGameCenter.posX = float.Parse(data["posX"], CultureInfo.InvariantCulture);
					dataGameCenter.posY = float.Parse(data["posY"], CultureInfo.InvariantCulture);
					dataGameCenter.posZ = float.Parse(data["posZ"], CultureInfo.InvariantCulture);
					dataGameCenter.star = int.Parse(data["star"]);
					// score is parsed as a long, so it accepts values beyond the int range that
					// star and scoreFlag are limited to.
					dataGameCenter.score = long.Parse(data["score"]);
					dataGameCenter.scoreFlag = int.Parse(data["scoreFlag"]);
					_dataGameCenters.Add(dataGameCenter);
				}
			}
		}
	}
}
}
