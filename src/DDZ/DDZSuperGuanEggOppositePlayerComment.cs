/*
 * Draws the opposite seat's part of a card table: its played cards, one action badge or turn clock
 * under ShowOps, the remaining-card counter with its warning light, and a finishing-rank badge.
 * Awake resolves and caches every child node by path, and the public methods write through those
 * cached transforms. The state passed to UpdateByTableSeat or UpdateState is kept in curStat, and
 * OutCardsHandler draws a normal play only while that value is 30. Every badge, the clock
 * included, is switched through ShowOutOp, so at most one shows at a time. Played cards are
 * instantiated under outCardList and removed again by ClearOutCards.
 */
using UnityEngine;
using DDZ.UI;
using System;
using System.Collections;

using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

using Spine.Unity;
using DDZ.Table;

namespace DDZ
{
	public class DDZSuperGuanEggOppositePlayerComment : MonoBehaviour
	{
		public int cardnum = 17;
		private Transform outcardsTran;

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

		private Text cardNumTxt;

		/// <summary>
		/// Awake overwrites this with a component it adds to the Clock node, so a value assigned
		/// from outside before Awake is lost.
		/// </summary>
		public TableClock tableClock;

		private int localCardNumSave;

		/// <summary>
		/// Holds the last state given to UpdateByTableSeat or UpdateState and starts at -1;
		/// OutCardsHandler checks it before drawing a normal play.
		/// </summary>
		private int curStat = -1;

		/// <summary>
		/// The resting scale that each popped-in card settles back to after its shrink tween.
		/// </summary>
		private Vector3 _scale = new Vector3(1f, 1f, 1f);

		private Transform _orderPic;

		/// <summary>
		/// True once a rank badge has been shown or scheduled; while set, GameWinCheckRankInfo
		/// leaves the badge alone.
		/// </summary>
		private bool _hadSetOrderPic;

		private Transform _jiefengNode;

		private void Awake()
		{
			outcardsTran = base.transform.Find("outCardList");
			// This path starts at the grandparent, so it only resolves while the object sits two
			// levels under a node that has BottomParent/FxUiPos_Opposite; it is looked up once
			// here and is not refreshed after SetDisplayParent moves the object.
			fxUiPosTran = base.transform.parent.parent.transform.Find("BottomParent/FxUiPos_Opposite");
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
			// The clock component is created and initialised at runtime; OpreateAll needs it
			// before it can start a countdown.
			tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
			tableClock.Init();
			paishuObj = base.transform.Find("DisplayTrans/CardCount").gameObject;
			cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
			jingshidengObj = base.transform.Find("jingshideng").gameObject;
			_orderPic = base.transform.Find("orderPic");
			_jiefengNode = base.transform.Find("jiefengNode");
			// This call must follow the lookups above because it uses showOps, outCardList and the
			// counter objects; it hides every badge and clears any cards already placed under
			// outCardList.
			UpdateState(0);
			paishuObj.SetActive(false);
			jingshidengObj.SetActive(false);
			UpdateCardBack();
			OnAddListener();
		}

		private void OnDestroy()
		{
			OnRemoveListener();
		}

		private void OnAddListener()
		{
			// Registered here and removed in OnDestroy with the same handler, so the event center
			// keeps no reference to a destroyed component; each event reapplies the card back.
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

		public void UpdateCardBack()
		{
			// Finds CardCount again on every call instead of using paishuObj, and does nothing
			// when that node has no Image.
			Image component = base.transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
			if (component != null)
			{
				MonoSingleton<TableManager>.Instance.ChangeCardBg(component, false);
			}
		}

		public void ClearOutCards()
		{
			ShowOutOp(null);
			// Destroy is deferred to the end of the frame, so childCount and the child indices
			// stay stable while this loop runs; SetActive(false) hides each card at once.
			for (int i = 0; i < outcardsTran.childCount; i++)
			{
				outcardsTran.GetChild(i).gameObject.SetActive(false);
				UnityEngine.Object.Destroy(outcardsTran.GetChild(i).gameObject);
			}
		}


		public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
		{
			// The seat's state becomes curStat here, and that value decides whether later plays
			// are drawn.
			curStat = tseat.state;
			switch (tseat.state)
			{
				// States 0 and 20 wipe the seat: no played cards, no badge, and no counter or
				// warning light.
				case 0:
				case 20:
					ClearOutCards();
					ShowOutOp(null);
					paishuObj.SetActive(false);
					jingshidengObj.SetActive(false);
					break;
				// State 30 starts from the same cleared view and then rebuilds what the current
				// table phase should show, so repeating the call gives the same result.
				case 30:
					{
						ClearOutCards();
						ShowOutOp(null);
						paishuObj.SetActive(false);
						jingshidengObj.SetActive(false);
						switch (tableState)
						{
							case 15:
								{
									// When the opposite seat is the one to act, only a 10-second
									// clock shows; otherwise its earlier answer is shown, read
									// from call2 in grab mode or from call in score mode.
									if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId)
									{
										OpreateAll(10);
									}
									else
									{
										if (MonoSingleton<DDZSuperGuanEggManager>.Instance.callModeGrab)
										{
											OutShowGrab(tseat.call2);
										}
										else
										{
											OutShowCall(tseat.call);
										}
									}
									break;
								}
							case 18:
								{
									// A double of 0 shows a 3-second clock instead of a badge; the
									// values 1, 2 and 4 map to badges in OutShowJiabei.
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
							case 20:
								{
									if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId)
									{
										OpreateAll(10);
									}
									else
									{
										// If the opposite seat owns the current top play, its
										// cards are rebuilt from tableInfo.stat.topcard. They go
										// through the same sort and type-based reorder that
										// OutCardsHandler uses for a live play, but with no
										// tweens, effects or voice.
										if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId)
										{
											List<CardInfo> cardListSorted = CardCommon.GetCardListSorted(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topcard, false);
											List<int> list = new List<int>();
											for (int k = 0; k < cardListSorted.Count; k++)
											{
												list.Add(cardListSorted[k].ServerNum);
											}
											list = DDZSuperGuanEggCardHelper.OutCardsAgainSort(list, MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId);
											foreach (int item in list)
											{
												GameObject gameObject = UnityEngine.Object.Instantiate(_cardPrefab_M, outcardsTran);
                                                gameObject.transform.LocalNormalize();
                                                DDZGuanEggCardEndComponent cardComponent = gameObject.AddComponent<DDZGuanEggCardEndComponent>();
													// Server numbers above 53 are drawn as the value
													// from GetFixedServerNum and get the peipai tag.
													if (item > 53)
													{
														cardComponent.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(item), false);
														cardComponent.ShowOutCardPeiPaiTag();
													}
													else
													{
														cardComponent.SetCardInfoByServerNum(item, false);
													}
											}
										}
										else
										{
											if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId && MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId && MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId)
											{
												ShowOutOp(buchuTrans);
											}
										}
									}
									break;
								}
						}
						break;
					}
			}
		}

		public void UpdateState(int state)
		{
			// Takes the state directly instead of from a seat; values other than 0, 20 and 199
			// only update curStat.
			curStat = state;
			switch (state)
			{
				case 0:
					{
						ShowOutOp(null);
						paishuObj.SetActive(false);
						jingshidengObj.SetActive(false);
						ClearOutCards();
						break;
					}
				case 20:
					{
						ClearOutCards();
						ShowOutOp(null);
						paishuObj.SetActive(false);
						jingshidengObj.SetActive(false);
						break;
					}
			}
			// 199 hides the badge, the counter and the warning light but leaves the played cards
			// on the table.
			if (state == 199)
			{
                ShowOutOp(null);
                paishuObj.SetActive(false);
                jingshidengObj.SetActive(false);
            }
		}

		public void GrayOutAllCard()
		{
			// Each child is expected to carry the DDZGuanEggCardEndComponent that this class adds
			// when it creates a card.
			for (int i = 0; i < outcardsTran.childCount; i++)
			{
				outcardsTran.GetChild(i).GetComponent<DDZGuanEggCardEndComponent>().SetGrayShow(true);
			}
		}

		/// <summary>
		/// Draws one play from the opposite seat. A normal play (islast false) runs the card type's
		/// effect and voice, orders the cards by type and pops each one in. A final reveal sorts
		/// the cards as egg cards using fengRenPeiNum, slides them in rows through
		/// OneCardShowLastAni, and plays no effect or voice. A null or empty list is a pass.
		/// </summary>
		public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false)
		{
			string voiceName = "";
			bool voicePlayed = false;
			// Normal plays are ignored unless curStat is 30; final reveals skip this check.
			if (curStat != 30 && !islast)
			{
				return;
			}
			if (outcards == null || outcards.Count <= 0)
			{
				// For a pass, the badge is cleared first. A final reveal stops there; otherwise
				// the buchu badge appears and the pass voice from YaoBuQi plays when it returns a
				// name.
				ShowOutOp(null);
				if (islast)
				{
					return;
				}
				ShowOutOp(buchuTrans);
				bool rightNotDizhu = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId);
				bool oppositeNotDizhu = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId);
				voiceName = TableVoiceHelper.YaoBuQi(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender, rightNotDizhu, MonoSingleton<DDZSuperGuanEggManager>.Instance.topcards, oppositeNotDizhu);
				if (voiceName != null)
				{
					SoundMgr.Instance.PlayVoice(voiceName);
				}
				return;
			}
			else
			{
				if (!islast)
				{
					// Card types 6, 7, 8, 14 and 15 each play their own effect and voice, and type
					// 13 branches on outBombType; any other type plays no effect here.
					switch (outCardType)
					{
						case 6:
							{
								DDZSuperGuanEggTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f);
								SoundMgr.Instance.PlayVoice("shunzi", null);
								SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetShunZiVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender), null);
								// A true voicePlayed means a dedicated voice for this card type has
								// already played. The generic play/beat voice at the end is then
								// skipped.
								voicePlayed = true;
								break;
							}
						case 7:
							{
								DDZSuperGuanEggTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3f);
								SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetMubanVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender), null);
								voicePlayed = true;
								break;
							}
						case 8:
							{
								DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayGangBan(1003, base.transform.Find("BottomParent/FxPai"));
								SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetGangbanVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender), null);
								voicePlayed = true;
								break;
							}
						case 13:
							{
								if (outBombType == 2)
								{
									// Bomb type 2 is passed to the effect as 2 + 3 = 5.
									DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha(1004, base.transform.Find("BottomParent/FxPai"), outBombType + 3);
									SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender), null);
									voicePlayed = true;
								}
								else
								{
									// Bomb types 4 to 10 use an offset of +2, so the effect
									// receives 6 to 12. Every other bomb type falls through to the
									// generic 2D bomb, and that branch leaves voicePlayed false, so the
									// normal play voice still sounds afterwards.
									if (outBombType == 4 || outBombType == 5 || outBombType == 6 || outBombType == 7 || outBombType == 8 || outBombType == 9 || outBombType == 10)
									{
										DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha(1004, base.transform.Find("BottomParent/FxPai"), outBombType + 2);
										SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender), null);
										voicePlayed = true;
									}
									else
									{
										// The generic bomb effect is parented under the node three
										// levels up on a non-wide screen and two levels up on a
										// wide one.
										DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayBomb2D(1004, (!GameCommon.IsWideScreen()) ? base.transform.parent.parent.parent.transform.Find("BottomParent/FxPai") : base.transform.parent.parent.transform.Find("BottomParent/FxPai"), outcards, outBombType);
									}
								}
								break;
							}
						case 14:
							{
								DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayTianWangZha(1004, base.transform.Find("BottomParent/FxPai"));
								SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetTianWangZhaVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender), null);
								voicePlayed = true;
								break;
							}
						case 15:
							{
								DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayTongHuaShun(1004, base.transform.Find("BottomParent/FxPai"));
								SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetTongHuaShunVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender), null);
								voicePlayed = true;
								break;
							}
					}
				}
				// list ends up holding the server numbers in display order, built by a different
				// sort for each branch.
				List<int> list = new List<int>();
				if (!islast)
				{
					List<CardInfo> cardListSorted = CardCommon.GetCardListSorted(outcards, false);
					for (int i = 0; i < cardListSorted.Count; i++)
					{
						list.Add(cardListSorted[i].ServerNum);
					}
					list = DDZSuperGuanEggCardHelper.OutCardsAgainSort(list, outCardType);
				}
				else
				{
					List<EggCardInfo> eggCardListSorted = new List<EggCardInfo>();
					foreach (int item in outcards)
					{
						eggCardListSorted.Add(new EggCardInfo(item, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum));
					}
					eggCardListSorted = CardCommon.GetEggCardListSorted(eggCardListSorted);
					foreach (EggCardInfo item2 in eggCardListSorted)
					{
						list.Add(item2.ServerNum);
					}
				}
				// cardIndex is the card's position in list; OneCardShowLastAni uses it to pick the
				// card's row and column.
				int cardIndex = 0;
				foreach (int current in list)
				{
					GameObject tmpcopy = UnityEngine.Object.Instantiate(_cardPrefab_M, outcardsTran);
                    tmpcopy.transform.LocalNormalize();
                    DDZGuanEggCardEndComponent cardComponent = tmpcopy.AddComponent<DDZGuanEggCardEndComponent>();
						// Numbers above 53 get the peipai tag. The others get the ji tag when
						// GetIsPureJiPaiByServerNum reports so for the current fengRenPeiNum.
						if (current > 53)
						{
							cardComponent.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(current), false);
							cardComponent.ShowOutCardPeiPaiTag();
						}
						else
						{
							cardComponent.SetCardInfoByServerNum(current, false);
							if (EggCardInfo.GetIsPureJiPaiByServerNum(current, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum))
							{
								cardComponent.ShowOutCardJiTag();
							}
						}
						if (!islast)
						{
							ShortcutExtensions.DOKill(tmpcopy.transform, false);
							CanvasGroup canvasGroup = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy.gameObject);
							// Pop-in: each card starts invisible at scale 1.08, fades to full
							// alpha and shrinks to OutCardNarrowScale within 0.035 s, then eases
							// back to _scale in 0.1 s.
							canvasGroup.alpha = 0f;
							tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
							DOTweenModuleUI.DOFade(canvasGroup, 1f, 0.035f);
						    TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOScale(tmpcopy.transform, MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f), Ease.OutQuad).onComplete += delegate
							{
								TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOScale(tmpcopy.transform, _scale, 0.1f), Ease.OutQuad);
							};
							// The inner Panel rises 4 units in 0.035 s and returns in 0.1 s;
							// initPosY is captured before the first tween so the return lands on
							// the original spot.
							Transform panel = tmpcopy.transform.Find("Panel");
							float initPosY = panel.localPosition.y;
							float _targetPosY = panel.localPosition.y + 4f;
							ShortcutExtensions.DOKill(panel, false);
							TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalMoveY(panel, _targetPosY, 0.035f, false), Ease.Linear).onComplete += delegate
							{
								TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalMoveY(panel, initPosY, 0.1f, false), Ease.Linear);
							};
						}
						else
						{
							OneCardShowLastAni(cardIndex, tmpcopy.transform.Find("Panel"), list.Count);
						}
						cardIndex++;
				}
				if (!islast)
				{
					// A dedicated voice played above suppresses the generic one. For a new round
					// the generic voice is ChuPai; otherwise it is GuanPai, which also gets the
					// table's top cards and whether the right and opposite seats are landlord.
					if (voicePlayed)
					{
						return;
					}
					if (MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound)
					{
						voiceName = TableVoiceHelper.ChuPai(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender, outcards, outCardType, outBombType);
						if (voiceName != null)
						{
							SoundMgr.Instance.PlayVoice(voiceName);
						}
					}
					else
					{
						bool rightNotDizhu = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId);
						bool oppositeNotDizhu = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId);
						voiceName = TableVoiceHelper.GuanPai(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender, rightNotDizhu, MonoSingleton<DDZSuperGuanEggManager>.Instance.topcards, oppositeNotDizhu, outcards, outCardType, outBombType);
						if (voiceName != null)
						{
							SoundMgr.Instance.PlayVoice(voiceName);
						}
					}
				}
				return;
			}
		}

		/// <summary>
		/// Places one card of a final reveal and animates it. Cards fill rows of 33, each card
		/// starts shifted right by its distance from the row's last slot, slides to 10 units left
		/// of its base, then snaps back in 0.016 s.
		/// </summary>
		private void OneCardShowLastAni(int index, Transform _panel, int allNum)
		{
			float _panelPosX = _panel.localPosition.x;
			float panelPosY = _panel.localPosition.y;
			int rowCount = 33;
			// Index 0: offsetX = (33 - 1 - 0) * 43.8 = 1401.6 and offsetY = 0. Index 32: offsetX =
			// 0. Index 33 starts a new row: offsetX = 1401.6 again and offsetY = 1 * 46.5 = 46.5.
			float offsetX = (rowCount - 1 - index % rowCount) * 43.8f;
			float offsetY = index / rowCount * 46.5f;
			float _closeTime = 0.016f;
			// Index 0: 0.16 + 32 * 0.016 - 0.016 = 0.656 s. Index 32: 0.16 + 0 - 0.016 = 0.144 s.
			// Cards that start farther right therefore take longer to slide in.
			float duration = 0.16f + (rowCount - 1 - index % rowCount) * _closeTime - _closeTime;
			_panel.localPosition = new Vector3(_panelPosX + offsetX, panelPosY + offsetY, _panel.localPosition.z);
			// Cards past the first row start hidden, and both of their tweens wait index / 33 *
			// 0.33 s, which is 0.33 s for the second row. The Y tween removes the row offset in
			// 0.01 s and shows the card only when it finishes, so the offset exists only while the
			// card is hidden.
			if (index >= rowCount)
			{
				_panel.gameObject.SetActive(false);
				ShortcutExtensions.DOKill(_panel, false);
			    TweenSettingsExtensions.SetDelay<Tweener>(TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalMoveX(_panel, _panelPosX - 10f, duration, false), Ease.Linear), index / rowCount * 0.33f).onComplete += delegate
				{
					TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalMoveX(_panel, _panelPosX, _closeTime, false), Ease.Linear);
				};
			    TweenSettingsExtensions.SetDelay<Tweener>(TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalMoveY(_panel, panelPosY, 0.01f, false), Ease.Linear), index / rowCount * 0.33f).onComplete += delegate
				{
					_panel.gameObject.SetActive(true);
				};
			}
			else
			{
				ShortcutExtensions.DOKill(_panel, false);
			    TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalMoveX(_panel, _panelPosX - 10f, duration, false), Ease.Linear).onComplete += delegate
				{
					TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalMoveX(_panel, _panelPosX, _closeTime, false), Ease.Linear);
				};
			}
		}

		public void OpreateAll(int selfOpTime)
		{
			// Shows only the clock and counts selfOpTime seconds down from the current time.
			ShowOutOp(naozhongTrans);
			tableClock.PlayCountdown(DateTime.Now, selfOpTime);
		}

		public void OutShowCall(int callScore)
		{
			// Only scores 0 to 3 change the badge; any other score leaves the current one showing.
			switch (callScore)
			{
				case 0:
					{
						ShowOutOp(bujiaoTrans);
						break;
					}
				case 1:
					{
						ShowOutOp(fen1Trans);
						break;
					}
				case 2:
					{
						ShowOutOp(fen2Trans);
						break;
					}
				case 3:
					{
						ShowOutOp(fen3Trans);
						break;
					}
			}
		}

		public void OutShowGrab(int callScore)
		{
			// The badge is cleared first, so a score other than 0 or 1 leaves none. calledGrab
			// picks between the grab labels (buqiang, grabdizhu) and the call labels (bujiao,
			// jiaodizhu).
			ShowOutOp(null);
			if (MonoSingleton<DDZSuperGuanEggManager>.Instance.calledGrab)
			{
				switch (callScore)
				{
					case 0:
						{
							ShowOutOp(buqiangTrans);
							break;
						}
					case 1:
						{
							ShowOutOp(grabdizhuTrans);
							break;
						}
				}
			}
			else
			{
				switch (callScore)
				{
					case 0:
						{
							ShowOutOp(bujiaoTrans);
							break;
						}
					case 1:
						{
							ShowOutOp(jiaodizhuTrans);
							break;
						}
				}
			}
		}

		public void OutShowJiabei(int multi)
		{
			// Only multipliers 1, 2 and 4 change the badge; any other value leaves the current one
			// showing.
			switch (multi)
			{
				case 1:
					{
						ShowOutOp(bujiabeiTrans);
						break;
					}
				case 2:
					{
						ShowOutOp(jiabeiTrans);
						break;
					}
				case 4:
					{
						ShowOutOp(superJiabeiTrans);
						break;
					}
			}
		}

		public void JiabeiEnd()
		{
			ShowOutOp(null);
		}

		private void ShowOutOp(Transform curOp)
		{
			// Comparing each child with curOp leaves at most one ShowOps child active. Null, or a
			// transform outside ShowOps, hides them all, and because the clock is one of these
			// children, showing any badge hides it.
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

		public void UpdateCardsNum(int num)
		{
			// The counter shows for any value, but the warning light only for 1 to 10: 10 lights
			// it, while 11 or 0 hides it.
			paishuObj.gameObject.SetActive(true);
			cardNumTxt.text = num.ToString();
			if (num > 0 && num < 11)
			{
				jingshidengObj.SetActive(true);
				if (num != localCardNumSave)
				{
					localCardNumSave = num;
				}
			}
			else
			{
				localCardNumSave = num;
				jingshidengObj.SetActive(false);
			}
		}

		public void ShowTouYouAni(GameObject go, Transform goParent)
		{
			// The flag is set before the 1.3 s delay, so a GameWinCheckRankInfo call during the
			// animation does not replace the first-place badge it ends with.
			_hadSetOrderPic = true;
			StartCoroutine(BeginShowTouYouAni(go, goParent));
		}

		private IEnumerator BeginShowTouYouAni(GameObject go, Transform goParent)
		{
			if (go == null || goParent == null)
			{
				yield break;
			}
			// Timeline: after 1.3 s the effect appears, plays its first Spine animation once along
			// with the first-place voice, and stays for 2 s. It then shrinks and flies to the rank
			// badge over 0.3 s, is destroyed, and the badge shows rank 1.
			yield return new WaitForSeconds(1.3f);
			GameObject obj = null;
			obj = UnityEngine.Object.Instantiate(go, goParent);
			GameObjectEx.SetActiveEx(obj, true);
			SkeletonGraphic skeletonGraphic = obj.GetComponent<SkeletonGraphic>();
			if (skeletonGraphic != null)
			{
				skeletonGraphic.AnimationState.SetAnimation(0, skeletonGraphic.SkeletonData.Animations.Items[0], false);
			}
			SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetYouVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender, 1));
			yield return new WaitForSeconds(2f);
			ShortcutExtensions.DOScale(obj.transform, new Vector3(0.375f, 0.312f, 1f), 0.3f);
			ShortcutExtensions.DOMove(obj.transform, _orderPic.position, 0.3f).onComplete += delegate
			{
				UnityEngine.Object.Destroy(obj);
				if (_orderPic != null)
				{
					DisplayYouPic(1);
				}
			};
			yield break;
		}

		public void DisplayYouPic(int order)
		{
			// Only ranks 1 to 4 are shown; rank 4 keeps the file name assigned before the checks.
			if (order < 1 || order > 4)
			{
				return;
			}
			string arg = "guan_egg_head_mo_you.png";
			if (order == 1)
			{
				arg = "guan_egg_head_tou_you.png";
			}
			else
			{
				if (order == 2)
				{
					arg = "guan_egg_head_er_you.png";
				}
				else
				{
					if (order == 3)
					{
						arg = "guan_egg_head_san_you.png";
					}
				}
			}
			string path = string.Format("UI/Atlas/guanegg/{0}", arg);
			// The sprite loads asynchronously. The callback gives up if the badge node or the
			// asset is missing, assigns the sprite only when it differs, then shows the badge.
			ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), delegate(UnityEngine.Object obj)
			{
				if (_orderPic == null || obj == null)
				{
					return;
				}
				if (_orderPic.GetComponent<Image>().sprite != obj as Sprite)
				{
					_orderPic.GetComponent<Image>().sprite = (obj as Sprite);
				}
				GameObjectEx.SetActiveEx(_orderPic.gameObject, true);
			}, true, false);
            // The flag is set at once, before the load completes.
            _hadSetOrderPic = true;
        }

        public void GameWinCheckRankInfo(TableCallGameWin gameWin, int seatId)
		{
			// The rank from the game result is applied only when no badge was shown or scheduled
			// since the last ResetOrderPic.
			if (!_hadSetOrderPic)
			{
				int userRankBySeatId = DDZGuanEggJiesuanMgr.Instance.GetUserRankBySeatId(gameWin, seatId);
				DisplayYouPic(userRankBySeatId);
			}
		}

		public void ShowJiefengAni(GameObject prefab)
		{
			// The instance is parented to the jiefeng node and not tracked by this class
			// afterwards.
			UnityEngine.Object.Instantiate(prefab, _jiefengNode);
			SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetJieFengVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeGender), null);
		}

		public void ResetOrderPic()
		{
			// Hides the badge and clears the flag, so the next GameWinCheckRankInfo can show a
			// rank again.
			GameObjectEx.SetActiveEx(_orderPic.gameObject, false);
			_hadSetOrderPic = false;
		}

		public void SetDisplayParent(Transform parent)
		{
			// Returns early when the object is already under parent. Setting Transform.parent
			// keeps the world position, rotation and scale, so the local values change instead.
			if (base.transform.parent == parent)
			{
				return;
			}
            base.transform.parent = parent;
		}
	}
}
