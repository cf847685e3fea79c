/*
 * Reads the fixed ct_gift_mall_shop table into a static dictionary keyed by sub gift id, holding
 * each shop entry's product id, price and display text. LoadData clears and refills the
 * dictionary, so it must run before GetGiftInfo and can be called again to reload.
 */
using System.Collections.Generic;

namespace Fish
{	
	public partial class Config
	{
		public partial class CfgGiftMallShop
		{	
		
			//lookup
			public static Dictionary<int, GiftInfo> _tabInfoDic = new Dictionary<int, GiftInfo>(50);// key = sub_gift_id
			
			//table info
			public class GiftInfo
			{
				public int SubGiftId;
				public int GiftId;
				public string Des;
				public string ProductId;
				public int Price;
				public string MainTitle;
				public string SubTitle;
				public string Icon;
				public string RewardDes;
				public string CardName;
			}
			
			//load bytes data
			public static void LoadData()
			{
				if (null == _tabInfoDic)
					_tabInfoDic = new Dictionary<int, GiftInfo>(50);

				var table = LoadRawTable("ct_gift_mall_shop", "Config");
				_tabInfoDic.Clear();
				foreach (var item in table)
				{
					var row = item.Value;

					var newGiftInfo = new GiftInfo();
					newGiftInfo.SubGiftId = int.Parse(row["sub_gift_id"]);
					newGiftInfo.GiftId = int.Parse(row["gift_id"]);
					newGiftInfo.Des = row["desc"];
					newGiftInfo.ProductId = row["product_id"];
					// Price is parsed as a whole number, so a cell such as 6.99 makes int.Parse
					// throw.
					newGiftInfo.Price = int.Parse(row["price"]);
					newGiftInfo.MainTitle = row["main_title"];
					newGiftInfo.SubTitle = row["sub_title"];
					newGiftInfo.Icon = row["icon"];
					newGiftInfo.RewardDes = row["reward_des"];
					newGiftInfo.CardName = row["card_name"];
					// A repeated sub_gift_id makes Add throw and ends the load.
					_tabInfoDic.Add(newGiftInfo.SubGiftId, newGiftInfo);
				}
			}
			
			public static GiftInfo GetGiftInfo(int id)
			{
				// A missing id gives null, so callers must check the result.
				if (_tabInfoDic.ContainsKey(id))
					return _tabInfoDic[id];
				else
					return null;
			}
		}
	}
}
