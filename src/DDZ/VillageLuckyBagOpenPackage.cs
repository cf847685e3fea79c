using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using DDZ.UI;

namespace DDZ
{
	// 某个福袋信息
	public class VillageLuckyBagOpenPackage : BaseNetReadPackage
	{
		// 服务器返回结果
		public VillageLuckyBagOpenResult result { get; set; }
	}
	
	// 返回数据
	public class VillageLuckyBagOpenResult
	{
		public int count{ get; set; }  // 记录数
		public string bagId{ get; set; }  // 福袋id
		public string tips{ get; set; }  // 跳转链接
		public string typeId{ get; set; }  // 福袋类型,34后返回
		public string title{ get; set; }  // 福袋标题
		public string fromName{ get; set; }  // 发福袋名字
		public string fromHead{ get; set; }  // 头像地址
		public int leftCount{ get; set; }  // 剩余数量
		public int ts{ get; set; }  // 创建时间
		/// <summary>
		/// State 2 means details may be absent, so check it for null before use.
		/// </summary>
		public int state{ get; set; }  // 0.未领取 1.返回领取结果 2.无权限查看详情
		/// <summary>
		/// isAnchor is read only when isOK is 0.
		/// </summary>
		public int isAnchor{ get; set; }  // 是否未当前直播房间 isOk=0可用
		public int isOK{ get; set; }  // 是否有权限点开红包 1为关闭 保留字
		public string retMsg{ get; set; }  // 不可点开红包的提示
		
		public List<VillageLuckyBagOpenDetails> details{ get; set; }  // 详情数据
	}
	
	//领取详情数据
	public class VillageLuckyBagOpenDetails
	{
		public string head{ get; set; }
		public string name{ get; set; }
		public int userId{ get; set; }
		public List<Reward> rewards{ get; set; }
		/// <summary>
		/// 1 marks the best-luck claimer and 0 the rest; no more than one is expected per bag.
		/// </summary>
		public int isBest{ get; set; }  // 是否是最佳手气 1 是 0 否
	}
}
