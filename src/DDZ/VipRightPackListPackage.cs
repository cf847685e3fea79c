/*
 * Holds the VIP pack list: the common header fields and one VipRightPackListInfo per pack. Each
 * pack gives its product id and name, its prices and reward rate as strings, an experience reward
 * and its content items. PackInfo and PackContentInfo describe a pack with numeric prices, a
 * discount, a buy flag and a consume id.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
namespace DDZ
{
	//各等级对应礼包列表
	public class VipRightPackListPackage : BaseNetReadPackage
	{
		//服务器返回结果
		public VipRightPackListResult result { get; set; }
	}

	public class PackInfo
	{
		public int packId{ get; set; }
		public int canBuy{ get; set; }
		public string pic{ get; set; }
		public List<PackContentInfo> content{ get; set; }
		public long oldPrice{ get; set; }
		public long newPrice{ get; set; }
		/// <summary>
		/// The discount is a double, while both prices are long integers.
		/// </summary>
		public double discount{ get; set; }
		public string consumeId { get; set; }
	}

	public class PackContentInfo
	{
		public string itemId;
		public string desc;
		public long count;
	}

	//返回数据
	public class VipRightPackListResult
	{
		public string action{ get; set; }
		public int gameId{ get; set; }
		public string clientId{ get; set; }
		public int userId{ get; set; }
		public int code{ get; set; }
		public string info{ get; set; }
		public List<VipRightPackListInfo> packList{ get; set; }
	}


	public class VipRightPackListInfo
	{
		public int packId{ get; set; }
		public string productId{ get; set; }
		public string productName{ get; set; }
		public string newPrice{ get; set; }
		public string oldPrice{ get; set; }
		public string rewardRate{ get; set; }
		public long expReward{ get; set; }
		public List<VipRightPackContentInfo> content{ get; set; }
	}

	public class VipRightPackContentInfo
	{
		public string itemId{ get; set; }
		public long count{ get; set; }
		public string desc{ get; set; }
		public string pic{ get; set; }
	}
}
