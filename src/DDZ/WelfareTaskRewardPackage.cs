/*
 * Holds the reward claim result for a welfare task: the rewards granted, a message and an isOk
 * integer.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using DDZ.UI;

namespace DDZ
{
	//请求某个福利任务领取奖励信息包
	public class WelfareTaskRewardPackage : BaseNetReadPackage
	{
		//服务器返回结果
		public WelfareTaskRewardResult result { get; set; }
	}
	
	// 返回数据
	public class WelfareTaskRewardResult
	{
		public List<Reward> rewards;  // 任务对应的奖励列表，领取后服务器会随机所有收益
		public string errMsg{ get; set; }  // errMsg-领取成功
		public int isOk{ get; set; }
	}	
}
