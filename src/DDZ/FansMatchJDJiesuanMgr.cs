/*
 * Runs the end-of-hand settlement for the fans-match table once the manager holds the game-win
 * message. ParseMsgGameWin copies that message, sends a quick-start request and decides the win,
 * then queues pop-up types (gold effect, special settlement, normal settlement) that
 * PlayShowJiesuan opens one per call. For the special settlement it fills SpecialJiesuanMgr with
 * product data, the sorted played cards and the player's multiplier, computed from base, call,
 * bomb, bcmulti, seat and chuntian multipliers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ;
using DDZ.Table;
using DDZ.UI;
using QFramework;
using UnityEngine;

namespace DDZ
{
	public class FansMatchJDJiesuanMgr : MonoSingleton<FansMatchJDJiesuanMgr>
	{
		public TableCallGameWin gameWinData;

		public bool isWin;

		public bool isKeepWin;

		public bool keepWinPay;

		private List<List<object>> listSeat = new List<List<object>>();

		/// <summary>
		/// Pop-ups waiting to be shown, in the order HandleGameWin queued them.
		/// </summary>
		private Queue<JiesuanPopType> showList = new Queue<JiesuanPopType>();

		public void ParseMsgGameWin()
		{
			gameWinData = MonoSingleton<FansMatchJDManager>.Instance.gameWinData;
			QuickStartLogicCtrl.Instance.SendReqDizhuQuickStartPre();
			HandleGameWin(gameWinData);
		}

		private void HandleGameWin(TableCallGameWin gameWin)
		{
			QDebug.Log("HandleGameWin--->in gameWinData = " + gameWinData?.ToString() + ", gameWinData.stat " + gameWinData.stat);
			// Must run before the share requests, which depend on the win result.
			isWin = UpdateResultType();
			MonoSingleton<PopWindMgr>.Instance.ClearPopWindShowList();
			// Other pop-ups are cleared and held back; the switch is turned on again only when the
			// normal settlement window is dequeued.
			MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(false);
			QDebug.Log("test--->isWin=" + isWin);
			if (isWin)
			{
				SendReqHallShare3ToGetBurialShare("newerRedEnvelope");
			}
			else if (!string.IsNullOrEmpty(gameWin.firstLoseBurialId))
			{
				QDebug.Log("test--->");
				SendReqHallShare3ToGetBurialShare("firstLose");
			}
			if (gameWinData.showEffects != null && gameWinData.showEffects.gold != null && !string.IsNullOrEmpty(gameWinData.showEffects.gold.name))
			{
				showList.Enqueue(JiesuanPopType.EFFECT_GOLD_POP);
			}
			if (gameWinData.specialSettlement?.isShow == 1)
			{
				SetSpecialJiesuanData();
				showList.Enqueue(JiesuanPopType.SPECIAL_JIESUAN);
			}
			showList.Enqueue(JiesuanPopType.NORMAL_JIESUAN_POP);
			Singleton<PochanMgr>.Instance.partitionChip = gameWin.partitionChip;
			MonoSingleton<GameFinishGiftMgr>.Instance.AddGift2Pop(gameWin, MonoSingleton<FansMatchJDManager>.Instance.mySeatId);
			float delayTime = 0f;
			// A chuntian value above 1 delays the first pop-up by 2.5 seconds; otherwise it opens
			// after a zero-second wait.
			if (gameWinData.stat.chuntian > 1)
			{
				delayTime = 2.5f;
			}
			MonoSingleton<LobbyMgr>.Instance.IsNewUser = false;
			StartCoroutine(StartQueue(delayTime));
		}

		private IEnumerator StartQueue(float delayTime)
		{
			yield return new WaitForSeconds(delayTime);
			PlayShowJiesuan();
			Singleton<NewYearCompetitionMgr>.Instance.CheckShowResult();
			Singleton<AnchorCompetitionMgr>.Instance.CheckShowResult();
			MonoSingleton<FansMatchJDManager>.Instance.inGame = false;
			MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
		}

		/// <summary>
		/// Opens at most one window per call, and entries left in the queue wait for the next call;
		/// an unrecognised type is skipped by recursing to the next entry.
		/// </summary>
		public void PlayShowJiesuan()
		{
			if (showList.Count <= 0)
			{
				return;
			}
			switch (showList.Dequeue())
			{
			case JiesuanPopType.EFFECT_GOLD_POP:
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanEffectGoldView>();
				break;
			case JiesuanPopType.NORMAL_JIESUAN_POP:
				MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(true);
				OpenJiesuanView();
				break;
			case JiesuanPopType.SPECIAL_JIESUAN:
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISpecialJiesuanView>();
				break;
			default:
				PlayShowJiesuan();
				break;
			}
		}

		private void OpenJiesuanView()
		{
			// The settlement window opens only while the fans-match table window is active; if it
			// is not, the dequeued entry is dropped.
			if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch>())
			{
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanJD_FansMatch>();
				EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
			}
		}

		private bool UpdateResultType()
		{
			bool result = false;
			if (MonoSingleton<FansMatchJDManager>.Instance.mySeatId == MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId)
			{
				if (gameWinData.dizhuwin == 1)
				{
					result = true;
				}
			}
			else if (gameWinData.dizhuwin == 0)
			{
				result = true;
			}
			return result;
		}

		public void SendReqHallShare3ToGetBurialShare(string burialId)
		{
			BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage<DizhuGetburialshareActionVo>("hall_share3", "get_burial_share");
			DizhuGetburialshareActionVo dizhuGetburialshareActionVo = baseSendPackage.@params as DizhuGetburialshareActionVo;
			dizhuGetburialshareActionVo.burialId = burialId;
			dizhuGetburialshareActionVo.urlParams = new Dictionary<string, string>();
			dizhuGetburialshareActionVo.urlParams.Add("userName", UserData.Instance.userName);
			QMsgService.Instance.SendMsg(baseSendPackage);
		}

		private void SetSpecialJiesuanData()
		{
			if (gameWinData.specialSettlement != null)
			{
				Singleton<SpecialJiesuanMgr>.Instance.diamondCount = gameWinData.specialSettlement.diamondCount;
				Singleton<SpecialJiesuanMgr>.Instance.roomId = gameWinData.specialSettlement.roomId;
				Singleton<SpecialJiesuanMgr>.Instance.product = new ProductInfo();
				Singleton<SpecialJiesuanMgr>.Instance.product.id = gameWinData.specialSettlement.id;
				Singleton<SpecialJiesuanMgr>.Instance.product.name = gameWinData.specialSettlement.name;
				Singleton<SpecialJiesuanMgr>.Instance.product.price = gameWinData.specialSettlement.price;
				Singleton<SpecialJiesuanMgr>.Instance.product.buy_type = gameWinData.specialSettlement.buy_type;
			}
			// The played cards are wrapped, sorted and handed over for display.
			List<CardInfo> list = new List<CardInfo>();
			for (int i = 0; i < gameWinData.outCards.Count; i++)
			{
				list.Add(new CardInfo(gameWinData.outCards[i]));
			}
			Singleton<SpecialJiesuanMgr>.Instance.cards = CardCommon.GetCardListSorted(list);
			Singleton<SpecialJiesuanMgr>.Instance.isDizhu = MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager>.Instance.mySeatId;
			// multiType is 1 only when chuntian is exactly 2.
			Singleton<SpecialJiesuanMgr>.Instance.multiType = ((gameWinData.stat.chuntian == 2) ? 1 : 0);
			if (MonoSingleton<FansMatchJDManager>.Instance.mySeatId == MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId)
			{
				Singleton<SpecialJiesuanMgr>.Instance.multiCount = SetDizhuMulti();
			}
			else
			{
				// Seat ids are 1-based, so seat id minus one indexes seatmulti and listSeat.
				Singleton<SpecialJiesuanMgr>.Instance.multiCount = SetNongMinMulti(MonoSingleton<FansMatchJDManager>.Instance.gameWinData.seatmulti[MonoSingleton<FansMatchJDManager>.Instance.mySeatId - 1]);
			}
			listSeat = new List<List<object>>();
			listSeat.Add(gameWinData.seat1);
			listSeat.Add(gameWinData.seat2);
			listSeat.Add(gameWinData.seat3);
			// The reward is the first element of the local seat's list, where seat1, seat2 and
			// seat3 stand for seat ids 1 to 3.
			Singleton<SpecialJiesuanMgr>.Instance.rewardCount = Convert.ToInt64(listSeat[MonoSingleton<FansMatchJDManager>.Instance.mySeatId - 1][0]);
		}

		/// <summary>
		/// Only called when the local player is landlord, so the first branch applies. Example:
		/// basemulti 1, call 3, bomb 2 (bomb multiplier 4), bcmulti 1, landlord seatmulti 2,
		/// farmers 1 and 2 (2 × 3 = 6), chuntian 1 gives 1 × 3 × 4 × 1 × 6 × 1 = 72.
		/// </summary>
		private long SetDizhuMulti()
		{
			TableCallGameWin tableCallGameWin = MonoSingleton<FansMatchJDManager>.Instance.gameWinData;
			int bombMulti = (int)Math.Pow(2.0, tableCallGameWin.stat.bomb);
			int basemulti = MonoSingleton<FansMatchJDManager>.Instance.tableInfo.config.basemulti;
			// A call value of zero or less counts as 1, so the product never collapses to zero
			// from calling.
			int callMulti = ((tableCallGameWin.stat.call <= 0) ? 1 : tableCallGameWin.stat.call);
			int seatMultiProduct = 0;
			if (MonoSingleton<FansMatchJDManager>.Instance.mySeatId == MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId)
			{
				seatMultiProduct = tableCallGameWin.seatmulti[MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId - 1] * (tableCallGameWin.seatmulti[MonoSingleton<FansMatchJDManager>.Instance.leftSeatId - 1] + tableCallGameWin.seatmulti[MonoSingleton<FansMatchJDManager>.Instance.rightSeatId - 1]);
			}
			else if (MonoSingleton<FansMatchJDManager>.Instance.leftSeatId == MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId)
			{
				seatMultiProduct = tableCallGameWin.seatmulti[MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId - 1] * (tableCallGameWin.seatmulti[MonoSingleton<FansMatchJDManager>.Instance.mySeatId - 1] + tableCallGameWin.seatmulti[MonoSingleton<FansMatchJDManager>.Instance.rightSeatId - 1]);
			}
			else if (MonoSingleton<FansMatchJDManager>.Instance.rightSeatId == MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId)
			{
				seatMultiProduct = tableCallGameWin.seatmulti[MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId - 1] * (tableCallGameWin.seatmulti[MonoSingleton<FansMatchJDManager>.Instance.leftSeatId - 1] + tableCallGameWin.seatmulti[MonoSingleton<FansMatchJDManager>.Instance.mySeatId - 1]);
			}
			return basemulti * callMulti * bombMulti * tableCallGameWin.stat.bcmulti * seatMultiProduct * tableCallGameWin.stat.chuntian;
		}

		/// <summary>
		/// Example: basemulti 1, call 2, bomb 1 (multiplier 2), bcmulti 1, own seatMulti 2,
		/// chuntian 1, landlord seatmulti 2 gives 1 × 2 × 2 × 1 × 2 × 1 × 2 = 16.
		/// </summary>
		private long SetNongMinMulti(int seatMulti)
		{
			TableCallGameWin tableCallGameWin = MonoSingleton<FansMatchJDManager>.Instance.gameWinData;
			int bombMulti = (int)Math.Pow(2.0, tableCallGameWin.stat.bomb);
			int basemulti = MonoSingleton<FansMatchJDManager>.Instance.tableInfo.config.basemulti;
			int dizhuSeatMulti = tableCallGameWin.seatmulti[MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId - 1];
			int callMulti = ((tableCallGameWin.stat.call <= 0) ? 1 : tableCallGameWin.stat.call);
			return basemulti * callMulti * bombMulti * tableCallGameWin.stat.bcmulti * seatMulti * tableCallGameWin.stat.chuntian * dizhuSeatMulti;
		}
	}
}
