/*
 * Loads a gift mall card table, named by the caller, into a static dictionary keyed by sub gift
 * id, and serves lookups from it. LoadData must run before GetGiftInfo. It empties the dictionary
 * and rebuilds it row by row, so entries from an earlier load are replaced.
 */
using System.Collections.Generic;

namespace Fish
{	
	public partial class Config
	{
		public partial class CfgGiftMallGift
		{	
		
			//lookup
			public static Dictionary<int, GiftInfo> _tabInfoDic = new Dictionary<int, GiftInfo>();// key = sub_gift_id
			
			//table info
			public class GiftInfo
			{
				public int SubGiftId;
				public int GiftId;
				public string CardName;
				public string CardTitle;
				public string SubTitle;
				public string CardBg;
				public string Slogan;
				public string CardDisPlay;
				public string WindowRoot;
				public string WindowName;
			}
			
			//load bytes data
			public static void LoadData(string tableName)
			{
				if (null == _tabInfoDic)
					_tabInfoDic = new Dictionary<int, GiftInfo>();

				var table = LoadRawTable(tableName, "Config");
				_tabInfoDic.Clear();
				foreach (var item in table)
				{
					var row = item.Value;

					var newGiftInfo = new GiftInfo();
					// int.Parse throws on a blank or non-numeric id cell, which stops the load
					// partway with the dictionary already cleared.
					newGiftInfo.SubGiftId = int.Parse(row["sub_gift_id"]);
					newGiftInfo.GiftId = int.Parse(row["gift_id"]);
					newGiftInfo.CardName = row["card_name"];
					newGiftInfo.CardTitle = row["card_headline"];
					newGiftInfo.SubTitle = row["card_subtitle"];
					newGiftInfo.CardBg = row["card_bg"];
					newGiftInfo.Slogan = row["card_slogan"];
					newGiftInfo.CardDisPlay = row["card_reward_display"];
					newGiftInfo.WindowName = row["window_name"];
					newGiftInfo.WindowRoot = row["window_root"];
					// Add throws if two rows share a sub_gift_id, so ids must be unique within the
					// table.
					_tabInfoDic.Add(newGiftInfo.SubGiftId, newGiftInfo);
				}
			}
			
			public static GiftInfo GetGiftInfo(int id)
			{
				// An unknown id gives null instead of an exception, so callers must check the
				// result.
				if (_tabInfoDic.ContainsKey(id))
					return _tabInfoDic[id];
				else
					return null;
			}
		}
	}
}
