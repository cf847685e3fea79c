/*
 * Drives the local player's seat at a card table: it shows and hides that seat's action panels,
 * result labels, turn clock and played cards, and sends the player's choices to the server. Awake
 * finds every child by a fixed name, builds the clock and registers the button listeners that send
 * call, multiply, pass and cancel-robot messages. Other code then calls the state, restore, call,
 * multiply and play methods. Each of these routes through ShowOp, which shows at most one action
 * panel, and ShowOutOp, which shows at most one result label. curStat is set by UpdateState and
 * UpdateByTableSeat, and it decides whether OutCardsHandler draws anything.
 */
using System;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ
{
  /// <summary>
  /// Needs children named OpParent, OutOps, outCardList, Clock and BtnCancelRobot, and a
  /// grandparent that has BottomParent/FxUiPos_My. If a name is missing, Find returns null and
  /// Awake throws.
  /// </summary>
  public class ErDouMyPlayerComment : MonoBehaviour
  {
    /// <summary>
    /// The one clock object for the seat. SetClockParent moves it under the Clock anchor of
    /// whichever action panel is open, and it carries the TableClock component.
    /// </summary>
    private GameObject naozhongObj;
    private Button tuoguanBtn;

    private Transform myOutCardsTran;
    private Transform fxUiPosTran;

    /// <summary>
    /// Holds the action panels as direct children. ShowOp turns all of them off except the one it
    /// is given.
    /// </summary>
    private Transform ops;

    private Transform callScoreOp;

    private Button call0Btn;
    private Button call1Btn;
    private Button call2Btn;
    private Button call3Btn;

    /// <summary>
    /// Gray overlays for the 1 and 2 score buttons. OpreateCall turns them on once the current call
    /// has reached that score.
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
    /// <summary>
    /// Only the Pass button of the two play panels gets a listener here. No listener is added to
    /// the hint or play buttons in this class.
    /// </summary>
    public Button activeOutCardBtn;

    private Transform activeOpClockTrans;

    private Transform unactiveOp;
    private Button unactivePassBtn;
    public Button unactiveHintBtn;
    public Button unactiveOutCardBtn;

    private Transform unactiveOpClockTrans;

    private Transform cantAffordOp;
    private Button cantAffordBtn;

    private Transform cantAffordOpClockTrans;

    /// <summary>
    /// Holds the result labels (pass, call, grab, score, multiply) as direct children. ShowOutOp
    /// shows at most one of them.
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
    /// Set in Awake by AddComponent, which replaces any value that was set before Awake ran.
    /// </summary>
    public UI.TableClock tableClock;


    /// <summary>
    /// The order of steps matters. All lookups must finish before UpdateState(ST_IDLE), because
    /// that call uses ops, outOps, myOutCardsTran and tuoguanBtn. The clock is created and
    /// initialised before it is hidden.
    /// </summary>
    void Awake()
    {
      this.ops = this.transform.Find("OpParent");

      this.callScoreOp = this.ops.Find("CallScoreOp");
      this.call0Btn = this.callScoreOp.Find("BtnScore_0").GetComponent<Button>();
      this.call1Btn = this.callScoreOp.Find("BtnScore_1").GetComponent<Button>();
      this.call2Btn = this.callScoreOp.Find("BtnScore_2").GetComponent<Button>();
      this.call3Btn = this.callScoreOp.Find("BtnScore_3").GetComponent<Button>();
      this.call1GrayGo = this.callScoreOp.Find("BtnScore_1_gray").gameObject;
      this.call2GrayGo = this.callScoreOp.Find("BtnScore_2_gray").gameObject;
      this.callScoreOpClockTrans = this.callScoreOp.Find("Clock");

      this.callDizhuOp = this.ops.Find("CallDizhuOp");
      this.callBtn = this.callDizhuOp.Find("BtnCallDizhu").GetComponent<Button>();
      this.notCallBtn = this.callDizhuOp.Find("BtnNotCall").GetComponent<Button>();
      this.callDizhuOpClockTrans = this.callDizhuOp.Find("Clock");

      this.grabDizhuOp = this.ops.Find("GrabDizhuOp");
      this.grabBtn = this.grabDizhuOp.Find("BtnGrabDizhu").GetComponent<Button>();
      this.notGrabBtn = this.grabDizhuOp.Find("BtnNotGrab").GetComponent<Button>();
      this.grabDizhuOpClockTrans = this.grabDizhuOp.Find("Clock");

      this.multiplyOp = this.ops.Find("MultiplyOp");
      this.jiabei1Btn = this.multiplyOp.Find("BtnBuJiaBei").GetComponent<Button>();
      this.jiabei2Btn = this.multiplyOp.Find("BtnJiaBei").GetComponent<Button>();
      this.jiabei4Btn = this.multiplyOp.Find("BtnSuperJiaBei").GetComponent<Button>();
      this.sjiabeiGrayBtn =
        this.multiplyOp.Find("BtnSuperJiaBeiGray").GetComponent<Button>();
      this.multiplyOpClockTrans = this.multiplyOp.Find("Clock");

      this.activeOp = this.ops.Find("PlayCardCanNotPassOp");
      this.activeHintBtn = this.activeOp.Find("BtnHint").GetComponent<Button>();
      this.activeOutCardBtn = this.activeOp.Find("BtnPlayCard").GetComponent<Button>();
      this.activeOpClockTrans = this.activeOp.Find("Clock");

      this.unactiveOp = this.ops.Find("PlayCardCanPassOp");
      this.unactivePassBtn = this.unactiveOp.Find("BtnPass").GetComponent<Button>();
      this.unactiveHintBtn = this.unactiveOp.Find("BtnHint").GetComponent<Button>();
      this.unactiveOutCardBtn = this.unactiveOp.Find("BtnPlayCard").GetComponent<Button>();
      this.unactiveOpClockTrans = this.unactiveOp.Find("Clock");

      this.cantAffordOp = this.ops.Find("CantAffordOp");
      this.cantAffordBtn = this.cantAffordOp.Find("BtnPass").GetComponent<Button>();
      this.cantAffordOpClockTrans = this.cantAffordOp.Find("Clock");

      // The cancel-robot button. TuoguanHandler shows it and its listener sends
      // SendMsg_CancelRobot.
      this.tuoguanBtn = this.transform.Find("BtnCancelRobot").GetComponent<Button>();

      this.naozhongObj = this.transform.Find("Clock").gameObject;

      this.tableClock = naozhongObj.AddComponent<UI.TableClock>();
      this.tableClock.Init();

      this.outOps = this.transform.Find("OutOps");
      this.buchuTrans = this.outOps.Find("buchu");
      this.bujiabeiTrans = this.outOps.Find("bujiabei");
      this.jiabeiTrans = this.outOps.Find("jiabei");
      this.superJiabeiTrans = this.outOps.Find("superJiabei");

      this.bujiaoTrans = this.outOps.Find("bujiao");
      this.jiaodizhuTrans = this.outOps.Find("jiaodizhu");
      this.buqiangTrans = this.outOps.Find("buqiang");
      this.grabdizhuTrans = this.outOps.Find("grabdizhu");
      this.fen1Trans = this.outOps.Find("1fen");
      this.fen2Trans = this.outOps.Find("2fen");
      this.fen3Trans = this.outOps.Find("3fen");

      this.myOutCardsTran = this.transform.Find("outCardList");
      // Goes up two levels to the table root, so the seat must sit exactly two levels below the
      // object that has BottomParent.
      fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");
      // The clock stays hidden until SetClockParent shows it for a turn.
      this.naozhongObj.gameObject.SetActive(false);
      // Starts the seat idle: panels and labels are hidden, played cards are cleared, the
      // cancel-robot button is hidden, and curStat gets its first value.
      this.UpdateState(ErDouManager.ST_IDLE);

      this.RegisterBtnsFunc();
    }

    /// <summary>
    /// Each listener plays the click sound (the not-grab listener does not) and reads the room id,
    /// table id and seat id from the singletons at click time, not at registration. Calling this
    /// twice would add each listener twice, so every click would send two messages.
    /// </summary>
    void RegisterBtnsFunc()
    {
      this.call0Btn.onClick.AddListener(() =>
      {
        SoundMgr.Instance.PlayVoice("effect_btn_click");
        // The score buttons send their own score, 0 to 3, as the call value.
        TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, ErDouManager.Instance.tableInfo.tableId,
          ErDouManager.Instance.mySeatId);
      });
      this.call1Btn.onClick.AddListener(() =>
      {
        SoundMgr.Instance.PlayVoice("effect_btn_click");
        TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, ErDouManager.Instance.tableInfo.tableId,
          ErDouManager.Instance.mySeatId);
      });
      this.call2Btn.onClick.AddListener(() =>
      {
        SoundMgr.Instance.PlayVoice("effect_btn_click");
        TableMsgSender.Instance.SendMsg_CardCall(2, RoomMgr.Instance.curRoomId, ErDouManager.Instance.tableInfo.tableId,
          ErDouManager.Instance.mySeatId);
      });
      this.call3Btn.onClick.AddListener(() =>
      {
        SoundMgr.Instance.PlayVoice("effect_btn_click"); 
        TableMsgSender.Instance.SendMsg_CardCall(3, RoomMgr.Instance.curRoomId, ErDouManager.Instance.tableInfo.tableId,
          ErDouManager.Instance.mySeatId);
      });

      // The multiply buttons send 1, 2 or 4. These are the same values that OutShowJiabei later
      // turns into labels.
      this.jiabei1Btn.onClick.AddListener(() =>
      {
        SoundMgr.Instance.PlayVoice("effect_btn_click");
        TableMsgSender.Instance.SendMsg_JiaBei(1, RoomMgr.Instance.curRoomId,
          ErDouManager.Instance.tableInfo.tableId, ErDouManager.Instance.mySeatId);
      });
      this.jiabei2Btn.onClick.AddListener(() =>
      {
        SoundMgr.Instance.PlayVoice("effect_btn_click");
        TableMsgSender.Instance.SendMsg_JiaBei(2, RoomMgr.Instance.curRoomId,
          ErDouManager.Instance.tableInfo.tableId, ErDouManager.Instance.mySeatId);
      });
      this.jiabei4Btn.onClick.AddListener(() =>
      {
        SoundMgr.Instance.PlayVoice("effect_btn_click");
        // Super multiply is sent only when there is a day entitlement or a count entitlement.
        // Otherwise the YueKaMgr view opens and nothing is sent.
        if (ErDouManager.Instance.myJiabeiInfo.sjb_day > 0 || ErDouManager.Instance.myJiabeiInfo.sjb_count > 0)
        {
          TableMsgSender.Instance.SendMsg_JiaBei(4, RoomMgr.Instance.curRoomId,
            ErDouManager.Instance.tableInfo.tableId, ErDouManager.Instance.mySeatId); 
        }
        else
        {
          YueKaMgr.Instance.TableOpenView();
        }
      });

      this.unactivePassBtn.onClick.AddListener(() =>
      {
        SoundMgr.Instance.PlayVoice("effect_btn_click");
        // A pass is a play message with an empty card list, carrying the manager's current ccrc.
        TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId,
          ErDouManager.Instance.tableInfo.tableId, ErDouManager.Instance.mySeatId, ErDouManager.Instance.ccrc);
      });
      this.cantAffordBtn.onClick.AddListener(() =>
      {
        SoundMgr.Instance.PlayVoice("effect_btn_click");
        TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId,
          ErDouManager.Instance.tableInfo.tableId, ErDouManager.Instance.mySeatId, ErDouManager.Instance.ccrc);
      });

      // Call and grab send the same CardCall message as score calling, with 1 for yes and 0 for
      // no. Only the value is sent; the message does not say which phase it belongs to.
      this.callBtn.onClick.AddListener(() =>
      {
        SoundMgr.Instance.PlayVoice("effect_btn_click");
        TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, ErDouManager.Instance.tableInfo.tableId,
          ErDouManager.Instance.mySeatId);
      });
      this.notCallBtn.onClick.AddListener(() =>
      {
        SoundMgr.Instance.PlayVoice("effect_btn_click");
        TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, ErDouManager.Instance.tableInfo.tableId,
          ErDouManager.Instance.mySeatId);
      });

      this.grabBtn.onClick.AddListener(() =>
      {
        SoundMgr.Instance.PlayVoice("effect_btn_click");
        TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, ErDouManager.Instance.tableInfo.tableId,
          ErDouManager.Instance.mySeatId);
      });
      this.notGrabBtn.onClick.AddListener(() =>
      {
        TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, ErDouManager.Instance.tableInfo.tableId,
          ErDouManager.Instance.mySeatId);
      });

      tuoguanBtn.onClick.AddListener(()=>
      {
        SoundMgr.Instance.PlayVoice("effect_btn_click");
        TableMsgSender.Instance.SendMsg_CancelRobot(RoomMgr.Instance.curRoomId ,ErDouManager.Instance.tableInfo.tableId, ErDouManager.Instance.mySeatId);
      });
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so childCount stays the same during
    /// the loop and every child is visited. SetActive(false) hides each card at once, before it is
    /// destroyed. The result label is also hidden.
    /// </summary>
    public void ClearOutCards() // 清理所有牌
    {
      this.ShowOutOp(null);
      for (int i = 0; i < myOutCardsTran.childCount; i++)
      {
        myOutCardsTran.GetChild(i).gameObject.SetActive(false);
        UnityEngine.Object.Destroy(myOutCardsTran.GetChild(i).gameObject);
      }
    }

    /// <summary>
    /// Rebuilds the seat from a server seat snapshot and the table state. curStat takes the seat
    /// state as it is, so OutCardsHandler only works after this if the state equals ST_PLAYING.
    /// </summary>
    public void UpdateByTableSeat(Table.TableSeat tseat, int tablestat, GameObject _cardPrefab_M) // 重连专属
    {
      this.curStat = tseat.state;
      switch (tseat.state)
      {
        case 0: // ErDouManager.ST_IDLE
        case 20: // (int) RoomMgr.PlayState.WaitStart
          this.ShowOutOp(null);
          this.ShowOp(null);
          this.ClearOutCards();
          this.TuoguanHandler(false);
          break;
        case 30: // ErDouManager.ST_PLAYING
          // Every playing restore starts from a blank seat and then draws only what the table
          // state needs.
          this.ShowOutOp(null);
          this.ShowOp(null);
          this.ClearOutCards();
          switch (tablestat)
          {
            // In table state 15: if it is my turn, the call or grab panel opens with a countdown
            // of 10. Otherwise my earlier answer is shown, as a grab label in grab mode or as a
            // score label.
            case 15:
              if (ErDouManager.Instance.tableInfo.stat.nowop == ErDouManager.Instance.mySeatId)
              {
                this.OpreateCall(10);
              }
              else if (ErDouManager.Instance.callModeGrab)
              {
                this.OutShowGrab(tseat.call2);
              }
              else
              {
                this.OutShowCall(tseat.call);
              }
              break;
            case 18:
              // A @double of 0 means no choice has been made yet, so the multiply panel opens with
              // a countdown of 5. Any other value is shown as that choice's label.
              if (tseat.@double == 0)
              {
                this.OpreateStartJiabei(5);
              }
              else
              {
                this.OutShowJiabei(tseat.@double);
              }
              break;
            default:

              // A new round starts when no one holds the top play (topseat 0) or when the top seat
              // is the one now to act, meaning everyone else passed. Example: topseat 2 and nowop
              // 2 gives a new round. Topseat 1 and nowop 2 means seat 2 must beat seat 1's cards.
              bool newRound = (ErDouManager.Instance.tableInfo.stat.topseat == 0 ||
                               ErDouManager.Instance.tableInfo.stat.topseat ==
                               ErDouManager.Instance.tableInfo.stat.nowop);
              if (ErDouManager.Instance.tableInfo.stat.nowop == ErDouManager.Instance.mySeatId)
              {
                // The server's canCatchCards value decides between the pass-only panel (0) and the
                // pass/hint/play panel.
                this.OpreateNextCard(newRound, 10, ErDouManager.Instance.canCatchCardsServer);
              }
              else if (!newRound && (ErDouManager.Instance.tableInfo.stat.topseat == ErDouManager.Instance.mySeatId))
              {
                List<CardInfo> cilist =
                  CardCommon.GetCardListSorted(ErDouManager.Instance.tableInfo.stat.topcard, false);
                foreach (var VARIABLE in cilist)
                {
                  GameObject go = UnityEngine.Object.Instantiate(_cardPrefab_M, this.myOutCardsTran);
                  go.transform.LocalNormalize();
                  ErDouCardEndComponent EDCardSComp = go.AddComponent<ErDouCardEndComponent>();
                  EDCardSComp.SetCardInfoByServerNum(VARIABLE.ServerNum, false);
                  EDCardSComp.SetDizhuShow(ErDouManager.Instance.dizhuSeatId == ErDouManager.Instance.mySeatId);
                }
              }

              break;
          }

          break;
      }
    }

    /// <summary>
    /// Only idle and ready change the UI. Any other state only updates curStat.
    /// </summary>
    public void UpdateState(int state) // 改变player状态
    {
      this.curStat = state;
      switch (state)
      {
        case ErDouManager.ST_IDLE: //状态 空缺
          this.ShowOutOp(null);
          this.ShowOp(null);
          this.ClearOutCards();
          this.TuoguanHandler(false); // 关闭托管
          break;
        case ErDouManager.ST_READY: //状态 结束
          // Ready hides the panels, labels and clock but leaves the played cards on screen. Idle
          // clears those cards as well.
          this.ShowOp(null);
          this.ShowOutOp(null);
          this.naozhongObj.SetActive(false);
          break;
      }
    }

    /// <summary>
    /// Every child of outCardList must have an ErDouCardEndComponent, or GetComponent returns null
    /// and the call throws.
    /// </summary>
    public void GrayOutAllCard() // 逃跑
    {
      for (int i = 0; i < myOutCardsTran.childCount; i++)
      {
        myOutCardsTran.GetChild(i).GetComponent<ErDouCardEndComponent>().SetGrayShow(true);
      }
    }

    /// <summary>
    /// outcards holds server card numbers and mycardslist holds the hand. With islast set, the
    /// state check is skipped, the cards are drawn grayed, and all effects and voices are left out.
    /// </summary>
    public void OutCardsHandler(List<int> outcards, List<ErDouCardEndgameClickable> mycardslist,
      GameObject _cardPrefab_M, int outCardType, Boolean islast = false) //出牌
    {
      string voicestring = "";
      if (this.curStat != ErDouManager.ST_PLAYING && !islast) // 由于流程问题(会收到Op消息，来不及刷新本地状态机)
      {
        return;
      }

      // A null or empty list is a pass. When islast is set it only clears the label.
      if (outcards == null || outcards.Count == 0) //（没牌）
      {
        this.ShowOutOp(null); //关闭小操作
        if (!islast)
        {
          this.ShowOutOp(buchuTrans); //开启唱牌
          this.ShowOp(null); //关闭操作
          bool leftbuyao = ErDouManager.Instance.leftSeatId != ErDouManager.Instance.dizhuSeatId;
          bool rightbuyao = ErDouManager.Instance.mySeatId != ErDouManager.Instance.dizhuSeatId;
          voicestring = TableVoiceHelper.YaoBuQi(ErDouManager.Instance.myGender, leftbuyao,
            ErDouManager.Instance.topcards, rightbuyao);
          if (voicestring != null)
          {
            SoundMgr.Instance.PlayVoice(voicestring);
          }
        }
      }
      else //（有牌出）
      {
        this.ShowOutOp(null);
        this.ShowOp(null);
        if (!islast)
        {
          // Types without a case here play no effect or sound, but their cards are still drawn
          // below.
          switch (outCardType)
          {
            case 6: //顺子
              JDTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", this.fxUiPosTran, 3, false);
              SoundMgr.Instance.PlayVoice("shunzi");
              break;
            case 7: //连对
              JDTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", this.fxUiPosTran, 3, false);
              SoundMgr.Instance.PlayVoice("liandui");
              break;
            case 8: //飞机
            case 9:
            case 10: //飞机二二
              JDTableFxCtrl.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", this.transform.parent.parent.Find("BottomParent/FxPai"), 3, false);
              SoundMgr.Instance.PlayVoice("plane");
              break;
            case 13: //炸弹
              JDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1001, this.transform.parent.parent.Find("BottomParent/FxPai"));
              SoundMgr.Instance.PlayVoice("bomb");
              break;
            case 14: //火箭
              JDTableFxCtrl.Instance.PlayFx_PlayCardRocket2D(this.fxUiPosTran, this.transform.parent.parent.Find("BottomParent/FxPai"));
              SoundMgr.Instance.PlayVoice("rocket");
              break;
          }
        }


        // First the cards are sorted to server numbers, then types 4, 5, 9, 10, 11 and 12 are
        // reordered by their helper so the grouped cards are laid out together.
        var cisortedlist = CardCommon.GetCardListSorted(outcards, false);
        List<int> outsortcards = new List<int>();
        for (int i = 0; i < cisortedlist.Count; i++)
        {
          outsortcards.Add(cisortedlist[i].ServerNum);
        }

        outsortcards = this.OutCardsDoubleSort(outsortcards, outCardType);
        // For each played number, every hand card with the same cardnum gets a played copy and is
        // hidden. A number with no match in the hand draws nothing.
        foreach (int cv in outsortcards)
        {
          foreach (var VARIABLE in mycardslist)
          {
            if (cv == VARIABLE.cardnum)
            {
              GameObject go = UnityEngine.Object.Instantiate(_cardPrefab_M, this.myOutCardsTran);
              go.transform.LocalNormalize();
              ErDouCardEndComponent EDCardSComp = go.AddComponent<ErDouCardEndComponent>();
              EDCardSComp.SetCardInfoByServerNum(cv, false);
              EDCardSComp.SetDizhuShow(false);
              EDCardSComp.SetGrayShow(islast);
              VARIABLE.gameObject.SetActive(false);
            }
          }
        }

        //角标处理
        if(this.myOutCardsTran.childCount>0)
          this.myOutCardsTran.GetChild(myOutCardsTran.childCount-1).GetComponent<ErDouCardEndComponent>().SetDizhuShow(ErDouManager.Instance.dizhuSeatId == ErDouManager.Instance.mySeatId);

        // Stops earlier tweens that target this transform, so a quick second play does not stack
        // on the first scale and move. Scale and alpha are then reset before the new tweens start.
        this.myOutCardsTran.DOKill();
        var cg = CommonTools.GetOrAddComponent<CanvasGroup>(this.myOutCardsTran.gameObject);
        cg.alpha = 0;
        // Pop effect: the cards start at 1.08 scale and alpha 0, fade in and shrink to
        // OutCardNarrowScale in 0.035, then ease back to scale 1 in 0.1.
        this.myOutCardsTran.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
        cg.DOFade(1f, 0.035f);
        this.myOutCardsTran.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad)
          .onComplete += () =>
          {
            this.myOutCardsTran.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
          };
        
        // Bob effect: the y position is saved, the cards rise 4 units in 0.035, then go back to
        // the saved y in 0.1.
        var initPosY= this.myOutCardsTran.transform.localPosition.y;
        var destPosY = this.myOutCardsTran.transform.localPosition.y + 4;
        this.myOutCardsTran.DOLocalMoveY(destPosY, 0.035f).SetEase(Ease.Linear).onComplete += () =>
        {
          this.myOutCardsTran.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
        };


        
        if (!islast)
        {
          // Leading a new round plays the ChuPai voice. Beating a top play uses GuanPai, with the
          // same landlord flags as the pass voice.
          if (ErDouManager.Instance.isNewRound)
          {
            voicestring = TableVoiceHelper.ChuPai(ErDouManager.Instance.myGender, outcards, outCardType,
              0);
            if (voicestring != null)
            {
              SoundMgr.Instance.PlayVoice(voicestring);
            }
          }
          else
          {
            var leftbuyao = ErDouManager.Instance.leftSeatId != ErDouManager.Instance.dizhuSeatId;
            var rightbuyao = ErDouManager.Instance.mySeatId != ErDouManager.Instance.dizhuSeatId;
            voicestring = TableVoiceHelper.GuanPai(ErDouManager.Instance.myGender, leftbuyao,
              ErDouManager.Instance.topcards, rightbuyao, outcards, outCardType, 0);
            if (voicestring != null)
            {
              SoundMgr.Instance.PlayVoice(voicestring);
            }
          }
        }
      }
    }

    /// <summary>
    /// Grab mode shows the grab panel once calledGrab is set, and the call panel before that. Score
    /// mode shows gray overlays by the highest call so far. Example: called 1 shows only the 1
    /// overlay, and called 2 shows both overlays.
    /// </summary>
    public void OpreateCall(int selfOpTime) // 叫分doSth
    {
      if (ErDouManager.Instance.callModeGrab)
      {
        if (ErDouManager.Instance.calledGrab)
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
        this.call1GrayGo.SetActive(ErDouManager.Instance.called >= 1);
        this.call2GrayGo.SetActive(ErDouManager.Instance.called >= 2);
        this.ShowOp(this.callScoreOp);
        this.SetClockParent(this.callScoreOpClockTrans);
      }

      this.ShowOutOp(null);
      // The clock counts down selfOpTime from now, wherever SetClockParent placed it.
      this.tableClock.PlayCountdown(DateTime.Now, selfOpTime);
    }


    /// <summary>
    /// Panels are always hidden. A score outside 0 to 3 leaves whatever label was showing before.
    /// </summary>
    public void OutShowCall(int callScore)
    {
      this.ShowOp(null);
      switch (callScore)
      {
        case 0:
          this.ShowOutOp(bujiaoTrans);
          break;
        case 1:
          this.ShowOutOp(fen1Trans);
          break;
        case 2:
          this.ShowOutOp(fen2Trans);
          break;
        case 3:
          this.ShowOutOp(fen3Trans);
          break;
      }
    }

    /// <summary>
    /// Once calledGrab is set, 0 and 1 mean not grab and grab. Before that they mean not call and
    /// call. Other values leave the label as it was.
    /// </summary>
    public void OutShowGrab(int callScore)
    {
      this.ShowOp(null);
      if (ErDouManager.Instance.calledGrab)
      {
        switch (callScore)
        {
          case 0:
            this.ShowOutOp(buqiangTrans);
            break;
          case 1:
            this.ShowOutOp(grabdizhuTrans);
            break;
        }
      }
      else
      {
        switch (callScore)
        {
          case 0:
            this.ShowOutOp(bujiaoTrans);
            break;
          case 1:
            this.ShowOutOp(jiaodizhuTrans);
            break;
        }
      }
    }

    /// <summary>
    /// Fills the super multiply badge before opening the panel. A day entitlement shows the
    /// unlimited text. Otherwise the count is capped at 999, so 1500 shows "999局". With neither,
    /// the badge is hidden and the tips bubble shows "获取" without its icon, which matches the click
    /// handler opening the YueKaMgr view.
    /// </summary>
    public void OpreateStartJiabei(int selfOpTime)
    {
      var chance = this.jiabei4Btn.transform.Find("countBg");
      int sjbnum = ErDouManager.Instance.myJiabeiInfo.sjb_count;
      int sjbday = ErDouManager.Instance.myJiabeiInfo.sjb_day;
      chance.gameObject.SetActiveEx(sjbday > 0 || sjbnum > 0);
      if (sjbday > 0)
      {
        this.jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = "无限";
      }
      else
      {
        if (sjbnum > 0)
        {
          if (sjbnum > 999)
          {
            sjbnum = 999;
          }

          this.jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = sjbnum + "局";
        }
      }

      var tips = this.jiabei4Btn.transform.Find("tips");
      if (sjbday <= 0 && sjbnum <= 0)
      {
        tips.gameObject.SetActiveEx(true);
        this.jiabei4Btn.transform.Find("tips/bg/icon").gameObject.SetActiveEx(false);
        this.jiabei4Btn.transform.Find("tips/bg/txt_tips").GetComponent<Text>().text = "获取";
      }
      else
      {
        tips.gameObject.SetActiveEx(false);
      }

      this.ShowOp(this.multiplyOp);
      this.SetClockParent(this.multiplyOpClockTrans);
      this.ShowOutOp(null);
      this.tableClock.PlayCountdown(DateTime.Now, selfOpTime);
    }


    /// <summary>
    /// A multiplier other than 1, 2 or 4 leaves the current label, though panels are still hidden.
    /// </summary>
    public void OutShowJiabei(int multi)
    {
      this.ShowOp(null);
      switch (multi)
      {
        case 1:
          this.ShowOutOp(bujiabeiTrans);
          break;
        case 2:
          this.ShowOutOp(jiabeiTrans);
          break;
        case 4:
          this.ShowOutOp(superJiabeiTrans);
          break;
      }
    }

    public void JiabeiEnd()
    {
      this.ShowOp(null);
      this.ShowOutOp(null);
    }

    /// <summary>
    /// A new round forces a play (no Pass). Otherwise a canCatchCards of 0 allows only Pass and
    /// raises the lost-control layer event, and any other value offers pass, hint and play.
    /// </summary>
    public void OpreateNextCard(bool newRound, int selfOpTime, int canCatchCards) // 出牌
    {
      this.ShowOutOp(null);
      if (newRound)
      {
        this.ShowOp(this.activeOp);
        this.SetClockParent(this.activeOpClockTrans);
      }
      else
      {
        if (canCatchCards == 0)
        {
          this.ShowOp(this.cantAffordOp);
          this.SetClockParent(this.cantAffordOpClockTrans);
          EventCenter.Instance.SendEvent(ErDouEvent.SetLostCtrlLayerShow);
        }
        else
        {
          this.ShowOp(this.unactiveOp);
          this.SetClockParent(this.unactiveOpClockTrans);
        }
      }

      this.tableClock.PlayCountdown(DateTime.Now, selfOpTime);
    }

    /// <summary>
    /// Types not listed keep the plain sorted order given by the caller.
    /// </summary>
    private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
    {
      List<int> newSortcards = new List<int>();
      switch (outCardType)
      {
        case 4:
        case 5:
        case 9:
          newSortcards = DDZJDCardHelper.SortSandai(outsortcards);
          break;
        case 10:
          newSortcards = DDZJDCardHelper.SortFeijiWithPair(outsortcards);
          break;
        case 11:
        case 12:
          newSortcards = DDZJDCardHelper.SortSidai(outsortcards);
          break;
        default:
          newSortcards = outsortcards;
          break;
      }

      return newSortcards;
    }

    /// <summary>
    /// Activates curOp only if it is a direct child of ops, so null hides every panel. Every call,
    /// hides included, sends SetShowCtrlBtnGroup with 1 for the pass-only panel and 0 otherwise.
    /// </summary>
    private void ShowOp(Transform curOp)
    {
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

      int showType = (curOp == this.cantAffordOp) ? 1 : 0;
      EventCenter.Instance.SendEvent(ErDouEvent.SetShowCtrlBtnGroup, showType);
    }

    /// <summary>
    /// Like ShowOp but for result labels, and it sends no event. Null hides every label.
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
    /// SetParent(parent) keeps the world position, so the local y read afterwards is the clock's
    /// old height in the new parent's space. Only x and z are reset to 0, which centres the clock
    /// on the anchor horizontally.
    /// </summary>
    private void SetClockParent(Transform parent)
    {
      this.naozhongObj.SetActive(true);
      this.naozhongObj.transform.SetParent(parent);
      float defaultLocalY = this.naozhongObj.transform.localPosition.y;
      this.naozhongObj.transform.localPosition = new Vector3(0, defaultLocalY, 0);
    }

    /// <summary>
    /// Only shows or hides the cancel-robot button. The managed-play state itself is not kept here.
    /// </summary>
    public void TuoguanHandler(bool tuoguan) //托管
    {
      this.tuoguanBtn.gameObject.SetActive(tuoguan);
    }

    /// <summary>
    /// Stays -1 until Awake's UpdateState runs, so OutCardsHandler ignores calls made before then
    /// unless islast is set.
    /// </summary>
    private int curStat = -1;
    
		/// <summary>
		/// Last remaining-card count seen. It stops the same warning from playing twice in a row.
		/// </summary>
		private int localCardNumSave;
		public void ShowLastCardsVoice(int num)
		{
			// Only a count of 1 or 2 that differs from the last one plays the warning. Example: 2
			// plays, 2 again is silent, 1 plays, and 0 resets the saved value so a later 2 plays
			// again.
			if (num > 0 && num < 3)
			{
				if (num != this.localCardNumSave)
				{
					this.localCardNumSave = num;
					//报牌
					string voicestring = TableVoiceHelper.BaoPai(ErDouManager.Instance.myGender, num);
					if (voicestring != null)
					{
						SoundMgr.Instance.PlayVoice(voicestring);
					}
				}
			}
			else
			{
				this.localCardNumSave = num;
			}
		}
  }
}
