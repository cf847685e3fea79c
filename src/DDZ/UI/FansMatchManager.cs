/*
 * Keeps the state of a queued fan-match on the client. Requests go out through the SendMsg methods
 * on the "dizhu" and "room" channels. Replies come back by action name to two handlers that Init
 * registers. Each handler stores the latest result of its kind in a public field, then opens or
 * closes windows or raises an EventCenter event so that open views re-read those fields from this
 * singleton. readyState, playState and tableState carry mode information between calls: the ready
 * window reads readyState, and the end handler reads playState and tableState to decide how to
 * finish.
 */
using System.Collections.Generic;
using DDZ.UI;
using QFramework;
using UnityEngine;

namespace DDZ.UI
{
	// 进行排队匹配的饭局赛
	public class FansMatchManager : MonoSingleton<FansMatchManager>
	{
		/// <summary>
		/// Latest server replies, one field per kind. Each handler case overwrites its field before
		/// signalling, so views always read the newest reply rather than a copy passed with the
		/// event.
		/// </summary>
		public FansMatchListResult anchorLsitResult;
		public FansMatchCreateResult createResult;
		public FansMatchRankResult rankResult;
		public FansMatchSignResult signResult;
		public FansMatchStartResult startResult;
		/// <summary>
		/// waitResult and endResult reuse the start result type, so waiting and end replies carry
		/// the same fields, such as roomId, tips and state.
		/// </summary>
		public FansMatchStartResult waitResult;
		public FansMatchStartResult endResult;
		public FansMatchTableShowResult tableShowResult;
		public FansMatchSettingResult matchSettingResult;
		/// <summary>
		/// Maps a playMode key sent by the server to the name shown in the UI; only the two entries
		/// set in the constructor exist.
		/// </summary>
		public Dictionary<string, string> PlayModeNameDic;
		/// <summary>
		/// Set before the ready window opens or refreshes, so the window knows whether to show the
		/// Ready or the Prepare layout.
		/// </summary>
		public FansMatchReadyState readyState;
		public FansMatchPlayState playState;
		/// <summary>
		/// Only read in this class (in the end handler); it must be kept current elsewhere for the
		/// TimeOut branch to be chosen.
		/// </summary>
		public FansMatchTableState tableState;
		
		public FansMatchManager()
		{
			var dic = new Dictionary<string, string>()
			{
				{ "friendly_match_combo_bomb", "连炸斗地主" },
				{ "friendly_match_zhahongyan", "炸红眼" },
			};
			PlayModeNameDic = dic;
		}

		/// <summary>
		/// Message handlers are attached here, so replies are only processed once the singleton has
		/// initialised.
		/// </summary>
		protected override void Init()
		{
			RegisterEvent();
			RegisterMsg();
		}

		/// <summary>
		/// Must be called to detach the handlers, otherwise they keep receiving "dizhu" and "room"
		/// messages.
		/// </summary>
		public void Destroy()
		{
			UnRegisterMsg();
			UnRegisterEvent();
		}

		private void RegisterMsg()
		{
			// "dizhu" carries list, create, settings and name-check replies; "room" carries
			// sign-in, update, start, wait, end, ranking and table-show replies.
			QMsgService.Instance.RegisterMsg("dizhu", FansMatchMsgRspHandler);
			QMsgService.Instance.RegisterMsg("room", FansMatchMsgRspHandler_Room);
		}

		private void UnRegisterMsg()
		{
			QMsgService.Instance.UnregisterMsg("dizhu", FansMatchMsgRspHandler);
			QMsgService.Instance.UnregisterMsg("room", FansMatchMsgRspHandler_Room);
		}

		public void RegisterEvent()
		{
		}

		public void UnRegisterEvent()
		{
		}

		private void FansMatchMsgRspHandler(TMsgBody netpackage)
		{
			// Packages with no deserialised object are ignored. Each case's `is` pattern also
			// skips an action whose object has an unexpected type.
			if (netpackage.registerObj == null)
			{
				return;
			}

			string actionName = netpackage.ActionName;
			switch (actionName)
			{
				case "friendly_match_list" when netpackage.registerObj is FansMatchListPackage package:
					anchorLsitResult = package.result;
					if (anchorLsitResult != null)
					{
						EventCenter.Instance.SendEvent(EEvent.FansMatchAnchorLsitEvent);
					}

					break;
				case "friendly_match_create" when netpackage.registerObj is FansMatchCreatePackage createPackage:
					createResult = createPackage.result;
					if (createResult != null)
					{
						// On success, if the creator is already signed in, matchInfo is copied
						// into signResult (created if null) so the ready flow has the match; the
						// list is then re-requested to show the new match.
						if (createResult.errCode == 0)
						{
							if (createResult.matchInfo.hasSignin)
							{
								if (signResult == null)
								{
									signResult = new FansMatchSignResult();
								}

								signResult.matchInfo = createResult.matchInfo;
							}

							EventCenter.Instance.SendEvent(EEvent.FansMatchCreateEvent);
							SendMsgAnchorListInfo();
						}
						else
						{
							// A non-zero errCode only shows the server message; no event is raised
							// and the list is not refreshed.
							GameCommon.ShowTips(createResult.errMsg);
						}
					}

					break;

				case "friendly_match_settings" when netpackage.registerObj is FansMatchSettingPackage settingPackage:
					matchSettingResult = settingPackage.result;
					if (matchSettingResult != null)
					{
						DDZUIMgr.Instance.OpenWindow<FansMatchSetting>();
					}

					break;
				// The name check reuses the create package type. Only a failure is reported; a
				// passing check raises no event.
				case "friendly_match_name_check" when netpackage.registerObj is FansMatchCreatePackage checkPackage:
					var checkResult = checkPackage.result;
					if (checkResult is { errCode: not 0 })
					{
						GameCommon.ShowTips(checkResult.errMsg);
						EventCenter.Instance.SendEvent(EEvent.FansMatchCreateCheckEvent);
					}

					break;
			}
		}

		private void FansMatchMsgRspHandler_Room(TMsgBody netpackage)
		{
			if (netpackage.registerObj == null)
			{
				return;
			}

			string actionName = netpackage.ActionName;
			switch (actionName)
			{
				// Sign-in success either opens the ready window in Ready mode (and closes the sign
				// window) or, if it is already open, updates readyState and raises an event so it
				// refreshes in place. On failure the ready window is closed.
				case "friendly_match_signin" when netpackage.registerObj is FansMatchSignPackage package:
					signResult = package.result;
					if (signResult != null)
					{
						if (signResult.errCode == 0)
						{
							if (!DDZUIMgr.Instance.GetWindowActive<FansMatchReady>())
							{
								OpenReadyView(FansMatchReadyState.Ready);
								DDZUIMgr.Instance.CloseWindow<FansMatchSign>();
							}
							else
							{
								readyState = FansMatchReadyState.Ready;
								EventCenter.Instance.SendEvent(EEvent.FansMatchSignEvent);
							}
						}
						else
						{
							GameCommon.ShowTips(signResult.errMsg);
							DDZUIMgr.Instance.CloseWindow<FansMatchReady>();
						}
					}

					break;
				// Periodic status refresh. States 4 and 5 close the ready window, and the break
				// leaves the switch. States 1 and 2 open or refresh it like a sign-in. Any other
				// state changes nothing visible.
				case "friendly_match_update" when netpackage.registerObj is FansMatchSignPackage sub_package:
					signResult = sub_package.result;
					if (signResult is { errCode: 0 })
					{
						if (signResult.matchInfo.state == 4 || signResult.matchInfo.state == 5)
						{
							DDZUIMgr.Instance.CloseWindow<FansMatchReady>();
							break;
						}

						if (signResult.matchInfo.state is 1 or 2)
						{
							if (!DDZUIMgr.Instance.GetWindowActive<FansMatchReady>())
							{
								OpenReadyView(FansMatchReadyState.Ready);
							}
							else
							{
								readyState = FansMatchReadyState.Ready;
								EventCenter.Instance.SendEvent(EEvent.FansMatchSignEvent);
							}
						}
					}

					break;
				// Sign-out success closes the ready window, re-requests the list and tells views
				// the sign-up was cancelled.
				case "friendly_match_signout" when netpackage.registerObj is FansMatchSignPackage package:
					signResult = package.result;
					if (signResult != null)
					{
						if (signResult.errCode == 0)
						{
							DDZUIMgr.Instance.CloseWindow<FansMatchReady>();
							SendMsgAnchorListInfo();
							EventCenter.Instance.SendEvent(EEvent.FansMatchSignInfoCancelEvent);
						}
						else
						{
							GameCommon.ShowTips(signResult.errMsg);
						}
					}

					// Runs whether or not sign-out succeeded. When no lobby view exists, the
					// real-name manager decides between its verification view, a forced logout for
					// non-adults, or the HideOnlyGetTex event.
					if (DDZUIMgr.Instance.GetWindowView<UILobbyView>() == null)
					{
						if (Singleton<RealNameVerifiedMgr>.Instance.AutoShow())
						{
							Singleton<RealNameVerifiedMgr>.Instance.ShowRealNameVerifiedView();
						}
						else
						{
							if (!Singleton<RealNameVerifiedMgr>.Instance.isAdult)
							{
								DDZUIMgr.Instance.OpenWindow<UIForceLogoutView>();
							}
							else
							{
								EventCenter.Instance.SendEvent(EEvent.HideOnlyGetTex);
							}
						}
					}

					break;
				// Closes the match list and shows the ready window in Prepare mode, or switches an
				// open one to Prepare through an event.
				case "friendly_match_prepare" when netpackage.registerObj is FansMatchSignPackage package:
					signResult = package.result;
					DDZUIMgr.Instance.CloseWindow<FansMatchList>();
					if (!DDZUIMgr.Instance.GetWindowActive<FansMatchReady>())
					{
						OpenReadyView(FansMatchReadyState.Prepare);
					}
					else
					{
						readyState = FansMatchReadyState.Prepare;
						EventCenter.Instance.SendEvent(EEvent.FansMatchPrepareEvent);
					}


					break;
				case "friendly_match_start" when netpackage.registerObj is FansMatchStartPackage package:
					playState = FansMatchPlayState.Start;
					startResult = package.result;

					// For a bomb-go-go room, type 1 marks the score variant. The other game
					// managers' handlers are detached, the current room is set, and
					// FansMatchJDManager registers its own handlers to take over the table
					// messages.
					if (MonoSingleton<RoomMgr>.Instance.isFriendlyMatch_BombGoGoRoom(startResult.roomId))
					{
						int type = MonoSingleton<RoomMgr>.Instance.GetFriendlyMatch_BombGoGo_Type(startResult.roomId);
						MonoSingleton<FansMatchJDManager>.Instance.isMatch_Score = (type == 1);
						UNRegisterMsg();
						MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(startResult.roomId, startResult.mixId);
						MonoSingleton<FansMatchJDManager>.Instance.RegisterMsg();
					}
					// The ready, wait and result windows close 1.5 seconds after the start, while
					// the start event is raised at once.
					GameCommon.DelayExecute(1.5f, (obj) => {
						DDZUIMgr.Instance.CloseWindow<FansMatchReady>();
						DDZUIMgr.Instance.CloseWindow<FansMatchWait>();
						DDZUIMgr.Instance.CloseWindow<UIJiesuanJD_FansMatch>();
					});
					EventCenter.Instance.SendEvent(EEvent.FansMatchStartEvent);
					break;
				// Opens the wait window the first time; later waiting replies refresh it through
				// an event. The tip is shown in both cases.
				case "friendly_match_waiting" when netpackage.registerObj is FansMatchStartPackage package:
					playState = FansMatchPlayState.Wait;
					waitResult = package.result;
					if (waitResult != null)
					{
						if (!DDZUIMgr.Instance.GetWindowActive<FansMatchWait>())
						{
							DDZUIMgr.Instance.OpenWindow<FansMatchWait>();
						}
						else
						{
							EventCenter.Instance.SendEvent(EEvent.FanWatchWaitEvent);
						}

						GameCommon.ShowTips(waitResult.tips);
					}

					break;
				// The ready and wait windows are closed before the result is checked. State 5 only
				// refreshes the list and returns, leaving playState unchanged.
				case "friendly_match_end" when netpackage.registerObj is FansMatchStartPackage package:
					endResult = package.result;
					DDZUIMgr.Instance.CloseWindow<FansMatchReady>();
					DDZUIMgr.Instance.CloseWindow<FansMatchWait>();
					if (endResult != null)
					{
						GameCommon.ShowTips(endResult.tips);
						if (endResult.state == 5)
						{
							SendMsgAnchorListInfo();
							return;
						}
					}

					// If a table is still being played, the end is recorded as TimeOut instead of
					// being handled now.
					if (tableState == FansMatchTableState.Playing)
					{
						playState = FansMatchPlayState.TimeOut;
					}
					else
					{
						// A repeated end reply is ignored once playState is End. Otherwise page 1
						// of the ranking is requested when a lobby view exists, or the lobby is
						// opened first.
						if (playState == FansMatchPlayState.End)
						{
							break;
						}

						playState = FansMatchPlayState.End;
						if (DDZUIMgr.Instance.GetWindowView<UILobbyView>())
						{
							SendMsgRank(endResult.roomId, endResult.anchorId, 1);
						}
						else
						{
							DDZUIMgr.Instance.OpenWindow<UILobbyView>();
						}
					}

					break;
				case "friendly_match_rank_list" when netpackage.registerObj is FansMatchRankPackage package:
					var curResult = package.result;
					// Page 1 replaces the stored ranking; later pages are appended. Example: a
					// 20-entry page 1 then a 20-entry page 2 leave 40 entries with page set to 2.
					if (curResult.page == 1)
					{
						rankResult = curResult;
					}
					else
					{
						rankResult.page = curResult.page;
						for (int i = 0; i < curResult.ranklist.Count; i++)
						{
							rankResult.ranklist.Add(curResult.ranklist[i]);
						}
					}

					// An open rank window is refreshed by event; otherwise opening it makes it
					// read rankResult on enable.
					if (DDZUIMgr.Instance.GetWindowActive<FansMatchRank>())
					{
						EventCenter.Instance.SendEvent(EEvent.FansMatchRankUpdateEvent);
					}
					else
					{
						DDZUIMgr.Instance.OpenWindow<FansMatchRank>();
					}

					break;
				case "friendly_match_table_show" when netpackage.registerObj is FansMatchTableShowPackage
					package:
					tableShowResult = package.result;
					// The all-tips event is raised only when tips is non-empty; the table event is
					// raised for every non-null result.
					if (tableShowResult != null)
					{
						if (!string.IsNullOrEmpty(tableShowResult.tips))
						{
							EventCenter.Instance.SendEvent(EEvent.FansMatchResultAllTipsEvent);
						}

						EventCenter.Instance.SendEvent(EEvent.FansMatchResultTableEvent);
					}

					break;
			}
		}

		/// <summary>
		/// While a table game is running nothing happens, and readyState is left unchanged as well.
		/// </summary>
		public void OpenReadyView(FansMatchReadyState state)
		{
			if (MonoSingleton<TableManager>.Instance.IsInTableGame())
			{
				return;
			}

			readyState = state;
			DDZUIMgr.Instance.OpenWindow<FansMatchReady>();
		}

		/// <summary>
		/// Each SendMsg method builds a package for a channel and action name and fills its params;
		/// the reply arrives at the handler case with the same action name.
		/// </summary>
		public void SendMsgAnchorListInfo()
		{
			BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "friendly_match_list");
			QMsgService.Instance.SendMsg(baseSendPackage);
		}

		public void SendMsgNameCheck(string title)
		{
			BaseNetSendPackage baseSendPackage =
				QMessageTools.GetBaseSendPackage<FansMatchCreateVo>("dizhu", "friendly_match_name_check");
			(baseSendPackage.@params as FansMatchCreateVo).title = title;
			QMsgService.Instance.SendMsg(baseSendPackage);
		}

		/// <summary>
		/// Copies every setting into the create params; the reply is handled by the
		/// "friendly_match_create" case.
		/// </summary>
		public void SendMsgCreate(string title, string secret, string playMode, int matchMode, long poolChips,
			int anchorGame, int signinMinutes, int matchMinutes, int matchScores, int matchScoreMinutes)
		{
			BaseNetSendPackage baseSendPackage =
				QMessageTools.GetBaseSendPackage<FansMatchCreateVo>("dizhu", "friendly_match_create");
			FansMatchCreateVo createVo = baseSendPackage.@params as FansMatchCreateVo;
			createVo.title = title;
			createVo.secret = secret;
			createVo.playMode = playMode;
			createVo.matchMode = matchMode;

			createVo.poolChips = poolChips;
			createVo.signinMinutes = signinMinutes;
			createVo.matchMinutes = matchMinutes;

			createVo.anchorGame = anchorGame;
			createVo.matchScores = matchScores;
			createVo.matchScoreMinutes = matchScoreMinutes;
			QMsgService.Instance.SendMsg(baseSendPackage);
		}

		public void SendMsgSign(int roomId, int anchorId, string secret)
		{
			BaseNetSendPackage baseSendPackage =
				QMessageTools.GetBaseSendPackage<FansMatchSignVo>("room", "friendly_match_signin");
			FansMatchSignVo signVo = baseSendPackage.@params as FansMatchSignVo;
			signVo.secret = secret;
			signVo.roomId = roomId;
			signVo.anchorId = anchorId;
			QMsgService.Instance.SendMsg(baseSendPackage);
		}

		/// <summary>
		/// Uses the "friendly_match_update" action, whose reply goes to the update case above.
		/// </summary>
		public void SendMsgSignRefresh(int roomId, int anchorId)
		{
			BaseNetSendPackage baseSendPackage =
				QMessageTools.GetBaseSendPackage<FansMatchSignVo>("room", "friendly_match_update");
			FansMatchSignVo signVo = baseSendPackage.@params as FansMatchSignVo;
			signVo.roomId = roomId;
			signVo.anchorId = anchorId;
			QMsgService.Instance.SendMsg(baseSendPackage);
		}

		public void SendMsgSignCancel(int roomId, int anchorId)
		{
			BaseNetSendPackage baseSendPackage =
				QMessageTools.GetBaseSendPackage<FansMatchSignVo>("room", "friendly_match_signout");
			FansMatchSignVo signVo = baseSendPackage.@params as FansMatchSignVo;
			signVo.roomId = roomId;
			signVo.anchorId = anchorId;
			QMsgService.Instance.SendMsg(baseSendPackage);
		}

		/// <summary>
		/// page is 1-based; FansMatchRank raises it one at a time while the list scrolls.
		/// </summary>
		public void SendMsgRank(int roomId, int anchorId, int page)
		{
			BaseNetSendPackage baseSendPackage =
				QMessageTools.GetBaseSendPackage<FansMatchRankVo>("room", "friendly_match_rank_list");
			FansMatchRankVo rankVo = baseSendPackage.@params as FansMatchRankVo;
			rankVo.roomId = roomId;
			rankVo.anchorId = anchorId;
			rankVo.page = page;
			QMsgService.Instance.SendMsg(baseSendPackage);
		}

		public void SendMsgMatchSetting()
		{
			BaseNetSendPackage baseSendPackage =
				QMessageTools.GetBaseSendPackage("dizhu", "friendly_match_settings");
			QMsgService.Instance.SendMsg(baseSendPackage);
		}

		/// <summary>
		/// Differs from UnRegisterMsg: it detaches the handlers of other game managers, not this
		/// class's. It is called only from the start case for bomb-go-go rooms.
		/// </summary>
		void UNRegisterMsg()
		{
			MonoSingleton<PaodekuaiManager>.Instance.UNRegisterMsg();
			MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();
			MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();
			MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
			MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();
			MonoSingleton<Normal4Manager>.Instance.UNRegisterMsg();
			MonoSingleton<MatchTableManager>.Instance.UNRegisterMsg();
			MonoSingleton<DDZBigBangManager>.Instance.UNRegisterMsg();
			MonoSingleton<DDZGuanEggManager>.Instance.UNRegisterMsg();
			MonoSingleton<GDYManager>.Instance.UNRegisterMsg();
			MonoSingleton<GDYManager_XL>.Instance.UNRegisterMsg();
			MonoSingleton<DLJingdianManager>.Instance.UNRegisterMsg();
			MonoSingleton<DDZSuperGuanEggManager>.Instance.UNRegisterMsg();
			MonoSingleton<TALVARIOManager>.Instance.UNRegisterMsg();
			MonoSingleton<XLManager>.Instance.UNRegisterMsg();
			MonoSingleton<DarkCardManager>.Instance.UNRegisterMsg();
			MonoSingleton<LWDManager>.Instance.UNRegisterMsg();
		}
	}
}
