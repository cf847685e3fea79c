/*
 * Holds the result of one dice roll. It gives the points moved and the final location, the
 * replaced grids with their new values, the rewards and the grids stopped on along the way. It
 * also gives the dice left, the dice type and the updated task info.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using DDZ.UI;

namespace DDZ
{
	/// <summary>
	/// One stop on the path, given as the grid's type, its 64-bit value and its location.
	/// </summary>
	public class ZNDFWEventInfo
	{
		public int gridType{get;set; }
		public long gridValue{get;set;}
		public int location{ get; set; }
	}
	//获取骰子道具信息
	public class ZNDFWUseDiceInfoPackage : BaseNetReadPackage
	{
		//服务器返回结果
		public ZNDFWUseDiceInfoResult result { get; set; }
	}

	//返回数据
	public class ZNDFWUseDiceInfoResult
	{
		public int userId{ get; set; }
		public string action { get; set; }
		public bool isOk{ get; set; }
		public string errMsg{ get; set; }  // 调试用
		public string mapType{ get; set; }  // 当前大富翁地图类型
		public int dicePoint{ get; set; }  // 本次实际移动位置
		public int location{ get; set; }  // 缓慢移动格子位置后停下的格子位置
		public List<int> newGridList{ get; set; }  // 更换格子的格子列表
		public List<long> newValueList{ get; set; }  // 更换格子的数据列表，数量和gridList对应
		public List<ZNDFWRewardItem> rewards{ get; set; }  // 获得奖励列表
		public List<ZNDFWEventInfo> events{ get; set; }  // 移动途中停下来的格子信息列表
		public int diceCount{ get; set; }  // 剩余骰子数量
		public string diceType{ get; set; }  // 骰子类型
		public ZNDFWTaskInfo task{ get; set; }  // 任务信息
	}
}
