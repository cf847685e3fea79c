/*
 * Drives the table display for the player in the left seat: the call, grab or doubling choice that
 * seat made, its countdown clock, the cards it played, its remaining card count and its rank
 * picture. The table code pushes state in through UpdateByTableSeat and UpdateState, which both
 * record curStat. OutCardsHandler only draws played cards while curStat is 30, or when islast is
 * set. Every choice label and the clock are children of ShowOps and are switched through
 * ShowOutOp, so at most one of them is visible at a time. _hadSetOrderPic makes sure a rank
 * picture that has already been shown is not replaced by the game-end ranking.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
	public class DDZGuanEggLeftPlayerComment : MonoBehaviour
	{
		public int cardnum = 17;

		/// <summary>
		/// Last state passed to UpdateByTableSeat or UpdateState. Starts at -1, so OutCardsHandler
		/// ignores normal plays until a seat state of 30 arrives.
		/// </summary>
		private int curStat = -1;

		private Transform outcardsTran;

		private GameObject paishuObj;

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

		/// <summary>
		/// Parent of every choice label and of the clock node. ShowOutOp treats its children as a
		/// set in which at most one is visible.
		/// </summary>
		private Transform showOps;

		private Vector3 _scale = new Vector3(1f, 1f, 1f);

		private GameObject jingshidengObj;

		private Transform myoutCardEffTran;

		private Text cardNumTxt;

		/// <summary>
		/// Effect anchor found two levels up the hierarchy in Awake. It stays cached even if
		/// SetDisplayParent moves this object later.
		/// </summary>
		private Transform fxUiPosTran;

		/// <summary>
		/// Public, but Awake always replaces it with a new TableClock added to the ShowOps/Clock
		/// node.
		/// </summary>
		public DDZ.UI.TableClock tableClock;

		private int localCardNumSave;

		private Transform _orderPic;

		/// <summary>
		/// Set as soon as a rank picture is requested or the rank animation starts. It stops
		/// GameWinCheckRankInfo from showing a second picture, and only ResetOrderPic clears it.
		/// </summary>
		private bool _hadSetOrderPic;

		private Transform _jiefengNode;

		/// <summary>
		/// The order of the lookups matters: UpdateState(0) calls ClearOutCards and ShowOutOp, so
		/// outcardsTran and showOps must already be cached. The path lookups need the exact child
		/// names, and the object must have a grandparent holding BottomParent/FxUiPos_Left,
		/// otherwise the later steps fail with null references.
		/// </summary>
		private void Awake()
		{
			outcardsTran = base.transform.Find("outCardList");
			myoutCardEffTran = base.transform.Find("outCardEff/cardsEff");
			fxUiPosTran = base.transform.parent.parent.transform.Find("BottomParent/FxUiPos_Left");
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
			tableClock = naozhongTrans.gameObject.AddComponent<DDZ.UI.TableClock>();
			tableClock.Init();
			paishuObj = base.transform.Find("DisplayTrans/CardCount").gameObject;
			cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
			jingshidengObj = base.transform.Find("DisplayTrans/DDZ_gandengyan_paizhuo_yupai_effect").gameObject;
			_orderPic = base.transform.Find("orderPic");
			_jiefengNode = base.transform.Find("jiefengNode");
			UpdateState(0);
			paishuObj.SetActive(false);
			jingshidengObj.SetActive(false);
			UpdateCardBack();
			OnAddListener();
		}

		/// <summary>
		/// Unregisters the listener so event 4206 no longer calls into a destroyed component.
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
		/// Looks up the card-count Image again on each call rather than using paishuObj. This lets
		/// it run from the event handler as well as from Awake.
		/// </summary>
		public void UpdateCardBack()
		{
			Image component = base.transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
			if (component != null)
			{
				MonoSingleton<TableManager>.Instance.ChangeCardBg(component, false);
			}
		}

		/// <summary>
		/// Hides each child first because Object.Destroy only takes effect at the end of the frame.
		/// For the same reason childCount does not shrink during the loop, so every child is
		/// reached.
		/// </summary>
		public void ClearOutCards()
		{
			ShowOutOp(null);
			for (int i = 0; i < outcardsTran.childCount; i++)
			{
				outcardsTran.GetChild(i).gameObject.SetActive(false);
				Object.Destroy(outcardsTran.GetChild(i).gameObject);
			}
		}

		/// <summary>
		/// Rebuilds this seat's display from a full seat snapshot. For a seat state of 30,
		/// tableState chooses what to show again: 15 shows the clock or the call/grab result, 18
		/// shows the clock or the doubling result, and 20 shows the clock or the cards currently on
		/// top. Seat states 0 and 20 just clear everything.
		/// </summary>
		public void UpdateByTableSeat(global::DDZ.Table.TableSeat tseat, int tableState, GameObject _cardPrefab_M)
		{
			curStat = tseat.state;
			switch (tseat.state)
			{
			case 30:
				ClearOutCards();
				ShowOutOp(null);
				paishuObj.SetActive(false);
				jingshidengObj.SetActive(false);
				switch (tableState)
				{
				case 15:
					// When it is this seat's turn to act, only the clock is shown, with a value of
					// 10 passed to the countdown.
					if (MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId)
					{
						OpreateAll(10);
					}
					else if (MonoSingleton<DDZGuanEggManager>.Instance.callModeGrab)
					{
						OutShowGrab(tseat.call2);
					}
					else
					{
						OutShowCall(tseat.call);
					}
					break;
				case 18:
					// A double value of 0 means this seat has not chosen yet, so the clock is
					// shown with a value of 3 instead of a label.
					if (tseat.@double == 0)
					{
						OpreateAll(3);
					}
					else
					{
						OutShowJiabei(tseat.@double);
					}
					break;
				case 20:
					if (MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId)
					{
						OpreateAll(10);
						break;
					}
					// When this seat owns the current top cards, those cards are rebuilt from the
					// table stat. The sorting matches OutCardsHandler, so the layout looks the
					// same as when the cards were first played.
					if (MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId)
					{
						List<CardInfo> cardListSorted = CardCommon.GetCardListSorted(MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.topcard, false);
						List<int> cardNums = new List<int>();
						for (int j = 0; j < cardListSorted.Count; j++)
						{
							cardNums.Add(cardListSorted[j].ServerNum);
						}
						cardNums = DDZGuanEggCardHelper.OutCardsAgainSort(cardNums, MonoSingleton<DDZGuanEggManager>.Instance.topCardTypeId);
						foreach (int cardNum in cardNums)
						{
							GameObject cardObj = Object.Instantiate(_cardPrefab_M, outcardsTran);
							cardObj.transform.LocalNormalize();
							DDZ.UI.DDZGuanEggCardEndComponent cardComp = cardObj.AddComponent<DDZ.UI.DDZGuanEggCardEndComponent>();
							// Server numbers above 53 are converted with GetFixedServerNum before
							// display and get the peipai tag. Numbers from 0 to 53 are shown as
							// they are.
							if (cardNum > 53)
							{
								cardComp.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(cardNum));
								cardComp.ShowOutCardPeiPaiTag();
							}
							else
							{
								cardComp.SetCardInfoByServerNum(cardNum);
							}
						}
					}
					else if (MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId && MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZGuanEggManager>.Instance.mySeatId && MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId)
					{
						ShowOutOp(buchuTrans);
					}
					break;
				}
				break;
			case 0:
			case 20:
				ClearOutCards();
				ShowOutOp(null);
				paishuObj.SetActive(false);
				jingshidengObj.SetActive(false);
				break;
			}
		}

		/// <summary>
		/// 199 hides the label, count and warning effect but leaves the played cards on the table.
		/// 20 and 0 also destroy the played cards. Any other value only updates curStat, and that
		/// still controls OutCardsHandler.
		/// </summary>
		public void UpdateState(int state)
		{
			curStat = state;
			switch (state)
			{
			case 199:
				ShowOutOp(null);
				paishuObj.SetActive(false);
				jingshidengObj.SetActive(false);
				break;
			case 20:
				ClearOutCards();
				ShowOutOp(null);
				paishuObj.SetActive(false);
				jingshidengObj.SetActive(false);
				break;
			case 0:
				ShowOutOp(null);
				paishuObj.SetActive(false);
				jingshidengObj.SetActive(false);
				ClearOutCards();
				break;
			}
		}

		/// <summary>
		/// Expects every child of outCardList to carry a DDZGuanEggCardEndComponent, which is true
		/// of the cards this class creates.
		/// </summary>
		public void GrayOutAllCard()
		{
			for (int i = 0; i < outcardsTran.childCount; i++)
			{
				outcardsTran.GetChild(i).GetComponent<DDZ.UI.DDZGuanEggCardEndComponent>().SetGrayShow(true);
			}
		}

		/// <summary>
		/// Handles two modes. A normal play (islast false) is only accepted while curStat is 30; it
		/// plays type effects and voices and runs the play animation. A final reveal (islast true)
		/// runs regardless of state, uses the egg-card sort with fengRenPeiNum and the staggered
		/// OneCardShowLastAni layout, and plays no voices. A null or empty list means a pass.
		/// </summary>
		public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false)
		{
			string voiceName = "";
			bool hasSpecialVoice = false;
			if (curStat != 30 && !islast)
			{
				return;
			}
			if (outcards == null || outcards.Count == 0)
			{
				ShowOutOp(null);
				if (islast)
				{
					return;
				}
				ShowOutOp(buchuTrans);
				// Each flag is true when the seat it checks is not the dizhu. Both flags, together
				// with the manager's topcards, go to the voice helper to pick the pass line.
				bool opFlag = !MonoSingleton<DDZGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId);
				bool selfFlag = !MonoSingleton<DDZGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId);
				voiceName = TableVoiceHelper.YaoBuQi(MonoSingleton<DDZGuanEggManager>.Instance.leftGender, opFlag, MonoSingleton<DDZGuanEggManager>.Instance.topcards, selfFlag);
				if (voiceName != null)
				{
					SoundMgr.Instance.PlayVoice(voiceName);
				}
			}
			else
			{
				if (!islast)
				{
					// Each of these card types plays its own effect and voice and sets
					// hasSpecialVoice, so the generic play or beat voice below is skipped. For
					// type 13, outBombType chooses the prefab and the extra value passed to it:
					// for example, 2 gives the BaiHu prefab with 5, and 6 gives the Long prefab
					// with 8.
					switch (outCardType)
					{
					case 6:
						DDZGuanEggTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f);
						SoundMgr.Instance.PlayVoice("shunzi");
						SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetShunZiVoiceName(MonoSingleton<DDZGuanEggManager>.Instance.leftGender));
						hasSpecialVoice = true;
						break;
					case 7:
						DDZGuanEggTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3f);
						SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetMubanVoiceName(MonoSingleton<DDZGuanEggManager>.Instance.leftGender));
						hasSpecialVoice = true;
						break;
					case 8:
						DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayGangBan(1002, base.transform.Find("BottomParent/FxPai"));
						SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetGangbanVoiceName(MonoSingleton<DDZGuanEggManager>.Instance.leftGender));
						hasSpecialVoice = true;
						break;
					case 13:
						if (outBombType == 2)
						{
							DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab", base.transform.Find("BottomParent/FxPai"), outBombType + 3);
							SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZGuanEggManager>.Instance.leftGender));
							hasSpecialVoice = true;
						}
						else if (outBombType == 4)
						{
							DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab", base.transform.Find("BottomParent/FxPai"), outBombType + 2);
							SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZGuanEggManager>.Instance.leftGender));
							hasSpecialVoice = true;
						}
						else if (outBombType == 5 || outBombType == 6 || outBombType == 7 || outBombType == 8)
						{
							DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab", base.transform.Find("BottomParent/FxPai"), outBombType + 2);
							SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZGuanEggManager>.Instance.leftGender));
							hasSpecialVoice = true;
						}
						else
						{
							DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab", base.transform.Find("BottomParent/FxPai"), outBombType + 3);
							SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZGuanEggManager>.Instance.leftGender));
							hasSpecialVoice = true;
						}
						break;
					case 14:
						DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayTianWangZha(1002, base.transform.Find("BottomParent/FxPai"));
						SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetTianWangZhaVoiceName(MonoSingleton<DDZGuanEggManager>.Instance.leftGender));
						hasSpecialVoice = true;
						break;
					case 15:
						DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayTongHuaShun(1002, base.transform.Find("BottomParent/FxPai"));
						SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetTongHuaShunVoiceName(MonoSingleton<DDZGuanEggManager>.Instance.leftGender));
						hasSpecialVoice = true;
						break;
					}
				}
				// Normal plays are ordered by GetCardListSorted and then reordered by
				// OutCardsAgainSort for the card type. Final reveals are wrapped as EggCardInfo
				// with fengRenPeiNum and sorted by GetEggCardListSorted. Either way the cards are
				// instantiated in that order.
				List<int> cardNums = new List<int>();
				int cardIndex;
				if (!islast)
				{
					List<CardInfo> cardListSorted = CardCommon.GetCardListSorted(outcards, false);
					for (int i = 0; i < cardListSorted.Count; i++)
					{
						cardNums.Add(cardListSorted[i].ServerNum);
					}
					cardNums = DDZGuanEggCardHelper.OutCardsAgainSort(cardNums, outCardType);
				}
				else
				{
					List<EggCardInfo> eggCards = new List<EggCardInfo>();
					foreach (int serverNum in outcards)
					{
						eggCards.Add(new EggCardInfo(serverNum, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum));
					}
					eggCards = CardCommon.GetEggCardListSorted(eggCards);
					foreach (EggCardInfo eggCard in eggCards)
					{
						cardNums.Add(eggCard.ServerNum);
					}
				}
				cardIndex = 0;
				foreach (int cardNum in cardNums)
				{
					GameObject cardObj = Object.Instantiate(_cardPrefab_M, outcardsTran);
					cardObj.transform.LocalNormalize();
					DDZ.UI.DDZGuanEggCardEndComponent cardComp = cardObj.AddComponent<DDZ.UI.DDZGuanEggCardEndComponent>();
					if (cardNum > 53)
					{
						cardComp.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(cardNum));
						cardComp.ShowOutCardPeiPaiTag();
					}
					else
					{
						cardComp.SetCardInfoByServerNum(cardNum);
						// Only cards from 0 to 53 can get the ji tag. Cards above 53 get the
						// peipai tag in the branch above instead.
						if (EggCardInfo.GetIsPureJiPaiByServerNum(cardNum, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum))
						{
							cardComp.ShowOutCardJiTag();
						}
					}
					if (!islast)
					{
						// Called once for each card created, always with the full outcards list.
						MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAniGuanEgg(false, outCardType == 13 || outCardType == 14, new Vector3(-61.5f, -120f, 0f), outcardsTran, myoutCardEffTran, outcards, "leftSeat");
					}
					else
					{
						OneCardShowLastAni(cardIndex, cardObj.transform.Find("Panel"), cardNums.Count);
					}
					cardIndex++;
				}
				if (islast)
				{
					return;
				}
				if (hasSpecialVoice)
				{
					return;
				}
				// On a new round the lead-play voice is used. Otherwise the beat voice is chosen
				// using the same dizhu flags as the pass voice.
				if (MonoSingleton<DDZGuanEggManager>.Instance.isNewRound)
				{
					voiceName = TableVoiceHelper.ChuPai(MonoSingleton<DDZGuanEggManager>.Instance.leftGender, outcards, outCardType, outBombType);
					if (voiceName != null)
					{
						SoundMgr.Instance.PlayVoice(voiceName);
					}
				}
				else
				{
					bool opFlag = !MonoSingleton<DDZGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId);
					bool selfFlag = !MonoSingleton<DDZGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId);
					voiceName = TableVoiceHelper.GuanPai(MonoSingleton<DDZGuanEggManager>.Instance.leftGender, opFlag, MonoSingleton<DDZGuanEggManager>.Instance.topcards, selfFlag, outcards, outCardType, outBombType);
					if (voiceName != null)
					{
						SoundMgr.Instance.PlayVoice(voiceName);
					}
				}
			}
		}

		/// <summary>
		/// Places card number index at a start offset and tweens it back to its original local
		/// position, with nine cards per row. The x tween goes to 10 past the original x, then
		/// takes 0.016s to settle. For example, index 11 is column 2, row 1: it starts at x-87.6,
		/// y+46.5 and is hidden; after a 0.33s delay y snaps back over 0.01s and the card appears,
		/// while x moves for 0.16+2*0.016-0.016 = 0.176s.
		/// </summary>
		private void OneCardShowLastAni(int index, Transform _panel, int allNum)
		{
			float x = _panel.localPosition.x;
			float y = _panel.localPosition.y;
			int rowSize = 9;
			float offsetX = index % rowSize * -43.8f;
			float offsetY = index / rowSize * 46.5f;
			float time = 0.016f;
			float moveTime = 0.16f + index % rowSize * time - time;
			_panel.localPosition = new Vector3(x + offsetX, y + offsetY, _panel.localPosition.z);
			if (index >= rowSize)
			{
				_panel.gameObject.SetActive(false);
				// DOKill stops any tween still running on this panel, so repeated calls do not
				// stack competing moves.
				_panel.DOKill();
				_panel.DOLocalMoveX(x + 10f, moveTime).SetEase(Ease.Linear).SetDelay(index / rowSize * 0.33f)
					.onComplete = delegate
				{
					_panel.DOLocalMoveX(x, time).SetEase(Ease.Linear);
				};
				_panel.DOLocalMoveY(y, 0.01f).SetEase(Ease.Linear).SetDelay(index / rowSize * 0.33f)
					.onComplete = delegate
				{
					_panel.gameObject.SetActive(true);
				};
				return;
			}
			_panel.DOKill();
			_panel.DOLocalMoveX(x + 10f, moveTime).SetEase(Ease.Linear).onComplete = delegate
			{
				_panel.DOLocalMoveX(x, time).SetEase(Ease.Linear);
			};
		}

		/// <summary>
		/// Removes this seat's played cards and shows only the clock label. The countdown starts
		/// from the current time and is given selfOpTime.
		/// </summary>
		public void OpreateAll(int selfOpTime)
		{
			ClearOutCards();
			ShowOutOp(naozhongTrans);
			tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
		}

		/// <summary>
		/// Scores 0 to 3 each select one label. Any other value leaves the current label as it is.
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
		/// Clears the labels first, so a value other than 0 or 1 leaves nothing shown. The
		/// manager's calledGrab chooses between the grab pair of labels and the call pair.
		/// </summary>
		public void OutShowGrab(int callScore)
		{
			ShowOutOp(null);
			if (MonoSingleton<DDZGuanEggManager>.Instance.calledGrab)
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
				return;
			}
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

		/// <summary>
		/// Only 1, 2 and 4 map to labels. Other values keep whatever was shown before.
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
		/// Passing null, or a transform that is not a direct child of ShowOps, hides every label
		/// and the clock.
		/// </summary>
		private void ShowOutOp(Transform curOp)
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
		/// The warning effect is shown only for counts from 1 to 10. A count of 0 or of 11 and
		/// above hides it, while the count text is always shown.
		/// </summary>
		public void UpdateCardsNum(int num)
		{
			paishuObj.gameObject.SetActive(true);
			cardNumTxt.text = num.ToString();
			if (num > 0 && num < 11)
			{
				jingshidengObj.SetActive(true);
			}
			else
			{
				jingshidengObj.SetActive(false);
			}
			localCardNumSave = num;
		}

		/// <summary>
		/// Sets the flag before the coroutine's delay, so a game-end ranking that arrives during
		/// the animation does not show a picture as well. The flag stays set even if the coroutine
		/// exits early on null input.
		/// </summary>
		public void ShowTouYouAni(GameObject go, Transform goParent)
		{
			_hadSetOrderPic = true;
			StartCoroutine(BeginShowTouYouAni(go, goParent));
		}

		/// <summary>
		/// Waits 1.3s, plays the first Spine animation of the instance once together with the
		/// voice, then waits 2s before shrinking the instance onto _orderPic over 0.3s. Once it
		/// arrives, the instance is destroyed and the order-1 picture is shown. The coroutine stops
		/// if this GameObject is disabled or destroyed first.
		/// </summary>
		private IEnumerator BeginShowTouYouAni(GameObject go, Transform goParent)
		{
			if (go == null || goParent == null)
			{
				yield break;
			}
			yield return new WaitForSeconds(1.3f);
			GameObject anim = Object.Instantiate(go, goParent);
			anim.SetActiveEx(true);
			SkeletonGraphic component = anim.GetComponent<SkeletonGraphic>();
			if (component != null)
			{
				component.AnimationState.SetAnimation(0, component.SkeletonData.Animations.Items[0], loop: false);
			}
			SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetYouVoiceName(MonoSingleton<DDZGuanEggManager>.Instance.leftGender, 1));
			yield return new WaitForSeconds(2f);
			anim.transform.DOScale(new Vector3(0.375f, 0.312f, 1f), 0.3f);
			anim.transform.DOMove(_orderPic.position, 0.3f).onComplete = delegate
			{
				Object.Destroy(anim);
				if (_orderPic != null)
				{
					DisplayYouPic(1);
				}
			};
		}

		/// <summary>
		/// Values outside 1 to 4 return before the flag is set. 4 keeps the default mo_you icon.
		/// The flag is set right away, but the sprite appears only when the async load finishes.
		/// The callback checks for a destroyed _orderPic or a failed load first and reassigns the
		/// sprite only when it differs.
		/// </summary>
		public void DisplayYouPic(int order)
		{
			if (order < 1 || order > 4)
			{
				return;
			}
			string iconName = "guan_egg_head_mo_you.png";
			if (order == 1)
			{
				iconName = "guan_egg_head_tou_you.png";
			}
			else if (order == 2)
			{
				iconName = "guan_egg_head_er_you.png";
			}
			else if (order == 3)
			{
				iconName = "guan_egg_head_san_you.png";
			}
			string assetPath = "UI/Atlas/guanegg/" + iconName;
			MonoSingleton<ResourceMgr>.Instance.LoadAsync(assetPath, typeof(Sprite), delegate(Object obj)
			{
				if (!(_orderPic == null) && !(obj == null))
				{
					if (_orderPic.GetComponent<Image>().sprite != obj as Sprite)
					{
						_orderPic.GetComponent<Image>().sprite = obj as Sprite;
					}
					_orderPic.gameObject.SetActiveEx(true);
				}
			}, true, false);
			_hadSetOrderPic = true;
		}

		/// <summary>
		/// Shows the rank from the game-end data only if neither the animation nor an earlier
		/// DisplayYouPic has already set a picture.
		/// </summary>
		public void GameWinCheckRankInfo(global::DDZ.Table.TableCallGameWin gameWin, int seatId)
		{
			if (!_hadSetOrderPic)
			{
				int userRankBySeatId = DDZGuanEggJiesuanMgr.Instance.GetUserRankBySeatId(gameWin, seatId);
				DisplayYouPic(userRankBySeatId);
			}
		}

		/// <summary>
		/// The instance stays under _jiefengNode, and this class does not remove it.
		/// </summary>
		public void ShowJiefengAni(GameObject prefab)
		{
			Object.Instantiate(prefab, _jiefengNode);
			SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetJieFengVoiceName(MonoSingleton<DDZGuanEggManager>.Instance.leftGender));
		}

		/// <summary>
		/// Clearing the flag lets GameWinCheckRankInfo or a new animation show a rank picture
		/// again.
		/// </summary>
		public void ResetOrderPic()
		{
			_orderPic.gameObject.SetActiveEx(false);
			_hadSetOrderPic = false;
		}

		/// <summary>
		/// Setting Transform.parent keeps the world position, and nothing is done when the parent
		/// is already the same.
		/// </summary>
		public void SetDisplayParent(Transform parent)
		{
			if (!(base.transform.parent == parent))
			{
				base.transform.parent = parent;
			}
		}
	}
}
