/*
 * Drives the left seat's on-table display in a card game: played cards, status objects, a
 * countdown clock, the remaining-card count, score fly-outs and finishing-rank animations. Awake
 * resolves every child by hierarchy path, hides the status objects and subscribes to event 4206,
 * which OnDestroy unsubscribes. Callers feed seat state through UpdateByTableSeat or UpdateState.
 * The stored state then gates NaozhongShow and OutCardsHandler, which act only while it is 30,
 * unless a hand is replayed as the last one. Played cards are instantiated under outCardList and
 * removed by ClearOutCards, and rank display runs as a coroutine that ResetOrderPic can cancel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ;

namespace DDZ
{
	public class GoFastChipLeftPlayerComment : MonoBehaviour
	{
		/// <summary>
		/// Parent of the played-card objects. Its anchored position is moved at settlement and
		/// restored from outcardsTranStartPos.
		/// </summary>
		private Transform outcardsTran;

		public Transform fxUiPosTran;

		private GameObject buchuObj;

		private GameObject renshuObj;

		private GameObject naozhongObj;

		public GameObject paishuObj;

		private GameObject heisanObj;

		private Image heisanImg;

		private GameObject jingshidengObj;

		public Text cardNumTxt;

		public DDZ.UI.TableClock _tableClock;

		public DDZ.UI.TableGoFastChipPlayerInfo playerinfo;

		/// <summary>
		/// Last seat state received. NaozhongShow and OutCardsHandler act only while it is 30, and
		/// UpdateState ignores a repeat of the same value.
		/// </summary>
		private int curStat;

		/// <summary>
		/// Last card count seen by UpdateCardsNum, so the count voice for 1 or 2 cards plays once
		/// per change rather than on every repeat.
		/// </summary>
		private int localCardNumSave;

		private GoFastPlayerInfo _playerInfo;

		private DDZ.UI.GoFastFlyScore flyScore;

		private DDZ.UI.GoFastFlyScore finalWinLoseFly;

		private GameObject xuzhanAnim;

		private GameObject zaizhanAnim;

		private GameObject liuleAnim;

		private Transform _orderPic;

		private bool _hadSetOrderPic;

		/// <summary>
		/// Anchored position of outCardList captured in Awake; this is the value ResetOutCardsTrans
		/// restores.
		/// </summary>
		private Vector2 outcardsTranStartPos;

		/// <summary>
		/// Parent that received the rank animation objects, remembered so ResetOrderPic can destroy
		/// its children.
		/// </summary>
		public Transform touyouParent;

		private void Awake()
		{
			// Every lookup below expects the named child to exist. A missing path makes the
			// following .gameObject or GetComponent call throw, and the rest of Awake does not
			// run.
			outcardsTran = base.transform.Find("outCardList");
			outcardsTranStartPos = outcardsTran.GetComponent<RectTransform>().anchoredPosition;
			// Looks two levels up from this object, so that ancestor must contain
			// BottomParent/FxUiPos_Left.
			fxUiPosTran = base.transform.parent.parent.transform.Find("BottomParent/FxUiPos_Left");
			buchuObj = base.transform.Find("buchu").gameObject;
			renshuObj = base.transform.Find("renshu").gameObject;
			naozhongObj = base.transform.Find("DisplayTrans/Clock").gameObject;
			// The clock component is added at runtime rather than expected on the prefab, and is
			// initialised once here.
			_tableClock = naozhongObj.AddComponent<DDZ.UI.TableClock>();
			_tableClock.Init();
			paishuObj = base.transform.Find("DisplayTrans/CardCount").gameObject;
			heisanObj = base.transform.Find("DisplayTrans/ImgOperate").gameObject;
			heisanImg = heisanObj.GetComponent<Image>();
			jingshidengObj = base.transform.Find("jingshideng").gameObject;
			cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
			xuzhanAnim = base.transform.Find("DDZ_biaodekuai_fuhuo_xuzhan").gameObject;
			zaizhanAnim = base.transform.Find("DDZ_biaodekuai_fuhuo_Tips").gameObject;
			xuzhanAnim.SetActiveEx(false);
			zaizhanAnim.SetActiveEx(false);
			liuleAnim = base.transform.Find("DDZ_2024_UI_biaodeikuai_liulliul").gameObject;
			liuleAnim.SetActiveEx(false);
			_orderPic = base.transform.Find("orderPic");
			flyScore = base.transform.Find("FlyScore").gameObject.TryAddComponent<DDZ.UI.GoFastFlyScore>();
			flyScore.Init(false);
			finalWinLoseFly = base.transform.Find("FlyFinalChip").gameObject.TryAddComponent<DDZ.UI.GoFastFlyScore>();
			finalWinLoseFly.Init(true);
			finalWinLoseFly = flyScore;
			buchuObj.SetActive(value: false);
			naozhongObj.SetActive(value: false);
			paishuObj.SetActive(value: false);
			heisanObj.SetActive(value: false);
			renshuObj.SetActive(value: false);
			// Called with the default 0, which hides the jingshideng object.
			SetJingDengState();
			UpdateCardBack();
			// Registration comes last, after every reference the handler uses has been resolved.
			OnAddListener();
		}

		/// <summary>
		/// Pairs with OnAddListener so the event center stops calling into a destroyed component.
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

		/// <summary>
		/// Nothing flies while the rank picture is visible or the player is marked eliminated. Mode
		/// 1 becomes true for the second argument of IEFlyScore, and any other value becomes false.
		/// </summary>
		public void FlyScore(long num, int mode, int burstCount = 0, bool win = false)
		{
			if (_orderPic.gameObject.activeSelf)
			{
				return;
			}
			if (_playerInfo != null && _playerInfo.eliminated == 1)
			{
				return;
			}
			StartCoroutine(flyScore.IEFlyScore(num, (mode == 1), burstCount, win));
		}

		/// <summary>
		/// Starts the fly-out as a separate coroutine and yields one frame, so a caller awaiting
		/// this does not wait for the fly-out to finish.
		/// </summary>
		public IEnumerator ShowFinalWinLose(long finalWinLoseChip)
		{
			StartCoroutine(finalWinLoseFly.IEFlyScore(finalWinLoseChip, false, 0, false));
			yield return null;
		}

		private void UpdateMyDecoration()
		{
			UpdateCardBack();
		}

		/// <summary>
		/// Fetches the CardCount image afresh on each call and lets TableManager swap its
		/// background. This runs at startup and on every event 4206.
		/// </summary>
		public void UpdateCardBack()
		{
			Image component = base.transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
			if (component != null)
			{
				MonoSingleton<TableManager>.Instance.ChangeCardBg(component, false);
			}
		}

		public void ResetOutCardsTrans()
		{
			outcardsTran.GetComponent<RectTransform>().anchoredPosition = outcardsTranStartPos;
		}

		/// <summary>
		/// Hides the count and moves outCardList to a fixed settlement offset. ClearOutCards or
		/// ResetOutCardsTrans puts it back.
		/// </summary>
		public void OutCardsTransChangePosOnJieSuan()
		{
			paishuObj.SetActive(value: false);
			outcardsTran.GetComponent<RectTransform>().anchoredPosition = new Vector2(-118f, -44f);
		}

		/// <summary>
		/// The two animations are toggled as opposites: showing xuzhan hides liule, and hiding it
		/// shows liule.
		/// </summary>
		public void ShowXuzhan(bool show)
		{
			xuzhanAnim.SetActiveEx(show);
			liuleAnim.SetActiveEx(!show);
		}

		public void HideXuzhan()
		{
			xuzhanAnim.SetActiveEx(state: false);
		}

		public void ShowZaizhan(bool show)
		{
			zaizhanAnim.SetActiveEx(show);
		}

		public void HideBuchu()
		{
			buchuObj.SetActive(value: false);
		}

		public void SetPlayerInfo(GoFastPlayerInfo info)
		{
			_playerInfo = info;
		}

		public void SetPaishuState(int state)
		{
			paishuObj.gameObject.SetActive(state == 1);
		}

		public void ChongzhiHandler()
		{
			renshuObj.SetActive(value: false);
		}

		public void ChongzhiEndHandler()
		{
		}

		public void RenshuHandler()
		{
			renshuObj.SetActive(value: true);
		}

		/// <summary>
		/// Reads _playerInfo without a null check, so SetPlayerInfo must have run first.
		/// </summary>
		public void SetPlayerEliminated()
		{
			if (_playerInfo.eliminated == 1)
			{
				SetPaishuState(0);
			}
		}

		public void UpdateCardsNum(int num)
		{
			// An eliminated player only has the count hidden; the text, stored count and voice are
			// left untouched.
			if (_playerInfo != null && _playerInfo.eliminated == 1)
			{
				SetPaishuState(0);
				return;
			}
			SetPaishuState(1);
			cardNumTxt.text = num.ToString();
			// For 1 or 2 cards the jingshideng object is shown, and the voice plays only when the
			// count changed. For example, counts 3, 2, 2, 1 give voices for 2 and 1 only. Any
			// other count is stored and hides the object.
			switch (num)
			{
			case 1:
			case 2:
				SetJingDengState(1);
				if (num != localCardNumSave)
				{
					localCardNumSave = num;
					GoFastTableVoiceHelper.BaoPai(MonoSingleton<GoFastChipManager>.Instance.leftGender, num);
				}
				break;
			default:
				localCardNumSave = num;
				SetJingDengState();
				break;
			}
		}

		public void SetJingDengState(int state = 0)
		{
			jingshidengObj.SetActive(state == 1);
		}

		public void ClearOutCards()
		{
			ResetOutCardsTrans();
			buchuObj.SetActive(value: false);
			// Destroy is deferred to the end of the frame, so childCount and GetChild(i) stay
			// stable during the loop. Each child is also deactivated so it disappears at once.
			for (int i = 0; i < outcardsTran.childCount; i++)
			{
				outcardsTran.GetChild(i).gameObject.SetActive(value: false);
				UnityEngine.Object.Destroy(outcardsTran.GetChild(i).gameObject);
			}
		}

		/// <summary>
		/// The clock starts only in state 30. It replaces the heisan image and counts down time
		/// seconds from now.
		/// </summary>
		public void NaozhongShow(int time)
		{
			if (curStat != 30)
			{
				return;
			}
			heisanObj.SetActive(value: false);
			naozhongObj.SetActive(value: true);
			_tableClock.PlayCountdown(DateTime.Now, time);
		}

		public void NaozhongHide()
		{
			naozhongObj.SetActive(value: false);
		}

		/// <summary>
		/// Renders a played hand under outCardList and plays its sound and effects. When islast is
		/// true, the state-30 gate is bypassed and type detection is skipped, so cardType stays 0.
		/// The cards then take the plain sorted branch with OneCardShowLastAni, and the method
		/// returns before any effects.
		/// </summary>
		public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, bool islast = false)
		{
			if (curStat != 30 && !islast)
			{
				return;
			}
			// A null or empty hand shows buchu and plays the voice only for a live play. The
			// method does not return here.
			if (outcards == null || outcards.Count == 0)
			{
				buchuObj.SetActive(!islast);
				if (!islast)
				{
					GoFastTableVoiceHelper.YaoBuQi(MonoSingleton<GoFastChipManager>.Instance.leftGender);
				}
			}
			int fristCard = 0;
			int keyCard = 0;
			int cardType = 0;
			if (!islast)
			{
				cardType = GoFastCardHelper.GetCardType(outcards, out fristCard, out keyCard);
			}
			List<CardInfo> cardListSorted = CardCommon.GetCardListSorted(outcards, false);
			// These types use the order produced by SortSandai, type 6 uses SortShunzi, and every
			// other type uses the plain sorted order. That order decides the sequence of children
			// under outCardList.
			if (cardType == 5 || cardType == 8 || cardType == 4 || cardType == 9 || cardType == 10)
			{
				if (!islast)
				{
					List<int> list = new List<int>();
					for (int i = 0; i < cardListSorted.Count; i++)
					{
						list.Add(cardListSorted[i].ServerNum);
					}
					Queue<int> queue = GoFastCardHelper.SortSandai(list);
					int cardIndex = 0;
					int count = queue.Count;
					for (int j = 0; j < count; j++)
					{
						int serverNum = queue.Dequeue();
						GameObject tmpcopy = UnityEngine.Object.Instantiate(_cardPrefab_M, outcardsTran);
						tmpcopy.transform.LocalNormalize();
						tmpcopy.AddComponent<DDZ.UI.CardEndComponent>().SetCardInfoByServerNum(serverNum);
						if (!islast)
						{
							// Entry animation for a live play. The card fades in from alpha 0 over
							// 0.035 s while its scale goes from 1.08 to OutCardNarrowScale, then
							// to 1 over 0.1 s. Its Panel rises 4 units and drops back. DOKill
							// first cancels any tween still running on the same transform.
							tmpcopy.transform.DOKill();
							CanvasGroup cg = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy.gameObject);
							cg.alpha = 0f;
							tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
							DG.Tweening.DOTweenModuleUI.DOFade(cg, 1f, 0.035f);
							tmpcopy.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete = delegate
							{
								tmpcopy.transform.DOScale(UnityEngine.Vector3.one, 0.1f).SetEase(Ease.OutQuad);
							};
							Transform panel = tmpcopy.transform.Find("Panel");
							float initPosY = panel.localPosition.y;
							float moveUpY = panel.localPosition.y + 4f;
							panel.DOKill();
							panel.DOLocalMoveY(moveUpY, 0.035f).SetEase(Ease.Linear).onComplete = delegate
							{
								panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
							};
						}
						else
						{
							OneCardShowLastAni(cardIndex, tmpcopy.transform.Find("Panel"), list.Count);
						}
						cardIndex++;
					}
				}
			}
			else if (cardType == 6)
			{
				if (!islast)
				{
					List<int> list2 = new List<int>();
					for (int k = 0; k < cardListSorted.Count; k++)
					{
						list2.Add(cardListSorted[k].ServerNum);
					}
					Queue<int> queue2 = GoFastCardHelper.SortShunzi(list2);
					int cardIndex = 0;
					foreach (int item in queue2)
					{
						GameObject tmpcopy2 = UnityEngine.Object.Instantiate(_cardPrefab_M, outcardsTran);
						tmpcopy2.transform.LocalNormalize();
						tmpcopy2.AddComponent<DDZ.UI.CardEndComponent>().SetCardInfoByServerNum(item);
						if (!islast)
						{
							tmpcopy2.transform.DOKill();
							CanvasGroup cg2 = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy2.gameObject);
							cg2.alpha = 0f;
							tmpcopy2.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
							DG.Tweening.DOTweenModuleUI.DOFade(cg2, 1f, 0.035f);
							tmpcopy2.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete = delegate
							{
								tmpcopy2.transform.DOScale(UnityEngine.Vector3.one, 0.1f).SetEase(Ease.OutQuad);
							};
							Transform panel2 = tmpcopy2.transform.Find("Panel");
							float initPosY2 = panel2.localPosition.y;
							float moveUpY2 = panel2.localPosition.y + 4f;
							panel2.DOKill();
							panel2.DOLocalMoveY(moveUpY2, 0.035f).SetEase(Ease.Linear).onComplete = delegate
							{
								panel2.DOLocalMoveY(initPosY2, 0.1f).SetEase(Ease.Linear);
							};
						}
						else
						{
							OneCardShowLastAni(cardIndex, tmpcopy2.transform.Find("Panel"), list2.Count);
						}
						cardIndex++;
					}
				}
			}
			else
			{
				// When islast is true this branch is always taken, because cardType is left at 0.
				int cardIndex = 0;
				foreach (CardInfo item2 in cardListSorted)
				{
					GameObject tmpcopy3 = UnityEngine.Object.Instantiate(_cardPrefab_M, outcardsTran);
					tmpcopy3.transform.LocalNormalize();
					tmpcopy3.AddComponent<DDZ.UI.CardEndComponent>().SetCardInfoByServerNum(item2.ServerNum);
					if (!islast)
					{
						tmpcopy3.transform.DOKill();
						CanvasGroup cg3 = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy3.gameObject);
						cg3.alpha = 0f;
						tmpcopy3.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
						DG.Tweening.DOTweenModuleUI.DOFade(cg3, 1f, 0.035f);
						tmpcopy3.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete = delegate
						{
							tmpcopy3.transform.DOScale(UnityEngine.Vector3.one, 0.1f).SetEase(Ease.OutQuad);
						};
						Transform panel3 = tmpcopy3.transform.Find("Panel");
						float initPosY3 = panel3.localPosition.y;
						float moveUpY3 = panel3.localPosition.y + 4f;
						panel3.DOKill();
						panel3.DOLocalMoveY(moveUpY3, 0.035f).SetEase(Ease.Linear).onComplete = delegate
						{
							panel3.DOLocalMoveY(initPosY3, 0.1f).SetEase(Ease.Linear);
						};
					}
					else
					{
						OneCardShowLastAni(cardIndex, tmpcopy3.transform.Find("Panel"), cardListSorted.Count);
					}
					cardIndex++;
				}
			}
			// The final-hand replay ends here, with no effects or voices.
			if (islast)
			{
				renshuObj.SetActive(value: false);
				return;
			}
			// Stays empty unless a bomb type below maps to a 3D effect prefab. A non-empty path
			// also suppresses the generic ChuPai voice at the end.
			string path = "";
			if (cardType == 13)
			{
				int bombType = GoFastCardHelper.GetBombType(outcards, out fristCard);
				if (bombType == 3)
				{
					path = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_5_zi.prefab";
				}
				else if (bombType == 5)
				{
					path = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_6_zi.prefab";
				}
				else if (bombType == 6)
				{
					path = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_7_zi.prefab";
				}
				else if (bombType == 10)
				{
					path = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_8_zi.prefab";
				}
				else if (bombType == 7)
				{
					path = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_3W_zi.prefab";
				}
				else if (bombType == 11)
				{
					path = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_4W_zi.prefab";
				}
				// For bomb types without a prefab, type 2 plays the rocket effect, anchored under
				// BottomParent/FxPai two levels up on wide screens and three levels up otherwise.
				// Any other type plays the 2D bomb effect.
				if (string.IsNullOrEmpty(path))
				{
					if (bombType == 2)
					{
						GoFastChipTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, GameCommon.IsWideScreen() ? base.transform.parent.parent.Find("BottomParent/FxPai") : base.transform.parent.parent.parent.transform.Find("BottomParent/FxPai"), false);
						SoundMgr.Instance.PlayVoice(Singleton<DDZ.UI.ThemeMgr>.Instance.GetPathByName("voiceWangzha2", true));
					}
					else
					{
						GoFastChipTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1002, fxUiPosTran);
						SoundMgr.Instance.PlayVoice("bomb");
					}
				}
				else
				{
					GoFastChipTableFxCtrl.Instance.PlayFx_PlayCardBom3D(bombType, path, MonoSingleton<GoFastChipManager>.Instance.leftGender);
				}
			}
			else if (cardType == 7)
			{
				MonoSingleton<GoFastChipManager>.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran);
				SoundMgr.Instance.PlayVoice("liandui");
			}
			else if (cardType == 6)
			{
				MonoSingleton<GoFastChipManager>.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran);
				SoundMgr.Instance.PlayVoice("shunzi");
			}
			else if (cardType == 9 || cardType == 10)
			{
				MonoSingleton<GoFastChipManager>.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", base.transform.parent.parent);
				SoundMgr.Instance.PlayVoice("plane");
				// leftGender 1 selects the female voice file; any other value selects the male
				// one.
				string gender = ((MonoSingleton<GoFastChipManager>.Instance.leftGender == 1) ? "female" : "male");
				SoundMgr.Instance.PlayVoice($"table_voice_{gender}_card_plane-2");
			}
			else if (cardType == 8)
			{
				MonoSingleton<GoFastChipManager>.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", base.transform.parent.parent);
				SoundMgr.Instance.PlayVoice("plane");
			}
			if (!islast && string.IsNullOrEmpty(path))
			{
				GoFastTableVoiceHelper.ChuPai(MonoSingleton<GoFastChipManager>.Instance.leftGender, outcards);
			}
		}

		/// <summary>
		/// Full refresh from a seat snapshot. Unlike UpdateState, it applies even when the state is
		/// unchanged: it clears played cards and status objects for states 0, 10, 20, 30, 40 and
		/// 50, and always ends with SetPlayerNormalInfo.
		/// </summary>
		public void UpdateByTableSeat(DDZ.Table.TableSeat tseat, int tablestat, bool isnewround, GameObject _cardPrefab_M)
		{
			curStat = tseat.state;
			switch (tseat.state)
			{
			case 0:
			case 10:
			case 20:
				ClearOutCards();
				buchuObj.SetActive(value: false);
				renshuObj.SetActive(value: false);
				heisanObj.SetActive(value: false);
				naozhongObj.SetActive(value: false);
				liuleAnim.SetActiveEx(false);
				SetPaishuState(0);
				SetJingDengState();
				playerinfo.gameObject.SetActive(value: true);
				break;
			case 30:
				ClearOutCards();
				buchuObj.SetActive(value: false);
				renshuObj.SetActive(value: false);
				heisanObj.SetActive(value: false);
				SetPaishuState(0);
				SetJingDengState();
				playerinfo.gameObject.SetActive(value: true);
				// In state 30 the clock runs a fixed 10 seconds when this seat is to act.
				// Otherwise, if this seat holds the top play, those cards are rebuilt without
				// animation.
				if (MonoSingleton<GoFastChipManager>.Instance.tableInfo.stat.nowop == MonoSingleton<GoFastChipManager>.Instance.leftSeatId)
				{
					naozhongObj.SetActive(value: true);
					_tableClock.PlayCountdown(DateTime.Now, 10);
				}
				else
				{
					naozhongObj.SetActive(value: false);
					if (MonoSingleton<GoFastChipManager>.Instance.tableInfo.stat.topseat == MonoSingleton<GoFastChipManager>.Instance.leftSeatId)
					{
						List<CardInfo> cardListSorted = CardCommon.GetCardListSorted(MonoSingleton<GoFastChipManager>.Instance.tableInfo.stat.topcard, false);
						foreach (CardInfo item in cardListSorted)
						{
							GameObject tmpcopy = UnityEngine.Object.Instantiate(_cardPrefab_M, outcardsTran);
							tmpcopy.transform.LocalNormalize();
							tmpcopy.AddComponent<DDZ.UI.CardEndComponent>().SetCardInfoByServerNum(item.ServerNum);
						}
					}
				}
				break;
			case 40:
				ClearOutCards();
				buchuObj.SetActive(value: false);
				renshuObj.SetActive(value: false);
				heisanObj.SetActive(value: false);
				naozhongObj.SetActive(value: false);
				SetPaishuState(0);
				SetJingDengState();
				playerinfo.gameObject.SetActive(value: true);
				break;
			case 50:
				ClearOutCards();
				buchuObj.SetActive(value: false);
				renshuObj.SetActive(value: false);
				heisanObj.SetActive(value: false);
				naozhongObj.SetActive(value: false);
				SetPaishuState(0);
				SetJingDengState();
				playerinfo.gameObject.SetActive(value: true);
				break;
			}
			playerinfo.SetPlayerNormalInfo(tseat, null, Vector3.one, false, false);
		}

		/// <summary>
		/// Incremental change that ignores a repeat of the current state. State 0 keeps the played
		/// cards and hides the player info, while 10 and 20 clear the cards and show it. States 40
		/// and 50 clear the cards and show renshu only for 50. Any other value just updates
		/// curStat.
		/// </summary>
		public void UpdateState(int state)
		{
			if (curStat == state)
			{
				return;
			}
			curStat = state;
			switch (state)
			{
			case 0:
			case 10:
			case 20:
				if (state != 0)
				{
					ClearOutCards();
				}
				buchuObj.SetActive(value: false);
				renshuObj.SetActive(value: false);
				heisanObj.SetActive(value: false);
				naozhongObj.SetActive(value: false);
				SetPaishuState(0);
				SetJingDengState();
				playerinfo.gameObject.SetActive(state != 0);
				break;
			case 40:
			case 50:
				ClearOutCards();
				buchuObj.SetActive(value: false);
				renshuObj.SetActive(50 == state);
				heisanObj.SetActive(value: false);
				naozhongObj.SetActive(value: false);
				break;
			}
		}

		/// <summary>
		/// Lays cards out nine per row. Each Panel starts offset by -43.8 per column and +46.5 per
		/// row, then tweens back to its original place. For example, index 10 is column 1, row 1:
		/// it starts at offset (-43.8, 46.5), with a 0.16 s duration and a 0.33 s delay.
		/// </summary>
		private void OneCardShowLastAni(int index, Transform _panel, int allNum)
		{
			float _panelPosX = _panel.localPosition.x;
			float _panelPosY = _panel.localPosition.y;
			int cardsPerRow = 9;
			float offsetX = index % cardsPerRow * -43.8f;
			float offsetY = index / cardsPerRow * 46.5f;
			float _closeTime = 0.016f;
			// Duration grows by 0.016 s per column. Column 0 gets 0.16 - 0.016 = 0.144 s, and
			// column 3 gets 0.16 + 0.048 - 0.016 = 0.192 s.
			float duration = 0.16f + index % cardsPerRow * _closeTime - _closeTime;
			_panel.localPosition = new Vector3(_panelPosX + offsetX, _panelPosY + offsetY, _panel.localPosition.z);
			// Cards beyond the first row stay hidden until their row's delay of 0.33 s per row has
			// passed. The short Y tween then returns them to their original Y and shows them.
			if (index >= cardsPerRow)
			{
				_panel.gameObject.SetActive(value: false);
				_panel.DOKill();
				_panel.DOLocalMoveX(_panelPosX + 10f, duration).SetEase(Ease.Linear).SetDelay(index / cardsPerRow * 0.33f)
					.onComplete = delegate
				{
					_panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
				};
				_panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay(index / cardsPerRow * 0.33f)
					.onComplete = delegate
				{
					_panel.gameObject.SetActive(value: true);
				};
			}
			else
			{
				_panel.DOKill();
				_panel.DOLocalMoveX(_panelPosX + 10f, duration).SetEase(Ease.Linear).onComplete = delegate
				{
					_panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
				};
			}
		}

		/// <summary>
		/// Rank 0 is ignored. The parent is stored in touyouParent so ResetOrderPic can remove the
		/// instantiated animation.
		/// </summary>
		public void ShowTouYouAni(GameObject go, GameObject dabaichui, Transform goParent, int rank)
		{
			if (rank != 0)
			{
				_hadSetOrderPic = true;
				touyouParent = goParent;
				StartCoroutine(BeginShowTouYouAni(go, goParent, rank));
			}
		}

		private IEnumerator BeginShowTouYouAni(GameObject go, Transform goParent, int rank)
		{
			if (go == null || goParent == null)
			{
				yield break;
			}
			GameObject youObj = null;
			youObj = UnityEngine.Object.Instantiate(go, goParent);
			youObj.SetActiveEx(state: true);
			Spine.Unity.SkeletonGraphic yougo = youObj.GetComponent<Spine.Unity.SkeletonGraphic>();
			if (yougo != null)
			{
				string animName = "";
				// Ranks 1 and 2 get their own Spine animations; any other rank uses the sanyou
				// animation.
				animName = ((rank != 1) ? ((rank != 2) ? "GD_paizhuo_sanyou_Animation" : "GD_paizhuo_eryou_Animation") : "GD_paizhuo_touyou_Animation");
				yougo.AnimationState.SetAnimation(0, animName, loop: false);
			}
			SoundMgr.Instance.PlayVoice(MonoSingleton<GoFastChipManager>.Instance.GetYouVoiceName(MonoSingleton<GoFastChipManager>.Instance.leftGender, rank));
			// After two seconds the object shrinks and flies to _orderPic over 0.3 s, then is
			// destroyed and replaced by the static rank icon.
			yield return new WaitForSeconds(2f);
			youObj.transform.DOScale(new Vector3(0.375f, 0.312f, 1f), 0.3f);
			youObj.transform.DOMove(_orderPic.position, 0.3f).onComplete = delegate
			{
				UnityEngine.Object.Destroy(youObj);
				if (_orderPic != null)
				{
					DisplayYouPic(rank);
				}
			};
		}

		/// <summary>
		/// Ranks 1 to 3 have their own icons and rank 4 keeps the default mo_you icon; anything
		/// outside 1 to 4 is ignored. The sprite loads asynchronously, so the picture appears only
		/// when the callback runs. The callback does nothing if _orderPic or the loaded object is
		/// null.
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
			string path = "UI/Atlas/guanegg/" + iconName;
			MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), delegate(UnityEngine.Object obj)
			{
				if (!(_orderPic == null) && !(obj == null))
				{
					if (_orderPic.GetComponent<Image>().sprite != (obj as Sprite))
					{
						_orderPic.GetComponent<Image>().sprite = obj as Sprite;
					}
					_orderPic.gameObject.SetActiveEx(state: true);
				}
			}, true, false);
			_hadSetOrderPic = true;
		}

		/// <summary>
		/// StopAllCoroutines cancels every coroutine started on this component, including pending
		/// rank animations and score fly-outs. Children of touyouParent are then destroyed from the
		/// last index down.
		/// </summary>
		public void ResetOrderPic()
		{
			StopAllCoroutines();
			if (touyouParent != null)
			{
				for (int num = touyouParent.childCount - 1; num >= 0; num--)
				{
					UnityEngine.Object.Destroy(touyouParent.GetChild(num).gameObject);
				}
			}
			_orderPic.gameObject.SetActiveEx(state: false);
			_hadSetOrderPic = false;
		}
	}
}
