/*
 * Holds the village list page: help text, the player's gold and diamond totals, the list of
 * villages and the ids already joined. Each village entry carries its icon, names, fans,
 * prosperity, two red point flags and its own UI config holding a background URL and a font
 * colour. VillageUiConfig is a separate pair of background and title URLs, and the shop result
 * uses it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
namespace DDZ
{
	//邮轮列表信息包
	public class VillageOfAnchorListPackage : BaseNetReadPackage
	{
		//服务器返回结果
		public VillageOfAnchorListResult result { get; set; }
	}
	
	//返回数据
	public class VillageOfAnchorListResult
	{
		public string help { get; set; }
		public long gold { get; set; } 		// 当前金币
		public long diamond { get; set; }		// 当前钻石
		public List<VillageOfAnchorListInfo> list;
		public List<int> joinedIds{ get; set; }
	}
	
	public class VillageOfAnchorListInfo
	{
		public int id{ get; set; }
		public string icon{ get; set; }
		public string name{ get; set; }
		public string anchorName{ get; set; }
		public long fans{ get; set; }
		public long prosperity{ get; set; }
		public bool redPoint { get; set; }
		public bool luckyBagRedPoint{ get; set; }
		public VillageOfAnchorListUiConfig uiConfig { get; set; }
	}
	
	//主页的背景地址与字体颜色
	public class VillageOfAnchorListUiConfig
	{
		public string bgUrl{ get; set; }
		public string fontColor { get; set; }
	}
	
	//新主页
	public class VillageUiConfig
	{
		public string bgUrl{ get; set; }
		public string titleUrl { get; set; }
	}
	
}
