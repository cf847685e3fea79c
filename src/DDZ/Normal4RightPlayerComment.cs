/*
 * Drives the right-hand seat's display on a four-player table: the cards it played, its call, grab
 * and doubling labels, its countdown clock, its card count and its low-card warning light. Awake
 * finds every child node once and caches it, so the other methods assume that hierarchy exists.
 * Live events go through OutCardsHandler, UpdateCardsNum and the OutShow methods.
 * UpdateByTableSeat rebuilds the same view from a seat snapshot and the table state. The label
 * nodes under ShowOps are mutually exclusive through ShowOutOp, and curStat gates whether played
 * cards are drawn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using System;
using DDZ.Table;
using DDZ.UI;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ
{
	public class Normal4RightPlayerComment : MonoBehaviour 
	{
		private Transform outcardsTran;	//出牌区域

		private Transform fxUiPosTran;	//UI特效位置

		private Transform showOps; //叫地主op节点
		private Transform buchuTrans;//不出提示信息
		private Transform jiabeiTrans;//加倍提示
		private Transform bujiabeiTrans;//不加倍提示
		private Transform superJiabeiTrans;//超级加倍提示
		private Transform bujiaoTrans;//不叫提示
		private Transform jiaodizhuTrans;//叫地主提示
		private Transform buqiangTrans;//不抢提示
		private Transform grabdizhuTrans;//抢地主提示
		private Transform fen1Trans;//1分地主提示
		private Transform fen2Trans;//2分地主提示
		private Transform fen3Trans;//3分地主提示
		private Transform naozhongTrans;//闹钟

		private GameObject paishuObj;//牌数底板
		private GameObject jingshidengObj;//报牌警示灯
		private Text cardNumTxt;//牌数
		public TableClock tableClock;//倒计时闹钟
		[HideInInspector]
		public int cardnum =17;//手牌数量

		int localCardNumSave;

		/// <summary>
		/// Last seat state seen, where 0 and 20 mean clearing and cleared and 30 means playing;
		/// OutCardsHandler draws live plays only while it is 30.
		/// </summary>
		private int curStat = -1;

		/// <summary>
		/// Final resting scale of a freshly played card after its brief pop animation.
		/// </summary>
		private Vector3 _scale = new Vector3(0.9f, 0.9f, 0.9f);
		// Use this for initialization
		void Awake () 
		{
			outcardsTran = transform.Find("outCardList");

			fxUiPosTran = transform.parent.parent.Find("BottomParent/FxUiPos_Right");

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
			// The clock component is added and initialised here, so tableClock is ready before any
			// countdown call.
			tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
			tableClock.Init();

			paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
			cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
			jingshidengObj = transform.Find("jingshideng").gameObject;

			// UpdateState(0) runs only after outcardsTran, showOps, paishuObj and jingshidengObj
			// are cached, because it clears cards and toggles all of those nodes.
			UpdateState(0);
			paishuObj.SetActive(false);	//初始为false，开局才显示
			jingshidengObj.SetActive(false);	//初始为false，开局才显示

			UpdateCardBack();

			OnAddListener();
		}

		private void OnDestroy()
		{
			OnRemoveListener();
		}

		private void OnAddListener()
		{
			// Registered under event id 4206 and removed again in OnDestroy, so a destroyed seat
			// never receives the callback.
			EventCenter.Instance.Register(4206,UpdateMyDecoration);
		}

		private void OnRemoveListener()
		{
			EventCenter.Instance.Unregister(4206,UpdateMyDecoration);
		}


		private void UpdateMyDecoration()
		{
			this.UpdateCardBack();
		}

		/// <summary>
		/// Looks up the card-count image again on each call and hands it to
		/// TableManager.ChangeCardBg, which restyles it; it does nothing when the node has no
		/// Image.
		/// </summary>
		public void UpdateCardBack()
		{
			Image jinshideng = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
			if(jinshideng != null)
			{
				MonoSingleton<TableManager>.Instance.ChangeCardBg(jinshideng);
			}
		}

		//清空出牌区域
		public void ClearOutCards()
		{
			// Hides every label before removing the played cards. Each card is deactivated at once
			// because Destroy only takes effect later in the frame.
			ShowOutOp(null);
			for(int i =0;i<outcardsTran.childCount;i++)
			{
				outcardsTran.GetChild(i).gameObject.SetActive(false);
				GameObject.Destroy(outcardsTran.GetChild(i).gameObject);
			}
		}

		/// <summary>
		/// Rebuilds the seat view from a snapshot. It always resets cards and labels first, then
		/// for state 30 chooses what to show from the table phase, whose turn it is (nowop), and
		/// who played the current top cards (topseat).
		/// </summary>
		public void UpdateByTableSeat(TableSeat tseat,int tableState,GameObject _cardPrefab_M)
		{
			curStat = tseat.state;

			switch(tseat.state)
			{
			case 0://clearing
			case 20://cleared
				ClearOutCards();
				ShowOutOp(null);
				this.paishuObj.SetActive(false);	//开局才显示
				jingshidengObj.SetActive(false);	//开局才显示
				break;
			case 30://playing
				ClearOutCards();
				ShowOutOp(null);
				this.paishuObj.SetActive(false);	//开局才显示
				jingshidengObj.SetActive(false);	//开局才显示

				if(tableState == TableState.LicenseParty) //叫地主
				{
					if(Normal4Manager.Instance.tableInfo.stat.nowop == Normal4Manager.Instance.rightSeatId)
					{
						// It is this seat's turn, so only the 10-second clock is shown instead of
						// a call result.
						OpreateAll(10);
					}
					else
					{
						if(Normal4Manager.Instance.callModeGrab) //抢地主
						{
							OutShowGrab(tseat.call2);
						}
						else
						{
							OutShowCall(tseat.call);
						}
					}
				}
				else if(tableState == TableState.Doubling) //加倍
				{
					// A double value of 0 means no choice made yet, so a 3-second clock is shown;
					// otherwise 1, 2 or 4 selects the label in OutShowJiabei.
					if(tseat.@double == 0)
						OpreateAll(3);
					else
						OutShowJiabei(tseat.@double);
				}
				else if(tableState == TableState.Playing)//出牌
				{
					if(Normal4Manager.Instance.tableInfo.stat.nowop == Normal4Manager.Instance.rightSeatId) //右家操作
					{
						OpreateAll(10);
					}
					else 
					{
						if(Normal4Manager.Instance.tableInfo.stat.topseat == Normal4Manager.Instance.rightSeatId) //右家出牌
						{
							List<CardInfo> infos = CardCommon.GetCardListSorted(Normal4Manager.Instance.tableInfo.stat.topcard);
							foreach(CardInfo info in infos)
							{
								GameObject tmpcopy=GameObject.Instantiate(_cardPrefab_M);
								tmpcopy.transform.SetParent(outcardsTran);
								tmpcopy.transform.LocalNormalize();

								JDCardEndComponent tmpcard=tmpcopy.AddComponent<JDCardEndComponent>();
								tmpcard.SetCardInfoByServerNum(info.ServerNum);
								// Each redrawn card gets the landlord mark when this seat is the
								// landlord, unlike OutCardsHandler, which marks only the last
								// card.
								tmpcard.SetDizhuShow(Normal4Manager.Instance.dizhuSeatId == Normal4Manager.Instance.rightSeatId);
							}
						}
						else if(Normal4Manager.Instance.tableInfo.stat.topseat == Normal4Manager.Instance.mySeatId) 
						{
							//右家不出
							if(Normal4Manager.Instance.tableInfo.stat.nowop == Normal4Manager.Instance.leftSeatId || Normal4Manager.Instance.tableInfo.stat.nowop == Normal4Manager.Instance.oppositeSeatId)
							{
								ShowOutOp(buchuTrans);
							}
						}
					}
				}
				break;
			}
		}

		public void UpdateState(int state)
		{
			curStat = state;

			switch (state)
			{
				case 0:
					ShowOutOp(null);
					
					this.paishuObj.SetActive(false);	//开局才显示
					jingshidengObj.SetActive(false);	//开局才显示
					ClearOutCards();
					return;
				case 20:
					ClearOutCards();
					ShowOutOp(null);
					this.paishuObj.SetActive(false);	//开局才显示
					jingshidengObj.SetActive(false);	//开局才显示
					return;
				case 199:	//选择叫地主状态
					ShowOutOp(null);
					this.paishuObj.SetActive(false);	//开局才显示
					jingshidengObj.SetActive(false);	//开局才显示
					break;
			}
		}

		public void GrayOutAllCard()
		{
			for(int i = 0; i < outcardsTran.childCount; i++)
			{
				outcardsTran.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
			}
		}

		//出牌显示
		public void OutCardsHandler(List<int> outcards,GameObject _cardPrefab_M,int outCardType,bool islast = false)
		{
			string voiceName = "";
			// Live plays are ignored unless the seat is playing (curStat 30). A final reveal
			// (islast) is always drawn.
			if (curStat != 30 && !islast) //playing 
			{
				return;
			}

			// A null or empty list means a pass. On a final reveal it only clears the labels;
			// otherwise it shows the pass label and plays a voice line chosen from gender,
			// landlord roles and the current top cards.
			if(outcards == null || outcards.Count == 0)	//不出
			{
				ShowOutOp(null);
				if (!islast) 
				{
					ShowOutOp(buchuTrans);
					bool isSelfNotDz = Normal4Manager.Instance.mySeatId!=Normal4Manager.Instance.dizhuSeatId;
					bool isRightNotDz = Normal4Manager.Instance.rightSeatId!=Normal4Manager.Instance.dizhuSeatId;
				
				    voiceName = TableVoiceHelper.YaoBuQi(Normal4Manager.Instance.rightGender, isSelfNotDz, Normal4Manager.Instance.topcards, isRightNotDz);
				    if(voiceName != null)
				    {
					    SoundMgr.Instance.PlayVoice(voiceName, null);
				    }
			    }
		    
			}
			else
			{
				if (!islast) 
				{
					// Types 6, 7, 8 to 10, 13 and 14 get an effect and a sound; every other type
					// gets neither. The plane, bomb and rocket effects anchor to FxPai, found
					// under the grandparent on wide screens and under the great-grandparent
					// otherwise.
					switch (outCardType) 
					{
					case 6://顺子
						Normal4TableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab",fxUiPosTran,3.0f, false, 0);
						SoundMgr.Instance.PlayVoice("shunzi",null);
						break;
					case 7://连对
						Normal4TableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab",fxUiPosTran,3.0f, false, 0);
						SoundMgr.Instance.PlayVoice("liandui",null);
						break;
					case 8://飞机
					case 9:
					case 10:
						Normal4TableFxCtrl.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab",GameCommon.IsWideScreen()?transform.parent.parent.Find("BottomParent/FxPai"):transform.parent.parent.parent.Find("BottomParent/FxPai"),3.0f, false, 0);
						SoundMgr.Instance.PlayVoice("plane",null);
						break;
					case 13://炸弹
						Normal4TableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1003,GameCommon.IsWideScreen()?transform.parent.parent.Find("BottomParent/FxPai"):transform.parent.parent.parent.Find("BottomParent/FxPai"),outcards.Count);
						SoundMgr.Instance.PlayVoice("bomb",null);
						break;
					case 14://火箭
						Normal4TableFxCtrl.Instance.PlayFx_PlayCardRocket2D(fxUiPosTran,GameCommon.IsWideScreen()?transform.parent.parent.Find("BottomParent/FxPai"):transform.parent.parent.parent.Find("BottomParent/FxPai"));
						SoundMgr.Instance.PlayVoice("rocket",null);
						break;
					default:
						break;
					}
				}
				// Sorts the cards, converts them back to server numbers, then lets
				// OutCardsDoubleSort reorder types with attached cards.
				List<CardInfo> _infos=CardCommon.GetCardListSorted(outcards);

				List<int> outcards_last= new List<int>();
				for (int i = 0; i < _infos.Count; i++) 
				{
					outcards_last.Add (_infos [i].ServerNum);
				}

				outcards_last=OutCardsDoubleSort(outcards_last, outCardType);
				int count=0;
				foreach(int info in outcards_last)
				{
					GameObject tmpcopy=GameObject.Instantiate(_cardPrefab_M);
					tmpcopy.transform.SetParent(outcardsTran);
					tmpcopy.transform.LocalNormalize();
					JDCardEndComponent tmpcard=tmpcopy.AddComponent<JDCardEndComponent>();
					tmpcard.SetCardInfoByServerNum(info);
					tmpcard.SetDizhuShow(false);
					// Cards from a final reveal are drawn grayed and laid out by
					// OneCardShowLastAni instead of the pop animation.
					tmpcard.SetGrayShow(islast);
					if (!islast) 
					{
						// Live pop: the card fades from alpha 0 to 1 and shrinks from 1.08 to
						// OutCardNarrowScale in 0.035s, then eases to 0.9 over 0.1s, while its
						// Panel rises 4 units and drops back. DOKill first stops older tweens on
						// the same objects.
						tmpcopy.transform.DOKill(false);
						CanvasGroup canGroup = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy.gameObject);
						canGroup.alpha = 0;

						tmpcopy.transform.localScale = new UnityEngine.Vector3(1.08f, 1.08f, 1.08f);
						canGroup.DOFade(1, 0.035f);
						tmpcopy.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete += () => 
						{
							tmpcopy.transform.DOScale(_scale, 0.1f).SetEase(Ease.OutQuad);
						};
						Transform panel = tmpcopy.transform.Find ("Panel");
						float initPosY = panel.localPosition.y;
						float endPosY = panel.localPosition.y + 4;
						panel.DOKill(false);
						panel.DOLocalMoveY(endPosY, 0.035f).SetEase(Ease.Linear).onComplete += () => 
						{
							panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
						};
					}
					else
					{
						OneCardShowLastAni(count,tmpcopy.transform.Find("Panel"),outcards_last.Count);
					}
					count++;
					

				}

				//设置地主标识
				outcardsTran.GetChild(outcardsTran.childCount-1).GetComponent<JDCardEndComponent>().SetDizhuShow(Normal4Manager.Instance.dizhuSeatId == Normal4Manager.Instance.rightSeatId);



				if (!islast) 
				{
					// A new round uses the lead-play voice (ChuPai); otherwise the beat-play voice
					// (GuanPai) is chosen, which also considers landlord roles and the current top
					// cards.
					if(Normal4Manager.Instance.isNewRound)
					{
						voiceName = TableVoiceHelper.ChuPai(Normal4Manager.Instance.rightGender,outcards,outCardType,0);
						if(voiceName != null)
						{
							SoundMgr.Instance.PlayVoice(voiceName, null);
						}
					
					}
					else
					{
						bool isSelfNotDz=Normal4Manager.Instance.mySeatId!=Normal4Manager.Instance.dizhuSeatId;
						bool isRightNotDz=Normal4Manager.Instance.rightSeatId!=Normal4Manager.Instance.dizhuSeatId;
						voiceName = TableVoiceHelper.GuanPai(Normal4Manager.Instance.rightGender,isSelfNotDz,Normal4Manager.Instance.topcards,isRightNotDz,outcards,outCardType,0);
						if(voiceName != null)
						{
							SoundMgr.Instance.PlayVoice(voiceName, null);
						}
					
					}
				}


			}		
		}
		//结算牌型展示动画
		//index表示第几张牌，_panel表示位置
		void OneCardShowLastAni (int index,Transform _panel,int allNum) 
		{
			// Lays cards out in rows of 9, mirrored so index 0 is rightmost, and each row sits
			// 46.5 units higher. For example, index 10 is in row 1, column 1: x offset
			// (9-1-1)*43.8 = 306.6, y offset 46.5, slide time 0.16+7*0.016-0.016 = 0.256s. Index 0
			// gets 350.4 and 0.272s.
			float _panelPosX = _panel.localPosition.x;
			float _panelPosY = _panel.localPosition.y;

			int divide = 9;//四人
			float _PositionOffsetX =((divide - 1 - index % divide) * 43.8f);
			float _PositionOffsetY =  (index / divide) * 46.5f;
			
			float _closeTime = 0.016f;
			float _waitHalf = 0.16f + ((divide - 1 - index % divide) * _closeTime) - _closeTime;
			
			_panel.localPosition = new Vector3(_panelPosX + _PositionOffsetX,_panelPosY+_PositionOffsetY, _panel.localPosition.z);


			// Cards beyond the first row stay hidden until a row delay of 0.33s per row ends,
			// where a tiny Y tween re-shows them. Their X slide has the same delay, so rows appear
			// one after another.
			if (index >= divide) {

				_panel.gameObject.SetActive(false);

				_panel.DOKill(false);	
					
				_panel.DOLocalMoveX (_panelPosX-10, _waitHalf).SetEase (Ease.Linear).SetDelay((index / divide) * 0.33f).onComplete += () => {
					_panel.DOLocalMoveX (_panelPosX, _closeTime).SetEase (Ease.Linear);
				};

				_panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase (Ease.Linear).SetDelay((index / divide) * 0.33f).onComplete += () => {
					_panel.gameObject.SetActive(true);
				};


			} else {
				_panel.DOKill(false);
				_panel.DOLocalMoveX (_panelPosX-10, _waitHalf).SetEase (Ease.Linear).onComplete += 
					() => {
						_panel.DOLocalMoveX (_panelPosX, _closeTime).SetEase (Ease.Linear);
					};
			}
			
		}


		//显示所有按钮
		public void OpreateAll(int selfOpTime)
		{
			// Shows only the clock node, hiding every label, and starts a countdown of selfOpTime
			// seconds from now.
			ShowOutOp(naozhongTrans);
			tableClock.PlayCountdown(DateTime.Now,selfOpTime);
		}

		//叫地主
		public void OutShowCall(int callScore)
		{
			// Call scores 0 to 3 map to the no-call and 1 to 3 point labels. Any other value
			// leaves the current labels as they are.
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
			default:
				break;
			}
		}

		//抢地主
		public void OutShowGrab(int callScore)
		{
			// Clears the labels first. calledGrab then decides whether 0/1 shows no-grab/grab or
			// no-call/call, and any other value leaves nothing shown.
			ShowOutOp(null);
			if(Normal4Manager.Instance.calledGrab)//抢地主状态
			{
				switch (callScore) 
				{
				case 0:
					ShowOutOp(buqiangTrans);
					break;
				case 1:
					ShowOutOp(grabdizhuTrans);
					break;
				default:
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
				default:
					break;
				}
			}

		}

		//加倍
		public void OutShowJiabei(int multi)
		{
			// Multipliers 1, 2 and 4 map to no-double, double and super double. Other values
			// change nothing.
			switch(multi)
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
			default:
				break;
			}
		}

		//加倍操作结束
		public void JiabeiEnd()
		{
			ShowOutOp(null);
		}

		/// <summary>
		/// 按牌型整理出牌的显示顺序
		/// </summary>
		/// <param name="outsortcards"></param>
		/// <param name="outCardType"></param>
		List<int> OutCardsDoubleSort(List<int> outsortcards,int outCardType)
		{
			// Types 4, 5 and 9 use SortSandai, 10 uses SortFeijiWithPair, and 11 and 12 use
			// SortSidai. Every other type returns the caller's list instance unchanged.
			List<int> outsortcards_last= new List<int>();
			switch(outCardType)
			{		
			case 4:
			case 5:
			case 9:
				outsortcards_last = Normal4CardHelper.SortSandai(outsortcards);
				break;
			case 10:
				//飞机带对
				outsortcards_last = Normal4CardHelper.SortFeijiWithPair(outsortcards);
				break;
			case 11:
				outsortcards_last = Normal4CardHelper.SortSidai(outsortcards);
				break;
			case 12:
				outsortcards_last = Normal4CardHelper.SortSidai(outsortcards);
				break;
			default:
				outsortcards_last = outsortcards;
				break;
			}
			return outsortcards_last;
		}

		/// <summary>
		/// 显示某个操作时，让其他操作节点隐藏
		/// </summary>
		void ShowOutOp(Transform curOp)
		{
			// Activates only the child equal to curOp and deactivates the rest, so passing null
			// hides every label and the clock.
			for(int i = 0; i < showOps.childCount; i++)
			{
				if(curOp == showOps.GetChild(i))
				{
					showOps.GetChild(i).gameObject.SetActive(true);
				}
				else
				{
					showOps.GetChild(i).gameObject.SetActive(false);
				}
			}
		}

		//更新牌数
		public void UpdateCardsNum(int num)
		{
			// Counts of 1 or 2 light the warning, and the announcement plays only when the count
			// differs from the last one saved. For example, 2, 2 and then 1 announces twice. Any
			// other count resets the saved value and turns the light off.
			this.paishuObj.gameObject.SetActive(true);
			cardNumTxt.text = num + "";
			if(num > 0 && num < 3)	//显示警示
			{
				jingshidengObj.SetActive(true);
				
				if(!(num == localCardNumSave))
				{
					localCardNumSave = num;
					
					string voiceName = TableVoiceHelper.BaoPai(Normal4Manager.Instance.rightGender,num);
					if(voiceName!=null)SoundMgr.Instance.PlayVoice(voiceName, null);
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
