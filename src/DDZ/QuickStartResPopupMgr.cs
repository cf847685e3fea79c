/*
 * Turns queued quick-start results into follow-up popups. Each QuickStartResPops call dequeues one
 * entry and opens one popup chosen by priority: a guide room, then a zhuanyun offer, then a revive
 * bundle. GuideRoom handles "normal" guides with a two-button tip whose confirm action joins the
 * suggested room, and handles "other" guides by returning to an active table or offering to go to
 * buyu. The cancel paths and the "other" tip's second action call CloseGuide, which sends a
 * return-to-table or close event based on which table window is active and that mode's innerTable
 * value.
 */
using System;
using System.Collections.Generic;
using DDZ.UI;
using DDZ.Table;
using EvmeTia;
namespace DDZ
{
	
	public class QuickStartResPopupMgr : MonoSingleton<QuickStartResPopupMgr>
	{
		
		/// <summary>
		/// An empty queue does nothing. Only the first non-null of guideRoom, newZhuanyun and
		/// reviveBundle is acted on, and the entry is already removed whichever field is used.
		/// </summary>
		public void QuickStartResPops()
		{
			if (this.quickResShowList.Count > 0)
			{
				UIQuickStartResPopupsData uiquickStartResPopupsData = this.quickResShowList.Dequeue();
				if (uiquickStartResPopupsData.guideRoom != null)
				{
					this.GuideRoom(uiquickStartResPopupsData.guideRoom);
					return;
				}
				if (uiquickStartResPopupsData.newZhuanyun != null)
				{
					string productId = uiquickStartResPopupsData.newZhuanyun.productId;
					string price = uiquickStartResPopupsData.newZhuanyun.price;
					string displayName = uiquickStartResPopupsData.newZhuanyun.displayName;
					long chipAmount = uiquickStartResPopupsData.newZhuanyun.chipAmount;
					string demotionRoomName = uiquickStartResPopupsData.newZhuanyun.demotionRoomName;
					// Stores the offer in ZhuanyunMgr before UIZhuanyunView opens; the remaining
					// arguments are fixed values.
					ZhuanyunMgr.Instance.UpdateZhuanyunMgrData(chipAmount, productId, price, displayName, "empty", demotionRoomName, 0, 0L, 0L);
					DDZUIMgr.Instance.OpenWindow<UIZhuanyunView>(null, null);
					return;
				}
				if (uiquickStartResPopupsData.reviveBundle != null)
				{
					// On the XL table the bundle goes into XLManager's bankruptInfo, created if
					// missing, and the gift window opens after UI_JINBIBUZU_CLOSE is sent.
					if (DDZUIMgr.Instance.GetWindowActive<UITableXL>())
					{
						if (XLManager.Instance.bankruptInfo == null)
						{
							XLManager.Instance.bankruptInfo = new XLBankruptInfo();
						}
						XLManager.Instance.bankruptInfo.reviveBundle = uiquickStartResPopupsData.reviveBundle;
						EventCenter.Instance.SendEvent(UIEventType.UI_JINBIBUZU_CLOSE, null);
						DDZUIMgr.Instance.OpenWindow<UIXLResurgenceGiftView>(null, null);
						return;
					}
					if (GameFinishGiftMgr.Instance._gameWinData == null)
					{
						GameFinishGiftMgr.Instance._gameWinData = new TableCallGameWin();
					}
					GameFinishGiftMgr.Instance._gameWinData.reviveBundle = uiquickStartResPopupsData.reviveBundle;
					// The window type starts at 0. Two products give type 1 (the B view) and one
					// product gives type 2 (the C view). A null list or any other count keeps type
					// 0, which opens the plain view.
					GameFinishGiftMgr.Instance._resurgenceWindowType = 0;
					if (uiquickStartResPopupsData.reviveBundle.newProducts != null)
					{
						if (uiquickStartResPopupsData.reviveBundle.newProducts.Count == 2)
						{
							GameFinishGiftMgr.Instance._resurgenceWindowType = 1;
						}
						else if (uiquickStartResPopupsData.reviveBundle.newProducts.Count == 1)
						{
							GameFinishGiftMgr.Instance._resurgenceWindowType = 2;
						}
					}
					if (GameFinishGiftMgr.Instance._resurgenceWindowType == 0)
					{
						DDZUIMgr.Instance.OpenWindow<UIResurgenceGiftView>(null, null);
						return;
					}
					if (GameFinishGiftMgr.Instance._resurgenceWindowType == 1)
					{
						DDZUIMgr.Instance.OpenWindow<UIResurgenceGiftBView>(null, null);
						return;
					}
					// With type 2 during a replay no window opens, and the dequeued entry is not
					// put back.
					if (GameFinishGiftMgr.Instance._resurgenceWindowType == 2 && !ReplayManager.Instance.isReplay)
					{
						DDZUIMgr.Instance.OpenWindow<UIResurgenceGiftCView>(null, null);
						return;
					}
				}
			}
		}
		
		/// <summary>
		/// A null guide and types other than "normal" and "other" are ignored.
		/// </summary>
		public void GuideRoom(GuideRoom guideRoom)
		{
			if (guideRoom == null)
			{
				return;
			}
			if (guideRoom.type == "normal")
			{
				if (TableManager.Instance.IsInTableGame())
				{
					// Flags a table-to-table move when the guide appears during a table game.
					SniperAnchorMgr.Instance.isTableToTable = true;
				}
				if (this.ShowGuideTip())
				{
					// The first and third callbacks record a "cancel" analytics event and call
					// CloseGuide; the second joins the guide room and records "jump".
					UINoticeTip.Instance.ShowTwoButtonTip("提示", guideRoom.tip, "取消", guideRoom.roomName, delegate
					{
						string[] param = new string[]
						{
							"card1",
							"cancel",
							"card2",
							GloryRoadMgr.Instance.GetCurGrade().ToString(),
							"card3",
							RedPointMgr.Instance.PrivilegeLevel.ToString(),
							"card4",
							UserData.Instance.chip.ToString(),
							"card5",
							guideRoom.roomId.ToString()
						};
						// Reasons 0, 1 and 2 map to three analytics event names; any other reason
						// sends no event.
						if (guideRoom.reason == 0)
						{
							GAManager.Instance.track(GAManager.EventType.game, "roomleveldown", param);
						}
						else if (guideRoom.reason == 1)
						{
							GAManager.Instance.track(GAManager.EventType.game, "roomlevelup_forced", param);
						}
						else if (guideRoom.reason == 2)
						{
							GAManager.Instance.track(GAManager.EventType.game, "roomlevelup", param);
						}
						this.CloseGuide();
					}, delegate
					{
						// In team mode the player leaves the current team before the join request
						// is sent.
						if (DDZGuanEggManager.Instance.IsTeamMode())
						{
							GuanEggTeamupMgr.Instance.SendGuanEggTeamLeaveVo(RoomMgr.Instance.curQueryRoomId, GuanEggTeamupMgr.Instance.currTeamInfo.teamId);
						}
						// Duobao rooms first check and download their resource tag, and the
						// quick-start request is sent only in the download callback after any
						// load-tips window is closed.
						if (RoomMgr.Instance.isDuoBaoPlayMode(guideRoom.roomId))
						{
							ResourceMgr.Instance.CheckAndDownloadResByTagFrontWithWindow("DDZThemeXYQXPTag", "资源下载", delegate(string e)
							{
								if (DDZUIMgr.Instance.GetWindowActive<DDZUILoadTipsView>())
								{
									DDZUIMgr.Instance.CloseWindow<DDZUILoadTipsView>(true, null);
								}
								LobbyMgr.Instance.isQuickStart = true;
								TableMsgSender.Instance.SendMsg_QuickStart(guideRoom.roomId, guideRoom.mixId, false, false);
							});
						}
						else
						{
							if (PaodekuaiManager.Instance.isPDKRoom(guideRoom.roomId))
							{
								// For a paodekuai room the current room info is set before the
								// request is sent.
								RoomMgr.Instance.SetCurRoomInfo(guideRoom.roomId, guideRoom.mixId);
							}
							LobbyMgr.Instance.isQuickStart = true;
							TableMsgSender.Instance.SendMsg_QuickStart(guideRoom.roomId, guideRoom.mixId, false, false);
						}
						// This analytics event is sent right after the request is issued, or after
						// the download starts for duobao rooms.
						string[] param = new string[]
						{
							"card1",
							"jump",
							"card2",
							GloryRoadMgr.Instance.GetCurGrade().ToString(),
							"card3",
							RedPointMgr.Instance.PrivilegeLevel.ToString(),
							"card4",
							UserData.Instance.chip.ToString(),
							"card5",
							guideRoom.roomId.ToString()
						};
						if (guideRoom.reason == 0)
						{
							GAManager.Instance.track(GAManager.EventType.game, "roomleveldown", param);
							return;
						}
						if (guideRoom.reason == 1)
						{
							GAManager.Instance.track(GAManager.EventType.game, "roomlevelup_forced", param);
							return;
						}
						if (guideRoom.reason == 2)
						{
							GAManager.Instance.track(GAManager.EventType.game, "roomlevelup", param);
						}
					}, delegate
					{
						string[] param = new string[]
						{
							"card1",
							"cancel",
							"card2",
							GloryRoadMgr.Instance.GetCurGrade().ToString(),
							"card3",
							RedPointMgr.Instance.PrivilegeLevel.ToString(),
							"card4",
							UserData.Instance.chip.ToString(),
							"card5",
							guideRoom.roomId.ToString()
						};
						if (guideRoom.reason == 0)
						{
							GAManager.Instance.track(GAManager.EventType.game, "roomleveldown", param);
						}
						else if (guideRoom.reason == 1)
						{
							GAManager.Instance.track(GAManager.EventType.game, "roomlevelup_forced", param);
						}
						else if (guideRoom.reason == 2)
						{
							GAManager.Instance.track(GAManager.EventType.game, "roomlevelup", param);
						}
						this.CloseGuide();
					}, true);
				}
			}
			else if (guideRoom.type == "other")
			{
				// Without the buyu icon, the table windows are checked in a fixed order. The first
				// active one whose manager has innerTable equal to 1 gets its return-to-table
				// event, and the XL table shows the tip and closes. When none of these match,
				// nothing happens.
				if (!LobbyMgr.Instance.showBuyuIcon)
				{
					if (DDZUIMgr.Instance.GetWindowActive<UITableJD>() && JingdianManager.Instance.innerTable == 1)
					{
						EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE, null);
						return;
					}
					if (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>() && WuWangZhaManager.Instance.innerTable == 1)
					{
						EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE, null);
						return;
					}
					if (DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>() && MatchTableManager.Instance.innerTable == 1)
					{
						EventCenter.Instance.SendEvent(UIEventType.UI_MATCH_JIESUAN_RETURN_TABLE, null);
						return;
					}
					if (DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>() && TiandilaiziManager.Instance.innerTable == 1)
					{
						EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_TDLZ_JIESUAN_RETURN_TABLE, null);
						return;
					}
					if (DDZUIMgr.Instance.GetWindowActive<UITableErdou>() && ErDouManager.Instance.innerTable == 1)
					{
						EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_ERDOU_JIESUAN_RETURN_TABLE, null);
						return;
					}
					if (DDZUIMgr.Instance.GetWindowActive<UITableNormal4>() && Normal4Manager.Instance.innerTable == 1)
					{
						EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_NORMAL4_JIESUAN_RETURN_TABLE, null);
						return;
					}
					if (DDZUIMgr.Instance.GetWindowActive<UITableRun>() && PaodekuaiManager.Instance.innerTable == 1)
					{
						EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_RUN_JIESUAN_RETURN_TABLE, null);
						return;
					}
					if (DDZUIMgr.Instance.GetWindowActive<UITableXL>())
					{
						GameCommon.ShowTips(guideRoom.tip);
						EventCenter.Instance.SendEvent(UIEventType.UI_JINBIBUZU_CLOSE, null);
						return;
					}
				}
				else if (this.ShowGuideTip())
				{
					// With the buyu icon shown, the tip offers a jump to buyu, and its second
					// action runs CloseGuide.
					UINoticeTip.Instance.ShowOneButtonTip("提 示", guideRoom.tip, "前往捕鱼", delegate
					{
						this.GoWhereFunc("buyu");
					}, new Action(this.CloseGuide), false);
				}
			}
		}
		
		/// <summary>
		/// The JD and WuWangZha checks run independently, and the else-if chain starts again at the
		/// double-landlord window, so more than one event can be sent when several table windows
		/// are active. For each active window, innerTable 1 sends that mode's return-to-table event
		/// and any other value sends UI_ShengChang_CLOSE.
		/// </summary>
		private void CloseGuide()
		{
			if (DDZUIMgr.Instance.GetWindowActive<UITableJD>())
			{
				if (JingdianManager.Instance.innerTable == 1)
				{
					EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE, null);
				}
				else
				{
					EventCenter.Instance.SendEvent(UIEventType.UI_ShengChang_CLOSE, null);
				}
			}
			if (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>())
			{
				if (WuWangZhaManager.Instance.innerTable == 1)
				{
					EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE, null);
				}
				else
				{
					EventCenter.Instance.SendEvent(UIEventType.UI_ShengChang_CLOSE, null);
				}
			}
			if (DDZUIMgr.Instance.GetWindowActive<UITableJD_DoubleLandlord>())
			{
				if (DLJingdianManager.Instance.innerTable == 1)
				{
					EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_RETURN_TABLE, null);
				}
				else
				{
					EventCenter.Instance.SendEvent(UIEventType.UI_ShengChang_CLOSE, null);
				}
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>())
			{
				if (MatchTableManager.Instance.innerTable == 1)
				{
					EventCenter.Instance.SendEvent(UIEventType.UI_MATCH_JIESUAN_RETURN_TABLE, null);
				}
				else
				{
					EventCenter.Instance.SendEvent(UIEventType.UI_ShengChang_CLOSE, null);
				}
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>())
			{
				if (TiandilaiziManager.Instance.innerTable == 1)
				{
					EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_TDLZ_JIESUAN_RETURN_TABLE, null);
				}
				else
				{
					EventCenter.Instance.SendEvent(UIEventType.UI_ShengChang_CLOSE, null);
				}
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableErdou>())
			{
				if (ErDouManager.Instance.innerTable == 1)
				{
					EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_ERDOU_JIESUAN_RETURN_TABLE, null);
				}
				else
				{
					EventCenter.Instance.SendEvent(UIEventType.UI_ShengChang_CLOSE, null);
				}
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableNormal4>())
			{
				if (Normal4Manager.Instance.innerTable == 1)
				{
					EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_NORMAL4_JIESUAN_RETURN_TABLE, null);
				}
				else
				{
					EventCenter.Instance.SendEvent(UIEventType.UI_ShengChang_CLOSE, null);
				}
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableRun>())
			{
				if (PaodekuaiManager.Instance.innerTable == 1)
				{
					EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_RUN_JIESUAN_RETURN_TABLE, null);
				}
				else
				{
					EventCenter.Instance.SendEvent(UIEventType.UI_ShengChang_CLOSE, null);
				}
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableXL>())
			{
				EventCenter.Instance.SendEvent(UIEventType.UI_JINBIBUZU_CLOSE, null);
			}
		}
		
		/// <summary>
		/// "rank" opens the lobby on the rank view. "buyu" enters buyu directly only when the icon
		/// is shown and the scene is loaded, and otherwise opens the lobby with the buyu action;
		/// ClickGuideGoBuyu is tracked on both buyu paths. Null and other values do nothing.
		/// </summary>
		private void GoWhereFunc(string go)
		{
			if (go != null)
			{
				if (!(go == "rank"))
				{
					if (!(go == "buyu"))
					{
						return;
					}
				}
				else
				{
					LobbyMgr.Instance.OpenLobbyView(AfterLobbyOpenAction.Rank);
					GAManager.Instance.track("ClickGuideGoRank");
					return;
				}
				if (LobbyMgr.Instance.showBuyuIcon && ScenesMgr.Instance.BuyuLoaded())
				{
					ScenesMgr.Instance.EnterBuyu("guide", false, false);
					GAManager.Instance.track("ClickGuideGoBuyuQuickLogin");
				}
				else
				{
					LobbyMgr.Instance.OpenLobbyView(AfterLobbyOpenAction.Buyu);
				}
				GAManager.Instance.track("ClickGuideGoBuyu");
			}
		}
		
		/// <summary>
		/// Any value other than "rank", null included, gets the same label as "buyu".
		/// </summary>
		private string GetChoiceName(string go)
		{
			if (go != null)
			{
				if (go == "rank")
				{
					return "前往排位赛";
				}
				if (go == "buyu")
				{
					return "前往捕鱼";
				}
			}
			return "前往捕鱼";
		}
		
		private bool ShowGuideTip()
		{
			return true;
		}
		
		/// <summary>
		/// Pending quick-start results; QuickStartResPops removes one entry per call.
		/// </summary>
		public Queue<UIQuickStartResPopupsData> quickResShowList = new Queue<UIQuickStartResPopupsData>();
	}
}
