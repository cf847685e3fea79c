/*
 * Builds a static dictionary keyed by fish id from ct_legend_task, holding names, atlas and icon
 * names, and two sets of position and scale values per fish. Blank position cells fall back to 0
 * and blank scale cells to 1 through ConvertToFloat. GetTable reads the dictionary and logs an
 * error when the id is absent.
 */
using System.Collections.Generic;
using UnityEngine;
using UniFramework.Utility;

namespace Fish
{	
	public partial class Config
	{
		public partial class CfgLegendTask
		{	
		
			//lookup
			public static Dictionary<int, Table> _tables = new Dictionary<int, Table>();
			
			//table info
			public class Table
			{
				public int FishId;
				public int FishType;
				public string FishName;
				public string AtlasName;
				public string IconName;
				public string CommingAtlas;
				public string CommingIcon;
				public float X1;
				public float Y1;
				public float XScale1;
				public float YScale1;
				public float X2;
				public float Y2;
				public float XScale2;
				public float YScale2;
			}
			
			//load bytes data
			public static void LoadData()
			{
				if (null == _tables)
					_tables = new Dictionary<int, Table>();

				var table = LoadRawTable("ct_legend_task", "Config");
				foreach (var item in table)
				{
					var row = item.Value;
					var legendaryTask = new Table();
					legendaryTask.FishId = StringConvert.StringToValue<int>(row["fish_id"]);
					legendaryTask.FishType = StringConvert.StringToValue<int>(row["fish_type"]);
					legendaryTask.FishName = row["fish_name"];
					legendaryTask.AtlasName = row["atlas_name"];
					legendaryTask.IconName = row["icon_name"];

					legendaryTask.CommingAtlas = row["coming_atlas"];
					legendaryTask.CommingIcon = row["coming_icon"];
					
					legendaryTask.X1 = ConvertToFloat(row["x1"], 0f);
					legendaryTask.Y1 = ConvertToFloat(row["y1"], 0f);
					// A blank scale defaults to 1 rather than 0, so an empty cell means unit
					// scale, not zero.
					legendaryTask.XScale1 = ConvertToFloat(row["xscale1"], 1f);
					legendaryTask.YScale1 = ConvertToFloat(row["yscale1"], 1f);
														   
					legendaryTask.X2 = ConvertToFloat(row["x2"], 0f);
					legendaryTask.Y2 = ConvertToFloat(row["y2"], 0f);
					legendaryTask.XScale2 = ConvertToFloat(row["xscale2"],1f);
					legendaryTask.YScale2 = ConvertToFloat(row["yscale2"],1f);

					// Add throws on a fish id already in the dictionary, so ids must be unique
					// across rows.
					_tables.Add(legendaryTask.FishId, legendaryTask);

				}
			}

			public static float ConvertToFloat(string str,float defaultValue)
			{
				// Only null or empty counts as blank; a cell holding spaces is passed on to
				// StringConvert.
				if(string.IsNullOrEmpty(str))
				{
					return defaultValue;
				}
				else
				{
					return StringConvert.StringToValue<float>(str);
				}
			}

			/// <summary>
			/// The parameter is named bossId, but it is matched against FishId keys.
			/// </summary>
			public static Table GetTable(int bossId)
			{
				if (_tables.ContainsKey(bossId))
					return _tables[bossId];

				Debug.LogError("can not find table cfg legend task " + bossId);
				return null;
			}
		}
	}
}
