/*
 * Handles part of a three-seat card table view. It plays the selected cards, cycles hint
 * suggestions, resets seats and effects at the start of a match, and lays out and loads resources
 * when the view is enabled. OnEnable arranges the layout, opens any pending radar windows and
 * starts LoadRes. LoadRes sets isinitfinsh after its loads, and from then on Update calls
 * HandleMessage every frame. SendCardsHandlerNormal reads the selected cards and works out a card
 * type, which it may adjust against the previous hand. It then checks the play with one of two
 * helpers, chosen by isBombGoGo, and either sends it, offers a choice of card groupings, or
 * rejects it and clears the selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace DDZ.UI
{
    public partial class UITableLongWangDou : UITableBaseView
    {
        #region AIJV

        /// <summary>
        /// Opens the radar window without passing any match data.
        /// </summary>
        public void ShowRadarEmpty()
        {
            MonoSingleton<DDZUIMgr>.Instance
                .OpenWindow<UISniperAnchorRadarView>();
        }

        /// <summary>
        /// Returns a point on an arc from start to end. x and z follow a straight line, and y adds
        /// 4·height·(t − t²) to the linear y, so the lift is zero at t=0 and t=1 and equals height
        /// at t=0.5. Example: start y 0, end y 2, height 3, t 0.5 gives 1 + 3 = 4.
        /// </summary>
        public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
        {
            float Func(float x)
            {
                return 4 * (-height * x * x + height * x);
            }

            var mid = Vector3.Lerp(start, end, t);
            return new Vector3(mid.x, Func(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
        }

        /// <summary>
        /// Finds the head whose seat uid equals streamId, checking my seat, then left, then right.
        /// Any id that matches none of them falls back to the right head. Only one effect instance
        /// is kept, because the previous one is destroyed first.
        /// </summary>
        void SniperAnchorPlaySniperEffect2(int streamId)
        {
            Transform pos = null;
            if (streamId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId]
                .uid)
            {
                pos = myPlayerHead.sniperAnchorPos;
            }
            else if (streamId == MonoSingleton<LWDManager>.Instance
                .tableseatDict[MonoSingleton<LWDManager>.Instance.leftSeatId].uid)
            {
                pos = leftPlayerHead.sniperAnchorPos;
            }
            else if (streamId == MonoSingleton<LWDManager>.Instance
                .tableseatDict[MonoSingleton<LWDManager>.Instance.rightSeatId].uid)
            {
                pos = rightPlayerHead.sniperAnchorPos;
            }
            else
            {
                pos = rightPlayerHead.sniperAnchorPos;
            }

            if (sniperAnchorObj)
            {
                Destroy(sniperAnchorObj);
            }

            // The effect is parented under the target anchor but keeps its world transform, and
            // the tween then overwrites its position every step.
            sniperAnchorObj = Instantiate(sniperAnchorFx, pos, true);
            sniperAnchorObj.SetActive(true);
            Animator animator = sniperAnchorObj.GetComponent<Animator>();
            animator.Play("DDZ_UI_touxiang_jvjizhubo_start", 0, 0f);
            // A tween from 0 to 1 over one second, eased InSine, flies the effect along a height-3
            // arc from FXBox to the anchor. Both ends are re-read every step, so a moving head is
            // still reached. On completion it calls Play(0) on the same animator.
            DOTween.To(value =>
                    {
                        sniperAnchorObj.transform.position = Parabola(FXBox.transform.position, pos.position, 3, value);
                    }
                    , 0, 1, 1).SetEase(Ease.InSine)
                .onComplete += () => { animator.Play(0); };
        }

        /// <summary>
        /// Destroys the current effect if one exists, so StartSupei can call this whether or not an
        /// effect was ever spawned.
        /// </summary>
        void SniperAnchorFXReset()
        {
            if (sniperAnchorObj)
            {
                Destroy(sniperAnchorObj);
            }
        }

        #endregion

        /// <summary>
        /// Does nothing when no guide is attached to the table.
        /// </summary>
        private void GuideCantAfford()
        {
            if (tableGuide != null)
            {
                tableGuide.SwitchSkipOpGuideShow();
            }
        }

        private void GuideReSelectCards()
        {
            if (tableGuide != null)
            {
                tableGuide.SwitchReSelectCardsGuideShow();
            }
        }

        /// <summary>
        /// Does nothing when the reward component is absent.
        /// </summary>
        private void ShowBFReward()
        {
            if (tableBFGetReward != null)
            {
                tableBFGetReward.ShowReward();
            }
        }

        private void BFChatGetForever()
        {
        }

        private void BFChatGetTryOut(int countdown)
        {
        }

        /// <summary>
        /// Puts the tip and top bars back to state 199 and asks listeners to refresh the stage
        /// info. It then clears the refund display on all three heads and switches
        /// isGoLaiziPlayMode off.
        /// </summary>
        private void ReturnFakeTable()
        {
            tipCom.UpdateState(199); //回到正常的tipcomment
            topCom.UpdateState(199); //回到正常的topcomment
            EventCenter.Instance.SendEvent(MyEvent.LWD_UpdateStageUiInfos);
            myPlayerHead.ResetRefund();
            leftPlayerHead.ResetRefund();
            rightPlayerHead.ResetRefund();
            MonoSingleton<LWDManager>.Instance.isGoLaiziPlayMode = false; //立即生效
        }

        /// <summary>
        /// Resets the seats, operation bars, effects and icons before a new match. An
        /// enableBaseCardItem of 1 hides the base-card type display, and any other value shows it.
        /// The sniper matching radar opens when streamerId &gt; 0 and closes otherwise. The
        /// defending radar is only opened here, never closed.
        /// </summary>
        private void StartSupei(int enableBaseCardItem)
        {
            ClearWinds();
            myoperaCom.UpdateState(0);
            leftoperaCom.UpdateState(0);
            rightoperaCom.UpdateState(0);
            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            myPlayerHead.MyHeadReset();
            SniperAnchorFXReset();
            if (myPlayerHead.sniperAnchorHunter)
                myPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            if (leftPlayerHead.sniperAnchorHunter)
                leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            if (rightPlayerHead.sniperAnchorHunter)
                rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            // Icons are touched only when both references exist, so a head missing one icon keeps
            // both as they were.
            if (myPlayerHead.defending_attackerIcon != null && myPlayerHead.defending_defendIcon != null)
            {
                myPlayerHead.defending_attackerIcon.enabled = false;
                myPlayerHead.defending_defendIcon.enabled = false;
            }

            if (leftPlayerHead.defending_attackerIcon != null && leftPlayerHead.defending_defendIcon != null)
            {
                leftPlayerHead.defending_attackerIcon.enabled = false;
                leftPlayerHead.defending_defendIcon.enabled = false;
            }

            if (rightPlayerHead.defending_attackerIcon != null && rightPlayerHead.defending_defendIcon != null)
            {
                rightPlayerHead.defending_attackerIcon.enabled = false;
                rightPlayerHead.defending_defendIcon.enabled = false;
            }

            dizhuMaoFlyCom.Reset();
            tipCom.UpdateState(99);
            bottomCom.UpdateState(99);
            topCom.UpdateState(99);
            EventCenter.Instance.SendEvent(MyEvent.LWD_UpdateSuPeiInfos);
            //退掉拿够本位弹窗
            topCom.fakeTableBuyPanel.ShowPanel(false);
            //推拽基础底牌牌型
            topCom.SwitchDownCardShow(enableBaseCardItem == 1 ? false : true);
            //房间描述
            ShowRoomDesc();
            // Table data is cleared after the visual resets, just before the radar windows are
            // decided.
            ClearDatas();
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null && Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance
                    .OpenWindow<UISniperAnchorMatchingRadarView>();
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorMatchingRadarView>();
            }

            if (Singleton<DefendingAnchorMgr>.Instance._supeiResult != null && Singleton<DefendingAnchorMgr>.Instance._supeiResult.isDefending == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingRadarView>();
            }
        }

        /// <summary>
        /// direct is a seat index: 0 for me, 1 for left, 2 for right. That seat shows the defend
        /// icon and the other two show the attacker icon. Example: direct=1 gives left defend, me
        /// and right attacker. A value outside 0–2 makes all three show attacker.
        /// </summary>
        void SetDefendIcon(int direct)
        {
            if (myPlayerHead.defending_attackerIcon != null && myPlayerHead.defending_defendIcon != null)
            {
                myPlayerHead.defending_attackerIcon.enabled = direct != 0;
                myPlayerHead.defending_defendIcon.enabled = direct == 0;
            }

            if (leftPlayerHead.defending_attackerIcon != null && leftPlayerHead.defending_defendIcon != null)
            {
                leftPlayerHead.defending_attackerIcon.enabled = direct != 1;
                leftPlayerHead.defending_defendIcon.enabled = direct == 1;
            }

            if (rightPlayerHead.defending_attackerIcon != null && rightPlayerHead.defending_defendIcon != null)
            {
                rightPlayerHead.defending_attackerIcon.enabled = direct != 2;
                rightPlayerHead.defending_defendIcon.enabled = direct == 2;
            }
        }

        private void SendCardsHandler()
        {
            // Plays the click sound before running the normal play logic.
            SoundMgr.Instance.PlayVoice("btn_click_positive");

            SendCardsHandlerNormal();
        }

        private void SendCardsHandlerNormal()
        {
            // Only cards that are both selected and active are collected, in mycardslist order.
            List<int> showCards = new List<int>();
            foreach (LWDCardEndgameClickable card in mycardslist)
            {
                if (card.IsSelected() && card.gameObject.activeSelf)
                {
                    showCards.Add(card.cardnum);
                }
            }

            // At the start of a new round the play is compared against an empty list, so topType
            // becomes 0.
            var topCardNums = MonoSingleton<LWDManager>.Instance.isNewRound
                ? new List<int>()
                : MonoSingleton<LWDManager>.Instance.topcards;
            var topType = topCardNums.Count == 0 ? 0 : MonoSingleton<LWDManager>.Instance.topCardTypeId;
            var cardType = 0;
            var playmode = 0;
            var bombOrder = 0;
            cardType = GetCardTypeByMode(showCards, out playmode, out bombOrder);

            //本轮不是新的一轮，当前出牌不是可清0牌型时，当出牌为炸弹且前一手牌为王炸时，出牌微王炸
            if (!MonoSingleton<LWDManager>.Instance.isNewRound)
            {
                // When the round is not new, and unless this is bomb mode with type 13, a
                // non-clearable play inherits a previous type of 9 or 12. Example: previous type
                // 12, play classed as 8 and not clearable, so it is checked and sent as 12.
                if (!isBombGoGo || cardType != 13)
                {
                    //当前出牌不是可清0牌型
                    if (DDZLongWangDouCardHelper.IsNotClearCardType(showCards))
                    {
                        if (topType == 9 || topType == 12)
                        {
                            cardType = topType;
                        }
                    }
                }
            }

            //大小王打炸弹, 但经过上面的全垒打判断后其牌型为直炸
            if (topType == 9 && cardType == 8 && showCards.Count == topCardNums.Count)
            {
                cardType = 9; // 大小王超级炸弹
            }

            var canSend = false;

            // isBombGoGo picks which rule helper judges the play.
            if (isBombGoGo)
            {
                canSend = DDZBoomGoCardHelper.CanSend(showCards, topCardNums, cardType, topType);
            }
            else
            {
                canSend = DDZLongWangDouCardHelper.CanSend(showCards, topCardNums, cardType, topType);
            }

            if (canSend)
            {
                // On a new round, a non-clearable play (except type 13 in bomb mode) is not sent
                // at once. All its possible groupings go to selectDiverseOutCard, its clock
                // restarts with TempSetOpTime and nextTime, and the method returns.
                if (!isBombGoGo || cardType != 13)
                {
                    if (DDZLongWangDouCardHelper.IsNotClearCardType(showCards) &&
                        MonoSingleton<LWDManager>.Instance.isNewRound)
                    {
                        _selectableAllCardGroup = DDZLongWangDouCardHelper.GetAllCardGroup(showCards);
                        selectDiverseOutCard.SetAllCandidateGroups(_selectableAllCardGroup);
                        selectDiverseOutCard.tableClock.PlayCountdown(TempSetOpTime, nextTime);
                        return;
                    }
                }

                // Sends the cards with the room, table, seat, ccrc and the final cardType.
                TableMsgSender.Instance.SendMsg_PlayCard(showCards, MonoSingleton<RoomMgr>.Instance.curRoomId,
                    MonoSingleton<LWDManager>.Instance.tableInfo.tableId, MonoSingleton<LWDManager>.Instance.mySeatId,
                    MonoSingleton<LWDManager>.Instance.ccrc, cardType);
            }
            else
            {
                // On rejection, every card in the hand is deselected, hidden ones included.
                GameCommon.ShowTips("出牌的牌型不符合规则");
                foreach (LWDCardEndgameClickable card in mycardslist)
                {
                    card.SetSelected(false);
                }
            }
        }

        /// <summary>
        /// Clears every selection first, so each press shows exactly one hint. With no hints it
        /// shows a tip and stops.
        /// </summary>
        private void TipCards()
        {
            foreach (LWDCardEndgameClickable card in mycardslist)
            {
                card.SetSelected(false);
            }

            if (tipCard == null || tipCard.Count == 0)
            {
                GameCommon.ShowTips("无匹配");
                return;
            }

            // An index left out of range, for example after the hint list shrank, restarts at 0.
            if (tipIndex < 0 || tipIndex > tipCard.Count - 1)
            {
                tipIndex = 0;
            }

            for (int i = 0; i < tipCard[tipIndex].Count; i++)
            {
                foreach (LWDCardEndgameClickable card in mycardslist)
                {
                    // The !IsSelected check makes repeated numbers pick different cards. Example:
                    // hint [5,5] selects two separate active 5s, and each inner loop stops at its
                    // first match.
                    if (card.cardnum == tipCard[tipIndex][i] && card.gameObject.activeSelf && !card.IsSelected())
                    {
                        card.SetSelected(true);
                        break;
                    }
                }
            }

            // Moves to the next hint and wraps around. With three hints, presses show 0, 1, 2, 0,
            // and so on.
            if (tipIndex == tipCard.Count - 1)
            {
                tipIndex = 0;
            }
            else
            {
                tipIndex++;
            }
        }


        protected override void OnEnable()
        {
            base.OnEnable();
            this.gameObject.AddComponent<UIViewResize>();

            //保证底牌和按钮对称
            //看下二维适配的时候刘海长度是多少
            float leftLaoHai = transform.GetComponent<RectTransform>().offsetMin.x; //要减去，是负的
            // Moves the bottom object to x = leftLaoHai, y 145, the same inset as the notch on the
            // left.
            bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(leftLaoHai, 145);
            // Stretches the bottom background to the full screen width at height 62.
            transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 62);
            // The offsets mirror each other, which insets both edges by the same amount. Example:
            // leftLaoHai −40 gives offsetMin (40,0) and offsetMax (−40,0).
            TiPaiTeXiaoZhouBianGObj.GetComponent<RectTransform>().offsetMin = new Vector2(-leftLaoHai, 0);
            TiPaiTeXiaoZhouBianGObj.GetComponent<RectTransform>().offsetMax = new Vector2(leftLaoHai, 0);

            //初始化实名认证的窗口(刘海屏会有一点拉伸，放在这里等他先布局完成)
            Singleton<RealNameVerifiedMgr>.Instance.NewPlayerTimeLimitedTipInTable();

            SoundMgr.Instance.PlayBGAudio("bgm_table");

            // Update does nothing until this coroutine reaches its end and sets isinitfinsh.
            StartCoroutine(LoadRes());

            MonoSingleton<ScenesMgr>.Instance.closeBlur();
            //龙王斗添加散发出来的牌
            MonoSingleton<DDZTableCardEff>.Instance.initData(myCardsTran, myCardsFireTran, myCardsEffTran);
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();

            //2020年10月30日13:45:42 再次打开大厅发送气球红点
            if (MonoSingleton<RedPointMgr>.Instance.bpSwitch == -1)
            {
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("balloonParty");
            }

            //2020年12月2日16:45:46 清除上一次到桌子的来源场次
            MonoSingleton<LWDManager>.Instance.gameFinishGaInfo = new GameFinishGaSendInfo();
            //还是当前玩的玩法
            if (MonoSingleton<RoomMgr>.Instance.selectedSession != null)
            {
                MonoSingleton<TableManager>.Instance.CurPlayMode = MonoSingleton<RoomMgr>.Instance.selectedSession
                    .playMode;
            }

            //判断是否有短线重连后的雷达
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null &&
                Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance
                    .OpenWindow<UISniperAnchorMatchingRadarView>();
            }

            // The missed-match radar is shown once, because the info is cleared right after and a
            // later enable will not reopen it.
            if (Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo != null &&
                Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo.miss)
            {
                MonoSingleton<DDZUIMgr>.Instance
                    .OpenWindow<UISniperAnchorRadarView>();
            }

            Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;

            if (Singleton<DefendingAnchorMgr>.Instance._supeiResult != null &&
                Singleton<DefendingAnchorMgr>.Instance._supeiResult.isDefending == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance
                    .OpenWindow<UIDefendingAnchorMatchingRadarView>();
            }
        }


        /// <summary>
        /// Loads run one after another, each waiting for the previous one, with single-frame pauses
        /// around the card prefabs. The effect camera is created under the child "Camera", placed
        /// at the UI camera's position, and playingEffectCount is reset. Both flags are set only
        /// after the last load has been yielded.
        /// </summary>
        IEnumerator LoadRes()
        {
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject),
                (pref) => { _cardPrefab = pref as GameObject; });
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject),
                (pref) => { _cardPrefab_M = pref as GameObject; });
            Transform cameraTrans = transform.Find("Camera");
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(
                "UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject),
                (pref) =>
                {
                    _effectCameraObj = GameObject.Instantiate(pref as GameObject, cameraTrans);
                    _effectCamera = _effectCameraObj.GetComponent<Camera>();
                    playingEffectCount = 0;
                    _effectCameraObj.transform.position = MonoSingleton<DDZUIMgr>.Instance.uicamera.transform.position;
                }); //加载雪花的效果摄像机
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(
                "EffPref/common/XLPostProcess.prefab", typeof(GameObject),
                (pref) => { GameObject.Instantiate(pref as GameObject, cameraTrans); });

            isinitfinsh = true;
            canNext = true;
        }

        /// <summary>
        /// Messages are held back until LoadRes has finished.
        /// </summary>
        void Update()
        {
            if (isinitfinsh)
            {
                HandleMessage();
            }
        }
    }
}
