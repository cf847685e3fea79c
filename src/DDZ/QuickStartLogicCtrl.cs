/*
 * Keeps the lobby's current quick-start target and sends quick-start requests for it. The
 * singleton registers a "dizhu" message handler the first time it is read. Replies to
 * "query_quick_start" are broadcast as a UI event, and when QuickStart set isJump the reply is
 * also acted on: the client joins the guide room or shows its tip. CalculateQuickStartRoom and
 * CalculateQuickStartRoomAndShowForRoomView pick a room from the last-played room or from the
 * selected session's rooms by the user's chips. UpdateQuickStartData stores that choice and raises
 * LOBBY_QUICK_START_UPDATE, and QuickStartBtnFunction later sends the stored room, mix id and play
 * mode to the table server.
 */
using System;
using UnityEngine;
using DDZ.UI;
using DDZ.Table;
using EvmeTia;
using Object = UnityEngine.Object;
namespace DDZ
{
	public class QuickStartLogicCtrl
	{
		
		/// <summary>
		/// Creates the singleton lazily and registers the static "dizhu" handler only at that
		/// moment, so replies are handled only after Instance has been read at least once.
		/// </summary>
		public static QuickStartLogicCtrl Instance
		{
			get
			{
				if (QuickStartLogicCtrl._instance == null)
				{
					QuickStartLogicCtrl._instance = new QuickStartLogicCtrl();
					QMsgService.Instance.RegisterMsg("dizhu", new QMsgService.MsgHandler(QuickStartLogicCtrl.OnMsgHandler));
				}
				return QuickStartLogicCtrl._instance;
			}
		}
		
		
		/// <summary>
		/// Within this class these target properties are written only by UpdateQuickStartData and
		/// read by QuickStartBtnFunction and GetCurrentModeGA.
		/// </summary>
		public int quickStartRoomId { get; protected set; }
		
		public string quickStartMixId { get; protected set; }
		
		public string quickStartPlayMode { get; protected set; }
		
		public string quickStartShowStr { get; protected set; }
		
		public string quickStartSessionStr { get; protected set; }
		
		/// <summary>
		/// Set true by the room-view calculation when no room in the session fits the user's chips
		/// and the first room is used as a fallback.
		/// </summary>
		public bool goToFakeTable { get; set; }
		
		public bool isQuickStartEnter { get; set; }
		
		/// <summary>
		/// Static because the Instance getter registers it; only the query_quick_start action is
		/// forwarded, and other "dizhu" actions and a null action are ignored here.
		/// </summary>
		private static void OnMsgHandler(TMsgBody msgBody)
		{
			string actionName = msgBody.ActionName;
			if (actionName == null || !(actionName == "query_quick_start"))
			{
				return;
			}
			QuickStartLogicCtrl.Instance.OnQuickStartHandler(msgBody);
		}
		
		public void QuickStartBtnFunction(string quickStartType = "")
		{
			Debug.Log("<color=yellow>Debug--------------------------QuickStartBtnFunction</color>");
			// Quick start is refused while hall info is missing, while defendingAnchorInfo has a
			// location other than -1, or while either defending-anchor window is opening.
			bool quickStartBlocked = LobbyMgr.Instance._hallInfo == null || (LobbyMgr.Instance.defendingAnchorInfo != null && LobbyMgr.Instance.defendingAnchorInfo.location != -1) || DDZUIMgr.Instance.IsWindowOpening<UIDefendingAnchorMainView>() || DDZUIMgr.Instance.IsWindowOpening<UIDefendingAnchorSelectView>();
			if (!quickStartBlocked)
			{
				LobbyMgr.Instance.isQuickStart = true;
				TableMsgSender.Instance.SendMsg_QuickStart(this.quickStartRoomId, this.quickStartMixId, this.quickStartPlayMode, false, 0, quickStartType, "");
			}
		}
		
		/// <summary>
		/// Builds "playMode_suffix". The suffix is the mix id when one is set, otherwise the room
		/// id, and a room id above 9999 is cut to its ten-thousands part by integer division:
		/// "bomb" with room 30102 gives "bomb_3", room 502 gives "bomb_502", and mix id "m1" gives
		/// "bomb_m1".
		/// </summary>
		public string GetCurrentModeGA()
		{
			string gaMode = this.quickStartPlayMode;
			if (string.IsNullOrEmpty(this.quickStartMixId))
			{
				if (this.quickStartRoomId > 9999)
				{
					gaMode = string.Format("{0}_{1}", gaMode, this.quickStartRoomId / 10000);
				}
				else
				{
					gaMode = string.Format("{0}_{1}", gaMode, this.quickStartRoomId);
				}
			}
			else
			{
				gaMode = string.Format("{0}_{1}", gaMode, this.quickStartMixId);
			}
			return gaMode;
		}
		
		/// <summary>
		/// Sets isJump on the singleton so the reply handler joins or tips on the guide room
		/// instead of only broadcasting it.
		/// </summary>
		public void QuickStart(string playmode, string leveltype, bool Jump = false)
		{
			QuickStartLogicCtrl.Instance.isJump = Jump;
			BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage<QuickStartQueryVo>("dizhu", "query_quick_start");
			QuickStartQueryVo quickStartQueryVo = baseSendPackage.@params as QuickStartQueryVo;
			quickStartQueryVo.playMode = playmode;
			quickStartQueryVo.levelType = leveltype;
			QMsgService.Instance.SendMsg(baseSendPackage);
		}
		
		/// <summary>
		/// The reply is broadcast every time; isJump is cleared after one reply is acted on, so
		/// later replies are only broadcast.
		/// </summary>
		private void OnQuickStartHandler(TMsgBody msgBody)
		{
			QuickStartQueryPackage quickStartQueryPackage = msgBody.registerObj as QuickStartQueryPackage;
			QuickStartQueryResp result = quickStartQueryPackage.result;
			EventCenter.Instance.SendEvent(UIEventType.UI_QUICK_START_QUERY, result.guideRoom);
			if (this.isJump)
			{
				this.QuickStartHandle(result.guideRoom);
				this.isJump = false;
			}
		}
		
		private void QuickStartHandle(object queryResult)
		{
			GuideRoom guideRoom = queryResult as GuideRoom;
			// A room id of 0 means no room was offered, so the guide room's tip is shown instead
			// of joining.
			if (guideRoom.roomId != 0)
			{
				DDZUIMgr.Instance.CloseWindow<UITaskView>(true, null);
				TableMsgSender.Instance.SendMsg_QuickStart(guideRoom.roomId, guideRoom.mixId, false, false);
			}
			else
			{
				GameCommon.ShowTips(guideRoom.tip);
			}
		}
		
		/// <summary>
		/// Makes sure lastQuickStartData exists, with room id 0 and a null mix id when new, and
		/// derives the play mode from its room id. It initialises the selected session for that
		/// mode before RoomMgr.selectedSession is read at the end. Ranked and match modes keep the
		/// last room directly with fixed display strings, and every other mode falls through to
		/// session-based selection.
		/// </summary>
		public void CalculateQuickStartRoom()
		{
			if (this.lastQuickStartData == null)
			{
				this.lastQuickStartData = new LastQuickStartDataVo();
			}
			string playModeFromRoomId = GlobalFunc.Instance.GetPlayModeFromRoomId(this.lastQuickStartData.roomId);
			RoomMgr.Instance.IniteSelectedSessionByPlayMode(playModeFromRoomId);
			RoomInfo curRoomInfo = RoomMgr.Instance.GetCurRoomInfo(this.lastQuickStartData.roomId, this.lastQuickStartData.mixId);
			if (playModeFromRoomId != null)
			{
				// These modes skip the chip-range check; passing the room's notSupportQuickstart
				// lets UpdateQuickStartData drop the update when that flag is 1.
				if (playModeFromRoomId == "segment")
				{
					this.UpdateQuickStartData(false, this.lastQuickStartData.roomId, this.lastQuickStartData.mixId, playModeFromRoomId, "排位赛", "排位赛", curRoomInfo.notSupportQuickstart);
					return;
				}
				if (playModeFromRoomId == "match")
				{
					this.UpdateQuickStartData(false, this.lastQuickStartData.roomId, this.lastQuickStartData.mixId, playModeFromRoomId, "大奖赛", "大奖赛", curRoomInfo.notSupportQuickstart);
					return;
				}
				if (playModeFromRoomId == "match_timing")
				{
					this.UpdateQuickStartData(false, this.lastQuickStartData.roomId, this.lastQuickStartData.mixId, playModeFromRoomId, "大奖赛", "大奖赛", curRoomInfo.notSupportQuickstart);
					return;
				}
			}
			this.CalculateQuickStartRoomAndShowForRoomView(RoomMgr.Instance.selectedSession);
		}
		
		/// <summary>
		/// A null session falls back to the "bomb" session, and when none is found the target is
		/// left unchanged. The method prefers the last room if it belongs to the same play mode and
		/// fits the chips. Next it takes the suitable room found by SelectSuitableRoomFormSessions.
		/// Failing both, it uses the session's first room marked as a fake table.
		/// </summary>
		public void CalculateQuickStartRoomAndShowForRoomView(Sessions selectSession)
		{
			if (selectSession == null)
			{
				HallInfo.Instance.sessionsDictionary.TryGetValue("bomb", out selectSession);
			}
			if (selectSession == null)
			{
				return;
			}
			if (this.lastQuickStartData != null)
			{
				string playModeFromRoomId = GlobalFunc.Instance.GetPlayModeFromRoomId(this.lastQuickStartData.roomId);
				GameCommon.ColorDebug("qatester say lastQuickStartData != null playMode：" + playModeFromRoomId + "  selectSession.playMode:" + selectSession.playMode, null);
				if (playModeFromRoomId == selectSession.playMode)
				{
					RoomInfo curRoomInfo = RoomMgr.Instance.GetCurRoomInfo(this.lastQuickStartData.roomId, this.lastQuickStartData.mixId);
					GameCommon.ColorDebug("qatester say lastRoomInfo == null:" + (curRoomInfo == null).ToString(), null);
					if (curRoomInfo != null)
					{
						// Chip checks use the sum of chip and tableChip.
						long chipsTotal = UserData.Instance.chip + UserData.Instance.tableChip;
						GameCommon.ColorDebug(string.Concat(new string[]
						{
							"qatester say minCoin:",
							curRoomInfo.minCoin.ToString(),
							"  maxCoin:",
							curRoomInfo.maxCoin.ToString(),
							"  notSupportQuickstart:",
							curRoomInfo.notSupportQuickstart.ToString()
						}), null);
						// With keepHighLevel only the upper bound is checked, so a user below
						// minCoin can stay in the last room. Example: minCoin 1000, maxCoin 50000
						// and 800 chips keeps the room here, but falls through to selection
						// otherwise. A maxCoin of -1 means no upper limit.
						if (RoomMgr.Instance.keepHighLevel)
						{
							GameCommon.ColorDebug("qatester say keepHighLevel:" + RoomMgr.Instance.keepHighLevel.ToString() + "  userChip:" + chipsTotal.ToString(), null);
							if ((curRoomInfo.maxCoin == -1L || chipsTotal <= curRoomInfo.maxCoin) && curRoomInfo.notSupportQuickstart == 0)
							{
								this.UpdateQuickStartData(false, curRoomInfo.id, curRoomInfo.mixId, selectSession.playMode, curRoomInfo.name, selectSession.session, 0);
								return;
							}
						}
						else if (chipsTotal >= curRoomInfo.minCoin && (curRoomInfo.maxCoin == -1L || chipsTotal <= curRoomInfo.maxCoin) && curRoomInfo.notSupportQuickstart == 0)
						{
							this.UpdateQuickStartData(false, curRoomInfo.id, curRoomInfo.mixId, selectSession.playMode, curRoomInfo.name, selectSession.session, 0);
							return;
						}
					}
				}
			}
			RoomInfo roomInfo = this.SelectSuitableRoomFormSessions(selectSession);
			if (roomInfo != null)
			{
				this.UpdateQuickStartData(false, roomInfo.id, roomInfo.mixId, selectSession.playMode, roomInfo.name, selectSession.session, roomInfo.notSupportQuickstart);
				return;
			}
			// Fallback when no room fits the chips: the first room with fakeTable true.
			roomInfo = selectSession.rooms[0];
			GameCommon.ColorDebug("qatester say lastQuickStartData == null" + (this.lastQuickStartData == null).ToString(), null);
			GameCommon.ColorDebug("qatester say gotoFakeTable = true", null);
			this.UpdateQuickStartData(true, roomInfo.id, roomInfo.mixId, selectSession.playMode, roomInfo.name, selectSession.session, roomInfo.notSupportQuickstart);
		}
		
		/// <summary>
		/// A notSupportQuickstart value of 1 leaves the previous target untouched and raises no
		/// event. Otherwise every target property is overwritten before LOBBY_QUICK_START_UPDATE is
		/// sent, so listeners read the new values.
		/// </summary>
		private void UpdateQuickStartData(bool fakeTable, int roomId, string mixId, string playMode, string str, string sessinName = "", int notSupportQuickstart = 0)
		{
			if (notSupportQuickstart == 1)
			{
				return;
			}
			this.goToFakeTable = fakeTable;
			this.quickStartRoomId = roomId;
			this.quickStartMixId = mixId;
			this.quickStartPlayMode = playMode;
			this.quickStartShowStr = str;
			this.quickStartSessionStr = sessinName;
			EventCenter.Instance.SendEvent(UIEventType.LOBBY_QUICK_START_UPDATE, null);
		}
		
		/// <summary>
		/// Scans the rooms from last to first and returns the first room whose chip range holds the
		/// user's total, with a maxCoin of -1 meaning no cap. With ranges [0..5000] and [3000..-1]
		/// and 4000 chips, the second room wins although both fit. notSupportQuickstart is not
		/// checked here. It returns null for a null session, for null rooms, or when no room fits.
		/// </summary>
		public RoomInfo SelectSuitableRoomFormSessions(Sessions sessionInfo)
		{
			if (sessionInfo != null && sessionInfo.rooms != null)
			{
				long chipsTotal = UserData.Instance.chip + UserData.Instance.tableChip;
				for (int i = sessionInfo.rooms.Count - 1; i >= 0; i--)
				{
					RoomInfo roomInfo = sessionInfo.rooms[i];
					GameCommon.ColorDebug(string.Concat(new string[]
					{
						"SelectSuitableRoomFormSessions --->minCoin=",
						roomInfo.minCoin.ToString(),
						", maxCoin=",
						roomInfo.maxCoin.ToString(),
						", room.showInfo.notSupportQuickstart:",
						roomInfo.notSupportQuickstart.ToString(),
						", room.name:",
						roomInfo.name
					}), null);
					if (chipsTotal >= roomInfo.minCoin && (roomInfo.maxCoin == -1L || chipsTotal <= roomInfo.maxCoin))
					{
						return roomInfo;
					}
				}
			}
			return null;
		}
		
		public void SendReqDizhuQuickStartPre()
		{
			BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage<HallInfoActionVo>("dizhu", "quick_start_pre");
			QMsgService.Instance.SendMsg(baseSendPackage);
		}
		
		/// <summary>
		/// A null info is accepted; CalculateQuickStartRoom then replaces it with an empty record.
		/// </summary>
		public void UpdateLastQuickStartData(LastQuickStartDataVo info)
		{
			this.lastQuickStartData = info;
			if (this.lastQuickStartData == null)
			{
				GameCommon.ColorDebug("qatester say lastQuickStartData = null 2", null);
			}
			this.CalculateQuickStartRoom();
		}
		
		/// <summary>
		/// Writes into the existing record, so lastQuickStartData must already be set by the other
		/// overload or by CalculateQuickStartRoom.
		/// </summary>
		public void UpdateLastQuickStartData(int roomId, string mixId = "")
		{
			this.lastQuickStartData.roomId = roomId;
			this.lastQuickStartData.mixId = mixId;
			this.CalculateQuickStartRoom();
		}
		
		/// <summary>
		/// Parses maxChip from its string form, where -1 means no cap. When the user's chips exceed
		/// the cap, it pops the guide room if one is present or the error tip otherwise, and
		/// returns true. Example: maxChip 50000 with 60000 chips returns true, and 40000 chips
		/// returns false.
		/// </summary>
		public bool CheckAndToPopRecommend(GetRoomBaseConfVo getRoomBaseConf)
		{
			if (getRoomBaseConf.maxChip != null)
			{
				long maxChip = long.Parse(getRoomBaseConf.maxChip.ToString());
				long chipsTotal = UserData.Instance.chip + UserData.Instance.tableChip;
				if (maxChip != -1L && chipsTotal > maxChip)
				{
					if (getRoomBaseConf.guideRoom != null)
					{
						MonoSingleton<QuickStartResPopupMgr>.Instance.GuideRoom(getRoomBaseConf.guideRoom);
					}
					else
					{
						GameCommon.ShowTips(getRoomBaseConf.errorInfo);
					}
					return true;
				}
			}
			return false;
		}
		
		private static QuickStartLogicCtrl _instance;
		
		/// <summary>
		/// Set by QuickStart and cleared by OnQuickStartHandler after it acts on one reply.
		/// </summary>
		public bool isJump;
		
		/// <summary>
		/// Last played room; replaced by an empty record in CalculateQuickStartRoom when null.
		/// </summary>
		private LastQuickStartDataVo lastQuickStartData;
	}
}
