/*
 * Drives the on-table panel for the player seated to the right: it finds its child nodes once in
 * Awake, then public methods redraw the panel from values passed in plus state read from
 * DDZSuperGuanEggManager.Instance. ShowOutOp is the single switch for the operation labels and
 * countdown clock under ShowOps, keeping at most one of them visible. Played cards are
 * instantiated into outCardList and animated, with card-type effects and voices for live plays and
 * a staggered grid cascade for the islast path. curStat, set by UpdateByTableSeat and UpdateState,
 * gates OutCardsHandler, and _hadSetOrderPic keeps a rank badge from being set twice. Awake must
 * have run before any public method, and the style-change listener it registers is removed in
 * OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.Table;
using UniFramework.Event;
using Spine.Unity;
using DG.Tweening;
using DDZ.UI;

namespace DDZ
{
    public class DDZSuperGuanEggRightPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Parent of the instantiated played-card copies; ClearOutCards empties it and
        /// GrayOutAllCard walks its children.
        /// </summary>
        private Transform outcardsTran;
        private Transform fxUiPosTran;
        /// <summary>
        /// Container whose children are the mutually exclusive labels (pass, call, grab, double,
        /// scores) and the clock; ShowOutOp toggles them.
        /// </summary>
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
        public TableClock tableClock;

        /// <summary>
        /// Last state passed to UpdateByTableSeat or UpdateState; OutCardsHandler ignores a live
        /// play unless this is 30.
        /// </summary>
        private int curStat = -1;//当前玩家自己的状态
        /// <summary>
        /// Last count given to UpdateCardsNum; it is overwritten on every call in both branches.
        /// </summary>
        private int localCardNumSave;

        public int cardnum = 17;
        /// <summary>
        /// Scale each played card springs back to after its brief shrink to
        /// TableManager.Instance.OutCardNarrowScale.
        /// </summary>
        private Vector3 _scale = new Vector3(1, 1, 1);

        private Transform _orderPic;
        /// <summary>
        /// Set by ShowTouYouAni and DisplayYouPic and cleared by ResetOrderPic; while true,
        /// GameWinCheckRankInfo does not change the badge.
        /// </summary>
        private bool _hadSetOrderPic = false;
        private Transform _jiefengNode;

        /// <summary>
        /// All lookups are by fixed hierarchy path; a missing node makes Find return null and the
        /// first later use of that field throws.
        /// </summary>
        private void Awake()
        {
            outcardsTran = transform.Find("outCardList");
            // Looked up two levels above this object, so the effect anchor depends on where this
            // panel sits in the table hierarchy.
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
            // TableClock is added at runtime to the Clock node and initialised here, before
            // OpreateAll can call PlayCountdown on it.
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();

            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();
            jingshidengObj = transform.Find("jingshideng").gameObject;

            _orderPic = transform.Find("orderPic");
            _jiefengNode = transform.Find("jiefengNode");

            // Runs only after every node above is found, because UpdateState touches showOps, the
            // counters and outCardList; the next lines hide the counters whichever case it takes.
            UpdateState(StateMsg.StStatus_NoStart);
            //隐藏牌背牌数
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
            //更新牌背
            UpdateCardBack();
            // Registered last so that a style event can only arrive once the CardCount node is
            // reachable.
            OnAddListener();
        }

        private void OnDestroy()
        {
            OnRemoveListener();
        }
        
        private void OnAddListener()
        {
            EventCenter.Instance.Register(TableEvent.Event_Table_UseStyle, UpdateMyDecoration);
        }
        
        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(TableEvent.Event_Table_UseStyle, UpdateMyDecoration);
        }

        private void UpdateMyDecoration()
        {
            //更新牌背
            UpdateCardBack();
        }
        /// <summary>
        /// Looks up the CardCount image again on each call and hands it to TableManager to apply
        /// the current card back; also triggered by the table style event.
        /// </summary>
        public void UpdateCardBack()
        {
            var _paishuBg = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();//牌背
            if (_paishuBg != null)
            {
                TableManager.Instance.ChangeCardBg(_paishuBg);
            }
        }
        
        
        //清理掉出牌
        public void ClearOutCards()
        {
            ShowOutOp(null);
            // Destroy only takes effect at the end of the frame, so childCount and GetChild(i)
            // stay valid through the loop; SetActive(false) hides each card at once meanwhile.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        //表seat转换
        public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            // Rebuilds the seat from a snapshot; only the Null, Stand and Ready states change the
            // display, any other state is just recorded in curStat.
            curStat = tseat.state;
            //显示状态
            switch (tseat.state)
            {
                //空/站立状态
                case StateMsg.StStatus_Null:
                case StateMsg.StStatus_Stand:
                {
                    ClearOutCards(); //(将上轮出牌清理掉)
                    ShowOutOp(null); //将头像上 操作隐藏起来(副地级只显示叫地主 抢地主 不叫抢组成的词)

                    //隐藏牌背牌数
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                }
                    break;
                case StateMsg.StStatus_Ready:
                {
                    ClearOutCards(); //(将上轮出牌清理掉)
                    ShowOutOp(null); //将头像上 操作隐藏起来(副地级只显示叫地主 抢地主 不叫抢组成的词)

                    //隐藏牌背牌数
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    //叫地主阶段
                    if (tableState == StateMsg.TableStatus_QiangDizhu_Start)
                    {
                        if (DDZSuperGuanEggManager.Instance.tableInfo.stat.nowop == DDZSuperGuanEggManager.Instance.rightSeatId)
                        {
                            OpreateAll(10); //正在操作(它插入了一个倒计时动画,只有轮到下家出牌时 才有动画）,但是右下家,都会插入动画
                        }
                        else
                        {
                            if (DDZSuperGuanEggManager.Instance.callModeGrab)
                                OutShowGrab(tseat.call2); //右家地主操作阶段  播放出叫牌面
                            else
                                OutShowCall(tseat.call); //右家地主操作阶段  播放出叫牌面
                        }
                    }
                    else if (tableState == StateMsg.TableStatus_JiaBei_Start)
                    {
                        // A double value of 0 means this seat has not chosen yet, so a 3 second
                        // clock is shown; otherwise its choice (1, 2 or 4) is shown.
                        if (tseat.@double == 0)
                        {
                            OpreateAll(3); //正在操作(它插入了一个倒计时动画,只有轮到下家出牌时 才有动画）,但是右下家,都会插入动画
                        }
                        else
                        {
                            OutShowJiabei(tseat.@double); //右家出牌阶段 继续显示叫牌
                        }
                    }
                    else if (tableState == StateMsg.TableStatus_TableStart)
                    {
                        //倒计时
                        //出牌(正在操作或者不出)
                        if (DDZSuperGuanEggManager.Instance.tableInfo.stat.nowop == DDZSuperGuanEggManager.Instance.rightSeatId)
                        {
                            OpreateAll(10); //正在操作(它插入了一个倒计时动画,只有轮到下家出牌时 才有动画）,但是右下家,都会插入动画
                        }
                        //将出牌信息出现
                        else if (DDZSuperGuanEggManager.Instance.tableInfo.stat.topseat == DDZSuperGuanEggManager.Instance.rightSeatId)
                        {
                            var outDesc = CardCommon.GetCardListSorted(DDZSuperGuanEggManager.Instance.tableInfo.stat.topcard);
                            List<int> outcardtmp = new List<int>();
                            for (int i = 0; i < outDesc.Count; i++)
                            {
                                outcardtmp.Add(outDesc[i].ServerNum);
                            }
                            var orderType = DDZSuperGuanEggManager.Instance.topCardTypeId;
                            outcardtmp = DDZSuperGuanEggCardHelper.OutCardsAgainSort(outcardtmp, orderType);

                            foreach (var item in outcardtmp)
                            {
                                GameObject tmpcopy = GameObject.Instantiate<GameObject>(_cardPrefab_M, outcardsTran);
                                tmpcopy.transform.LocalNormalize();
                                DDZGuanEggCardEndComponent ddzCardEndCom = tmpcopy.AddComponent<DDZGuanEggCardEndComponent>();
                                // Numbers above StateMsg.maxCardNum are substituted cards:
                                // GetFixedServerNum maps them back to a normal face and a tag
                                // marks the substitution.
                                if (item > StateMsg.maxCardNum)
                                {
                                    //将出的牌数字，替换成正常的牌数字，然后显示一个陪牌图片（上） 
                                    ddzCardEndCom.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(item), false);
                                    //将出的陪牌上显示一个图片，表示他出的是陪牌
                                    ddzCardEndCom.ShowOutCardPeiPaiTag();
                                }
                                else
                                {
                                    //直接显示牌对应的图片(和牌面花色除了鸡脚外没有任何关联性)
                                    ddzCardEndCom.SetCardInfoByServerNum(item, false);
                                }
                            }
                        }
                        //不出
                        else if (DDZSuperGuanEggManager.Instance.tableInfo.stat.topseat == DDZSuperGuanEggManager.Instance.mySeatId
                            && DDZSuperGuanEggManager.Instance.tableInfo.stat.nowop == DDZSuperGuanEggManager.Instance.leftSeatId
                            && DDZSuperGuanEggManager.Instance.tableInfo.stat.nowop == DDZSuperGuanEggManager.Instance.oppositeSeatId)
                        {
                            ShowOutOp(buchuTrans);
                        }
                    }
                }
                break;
            }
        }

        //显示状态
        public void UpdateState(int state)
        {
            // Handles codes 0, 20 and 199; 0 and 20 both clear played cards and hide labels and
            // counters, while 199 hides labels and counters but leaves played cards on the table.
            curStat = state;
            switch (state)
            {
                case 0:
                {
                    ShowOutOp(null);
                    //隐藏牌背牌数
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                    ClearOutCards();
                }
                    break;
                case 20:
                {
                    ClearOutCards();
                    ShowOutOp(null);
                    //隐藏牌背牌数
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                }
                    break;
                case 199:
                {
                    ShowOutOp(null);
                    //隐藏牌背牌数
                    paishuObj.SetActive(false);
                    jingshidengObj.SetActive(false);
                }
                    break;
            }
        }


        /// <summary>
        /// Each child is expected to carry the DDZGuanEggCardEndComponent that OutCardsHandler or
        /// UpdateByTableSeat adds.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<DDZGuanEggCardEndComponent>().SetGrayShow(true);
            }
        }


        //（2个步骤）出牌
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false)
        {
            string voiceStr = "";
            //不要出音效 贴图
            var isFX = false;
            //非摸拟跳过
            if (curStat != 30 && islast == false)
            {
                return;
            }

            // No cards means a pass: in live mode the pass label and a pass voice are shown, in
            // islast mode only the labels are cleared.
            if (outcards == null || outcards.Count == 0) //无牌则要玩家不出
            {
                //将要出音效图片 和
                ShowOutOp(null);
                if (!islast)
                {
                    ShowOutOp(buchuTrans);
                    //要不起语音
                    var isDizhuSelf = !DDZSuperGuanEggManager.Instance.IsDizhu(DDZSuperGuanEggManager.Instance.mySeatId);
                    var isDizhuRight = !DDZSuperGuanEggManager.Instance.IsDizhu(DDZSuperGuanEggManager.Instance.rightSeatId);
                    voiceStr = TableVoiceHelper.YaoBuQi(DDZSuperGuanEggManager.Instance.rightGender, isDizhuSelf, DDZSuperGuanEggManager.Instance.topcards, isDizhuRight);
                    if (voiceStr != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceStr);
                    }
                }
                return;
            }
            else //有牌则要出牌
            {
                if (!islast)
                {
                    // Picks an effect and voice for special card types; isFX = true later
                    // suppresses the generic play voice.
                    switch (outCardType)
                    {
                        case StateMsg.CardTypeShunzi:
                            //顺子特效
                            DDZSuperGuanEggTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran);
                            //顺子音效（鸡、滋味有自己的音效）
                            SoundMgr.Instance.PlayVoice("shunzi");
                            SoundMgr.Instance.PlayVoice(DDZSuperGuanEggManager.Instance.GetShunZiVoiceName(DDZSuperGuanEggManager.Instance.rightGender));
                            isFX = true;
                            break;
                        case StateMsg.CardTypeLianDui:
                            //连对特效
                            DDZSuperGuanEggTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran);
                            //连对音效
                            SoundMgr.Instance.PlayVoice(DDZSuperGuanEggManager.Instance.GetMubanVoiceName(DDZSuperGuanEggManager.Instance.rightGender));
                            isFX = true;
                            break;
                        case StateMsg.CardTypeGangban:
                            //杠板特效
                            DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayGangBan(1003, transform.Find("BottomParent/FxPai"));
                            //杠板音效
                            SoundMgr.Instance.PlayVoice(DDZSuperGuanEggManager.Instance.GetGangbanVoiceName(DDZSuperGuanEggManager.Instance.rightGender));
                            isFX = true;
                            break;
                        case StateMsg.CardTypeBomb:
                            // outBombType 2 passes 2 + 3 = 5 as the effect index, the listed
                            // special bomb types pass their own value + 2, and any other bomb uses
                            // PlayBomb2D without setting isFX, so it still gets the generic voice.
                            if (outBombType == 2) //二王
                            {
                                DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha(1003, transform.Find("BottomParent/FxPai"), outBombType + 3);
                                SoundMgr.Instance.PlayVoice(DDZSuperGuanEggManager.Instance.GetXingZhaVoiceName(outBombType, DDZSuperGuanEggManager.Instance.rightGender));
                                isFX = true;
                            }
                            else if (outBombType == StateMsg.FeiJiBombType ||
                                     outBombType == StateMsg.FourTakeOneJueZhangBombType ||
                                     outBombType == StateMsg.FourTakeJueZhangBombType ||
                                     outBombType == StateMsg.FourTakeTwoJueZhangBombType ||
                                     outBombType == StateMsg.FourTakeTwoJueZhangBlackBombType ||
                                     outBombType == StateMsg.SixTakeTwoJueZhangBombType ||
                                     outBombType == StateMsg.SixTakeTwoJueZhangBlackBombType) //二王 绝杀 炸弹咬 四张
                            {
                                DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha(1003, transform.Find("BottomParent/FxPai"), outBombType + 2);
                                SoundMgr.Instance.PlayVoice(DDZSuperGuanEggManager.Instance.GetXingZhaVoiceName(outBombType, DDZSuperGuanEggManager.Instance.rightGender));
                                isFX = true;
                            }
                            else
                            {
                                //炸弹特效
                                DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayBomb2D(1003, GameCommon.IsWideScreen() ? transform.parent.parent.Find("BottomParent/FxPai") : transform.parent.parent.parent.Find("BottomParent/FxPai"), outcards, outBombType);
                            }
                            break;
                        case StateMsg.CardTypeTianwangzha:
                            //二王特效
                            DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayTianWangZha(1003, transform.Find("BottomParent/FxPai"));
                            //二王音效
                            SoundMgr.Instance.PlayVoice(DDZSuperGuanEggManager.Instance.GetTianWangZhaVoiceName(DDZSuperGuanEggManager.Instance.rightGender));
                            isFX = true;
                            break;
                        case StateMsg.MaxNormalCardType:
                            //同花顺
                            DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayTongHuaShun(1003, transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(DDZSuperGuanEggManager.Instance.GetTongHuaShunVoiceName(DDZSuperGuanEggManager.Instance.rightGender));
                            isFX = true;
                            break;
                    }
                }

                List<int> outcardtmp = new List<int>();
                // Live plays are ordered by GetCardListSorted and then OutCardsAgainSort for the
                // card type; the islast path wraps each number in EggCardInfo with fengRenPeiNum
                // and orders with GetEggCardListSorted instead.
                if (!islast)
                {
                    var outDesc = CardCommon.GetCardListSorted(outcards);
                    for (int i = 0; i < outDesc.Count; i++)
                    {
                        outcardtmp.Add(outDesc[i].ServerNum);
                    }
                    outcardtmp = DDZSuperGuanEggCardHelper.OutCardsAgainSort(outcardtmp, outCardType);
                }
                else //判断是否生成 甩牌  小鸡陪 分为 不能用当前分数排序 以及 能按照当前分数排 这里是不能了
                {
                    //将所有的 牌 包括陪牌 跳过陪牌及鸡转换过的牌 会普通牌构成一个列表
                    var outDesc = new List<EggCardInfo>();
                    foreach (var item in outcards)
                    {
                        outDesc.Add(new EggCardInfo(item, DDZSuperGuanEggManager.Instance.fengRenPeiNum));
                    }
                    outDesc = CardCommon.GetEggCardListSorted(outDesc);
                    foreach (var item in outDesc)
                    {
                        outcardtmp.Add(item.ServerNum);
                    }
                }
                int oneCardAniIndex = 0;
                foreach (var item in outcardtmp)
                {
                    GameObject tmpcopy = GameObject.Instantiate<GameObject>(_cardPrefab_M, outcardsTran);
                    tmpcopy.transform.LocalNormalize();
                    DDZGuanEggCardEndComponent ddzCardEndCom = tmpcopy.AddComponent<DDZGuanEggCardEndComponent>();
                    // The substitution tag and the ji tag are exclusive: only a non-substituted
                    // card flagged by GetIsPureJiPaiByServerNum gets the ji tag.
                    if (item > StateMsg.maxCardNum) //如果该ServerNum是超出一副牌的ServerNum,那么将这张牌显示出来时她实际变化的牌面数据
                    {
                        //将出的牌数字，替换成正常的牌数字
                        ddzCardEndCom.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(item), false);
                        //将出的陪牌上显示一个图片，表示他出的是陪牌
                        ddzCardEndCom.ShowOutCardPeiPaiTag();
                    }
                    else
                    {
                        //直接显示牌对应的图片(和牌面花色除了鸡脚外没有任何关联性)
                        ddzCardEndCom.SetCardInfoByServerNum(item, false);
                        if (EggCardInfo.GetIsPureJiPaiByServerNum(item, DDZSuperGuanEggManager.Instance.fengRenPeiNum))
                        {
                            //将出的鸡牌上显示一个图片，表示pi他是一张鸡牌/脚牌(4张)
                            ddzCardEndCom.ShowOutCardJiTag();
                        }
                    }
                    // Live pop: the copy starts transparent at 1.08 scale, fades in and shrinks to
                    // OutCardNarrowScale over 0.035s, then eases to _scale over 0.1s, while its
                    // Panel rises 4 units and drops back; DOKill first clears any tween already on
                    // the copy.
                    if (!islast)
                    {
                        tmpcopy.transform.DOKill();
                        CanvasGroup cg = CommonTools.GetOrAddComponent<CanvasGroup>(tmpcopy.gameObject);
                        cg.alpha = 0;
                        tmpcopy.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                        cg.DOFade(1, 0.035f);
                        tmpcopy.transform.DOScale(TableManager.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete =
                        () =>
                        {
                            tmpcopy.transform.DOScale(_scale, 0.1f).SetEase(Ease.OutQuad);
                        };
                        Transform panel = tmpcopy.transform.Find("Panel");
                        float initPosY = panel.localPosition.y;
                        float _movey = panel.localPosition.y + 4f;
                        panel.DOKill();
                        //移动
                        panel.DOLocalMoveY(_movey, 0.035f).SetEase(Ease.Linear).onComplete =
                        () =>
                        {
                            panel.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                        };
                    }
                    else
                    {
                        // The running index, not the card value, decides where in the grid this
                        // card starts and when it appears.
                        OneCardShowLastAni(oneCardAniIndex, tmpcopy.transform.Find("Panel"), outcardtmp.Count);
                    }
                    oneCardAniIndex++;
                }

                if (outcardsTran.childCount > 0)
                {
                    DDZGuanEggCardEndComponent cardScript = outcardsTran.GetChild(outcardsTran.childCount - 1).GetComponent<DDZGuanEggCardEndComponent>();
                }

                // Voice for live plays only, skipped when a special effect already played;
                // isNewRound chooses ChuPai (leading) over GuanPai (beating the top cards).
                if (!islast)
                {
                    if (isFX == true)
                    {
                        return;
                    }

                    if (!DDZSuperGuanEggManager.Instance.isNewRound)
                    {
                        var isDizhuSelf = !DDZSuperGuanEggManager.Instance.IsDizhu(DDZSuperGuanEggManager.Instance.mySeatId);
                        var isDizhuRight = !DDZSuperGuanEggManager.Instance.IsDizhu(DDZSuperGuanEggManager.Instance.rightSeatId);
                        voiceStr = TableVoiceHelper.GuanPai(DDZSuperGuanEggManager.Instance.rightGender, isDizhuSelf, DDZSuperGuanEggManager.Instance.topcards, isDizhuRight, outcards, outCardType, outBombType);
                        if (voiceStr != null)
                        {
                            SoundMgr.Instance.PlayVoice(voiceStr);
                        }
                    }
                    else
                    {
                        voiceStr = TableVoiceHelper.ChuPai(DDZSuperGuanEggManager.Instance.rightGender, outcards, outCardType, outBombType);
                        if (voiceStr != null)
                        {
                            SoundMgr.Instance.PlayVoice(voiceStr);
                        }
                    }
                }
            }
        }
        
        
        //展示一张牌 依次从右上角 到左下角
        private void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;
            int spaceNum = 9;
            float _moveX = ((spaceNum - 1) - index % spaceNum) * 43.8f;
            float _moveY = (index / spaceNum) * 46.5f;
            float _closeTime = 0.016f;
            float totalTime = 0.16f + ((spaceNum - 1) - index % spaceNum) * _closeTime - _closeTime;
            //摆好位置 然后开始右->左 的动画
            _panel.localPosition = new Vector3(_panelPosX + _moveX, _panelPosY + _moveY, _panel.localPosition.z);
            // Cards past the first row stay hidden until their row delay (0.33s per row) ends; the
            // 0.01s Y tween then returns them to the base Y and its completion shows them.
            if (index >= spaceNum)
            {
                _panel.gameObject.SetActive(false);
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10, totalTime).SetEase(Ease.Linear).SetDelay((index / spaceNum) * 0.33f).onComplete =
                () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay((index / spaceNum) * 0.33f).onComplete =
                () =>
                {
                    _panel.gameObject.SetActive(true);
                };
            }
            else
            {
                _panel.DOKill();
                _panel.DOLocalMoveX((_panelPosX - 10), totalTime).SetEase(Ease.Linear).onComplete =
                () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, _closeTime).SetEase(Ease.Linear);
                };
            }
        }

        //所有操作
        public void OpreateAll(int selfOpTime)
        {
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        //显示叫地主
        public void OutShowCall(int callScore)
        {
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
        //显示抢地主
        public void OutShowGrab(int callScore)
        {
            ShowOutOp(null);
            if (DDZSuperGuanEggManager.Instance.calledGrab == true)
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

        //显示加倍
        public void OutShowJiabei(int multi)
        {
            // Only 1, 2 and 4 map to no-double, double and super double; other values leave the
            // current label.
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

        //加倍环节结束
        public void JiabeiEnd()
        {
            ShowOutOp(null);
        }


        /// <summary>
        /// Passing null, or any transform that is not a direct child of ShowOps, hides every label
        /// and the clock.
        /// </summary>
        private void ShowOutOp(Transform curOp)
        {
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

        //更新牌数
        public void UpdateCardsNum(int num)
        {
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();
            //出死牌提示
            if (num > 0 && num < 11) //如果下家牌数大于0 小于
            {
                jingshidengObj.SetActive(true);

                if (num != localCardNumSave) //如果手中牌大于0小于11而且本次牌大于0小于11 但是与上次不一样，刷新上次手中数据
                {
                    localCardNumSave = num;
                }
            }
            else //没有公式条件 直接 进行刷新,保存当前手中的牌
            {
                localCardNumSave = num;
                jingshidengObj.SetActive(false);
            }
        }

        //先隐藏，等待，0.3动画<播放声音>，2播放动画，0.3动画展示
        public void ShowTouYouAni(GameObject go, Transform goParent)
        {
            _hadSetOrderPic = true;
            StartCoroutine(BeginShowTouYouAni(go, goParent));
        }

        /// <summary>
        /// Timeline: wait 1.3s, spawn the prefab and play its first Spine animation once with the
        /// voice, wait 2s, then shrink and move it onto the badge slot over 0.3s, destroy it and
        /// show the first-place badge. Being a coroutine of this component, it stops if the object
        /// is deactivated or destroyed.
        /// </summary>
        private IEnumerator BeginShowTouYouAni(GameObject go, Transform goParent)
        {
            if (go == null || goParent == null)
                yield break;
            //先隐藏，等待
            yield return new WaitForSeconds(1.3f);
            GameObject obj = GameObject.Instantiate(go, goParent);
            obj.SetActiveEx(true);
            SkeletonGraphic _skeletonGraphic = obj.GetComponent<SkeletonGraphic>();
            if (_skeletonGraphic != null)
            {
                _skeletonGraphic.AnimationState.SetAnimation(0, _skeletonGraphic.SkeletonData.Animations.Items[0], false);
            }
            //2播放动画，0.3动画展示
            SoundMgr.Instance.PlayVoice(DDZSuperGuanEggManager.Instance.GetYouVoiceName(DDZSuperGuanEggManager.Instance.rightGender, 1));
            yield return new WaitForSeconds(2.0f);
            obj.transform.DOScale(new Vector3(0.375f, 0.312f, 1), 0.3f);
            //将obj的位置返回到头像结构<slot>
            obj.transform.DOMove(_orderPic.position, 0.3f).onComplete = () =>
            {
                GameObject.Destroy(obj);
                if (_orderPic != null)
                {
                    DisplayYouPic(1);
                }
            };
        }

        //将头像升降显示的序号显示出来
        public void DisplayYouPic(int order)
        {
            // Orders 1 to 3 get their own sprites and 4 keeps the default name; anything outside 1
            // to 4 is ignored.
            if (order < 1 || order > 4)
                return;
            string picName = "guan_egg_head_mo_you.png";
            if (order == 1)
            {
                picName = "guan_egg_head_tou_you.png";
            }
            else if (order == 2)
            {
                picName = "guan_egg_head_er_you.png";
            }
            else if (order == 3)
            {
                picName = "guan_egg_head_san_you.png";
            }
            string _rID = "UI/Atlas/guanegg/" + picName;
            // The sprite loads asynchronously; the callback drops out if the badge node or the
            // loaded asset is null and only reassigns the sprite when it changed.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(_rID, typeof(Sprite), (obj) =>
            {
                if (_orderPic == null || obj == null)
                    return;
                if (_orderPic.GetComponent<Image>().sprite != (obj as Sprite))
                {
                    _orderPic.GetComponent<Image>().sprite = obj as Sprite;
                }
                _orderPic.gameObject.SetActiveEx(true);
            });
            // The flag is set at once, before the sprite has loaded.
            _hadSetOrderPic = true;
        }

        //通过gamewin中的 各个玩家奔跑的顺序（列表），获取当前玩家，属于第几个跑的，名次
        public void GameWinCheckRankInfo(TableCallGameWin gameWin, int seatId)
        {
            if (!_hadSetOrderPic)
            {
                int rank = DDZGuanEggJiesuanMgr.Instance.GetUserRankBySeatId(gameWin, seatId);
                DisplayYouPic(rank);
            }
        }

        /// <summary>
        /// The instantiated prefab is parented under _jiefengNode and is not destroyed by this
        /// class.
        /// </summary>
        public void ShowJiefengAni(GameObject prefab)
        {
            GameObject.Instantiate(prefab, _jiefengNode);
            SoundMgr.Instance.PlayVoice(DDZSuperGuanEggManager.Instance.GetJieFengVoiceName(DDZSuperGuanEggManager.Instance.rightGender));
        }

        /// <summary>
        /// Hides the badge and clears the flag so the next game's rank can be shown.
        /// </summary>
        public void ResetOrderPic()
        {
            _orderPic.gameObject.SetActiveEx(false);
            _hadSetOrderPic = false;
        }
        
        
        /// <summary>
        /// The early return skips a redundant reparent; assigning transform.parent keeps the
        /// panel's world position.
        /// </summary>
        public void SetDisplayParent(Transform parent)
        {
            if (this.transform.parent == parent)
                return;
            this.transform.parent = parent;
        }
    }
}
