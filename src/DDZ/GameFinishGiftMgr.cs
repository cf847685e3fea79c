/*
 * Builds the end-of-game popup queue for the local player's seat and also listens on the "dizhu"
 * message channel for bankrupt-chip state. AddGift2Pop is the entry point. It clears the previous
 * game's data, stores the settlement data and seat number, then runs the gift checks in a fixed
 * order. Most checks hand a PopWindData (type key plus sort weight) to PopWindMgr through
 * Add2ShowList. All checks read the shared _gameWinData and _mySeatId, and some leave results in
 * _winChip, _mianshuData, _baopeiData and _resurgenceWindowType for the popup windows to read. The
 * bankrupt message path only stores bankruptGiftResult and raises a UI event;
 * ClearBankruptWindowInfo later resets its flags.
 */
using System;
using System.Collections.Generic;
using DDZ;
using DDZ.UI;

namespace DDZ
{
	public class GameFinishGiftMgr : MonoSingleton<GameFinishGiftMgr>
	{
		/// <summary>
		/// Settlement data for the current game. Clear sets it to null, and AddGift2Pop then
		/// replaces it before any check runs, so every check reads only the latest game.
		/// </summary>
		public Table.TableCallGameWin _gameWinData;

		/// <summary>
		/// Built only when CheckMianShuGift takes the mianshu branch. Clear does not reset it, so
		/// it keeps the last built value until the next mianshu popup.
		/// </summary>
		public MianshuData _mianshuData;

		public BaopeiData _baopeiData;

		/// <summary>
		/// Seat number starting at 1. GetMySeatChip maps 1 to 4 onto seat1 to seat4, and
		/// refundCardInfo and GetWinChip index with _mySeatId - 1.
		/// </summary>
		public int _mySeatId;

		/// <summary>
		/// Chip change for this player, filled from GetWinChip by CheckMianShuGift (mianshu or
		/// baopei shown) and by CheckWinnerDoubleGift.
		/// </summary>
		public long _winChip;

		/// <summary>
		/// Layout chosen for the "pochangift" window: 0 by default, 1 when the revive bundle has
		/// two new products, 2 when it has one.
		/// </summary>
		public int _resurgenceWindowType;

		/// <summary>
		/// Last bankrupt result received from the server; it is set only by the message handler and
		/// its flags are cleared by ClearBankruptWindowInfo.
		/// </summary>
		public BankruptGiftResult bankruptGiftResult;

		protected override void RegisterMsg()
		{
			// The same delegate instance must be passed to UnregisterMsg in UnRegisterMsg, or the
			// handler stays subscribed.
			QMsgService.Instance.RegisterMsg("dizhu", GameFinishMsgRspHandler);
		}

		protected override void UnRegisterMsg()
		{
			QMsgService.Instance.UnregisterMsg("dizhu", GameFinishMsgRspHandler);
		}

		private void GameFinishMsgRspHandler(TMsgBody netPackage)
		{
			// Packages with no deserialized object carry nothing to read, so they are dropped
			// before the action name is checked.
			if (netPackage.registerObj == null)
			{
				return;
			}
			string actionName = netPackage.ActionName;
			// The "dizhu" channel carries many actions; this handler reacts only to
			// "bankruptChipState" and ignores all others.
			if (actionName == null || !(actionName == "bankruptChipState"))
			{
				return;
			}
			GameCommon.ColorDebug("tester say bankruptChipState");
			// The as-cast gives null for any other package type, and ?. then makes result null, so
			// nothing is stored and no event is raised.
			BankruptGiftPackage bankruptGiftPackage = netPackage.registerObj as BankruptGiftPackage;
			BankruptGiftResult result = bankruptGiftPackage?.result;
			if (result != null)
			{
				bankruptGiftResult = result;
				// The field is set before the event is sent, so listeners of UI_BANKRUPT_WINDOW
				// can read bankruptGiftResult at once.
				EventCenter.Instance.SendEvent(UIEventType.UI_BANKRUPT_WINDOW);
			}
		}

		public void AddGift2Pop(Table.TableCallGameWin gameWin, int mySeatId)
		{
			// Clear must run first. It drops the previous game's settlement and baopei data before
			// the new values are stored.
			Clear();
			_mySeatId = mySeatId;
			_gameWinData = gameWin;
			// Checks run in this order and pass these weights: dark-card tip 0, the failure chain
			// 5, 7 or 9, winner double 2, level up 1, dark-cards king 11. The five-star call sits
			// between them but queues nothing here.
			CheckDarkCardStarTip(0);
			CheckFailGift();
			Singleton<DDZFiveStarMgr>.Instance.GoToAppStoreFiveStar();
			CheckWinnerDoubleGift(2);
			CheckLevelUpGift(1);
			CheckDarkCardsKing(11);
		}

		private void CheckFailGift()
		{
			// In a replay no failure popup is queued and the infinite-coin gift request is not
			// sent either.
			if (MonoSingleton<ReplayManager>.Instance.isReplay)
			{
				return;
			}
			bool atXLTable = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableXL>();
			long chipsLeft = 0L;
			// chipsLeft is the chip count compared with the room's kick-out threshold. At an XL
			// table it is the user's chips plus table chips. Elsewhere it is entry 1 of the seat's
			// list, minus entry 0 when the seat's refund flag is set. For example, seat 2 with
			// seat2 = [-500, 3000] and refundCardInfo[1] true gives 3000 - (-500) = 3500.
			if (atXLTable)
			{
				chipsLeft = UserData.Instance.chip + UserData.Instance.tableChip;
			}
			else
			{
				chipsLeft = GetMySeatChip(1);
				// The count and _mySeatId > 0 tests keep _mySeatId - 1 inside refundCardInfo
				// before it is read.
				if (_gameWinData.refundCardInfo != null && _gameWinData.refundCardInfo.Count > _mySeatId - 1 && _mySeatId > 0 && _gameWinData.refundCardInfo[_mySeatId - 1])
				{
					chipsLeft -= GetMySeatChip(0);
				}
			}
			long kickOutCoin = 0L;
			bool hasKickOutCoin = false;
			// Only the first room of the selected session sets the kick-out threshold. With no
			// rooms, hasKickOutCoin stays false and the bankrupt branch is skipped.
			if (MonoSingleton<RoomMgr>.Instance.selectedSession.rooms != null && MonoSingleton<RoomMgr>.Instance.selectedSession.rooms.Count > 0)
			{
				kickOutCoin = MonoSingleton<RoomMgr>.Instance.selectedSession.rooms[0].kickOutCoin;
				hasKickOutCoin = true;
			}
			if (_gameWinData.@params != null && _gameWinData.@params.todoTask != null && _gameWinData.@params.todoTask.action == "pop_order" && _gameWinData.@params.todoTask.@params != null)
			{
				CheckFailPopWxjb(9);
			}
			else if (_gameWinData.topOnceMoreBundle)
			{
				Add2ShowList("topOnceMoreBundle", 9);
			}
			else if (_gameWinData.entryTicketReviveBundle != null)
			{
				MonoSingleton<RuChangKaMgr>.Instance.entryTicketGiftBundle = _gameWinData.entryTicketReviveBundle;
				Add2ShowList("entryTicketReviveBundle", 5);
			}
			else if (hasKickOutCoin && chipsLeft < kickOutCoin)
			{
				CheckPoChanGift(5);
			}
			else
			{
				CheckMianShuGift(7);
			}
			// This runs after whichever branch was chosen, so the infinite-coin gift info request
			// is independent of the chain.
			CheckFailPopWxjbGift();
		}

		private void CheckFailPopWxjb(int sortWeights)
		{
			// userState 0 and 2 queue nothing. For other states the info is handed to
			// UIWXJBGiftMgr first, because either path below reads it from there.
			if (_gameWinData.@params.todoTask.@params.userInfiniteCoinInfo != null && _gameWinData.@params.todoTask.@params.userInfiniteCoinInfo.userState != 0 && _gameWinData.@params.todoTask.@params.userInfiniteCoinInfo.userState != 2)
			{
				Singleton<UIWXJBGiftMgr>.Instance.wxjbTipType = 1;
				Singleton<UIWXJBGiftMgr>.Instance.wxjbUse = _gameWinData.@params.todoTask.@params.userInfiniteCoinInfo;
				Singleton<UIWXJBGiftMgr>.Instance.isRestartGame = false;
				// State 3 with isFirstAddCoin == 1 opens the free-tips window at once instead of
				// queuing "wuxianjinbi".
				if (Singleton<UIWXJBGiftMgr>.Instance.wxjbUse.userState == 3 && Singleton<UIWXJBGiftMgr>.Instance.wxjbUse.isFirstAddCoin == 1 && !MonoSingleton<ReplayManager>.Instance.isReplay)
				{
					MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIWXJBFreeTipsView>(null, null);
				}
				else
				{
					Add2ShowList("wuxianjinbi", sortWeights);
				}
			}
		}

		private void CheckFailPopWxjbGift()
		{
			if (_gameWinData.icPop)
			{
				Singleton<UIWXJBGiftMgr>.Instance.SendMsgWXGiftViewInfo(1);
			}
		}

		private bool CheckMianShuGift(int sortWeights)
		{
			// showType 2 selects mianshu and showType 1 selects baopei, so at most one of the two
			// flags can be true.
			bool showMianshu = _gameWinData.showType == 2 && _gameWinData.mianshu.visiable;
			bool showBaopei = _gameWinData.showType == 1 && _gameWinData.baopeiDic != null && _gameWinData.baopeiDic.visiable;
			if (showMianshu || showBaopei)
			{
				_winChip = GetWinChip();
			}
			if (showMianshu)
			{
				Table.Params2 @params = _gameWinData.mianshu.@params.sub_action.@params;
				_mianshuData = new MianshuData();
				_mianshuData.mianshuBuyType = _gameWinData.mianshu.buyType;
				_mianshuData.mianshuProductId = @params.id.ToString();
				_mianshuData.mianshuProductPrice = @params.price.ToString();
				_mianshuData.mianshuProductName = @params.name.ToString();
				_mianshuData.mianshuReturnCoin = _gameWinData.mianshu.lostCoin;
				_mianshuData.mianshuGiftCoin = _gameWinData.mianshu.packageCount;
				_mianshuData.mianshuTotalCoin = _gameWinData.mianshu.totalCoin;
				_mianshuData.mianshuCloseSeconds = _gameWinData.mianshu.closeSeconds;
				_mianshuData.mianshuOriginalPrice = _gameWinData.mianshu.originalPrice;
				_mianshuData.mianshuLastTimes = _gameWinData.mianshu.remainReturnShowTimes;
				_mianshuData.mianshuVipLevel = _gameWinData.mianshu.privilegeLevel;
				_mianshuData.mianshuVipExtraCoinNum = _gameWinData.mianshu.privilegeExtraCoin;
				_mianshuData.mianshuVipTotalCoinNum = _gameWinData.mianshu.privilegeTotalCoin;
				_mianshuData.mianshuIsBaochang = _gameWinData.mianshu.isBaochang;
				_mianshuData.showConfirmation = _gameWinData.mianshu.showConfirmation;
				// A privilege level of 0 or more picks the VIP variant, and only negative levels
				// use plain "mianshu". Contrast this with CheckZhuanYunGift, which needs a level
				// above 0.
				if (_mianshuData.mianshuVipLevel >= 0)
				{
					Add2ShowList("mianshuvip", sortWeights);
				}
				else
				{
					Add2ShowList("mianshu", sortWeights);
				}
			}
			else if (showBaopei)
			{
				_baopeiData = new BaopeiData();
				_baopeiData.baopeiLostCoin = _gameWinData.baopeiDic.lostCoin;
				_baopeiData.baopeiLastTimes = _gameWinData.baopeiDic.remainBaopeiTimes;
				_baopeiData.baopeiCloseSeconds = _gameWinData.baopeiDic.closeSeconds;
				Add2ShowList("baopei", sortWeights);
			}
			// The result is true when exactly one of the two popups was queued.
			return showMianshu || showBaopei;
		}

		private bool CheckZhuanYunGift(int sortWeights)
		{
			bool showZhuanyun = _gameWinData.todotask_zy != null && _gameWinData.todotask_zy.visiable;
			if (showZhuanyun)
			{
				SubActionParams @params = _gameWinData.todotask_zy.@params.sub_action.@params;
				string productId = @params.id;
				string price = @params.price;
				string displayName = @params.name;
				long chipAmount = @params.addchip;
				ZhuanyunMgr.Instance.UpdateZhuanyunMgrData(chipAmount, productId, price, displayName, "empty", "", 0, 0L, 0L);
				Add2ShowList("zhuanyun", sortWeights);
			}
			else
			{
				showZhuanyun = _gameWinData.newZhuanyunDict != null;
				if (showZhuanyun)
				{
					string productId2 = _gameWinData.newZhuanyunDict.productId;
					string price2 = _gameWinData.newZhuanyunDict.price;
					string displayName2 = _gameWinData.newZhuanyunDict.displayName;
					long chipAmount2 = _gameWinData.newZhuanyunDict.chipAmount;
					string demotionRoomName = _gameWinData.newZhuanyunDict.demotionRoomName;
					int privilegeLevel = _gameWinData.newZhuanyunDict.privilegeLevel;
					long privilegeExtraCoinNum = _gameWinData.newZhuanyunDict.privilegeExtraCoin;
					long privilegeTotalCoinNum = _gameWinData.newZhuanyunDict.privilegeTotalCoin;
					ZhuanyunMgr.Instance.UpdateZhuanyunMgrData(chipAmount2, productId2, price2, displayName2, "empty", demotionRoomName, privilegeLevel, privilegeExtraCoinNum, privilegeTotalCoinNum);
					// Here only a level above 0 picks "zhuanyunvip"; a level of 0 uses plain
					// "zhuanyun".
					if (privilegeLevel > 0)
					{
						Add2ShowList("zhuanyunvip", sortWeights);
					}
					else
					{
						Add2ShowList("zhuanyun", sortWeights);
					}
				}
			}
			return showZhuanyun;
		}

		private bool CheckPoChanGift(int sortWeights)
		{
			bool hasReviveBundle = _gameWinData.reviveBundle != null;
			if (hasReviveBundle)
			{
				// The window type is reset on every call, so a null product list or a count other
				// than 1 or 2 leaves 0 instead of a stale value.
				_resurgenceWindowType = 0;
				if (_gameWinData.reviveBundle.newProducts != null)
				{
					if (_gameWinData.reviveBundle.newProducts.Count == 2)
					{
						_resurgenceWindowType = 1;
					}
					else if (_gameWinData.reviveBundle.newProducts.Count == 1)
					{
						_resurgenceWindowType = 2;
					}
				}
				Add2ShowList("pochangift", sortWeights);
			}
			return hasReviveBundle;
		}

		/// <summary>
		/// Applies the same count-to-layout mapping as CheckPoChanGift, but to a bundle passed in
		/// by the caller, so it works without _gameWinData. It writes the same
		/// _resurgenceWindowType field.
		/// </summary>
		public bool CheckPoChanGift_Match(Table.ResurgenceGiftData reviveBundle, int sortWeights)
		{
			bool hasReviveBundle = reviveBundle != null;
			if (reviveBundle != null)
			{
				_resurgenceWindowType = 0;
				if (reviveBundle.newProducts != null)
				{
					if (reviveBundle.newProducts.Count == 2)
					{
						_resurgenceWindowType = 1;
					}
					else if (reviveBundle.newProducts.Count == 1)
					{
						_resurgenceWindowType = 2;
					}
				}
				Add2ShowList("pochangift", sortWeights);
			}
			return hasReviveBundle;
		}

		private bool CheckLevelUpGift(int sortWeights)
		{
			bool hasLevelUpPrompt = _gameWinData.roomLevelUpPrompt != null;
			if (hasLevelUpPrompt)
			{
				Add2ShowList("shengchang", sortWeights);
			}
			return hasLevelUpPrompt;
		}

		private bool CheckWinnerDoubleGift(int sortWeights)
		{
			bool hasWinnerDouble = _gameWinData.winnerDouble != null;
			if (hasWinnerDouble)
			{
				Add2ShowList("winnerfanbei", sortWeights);
				// Winner double also records this player's chip change for the popup, read through
				// GetWinChip.
				_winChip = GetWinChip();
			}
			return hasWinnerDouble;
		}

		private bool CheckDarkCardStarTip(int sortWeights)
		{
			DarkCardStarTip darkCardStarTip = _gameWinData.darkCardsMingXing;
			if (darkCardStarTip != null)
			{
				// The tip data is handed to DarkCardManager before queuing, so the window has it
				// when PopWindMgr shows it.
				MonoSingleton<DarkCardManager>.Instance.darkCardStarTip = darkCardStarTip;
				Add2ShowList("darkCardsMingXing", sortWeights);
			}
			return darkCardStarTip != null;
		}

		private bool CheckDarkCardsKing(int sortWeights)
		{
			Table.DarkCardsKingPop darkCardsKingPop = _gameWinData.darkCardsKingPop;
			if (darkCardsKingPop != null)
			{
				// The king popup data is stored on DarkCardsKingMgr before the entry is queued,
				// for the same reason.
				MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardsKingPopData = darkCardsKingPop;
				QDebug.Log("addGoodCommentToGameOver ... jiesuan");
				Add2ShowList("darkCardsKing", sortWeights);
			}
			return darkCardsKingPop != null;
		}

		public void Add2ShowList(string type, int sortWeights, Dictionary<string, object> param = null)
		{
			// No duplicate check is made here; each call adds one more entry, and param stays null
			// unless a caller supplies one.
			PopWindData popWindData = new PopWindData
			{
				type = type,
				sortWeights = sortWeights,
				paramsDic = param
			};
			MonoSingleton<PopWindMgr>.Instance.AddPopWindToShowList(popWindData);
		}

		private void Clear()
		{
			// _mianshuData, _winChip and _resurgenceWindowType are not reset here; each is
			// overwritten only when its check fires.
			_gameWinData = null;
			_baopeiData = null;
		}

		private long GetMySeatChip(int index)
		{
			if (_gameWinData != null)
			{
				// Seats 1 to 4 map to seat1 to seat4. Any other seat, a null list, an index beyond
				// the list, or null settlement data returns 0. For example, seat 3 with seat3 =
				// [200, 5000] and index 1 returns 5000.
				switch (_mySeatId)
				{
				case 1:
					if (_gameWinData.seat1 != null && index < _gameWinData.seat1.Count)
					{
						// The list elements are objects, so Convert.ToInt64 turns whatever numeric
						// form was deserialized into a long.
						return Convert.ToInt64(_gameWinData.seat1[index]);
					}
					break;
				case 2:
					if (_gameWinData.seat2 != null && index < _gameWinData.seat2.Count)
					{
						return Convert.ToInt64(_gameWinData.seat2[index]);
					}
					break;
				case 3:
					if (_gameWinData.seat3 != null && index < _gameWinData.seat3.Count)
					{
						return Convert.ToInt64(_gameWinData.seat3[index]);
					}
					break;
				case 4:
					if (_gameWinData.seat4 != null && index < _gameWinData.seat4.Count)
					{
						return Convert.ToInt64(_gameWinData.seat4[index]);
					}
					break;
				}
			}
			return 0L;
		}

		private long GetWinChip()
		{
			// At an XL table the change comes from XLManager's play-over info for this player's
			// turn seat, not from the seat lists.
			if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableXL>())
			{
				return MonoSingleton<XLManager>.Instance.playOverInfo.players[MonoSingleton<XLManager>.Instance.myTurnSeatID].deltaChips;
			}
			List<List<object>> list = new List<List<object>>();
			list.Add(_gameWinData.seat1);
			list.Add(_gameWinData.seat2);
			list.Add(_gameWinData.seat3);
			list.Add(_gameWinData.seat4);
			// Entry 0 of the seat's list is the chip change. For example, seat 1 with seat1 =
			// [-1200, 800] returns -1200. CheckFailGift subtracts this same entry for refunds.
			return Convert.ToInt64(list[_mySeatId - 1][0]);
		}

		public void ClearBankruptWindowInfo()
		{
			// The same two flags are cleared on both copies of the bankrupt state, each guarded
			// separately, because either copy may be absent.
			if (bankruptGiftResult != null)
			{
				bankruptGiftResult.haveStartupFund = false;
				bankruptGiftResult.bankruptWindow = false;
			}
			if (_gameWinData != null && _gameWinData.bankruptChipState != null)
			{
				_gameWinData.bankruptChipState.haveStartupFund = false;
				_gameWinData.bankruptChipState.bankruptWindow = false;
			}
		}
	}
}
