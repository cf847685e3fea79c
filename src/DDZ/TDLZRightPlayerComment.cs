using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
	public class TDLZRightPlayerComment : MonoBehaviour
	{
		/// <summary>
		/// Parent of the card objects this seat has played; ClearOutCards and GrayOutAllCard walk
		/// its children.
		/// </summary>
		private Transform outcardsTran;

		/// <summary>
		/// Effect anchor found two levels up the hierarchy, under the shared BottomParent, rather
		/// than under this seat.
		/// </summary>
		private Transform fxUiPosTran;

		/// <summary>
		/// Container whose children are mutually exclusive markers; ShowOutOp keeps at most one of
		/// them active.
		/// </summary>
		private Transform showOps;

		private Transform buchuTrans;

		private Transform jiabeiTrans;

		private Transform bujiabeiTrans;

		private Transform superJiabeiTrans;

		private Transform bujiaoTrans;

		private Transform jiaodizhuTrans;

		private Transform buqiangTrans;

		private Transform grabdizhuTrans;

		private Transform fen1Trans;

		private Transform fen2Trans;

		private Transform fen3Trans;

		/// <summary>
		/// The Clock child under ShowOps, so showing the countdown hides any other marker through
		/// ShowOutOp.
		/// </summary>
		private Transform naozhongTrans;

		private GameObject paishuObj;

		private GameObject jingshidengObj;

		private Text cardNumTxt;

		public TableClock tableClock;

		/// <summary>
		/// Last seat state applied; -1 until Awake calls UpdateState(0). OutCardsHandler only plays
		/// live cards while this is 30.
		/// </summary>
		private int curStat = -1;

		public int cardnum = 17;

		/// <summary>
		/// Last card count seen by UpdateCardsNum, so the low-card voice plays once per new value
		/// rather than on every refresh.
		/// </summary>
		private int localCardNumSave;

		/// <summary>
		/// Lookups run in this order because UpdateState(0) needs showOps and outcardsTran, and the
		/// clock component is added and initialised before anything can start a countdown.
		/// </summary>
		private void Awake()
		{
			outcardsTran = base.transform.Find("outCardList");
			fxUiPosTran = base.transform.parent.parent.transform.Find("BottomParent/FxUiPos_Right");
			showOps = base.transform.Find("ShowOps");
			buchuTrans = showOps.Find("buchu");
			jiabeiTrans = showOps.Find("jiabei");
			bujiabeiTrans = showOps.Find("bujiabei");
			superJiabeiTrans = showOps.Find("superJiabei");
			bujiaoTrans = showOps.Find("bujiao");
			jiaodizhuTrans = showOps.Find("jiaodizhu");
			buqiangTrans = showOps.Find("buqiang");
			grabdizhuTrans = showOps.Find("grabdizhu");
			fen1Trans = showOps.Find("1fen");
			fen2Trans = showOps.Find("2fen");
			fen3Trans = showOps.Find("3fen");
			naozhongTrans = showOps.Find("Clock");
			tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
			tableClock.Init();
			paishuObj = base.transform.Find("DisplayTrans/CardCount").gameObject;
			cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
			jingshidengObj = base.transform.Find("jingshideng").gameObject;
			UpdateState(0);
			paishuObj.SetActive(value: false);
			jingshidengObj.SetActive(value: false);
			UpdateCardBack();
			OnAddListener();
		}

		/// <summary>
		/// Unregistering here keeps EventCenter from calling UpdateMyDecoration on a destroyed
		/// component.
		/// </summary>
		private void OnDestroy()
		{
			OnRemoveListener();
		}

		private void OnAddListener()
		{
			EventCenter.Instance.Register(4206, UpdateMyDecoration);
		}

		private void OnRemoveListener()
		{
			EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
		}

		private void UpdateMyDecoration()
		{
			UpdateCardBack();
		}

		/// <summary>
		/// The card-count badge's Image is handed to TableManager to restyle. This runs once from
		/// Awake and again on event 4206.
		/// </summary>
		public void UpdateCardBack()
		{
			Image cardBg = base.transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
			if (cardBg != null)
			{
				MonoSingleton<TableManager>.Instance.ChangeCardBg(cardBg);
			}
		}

		/// <summary>
		/// Object.Destroy is deferred to the end of the frame, so childCount and the indices stay
		/// stable while the loop runs. The objects are also deactivated so they vanish at once.
		/// </summary>
		public void ClearOutCards()
		{
			ShowOutOp(null);
			for (int i = 0; i < outcardsTran.childCount; i++)
			{
				outcardsTran.GetChild(i).gameObject.SetActive(value: false);
				UnityEngine.Object.Destroy(outcardsTran.GetChild(i).gameObject);
			}
		}

		/// <summary>
		/// Restores the whole seat view from a snapshot. States 0 and 20 only reset it. State 30
		/// also resets, then picks what to show from tableState. With 15, this seat gets a
		/// 10-second clock if it is to act, otherwise its grab or call result. With 18, a 3-second
		/// clock if double is still 0, otherwise its jiabei marker. With 20, a clock if acting,
		/// else its cards if it holds the top play.
		/// </summary>
		public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
		{
			curStat = tseat.state;
			switch (tseat.state)
			{
			case 0:
			case 20:
				ClearOutCards();
				ShowOutOp(null);
				paishuObj.SetActive(value: false);
				jingshidengObj.SetActive(value: false);
				break;
			case 30:
				ClearOutCards();
				ShowOutOp(null);
				paishuObj.SetActive(value: false);
				jingshidengObj.SetActive(value: false);
				if (tableState == 15)
				{
					if (MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.nowop == MonoSingleton<TiandilaiziManager>.Instance.rightSeatId)
					{
						OpreateAll(10);
					}
					else if (MonoSingleton<TiandilaiziManager>.Instance.callModeGrab)
					{
						OutShowGrab(tseat.call2);
					}
					else
					{
						OutShowCall(tseat.call);
					}
					break;
				}
				if (tableState == 18)
				{
					if (tseat.@double == 0)
					{
						OpreateAll(3);
					}
					else
					{
						OutShowJiabei(tseat.@double);
					}
					break;
				}
				if (tableState != 20)
				{
					break;
				}
				if (MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.nowop == MonoSingleton<TiandilaiziManager>.Instance.rightSeatId)
				{
					OpreateAll(10);
				}
				else if (MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.topseat == MonoSingleton<TiandilaiziManager>.Instance.rightSeatId)
				{
					// Rebuilds the current top play on this seat. Each card is marked with the
					// dizhu flag when this seat is the dizhu.
					foreach (CardInfo item in CardCommon.GetCardListSorted(MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.topcard))
					{
						GameObject cardObj = UnityEngine.Object.Instantiate(_cardPrefab_M, outcardsTran);
						cardObj.transform.LocalNormalize();
						cardObj.AddComponent<TDLZCardEndComponent>().SetCardInfoByServerNum(item.ServerNum);
						cardObj.GetComponent<TDLZCardEndComponent>().SetDizhuShow(MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId == MonoSingleton<TiandilaiziManager>.Instance.rightSeatId);
					}
				}
				else if (MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.topseat == MonoSingleton<TiandilaiziManager>.Instance.mySeatId && MonoSingleton<TiandilaiziManager>.Instance.tableInfo.stat.nowop == MonoSingleton<TiandilaiziManager>.Instance.leftSeatId)
				{
					ShowOutOp(buchuTrans);
				}
				break;
			}
		}

		/// <summary>
		/// State 199 hides markers and the badge but keeps played cards on screen. State 30 changes
		/// nothing but curStat, which enables OutCardsHandler.
		/// </summary>
		public void UpdateState(int state)
		{
			curStat = state;
			switch (state)
			{
			case 0:
				ShowOutOp(null);
				paishuObj.SetActive(value: false);
				jingshidengObj.SetActive(value: false);
				ClearOutCards();
				break;
			case 20:
				ClearOutCards();
				ShowOutOp(null);
				paishuObj.SetActive(value: false);
				jingshidengObj.SetActive(value: false);
				break;
			case 199:
				ShowOutOp(null);
				paishuObj.SetActive(value: false);
				jingshidengObj.SetActive(value: false);
				break;
			case 30:
				break;
			}
		}

		/// <summary>
		/// Assumes every child carries TDLZCardEndComponent, which holds for children created by
		/// this class's own card-building code.
		/// </summary>
		public void GrayOutAllCard()
		{
			for (int i = 0; i < outcardsTran.childCount; i++)
			{
				outcardsTran.GetChild(i).GetComponent<TDLZCardEndComponent>().SetGrayShow(isShow: true);
			}
		}

		/// <summary>
		/// Live plays are ignored unless curStat is 30. islast bypasses that check and draws the
		/// cards greyed, with the row-slide animation and without effects or voices. A null or
		/// empty list is a pass: markers are cleared and, when live, buchu is shown with a pass
		/// voice.
		/// </summary>
		public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, bool islast = false)
		{
			string voice = "";
			if (curStat != 30 && !islast)
			{
				return;
			}
			if (outcards == null || outcards.Count == 0)
			{
				ShowOutOp(null);
				if (!islast)
				{
					ShowOutOp(buchuTrans);
					// Both flags compare against the dizhu seat: one for the local player, one for
					// the right seat. They feed the voice choice together with the current top
					// cards.
					bool isFirstOut3 = MonoSingleton<TiandilaiziManager>.Instance.mySeatId != MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId;
					bool isThisOut = MonoSingleton<TiandilaiziManager>.Instance.rightSeatId != MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId;
					voice = TableVoiceHelper.YaoBuQi(MonoSingleton<TiandilaiziManager>.Instance.rightGender, isFirstOut3, MonoSingleton<TiandilaiziManager>.Instance.topcards, isThisOut);
					if (voice != null)
					{
						SoundMgr.Instance.PlayVoice(voice);
					}
				}
			}
			else
			{
				if (!islast)
				{
					// The recognised group type is only passed to the bomb effect in case 13.
					// outCardType alone selects the effect and sound.
					CardGroupType cardlist = CardUtil.GetCardGroupType(CardCommon.FixedCardListSorted(CardCommon.GetCardListSorted(outcards)), out int _);
					switch (outCardType)
					{
					case 8:
					case 9:
					case 10:
						// Wide screens find FxPai two levels up, other layouts three levels up.
						MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", GameCommon.IsWideScreen() ? base.transform.parent.parent.Find("BottomParent/FxPai") : base.transform.parent.parent.parent.Find("BottomParent/FxPai"));
						SoundMgr.Instance.PlayVoice("plane");
						break;
					case 7:
						MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran);
						SoundMgr.Instance.PlayVoice("liandui");
						break;
					case 6:
						MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran);
						SoundMgr.Instance.PlayVoice("shunzi");
						break;
					case 13:
						MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx_PlayCardBomb2D(1002, GameCommon.IsWideScreen() ? base.transform.parent.parent.Find("BottomParent/FxPai") : base.transform.parent.parent.parent.Find("BottomParent/FxPai"), cardlist, outcards.Count);
						SoundMgr.Instance.PlayVoice("bomb");
						break;
					case 14:
						MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx_PlayCardRocket2D(fxUiPosTran, GameCommon.IsWideScreen() ? base.transform.parent.parent.Find("BottomParent/FxPai") : base.transform.parent.parent.parent.Find("BottomParent/FxPai"));
						SoundMgr.Instance.PlayVoice("rocket");
						break;
					}
				}
				List<CardInfo> cardListSorted = CardCommon.GetCardListSorted(outcards);
				List<int> serverNums = new List<int>();
				for (int i = 0; i < cardListSorted.Count; i++)
				{
					serverNums.Add(cardListSorted[i].ServerNum);
				}
				// Rendered order comes from OutCardsDoubleSort, not from the incoming order.
				serverNums = OutCardsDoubleSort(serverNums);
				int index = 0;
				foreach (int item in serverNums)
				{
					GameObject tmpcopy = UnityEngine.Object.Instantiate(_cardPrefab_M, outcardsTran);
					tmpcopy.transform.LocalNormalize();
					TDLZCardEndComponent endComponent = tmpcopy.AddComponent<TDLZCardEndComponent>();
					endComponent.SetCardInfoByServerNum(item, doRotate: false);
					endComponent.SetDizhuShow(isShow: false);
					endComponent.SetGrayShow(islast);
					// Live entry animation: the card starts invisible at scale 1.08 and fades in
					// over 0.035s while scaling to OutCardNarrowScale. It then scales back to 1
					// over 0.1s. Its Panel rises 4 units and returns in the same two steps.
					if (!islast)
					{
						tmpcopy.transform.DOKill();
						CanvasGroup canvasGroup = tmpcopy.gameObject.GetOrAddComponent<CanvasGroup>();
						canvasGroup.alpha = 0f;
						tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
						canvasGroup.DOFade(1f, 0.035f);
						tmpcopy.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete = delegate
						{
							tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
						};
						Transform panel = tmpcopy.transform.Find("Panel");
						float initPosY = panel.localPosition.y;
						float raisedY = panel.localPosition.y + 4f;
						panel.DOKill();
						Tweener obj = panel.DOLocalMoveY(raisedY, 0.035f).SetEase(Ease.Linear);
						obj.onComplete = delegate
						{
							panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
						};
					}
					else
					{
						OneCardShowLastAni(index, tmpcopy.transform.Find("Panel"), serverNums.Count);
					}
					index++;
				}
				// Only the last child gets the dizhu flag, since Instantiate with a parent appends
				// each new card at the end.
				outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<TDLZCardEndComponent>().SetDizhuShow(MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId == MonoSingleton<TiandilaiziManager>.Instance.rightSeatId);
				if (!islast)
				{
					// Opening a new round uses the ChuPai voice. Otherwise the GuanPai voice gets
					// the same seat flags as the pass voice plus the played cards.
					if (MonoSingleton<TiandilaiziManager>.Instance.isNewRound)
					{
						voice = TableVoiceHelper.ChuPai(MonoSingleton<TiandilaiziManager>.Instance.rightGender, outcards, outCardType);
						if (voice != null)
						{
							SoundMgr.Instance.PlayVoice(voice);
						}
						return;
					}
					bool isFirstOut = MonoSingleton<TiandilaiziManager>.Instance.mySeatId != MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId;
					bool isThisOut2 = MonoSingleton<TiandilaiziManager>.Instance.rightSeatId != MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId;
					voice = TableVoiceHelper.GuanPai(MonoSingleton<TiandilaiziManager>.Instance.rightGender, isFirstOut, MonoSingleton<TiandilaiziManager>.Instance.topcards, isThisOut2, outcards, outCardType);
					if (voice != null)
					{
						SoundMgr.Instance.PlayVoice(voice);
					}
				}
			}
		}

		/// <summary>
		/// Lays cards out in rows of 9, filled right to left, and slides each one in. Index 0
		/// starts 8*43.8 = 350.4 to the right on row 0. Index 10 (row 1, column 1) starts 7*43.8 =
		/// 306.6 right and 46.5 up. Each card moves to x-10 over 0.16 + (8 - column)*0.016 - 0.016
		/// seconds, then settles at x over 0.016s. For index 0 that is 0.272s.
		/// </summary>
		private void OneCardShowLastAni(int index, Transform _panel, int allNum)
		{
			float x = _panel.localPosition.x;
			float y = _panel.localPosition.y;
			int perRow = 9;
			float offsetX = (perRow - 1 - index % perRow) * 43.8f;
			float offsetY = index / perRow * 46.5f;
			_panel.localPosition = new Vector3(x + offsetX, y + offsetY, _panel.localPosition.z);
			float closeTime = 0.016f;
			float moveTime = 0.16f + (perRow - 1 - index % perRow) * closeTime - closeTime;
			// Cards beyond the first row stay hidden until a delay of 0.33s per row has passed.
			// Their Y tween then brings them down to the base row and reactivates them, while X
			// slides the same way as row 0.
			if (index >= perRow)
			{
				_panel.gameObject.SetActive(value: false);
				_panel.DOKill();
				_panel.DOLocalMoveX(x - 10f, moveTime).SetEase(Ease.Linear).SetDelay(index / perRow * 0.33f)
					.onComplete = delegate
				{
					_panel.DOLocalMoveX(x, closeTime).SetEase(Ease.Linear);
				};
				_panel.DOLocalMoveY(y, 0.01f).SetEase(Ease.Linear).SetDelay(index / perRow * 0.33f)
					.onComplete = delegate
				{
					_panel.gameObject.SetActive(value: true);
				};
			}
			else
			{
				_panel.DOKill();
				Tweener obj2 = _panel.DOLocalMoveX(x - 10f, moveTime).SetEase(Ease.Linear);
				obj2.onComplete = delegate
				{
					_panel.DOLocalMoveX(x, closeTime).SetEase(Ease.Linear);
				};
			}
		}

		/// <summary>
		/// The countdown starts from now. OpreateStartJiabei instead starts it from the manager's
		/// jiabei start time, so elapsed time counts against it.
		/// </summary>
		public void OpreateAll(int selfOpTime)
		{
			ShowOutOp(naozhongTrans);
			tableClock.PlayCountdown(DateTime.Now, selfOpTime);
		}

		public void OpreateStartJiabei(int selfOpTime)
		{
			ClearOutCards();
			ShowOutOp(naozhongTrans);
			tableClock.PlayCountdown(MonoSingleton<TiandilaiziManager>.Instance.GetJiabeiStartTime, selfOpTime);
		}

		/// <summary>
		/// Scores outside 0 to 3 leave the current marker unchanged.
		/// </summary>
		public void OutShowCall(int callScore)
		{
			switch (callScore)
			{
			case 0:
				ShowOutOp(bujiaoTrans);
				break;
			case 1:
				ShowOutOp(fen1Trans);
				break;
			case 2:
				ShowOutOp(fen2Trans);
				break;
			case 3:
				ShowOutOp(fen3Trans);
				break;
			}
		}

		/// <summary>
		/// The marker is hidden first, so an unexpected score leaves nothing shown. calledGrab
		/// chooses between the buqiang/grabdizhu pair and the bujiao/jiaodizhu pair.
		/// </summary>
		public void OutShowGrab(int callScore)
		{
			ShowOutOp(null);
			if (MonoSingleton<TiandilaiziManager>.Instance.calledGrab)
			{
				switch (callScore)
				{
				case 0:
					ShowOutOp(buqiangTrans);
					break;
				case 1:
					ShowOutOp(grabdizhuTrans);
					break;
				}
			}
			else
			{
				switch (callScore)
				{
				case 0:
					ShowOutOp(bujiaoTrans);
					break;
				case 1:
					ShowOutOp(jiaodizhuTrans);
					break;
				}
			}
		}

		/// <summary>
		/// Only multipliers 1, 2 and 4 have markers; any other value leaves the current one shown.
		/// </summary>
		public void OutShowJiabei(int multi)
		{
			switch (multi)
			{
			case 1:
				ShowOutOp(bujiabeiTrans);
				break;
			case 2:
				ShowOutOp(jiabeiTrans);
				break;
			case 4:
				ShowOutOp(superJiabeiTrans);
				break;
			}
		}

		public void JiabeiEnd()
		{
			ShowOutOp(null);
		}

		/// <summary>
		/// If the cards form no recognised group (NULL), they use hand-card ordering. Otherwise
		/// they use the FixedCardListSorted ordering for that group. Either way, server numbers
		/// come back.
		/// </summary>
		private List<int> OutCardsDoubleSort(List<int> outsortcards)
		{
			List<int> result;
			if (CardUtil.GetCardGroupType(CardCommon.FixedCardListSorted(CardCommon.GetCardListSorted(outsortcards)), out int _) == CardGroupType.NULL)
			{
				result = CardCommon.ConvertCardInfoList2SeverNumList(CardCommon.GetCardListSorted(CardCommon.ConvertServerNumList2CardInfoList(outsortcards), isHandCard: true));
			}
			else
			{
				result = CardCommon.ConvertCardInfoList2SeverNumList(CardCommon.FixedCardListSorted(CardCommon.ConvertServerNumList2CardInfoList(outsortcards)));
			}
			return result;
		}

		/// <summary>
		/// Passing null, or a transform that is not a direct child of showOps, hides every marker.
		/// </summary>
		private void ShowOutOp(Transform curOp)
		{
			for (int i = 0; i < showOps.childCount; i++)
			{
				if (curOp == showOps.GetChild(i))
				{
					showOps.GetChild(i).gameObject.SetActive(value: true);
				}
				else
				{
					showOps.GetChild(i).gameObject.SetActive(value: false);
				}
			}
		}

		/// <summary>
		/// Shows the badge with the count. A count of 1 or 2 lights jingshideng, and the BaoPai
		/// voice plays only when the value differs from localCardNumSave. For example, 3 then 2
		/// plays once, and a repeated 2 stays silent. Any other count turns the light off and
		/// stores the value, so a later drop to 2 or 1 is announced again.
		/// </summary>
		public void UpdateCardsNum(int num)
		{
			paishuObj.gameObject.SetActive(value: true);
			cardNumTxt.text = num.ToString();
			if (num > 0 && num < 3)
			{
				jingshidengObj.SetActive(value: true);
				if (num != localCardNumSave)
				{
					localCardNumSave = num;
					string voice = TableVoiceHelper.BaoPai(MonoSingleton<TiandilaiziManager>.Instance.rightGender, num);
					if (voice != null)
					{
						SoundMgr.Instance.PlayVoice(voice);
					}
				}
			}
			else
			{
				localCardNumSave = num;
				jingshidengObj.SetActive(value: false);
			}
		}
	}
}
