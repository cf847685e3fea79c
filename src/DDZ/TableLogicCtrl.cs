/*
 * Routes server replies about quick start and room entry to the matching UI reaction, and tracks
 * whether the current table entry began as a reconnect. In Awake it subscribes to a reconnect
 * event. That handler sets the reconnect flag, reloads the login scene and, once the scene is
 * loaded, sends a quick-start request for the given room. ProcessMsg_QuickStartRes turns a
 * positive result code into tips, pop-ups, an exchange window or a quick-start retry, with extra
 * handling for codes 30003 to 30005 outside the HUAWEI channel. ProcessMsg_Room handles
 * "enter_room_queue": it stores the result in several managers, clears the reconnect flag, and
 * opens the table window of the first room-type check that matches.
 */
using System;
using UnityEngine;
using DDZ.UI;
using EvmeTia;

namespace DDZ
{
	/// <summary>
	/// 牌桌逻辑控制
	/// </summary>
	public class TableLogicCtrl : MonoSingleton<TableLogicCtrl>
	{
		/// <summary>
		/// Starts at 1, and IsTableType_RankMatch reports true only when the value is 3.
		/// </summary>
		private int _tableType = 1;

		/// <summary>
		/// 掉线重连，true，进入牌桌请求后不弹出返回大厅
		/// </summary>
		private bool _isReconnect = false;
		private bool _isInTable = false;
		
		/// <summary>
		/// Registration here pairs with the unregistration in OnDestroy, so the reconnect handler
		/// stays bound only while this component exists.
		/// </summary>
		void Awake()
		{
			RegisterEvent();
		}

		protected override void OnDestroy()
		{
			// Unregisters before the base class teardown runs.
			UnregisterEvent();
			base.OnDestroy () ;
		}
		void RegisterEvent()
		{
			// The handler receives the event's int payload as the room id to rejoin.
			EventCenter.Instance.Register(EventEnum.LaiZi_AppQuation_1309, Reconnect2Table_Handler);
		}
		void UnregisterEvent()
		{
			EventCenter.Instance.Unregister(EventEnum.LaiZi_AppQuation_1309, Reconnect2Table_Handler);
		}
		public bool IsTableType_RankMatch()
		{
			return _tableType == 3;
		}
		/// <summary>
		/// Sets the flag first, so it is already true when the quick-start reply and the later
		/// room-entry message arrive; ProcessMsg_Room clears it again on "enter_room_queue".
		/// </summary>
		void Reconnect2Table_Handler(int roomId)
		{
			SetReconnectFlag(true);
			// The quick-start request is sent from the load callback, so it goes out only after
			// the scene has finished loading, not when this method returns.
			MonoSingleton<ScenesMgr>.Instance.LoadSceneByID(Singleton<DecorationMgr>.Instance.GetLoginCurrScene(), () =>
			{
                TableMsgSender.Instance.SendMsg_QuickStart(roomId, "", false, true);
			});

			// Sent immediately, without waiting for the scene load above.
			MonoSingleton<SharkChargeMgr>.Instance.SendMsgForHallIconInfo();
		}

		/// <summary>
		/// 处理刚上线，试水房间回复
		/// </summary>
		/// <param name="result"></param>
		public void ProcessMsg_QuickStart(QuickStartReadVo result)
		{
			// A positive code means failure. Codes 3, 4 and 8 share one fixed coin tip, and any
			// other positive code shows the server's resMsg. Zero or negative codes fall to the
			// else branch.
			if (result.resCode > 0)
			{
				switch (result.resCode)
				{
					//资源不足
					case 3:
					case 4:
					case 8:
						GameCommon.ShowTips("金币不足");
						break;
					default:
						GameCommon.ShowTips(result.resMsg);
						break;
				}
			}
			else
			{
				// Reached only for zero or negative codes, and acts only when isOK is set and
				// tableType is non-empty. The two known types just log a warning, and any other
				// type does nothing.
				if (result.isOK && !string.IsNullOrEmpty(result.tableType))
				{
					switch (result.tableType)
					{
						//满员桌
						case "normal4":
							Debug.LogWarning("todo 四人桌");
							break;
						//排位赛
						case "segment":
							Debug.LogWarning("todo 排位赛");
							break;
					}
				}
			}
		}

		/// <summary>
		/// 处理快速开始带来的进入房间请求
		/// </summary>
		/// <param name="result"></param>
		public void ProcessMsg_QuickStartRes(QuickStartResReadVo result)
		{
			// Stored before the result code is checked, so partitionChip is updated on success
			// replies too.
			Singleton<PochanMgr>.Instance.partitionChip = result.partitionChip;
			// Zero or negative means success. Nothing else runs in that case, including the
			// channel and new-player handling at the end of this method.
			if (result.resCode <= 0)
			{
				return;
			}

			// Runs before the switch, so for any positive code inside the guide table the
			// secondary hall opens and both table layers are hidden.
			if (MonoSingleton<GuideManager>.Instance.IsInGuideTable())
			{
				MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("");
				EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LOCAL_BG_SHOW, false);
				EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW, false);
			}

			switch (result.resCode)
			{
				//3:   金币超出玩法限制 
				//4 ： (金币超出玩法上限)如果是玩家选择了金币兜底，则提示将要的场次高过了玩家有, 并且跳转到兜底界面
				case 3:
				case 4:
				case 8:
				case 10:
					// If tickets are offered, the exchange window opens and the method returns,
					// which skips the channel checks below. For example, resCode 4 with two
					// tickets opens DDZArenaExchange and stops there. With a null or empty list,
					// the pop-up manager decides instead.
					if (result.@params.enterRoomTickets != null && result.@params.enterRoomTickets.Count > 0)
					{
						ArenaExchangeViewData data = new ArenaExchangeViewData
						{
							enterRoomTickets = result.@params.enterRoomTickets,
							roomBaseConfVo = null,
							quickStartResReadVo = result
						};
						MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZArenaExchange>(null, data);
						return;
					}
					else
					{
						MonoSingleton<PopWindMgr>.Instance.CheckAndToPopPochanAndJinbiBuzu(result);
					}
					break;
				// The tip and the dissolve event both depend on a non-empty resMsg. The dissolve
				// event is sent only while UITableXL is active.
				case 2:
					if (!string.IsNullOrEmpty(result.resMsg))
					{
						GameCommon.ShowTips(result.resMsg);
						
						if (DDZUIMgr.Instance.GetWindowActive<UITableXL>())
						{
							EventCenter.Instance.SendEvent(Protocol.LaiZi_SendDissolveRoom_60003);
						}
					}
					break;
				//观赛
				case 5:
					// With a guideRoom whose type is empty, the only reaction is the event to an
					// active UITableXL. A non-empty type hands the room to the popup manager.
					// Without a guideRoom, a one-button dialog shows resMsg if it has any text.
					if(result.@params.guideRoom != null)
                    {
						if(string.IsNullOrEmpty(result.@params.guideRoom.type))
                        {
							if (DDZUIMgr.Instance.GetWindowActive<UITableXL>())
							{
								EventCenter.Instance.SendEvent(Protocol.Pdk_MingNum_210703);
							}
						}
						else
                        {
							MonoSingleton<QuickStartResPopupMgr>.Instance.GuideRoom(result.@params.guideRoom);
                        }
                    }
					else if (!string.IsNullOrEmpty(result.resMsg))
                    {
						UINoticeTip.Instance.ShowOneButtonTip("提 示", result.resMsg, "确定", null);
                    }
					break;
				//新用户未完成新手引导，不允许快速开始
				case 9:
					// An empty resMsg shows nothing for this code.
					if(!string.IsNullOrEmpty(result.resMsg))
                    {
						UINoticeTip.Instance.ShowOneButtonTip("提 示", result.resMsg, "确定", null);
                    }
					break;
				//代练弹窗提示
				case 6:
					#region 代练弹窗提示
					// Both callbacks do the same thing, so whichever path the dialog takes, the
					// table-to-table flag is cleared and a room-leave request is sent.
					UINoticeTip.Instance.ShowOneButtonTip("提示", result.resMsg, "确定",() =>
					{
						Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;//立即开始正常进入阈值房，将是否牌桌切房跳转设为false
						TableMsgSender.Instance.SendMsg_RoomLeave();

					}, () =>
					{
						Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;//设置是否牌桌切房跳转为false
						TableMsgSender.Instance.SendMsg_RoomLeave();

					});
					#endregion

					break;
				default:
					// Every positive code not listed above lands here, including 30003 to 30005.
					// For example, 30004 first shows resMsg as a tip, and then the channel block
					// below reacts to it again.
					if (DDZUIMgr.Instance.GetWindowActive<UITableXL>())
					{
						EventCenter.Instance.SendEvent(Protocol.Pdk_MingNum_210703);
					}
					GameCommon.ShowTips(result.resMsg);
					break;
			}

			// Outside the HUAWEI channel, only codes 30003, 30004 and 30005 get further handling.
			// Other positive codes that reach this point end the method.
			if (!AppInfoManager.Instance.isNeededChannel("HUAWEI"))
			{
				//实名认证检验
				if (result.resCode == 30003)
				{
					// Both this check and the two like it below take the new-player path whenever
					// the player was sent straight to a table: they mark the time limit, request
					// the jump-to-game event unless a table game is running, clear the flag, and
					// retry quick start.
					if (Login.Instance.NewPlayerGotoTableDirectly)
					{
						RealNameVerifiedMgr.Instance.newerQuickResTimeLimited = true;
						if (!MonoSingleton<TableManager>.Instance.IsInTableGame())
						{
							EventCenter.Instance.SendEvent(UIEventType.UI_LOGIN_WINDOW_JUMPTOGAME);
						}
						// The flag is cleared before the retry. If the retried quick start comes
						// back with the same code, the else branch runs instead of retrying again.
						Login.Instance.NewPlayerGotoTableDirectly = false;

						QuickStartLogicCtrl.Instance.QuickStartBtnFunction("");
					}
					else
					{
						// Setting closeToLogin alongside the title configures the attestation view
						// before it opens.
						RealNameVerifiedMgr.Instance.tipTitle = "根据国家新闻出版署发布的《关于防止未成年人沉迷网络游戏的通知》要求，必须进行实名认证才能完整体验游戏。";
						RealNameVerifiedMgr.Instance.closeToLogin = true;
						DDZUIMgr.Instance.OpenWindow<UIAttestationView>();
					}
				}
				//夜间模式拦截
				else if (result.resCode == 30004)
                {
					if (Login.Instance.NewPlayerGotoTableDirectly)
					{
						RealNameVerifiedMgr.Instance.newerQuickResTimeLimited = true;
						if (!MonoSingleton<TableManager>.Instance.IsInTableGame())
						{
							EventCenter.Instance.SendEvent(UIEventType.UI_LOGIN_WINDOW_JUMPTOGAME);
						}
						Login.Instance.NewPlayerGotoTableDirectly = false;

						QuickStartLogicCtrl.Instance.QuickStartBtnFunction("");
					}
					else
					{
						UINoticeTip.Instance.ShowOneButtonTip("提示", "根据未成年人相关规定，未成年禁止在晚间22-次日8点内进行游戏", "确定",null);
					}
				}
				//一小时限制拦截
				else if (result.resCode == 30005)
				{
					if (Login.Instance.NewPlayerGotoTableDirectly)
					{
						RealNameVerifiedMgr.Instance.newerQuickResTimeLimited = true;
						if (!MonoSingleton<TableManager>.Instance.IsInTableGame())
						{
							EventCenter.Instance.SendEvent(UIEventType.UI_LOGIN_WINDOW_JUMPTOGAME);
						}
						Login.Instance.NewPlayerGotoTableDirectly = false;

						QuickStartLogicCtrl.Instance.QuickStartBtnFunction("");
					}
					else
					{
						UINoticeTip.Instance.ShowOneButtonTip("提示", "您今日游戏时长已达上限，根据未成年人相关规定，我们将无法继续为您提供游戏服务", "确定",null);
					}
				}
			}
			else
			{
				// In the HUAWEI channel, any positive code that did not return earlier takes the
				// new-player retry path. Unlike the branches above, it does not set
				// newerQuickResTimeLimited.
				if (Login.Instance.NewPlayerGotoTableDirectly)
				{
					if (!MonoSingleton<TableManager>.Instance.IsInTableGame())
					{
						EventCenter.Instance.SendEvent(UIEventType.UI_LOGIN_WINDOW_JUMPTOGAME);
					}
					Login.Instance.NewPlayerGotoTableDirectly = false;
					QuickStartLogicCtrl.Instance.QuickStartBtnFunction("");
				}
			}
		}

		/// <summary>
		/// 处理玩法提供的进入房间队列请求，跟进玩法类型切玩法UI
		/// </summary>
		/// <param name="result"></param>
		public void ProcessMsg_Room(RoomCmdResult result)
		{
			// Any other action value is ignored.
			if (result.action.Equals("enter_room_queue"))
			{
				// The result is stored before the room-type checks, so these managers hold it even
				// if no window opens below.
				Singleton<SniperAnchorMgr>.Instance.sniperTableResult = null;//清空代练牌桌数据
				Singleton<DefendingAnchorMgr>.Instance._supeiResult = result;//保存守擂数据

				Singleton<SniperAnchorMgr>.Instance.supeiResult = result;//保存代练数据

				UIMatchMgr.Instance.Startup();
				// The table has been entered here, so the reconnect state set by
				// Reconnect2Table_Handler ends.
				SetReconnectFlag(false);
				Singleton<PersonalInfoMgr>.Instance.ClearChatBlockData();//入房间请求优先处理，保证玩家身上屏蔽的聊天数据为空
				MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorDonateView>();//关闭宝箱打开界面
				Singleton<AnchorCompetitionMgr>.Instance.curRoomId = result.roomId;
				Singleton<NewYearCompetitionMgr>.Instance.curRoomId = result.roomId;//保存新年牌桌大赏房间ID

				// Both refresh requests are sent after curRoomId has been stored on each manager.
				Singleton<AnchorCompetitionMgr>.Instance.SendReqRefrashAnchorTableInfo();
				Singleton<NewYearCompetitionMgr>.Instance.SendReqRefrashNewYearTableInfo();//刷新新年牌桌大赏数据

				// The checks run in a fixed order, and the first match wins, so a room id that
				// fits several checks gets the earliest window. Each branch follows one pattern.
				// If the window is closed, it sets the manager's inQuene and opens the window, and
				// the open callback sends SomeonePassRoom_3500 with maxSeatN. If the window is
				// already open, it sends the event at once.
				if (MonoSingleton<PaodekuaiManager>.Instance.isPDKRoom(result.roomId))
				{
					if (!DDZUIMgr.Instance.GetWindowActive<UITableRun>())
					{
						MonoSingleton<PaodekuaiManager>.Instance.inQuene = true;//刷新
						DDZUIMgr.Instance.OpenWindow<UITableRun>((view) =>
						{
							EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
						});
					}
					else
					{
						EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
					}
					return;
				}

				if (MonoSingleton<RoomMgr>.Instance.isDLJDRoom(result.roomId))
				{
					if (!DDZUIMgr.Instance.GetWindowActive<UITableJD_DoubleLandlord>())
					{
						MonoSingleton<DLJingdianManager>.Instance.inQuene = true;
						DDZUIMgr.Instance.OpenWindow<UITableJD_DoubleLandlord>((view) =>
						{
							EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
						});
					}
					else
					{
						EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
					}
					return;
				}

				if (MonoSingleton<RoomMgr>.Instance.isJDRoom(result.roomId))
				{
					if (!DDZUIMgr.Instance.GetWindowActive<UITableJD>())
					{
						// The lai zi mode flag is set before the window opens, and only when the
						// window was not already active.
						MonoSingleton<JingdianManager>.Instance.isGoLaiziPlayMode = MonoSingleton<RoomMgr>.Instance.isGoLaiziPlayMode(result.roomId);
						MonoSingleton<JingdianManager>.Instance.inQuene = true;
						DDZUIMgr.Instance.OpenWindow<UITableJD>((view) =>
						{
							EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
						});
					}
					else
					{
						EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
					}
					return;
				}

				if (MonoSingleton<RoomMgr>.Instance.isWWZRoom(result.roomId))
				{
					if (!DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>())
					{
						MonoSingleton<WuWangZhaManager>.Instance.isGoLaiziPlayMode = MonoSingleton<RoomMgr>.Instance.isGoLaiziPlayMode(result.roomId);
						MonoSingleton<WuWangZhaManager>.Instance.inQuene = true;
						DDZUIMgr.Instance.OpenWindow<UITableWuWangZha>((view) =>
						{
							EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
						});
					}
					else
					{
						EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
					}
					return;
				}

				if (MonoSingleton<RoomMgr>.Instance.isTDLZRoom(result.roomId))
				{
					if (!DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>())
					{
						MonoSingleton<TiandilaiziManager>.Instance.inQuene = true;
						DDZUIMgr.Instance.OpenWindow<UITableTDLZ>((view) =>
						{
							EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
						});
					}
					else
					{
						EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
					}
					return;
				}

				if (MonoSingleton<RoomMgr>.Instance.isNormal4Room(result.roomId))
				{
					if (!DDZUIMgr.Instance.GetWindowActive<UITableNormal4>())
					{
						MonoSingleton<Normal4Manager>.Instance.inQuene = true;
						DDZUIMgr.Instance.OpenWindow<UITableNormal4>((view) =>
						{
							EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
						});
					}
					else
					{
						EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
					}
					return;
				}

				if (MonoSingleton<RoomMgr>.Instance.isERDOURoom(result.roomId))
				{
					if (!DDZUIMgr.Instance.GetWindowActive<UITableErdou>())
					{
						MonoSingleton<ErDouManager>.Instance.inQuene = true;
						DDZUIMgr.Instance.OpenWindow<UITableErdou>((view) =>
						{
							EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
						});
					}
					else
					{
						EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
					}

					return;
				}
				//新二斗
				if (MonoSingleton<RoomMgr>.Instance.isXueLiuRoom(result.roomId))
				{
					// Unlike the other branches, there is no active-window check.
					// DealDuoBaoModeFlag runs, ErDouManager's inQuene is set, and UITableXL is
					// opened every time this branch matches.
					MonoSingleton<RoomMgr>.Instance.DealDuoBaoModeFlag(result.roomId);

					MonoSingleton<ErDouManager>.Instance.inQuene = true;
					DDZUIMgr.Instance.OpenWindow<UITableXL>((view) =>
					{
						EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
					});
					return;
				}

				if (MonoSingleton<RoomMgr>.Instance.isBigBangRoom(result.roomId))
				{
					if (!DDZUIMgr.Instance.GetWindowActive<UITableBigBang>())
					{
						MonoSingleton<DDZBigBangManager>.Instance.inQuene = true;
						DDZUIMgr.Instance.OpenWindow<UITableBigBang>((view) =>
						{
							EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
						});
					}
					else
					{
						EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
					}
					return;
				}
				if (MonoSingleton<RoomMgr>.Instance.isGuanEggRoom(result.roomId))
				{
					if (!DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>())
					{
						MonoSingleton<DDZGuanEggManager>.Instance.inQuene = true;
						DDZUIMgr.Instance.OpenWindow<UITableGuanEgg>((view) =>
						{
							EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
						});
					}
					else
					{
						EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
					}
					return;
				}
				if (MonoSingleton<RoomMgr>.Instance.isSuperGuanEggRoom(result.roomId))
				{
					if (!DDZUIMgr.Instance.GetWindowActive<UITableSuperGuanEgg>())
					{
						MonoSingleton<DDZSuperGuanEggManager>.Instance.inQuene = true;
						DDZUIMgr.Instance.OpenWindow<UITableSuperGuanEgg>((view) =>
						{
							EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
						});
					}
					else
					{
						EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
					}
					return;
				}

				//干瞪眼
				if (MonoSingleton<RoomMgr>.Instance.isGanDengYanRoom(result.roomId))
				{
					if (!DDZUIMgr.Instance.GetWindowActive<UITableGDY>())
					{
						MonoSingleton<GDYManager>.Instance.inQuene = true;
						DDZUIMgr.Instance.OpenWindow<UITableGDY>((view) =>
						{
							EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
						});
					}
					else
					{
						EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
					}
					return;
				}
				//七王五二
				if (MonoSingleton<RoomMgr>.Instance.isQiwangwuersanRoom(result.roomId))
				{
					if (!DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>())
					{
						MonoSingleton<TALVARIOManager>.Instance.inQuene = true;
						DDZUIMgr.Instance.OpenWindow<UITableTALVARIO>((view) =>
						{
							EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
						});
					}
					else
					{
						EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
					}
					return;
				}
				//干瞪眼 Y型
				if (MonoSingleton<RoomMgr>.Instance.isGanDengYan_XLRoom(result.roomId))
				{
					if (!DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>())
					{
						MonoSingleton<GDYManager_XL>.Instance.inQuene = true;
						DDZUIMgr.Instance.OpenWindow<UITableGDY_XL>((view) =>
						{
							EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
						});
					}
					else
					{
						EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
					}
					return;
				}
				if (MonoSingleton<RoomMgr>.Instance.isFriendlyMatch_BombGoGoRoom(result.roomId))
				{
					if (!DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch>())
					{
						// Mode 1 sets isMatch_Score to true, and any other mode value, such as 2,
						// sets it to false.
						int mode = MonoSingleton<RoomMgr>.Instance.GetFriendlyMatch_BombGoGo_Type(result.roomId);
						MonoSingleton<FansMatchJDManager>.Instance.isMatch_Score = (mode == 1);
						MonoSingleton<FansMatchJDManager>.Instance.inQuene = true;
						DDZUIMgr.Instance.OpenWindow<UITableJD_FansMatch>((view) =>
						{
							EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
						});
					}
					else
					{
						EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
					}
					return;
				}

				// In this branch the window opens with an empty callback, so no
				// SomeonePassRoom_3500 is sent. If the window is already active, nothing happens.
				// The branches from here use else-if without return, which behaves the same
				// because nothing follows the chain.
				if (MonoSingleton<RoomMgr>.Instance.isFansMatch_BombGoGoGoRoom310(result.roomId))
				{
					if (!DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch310>())
					{
						int mode = MonoSingleton<RoomMgr>.Instance.GetFansMatch_BombGoGoGo_Type310(result.roomId);
						MonoSingleton<FansMatchJDManager310>.Instance.isMatch_Score = (mode == 1);
						MonoSingleton<FansMatchJDManager310>.Instance.inQuene = true;
						DDZUIMgr.Instance.OpenWindow<UITableJD_FansMatch310>((view) => { });
					}
				}
				else if (MonoSingleton<RoomMgr>.Instance.isDarkCardRoom(result.roomId))//暗牌斗地主 配置和普通斗地主一样
				{
					GameCommon.ColorDebug("devuser say 暗牌斗地主");
					// Set on every match, whether or not the window is already open.
					MonoSingleton<DarkCardManager>.Instance.isDarkCardStarRoom = MonoSingleton<RoomMgr>.Instance.isDarkCardStarRoom(result.roomId);
					if (!DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>())
					{
						MonoSingleton<DarkCardManager>.Instance.inQuene = true;
						DDZUIMgr.Instance.OpenWindow<UITableDarkCard>((view) =>
						{
							EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
						});
					}
					else
					{
						EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
					}
				}
				//龙王斗玩法
				else if (MonoSingleton<RoomMgr>.Instance.isLongWangDouRoom(result.roomId))
				{
					if (!DDZUIMgr.Instance.GetWindowActive<UITableLongWangDou>())
					{
						MonoSingleton<LWDManager>.Instance.inQuene = true;
						DDZUIMgr.Instance.OpenWindow<UITableLongWangDou>((view) =>
						{
							EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
						});
					}
					else
					{
						EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
					}
				}
				//不洗牌掼蛋
				else if (MonoSingleton<RoomMgr>.Instance.isBxpGuanDanRoom(result.roomId))
				{
					GameCommon.ColorDebug("devuser say 不洗牌掼蛋");
					// Reuses the same window and manager as the isGuanEggRoom branch above. It is
					// reached only if that earlier check did not match.
					if (!DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>())
					{
						MonoSingleton<DDZGuanEggManager>.Instance.inQuene = true;
						DDZUIMgr.Instance.OpenWindow<UITableGuanEgg>((view) =>
						{
							EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
						});
					}
					else
					{
						EventCenter.Instance.SendEvent(EventEnum.SomeonePassRoom_3500, result.maxSeatN);
					}
				}
				else
				{
					// No window opens, but the stored results, room ids, refresh requests and
					// cleared reconnect flag from above remain in effect.
					QDebug.LogError("其他玩法待添加");
				}

			}
		}
		/// <summary>
		/// Sends two events without a payload.
		/// </summary>
		public void EnterLobby()
		{
			EventCenter.Instance.SendEvent(EventEnum.OnShowBoardcastSystemResource_3047);
			EventCenter.Instance.SendEvent(EventEnum.UpdateShareInviteCode_3005);
		}

		/// <summary>
		/// 设置当前是否断线重连进入的牌桌
		/// </summary>
		public void SetReconnectFlag(bool isReconnect)
		{
			// Set to true by Reconnect2Table_Handler and to false by ProcessMsg_Room on
			// "enter_room_queue".
			_isReconnect = isReconnect;
		}
		
		/// <summary>
		/// 检验当前是否断线重连进入的牌桌
		/// </summary>
		/// <returns></returns>
		public bool IsReconnect()
		{
			// Reads the flag without changing it.
			return _isReconnect;
		}
	}
}
