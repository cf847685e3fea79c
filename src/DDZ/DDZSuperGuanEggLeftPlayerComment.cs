/*
 * Drives what one opponent seat shows on the card table: its played cards, its call, grab and
 * double markers, its turn clock, its remaining-card count and its finishing-order badge. The seat
 * state is written to curStat by UpdateState or UpdateByTableSeat, and OutCardsHandler ignores a
 * normal play unless that state is ST_PLAYING. Plays are rebuilt as fresh card objects under
 * outCardList, ordered by type-aware sorting, and given effects and voices that depend on the card
 * type. All markers under ShowOps go through ShowOutOp, so showing one hides the rest, including
 * the clock. Most turn, seat and gender data is read from the DDZSuperGuanEggManager singleton.
 */
using DG.Tweening;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /** 牌桌左边玩家（下家）表现组件 */
    public class DDZSuperGuanEggLeftPlayerComment : MonoBehaviour
    {
        #region GameObject
        /// <summary>
        /// Parent of the card objects built for this seat's current play; ClearOutCards destroys
        /// them all and GrayOutAllCard greys them.
        /// </summary>
        private Transform outcardsTran; //出牌的地方
        /// <summary>
        /// Resolved through the grandparent's BottomParent, not this seat's own subtree; used as
        /// the parent for the ShunZi and Liandui effect prefabs.
        /// </summary>
        private Transform fxUiPosTran;
        #endregion


        #region 操作显示相关
        /// <summary>
        /// Every child of this node is a mutually exclusive marker, including the Clock node; the
        /// fields below cache the children that ShowOutOp is asked to show.
        /// </summary>
        private Transform showOps;
        //出牌显示过过
        private Transform buchuTrans;
        //是否加倍显示
        private Transform jiabeiTrans;
        private Transform bujiabeiTrans;
        private Transform superJiabeiTrans;
        //是否叫地主
        private Transform bujiaoTrans;
        private Transform jiaodizhuTrans;
        private Transform buqiangTrans;
        private Transform grabdizhuTrans;
        //显示叫地主分数
        private Transform fen1Trans;
        private Transform fen2Trans;
        private Transform fen3Trans;
        //显示闹钟
        private Transform naozhongTrans;
        #endregion

        //剩余牌数量
        private GameObject paishuObj;
        private GameObject jingshidengObj;
        private Text cardNumTxt;
        /// <summary>
        /// Public, but Awake overwrites it with a component added to the Clock node, so any value
        /// assigned in the inspector is replaced.
        /// </summary>
        public DDZ.UI.TableClock tableClock;

        public int cardnum = 17;
        /// <summary>
        /// Final scale the pop-in tween in OutCardsHandler settles to after the brief shrink to
        /// OutCardNarrowScale.
        /// </summary>
        private Vector3 _scale = new Vector3(1, 1, 1);
        //系统初始化
        void Awake()
        {
            // Every lookup must come before the UpdateState call below, because UpdateState runs
            // ShowOutOp and ClearOutCards, which use showOps and outcardsTran.
            outcardsTran = transform.Find("outCardList");
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_Left");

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
            // The clock is created and initialised here, so OpreateAll can call PlayCountdown on
            // it at any later point.
            tableClock = naozhongTrans.gameObject.AddComponent<DDZ.UI.TableClock>();
            tableClock.Init();

            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("jingshideng").gameObject;

            _orderPic = transform.Find("orderPic");
            _jiefengNode = transform.Find("jiefengNode");

            // Sets curStat to ST_IDLE, so OutCardsHandler drops non-final plays until a later
            // state update switches the seat to ST_PLAYING.
            UpdateState(DDZSuperGuanEggManager.ST_IDLE);
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);

            // Applies the current card-back once at startup; later changes arrive through the
            // UpdateMyDecoration event registered next.
            UpdateCardBack();
            OnAddListener();
        }

        private void OnDestroy()
        {
            // Mirrors the registration in Awake, so the event center stops calling
            // UpdateMyDecoration on a destroyed component.
            OnRemoveListener();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(LocalEvent.UpdateMyDecoration, UpdateMyDecoration);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(LocalEvent.UpdateMyDecoration, UpdateMyDecoration);
        }

        void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        public void UpdateCardBack()
        {
            // The card-count panel is looked up again on every call instead of being cached; the
            // null check skips the background change if it has no Image.
            Image panel = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (panel != null)
            {
                TableManager.Instance.ChangeCardBg(panel);
            }
        }

        #region 基本显示接口
        //清除出牌
        public void ClearOutCards()
        {
            ShowOutOp(null);
            // Unity's Destroy is deferred to the end of the frame, so childCount stays fixed
            // during this loop and every child is visited; SetActive(false) hides each card at
            // once until it is actually removed.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        //根据动作座位信息更新
        public void UpdateByTableSeat(Table.TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            // Rebuilds the seat's whole display from a server snapshot: it records the state,
            // clears cards and markers, and then draws only what the current table phase needs.
            // States not listed here only update curStat.
            curStat = tseat.state;

            switch (tseat.state)
            {
                case DDZSuperGuanEggManager.ST_IDLE:
                case DDZSuperGuanEggManager.ST_READY: //离开座位
                    {
                        ClearOutCards();
                        ShowOutOp(null); //显示操作
                        paishuObj.SetActive(false);
                        jingshidengObj.SetActive(false);
                    }
                    break;
                case DDZSuperGuanEggManager.ST_PLAYING://出牌
                    {
                        ClearOutCards();
                        ShowOutOp(null); //显示操作
                        paishuObj.SetActive(false);
                        jingshidengObj.SetActive(false);

                        // During calling, the clock runs for 10 seconds if this seat is the one to
                        // act; otherwise the seat shows its grab answer (call2) in grab mode or
                        // its score call (call) in score mode.
                        if (tableState == DDZSuperGuanEggManager.TABLE_STATE_USER_DIZHU) //等待叫分
                        {
                            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId)
                                OpreateAll(10);
                            else if (MonoSingleton<DDZSuperGuanEggManager>.Instance.callModeGrab)
                                OutShowGrab(tseat.call2);
                            else
                                OutShowCall(tseat.call);
                        }
                        else if (tableState == DDZSuperGuanEggManager.TABLE_STATE_USER_JIABEI)//等待加倍
                        {
                            // A double value of 0 means the seat has not answered yet, so a
                            // 3-second clock is shown; any other value goes to OutShowJiabei.
                            if (tseat.@double == 0)
                                OpreateAll(3); //显示加倍操作
                            else
                                OutShowJiabei(tseat.@double); //显示玩家已经操作加倍
                        }
                        else if (tableState == DDZSuperGuanEggManager.TABLE_STATE_PLAYING)
                        {
                            // In play, a turn on this seat shows the clock; if this seat holds the
                            // current top play, its cards are rebuilt from stat.topcard instead.
                            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId)                            
                                OpreateAll(10);
                            else if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId)
                            {
                                List<CardInfo> lastoutcardList = CardCommon.GetCardListSorted(MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topcard);
                                //首先获取到下家最后出牌的牌值和牌型，排序显示牌
                                List<int> tmplist = new List<int>();
                                for (int i = 0; i < lastoutcardList.Count; i++)
                                {
                                    tmplist.Add(lastoutcardList[i].ServerNum);
                                }
                                // Reorders by the manager's topCardTypeId with the same helper
                                // OutCardsHandler uses, so a restored play is laid out like a live
                                // one.
                                tmplist = DDZSuperGuanEggCardHelper.OutCardsAgainSort(tmplist, MonoSingleton<DDZSuperGuanEggManager>.Instance.topCardTypeId);
                                foreach (var servernum in tmplist)
                                {
                                    GameObject tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                                    tmpcopy.transform.LocalNormalize();
                                    //将每个牌对象上都加上出牌特别效果对象的脚本组件
                                    var outCardCompont = tmpcopy.AddComponent<DDZ.UI.DDZGuanEggCardEndComponent>();
                                    // Server numbers above 53 are mapped with GetFixedServerNum
                                    // before display and are marked with the PeiPai tag; this
                                    // matches the branch in OutCardsHandler.
                                    if (servernum > 53)
                                    {
                                        outCardCompont.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(servernum));
                                        outCardCompont.ShowOutCardPeiPaiTag();
                                    }
                                    else
                                    {
                                        outCardCompont.SetCardInfoByServerNum(servernum);
                                    }
                                }
                            }
                            else if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZSuperGuanEggManager>.Instance.rightSeatId)
                            {
                                if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.mySeatId)
                                {//如果是我自己
                                    if (MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId)
                                    {//如果对家也是我自己
                                        ShowOutOp(buchuTrans);
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
        }

        //刷新状态
        public void UpdateState(int state)
        {
            // ST_FINAL hides the markers, count and warning light but keeps the played cards on
            // the table; ST_PLAYING only records the state so OutCardsHandler accepts plays.
            curStat = state;

            switch (state)
            {
                case DDZSuperGuanEggManager.ST_IDLE:
                    {
                        ShowOutOp(null); //显示操作
                        paishuObj.SetActive(false);
                        jingshidengObj.SetActive(false);
                        ClearOutCards();
                    }
                    break;
                case DDZSuperGuanEggManager.ST_READY: //离开座位
                    {
                        ClearOutCards();
                        ShowOutOp(null); //显示操作
                        paishuObj.SetActive(false);
                        jingshidengObj.SetActive(false);
                    }
                    break;
                case DDZSuperGuanEggManager.ST_FINAL:
                    {
                        ShowOutOp(null); //显示操作
                        paishuObj.SetActive(false);
                        jingshidengObj.SetActive(false);
                    }
                    break;
                case DDZSuperGuanEggManager.ST_PLAYING: //出牌
                    break;
            }
        }
        //"出牌"把出的牌变灰
        public void GrayOutAllCard()
        {
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                // Assumes every child has a DDZGuanEggCardEndComponent; both code paths that
                // create cards here add one to each card.
                outcardsTran.GetChild(i).GetComponent<DDZ.UI.DDZGuanEggCardEndComponent>().SetGrayShow(true);
            }
        }


        /// <summary>
        /// Shows one play by this seat. An empty or null list is a pass; otherwise the method plays
        /// the type effect, builds sorted card objects with either a pop-in or the end-of-hand
        /// animation, and then plays a generic voice. islast marks the end-of-hand reveal, which
        /// skips effects and voices and uses the egg sort.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false)
        {
            string voiceName = "";
            bool needWaitVoice = false;

            // A final reveal is accepted in any state; a normal play is accepted only while
            // curStat is ST_PLAYING.
            if (curStat != DDZSuperGuanEggManager.ST_PLAYING && !islast)
                return;
            //显示出
            if (outcards == null || outcards.Count == 0)
            {
                // Hides every marker first; in the final-reveal case nothing more is shown for a
                // pass.
                ShowOutOp(null); //显示操作
                if (!islast)
                {
                    ShowOutOp(buchuTrans);

                    // Both flags are the negation of IsDizhu for their seat, so each is true when
                    // that seat is not the landlord.
                    bool isOppositeDizhu = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId);
                    bool isSelfDizhu = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId);
                    voiceName = TableVoiceHelper.YaoBuQi(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender,
                        isOppositeDizhu, MonoSingleton<DDZSuperGuanEggManager>.Instance.topcards, isSelfDizhu);
                    if (voiceName != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceName, null);
                    }
                }
            }
            else
            {
                //根据不同牌型 后续添加不同特效效果
                if (!islast)
                {
                    // Only the types listed here get a dedicated effect; types whose branch sets
                    // needWaitVoice play their own voice, and the generic voice at the end is then
                    // skipped.
                    switch (outCardType)
                    {
                        case 6:
                            //顺子特效
                            DDZSuperGuanEggTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3);
                            SoundMgr.Instance.PlayVoice("shunzi", null);
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetShunZiVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender), null);
                            needWaitVoice = true;
                            break;
                        case 7:
                            //连对特效
                            DDZSuperGuanEggTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3);
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetMubanVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender), null);
                            needWaitVoice = true;
                            break;
                        case 8:
                            //飞机的时候播放木板相声音，不播放飞机的战报音效 
                            DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayGangBan(1002, transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetGangbanVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender), null);
                            needWaitVoice = true;
                            break;
                        // For bomb type 2 the effect receives 2+3 = 5; for types 4 to 10 it
                        // receives type+2, for example 4 gives 6 and 10 gives 12. Every other bomb
                        // type plays the 2D bomb effect with no voice here, so the generic voice
                        // still plays; its parent path depends on IsWideScreen.
                        case 13:
                            if (outBombType == 2)
                            {
                                DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha(1002, transform.Find("BottomParent/FxPai"), outBombType + 3);
                                SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender), null);
                                needWaitVoice = true;
                            }
                            else if (outBombType == 4 || outBombType == 5 || outBombType == 6 || outBombType == 7 || outBombType == 8 || outBombType == 9 || outBombType == 10)
                            {
                                DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha(1002, transform.Find("BottomParent/FxPai"), outBombType + 2);
                                SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender), null);
                                needWaitVoice = true;
                            }
                            else
                            {
                                //炸弹特效
                                DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayBomb2D(1002, GameCommon.IsWideScreen() ? transform.parent.parent.transform.Find("BottomParent/FxPai") : transform.parent.parent.parent.transform.Find("BottomParent/FxPai"), outcards, outBombType);
                            }
                            break;
                        case 14:
                            //天王炸 特效
                            DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayTianWangZha(1002, transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetTianWangZhaVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender), null);
                            needWaitVoice = true;
                            break;
                        case 15:
                            DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayTongHuaShun(1002, transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetTongHuaShunVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender), null);
                            needWaitVoice = true;
                            break;
                        default:
                            break;
                    }
                }

                /************** 出牌效果 ***************/
                //播放牌型的语音对话
                List<int> outcardList = new List<int>();//收纳正序排列的servernum

                // Normal plays are sorted by value and then reordered for their card type.
                if (!islast)
                {
                    //在这里发出的牌需要按牌值大小重新排序
                    //正常牌根据牌型排序
                    List<CardInfo> _list = CardCommon.GetCardListSorted(outcards, false);
                    for (int i = 0; i < _list.Count; i++)
                    {
                        outcardList.Add(_list[i].ServerNum);
                    }
                    //循环遍历牌
                    outcardList = DDZSuperGuanEggCardHelper.OutCardsAgainSort(outcardList, outCardType);
                }
                else
                {
                    // Final reveals wrap each card as an EggCardInfo using the manager's current
                    // fengRenPeiNum and use the egg sort, so the layout follows the latest
                    // setting.
                    List<EggCardInfo> _list = new List<EggCardInfo>();
                    for (int i = 0; i < outcards.Count; i++)
                    {
                        //需要按最新的封任来对自己牌组进行判断
                        _list.Add(new EggCardInfo(outcards[i], MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum));
                    }
                    //蛋蛋杀牌牌组另行排序
                    _list = CardCommon.GetEggCardListSorted(_list);
                    for (int i = 0; i < _list.Count; i++)
                    {
                        outcardList.Add(_list[i].ServerNum);
                    }
                }

                int tmpindex = 0;
                foreach (var servernum in outcardList)
                {
                    GameObject tmpcopy = Instantiate(_cardPrefab_M, outcardsTran);
                    tmpcopy.transform.LocalNormalize();
                    //将每个牌对象上都加上出牌特别效果对象的脚本组件
                    var outCardCompont = tmpcopy.AddComponent<DDZ.UI.DDZGuanEggCardEndComponent>();
                    // Numbers above 53 get the PeiPai tag; other cards get the Ji tag when
                    // EggCardInfo reports a pure Ji card for the current fengRenPeiNum.
                    if (servernum > 53)
                    {
                        outCardCompont.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(servernum));
                        //这个人打出来的牌需要做出具体的效果
                        outCardCompont.ShowOutCardPeiPaiTag();
                    }
                    else
                    {
                        outCardCompont.SetCardInfoByServerNum(servernum);
                        //非封任类型牌值上的特殊标志
                        if (EggCardInfo.GetIsPureJiPaiByServerNum(servernum, MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum))
                        {
                            outCardCompont.ShowOutCardJiTag();
                        }
                    }

                    // Pop-in: each card starts invisible at scale 1.08, fades in and shrinks to
                    // OutCardNarrowScale over 0.035 s, then eases to _scale over 0.1 s. DOKill
                    // first stops any tweens already on the transform.
                    if (!islast)
                    {
                        //非teming 非终结 需要继续播放出牌特效
                        tmpcopy.transform.DOKill();
                        var canvasGroup = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy.gameObject);
                        canvasGroup.alpha = 0;
                        tmpcopy.gameObject.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        canvasGroup.DOFade(1, 0.035f);
                        tmpcopy.gameObject.transform.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete += () =>
                        {
                            tmpcopy.gameObject.transform.DOScale(_scale, 0.1f).SetEase(Ease.OutQuad);
                        };

                        // The inner Panel rises 4 units over 0.035 s and falls back to its
                        // starting y over 0.1 s, giving each card a small bounce.
                        Transform panel = tmpcopy.gameObject.transform.Find("Panel");
                        float initPosY = panel.localPosition.y;
                        float newPosY = panel.localPosition.y + 4;
                        panel.DOKill();
                        panel.DOLocalMoveY(newPosY, 0.035f).SetEase(Ease.Linear).onComplete += () =>
                        {
                            panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                        };
                    }
                    else
                    {
                        //本来就是终结的玩家 其特效效果更复杂
                        OneCardShowLastAni(tmpindex, tmpcopy.gameObject.transform.Find("Panel"), outcardList.Count);
                    }

                    tmpindex++;
                }

                // 播放牌型语音
                if (!islast)
                {
                    //如果已经播放了动态声音 就早早return 
                    if (needWaitVoice)
                        return;

                    // Reached only for a normal play with no type-specific voice. The first play
                    // of a new round uses ChuPai; a play over someone's cards uses GuanPai with
                    // the current topcards. A null voice name plays nothing.
                    bool isclearround = MonoSingleton<DDZSuperGuanEggManager>.Instance.isNewRound;
                    bool isOppositeDizhu = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.oppositeSeatId);
                    bool isSelfDizhu = !MonoSingleton<DDZSuperGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftSeatId);
                    if (isclearround)
                    {
                        voiceName = TableVoiceHelper.ChuPai(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender, outcards,
                            outCardType, outBombType);
                        if (voiceName != null)
                        {
                            SoundMgr.Instance.PlayVoice(voiceName, null);
                        }
                    }
                    else
                    {
                        voiceName = TableVoiceHelper.GuanPai(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender, isOppositeDizhu,
                            MonoSingleton<DDZSuperGuanEggManager>.Instance.topcards, isSelfDizhu, outcards, outCardType, outBombType);
                        if (voiceName != null)
                        {
                            SoundMgr.Instance.PlayVoice(voiceName, null);
                        }
                    }
                }
            }
        }

        //刚刚本局出牌的最后一张被清除 出出的牌区域刚刚结束特效表演
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            //这个_teming每张牌的情况不一样
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;

            // Lays cards out 9 per row, moving each column 43.8 units left and each row 46.5 units
            // up, and then slides each card back to its original x. Example: index 10 is column 1,
            // row 1, so offsetX = -43.8, offsetY = 46.5 and teming = 0.16 + 0.016 - 0.016 = 0.16
            // s; index 3 gives offsetX = -131.4 and teming = 0.192 s.
            int maxNumOneLine = 9;
            float offsetX = (index % maxNumOneLine) * -43.8f;
            float offsetY = (index / maxNumOneLine) * 46.5f;
            float _closeTime = 0.016f;
            float teming = 0.16f + (index % maxNumOneLine) * _closeTime - _closeTime;
            _panel.localPosition = new Vector3(_panelPosX + offsetX, _panelPosY + offsetY, _panel.localPosition.z);

            // Cards from the second row on stay hidden until a delay of row × 0.33 s, then snap
            // back to their original y in 0.01 s and appear; their x slide starts after the same
            // delay.
            if (index >= maxNumOneLine)
            {//下一行的牌
                _panel.gameObject.SetActive(false);
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX + 10, teming, false).SetEase(Ease.Linear).SetDelay((index / maxNumOneLine) * 0.33f).onComplete += () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime, false).SetEase(Ease.Linear);
                };
                _panel.DOLocalMoveY(_panelPosY, 0.01f, false).SetEase(Ease.Linear).SetDelay((index / maxNumOneLine) * 0.33f).onComplete += () =>
                {
                    _panel.gameObject.SetActive(true);
                };
            }
            else
            {
                // First-row cards start at once: they slide to 10 units right of their home x,
                // then settle there in _closeTime, so higher columns arrive later.
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX + 10, teming, false).SetEase(Ease.Linear).onComplete += () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime, false).SetEase(Ease.Linear);
                };
            }
        }
        #endregion

        #region 操作接口		 
        //为自己操作
        public void OpreateAll(int selfOpTime)
        {
            // Clears any shown play and leaves only the clock visible, counting down selfOpTime
            // seconds from now; callers pass 10 for calling and playing and 3 for doubling.
            ClearOutCards();
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }
        //显示叫分
        public void OutShowCall(int callScore)
        {
            // Scores 0 to 3 map to a marker; any other value changes nothing, so the marker
            // already shown stays.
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
        //抢地主显示抢还是不抢地主
        public void OutShowGrab(int callScore)
        {
            // Clears first, so a value other than 0 or 1 leaves no marker; calledGrab chooses
            // between the grab pair and the call pair of markers.
            ShowOutOp(null);
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance.calledGrab)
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

        // 显示加倍
        public void OutShowJiabei(int multi)
        {
            // Only multipliers 1, 2 and 4 have markers; any other value leaves the current marker
            // as it is.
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
                default:
                    break;
            }
        }
        //加倍时间结束
        public void JiabeiEnd()
        {
            ShowOutOp(null);
        }
        #endregion

        #region 基本组件
        //显示出组件，参数如果null为全部隐藏
        private void ShowOutOp(Transform curOp)
        {
            // Compares by reference, so a null argument or a Transform that is not a direct child
            // of ShowOps hides every marker.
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

        /// <summary>
        /// Starts at -1, but Awake sets it to ST_IDLE through UpdateState; OutCardsHandler reads it
        /// to decide whether to accept a play.
        /// </summary>
        private int curStat = -1;
        private int localCardNumSave = 0;
        //更新剩余牌数量
        public void UpdateCardsNum(int num)
        {
            // Always shows the count; the warning light is shown only for 1 to 10 cards. For
            // example, 5 turns it on, while 0 or 11 turns it off.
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

        #endregion

        #region 位置信息相关

        /// <summary>
        /// Finishing-order badge slot; the fly-in animation targets its position and DisplayYouPic
        /// sets its sprite.
        /// </summary>
        private Transform _orderPic = null;
        //领头结算的图片 刚进游戏时 游戏没有结束 大接口的值没有更新 以本地UI信息为准判断 这个值便不需要初始化为false了
        private bool _hadSetOrderPic = false;
        //只有本地赢了 才展示这种效果 走位接口
        public void ShowTouYouAni(GameObject go, Transform goParent)
        {
            // The flag is set before the coroutine runs, so GameWinCheckRankInfo will not draw a
            // badge even while the animation is pending, or if the animation exits early.
            _hadSetOrderPic = true;
            StartCoroutine(BeginShowTouYouAni(go, goParent));
        }
        System.Collections.IEnumerator BeginShowTouYouAni(GameObject go, Transform goParent)
        {
            // Coroutines stop when this object is disabled or destroyed, so the badge may never be
            // drawn in that case.
            if (go == null || goParent == null)
                yield break;
            yield return new WaitForSeconds(1.3f); //可控的动画时间
            GameObject obj = GameObject.Instantiate(go, goParent);
            obj.SetActiveEx(true);
            //展示头游走位动画
            SkeletonGraphic ske = obj.GetComponent<SkeletonGraphic>();
            if (ske != null)
            {
                // Plays the skeleton's first animation once with no loop.
                ske.AnimationState.SetAnimation(0, ske.SkeletonData.Animations.Items[0], false);
            }
            //播放动效音频
            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetYouVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender, 1), null);
            yield return new WaitForSeconds(2);
            //飞入走位图片框 展示走位动画
            obj.transform.DOScale(new Vector3(0.375f, 0.312f, 1), 0.3f);
            // After shrinking and flying onto the badge slot over 0.3 s, the copy is destroyed and
            // the badge is set to order 1.
            obj.transform.DOMove(_orderPic.position, 0.3f).onComplete += () =>
             {
                 Object.Destroy(obj);
                 if (_orderPic != null)
                     DisplayYouPic(1);//确保脚本没有被上一个界面拉入其它的玩家节点
             };
        }
        //第几游的图片显示
        public void DisplayYouPic(int order)
        {
            // Orders 1 to 3 get their own sprite and order 4 keeps the default picture; values
            // outside 1 to 4 return before the flag is set.
            if (order < 1 || order > 4)
                return;
            //结算界面结束后 大接口数据更新
            string picName = "guan_egg_head_mo_you.png";
            if (order == 1)
                picName = "guan_egg_head_tou_you.png";
            else if (order == 2)
                picName = "guan_egg_head_er_you.png";
            else if (order == 3)
                picName = "guan_egg_head_san_you.png";
            string resPath = "UI/Atlas/guanegg/" + picName;
            // The sprite loads asynchronously, so the callback checks again that the slot still
            // exists and assigns the sprite only if it differs.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(resPath, typeof(Sprite), (Object obj) =>
            {
                if (_orderPic == null || obj == null)
                    return;
                if (_orderPic.GetComponent<Image>().sprite != obj as Sprite)
                {
                    _orderPic.GetComponent<Image>().sprite = obj as Sprite;
                }
                _orderPic.gameObject.SetActiveEx(true);
            });
            // Set as soon as the load is requested, not when the sprite arrives.
            _hadSetOrderPic = true;
        }
        //可能由于渲染问题 动画里的头游字路位未能渲染出来 需要判断位置信息 接口字段
        public void GameWinCheckRankInfo(DDZ.Table.TableCallGameWin gameWin, int seatId)
        {
            // Fallback for when no badge has been drawn yet: the rank comes from the settlement
            // manager and goes through DisplayYouPic's range check.
            if (!_hadSetOrderPic)
            {
                int order = DDZGuanEggJiesuanMgr.Instance.GetUserRankBySeatId(gameWin, seatId);
                DisplayYouPic(order);
            }
        }
        private Transform _jiefengNode = null;
        public void ShowJiefengAni(GameObject prefab)
        {
            // A new copy is added under the jiefeng node on each call; this method removes none of
            // the earlier copies.
            GameObject.Instantiate(prefab, _jiefengNode);
            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZSuperGuanEggManager>.Instance.GetJieFengVoiceName(MonoSingleton<DDZSuperGuanEggManager>.Instance.leftGender), null);
        }
        public void ResetOrderPic()
        {
            // Clearing the flag lets the next GameWinCheckRankInfo or animation draw the badge
            // again.
            _orderPic.gameObject.SetActiveEx(false);
            _hadSetOrderPic = false;
        }
        public void SetDisplayParent(Transform parent)
        {
            // Assigning transform.parent keeps the world position; the check skips the assignment
            // when the parent is already the same.
            if (transform.parent == parent)
                return;
            transform.parent = parent;
        }
        #endregion
    }
}
