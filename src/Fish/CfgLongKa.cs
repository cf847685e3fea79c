/*
 * Reads ct_longka rows into a static list of LongKaTable entries, each with display names, a
 * sprite, theme text and a big room id. GetLongKaTable finds an entry by id with a linear scan.
 */
using System.Collections.Generic;

namespace Fish
{	
	public partial class Config
	{
		public partial class CfgLongKa
		{	
		
			//lookup
			public static List<LongKaTable> _longKaTables = new List<LongKaTable>(100);
			
			//table info
			public class LongKaTable
			{
				public int Id;
				public string Name;
				public string SpriteName;
				public string ThemeName;
				public string ThemeDesc;
				public string CardDesc;
				public int BigRoomId;
			}
			
			//load bytes data
			public static void LoadData()
			{
				if (null == _longKaTables)
					_longKaTables = new List<LongKaTable>(100);

				var table = LoadRawTable("ct_longka", "Config");
				foreach (var item in table)
				{
					var row = item.Value;
					var longKaTable = new LongKaTable();
					longKaTable.Id = int.Parse(row["ID"]);
					longKaTable.Name = row["Name"];
					longKaTable.SpriteName = row["SpriteName"];
					longKaTable.ThemeName = row["ThemeName"];
					longKaTable.ThemeDesc = row["ThemeDesc"];
					longKaTable.CardDesc = row["CardDesc"];
					// BigRoomId must be a whole number; a blank cell makes int.Parse throw and
					// stops the load.
					longKaTable.BigRoomId = int.Parse(row["BigRoomId"]);
					_longKaTables.Add(longKaTable);
				}
			}

			public static LongKaTable GetLongKaTable(int id)
			{
				for(int i = 0; i < _longKaTables.Count; i++)
                {
					var longKaTable = _longKaTables[i];
					if(longKaTable.Id == id)
                    {
						return longKaTable;
                    }
                }

				// A missing id is logged as an error and gives null; with repeated ids, the
				// earliest loaded row wins.
				UnityEngine.Debug.LogError(string.Format("Not found longka table : {0}", id));
				return null;
			}
		}
	}
}
