/*
 * Describes the messages for in-table tasks. There is a task-list request keyed by room id and a
 * reward-claim request naming a task by act, taskId and subTaskId. There are three replies: the
 * requested task list, a pushed task list and a claim result. Each reply pairs an isOk flag with a
 * tips text, where 0 means failure and the tips should be shown. These classes hold data only and
 * have no methods.
 */
using System.Collections.Generic;
using DDZ;
using DDZ.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

namespace DDZ
{
/// <summary>
/// Asks for the task list of one room, given by roomId.
/// </summary>
public class TaskInTableInfoActionVo : BaseSendActionVo
{
    // 请求字段，房间ID
    public int roomId { get; set; }
}
//领取任务奖励
public class TaskInTableGetActionVo : BaseSendActionVo
{
    // 请求命令
    public string act { get; set; }
    // 请求字段，父任务ID
    public int taskId { get; set; }
    // 请求字段，子任务ID
    public int subTaskId { get; set; }
}

/// <summary>
/// The reply to the task-list request; isPlaying in its result tells whether that room has the
/// activity.
/// </summary>
public class TaskInTablePackage : BaseNetReadPackage
{
    // 返回结果
    public TaskInTableInfo result { get; set; }
}
/// <summary>
/// A taskId together with a subTaskId identifies one sub-task; claiming it sends both IDs back in
/// TaskInTableGetActionVo.
/// </summary>
public class TaskInTableInfo
{
    // 任务接口提示，0为失败，提示result.tips，1为成功
    public int isOk { get; set; }
    // 任务接口提示文案
    public string tips { get; set; }
    // 是否牌局中，0该房间没活动，1有活动
    public int isPlaying { get; set; }
    // 任务列表
    public List<TaskItemInfo> taskList { get; set; }
}


/// <summary>
/// A task list sent by the server without a request; it has the same shape as TaskInTableInfo but
/// has no isPlaying field.
/// </summary>
public class TaskInTablePushPackage : BaseNetReadPackage
{
    // 返回结果
    public TaskInTablePushInfo result { get; set; }
}

/// <summary>
/// 牌桌内任务推送
/// </summary>
public class TaskInTablePushInfo
{
    // 任务接口提示，0为失败，提示result.tips，1为成功
    public int isOk { get; set; }
    // 任务接口提示文案
    public string tips { get; set; }
    // 任务列表
    public List<TaskItemInfo> taskList { get; set; }
}

/// <summary>
/// 牌桌内任务列表
/// </summary>
public class TaskItemInfo
{
    // 父任务ID
    public int taskId { get; set; }
    // 子任务ID
    public int subTaskId { get; set; }
    // 命令
    public string act { get; set; }
    // 任务类型名
    public string actName { get; set; }
    // 描述
    public string desc { get; set; }
    // 状态，0未完成，1已完成，2已领取
    public int state { get; set; }
    // 任务进度
    public int progress { get; set; }
    // 总进度
    public int totalProgress { get; set; }
    // 前往文案
    public string todo { get; set; }
    // 奖励列表
    public List<RewardItem> rewards { get; set; }
}





/// <summary>
/// 牌桌内任务领取
/// </summary>
public class TaskInTableGetPackage : BaseNetReadPackage
{
    // 返回结果
    public TaskInTableGetInfo result { get; set; }
}


/// <summary>
/// 牌桌内任务领取
/// </summary>
public class TaskInTableGetInfo
{
    // 任务接口提示，0为失败，提示result.tips，1为成功
    public int isOk { get; set; }
    // 任务接口提示文案
    public string tips { get; set; }
    // 请求命令
    public string act { get; set; }
    // 请求字段，父任务ID
    public int taskId { get; set; }
    // 请求字段，子任务ID
    public int subTaskId { get; set; }
    // 奖励列表
    public List<RewardItem> rewards { get; set; }
}
}
