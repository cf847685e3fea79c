/*
 * Holds the reply to a pack purchase: the common header fields, the pack id and the list of
 * rewards granted. VipRewardItem is declared here, and the level reward result also uses it as its
 * reward entry type.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
namespace DDZ
{
	//购买礼包
	public class VipRightExchangePackage : BaseNetReadPackage
	{
		//服务器返回结果
		public VipRightExchangeResult result { get; set; }
	}

	//返回数据
	public class VipRightExchangeResult
	{
		public string action{ get; set; }
		public int gameId{ get; set; }
		public string clientId{ get; set; }
		public int userId{ get; set; }
		public int code{ get; set; }
		public string info{ get; set; }
		public int packId{ get; set; }
		public List<VipRewardItem> rewards{ get; set; }
	}
	
	public class VipRewardItem
	{
		public string itemId{ get; set; }
		public string desc{ get; set; }  // 描述
		public string pic{ get; set; }  // 图片
		public long count{ get; set; }
	}

}
