/*
 * Holds the shop item list and a VillageUiConfig that supplies the page background and title
 * image. Each item gives its product id and name, cost count and cost item id, unit, picture, a
 * decoration flag and a product background URL.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
namespace DDZ
{
	//邮轮商店通知信息包
	public class VillageOfAnchorShopPackage : BaseNetReadPackage
	{
		//服务器返回结果
		public VillageOfAnchorShopResult result { get; set; }
	}
	
	//返回数据
	public class VillageOfAnchorShopResult
	{
		public List<VillageOfAnchorShopInfo> shop;
		public VillageUiConfig uiConfig { get; set; }
	}
	
	public class VillageOfAnchorShopInfo
	{
		public int costCount{ get; set; }
		public string name{ get; set; }
		public string pic{ get; set; }
		public string unit{ get; set; }
		public string productId{get;set;}
		public string costItemId{ get; set; }
		public bool isDecoration { get; set; }
		public string productBgUrl { get; set; }
	}	
}
