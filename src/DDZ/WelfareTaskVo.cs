/*
 * Extends BaseSendActionVo with a task id and a subtask id.
 */
using System.Security.Cryptography;
using UnityEngine;
using System.Net.Sockets;

namespace DDZ
{
	public class WelfareTaskVo: BaseSendActionVo
	{
		public int taskId{ get; set; }  // 任务id
		public int subTaskId{ get; set; }  // 子任务id
	}
}
