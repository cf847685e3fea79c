/*
 * Drives the right-hand opponent's seat on a card table: the ShowOps overlay labels, the row of
 * played cards under outCardList, the remaining-card counter and a warning light. Awake caches
 * children by path, adds a TableClock, resets to state 0 and registers for event 4206 so the card
 * back can be refreshed; OnDestroy unregisters it. UpdateByTableSeat rebuilds the view from a seat
 * snapshot, while OutCardsHandler shows live plays and the final reveal of remaining cards. Seat
 * ids, landlord ids and round flags come from the DDZBigBangManager singleton. curStat is written
 * by both state methods and gates OutCardsHandler.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using DDZ;
using DG.Tweening;
using DDZ.UI;
using QFramework;

namespace DDZ {
	public class DDZBigBangRightPlayerComment : MonoBehaviour {
		public int cardnum=17;
		Transform outcardsTran;
		Transform fxUiPosTran;
		/// <summary>
		/// Stays -1 until Awake calls UpdateState(0); OutCardsHandler shows a live play only while
		/// this is 30.
		/// </summary>
		int curStat = -1;
		Transform showOps; 
		Transform buchuTrans ; 
		Transform jiabeiTrans ; 
		Transform bujiabeiTrans ; 
		Transform superJiabeiTrans ; 
		Transform bujiaoTrans ; 
		Transform jiaodizhuTrans ; 
		Transform buqiangTrans ; 
		Transform grabdizhuTrans ; 
		
		Transform fen1Trans ; 
		Transform fen2Trans ; 
		Transform fen3Trans ; 

		Transform brightIdentity;
		Transform notBrightIdentity;
		Transform buqiTrans;

		Transform naozhongTrans ; 
		public DDZ.UI.TableClock tableClock;

		private GameObject paishuObj ; 
		private GameObject jingshidengObj;
		Text cardNumTxt;
		/// <summary>
		/// Final scale that each freshly played card tweens back to after its pop-in in
		/// OutCardsHandler.
		/// </summary>
		private Vector3 _scale = new Vector3(0.9f,0.9f,0.9f);


	
		private void Awake(){
			outcardsTran = transform.Find("outCardList");
			// The effect anchor sits two levels up the hierarchy, so this component only works
			// under that parent layout.
			fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_Right");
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
			
			brightIdentity = showOps.Find("brightIdentity");
			notBrightIdentity = showOps.Find("notBright");

			buqiTrans = showOps.Find("buqi");

			naozhongTrans = showOps.Find("Clock");
			// The clock component is added at runtime and initialised here; OpreateAll depends on
			// it.
			tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
			tableClock.Init();

			paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
			cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();

			jingshidengObj = transform.Find("jingshideng").gameObject;

			// Starts with every overlay, the counter and the warning light hidden, and the
			// played-card row emptied.
			UpdateState(0);
			paishuObj.SetActive(false);
			jingshidengObj.SetActive(false);
			UpdateCardBack ();
			OnAddListener ();
		}

		private void OnDestroy()
		{
			OnRemoveListener();
		}

		private void OnAddListener()
		{
			// The same method group is passed to Unregister in OnDestroy, so the event center
			// drops this handler when the object dies.
			EventCenter.Instance.Register (4206, UpdateMyDecoration);
		}

		private void OnRemoveListener()
		{
			EventCenter.Instance.Unregister (4206, UpdateMyDecoration);
		}
		
		private void UpdateMyDecoration()
		{
			UpdateCardBack ();
		}

		public void UpdateCardBack(){
			// Looked up on every call; when no Image is found, the card back is left unchanged.
			var bgImg = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
			if (bgImg != null) {
				TableManager.Instance.ChangeCardBg(bgImg);
			}
		}

		//清出牌
		public void ClearOutCards(){
			ShowOutOp(null);
			// Destroy is deferred to the end of the frame, so childCount and the indices stay
			// stable in this loop. SetActive(false) hides old cards at once, so cards created
			// later in the same frame do not overlap them.
			for (int i = 0; i < outcardsTran.childCount; i++) {
				outcardsTran.GetChild (i).gameObject.SetActive (false);
				Destroy(outcardsTran.GetChild (i).gameObject);
			}
		}

		/// <summary>
		/// tseat.state 0 or 20 means idle and 30 means playing; tableState 15 is calling or
		/// grabbing, 18 is doubling and 20 is card play. Every branch first clears the cards and
		/// overlays before it redraws.
		/// </summary>
		public void UpdateByTableSeat(Table.TableSeat tseat, int tableState, GameObject _cardPrefab_M){
			curStat = tseat.state;
			switch (tseat.state) {
			case 0://轮空
			case 20://轮空
				ClearOutCards ();
				ShowOutOp (null);
				paishuObj.SetActive(false);
				jingshidengObj.SetActive(false);
				break;
			case 30://playing
				ClearOutCards ();
				ShowOutOp (null);
				paishuObj.SetActive(false);
				jingshidengObj.SetActive(false);
				if (tableState == 15) {//抢地主
					// 1 3两位状态
					if (MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId){
						// Shows the clock with 10 because it is the right seat's turn.
						OpreateAll (10);
					}
					else{
						if (MonoSingleton<DDZBigBangManager>.Instance.callModeGrab) {
							// callModeGrab picks the grab-style labels from call2; otherwise the
							// score labels from call are used.
							OutShowGrab (tseat.call2);
						} else {
							OutShowCall (tseat.call);
						}
					}
				} else if (tableState == 18) {//加倍阶段
					//1 3两位
					if (tseat.@double == 0) {
						OpreateAll (3);
					}
					else{
						OutShowJiabei (tseat.@double);
					}
				} else if (tableState == 20) {
					//topcards有数据 其他人的出牌数据
					if (MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId){
						OpreateAll (10);
					}
					else if (MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId){//对方刚出牌
						// The current top play is rebuilt here with the landlord markers on every
						// card, whereas OutCardsHandler marks only the last card.
						List<CardInfo> cards = CardCommon.GetCardListSorted(MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.topcard, false);
						//有出牌数据，直接显示
						for (int i = 0; i < cards.Count; i++) {
							var tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
							tmpcopy.transform.LocalNormalize ();
							DDZBigBangCardEndComponent tmpCardCom =tmpcopy.AddComponent<DDZBigBangCardEndComponent>();
							tmpCardCom.SetCardInfoByServerNum(cards[i].ServerNum);
							tmpCardCom.SetDizhuShow(MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId);
							tmpCardCom.SetAnDizhuShow(MonoSingleton<DDZBigBangManager>.Instance.anDizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId);
						}
					}
					else if(MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZBigBangManager>.Instance.mySeatId && 
						MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZBigBangManager>.Instance.leftSeatId &&
						MonoSingleton<DDZBigBangManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId){//己方压下家出牌
						ShowOutOp(buchuTrans);
					}
				}
				break;
            }
		}

		/// <summary>
		/// 0 and 20 also clear the played cards; 199 hides overlays, the counter and the light but
		/// keeps the cards; any other value only updates curStat.
		/// </summary>
		public void UpdateState(int state){
			curStat = state;
			switch (state) {
			case 0:
				ShowOutOp (null);
				paishuObj.SetActive(false);
				jingshidengObj.SetActive(false);
				ClearOutCards ();
				break;
			case 20:
				ClearOutCards ();
				ShowOutOp (null);
				paishuObj.SetActive(false);
				jingshidengObj.SetActive(false);
				break;
			case 199:
				ShowOutOp (null);
				paishuObj.SetActive(false);
				jingshidengObj.SetActive(false);
				break;
			}
		}

		//全部置灰
		public void GrayOutAllCard(){
			// Assumes every child carries DDZBigBangCardEndComponent, as the card builders in this
			// class add it.
			for (int i = 0; i < outcardsTran.childCount; i++) {
				outcardsTran.GetChild (i).GetComponent<DDZBigBangCardEndComponent>().SetGrayShow(true);
			}
		}
		//显示出牌
		public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType,int outBombType, bool islast=false){
			string voiceName = "";
			if (curStat != 30 && !islast) {
				//出牌情况下其他阶段不予处理
				return;
			}
			// A null or empty play means a pass: the overlay is cleared and, in live play, the
			// pass label and a voice are shown.
			if (outcards == null || outcards.Count == 0) {
				ShowOutOp(null);
				if (!islast) {
					ShowOutOp (buchuTrans);
					bool leftPlayerIsDizhu = MonoSingleton<DDZBigBangManager>.Instance.mySeatId == MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId ? false : true;
					bool rightPlayerIsDizhu = MonoSingleton<DDZBigBangManager>.Instance.rightSeatId == MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId ? false : true;
					voiceName = TableVoiceHelper.YaoBuQi (MonoSingleton<DDZBigBangManager>.Instance.rightGender, leftPlayerIsDizhu, MonoSingleton<DDZBigBangManager>.Instance.topcards, rightPlayerIsDizhu);
					if (voiceName != null) {
						SoundMgr.Instance.PlayVoice(voiceName);
					}
				}
			} else {
				if (!islast) {
					// outCardType maps to effects: 6 and 7 get sequence effects, 8 to 10 the
					// plane, 13 a bomb and 14 a rocket; other types play none. On wide screens the
					// FxPai anchor is found two levels up, otherwise three.
					switch (outCardType) {
					case 6:
						DDZBigBangTableFxCtrl.Instance.PlayFx ("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f);
						SoundMgr.Instance.PlayVoice ("shunzi");
						break;
					case 7:
						DDZBigBangTableFxCtrl.Instance.PlayFx ("LianduiEff/Liandui.prefab",fxUiPosTran, 3f);
						SoundMgr.Instance.PlayVoice("liandui");
						break;
					case 8:
					case 9:
					case 10:
						if(GameCommon.IsWideScreen())
						{
							DDZBigBangTableFxCtrl.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab",transform.parent.parent.transform.Find("BottomParent/FxPai"), 3f);
						}
						else
						{
							DDZBigBangTableFxCtrl.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab",transform.parent.parent.parent.transform.Find("BottomParent/FxPai"), 3f);
						}
						SoundMgr.Instance.PlayVoice("plane");
						break;
					case 13:
						if(GameCommon.IsWideScreen())
						{
							DDZBigBangTableFxCtrl.Instance.PlayFx_PlayBomb2D(1003, transform.parent.parent.transform.Find("BottomParent/FxPai"), outcards, outBombType);
						}
						else
						{
							DDZBigBangTableFxCtrl.Instance.PlayFx_PlayBomb2D(1003, transform.parent.parent.parent.transform.Find("BottomParent/FxPai"), outcards, outBombType);
						}
						break;
					case 14:
						if(GameCommon.IsWideScreen())
						{
							DDZBigBangTableFxCtrl.Instance.PlayFx_PlayRocket2D(fxUiPosTran,transform.parent.parent.transform.Find("BottomParent/FxPai"), outBombType);
						}
						else
						{
							DDZBigBangTableFxCtrl.Instance.PlayFx_PlayRocket2D(fxUiPosTran,transform.parent.parent.parent.transform.Find("BottomParent/FxPai"), outBombType);
						}
						break;
					}
				}
				// Sorting is followed by OutCardsDoubleSort, which regroups combos with attached
				// cards so the group and its extras are shown together.
				List<CardInfo> cards = CardCommon.GetCardListSorted(outcards, false);
				List<int> outCardServerNums = new List<int>();
				for (int j = 0; j < cards.Count; j++)
				{
					outCardServerNums.Add(cards[j].ServerNum);
				}
				outCardServerNums = OutCardsDoubleSort(outCardServerNums, outCardType);
				
				int index = 0;
				foreach (var serverNum in outCardServerNums)
				{
					var tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
					tmpcopy.transform.LocalNormalize ();

					var tmpCardCom = tmpcopy.AddComponent<DDZBigBangCardEndComponent>();
					tmpCardCom.SetCardInfoByServerNum(serverNum);
					tmpCardCom.SetDizhuShow(false);
					tmpCardCom.SetAnDizhuShow(false);
					tmpCardCom.SetGrayShow(islast);
					if (!islast) {
						// Any earlier tween is stopped, then the card starts transparent at 1.08,
						// fades in and shrinks to OutCardNarrowScale over 0.035s, and eases to
						// _scale over 0.1s. The Panel rises 4 units and drops back over the same
						// times, giving a short pop.
						tmpcopy.transform.DOKill ();
						CanvasGroup canvasGroup = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy.gameObject);
						canvasGroup.alpha = 0f;
						tmpcopy.transform.localScale = new Vector3 (1.08f,1.08f,1.08f);
						canvasGroup.DOFade (1, 0.035f);
						tmpcopy.transform.DOScale (MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase (Ease.OutQuad).onComplete = () => {
							tmpcopy.transform.DOScale (_scale, 0.1f).SetEase (Ease.OutQuad);
						};
						Transform panel = tmpcopy.transform.Find ("Panel");
						float initPosY = panel.localPosition.y;
						float upPosY = panel.localPosition.y + 4.0f;
						panel.DOKill ();
						panel.DOLocalMoveY (upPosY,0.035f).SetEase (Ease.Linear).onComplete = () => {
							panel.DOLocalMoveY(initPosY, 0.1f).SetEase (Ease.Linear);
						};
					} else {
						OneCardShowLastAni(index, tmpcopy.transform.Find ("Panel"),outCardServerNums.Count);
					}
					index++;
				}

				// Only the last card of the row gets the landlord and hidden-landlord markers.
				if (outcardsTran.childCount > 0) {
					var tmpCardCom = outcardsTran.GetChild (outcardsTran.childCount-1).GetComponent<DDZBigBangCardEndComponent>();
					tmpCardCom.SetDizhuShow(MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId);
					tmpCardCom.SetAnDizhuShow(MonoSingleton<DDZBigBangManager>.Instance.anDizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.rightSeatId);
				}
				if (!islast) {
					// isNewRound chooses the voice for leading a round; otherwise GuanPai picks a
					// voice for beating the current topcards.
					if (MonoSingleton<DDZBigBangManager>.Instance.isNewRound) {
						voiceName = TableVoiceHelper.ChuPai (MonoSingleton<DDZBigBangManager>.Instance.rightGender, outcards, outCardType, outBombType);
						if (voiceName != null) {
							SoundMgr.Instance.PlayVoice(voiceName);
						}
					}
					else{
						bool leftPlayerIsDizhu = MonoSingleton<DDZBigBangManager>.Instance.mySeatId == MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId ? false : true;
						bool rightPlayerIsDizhu = MonoSingleton<DDZBigBangManager>.Instance.rightSeatId == MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId ? false : true;
						voiceName = TableVoiceHelper.GuanPai(MonoSingleton<DDZBigBangManager>.Instance.rightGender,leftPlayerIsDizhu, MonoSingleton<DDZBigBangManager>.Instance.topcards, rightPlayerIsDizhu, outcards, outCardType, outBombType);
						if (voiceName != null) {
							SoundMgr.Instance.PlayVoice(voiceName);
						}
					}
				}
			}
		}

		//剩余牌展示动画
		private void OneCardShowLastAni(int index, Transform _panel, int allNum){
			float _panelPosX = _panel.localPosition.x;	//Panel PosX
			float initPosY = _panel.localPosition.y;

			int lineCardNum = 9;		//每行牌数 
			float cardWidthAbs = 43.8f;
			float barTime = 0.16f;	//每行出牌延迟时间

			float PosX = (lineCardNum - 1 - (index % lineCardNum)) * cardWidthAbs;
			float PosY = index / lineCardNum * 46.5f;
			float _closeTime = 0.016f;
			// Index 0 gets 0.272s and index 8 gets 0.144s, so the cards that start farther away
			// move for longer.
			float _moveTime =barTime + (lineCardNum - 1 - (index % lineCardNum)) * _closeTime - _closeTime; //错开发牌时间，出牌前面的跑的快

			_panel.localPosition = new Vector3 (_panelPosX + PosX, initPosY + PosY, _panel.localPosition.z);
			
			// Cards from the second row onward start hidden. After a delay of 0.33s per row they
			// snap to the rest Y and become visible while they slide on X.
			if (index >= lineCardNum) {
				_panel.gameObject.SetActive (false);
				_panel.DOKill ();
				var barPosYTime = index / lineCardNum * 0.33f; //第二行出牌延后
				_panel.DOLocalMoveX (_panelPosX - 10, _moveTime).SetEase (Ease.Linear).SetDelay (barPosYTime).onComplete = () => {
					_panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase (Ease.Linear);
				};
				_panel.DOLocalMoveY (initPosY, 0.01f).SetEase (Ease.Linear).SetDelay (barPosYTime).onComplete = () => {
					_panel.gameObject.SetActive (true);
				};
			} else {
				_panel.DOKill ();
				_panel.DOLocalMoveX (_panelPosX - 10, _moveTime).SetEase (Ease.Linear).onComplete = () => {
					_panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase (Ease.Linear);
				};
			}
			
		}

		//压牌，倒计时
		public void OpreateAll(int selfOpTime){
			ShowOutOp(naozhongTrans);
			tableClock.PlayCountdown (System.DateTime.Now,selfOpTime);
		}
		
		#region 叫地主
		//叫地主 显示
		public void OutShowCall(int callScore){
            switch (callScore) {
            case 0://不叫
                ShowOutOp (bujiaoTrans);
                break;
            case 1:
                ShowOutOp (fen1Trans);
                break;
            case 2:
                ShowOutOp (fen2Trans);
                break;
            case 3:
                ShowOutOp (fen3Trans);
                break;
            }
		}
		#endregion

		#region 明牌抢地主
		//抢地主 显示
		public void OutShowGrab(int callScore){
			ShowOutOp (null);
			if (MonoSingleton<DDZBigBangManager>.Instance.calledGrab) {
				switch (callScore) {
				case 0://不抢
					ShowOutOp (buqiangTrans);
					break;
				case 1:
			        ShowOutOp(grabdizhuTrans);
					break;
				}
			} else {
				switch (callScore) {
				case 0://不叫
					ShowOutOp (bujiaoTrans);
					break;
				case 1:
					ShowOutOp (jiaodizhuTrans);
					break;
				}
			}
		}
		#endregion

		#region 加倍

		//显示加倍
		public void OutShowJiabei(int multi){
            switch (multi) {
			case 1://不加倍
				ShowOutOp (bujiabeiTrans);
				break;
			case 2:
				ShowOutOp (jiabeiTrans);
				break;
			case 3:
				break;
			case 4:
				ShowOutOp(superJiabeiTrans);
				break;
			}
		}

		public void JiabeiEnd(){
			ShowOutOp (null);
		}
		#endregion


		//出牌显示用的双配对
		private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
		{
			List<int> sortedOutCards = new List<int>();
			switch (outCardType)
			{
				case CardType.SandaiOne:
				case CardType.SandaiTwo:
				case CardType.Sandai:
					sortedOutCards = DDZBigBangCardHelper.SortSandai(outsortcards);
					break;
				case CardType.FeijiWithPair:
					sortedOutCards = DDZBigBangCardHelper.SortFeijiWithPair(outsortcards);
					break;
				case CardType.SidaiOne:
				case CardType.SidaiTwo:
					sortedOutCards = DDZBigBangCardHelper.SortSidai(outsortcards);
					break;
				default:
					sortedOutCards = outsortcards;
					break;
			}
			return sortedOutCards;
		}

		//遮罩显示
		void ShowOutOp(Transform curOp){
			for (int i = 0; i < showOps.childCount; i++) {
				if (curOp == showOps.GetChild (i)) {
					showOps.GetChild (i).gameObject.SetActive (true);
				} else {
					showOps.GetChild (i).gameObject.SetActive (false);
				}
			}
		}


		#region//显示牌数

		/// <summary>
		/// Holds the last count, so the low-card voice plays only when the count of 1 or 2 changes.
		/// For example, 3→2 plays it, 2→2 stays silent and 2→1 plays it again.
		/// </summary>
		private int localCardNumSave = 0;
		
		public void UpdateCardsNum(int num){
			paishuObj.gameObject.SetActive(true);
			cardNumTxt.text=num.ToString();
			if(num > 0 && num < 3){
				jingshidengObj.SetActive(true);
				if(num != localCardNumSave){
					localCardNumSave = num;
					string voiceName = TableVoiceHelper.BaoPai(MonoSingleton<DDZBigBangManager>.Instance.rightGender,num); 
					if (voiceName != null) {
						SoundMgr.Instance.PlayVoice(voiceName);
					}
				}
			}
			else
			{
				localCardNumSave = num;
				jingshidengObj.SetActive(false);
			}

		}
		#endregion

		#region //明牌
		/// <summary>
		/// 0 hides the overlays, 1 shows not-bright and 2 shows bright; other values change
		/// nothing.
		/// </summary>
		public void ShowBrightImage(int state)
		{
			if (state == 0) {
				ShowOutOp (null);
			} else if (state == 1) {
				ShowOutOp (notBrightIdentity);
			} else if (state == 2) {
				ShowOutOp (brightIdentity);
			}
		}
		#endregion

		#region //不起

		/// <summary>
		/// 0 hides the overlays and 1 shows the label for a seat that cannot beat the play; other
		/// values change nothing.
		/// </summary>
		public void ShowQiPaiImage(int state)
		{
			if (state == 0) {
				ShowOutOp (null);
			} else if (state == 1) {
				ShowOutOp (buqiTrans);
			}
		}
		#endregion
	}
}
