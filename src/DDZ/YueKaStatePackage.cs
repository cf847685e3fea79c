/*
 * Holds the monthly card state. It has the action, success flag and error message, integer values
 * for enabled, active and red point, and a discount tip.
 */
using UnityEngine;
using System.Security.Cryptography;
using DDZ.UI;

namespace DDZ
{
	//月卡状态信息包
	public class YueKaStatePackage : BaseNetReadPackage
	{
		//服务器返回结果
		public YueKaStateResult result { get; set; }
	}

	//返回数据
	public class YueKaStateResult
	{
		public string action{ get; set; }
		public bool isOk{ get; set; }
		public string errMsg{ get; set; }
		public int enabled {get;set;}//0-关闭1-开启
		public int active { get; set; }//0-无月卡 > 0-有月卡
		public int redPoint { get; set; }//0-没有红点 1-有红点
		public string discountTips {get;set;}
	}
}
