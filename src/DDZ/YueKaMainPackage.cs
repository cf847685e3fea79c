/*
 * Holds the monthly card page: action, error message and success flag, the time left today, and a
 * YueKaPreInfo for each of the normal and advanced cards.
 */
using UnityEngine;
using System.Security.Cryptography;
using DDZ.UI;

namespace DDZ
{
	//月卡主页面信息包
	public class YueKaMainPackage : BaseNetReadPackage
	{
		//服务器返回结果
		public YueKaMainResult result { get; set; }
	}

	//返回数据
	public class YueKaMainResult
	{
		public string action{ get; set; }
		public string errMsg{ get; set; }
		public bool isOk{ get; set; }
		public long todayLeftTime{ get; set; }//距离今日23:59:59时间戳
		public YueKaPreInfo normal{ get; set; } //普通月卡信息
		public YueKaPreInfo advanced{ get; set; } //高级月卡信息
	}
}
