/*
 * Keeps the client-side state for the challenge play mode and exchanges its requests and replies
 * over the "dizhu" message channel. Public Send methods build request packages and send them
 * through QMsgService. Replies come back to ReceiveMsg, which picks one callback per ActionName.
 * Three info replies (base info, daily quiz, tasks) are cached in the singleton's properties.
 * Claim replies patch those cached objects in place, show rewards and raise EventCenter events for
 * the UI. Because claim callbacks write into the cached objects, the matching info reply has to
 * arrive before any claim reply does.
 */
using System.Collections.Generic;
using System.Linq;
using DDZ;

namespace DDZ
{
/// <summary>
/// PlayModeChallenge 的 Package 系列
/// </summary>
public class PlayModeChallengeMgr : MonoSingleton<PlayModeChallengeMgr>
{
    /// <summary>
    /// 基础数据
    /// </summary>
    public PlayModeChallengeBasePackageResult PlayModeChallengeBasePackageResult{ get; private set;}
    /// <summary>
    /// 每日题库
    /// </summary>
    public PlayModeChallengeQuestionPackageResult PlayModeChallengeDailyQuizResult{ get; private set;}
    /// <summary>
    /// 任务信息
    /// </summary>
    public PlayModeChallengeTaskPackageResult PlayModeChallengeTaskResult{ get; private set;}
    public int popWindIndex;
    /// <summary>
    /// Subscribes ReceiveMsg to the "dizhu" channel of QMsgService. UnRegisterMsg removes the same
    /// method, so both must keep using the same channel name and handler.
    /// </summary>
    protected override void RegisterMsg()
    {
        QMsgService.Instance.RegisterMsg("dizhu", ReceiveMsg);
    }

    protected override void UnRegisterMsg()
    {
        QMsgService.Instance.UnregisterMsg("dizhu", ReceiveMsg);
    }

    /// <summary>
    /// Routes one reply by ActionName. Each case casts registerObj with as and reads result through
    /// ?., so a package of an unexpected type gives null and the callback shows the network-error
    /// tip. Action names not listed fall through the switch and are ignored.
    /// </summary>
    private void ReceiveMsg(TMsgBody netpackage)
    {
        // Drops replies that carry no deserialized object or that belong to another channel.
        if(netpackage.registerObj == null || netpackage.Name != "dizhu")return;
        switch (netpackage.ActionName)
        {
            // 基础数据
            case "play_mode_challenge_info":
                // Replaces the cached base info before the callback reads it. A null result here
                // also clears the previous cache.
                PlayModeChallengeBasePackageResult = (netpackage.registerObj as PlayModeChallengeBasePackage)?.result;
                BaseInfoServerCallback();
                break;
            // 每日礼包
            case "play_mode_challenge_get_daily_rewards":
                var playModeChallengeDailyRewardsPackageResult = (netpackage.registerObj as PlayModeChallengeDailyRewardsPackage)?.result;
                // Claim replies are not cached. Their result goes straight to the callback, which
                // patches the cached info objects instead.
                GetFreeGiftServerCallback(playModeChallengeDailyRewardsPackageResult);
                break;
            // 每日进度奖励
            case "play_mode_challenge_get_daily_play_rewards":
                var result = (netpackage.registerObj as PlayModeChallengeGetDailyPlayPackage)?.result;
                GetDailyPlayRewardsServerCallback(result);
                break;
            // 每日题库
            case "play_mode_challenge_quiz":
                // Same pattern as base info: the cached quiz data is overwritten, even with null,
                // before QuizInfoServerCallback checks it.
                PlayModeChallengeDailyQuizResult = (netpackage.registerObj as PlayModeChallengeQuestionPackage)?.result;
                QuizInfoServerCallback();
                break;
            // 每日题库玩家选择
            case "play_mode_challenge_quiz_choice":
                var challengeQuizChoicePackageResult = (netpackage.registerObj as PlayModeChallengeQuizChoicePackage)?.result;
                QuizChoiceInfoServerCallback(challengeQuizChoicePackageResult);
                break;
            // 每日题库进度领奖
            case "play_mode_challenge_get_quiz_finished_rewards":
                var result1 = (netpackage.registerObj as PlayModeChallengeGetQuizPackage)?.result;
                GetQuizProgressServerCallback(result1);
                break;
            // 每日任务信息
            case "play_mode_challenge_task":
                // The cached task data is replaced the same way and checked afterwards by
                // GetTasksServerCallback.
                PlayModeChallengeTaskResult = (netpackage.registerObj as PlayModeChallengeTaskPackage)?.result;
                GetTasksServerCallback();
                break;
            // 每日任务领取奖励
            case "play_mode_challenge_task_get":
                var result2 = (netpackage.registerObj as PlayModeChallengeTaskGetPackage)?.result;
                GetTasksGetServerCallback(result2);
                break;
        }
    }

    // 基础信息更新
    private void BaseInfoServerCallback()
    {
        // All callbacks follow one convention. A null result means the reply could not be read,
        // isOk == 0 means the server refused and tips holds its message, and any other isOk counts
        // as success.
        if (PlayModeChallengeBasePackageResult == null)
        {
            GameCommon.ShowTips("网络异常，请稍后再试~");
            return;
        }
        if (PlayModeChallengeBasePackageResult.isOk == 0)
        {
            GameCommon.ShowTips(PlayModeChallengeBasePackageResult.tips);
        }
        else
        {
            // If the challenge view is not showing, a successful base reply opens it. If it is
            // showing, the reply raises the main-info event with argument 1 instead. This is how
            // the refreshes requested by SendBaseReq after claims reach an open view.
            if (!DDZ.UI.DDZUIMgr.Instance.GetWindowActive<DDZ.UI.UIPlayModeChallengeView>())
            {
                DDZ.UI.DDZUIMgr.Instance.OpenWindow<DDZ.UI.UIPlayModeChallengeView>();
            }
            else
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_PLAYMODECHALLENGE_MAIN_INFO, 1);
            }
        }
    }
    // 领取免费礼包
    private void GetFreeGiftServerCallback(PlayModeChallengeDailyRewardsPackageResult playModeChallengeDailyRewardsPackageResult)
    {
        if (playModeChallengeDailyRewardsPackageResult == null)
        {
            GameCommon.ShowTips("网络异常，请稍后再试~");
            return;
        }
        if (playModeChallengeDailyRewardsPackageResult.isOk == 0)
        {
            GameCommon.ShowTips(playModeChallengeDailyRewardsPackageResult.tips);
            return;
        }
        // The base refresh is requested before the local flag is set. Until that reply
        // arrives, the UI sees dailyRewards = 1 at once.
        SendBaseReq();
        // Writes into the cached base result, so a base info reply must already have been stored.
        PlayModeChallengeBasePackageResult.dailyRewards = 1;
        ShowRewards(playModeChallengeDailyRewardsPackageResult.rewards);
        EventCenter.Instance.SendEvent(UIEventType.UI_PLAYMODECHALLENGE_GETFREEGIFT_INFO);
    }
    // 日常进度奖励
    private void GetDailyPlayRewardsServerCallback(PlayModeChallengeGetDailyPlayPackageResult result)
    {
        if (result == null)
        {
            GameCommon.ShowTips("网络异常，请稍后再试~");
            return;
        }
        if(result.isOk == 0)
        {
            GameCommon.ShowTips(result.tips);
            return;
        }
        SendBaseReq();
        ShowRewards(result.rewards);
        // nodeIndex from the reply is a zero-based index into dailyPlayNode of the cached base
        // result. The node is marked claimed (status 1) locally, so listeners of the event get the
        // new state before the refreshed base reply arrives. The same index is sent with the
        // event.
        PlayModeChallengeBasePackageResult.dailyPlayNode[result.nodeIndex].status = 1;
        EventCenter.Instance.SendEvent(UIEventType.UI_PLAYMODECHALLENGE_DAILYPLAYGET_INFO, result.nodeIndex);
    }

    private void QuizInfoServerCallback()
    {
        if (PlayModeChallengeDailyQuizResult == null)
        {
            GameCommon.ShowTips("网络异常，请稍后再试~");
            return;
        }

        if (PlayModeChallengeDailyQuizResult.isOk == 0)
        {
            GameCommon.ShowTips(PlayModeChallengeDailyQuizResult.tips);
            return;
        }
        
        // Argument 0 goes with the question-info event; the choice callback sends a 1-based
        // position with a different event.
        EventCenter.Instance.SendEvent(UIEventType.UI_PLAYMODECHALLENGE_QUESTION_INFO, 0);
    }

    private void QuizChoiceInfoServerCallback(PlayModeChallengeQuizChoicePackageResult result)
    {
        if (result == null)
        {
            GameCommon.ShowTips("网络异常，请稍后再试~");
            return;
        }
        if(result.isOk == 0)
        {
            GameCommon.ShowTips(result.tips);
            return;
        }
        // Looks up the answered question in the cached quiz list by quizId twice: once for the
        // item to patch and once for its position. Example: if the question is third in quizList,
        // FindIndex gives 2 and the event below carries 3. If it is absent, nothing is patched and
        // the event carries 0.
        var itemVo = PlayModeChallengeDailyQuizResult.quizList.Find(x => x.quizId == result.quizId);
        var index = PlayModeChallengeDailyQuizResult.quizList.FindIndex(x => x.quizId == result.quizId);
        if(itemVo != null)
        {
            itemVo.status = 1;
            itemVo.playerChoice = result.playerChoice;
            itemVo.rightChoice = result.rightChoice;
        }
        // Both base info and the quiz list are requested again. The quiz reply will replace
        // PlayModeChallengeDailyQuizResult as a whole, including the item patched above.
        SendBaseReq();
        SendQuizReq();
        // Question rewards are optional and only a non-empty list is shown. Unlike the other
        // claims, the display goes through GameCommon.DelayExecute with argument 1 instead of
        // being called directly.
        if (result.rewards != null && result.rewards.Count > 0)
        {
            GameCommon.DelayExecute(1, (x) => {
                ShowRewards(result.rewards);
            });
        }
        EventCenter.Instance.SendEvent(UIEventType.UI_PLAYMODECHALLENGE_QUESTION_CHOICE_INFO, index + 1);
    }

    private void GetQuizProgressServerCallback(PlayModeChallengeGetQuizPackageResult result)
    {
        if(result == null)
        {
            GameCommon.ShowTips("网络异常，请稍后再试~");
            return;
        }
        if(result.isOk == 0)
        {
            GameCommon.ShowTips(result.tips);
            return;
        }
        SendBaseReq();
        ShowRewards(result.rewards);
        // nodeIndex is a zero-based index into quizNode of the cached quiz result, which must
        // already hold a quiz reply. The node is marked claimed locally and the index goes out
        // with the event.
        PlayModeChallengeDailyQuizResult.quizNode[result.nodeIndex].status = 1;
        EventCenter.Instance.SendEvent(UIEventType.UI_PLAYMODECHALLENGE_QUIZTASKGET_INFO, result.nodeIndex);
    }
    
    private void GetTasksServerCallback()
    {
        if (PlayModeChallengeTaskResult == null)
        {
            GameCommon.ShowTips("网络异常，请稍后再试~");
            return;
        }
        if(PlayModeChallengeTaskResult.isOk == 0)
        {
            GameCommon.ShowTips(PlayModeChallengeTaskResult.tips);
            return;
        }
        // Only raises the task-info event; the task data itself stays in
        // PlayModeChallengeTaskResult for readers.
        EventCenter.Instance.SendEvent(UIEventType.UI_PLAYMODECHALLENGE_TASK_INFO);
    }

    private void GetTasksGetServerCallback(PlayModeChallengeTaskGetPackageResult result1)
    {
        if (result1 == null)
        {
            GameCommon.ShowTips("网络异常，请稍后再试~");
            return;
        }
        if(result1.isOk == 0)
        {
            GameCommon.ShowTips(result1.tips);
            return;
        }
        // Tasks are grouped: taskList holds groups and each group holds its tasks. The status
        // change happens inside the Exists predicate. Exists and Find both stop at the first
        // match, so only the first task with result1.taskId gets status 1. A null taskList skips
        // the search.
        PlayModeChallengeTaskResult.taskList?.Find(x => x.tasks.Exists(item =>
        {
            if (item.taskId == result1.taskId)
            {
                item.status = 1;
                return true;
            }

            return false;
        }));

        // Base info is requested again but the task list is not. PlayModeChallengeTaskResult keeps
        // the locally patched status until SendTaskReq is called again.
        SendBaseReq();
        ShowRewards(result1.rewards);
        EventCenter.Instance.SendEvent(UIEventType.UI_PLAYMODECHALLENGE_TASK_GET_INFO);
    }
    

    /// <summary>
    /// Each request builder asks QMessageTools for a base package on the "dizhu" channel, using the
    /// action name that ReceiveMsg later matches, and sends it. These three carry no parameters.
    /// </summary>
    public void SendBaseReq()
    {
        BaseNetSendPackage msg = QMessageTools.GetBaseSendPackage("dizhu", "play_mode_challenge_info");
        QMsgService.Instance.SendMsg(msg);
    }
    public void SendQuizReq()
    {
        BaseNetSendPackage msg = QMessageTools.GetBaseSendPackage("dizhu", "play_mode_challenge_quiz");
        QMsgService.Instance.SendMsg(msg);
    }
    public void SendTaskReq()
    {
        BaseNetSendPackage msg = QMessageTools.GetBaseSendPackage("dizhu", "play_mode_challenge_task");
        QMsgService.Instance.SendMsg(msg);
    }
    /// <summary>
    /// 领取免费大礼包
    /// </summary>
    public void SendGetFreeGift()
    {
        BaseNetSendPackage msg = QMessageTools.GetBaseSendPackage("dizhu", "play_mode_challenge_get_daily_rewards");
        QMsgService.Instance.SendMsg(msg);
    }
    
    /// <summary>
    /// 领取日常玩牌的奖励
    /// </summary>
    /// <param name="index"></param>
    public void SendReqGetDailyPlay(int index)
    {
        // Sends only if params is the requested action type. Otherwise the method returns without
        // sending anything or reporting.
        var msg = QMessageTools.GetBaseSendPackage<PlayModeChallengeGetDailyPlayActionVo>("dizhu", "play_mode_challenge_get_daily_play_rewards");
        if (msg.@params is PlayModeChallengeGetDailyPlayActionVo paramsData)
        {
            paramsData.nodeIndex = index;
            QMsgService.Instance.SendMsg(msg);
        }
    }
    /// <summary>
    /// 选择题目选项
    /// </summary>
    /// <param name="id"></param>
    /// <param name="choice"></param>
    public void SendReqPlayerChoice(int id, int choice)
    {
        var msg = QMessageTools.GetBaseSendPackage<PlayModeChallengeQuizChoiceActionVo>("dizhu", "play_mode_challenge_quiz_choice");
        if (msg.@params is PlayModeChallengeQuizChoiceActionVo paramsData)
        {
            paramsData.quizId = id;
            paramsData.playerChoice = choice;
            QMsgService.Instance.SendMsg(msg);
        }
    }
    /// <summary>
    /// 领取竞赛挑战的节点奖励
    /// </summary>
    /// <param name="index"></param>
    public void SendReqGetQuizTask(int index)
    {
        // Reuses the daily-play parameter type because this claim also sends a single nodeIndex.
        // The reply's nodeIndex is then applied to quizNode, not to dailyPlayNode.
        var msg = QMessageTools.GetBaseSendPackage<PlayModeChallengeGetDailyPlayActionVo>("dizhu", "play_mode_challenge_get_quiz_finished_rewards");
        if (msg.@params is PlayModeChallengeGetDailyPlayActionVo paramsData)
        {
            paramsData.nodeIndex = index;
            QMsgService.Instance.SendMsg(msg);
        }
    }
    /// <summary>
    /// 领取任务奖励
    /// </summary>
    /// <param name="index"></param>
    public void SendReqGetTask(int index)
    {
        var msg = QMessageTools.GetBaseSendPackage<PlayModeChallengeTaskGetActionVo>("dizhu", "play_mode_challenge_task_get");
        if (msg.@params is PlayModeChallengeTaskGetActionVo paramsData)
        {
            // The argument is sent as taskId. GetTasksGetServerCallback matches the reply's taskId
            // against the task groups.
            paramsData.taskId = index;
            QMsgService.Instance.SendMsg(msg);
        }
    }
    
    /// <summary>
    /// 统一显示奖励
    /// </summary>
    /// <param name="rewards"></param>
    private void ShowRewards(List<PlayModeChallengeRewards> rewards)
    {
        if (rewards != null && rewards.Count > 0)
        {
            // Maps each reward to a RewardItem built from its itemId and count; the anonymous
            // objects only carry those two values through the chain. Example: one reward with
            // itemId "chip" and count 5000 becomes RewardItem("chip", 5000). A null or empty list
            // opens no popup.
            var givetitems = rewards.Select(data => new {data , data.itemId}).Select(a => new {a, a.data.count}).Select(a =>  new DDZ.UI.RewardItem(a.a.itemId,a.count)).ToList();
            DDZ.UI.UIRewardPopupsMgr.Instance.OpenWindowNormal(givetitems);
        }
    }

    public void ClearData()
    {
        // After this call the three cached results stay null until the next info replies arrive.
        // Claim callbacks that write into them need those replies first.
        PlayModeChallengeBasePackageResult = null;
        PlayModeChallengeDailyQuizResult = null;
        PlayModeChallengeTaskResult = null;
    }

}

/// <summary>
/// 基础信息返回
/// </summary>
public class PlayModeChallengeBasePackage : BaseNetReadPackage
{
    /// <summary>
    /// Deserialized reply for play_mode_challenge_info. The manager caches result and claim
    /// callbacks later patch it.
    /// </summary>
    public PlayModeChallengeBasePackageResult result { get; set; }
}

/// <summary>
/// 基础信息数据
/// </summary>
public class PlayModeChallengeBasePackageResult : BaseNetReadPackageResult
{
    /// <summary>
    /// 当前玩法 1. 日常挑战 2. 竞赛挑战
    /// </summary>
    public string currentPlayMode { get; set; }
    /// <summary>
    /// 日常礼包领取情况 1. 已领取 0.未领取
    /// </summary>
    public int dailyRewards { get; set; }
    /// <summary>
    /// 累计玩牌的场次
    /// </summary>
    public int dailyPlayCount { get; set; }
    /// <summary>
    /// 剩余时间 单位 秒，等于0时结束
    /// </summary>
    public int leftTime { get; set; }
    /// <summary>
    /// 置顶的 -1为无标签
    /// </summary>
    public int pinnedTab { get; set; }
    /// <summary>
    /// 玩法轮数
    /// </summary>
    public int period { get; set; }
    /// <summary>
    /// 玩法结束时间
    /// </summary>
    public string endTimeStr { get; set; }
    /// <summary>
    /// 红点信息 0无 1有 个数为对应数量
    /// </summary>
    public List<int> redPoints { get; set; }
    /// <summary>
    /// 场次奖励
    /// </summary>
    public List<DailyPlayMode> dailyPlayNode { get; set; }
}

/// <summary>
/// 领取日常礼包
/// </summary>
public class PlayModeChallengeDailyRewardsPackage : BaseNetReadPackage
{
    /// <summary>
    /// Only rewards is read from this reply; the manager sets dailyRewards to 1 itself.
    /// </summary>
    public PlayModeChallengeDailyRewardsPackageResult result { get; set; }
}
/// <summary>
/// 领取日常礼包的数据
/// </summary>
public class PlayModeChallengeDailyRewardsPackageResult : BaseNetReadPackageResult
{
    public List<PlayModeChallengeRewards> rewards { get; set; }
}

/// <summary>
/// 领取日常打牌奖励包
/// </summary>
public class PlayModeChallengeGetDailyPlayPackage : BaseNetReadPackage
{
    public PlayModeChallengeGetDailyPlayPackageResult result { get; set; }
}
/// <summary>
/// 领取日常打牌奖励包的数据
/// </summary>
public class PlayModeChallengeGetDailyPlayPackageResult : BaseNetReadPackageResult
{
    public List<PlayModeChallengeRewards> rewards { get; set; }
    
    /// <summary>
    /// Zero-based position in dailyPlayNode of the claimed node, used directly as a list index.
    /// </summary>
    public int nodeIndex { get; set; }
}

// 基承数据包中的每日进度场次
public class DailyPlayMode
{
    /// <summary>
    /// 该节点领取奖励状态 1：已领取 0：未领取
    /// </summary>
    public int status { get; set; }
    /// <summary>
    /// 每局结束场次，是场次条数
    /// </summary>
    public int playCount { get; set; }
    /// <summary>
    /// 该场次对应的奖励内容
    /// </summary>
    public List<PlayModeChallengeRewards> rewards { get; set; }
}

/// <summary>
/// 每日题库
/// </summary>
public class PlayModeChallengeQuestionPackage : BaseNetReadPackage
{
    /// <summary>
    /// Reply for play_mode_challenge_quiz; each arrival replaces the cached quiz data.
    /// </summary>
    public PlayModeChallengeQuestionPackageResult result { get; set; }
}
/// <summary>
/// 每日题库
/// </summary>
public class PlayModeChallengeQuestionPackageResult : BaseNetReadPackageResult
{
    /// <summary>
    /// 答题奖励
    /// </summary>
    public long correctChipCount { get; set; }
    /// <summary>
    /// 今日已完成数量
    /// </summary>
    public int quizFinished { get; set; }
    /// <summary>
    /// 节点中的答题进度奖励记录部分
    /// </summary>
    public List<QuizPlayMode> quizNode { get; set; }
    /// <summary>
    /// 题库中从上到下排序的题目
    /// </summary>
    public List<QuizListInfo> quizList { get; set; }
}
/// <summary>
/// 进度奖励的信息
/// </summary>
public class QuizPlayMode
{
    /// <summary>
    /// 该节点领取奖励状态 1：已领取 0：未领取
    /// </summary>
    public int status { get; set; }
    /// <summary>
    /// 需要达到的答对题目数
    /// </summary>
    public int correctCount { get; set; }
    /// <summary>
    /// 该节点对应的奖励
    /// </summary>
    public List<PlayModeChallengeRewards> rewards { get; set; }
}
/// <summary>
/// 题库中的题信息
/// </summary>
public class QuizListInfo
{
    /// <summary>
    /// 题目ID
    /// </summary>
    public int quizId { get; set; }
    /// <summary>
    /// 题目做题状态 1.已做题 0.未做题
    /// </summary>
    public int status { get; set; }
    /// <summary>
    /// 玩家选择
    /// </summary>
    public int playerChoice { get; set; }
    /// <summary>
    /// 正确选择
    /// </summary>
    public int rightChoice { get; set; }
    /// <summary>
    /// 题目内容
    /// </summary>
    public string description { get; set; }
    /// <summary>
    /// 选择的选项内容 （根据该数组返回顺序显示ABCD选项序号）
    /// </summary>
    public List<string> choices { get; set; }
}

/// <summary>
/// 做选择题
/// </summary>
public class PlayModeChallengeQuizChoicePackage : BaseNetReadPackage
{
    public PlayModeChallengeQuizChoicePackageResult result { get; set; }
}
/// <summary>
/// Reply to a quiz answer. quizId selects the question in quizList, playerChoice and rightChoice
/// are copied onto it, and rewards may be empty.
/// </summary>
public class PlayModeChallengeQuizChoicePackageResult : BaseNetReadPackageResult
{
    public int quizId { get; set; }
    
    public int playerChoice { get; set; }
    
    public int rightChoice { get; set; }
    public List<PlayModeChallengeRewards> rewards { get; set; }
}

/// <summary>
/// 领取\/终极挑战\/的累计答题奖励
/// </summary>
public class PlayModeChallengeGetQuizPackage : BaseNetReadPackage
{
    public PlayModeChallengeGetQuizPackageResult result { get; set; }
}
public class PlayModeChallengeGetQuizPackageResult : BaseNetReadPackageResult
{
    public List<PlayModeChallengeRewards> rewards { get; set; }
    /// <summary>
    /// Zero-based index into quizNode of the cached quiz result.
    /// </summary>
    public int nodeIndex { get; set; }
}

/// <summary>
/// 每日任务
/// </summary>
public class PlayModeChallengeTaskPackage : BaseNetReadPackage
{
    public PlayModeChallengeTaskPackageResult result { get; set; }
}
/// <summary>
/// Task reply. When a reward is claimed, taskList is searched group by group for the claimed task's
/// taskId.
/// </summary>
public class PlayModeChallengeTaskPackageResult : BaseNetReadPackageResult
{
    public List<PlayModeChallengeTaskItem> taskList { get; set; }
}

/// <summary>
/// 每日任务列表
/// </summary>
public class PlayModeChallengeTaskItem{
    /// <summary>
    /// 标题
    /// </summary>
    public string title { get; set; }
    /// <summary>
    /// 引导任务 引导图片
    /// </summary>
    public string guideRes { get; set; }
    /// <summary>
    /// 引导任务 引导副标题
    /// </summary>
    public string guideTips { get; set; }
    /// <summary>
    /// 引导任务 引导文字
    /// </summary>
    public string guideText { get; set; }
    /// <summary>
    /// 任务列表
    /// </summary>
    public List<PlayModeChallengeTaskInfoItem> tasks { get; set; }

}
/// <summary>
/// 任务信息项
/// </summary>
public class PlayModeChallengeTaskInfoItem{
    /// <summary>
    /// 任务ID
    /// </summary>
    public int taskId { get; set; }
    /// <summary>
    /// 任务状态 0.任务未完成 1.奖励未领取 2.奖励已领取
    /// </summary>
    public int status { get; set; }
    /// <summary>
    /// 当前任务进度
    /// </summary>
    public int current { get; set; }
    /// <summary>
    /// 任务总量
    /// </summary>
    public int total { get; set; }
    /// <summary>
    /// 任务文案
    /// </summary>
    public string desc { get; set; }
    /// <summary>
    /// 奖励项
    /// </summary>
    public List<PlayModeChallengeRewards> rewards { get; set; }
}
/// <summary>
/// 领取任务奖励
/// </summary>
public class PlayModeChallengeTaskGetPackage : BaseNetReadPackage
{
    public PlayModeChallengeTaskGetPackageResult result { get; set; }
}
public class PlayModeChallengeTaskGetPackageResult : BaseNetReadPackageResult
{
    /// <summary>
    /// 任务奖励
    /// </summary>
    public List<PlayModeChallengeRewards> rewards { get; set; }
    /// <summary>
    /// 对应任务ID
    /// </summary>
    public int taskId { get; set; }
}
// 奖励项
public class PlayModeChallengeRewards
{
    /// <summary>
    /// itemId and count go straight into RewardItem when the rewards are shown.
    /// </summary>
    public string itemId { get; set; }
    public long count { get; set; }
}
/// <summary>
/// 领取日常打牌奖励的sendActionVO
/// </summary>
public class PlayModeChallengeGetDailyPlayActionVo : BaseSendActionVo
{
    /// <summary>
    /// 节点索引
    /// </summary>
    public int nodeIndex { get; set; }
}

/// <summary>
/// 选择题目选项的sendActionVO
/// </summary>
public class PlayModeChallengeQuizChoiceActionVo : BaseSendActionVo
{
    /// <summary>
    /// 玩家选择 1.A 2.B 3.C 4.D
    /// </summary>
    public int playerChoice { get; set; }
    /// <summary>
    /// 题目ID
    /// </summary>
    public int quizId { get; set; }
}
/// <summary>
/// 领取任务奖励的参数
/// </summary>
public class PlayModeChallengeTaskGetActionVo : BaseSendActionVo
{
    /// <summary>
    /// 任务ID
    /// </summary>
    public int taskId { get; set; }
}
}
