/*
 * Holds the reply to a level reward claim. It has the common header fields, the level the reward
 * belongs to and the granted items as VipRewardItem entries.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
namespace DDZ
{
	//升级奖励
	public class VipRightRewardPackage : BaseNetReadPackage
	{
		//服务器返回结果
		public VipRightRewardResult result { get; set; }
	}

	//返回数据
	public class VipRightRewardResult
	{
		public string action{ get; set; }
		public int gameId{ get; set; }
		public string clientId{ get; set; }
		public int userId{ get; set; }
		public int code{ get; set; }
		public string info{ get; set; }
		public int rewardLevel{ get; set; }
		public List<VipRewardItem> rewards{ get; set; }
	}
}
