/*
 * Loads ct_item_privilege pairs of item id and privilege id into a static list. GetTable finds the
 * earliest pair for an item by linear scan and returns null if there is none.
 */
using System.Collections.Generic;

namespace Fish
{	
	public partial class Config
	{
		public partial class CfgItemPrivilege
		{	
		
			//lookup
			public static List<Table> _tables = new List<Table>();
			
			//table info
			public class Table
			{
				public int ItemId;
				public int PrivilegeId;
			}
			
			//load bytes data
			public static void LoadData()
			{
				if (null == _tables)
					_tables = new List<Table>();

				var table = LoadRawTable("ct_item_privilege", "Config");
				foreach (var item in table)
				{
					var row = item.Value;
					var newTable = new Table();
					newTable.ItemId = int.Parse(row["ItemId"]);
					// The column name is PrivilegeID with a capital ID, unlike ItemId.
					newTable.PrivilegeId = int.Parse(row["PrivilegeID"]);
					_tables.Add(newTable);
				}
			}
			
			public static Table GetTable(int itemId)
			{
				for(int i = 0; i < _tables.Count; i++)
                {
					if (_tables[i].ItemId == itemId)
						return _tables[i];
                }
				return null;
			}
		}
	}
}
