/*
 * Loads ct_personal_dec decoration rows into a static list and also builds a dictionary from item
 * id to decoration id. Lookups by decoration id scan the list and return the first match, while
 * ItemID2DecID uses the dictionary and returns 0 when no item maps. HasTitleSuit finds the
 * decoration and checks whether its suit list contains a given ETitleSuitType value. LoadData
 * empties only the dictionary at the start; the list is added to.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{	
	public partial class Config
	{
		public partial class CfgPersonalDec
		{

            /// <summary>
            /// HasTitleSuit compares these values as integers against the entries of a decoration's
            /// SuitList.
            /// </summary>
            public enum ETitleSuitType
            {
                BroadCast = 1, // 全服广播
                Ring = 2, // 特效
                PersonInfoBg = 3, // 个人信息背景
                WeaponBg = 4, // 武器背景
                PropertyBg = 5, // 道具背景
                GoldScoreBg = 6, // 金币/积分背景
            }

            //lookup
            public static List<DecorationTable> _decorationTables = new List<DecorationTable>(30);
			/// <summary>
			/// Maps an item id to the first decoration id loaded for it; only positive item ids are
			/// stored.
			/// </summary>
			public static Dictionary<int, int> _itemId2DecIdLookup = new Dictionary<int, int>();
			
			//table info
			public class DecorationTable
			{
				public int DecorationId;
				public int DecorationType;
				
				public long SortId;		
				public bool Show;
				public int ShowType;
				
				public string BundleName;
				public string NameIcon;
				
				public List<int> MethodList;
				public int ItemId; 

				/// <summary>
				/// LoadData stores -1 here when the time cell is blank.
				/// </summary>
				public int Time; //称号有效时间（小时）

				public List<int> SuitList; // 道具炫酷效果
				public bool Price; // 稀有->true : 红点是红钻 , 普通->false : 是黄钻
            }

            /// <summary>
            /// Unlike the CfgGrowHelpNew version, a null or empty cell gives an empty list and
            /// zeros are dropped, so "3,0,5" gives [3, 5]. An empty piece, as in "3,,5", still
            /// throws in int.Parse.
            /// </summary>
            public static List<int> StringToIntList(string str, char separator)
            {
                var list = new List<int>();
                if (!string.IsNullOrEmpty(str))
                {
                    var strArray = str.Split(separator);
                    foreach (var item in strArray)
                    {
                        int value = int.Parse(item);
                        if (value == 0)
                            continue;
                        list.Add(value);
                    }
                }
                return list;
            }

			/// <summary>
			/// Takes a long but compares it to the int DecorationId, so an id beyond the int range
			/// never matches and only logs a warning.
			/// </summary>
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

				Debug.LogWarning(string.Format("Not found decoration table : {0}", decorationId));
				// Returns 0 when not found, so this result cannot be told apart from a row whose
				// type is 0.
				return 0;
			}

			public static int ItemID2DecID(int itemId)
            {
				if (_itemId2DecIdLookup.ContainsKey(itemId))
					return _itemId2DecIdLookup[itemId];
				else
					return 0;
            }

			public static bool HasTitleSuit(int titleId, ETitleSuitType suitType)
            {
				var table = GetDecorationTable(titleId);
				if (table == null)
                {
					return false;
                }

				if(table.SuitList.Count == 0)
                {
					return false;
                }

				for(int i = 0; i < table.SuitList.Count; i++)
                {
					if(table.SuitList[i] == (int)suitType)
                    {
						return true;
                    }
                }

				return false;
            }

			//load bytes data
			public static void LoadData()
			{
				if (null == _itemId2DecIdLookup)
					_itemId2DecIdLookup = new Dictionary<int, int>();
				_itemId2DecIdLookup.Clear();

				if (null == _decorationTables)
					_decorationTables = new List<DecorationTable>(30);


				var table = LoadRawTable("ct_personal_dec", "Config");
				foreach (var item in table)
				{
					var row = item.Value;
					var decTable = new DecorationTable
					{
						DecorationId = UniFramework.Utility.StringConvert.StringToValue<int>(row["id"]),
						DecorationType = UniFramework.Utility.StringConvert.StringToValue<int>(row["type"]),
						
						SortId = UniFramework.Utility.StringConvert.StringToValue<long>(row["sort"]),
						Show = UniFramework.Utility.StringConvert.StringToValue<int>(row["show"]) == 1,
						ShowType = UniFramework.Utility.StringConvert.StringToValue<int>(row["show_type"]),
						
						BundleName = row["ab_name"],
						NameIcon = row["name_icon"],
				
						MethodList = StringToIntList(row["method"], ','),

						ItemId = UniFramework.Utility.StringConvert.StringToValue<int>(row["item_id"])
					};

					if (!string.IsNullOrEmpty(row["time"]))
						decTable.Time = int.Parse(row["time"]);
					else
						decTable.Time = -1;

					// suit_list uses '|' as its separator, unlike method, which uses ','; "1|3"
					// gives [1, 3].
					if (!string.IsNullOrEmpty(row["suit_list"]))
					{
						decTable.SuitList = new List<int>();
						string[] strArray = row["suit_list"].Split('|');
						for (int i = 0; i < strArray.Length; i++)
						{
							decTable.SuitList.Add(int.Parse(strArray[i]));
						}
					}
					else // 为了防止在这些地方使用的时候报null
						decTable.SuitList = new List<int>();

					// Only a price of exactly 1 gives true.
					if (!string.IsNullOrEmpty(row["price"]))
						decTable.Price = int.Parse(row["price"]) == 1;
					else
						decTable.Price = false;


					_decorationTables.Add(decTable);

					// Only the first decoration for a given item id is mapped; later rows with the
					// same item are skipped, and an item id of 0 or below is never mapped.
					if(decTable.ItemId > 0 && !_itemId2DecIdLookup.ContainsKey(decTable.ItemId))
                    {
						_itemId2DecIdLookup.Add(decTable.ItemId, decTable.DecorationId);
                    }
				}
			}
		}
	}
}
