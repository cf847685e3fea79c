/*
 * Holds the reply to a daily reward claim. It has the common header fields, then the level, the
 * experience gained, login days, tomorrow's experience and an integer levelUp value.
 */
using UnityEngine;
using System.Security.Cryptography;
namespace DDZ
{
	//获取每日奖励
	public class VipRightDailyPackage : BaseNetReadPackage
	{
		//服务器返回结果
		public VipRightDailyResult result { get; set; }
	}

	//返回数据
	public class VipRightDailyResult
	{
		public string action{ get; set; }
		public int gameId{ get; set; }
		public string clientId{ get; set; }
		public int userId{ get; set; }
		public int code{ get; set; }
		public string info{ get; set; }
		public int level{ get; set; }
		public int expGet{ get; set; }
		public int loginDays{ get; set; }
		public int expTomorrow{ get; set; }
		public int levelUp{ get; set; }
	}
}
