/*
 * Holds the last successful achievement data from the server and answers task lookups into it.
 * Init registers OnMsgHandler on the "dizhu" channel, and SendReqAchievementInfo asks for
 * "achieve_info". A reply is stored only when its code is 0 and is then pushed to uiAchievement if
 * one is attached; otherwise the previous data stays. GetTaskConfig returns null until a
 * successful reply has arrived.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ.UI
{
	public class AchievementMgr : Singleton<AchievementMgr>
	{
		public UITaskAchievement uiAchievement;

		public bool isFirstReq = false;
		public bool isAnimPlaying = false;

		public string BubbleDes = "成就大礼待领";

		public AchievementInfo achievementCfg;

		protected override void Init()
		{
			QMsgService.Instance.RegisterMsg("dizhu", OnMsgHandler);
		}

		/// <summary>
		/// Searches only the first super task whose id matches, then returns the first task in it
		/// with a matching id. It returns null when either id is not found.
		/// </summary>
		public AchievementTask GetTaskConfig(int _taskId, int _superTaskId)
		{
			if (achievementCfg == null)
			{
				return null;
			}
			AchievementTask task = null;
			List<AchievementSuperTask> taskLists = achievementCfg.achieveTaskInfo;
			if (taskLists == null)
			{
				return null;
			}
			for (int i = 0; i < taskLists.Count; i++)
			{
				if (taskLists[i].supertaskId == _superTaskId)
				{
					for (int j = 0; j < taskLists[i].taskInfoList.Count; j++)
					{
						if (taskLists[i].taskInfoList[j].taskId == _taskId)
						{
							task = taskLists[i].taskInfoList[j];
							break;
						}
					}
					break;
				}
			}
			return task;
		}

		private void OnMsgHandler(TMsgBody msgBody)
		{
			if (msgBody.ActionName == "achieve_info")
				OnMsgAchievementInfoHandler(msgBody);
		}

		public void SendReqAchievementInfo(bool isForceReq = false)
		{
			QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage<DizhuAchievementVo>("dizhu", "achieve_info"));
		}

		private void OnMsgAchievementInfoHandler(TMsgBody msgBody)
		{
			AchievementInfo info = (msgBody.registerObj as AchievementInfoPackage).result;
			if (info.code == 0)
			{
				achievementCfg = info;
				if (uiAchievement != null)
					uiAchievement.UpdateAchievementInfo(info);
			}
		}

		private void OnMsgTableGetAchieveHandler(TMsgBody msgBody)
		{
		}
	}
}
