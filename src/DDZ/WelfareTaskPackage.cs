/*
 * Holds the result of one welfare task request: a task list, an error message and an isOk integer.
 * Each task gives its rewards, task and subtask ids, type, description, sort order, state,
 * progress against total progress and an entry target.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using DDZ.UI;

namespace DDZ
{
	// 请求某个福利任务信息包
	public class WelfareTaskPackage : BaseNetReadPackage
	{
		//服务器返回结果
		public WelfareTaskResult result { get; set; }
	}

	//返回数据
	public class WelfareTaskResult
	{
		public List<WelfareTaskInfo> taskList;
		public string errMsg{ get; set; }
		public int isOk{ get; set; }
	}	

	public class WelfareTaskInfo
	{
		public List<Reward> rewards;  // 任务对应的奖励列表，领取后服务器会随机所有收益
		public int taskId{ get; set; }  // 任务id
		public int subTaskId{ get; set; }  // 子任务id
		public string taskType{ get; set; }  // 任务类型
		public string desc{ get; set; }  // 任务描述
		public int sortId{ get; set; }  // 序号-1初始化，子任务看这个显示顺序
		public int state{ get; set; }  // 状态0初始化1未完成(进度正常)2未完成(进度满 可领)3已完成、不可领
		public int progress{ get; set; }  // 进度
		public int totalProgress{ get; set; }  // 总进度
		public string todo{ get; set; } // 任务入口
	}
}
