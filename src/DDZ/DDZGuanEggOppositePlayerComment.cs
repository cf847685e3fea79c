/*
 * Drives the opposite seat's panel on the egg table: it shows and clears that player's played
 * cards, the action labels and clock, the remaining-card count and warning light, and the
 * finishing-order badge. Awake resolves every child node once, sets the waiting state and
 * registers for decoration events; OnDestroy removes that listener. The table logic pushes state
 * through UpdateState, UpdateByTableSeat (rebuilding the view from a seat snapshot) and
 * OutCardsHandler (each play). curStat, written by the two state methods, gates OutCardsHandler.
 * ShowOutOp keeps at most one child of ShowOps visible at a time.
 */
using DDZ.UI;
using DDZ.Table;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Spine.Unity;
using UnityEngine.UI;

namespace DDZ
{
    public class DDZGuanEggOppositePlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Parent of the spawned out-card objects; ClearOutCards empties it, and GrayOutAllCard
        /// expects every child to carry a DDZGuanEggCardEndComponent.
        /// </summary>
        Transform outcardsTran;

        // 胡牌特效节点
        Transform myoutCardEffTran;

        // 特效挂载父级节点
        Transform fxUiPosTran;

        // UI播放飞机 位置
        Transform showOps;
        Transform buchuTrans;

        Transform jiabeiTrans;

        Transform bujiabeiTrans;

        Transform superJiabeiTrans;

        //抢地主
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

        UnityEngine.UI.Text cardNumTxt;

        /// <summary>
        /// Starts at 17 and is public, but none of the methods below read or write it.
        /// </summary>
        public int cardnum = 17;

        /// <summary>
        /// Created and initialised in Awake on the clock node; OpreateAll starts its countdown.
        /// </summary>
        public TableClock tableClock;

        /// <summary>
        /// Last state passed to UpdateState or taken from the seat in UpdateByTableSeat; -1 only
        /// until Awake sets the waiting state. OutCardsHandler ignores non-final plays unless this
        /// equals DDZPlay.
        /// </summary>
        int curStat = -1;

        int localCardNumSave; //剩余牌小于等于10张  警示灯才亮

        /// <summary>
        /// Target image for the finishing-order badge; the TouYou animation flies toward its
        /// position and DisplayYouPic loads its sprite.
        /// </summary>
        private Transform _orderPic;

        /// <summary>
        /// Set as soon as a badge is requested, so GameWinCheckRankInfo does not overwrite it;
        /// ResetOrderPic clears it.
        /// </summary>
        private bool _hadSetOrderPic;

        private Transform _jiefengNode;

        // 临时变量
#pragma warning disable 414
        private Vector3 _scale = new Vector3(1, 1, 1);
#pragma warning restore
        /// <summary>
        /// All later methods use the fields resolved here, so they must not be called before Awake
        /// has run.
        /// </summary>
        void Awake() 
        {
            outcardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff/cardsEff");
            // Climbs two parents up to reach the shared bottom effect anchor, so this panel must
            // sit at least two levels below that root.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_Opposite");

            // 操作的中心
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
            // The clock is a child of ShowOps, so ShowOutOp hides it whenever any other action
            // label is shown.
            tableClock = naozhongTrans.gameObject.AddComponent<TableClock>();
            tableClock.Init();

            paishuObj = transform.Find("DisplayTrans/CardCount").gameObject;
            cardNumTxt = paishuObj.transform.Find("Text").gameObject.GetComponent<Text>();

            jingshidengObj = transform.Find("DisplayTrans/DDZ_gandengyan_paizhuo_yupai_effect").gameObject;
            _orderPic = transform.Find("orderPic");

            _jiefengNode = transform.Find("jiefengNode");

            //两三个隐藏状态由服务器点对点通知
            UpdateState((int)DDZTableStatus.EggWait);
            // UpdateState already hides these two; repeating it keeps them hidden whatever the
            // prefab's saved state was.
            paishuObj.SetActive(false);
            jingshidengObj.SetActive(false);
            UpdateCardBack();
            // Paired with OnRemoveListener in OnDestroy so a destroyed panel is not called by
            // later decoration events.
            OnAddListener();
        }

        private void OnDestroy()
        {
            OnRemoveListener();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(YxEvent.UpdateMyDecoration, UpdateMyDecoration);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(YxEvent.UpdateMyDecoration, UpdateMyDecoration);
        }

        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        /// <summary>
        /// Re-reads the CardCount node each call and, if it has an Image, lets TableManager swap in
        /// the current card back; it runs at start and on every decoration update.
        /// </summary>
        public void UpdateCardBack()
        {
            Image img = transform.Find("DisplayTrans/CardCount").GetComponent<Image>();
            if (img != null)
            {
                TableManager.Instance.ChangeCardBg(img, false);
            }
        }

        // 清理出牌
        public void ClearOutCards()
        {
             // Hides every action label and the clock as well as the played cards.
             ShowOutOp(null);
            // Destroy is deferred to the end of the frame, so childCount does not shrink inside
            // the loop and the index reaches every child; SetActive(false) hides each one at once.
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).gameObject.SetActive(false);
                GameObject.Destroy(outcardsTran.GetChild(i).gameObject);
            }
        }

        // 刷新玩家页面状态 主要刷新手牌
        public void UpdateByTableSeat(TableSeat tseat, int tableState, GameObject _cardPrefab_M)
        {
            // Only the DDZHu, DDZLoss and DDZWatch seat states change the view; for any other seat
            // state curStat is still updated, which affects the OutCardsHandler guard.
            curStat = tseat.state;

            switch (tseat.state)
            {
                case (int)DDZTableStatus.DDZHu:
                case (int)DDZTableStatus.DDZLoss:
                    {
                        ClearOutCards();
                        ShowOutOp(null);
                        paishuObj.SetActive(false);
                        jingshidengObj.SetActive(false);
                    }
                    break;
                // Watch state: after clearing, the view is rebuilt from the table phase, showing
                // the clock if it is the opposite player's turn and otherwise the result they
                // already chose.
                case (int)DDZTableStatus.DDZWatch:
                    {
                        ClearOutCards();
                        ShowOutOp(null);
                        paishuObj.SetActive(false);
                        jingshidengObj.SetActive(false);

                        // During calling the label depends on callModeGrab: call2 maps to
                        // grab/no-grab labels, call maps to score labels 0 to 3.
                        if (tableState == (int)DDZTableStatus.EggCall)
                        {
                            if (MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId)
                            {
                                OpreateAll(10);
                            }
                            else
                            {
                                if (MonoSingleton<DDZGuanEggManager>.Instance.callModeGrab == true)
                                {
                                    OutShowGrab(tseat.call2);
                                }
                                else
                                {
                                    OutShowCall(tseat.call);
                                }
                            }
                        }
                        else if (tableState == (int)DDZTableStatus.EggDouble)
                        {
                            // A double value of 0 means no choice yet, so the clock runs for 3;
                            // values 1, 2 and 4 show the matching label in OutShowJiabei.
                            if (tseat.@double == 0)
                            {
                                OpreateAll(3);
                            }
                            else
                            {
                                OutShowJiabei(tseat.@double);
                            }
                        }
                        else if (tableState == (int)DDZTableStatus.EggPlay)
                        {
                            //刷新出牌  计时
                            //刷新用户显示和操作有关: 显示出牌or不出
                            if (MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId)
                            {
                                OpreateAll(10);
                            }
                            else
                            {
                                // When the opposite player holds the current top play, its cards
                                // are rebuilt from stat.topcard, ordered first by CardCommon and
                                // then by the top card type.
                                if (MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId)
                                {
                                    //显示出牌
                                    List<CardInfo> allCards = CardCommon.GetCardListSorted(MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.topcard);
                                    List<int> nums = new List<int>();
                                    for (int i = 0; i < allCards.Count; i++)
                                    {
                                        nums.Add(allCards[i].ServerNum);
                                    }

                                    nums = DDZGuanEggCardHelper.OutCardsAgainSort(nums, MonoSingleton<DDZGuanEggManager>.Instance.topCardTypeId);
                                    foreach (int serverNum in nums)
                                    {
                                        var go = GameObject.Instantiate<GameObject>(_cardPrefab_M, outcardsTran);
                                        go.transform.LocalNormalize();
                                        DDZGuanEggCardEndComponent cmp = go.AddComponent<DDZGuanEggCardEndComponent>();
                                        // Server numbers above 53 are substituted cards: the face
                                        // comes from GetFixedServerNum and a tag marks the card as
                                        // substituted.
                                        if (serverNum > 53)
                                        {
                                            cmp.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(serverNum));
                                            cmp.ShowOutCardPeiPaiTag();
                                        }
                                        else
                                        {
                                            cmp.SetCardInfoByServerNum(serverNum);
                                        }
                                    }
                                }
                                else if (MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.topseat == MonoSingleton<DDZGuanEggManager>.Instance.mySeatId
                                    && MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZGuanEggManager>.Instance.leftSeatId
                                    && MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.stat.nowop == MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId)
                                {
                                    ShowOutOp(buchuTrans);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        #region 接收消息处理

        /// <summary>
        /// Sets curStat and resets the panel for the new phase; DDZPlay only records the state, and
        /// phases not listed change nothing beyond curStat.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;

            switch (state)
            {
                case (int)DDZTableStatus.EggWait:
                    //主要是对手点了准备，对手手上牌消失    
                    {
                        ShowOutOp(null);
                        paishuObj.SetActive(false);
                        jingshidengObj.SetActive(false);
                        ClearOutCards();
                    }
                    break;
                case (int)DDZTableStatus.EggPlay:
                    {
                        ClearOutCards();
                        ShowOutOp(null);
                        paishuObj.SetActive(false);
                        jingshidengObj.SetActive(false);
                    }
                    break;
                case (int)DDZTableStatus.DDZPlay:
                    break;
                case (int)DDZTableStatus.EggDealCard:
                    {
                        ShowOutOp(null);
                        paishuObj.SetActive(false);
                        jingshidengObj.SetActive(false);
                        //对手生成发牌  手牌到  Awake中处理
                        //傻子蛋不显示记牌器
                    }
                    break;
            }
        }

        // 胜者亮牌
        public void GrayOutAllCard()
        {
            for (int i = 0; i < outcardsTran.childCount; i++)
            {
                outcardsTran.GetChild(i).GetComponent<DDZGuanEggCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Renders one play by the opposite player. An empty or null list means a pass. With islast
        /// set, the cards are laid out in rows by OneCardShowLastAni, with no effects, pass label
        /// or voice, and the curStat guard is skipped. Otherwise the type-specific effect and voice
        /// play, the cards are ordered by type, and a generic voice follows only if no
        /// type-specific one was played.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false)
        {
            string voice = "";
            bool voicePlayed = false;

            // Non-final plays are dropped unless the last recorded state is DDZPlay; for example,
            // after UpdateState(EggWait) a normal play is ignored.
            if (curStat != (int)DDZTableStatus.DDZPlay && (islast == false))
            {
                return;
            }

            if (outcards == null || outcards.Count == 0)
            {
                // Clears any earlier label first; for a final reveal with no cards, everything
                // stays hidden.
                ShowOutOp(null);

                if (!islast)
                {
                    // 显示不出
                    ShowOutOp(buchuTrans);

                    // 播放语音
                    bool isfriendNongmin = !MonoSingleton<DDZGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId);
                    bool isOppositeNongmin = !MonoSingleton<DDZGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId);

                   voice = TableVoiceHelper.YaoBuQi(MonoSingleton<DDZGuanEggManager>.Instance.oppositeGender, isfriendNongmin, MonoSingleton<DDZGuanEggManager>.Instance.topcards, isOppositeNongmin);
                    
                    if (voice != null)
                    {
                        SoundMgr.Instance.PlayVoice(voice);
                    }
                }

              
            }
            else
            {
                if (!islast)
                {
                    // Card types not listed here play no effect, so voicePlayed stays false and
                    // the generic voice at the end is used.
                    switch (outCardType)
                    {
                        case (int)DDZCardType.ShunZi:
                            DDZGuanEggTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetShunZiVoiceName(MonoSingleton<DDZGuanEggManager>.Instance.myGender));
                            voicePlayed = true;
                            break;
                        case (int)DDZCardType.Liandui:
                            DDZGuanEggTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3f);
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetMubanVoiceName(MonoSingleton<DDZGuanEggManager>.Instance.oppositeGender));
                            voicePlayed = true;
                            break;
                        case (int)DDZCardType.Wangzha:
                            DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayGangBan(1003, transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetGangbanVoiceName(MonoSingleton<DDZGuanEggManager>.Instance.oppositeGender));
                            voicePlayed = true;
                            break;
                        case (int)DDZCardType.Zhadan:
                            //bigbang_BaiHu :大王炸   灵魂狙击（4个2+2个王）
                            if (outBombType == (int)DDZBombType.BigKing)
                            {
                                DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab",
                                    transform.Find("BottomParent/FxPai"), outBombType + 3);
                                SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZGuanEggManager>.Instance.oppositeGender));
                                voicePlayed = true;
                            }
                            else if (outBombType == (int)DDZBombType.SixtyNine)
                            {
                                //八方无敌: 88 四王  若出8 8 王 王，优先八方无敌
                                DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab",
                                    transform.Find("BottomParent/FxPai"), outBombType + 2);
                                SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZGuanEggManager>.Instance.oppositeGender));
                                voicePlayed = true;
                            }
                            else if (outBombType == (int)DDZBombType.ZIXUAN
                                || outBombType == (int)DDZBombType.HUASHUN
                                || outBombType == (int)DDZBombType.BIANFEN
                                || outBombType == (int)DDZBombType.WANNENG)
                            {
                                //大白龙 ： 自选炸弹
                                DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab",
                                    transform.Find("BottomParent/FxPai"), outBombType + 2);
                                SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZGuanEggManager>.Instance.oppositeGender));
                                voicePlayed = true;
                            }
                            else
                            {
                                //普通星炸
                                DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab",
                                    transform.Find("BottomParent/FxPai"), outBombType + 3);
                                SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetXingZhaVoiceName(outBombType, MonoSingleton<DDZGuanEggManager>.Instance.oppositeGender));
                                voicePlayed = true;
                            }
                            break;
                        case (int)DDZCardType.TianWang:
                            DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayTianWangZha(1004, transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetTianWangZhaVoiceName(MonoSingleton<DDZGuanEggManager>.Instance.oppositeGender));
                            voicePlayed = true;
                            break;
                        case (int)DDZCardType.TonghuaShun:
                            DDZGuanEggTableFxCtrl.Instance.PlayFx_PlayTongHuaShun(1004, transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetTongHuaShunVoiceName(MonoSingleton<DDZGuanEggManager>.Instance.oppositeGender));
                            voicePlayed = true;
                            break;
                    }
                }
                 
                List<int> sortedCardList = new List<int>();
                // Normal plays are ordered by CardCommon and then regrouped for the card type.
                // Final reveals wrap each number in EggCardInfo with the current fengRenPeiNum and
                // use the egg-specific sort.
                if (!islast)
                {
                    List<CardInfo> newOutCards = CardCommon.GetCardListSorted(outcards);

                    for (int i = 0; i < newOutCards.Count; i++)
                    {
                        sortedCardList.Add(newOutCards[i].ServerNum);
                    }
                    sortedCardList = DDZGuanEggCardHelper.OutCardsAgainSort(sortedCardList, outCardType);
                }
                else
                {
                    List<EggCardInfo> eggCards = new List<EggCardInfo>();
                    foreach (int serverNum in outcards)
                    {
                        eggCards.Add(new EggCardInfo(serverNum, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum));
                    }
                    eggCards = CardCommon.GetEggCardListSorted(eggCards);

                    foreach (var item in eggCards)
                    {
                        sortedCardList.Add(item.ServerNum);
                    }
                }

                int index = 0;
                foreach (int serverNum in sortedCardList)
                {
                    GameObject go = GameObject.Instantiate<GameObject>(_cardPrefab_M, outcardsTran);
                    go.transform.LocalNormalize();

                    DDZGuanEggCardEndComponent cmp = go.AddComponent<DDZGuanEggCardEndComponent>();
                    if (serverNum > 53)
                    {
                        cmp.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(serverNum));
                        cmp.ShowOutCardPeiPaiTag();
                    }
                    else
                    {
                        cmp.SetCardInfoByServerNum(serverNum);
                        // Only real cards (53 or below) are checked for the ji tag, again against
                        // the current fengRenPeiNum.
                        if (EggCardInfo.GetIsPureJiPaiByServerNum(serverNum, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum))
                        {
                            cmp.ShowOutCardJiTag();
                        }
                    }

                    // The out-card animation is started once for each card instance created here,
                    // always with the full outcards list; it gets the bomb flag for Zhadan and
                    // TianWang.
                    if (!islast)
                    {
                        // 显示出牌动画
                        MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAniGuanEgg(false, (outCardType == (int)DDZCardType.Zhadan || outCardType == (int)DDZCardType.TianWang),
                                new Vector3(-40f, 15f, 0), outcardsTran, myoutCardEffTran, outcards, "oppositeSeat");
                    }
                    else
                    {
                        // The Panel child is animated rather than the card root, so the root keeps
                        // its normalized layout slot.
                        Transform panel = go.transform.Find("Panel");
                        OneCardShowLastAni(index, panel, sortedCardList.Count);
                    }
                    index++;

                }

                if (!islast)
                {
                    //其他音效  飞机   炸弹  连对  顺子
                    if (voicePlayed)
                    {
                        // A type effect already played its own voice, so the generic play voice is
                        // skipped to avoid two voices at once.
                        return;
                    }
                    // The first play of a round uses ChuPai; a play that beats the current top
                    // cards uses GuanPai, which also takes both farmer flags and the cards being
                    // beaten.
                    if (MonoSingleton<DDZGuanEggManager>.Instance.isNewRound)
                    {
                        voice = TableVoiceHelper.ChuPai(MonoSingleton<DDZGuanEggManager>.Instance.oppositeGender, outcards, outCardType, outBombType);
                        if (voice != null)
                        {
                            SoundMgr.Instance.PlayVoice(voice);
                        }
                    }
                    else
                    {
                        // 播放语音  跟牌播放
                        bool isfriendNongmin = !MonoSingleton<DDZGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZGuanEggManager>.Instance.rightSeatId);
                        bool isOppositeNongmin = !MonoSingleton<DDZGuanEggManager>.Instance.IsDizhu(MonoSingleton<DDZGuanEggManager>.Instance.oppositeSeatId);

                        voice = TableVoiceHelper.GuanPai(MonoSingleton<DDZGuanEggManager>.Instance.oppositeGender, isfriendNongmin, MonoSingleton<DDZGuanEggManager>.Instance.topcards,
                            isOppositeNongmin,outcards, outCardType, outBombType);
                        
                        if (voice != null)
                        {
                            SoundMgr.Instance.PlayVoice(voice);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places card number index in a grid of up to 33 per row, filled from the right, then
        /// slides it in. Example: index 0 starts 32×43.8 = 1401.6 to the right and moves out over
        /// 0.16 + 32×0.016 − 0.016 = 0.656s. Index 32 starts at offset 0 and moves over 0.144s.
        /// Index 33 opens the second row, 46.5 higher, delayed by 0.33s.
        /// </summary>
        void OneCardShowLastAni(int index, Transform _panel, int allNum)
        {
            float _panelPosX = _panel.localPosition.x;
            float _panelPosY = _panel.localPosition.y;

            int mubanNumInOneLine = 33;//一行显示 mubanNumInOneLine个牌

            // The column counts down from the right, so later cards in a row start closer to home
            // and finish sooner.
            float translateX = (mubanNumInOneLine - 1 - index % mubanNumInOneLine) * 43.8f;
            float translateY = (index / mubanNumInOneLine) * 46.5f;

            float closeTime = 0.016f; //复原时间
            float moveOutTime = 0.16f + (mubanNumInOneLine - 1 - index % mubanNumInOneLine) * closeTime  - closeTime;

            // The panel jumps to its offset slot before tweening; the tweens then target the saved
            // original position, not this offset one.
            _panel.localPosition = new Vector3(_panelPosX + translateX, _panelPosY + translateY, _panel.localPosition.z);


            // Cards after the first row stay hidden until their row delay (0.33s per row) has
            // passed. The short Y tween returns them to their original height and reveals them on
            // completion.
            if (index >= mubanNumInOneLine)
            {
                _panel.gameObject.SetActive(false);
                // DOKill stops any earlier tween on this panel so old tweens do not fight the new
                // ones.
                _panel.DOKill();
                _panel.DOLocalMoveX(_panelPosX - 10f, moveOutTime).SetEase(Ease.Linear).SetDelay((index / mubanNumInOneLine) * 0.33f).onComplete = () =>
                {
                    _panel.DOLocalMoveX(_panelPosX, closeTime).SetEase(Ease.Linear);
                };
                _panel.DOLocalMoveY(_panelPosY, 0.01f).SetEase(Ease.Linear).SetDelay((index / mubanNumInOneLine) * 0.33f).onComplete = () =>
                {
                    _panel.gameObject.SetActive(true);
                };
                return;
            }

            _panel.DOKill();
            // Slides to 10 units left of home, then settles back over closeTime, giving a small
            // overshoot.
            _panel.DOLocalMoveX(_panelPosX - 10f, moveOutTime).SetEase(Ease.Linear).onComplete = () =>
            {
                _panel.DOLocalMoveX(_panelPosX, closeTime).SetEase(Ease.Linear);
            };


        }

        // 开始操作
        public void OpreateAll(int selfOpTime)
        {
            // Shows only the clock, hiding every action label, then starts the countdown from the
            // current time for the given duration.
            ShowOutOp(naozhongTrans);
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        // 叫牌
        public void OutShowCall(int callScore)
        {
            // Scores 0 to 3 map to the no-call and 1 to 3 point labels; any other value leaves the
            // current label unchanged.
            switch (callScore)
            {
                case 0:
                    {
                        ShowOutOp(bujiaoTrans);
                    }
                    break;
                case 1:
                    {
                        ShowOutOp(fen1Trans);
                    }
                    break;
                case 2:
                    {
                        ShowOutOp(fen2Trans);
                    }
                    break;
                case 3:
                    {
                        ShowOutOp(fen3Trans);
                    }
                    break;
            }
        }
        /// <summary>
        /// 显示抢地主
        /// </summary>
        /// <param name="callScore"></param>
        public void OutShowGrab(int callScore)
        {
            // Hides everything first, so a score other than 0 or 1 leaves no label visible.
            ShowOutOp(null);
            // calledGrab switches between the grab labels (no grab / grab) and the call labels (no
            // call / call landlord).
            if (MonoSingleton<DDZGuanEggManager>.Instance.calledGrab == true)
            {
                switch (callScore)
                {
                    case 0:
                        {
                            ShowOutOp(buqiangTrans);
                        }
                        break;
                    case 1:
                        {
                            ShowOutOp(grabdizhuTrans);
                        }
                        break;
                }
            }
            else
            {
                switch (callScore)
                {
                    case 0:
                        {
                            ShowOutOp(bujiaoTrans);
                        }
                        break;
                    case 1:
                        {
                            ShowOutOp(jiaodizhuTrans);
                        }
                        break;
                }
            }
        }


        // 加倍
        public void OutShowJiabei(int multi)
        {
            // Values 1, 2 and 4 map to no double, double and super double; any other value,
            // including 0, leaves the current label as is.
            switch (multi)
            {

                case 1:
                    {
                        ShowOutOp(bujiabeiTrans);
                        break;
                    }
                case 2:
                    {
                        ShowOutOp(jiabeiTrans);
                        break;
                    }
                case 4:
                    {
                        ShowOutOp(superJiabeiTrans);
                        break;
                    }
            }
        }


        // 加倍结束了
        public void JiabeiEnd()
        {
            ShowOutOp(null);
        }

  
        /// <summary>
        /// Shows the given ShowOps child and hides all the others; passing null or a transform
        /// outside ShowOps hides them all.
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

        /// <summary>
        /// Always shows the count. The warning light is on only for 1 to 10 cards: 10 lights it, 11
        /// or 0 turns it off.
        /// </summary>
        public void UpdateCardsNum(int num)
        {
            paishuObj.gameObject.SetActive(true);
            cardNumTxt.text = num.ToString();
            if (num > 0 && num <11 )
            {
                jingshidengObj.SetActive(true);

                if (num != localCardNumSave)//剩小于等于十张牌的时候第一次   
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

        #region 投游动画

        //投游动画
        public void ShowTouYouAni(GameObject go, Transform goParent)
        {
            // The flag is set at once rather than after the 3.3s animation, so a win check during
            // the animation does not load another badge.
            _hadSetOrderPic = true;
            StartCoroutine(BeginShowTouYouAni(go, goParent));
        }

        /// <summary>
        /// Waits 1.3s, plays the first skeleton animation once with the opposite player's voice,
        /// waits 2s, then shrinks and flies the instance to the badge. On arrival it destroys the
        /// instance and shows the first-place badge.
        /// </summary>
        private IEnumerator BeginShowTouYouAni(GameObject go, Transform goParent)
        {
            // Returns before any delay if either argument is missing; the flag set by
            // ShowTouYouAni stays set.
            if (go == null || goParent == null)
            {
                yield break;
            }

            //等胜方结算特效播完
            yield return new WaitForSeconds(1.3f);

            GameObject obj = GameObject.Instantiate(go, goParent);
            obj.SetActiveEx(true);
            //动画播放
            var skeleton = obj.GetComponent<SkeletonGraphic>();
            if (skeleton != null)
            {
                skeleton.AnimationState.SetAnimation(0, skeleton.SkeletonData.Animations.Items[0], false);
            }

            //播放语音
            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetYouVoiceName(MonoSingleton<DDZGuanEggManager>.Instance.oppositeGender, 1));

            yield return new WaitForSeconds(2.0f);

            //移动之显示图片
            obj.transform.DOScale(new Vector3(0.375f, 0.312f, 1), 0.3f);
            // The target is read once when the tween starts, so a later move of _orderPic is not
            // followed.
            obj.transform.DOMove(_orderPic.position, 0.3f).onComplete = () =>
            {
                GameObject.Destroy(obj);
                if (_orderPic != null)
                {
                    DisplayYouPic(1);
                }
            };
        }

        public void DisplayYouPic(int order)
        {
            // Only ranks 1 to 4 are shown: 1, 2 and 3 have their own pictures, 4 keeps the
            // default, and anything else returns with the flag unchanged.
            if (order < 1 || order > 4)
            {
                return;
            }

            string picResName = "guan_egg_head_mo_you.png";
            if (order == 1)
            {
                picResName = "guan_egg_head_tou_you.png";
            }
            else if (order == 2)
            {
                picResName = "guan_egg_head_er_you.png";
            }
            else if (order == 3)
            {
                picResName = "guan_egg_head_san_you.png";
            }
            string path = "UI/Atlas/guanegg/" + picResName;
            // The sprite loads asynchronously; the callback returns if the badge object has gone
            // or loading failed.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (Object obj) =>
            {
                if (_orderPic == null)
                {
                    return;
                }

                if (obj == null)
                {
                    return;
                }

                //保证个在加载游动态图的时候，有过快的结算动画或准备动画
                if (_orderPic.GetComponent<Image>().sprite != (obj as Sprite))
                {
                    _orderPic.GetComponent<Image>().sprite = obj as Sprite;
                }
                _orderPic.gameObject.SetActiveEx(true);
            }, true);

            // Set before the async load finishes, so a second call while loading still starts its
            // own load.
            _hadSetOrderPic = true;
        }

        /// <summary>
        /// Shows the rank from the game result only if no badge has been requested yet this game.
        /// </summary>
        public void GameWinCheckRankInfo(TableCallGameWin gameWin,int seatId)
        {
            if (!_hadSetOrderPic)
            {
                int rank = DDZGuanEggJiesuanMgr.Instance.GetUserRankBySeatId(gameWin, seatId);
                DisplayYouPic(rank);
            }
        }

        #endregion
        /// <summary>
        /// Hides the badge and clears the flag so the next game's result can show a new one.
        /// </summary>
        public void ResetOrderPic()
        {
            _orderPic.gameObject.SetActiveEx(false);
            _hadSetOrderPic = false;
        }

        /// <summary>
        /// 设置父节点
        /// </summary>
        /// <param name="parent"></param>
        public void SetDisplayParent(Transform parent)
        {
            // Reparenting is skipped when nothing changes; assigning Transform.parent keeps the
            // world position.
            if (transform.parent == parent)
            {
                return;
            }
            transform.parent = parent;
        }
		
        public void ShowJiefengAni(GameObject prefab)
        {
            // The instance is not stored here, so this method has no way to stop or remove it
            // later.
            GameObject obj = GameObject.Instantiate(prefab, _jiefengNode);

            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetJieFengVoiceName(MonoSingleton<DDZGuanEggManager>.Instance.oppositeGender));
        }
    }
}
