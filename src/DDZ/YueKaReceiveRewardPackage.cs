/*
 * Holds the result of a monthly card reward claim: action, error message, success flag and the
 * list of RewardItem entries granted.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using DDZ.UI;

namespace DDZ
{
	//月卡领取奖励信息包
	public class YueKaReceiveRewardPackage : BaseNetReadPackage
	{
		//服务器返回结果
		public YueKaReceiveRewardResult result { get; set; }
	}

	//返回数据
	public class YueKaReceiveRewardResult
	{
		public string action{ get; set; }
		public string errMsg{ get; set; }
		public bool isOk{ get; set; }
		public List<RewardItem> rewards{ get; set; } 
	}	
}
