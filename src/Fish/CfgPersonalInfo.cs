/*
 * Loads ct_personal_info into a static list of decoration entries with ids, type, quality, display
 * flags, text and method ids, replacing any earlier contents on each load. GetDecorationTable and
 * GetDecorationType scan the list for a decoration id. When none matches, the first logs a warning
 * and returns null, and the second logs an error and returns 0.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{	
	public partial class Config
	{
		public partial class CfgPersonalInfo
		{	
		
			//lookup
			public static List<DecorationTable> _decorationTables = new List<DecorationTable>(512);
			
			//table info
			public class DecorationTable
			{
				/// <summary>
				/// Ids here are long, unlike the int DecorationId in CfgPersonalDec.
				/// </summary>
				public long DecorationId;
				public int DecorationType;
				public int Quality;
				
				public long SortId;
				public bool Show;
				public bool Suite;
				
				public string BundleName;
				public int ShowType;
				
				public string Name;
				public string NameIcon;
				public string Desc;
				
				public List<int> MethodList;
				
				public long TimeLimit;  
				public string Audio;  
				/// <summary>
				/// Width is kept as the raw cell string, not parsed as a number.
				/// </summary>
				public string Width; 
          	}

			/// <summary>
			/// Unlike the CfgPersonalDec version, this keeps zeros; empty pieces are skipped,
			/// so a blank method cell yields an empty list.
			/// </summary>
			public static List<int> StringToIntList(string str, char separator)
			{
				var list = new List<int>();
				// A null cell throws here because Split is called without a null check; "1,,0"
				// gives [1, 0].
				var strArray = str.Split(separator);
				foreach (var item in strArray)
				{
					if (string.IsNullOrEmpty(item))
						continue;
					int value = int.Parse(item);
					list.Add(value);
				}
				return list;
			}

			public static DecorationTable GetDecorationTable(long decorationId)
			{
				foreach(var item in _decorationTables)
                {
					if (item.DecorationId == decorationId)
						return item;
                }
				Debug.LogWarning(string.Format("Not found decoration table : {0}", decorationId));
				return null;
            }

			public static int GetDecorationType(long decorationId)
			{
				foreach (var item in _decorationTables)
				{
					if (item.DecorationId == decorationId)
						return item.DecorationType;
				}

				// Logs at error level here, unlike the warning in GetDecorationTable.
				Debug.LogError(string.Format("Not found decoration table : {0}", decorationId));
				return 0;
			}

			//load bytes data
			public static void LoadData()
			{
				// This list is cleared before loading, so reloading replaces the old entries; lookups
				// return the first match.
				if (null == _decorationTables)
					_decorationTables = new List<DecorationTable>(512);
				_decorationTables.Clear();

				var table = LoadRawTable("ct_personal_info", "Config");
				foreach (var item in table)
				{
					var row = item.Value;
					// Show and Suite become true only when their cell parses to exactly 1.
					var decTable = new DecorationTable
					{
						DecorationId = UniFramework.Utility.StringConvert.StringToValue<long>(row["id"]),
						DecorationType = UniFramework.Utility.StringConvert.StringToValue<int>(row["type"]),
						Quality = UniFramework.Utility.StringConvert.StringToValue<int>(row["quality"]),
						
						SortId = UniFramework.Utility.StringConvert.StringToValue<long>(row["sort"]),
						Show = UniFramework.Utility.StringConvert.StringToValue<int>(row["show"]) == 1,
						Suite = UniFramework.Utility.StringConvert.StringToValue<int>(row["suite"]) == 1,
						
						BundleName = row["ab_name"],
						ShowType = UniFramework.Utility.StringConvert.StringToValue<int>(row["show_type"]),
						
						Name = row["name"],
						NameIcon = row["name_icon"],
						Desc = row["tag"],
						
						MethodList = StringToIntList(row["method"], ','),
						TimeLimit = UniFramework.Utility.StringConvert.StringToValue<long>(row["time_limit"]),
						Audio = row["audio"], 
						Width = row["width"],
					};

					_decorationTables.Add(decTable);
				}
			}
		}
	}
}
