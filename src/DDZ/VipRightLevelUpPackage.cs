/*
 * Holds the reply to the daily experience request. It has the common header fields, then the
 * level, the system maximum level, the current and required experience, and the experience gained.
 */
using UnityEngine;
using System.Security.Cryptography;
namespace DDZ
{
	//是否升级，实际上是获取今日经验接口
	public class VipRightLevelUpPackage : BaseNetReadPackage
	{
		//服务器返回结果
		public VipRightLevelUpResult result { get; set; }
	}

	//返回数据
	public class VipRightLevelUpResult
	{
		public string action{ get; set; }
		public int gameId{ get; set; }
		public string clientId{ get; set; }
		public int userId{ get; set; }
		public int code{ get; set; }
		public string info{ get; set; }
		public int level{ get; set; }
		public int levelMax{ get; set; }  // 系统最大等级
		public int exp{ get; set; }
		public int expMax{ get; set; }
		public int expGet{ get; set; }
	}
}
