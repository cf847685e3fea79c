using System.Collections.Generic;
using DDZ.Table;
namespace DDZ.UI
{
	public class RoomParams
	{
		public NewZhuanyunDict newZhuanyunDict { get; set; }
		public List<QuickStartBundle> quickstartBundle { get; set; }
		public List<RuChangKaGift> entryTicketBundle { get; set; }
		public string action { get; set; }
		public RoomParamsParam @params { get; set; }
		public RoomParams todoTask { get; set; }
		/// <summary>
		/// brokeGiftPack and reviveBundle are public fields, while the other members are
		/// properties.
		/// </summary>
		public BrokeGiftPack brokeGiftPack; // 破产礼包
		public GuideRoom guideRoom { get; set; } // 引导开始进入房间
		public List<EnterRoomTickets> enterRoomTickets { get; set; } // 报名卡配置
		
		public ResurgenceGiftData reviveBundle;// 复活礼包
	}
	public class GuideRoom
	{
		public string type {get; set;}
		public string tip {get; set;}
		public int roomId {get; set;}
		public string mixId {get; set;}
		public string roomName { get; set; }
		public List<string> rooms {get; set;}
		public string playMode { get; set; }
		public int reason {get; set;} // -1:关房间，-2:桌子没人了, 
	}

	public class RoomParamsParam
	{
		public SubAction sub_action { get; set; }
		public int roomId { get; set; }
		public long minCoin { get; set; }
		public string mixId { get; set; }
		public UserInfiniteCoinInfo userInfiniteCoinInfo { get; set; }
	}
	public class AlmsReward
	{
		public int count { get; set; }
	}

	public class NewZhuanyunDict
	{
		public string productId { get; set; }
		public string displayName { get; set; }
		public string pic { get; set; }
		/// <summary>
		/// Price is a string while chipAmount and the privilege amounts are long, so comparing or
		/// adding prices needs parsing first.
		/// </summary>
		public string price { get; set; }
		public long chipAmount { get; set; }
		public string demotionRoomName { get; set; }
		public NewZhuanyunClientParams clientParams { get; set; }

		public int privilegeLevel { get; set; }
		public long privilegeExtraCoin { get; set; }
		public long privilegeTotalCoin { get; set; }
	}
	public class NewZhuanyunClientParams
	{	
		public string originalPrice { get; set; }

		public string rateUrl { get; set; }
	}
	public class BrokeGiftPack
	{
		public string productId {get; set;}
		public string displayName {get; set;}
		public string pic {get; set;}
		public string price {get; set;}
		public long originalChipAmount {get; set;}
		public long chipAmount {get; set;}
		public BrokeGiftPackclientParams clientParams {get; set;}
		public int secondPopwndCode {get; set;}
		public SecondBrokeGiftPack secondBrokeGiftPack {get; set;} // 二次弹窗氪金礼包
	}
	/// <summary>
	/// Has no members, and both BrokeGiftPack and SecondBrokeGiftPack use it as their clientParams
	/// type.
	/// </summary>
	public class BrokeGiftPackclientParams
	{
	}
	public class SecondBrokeGiftPack
	{
		public string productId {get; set;}
		public string displayName {get; set;}
		public string pic {get; set;}
		public string price {get; set;}
		public long originalChipAmount {get; set;}
		public long chipAmount {get; set;}
		public BrokeGiftPackclientParams clientParams {get; set;}
		public double discount { get; set; }
	}
	public class SubAction
	{
		/// <summary>
		/// Uses the same @ prefix as RoomParams so that the member can be named params.
		/// </summary>
		public SubActionParams @params { get; set; }
	}
	public class SubActionParams
	{
		public string id { get; set; }
		public string name { get; set; }
		public string price { get; set; }
		public long addchip { get; set; }
	}
	public class UserInfiniteCoinInfo
	{
		/// <summary>
		/// These flags are integers rather than bool, so callers compare them with the values noted
		/// on each line.
		/// </summary>
		public int userState { get; set; }
		public int isItemExpire { get; set; }//永久金币失效
		public int isFreeItemExpire { get; set; }//限时金币失效
		public int itemExpire { get; set; }//永久金币失效时间
		public int freeItemExpire { get; set; }//限时金币失效时间
		public int isFirstAddCoin { get; set; } //第一次：0, 发放后: 1
		public long coinCount { get; set; } //获得的金币
		public int isLast { get; set; } //继续周期：1继续，0中断
	}

	public class fakeTableProduct
	{
		public string id { get; set; }
		public string name { get; set; }
		public string pic { get; set; }
		public string price { get; set; }
		public string desc { get; set; }
		public string buy_type { get; set; }
		public int itemCount {get; set;}
		public string expiresTimeStr { get; set; }
		/// <summary>
		/// Nested cost given as an item id and an integer count, separate from the string price
		/// above.
		/// </summary>
		public fakeTableProductCost cost { get; set; }
	}
	public class fakeTableProductCost
	{
		public string itemId { get; set; }
		public int count { get; set; }
	}

	/// <summary>
	/// Wraps a single tips string.
	/// </summary>
	public class GetTableTipsVo
	{
		public string tips {get; set;}
	}

}
