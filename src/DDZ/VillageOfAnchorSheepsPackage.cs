/*
 * Holds one village's state. It gives feed, lottery and sheep counts, a 64-bit worth, fans and
 * prosperity, and lists of news and activity entries.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
namespace DDZ
{
	//邮轮信息包
	public class VillageOfAnchorSheepsPackage : BaseNetReadPackage
	{
		//服务器返回结果
		public VillageOfAnchorSheepsResult result { get; set; }
	}
	
	//返回数据
	public class VillageOfAnchorSheepsResult
	{
		public int feedCount{ get; set; }
		public int remainLottery{ get; set; }
		public int sheepCount{ get; set; }
		public int incrGoldSheepCount{ get; set; }
		public long worth{ get; set; }
		public long fans{ get; set; }
		public long prosperity{ get; set; }
		public List<VillageOfAnchorNewData> news;
		public List<VillageOfAnchorMainActiveData> activity { get; set; }
		
	}
}
