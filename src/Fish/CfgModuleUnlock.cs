/*
 * Loads ct_module_unlock into a static dictionary of UnlockInfo keyed by serial number, clearing
 * it first so a reload replaces the old data. GetUnlockInfo returns null for unknown ids.
 */
using System.Collections.Generic;

namespace Fish
{	
	public partial class Config
	{
		public partial class CfgModuleUnlock
		{	
			//lookup
			public static Dictionary<int, UnlockInfo> _unlockInfoDict = new Dictionary<int, UnlockInfo>();// key = serial_number
			
			//table info
			public class UnlockInfo
			{
				public int ID;
				public string ModuleName;
				public string Desc;
				
				public int GroupOld;
				public int GroupNewA;
				public int GroupNewB;
				
				public bool JustFishScene;
			}
			
			//load bytes data
			public static void LoadData()
			{
				if (null == _unlockInfoDict)
					_unlockInfoDict = new Dictionary<int, UnlockInfo>();

				var table = LoadRawTable("ct_module_unlock", "Config");
				_unlockInfoDict.Clear();
				foreach (var item in table)
				{
					var row = item.Value;

					var info = new UnlockInfo();
					info.ID = int.Parse(row["serial_number"]);
					// ModuleName is filled from the functionID column and Desc from the name
					// column, so the field names do not match the columns.
					info.ModuleName = row["functionID"];
					info.Desc = row["name"];
					
					info.GroupOld = int.Parse(row["Regular_users"]);
					info.GroupNewA = int.Parse(row["New_usersA"]);
					info.GroupNewB = int.Parse(row["New_usersB"]);
					
					// Only the exact value 1 sets JustFishScene; 0, 2 or any other number leaves
					// it false.
					info.JustFishScene = int.Parse(row["fish_show"]) == 1;
					
					_unlockInfoDict.Add(info.ID, info);
				}
			}
			
			public static UnlockInfo GetUnlockInfo(int moduleId)
			{
				if (_unlockInfoDict.ContainsKey(moduleId))
					return _unlockInfoDict[moduleId];
				return null;
			}
		}
	}
}
