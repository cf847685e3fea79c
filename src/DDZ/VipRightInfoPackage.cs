/*
 * Holds the VIP rights page: the common header fields and a VipRightInfo with level, experience,
 * rule text and a list of VipLevelRight entries. Each level right carries its daily and
 * first-claim states, its reward lists and its right items. GetRightInfo and
 * getFirstLevelHasReward both scan levelRights in list order, so levelRights must be set before
 * either is called, or reading Count throws.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
namespace DDZ
{
	//会员权益信息包
	public class VipRightInfoPackage : BaseNetReadPackage
	{
		//服务器返回结果
		public VipRightInfoResult result { get; set; }
	}
	//返回数据
	public class VipRightInfoResult
	{
		public string action{ get; set; }
		public int gameId{ get; set; }
		public string clientId{ get; set; }
		public int userId{ get; set; }
		public int code{ get; set; }
		public string info{ get; set; }
		public VipRightInfo vipRight{ get; set; }
	}

	// VipInfo
	public class VipRightInfo
	{
		public int level{ get; set; }	// 当前等级
		public int levelMax{ get; set; }	// 最大等级
		public int exp{ get; set; }		// 当前经验
		public int expMax{ get; set; } // 升级所需经验
		public int ratio{ get; set; } // 加速倍数
		public int expTomorrow{ get; set; } // 明日经验
		public int loginDays{ get; set; } // 当前天数
		public string rule{ get; set; }
		public List<VipLevelRight> levelRights{ get; set; }

		//获取等级对应权益信息
		public VipLevelRight GetRightInfo(int level)
		{
			// The scan returns the first entry whose level matches. For example, with levels
			// [1,2,3], level 2 gives the second entry and level 5 gives null.
			for(int i = 0; i < levelRights.Count; i++)
			{
				if (levelRights[i].level == level)
				{
					return levelRights[i];
				}
			}

			return null;
		}
		
		public int getFirstLevelHasReward()
		{
			for(int i = 0; i < levelRights.Count; i++)
			{
				VipLevelRight tempItem = levelRights[i];
				// An entry qualifies if either its daily or its first reward is unclaimed. For
				// example, states (1,1) on level 1 and (1,0) on level 2 return 2, and -1 comes
				// back when every entry has both states at 1.
				if (tempItem.dailyState == 0 || tempItem.firstState == 0)
				{
					return tempItem.level;
				}
			}

			return -1;
		}
	}

	//某个等级会员权益
	public class VipLevelRight
	{
		public int level{ get; set; }	// 等级，1-20
		public int dailyState{ get; set; }	// 是否已经领取每日奖励 0未领取 1已领取
		public int firstState{ get; set; }	// 是否已经领取首次奖励 0未领取 1已领取
		public List<VipRewardInfo> dailyRewards{ get; set; }	// 每日奖励
		public List<VipRewardInfo> firstRewards{ get; set; }		// 首领奖励
		public List<VipRightItem> rights{ get; set; }			// 等级权益
	}

	//会员奖励
	public class VipRewardInfo
	{
		public string itemId{ get; set; }	//道具ID
		public string pic{ get; set; }	//道具图片
		public long count{ get; set; }	//道具数量
		public string unit{ get; set; }	//道具单位
	}

	//会员权益
	public class VipRightItem
	{
		public int type{ get; set; }		//权益类型
		public string desc{ get; set; }	//权益描述
		public int parameter{ get; set; }		//权益参数，如领取金币比例
	}
}
