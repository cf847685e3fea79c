/*
 * Handles the local player's actions on the fast-chip table and prepares the view when it is
 * enabled. The actions are starting a game from the chip picker, cycling hint combinations,
 * validating and sending a play, and animating a bomb settlement. OnEnable lays out the panels,
 * shows or hides the chip picker and the entry-card badge, and starts LoadRes. LoadRes loads
 * prefabs one after another and sets isinitfinsh and canNext only at its very end. Update polls
 * HandleMessage every frame, but only once isinitfinsh is set. Hinting, sending and selection all
 * read the active card objects in mycardslist. SendCardsMsg uses the manager's ccrc so at most one
 * play is sent per turn.
 */
using UnityEngine;
using DDZ;
using System.Collections.Generic;
using System;
using System.Collections;
using System.Linq;
using DG.Tweening;
using UnityEngine.UI;
using Newtonsoft.Json;
using EvmeTia;
namespace DDZ.UI{
    public partial class UITableGoFastChip : UITableBaseView
    {
        /// <summary>
        /// Starts the chosen chip level. If the entry-card badge is visible, the entry-card window
        /// opens first and the start request waits 2.2 s. Otherwise the request goes out at once.
        /// btn.eventID is 1-based: eventID 1 picks signInChoices[0] and eventID 2 picks
        /// signInChoices[1]. An eventID of 0, or one above the number of choices, throws when the
        /// list is indexed.
        /// </summary>
        void OnSelectChipStartGame(MButton btn)//点击开始游戏
        {
            if (goFastRuChangKa.activeSelf)
            {
                // "dashi" is the same card type that OnEnable counts to decide whether the badge
                // is visible.
                RuChangKaType rucangING = new RuChangKaType() { kaType = "dashi" };
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGiftRuChangKaPOSAni>(null, rucangING);
                // The callback runs after a 2.2 s interval, so the start request goes out only
                // once the entry-card window has been on screen for that time. The button is
                // captured, so the callback uses the choice that was clicked.
                Sequence seq = DOTween.Sequence();
                seq.AppendInterval(2.2f);
                seq.AppendCallback(() =>
                {
                     // Reads the enter-room result when the callback runs, not at click time, so
                     // any update that arrives during the 2.2 s wait is used.
                     GoFastEnterRoomResult enterRoom = Singleton<GoFastContrlMgr>.Instance.goFastEnterRoomResult;
                     Singleton<GoFastContrlMgr>.Instance.SendStartRoomReq(enterRoom.roomId, enterRoom.signInChoices[btn.eventID - 1].signInType);
                     selectChip.SetActiveEx(false);
                     // Live streaming is started only for one exact channel name. streamType is 1
                     // when the control manager reports control on, and 2 otherwise. Value 0 is
                     // never sent from here.
                     if (Singleton<AppInfoManager>.Instance.GetChannelName().Equals("TUYOOZB"))
                     {
                         //推流类型 0-原画;1-视角控制;2-全局控制
                         int streamType = MonoSingleton<TalnotiaZBControlMgr>.Instance.IsZBControlOn ? 1 : 2;

                         MonoSingleton<LiveStreamingMgr>.Instance.SendMsgStartLiveo(streamType, true);
                     }
                });
            }
            else
            {
                // Same request as the delayed branch, without the wait: it sends the start
                // request, hides the chip picker and, on the matching channel, starts the stream.
                GoFastEnterRoomResult enterRoom = Singleton<GoFastContrlMgr>.Instance.goFastEnterRoomResult;
                Singleton<GoFastContrlMgr>.Instance.SendStartRoomReq(enterRoom.roomId, enterRoom.signInChoices[btn.eventID - 1].signInType);
                selectChip.SetActiveEx(false);
                if (Singleton<AppInfoManager>.Instance.GetChannelName().Equals("TUYOOZB"))
                {
                    //推流类型 0-原画;1-视角控制;2-全局控制
                    int streamType = MonoSingleton<TalnotiaZBControlMgr>.Instance.IsZBControlOn ? 1 : 2;

                    MonoSingleton<LiveStreamingMgr>.Instance.SendMsgStartLiveo(streamType, true);
                }
                
            }
            
        }

        /// <summary>
        /// 炸弹结算动画
        /// </summary>
        /// <param name="loseChips"></param>
        /// <param name="duration"></param>
        /// <returns></returns>
        public IEnumerator BombLoseScoreFly(Dictionary<int, List<long>> loseChips, float duration)//炸弹结算动画
        {
            // Runs in two passes over the same dictionary. The first pass starts the score flight
            // on each seat. After duration seconds, the second pass updates the coin displays.
            // Keys 1001 to 1004 are the view slots for self, left, right and opposite. Each value
            // list needs at least four entries: [0] score, [1] final coins, [2] lastgolds, [3]
            // winchip. Keys outside 1001 to 1004 are skipped.
            for (int i = 0; i < loseChips.Count; i++)
            {
                // ElementAt walks the dictionary in its enumeration order. Both passes call it the
                // same way, so they visit the seats in the same order.
                var item = loseChips.ElementAt(i);
                int seat = item.Key;
                long score = item.Value[0];
                long lastgolds = item.Value[2];
                long winchip = item.Value[3];
                // The local slot always animates. The three other slots are skipped while their
                // seat is in STATE_CHECK. DicWin must hold an entry for every key that gets
                // animated.
                if (seat == 1001)
                {
                    // winchip and lastgolds are narrowed from long to int, so values beyond the
                    // int range wrap around.
                    myoperaCom.FlyScore(score, (int)winchip,(int)lastgolds,MonoSingleton<GoFastChipManager>.Instance.DicWin[seat]);
                }
                else if (seat == 1002)
                {
                    // The state check looks up the seat by leftSeatId in tableseatDict. A missing
                    // entry throws KeyNotFoundException.
                    if (MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.leftSeatId].state != (int)eTablePlayerState.STATE_CHECK)
                    {
                        {
                            leftoperaCom.FlyScore(score, (int)winchip,(int)lastgolds,MonoSingleton<GoFastChipManager>.Instance.DicWin[seat]);
                        }
                    }
                }
                else if (seat == 1003)
                {
                    if (MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.rightSeatId].state != (int)eTablePlayerState.STATE_CHECK)
                    {
                        {
                            rightoperaCom.FlyScore(score, (int)winchip,(int)lastgolds,MonoSingleton<GoFastChipManager>.Instance.DicWin[seat]);
                        }
                    }
                }
                else if (seat == 1004)
                {
                    if (MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId].state != (int)eTablePlayerState.STATE_CHECK)
                    {
                        {
                            oppositeoperaCom.FlyScore(score, (int)winchip,(int)lastgolds,MonoSingleton<GoFastChipManager>.Instance.DicWin[seat]);
                        }
                    }
                }
            }
            // Pauses between the two passes, so the coin totals change only after the score flight
            // has had duration seconds.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(duration);
            for (int i = 0; i < loseChips.Count; i++)
            {
                var item = loseChips.ElementAt(i);
                int seat = item.Key;
                long wincoins = item.Value[1];
                if (seat == 1001)
                {
                    // Only the local slot passes true to the coin coroutine. Each seat's coroutine
                    // runs on its own, so the totals can finish at different times.
                    StartCoroutine(myoperaCom.playerinfo.ResetPlayerTCoinCoroutine(wincoins, true));
                }
                else if (seat == 1002)
                {
                    if (MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.leftSeatId].state != (int)eTablePlayerState.STATE_CHECK)
                    {
                        {
                            StartCoroutine(leftoperaCom.playerinfo.ResetPlayerTCoinCoroutine(wincoins));
                        }

                    }
                }
                else if (seat == 1003)
                {
                    if (MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.rightSeatId].state != (int)eTablePlayerState.STATE_CHECK)
                    {
                        {
                            StartCoroutine(rightoperaCom.playerinfo.ResetPlayerTCoinCoroutine(wincoins));
                        }

                    }
                }
                else if (seat == 1004)
                {
                    if (MonoSingleton<GoFastChipManager>.Instance.tableseatDict[MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId].state != (int)eTablePlayerState.STATE_CHECK)
                    {
                        {
                            StartCoroutine(oppositeoperaCom.playerinfo.ResetPlayerTCoinCoroutine(wincoins));
                        }

                    }
                }
            }
            // Waits one more frame before the coroutine ends.
            yield return null;
        }


        /// <summary>
        /// Shows the next hint combination each time it is called. tipsindex wraps to 0 when it is
        /// past the end or negative. With three hints, successive calls show 0, 1, 2, 0 and so on.
        /// An empty tipCard does nothing.
        /// </summary>
        private void TipsCardsHandler()
        {
            if (tipCard.Count < 1)
                return;
            if (tipsindex >= tipCard.Count || tipsindex < 0)
                tipsindex = 0;

            List<int> cards = tipCard[tipsindex];
            // Every card is deselected first. Each card's gray state is set from lockCards, so
            // while the hand is locked the whole hand turns gray and only the hinted cards are
            // ungrayed below.
            foreach (var item in mycardslist)
            {
                item.SetSelected(false,true);
                item.SetCardGray(lockCards);
            }

            // For each hinted number, the first active, not yet selected card with that number is
            // picked. Already-selected cards are skipped, so a number that repeats in a hint
            // selects a different card each time.
            foreach (var i in cards)
            {
                foreach (var item in mycardslist)
                {
                    if (item.cardnum == i && !item.IsSelected() && item.gameObject.activeSelf)
                    {
                        item.SetCardGray(false);
                        item.SetSelecting(false);
                        item.SetSelected(true,true);
                        break;
                    }
                }
            }
            // Moves to the next combination after the current one is shown, so the next call shows
            // the next hint.
            tipsindex++;

            SoundMgr.Instance.PlayVoice("btn_click_positive");


            // When the hand is locked, idnexCards and endindexCards are cleared after a hint is
            // applied.
            if (lockCards)
            {
                idnexCards = null;
                endindexCards = null;
            }
        }
        
        /// <summary>
        /// Collects the selected cards and the whole active hand, then asks
        /// GoFastCardHelper.CanSend whether they beat the manager's topcards. On success it sends
        /// the play and updates the hand. On failure it shows a tip. The click sound plays in both
        /// cases.
        /// </summary>
        private void sendCardsHandler()
        {
            List<int> cards = GetSelectCards();
            List<int> allcards = new List<int>();
            foreach (var item in mycardslist)
            {
                if (item.gameObject.activeSelf)
                    allcards.Add(item.cardnum);
            }
            if (GoFastCardHelper.CanSend(cards, MonoSingleton<GoFastChipManager>.Instance.topcards, allcards))
            {
                SendCardsMsg(cards);
                myoperaCom.ClearOutCards(true);
                myoperaCom.TiChuPaiHide();

                // The remaining count is clamped at zero. For example, 17 cards in hand with 5
                // played gives 12.
                int cardCount = Math.Max(0, allcards.Count - cards.Count);
                myoperaCom.playerinfo.SetCardCount(cardCount);

                // The play animation gets the played numbers and the card objects before the hand
                // list is trimmed below.
                myoperaCom.OutCardsHandlerFront(cards, mycardslist, _cardPrefab_M,false);

                // Walks backwards so that RemoveAt never shifts an index the loop has not reached
                // yet. Every hand entry whose number equals a played number is removed.
                for (int i = allcards.Count - 1; i >= 0; i--)
                {
                    bool isin = false;
                    for (int j = 0; j < cards.Count; j++)
                    {
                        if (allcards[i] == cards[j])
                        {
                            isin = true;
                            break;
                        }
                    }
                    if (isin)
                        allcards.RemoveAt(i);
                }
                // Layout is fitted to the remaining cards before the hand objects are refreshed
                // from the same list.
                FitHandCards(allcards);
                UpdateMyHandCards(allcards);
                // A successful play ends the locked-hand state and clears the gray on every card
                // object.
                lockCards = false;
                foreach (var g in mycardslist)
                {
                    g.SetCardGray(false);
                }
            }
            else
            {
                // The second argument is true when there is no top card or the list is empty,
                // which means the local player is leading. The helper picks the tip text from that
                // flag.
                GameCommon.ShowTips(GoFastCardHelper.ErrorCardsTipsMsg(cards,MonoSingleton<GoFastChipManager>.Instance.topcards == null || MonoSingleton<GoFastChipManager>.Instance.topcards.Count ==0));
            }
            //暂时先播放一个点击按钮的音效
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }

        /// <summary>
        /// Sends at most one play per ccrc value. curSendCardCCRC is stored after sending, so a
        /// second call with the same ccrc returns early. Sending is possible again once the
        /// manager's ccrc changes.
        /// </summary>
        void SendCardsMsg(List<int> sendcards)
        {
            if (curSendCardCCRC == MonoSingleton<GoFastChipManager>.Instance.ccrc)
                return;
            TableMsgSender.Instance.SendMsg_PlayCard(sendcards, MonoSingleton<GoFastChipManager>.Instance.tableInfo.roomId, MonoSingleton<GoFastChipManager>.Instance.tableInfo.tableId, MonoSingleton<GoFastChipManager>.Instance.mySeatId, MonoSingleton<GoFastChipManager>.Instance.ccrc);
            curSendCardCCRC = MonoSingleton<GoFastChipManager>.Instance.ccrc;
        }

        /// <summary>
        /// Returns the numbers of active, selected cards in mycardslist order. It returns an empty
        /// list when nothing is selected.
        /// </summary>
        List<int> GetSelectCards()
        {
            List<int> cards = new List<int>();
            foreach (var item in mycardslist)
            {
                if (item.IsSelected() && item.gameObject.activeSelf)
                    cards.Add(item.cardnum);
            }
            return cards;
        }

        /// <summary>
        /// Runs on every enable. It sets the layout, starts the background music, starts resource
        /// loading, and, unless the client is reconnecting, prepares the chip picker.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();

            // A UIViewResize component is added on each enable.
            gameObject.AddComponent<UIViewResize>();

            // The tiaofu panel follows the view's left offset, with a fixed y of 145. The bottom
            // background is stretched to the screen width and a height of 62.
            float leftOffset = transform.GetComponent<RectTransform>().offsetMin.x;
            bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(leftOffset, 145);
            transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 62);
            Singleton<RealNameVerifiedMgr>.Instance.NewPlayerTimeLimitedTipInTable();
            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);
            // This class's LoadRes and the card-effect manager's LoadRes run as separate
            // coroutines. initData is given the hand and fire transforms at once, without waiting
            // for either load.
            StartCoroutine(LoadRes());
            StartCoroutine(MonoSingleton<DDZTableCardEff>.Instance.LoadRes());
            MonoSingleton<DDZTableCardEff>.Instance.initData(myCardsTran, myCardsFireTran, null);
            MonoSingleton<ScenesMgr>.Instance.closeBlur(false);
            //每次进入牌桌刷新一次任务
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
            if (MonoSingleton<RedPointMgr>.Instance.bpSwitch == -1)//气球
            {
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("balloonParty");
            }
            MonoSingleton<TableManager>.Instance.CurPlayMode = "bdk";
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>(true);
            // On a reconnect the chip picker stays hidden. The badge, the limit text and the score
            // values are left unchanged.
            if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
            {
                selectChip.SetActiveEx(false);
            }
            else
            {
                selectChip.SetActiveEx(true);
                DDZ_2024_UI_biaodeikuai_shifojixu.SetActiveEx(false);
                // The room limit text comes from the stored enter-room result.
                limiteDes.text = Singleton<GoFastContrlMgr>.Instance.goFastEnterRoomResult.roomLimit;
                //判断房间最低底分及是否使用急速入场卡
                if (Singleton<GoFastContrlMgr>.Instance.chipModeMinChip > UserData.Instance.chip && MonoSingleton<RuChangKaMgr>.Instance.GetEntryTicketsNumByType("dashi")>0)
                {
                    // The badge shows only when the room's minimum chip is above the user's chips
                    // and at least one "dashi" card is owned. Counts above 99 show as "99+": 150
                    // gives "99+", and 7 gives "7".
                    int rcknum = MonoSingleton<RuChangKaMgr>.Instance.GetEntryTicketsNumByType("dashi");
                    goFastRuChangKa.SetActiveEx(rcknum > 0);
                    if (rcknum > 99)
                    {
                        goFastRuChangKaTxt.text = "99+";
                    }
                    else
                    {
                        goFastRuChangKaTxt.text = rcknum.ToString();
                    }
                }
                else
                {
                    goFastRuChangKa.SetActiveEx(false);
                }
                // Clears the manager's score string and sets current coin to "0" before a fresh
                // game.
                MonoSingleton<GoFastChipManager>.Instance.scoreString.Clear();
                MonoSingleton<GoFastChipManager>.Instance.currentCoin = "0";
            }
        }

        /// <summary>
        /// Each load is awaited before the next one starts. The effect camera with its post-process
        /// object, and the paoche effect, are created only while their fields are null, so later
        /// enables reuse them. isinitfinsh and canNext are set only after every load and
        /// PreLoadAllEffect finish, which keeps Update from handling messages earlier.
        /// </summary>
        IEnumerator LoadRes()
        {
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), pref =>
            {
                _cardPrefab = pref as GameObject;
            });
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject), pref =>
            {
                _cardPrefab_M = pref as GameObject;
            });

            // Found once before the callbacks run. The effect camera and the post-process object
            // are created under this transform.
            var cameraTrans = transform.Find("Camera");
            if (_effectCameraObj == null)
            {
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), pref =>
                {
                    _effectCameraObj = Instantiate(pref as GameObject, cameraTrans);
                    _effectCamera = _effectCameraObj.GetComponent<Camera>();
                    // playingEffectCount is reset when the effect camera is created.
                    playingEffectCount = 0;
                    // Puts the effect camera at the UI camera's position.
                    _effectCamera.transform.position = MonoSingleton<DDZUIMgr>.Instance.uicamera.transform.position;
                });
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject), pref =>
                {
                    Instantiate(pref as GameObject, cameraTrans);
                });
            }
            if (paocheEff == null)
            {
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/DDZ_Biaodekuai_paoche/DDZ_Biaodekuai_paoche.prefab", typeof(GameObject), pref =>
                {
                    paocheEff = Instantiate(pref as GameObject, transform);
                    paocheEff.SetActiveEx(false);
                });
            }
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(HEART_BREAK_PREFAB, typeof(GameObject), pref =>
            {
                _heartBreak = pref as GameObject;
            });
            // Captured for the callback, which returns early if the prefab or this root is null.
            Transform preRoot = transform;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(RESULT_GOLD_FLY_PREFAB_JINBIDUI, typeof(GameObject), pref =>
            {
                if (pref == null || preRoot == null)
                {
                    return;
                }

                // The gold-fly object is created from the prefab, placed under the view, given
                // TableGoldFly and started hidden.
                GameObject item = Instantiate(pref as GameObject);
                if (item == null)
                {
                    return;
                }

                item.transform.SetParent(preRoot);
                _fxFlyPrefab_jinbidui = item.transform;
                _fxFlyPrefab_jinbidui.gameObject.AddComponent<TableGoldFly>().InitUi();

                // The added Canvas uses its own sort order of 2 instead of its parent's.
                var canvas = _fxFlyPrefab_jinbidui.gameObject.AddComponent<Canvas>();
                canvas.overrideSorting = true;
                canvas.sortingOrder = 2;

                item.SetActiveEx(false);
            });
            const string FUHUO_TIPS_EFF = "EffPref/DDZ_biaodekuai_fuhuo_Tips/DDZ_biaodekuai_fuhuo_Tips.prefab";
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(FUHUO_TIPS_EFF, typeof(GameObject), pref =>
            {
                // The returned prefab asset itself is set inactive. It is not an instance.
                _fuhuoTipEff = pref as GameObject;
                _fuhuoTipEff.SetActiveEx(false);
            });
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(TOU_YOU_PREFAB, typeof(GameObject), pref =>
            {
                _touyouEffectPrefab = pref as GameObject;
            }, false, false);
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(TOU_YOU_DABAICHUI_PREFAB, typeof(GameObject), pref =>
            {
                _touyouDabaichuiEffectPrefab = pref as GameObject;
            }, false, false);
            // Effects are preloaded last, after every prefab above has loaded.
            yield return PreLoadAllEffect();
            isinitfinsh = true;
            canNext = true;
        }

        /// <summary>
        /// Polls the message queue every frame once loading has finished. Before that, queued
        /// messages wait.
        /// </summary>
        private void Update()
        {
            if (isinitfinsh)
                HandleMessage();
        }
        
    }
}
