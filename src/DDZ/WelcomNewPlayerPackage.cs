/*
 * Holds the new player sign-in result. It has the common header fields, the rule lines, the
 * current sign-in day and the days that give rewards. It also has the coupon balance, today's and
 * tomorrow's reward text, tomorrow's picture, the popup reward list and the popup flag.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using DDZ.UI;

namespace DDZ
{
	//欢迎新人信息包
	public class WelcomNewPlayerPackage : BaseNetReadPackage
	{
		//服务器返回结果
		public WelcomNewPlayerResult result { get; set; }
	}
	
	//返回数据
	public class WelcomNewPlayerResult
	{
		public string action{ get; set; }
		public int gameId{ get; set; }
		public string clientId{ get; set; }
		public int userId{ get; set; }
		public int code{ get; set; }
		public List<string> rule{ get; set; }
		public int day{ get; set; }  // 签到天数，当前
		public List<int> rewardDays{ get; set; }  // 奖励天数： [1,3,5,8]
		public double currCoupon{ get; set; }  // 抵扣券余额
		public List<string> todayReward{ get; set; }  // 今日奖励文字
		public List<string> tomorrowReward{ get; set; }  // 明日奖励文字
		public string tomorrowPic{ get; set; }  // 明日奖励图片
		public List<Reward> showReward{ get; set; }  // 弹框奖励列表
		public int firstShowed{ get; set; }  // 新人to老人标识，评价完不再弹框 0首次进弹--老人 1不弹--新人
	}	
}
