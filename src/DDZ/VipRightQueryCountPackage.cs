/*
 * Holds the reply to an item query: the common header fields and a list of entries, each pairing
 * an item id with its count.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
namespace DDZ
{
	//查询道具
	public class VipRightQueryCountPackage : BaseNetReadPackage
	{
		//服务器返回结果
		public VipRightQueryCountResult result { get; set; }
	}

	//返回数据
	public class VipRightQueryCountResult
	{
		public string action{ get; set; }
		public int gameId{ get; set; }
		public string clientId{ get; set; }
		public int userId{ get; set; }
		public int code{ get; set; }
		public string info{ get; set; }
		/// <summary>
		/// Each entry carries one item id and a 64-bit count.
		/// </summary>
		public List<VipRightQueryCountItem> queryInfo{ get; set; }
	}

	public class VipRightQueryCountItem
	{
		public string itemId{ get; set; }
		public long count{ get; set; }
	}
}
