/*
 * Holds the reply to a consume request. It has the common action, game, client, user, code and
 * info fields, then the item id, the 64-bit amount consumed and a count.
 */
using UnityEngine;
using System.Security.Cryptography;
namespace DDZ
{
	//消费金币
	public class VipRightConsumePackage : BaseNetReadPackage
	{
		//服务器返回结果
		public VipRightConsumeResult result { get; set; }
	}

	//返回数据
	public class VipRightConsumeResult
	{
		public string action{ get; set; }
		public int gameId{ get; set; }
		public string clientId{ get; set; }
		public int userId{ get; set; }
		public int code{ get; set; }
		public string info{ get; set; }
		public string itemId{ get; set; }
		public long consume{ get; set; }
		public long count{ get; set; }
	}
}
