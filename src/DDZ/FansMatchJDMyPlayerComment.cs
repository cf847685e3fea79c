/*
 * Drives the local player's seat on a card table. Awake looks up child UI objects by fixed names,
 * then wires each button to send a message through TableMsgSender. Callers push state in through
 * UpdateByTableSeat, UpdateState, the Opreate* and OutShow* methods and OutCardsHandler. These
 * read shared values from FansMatchJDManager.Instance, keep at most one panel under "OpParent" and
 * one marker under "OutOps" visible, and move the single clock to the shown panel's "Clock" anchor
 * to start its countdown. curStat holds the last state pushed in, and OutCardsHandler only shows a
 * non-final play while it is 30.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using DDZ.UI;
using DDZ.Table;

namespace DDZ
{
/// <summary>
/// Awake needs a fixed child hierarchy under this object. It also needs "BottomParent" two levels
/// up; Transform.Find returns null for a missing name, so a renamed child fails later with a null
/// reference.
/// </summary>
public class FansMatchJDMyPlayerComment : MonoBehaviour
{
	/// <summary>
	/// The single clock object. SetClockParent re-parents it to whichever panel is shown; it starts
	/// hidden and UpdateState(20) hides it again.
	/// </summary>
	GameObject naozhongObj;
	Button tuoguanBtn;
	/// <summary>
	/// Holds the cloned played-card objects. ClearOutCards destroys every child, and
	/// OutCardsHandler and GenerateMyOutCards add to it.
	/// </summary>
	public Transform myOutCardsTran;
	Transform myoutCardEffTran;
	Transform fxUiPosTran;
	//ops
    Transform ops;
	Transform callScoreOp;
	Button call0Btn;
	Button call1Btn;
	Button call2Btn;
	Button call3Btn;
	/// <summary>
	/// Covers score button 1 when FansMatchJDManager.called is at least 1; call2GrayGo covers
	/// button 2 when called is at least 2.
	/// </summary>
	GameObject call1GrayGo;
	GameObject call2GrayGo;
	Transform callScoreOpClockTrans; // 叫分时钟挂载点

	Transform callDizhuOp;
	Button callBtn;
	Button notCallBtn;
	Transform callDizhuOpClockTrans; // 叫地主时钟挂载点

	Transform grabDizhuOp;
	Button grabBtn;
	Button notGrabBtn;
	Transform grabDizhuOpClockTrans; // 抢地主时钟挂载点

	Transform multiplyOp;
	Button jiabei1Btn;
	Button jiabei4Btn;
	/// <summary>
	/// Made visible in place of jiabei4Btn by OpreateStartJiabei when both the day count and the
	/// remaining count are zero or less.
	/// </summary>
	Button sjiabeiGrayBtn;
	Button jiabei2Btn;
	Transform multiplyOpClockTrans; // 加倍时钟挂载点

	Transform activeOp;
	Button activeHintBtn;
	public Button activeOutCardBtn;
	Transform activeOpClockTrans; // 主动可提示时钟挂载点

	Transform unactiveOp;
	Button unactivePassBtn;
	public Button unactiveHintBtn;
	public Button unactiveOutCardBtn;
	Transform unactiveOpClockTrans; // 不可提示时钟挂载点

	//自己主动 不提示 //扩展ops
	Transform activeNotHintOp;
	public Button activeOutCardNotHintBtn;
	Transform activeOpClockNotHintTrans; // 主动不可提示时钟挂载点

	//自己不可提示 不提示 //扩展ops
	Transform unactiveNotHintOp;
	Button unactivePassNotHintBtn;
	public Button unactiveOutCardNotHintBtn;
	Transform unactiveOpClockNotHintTrans; // 不可提示不提示时钟挂载点

	Transform cantAffordOp;
	Button cantAffordBtn;
	Transform cantAffordOpClockTrans; //无法打过时钟挂载点

	//out ops
	Transform outOps;
	Transform buchuTrans;
	Transform jiabeiTrans;
	Transform superJiabeiTrans;
	Transform bujiabeiTrans;
	Transform bujiaoTrans;
	Transform jiaodizhuTrans;
	Transform buqiangTrans;
	Transform grabdizhuTrans;

	Transform fen1Trans;
	Transform fen2Trans;
	Transform fen3Trans;

    /// <summary>
    /// Added to naozhongObj in Awake. Each operation restarts it with PlayCountdown from
    /// DateTime.Now.
    /// </summary>
    public TableClock tableClock;
	/// <summary>
	/// Stays -1 until Awake calls UpdateState(0). OutCardsHandler returns early unless this is 30
	/// or the call is a final replay.
	/// </summary>
	int curStat = -1;
	/// <summary>
	/// Last card count seen by ShowLastCardsVoice, kept so the same count is not announced twice in
	/// a row.
	/// </summary>
	int localCardNumSave;

	void Awake()
	{
		// Every panel is a direct child of "OpParent", and ShowOp toggles all of them, so a new
		// panel added there is hidden automatically unless it is passed in.
		ops = this.transform.Find("OpParent");
		callScoreOp = ops.Find("CallScoreOp");
		call0Btn = callScoreOp.Find("BtnScore_0").GetComponent<Button>();
		call1Btn = callScoreOp.Find("BtnScore_1").GetComponent<Button>();
		call2Btn = callScoreOp.Find("BtnScore_2").GetComponent<Button>();
		call3Btn = callScoreOp.Find("BtnScore_3").GetComponent<Button>();
        call1GrayGo = callScoreOp.Find("BtnScore_1_gray").gameObject;
        call2GrayGo = callScoreOp.Find("BtnScore_2_gray").gameObject;
		callScoreOpClockTrans = callScoreOp.Find("Clock"); // 叫分时钟挂载点

		callDizhuOp = ops.Find("CallDizhuOp");
		callBtn = callDizhuOp.Find("BtnCallDizhu").GetComponent<Button>();
		notCallBtn = callDizhuOp.Find("BtnNotCall").GetComponent<Button>();
		callDizhuOpClockTrans = callDizhuOp.Find("Clock"); // 叫地主时钟挂载点

		grabDizhuOp = ops.Find("GrabDizhuOp");
		grabBtn = grabDizhuOp.Find("BtnGrabDizhu").GetComponent<Button>();
		notGrabBtn = grabDizhuOp.Find("BtnNotGrab").GetComponent<Button>();
		grabDizhuOpClockTrans = grabDizhuOp.Find("Clock"); // 抢地主时钟挂载点
        
		multiplyOp = ops.Find("MultiplyOp");
		jiabei1Btn = multiplyOp.Find("BtnBuJiaBei").GetComponent<Button>();
		jiabei2Btn = multiplyOp.Find("BtnJiaBei").GetComponent<Button>();
        jiabei4Btn = multiplyOp.Find("BtnSuperJiaBei").GetComponent<Button>();
        sjiabeiGrayBtn = multiplyOp.Find("BtnSuperJiaBeiGray").GetComponent<Button>();
		multiplyOpClockTrans = multiplyOp.Find("Clock"); // 加倍时钟挂载点

		activeOp = ops.Find("PlayCardCanNotPassOp");
		activeHintBtn = activeOp.Find("BtnHint").GetComponent<Button>();
		activeOutCardBtn = activeOp.Find("BtnPlayCard").GetComponent<Button>();
		activeOpClockTrans = activeOp.Find("Clock"); // 主动可提示时钟挂载点
        
		unactiveOp = ops.Find("PlayCardCanPassOp");
		unactivePassBtn = unactiveOp.Find("BtnPass").GetComponent<Button>();
		unactiveHintBtn = unactiveOp.Find("BtnHint").GetComponent<Button>();
		unactiveOutCardBtn = unactiveOp.Find("BtnPlayCard").GetComponent<Button>();
		unactiveOpClockTrans = unactiveOp.Find("Clock"); // 不可提示时钟挂载点

		//扩展ops
		activeNotHintOp = ops.Find("PlayCardCanNotPassNotHintOp");
        activeOutCardNotHintBtn = activeNotHintOp.Find("BtnPlayCard").GetComponent<Button>();
        activeOpClockNotHintTrans = activeNotHintOp.Find("Clock"); // 主动不可提示时钟挂载点
        
        unactiveNotHintOp = ops.Find("PlayCardCanPassNotHintOp");
        unactivePassNotHintBtn = unactiveNotHintOp.Find("BtnPass").GetComponent<Button>();
        unactiveOutCardNotHintBtn = unactiveNotHintOp.Find("BtnPlayCard").GetComponent<Button>();
        unactiveOpClockNotHintTrans = unactiveNotHintOp.Find("Clock"); // 不可提示不提示时钟挂载点

		cantAffordOp = ops.Find("CantAffordOp");
        cantAffordBtn = cantAffordOp.Find("BtnPass").GetComponent<Button>();
		cantAffordOpClockTrans = cantAffordOp.Find("Clock"); // 无法打过时钟挂载点

		tuoguanBtn = this.transform.Find("BtnCancelRobot").GetComponent<Button>();
		naozhongObj = this.transform.Find("Clock").gameObject;
        // A fresh TableClock is added here and must be Init-ed before any PlayCountdown call.
        tableClock = naozhongObj.AddComponent<TableClock>();
		tableClock.Init();
		//out ops
		outOps = this.transform.Find("OutOps");
		buchuTrans = outOps.Find("buchu");
		bujiabeiTrans = outOps.Find("bujiabei");
		jiabeiTrans = outOps.Find("jiabei");
		superJiabeiTrans = outOps.Find("superJiabei");

		bujiaoTrans = outOps.Find("bujiao");
		jiaodizhuTrans = outOps.Find("jiaodizhu");

		buqiangTrans = outOps.Find("buqiang");
		grabdizhuTrans = outOps.Find("grabdizhu");

		fen1Trans = outOps.Find("1fen");
		fen2Trans = outOps.Find("2fen");
		fen3Trans = outOps.Find("3fen");

		myOutCardsTran = this.transform.Find("outCardList");
		myoutCardEffTran = this.transform.Find("outCardEff");
		// The effect anchor lives under the grandparent, outside this seat's own hierarchy.
		fxUiPosTran = this.transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");

		// The clock stays hidden until an operation panel calls SetClockParent.
		naozhongObj.gameObject.SetActive(false);

		// Resets panels, markers, played cards and the robot button before listeners are added;
		// ShowOp(null) also raises the show-change event with 0.
		UpdateState(0);
		RegisterBtnsFunc();
	}

	/// <summary>
	/// Each listener reads the room, table and seat ids at click time, so they follow later changes
	/// in FansMatchJDManager.
	/// </summary>
	private void RegisterBtnsFunc()
	{
		// Score buttons send their score 0 to 3 through SendMsg_CardCall; callBtn and grabBtn
		// below reuse value 1 and the not-call/not-grab buttons reuse 0.
		call0Btn.onClick.AddListener(() =>
		{
			SoundMgr.Instance.PlayVoice("effect_btn_click");
			TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, FansMatchJDManager.Instance.tableInfo.tableId, FansMatchJDManager.Instance.mySeatId);
		});
		call1Btn.onClick.AddListener(() =>
		{
			SoundMgr.Instance.PlayVoice("effect_btn_click");
			TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, FansMatchJDManager.Instance.tableInfo.tableId, FansMatchJDManager.Instance.mySeatId);
		});
		call2Btn.onClick.AddListener(() =>
		{
			SoundMgr.Instance.PlayVoice("effect_btn_click");
			TableMsgSender.Instance.SendMsg_CardCall(2, RoomMgr.Instance.curRoomId, FansMatchJDManager.Instance.tableInfo.tableId, FansMatchJDManager.Instance.mySeatId);
		});
		call3Btn.onClick.AddListener(() =>
		{
			SoundMgr.Instance.PlayVoice("effect_btn_click");
			TableMsgSender.Instance.SendMsg_CardCall(3, RoomMgr.Instance.curRoomId, FansMatchJDManager.Instance.tableInfo.tableId, FansMatchJDManager.Instance.mySeatId);
		});

		//加倍
		jiabei1Btn.onClick.AddListener(() =>
		{
			SoundMgr.Instance.PlayVoice("effect_btn_click");
			TableMsgSender.Instance.SendMsg_JiaBei(1, RoomMgr.Instance.curRoomId, FansMatchJDManager.Instance.tableInfo.tableId, FansMatchJDManager.Instance.mySeatId);
		});

		jiabei2Btn.onClick.AddListener(() =>
		{
			SoundMgr.Instance.PlayVoice("effect_btn_click");
			TableMsgSender.Instance.SendMsg_JiaBei(2, RoomMgr.Instance.curRoomId, FansMatchJDManager.Instance.tableInfo.tableId, FansMatchJDManager.Instance.mySeatId);
		});

        jiabei4Btn.onClick.AddListener(() =>
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            // Value 4 is sent only when either counter is positive; otherwise the click only plays
            // the sound.
            if (FansMatchJDManager.Instance.myJiabeiInfo.sjb_day>0||FansMatchJDManager.Instance.myJiabeiInfo.sjb_count>0)
            {
                TableMsgSender.Instance.SendMsg_JiaBei(4, RoomMgr.Instance.curRoomId, FansMatchJDManager.Instance.tableInfo.tableId, FansMatchJDManager.Instance.mySeatId);
            }
        });

		//以下是打牌功能 JD中只有自己出了牌才可能继续出牌，所以不可能出现cur_op不是自己，有btns的情况
		//btns
		unactivePassBtn.onClick.AddListener(() =>
		{
			SoundMgr.Instance.PlayVoice("effect_btn_click");
			// A pass is sent as an empty card list together with the current ccrc value; the two
			// other pass buttons below send the same message.
			TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId, FansMatchJDManager.Instance.tableInfo.tableId, FansMatchJDManager.Instance.mySeatId, FansMatchJDManager.Instance.ccrc);
		});

		unactivePassNotHintBtn.onClick.AddListener(() =>
		{
			SoundMgr.Instance.PlayVoice("effect_btn_click");
			TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId, FansMatchJDManager.Instance.tableInfo.tableId, FansMatchJDManager.Instance.mySeatId, FansMatchJDManager.Instance.ccrc);
		});

		//cantAffordOp
		cantAffordBtn.onClick.AddListener(() =>
		{
			SoundMgr.Instance.PlayVoice("effect_btn_click");
			TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId, FansMatchJDManager.Instance.tableInfo.tableId, FansMatchJDManager.Instance.mySeatId, FansMatchJDManager.Instance.ccrc);
		});

		//老父斗btn
		callBtn.onClick.AddListener(() =>
		{
			SoundMgr.Instance.PlayVoice("effect_btn_click");
			TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, FansMatchJDManager.Instance.tableInfo.tableId, FansMatchJDManager.Instance.mySeatId);
		});

		notCallBtn.onClick.AddListener(() =>
		{
			SoundMgr.Instance.PlayVoice("effect_btn_click");
			TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, FansMatchJDManager.Instance.tableInfo.tableId, FansMatchJDManager.Instance.mySeatId);
		});

		grabBtn.onClick.AddListener(() =>
		{
			SoundMgr.Instance.PlayVoice("effect_btn_click");
			TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, FansMatchJDManager.Instance.tableInfo.tableId, FansMatchJDManager.Instance.mySeatId);
		});

		notGrabBtn.onClick.AddListener(() =>
		{
			TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, FansMatchJDManager.Instance.tableInfo.tableId, FansMatchJDManager.Instance.mySeatId);
		});

		tuoguanBtn.onClick.AddListener(() =>
		{
			SoundMgr.Instance.PlayVoice("effect_btn_click");
			TableMsgSender.Instance.SendMsg_CancelRobot(RoomMgr.Instance.curRoomId, FansMatchJDManager.Instance.tableInfo.tableId, FansMatchJDManager.Instance.mySeatId);
		});
	}
	//清空自己的出牌区域
	public void ClearOutCards()
	{
		ShowOutOp(null);
		for (var i = 0; i < myOutCardsTran.childCount; i++)
		{
			var cardGo = myOutCardsTran.GetChild(i).gameObject;
			cardGo.SetActive(false);
			GameObject.Destroy(cardGo);
		}
	}

	/// <summary>
	/// The count is taken now, but the list is indexed inside the callback, so the caller's list
	/// must keep at least that many entries until it runs.
	/// </summary>
	public void GenerateMyOutCards(GameObject _cardPrefab_M, List<CardInfoGo> myoutcardslist)
	{
		var outCardCount = myoutcardslist.Count;

		Sequence _tSeq = DOTween.Sequence();
		// Waits about 1/30 second before clearing and rebuilding, so the rebuild happens in a
		// later frame than the call.
		_tSeq.AppendInterval(0.033333335F);
		_tSeq.AppendCallback(() =>
		{
			ClearOutCards();
			for (var i = 0; i < outCardCount; i++)
			{
				var cardGo = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
				cardGo.transform.LocalNormalize();
				JDCardEndComponent jdCardEndComScr = cardGo.AddComponent<JDCardEndComponent>();
				jdCardEndComScr.SetCardInfoByServerNum(myoutcardslist[i].ServerNum, false);
				//牌局结算时显示地主牌标志
				jdCardEndComScr.SetDizhuShow(FansMatchJDManager.Instance.dizhuSeatId == FansMatchJDManager.Instance.mySeatId);
			}
		});
	}

	/// <summary>
	/// Rebuilds this seat from a server snapshot. States 0 and 20 reset everything and 30 rebuilds
	/// the current step; any other state only updates curStat.
	/// </summary>
	public void UpdateByTableSeat(TableSeat tseat, int tablestat, GameObject _cardPrefab_M)
	{
		curStat = tseat.state;
		switch (tseat.state)
		{
			case 0:
			case 20:
				ShowOutOp(null);
				ShowOp(null);
				ClearOutCards();
				TuoguanHandler(false);
				break;
			case 30:
				ShowOutOp(null);
				ShowOp(null);
				ClearOutCards();
				// Table stat 15 is handled as the calling step, 18 as the jiabei step, and any
				// other value as card play.
				if (tablestat == 15)
				{
					// When defenceInfo is set, nothing is shown for this step beyond the clearing
					// above.
					if(FansMatchJDManager.Instance.tableInfo.defenceInfo == null)
					{
						//已参战 所有的叫分情况都会播放时间
						if (FansMatchJDManager.Instance.tableInfo.stat.nowop == FansMatchJDManager.Instance.mySeatId)
						{
							OpreateCall(10);
						}
						else
						{
							//首次叫分轮
							if (FansMatchJDManager.Instance.callModeGrab)
							{
								OutShowGrab(tseat.call2);
							}
							else
							{
								OutShowCall(tseat.call);
							}
						}
					}
				}
				else if (tablestat == 18)
				{
					//已参战 显示加倍过程
					if (tseat.@double == 0)
					{
						OpreateStartJiabei(5);
					}
					else
					{
						OutShowJiabei(tseat.@double);
					}
				}
				else
				{
					// A new round means no top play (topseat 0) or the top play belongs to the
					// seat now acting. For example, topseat 2 and nowop 2 means the others passed,
					// so this seat's turn offers no pass.
					var newround = FansMatchJDManager.Instance.tableInfo.stat.topseat == 0 ||
					               FansMatchJDManager.Instance.tableInfo.stat.topseat ==
					               FansMatchJDManager.Instance.tableInfo.stat.nowop;
					if (FansMatchJDManager.Instance.tableInfo.stat.nowop == FansMatchJDManager.Instance.mySeatId)
					{
						OpreateNextCard(newround, 10, FansMatchJDManager.Instance.canCatchCardsServer);
					}
					else
					{
						//只有不是new round时才可能显示不要
						if (!newround)
						{
							// If this seat holds the top play, its cards are redrawn from topcard,
							// sorted.
							if (FansMatchJDManager.Instance.tableInfo.stat.topseat == FansMatchJDManager.Instance.mySeatId)
							{
								var outCardsInfo = CardCommonGo.GetCardListSorted(FansMatchJDManager.Instance.tableInfo.stat.topcard);
								GenerateMyOutCards(_cardPrefab_M, outCardsInfo);
							}
							else if(FansMatchJDManager.Instance.tableInfo.stat.topseat == FansMatchJDManager.Instance.leftSeatId
							        && FansMatchJDManager.Instance.tableInfo.stat.nowop == FansMatchJDManager.Instance.rightSeatId)
							{
								ShowOutOp(buchuTrans);
								FansMatchJDManager.Instance.gameFinishGaInfo.AddPassNum(1001);
							}
						}
					}
				}
				break;
		}
	}

	//更新牌局状态
	public void UpdateState(int state)
	{
		curStat = state;
		switch (state)
		{
			case 0:
				ShowOutOp(null);
				ShowOp(null);
				ClearOutCards();
				TuoguanHandler(false);
				break;
			case 20:
				ClearOutCards();
				ShowOp(null);
				ShowOutOp(null);
				naozhongObj.SetActive(false);
				break;
		}
	}

	/// <summary>
	/// Every child of myOutCardsTran must carry a JDCardEndComponent, or GetComponent returns null
	/// here.
	/// </summary>
	public void GrayOutAllCard()
	{
		for (var i = 0; i < myOutCardsTran.childCount; i++)
		{
			myOutCardsTran.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
		}
	}

	/// <summary>
	/// Shows a play by this seat. A null or empty list is a pass; otherwise matching hand cards are
	/// moved into the played area. With islast set, the cards are only redrawn grayed, without
	/// effects, markers, stats or voice, and the curStat gate is bypassed.
	/// </summary>
	public void OutCardsHandler(List<int> outcards, List<JDCardEndgameClickable> mycardslist, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false, Transform lastSeat = null, FansMatchJDHeadPlayerInfo headPlayerInfo = null, List<int> handsCards = null, int issvr = 0)
	{
		string voicePath = "";
        if (curStat != 30 && !islast)
		{
			return;
		}

		bool isBombPlane = false;

		if (outcards == null || outcards.Count == 0)
		{
			//补充要不起时过滤掉非法数据包，至少要隐藏一次不要
			ShowOutOp(null);

			if (!islast)
			{
				ShowOutOp(buchuTrans);
				FansMatchJDManager.Instance.gameFinishGaInfo.AddPassNum(1001);
				ShowOp(null);

				// Despite the names, isLeftDz is true when the left seat is not the dizhu seat,
				// and isRightDz when this seat is not.
				bool isLeftDz = FansMatchJDManager.Instance.leftSeatId != FansMatchJDManager.Instance.dizhuSeatId;
				bool isRightDz = FansMatchJDManager.Instance.mySeatId != FansMatchJDManager.Instance.dizhuSeatId;
				voicePath = TableVoiceHelper.YaoBuQi(
					FansMatchJDManager.Instance.myGender,
					isLeftDz,
					FansMatchJDManager.Instance.topcards,
					isRightDz);
				if(voicePath != null)
					SoundMgr.Instance.PlayVoice(voicePath);
			}
		}
		else
		{
			ShowOutOp(null);
			ShowOp(null);
			
			if (!islast)
			{
				//显示牌型特效
				switch (outCardType)
				{
					case 6:
					{
						isBombPlane = true;
						FansMatchJDTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3);
						SoundMgr.Instance.PlayVoice("shunzi");
						break;
					}

					case 7:
					{
						isBombPlane = true;
						FansMatchJDTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3);
						SoundMgr.Instance.PlayVoice("liandui");
						break;
					}

					case 8:
					case 9:
					case 10:
					{
						isBombPlane = true;
						FansMatchJDManager.Instance.gameFinishGaInfo.AddPlanNum(1001);
						GameCommon.DelayExecute(0.6f, (args) =>
						{
							SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceFeiji2"));
							FansMatchJDTableFxCtrl.Instance.PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("feiji"), this.transform.parent.parent.transform.Find("BottomParent/FxPai"), 3);
							Sequence _tSeq = DOTween.Sequence();
							_tSeq.AppendInterval(1.8f);
							_tSeq.AppendCallback(() =>{
								EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
							});
						});
						break;
					}
					case 13:
					{
						// In "combo_bomb" mode a bomb type that IsGogogoSpecialBombType accepts is
						// counted separately; every other bomb goes to the plain bomb count.
						if (FansMatchJDManager.Instance.tableInfo.playMode == "combo_bomb" && FansMatchJDManager.Instance.gameFinishGaInfo.IsGogogoSpecialBombType(outBombType))
						{
							FansMatchJDManager.Instance.gameFinishGaInfo.AddGogogoBombNum(1001, outBombType);
						}
						else
						{
							FansMatchJDManager.Instance.gameFinishGaInfo.AddBombNum(1001);
						}
						FansMatchJDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1001, this.transform.parent.parent.Find("BottomParent/FxPai"), outBombType, lastSeat, headPlayerInfo);
						
						break;
					}
					case 14:
					{
						FansMatchJDManager.Instance.gameFinishGaInfo.AddBombNum(1001);
						FansMatchJDTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, this.transform.parent.parent.Find("BottomParent/FxPai"), true);
						break;
					}
				}
			}
			
			//排序牌
			List<int> outSortCards = new List<int>();
			// Normal mode always sorts and then regroups by card type. GoLaizi mode sorts only
			// server-sent or final plays and otherwise keeps the caller's order, using the same
			// list object.
			if (!FansMatchJDManager.Instance.isGoLaiziPlayMode)
			{
				List<CardInfoGo> outCardsInfoList = CardCommonGo.GetCardListSorted(outcards);
				for (int i = 0; i < outCardsInfoList.Count; i++)
				{
					outSortCards.Add(outCardsInfoList[i].ServerNum);
				}
				outSortCards = OutCardsDoubleSort(outSortCards, outCardType);
			}
			else
			{
				//为服务器协议，需要排序
				if (issvr == 1 || islast)
				{
					List<CardInfoGo> outCardsInfoList = CardCommonGo.GetCardListSorted(outcards);
					for (int i = 0; i < outCardsInfoList.Count; i++)
					{
						outSortCards.Add(outCardsInfoList[i].ServerNum);
					}
					outSortCards = OutCardsDoubleSortGoLaizi(outSortCards, outCardType);
				}
				else
				{
					outSortCards = outcards;
				}
			}


			foreach (var serverkey in outSortCards)
			{
				foreach (var localcard in mycardslist)
				{
					// && binds tighter than ||, so this has four alternatives: an exact match on
					// an active non-wild card, or an active hand card in the same wild class as
					// the server card (2-wild, little-wang wild or big-wang wild). Because of the
					// break, each server card consumes one active hand card. For example, two
					// server cards with the same number hide two different hand cards, since the
					// first is inactive by the second pass. A server card with no active match
					// adds no clone.
					if (serverkey == localcard.cardnum && localcard.gameObject.activeSelf &&
					    !GameCommon.IsWildCardGo(localcard.cardnum) ||
					    GameCommon.Is2WildCardGo(localcard.cardnum) && GameCommon.Is2WildCardGo(serverkey) &&
					    localcard.gameObject.activeSelf ||
					    GameCommon.IsLittleWangWildCardGo(localcard.cardnum) &&
					    GameCommon.IsLittleWangWildCardGo(serverkey) && localcard.gameObject.activeSelf ||
					    GameCommon.IsBigWangWildCardGo(localcard.cardnum) &&
					    GameCommon.IsBigWangWildCardGo(serverkey) && localcard.gameObject.activeSelf)
					{
						//服务器端和手牌里面对比牌号
						var cardGo = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
						cardGo.transform.LocalNormalize();
						JDCardEndComponent jdCardEndComScr = cardGo.AddComponent<JDCardEndComponent>();
						jdCardEndComScr.SetCardInfoByServerNum(serverkey, false);
						jdCardEndComScr.SetDizhuShow(false);
						jdCardEndComScr.SetGrayShow(islast);
						localcard.gameObject.SetActive(false);
						break;
					}
				}
			}

			// Only the last clone carries the dizhu flag, and only when this seat is the dizhu
			// seat.
			if (myOutCardsTran.childCount > 0)
			{
				myOutCardsTran.GetChild(myOutCardsTran.childCount - 1).GetComponent<JDCardEndComponent>().SetDizhuShow(FansMatchJDManager.Instance.dizhuSeatId == FansMatchJDManager.Instance.mySeatId);
			}

			// All cards count as out only when a hand list is given and is empty; a null list
			// counts as false.
			bool isAllCardOut = handsCards != null ? handsCards.Count < 1 : false;
			//贴牌
			DDZTableCardEff.Instance.ShowOutCardAni(isAllCardOut, outCardType == 13 || outCardType == 14, new Vector3(-1.0f, 20.5f, 0), myOutCardsTran, myoutCardEffTran, outcards,  "selfSeat", isBombPlane);
		
			if (!islast)
			{
				// A new round uses the lead voice from ChuPai; otherwise GuanPai picks a voice
				// from the current top cards and this play.
				if (FansMatchJDManager.Instance.isNewRound)
				{
					voicePath = TableVoiceHelper.ChuPai(FansMatchJDManager.Instance.myGender, outSortCards, outCardType, outBombType);
					if (voicePath != null)
						SoundMgr.Instance.PlayVoice(voicePath);
				}
				else
				{
					bool isNearTopSeatDz = FansMatchJDManager.Instance.leftSeatId != FansMatchJDManager.Instance.dizhuSeatId;
					bool isSelfTopSeatDz = FansMatchJDManager.Instance.mySeatId != FansMatchJDManager.Instance.dizhuSeatId;

					voicePath = TableVoiceHelper.GuanPai(
						FansMatchJDManager.Instance.myGender,
						isNearTopSeatDz,
						FansMatchJDManager.Instance.topcards,
						isSelfTopSeatDz,
						outSortCards,outCardType);

					if (voicePath != null)
					{
						SoundMgr.Instance.PlayVoice(voicePath);
					}
				}
			}
		}
	}

	/// <summary>
	/// Regroups an already sorted play by card type. Types 4, 5 and 9 go through SortSandai, 10
	/// through SortFeijiWithPair, and 11 and 12 through SortSidai; any other type returns the input
	/// list itself.
	/// </summary>
	List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
	{
		List<int> newSortCards = new List<int>();//重新排序后的outputCards
		switch (outCardType)
		{
			case 4:
			case 5:
			case 9:
			{
				newSortCards = DDZJDCardHelper.SortSandai(outsortcards);
				break;
			}
			case 10:
			{
				newSortCards = DDZJDCardHelper.SortFeijiWithPair(outsortcards);
				break;
			}
			case 11:
			case 12:
			{
				newSortCards = DDZJDCardHelper.SortSidai(outsortcards);
				break;
			}
			default:
			{
				newSortCards = outsortcards;
				break;
			}
		}
		return newSortCards;
	}
	
	/// <summary>
	/// Type 0 returns the input list itself; every other type is rearranged by
	/// CardUtilGo.GetFixOutCardsList.
	/// </summary>
	List<int> OutCardsDoubleSortGoLaizi(List<int> outsortcards, int outCardType)
	{
		List<int> newSortCards = outsortcards;
		if (outCardType != 0)
		{
			newSortCards = CardUtilGo.GetFixOutCardsList(outsortcards, outCardType);
		}
		return newSortCards;
	}

	//状态显示互斥
	//显示一个操作时钟ops
	void ShowOp(Transform curOp)
	{
		// Matches by reference against the direct children of ops, so null hides them all and a
		// transform that is not a child also hides them all.
		for (int i = 0; i < ops.childCount; i++)
		{
			if (curOp == ops.GetChild(i))
			{
				ops.GetChild(i).gameObject.SetActive(true);
			}
			else
			{
				ops.GetChild(i).gameObject.SetActive(false);
			}
		}

		// Every call, including null, sends the show-change event: 1 when cantAffordOp is the
		// panel shown, otherwise 0.
		var isWuFaDaGuo = curOp == cantAffordOp ? 1 : 0;
		EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, isWuFaDaGuo);
	}

	//状态显示互斥
	void ShowOutOp(Transform curOp)
	{
		// Same exclusive toggle over the direct children of outOps, with no event; null hides
		// every marker.
		for (int i = 0; i < outOps.childCount; i++)
		{
			if (curOp == outOps.GetChild(i))
			{
				outOps.GetChild(i).gameObject.SetActive(true);
			}
			else
			{
				outOps.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	void SetClockParent(Transform parent)
	{
		naozhongObj.SetActive(true);
		// SetParent keeps the world position, so localPosition is re-expressed against the new
		// anchor. x and z are then zeroed and only the resulting y is kept.
		naozhongObj.transform.SetParent(parent);
		var localY = naozhongObj.transform.localPosition.y;
		naozhongObj.transform.localPosition = new Vector3(0.0f, localY, 0.0f);
	}

	/// <summary>
	/// True shows the button that sends SendMsg_CancelRobot; false hides it.
	/// </summary>
	public void TuoguanHandler(bool tuoguan)
	{
		tuoguanBtn.gameObject.SetActive(tuoguan);
	}

	/// <summary>
	/// In grab mode, calledGrab picks the grab panel over the call panel. Otherwise the score panel
	/// opens with gray covers from called: for example, called 1 covers only button 1, and called 2
	/// covers buttons 1 and 2. The countdown starts from now either way.
	/// </summary>
	public void OpreateCall(int selfOpTime)
	{
		if (FansMatchJDManager.Instance.callModeGrab)
		{
			if (FansMatchJDManager.Instance.calledGrab)
			{
				ShowOp(grabDizhuOp);
				SetClockParent(grabDizhuOpClockTrans);
			}
			else
			{
				ShowOp(callDizhuOp);
				SetClockParent(callDizhuOpClockTrans);
			}
		}
		else
		{
			call1GrayGo.SetActive(FansMatchJDManager.Instance.called >= 1);
            call2GrayGo.SetActive(FansMatchJDManager.Instance.called >= 2);

			ShowOp(callScoreOp);
			SetClockParent(callScoreOpClockTrans);
		}
		ShowOutOp(null);

		tableClock.PlayCountdown(DateTime.Now, selfOpTime);
	}

	/// <summary>
	/// A score outside 0 to 3 leaves the previous marker showing, since ShowOutOp is not reached.
	/// </summary>
	public void OutShowCall(int callScore)
	{
		ShowOp(null);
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
	/// Value 0 or 1 picks the grab markers when calledGrab is set and the call markers otherwise;
	/// any other value keeps the previous marker.
	/// </summary>
	public void OutShowGrab(int callScore)
	{
		ShowOp(null);

		if (FansMatchJDManager.Instance.calledGrab)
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
		} else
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
    /// Sets up the jiabei4Btn badge and tips from the two counters before opening the panel. A
    /// positive day count shows fixed text; otherwise a positive count is shown capped at 999 (for
    /// example 1500 shows as 999). When both counters are zero or less, the tips appear and the
    /// gray button replaces jiabei4Btn.
    /// </summary>
    public void OpreateStartJiabei(int selfOpTime)
    {
        Transform countBgTransform = jiabei4Btn.transform.Find("countBg");
        int superCount = FansMatchJDManager.Instance.myJiabeiInfo.sjb_count;
        int dayCount = FansMatchJDManager.Instance.myJiabeiInfo.sjb_day;
        countBgTransform.gameObject.SetActiveEx(superCount > 0 || dayCount > 0);
        if (dayCount > 0)
        {
            jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = "无限";
        }
        else if (superCount > 0)
        {
            if (superCount > 999)
            {
                superCount = 999;
            }
            jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = superCount + "局";
        }

        Transform superJiabeiTipsTransform = jiabei4Btn.transform.Find("tips");
        if (dayCount <= 0 && superCount <= 0)
        {
            superJiabeiTipsTransform.gameObject.SetActiveEx(true);
            jiabei4Btn.transform.Find("tips/bg/icon").gameObject.SetActiveEx(false);
            jiabei4Btn.transform.Find("tips/bg/txt_tips").GetComponent<Text>().text = "获取";
        }
        else
        {
            superJiabeiTipsTransform.gameObject.SetActiveEx(false);
        }
        
        sjiabeiGrayBtn.gameObject.SetActiveEx(dayCount <= 0 && superCount <= 0);
        jiabei4Btn.gameObject.SetActiveEx(dayCount > 0 || superCount > 0);
        
        ShowOp(multiplyOp);
		SetClockParent(multiplyOpClockTrans);
		ShowOutOp(null);
		tableClock.PlayCountdown(DateTime.Now, selfOpTime);
    }

	/// <summary>
	/// Values 1, 2 and 4 match what the jiabei buttons send; any other value keeps the previous
	/// marker.
	/// </summary>
	public void OutShowJiabei(int multi)
	{
		ShowOp(null);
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

	/// <summary>
	/// Hides the panel and marker but not the clock.
	/// </summary>
	public void JiabeiEnd()
	{
		ShowOp(null);
		ShowOutOp(null);
	}

	/// <summary>
	/// Chooses the panel set by mode; both paths clear markers and restart the countdown.
	/// </summary>
	public void OpreateNextCard(bool newRound, int selfOpTime, int canCatchCards)
	{
		if (FansMatchJDManager.Instance.isGoLaiziPlayMode)
		{
			OpreateNextCardGoLaizi(newRound, selfOpTime, canCatchCards);
		}
		else
		{
			OpreateNextCardNormal(newRound, selfOpTime, canCatchCards);
		}
	}

	/// <summary>
	/// A new round opens activeOp, which has no pass button. Otherwise a canCatchCards of 0 opens
	/// the pass-only cantAffordOp and sends UI_TABLE_CANT_AFFORD, and any other value opens
	/// unactiveOp.
	/// </summary>
	public void OpreateNextCardNormal(bool newRound, int selfOpTime, int canCatchCards)
	{
		ShowOutOp(null);
        if (newRound)
        {
            ShowOp(activeOp);
			SetClockParent(activeOpClockTrans);
        }
		else
		{
			if (canCatchCards == 0)
			{
				ShowOp(cantAffordOp);
				SetClockParent(cantAffordOpClockTrans);

				EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CANT_AFFORD);
			}
			else
			{
				ShowOp(unactiveOp);
				SetClockParent(unactiveOpClockTrans);
			}
		}
        tableClock.PlayCountdown(DateTime.Now, selfOpTime);

	}

	
	
	/// <summary>
	/// Same choices as OpreateNextCardNormal, but it uses the panels without a hint button, except
	/// for the shared cantAffordOp.
	/// </summary>
	public void OpreateNextCardGoLaizi(bool newRound, int selfOpTime, int canCatchCards)
	{
		ShowOutOp(null);
		if (newRound)
		{
			ShowOp(activeNotHintOp);
			SetClockParent(activeOpClockNotHintTrans);
		}
		else
		{
			if (canCatchCards == 0)
			{
				ShowOp(cantAffordOp);
				SetClockParent(cantAffordOpClockTrans);
				
				EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CANT_AFFORD);
			}
			else
			{
				ShowOp(unactiveNotHintOp);
				SetClockParent(unactiveOpClockNotHintTrans);
			}
		}
		tableClock.PlayCountdown(DateTime.Now, selfOpTime);
	}


	/// <summary>
	/// Announces only counts of 1 or 2, and only when the count differs from the one last seen. Any
	/// other count is just stored, so a later drop to 1 or 2 is announced again. For example, 2, 2,
	/// 1, 5, 2 announces 2, then 1, then 2.
	/// </summary>
	public void ShowLastCardsVoice(int num)
	{
		if (0 < num && num < 3)
		{
			if (num != localCardNumSave)
			{
				localCardNumSave = num;
				string voiceName = TableVoiceHelper.BaoPai(FansMatchJDManager.Instance.myGender, num);
				if (voiceName != null)
					SoundMgr.Instance.PlayVoice(voiceName);
			}
		}
		else
		{
			localCardNumSave = num;
		}
	}
}
}
