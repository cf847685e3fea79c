/*
 * Drives the guided tutorial's card table through one game: coroutine handlers react to deal,
 * doubling, turn and result messages by updating the three seats' operation panels, heads, sounds
 * and effects, and each one sets canNext to true once its waits are done. Seat ids, landlord
 * seats, turn state and result data are read from and written to the DLJingdianManager singleton
 * that all handlers share. Dealing goes through SetCardList, which reuses or creates card objects
 * under a parent, marks bomb and landlord cards and plays a staggered fly-in for each card. Base
 * cards added later are handled by one of two follow-up coroutines, which lock selection for 1.5
 * s. Pointer handlers turn presses and drags over the player's cards into a selection, but only
 * cards listed in guideSelectCards can be picked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DDZ.Table;
using DG.Tweening;
using QFramework;

namespace DDZ.UI
{
    /// <summary>
    /// 新手引导专用牌桌视图
    /// </summary>
    public partial class GuideUITableJD_DL : UITableBaseView
    {
        #region 事件回调逻辑

        /// <summary>
        /// Builds the player's hand from the deal message: seat id 1, 2 or 3 picks cards0, cards1
        /// or cards2, so seat ids are one-based here.
        /// </summary>
        private IEnumerator GameReadyHandler(TableCallGameReady gameReady)
        {
            // 引导模式下手动初始化手牌
            mycards = null;
            if(MonoSingleton<DLJingdianManager>.Instance.mySeatId == 1){
                mycards = gameReady.cards0;
            }else if(MonoSingleton<DLJingdianManager>.Instance.mySeatId == 2){
                mycards = gameReady.cards1;
            }else if(MonoSingleton<DLJingdianManager>.Instance.mySeatId == 3){
                mycards = gameReady.cards2;
            }

            // The count from FindZhadanNum goes to the jizhaeff coroutine, which runs alongside
            // this one.
            int Power= DDZJDCardHelper.FindZhadanNum(mycards);
            StartCoroutine(jizhaeff(Power));

            // Every existing card object is hidden first; SetCardList then reactivates only as
            // many children as there are cards, so leftovers from a larger earlier hand stay
            // hidden.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }

            mycardslist.Clear();

            List<CardInfoGo> showCardList = new List<CardInfoGo>();
            for (int i = 0; i < mycards.Count; i++)
            {
                showCardList.Add(new CardInfoGo(mycards[i]));
            }
            // Cards are wrapped and sorted before display, so the child order under myCardsTran
            // follows the sorted order, not the server order kept in mycards.
            showCardList = CardCommonGo.GetCardListSorted(showCardList, false);

            //保存我的手牌里面有几个炸弹
            mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);

            //添加手牌
            GameCommon.ColorDebug("第2处刷新", Color.yellow);
            SetCardList(showCardList, myCardsTran, mycardslist);
            //播放发牌音效
            SoundMgr.Instance.PlayVoice("fapai");
            // Yields one frame before scheduling the bomb frame; the sequence then waits a further
            // 1 s before SetZhaSelectFrame runs.
            yield return null;
            //灰色选中底框
            Sequence squence = DOTween.Sequence(); //序列Sequence
            squence.AppendInterval(1.0f);
            squence.AppendCallback(()=>{
                SetZhaSelectFrame(myCardsTran, myBombSelectFrameTran);
            });

            SoundMgr.Instance.PlayVoice("mopai");

            //牌桌信息
            tipCom.ShowRoomDesc();

            // Each opponent starts with 17 cards, and the same counts are pushed to the left and
            // right panels.
            tipCom.leftSeatCard = 17;
            tipCom.rightSeatCard = 17;
            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
            // The deal message's card record replaces the shared recorder list, and the event
            // tells listeners to redraw it.
            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameReady.myCardNote;
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
            // A 1 s pause before canNext is set happens only when another seat plays first; when
            // the player leads, canNext is set at once.
            if (gameReady.firstSeat != MonoSingleton<DLJingdianManager>.Instance.mySeatId)
            {
                yield return new WaitForSeconds(1.0f);

                //动画执行完成后解锁
                canNext = true;
            }
            else
            {
                //发牌结束
                canNext = true;
            }
        }

        /// <summary>
        /// Waits 0.5 s, then starts the doubling countdown on all three panels with the same
        /// optime: the player's panel through OpreateStartJiabei, the two others through
        /// OpreateAll.
        /// </summary>
        private IEnumerator StartJiabeiHandler(TableCallStartJiabei startJiabei)
        {
            //玩家数据同步需要点时间
            yield return new WaitForSeconds(0.5f);

            myoperaCom.OpreateStartJiabei(startJiabei.optime);
            leftoperaCom.OpreateAll(startJiabei.optime);
            rightoperaCom.OpreateAll(startJiabei.optime);
            canNext = true;
        }

        /// <summary>
        /// Shows one seat's doubling choice. multi 1, 2 and 4 map to the three voice types, and any
        /// other value keeps BuJiaBei. The seat is matched against my, right and left seat ids in
        /// that order, and that seat's panel, head badge and gendered voice are updated.
        /// </summary>
        private IEnumerator JiabeiEndHandler(TableUserJiaBei userJiaBei)
        {
            string soundName = "";
            TableVoiceHelper.JiaBeiType jiabeiType = TableVoiceHelper.JiaBeiType.BuJiaBei;
            switch (userJiaBei.multi)
            {
                // 不加倍
                case 1:
                    jiabeiType = TableVoiceHelper.JiaBeiType.BuJiaBei;
                    break;
                // 加倍
                case 2:
                    jiabeiType = TableVoiceHelper.JiaBeiType.JiaBei;
                    break;
                // 超级加倍
                case 4:
                    jiabeiType = TableVoiceHelper.JiaBeiType.ChaoJiJiaBei;
                    break;
            }

            // 有人选了真超加倍
            if (userJiaBei.multi == 4)
            {
                // 本局显示超级加倍
                MonoSingleton<DLJingdianManager>.Instance.hasSuperJiabei = true;
            }

            // 如果是自己加倍，自己显示
            if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == userJiaBei.seatId)
            {
                // 自己显示加倍状态
                myoperaCom.OutShowJiabei(userJiaBei.multi);
                // 自己头像的加倍显示
                myPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                // 显示自己超级加倍声音
                soundName = TableVoiceHelper.JiaBei(MonoSingleton<DLJingdianManager>.Instance.myGender, jiabeiType);
            }
            // 右家加倍                                                     
            else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == userJiaBei.seatId)
            {
                // 显示右家加倍状态
                rightoperaCom.OutShowJiabei(userJiaBei.multi);
                // 显示右家头像加倍
                rightPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                // 显示右家超级加倍声音 
                soundName = TableVoiceHelper.JiaBei(MonoSingleton<DLJingdianManager>.Instance.rightGender, jiabeiType);
            }
            // 左家加倍
            else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == userJiaBei.seatId)
            {
                // 显示左家加倍状态
                leftoperaCom.OutShowJiabei(userJiaBei.multi);
                // 显示左家头像加倍
                leftPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                // 显示左家超级加倍声音
                soundName = TableVoiceHelper.JiaBei(MonoSingleton<DLJingdianManager>.Instance.leftGender, jiabeiType);
            }
            if (soundName != null)
            {
                // 播放加倍声音
                SoundMgr.Instance.PlayVoice(soundName);
            }

            // 加倍结束
            if (userJiaBei.jiabei_end)
            {
                // 等待期间先锁住
                canNext = false;

                // 有高倍，额外等1.0s
                if (MonoSingleton<DLJingdianManager>.Instance.hasSuperJiabei)
                {
                    // canNext stays false through this wait. hasSuperJiabei, set by any multi of
                    // 4, stretches the final pause to 1 s instead of 0.5 s and is cleared here,
                    // the only place these handlers reset it.
                    yield return new WaitForSeconds(1.0f);
                    MonoSingleton<DLJingdianManager>.Instance.hasSuperJiabei = false;
                }
                // 无高倍，正常停留等待0.5s
                else
                {
                    yield return new WaitForSeconds(0.5f);
                }

                // 隐藏所有加倍UI状态；
                myoperaCom.JiabeiEnd();
                // Doubling UI is hidden on all three panels only after the pause, so the last
                // choice stays visible for it.
                leftoperaCom.JiabeiEnd();
                rightoperaCom.JiabeiEnd();

                // 全部加倍完成后解锁
                canNext = true;
            }

        }

        // 轮到出牌
        private IEnumerator NextHandler(TableCallNext callNext)
        {
            // 判断是不是一轮新的出牌，如果是新的一轮则为true
            MonoSingleton<DLJingdianManager>.Instance.isNewRound = (callNext.stat.topseat == callNext.stat.nowop || callNext.stat.topseat == 0);

            // 新的一轮，重置出牌记录器
            if (MonoSingleton<DLJingdianManager>.Instance.isNewRound)
            {
                // 此时轮到第一个人出牌，记录器可以被显示
                Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true;
                // 如果自动展开打开，则开始新的记牌器记录
                if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow)
                {
                    // A round counts as new when the seat holding the top play is the one now to
                    // act, or when topseat is 0; e.g. topseat 2 and nowop 2 give true. On a new
                    // round the recorder may be shown, and the card maker is reset only when
                    // auto-show is on.
                    topCom.cardMakerCom.ResetCardMaker();
                }
            }

            // The countdown length is opTime when the turn is the player's own and seenTime when
            // it is either opponent's.
            nextTime = 0;
            if (callNext.seatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
            {
                nextTime = callNext.opTime;
            }
            else
            {
                nextTime = callNext.seenTime;
            }

            // 轮到自己
            if (callNext.seatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
            {
                // Marks the player's turn, restarts the hint cycle at index 0 and records the
                // local time the turn began.
                MonoSingleton<DLJingdianManager>.Instance.isMyOutTurn = true;
                tipIndex = 0;
                TempSetOpTime = DateTime.Now;
                // 新的一回合
                if (MonoSingleton<DLJingdianManager>.Instance.isNewRound)
                {
                    // On a new round, all three played-card areas are cleared after 0.5 s, so the
                    // previous round's cards stay visible briefly before the panel opens with
                    // isNewRound true.
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();

                    // 操作自己
                    myoperaCom.OpreateNextCard(MonoSingleton<DLJingdianManager>.Instance.isNewRound, nextTime, MonoSingleton<DLJingdianManager>.Instance.canCatchCardsServer);
                }
                else
                // 非新的一回合
                {
                    // 可以要起
                    if (MonoSingleton<DLJingdianManager>.Instance.canCatchCardsServer == 1 )
                    {
                        // 开始自动提示
                         yield return DDZJDCardHelperIE.Tips(mycards, MonoSingleton<DLJingdianManager>.Instance.topcards, MonoSingleton<DLJingdianManager>.Instance.topCardTypeId, isBombGoGo);

                        // Yielding the Tips coroutine runs it to completion before allTips is
                        // read, so tipCard gets the full hint list. Hints are computed only when
                        // canCatchCardsServer is 1; otherwise tipCard keeps its earlier value.
                        tipCard = DDZJDCardHelperIE.allTips;
                    }

                    // 清除上一次出牌
                    myoperaCom.ClearOutCards();
                    //操作自己
                    myoperaCom.OpreateNextCard(MonoSingleton<DLJingdianManager>.Instance.isNewRound, nextTime, MonoSingleton<DLJingdianManager>.Instance.canCatchCardsServer);
                }
            }
            // 轮到左家
            else if (callNext.seatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
            {
                // 新的一回合
                if (MonoSingleton<DLJingdianManager>.Instance.isNewRound)
                {
                    // Left and right turns follow the same pattern: a new round waits 0.5 s and
                    // clears every area, otherwise only the acting seat's previous play is
                    // cleared, and then OpreateAll starts that seat's countdown.
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();

                    // 操作左家
                    leftoperaCom.OpreateAll(nextTime);
                }
                else
                // 非新的一回合
                {
                    // 清除上一次出牌
                    leftoperaCom.ClearOutCards();
                    // 操作左家
                    leftoperaCom.OpreateAll(nextTime);
                }
            }
            // 轮到右家
            else if (callNext.seatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
            {
                // 新的一回合
                if (MonoSingleton<DLJingdianManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    leftoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    rightoperaCom.ClearOutCards();

                    // 操作右家
                    rightoperaCom.OpreateAll(nextTime);
                }
                else
                // 非新的一回合
                {
                    // 清除上一次出牌
                    rightoperaCom.ClearOutCards();
                    // 操作右家
                    rightoperaCom.OpreateAll(nextTime);
                }
            }

            // Reached on every branch, including a seatId that matches none of the three seats.
            canNext = true;
        }

        // 胜负判断
        private IEnumerator GameWinHandler()
        {
            // 金币飞走
            MonoSingleton<DLJingdianManager>.Instance.PlayGameWinGoldFly();

            //先把风吹掉
            ClearWinds();

            bottomCom.UpdateState(199);

            topCom.ForShowJiesuan();

            TuoguanStateSet(false);
            //直接保存剩余手牌数据
            MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.leftCards = MonoSingleton<DLJingdianManager>.Instance.gameWinData.cards;

            List<int> tempWinCardList = null;
            // gameWinData.cards is indexed by seat id minus one, e.g. seat 3 reads cards[2]. A
            // seat with cards left has them laid out in its played area, and a seat with none gets
            // the dawanla effect over its head for 2 s instead.
            tempWinCardList = MonoSingleton<DLJingdianManager>.Instance.gameWinData.cards[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1];
            if (tempWinCardList != null && tempWinCardList.Count > 0)
            {
                myoperaCom.ClearOutCards();
                myoperaCom.OutCardsHandler(tempWinCardList, mycardslist, _cardPrefab_M,0,0,true);
            }
            else
            {
                DLJDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", myPlayerHead.fxHeadUiPos, 2.0f,false);
            }
            
            // The right and left seats follow the same rule, using the overload without the
            // player's card list.
            tempWinCardList = MonoSingleton<DLJingdianManager>.Instance.gameWinData.cards[MonoSingleton<DLJingdianManager>.Instance.rightSeatId - 1];
            if (tempWinCardList != null && tempWinCardList.Count > 0)
            {
                rightoperaCom.ClearOutCards();
                rightoperaCom.OutCardsHandler(tempWinCardList, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                DLJDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", rightPlayerHead.fxHeadUiPos, 2.0f,false);
            }
            

            tempWinCardList = MonoSingleton<DLJingdianManager>.Instance.gameWinData.cards[MonoSingleton<DLJingdianManager>.Instance.leftSeatId - 1];
            if (tempWinCardList != null && tempWinCardList.Count > 0)
            {
                leftoperaCom.ClearOutCards();
                leftoperaCom.OutCardsHandler(tempWinCardList, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                DLJDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", leftPlayerHead.fxHeadUiPos, 2.0f,false);
            }

            // Once the remaining cards are laid out, every panel's cards are greyed and clicks on
            // all three heads are switched off.
            myoperaCom.GrayOutAllCard();
            leftoperaCom.GrayOutAllCard();
            rightoperaCom.GrayOutAllCard();
            
            leftPlayerHead.SwitchHeadClick(false);
            rightPlayerHead.SwitchHeadClick(false);
            myPlayerHead.SwitchHeadClick(false);

            // Background music is muted for 6 s while the result voices play.
            SoundMgr.Instance.MuteBGInTime(6f);

            SoundMgr.Instance.PlayBGAudio("bgm_table",false,true);

            // 自己是地主
            if(MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId || MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
            {
                // The player is on the landlord side when they hold dizhuSeatId or
                // doubleDizhuSeatId. dizhuwin 1 gives landlords the win voices and the other side
                // the lose voices, and any other value gives the reverse.
                if (MonoSingleton<DLJingdianManager>.Instance.gameWinData.dizhuwin == 1)
                {
                    SoundMgr.Instance.PlayVoice("victory",null);
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceDzWin"),null);
                }
                else
                {
                    SoundMgr.Instance.PlayVoice("failure",null);
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceDzLose"),null);
                }
            }
            else if (MonoSingleton<DLJingdianManager>.Instance.gameWinData.dizhuwin == 1)
            {
                SoundMgr.Instance.PlayVoice("failure",null);
                SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceNmLose"),null);
            }
            else
            {
                SoundMgr.Instance.PlayVoice("victory",null);
                SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceNmWin"),null);
            }
            // 停留一下
            yield return new WaitForSeconds(1.0f);
            
            // The pauses add up: 1 s, plus 1.5 s when stat.topCardTypeId is 14, plus 1.5 s when
            // showBulletRewardGetEff is set, plus the effect duration. E.g. type 14, no bullet
            // effect and chuntian 2 give 1 + 1.5 + 1.1 = 3.6 s before ParseMsgGameWin.
            float _time = 0;
            if (MonoSingleton<DLJingdianManager>.Instance.gameWinData.stat.topCardTypeId == 14)
            {
                _time = 1.5f;
            }
            yield return new WaitForSeconds(_time);


            // 如果精彩牌局需要中断
            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                yield return new WaitForSeconds(1.5f);
            }
            
            bool selfWin = false;
            //特效
            float duration = MonoSingleton<DLJingdianManager>.Instance.gameWinData.stat.chuntian >1?1.1f:0.6f;
            // The same landlord test as for the voices picks one of four themed effects shown on
            // this view's transform, and selfWin records whether the player's side won, for the
            // chuntian voice below.
            if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId || MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
            {
                if (MonoSingleton<DLJingdianManager>.Instance.gameWinData.dizhuwin == 1)
                {
                    DLJDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("dzWin"),transform, duration,false);
                    selfWin = true;
                }
                else
                {
                    DLJDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("dzLose"),transform,duration,false);
                }
            }
            else
            {
                if (MonoSingleton<DLJingdianManager>.Instance.gameWinData.dizhuwin == 1)
                {
                    DLJDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("nmLose"),transform,duration,false);
                }
                else
                {
                    DLJDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("nmWin"),transform,duration,false);
                    selfWin = true;
                }
            }
            yield return new WaitForSeconds(duration);

            // 将胜负推送给结算界面管理器
            MonoSingleton<DLJDJiesuanMgr>.Instance.ParseMsgGameWin();

            // The chuntian effect and voice play only after the result has been passed on, and
            // only when stat.chuntian is above 1, using the player's gender and selfWin.
            if (MonoSingleton<DLJingdianManager>.Instance.gameWinData.stat.chuntian >1)
            {
                DLJDTableFxCtrl.Instance.PlayFx_HML("chuntian/chuntian.prefab", transform, 2.5f,false);
                string chunTianSoundName = TableVoiceHelper.ChunTian(MonoSingleton<DLJingdianManager>.Instance.myGender, selfWin);
                if (chunTianSoundName != null)
                {
                    SoundMgr.Instance.PlayVoice(chunTianSoundName);
                }
            }

            // canNext is set only after every wait above has finished.
            canNext = true;
        }

        #endregion

        #region 扑克相关

        /// <summary>
        /// Re-marks bomb cards under ptrans. First, each active child's bomb mark is cleared; this
        /// inner pass repeats once per entry in cardInfoList, so an empty list skips the clearing.
        /// Then each child, active or not, whose cardnum appears in mycardZhaList is marked.
        /// </summary>
        private void ResetMyCards(List<CardInfoGo> cardInfoList, Transform ptrans)
        {
            for (int i = 0; i < cardInfoList.Count; ++i)
            {
                for (int j = 0; j < ptrans.childCount; j++)
                {
                    if (ptrans.GetChild(j).gameObject.activeSelf)
                    {
                        JDCardEndgameClickable script = ptrans.GetChild(j).GetComponent<JDCardEndgameClickable>();
                        script.SetZhaShow(false);
                    }                
                }
            }

            for (int j = 0; j < ptrans.childCount; j++)
            {
                JDCardEndgameClickable script = ptrans.GetChild(j).GetComponent<JDCardEndgameClickable>();
                for (int k = 0; k < mycardZhaList.Count; k++)
                {
                    if (script.cardnum == mycardZhaList[k])
                    {
                        script.SetZhaShow(true);
                    }
                }
            }
        }

        /// <summary>
        /// Stops the deal tweens that SetCardList starts, which it tags with the id i.ToString().
        /// Ids 0 to sequences.Count - 1 are killed without completing, so panels stay where they
        /// are, and the list is then emptied; fapaiSequences is not touched.
        /// </summary>
        private void ClearSendCardAni()
        {
            if (sequences != null && sequences.Count > 0)
            {
                for (int i = 0; i < sequences.Count; i++)
                {
                    DOTween.Kill(i.ToString(), false);
                }
                sequences.Clear();
            }
        }

        /// <summary>
        /// Shows cardInfoList as card objects under ptrans and fills savelist with their scripts in
        /// the same order. Children are reused by index, and new ones come from _cardPrefab; only
        /// new children under myCardsTran get pointer listeners, so reused cards never get them
        /// twice. Without baseCardInfoList it lays out a fresh hand with visible panels and a deal
        /// animation; with one, the matching base cards are hidden and a base-card coroutine
        /// reveals or leaves them.
        /// </summary>
        private void SetCardList(List<CardInfoGo> cardInfoList, Transform ptrans, List<JDCardEndgameClickable> savelist, bool initShow = true,
            List<CardInfoGo> baseCardInfoList = null)
        {
            // 用来记录发牌动画的粒子
            List<Transform> cardPanelList = new List<Transform>();

            // A null list or prefab returns before savelist is cleared, which leaves its previous
            // contents in place.
            if (cardInfoList == null || _cardPrefab == null)
            {
                return;
            }
            savelist.Clear();

            JDCardEndgameClickable cardScript;
            //自己是否为地主
            bool showdiandizhuIcon = ((MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId) ||
                                 (MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId));

            List<int> baseCardIndexList = new List<int>();

            // Running deal tweens are killed first so they cannot move panels that are about to be
            // reused.
            ClearSendCardAni();

            for (int i = 0; i < cardInfoList.Count; i++)
            {
                if (i < ptrans.childCount)
                {
                    Transform child = ptrans.GetChild(i);
                    Transform panel = child.Find("Panel");
                    // DOComplete jumps any running tween on the reused panel to its end before its
                    // transform is normalised.
                    panel.DOComplete();
                    panel.LocalNormalize();
                    cardScript = child.GetComponent<JDCardEndgameClickable>();
                }
                else
                {
                    Transform child = GameObject.Instantiate(_cardPrefab, ptrans).transform;
                    child.LocalNormalize();
                    cardScript = child.gameObject.AddComponent<JDCardEndgameClickable>();
                    if (ptrans == myCardsTran)
                    {
                        EventTriggerListener.GetListener(cardScript.gameObject).onPointerDown += OnPointerDown_Handler;
                        EventTriggerListener.GetListener(cardScript.gameObject).onPointerUp += OnPointerUp_Handler;
                        EventTriggerListener.GetListener(cardScript.gameObject).onPointerEnter += OnPointerEnter_Handler;
                    }

                }
                savelist.Add(cardScript);
                cardScript.SetCardInfoByNum(cardInfoList[i].ServerNum, initShow);
                cardScript.gameObject.SetActive(true);

                // 无前置牌堆，用于手牌
                if (baseCardInfoList == null)
                {
                    // 位置复位
                    cardScript.ResetLocalPosition();
                    cardScript.SetSelected(false, false);
                    // Panel显示
                    Transform panel = cardScript.transform.Find("Panel");
                    cardPanelList.Add(panel);
                    panel.SetTransActive(true);
                }
                // 有前置牌堆，用于手牌后续添加
                else
                {
                    // Base cards are matched in order: the search starts at the number already
                    // found, each hand index is recorded once, and at most three are recorded.
                    // E.g. base ServerNums [9, 9, 5] against a hand that shows both 9s before the
                    // 5 records the two 9s, then the 5.
                    for (int j2 = baseCardIndexList.Count; j2 < baseCardInfoList.Count; j2++)
                    {
                        if (cardInfoList[i].ServerNum == baseCardInfoList[j2].ServerNum && baseCardIndexList.IndexOf(i) == -1 && baseCardIndexList.Count < 3)
                        {
                            cardScript.SetSelected(false, false);
                            cardScript.transform.Find("Panel").SetTransActive(false);
                            baseCardIndexList.Add(i);
                        }
                    }
                }

                // Landlord, SetLanZhaShow and bomb marks are cleared on every shown card, and the
                // landlord and bomb marks are set again below.
                cardScript.SetDizhuShow(false);
                cardScript.SetLanZhaShow(false);
                cardScript.SetZhaShow(false);
            }

            basecardIndexList.Clear();
            // The old index list is cleared, and the field then points at this call's list, the
            // same list the base-card coroutine receives.
            basecardIndexList = baseCardIndexList;

            // 加载附加牌堆
            if (baseCardInfoList != null)
            {
                GameCommon.ColorDebug($"本次数量为{cardInfoList.Count},{baseCardIndexList.Count}", Color.yellow);
                // isPlayAddBaseCardAni picks AddBaseCards, which fades and drops the base cards
                // in, or AddBaseCards_DoubleLandlord, which only resets the other cards.
                if (isPlayAddBaseCardAni)
                {
                    StartCoroutine(AddBaseCards(cardInfoList, ptrans, baseCardIndexList));
                }
                else
                {
                    StartCoroutine(AddBaseCards_DoubleLandlord(cardInfoList, ptrans, baseCardIndexList));
                }
            }

            // The landlord flag goes on the last card shown, e.g. index 19 for 20 cards, and is
            // switched on only when the player is a landlord; the index check skips an empty list.
            int index = cardInfoList.Count - 1;
            // 服务器最后一张牌打上地主flag（主角才显示）
            if (index > -1 && index < ptrans.childCount)
            {
                JDCardEndgameClickable cardScript2 = ptrans.GetChild(index).GetComponent<JDCardEndgameClickable>();
                // 头顶地主标记
                cardScript2.SetDizhuShow(showdiandizhuIcon);
            }

            // 炸弹标记
            for (int i = 0; i < ptrans.childCount; i++)
            {
                cardScript = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                // Bomb marks are matched by cardnum over all children, including hidden ones left
                // over from a larger hand.
                if (mycardZhaList != null)
                {
                    for (int k = 0; k < mycardZhaList.Count; k++)
                    {
                        if (cardScript.cardnum == mycardZhaList[k])
                        {
                            cardScript.SetZhaShow(true);
                        }
                    }
                }
            }
			//重连时不做发牌动画
            if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                // The deal animation is skipped on reconnect. Only panels collected in the
                // no-base-card path animate, so adding base cards never replays it.
                int dealCardCount = cardPanelList.Count;

                GameCommon.ColorDebug($"本次数量为{dealCardCount}", Color.yellow);
                for (int i = 0; i < dealCardCount; ++i)
                {
                    Transform currentPanel = cardPanelList[i];

                    Vector3 targetPos = Vector3.zero;
                    currentPanel.DOKill(false);
                    currentPanel.localPosition = Vector3.zero;//发牌阶段panel脱离，手牌选中首尾相连会奇怪
                    currentPanel.localScale = Vector3.one;
                    currentPanel.rotation = new Quaternion(0f, 0f, 0f, 0f);

                    Sequence currentSequence = DOTween.Sequence();
                    if (sequences == null) sequences = new List<Sequence>();
                    sequences.Add(currentSequence);

                    // The delay grows faster than linearly with position: 0.01 × (i + 10) × i^1.5
                    // / count. For 17 cards, i = 0 starts at once, i = 4 after about 0.07 s and i
                    // = 16 after about 0.98 s.
                    currentSequence.AppendInterval(0.01f * (i + 10) * Mathf.Pow(i, 1.5f) / dealCardCount);

                    Vector3[] pathArray = new Vector3[3];
                    // Each panel travels a straight-line path from 300 units below, past a point
                    // 20 right and 30 up, to its rest position.
                    pathArray[0] = targetPos - new Vector3(0, 300, 0);
                    pathArray[1] = targetPos + new Vector3(20, 30, 0);
                    pathArray[2] = targetPos;

                    currentSequence.Append(currentPanel.DOLocalPath(pathArray, 0.3f, PathType.Linear, PathMode.Full3D, 10).SetEase(Ease.OutQuart));
                    currentSequence.Join(currentPanel.DORotate(new Vector3(0f, 0f, 0f), 0.3f));
                    // While it moves, the panel rotates back to zero and scales up to 1.4 over
                    // 0.15 s; a separate tween then brings it back to 1 over the next 0.15 s.
                    currentSequence.Join(currentPanel.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.15f).OnComplete(() => { currentPanel.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.15f); }));

                    // This id is what ClearSendCardAni uses to kill the sequence by index.
                    currentSequence.SetId(i.ToString());

                    // The start pose, 300 units below and tilted -40 degrees on z, is applied
                    // after the sequence is built, and the panel holds it through its delay.
                    currentPanel.localPosition = pathArray[0];
                    currentPanel.Rotate(0f, 0f, -40f);

                    fapaiSequences.Add(currentSequence);
                }
            }

            GridLayoutGroup gridLayout = myCardsTran.GetComponent<GridLayoutGroup>();
            // More than 17 cards on a screen that is not wide uses the narrower cell size, e.g. 20
            // cards after taking the base cards. The size follows mycards, not cardInfoList, and
            // is always applied to myCardsTran.
            if (mycards.Count > 17 && !GameCommon.IsWideScreen())
            {
                gridLayout.cellSize = narrowSpace;
            }
            else
            {
                gridLayout.cellSize = wideSpace;
            }
        }

        /// <summary>
        /// After 0.05 s, restores each non-base card's position, selection and panel. For each
        /// index in basecardIndexList it runs the base-card intro, fading alpha from 0 to 1 over
        /// 0.25 s while SetBaseCardDownAni plays. Children are read by index, so they must line up
        /// with cardInfoList as SetCardList left them.
        /// </summary>
        private IEnumerator AddBaseCards(List<CardInfoGo> cardInfoList, Transform ptrans, List<int> basecardIndexList)
        {
            yield return new WaitForSeconds(0.05f);
            for (int i = 0; i < cardInfoList.Count; ++i)
            {
                var script = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                // 非底牌复位
                if (basecardIndexList.IndexOf(i) == -1)
                {
                    script.ResetLocalPosition();
                    script.SetSelected(false, false);
                    Transform panel = script.transform.Find("Panel");
                    panel.SetTransActive(true);
                    panel.LocalNormalize();
                }
                else
                {
                   
                    script.SetBaseCardAniInitShow();
                    CanvasGroup canvasGroup = CommonTools.GetOrAddComponent<CanvasGroup>(script.gameObject);
                    canvasGroup.alpha = 0;
                    DOTween.To(() => { return canvasGroup.alpha; }, x => { canvasGroup.alpha = x; }, 1, 0.25f).SetEase(Ease.Linear);
                    // 底牌飞下来
                    script.SetBaseCardDownAni();
                }
            }

            // Selection is blocked for 1.5 s through lockCards, which all three pointer handlers
            // check.
            lockCards = true;
            yield return new WaitForSeconds(1.5f);
            lockCards = false;
        }

        /// <summary>
        /// Resets non-base cards in the same way, but base cards get no intro here, so their panels
        /// stay hidden as SetCardList left them; selection is still locked for 1.5 s.
        /// </summary>
        private IEnumerator AddBaseCards_DoubleLandlord(List<CardInfoGo> cardInfoList, Transform ptrans, List<int> basecardIndexList)
        {
            yield return new WaitForSeconds(0.05f);
            for (int i = 0; i < cardInfoList.Count; ++i)
            {
                var script = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                // 非底牌复位
                if (basecardIndexList.IndexOf(i) == -1)
                {
                    script.ResetLocalPosition();
                    script.SetSelected(false, false);
                    Transform panel = script.transform.Find("Panel");
                    panel.SetTransActive(true);
                    panel.LocalNormalize();
                } 
            }
            lockCards = true;
            yield return new WaitForSeconds(1.5f);
            lockCards = false;
        }

        #endregion

        #region 牌的选中相关

        /// <summary>
        /// Puts the landlord flag on the last active card under myCardsTran, searching from the end
        /// and stopping at the first active child. When the player is not a landlord it returns at
        /// once and leaves existing flags alone.
        /// </summary>
        private void ResetDizhuIconShow()
        {
            // 自己的方位是否为地主角色
            bool showdiandizhuIcon = ((MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId) ||
                                 (MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId));
            // 不显示地主标记（不是地主角色，无需刷新）
            if (showdiandizhuIcon == false)
            {
                return;
            }

            for (int i = myCardsTran.childCount - 1; i >= 0; i--)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    JDCardEndgameClickable cardScript = myCardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>();
                    cardScript.SetDizhuShow(showdiandizhuIcon);
                    break;
                }
            }
        }

        #endregion
        

        /// <summary>
        /// 设置引导选中牌列表（外部覆盖式设置）
        /// </summary>
        public void SetGuideSelectCards(object param)
        {
            // A param that is not a List<GameObject> sets guideSelectCards to null.
            guideSelectCards = param as List<GameObject>;
        }

        #region 事件处理

        public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            // 正在发牌中不能选牌
            if (lockCards)
            {
                return;
            }
            // 托管下不能选牌
            if (tuoguan)
            {
                return;
            }

            // A press records the pressed card as the start of a drag selection, then runs the
            // enter handler so the pressed card itself counts.
            idnexCards = go.GetComponent<JDCardEndgameClickable>();
            OnPointerEnter_Handler(go, eventData);
        }

        public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            // 正在发牌中不能选牌
            if (lockCards)
            {
                return;
            }
            // 托管下不能选牌
            if (tuoguan)
            {
                return;
            }

            // Release ends the selection, sends UI_TABLE_SELECT_CARDS and plays the click sound;
            // nothing happens while lockCards or tuoguan is set.
            setSelectEndStat();

            

            // 刷新提示信息，以及要起的信息
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SELECT_CARDS);

            // 播放点击选牌声音
            SoundMgr.Instance.PlayVoice("click_cards");
            
        }

        private void OnPointerEnter_Handler(GameObject go, PointerEventData eventData)
        {
            // A start card from a press is needed, so moving over cards without one does nothing.
            if (idnexCards == null)
            {
                return;
            }
            // 正在发牌中不能选牌
            if (lockCards)
            {
                return;
            }
            // 托管下不能选牌
            if (tuoguan)
            {
                return;
            }

            // 引导模式特殊处理：只有当前指定的牌可以选中
            if (!guideSelectCards.Contains(go))
            {
                return;
            }

            // Only a card in guideSelectCards becomes the end card, and setSelectStat then works
            // from idnexCards and endindexCards.
            endindexCards = go.GetComponent<JDCardEndgameClickable>();
            setSelectStat();
        }
        #endregion
    }

}
