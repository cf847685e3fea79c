/*
 * Sets up and tears down one player's card table and rebuilds it from server snapshots. OnDisable
 * undoes the table when the view goes away: it switches back to the hall music, drops the card
 * objects and resets the manager flags. TableinfoHandler restores a whole table from a TableInfo
 * snapshot, and GameReadyHandler lays out a freshly dealt hand. Both coroutines read and write the
 * shared LWDManager singleton (seat ids, landlord seat, top cards) and this class's mycards,
 * mycardslist and myCardsTran. Both end by setting canNext, and only after all of their yields
 * have finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json;
using DDZ.UI;
using DDZ.Table;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Spine.Unity;

namespace DDZ.UI
{
	public partial class UITableLongWangDou : UITableBaseView
	{
		/// <summary>
		/// Tears down table state in a fixed order: base clean-up first, then messages and anchor
		/// data, then card objects and lists, then the queue and table flags, and last the sequence
		/// manager and the two competition managers.
		/// </summary>
		protected override void OnDisable()
		{
			base.OnDisable();
			//切换回游戏背景音
			SoundMgr.Instance.PlayBGAudio("bgm_hall", false, true);
			MonoSingleton<LWDManager>.Instance.UNRegisterMsg();
			// Anchor data is reset only when isTableToTable is false, so it survives that
			// transition.
			if (!Singleton<SniperAnchorMgr>.Instance.isTableToTable)
				EventCenter.Instance.SendEvent(EventID.ResetAnchorData);
			_cardPrefab = null;
			_cardPrefab_M = null;

			bbEffectDict = null;
			if (null != myCardsTran)
			{
				for (int i = 0; i < myCardsTran.childCount; i++)
				{
					// GameObject.Destroy is deferred to the end of the frame, so childCount and
					// GetChild(i) stay stable while this loop runs.
					GameObject.Destroy(myCardsTran.GetChild(i).gameObject);
				}
			}

			// The list is cleared after the children are queued for destruction, so it holds no
			// references to objects that are about to die.
			mycardslist.Clear();

			// Both flags are cleared so the manager no longer treats the player as queued or
			// seated.
			MonoSingleton<LWDManager>.Instance.inQuene = false;
			MonoSingleton<LWDManager>.Instance.inTable = false;

			QSequenceMgr.Instance.OnDestroy();

			//清空新春超级夺宝的数据
			Singleton<NewYearCompetitionMgr>.Instance.DistoryTableClearnData();
			//清空主播职业赛的数据
			Singleton<AnchorCompetitionMgr>.Instance.DistoryTableClearnData();

		}

		/// <summary>
		/// 开始游戏的时候清空其它页面.
		/// </summary>
		private void GameStartClearWinds()
		{
			// A narrower set than ClearWinds: only the popup queue, the activity view and the task
			// view are closed when a game starts.
			UIRewardPopupsMgr.Instance.CloseWindowNormal(); //弹框队列界面
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>(); //活动界面
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>(); //任务界面
		}

		/// <summary>
		/// Closes every in-game overlay, including the loading overlay and chat. Some windows
		/// overlap with GameStartClearWinds.
		/// </summary>
		private void ClearWinds()
		{
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>();
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>();
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>();
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>();
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>();
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>();
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>();
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>();
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD>();
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>();
			UIRewardPopupsMgr.Instance.CloseWindowNormal(); //弹框队列界面
			MonoSingleton<UILoadingView>.Instance.CloseLoading();
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>();
		}

		/// <summary>
		/// Resets per-hand seat data. Seat ids go to 0, and the landlord seat goes to -1, which
		/// fails the dizhuSeatId &gt; 0 check used during reconnect. The dragon-card counters are
		/// zeroed and pushed to all three displays so no stale count stays on screen.
		/// </summary>
		private void ClearDatas()
		{
			MonoSingleton<LWDManager>.Instance.mySeatId = 0;
			MonoSingleton<LWDManager>.Instance.leftSeatId = 0;
			MonoSingleton<LWDManager>.Instance.rightSeatId = 0;
			MonoSingleton<LWDManager>.Instance.dizhuSeatId = -1;
			MonoSingleton<LWDManager>.Instance.calledGrab = false;
			MonoSingleton<LWDManager>.Instance.called = 0;
			MonoSingleton<LWDManager>.Instance.canShowDesignationAni = true;
			tipCom.leftSeatLongCard = 0;
			tipCom.rightSeatLongCard = 0;
			tipCom.mySeatLongCard = 0;
			leftoperaCom.UpdateLongCardsNum(tipCom.leftSeatLongCard);
			rightoperaCom.UpdateLongCardsNum(tipCom.rightSeatLongCard);
			myPlayerHead.UpdateLongCardsNum(tipCom.mySeatLongCard);
		}

		/// <summary>
		/// Opens the lobby only while a table snapshot exists; with no tableInfo it does nothing.
		/// </summary>
		private void Reconnect2Lobby_Handler()
		{
			if (MonoSingleton<LWDManager>.Instance.tableInfo == null)
				return;
			MonoSingleton<LobbyMgr>.Instance.OpenLobbyView();
		}

		/// <summary>
		/// Rebuilds the table from a snapshot. Each occupied seat (seat1 to seat4, in that order)
		/// is wrapped for the match view, so the array can hold fewer than four entries and its
		/// index need not equal the seat number.
		/// </summary>
		private IEnumerator TableinfoHandler(TableInfo _tableInfo)
		{
			List<XLSitInfo> fourSits = new List<XLSitInfo>();
			XLSitInfo selfinfo;
			if ((_tableInfo.seat1 != null))
			{
				selfinfo = new XLSitInfo();
				selfinfo.playerInfo = _tableInfo.seat1;
				fourSits.Add(selfinfo);
			}
			XLSitInfo leftinfo;
			if ((_tableInfo.seat2 != null))
			{
				leftinfo = new XLSitInfo();
				leftinfo.playerInfo = _tableInfo.seat2;

				fourSits.Add(leftinfo);
			}
			XLSitInfo rightinfo;
			if ((_tableInfo.seat3 != null))
			{
				rightinfo = new XLSitInfo();
				rightinfo.playerInfo = _tableInfo.seat3;
				fourSits.Add(rightinfo);
			}
			XLSitInfo bottominfo;
			if ((_tableInfo.seat4 != null))
			{
				bottominfo = new XLSitInfo();
				bottominfo.playerInfo = _tableInfo.seat4;
				fourSits.Add(bottominfo);
			}

			// Head setup waits until the match view's enumerator has finished.
			yield return Singleton<UIMatchMgr>.Instance.ShowMatchView(fourSits.ToArray());
			// The player's own head is always filled; the left and right heads are filled only
			// when that seat's uid is above 0.
			myPlayerHead.SetPlayerNormalInfo(MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId], myPlayerHead.transform.parent, myPlayerHead.transform.localPosition, true);
			if ((MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.rightSeatId].uid > 0))
			{
				rightPlayerHead.SetPlayerNormalInfo(MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.rightSeatId], rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition, false);
			}
			if ((MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.leftSeatId].uid > 0))
			{
				leftPlayerHead.SetPlayerNormalInfo(MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.leftSeatId], leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition, false);
			}
			// Existing card objects are hidden, not destroyed, and the list is emptied before
			// SetCardList refills it.
			for (int i = 0; i < myCardsTran.childCount; i++)
			{
				myCardsTran.GetChild(i).gameObject.SetActive(false);
			}
			mycardslist.Clear();
			// State 10 only sends the card-to-grid event. State 99 refreshes the top, bottom and
			// tip components. States 15, 18 and 20 run the full rebuild. Any other state skips the
			// switch, but the multiplier refresh and canNext below still run.
			switch (MonoSingleton<LWDManager>.Instance.tableInfo.stat.state)
			{
				case 10:
					EventCenter.Instance.SendEvent(EventID.Card2GridMove);
					break;
				case 99:
					topCom.UpdateState(MonoSingleton<LWDManager>.Instance.tableInfo.stat.state);
					bottomCom.UpdateState(MonoSingleton<LWDManager>.Instance.tableInfo.stat.state);
					tipCom.UpdateState(MonoSingleton<LWDManager>.Instance.tableInfo.stat.state);
					EventCenter.Instance.SendEvent(EventID.GameReadyPlayActions);
					break;
				case 15:   //叫分、抢地主
				case 18:   //挑选底牌
				case 20:   //打牌
					MonoSingleton<LWDManager>.Instance.inGame = true;
					EventCenter.Instance.SendEvent(EventID.GameReadyPlayActions);

					//新增历史牌局
					Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = MonoSingleton<LWDManager>.Instance.tableInfo.myCardNote;
					MonoSingleton<LWDManager>.Instance.topCardTypeId = MonoSingleton<LWDManager>.Instance.tableInfo.stat.topCardTypeId;
					MonoSingleton<LWDManager>.Instance.topBombTypeId = MonoSingleton<LWDManager>.Instance.tableInfo.stat.topBombTypeId;
					EventCenter.Instance.SendEvent(EventID.ReplayOptTable);
					// The three operation components are forced to state 30 whatever the table
					// state is, and are then refreshed per seat further down.
					myoperaCom.UpdateState(30);
					leftoperaCom.UpdateState(30);
					rightoperaCom.UpdateState(30);
					topCom.UpdateState(MonoSingleton<LWDManager>.Instance.tableInfo.stat.state);
					bottomCom.UpdateState(MonoSingleton<LWDManager>.Instance.tableInfo.stat.state);
					tipCom.UpdateState(MonoSingleton<LWDManager>.Instance.tableInfo.stat.state);
					// On a reconnect the bottom component is forced to state 20 and the tip frames
					// are hidden.
					if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
					{
						bottomCom.UpdateState(20);
						SetMyCardTipsState(false);
					}

					// The hand comes from the player's own seat entry, and the bomb list is
					// computed from that same hand.
					mycards = MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId].card;
					mycardZhaList = DDZLongWangDouCardHelper.FindZhadanList(mycards);
					List<CardInfo> cardInfos = new List<CardInfo>();
					for (int i = 0; i < mycards.Count; i++)
					{
						cardInfos.Add(new CardInfo(mycards[i]));
					}
					cardInfos = CardCommon.GetCardListSortedLong(mycards);
					GameCommon.ColorDebug("第1处刷新", Color.yellow);
					// The hand is laid out from the sorted list, and ResetLianZhaCards then runs
					// on the same container.
					SetCardList(cardInfos, myCardsTran, mycardslist, true);
					ResetLianZhaCards(myCardsTran);
					// The cell size below is set one frame after the cards are placed.
					yield return null;
					var myGrid = myCardsTran.GetComponent<GridLayoutGroup>();
					// Cell size follows the hand size. 19 cards or fewer use wideSpace. Above
					// that, non-wide screens use narrowSpace and wide screens use
					// GetCardCellSize(count). For example, 17 cards give wideSpace, and 21 cards
					// on a wide screen give GetCardCellSize(21).
					myGrid.cellSize = new Vector2(100, 214f);
					if (mycards.Count <= 19)
					{
						myGrid.cellSize = wideSpace;
					}
					else
					{
						if (!GameCommon.IsWideScreen())
							myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
						else
							myCardsTran.GetComponent<GridLayoutGroup>().cellSize = GetCardCellSize(mycards.Count);
					}
					// This value is read from the parameter's stat, while most other reads here go
					// through the manager's tableInfo.
					MonoSingleton<LWDManager>.Instance.canCatchCardsServer = _tableInfo.stat.canCatchCards;

					myoperaCom.UpdateByTableSeat(MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId], MonoSingleton<LWDManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
					leftoperaCom.UpdateByTableSeat(MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.leftSeatId], MonoSingleton<LWDManager>.Instance.tableInfo.stat.state, _cardPrefab_M);
					rightoperaCom.UpdateByTableSeat(MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.rightSeatId], MonoSingleton<LWDManager>.Instance.tableInfo.stat.state, _cardPrefab_M);

					// A robot value of 1 on the player's own seat switches on the auto-play state.
					var self_robot = MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId].robot == 1;
					TuoguanStateSet(self_robot);

					// The shown card count leaves out dragon cards. A seat holding 19 cards, 2 of
					// them dragon, shows 17 here and 2 on the dragon counter set below.
					tipCom.leftSeatCard = MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.leftSeatId].card.Count - MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.leftSeatId].dragonCardCount;
					tipCom.rightSeatCard = MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.rightSeatId].card.Count - MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.rightSeatId].dragonCardCount;
					leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
					rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);

					tipCom.leftSeatLongCard = MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.leftSeatId].dragonCardCount;
					tipCom.rightSeatLongCard = MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.rightSeatId].dragonCardCount;
					tipCom.mySeatLongCard = MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId].dragonCardCount;
					leftoperaCom.UpdateLongCardsNum(tipCom.leftSeatLongCard);
					rightoperaCom.UpdateLongCardsNum(tipCom.rightSeatLongCard);
					myPlayerHead.UpdateLongCardsNum(tipCom.mySeatLongCard);

					// The base-card item display stays visible only in the TABLE_STATE_USER_DIZHU
					// state.
					if ((MonoSingleton<LWDManager>.Instance.tableInfo.stat.state != LWDManager.TABLE_STATE_USER_DIZHU))
					{
						topCom.HideBaseCardShow();
					}
					var my_seat = MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId];
					var next_seat = MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.leftSeatId];
					var last_seat = MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.rightSeatId];

					// With the base-card item enabled in the TABLE_STATE_USER_DIZHU state, the
					// cards in basecardShow are revealed when showBaseCardState is set. Otherwise
					// they are stored and the item count is shown instead. In every other case
					// stat.basecard is shown. In each reveal, the landlord seat's outCards are
					// greyed; if no seat matches dizhuSeatId, nothing is greyed.
					if (MonoSingleton<LWDManager>.Instance.tableInfo.enableBaseCardItem == 1)
					{
						if (MonoSingleton<LWDManager>.Instance.tableInfo.stat.state == LWDManager.TABLE_STATE_USER_DIZHU)
						{
							if (MonoSingleton<LWDManager>.Instance.tableInfo.showBaseCardState)
							{
								topCom.DownCardShow(_tableInfo.basecardShow, false);
								if (MonoSingleton<LWDManager>.Instance.mySeatId == MonoSingleton<LWDManager>.Instance.dizhuSeatId)
									topCom.CardChangeGray(my_seat.outCards, true);
								else if (MonoSingleton<LWDManager>.Instance.leftSeatId == MonoSingleton<LWDManager>.Instance.dizhuSeatId)
									topCom.CardChangeGray(next_seat.outCards, true);
								else if (MonoSingleton<LWDManager>.Instance.rightSeatId == MonoSingleton<LWDManager>.Instance.dizhuSeatId)
									topCom.CardChangeGray(last_seat.outCards, true);
								topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
							}
							else
							{
								topCom.SwitchDownCardShow(false);
								// The base cards are kept, and the item is marked unused, so they
								// can be revealed later.
								basecardShow = _tableInfo.basecardShow;
								_usedBaseCardItem = false;
								topCom.ShowBaseCardShow(MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId].baseCardItem);
							}
						}
						else
						{
							topCom.DownCardShow(_tableInfo.stat.basecard, false);
							if (MonoSingleton<LWDManager>.Instance.mySeatId == MonoSingleton<LWDManager>.Instance.dizhuSeatId)
								topCom.CardChangeGray(my_seat.outCards, true);
							else if (MonoSingleton<LWDManager>.Instance.leftSeatId == MonoSingleton<LWDManager>.Instance.dizhuSeatId)
								topCom.CardChangeGray(next_seat.outCards, true);
							else if (MonoSingleton<LWDManager>.Instance.rightSeatId == MonoSingleton<LWDManager>.Instance.dizhuSeatId)
								topCom.CardChangeGray(last_seat.outCards, true);
							topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
						}
					}
					else
					{
						topCom.DownCardShow(_tableInfo.stat.basecard, false);
						if (MonoSingleton<LWDManager>.Instance.mySeatId == MonoSingleton<LWDManager>.Instance.dizhuSeatId)
							topCom.CardChangeGray(my_seat.outCards, true);
						else if (MonoSingleton<LWDManager>.Instance.leftSeatId == MonoSingleton<LWDManager>.Instance.dizhuSeatId)
							topCom.CardChangeGray(next_seat.outCards, true);
						else if (MonoSingleton<LWDManager>.Instance.rightSeatId == MonoSingleton<LWDManager>.Instance.dizhuSeatId)
							topCom.CardChangeGray(last_seat.outCards, true);
						topCom.ShowBaseCardMultiInfo(_tableInfo.stat.bcdesc, _tableInfo.stat.bcmulti);
					}

					// The top cards and the landlord seat are stored on the manager for the tip
					// and hunter logic that follows.
					MonoSingleton<LWDManager>.Instance.topcards = _tableInfo.stat.topcard;
					MonoSingleton<LWDManager>.Instance.dizhuSeatId = MonoSingleton<LWDManager>.Instance.tableInfo.stat.dizhu;

					{
						Debug.Log("---------------------------牌桌断线重连----------------------------------");
						// With no sniper result, isSniping is false and the streamer id is 0, so
						// every hunter branch below is skipped.
						var isSniping = Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null && Singleton<SniperAnchorMgr>.Instance.sniperTableResult.isSniping;
						var sniperStreamerId = Singleton<SniperAnchorMgr>.Instance.sniperTableResult != null ? Singleton<SniperAnchorMgr>.Instance.sniperTableResult.streamerId : 0;
						if (isSniping && sniperStreamerId > 0)
						{
							//这里主要是为了在黑猎入座的时候模拟秒杀动画
							SniperAnchorPlaySniperEffect2(sniperStreamerId);
						}

						// The landlord hat goes to the landlord's head, and the defend icon uses
						// index 0 for the player, 1 for left and 2 for right. If the sniper
						// streamer is the landlord, both other heads show the hunter marker. If
						// the streamer sits in another seat, only the landlord's head shows it.
						if (MonoSingleton<LWDManager>.Instance.dizhuSeatId == MonoSingleton<LWDManager>.Instance.mySeatId)
						{
							dizhuMaoFlyCom.SetDizhumaoShow(myPlayerHead.dizhumaoPos);
							if (MonoSingleton<LWDManager>.Instance.tableInfo.defenceInfo != null)
							{
								SetDefendIcon(0);
							}
							if (isSniping && sniperStreamerId > 0 && sniperStreamerId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId].uid)
							{
								if (leftPlayerHead.sniperAnchorHunter)
								{
									leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
								}
								if (rightPlayerHead.sniperAnchorHunter)
								{
									rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
								}
							}
							if (isSniping && sniperStreamerId > 0 && sniperStreamerId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.rightSeatId].uid)
							{
								if (myPlayerHead.sniperAnchorHunter)
								{
									myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
								}
							}
							if (isSniping && sniperStreamerId > 0 && sniperStreamerId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.leftSeatId].uid)
							{
								if (myPlayerHead.sniperAnchorHunter)
								{
									myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
								}

							}
						}
						else if (MonoSingleton<LWDManager>.Instance.dizhuSeatId == MonoSingleton<LWDManager>.Instance.leftSeatId)
						{
							dizhuMaoFlyCom.SetDizhumaoShow(leftPlayerHead.dizhumaoPos);
							if (MonoSingleton<LWDManager>.Instance.tableInfo.defenceInfo != null)
							{
								SetDefendIcon(1);
							}
							if (isSniping && sniperStreamerId > 0 && sniperStreamerId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.leftSeatId].uid)
							{
								if (myPlayerHead.sniperAnchorHunter)
								{
									myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
								}
								if (rightPlayerHead.sniperAnchorHunter)
								{
									rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
								}
							}
							if (isSniping && sniperStreamerId > 0 && sniperStreamerId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId].uid)
							{
								if (leftPlayerHead.sniperAnchorHunter)
								{
									leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
								}
							}
							if (isSniping && sniperStreamerId > 0 && sniperStreamerId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.rightSeatId].uid)
							{
								if (leftPlayerHead.sniperAnchorHunter)
								{
									leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
								}
							}
						}
						else if (MonoSingleton<LWDManager>.Instance.dizhuSeatId == MonoSingleton<LWDManager>.Instance.rightSeatId)
						{
							dizhuMaoFlyCom.SetDizhumaoShow(rightPlayerHead.dizhumaoPos);
							if (MonoSingleton<LWDManager>.Instance.tableInfo.defenceInfo != null)
							{
								SetDefendIcon(2);
							}
							if (isSniping && sniperStreamerId > 0 && sniperStreamerId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.rightSeatId].uid)
							{
								if (myPlayerHead.sniperAnchorHunter)
								{
									myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
								}
								if (leftPlayerHead.sniperAnchorHunter)
								{
									leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
								}
							}
							if (isSniping && sniperStreamerId > 0 && sniperStreamerId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId].uid)
							{
								if (rightPlayerHead.sniperAnchorHunter)
								{
									rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
								}
							}
							if (isSniping && sniperStreamerId > 0 && sniperStreamerId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.leftSeatId].uid)
							{
								if (rightPlayerHead.sniperAnchorHunter)
								{
									rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
								}
							}
						}

						// A new round starts when no one holds the top play (topseat 0) or the
						// turn has come back to the top player. For example, topseat 2 with nowop
						// 2 means both others passed.
						MonoSingleton<LWDManager>.Instance.isNewRound = MonoSingleton<LWDManager>.Instance.tableInfo.stat.topseat == 0 || MonoSingleton<LWDManager>.Instance.tableInfo.stat.topseat == MonoSingleton<LWDManager>.Instance.tableInfo.stat.nowop;
						// Tips against the top cards are worked out only on the player's turn when
						// the player must beat an existing play.
						if (MonoSingleton<LWDManager>.Instance.tableInfo.stat.nowop == MonoSingleton<LWDManager>.Instance.mySeatId && !MonoSingleton<LWDManager>.Instance.isNewRound)
						{
							CheckLongDanOrDuiTips();
							// The tip coroutine is awaited, and its result is then read from the
							// static allTips.
							yield return DDZLongWangDouCardHelperIE.Tips(mycards, MonoSingleton<LWDManager>.Instance.topcards, MonoSingleton<LWDManager>.Instance.topCardTypeId, isBombGoGo);
							tipCard = DDZLongWangDouCardHelperIE.allTips;
						}
						// A positive landlord seat means the landlord is decided; both the reset
						// value -1 and 0 skip the per-seat doubling refresh.
						if (MonoSingleton<LWDManager>.Instance.dizhuSeatId > 0)
						{
							bottomCom.multiCom.ReconnectRefreshMultiJiabei(MonoSingleton<LWDManager>.Instance.tableseatDict);
						}
					}

					break;
			}

			// Runs for every state, including those not handled in the switch.
			bottomCom.multiCom.RefreshMultiWithStat(_tableInfo.stat, _tableInfo.config.basemulti, MonoSingleton<LWDManager>.Instance.tableInfo.playMode);

			canNext = true;
		}

		/// <summary>
		/// Shows the dragon-bomb or pair guide at most once per device, because tipsKey is saved as
		/// 1 once any group is found. It is skipped when there is no table info, the guide is
		/// disabled, topCardTypeId is 3 or more, or neither the player nor the top seat is the
		/// landlord.
		/// </summary>
		private void CheckLongDanOrDuiTips()
		{
			var tip = PlayerPrefs.GetInt(tipsKey, 0);
			if (MonoSingleton<LWDManager>.Instance.tableInfo == null || !MonoSingleton<LWDManager>.Instance.tableInfo.showGuideTip)
				return;
			if (tip == 1)
				return;
			if (MonoSingleton<LWDManager>.Instance.topCardTypeId >= 3)
				return;
			if ((MonoSingleton<LWDManager>.Instance.dizhuSeatId != MonoSingleton<LWDManager>.Instance.mySeatId) && (MonoSingleton<LWDManager>.Instance.dizhuSeatId != MonoSingleton<LWDManager>.Instance.topSeatId))
				return;

			// Each entry in ret is a group of card numbers, and r[0] is matched against the first
			// card of a run.
			var ret = DDZLongWangDouCardHelper.CheckLongDanOrDui(mycards, MonoSingleton<LWDManager>.Instance.topcards, MonoSingleton<LWDManager>.Instance.topCardTypeId);
			if (null != ret && ret.Count > 0)
			{
				PlayerPrefs.SetInt(tipsKey, 1);
		
				SetMyCardTipsState(true);
				var cardSize = myCardsTran.GetComponent<GridLayoutGroup>().cellSize;
				var cardSpacing = myCardsTran.GetComponent<GridLayoutGroup>().spacing;
				float baseWidth = cardSize.x;
				float baseHeight = cardSize.y + 30;
				float cardStepX = cardSize.x + cardSpacing.x;
				// cnt counts the active cards, so the last visible card can be told apart.
				var cnt = 0;
				for (int i = 0; i < myCardsTran.childCount; i++)
				{
					var card = myCardsTran.GetChild(i).GetComponent<LWDCardEndgameClickable>();
					if (card.gameObject.activeSelf)
						cnt += 1;
				}
				// For each group, the first active card whose number equals r[0] is framed, on the
				// assumption that the rest of the group sits in the next r.Count - 1 children.
				for (var i = 0; i < ret.Count; i++)
				{
					var r = ret[i];
					var selectCnt = -1;
					for (int j = 0; j < myCardsTran.childCount; j++)
					{
						var card = myCardsTran.GetChild(j).GetComponent<LWDCardEndgameClickable>();
						if (!card.gameObject.activeSelf)
							continue;
						selectCnt++;
						if (r[0] != card.cardnum)
							continue;
						var ni = j + r.Count - 1;
						// If the run would pass the last child, the method returns, and any
						// remaining groups get no frame.
						if (ni >= myCardsTran.childCount)
							return;
						var endCard = myCardsTran.GetChild(ni);
						var myCard = myCardsTran.GetChild(j);
						var localPos = myCard.localPosition;
						var endPos = endCard.localPosition;
						var selectFrame = GameObject.Instantiate(mySelectFrameTran, myBombSelectFrameTran);
						// A run ending on the last visible card is measured from the positions
						// plus one full card width. Otherwise the width is one step per card. For
						// example, with cellSize.x 100 and spacing.x -60, a pair gets 40 * 2 = 80,
						// plus 22 padding, which is 102.
						var sizeX = endPos.x - localPos.x + baseWidth;
						if (!(selectCnt == cnt - 1))
							sizeX = cardStepX * r.Count;
						sizeX += 22;
						selectFrame.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeX,
							baseHeight);
						// The frame starts half a card width plus 5 left of the first card, and is
						// as tall as the card plus 30.
						selectFrame.localPosition = new Vector3(localPos.x - baseWidth / 2f - 5, localPos.y, localPos.z);
						selectFrame.gameObject.SetActive(true);
						var img = selectFrame.GetComponent<Image>();
						// The frame fades in from alpha 0 over 0.5 s and yoyos 40 times, so it
						// pulses for about 20 s.
						img.color = new Color(img.color.r, img.color.g, img.color.b, 0.0f);
						img.DOColor(new Color(img.color.r, img.color.g, img.color.b, 1.0f), 0.5f)
							.SetLoops(40, LoopType.Yoyo);
						break;
					}
				}
			}
			else
			{
				SetMyCardTipsState(false);
			}
		}


		private void ClearMyCardTips()
		{
			// Destroy is deferred, so indexing the children while looping is stable.
			for (int i = 0; i < myBombSelectFrameTran.childCount; i++)
			{
				GameObject.Destroy(myBombSelectFrameTran.GetChild(i).gameObject);
			}
		}

		/// <summary>
		/// Always clears the old frames, even when switching the tips on, so CheckLongDanOrDuiTips
		/// starts from an empty frame container.
		/// </summary>
		private void SetMyCardTipsState(bool state)
		{
			myCardsTips.gameObject.SetActiveEx(state);
			ClearMyCardTips();
		}

		/// <summary>
		/// Seats 1, 2 and 3 take cards0, cards1 and cards2. Any other seat id leaves mycards null,
		/// and the Count read below then throws NullReferenceException.
		/// </summary>
		private IEnumerator GameReadyHandler(TableCallGameReady gameReady)
		{
			//重置区
			mycards = null;

			if (MonoSingleton<LWDManager>.Instance.mySeatId == 1)
			{
				mycards = gameReady.cards0;
			}
			else if (MonoSingleton<LWDManager>.Instance.mySeatId == 2)
			{
				mycards = gameReady.cards1;
			}
			else if (MonoSingleton<LWDManager>.Instance.mySeatId == 3)
			{
				mycards = gameReady.cards2;
			}
			DDZLongWangDouCardHelper.FindZhadanNum(mycards);
			List<CardInfo> cardInfos;
			for (int i = 0; i < myCardsTran.childCount; i++)
			{
				myCardsTran.GetChild(i).gameObject.SetActive(false);
			}
			mycardslist.Clear();
			cardInfos = new List<CardInfo>();
			for (int i = 0; i < mycards.Count; i++)
			{
				cardInfos.Add(new CardInfo(mycards[i]));
			}
			// The card infos are turned back into server numbers and then sorted for layout.
			cardInfos = CardCommon.GetCardListSortedLong(CardCommon.ConvertCardInfoList2SeverNumList(cardInfos));

			mycardZhaList = DDZLongWangDouCardHelper.FindZhadanList(mycards);
			GameCommon.ColorDebug("第2处刷新", Color.yellow);
			SetCardList(cardInfos, myCardsTran, mycardslist, true);
			SoundMgr.Instance.PlayVoice("fapai");
			yield return null;
			// Bomb frames are drawn one second later, after the dealt cards have been laid out.
			Sequence sq = DOTween.Sequence();
			sq.AppendInterval(1).AppendCallback(() =>
			{
				SetZhaSelectFrame(myCardsTran, myBombSelectFrameTran);
			});
			SoundMgr.Instance.PlayVoice("mopai");
			ShowRoomDesc();

			//显示龙牌的数量
			tipCom.leftSeatCard = 17;
			tipCom.rightSeatCard = 17;
			leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
			rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
			// A new hand starts from fixed counters: 17 shown cards for each opponent and 2 dragon
			// cards for every seat. This matches the reconnect path, where the shown count is the
			// card count minus dragonCardCount.
			tipCom.leftSeatLongCard = 2;
			tipCom.rightSeatLongCard = 2;
			tipCom.mySeatLongCard = 2;
			leftoperaCom.UpdateLongCardsNum(tipCom.leftSeatLongCard);
			rightoperaCom.UpdateLongCardsNum(tipCom.rightSeatLongCard);
			myPlayerHead.UpdateLongCardsNum(tipCom.mySeatLongCard);
			//新增历史牌局
			Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameReady.myCardNote;
			EventCenter.Instance.SendEvent(EventID.ReplayOptTable);
			// When another seat acts first, canNext is delayed by one second; when the player acts
			// first, it is set at once.
			if (gameReady.firstSeat != MonoSingleton<LWDManager>.Instance.mySeatId)
			{
				yield return new WaitForSeconds(1f);
				canNext = true;
			}
			else
			{
				canNext = true;
			}
		}
	}
}
