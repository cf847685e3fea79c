/*
 * Drives one seat's corner of the card table, for the seat the manager calls opposite: played
 * cards, pass and resign markers, clock, card count, warning light, score flies and finishing-rank
 * badges. Awake caches children by fixed paths, hides them and hooks event 4206. Seat state
 * reaches curStat through UpdateByTableSeat or UpdateState. NaozhongShow and OutCardsHandler act
 * only while curStat is 30, except for a replay with islast. Once a rank badge in _orderPic is
 * showing, FlyScore does nothing; ResetOrderPic hides the badge and stops this component's
 * coroutines, running score flies included.
 */
using DDZ;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
	public class GoFastChipOppositePlayerComment : MonoBehaviour
	{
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

		public TableClock _tableClock;
		public TableGoFastChipPlayerInfo playerinfo;

		/// <summary>
		/// Last seat state set by UpdateByTableSeat or UpdateState. The values 30 and 0/10/20/40/50
		/// choose the branches below.
		/// </summary>
		private int curStat;

		/// <summary>
		/// Last card count that UpdateCardsNum saw. It stops the count voice from repeating when
		/// the same low count arrives twice.
		/// </summary>
		private int localCardNumSave;

		private GoFastPlayerInfo _playerInfo;
		private GoFastFlyScore flyScore;
		private GoFastFlyScore finalWinLoseFly;

		private Transform _orderPic;

		/// <summary>
		/// Set when a rank animation starts or a rank badge is requested, and cleared by
		/// ResetOrderPic.
		/// </summary>
		private bool _hadSetOrderPic;

		private GameObject xuzhanAnim;
		private GameObject zaizhanAnim;
		private GameObject liuleAnim;
		public Transform touyouParent;

		/// <summary>
		/// Every child is looked up by a fixed path, so renaming a child in the prefab breaks this.
		/// fxUiPosTran is searched from the grandparent and replaces any inspector value.
		/// </summary>
		private void Awake()
		{
			outcardsTran = base.transform.Find("outCardList");
			fxUiPosTran = base.transform.parent.parent.transform.Find("BottomParent/FxUiPos_Opposite");
			buchuObj = base.transform.Find("buchu").gameObject;
			renshuObj = base.transform.Find("renshu").gameObject;
			naozhongObj = base.transform.Find("DisplayTrans/Clock").gameObject;
			// The clock component is added at runtime and initialised before any countdown can be
			// requested.
			_tableClock = naozhongObj.AddComponent<TableClock>();
			_tableClock.Init();
			paishuObj = base.transform.Find("DisplayTrans/CardCount").gameObject;
			heisanObj = base.transform.Find("DisplayTrans/ImgOperate").gameObject;
			heisanImg = heisanObj.GetComponent<Image>();
			jingshidengObj = base.transform.Find("jingshideng").gameObject;
			xuzhanAnim = base.transform.Find("DDZ_biaodekuai_fuhuo_xuzhan").gameObject;
			zaizhanAnim = base.transform.Find("DDZ_biaodekuai_fuhuo_Tips").gameObject;
			xuzhanAnim.SetActiveEx(false);
			zaizhanAnim.SetActiveEx(false);
			liuleAnim = base.transform.Find("DDZ_2024_UI_biaodeikuai_liulliul").gameObject;
			liuleAnim.SetActiveEx(false);
			_orderPic = base.transform.Find("orderPic");
			flyScore = base.transform.Find("FlyScore").gameObject.TryAddComponent<GoFastFlyScore>();
			flyScore.Init(false);
			finalWinLoseFly = base.transform.Find("FlyFinalChip").gameObject.TryAddComponent<GoFastFlyScore>();
			// Each fly component is initialised with a different flag: false for round scores,
			// true for the final win/lose chips.
			finalWinLoseFly.Init(true);
			if (finalWinLoseFly == null)
			{
				finalWinLoseFly = flyScore;
			}
			cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
			buchuObj.SetActive(false);
			naozhongObj.SetActive(false);
			paishuObj.SetActive(false);
			heisanObj.SetActive(false);
			renshuObj.SetActive(false);
			// Hides the warning light, applies the current card back and subscribes to decoration
			// changes. These steps need the references cached above.
			SetJingDengState();
			UpdateCardBack();
			OnAddListener();
		}

		private void OnDestroy()
		{
			OnRemoveListener();
		}

		private void OnAddListener()
		{
			// Paired with the Unregister in OnDestroy, so the handler is removed when this
			// component goes away.
			EventCenter.Instance.Register(4206, UpdateMyDecoration);
		}

		private void OnRemoveListener()
		{
			EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
		}

		/// <summary>
		/// The two animations are toggled opposite to each other: showing xuzhan hides liule, and
		/// hiding it shows liule.
		/// </summary>
		public void ShowXuzhan(bool show)
		{
			xuzhanAnim.SetActiveEx(show);
			liuleAnim.SetActiveEx(!show);
		}

		public void HideXuzhan()
		{
			xuzhanAnim.SetActiveEx(false);
		}

		public void ShowZaizhan(bool show)
		{
			zaizhanAnim.SetActiveEx(show);
		}

		private void UpdateMyDecoration()
		{
			UpdateCardBack();
		}

		public void UpdateCardBack()
		{
			// The image is looked up again on every call, so it also works when event 4206 fires
			// before any other use.
			Image cardCountImg = base.transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
			if (cardCountImg != null)
			{
				MonoSingleton<TableManager>.Instance.ChangeCardBg(cardCountImg, false);
			}
		}

		/// <summary>
		/// Skipped while a rank badge is visible or when the player info marks this seat eliminated
		/// (eliminated == 1). With no player info set, the score still flies. mode == 1 becomes the
		/// bool given to IEFlyScore.
		/// </summary>
		public void FlyScore(long num, int mode, int burstCount = 0, bool win = false)
		{
			if (!_orderPic.gameObject.activeSelf && (_playerInfo == null || _playerInfo.eliminated != 1))
			{
				StartCoroutine(flyScore.IEFlyScore(num, mode == 1, burstCount, win));
			}
		}

		/// <summary>
		/// Starts the final-chip fly as its own coroutine and then yields one frame, so a caller
		/// that yields on this does not wait for the fly to finish.
		/// </summary>
		public IEnumerator ShowFinalWinLose(long finalWinLoseChip)
		{
			StartCoroutine(finalWinLoseFly.IEFlyScore(finalWinLoseChip, false, 0, false));
			yield return null;
		}

		public void SetJingDengState(int state = 0)
		{
			// Only state 1 lights the lamp; 0 and any other value turn it off.
			jingshidengObj.SetActive(state == 1);
		}

		public void SetPlayerInfo(GoFastPlayerInfo info)
		{
			_playerInfo = info;
		}

		public void CheckContinue()
		{
			if (_playerInfo != null)
			{
				_ = _playerInfo.continue_considering;
			}
		}

		public void ChongzhiHandler()
		{
			renshuObj.SetActive(false);
		}

		public void ChongzhiEndHandler()
		{
		}

		public void HideBuchu()
		{
			buchuObj.SetActive(false);
		}

		public void RenshuHandler()
		{
			renshuObj.SetActive(true);
		}

		/// <summary>
		/// Reads _playerInfo without a null check, so SetPlayerInfo must have been called first.
		/// </summary>
		public void SetPlayerEliminated()
		{
			if (_playerInfo.eliminated == 1)
			{
				SetPaishuState(0);
			}
		}

		public void SetPaishuState(int state)
		{
			paishuObj.gameObject.SetActive(state == 1);
		}

		/// <summary>
		/// An eliminated seat hides the count and stops here. Otherwise the count is shown, and a
		/// count of 1 or 2 lights the lamp and plays the count voice. The voice plays once per new
		/// value: 2 then 2 speaks once, and 2 then 1 speaks twice. Any other count, 0 included,
		/// stores the value and turns the lamp off, so a later drop to 2 speaks again.
		/// </summary>
		public void UpdateCardsNum(int num)
		{
			if (_playerInfo != null && _playerInfo.eliminated == 1)
			{
				SetPaishuState(0);
				return;
			}
			SetPaishuState(1);
			cardNumTxt.text = num.ToString();
			if (num > 0 && num < 3)
			{
				SetJingDengState(1);
				if (num != localCardNumSave)
				{
					localCardNumSave = num;
					GoFastTableVoiceHelper.BaoPai(MonoSingleton<GoFastChipManager>.Instance.oppositeGender, num);
				}
			}
			else
			{
				localCardNumSave = num;
				SetJingDengState(0);
			}
		}

		/// <summary>
		/// Object.Destroy is deferred to the end of the frame, so childCount stays the same during
		/// the loop and every child is hidden and then destroyed.
		/// </summary>
		public void ClearOutCards()
		{
			buchuObj.SetActive(false);
			for (int i = 0; i < outcardsTran.childCount; i++)
			{
				outcardsTran.GetChild(i).gameObject.SetActive(false);
				UnityEngine.Object.Destroy(outcardsTran.GetChild(i).gameObject);
			}
		}

		/// <summary>
		/// The clock is shown only in seat state 30. The operation image is hidden first so the two
		/// never appear together.
		/// </summary>
		public void NaozhongShow(int time)
		{
			if (curStat == 30)
			{
				heisanObj.SetActive(false);
				naozhongObj.SetActive(true);
				_tableClock.PlayCountdown(DateTime.Now, time);
			}
		}

		public void NaozhongHide()
		{
			naozhongObj.SetActive(false);
		}

		/// <summary>
		/// Builds the played cards under outcardsTran and then plays effects and voices for the
		/// hand. Calls are ignored unless the seat is in state 30 or islast is set. An empty or
		/// null hand shows the pass marker and voice, but the pass marker is not shown for islast.
		/// When islast is set, cardType stays 0, so a replayed hand always goes through the plain
		/// sorted branch and its per-card slide animation.
		/// </summary>
		public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, bool islast = false)
		{
			if (curStat != 30 && !islast)
			{
				return;
			}
			if (outcards == null || outcards.Count == 0)
			{
				buchuObj.SetActive(!islast);
				if (!islast)
				{
					GoFastTableVoiceHelper.YaoBuQi(MonoSingleton<GoFastChipManager>.Instance.oppositeGender);
				}
			}
			int number = 0;
			int tongzhang = 0;
			int cardType = 0;
			if (!islast)
			{
				// GetCardType also fills number and tongzhang. Only cardType is used here; number
				// is written again by GetBombType further down.
				cardType = GoFastCardHelper.GetCardType(outcards, out number, out tongzhang);
			}
			List<CardInfo> cardListSorted = CardCommon.GetCardListSorted(outcards);
			int cardIndex;
			int cardCount;
			// For these card types, the display order comes from SortSandai instead of the plain
			// sorted order.
			if (cardType == 5 || cardType == 8 || cardType == 4 || cardType == 9 || cardType == 10)
			{
				if (!islast)
				{
					List<int> sandaiNums = new List<int>();
					for (int i = 0; i < cardListSorted.Count; i++)
					{
						sandaiNums.Add(cardListSorted[i].ServerNum);
					}
					Queue<int> sandaiQueue = GoFastCardHelper.SortSandai(sandaiNums);
					cardIndex = 0;
					cardCount = sandaiQueue.Count;
					for (int j = 0; j < cardCount; j++)
					{
						int serverNum = sandaiQueue.Dequeue();
						GameObject tmpcopy = UnityEngine.Object.Instantiate(_cardPrefab_M, outcardsTran);
						tmpcopy.transform.LocalNormalize();
						tmpcopy.AddComponent<CardEndComponent>().SetCardInfoByServerNum(serverNum);
						if (!islast)
						{
							tmpcopy.transform.DOKill();
							CanvasGroup canvasGroup = tmpcopy.gameObject.GetOrAddComponent<CanvasGroup>();
							canvasGroup.alpha = 0f;
							tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
							canvasGroup.DOFade(1f, 0.035f);
							tmpcopy.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete += delegate
							{
								tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
							};
							Transform panel = tmpcopy.transform.Find("Panel");
							float initPosY = panel.localPosition.y;
							float endPosY = panel.localPosition.y + 4f;
							panel.DOKill();
							panel.DOLocalMoveY(endPosY, 0.035f).SetEase(Ease.InQuad).onComplete += delegate
							{
								panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.InQuad);
							};
						}
						else
						{
							OneCardShowLastAni(cardIndex, tmpcopy.transform.Find("Panel"), sandaiNums.Count);
						}
						cardIndex++;
					}
				}
			}
			else if (cardType == 6)
			{
				List<int> shunziNums = new List<int>();
				for (int k = 0; k < cardListSorted.Count; k++)
				{
					shunziNums.Add(cardListSorted[k].ServerNum);
				}
				Queue<int> shunziQueue = GoFastCardHelper.SortShunzi(shunziNums);
				cardIndex = 0;
				foreach (int serverNum in shunziQueue)
				{
					GameObject tmpcopy = UnityEngine.Object.Instantiate(_cardPrefab_M, outcardsTran);
					tmpcopy.transform.LocalNormalize();
					tmpcopy.AddComponent<CardEndComponent>().SetCardInfoByServerNum(serverNum);
					if (!islast)
					{
						tmpcopy.transform.DOKill();
						CanvasGroup canvasGroup = tmpcopy.gameObject.GetOrAddComponent<CanvasGroup>();
						canvasGroup.alpha = 0f;
						tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
						canvasGroup.DOFade(1f, 0.035f);
						tmpcopy.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete += delegate
						{
							tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
						};
						Transform panel = tmpcopy.transform.Find("Panel");
						float initPosY = panel.localPosition.y;
						float endPosY = panel.localPosition.y + 4f;
						panel.DOKill();
						panel.DOLocalMoveY(endPosY, 0.035f).SetEase(Ease.InQuad).onComplete += delegate
						{
							panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.InQuad);
						};
					}
					else
					{
						OneCardShowLastAni(cardIndex, tmpcopy.transform.Find("Panel"), shunziNums.Count);
					}
					cardIndex++;
				}
			}
			else
			{
				cardIndex = 0;
				foreach (CardInfo item in cardListSorted)
				{
					GameObject tmpcopy = UnityEngine.Object.Instantiate(_cardPrefab_M, outcardsTran);
					tmpcopy.transform.LocalNormalize();
					tmpcopy.AddComponent<CardEndComponent>().SetCardInfoByServerNum(item.ServerNum);
					if (!islast)
					{
						tmpcopy.transform.DOKill();
						CanvasGroup canvasGroup = tmpcopy.gameObject.GetOrAddComponent<CanvasGroup>();
						canvasGroup.alpha = 0f;
						tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
						canvasGroup.DOFade(1f, 0.035f);
						tmpcopy.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete += delegate
						{
							tmpcopy.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
						};
						Transform panel = tmpcopy.transform.Find("Panel");
						float initPosY = panel.localPosition.y;
						float endPosY = panel.localPosition.y + 4f;
						panel.DOKill();
						panel.DOLocalMoveY(endPosY, 0.035f).SetEase(Ease.InQuad).onComplete += delegate
						{
							panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.InQuad);
						};
					}
					else
					{
						OneCardShowLastAni(cardIndex, tmpcopy.transform.Find("Panel"), cardListSorted.Count);
					}
					cardIndex++;
				}
			}
			// A replayed hand only clears the resign marker. It plays no effect or voice.
			if (islast)
			{
				renshuObj.SetActive(false);
				return;
			}
			string effectPath = "";
			// For card type 13, the bomb type picks a 3D effect prefab for types 3, 5, 6, 10, 7
			// and 11. Type 2 calls the rocket 2D effect with the wangzha voice. Any other bomb
			// type plays the generic 2D bomb with the "bomb" voice.
			if (cardType == 13)
			{
				int bombType = GoFastCardHelper.GetBombType(outcards, out number);
				if (bombType == 3)
				{
					effectPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_5_zi.prefab";
				}
				else if (bombType == 5)
				{
					effectPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_6_zi.prefab";
				}
				else if (bombType == 6)
				{
					effectPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_7_zi.prefab";
				}
				else if (bombType == 10)
				{
					effectPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_8_zi.prefab";
				}
				else if (bombType == 7)
				{
					effectPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_3W_zi.prefab";
				}
				else if (bombType == 11)
				{
					effectPath = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_4W_zi.prefab";
				}
				if (string.IsNullOrEmpty(effectPath))
				{
					if (bombType == 2)
					{
						// The FxPai anchor sits two levels up on wide screens and three levels up
						// otherwise.
						Transform fxPaiTran = GameCommon.IsWideScreen() ? base.transform.parent.parent.Find("BottomParent/FxPai") : base.transform.parent.parent.parent.transform.Find("BottomParent/FxPai");
						GoFastChipTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, fxPaiTran, false);
						SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceWangzha2", true));
					}
					else
					{
						GoFastChipTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1004, fxUiPosTran);
						SoundMgr.Instance.PlayVoice("bomb");
					}
				}
				else
				{
					GoFastChipTableFxCtrl.Instance.PlayFx_PlayCardBom3D(bombType, effectPath, MonoSingleton<GoFastChipManager>.Instance.oppositeGender);
				}
			}
			else if (cardType == 7)
			{
				MonoSingleton<GoFastChipManager>.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3f, false);
				SoundMgr.Instance.PlayVoice("liandui");
			}
			else if (cardType == 6)
			{
				MonoSingleton<GoFastChipManager>.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f, false);
				SoundMgr.Instance.PlayVoice("shunzi");
			}
			else if (cardType == 9 || cardType == 10)
			{
				// The plane effects are parented to this object's grandparent, not to fxUiPosTran.
				MonoSingleton<GoFastChipManager>.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", base.transform.parent.parent, 3f, false);
				SoundMgr.Instance.PlayVoice("plane");
				// The voice clip name is built from the gender: 1 selects "female" and any other
				// value selects "male".
				string genderName = ((MonoSingleton<GoFastChipManager>.Instance.oppositeGender == 1) ? "female" : "male");
				SoundMgr.Instance.PlayVoice(string.Format("table_voice_{0}_card_plane-2", genderName));
			}
			else if (cardType == 8)
			{
				MonoSingleton<GoFastChipManager>.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", base.transform.parent.parent, 3f, false);
				SoundMgr.Instance.PlayVoice("plane");
			}
			// The generic play voice is skipped only when a 3D bomb prefab was chosen; that call
			// is given the gender itself.
			if (!islast && string.IsNullOrEmpty(effectPath))
			{
				GoFastTableVoiceHelper.ChuPai(MonoSingleton<GoFastChipManager>.Instance.oppositeGender, outcards);
			}
		}

		/// <summary>
		/// Rebuilds the whole seat from a server seat snapshot. curStat is assigned without the
		/// equality check in UpdateState, so a later UpdateState with the same state does nothing.
		/// States outside the switch change nothing visible here, but the player info is always
		/// refreshed at the end.
		/// </summary>
		public void UpdateByTableSeat(TableSeat tseat, int tablestat, bool isnewround, GameObject _cardPrefab_M)
		{
			curStat = tseat.state;
			switch (tseat.state)
			{
			case 0:
			case 10:
			case 20:
				ClearOutCards();
				buchuObj.SetActive(false);
				renshuObj.SetActive(false);
				heisanObj.SetActive(false);
				naozhongObj.SetActive(false);
				liuleAnim.SetActiveEx(false);
				SetPaishuState(0);
				SetJingDengState();
				playerinfo.gameObject.SetActive(true);
				break;
			case 30:
			{
				ClearOutCards();
				buchuObj.SetActive(false);
				renshuObj.SetActive(false);
				heisanObj.SetActive(false);
				SetPaishuState(0);
				SetJingDengState();
				playerinfo.gameObject.SetActive(true);
				// In state 30, the seat whose turn it is gets a fresh 10-second clock and no
				// cards. Otherwise, if this seat holds the current top play, those cards are
				// rebuilt without animation.
				if (MonoSingleton<GoFastChipManager>.Instance.tableInfo.stat.nowop == MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId)
				{
					naozhongObj.SetActive(true);
					_tableClock.PlayCountdown(DateTime.Now, 10);
					break;
				}
				naozhongObj.SetActive(false);
				if (MonoSingleton<GoFastChipManager>.Instance.tableInfo.stat.topseat == MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId)
				{
					List<CardInfo> cardListSorted = CardCommon.GetCardListSorted(MonoSingleton<GoFastChipManager>.Instance.tableInfo.stat.topcard);
					foreach (CardInfo item in cardListSorted)
					{
						GameObject tmpcopy = UnityEngine.Object.Instantiate(_cardPrefab_M, outcardsTran);
						tmpcopy.transform.LocalNormalize();
						tmpcopy.AddComponent<CardEndComponent>().SetCardInfoByServerNum(item.ServerNum);
					}
				}
				break;
			}
			case 40:
				ClearOutCards();
				buchuObj.SetActive(false);
				renshuObj.SetActive(false);
				heisanObj.SetActive(false);
				naozhongObj.SetActive(false);
				SetPaishuState(0);
				SetJingDengState();
				playerinfo.gameObject.SetActive(true);
				break;
			case 50:
				ClearOutCards();
				buchuObj.SetActive(false);
				renshuObj.SetActive(false);
				heisanObj.SetActive(false);
				naozhongObj.SetActive(false);
				SetPaishuState(0);
				SetJingDengState();
				playerinfo.gameObject.SetActive(true);
				break;
			}
			playerinfo.SetPlayerNormalInfo(tseat, null, Vector3.one, false, false);
		}

		/// <summary>
		/// Returns early when the state is unchanged. States 40 and 50 clear the table but leave
		/// the card count and lamp alone. States 10 and 20 also clear the played cards, while state
		/// 0 keeps them and hides the player info. Any other state is only stored in curStat.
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
			case 40:
			case 50:
				ClearOutCards();
				buchuObj.SetActive(false);
				renshuObj.SetActive(false);
				heisanObj.SetActive(false);
				naozhongObj.SetActive(false);
				break;
			case 0:
			case 10:
			case 20:
				if (state != 0)
				{
					ClearOutCards();
				}
				buchuObj.SetActive(false);
				renshuObj.SetActive(false);
				heisanObj.SetActive(false);
				naozhongObj.SetActive(false);
				SetPaishuState(0);
				SetJingDengState();
				playerinfo.gameObject.SetActive(state != 0);
				break;
			}
		}

		public void GameEndQuanguan()
		{
			// The effect loads asynchronously. The instance goes under the avatar transform and
			// destroys itself after 3 seconds; a null load is ignored.
			MonoSingleton<ResourceMgr>.Instance.LoadEff("quanguan/quanguan_01.prefab", delegate(GameObject pre)
			{
				if (pre != null)
				{
					UnityEngine.Object.Instantiate(pre, playerinfo._userAvatarInfo).AddComponent<DestroyByTime>().destroyTime = 3f;
				}
			}, true, false, false);
		}

		public void GameEndBaopei()
		{
			MonoSingleton<ResourceMgr>.Instance.LoadEff("baopeichongzhi/baopei_01.prefab", delegate(GameObject pre)
			{
				if (pre != null)
				{
					UnityEngine.Object.Instantiate(pre, fxUiPosTran.transform).AddComponent<DestroyByTime>().destroyTime = 3f;
				}
			}, true, false, false);
		}

		/// <summary>
		/// 独立出牌时，1个一个的出
		/// </summary>
		private void OneCardShowLastAni(int index, Transform _panel, int allNum)
		{
			// Lays a replayed card out in rows of 9. Each Panel starts shifted left by its column
			// times 43.8 and up by its row times 46.5. It slides to 10 units right of its original
			// X, then snaps back in 0.016s. The slide time is 0.144 + column × 0.016: index 0
			// takes 0.144s and index 8 takes 0.272s. Index 10 is column 1, row 1, so it starts at
			// X −43.8 and Y +46.5 and slides in 0.16s.
			float _panelPosX = _panel.localPosition.x;
			float panelPosY = _panel.localPosition.y;
			int rowSize = 9;
			float offsetX = index % rowSize * -43.8f;
			float offsetY = index / rowSize * 46.5f;
			float _closeTime = 0.016f;
			float moveTime = 0.16f + index % rowSize * _closeTime - _closeTime;
			_panel.localPosition = new Vector3(_panelPosX + offsetX, panelPosY + offsetY, _panel.localPosition.z);
			// Cards beyond the first row stay hidden until their row delay (row × 0.33s) has
			// passed. The near-instant Y tween to the position it already has only serves as a
			// timer to show them again.
			if (index >= rowSize)
			{
				_panel.gameObject.SetActive(false);
				_panel.DOKill();
				_panel.DOLocalMoveX(_panelPosX + 10f, moveTime).SetEase(Ease.InQuad).SetDelay(index / rowSize * 0.33f)
					.onComplete += delegate
				{
					_panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.InQuad);
				};
				_panel.DOLocalMoveY(panelPosY + offsetY, 0.01f).SetEase(Ease.InQuad).SetDelay(index / rowSize * 0.33f)
					.onComplete += delegate
				{
					_panel.gameObject.SetActive(true);
				};
			}
			else
			{
				_panel.DOKill();
				_panel.DOLocalMoveX(_panelPosX + 10f, moveTime).SetEase(Ease.InQuad).onComplete += delegate
				{
					_panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.InQuad);
				};
			}
		}

		/// <summary>
		/// 牌桌显示一起头游,二游,三游动画
		/// </summary>
		/// <param name="rank">顺序：头二三</param>
		public void ShowTouYouAni(GameObject go, GameObject dabaichui, Transform goParent, int rank)
		{
			// Rank 0 means no finishing rank, so nothing is played. Otherwise the badge flag is
			// set now, before the animation has finished.
			if (rank == 0)
			{
				return;
			}
			_hadSetOrderPic = true;
			touyouParent = goParent;
			StartCoroutine(BeginShowTouYouAni(go, goParent, rank));
		}

		private IEnumerator BeginShowTouYouAni(GameObject go, Transform goParent, int rank)
		{
			// Ranks 1 and 2 choose their own Spine animation; any other rank uses the third. The
			// matching voice plays, and after 2 seconds the instance shrinks and moves onto
			// _orderPic in 0.3s. It is then destroyed and replaced by the static badge.
			if (go == null || goParent == null)
			{
				yield break;
			}
			GameObject obj = null;
			obj = UnityEngine.Object.Instantiate(go, goParent);
			obj.SetActiveEx(true);
			Spine.Unity.SkeletonGraphic skeleton = obj.GetComponent<Spine.Unity.SkeletonGraphic>();
			if (skeleton != null)
			{
				string animationName = "";
				if (rank == 1)
				{
					animationName = "GD_paizhuo_touyou_Animation";
				}
				else if (rank == 2)
				{
					animationName = "GD_paizhuo_eryou_Animation";
				}
				else
				{
					animationName = "GD_paizhuo_sanyou_Animation";
				}
				skeleton.AnimationState.SetAnimation(0, animationName, loop: false);
			}
			SoundMgr.Instance.PlayVoice(MonoSingleton<GoFastChipManager>.Instance.GetYouVoiceName(MonoSingleton<GoFastChipManager>.Instance.oppositeGender, rank));
			yield return new WaitForSeconds(2f);
			obj.transform.DOScale(new Vector3(0.375f, 0.312f, 1f), 0.3f);
			obj.transform.DOMove(_orderPic.position, 0.3f).onComplete += delegate
			{
				UnityEngine.Object.Destroy(obj);
				if (_orderPic != null)
				{
					DisplayYouPic(rank);
				}
			};
		}

		/// <summary>
		/// 显示第几游的牌桌图标
		/// </summary>
		public void DisplayYouPic(int order)
		{
			// Orders 1 to 3 choose their own sprite, and 4 keeps the default file name; anything
			// else is ignored. The sprite loads asynchronously, so the image is set and shown
			// later. It is only set if _orderPic and the loaded sprite both exist, and only
			// replaced if it differs.
			if (order < 1 || order > 4)
			{
				return;
			}
			string fileName = "guan_egg_head_mo_you.png";
			if (order == 1)
			{
				fileName = "guan_egg_head_tou_you.png";
			}
			else if (order == 2)
			{
				fileName = "guan_egg_head_er_you.png";
			}
			else if (order == 3)
			{
				fileName = "guan_egg_head_san_you.png";
			}
			string path = "UI/Atlas/guanegg/" + fileName;
			MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), delegate(UnityEngine.Object obj)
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

		public void ResetOrderPic()
		{
			// StopAllCoroutines stops every coroutine on this component, score flies included, not
			// just rank animations. Every child of touyouParent is destroyed, looping from the
			// last index down.
			StopAllCoroutines();
			if (touyouParent != null)
			{
				int childIndex = touyouParent.childCount - 1;
				while (childIndex >= 0)
				{
					UnityEngine.Object.Destroy(touyouParent.GetChild(childIndex).gameObject);
					childIndex--;
				}
			}
			_orderPic.gameObject.SetActiveEx(false);
			_hadSetOrderPic = false;
		}
	}
}
