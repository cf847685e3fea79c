/*
 * Holds the board game map state. It gives the remaining time, VIP extra rolls, map type and task
 * info. It also gives the turntable count and rewards, the dice count, grid type and value lists,
 * the player location, prop card counts and the dice point choices. ZNDFWRewardItem is declared
 * here and serves as the reward entry for the map, task, finish and dice results.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using DDZ.UI;

namespace DDZ
{
	public class ZNDFWRewardItem
	{
		public long count { get; set; }
		public string itemId { get; set; }
		public int id { get; set; }
		/// <summary>
		/// isBigReward is an integer flag rather than a bool.
		/// </summary>
		public int isBigReward{ get; set; }
	}
	//获取骰子道具信息
	public class ZNDFWMapInfoPackage : BaseNetReadPackage
	{
		//服务器返回结果
		public ZNDFWMapInfoResult result { get; set; }
	}

	//返回数据
	public class ZNDFWMapInfoResult
	{
		public int userId{ get; set; }
		public string action{ get; set; }
		public bool isOk{ get; set; }
		public string errMsg{ get; set; }
		public string targetMsg{ get; set; }
		public int leftTime{ get; set; }  // 剩余时间
		public List<int> vipRewardK{ get; set; }  // vip额外掷骰子次数
		public string mapType{ get; set; }  // 大富翁地图类型
		public ZNDFWTaskInfo task{ get; set; }  // 任务信息
		public int turntableTimes{ get; set; }   // 剩余转盘次数
		public List<ZNDFWRewardItem> turntableRewards{ get; set; }  // 抽剩任意大宝箱的奖品
		public long diceCount{ get; set; }  // 骰子数量
		public List<int> gridTypeList{ get; set; }  // 格子类型
		public List<long> gridValueList{ get; set; }  // 格子奖励
		public int location{ get; set; }  // 玩家位置
		public int ctrlDiceCount{ get; set; }  // 操控骰子次数
		public int magnet{ get; set; }  // 瞬移卡次数
		public int pointDouble{ get; set; }  // 点数翻倍卡次数
		public List<int> diceChoice{ get; set; }  // 可选择投掷点数列表
		public int defaultDiceChoice{ get; set; }  // 默认选择的投掷点数
	}
	/// <summary>
	/// Both the map info result and the use dice result use this type for their task field.
	/// </summary>
	public class ZNDFWTaskInfo
	{
		public bool show{ get; set; }  // 是否显示任务，如果处于非活跃状态且任务进度为0，则前端不显示任务
		public int needCount{ get; set; }  // 累计需要多少个，达到就可以领取接下来的任务
		public List<ZNDFWRewardItem> rewards{ get; set; }  // 奖励列表
	}
}
