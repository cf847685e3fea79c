/*
 * Loads two check-in reward tables, a 31-day variant and a 30-day variant. Each is stored both in
 * a list in file order and in a dictionary keyed by Day. LoadData31 and LoadData30 are independent
 * and fill only their own pair. Each clears its dictionary before reading, while its list is
 * appended to.
 */
using System.Collections.Generic;
using UniFramework.Utility;

namespace Fish
{
	/// <summary>
	/// 星星签到
	/// </summary>
	public partial class Config
	{
		public class CfgStarCheckin
		{
			/// <summary>
			/// 31天字典
			/// </summary>
			public static Dictionary<int, CheckinTable> _daysLookUp31 = new Dictionary<int, CheckinTable>();

			/// <summary>
			/// 31天
			/// </summary>
			public static List<CheckinTable> _tables31 = new List<CheckinTable>();

			/// <summary>
			/// 30天字典
			/// </summary>
			public static Dictionary<int, CheckinTable> _daysLookUp30 = new Dictionary<int, CheckinTable>();

			/// <summary>
			/// 30天
			/// </summary>
			public static List<CheckinTable> _tables30 = new List<CheckinTable>();
			
			public class CheckinTable
			{
				public int Day;
				public int Item;
				public long ItemCount;
				public long ItemCount2;
				public long ItemCount3;
				public long ItemCount4;
				public string Chengyu;
			}

			/// <summary>
			/// 读取31天表
			/// </summary>
			public static void LoadData31()
			{
				if (_daysLookUp31 == null)
				{
					_daysLookUp31 = new Dictionary<int, CheckinTable>();
				}

				_daysLookUp31.Clear();
				
				if (_tables31 == null)
				{
					_tables31 = new List<CheckinTable>();
				}

				var roweJsons = LoadRawTable("ct_star_checkin_days_31");
				foreach (var json in roweJsons)
				{
					var data = json.Value;

					CheckinTable checkinTable = new CheckinTable();
					checkinTable.Day = int.Parse(data["day"]);
					checkinTable.Item = int.Parse(data["item"]);
					// The four count columns are parsed as long, so reward amounts beyond the int
					// range are accepted.
					checkinTable.ItemCount = long.Parse(data["item_count"]);
					checkinTable.ItemCount2 = long.Parse(data["item_count2"]);
					checkinTable.ItemCount3 = long.Parse(data["item_count3"]);
					checkinTable.ItemCount4 = long.Parse(data["item_count4"]);
					checkinTable.Chengyu = data["chengyu"];
					
					// Dictionary.Add throws ArgumentException on a repeated day, which stops
					// loading at that row. Earlier rows are already in both collections, and the
					// repeated row reaches neither, because the throw comes before the list add.
					_daysLookUp31.Add(checkinTable.Day,checkinTable);
					_tables31.Add(checkinTable);
				}
			}
			
			/// <summary>
			/// 读取30天表
			/// </summary>
			public static void LoadData30()
			{
				if (_daysLookUp30 == null)
				{
					_daysLookUp30 = new Dictionary<int, CheckinTable>();
				}
				_daysLookUp30.Clear();
				
				if (_tables30 == null)
				{
					_tables30 = new List<CheckinTable>();
				}

				var roweJsons = LoadRawTable("ct_star_checkin_days_30");
				foreach (var json in roweJsons)
				{
					var data = json.Value;

					CheckinTable checkinTable = new CheckinTable();
					checkinTable.Day = int.Parse(data["day"]);
					checkinTable.Item = int.Parse(data["item"]);
					checkinTable.ItemCount = long.Parse(data["item_count"]);
					checkinTable.ItemCount2 = long.Parse(data["item_count2"]);
					checkinTable.ItemCount3 = long.Parse(data["item_count3"]);
					checkinTable.ItemCount4 = long.Parse(data["item_count4"]);
					checkinTable.Chengyu = data["chengyu"];
					
					// Same rule as the 31-day table: a repeated day throws here and stops loading
					// at that row.
					_daysLookUp30.Add(checkinTable.Day,checkinTable);
					_tables30.Add(checkinTable);
				}
			}
		}
	}
}
