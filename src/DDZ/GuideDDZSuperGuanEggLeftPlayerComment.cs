/*
 * Drives the left-hand seat's area on the table: the cards it played, the single op bubble or
 * countdown clock above it, its remaining-card count with a warning light, its rank picture and
 * the jiefeng effect. Awake caches every child transform, so it must run before any public method
 * is called. UpdateState and UpdateByTableSeat reset the area and then pick what to show from the
 * table and seat state. OutCardsHandler sorts a played hand, builds card objects under
 * outCardList, plays effects and voice, and animates the cards. Turn and seat ids, genders and
 * round flags are read from the DDZSuperGuanEggManager singleton, not kept here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;
using DDZ.Table;
using Spine.Unity;

namespace DDZ
{
    public class GuideDDZSuperGuanEggLeftPlayerComment : MonoBehaviour
    {
        private Transform outcardsTran;  //上家出牌列表
        private Transform fxUiPosTran;   //UI特效位置

        Transform showOps;  //显示的操作

        public int cardnum = 17;
        /// <summary>
        /// Holds whichever value was set last: a seat state from UpdateByTableSeat or a table state
        /// from UpdateState. OutCardsHandler compares it with SeatState.SEAT_PLAYING.
        /// </summary>
        int curStat = -1;

        //显示操作
        Transform buchuTrans;
        Transform jiabeiTrans;
        Transform bujiabeiTrans;
        Transform superJiabeiTrans;
        Transform bujiaoTrans;
        Transform jiaodizhuTrans;
        Transform buqiangTrans;
        Transform grabdizhuTrans;
        Transform fen1Trans;
        Transform fen2Trans;
        Transform fen3Trans;
        Transform naozhongTrans;
        GameObject paishuObj;
        GameObject jingshidengObj;
        Text cardNumTxt;
        /// <summary>
        /// Created at runtime on the Clock node in Awake. OpreateAll starts its countdown.
        /// </summary>
        public TableClock tableClock;  //闹钟
        int localCardNumSave;
        /// <summary>
        /// Final scale that each played card settles back to after the pop-in tween in
        /// OutCardsHandler.
        /// </summary>
        private Vector3 _scale = new Vector3(1f, 1f, 1f);

        void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            // Looks two levels up the hierarchy, so this fails if the seat is not nested under a
            // parent that has BottomParent/FxUiPos_Left.
            fxUiPosTran = transform.parent.parent.Find("BottomParent/FxUiPos_Left");   //UI特效位置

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
            // The clock component is added here rather than found, so each Awake adds a fresh
            // TableClock and initialises it before any countdown.
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();

            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("jingshideng").gameObject;

            _orderPic = transform.Find("orderPic");			
			_jiefengNode = transform.Find("jiefengNode");

            // Starts blank: no op shown, count and warning light hidden, no played cards. The next
            // two lines repeat the hiding explicitly.
            UpdateState(TableState.STATE_NOT_START);
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
        }

        /// <summary>
        /// Removes every played card and hides the op bubble and clock.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);
            // Destroy is deferred to the end of the frame, so childCount and the indices stay
            // stable during this loop. SetActive(false) makes the cards disappear at once.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                UnityEngine.Object.Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }


        /// <summary>
        /// Rebuilds the seat display from a full table snapshot, for example on reconnect. Every
        /// known seat state first clears cards, ops, count and warning light. Only SEAT_PLAYING
        /// then restores the clock, a bubble or the top cards, depending on tableState. Seat states
        /// without a case still update curStat but leave the display untouched.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                case SeatState.SEAT_NOTSTART: //座位未开局
                case SeatState.SEAT_CRASH_PROCESSING: //座位处于托管中
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case SeatState.SEAT_PLAYING: //座位开始游戏
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    // During calling, the clock shows only when nowop is this left seat. Otherwise
                    // the seat's stored answer is shown as a bubble.
                    if (tableState == TableState.STATE_CALL)
                    {
                        
                        int id = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop;
                        if (id == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId)  //操作的玩家是左边玩家
                        {
                            //显示倒计时
                            OpreateAll((int)TimeConst.OPT_TIME_JIAOFEN_CONFIRM);
                        }
                        else //显示叫分头顶气泡
                        {
                            //降数据中的叫分转成显示的叫分
                            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.callModeGrab)
                            {
                                OutShowGrab(tseat.call2);
                            }
                            else
                            {
                                OutShowCall(tseat.call);
                            }
                        }
                    }
                    else if (tableState == TableState.STATE_DOUBLE)
                    {
                        // A zero double value shows the clock with the jiabei time. Any other
                        // value goes to OutShowJiabei, which shows nothing for values it has no
                        // case for.
                        if (tseat.@double == 0)
                        {
                            OpreateAll((int)TimeConst.OPT_TIME_JIABEI_CONFIRM);
                        }
                        else
                        {
                            OutShowJiabei(tseat.@double);
                        }
                    }
                    else if (tableState == TableState.STATE_PLAYCARD)
                    {
                        int id = MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop;

                        if (id == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId)  //操作的玩家是左边玩家
                        { 
                            //显示闹钟
                            OpreateAll((int)TimeConst.OPT_TIME_PLAY_CARD);
                        }
                        else   //显示牌
                        {
                            //桌面出牌上家是左边,显示上家出牌
                            if(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId)
                            {
                                //限定牌大小,重新排序
                                List<CardInfo> cardInfoArrs = CardCommon.GetCardListSorted(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topcard);
                                List<int> cardarr = new List<int>();
                                for (int i = 0; i < cardInfoArrs.Count; i++)
                                {
                                    cardarr.Add(cardInfoArrs[i].ServerNum);
                                }
                                cardarr = DDZSuperGuanEggCardHelper.OutCardsAgainSort(cardarr, MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId);
                                //实例化需要显示的
                                foreach (int num in cardarr)
                                {
                                    GameObject cardObj = UnityEngine.Object.Instantiate(_cardPrefab_M, outcardsTran);
                                    cardObj.transform.LocalNormalize();
                                    DDZGuanEggCardEndComponent _comp = cardObj.AddComponent<DDZGuanEggCardEndComponent>();

                                    // Values above 53 are mapped through
                                    // EggCardInfo.GetFixedServerNum before display and marked with
                                    // the PeiPai tag. Values up to 53 are shown as given.
                                    if (num > 53)
                                    {
                                        _comp.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(num));
                                        _comp.ShowOutCardPeiPaiTag();
                                    }
                                    else
                                    {
                                        _comp.SetCardInfoByServerNum(num);
                                    }
                                }
                            }
                            //否则,压心家是右边,我的出牌下家是右边,反向跟牌
                            else if(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId && MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId && MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId)
                            {
                                ShowOutOp(buchuTrans);
                            }
                        }   
                    }
                    break;
            }
        }

        /// <summary>
        /// Resets the display for a table-wide state change. NOT_START and PLAYCARD clear the
        /// played cards. GAMEOVER keeps them visible and only hides the op, count and warning
        /// light. Any other state changes curStat and nothing else.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case TableState.STATE_NOT_START:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                    break;
                case TableState.STATE_GAMEOVER:
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
                case TableState.STATE_PLAYCARD:
                    ClearOutCards();
                    ShowOutOp(null);
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    break;
            }
        }

        //检测到三方皆未出牌的玩家，整牌变灰
        public void GrayOutAllCard()
        {
            for (int j = 0; j < outcardsTran.childCount; j++)
            {
                
                outcardsTran.GetChild(j).GetComponent<DDZGuanEggCardEndComponent>().SetGrayShow(true);
            }
        }


        #region 游戏操作-出牌

        /// <summary>
        /// Shows one play by the left seat. With islast false it is a live play: it needs curStat
        /// to be SEAT_PLAYING and gets effects, voice and a pop-in tween. With islast true it
        /// replays the final hand: the state check is skipped and cards use the staggered slide in
        /// OneCardShowLastAni. Cards are appended to outCardList without clearing it first, so
        /// callers clear it beforehand.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false)
        {
            string voicetemp = "";
            bool isTeShuVoice = false;

            if (curStat != SeatState.SEAT_PLAYING && !islast)//当前回合状态不是出牌，不显示
                return;

            // An empty or null hand counts as a pass. With islast true, an empty hand only hides
            // the op and returns with nothing drawn.
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);
                if (!islast)
                {
                    ShowOutOp(buchuTrans);   //头顶显示“不出”

                    // Both flags are true when the given seat is not the dizhu according to
                    // IsDizhu. YaoBuQi uses them with the current top cards to pick the pass
                    // voice, and may return null for no voice.
                    bool tempMarsterIsMan1 = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId);
                    bool tempMarsterIsMan2 = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId);

                    voicetemp = TableVoiceHelper.YaoBuQi(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender, tempMarsterIsMan1, MonoSingleton<DDZSuperGuanEggManager>.Instance.topcards, tempMarsterIsMan2);
                    if (voicetemp != null)
                        SoundMgr.Instance.PlayVoice(voicetemp);
                    return;
                }
            }
            else
            {
                //根据出牌的不同种类，播放不同特效
                if (!islast)
                {
                    switch (outCardType)
                    {
                        case CardType.FiveCards_Single:
                            GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f);
                            SoundMgr.Instance.PlayVoice( "shunzi");
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetShunZiVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender));
                            isTeShuVoice = true;
                            break;
                        case CardType.SixCards_Pair:
                            GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3f);
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetMubanVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender));
                            isTeShuVoice = true;
                            break;
                        case CardType.Bomb_Six:
                            GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayGangBan(1002, transform.Find("BottomParent/FxPai"));  //播放钢板
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetGangbanVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender));
                            isTeShuVoice = true;
                            break;
                        case CardType.Bomb_Normal:   //炸
                            // Trace: outBombType 2 passes 5 to PlayFx_PlayNXingZha. Values 4
                            // through 10 pass 6 through 12 in the next branch. Any other value
                            // plays the 2D bomb with the played cards and leaves isTeShuVoice
                            // false, so the generic voice still plays.
                            if (outBombType == 2)  //789炸
                            {
                                GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha(1002, transform.Find("BottomParent/FxPai"), outBombType + 3);
                                SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender));
                                isTeShuVoice = true;
                            }
                            else if (outBombType >= 4 && outBombType <= 10)  //2468炸
                            {
                                GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha(1002, transform.Find("BottomParent/FxPai"), outBombType + 2);
                                SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender));
                                isTeShuVoice = true;
                            }
                           else
                                GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayBomb2D(1002, GameCommon.IsWideScreen()?transform.parent.parent.Find("BottomParent/FxPai"): transform.parent.parent.parent.Find("BottomParent/FxPai"), outcards, outBombType);
                            break;
                        case CardType.Bomb_DF://天王炸
                            GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayTianWangZha(1002, transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetTianWangZhaVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender));
                            isTeShuVoice = true;
                            break;
                        case CardType.FiveCards_ShunJin://同花顺
                            GuideDDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayTongHuaShun(1002, transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetTongHuaShunVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender));
                            isTeShuVoice = true;
                            break;
                    }

                    
                }
                //牌型排序
              
                List<int> realOutCardArr = new List<int>(); ;
                // Live plays are sorted by card value, then reordered for the hand type by
                // OutCardsHandler's outCardType. The final-hand path instead wraps each number in
                // EggCardInfo with fengRenPeiNum and uses the egg-specific sort.
                if (!islast)
                {
                    List<CardInfo> cardInfoarr = CardCommon.GetCardListSorted(outcards);
                    for (int i = 0; i < cardInfoarr.Count; i++)
                    {
                        realOutCardArr.Add(cardInfoarr[i].ServerNum);
                    }

                    realOutCardArr = DDZSuperGuanEggCardHelper.OutCardsAgainSort(realOutCardArr, outCardType);
                }
                else
                {
                    List<EggCardInfo> cardInfoarr = new List<EggCardInfo>();
                    foreach (int num in outcards)
                    {
                        cardInfoarr.Add(new EggCardInfo(num, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum));
                    }
                    cardInfoarr = CardCommon.GetEggCardListSorted(cardInfoarr);
                    foreach (EggCardInfo _card in cardInfoarr)
                    {
                        realOutCardArr.Add(_card.ServerNum);
                    }
                }

                int index = 0;
                foreach (int num in realOutCardArr)
                {
                    GameObject cardObj = UnityEngine.Object.Instantiate(_cardPrefab_M, outcardsTran);
                    cardObj.transform.LocalNormalize();
                    DDZGuanEggCardEndComponent _comp = cardObj.AddComponent<DDZGuanEggCardEndComponent>();

                    // Numbers above 53 are mapped and get the PeiPai tag. Other numbers get the Ji
                    // tag when GetIsPureJiPaiByServerNum reports it for the current fengRenPeiNum.
                    if (num > 53)
                    {
                        _comp.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(num));
                        _comp.ShowOutCardPeiPaiTag();
                    }
                    else
                    {
                        _comp.SetCardInfoByServerNum(num);
                        if (EggCardInfo.GetIsPureJiPaiByServerNum(num, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum))
                        {
                            _comp.ShowOutCardJiTag();
                        }
                    }

                    if (!islast)
                    {
                        // Pop-in: the card starts fully transparent at scale 1.08. It fades in and
                        // shrinks to TableManager's OutCardNarrowScale over 0.035 s, then eases to
                        // scale 1 over 0.1 s. Its Panel rises 4 units and drops back over the same
                        // two phases.
                        cardObj.transform.DOKill();
                        CanvasGroup _canvasgroup = CommonTools.GetOrAddComponent<CanvasGroup>(cardObj.gameObject);
                        _canvasgroup.alpha = 0;
                        cardObj.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        _canvasgroup.DOFade(1, 0.035f);//透明度渐变到1
                        cardObj.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.Linear).onComplete = () =>
                        {
                            cardObj.transform.DOScale(_scale, 0.1f).SetEase(Ease.Linear);
                        };
                        Transform panel = cardObj.transform.Find("Panel");
                        float initPosY = panel.localPosition.y;
                        float toY = panel.localPosition.y + 4f;
                        panel.DOKill();
                        panel.DOLocalMoveY(toY, 0.035f).SetEase(Ease.OutSine).onComplete = () =>
                        {
                            panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.OutSine);
                        };
                    }
                    else
                    {
                        // index counts cards in sorted order and sets each card's column, row and
                        // start delay in the staggered layout.
                        OneCardShowLastAni(index, cardObj.transform.Find("Panel"), realOutCardArr.Count);
                    }
                    index++;
                }
                if (outcardsTran.childCount > 0)
                {
                    DDZGuanEggCardEndComponent _comp = outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<DDZGuanEggCardEndComponent>();
                }

                if (!islast)
                {
                    // A special hand already played its own voice, so the generic voice is
                    // skipped.
                    if (isTeShuVoice)
                        return;
                    // isNewRound chooses the voice. ChuPai is used for leading a new round.
                    // GuanPai is used for beating the current top cards and gets the same two
                    // dizhu flags as the pass voice.
                    if (MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound)    //如果要出新的一手牌语音
                    {
                        voicetemp = TableVoiceHelper.ChuPai(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender, outcards, outCardType, outBombType);
                        if (voicetemp != null)
                            SoundMgr.Instance.PlayVoice(voicetemp);
                    }
                    else  //不出玩家
                    {

                        bool tempMarsterIsMan1 = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId);
                        bool tempMarsterIsMan2 = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId);

                        voicetemp = TableVoiceHelper.GuanPai(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender, tempMarsterIsMan1, MonoSingleton<DDZSuperGuanEggManager>.Instance.topcards, tempMarsterIsMan2, outcards, outCardType, outBombType);
                        if (voicetemp != null)
                            SoundMgr.Instance.PlayVoice(voicetemp);
                    }
                }
            }
        }

        /// <summary>
        /// Slides one final-hand card into place. The Panel starts shifted 43.8 left per column and
        /// 46.5 up per row, nine cards per row. It then tweens to 10 right of its base x and
        /// settles back in 0.016 s. Trace for index 10: column 1, row 1, start offset (-43.8,
        /// +46.5), slide time 0.16 + 0.016 - 0.016 = 0.16 s. Index 0 slides in 0.144 s and index 8
        /// in 0.272 s.
        /// </summary>
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;
            int SHOW_ONE_LINE_NUM = 9;
            float dis = 43.8f;
            float dis_y = 46.5f;
            float _closeTime = 0.016f;

            float time_per = 0.16f + (index % SHOW_ONE_LINE_NUM) * _closeTime - _closeTime;

            _panel.localPosition = new Vector3(_panelPosX + (index % SHOW_ONE_LINE_NUM) * - dis, _panelPosY + (index / SHOW_ONE_LINE_NUM) * dis_y, _panel.localPosition.z);
            // Cards past the first row start hidden. After row × 0.33 s (0.33 s for index 10), a
            // 0.01 s move returns the Panel to its base y and shows it, while the delayed x slide
            // runs.
            if (index >= SHOW_ONE_LINE_NUM) //需要隐藏
            {
                _panel.gameObject.SetActive(false);

                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX + 10, time_per, false).SetEase(Ease.Linear).SetDelay(((index/ SHOW_ONE_LINE_NUM) * 0.33f)).onComplete = () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime, false).SetEase(Ease.Linear);
                };

                _panel.DOLocalMoveY(_panelPosY, 0.01f, false).SetEase(Ease.Linear).SetDelay(((index / SHOW_ONE_LINE_NUM) * 0.33f)).onComplete = () =>
                {
                    _panel.gameObject.SetActive(true);
                };
            }
            else
            {
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX + 10, time_per, false).SetEase(Ease.Linear).onComplete = () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime, false).SetEase(Ease.Linear);
                };
            }
        }

        #endregion

        #region 游戏操作-叫分
        /// <summary>
        /// 操作面板
        /// </summary>
        /// <param name="selfOpTime"></param>
        public void OpreateAll(int selfOpTime)
        {
            ClearOutCards();
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Score values without a case leave whatever op was showing, because nothing is cleared
        /// first.
        /// </summary>
        public void OutShowCall(int callScore)
        {
            switch (callScore)
            {
                case (int)CallScore.CALLSCORE_ZERO: //不叫
                    ShowOutOp(bujiaoTrans);
                    break;
                case (int)CallScore.CALLSCORE_ONE: //叫
                    ShowOutOp(fen1Trans);
                    break;
                case (int)CallScore.CALLSCORE_TWO:
                    ShowOutOp(fen2Trans);
                    break;
                case (int)CallScore.CALLSCORE_THREE:
                    ShowOutOp(fen3Trans);
                    break;
            }
        }

        /// <summary>
        /// Clears first, so score values other than zero and one leave every op hidden. The
        /// manager's calledGrab flag selects the grab-phase pair (buqiang and grabdizhu) over the
        /// call-phase pair (bujiao and jiaodizhu).
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            ShowOutOp(null);//清空显示
            if (!MonoSingleton<DDZSuperGuanEggManager>.Instance.calledGrab)
            {
                switch (callScore)
                {
                    case (int)CallScore.CALLSCORE_ZERO:
                        ShowOutOp(bujiaoTrans);
                        break;
                    case (int)CallScore.CALLSCORE_ONE:
                        ShowOutOp(jiaodizhuTrans);
                        break;
                }
            }
            else
            {
                switch (callScore)
                {
                    case (int)CallScore.CALLSCORE_ZERO:
                        ShowOutOp(buqiangTrans);
                        break;
                    case (int)CallScore.CALLSCORE_ONE:
                        ShowOutOp(grabdizhuTrans);
                        break;
                }
            }
        }

        #endregion

        #region 游戏操作-加倍
        /// <summary>
        /// Values other than the three cases leave the op currently showing unchanged.
        /// </summary>
        public void OutShowJiabei(int multi)
        {
            switch (multi)
            {
                case (int)TableDoubleType.DOUBLE_NONE: //不加倍
                    ShowOutOp(bujiabeiTrans);
                    break;
                case (int)TableDoubleType.DOUBLE_NORMAL: //加倍
                    ShowOutOp(jiabeiTrans);
                    break;
                case (int)TableDoubleType.DOUBLE_SUPER_2: //超级加倍2
                    ShowOutOp(superJiabeiTrans);
                    break;
            }
        }
        public void JiabeiEnd()
        {
            ShowOutOp(null);
        }
        #endregion

        /// <summary>
        /// Turns on only the ShowOps child equal to curOp and turns off all others, clock included.
        /// Passing null, or a transform that is not a direct child, hides every op.
        /// </summary>
        private void ShowOutOp(Transform curOp)
        {
            for (int i = 0; i < showOps.childCount; i++)
            {
                if (curOp == showOps.GetChild(i))
                    showOps.GetChild(i).gameObject.SetActive(true);
                else
                    showOps.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Always shows the count. The warning light turns on for 1 to 10 cards: 10 lights it,
        /// while 0 and 11 turn it off.
        /// </summary>
        public void UpdateCardsNum(int num)
        {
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

        #region 头游

        private Transform _orderPic;  //显示名次
        /// <summary>
        /// Set once a rank picture has been requested, by the head-game animation or by
        /// DisplayYouPic. It stops GameWinCheckRankInfo from showing a rank again. ResetOrderPic
        /// clears it.
        /// </summary>
        bool _hadSetOrderPic = false;

        /// <summary>
        /// The flag is set before the coroutine runs, so the settlement fallback is blocked even if
        /// the animation is still waiting or gets a null prefab.
        /// </summary>
        public void ShowTouYouAni(GameObject go, Transform goParent)
        {
            _hadSetOrderPic = true;
            StartCoroutine(BeginShowTouYouAni(go, goParent));
        }

        System.Collections.IEnumerator BeginShowTouYouAni(GameObject go, Transform goParent)
        {
            if (go == null || goParent == null)
                yield break;

            // Sequence: wait 1.3 s, spawn the prefab and play its first Spine animation once, play
            // the rank-1 voice, wait 2 s, then shrink and fly to the rank picture over 0.3 s. On
            // arrival the clone is destroyed and rank 1 is shown.
            yield return new WaitForSeconds(1.3f);

            GameObject obj = GameObject.Instantiate(go, goParent);
            obj.SetActiveEx(true);

            //播放动画
            SkeletonGraphic ske = obj.GetComponent<SkeletonGraphic>();
            if (ske != null)
            {
                ske.AnimationState.SetAnimation(0, ske.SkeletonData.Animations.Items[0], false);
            }
            //播放语音
            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetYouVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.myGender, 1));

            yield return new WaitForSeconds(2);
            //动画移动到头像处，显示名次图片
            obj.transform.DOScale(new Vector3(0.375f, 0.312f, 1f), 0.3f);
            obj.transform.DOMove(_orderPic.position, 0.3f).onComplete = () =>
            {
                UnityEngine.Object.Destroy(obj);
                if (_orderPic != null)
                {
                    DisplayYouPic(1);
                }
            };
        }


        /// <summary>
        /// 设置头像的名次图片。
        /// </summary>
        /// <param name="order">名次：1为头游、2为二游、3为三游、4为末游。</param>
        public void DisplayYouPic(int order)
        {
            // Ranks outside 1 to 4 return early without setting _hadSetOrderPic. Rank 4 keeps the
            // default file name.
            if (order < 1 || order > 4)
            {
                //超出范围，不显示
                return;
            }
            string _fileName = "guan_egg_head_mo_you.png";
            if (order == 1)
            {
                _fileName = "guan_egg_head_tou_you.png";
            }
            else if (order == 2)
            {
                _fileName = "guan_egg_head_er_you.png";
            }
            else if (order == 3)
            {
                _fileName = "guan_egg_head_san_you.png";
            }
            string _path = "UI/Atlas/guanegg/" + _fileName;

            // The sprite loads asynchronously, so the picture appears later than the flag below is
            // set. The callback checks for a missing _orderPic or failed load before touching the
            // Image.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(_path, typeof(Sprite), delegate(UnityEngine.Object obj)
            {
                if (_orderPic == null || obj == null)
                {
                    return;
                }
                
                var _orderPicImg = _orderPic.GetComponent<Image>();
                if (_orderPicImg.sprite != obj as Sprite)
                {
                    _orderPicImg.sprite = obj as Sprite;
                }


                _orderPic.gameObject.SetActiveEx(true);
            });
            _hadSetOrderPic = true;
        }

        /// <summary>
        /// 游戏结算的时候，查询自己的排名情况，如果之前没显示过，现在需要显示。
        /// </summary>
        public void GameWinCheckRankInfo(TableCallGameWin gameWin, int seatId)
        {
            if (!_hadSetOrderPic)
            {
                int _userRank = (DDZGuanEggJiesuanMgr.Instance).GetUserRankBySeatId(gameWin, seatId);
                DisplayYouPic(_userRank);
            }
        }
        #endregion

        #region 解封
        private Transform _jiefengNode;
        /// <summary>
        /// 桌面解封玩家。
        /// </summary>
        public void ShowJiefengAni(GameObject prefab)
        {
            // The spawned effect is parented under jiefengNode and is not destroyed here.
            GameObject.Instantiate(prefab, _jiefengNode);
            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetJieFengVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender));
        }
        #endregion

        /// <summary>
        /// Hides the rank picture and clears the flag so the next game's settlement check can show
        /// a rank again.
        /// </summary>
        public void ResetOrderPic()
        {
            _orderPic.gameObject.SetActiveEx(false);
            _hadSetOrderPic = false;
        }

        public void SetDisplayParent(Transform parent)
        {
            if (transform.parent == parent)
            {
                return;
            }
            // Assigning transform.parent keeps the world position, so the local position changes
            // under the new parent. The early return above skips reparenting to the same parent.
            transform.parent = parent;
        }
    }
}
