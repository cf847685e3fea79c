/*
 * Shows the left-hand opponent's seat on a table: the cards they last played, which one of the
 * child markers under ShowOps is visible, a countdown clock, a card-count badge and a warning
 * light. Awake caches every child transform by path, so the listed children must exist before the
 * component wakes. UpdateByTableSeat and UpdateState set curStat, and OutCardsHandler only draws
 * plays while curStat is 30 unless islast is set. Shared game state (seat ids, the landlord seat,
 * the current operator, the top cards) is always read from the WuWangZhaManager singleton and
 * never stored here.
 */
using DDZ;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
	public class WuWangZhaLeftPlayerComment : MonoBehaviour
	{
		/// <summary>
		/// Parent of the instantiated played-card objects; ClearOutCards empties it and
		/// OutCardsHandler refills it.
		/// </summary>
		public Transform outcardsTran;
		/// <summary>
		/// Passed to the played-card animation as a second anchor next to outcardsTran.
		/// </summary>
		private Transform myoutCardEffTran;
		/// <summary>
		/// Found two levels up the hierarchy, so this component must sit at that depth under an
		/// object that has BottomParent/FxUiPos_Left.
		/// </summary>
		private Transform fxUiPosTran;
		/// <summary>
		/// Parent of every marker; ShowOutOp keeps at most one of its children active at a time.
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
		private Transform naozhongTrans;
		private GameObject paishuObj;
		private GameObject jingshidengObj;
		private Text cardNumTxt;
		public TableClock tableClock;
		/// <summary>
		/// Set to 17 here but never read in this class; the badge text comes from UpdateCardsNum.
		/// </summary>
		public int cardnum = 17;
		/// <summary>
		/// Starts at -1 and is overwritten by UpdateState(0) in Awake; OutCardsHandler checks it
		/// against 30.
		/// </summary>
		private int curStat = -1;
		/// <summary>
		/// Last card count seen by UpdateCardsNum, so a warning voice plays only when the count
		/// changes.
		/// </summary>
		private int localCardNumSave;

		private void Awake()
		{
			this.outcardsTran = base.transform.Find("outCardList");
			this.myoutCardEffTran = base.transform.Find("outCardEff/cardsEff");
			this.fxUiPosTran = base.transform.parent.parent.transform.Find("BottomParent/FxUiPos_Left");
			this.showOps = base.transform.Find("ShowOps");
			this.buchuTrans = this.showOps.Find("buchu");
			this.jiabeiTrans = this.showOps.Find("jiabei");
			this.bujiabeiTrans = this.showOps.Find("bujiabei");
			this.superJiabeiTrans = this.showOps.Find("superJiabei");
			this.bujiaoTrans = this.showOps.Find("bujiao");
			this.jiaodizhuTrans = this.showOps.Find("jiaodizhu");
			this.buqiangTrans = this.showOps.Find("buqiang");
			this.grabdizhuTrans = this.showOps.Find("grabdizhu");
			this.fen1Trans = this.showOps.Find("1fen");
			this.fen2Trans = this.showOps.Find("2fen");
			this.fen3Trans = this.showOps.Find("3fen");
			this.naozhongTrans = this.showOps.Find("Clock");
			// The clock component is added at runtime rather than expected on the prefab, then
			// initialised before any countdown can run.
			this.tableClock = this.naozhongTrans.gameObject.AddComponent<TableClock>();
			this.tableClock.Init();
			this.paishuObj = base.transform.Find("DisplayTrans/CardCount").gameObject;
			this.cardNumTxt = this.paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
			this.jingshidengObj = base.transform.Find("jingshideng").gameObject;
			// Runs after paishuObj is assigned, because UpdateCardBack reads its Image.
			this.UpdateCardBack();
			// Resets curStat to 0, hides all markers and clears played cards before the badge and
			// light are hidden explicitly.
			this.UpdateState(0);
			this.paishuObj.SetActive(false);
			this.jingshidengObj.SetActive(false);
		}

		private void OnEnable()
		{
			// Registration happens on each enable and is undone in OnDisable. A newly created
			// delegate for the same target and method compares equal, so Unregister finds it.
			EventCenter.Instance.Register(UIEventType.UI_CHANGE_TABLE_THEME, new EventCenter.EventNoneHandler(this.UpdateCardBack));
			EventCenter.Instance.Register(4206, new EventCenter.EventNoneHandler(this.UpdateMyDecoration));
		}

		private void OnDisable()
		{
			EventCenter.Instance.Unregister(UIEventType.UI_CHANGE_TABLE_THEME, new EventCenter.EventNoneHandler(this.UpdateCardBack));
			EventCenter.Instance.Unregister(4206, new EventCenter.EventNoneHandler(this.UpdateMyDecoration));
		}

		/// <summary>
		/// Applies the current theme's card back to the count badge's Image; it does nothing if the
		/// badge has no Image.
		/// </summary>
		public void UpdateCardBack()
		{
			Image component = this.paishuObj.transform.GetComponent<Image>();
			if (component != null)
			{
				MonoSingleton<TableManager>.Instance.ChangeCardBg(component, false);
			}
		}

		private void UpdateMyDecoration()
		{
			UpdateCardBack();
		}

		/// <summary>
		/// ShowOutOp(null) hides every marker. Destroy is deferred to the end of the frame, so
		/// childCount stays the same during the loop and each child is visited. SetActive(false)
		/// hides the card right away.
		/// </summary>
		public void ClearOutCards()
		{
			this.ShowOutOp(null);
			for (int i = 0; i < this.outcardsTran.childCount; i++)
			{
				this.outcardsTran.GetChild(i).gameObject.SetActive(false);
				UnityEngine.Object.Destroy(this.outcardsTran.GetChild(i).gameObject);
			}
		}

		/// <summary>
		/// Rebuilds the seat from a server snapshot. Seat states 0 and 20 only clear the seat.
		/// State 30 clears it and then branches on tableState: 15 shows the clock or the call or
		/// grab result, 18 shows the clock or the jiabei choice, and 20 shows the clock, redraws
		/// the top cards, or shows buchu. Any other seat state only updates curStat.
		/// </summary>
		public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
		{
			this.curStat = tseat.state;
			int state = tseat.state;
			switch (state)
			{
			case 0:
			case 20:
				this.ClearOutCards();
				this.ShowOutOp(null);
				this.paishuObj.SetActive(false);
				this.jingshidengObj.SetActive(false);
				break;
			case 30:
				this.ClearOutCards();
				this.ShowOutOp(null);
				this.paishuObj.SetActive(false);
				this.jingshidengObj.SetActive(false);
				if (tableState != 15)
				{
					if (tableState != 18)
					{
						if (tableState == 20)
						{
							// When it is the left seat's turn, the clock gets 10, the same value
							// used in the tableState 15 branch.
							if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.nowop == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
							{
								this.OpreateAll(10);
							}
							else if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.topseat == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
							{
								// The left seat owns the current top play, so its cards are
								// recreated unanimated. Each card gets the landlord mark when the
								// left seat is the landlord.
								using (List<CardInfo>.Enumerator enumerator = CardCommon.GetCardListSorted(MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.topcard, false).GetEnumerator())
								{
									while (enumerator.MoveNext())
									{
										CardInfo current = enumerator.Current;
										GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(_cardPrefab_M, this.outcardsTran);
										gameObject.transform.LocalNormalize();
										JDCardEndComponent jDCardEndComponent = gameObject.AddComponent<JDCardEndComponent>();
										jDCardEndComponent.SetCardInfoByServerNum(current.ServerNum, false, false);
										jDCardEndComponent.SetDizhuShow(MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId);
									}
								}
							}
							else if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.topseat == MonoSingleton<WuWangZhaManager>.Instance.rightSeatId && MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.nowop == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
							{
								this.ShowOutOp(this.buchuTrans);
								MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.AddPassNum(1002);
							}
						}
					}
					else if (tseat.@double == 0)
					{
						this.OpreateAll(3);
					}
					else
					{
						this.OutShowJiabei(tseat.@double);
					}
				}
				else if (MonoSingleton<WuWangZhaManager>.Instance.tableInfo.stat.nowop == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
				{
					this.OpreateAll(10);
				}
				else if (MonoSingleton<WuWangZhaManager>.Instance.callModeGrab)
				{
					this.OutShowGrab(tseat.call2);
				}
				else
				{
					this.OutShowCall(tseat.call);
				}
				break;
			}
		}

		/// <summary>
		/// Only states 0, 20 and 199 change the view. State 199 keeps the played cards on the table
		/// while 0 and 20 remove them. Any other value only updates curStat.
		/// </summary>
		public void UpdateState(int state)
		{
			this.curStat = state;
			switch (state)
			{
			case 0:
				this.ShowOutOp(null);
				this.paishuObj.SetActive(false);
				this.jingshidengObj.SetActive(false);
				this.ClearOutCards();
				break;
			case 20:
				this.ClearOutCards();
				this.ShowOutOp(null);
				this.paishuObj.SetActive(false);
				this.jingshidengObj.SetActive(false);
				break;
			case 199:
				this.ShowOutOp(null);
				this.paishuObj.SetActive(false);
				this.jingshidengObj.SetActive(false);
				break;
			}
		}

		/// <summary>
		/// Every child of outcardsTran must carry JDCardEndComponent, which the code here adds to
		/// each card it creates.
		/// </summary>
		public void GrayOutAllCard()
		{
			for (int i = 0; i < this.outcardsTran.childCount; i++)
			{
				this.outcardsTran.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
			}
		}

		/// <summary>
		/// Draws one play by the left seat. It returns at once unless curStat is 30 or islast is
		/// set. An empty or null list counts as a pass: buchu and a pass voice, or just hidden
		/// markers when islast. Otherwise it plays a type-specific effect, adds one card object per
		/// value and marks the last card for the landlord. Unless islast, it then runs the play
		/// animation and a lead or beat voice line.
		/// </summary>
		public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false, Transform lastSeat = null, WuWangZhaHeadPlayerInfo headPlayerInfo = null, List<int> handsCards = null, int issvr = 0)
		{
			string text = "";
			if (this.curStat != 30 && !islast)
			{
				return;
			}
			if (outcards == null || outcards.Count == 0)
			{
				this.ShowOutOp(null);
				if (!islast)
				{
					this.ShowOutOp(this.buchuTrans);
					MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.AddPassNum(1002);
					bool rightIsFarmer = MonoSingleton<WuWangZhaManager>.Instance.rightSeatId != MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId;
					bool leftIsFarmer = MonoSingleton<WuWangZhaManager>.Instance.leftSeatId != MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId;
					// Skipped when islast, so the final reveal makes no pass sound. A null voice
					// key means no clip plays.
					text = TableVoiceHelper.YaoBuQi(MonoSingleton<WuWangZhaManager>.Instance.leftGender, rightIsFarmer, MonoSingleton<WuWangZhaManager>.Instance.topcards, leftIsFarmer);
					if (text != null)
					{
						SoundMgr.Instance.PlayVoice(text, null);
					}
				}
				return;
			}
			// Effects and statistics run only for live plays, not for the end-of-game reveal.
			if (!islast)
			{
				switch (outCardType)
				{
				case 6:
					WuWangZhaTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", this.fxUiPosTran, 3f, false, default(Vector3));
					SoundMgr.Instance.PlayVoice("shunzi", null);
					break;
				case 7:
					WuWangZhaTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", this.fxUiPosTran, 3f, false, default(Vector3));
					SoundMgr.Instance.PlayVoice("liandui", null);
					break;
				case 8:
				case 9:
				case 10:
					MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.AddPlanNum(1002);
					SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceFeiji2", false), null);
					// The effect anchor is looked up two levels up on wide screens and three
					// levels up otherwise; the same choice repeats in cases 13 and 14.
					WuWangZhaTableFxCtrl.Instance.PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("feiji", false), GameCommon.IsWideScreen() ? base.transform.parent.parent.Find("BottomParent/FxPai") : base.transform.parent.parent.parent.transform.Find("BottomParent/FxPai"), 3f, false, default(Vector3));
					break;
				case 13:
					MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.AddBombNum(1002);
					WuWangZhaTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1002, GameCommon.IsWideScreen() ? base.transform.parent.parent.Find("BottomParent/FxPai") : base.transform.parent.parent.parent.transform.Find("BottomParent/FxPai"), outBombType, lastSeat, headPlayerInfo);
					break;
				case 14:
				{
					Transform p_effAncor = GameCommon.IsWideScreen() ? base.transform.parent.parent.Find("BottomParent/FxPai") : base.transform.parent.parent.parent.transform.Find("BottomParent/FxPai");
					// Only outBombType 2 counts a bomb and plays the standard rocket effect; other
					// rocket types use the special effect and add no count.
					if (outBombType == 2)
					{
						MonoSingleton<WuWangZhaManager>.Instance.gameFinishGaInfo.AddBombNum(1004);
						WuWangZhaTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(this.fxUiPosTran, p_effAncor, false);
					}
					else
					{
						WuWangZhaTableFxCtrl.Instance.PlayCardSpecialRocket(p_effAncor, outBombType);
					}
					break;
				}
				}
			}
			List<int> list = new List<int>();
			// Server-sent or final-reveal cards arrive unordered, so they are sorted by
			// CardCommonGo and then regrouped by play type. Client-side plays are drawn in the
			// order given.
			if (issvr == 1 || islast)
			{
				List<CardInfoGo> cardListSorted = CardCommonGo.GetCardListSorted(outcards, false);
				for (int i = 0; i < cardListSorted.Count; i++)
				{
					list.Add(cardListSorted[i].ServerNum);
				}
				list = this.OutCardsDoubleSort(list, outCardType);
			}
			else
			{
				list = outcards;
			}
			int cardIndex = 0;
			using (List<int>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					int tag = enumerator.Current;
					GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(_cardPrefab_M, this.outcardsTran);
					gameObject.transform.LocalNormalize();
					JDCardEndComponent jDCardEndComponent = gameObject.AddComponent<JDCardEndComponent>();
					jDCardEndComponent.SetCardInfoByServerNum(tag, false, false);
					jDCardEndComponent.SetDizhuShow(false);
					// Final-reveal cards are greyed and slide in row by row. Live cards appear
					// without that animation.
					jDCardEndComponent.SetGrayShow(islast);
					if (islast)
					{
						this.OneCardShowLastAni(cardIndex, gameObject.transform.Find("Panel"), list.Count);
					}
					cardIndex++;
				}
			}
			// Only the last card gets the landlord mark; every card above was first set to false.
			this.outcardsTran.GetChild(this.outcardsTran.childCount - 1).GetComponent<JDCardEndComponent>().SetDizhuShow(MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId);
			if (!islast)
			{
				// True only when a non-null hand list is empty, meaning this play used up the
				// seat's last cards. A null hand list gives false.
				bool isUsBomb = handsCards != null && handsCards.Count < 1;
				MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAni(isUsBomb, outCardType == 13 || outCardType == 14, new Vector3(-61.2f, -44f, 0f), this.outcardsTran, this.myoutCardEffTran, outcards, "leftSeat", false);
				// isNewRound picks a lead voice line; otherwise a beat line is chosen from who
				// holds the top cards and which seats are farmers.
				if (MonoSingleton<WuWangZhaManager>.Instance.isNewRound)
				{
					text = TableVoiceHelper.ChuPai(MonoSingleton<WuWangZhaManager>.Instance.leftGender, list, outCardType, outBombType);
					if (text != null)
					{
						SoundMgr.Instance.PlayVoice(text, null);
					}
				}
				else
				{
					bool rightIsFarmer = MonoSingleton<WuWangZhaManager>.Instance.rightSeatId != MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId;
					bool leftIsFarmer = MonoSingleton<WuWangZhaManager>.Instance.leftSeatId != MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId;
					text = TableVoiceHelper.GuanPai(MonoSingleton<WuWangZhaManager>.Instance.leftGender, rightIsFarmer, MonoSingleton<WuWangZhaManager>.Instance.topcards, leftIsFarmer, list, outCardType, 0);
					if (text != null)
					{
						SoundMgr.Instance.PlayVoice(text, null);
					}
				}
			}
		}

		/// <summary>
		/// Lays out final-reveal cards in rows of 9. Each card starts at an offset and tweens back
		/// to its original local position. Index 10 is row 1, column 1: it starts 43.8 left and
		/// 46.5 up, is hidden, and after a 0.33s delay snaps to y in 0.01s and shows. Meanwhile x
		/// moves to x+10 over 0.16s (0.16 + 1*0.016 - 0.016) and then to x over 0.016s. Index 0 has
		/// no offset and moveTime 0.144.
		/// </summary>
		private void OneCardShowLastAni(int index, Transform _panel, int allNum)
		{
			float x = _panel.localPosition.x;
			float y = _panel.localPosition.y;
			int rowSize = 9;
			float offsetX = index % rowSize * -43.8f;
			float offsetY = index / rowSize * 46.5f;
			float closeTime = 0.016f;
			float moveTime = 0.16f + index % rowSize * closeTime - closeTime;
			float delay = index / rowSize * 0.33f;
			_panel.localPosition = new Vector3(x + offsetX, y + offsetY, _panel.localPosition.z);
			if (index >= rowSize)
			{
				_panel.gameObject.SetActive(false);
				// Kills any running tweens on the panel so a reused panel does not fight an older
				// animation.
				_panel.DOKill(false);
				_panel.DOLocalMoveX(x + 10f, moveTime, false).SetEase(Ease.Linear).SetDelay(delay).onComplete = delegate()
				{
					_panel.DOLocalMoveX(x, closeTime, false).SetEase(Ease.Linear);
				};
				_panel.DOLocalMoveY(y, 0.01f, false).SetEase(Ease.Linear).SetDelay(delay).onComplete = delegate()
				{
					_panel.gameObject.SetActive(true);
				};
			}
			else
			{
				_panel.DOKill(false);
				_panel.DOLocalMoveX(x + 10f, moveTime, false).SetEase(Ease.Linear).onComplete = delegate()
				{
					_panel.DOLocalMoveX(x, closeTime, false).SetEase(Ease.Linear);
				};
			}
		}

		/// <summary>
		/// Clears any shown cards, leaves only the clock visible and starts a countdown of
		/// selfOpTime from the current local time.
		/// </summary>
		public void OpreateAll(int selfOpTime)
		{
			this.ClearOutCards();
			this.ShowOutOp(this.naozhongTrans);
			this.tableClock.PlayCountdown(DateTime.Now, selfOpTime);
		}

		/// <summary>
		/// Call scores 0 to 3 each map to one marker; any other value leaves the markers as they
		/// were.
		/// </summary>
		public void OutShowCall(int callScore)
		{
			switch (callScore)
			{
			case 0:
				this.ShowOutOp(this.bujiaoTrans);
				break;
			case 1:
				this.ShowOutOp(this.fen1Trans);
				break;
			case 2:
				this.ShowOutOp(this.fen2Trans);
				break;
			case 3:
				this.ShowOutOp(this.fen3Trans);
				break;
			}
		}

		/// <summary>
		/// Clears markers first, so an unmatched score leaves none visible. calledGrab switches the
		/// meaning of 0 and 1 between the grab pair and the call pair of markers.
		/// </summary>
		public void OutShowGrab(int callScore)
		{
			this.ShowOutOp(null);
			if (MonoSingleton<WuWangZhaManager>.Instance.calledGrab)
			{
				if (callScore != 0)
				{
					if (callScore == 1)
					{
						this.ShowOutOp(this.grabdizhuTrans);
					}
				}
				else
				{
					this.ShowOutOp(this.buqiangTrans);
				}
			}
			else
			{
				if (callScore != 0)
				{
					if (callScore == 1)
					{
						this.ShowOutOp(this.jiaodizhuTrans);
					}
				}
				else
				{
					this.ShowOutOp(this.bujiaoTrans);
				}
			}
		}

		/// <summary>
		/// Multipliers 1, 2 and 4 map to markers; any other value, 3 included, leaves the markers
		/// as they were.
		/// </summary>
		public void OutShowJiabei(int multi)
		{
			switch (multi)
			{
			case 1:
				this.ShowOutOp(this.bujiabeiTrans);
				break;
			case 2:
				this.ShowOutOp(this.jiabeiTrans);
				break;
			case 4:
				this.ShowOutOp(this.superJiabeiTrans);
				break;
			}
		}

		public void JiabeiEnd()
		{
			this.ShowOutOp(null);
		}

		/// <summary>
		/// Reorders sorted card values for display by play type, with one path for the GoLaizi mode
		/// and one for the normal mode.
		/// </summary>
		private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
		{
			if (MonoSingleton<WuWangZhaManager>.Instance.isGoLaiziPlayMode)
			{
				return this.OutCardsDoubleSortGoLaizi(outsortcards, outCardType);
			}
			return this.OutCardsDoubleSortNormal(outsortcards, outCardType);
		}

		/// <summary>
		/// Play types 4, 5, 9, 10, 11 and 12 are regrouped by helper sorts; every other type keeps
		/// the input list as it is.
		/// </summary>
		private List<int> OutCardsDoubleSortNormal(List<int> outsortcards, int outCardType)
		{
			List<int> list = new List<int>();
			switch (outCardType)
			{
			case 4:
			case 5:
			case 9:
				list = DDZWuWangZhaCardHelper.SortSandai(outsortcards);
				break;
			case 10:
				list = DDZWuWangZhaCardHelper.SortFeijiWithPair(outsortcards);
				break;
			case 11:
			case 12:
				list = DDZWuWangZhaCardHelper.SortSidai(outsortcards);
				break;
			default:
				list = outsortcards;
				break;
			}
			return list;
		}

		/// <summary>
		/// Type 0 keeps the input order; any other type is passed to CardUtilGo for the fixed
		/// layout.
		/// </summary>
		private List<int> OutCardsDoubleSortGoLaizi(List<int> outsortcards, int outCardType)
		{
			List<int> list = outsortcards;
			if (outCardType != 0)
			{
				list = CardUtilGo.GetFixOutCardsList(outsortcards, outCardType);
			}
			return list;
		}

		/// <summary>
		/// Activates curOp only if it is a direct child of showOps and hides all other children.
		/// Null, or a transform that is not a child, hides them all.
		/// </summary>
		private void ShowOutOp(Transform curOp)
		{
			for (int i = 0; i < this.showOps.childCount; i++)
			{
				if (curOp == this.showOps.GetChild(i))
				{
					this.showOps.GetChild(i).gameObject.SetActive(true);
				}
				else
				{
					this.showOps.GetChild(i).gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// 更新左家玩家牌数量显示
		/// </summary>
		public void UpdateCardsNum(int num)
		{
			// The badge is always shown here even though other paths hide it.
			this.paishuObj.gameObject.SetActive(true);
			this.cardNumTxt.text = num.ToString();
			// Counts 1 and 2 turn on the warning light, and the voice plays only on a change: 2
			// then 2 plays once, and 2 then 1 plays again. Any other count, 0 included, turns the
			// light off and records the count, so a later drop to 2 is treated as new.
			if (num > 0 && num < 3)
			{
				this.jingshidengObj.SetActive(true);
				if (num != this.localCardNumSave)
				{
					this.localCardNumSave = num;
					string text = TableVoiceHelper.BaoPai(MonoSingleton<WuWangZhaManager>.Instance.leftGender, num);
					if (text != null)
					{
						SoundMgr.Instance.PlayVoice(text, null);
					}
				}
			}
			else
			{
				this.localCardNumSave = num;
				this.jingshidengObj.SetActive(false);
			}
		}
	}
}
