/*
 * Holds the immediate reward contents of the monthly card: action, error message, success flag and
 * a list of RewardItem entries.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using DDZ.UI;

namespace DDZ
{
	//月卡immediate奖励内容信息包
	public class YueKaRewardPackage : BaseNetReadPackage
	{
		//服务器返回结果
		public YueKaRewardResult result { get; set; }
	}

	//返回数据
	public class YueKaRewardResult
	{
		public string action{ get; set; }
		public string errMsg{ get; set; }
		public bool isOk{ get; set; }
		public List<RewardItem> rewards{ get; set; }  // 会膨胀
	}	
}
