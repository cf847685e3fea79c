/*
 * Loads team gift rows from "ct_team_buying_gift" into _tables, taking each row's Id from its raw
 * key rather than from a column. GetTable finds a row by Id, and GetRandomTable picks one row
 * uniformly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
	/// <summary>
	/// 组队礼包表
	/// </summary>
	public partial class Config
	{
		public class CfgTeamBuyingGift
		{
			public static List<Table> _tables = new List<Table>(3);
			public class Table
			{
				public int Id;
				public int GiftLevel;
				public string Content0Coin;
				public long Content0CoinNumber;
				public string Content1;
				public long Content1Number;
				public string Content2;
				public long Content2Number;
				public string Content3;
				public long Content3Number;
				public string Content4;
				public long Content4Number;
				public int PurchaseLimit;
				public float GiftDiscount;
			}

			public static void LoadData()
			{
				if (_tables == null)
					_tables = new List<Table>(3);

				var roweJsons = LoadRawTable("ct_team_buying_gift");
				foreach (var json in roweJsons)
				{
					var skey = json.Key;
					// The key must be an integer string, or int.Parse throws.
					int key = int.Parse(skey);
					var data = json.Value;

					Table table = new Table();
					table.Id = key;
					table.GiftLevel = int.Parse(data["gift_level"]);
					table.Content0Coin = data["content0_coin"];
					table.Content0CoinNumber = long.Parse(data["content0_coin_number"]);
					table.Content1 = data["content1"];
					table.Content1Number = long.Parse(data["content1_number"]);
					table.Content2 = data["content2"];
					table.Content2Number = long.Parse(data["content2_number"]);
					table.Content3 = data["content3"];
					table.Content3Number = long.Parse(data["content3_number"]);
					table.Content4 = data["content4"];
					table.Content4Number = long.Parse(data["content4_number"]);
					table.PurchaseLimit = int.Parse(data["purchase_limit"]);
					// The discount is read with InvariantCulture, so a dot decimal such as "0.8"
					// parses the same on any locale.
					table.GiftDiscount = float.Parse(data["gift_discount"], System.Globalization.CultureInfo.InvariantCulture);
					_tables.Add(table);
				}
			}

			/// <summary>
			/// Linear scan where the first match wins. A miss logs an error and returns null.
			/// </summary>
			public static Table GetTable(int id)
			{
				for (int i = 0; i < _tables.Count; i++)
				{
					var table = _tables[i];
					if (table.Id == id)
						return table;
				}

				Debug.LogError($"Not found CfgTeamBuyingGift table : {id}");
				return null;
			}

			/// <summary>
			/// 获取随机值
			/// </summary>
			public static Table GetRandomTable()
			{
				// The int overload of Random.Range excludes its upper bound, so i runs from 0 to
				// Count - 1 and every row is equally likely.
				int i = UnityEngine.Random.Range(0, _tables.Count);
				return _tables[i];
			}
		}
	}
}
