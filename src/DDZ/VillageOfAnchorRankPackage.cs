/*
 * Holds a ranking board plus the player's own row. Both use VillageOfAnchorRankInfo, so mine has
 * the same rank, name, icon, head frame and value fields as each board entry.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
namespace DDZ
{
	//邮轮牧场排行榜
	public class VillageOfAnchorRankPackage : BaseNetReadPackage
	{
		//服务器返回结果
		public VillageOfAnchorRankResult result { get; set; }
	}
	
	//返回数据
	public class VillageOfAnchorRankResult
	{
		public List<VillageOfAnchorRankInfo> board;
		public VillageOfAnchorRankInfo mine;
	}
	
	public class VillageOfAnchorRankInfo
	{
		public int rank{ get; set; }
		public string name{ get; set; }
		public string icon{ get; set; }
		public int headKindId{ get; set; }
		public int value{ get; set; }
	}	
}
