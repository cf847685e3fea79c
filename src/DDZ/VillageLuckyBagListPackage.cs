using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
namespace DDZ
{
	// 某个主播福袋列表信息
	public class VillageLuckyBagListPackage : BaseNetReadPackage
	{
		// 服务器返回结果
		public VillageLuckyBagListResult result { get; set; }
	}

	
	// 返回数据
	public class VillageLuckyBagListResult
	{
		/// <summary>
		/// Only 0 (not opened) and 1 (opened) are named; other values have no meaning given in this
		/// code.
		/// </summary>
		public int listType{ get; set; }  // 列表类型 0 未开启 1已开启
		public int refreshSeconds{ get; set; }  // 福袋刷新时间
		public List<VillageLuckyBag> luckyBagList{ get; set; }  // 福袋列表
		public VillageLuckyBagReceiveLimit receiveLimit { get; set; } // 领取福袋的领取限额
		/// <summary>
		/// sendCount counts up toward sendCountLimit, so the sends left are sendCountLimit minus
		/// sendCount, e.g. 5 - 2 = 3.
		/// </summary>
		public int sendCountLimit{ get; set; }  // 发福袋限额
		public int sendCount{ get; set; }  // 已使用限额
		public List<VillageLuckyBagSendDetails> sendDetails{ get; set; }  // 福袋类型列表
	}
	
	// 福袋
	public class VillageLuckyBag
	{
		public string bagId{ get; set; }  // 福袋id
		public string typeId{ get; set; }  // 福袋类型 若列表数大于1就随机取一个
		public string title{ get; set; }  // 福袋标题
		public string name{ get; set; }  // 发福袋名
		public string head{ get; set; }  // 发福袋头像
		public int headKindId{ get; set; }// 发福袋头像头像框
		public string pic{ get; set; }  // 福袋图片
		/// <summary>
		/// Only 0 (can claim) and 1 (claimed) are named.
		/// </summary>
		public int state{ get; set; }  // 福袋状态  0可领取 1已领取
	}
	
	// 领取福袋的领取限额
	public class VillageLuckyBagReceiveLimit
	{
		/// <summary>
		/// Two separate caps, one on count and one on coins; claiming stops at whichever is reached
		/// first.
		/// </summary>
		public int receiveCountLimit{ get; set; }  // 领取限额
		public int receiveCount{ get; set; }  // 当前领取数
		public int receiveExpLimit{ get; set; }  // 领取银币限额
		public int receiveExp{ get; set; }  // 已领取银币
	}
	
	// 福袋类型列表
	public class VillageLuckyBagSendDetails
	{
		public string typeId{ get; set; }  // 类型id
		public string title{ get; set; }  // 类型标题
		public int cost{ get; set; }  // 发送福袋的花费
		public string desc{ get; set; }  // 类型描述
		public string pic{ get; set; }  // 类型图片
	}
}
