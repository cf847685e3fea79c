/*
 * Holds the board game task details: the current and total round, a message for when all rounds
 * are done and the current task list. It also holds the extra reward for finishing a round, with
 * its task ids, state and list of ZNDFWRewardItem entries.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using DDZ.UI;

namespace DDZ
{
	public class ZNDFWFinishRewardInfo
	{
		public int taskId { get; set; }
		public int subTaskId { get; set; }
		public int state { get; set; }//0-不可领取，1-可领取，2-已领取
		public List<ZNDFWRewardItem> rewards { get; set; }
	}
	//获取骰子道具信息
	public class ZNDFWTaskDetailInfoPackage : BaseNetReadPackage
	{
		//服务器返回结果
		public ZNDFWTaskDetailInfoResult result { get; set; }
	}

	//返回数据
	public class ZNDFWTaskDetailInfoResult
	{
		public int userId{ get; set; }
		public string action{ get; set; }
		public string msg{ get; set; }//如果全部完成返回的提示语
		public int round{ get; set; }//当前第几轮
		public int totalRound { get; set; }   // 任务总轮数，拿来对比round如果等于那么输出上面的提示语
		public ZNDFWFinishRewardInfo finishRewards { get; set; }//完成整轮后给到的额外奖励
		public List<ZNDFWCurrentRoundTaskItem> tasks{ get; set; }//当前任务列表
	}
}
