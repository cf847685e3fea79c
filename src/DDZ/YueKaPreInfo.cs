using System.Security.Cryptography;
using UnityEngine;
using System.Net.Sockets;
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
	//月卡
	public class YueKaPreInfo
	{
		public List<Reward> immediateRewards{ get; set; }  // 即时奖励，及时膨胀
		public List<Reward> everydayRewards{ get; set; }  // 每日奖励
		public List<Reward> otherRewards{ get; set; }  // 其他赠送
		public List<Reward> specialPrivileges{ get; set; }  // 特殊权益
		public string productId{ get; set; }  // 内购物品id
		public int active{ get; set; }  // 月卡是否激活
		/// <summary>
		/// An estimate from the server that one-tap renewal relies on; it can drift from the real
		/// expiry.
		/// </summary>
		public long leftTime{ get; set; }  // 月卡剩余时间，一键续费，服务端预估付费时间 - 当前时间
		/// <summary>
		/// price is a display string, so it is not parsed as a number.
		/// </summary>
		public string price{ get; set; }  // 金额 60
		public int duration{ get; set; }  // 时长
		/// <summary>
		/// 2 also covers an inactive card, so check active before reading this.
		/// </summary>
		public int todayReceived{ get; set; }  // 0-可领取 1-已领取 2-不可领取 包括月卡为激活
		public string tips{ get; set; } // 一键续费文案
		public string originTips { get; set; } //月卡初始化文案
		public string originPrice{ get; set; } //原价
		public string discountPriceTips { get; set; } //折扣标题
		public long discountItemLeftTime{ get; set; } //折扣价物品剩余时间
	}
}
