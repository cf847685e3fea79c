/*
 * Handles the end of a game round: it reads the result from LWDManager, works out whether the
 * local player won, sends share requests, and queues result popups. HandleGameWin builds the queue
 * in a fixed order: an optional gold effect, an optional special settlement, and always the normal
 * result. For the special settlement it first pushes card, multiplier and reward data into
 * SpecialJiesuanMgr. A coroutine waits, then shows only the first queued popup; each further popup
 * appears only when PlayShowJiesuan is called again. PopWindMgr's show switch stays off from the
 * start of the result until the normal popup opens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QFramework;
using DDZ.Table;
using DDZ.UI;
using UnityEngine;
using System.Collections;

namespace DDZ
{
	public class LWDJiesuanMgr : MonoSingleton<LWDJiesuanMgr>
	{
		/// <summary>
		/// Holds seat1..seat3 in seat order, so index mySeatId - 1 picks the local player's list.
		/// </summary>
		private List<List<object>> listSeat = new List<List<object>>();
		/// <summary>
		/// Keeps pending popups across calls; PlayShowJiesuan removes one per call, so leftover
		/// items from a game are shown before those queued for the next.
		/// </summary>
		private Queue<JiesuanPopType> showList = new Queue<JiesuanPopType>();
		public TableCallGameWin gameWinData;
		public bool isWin = false;
		public bool isKeepWin;
		public bool keepWinPay;
		//===================接受结算数据=======================
		public void ParseMsgGameWin()
		{
			// HandleGameWin reads both this field and its parameter; here they are the same
			// object.
			gameWinData = MonoSingleton<LWDManager>.Instance.gameWinData;
			QuickStartLogicCtrl.Instance.SendReqDizhuQuickStartPre();

			HandleGameWin(gameWinData);
		}

		private void HandleGameWin(TableCallGameWin gameWin)
		{


			QDebug.Log("HandleGameWin--->in gameWinData = " + gameWinData?.ToString() + ", gameWinData.stat " + gameWinData.stat?.ToString());
			// Must run before the share choice below, which branches on the result.
			isWin = UpdateResultType();
			// 打开游戏结算弹窗前清除其他所有弹窗
			MonoSingleton<PopWindMgr>.Instance.ClearPopWindShowList();
			MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(false);
			QDebug.Log("test--->isWin=" + isWin);
			if (isWin)
			{
				SendReqHallShare3ToGetBurialShare("newerRedEnvelope");

			}
			else
			{
				if (!string.IsNullOrEmpty(gameWin.firstLoseBurialId))
				{
					QDebug.Log("test--->");
					SendReqHallShare3ToGetBurialShare("firstLose");
				}
			}

			// The gold effect popup is queued only when a named gold effect exists.
			if (gameWinData.showEffects != null && gameWinData.showEffects.gold != null && !string.IsNullOrEmpty(gameWinData.showEffects.gold.name) && gameWinData.showEffects.gold.name.Length > 0)
			{
				showList.Enqueue(JiesuanPopType.EFFECT_GOLD_POP);
			}
			if (gameWinData.specialSettlement?.isShow == 1)
			{
				// Data must be set before the window is queued, since that window reads
				// SpecialJiesuanMgr when it opens.
				SetSpecialJiesuanData();
				showList.Enqueue(JiesuanPopType.SPECIAL_JIESUAN);
			}
			// Always queued last, so the normal result comes after any effect or special popup.
			showList.Enqueue(JiesuanPopType.NORMAL_JIESUAN_POP);

			Singleton<PochanMgr>.Instance.partitionChip = gameWin.partitionChip;

			MonoSingleton<GameFinishGiftMgr>.Instance.AddGift2Pop(gameWin, MonoSingleton<LWDManager>.Instance.mySeatId);

			float delayTime = 0f;
			// A chuntian value above 1 delays the first popup by 2.5 seconds; otherwise it opens
			// on the coroutine's first step.
			if (gameWinData.stat.chuntian > 1)
			{
				delayTime = 2.5f;
			}
			MonoSingleton<LobbyMgr>.Instance.IsNewUser = false;
			StartCoroutine(StartQueue(delayTime));
		}

		IEnumerator StartQueue(float delayTime)
		{
			yield return new WaitForSeconds(delayTime);
			// Opens only the first queued popup, and the calls below run right after it.
			PlayShowJiesuan();
			Singleton<NewYearCompetitionMgr>.Instance.CheckShowResult();
			Singleton<AnchorCompetitionMgr>.Instance.CheckShowResult();
			MonoSingleton<LWDManager>.Instance.inGame = false;
			MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
		}

		public void PlayShowJiesuan()
		{
			// An empty queue makes this a no-op, so extra calls are harmless.
			if (showList.Count <= 0)
			{
				return;
			}
			JiesuanPopType type = showList.Dequeue();
			switch (type)
			{
				case JiesuanPopType.EFFECT_GOLD_POP:
					// 金币加成
					MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanEffectGoldView>();
					break;
				case JiesuanPopType.SPECIAL_JIESUAN:
					MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISpecialJiesuanView>();
					break;
				case JiesuanPopType.NORMAL_JIESUAN_POP:
					MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(true);
					OpenJiesuanView();
					break;
				default:
					// An unknown type is skipped and the next queued item is tried at once.
					PlayShowJiesuan();
					break;

			}
		}

		void OpenJiesuanView()
		{
			// The result window opens only while the UITableLongWangDou window is active;
			// otherwise nothing is shown.
			if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableLongWangDou>())
			{
				if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIDefendingAnchorMainView>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIDefendingAnchorResultView>())
				{
					// When an anchor window is open, the result is moved to first sibling, so it
					// draws beneath that window, and the layer order is refreshed.
					MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanLWD>((o) =>
					{
						o.transform.SetAsFirstSibling();
						MonoSingleton<DDZUIMgr>.Instance.ForceUpdateLayerOrder("NormalLayer");
					});
				}
				else
				{
					MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanLWD>();
				}
				EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
			}
		}
		/// <summary>
		/// 判断结算类型
		/// </summary>
		/// <returns></returns>
		private bool UpdateResultType()
		{
			bool isUserWin = false;

			// The landlord wins when dizhuwin is 1 and the others win when it is 0; any other
			// value counts as a loss for every seat.
			if (MonoSingleton<LWDManager>.Instance.mySeatId == MonoSingleton<LWDManager>.Instance.dizhuSeatId)
			{
				if (gameWinData.dizhuwin == 1)
				{
					
					isUserWin = true;
				}
			}
			else
			{
				if (gameWinData.dizhuwin == 0)
				{
					
					isUserWin = true;
				}
			}
			return isUserWin;
		}
		/// <summary>
		/// 领取金额分享
		/// </summary>
		/// <param name="burialId">获取金额的分享</param>
		public void SendReqHallShare3ToGetBurialShare(string burialId)
		{
			// The package is created with a DizhuGetburialshareActionVo as its params, so the cast
			// below yields that object to fill.
			BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DizhuGetburialshareActionVo>("hall_share3", "get_burial_share");
			DizhuGetburialshareActionVo vo = package.@params as DizhuGetburialshareActionVo;
			vo.burialId = burialId;
			vo.urlParams = new Dictionary<string, string>();
			vo.urlParams.Add("userName", UserData.Instance.userName);
			QMsgService.Instance.SendMsg(package);
		}
		/// <summary>
		/// 设置保底特效结算数据
		/// </summary>
		void SetSpecialJiesuanData()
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

			List<CardInfo> cardlist = new List<CardInfo>();
			// Server card values are wrapped in CardInfo and then sorted before being stored.
			for (var i = 0; i < gameWinData.outCards.Count; i++)
			{
				cardlist.Add(new CardInfo(gameWinData.outCards[i]));
			}
			Singleton<SpecialJiesuanMgr>.Instance.cards = CardCommon.GetCardListSorted(cardlist, false);
			Singleton<SpecialJiesuanMgr>.Instance.isDizhu = MonoSingleton<LWDManager>.Instance.dizhuSeatId == MonoSingleton<LWDManager>.Instance.mySeatId;
			// multiType is 1 only when chuntian is exactly 2.
			Singleton<SpecialJiesuanMgr>.Instance.multiType = gameWinData.stat.chuntian == 2 ? 1 : 0;   //1是春天，0是非春天
			if (MonoSingleton<LWDManager>.Instance.mySeatId == MonoSingleton<LWDManager>.Instance.dizhuSeatId)
			{
				Singleton<SpecialJiesuanMgr>.Instance.multiCount = SetDizhuMulti();
			}
			else
			{
				// A farmer passes their own seatmulti entry; seat ids are 1-based, hence the minus
				// 1.
				Singleton<SpecialJiesuanMgr>.Instance.multiCount = SetNongMinMulti(MonoSingleton<LWDManager>.Instance.gameWinData.seatmulti[MonoSingleton<LWDManager>.Instance.mySeatId - 1]);
			}

			listSeat = new List<List<object>>();
			listSeat.Add(gameWinData.seat1);
			listSeat.Add(gameWinData.seat2);
			listSeat.Add(gameWinData.seat3);
			// The first element of the local seat's list is taken as the reward amount.
			Singleton<SpecialJiesuanMgr>.Instance.rewardCount = Convert.ToInt64(listSeat[MonoSingleton<LWDManager>.Instance.mySeatId - 1][0]);

		}
		/// <summary>
		/// 计算地主倍数
		/// </summary>
		private long SetDizhuMulti()
		{
			TableCallGameWin gameWinData = MonoSingleton<LWDManager>.Instance.gameWinData;
			// Each bomb doubles the total, so 3 bombs give 2^3 = 8.
			int boombMulti = (int)Math.Pow(2, gameWinData.stat.bomb); // 炸弹倍数
			int baseMulti = MonoSingleton<LWDManager>.Instance.tableInfo.config.basemulti; //底倍
			// A call count of zero or less counts as 1, so it never zeroes the product.
			int callCount = gameWinData.stat.call <= 0 ? 1 : gameWinData.stat.call;// 叫地主
			int seatMulti = 0;
			// Called only for the landlord, so the first branch is taken; if no seat matched,
			// seatMulti would stay 0 and so would the result.
			if (MonoSingleton<LWDManager>.Instance.mySeatId == MonoSingleton<LWDManager>.Instance.dizhuSeatId)
			{
				// Example: seatmulti [2,1,1] with the landlord in seat 1 gives 2 * (1 + 1) = 4.
				seatMulti = gameWinData.seatmulti[MonoSingleton<LWDManager>.Instance.dizhuSeatId - 1] * (gameWinData.seatmulti[MonoSingleton<LWDManager>.Instance.leftSeatId - 1] + gameWinData.seatmulti[MonoSingleton<LWDManager>.Instance.rightSeatId - 1]);
			}
			else if (MonoSingleton<LWDManager>.Instance.leftSeatId == MonoSingleton<LWDManager>.Instance.dizhuSeatId)
			{
				seatMulti = gameWinData.seatmulti[MonoSingleton<LWDManager>.Instance.dizhuSeatId - 1] * (gameWinData.seatmulti[MonoSingleton<LWDManager>.Instance.mySeatId - 1] + gameWinData.seatmulti[MonoSingleton<LWDManager>.Instance.rightSeatId - 1]);
			}
			else if (MonoSingleton<LWDManager>.Instance.rightSeatId == MonoSingleton<LWDManager>.Instance.dizhuSeatId)
			{
				seatMulti = gameWinData.seatmulti[MonoSingleton<LWDManager>.Instance.dizhuSeatId - 1] * (gameWinData.seatmulti[MonoSingleton<LWDManager>.Instance.leftSeatId - 1] + gameWinData.seatmulti[MonoSingleton<LWDManager>.Instance.mySeatId - 1]);
			}
			// Example: base 1, call 0 taken as 1, 2 bombs (4), bcmulti 1, seatMulti 4 and chuntian
			// 1 give 1*1*4*1*4*1 = 16.
			return baseMulti * callCount * boombMulti * gameWinData.stat.bcmulti * seatMulti * gameWinData.stat.chuntian;
		}
		/// <summary>
		/// 计算农民倍数
		/// </summary>
		/// <param name="seatMulti"></param>
		/// <returns></returns>
		private long SetNongMinMulti(int seatMulti)
		{
			TableCallGameWin gameWinData = MonoSingleton<LWDManager>.Instance.gameWinData;
			int boombMulti = (int)Math.Pow(2, gameWinData.stat.bomb); // 炸弹倍数
			int baseMulti = MonoSingleton<LWDManager>.Instance.tableInfo.config.basemulti; //底倍
			int dizhuSeatMulti = gameWinData.seatmulti[MonoSingleton<LWDManager>.Instance.dizhuSeatId - 1];
			int callCount = gameWinData.stat.call <= 0 ? 1 : gameWinData.stat.call;// 叫地主
			// Example: base 1, call 2, 1 bomb (2), bcmulti 1, own seat 1, chuntian 1 and landlord
			// seat 2 give 1*2*2*1*1*1*2 = 8.
			return baseMulti * callCount * boombMulti * gameWinData.stat.bcmulti * seatMulti * gameWinData.stat.chuntian * dizhuSeatMulti;
		}
	}
}
