/*
 * Drives the card-table view through a game, one coroutine per server message: the deal, the
 * Jiabei start and end, each turn, and the final result. Every handler reads and writes seat and
 * game state on the DLJingdianManager singleton, then sets canNext true once its animations and
 * waits are done. SetCardList lays out the local hand by reusing or creating card objects under a
 * parent transform, marking the dizhu and Zha cards, and starting a staggered deal tween unless
 * the table is reconnecting. The pointer handlers feed card selection into setSelectStat and
 * setSelectEndStat, and lockCards or tuoguan blocks them.
 */
using DDZ;
using DDZ.Table;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace DDZ.UI
{

    public partial class UITableJD_DoubleLandlord : UITableBaseView
    {

        private IEnumerator GameReadyHandler(TableCallGameReady gameReady)
        {

            // Seat ids are 1-based, so seat 1 takes cards0, seat 2 takes cards1 and seat 3 takes
            // cards2. Any other seat id leaves mycards null.
            mycards = null;

            if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == 1)
            {
                mycards = gameReady.cards0;
            }
            else if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == 2)
            {
                mycards = gameReady.cards1;
            }
            else if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == 3)
            {
                mycards = gameReady.cards2;
            }

            // The count from FindZhadanNum only sizes the jizhaeff effect, which runs as its own
            // coroutine alongside the rest of this handler.
            int chuntianCount = DDZJDCardHelper.FindZhadanNum(mycards);

            StartCoroutine(jizhaeff(chuntianCount));


            // Every existing card object is hidden first, because SetCardList only re-activates as
            // many children as there are new cards. Children left over from a larger earlier hand
            // stay hidden.
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                Transform childTrans = myCardsTran.GetChild(i);
                childTrans.gameObject.SetActive(false);
            }

            mycardslist.Clear();

            List<CardInfoGo> cardList;
            cardList = new List<CardInfoGo>();
            for (int i = 0; i < mycards.Count; i++)
            {
                cardList.Add(new CardInfoGo(mycards[i]));
            }
            // The sort has to happen before SetCardList, because child i of myCardsTran shows card
            // i of this list.
            cardList = CardCommonGo.GetCardListSorted(cardList, false);

            // The Zha list has to be filled before SetCardList runs, since SetCardList sets the
            // Zha marker on every child whose cardnum appears in this list.
            mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);

            GameCommon.ColorDebug("第2处刷新", Color.yellow);
            SetCardList(cardList, myCardsTran, mycardslist);



            SoundMgr.Instance.PlayVoice("fapai");
            // Waiting one frame lets the newly activated cards and their deal sequences start
            // before the sound and the select-frame tween are queued.
            yield return null;

            Sequence sequence = DOTween.Sequence();

            // The select frame is placed 1 second later, once the staggered deal tweens from
            // SetCardList have mostly finished.
            sequence.AppendInterval(1f);
            sequence.AppendCallback(() =>
            {
                SetZhaSelectFrame(myCardsTran, myBombSelectFrameTran);
            });


            SoundMgr.Instance.PlayVoice("mopai");
            tipCom.ShowRoomDesc();
            // Both opponents are shown as holding 17 cards at the deal, matching the 17-card
            // threshold SetCardList uses for the narrow layout.
            tipCom.leftSeatCard = 17;
            tipCom.rightSeatCard = 17;

            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);



            // The record list is assigned before cardRecoderDataReady is sent, so listeners
            // reading cardPlayRecordList see this game's data.
            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameReady.myCardNote;

            EventCenter.Instance.SendEvent(EventID.cardRecoderDataReady);

            // If another seat plays first, the handler waits an extra second before allowing the
            // next message. When the local seat starts, canNext is released at once.
            if (gameReady.firstSeat != MonoSingleton<DLJingdianManager>.Instance.mySeatId)
            {
                yield return new WaitForSeconds(1);
                canNext = true;
            }
            else
            {
                canNext = true;
            }
        }


        private IEnumerator StartJiabeiHandler(TableCallStartJiabei startJiabei)
        {
            // After a 0.5 second pause, the local player gets the Jiabei controls with the
            // server's optime, and both opponents show their timer through OpreateAll.
            yield return new WaitForSeconds(0.5f);
            myoperaCom.OpreateStartJiabei(startJiabei.optime);
            leftoperaCom.OpreateAll(startJiabei.optime);
            rightoperaCom.OpreateAll(startJiabei.optime);
            canNext = true;
        }



        private IEnumerator JiabeiEndHandler(TableUserJiaBei userJiaBei)
        {
            string id = "";

            // Only multi values 1, 2 and 4 are mapped. Any other value keeps the BuJiaBei default
            // for the voice line.
            TableVoiceHelper.JiaBeiType type = TableVoiceHelper.JiaBeiType.BuJiaBei;

            switch (userJiaBei.multi)
            {
                case 1:
                    type = TableVoiceHelper.JiaBeiType.BuJiaBei;
                    break;
                case 2:
                    type = TableVoiceHelper.JiaBeiType.JiaBei;
                    break;
                case 4:
                    type = TableVoiceHelper.JiaBeiType.ChaoJiJiaBei;
                    break;
            }

            // hasSuperJiabei stays set across several JiabeiEnd messages until the final one uses
            // it and clears it.
            if (userJiaBei.multi == 4)
            {
                MonoSingleton<DLJingdianManager>.Instance.hasSuperJiabei = true;
            }
            // The seat is matched against my, right and left seat ids in turn. The voice id is
            // then built from the gender of the matching seat.
            if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == userJiaBei.seatId)
            {
                myoperaCom.OutShowJiabei(userJiaBei.multi);
                myPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);
                id = TableVoiceHelper.JiaBei(MonoSingleton<DLJingdianManager>.Instance.myGender, type);

            }
            else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == userJiaBei.seatId)
            {
                rightoperaCom.OutShowJiabei(userJiaBei.multi);
                rightPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);

                id = TableVoiceHelper.JiaBei(MonoSingleton<DLJingdianManager>.Instance.rightGender, type);
            }
            else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == userJiaBei.seatId)
            {
                leftoperaCom.OutShowJiabei(userJiaBei.multi);
                leftPlayerHead.JudgeJiabeiFunc(userJiaBei.multi);

                id = TableVoiceHelper.JiaBei(MonoSingleton<DLJingdianManager>.Instance.leftGender, type);
            }
            if (id != null)
            {
                SoundMgr.Instance.PlayVoice(id);
            }

            // Only the last Jiabei message changes canNext. It is dropped to false during the
            // wait, so no further message is handled until every seat's Jiabei UI is closed.
            if (userJiaBei.jiabei_end)
            {
                canNext = false;
                if (MonoSingleton<DLJingdianManager>.Instance.hasSuperJiabei)
                {
                    // A 4x multiplier seen anywhere in this phase stretches the closing pause from
                    // 0.5 to 1 second. The flag is then reset for the next game.
                    yield return new WaitForSeconds(1);
                    MonoSingleton<DLJingdianManager>.Instance.hasSuperJiabei = false;
                }
                else
                {
                    yield return new WaitForSeconds(0.5f);
                }

                myoperaCom.JiabeiEnd();
                leftoperaCom.JiabeiEnd();
                rightoperaCom.JiabeiEnd();

                canNext = true;

            }
        }

        private IEnumerator NextHandler(TableCallNext callNext)
        {
            //是否是新一轮的游戏
            MonoSingleton<DLJingdianManager>.Instance.isNewRound = callNext.stat.topseat == callNext.stat.nowop || callNext.stat.topseat == 0;

            if (MonoSingleton<DLJingdianManager>.Instance.isNewRound)
            {
                // When the recorder auto-shows, its contents are reset at the start of each new
                // round.
                Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true;
                if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow)
                {
                    topCom.cardMakerCom.ResetCardMaker();
                }


            }

            nextTime = 0;

            //找出轮到的座位，是否是我，否则判断是左边出牌，还是右边出牌
            if (callNext.seatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
            {
                // The local seat counts down its own operation time. Other seats use seenTime, the
                // time shown to observers.
                nextTime = callNext.opTime;
            }
            else
            {
                nextTime = callNext.seenTime;
            }

            if (callNext.seatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
            {
                MonoSingleton<DLJingdianManager>.Instance.isMyOutTurn = true;
                // tipIndex and TempSetOpTime are reset each time the turn reaches the local seat,
                // so hint cycling and time tracking start fresh for this turn.
                this.tipIndex = 0;
                TempSetOpTime = System.DateTime.Now;
                if (MonoSingleton<DLJingdianManager>.Instance.isNewRound)
                {
                    // In a new round, the cards each seat played last round stay on screen for 0.5
                    // seconds, then all three out-card areas are cleared before the turn UI
                    // appears.
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();

                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<DLJingdianManager>.Instance.isNewRound, nextTime, MonoSingleton<DLJingdianManager>.Instance.canCatchCardsServer);
                }
                else
                {
                    // Hints are only computed when the server reports that the local seat can beat
                    // the top cards (canCatchCardsServer == 1). The Tips coroutine is awaited, and
                    // its allTips result is copied into tipCard before the buttons appear.
                    if (MonoSingleton<DLJingdianManager>.Instance.canCatchCardsServer == 1)
                    {
                        yield return DDZJDCardHelperIE.Tips(mycards, MonoSingleton<DLJingdianManager>.Instance.topcards, MonoSingleton<DLJingdianManager>.Instance.topCardTypeId, isBombGoGo);
                        tipCard = DDZJDCardHelperIE.allTips;
                    }

                    myoperaCom.ClearOutCards();
                    myoperaCom.OpreateNextCard(MonoSingleton<DLJingdianManager>.Instance.isNewRound, nextTime, MonoSingleton<DLJingdianManager>.Instance.canCatchCardsServer);
                }
            }
            else if (callNext.seatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
            {
                // Opponent turns follow the same pattern: a new round clears every out area after
                // 0.5 seconds, otherwise only that seat's previous play is cleared.
                if (MonoSingleton<DLJingdianManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OpreateAll(nextTime);

                }
                else
                {

                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OpreateAll(nextTime);
                }
            }
            else if (callNext.seatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
            {
                if (MonoSingleton<DLJingdianManager>.Instance.isNewRound)
                {
                    yield return new WaitForSeconds(0.5f);
                    leftoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards();
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.OpreateAll(nextTime);
                }
                else
                {
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.OpreateAll(nextTime);
                }
            }
            canNext = true;
        }


        private IEnumerator GameWinHandler()
        {
            // Before the visible result sequence begins, the gold-fly effect, wind clearing,
            // bottom-bar state and settlement top bar are triggered, and tuoguan is turned off.
            MonoSingleton<DLJingdianManager>.Instance.PlayGameWinGoldFly();

            ClearWinds();
            bottomCom.UpdateState(199);

            topCom.ForShowJiesuan();
            TuoguanStateSet(false);

            MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.leftCards = MonoSingleton<DLJingdianManager>.Instance.gameWinData.cards;

            // gameWinData.cards is indexed by seat id minus one. A seat with leftover cards has
            // them laid out face up. A seat with none gets the dawanla effect over its head for 2
            // seconds.
            List<int> currentList = MonoSingleton<DLJingdianManager>.Instance.gameWinData.cards[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1];
            if (currentList != null && currentList.Count > 0)
            {
                myoperaCom.ClearOutCards();
                // Unlike the opponent calls, the local seat's call also passes mycardslist, the
                // hand's card components.
                myoperaCom.OutCardsHandler(currentList, mycardslist, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                DLJDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", myPlayerHead.fxHeadUiPos, 2f, false);
            }
            currentList = MonoSingleton<DLJingdianManager>.Instance.gameWinData.cards[MonoSingleton<DLJingdianManager>.Instance.rightSeatId - 1];
            if (currentList != null && currentList.Count > 0)
            {
                rightoperaCom.ClearOutCards();
                rightoperaCom.OutCardsHandler(currentList, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                DLJDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", rightPlayerHead.fxHeadUiPos, 2f, false);
            }

            currentList = MonoSingleton<DLJingdianManager>.Instance.gameWinData.cards[MonoSingleton<DLJingdianManager>.Instance.leftSeatId - 1];
            if (currentList != null && currentList.Count > 0)
            {
                leftoperaCom.ClearOutCards();
                leftoperaCom.OutCardsHandler(currentList, _cardPrefab_M, 0, 0, true);
            }
            else
            {
                DLJDTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", leftPlayerHead.fxHeadUiPos, 2f, false);
            }

            // All out-card areas are grayed and head clicks disabled, so the result view cannot be
            // interacted with.
            myoperaCom.GrayOutAllCard();
            leftoperaCom.GrayOutAllCard();
            rightoperaCom.GrayOutAllCard();

            leftPlayerHead.SwitchHeadClick(false);
            rightPlayerHead.SwitchHeadClick(false);
            myPlayerHead.SwitchHeadClick(false);


            SoundMgr.Instance.MuteBGInTime(6);
            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);
            // The local player is on the dizhu side if their seat is either dizhuSeatId or
            // doubleDizhuSeatId. dizhuwin == 1 is a win for that side and a loss for the other
            // seats, which decides the victory or failure voice.
            if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId || MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
            {
                if (MonoSingleton<DLJingdianManager>.Instance.gameWinData.dizhuwin == 1)
                {
                    SoundMgr.Instance.PlayVoice("victory");
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceDzWin"));
                }
                else
                {
                    SoundMgr.Instance.PlayVoice("failure");
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceDzLose"));
                }
            }
            else
            {
                if (MonoSingleton<DLJingdianManager>.Instance.gameWinData.dizhuwin == 1)
                {
                    SoundMgr.Instance.PlayVoice("failure");
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceNmLose"));
                }
                else
                {
                    SoundMgr.Instance.PlayVoice("victory");
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceNmWin"));
                }

            }

            yield return new WaitForSeconds(1);

            float tempTime = 0;

            // The waits add up before the result effect. For example, topCardTypeId 14 plus
            // showBulletRewardGetEff gives 1 + 1.5 + 1.5 = 4 seconds.
            if (MonoSingleton<DLJingdianManager>.Instance.gameWinData.stat.topCardTypeId == 14)
            {
                tempTime = 1.5f;
            }

            yield return new WaitForSeconds(tempTime);

            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                yield return new WaitForSeconds(1.5f);
            }

            bool selfWin = false;

            float fxShowTimeInterval = 0.6f;

            // A chuntian value above 1 lengthens the win/lose effect and the wait after it from
            // 0.6 to 1.1 seconds, leaving room for the chuntian effect that follows.
            if (MonoSingleton<DLJingdianManager>.Instance.gameWinData.stat.chuntian > 1)
            {
                fxShowTimeInterval = 1.1f;
            }

            // The same side-and-outcome test as the voices picks one of four themed effects. It
            // also records selfWin, which the chuntian voice uses later.
            if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId || MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
            {
                if (MonoSingleton<DLJingdianManager>.Instance.gameWinData.dizhuwin == 1)
                {

                    DLJDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("dzWin"), transform, fxShowTimeInterval);
                    selfWin = true;
                }
                else
                {

                    DLJDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("dzLose"), transform, fxShowTimeInterval);
                }

            }
            else
            {
                if (MonoSingleton<DLJingdianManager>.Instance.gameWinData.dizhuwin == 1)
                {

                    DLJDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("nmLose"), transform, fxShowTimeInterval);
                }
                else
                {

                    DLJDTableFxCtrl.Instance.PlayFx_HML(Singleton<ThemeMgr>.Instance.GetPathByName("nmWin"), transform, fxShowTimeInterval);
                    selfWin = true;
                }
            }


            yield return new WaitForSeconds(fxShowTimeInterval);



            // 这里播放等级相关的结算表现
            {
                // The role effects are played and awaited before DLJDJiesuanMgr parses the
                // game-win message, so settlement processing only starts once they are done.
                yield return PlayJiesuanEffect(MonoSingleton<DLJingdianManager>.Instance.gameWinData.roleEffects);

                MonoSingleton<DLJDJiesuanMgr>.Instance.ParseMsgGameWin();
            }


            if (MonoSingleton<DLJingdianManager>.Instance.gameWinData.stat.chuntian > 1)
            {
                DLJDTableFxCtrl.Instance.PlayFx_HML("chuntian/chuntian.prefab", transform, 2.5f, false);

                string id = TableVoiceHelper.ChunTian(MonoSingleton<DLJingdianManager>.Instance.myGender, selfWin);

                if (id != null)
                {
                    SoundMgr.Instance.PlayVoice(id);
                }
            }
            canNext = true;
        }

        private void ResetMyCards(List<CardInfoGo> cardInfoList, Transform ptrans)
        {
            // First pass: clears the Zha marker on every active card. The outer loop only controls
            // how many times this runs; it does not pick cards.
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                for (int j = 0; j < ptrans.childCount; j++)
                {
                    if (ptrans.GetChild(j).gameObject.activeSelf)
                    {
                        JDCardEndgameClickable currentJDCardEndgameClickable = ptrans.GetChild(j).GetComponent<JDCardEndgameClickable>();
                        currentJDCardEndgameClickable.SetZhaShow(false);
                    }

                }

            }

            // Second pass: turns the Zha marker back on for any child, active or not, whose
            // cardnum is in mycardZhaList.
            for (int j = 0; j < ptrans.childCount; j++)
            {
                JDCardEndgameClickable currentJDCardEndgameClickable = ptrans.GetChild(j).GetComponent<JDCardEndgameClickable>();
                for (int n = 0; n < mycardZhaList.Count; n++)
                {
                    if (currentJDCardEndgameClickable.cardnum == mycardZhaList[n])
                    {
                        currentJDCardEndgameClickable.SetZhaShow(true);
                    }
                }
            }
        }


        private void ClearSendCardAni()
        {
            // The deal tweens were given ids "0" to "n-1" in SetCardList, so killing ids by list
            // index stops each one without completing it. Clearing the list keeps the next deal's
            // ids in step.
            if (sequences != null && sequences.Count > 0)
            {
                for (int i = 0; i < sequences.Count; i++)
                {
                    DOTween.Kill(i.ToString(), false);
                }
                sequences.Clear();
            }
        }


        private void SetCardList(List<CardInfoGo> cardInfoList, Transform ptrans, List<JDCardEndgameClickable> savelist, bool initShow = true, List<CardInfoGo> baseCardInfoList = null)
        {
            List<Transform> panelList = new List<Transform>();
            // A null list or missing prefab returns before savelist is cleared, so the caller's
            // saved components are left as they were.
            if (cardInfoList == null || _cardPrefab == null)
            {

                return;
            }


            savelist.Clear();
            JDCardEndgameClickable dcc;

            // The dizhu marker is only shown when the local seat is one of the two dizhu seats.
            bool ddzAni = (MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId || MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId);



            List<int> roundList = new List<int>();

            // Running deal tweens are killed before any panel is reset, so an old sequence cannot
            // move a panel after it is reused.
            ClearSendCardAni();
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                // Existing children are reused in order. panel.DOComplete finishes tweens without
                // an id, such as the scale-back started from an OnComplete, before the panel is
                // normalized.
                if (i < ptrans.childCount)
                {
                    Transform trans = ptrans.GetChild(i);

                    Transform panel = trans.Find("Panel");
                    panel.DOComplete();
                    panel.LocalNormalize();
                    dcc = trans.GetComponent<JDCardEndgameClickable>();
                }
                else
                {
                    Transform trans = Instantiate(_cardPrefab, ptrans).transform;
                    trans.LocalNormalize();

                    dcc = trans.gameObject.AddComponent<JDCardEndgameClickable>();
                    // Pointer listeners are only attached when a card object is created under
                    // myCardsTran. Reused cards keep the listeners they already have, so none are
                    // added twice.
                    if (ptrans == myCardsTran)
                    {

                        EventTriggerListener.GetListener(dcc.gameObject).onPointerDown += OnPointerDown_Handler;
                        EventTriggerListener.GetListener(dcc.gameObject).onPointerUp += OnPointerUp_Handler;
                        EventTriggerListener.GetListener(dcc.gameObject).onPointerEnter += OnPointerEnter_Handler;
                    }
                }
                savelist.Add(dcc);
                dcc.SetCardInfoByNum(cardInfoList[i].ServerNum, initShow);
                dcc.gameObject.SetActive(true);
                // With no base-card list, each card is reset, deselected and its panel added to
                // the deal animation. With a list, matching cards get their panels hidden for the
                // base-card coroutine instead.
                if (baseCardInfoList == null)
                {
                    dcc.ResetLocalPosition();
                    dcc.SetSelected(false, false);
                    Transform ptt = dcc.transform.Find("Panel");
                    panelList.Add(ptt);

                    ptt.SetTransActive(true);
                }
                else
                {
                    // Each card is compared with base cards from index roundList.Count onward. A
                    // card index is recorded at most once, and no more than 3 indices are
                    // collected in total.
                    for (int j = roundList.Count; j < baseCardInfoList.Count; j++)
                    {
                        if ((cardInfoList[i].ServerNum == baseCardInfoList[j].ServerNum) && (roundList.IndexOf(i) == -1) && roundList.Count < 3)
                        {

                            dcc.SetSelected(false, false);
                            dcc.transform.Find("Panel").SetTransActive(false);
                            roundList.Add(i);

                        }
                    }

                }

                // Dizhu, LanZha and Zha markers are cleared on every card laid out here. The loops
                // below set them again only where they apply.
                dcc.SetDizhuShow(false);
                dcc.SetLanZhaShow(false);
                dcc.SetZhaShow(false);

            }

            basecardIndexList.Clear();
            // The field now refers to roundList itself. When there were no base cards, this is an
            // empty list.
            basecardIndexList = roundList;

            if (baseCardInfoList != null)
            {
                GameCommon.ColorDebug($"本次数量为{cardInfoList.Count},{roundList.Count}", Color.yellow);
                // isPlayAddBaseCardAni chooses between the fade-in and drop animation for base
                // cards and the version that only restores the other cards. In the second version,
                // the base-card panels stay hidden.
                if (isPlayAddBaseCardAni)
                {
                    StartCoroutine(AddBaseCards(cardInfoList, ptrans, roundList));
                }
                else
                {
                    StartCoroutine(AddBaseCards_DoubleLandlord(cardInfoList, ptrans, roundList));
                }
            }

            // The dizhu marker goes on the child at the last card's index. For 20 cards that is
            // child 19.
            int dizhuIndex = cardInfoList.Count - 1;
            if (dizhuIndex > -1 && dizhuIndex < ptrans.childCount)
            {
                ptrans.GetChild(dizhuIndex).GetComponent<JDCardEndgameClickable>().SetDizhuShow(ddzAni);
            }


            for (int j = 0; j < ptrans.childCount; j++)
            {
                dcc = ptrans.GetChild(j).GetComponent<JDCardEndgameClickable>();
                if (mycardZhaList != null)
                {
                    for (int n = 0; n < mycardZhaList.Count; n++)
                    {
                        if (dcc.cardnum == mycardZhaList[n])
                        {
                            dcc.SetZhaShow(true);
                        }
                    }
                }



            }

            // On reconnect, the deal animation is skipped and panels stay at the normalized
            // positions set above.
            if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                int ptransNum = panelList.Count;
                GameCommon.ColorDebug($"本次数量为{ptransNum}", Color.yellow);
                for (int id = 0; id < ptransNum; id++)
                {
                    Transform currentPanel = panelList[id];

                    Vector3 localPosition = Vector3.zero;

                    currentPanel.DOKill(false);

                    currentPanel.localPosition = Vector3.zero;
                    currentPanel.localScale = Vector3.one;

                    currentPanel.rotation = new Quaternion(0, 0, 0, 0);

                    Sequence sequence = DOTween.Sequence();

                    if (sequences == null)
                    {
                        sequences = new List<Sequence>();
                    }
                    sequences.Add(sequence);



                    // The start delay grows faster than linearly with the card's position. With 17
                    // cards, card 1 waits about 0.0065 s, card 4 about 0.066 s and card 16 about
                    // 0.98 s (0.01 × 26 × 64 / 17), so cards near the end arrive in a quick burst.
                    sequence.AppendInterval(0.01f * (id + 10) * Mathf.Pow(id, 1.5f) / ptransNum);
                    // Each panel rises from 300 units below its place, overshoots 20 right and 30
                    // up, then settles at its resting local position over 0.3 seconds.
                    Vector3[] wayPoint = new Vector3[3] { localPosition - new Vector3(0, 300, 0), localPosition + new Vector3(20f, 30f, 0f), localPosition };

                    sequence.Append(currentPanel.DOLocalPath(wayPoint, 0.3f, PathType.Linear).SetEase(Ease.OutQuart));
                    sequence.Join(currentPanel.DORotate(new Vector3(0, 0, 0), 0.3f, RotateMode.Fast));

                    // While it moves, the scale goes to 1.4 over 0.15 seconds, then the OnComplete
                    // callback brings it back to 1 over the next 0.15 seconds.
                    sequence.Join(currentPanel.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.15f).OnComplete(() =>
                    {
                        currentPanel.DOScale(new Vector3(1f, 1f, 1f), 0.15f);
                    }));

                    sequence.SetId(id.ToString());


                    // The panel is put at the first waypoint and tilted -40 degrees straight away,
                    // so it waits off-screen and rotated until its interval runs out.
                    currentPanel.localPosition = wayPoint[0];

                    currentPanel.Rotate(0, 0, -40f);
                }
            }

            //根据需要调整格子大小
            GridLayoutGroup currentLayout = myCardsTran.GetComponent<GridLayoutGroup>();
            // The cell size depends on the local hand's size, whichever parent was laid out. More
            // than 17 cards on a non-wide screen uses narrowSpace.
            if (mycards.Count > 17 && !GameCommon.IsWideScreen())
            {
                currentLayout.cellSize = narrowSpace;
            }
            else
            {
                currentLayout.cellSize = wideSpace;

            }
        }


        private IEnumerator AddBaseCards(List<CardInfoGo> cardInfoList, Transform ptrans, List<int> basecardIndexList)
        {

            // After a 0.05 second wait, each card in the given index list gets the base-card
            // initial display, fades from alpha 0 to 1 over 0.25 seconds, and runs its drop
            // animation. The other cards are reset to their normal place.
            yield return new WaitForSeconds(0.05f);
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                JDCardEndgameClickable dcc = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                if (basecardIndexList.IndexOf(i) == -1)
                {
                    dcc.ResetLocalPosition();
                    dcc.SetSelected(false, false);
                    Transform ptt = dcc.transform.Find("Panel");
                    ptt.SetTransActive(true);

                    ptt.LocalNormalize();
                }
                else
                {

                    dcc.SetBaseCardAniInitShow();
                    CanvasGroup canvasGroup = dcc.gameObject.GetOrAddComponent<CanvasGroup>();
                    canvasGroup.alpha = 0;
                    DOTween.To(() => { return canvasGroup.alpha; },
                                           x => { canvasGroup.alpha = x; },
                                           1, 0.25f)
                                       .SetEase(Ease.Linear);

                    dcc.SetBaseCardDownAni();
                }

            }

            // Pointer input stays blocked for 1.5 seconds while the base cards animate.
            lockCards = true;
            yield return new WaitForSeconds(1.5f);
            lockCards = false;
        }


        private IEnumerator AddBaseCards_DoubleLandlord(List<CardInfoGo> cardInfoList, Transform ptrans, List<int> basecardIndexList)
        {

            // Only cards outside the index list are restored. The base-card panels hidden in
            // SetCardList are left hidden, and input is still locked for 1.5 seconds.
            yield return new WaitForSeconds(0.05f);
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                JDCardEndgameClickable dcc = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                if (basecardIndexList.IndexOf(i) == -1)
                {
                    dcc.ResetLocalPosition();
                    dcc.SetSelected(false, false);
                    Transform ptt = dcc.transform.Find("Panel");
                    ptt.SetTransActive(true);

                    ptt.LocalNormalize();
                }

            }

            lockCards = true;
            yield return new WaitForSeconds(1.5f);
            lockCards = false;
        }

        private void ResetDizhuIconShow()
        {
            // For a dizhu-side player, the last active card in the hand gets the dizhu marker;
            // this is found by scanning from the end so hidden trailing children are skipped.
            bool ddzAni = (MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId || MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId);
            if (!ddzAni)
            {
                return;
            }

            for (int i = myCardsTran.childCount - 1; i >= 0; i--)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    myCardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>().SetDizhuShow(ddzAni);
                    break;
                }
            }
        }

        #region 扑克手牌事件
        public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan)
            {
                return;
            }
            // The pressed card becomes the selection start. Calling the enter handler right away
            // makes the pressed card the end as well, so a plain tap selects that one card.
            idnexCards = go.GetComponent<JDCardEndgameClickable>();
            OnPointerEnter_Handler(go, eventData);
        }

        public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            if (lockCards || tuoguan)
            {
                return;
            }
            // Releasing the pointer finishes the selection, then signals that the tip-cards button
            // should update.
            setSelectEndStat();
            EventCenter.Instance.SendEvent(EventID.showTipCardsBtn);

            SoundMgr.Instance.PlayVoice("click_cards");
        }

        private void OnPointerEnter_Handler(GameObject go, PointerEventData eventData)
        {
            // Hover only extends a selection after a press has set idnexCards, so moving over
            // cards without pressing does nothing.
            if (idnexCards == null)
            {
                return;
            }
            if (lockCards || tuoguan)
            {
                return;
            }
            endindexCards = go.GetComponent<JDCardEndgameClickable>();


            setSelectStat();
        }
        #endregion
    }
}
