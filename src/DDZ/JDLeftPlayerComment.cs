/*
 * Drives the left seat's area of the table: the cards it played, its bid, double and pass labels,
 * a countdown clock, a card-count badge and a warning light. Awake finds every child by path and
 * fills the private fields, so it must run before any public method. UpdateByTableSeat and
 * UpdateState rebuild the area from a state code and store that code in curStat. OutCardsHandler
 * shows a live play only while curStat is 30, and it always shows a final reveal. ShowOutOp keeps
 * at most one child of ShowOps visible, so each label or clock call replaces the one before it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;



namespace DDZ
{
    public class JDLeftPlayerComment : MonoBehaviour
	{
		public int cardnum = 17;

		public Transform outcardsTran;

		private Transform myoutCardEffTran;

		private Transform fxUiPosTran;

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

		private Transform naozhongTrans;

		private GameObject paishuObj;

		private GameObject jingshidengObj;

		private Transform bawangCallEffect;

		private Text cardNumTxt;

		public TableClock tableClock;

		/// <summary>
		/// Last card count that was announced. It lets the low-count voice play once each time the
		/// count changes within 1–2, and it is reset whenever the count leaves that range.
		/// </summary>
		private int localCardNumSave;

		/// <summary>
		/// Stays -1 until the first UpdateState or UpdateByTableSeat call. Until then
		/// OutCardsHandler ignores every play that is not a final reveal.
		/// </summary>
		private int curStat = -1;
		
		private void Awake()
		{
			outcardsTran = transform.Find("outCardList");
			myoutCardEffTran = transform.Find("outCardEff/cardsEff");
			// Looked up two levels above this object, so the component must sit under an ancestor
			// that has BottomParent.
			fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_Left");
			showOps = transform.Find("ShowOps");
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
			// The clock is added and initialised here, so OpreateAll can start a countdown on it
			// later.
			tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
			tableClock.Init();
			paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
			cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
			jingshidengObj = transform.Find("jingshideng").gameObject;
			bawangCallEffect = transform.Find("BawangCall");
			UpdateCardBack();
			// State 0 hides all labels, the badge and the light and clears any played cards. The
			// two SetActive calls after it repeat part of that.
			UpdateState(0);
			paishuObj.SetActive(false);
			jingshidengObj.SetActive(false);
		}
		
		private void OnEnable()
		{
			// Both events only refresh the card back. Each Register has a matching Unregister in
			// OnDisable with the same handler, so a disabled seat gets no callbacks.
			EventCenter.Instance.Register(15004u, UpdateCardBack);
			EventCenter.Instance.Register(4206u, UpdateMyDecoration);
		}
		
		private void OnDisable()
		{
			EventCenter.Instance.Unregister(15004u, UpdateCardBack);
			EventCenter.Instance.Unregister(4206u, UpdateMyDecoration);
		}

		public void UpdateCardBack()
		{
			// Does nothing while the UITableMatchJD window is open.
			if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableMatchJD>())
			{
				return;
			}
			Image component = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
			if (component != null)
			{
				MonoSingleton<TableManager>.Instance.ChangeCardBg(component, false);
			}
		}

		private void UpdateMyDecoration()
		{
			UpdateCardBack();
		}

		public void ClearOutCards()
		{
			ShowOutOp();
			// Unity's Destroy takes effect at the end of the frame, so childCount stays the same
			// and every index stays valid during this loop. SetActive(false) hides each card at
			// once.
			for (int i = 0; i < outcardsTran.childCount; i++)
			{
				outcardsTran.GetChild(i).gameObject.SetActive(false);
				Destroy(outcardsTran.GetChild(i).gameObject);
			}
		}

		public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
		{
			// curStat is stored before the switch, so seat states other than 0, 20 and 30 leave
			// the display as it is but still block live plays.
			curStat = tseat.state;
			switch (tseat.state)
			{
			case 0:
			case 20:
				ClearOutCards();
				ShowOutOp();
				paishuObj.SetActive(false);
				jingshidengObj.SetActive(false);
				break;
			case 30:
			{
				ClearOutCards();
				ShowOutOp();
				paishuObj.SetActive(false);
				jingshidengObj.SetActive(false);
				// tableState 15: if the left seat is the one to act, a 10-second clock is shown.
				// Otherwise its recorded answer is shown, read from call2 in grab mode or from
				// call in score mode.
				if (tableState == 15)
				{
					if (MonoSingleton<JingdianManager>.Instance.tableInfo.stat.nowop == MonoSingleton<JingdianManager>.Instance.leftSeatId)
					{
						OpreateAll(10);
					}
					else if (MonoSingleton<JingdianManager>.Instance.callModeGrab)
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
					// A double value of 0 means no choice has been made yet, so a 3-second clock
					// is shown. Other values go to OutShowJiabei.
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
				// Any other tableState leaves the area cleared.
				if (tableState != 20)
				{
					break;
				}
				if (MonoSingleton<JingdianManager>.Instance.tableInfo.stat.nowop == MonoSingleton<JingdianManager>.Instance.leftSeatId)
				{
					OpreateAll(10);
					break;
				}
				// The left seat holds the top play, so the cards are rebuilt from tableInfo's
				// topcard. Unlike OutCardsHandler, every card gets the dizhu marker here.
				if (MonoSingleton<JingdianManager>.Instance.tableInfo.stat.topseat == MonoSingleton<JingdianManager>.Instance.leftSeatId)
				{
					foreach (CardInfo current in CardCommon.GetCardListSorted(MonoSingleton<JingdianManager>.Instance.tableInfo.stat.topcard, false))
					{
						GameObject target = Instantiate(_cardPrefab_M, outcardsTran);
						target.transform.LocalNormalize();
						JDCardEndComponent jDCardEndComponent = target.AddComponent<JDCardEndComponent>();
						jDCardEndComponent.SetCardInfoByServerNum(current.ServerNum, false);
						jDCardEndComponent.SetDizhuShow(MonoSingleton<JingdianManager>.Instance.dizhuSeatId == MonoSingleton<JingdianManager>.Instance.leftSeatId);
					}
				}
				else if (MonoSingleton<JingdianManager>.Instance.tableInfo.stat.topseat == MonoSingleton<JingdianManager>.Instance.rightSeatId && MonoSingleton<JingdianManager>.Instance.tableInfo.stat.nowop == MonoSingleton<JingdianManager>.Instance.mySeatId)
				{
					// A top play by the right seat while my seat is to act is shown here as a pass
					// by the left seat, and a pass is counted.
					ShowOutOp(buchuTrans);
					MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.AddPassNum(1002);
				}
				break;
			}
			}
		}

		/// <summary>
		/// States 0 and 20 clear the played cards and hide everything. State 199 hides the labels,
		/// badge and light but keeps the played cards. Any other value only updates curStat.
		/// </summary>
		public void UpdateState(int state)
		{
			curStat = state;
			switch (state)
			{
			case 0:
				ShowOutOp();
				paishuObj.SetActive(false);
				jingshidengObj.SetActive(false);
				ClearOutCards();
				break;
			case 20:
				ClearOutCards();
				ShowOutOp();
				paishuObj.SetActive(false);
				jingshidengObj.SetActive(false);
				break;
			case 199:
				ShowOutOp();
				paishuObj.SetActive(false);
				jingshidengObj.SetActive(false);
				break;
			}
		}

		public void GrayOutAllCard()
		{
			for (int i = 0; i < outcardsTran.childCount; i++)
			{
				// Assumes each child has a JDCardEndComponent, which both card-building paths add.
				outcardsTran.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
			}
		}

		/// <summary>
		/// Shows one play by the left seat. An empty or null list means a pass. islast marks a
		/// grayed-out final reveal that skips effects, counters and voices. issvr == 1 asks for the
		/// cards to be re-sorted before they are shown.
		/// </summary>
		public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false, Transform lastSeat = null, JDHeadPlayerInfo headPlayerInfo = null, List<int> handsCards = null, int issvr = 0)
		{
			string voice = "";
			if (curStat != 30 && !islast)
			{
				return;
			}
			// For an empty list, both kinds of call clear the labels. Only a live pass then shows
			// the pass label, counts it and speaks. A final reveal with no cards just ends.
			if (outcards == null || outcards.Count == 0)
			{
				ShowOutOp();
				if (!islast)
				{
					ShowOutOp(buchuTrans);
					MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.AddPassNum(1002);
					// Both flags compare against dizhuSeatId: the first is true when the right
					// seat does not hold it, and isdizhu is true when the left seat does not hold
					// it.
					bool prePlayerIsFarmer = MonoSingleton<JingdianManager>.Instance.rightSeatId != MonoSingleton<JingdianManager>.Instance.dizhuSeatId;
					bool isdizhu = MonoSingleton<JingdianManager>.Instance.leftSeatId != MonoSingleton<JingdianManager>.Instance.dizhuSeatId;
					voice = TableVoiceHelper.YaoBuQi(MonoSingleton<JingdianManager>.Instance.leftGender, prePlayerIsFarmer, MonoSingleton<JingdianManager>.Instance.topcards, isdizhu);
					if (voice != null)
					{
						SoundMgr.Instance.PlayVoice(voice);
					}
					return;
				}
			}
			else
			{
				if (!islast)
				{
					// Play types 6, 7, 8–10, 13 and 14 get their own effect. Types 13 and 14 also
					// add to the bomb counters, and the combo_bomb mode records special bomb types
					// separately.
					switch (outCardType)
					{
					case 6:
						JDTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran);
						SoundMgr.Instance.PlayVoice("shunzi");
						break;
					case 7:
						JDTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran);
						SoundMgr.Instance.PlayVoice("liandui");
						break;
					case 8:
					case 9:
					case 10:
						MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.AddPlanNum(1002);
						SoundMgr.Instance.PlayVoice(Singleton<DDZ.UI.ThemeMgr>.Instance.GetPathByName("voiceFeiji2"));
						// The effect parent is two levels up on wide screens and three levels up
						// otherwise.
						JDTableFxCtrl.Instance.PlayFx(Singleton<DDZ.UI.ThemeMgr>.Instance.GetPathByName("feiji"), GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.transform.Find("BottomParent/FxPai"));
						break;
					case 13:
						if (MonoSingleton<JingdianManager>.Instance.tableInfo.playMode == "combo_bomb" && MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.IsGogogoSpecialBombType(outBombType))
						{
							MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.AddGogogoBombNum(1002, outBombType);
						}
						else
						{
							MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.AddBombNum(1002);
						}
						JDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1002, GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.transform.Find("BottomParent/FxPai"), outBombType, lastSeat, headPlayerInfo);
						break;
					case 14:
						MonoSingleton<JingdianManager>.Instance.gameFinishGaInfo.AddBombNum(1002);
						JDTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.transform.Find("BottomParent/FxPai"));
						break;
					}
				}
				List<int> list = new List<int>();
				// Server-sourced plays and final reveals are sorted by card, then regrouped by
				// play type. A client-sourced list is used as given, and it is the same list
				// object the caller passed in.
				if (issvr == 1 || islast)
				{
					List<CardInfoGo> cardListSorted = CardCommonGo.GetCardListSorted(outcards, false);
					for (int i = 0; i < cardListSorted.Count; i++)
					{
						list.Add(cardListSorted[i].ServerNum);
					}
					list = OutCardsDoubleSort(list, outCardType);
				}
				else
				{
					list = outcards;
				}
				int cardIndex = 0;
				foreach (int item in list)
				{
					GameObject obj = Instantiate(_cardPrefab_M, outcardsTran);
					obj.transform.LocalNormalize();
					JDCardEndComponent jDCardEndComponent = obj.AddComponent<JDCardEndComponent>();
					jDCardEndComponent.SetCardInfoByServerNum(item, false);
					jDCardEndComponent.SetDizhuShow(false);
					jDCardEndComponent.SetGrayShow(islast);
					if (islast)
					{
						OneCardShowLastAni(cardIndex, obj.transform.Find("Panel"), list.Count);
					}
					cardIndex++;
				}
				// The last child is the newest card, and only it gets the dizhu marker. This line
				// runs only when outcards was non-empty, so the list is never empty here.
				outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<JDCardEndComponent>().SetDizhuShow(MonoSingleton<JingdianManager>.Instance.dizhuSeatId == MonoSingleton<JingdianManager>.Instance.leftSeatId);
				if (!islast)
				{
					// True only when a hand list is passed in and it is empty.
					bool isFilpAnother = handsCards != null && handsCards.Count < 1;
					MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAni(isFilpAnother, outCardType == 13 || outCardType == 14, new Vector3(-61.2f, -44f), outcardsTran, myoutCardEffTran, outcards, "leftSeat");
					// At the start of a round the voice is chosen by ChuPai. Otherwise it is
					// chosen by GuanPai, which compares the play against the current top cards.
					if (MonoSingleton<JingdianManager>.Instance.isNewRound)
					{
						voice = TableVoiceHelper.ChuPai(MonoSingleton<JingdianManager>.Instance.leftGender, list, outCardType, outBombType);
						if (voice != null)
						{
							SoundMgr.Instance.PlayVoice(voice);
						}
					}
					else
					{
						bool prePlayerIsFarmer = MonoSingleton<JingdianManager>.Instance.rightSeatId != MonoSingleton<JingdianManager>.Instance.dizhuSeatId;
						bool isdizhu2 = MonoSingleton<JingdianManager>.Instance.leftSeatId != MonoSingleton<JingdianManager>.Instance.dizhuSeatId;
						voice = TableVoiceHelper.GuanPai(MonoSingleton<JingdianManager>.Instance.leftGender, prePlayerIsFarmer, MonoSingleton<JingdianManager>.Instance.topcards, isdizhu2, list, outCardType);
						if (voice != null)
						{
							SoundMgr.Instance.PlayVoice(voice);
						}
					}
				}
			}
		}

		/// <summary>
		/// Lays out a final-reveal card in rows of 9 and slides it in. For index 10: row 1, column
		/// 1, offset (-43.8, 46.5), duration 0.16 + 0.016 - 0.016 = 0.16. For index 0 the duration
		/// is 0.144, and for index 8 it is 0.272. The card moves to base X + 10, then snaps back to
		/// base X in 0.016 s.
		/// </summary>
		private void OneCardShowLastAni(int index, Transform _panel, int allNum)
		{
			float panelPosX = _panel.localPosition.x;
			float panelPosY = _panel.localPosition.y;
			int cardsPerRow = 9;
			float offsetX = index % cardsPerRow * -43.8f;
			float offsetY = index / cardsPerRow * 46.5f;
			float _closeTime = 0.016f;
			float duration = 0.16f + index % cardsPerRow * _closeTime - _closeTime;
			_panel.localPosition = new Vector3(panelPosX + offsetX, panelPosY + offsetY, _panel.localPosition.z);
			// Cards in later rows start hidden. After a delay of 0.33 s per row, they drop to base
			// Y and become visible, so the rows fold onto the first one while sliding.
			if (index >= cardsPerRow)
			{
				_panel.gameObject.SetActive(false);
				_panel.DOKill();
				// DOKill stops any earlier tweens on this panel, so repeated calls do not pile up
				// moves.
				_panel.DOLocalMoveX(panelPosX + 10f, duration).SetEase(Ease.Linear).SetDelay(index / cardsPerRow * 0.33f)
					.onComplete = delegate
				{
					_panel.DOLocalMoveX(panelPosX, _closeTime).SetEase(Ease.Linear);
				};
				_panel.DOLocalMoveY(panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay(index / cardsPerRow * 0.33f)
					.onComplete = delegate
				{
					_panel.gameObject.SetActive(true);
				};
			}
			else
			{
				_panel.DOKill();
				_panel.DOLocalMoveX(panelPosX + 10f, duration).SetEase(Ease.Linear).onComplete = delegate
				{
					_panel.DOLocalMoveX(panelPosX, _closeTime).SetEase(Ease.Linear);
				};
			}
		}

		/// <summary>
		/// Clears the played cards and shows only the clock, counting down selfOpTime seconds from
		/// the current time.
		/// </summary>
		public void OpreateAll(int selfOpTime)
		{
			ClearOutCards();
			ShowOutOp(naozhongTrans);
			tableClock.PlayCountdown(DateTime.Now, selfOpTime);
		}

		/// <summary>
		/// Scores 0–3 each show one label. Any other value leaves the current labels unchanged,
		/// because ShowOutOp is not called.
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
		/// Labels are cleared first. calledGrab picks between the grab pair and the call pair, and
		/// values other than 0 or 1 leave everything hidden.
		/// </summary>
		public void OutShowGrab(int callScore)
		{
			ShowOutOp();
			if (MonoSingleton<JingdianManager>.Instance.calledGrab)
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
		/// Only 1, 2 and 4 map to labels. Any other value changes nothing.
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
			ShowOutOp();
		}

		public void ShowBawangCallEffect(RoleEffects roleEffects = null)
		{
			// A role effect is used when a role id is present. Otherwise the built-in effect is
			// shown for 2 seconds.
			if (roleEffects != null && !string.IsNullOrEmpty(roleEffects.roleId))
			{
				MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(roleEffects.roleId, "tipsAct", 3, 3, "role");
			}
			else
			{
				StartCoroutine(IEShowBawangCallEffect());
			}
		}

		private IEnumerator IEShowBawangCallEffect()
		{
			bawangCallEffect.gameObject.SetActiveEx(true);
			yield return new WaitForSeconds(2f);
			bawangCallEffect.gameObject.SetActiveEx(false);
		}

		/// <summary>
		/// Regroups sorted cards for display, using a different rule set in GoLaizi mode.
		/// </summary>
		private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
		{
			if (!MonoSingleton<JingdianManager>.Instance.isGoLaiziPlayMode)
			{
				return OutCardsDoubleSortNormal(outsortcards, outCardType);
			}
			return OutCardsDoubleSortGoLaizi(outsortcards, outCardType);
		}

		private List<int> OutCardsDoubleSortNormal(List<int> outsortcards, int outCardType)
		{
			List<int> result = new List<int>();
			switch (outCardType)
			{
			// Types 4, 5 and 9 are regrouped by SortSandai, type 10 by SortFeijiWithPair, and
			// types 11 and 12 by SortSidai. Every other type keeps its sorted order.
			case 4:
			case 5:
			case 9:
				result = DDZJDCardHelper.SortSandai(outsortcards);
				break;
			case 10:
				result = DDZJDCardHelper.SortFeijiWithPair(outsortcards);
				break;
			case 11:
			case 12:
				result = DDZJDCardHelper.SortSidai(outsortcards);
				break;
			default:
				result = outsortcards;
				break;
			}
			return result;
		}

		private List<int> OutCardsDoubleSortGoLaizi(List<int> outsortcards, int outCardType)
		{
			List<int> result = outsortcards;
			// Type 0 is returned unchanged, and any other type goes through CardUtilGo.
			if (outCardType != 0)
			{
				result = CardUtilGo.GetFixOutCardsList(outsortcards, outCardType);
			}
			return result;
		}

		/// <summary>
		/// Passing null, or a transform that is not a direct child of ShowOps, hides every child.
		/// </summary>
		private void ShowOutOp(Transform curOp = null)
		{
			for (int i = 0; i < showOps.childCount; i++)
			{
				if (curOp == showOps.GetChild(i))
				{
					showOps.GetChild(i).gameObject.SetActive(true);
				}
				else
				{
					showOps.GetChild(i).gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Always shows the badge. For example, a count of 2 turns the light on and speaks once, a
		/// second call with 2 stays silent, and then 5 or 0 turns the light off and resets the
		/// stored count.
		/// </summary>
		public void UpdateCardsNum(int num)
		{
			paishuObj.gameObject.SetActive(true);
			cardNumTxt.text = num.ToString();
			if (num > 0 && num < 3)
			{
				jingshidengObj.SetActive(true);
				if (num != localCardNumSave)
				{
					localCardNumSave = num;
					string voice = TableVoiceHelper.BaoPai(MonoSingleton<JingdianManager>.Instance.leftGender, num);
					if (voice != null)
					{
						SoundMgr.Instance.PlayVoice(voice);
					}
				}
			}
			else
			{
				localCardNumSave = num;
				jingshidengObj.SetActive(false);
			}
		}
    }
}
