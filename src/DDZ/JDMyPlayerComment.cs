/*
 * Drives the local player's seat on a card table: it finds a fixed tree of panels and buttons
 * under its own GameObject, turns seat and table states into which operation panel, result label
 * and played cards are visible, and sends button presses to the server through TableMsgSender.
 * Most state is read from JingdianManager.Instance, and curStat, the last state passed to
 * UpdateState or UpdateByTableSeat, gates whether OutCardsHandler draws a play. At most one child
 * of OpParent and at most one child of OutOps is active, because every show goes through ShowOp or
 * ShowOutOp. A single clock object is moved under whichever panel is active and restarted with a
 * time limit on each prompt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ
{
	/// <summary>
	/// Awake looks up children by exact name, so renaming or removing any of them in the prefab
	/// makes Awake throw before the buttons are registered.
	/// </summary>
	public class JDMyPlayerComment : MonoBehaviour
	{
		/// <summary>
		/// The single clock object; SetClockParent reparents it under the Clock child of whichever
		/// operation panel is showing.
		/// </summary>
		private GameObject naozhongObj;
		private Button tuoguanBtn;
		public Transform myOutCardsTran;
		private Transform myoutCardEffTran;
		private Transform fxUiPosTran;
		/// <summary>
		/// Parent of every operation panel; ShowOp keeps at most one of its children active,
		/// including children that have no field here.
		/// </summary>
		private Transform ops;
		private Transform callScoreOp;
		private Button call0Btn;
		private Button call1Btn;
		private Button call2Btn;
		private Button call3Btn;
		/// <summary>
		/// Gray variants of the 1 and 2 score buttons, shown by OpreateCall once that score has
		/// been reached.
		/// </summary>
		private GameObject call1GrayGo;
		private GameObject call2GrayGo;
		private Transform callScoreOpClockTrans;
		private Transform callDizhuOp;
		private Button callBtn;
		private Button notCallBtn;
		private Transform callDizhuOpClockTrans;
		private Transform grabDizhuOp;
		private Button grabBtn;
		private Button notGrabBtn;
		private Transform grabDizhuOpClockTrans;
		private Transform multiplyOp;
		private Button jiabei1Btn;
		private Button jiabei4Btn;
		private Button sjiabeiGrayBtn;
		private Button jiabei2Btn;
		private Transform multiplyOpClockTrans;
		private Transform activeOp;
		private Button activeHintBtn;
		public Button activeOutCardBtn;
		private Transform activeOpClockTrans;
		private Transform unactiveOp;
		private Button unactivePassBtn;
		public Button unactiveHintBtn;
		public Button unactiveOutCardBtn;
		private Transform unactiveOpClockTrans;
		private Transform activeNotHintOp;
		public Button activeOutCardNotHintBtn;
		private Transform activeOpClockNotHintTrans;
		private Transform unactiveNotHintOp;
		private Button unactivePassNotHintBtn;
		public Button unactiveOutCardNotHintBtn;
		private Transform unactiveOpClockNotHintTrans;
		private Transform cantAffordOp;
		private Button cantAffordBtn;
		private Transform cantAffordOpClockTrans;
		/// <summary>
		/// Parent of the result labels (pass, score, call, grab and jiabei choices); ShowOutOp
		/// keeps at most one of them active.
		/// </summary>
		private Transform outOps;
		private Transform buchuTrans;
		private Transform jiabeiTrans;
		private Transform superJiabeiTrans;
		private Transform bujiabeiTrans;
		private Transform bujiaoTrans;
		private Transform jiaodizhuTrans;
		private Transform buqiangTrans;
		private Transform grabdizhuTrans;
		private Transform fen1Trans;
		private Transform fen2Trans;
		private Transform fen3Trans;
		/// <summary>
		/// Added to the clock object at runtime in Awake, not assigned in the inspector.
		/// </summary>
		public DDZ.UI.TableClock tableClock;
		private Button bawangCallBtn;
		private QUICountdown bawangCallCountdown;
		private Transform bawangCallEffect;
		/// <summary>
		/// The last card count passed to ShowLastCardsVoice; it stops the same warning voice from
		/// playing twice in a row.
		/// </summary>
		private int localCardNumSave;

		/// <summary>
		/// Lookups must run before the closing calls: UpdateState(0) uses ops, outOps,
		/// myOutCardsTran and tuoguanBtn, and RegisterBtnsFunc needs every button field set.
		/// </summary>
		private void Awake()
		{
			ops = transform.Find("OpParent");
			callScoreOp = ops.Find("CallScoreOp");
			call0Btn = callScoreOp.Find("BtnScore_0").GetComponent<Button>();
			call1Btn = callScoreOp.Find("BtnScore_1").GetComponent<Button>();
			call2Btn = callScoreOp.Find("BtnScore_2").GetComponent<Button>();
			call3Btn = callScoreOp.Find("BtnScore_3").GetComponent<Button>();
			call1GrayGo = callScoreOp.Find("BtnScore_1_gray").gameObject;
			call2GrayGo = callScoreOp.Find("BtnScore_2_gray").gameObject;
			callScoreOpClockTrans = callScoreOp.Find("Clock");
			callDizhuOp = ops.Find("CallDizhuOp");
			callBtn = callDizhuOp.Find("BtnCallDizhu").GetComponent<Button>();
			notCallBtn = callDizhuOp.Find("BtnNotCall").GetComponent<Button>();
			callDizhuOpClockTrans = callDizhuOp.Find("Clock");
			grabDizhuOp = ops.Find("GrabDizhuOp");
			grabBtn = grabDizhuOp.Find("BtnGrabDizhu").GetComponent<Button>();
			notGrabBtn = grabDizhuOp.Find("BtnNotGrab").GetComponent<Button>();
			grabDizhuOpClockTrans = grabDizhuOp.Find("Clock");
			multiplyOp = ops.Find("MultiplyOp");
			jiabei1Btn = multiplyOp.Find("BtnBuJiaBei").GetComponent<Button>();
			jiabei2Btn = multiplyOp.Find("BtnJiaBei").GetComponent<Button>();
			jiabei4Btn = multiplyOp.Find("BtnSuperJiaBei").GetComponent<Button>();
			sjiabeiGrayBtn = multiplyOp.Find("BtnSuperJiaBeiGray").GetComponent<Button>();
			multiplyOpClockTrans = multiplyOp.Find("Clock");
			activeOp = ops.Find("PlayCardCanNotPassOp");
			activeHintBtn = activeOp.Find("BtnHint").GetComponent<Button>();
			activeOutCardBtn = activeOp.Find("BtnPlayCard").GetComponent<Button>();
			activeOpClockTrans = activeOp.Find("Clock");
			unactiveOp = ops.Find("PlayCardCanPassOp");
			unactivePassBtn = unactiveOp.Find("BtnPass").GetComponent<Button>();
			unactiveHintBtn = unactiveOp.Find("BtnHint").GetComponent<Button>();
			unactiveOutCardBtn = unactiveOp.Find("BtnPlayCard").GetComponent<Button>();
			unactiveOpClockTrans = unactiveOp.Find("Clock");
			activeNotHintOp = ops.Find("PlayCardCanNotPassNotHintOp");
			activeOutCardNotHintBtn = activeNotHintOp.Find("BtnPlayCard").GetComponent<Button>();
			activeOpClockNotHintTrans = activeNotHintOp.Find("Clock");
			unactiveNotHintOp = ops.Find("PlayCardCanPassNotHintOp");
			unactivePassNotHintBtn = unactiveNotHintOp.Find("BtnPass").GetComponent<Button>();
			unactiveOutCardNotHintBtn = unactiveNotHintOp.Find("BtnPlayCard").GetComponent<Button>();
			unactiveOpClockNotHintTrans = unactiveNotHintOp.Find("Clock");
			cantAffordOp = ops.Find("CantAffordOp");
			cantAffordBtn = cantAffordOp.Find("BtnPass").GetComponent<Button>();
			cantAffordOpClockTrans = cantAffordOp.Find("Clock");
			tuoguanBtn = transform.Find("BtnCancelRobot").GetComponent<Button>();
			naozhongObj = transform.Find("Clock").gameObject;
			// TableClock is attached and initialised here, so tableClock is null until Awake has
			// run, and PlayCountdown cannot be used before then.
			tableClock = naozhongObj.AddComponent<DDZ.UI.TableClock>();
			tableClock.Init();
			outOps = transform.Find("OutOps");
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
			myOutCardsTran = transform.Find("outCardList");
			myoutCardEffTran = transform.Find("outCardEff");
			// Climbs two levels above this object, so the seat must sit exactly two levels under
			// the node that owns BottomParent.
			fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");
			bawangCallBtn = transform.Find("BtnBawangCall").GetComponent<Button>();
			bawangCallCountdown = bawangCallBtn.transform.Find("CountDownBg/CountDown").GetComponent<QUICountdown>();
			// Configures the countdown that ShowBawangCallBtn later plays, with left and right
			// bracket strings around the number.
			bawangCallCountdown.InitUI("", "", 3);
			bawangCallCountdown.SetLeftAndRightStr("(", ")", "0");
			bawangCallEffect = transform.Find("BawangCall");
			// The clock starts hidden; only SetClockParent shows it again, and UpdateState(20)
			// hides it.
			naozhongObj.gameObject.SetActive(false);
			UpdateState(0);
			RegisterBtnsFunc();
			// Skins run after listeners are added; each Find here repeats a name used in Awake, so
			// both places must change together.
			UpdateOperateBtn();
		}

		/// <summary>
		/// Gives every operation button its colour key through TableManager.ChangeOperateBtn: pass,
		/// hint, not-call and not-grab buttons and score 0 get blue, play, call, grab, positive
		/// score and positive jiabei buttons get yellow, gray variants get gray, and the
		/// robot-cancel button gets blueBig.
		/// </summary>
		private void UpdateOperateBtn()
		{
			Image component = this.activeOp.Find("BtnHint").GetComponent<Image>();
			Image component2 = this.activeOp.Find("BtnHintGray").GetComponent<Image>();
			Image component3 = this.activeOp.Find("BtnPlayCard").GetComponent<Image>();
			TableManager.Instance.ChangeOperateBtn(component, "blue", "");
			TableManager.Instance.ChangeOperateBtn(component3, "yellow", "");
			TableManager.Instance.ChangeOperateBtn(component2, "gray", "");
			Image component4 = this.unactiveOp.Find("BtnPass").GetComponent<Image>();
			Image component5 = this.unactiveOp.Find("BtnHint").GetComponent<Image>();
			Image component6 = this.unactiveOp.Find("BtnPlayCard").GetComponent<Image>();
			TableManager.Instance.ChangeOperateBtn(component4, "blue", "");
			TableManager.Instance.ChangeOperateBtn(component5, "blue", "");
			TableManager.Instance.ChangeOperateBtn(component6, "yellow", "");
			Image component7 = this.activeNotHintOp.Find("BtnPlayCard").GetComponent<Image>();
			TableManager.Instance.ChangeOperateBtn(component7, "yellow", "");
			Image component8 = this.unactiveNotHintOp.Find("BtnPass").GetComponent<Image>();
			Image component9 = this.unactiveNotHintOp.Find("BtnPlayCard").GetComponent<Image>();
			TableManager.Instance.ChangeOperateBtn(component8, "blue", "");
			TableManager.Instance.ChangeOperateBtn(component9, "yellow", "");
			Image component10 = this.callDizhuOp.Find("BtnCallDizhu").GetComponent<Image>();
			Image component11 = this.callDizhuOp.Find("BtnNotCall").GetComponent<Image>();
			TableManager.Instance.ChangeOperateBtn(component11, "blue", "");
			TableManager.Instance.ChangeOperateBtn(component10, "yellow", "");
			Image component12 = this.grabDizhuOp.Find("BtnGrabDizhu").GetComponent<Image>();
			Image component13 = this.grabDizhuOp.Find("BtnNotGrab").GetComponent<Image>();
			TableManager.Instance.ChangeOperateBtn(component13, "blue", "");
			TableManager.Instance.ChangeOperateBtn(component12, "yellow", "");
			Image component14 = this.callScoreOp.Find("BtnScore_0").GetComponent<Image>();
			Image component15 = this.callScoreOp.Find("BtnScore_1").GetComponent<Image>();
			Image component16 = this.callScoreOp.Find("BtnScore_2").GetComponent<Image>();
			Image component17 = this.callScoreOp.Find("BtnScore_3").GetComponent<Image>();
			Image component18 = this.callScoreOp.Find("BtnScore_1_gray").GetComponent<Image>();
			Image component19 = this.callScoreOp.Find("BtnScore_2_gray").GetComponent<Image>();
			TableManager.Instance.ChangeOperateBtn(component14, "blue", "");
			TableManager.Instance.ChangeOperateBtn(component15, "yellow", "");
			TableManager.Instance.ChangeOperateBtn(component16, "yellow", "");
			TableManager.Instance.ChangeOperateBtn(component17, "yellow", "");
			TableManager.Instance.ChangeOperateBtn(component18, "gray", "");
			TableManager.Instance.ChangeOperateBtn(component19, "gray", "");
			Image component20 = this.cantAffordOp.Find("BtnPass").GetComponent<Image>();
			TableManager.Instance.ChangeOperateBtn(component20, "blue", "");
			Image component21 = this.multiplyOp.Find("BtnBuJiaBei").GetComponent<Image>();
			Image component22 = this.multiplyOp.Find("BtnJiaBei").GetComponent<Image>();
			Image component23 = this.multiplyOp.Find("BtnSuperJiaBei").GetComponent<Image>();
			Image component24 = this.multiplyOp.Find("BtnSuperJiaBeiGray").GetComponent<Image>();
			TableManager.Instance.ChangeOperateBtn(component21, "blue", "");
			TableManager.Instance.ChangeOperateBtn(component22, "yellow", "");
			TableManager.Instance.ChangeOperateBtn(component23, "yellow", "");
			TableManager.Instance.ChangeOperateBtn(component24, "gray", "");
			Image component25 = this.transform.Find("BtnCancelRobot").GetComponent<Image>();
			TableManager.Instance.ChangeOperateBtn(component25, "blueBig", "");
		}
		/// <summary>
		/// Every listener sends the room id, table id and my seat id that are current when clicked,
		/// not when registered. Call and grab share SendMsg_CardCall, with 1 for yes and 0 for no,
		/// and the score buttons send their score 0 to 3. Hint and play-card buttons receive no
		/// listener in this method.
		/// </summary>
		private void RegisterBtnsFunc()
		{
			this.call0Btn.onClick.AddListener(delegate()
			{
				SoundMgr.Instance.PlayVoice("effect_btn_click", null);
				TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, JingdianManager.Instance.tableInfo.tableId, JingdianManager.Instance.mySeatId);
			});
			this.call1Btn.onClick.AddListener(delegate()
			{
				SoundMgr.Instance.PlayVoice("effect_btn_click", null);
				TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, JingdianManager.Instance.tableInfo.tableId, JingdianManager.Instance.mySeatId);
			});
			this.call2Btn.onClick.AddListener(delegate()
			{
				SoundMgr.Instance.PlayVoice("effect_btn_click", null);
				TableMsgSender.Instance.SendMsg_CardCall(2, RoomMgr.Instance.curRoomId, JingdianManager.Instance.tableInfo.tableId, JingdianManager.Instance.mySeatId);
			});
			this.call3Btn.onClick.AddListener(delegate()
			{
				SoundMgr.Instance.PlayVoice("effect_btn_click", null);
				TableMsgSender.Instance.SendMsg_CardCall(3, RoomMgr.Instance.curRoomId, JingdianManager.Instance.tableInfo.tableId, JingdianManager.Instance.mySeatId);
			});
			this.bawangCallBtn.onClick.AddListener(delegate()
			{
				SoundMgr.Instance.PlayVoice("effect_btn_click", null);
				TableMsgSender.Instance.SendMsg_BawangCall(RoomMgr.Instance.curRoomId, JingdianManager.Instance.tableInfo.tableId, JingdianManager.Instance.mySeatId);
			});
			this.jiabei1Btn.onClick.AddListener(delegate()
			{
				SoundMgr.Instance.PlayVoice("effect_btn_click", null);
				TableMsgSender.Instance.SendMsg_JiaBei(1, RoomMgr.Instance.curRoomId, JingdianManager.Instance.tableInfo.tableId, JingdianManager.Instance.mySeatId);
			});
			this.jiabei2Btn.onClick.AddListener(delegate()
			{
				SoundMgr.Instance.PlayVoice("effect_btn_click", null);
				TableMsgSender.Instance.SendMsg_JiaBei(2, RoomMgr.Instance.curRoomId, JingdianManager.Instance.tableInfo.tableId, JingdianManager.Instance.mySeatId);
			});
			// Sends 4 only if a day count or a remaining count is above zero; when both are zero
			// or less it opens the YueKaMgr view instead, which matches the tips that
			// OpreateStartJiabei shows in that same case.
			this.jiabei4Btn.onClick.AddListener(delegate()
			{
				SoundMgr.Instance.PlayVoice("effect_btn_click", null);
				if (JingdianManager.Instance.myJiabeiInfo.sjb_day <= 0 && JingdianManager.Instance.myJiabeiInfo.sjb_count <= 0)
				{
					YueKaMgr.Instance.TableOpenView();
					return;
				}
				TableMsgSender.Instance.SendMsg_JiaBei(4, RoomMgr.Instance.curRoomId, JingdianManager.Instance.tableInfo.tableId, JingdianManager.Instance.mySeatId);
			});
			// A pass is sent as a play with an empty card list, together with
			// JingdianManager.Instance.ccrc; the three pass buttons send the same message.
			this.unactivePassBtn.onClick.AddListener(delegate()
			{
				SoundMgr.Instance.PlayVoice("effect_btn_click", null);
				TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId, JingdianManager.Instance.tableInfo.tableId, JingdianManager.Instance.mySeatId, JingdianManager.Instance.ccrc);
			});
			this.unactivePassNotHintBtn.onClick.AddListener(delegate()
			{
				SoundMgr.Instance.PlayVoice("effect_btn_click", null);
				TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId, JingdianManager.Instance.tableInfo.tableId, JingdianManager.Instance.mySeatId, JingdianManager.Instance.ccrc);
			});
			this.cantAffordBtn.onClick.AddListener(delegate()
			{
				SoundMgr.Instance.PlayVoice("effect_btn_click", null);
				TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId, JingdianManager.Instance.tableInfo.tableId, JingdianManager.Instance.mySeatId, JingdianManager.Instance.ccrc);
			});
			this.callBtn.onClick.AddListener(delegate()
			{
				SoundMgr.Instance.PlayVoice("effect_btn_click", null);
				TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, JingdianManager.Instance.tableInfo.tableId, JingdianManager.Instance.mySeatId);
			});
			this.notCallBtn.onClick.AddListener(delegate()
			{
				SoundMgr.Instance.PlayVoice("effect_btn_click", null);
				TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, JingdianManager.Instance.tableInfo.tableId, JingdianManager.Instance.mySeatId);
			});
			this.grabBtn.onClick.AddListener(delegate()
			{
				SoundMgr.Instance.PlayVoice("effect_btn_click", null);
				TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, JingdianManager.Instance.tableInfo.tableId, JingdianManager.Instance.mySeatId);
			});
			this.notGrabBtn.onClick.AddListener(delegate()
			{
				TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, JingdianManager.Instance.tableInfo.tableId, JingdianManager.Instance.mySeatId);
			});
			this.tuoguanBtn.onClick.AddListener(delegate()
			{
				SoundMgr.Instance.PlayVoice("effect_btn_click", null);
				TableMsgSender.Instance.SendMsg_CancelRobot(RoomMgr.Instance.curRoomId, JingdianManager.Instance.tableInfo.tableId, JingdianManager.Instance.mySeatId);
			});
		}
		/// <summary>
		/// Also hides every result label. Destroy is deferred to the end of the frame, so each
		/// child is deactivated first to vanish at once; because children are not removed yet,
		/// childCount stays stable while the loop runs.
		/// </summary>
		public void ClearOutCards()
		{
			this.ShowOutOp(null);
			for (int i = 0; i < this.myOutCardsTran.childCount; i++)
			{
				GameObject gameObject = this.myOutCardsTran.GetChild(i).gameObject;
				gameObject.SetActive(false);
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		public void GenerateMyOutCards(GameObject _cardPrefab_M, List<CardInfoGo> myoutcardslist)
		{
			int outCardCount = myoutcardslist.Count;
			Sequence sequence = DOTween.Sequence();
			sequence.AppendInterval(0.033333335f);
			sequence.AppendCallback(delegate()
			{
				ClearOutCards();
				for (int i = 0; i < outCardCount; i++)
				{
					GameObject gameObject = UnityEngine.Object.Instantiate(_cardPrefab_M, this.myOutCardsTran);
					gameObject.transform.LocalNormalize();
					JDCardEndComponent jdcardEndComponent = gameObject.AddComponent<JDCardEndComponent>();
					jdcardEndComponent.SetCardInfoByServerNum(myoutcardslist[i].ServerNum, false, false);
					jdcardEndComponent.SetDizhuShow(JingdianManager.Instance.dizhuSeatId == JingdianManager.Instance.mySeatId);
				}
			});
		}
		/// <summary>
		/// Restores the seat view from a full seat snapshot, such as after reconnecting. The seat
		/// state is stored in curStat before branching, so states other than 0, 20 and 30 only
		/// update curStat. States 0 and 20 reset the seat and hide the robot button, and state 30
		/// then branches on the table state.
		/// </summary>
		public void UpdateByTableSeat(TableSeat tseat, int tablestat, GameObject _cardPrefab_M)
		{
			this.curStat = tseat.state;
			switch (tseat.state)
			{
			case 0:
			case 20:
				this.ShowOutOp(null);
				this.ShowOp(null);
				this.ClearOutCards();
				this.TuoguanHandler(false);
				return;
			case 30:
				this.ShowOutOp(null);
				this.ShowOp(null);
				this.ClearOutCards();
				// For table state 15 the seat is drawn only when defenceInfo is null: on my turn
				// the call prompt opens with 10 s, otherwise my earlier grab or call answer is
				// shown. When defenceInfo is set, the seat stays cleared.
				if (tablestat == 15)
				{
					if (JingdianManager.Instance.tableInfo.defenceInfo == null)
					{
						if (JingdianManager.Instance.tableInfo.stat.nowop == JingdianManager.Instance.mySeatId)
						{
							this.OpreateCall(10);
							return;
						}
						if (JingdianManager.Instance.callModeGrab)
						{
							this.OutShowGrab(tseat.call2);
							return;
						}
						this.OutShowCall(tseat.call);
						return;
					}
				}
				else
				{
					// Table state 18: a double value of 0 means no answer yet, so the jiabei
					// prompt opens with 5 s; any other value is shown as a result label.
					if (tablestat == 18)
					{
						if (tseat.@double == 0)
						{
							this.OpreateStartJiabei(5);
							return;
						}
						this.OutShowJiabei(tseat.@double);
						return;
					}
					// A play leads when topseat is 0 or equals nowop; for example, topseat 2 with
					// nowop 2 means the seat that played last is to act again, so there is no play
					// to beat.
					bool isLead = JingdianManager.Instance.tableInfo.stat.topseat == 0 || JingdianManager.Instance.tableInfo.stat.topseat == JingdianManager.Instance.tableInfo.stat.nowop;
					if (JingdianManager.Instance.tableInfo.stat.nowop == JingdianManager.Instance.mySeatId)
					{
						this.OpreateNextCard(isLead, 10, JingdianManager.Instance.canCatchCardsServer);
						return;
					}
					if (!isLead)
					{
						// When my seat owns the top play, the stored top cards are sorted and
						// drawn again as my shown play.
						if (JingdianManager.Instance.tableInfo.stat.topseat == JingdianManager.Instance.mySeatId)
						{
							List<CardInfoGo> cardListSorted = CardCommonGo.GetCardListSorted(JingdianManager.Instance.tableInfo.stat.topcard, false);
							this.GenerateMyOutCards(_cardPrefab_M, cardListSorted);
							return;
						}
						// Shows my pass label only when topseat is the left seat and nowop is the
						// right seat; every other case leaves the seat cleared.
						if (JingdianManager.Instance.tableInfo.stat.topseat == JingdianManager.Instance.leftSeatId && JingdianManager.Instance.tableInfo.stat.nowop == JingdianManager.Instance.rightSeatId)
						{
							this.ShowOutOp(this.buchuTrans);
							JingdianManager.Instance.gameFinishGaInfo.AddPassNum(1001);
						}
					}
				}
				return;
			default:
				return;
			}
		}
		/// <summary>
		/// Lighter reset than UpdateByTableSeat: state 0 also hides the robot-cancel button, while
		/// state 20 hides the clock instead and leaves the robot-cancel button as it was. Other
		/// states only record curStat.
		/// </summary>
		public void UpdateState(int state)
		{
			this.curStat = state;
			switch (state)
			{
			case 0:
				this.ShowOutOp(null);
				this.ShowOp(null);
				this.ClearOutCards();
				this.TuoguanHandler(false);
				return;
			case 20:
				this.ClearOutCards();
				this.ShowOp(null);
				this.ShowOutOp(null);
				this.naozhongObj.SetActive(false);
				return;
			default:
				return;
			}
		}
		/// <summary>
		/// Every child of myOutCardsTran is expected to carry JDCardEndComponent; both
		/// card-building paths in this class add one.
		/// </summary>
		public void GrayOutAllCard()
		{
			for (int i = 0; i < this.myOutCardsTran.childCount; i++)
			{
				this.myOutCardsTran.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
			}
		}
		/// <summary>
		/// Draws one play of mine, hides the played cards in the hand and plays effects and voice.
		/// islast marks the final showing of a play: it bypasses the state check, skips effects,
		/// counters and voice, and grays the drawn cards. issvr only matters in GoLaizi mode.
		/// </summary>
		public void OutCardsHandler(List<int> outcards, List<JDCardEndgameClickable> mycardslist, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false, Transform lastSeat = null, JDHeadPlayerInfo headPlayerInfo = null, List<int> handsCards = null, int issvr = 0)
		{
			string voice = "";
			// Plays that arrive outside seat state 30 are dropped unless islast is set.
			if (this.curStat != 30 && !islast)
			{
				return;
			}
			bool moveCardEffect = false;
			// An empty or null list is a pass. With islast set, only the result label is cleared
			// and nothing else happens.
			if (outcards == null || outcards.Count == 0)
			{
				this.ShowOutOp(null);
				if (!islast)
				{
					this.ShowOutOp(this.buchuTrans);
					JingdianManager.Instance.gameFinishGaInfo.AddPassNum(1001);
					this.ShowOp(null);
					// Both flags feed the pass voice choice, comparing the left seat and my seat
					// against dizhuSeatId.
					bool needJiao = JingdianManager.Instance.leftSeatId != JingdianManager.Instance.dizhuSeatId;
					bool needQiang = JingdianManager.Instance.mySeatId != JingdianManager.Instance.dizhuSeatId;
					voice = TableVoiceHelper.YaoBuQi(JingdianManager.Instance.myGender, needJiao, JingdianManager.Instance.topcards, needQiang);
					if (voice != null)
					{
						SoundMgr.Instance.PlayVoice(voice, null);
						return;
					}
				}
			}
			else
			{
				this.ShowOutOp(null);
				this.ShowOp(null);
				// Effects and counters run only for live plays. Types 6 and 7 play their prefab
				// and voice at once. Types 8 to 10 count a plan and start the feiji effect 0.6 s
				// later, then send UI_CHENGHAO_ADD_BLOOM 1.8 s after that. Type 13 counts a bomb,
				// or a special bomb in combo_bomb mode, and type 14 counts a bomb and plays the
				// rocket effect.
				if (!islast)
				{
					switch (outCardType)
					{
					case 6:
						moveCardEffect = true;
						JDTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", this.fxUiPosTran, 3f, false, default(Vector3));
						SoundMgr.Instance.PlayVoice("shunzi", null);
						break;
					case 7:
						moveCardEffect = true;
						JDTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", this.fxUiPosTran, 3f, false, default(Vector3));
						SoundMgr.Instance.PlayVoice("liandui", null);
						break;
					case 8:
					case 9:
					case 10:
						moveCardEffect = true;
						JingdianManager.Instance.gameFinishGaInfo.AddPlanNum(1001);
						GameCommon.DelayExecute(0.6f, delegate(object[] obj)
						{
							SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceFeiji2", false), null);
							JDTableFxCtrl.Instance.PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("feiji", false), base.transform.parent.parent.Find("BottomParent/FxPai"), 3f, false, default(Vector3));
							DOTween.Sequence().AppendInterval(1.8f).AppendCallback(delegate
							{
								EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
							});
						}, null);
						break;
					case 13:
						if (JingdianManager.Instance.tableInfo.playMode == "combo_bomb" && JingdianManager.Instance.gameFinishGaInfo.IsGogogoSpecialBombType(outBombType))
						{
							JingdianManager.Instance.gameFinishGaInfo.AddGogogoBombNum(1001, outBombType);
						}
						else
						{
							JingdianManager.Instance.gameFinishGaInfo.AddBombNum(1001);
						}
						JDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1001, base.transform.parent.parent.Find("BottomParent/FxPai"), outBombType, lastSeat, headPlayerInfo);
						break;
					case 14:
						JingdianManager.Instance.gameFinishGaInfo.AddBombNum(1001);
						JDTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(this.fxUiPosTran, base.transform.parent.parent.Find("BottomParent/FxPai"), true);
						break;
					}
				}
				// Display order: outside GoLaizi mode the cards are sorted and then grouped by
				// type. In GoLaizi mode the same happens only for server plays or islast through
				// the GoLaizi sort; otherwise the caller's list is used as given, and that is the
				// same list object, not a copy.
				List<int> list = new List<int>();
				if (!JingdianManager.Instance.isGoLaiziPlayMode)
				{
					List<CardInfoGo> cardListSorted = CardCommonGo.GetCardListSorted(outcards, false);
					for (int i = 0; i < cardListSorted.Count; i++)
					{
						list.Add(cardListSorted[i].ServerNum);
					}
					list = this.OutCardsDoubleSort(list, outCardType);
				}
				else if (issvr == 1 || islast)
				{
					List<CardInfoGo> cardListSorted2 = CardCommonGo.GetCardListSorted(outcards, false);
					for (int j = 0; j < cardListSorted2.Count; j++)
					{
						list.Add(cardListSorted2[j].ServerNum);
					}
					list = this.OutCardsDoubleSortGoLaizi(list, outCardType);
				}
				else
				{
					list = outcards;
				}
				// For each played card, the first active matching hand card is hidden and a
				// display card is created. Because the matched hand card is deactivated,
				// duplicates consume separate hand cards; for example, two 5s hide two different
				// 5s. A card with no active match in the hand produces no display card.
				foreach (int cardnum in list)
				{
					foreach (JDCardEndgameClickable jdcardEndgameClickable in mycardslist)
					{
						// An exact number match only counts when the hand card is not wild per
						// IsWildCardGo. Wild cards match by kind instead, 2-wild, little-wang wild
						// or big-wang wild, so any card of the same kind is taken.
						if ((cardnum == jdcardEndgameClickable.cardnum && jdcardEndgameClickable.gameObject.activeSelf && !GameCommon.IsWildCardGo(jdcardEndgameClickable.cardnum)) || (GameCommon.Is2WildCardGo(jdcardEndgameClickable.cardnum) && GameCommon.Is2WildCardGo(cardnum) && jdcardEndgameClickable.gameObject.activeSelf) || (GameCommon.IsLittleWangWildCardGo(jdcardEndgameClickable.cardnum) && GameCommon.IsLittleWangWildCardGo(cardnum) && jdcardEndgameClickable.gameObject.activeSelf) || (GameCommon.IsBigWangWildCardGo(jdcardEndgameClickable.cardnum) && GameCommon.IsBigWangWildCardGo(cardnum) && jdcardEndgameClickable.gameObject.activeSelf))
						{
							GameObject gameObject = UnityEngine.Object.Instantiate(_cardPrefab_M, this.myOutCardsTran);
							gameObject.transform.LocalNormalize();
							JDCardEndComponent jdcardEndComponent = gameObject.AddComponent<JDCardEndComponent>();
							jdcardEndComponent.SetCardInfoByServerNum(cardnum, false, false);
							jdcardEndComponent.SetDizhuShow(false);
							jdcardEndComponent.SetGrayShow(islast);
							jdcardEndgameClickable.gameObject.SetActive(false);
							break;
						}
					}
				}
				if (this.myOutCardsTran.childCount > 0)
				{
					this.myOutCardsTran.GetChild(this.myOutCardsTran.childCount - 1).GetComponent<JDCardEndComponent>().SetDizhuShow(JingdianManager.Instance.dizhuSeatId == JingdianManager.Instance.mySeatId);
				}
				// The warning flag is set only when a hand list is passed and it is empty; a null
				// list never sets it. Types 13 and 14 are flagged to ShowOutCardAni as the bomb
				// pair.
				bool showWarn = handsCards != null && handsCards.Count < 1;
				MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAni(showWarn, outCardType == 13 || outCardType == 14, new Vector3(-1f, 20.5f, 0f), this.myOutCardsTran, this.myoutCardEffTran, outcards, "selfSeat", moveCardEffect);
				if (!islast)
				{
					// A new round chooses the leading voice; otherwise the following voice is
					// chosen, with the same left-seat and my-seat checks against dizhuSeatId as
					// the pass voice.
					if (JingdianManager.Instance.isNewRound)
					{
						voice = TableVoiceHelper.ChuPai(JingdianManager.Instance.myGender, list, outCardType, outBombType);
						if (voice != null)
						{
							SoundMgr.Instance.PlayVoice(voice, null);
							return;
						}
					}
					else
					{
						bool needJiao2 = JingdianManager.Instance.leftSeatId != JingdianManager.Instance.dizhuSeatId;
						bool needQiang2 = JingdianManager.Instance.mySeatId != JingdianManager.Instance.dizhuSeatId;
						voice = TableVoiceHelper.GuanPai(JingdianManager.Instance.myGender, needJiao2, JingdianManager.Instance.topcards, needQiang2, list, outCardType, 0);
						if (voice != null)
						{
							SoundMgr.Instance.PlayVoice(voice, null);
						}
					}
				}
			}
		}

		/// <summary>
		/// Opens the call prompt and restarts the clock from now for selfOpTime. Grab mode picks
		/// the grab panel once calledGrab is set and the call panel before that. Score mode opens
		/// the score panel with gray variants set from the current called value: called 1 shows
		/// only the 1 gray, and called 2 or more shows both.
		/// </summary>
		public void OpreateCall(int selfOpTime)
		{
			if (JingdianManager.Instance.callModeGrab)
			{
				if (JingdianManager.Instance.calledGrab)
				{
					this.ShowOp(this.grabDizhuOp);
					this.SetClockParent(this.grabDizhuOpClockTrans);
				}
				else
				{
					this.ShowOp(this.callDizhuOp);
					this.SetClockParent(this.callDizhuOpClockTrans);
				}
			}
			else
			{
				this.call1GrayGo.SetActive(JingdianManager.Instance.called >= 1);
				this.call2GrayGo.SetActive(JingdianManager.Instance.called >= 2);
				this.ShowOp(this.callScoreOp);
				this.SetClockParent(this.callScoreOpClockTrans);
			}
			this.ShowOutOp(null);
			this.tableClock.PlayCountdown(DateTime.Now, selfOpTime);
		}
		/// <summary>
		/// Shows my call answer: 0 to 3 map to the not-called label and the three score labels. Any
		/// other value hides the operation panels but leaves the result labels as they were.
		/// </summary>
		public void OutShowCall(int callScore)
		{
			this.ShowOp(null);
			switch (callScore)
			{
			case 0:
				this.ShowOutOp(this.bujiaoTrans);
				return;
			case 1:
				this.ShowOutOp(this.fen1Trans);
				return;
			case 2:
				this.ShowOutOp(this.fen2Trans);
				return;
			case 3:
				this.ShowOutOp(this.fen3Trans);
				break;
			default:
				return;
			}
		}
		/// <summary>
		/// calledGrab decides whether the answer is drawn as a grab or as a call label. A 0 answer
		/// in either mode also stops and hides the bawang button, while 1 leaves it alone.
		/// </summary>
		public void OutShowGrab(int callScore)
		{
			this.ShowOp(null);
			if (JingdianManager.Instance.calledGrab)
			{
				switch (callScore)
				{
				case 0:
					this.ShowOutOp(this.buqiangTrans);
					this.HideBawangCallBtn();
					return;
				case 1:
					this.ShowOutOp(this.grabdizhuTrans);
					break;
				default:
					return;
				}
			}
			else
			{
				switch (callScore)
				{
				case 0:
					this.ShowOutOp(this.bujiaoTrans);
					this.HideBawangCallBtn();
					return;
				case 1:
					this.ShowOutOp(this.jiaodizhuTrans);
					break;
				default:
					return;
				}
			}
		}

		/// <summary>
		/// Fills in the counter and tips on the strongest jiabei button before opening the panel
		/// and starting the clock.
		/// </summary>
		public void OpreateStartJiabei(int selfOpTime)
		{
			Transform transform = this.jiabei4Btn.transform.Find("countBg");
			int sjb_count = JingdianManager.Instance.myJiabeiInfo.sjb_count;
			int sjb_day = JingdianManager.Instance.myJiabeiInfo.sjb_day;
			// The counter badge shows when either count is positive; a positive day count takes
			// priority over the per-game count.
			transform.gameObject.SetActiveEx(sjb_count > 0 || sjb_day > 0);
			if (sjb_day > 0)
			{
				this.jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = "无限";
			}
			else if (sjb_count > 0)
			{
				// Caps the displayed count, so 1500 shows as 999 followed by the suffix.
				if (sjb_count > 999)
				{
					sjb_count = 999;
				}
				this.jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = sjb_count.ToString() + "局";
			}
			Transform transform2 = this.jiabei4Btn.transform.Find("tips");
			// With no counts at all, the tips show with its icon hidden, matching the click rule
			// that opens the YueKaMgr view instead of sending 4.
			if (sjb_day <= 0 && sjb_count <= 0)
			{
				transform2.gameObject.SetActiveEx(true);
				this.jiabei4Btn.transform.Find("tips/bg/icon").gameObject.SetActiveEx(false);
				this.jiabei4Btn.transform.Find("tips/bg/txt_tips").GetComponent<Text>().text = "获取";
			}
			else
			{
				transform2.gameObject.SetActiveEx(false);
			}
			this.ShowOp(this.multiplyOp);
			this.SetClockParent(this.multiplyOpClockTrans);
			this.ShowOutOp(null);
			this.tableClock.PlayCountdown(DateTime.Now, selfOpTime);
		}
		/// <summary>
		/// Values 1, 2 and 4 match what the three jiabei buttons send.
		/// </summary>
		public void OutShowJiabei(int multi)
		{
			this.ShowOp(null);
			switch (multi)
			{
			case 1:
				this.ShowOutOp(this.bujiabeiTrans);
				return;
			case 2:
				this.ShowOutOp(this.jiabeiTrans);
				return;
			// Value 3, like any unmatched value, changes no result label, so a label shown earlier
			// stays visible.
			case 3:
				break;
			case 4:
				this.ShowOutOp(this.superJiabeiTrans);
				break;
			default:
				return;
			}
		}
		public void JiabeiEnd()
		{
			this.ShowOp(null);
			this.ShowOutOp(null);
		}

		/// <summary>
		/// GoLaizi mode uses the panels without a hint button; both variants share the same rules.
		/// </summary>
		public void OpreateNextCard(bool newRound, int selfOpTime, int canCatchCards)
		{
			if (JingdianManager.Instance.isGoLaiziPlayMode)
			{
				this.OpreateNextCardGoLaizi(newRound, selfOpTime, canCatchCards);
				return;
			}
			this.OpreateNextCardNormal(newRound, selfOpTime, canCatchCards);
		}

		/// <summary>
		/// newRound is checked first, so canCatchCards is ignored when leading. A value of 0 shows
		/// the can't-afford panel and sends UI_TABLE_CANT_AFFORD; any other value shows the
		/// pass-or-play panel.
		/// </summary>
		public void OpreateNextCardNormal(bool newRound, int selfOpTime, int canCatchCards)
		{
			this.ShowOutOp(null);
			if (newRound)
			{
				this.ShowOp(this.activeOp);
				this.SetClockParent(this.activeOpClockTrans);
			}
			else if (canCatchCards == 0)
			{
				this.ShowOp(this.cantAffordOp);
				this.SetClockParent(this.cantAffordOpClockTrans);
				EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CANT_AFFORD);
			}
			else
			{
				this.ShowOp(this.unactiveOp);
				this.SetClockParent(this.unactiveOpClockTrans);
			}
			this.tableClock.PlayCountdown(DateTime.Now, selfOpTime);
		}

		/// <summary>
		/// Same order of checks as the normal variant, using the panels without a hint button.
		/// </summary>
		public void OpreateNextCardGoLaizi(bool newRound, int selfOpTime, int canCatchCards)
		{
			this.ShowOutOp(null);
			if (newRound)
			{
				this.ShowOp(this.activeNotHintOp);
				this.SetClockParent(this.activeOpClockNotHintTrans);
			}
			else if (canCatchCards == 0)
			{
				this.ShowOp(this.cantAffordOp);
				this.SetClockParent(this.cantAffordOpClockTrans);
				EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CANT_AFFORD);
			}
			else
			{
				this.ShowOp(this.unactiveNotHintOp);
				this.SetClockParent(this.unactiveOpClockNotHintTrans);
			}
			this.tableClock.PlayCountdown(DateTime.Now, selfOpTime);
		}
		/// <summary>
		/// Shows the bawang button and counts down from time in seconds. The callback given to Play
		/// stops the countdown and hides the button once the current number reads 0.
		/// </summary>
		public void ShowBawangCallBtn(int time)
		{
			this.bawangCallBtn.gameObject.SetActiveEx(true);
			this.bawangCallCountdown.Play(time, CountdownFormat.SS, -1, null, null, delegate(object obj)
			{
				if (this.bawangCallCountdown.GetCurrentNum() == 0)
				{
					this.bawangCallCountdown.Stop();
					this.bawangCallBtn.gameObject.SetActiveEx(false);
				}
			}, null, true);
		}
		public void HideBawangCallBtn()
		{
			this.bawangCallCountdown.Stop();
			this.bawangCallBtn.gameObject.SetActiveEx(false);
		}
		public void HideOps()
		{
			this.ShowOp(null);
		}
		/// <summary>
		/// Hides all panels and the bawang button. A role effect with a non-empty roleId is shown
		/// through RoleEffectManager; otherwise the local effect is shown for 2 s.
		/// </summary>
		public void ShowBawangCallEffect(RoleEffects roleEffects = null)
		{
			this.ShowOp(null);
			this.bawangCallBtn.gameObject.SetActiveEx(false);
			if (roleEffects != null && !string.IsNullOrEmpty(roleEffects.roleId))
			{
				MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(roleEffects.roleId, "tipsAct", 3, 1, "role");
				return;
			}
			base.StartCoroutine(this.IEShowBawangCallEffect());
		}
		/// <summary>
		/// Turns the effect on for 2 s and then off; a second call during those 2 s starts another
		/// coroutine, which hides the effect when it ends.
		/// </summary>
		private IEnumerator IEShowBawangCallEffect()
		{
			this.bawangCallEffect.gameObject.SetActiveEx(true);
			yield return new WaitForSeconds(2f);
			this.bawangCallEffect.gameObject.SetActiveEx(false);
			yield break;
		}

		/// <summary>
		/// Groups played cards by type: 4, 5 and 9 use SortSandai, 10 uses SortFeijiWithPair, and
		/// 11 and 12 use SortSidai. Other types return the input list itself.
		/// </summary>
		private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
		{
			List<int> result = new List<int>();
			switch (outCardType)
			{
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
		/// <summary>
		/// Type 0 returns the input list itself; every other type is rebuilt by
		/// CardUtilGo.GetFixOutCardsList.
		/// </summary>
		private List<int> OutCardsDoubleSortGoLaizi(List<int> outsortcards, int outCardType)
		{
			List<int> result = outsortcards;
			if (outCardType != 0)
			{
				result = CardUtilGo.GetFixOutCardsList(outsortcards, outCardType);
			}
			return result;
		}
		/// <summary>
		/// Activates only the child equal to curOp, so passing null hides every panel.
		/// </summary>
		private void ShowOp(Transform curOp)
		{
			int cantAfford;
			for (int i = 0; i < this.ops.childCount; i++)
			{
				if (curOp == this.ops.GetChild(i))
				{
					this.ops.GetChild(i).gameObject.SetActive(true);
				}
				else
				{
					this.ops.GetChild(i).gameObject.SetActive(false);
				}
			}
			// Sent on every call, null included: 1 when the can't-afford panel is the one shown, 0
			// otherwise.
			cantAfford = ((curOp == this.cantAffordOp) ? 1 : 0);
			EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, cantAfford);
		}
		/// <summary>
		/// Same rule as ShowOp for the result labels, without sending an event; passing null hides
		/// them all.
		/// </summary>
		private void ShowOutOp(Transform curOp)
		{
			for (int i = 0; i < this.outOps.childCount; i++)
			{
				if (curOp == this.outOps.GetChild(i))
				{
					this.outOps.GetChild(i).gameObject.SetActive(true);
				}
				else
				{
					this.outOps.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
		/// <summary>
		/// Shows the clock and moves it under the given panel's Clock child, so it hides and shows
		/// along with that panel.
		/// </summary>
		private void SetClockParent(Transform parent)
		{
			this.naozhongObj.SetActive(true);
			// SetParent keeps the world position by default, so the local position is rewritten
			// afterwards: x and z are zeroed and the recomputed local y is kept.
			this.naozhongObj.transform.SetParent(parent);
			float y = this.naozhongObj.transform.localPosition.y;
			this.naozhongObj.transform.localPosition = new Vector3(0f, y, 0f);
		}
		public void TuoguanHandler(bool tuoguan)
		{
			this.tuoguanBtn.gameObject.SetActive(tuoguan);
		}
		/// <summary>
		/// Plays the warning voice only when num is 1 or 2 and differs from the last value stored.
		/// For example, the sequence 2, 2, 1 plays the voice for 2, skips the second 2 and then
		/// plays the voice for 1.
		/// </summary>
		public void ShowLastCardsVoice(int num)
		{
			if (num > 0 && num < 3)
			{
				if (num != this.localCardNumSave)
				{
					// The value is stored before the voice lookup, so a null voice still blocks a
					// repeat of the same count.
					this.localCardNumSave = num;
					string voice = TableVoiceHelper.BaoPai(JingdianManager.Instance.myGender, num);
					if (voice != null)
					{
						SoundMgr.Instance.PlayVoice(voice, null);
						return;
					}
				}
			}
			else
			{
				// Any count outside 1 to 2 is stored as well, so after it a later 2 plays its
				// voice again.
				this.localCardNumSave = num;
			}
		}
		/// <summary>
		/// Starts at -1, matching no state, but Awake sets it to 0 through UpdateState(0);
		/// OutCardsHandler ignores live plays unless it is 30.
		/// </summary>
		private int curStat = -1;
	}
}
