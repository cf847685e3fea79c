/*
 * Drives the double-landlord classic table: it flies the sniper-anchor effect to a player's head,
 * resets table state for each new deal, marks the defending player, validates and sends the
 * selected cards, cycles card hints, and runs the enable/load/update sequence. When the view is
 * enabled, OnEnable starts the LoadRes coroutine. Update calls HandleMessage only after LoadRes
 * sets isinitfinsh, so message handling waits until the card prefabs and the effect camera have
 * loaded. The sniperAnchorObj field is shared between the effect method and its reset.
 * _selectableAllCardGroup carries candidate groups from the send handlers. tipIndex keeps the hint
 * position across TipCards calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

namespace DDZ.UI
{
    /// <summary>
    /// 径典牌桌
    /// </summary>
    public partial class UITableJD_DoubleLandlord : UITableBaseView
    {
        /// <summary>
        /// 猎手主播特效播放：猎手锚 到 指定玩家头像
        /// </summary>
        /// <param name="streamId"></param>
        void SniperAnchorPlaySniperEffect2(int streamId)
        {
            // The target anchor is found by comparing streamId with the uid in the seat entries
            // for my seat, the left seat and the right seat, in that order.
            Transform pos = null;
            if (streamId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
            {
                pos = myPlayerHead.sniperAnchorPos;
            }
            else if (streamId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
            {
                pos = leftPlayerHead.sniperAnchorPos;
            }
            else if (streamId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
            {
                pos = rightPlayerHead.sniperAnchorPos;
            }
            else
            {
                // A streamId that matches none of the three seats also goes to the right player's
                // anchor.
                pos = rightPlayerHead.sniperAnchorPos;
            }

            // Unity's bool conversion is false for a destroyed or unassigned object, so this
            // removes any earlier anchor and keeps at most one on the table.
            if (sniperAnchorObj)
            {
                GameObject.Destroy(sniperAnchorObj);
            }

            // With worldPositionStays true, the clone is parented under the target anchor but
            // keeps its world placement, so the tween below can move it from the FX box position.
            sniperAnchorObj = GameObject.Instantiate(sniperAnchorFx, pos, true);
            sniperAnchorObj.SetActive(true);
            var animator = sniperAnchorObj.GetComponent<Animator>();
            animator.Play("DDZ_UI_touxiang_jvjizhubo_start", 0, 0);

            // The tween drives value from 0 to 1 over one second with InSine easing. Each step
            // places the anchor on Parabola between the FX box and the target anchor, with 3 as
            // the third argument. On completion the animator is played again with argument 0.
            DOTween.To(value =>
            {
                sniperAnchorObj.transform.position = Parabola(FXBox.transform.position, pos.position, 3, value);
            }, 0, 1f, 1f).SetEase(Ease.InSine)
                .onComplete += () => { animator.Play(0); };
        }

        /// <summary>
        /// 技能猎手主播猎手锚重置
        /// </summary>
        void SniperAnchorFXReset()
        {
            // StartSupei calls this at each new deal so that no anchor from the last hand stays on
            // screen.
            if (sniperAnchorObj)
            {
                GameObject.Destroy(sniperAnchorObj);
            }
        }

        #region 高级场参赛福利 - 引导 动画开始
        /// <summary>
        /// 不能跟上的牌被切掉
        /// </summary>
        void GuideCantAfford()
        {
            // The null-conditional call does nothing when no table guide is attached.
            tableGuide?.SwitchSkipOpGuideShow();
        }
        /// <summary>
        /// 牌面非炸弹被上家pass掉
        /// </summary>
        void GuideReSelectCards()
        {
            tableGuide?.SwitchReSelectCardsGuideShow();
        }

        #endregion

        #region 高级场参赛福利 - 玩家回合中 免费领的牌
        /// <summary>
        /// 显示炸弹队的膜拜奖励
        /// </summary>
        void ShowBFReward()
        {
            // The null-conditional call does nothing when this view has no reward component.
            tableBFGetReward?.ShowReward();
        }

        void BFChatGetForever()
        {
        }

        void BFChatGetTryOut(int countdown)
        {
        }

        #endregion

        /// <summary>
        /// Sets the tip and top components to state 199 and sends the state-0 event. It clears
        /// refunds on all three heads and turns wild-card play off, so the next SendCardsHandler
        /// call takes the normal path.
        /// </summary>
        void ReturnFakeTable()
        {
            tipCom.UpdateState(199);
            topCom.UpdateState(199);
            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
            myPlayerHead.ResetRefund();
            leftPlayerHead.ResetRefund();
            rightPlayerHead.ResetRefund();
            MonoSingleton<DLJingdianManager>.Instance.isGoLaiziPlayMode = false;
        }

        /// <summary>
        /// Runs at the start of a deal. It closes the settlement window, resets the operation
        /// panels and heads, and hides any hunter marks and defend icons left from the last hand.
        /// It then puts the tip, bottom and top components into state 99 before the data is
        /// cleared.
        /// </summary>
        void StartSupei(int enableBaseCardItem)
        {
            //开局
            ClearWinds();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanDLJD>();
            myoperaCom.UpdateState(0);
            leftoperaCom.UpdateState(0);
            rightoperaCom.UpdateState(0);
            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            myPlayerHead.MyHeadReset();
            // The effect object is destroyed before the hunter marks on each head are hidden.
            SniperAnchorFXReset();
            if (myPlayerHead.sniperAnchorHunter)
            {
                myPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            }
            if (leftPlayerHead.sniperAnchorHunter)
            {
                leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            }
            if (rightPlayerHead.sniperAnchorHunter)
            {
                rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            }

            // A head's two defend icons are turned off only when both are assigned; a head missing
            // either icon is skipped.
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
            _doubleLandlordView.ResetDiZhuMao();
            myoperaCom.ClearOrderPic();
            leftoperaCom.ClearOrderPic();
            rightoperaCom.ClearOrderPic();
            tipCom.UpdateState(99);
            bottomCom.UpdateState(99);
            topCom.UpdateState(99);
            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
            topCom.fakeTableBuyPanel.ShowPanel(false);
            // Any value other than 1 shows the bottom cards. For example, 0 passes true and 1
            // passes false.
            topCom.SwitchDownCardShow(enableBaseCardItem != 1); // 如果不能显示，就不显示；
            tipCom.ShowRoomDesc();
            ClearDatas();

            // The same matching checks run in OnEnable. Here they reopen the matching radar
            // windows at each new deal while a match result is still held.
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null &&
                Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
            }
            
            if (Singleton<DefendingAnchorMgr>.Instance._supeiResult != null &&
                Singleton<DefendingAnchorMgr>.Instance._supeiResult.isDefending == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingRadarView>();
            }
        }


        /// <summary>
        /// 显示正在防守的玩家
        /// </summary>
        /// <param name="direct"></param>
        void SetDefendIcon(int direct)
        {
            //direct 0自己 1左 2右
            if (myPlayerHead.defending_attackerIcon != null && myPlayerHead.defending_defendIcon != null)
            {
                // direct picks the one head that shows the defend icon, and every other head shows
                // the attacker icon. For example, direct 1 gives attacker on me, defend on left
                // and attacker on right. A value outside 0–2 shows the attacker icon on all three
                // heads.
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

        void SendCardsHandler()
        {
            // The click sound plays before the mode check. The wild-card flag chooses the handler
            // and is cleared by ReturnFakeTable.
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (MonoSingleton<DLJingdianManager>.Instance.isGoLaiziPlayMode)
            {
                // 赖子模式
                SendCardsHandlerGoLaizi();
            }
            else
            {
                SendCardsHandlerNormal();
            }

        }

        /// <summary>
        /// 功能说明：普通模式出牌
        /// </summary>
        void SendCardsHandlerNormal()
        {
            // A card counts only if it is selected and its object is active; selected cards that
            // are hidden are ignored.
            List<int> selected_list = new List<int>();

            //遍历找到手中被选中的牌的ID
            foreach (JDCardEndgameClickable item in mycardslist)
            {
                if (item.IsSelected() && item.gameObject.activeSelf)
                {
                    selected_list.Add(item.cardnum);
                }
            }

            //上一手牌 
            List<int> ss3 = MonoSingleton<DLJingdianManager>.Instance.isNewRound ? new List<int>() : MonoSingleton<DLJingdianManager>.Instance.topcards;
            //上一手牌牌型,给个0，必须得有个牌型类型值。否则后面判断时会报空。
            //可通过断点查看，发牌后轮到我出牌时，cardtype = -1，所以一定要有牌型0，首次出牌时根据牌型规则进行判断。
            int ss5 = ss3.Count == 0 ? 0 : MonoSingleton<DLJingdianManager>.Instance.topCardTypeId;

            //当前玩家选中牌的牌型
            int iscc = 0;
            // At a new round ss3 is an empty list, so ss5 becomes 0 and the selected type is
            // judged against no previous hand.
            int selectedCardType1;
            int OutOutCards;
            //获取我选中牌型组合的牌型和连续牌的内容
            iscc = GetCardTypeByMode(selected_list, out selectedCardType1, out OutOutCards);

            //非新头家、并且不清牌时要进行不清牌组合补充判断
            if (MonoSingleton<DLJingdianManager>.Instance.isNewRound == false)
            {
                // When following a hand, a not-clear selection takes the previous hand's type if
                // that type is Normal_311 or Normal_411, so the helper compares like with like. In
                // bomb-go mode a selection already typed as a bomb skips this step.
                if (isBombGoGo == false || iscc != (int)JDCardType.Bomb)
                {
                    if (DDZJDCardHelper.IsNotClearCardType(selected_list))
                    {
                        if (ss5 == (int)JDCardType.Normal_311 || ss5 == (int)JDCardType.Normal_411)
                        {
                            iscc = ss5;
                        }
                    }
                }
            }
            {
                // This block runs in every round. It forces Normal_311 when the previous hand was
                // Normal_311, the computed type is 8, and the selection has as many cards as the
                // previous hand.
                if (ss5 == (int)JDCardType.Normal_311 && iscc == 8 && selected_list.Count == ss3.Count)
                {
                    iscc = (int)JDCardType.Normal_311;
                }
            }
            // 判断牌型是否可以出牌
            bool canSend = false;
            // isBombGoGo chooses which rule helper judges the play; both helpers get the same
            // selection, previous cards and types.
            if (isBombGoGo)
            {
                canSend = DDZBoomGoCardHelper.CanSend(selected_list, ss3, iscc, ss5);
            }
            else
            {
                canSend = DDZJDCardHelper.CanSend(selected_list, ss3, iscc, ss5);
            }
            if (canSend)
            {
                //判断是否为不清牌型
                bool isNoclear = false;
                // In bomb-go mode a bomb skips the not-clear check and is sent directly.
                if (isBombGoGo == false || iscc != (int)JDCardType.Bomb)
                {
                    isNoclear = DDZJDCardHelper.IsNotClearCardType(selected_list);
                    // Only a new round opens the grouping picker. When following a hand, a
                    // not-clear selection is sent with the type already fixed above.
                    if (isNoclear && MonoSingleton<DLJingdianManager>.Instance.isNewRound)
                    {
                        //获取该牌型所有的出牌组合方式
                        _selectableAllCardGroup = DDZJDCardHelper.GetAllCardGroupGo(selected_list);

                        //存到出牌组合选择器
                        selectDiverseOutCard.SetAllCandidateGroups(_selectableAllCardGroup);

                        //重置时长， 继续播放
                        selectDiverseOutCard.tableClock.PlayCountdown(TempSetOpTime, nextTime);

                        // Nothing is sent here. The candidate groups wait in selectDiverseOutCard,
                        // and its clock restarts with TempSetOpTime and nextTime for the player's
                        // choice.
                        return;
                    }
                }

                //不是不清牌时直接出牌
                TableMsgSender.Instance.SendMsg_PlayCard(selected_list, MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DLJingdianManager>.Instance.tableInfo.tableId,
                    MonoSingleton<DLJingdianManager>.Instance.mySeatId, MonoSingleton<DLJingdianManager>.Instance.ccrc, iscc);

            }
            else
            {
                // After a rejected play every card in the hand is deselected, including inactive
                // ones.
                GameCommon.ShowTips("出牌的牌型不符合规则");
                //出牌前把牌重置成未选中的样子
                foreach (JDCardEndgameClickable item in mycardslist)
                {
                    item.SetSelected(false);
                }
            }
        }

        /// <summary>
        /// 功能说明：赖子模式出牌
        /// </summary>
        void SendCardsHandlerGoLaizi()
        {
            // Cards are collected the same way as in normal mode: selected and active only.
            List<int> selected_list = new List<int>();

            //遍历找到手中被选中的牌的ID
            foreach (JDCardEndgameClickable item in mycardslist)
            {
                if (item.IsSelected() && item.gameObject.activeSelf)
                {
                    selected_list.Add(item.cardnum);
                }
            }

            //上一手牌 
            List<int> ss3 = MonoSingleton<DLJingdianManager>.Instance.isNewRound ? new List<int>() : MonoSingleton<DLJingdianManager>.Instance.topcards;

            //上一手牌牌型
            int ss5 = MonoSingleton<DLJingdianManager>.Instance.topCardTypeId;

            // 使用赖子算法计算选中牌的牌组类型：因为有赖子，所以可能选中的牌有多种不同组合方式，可选择威力大的那种
            List<CardInfoGo> selectedCards = CardCommonGo.ConvertServerNumList2CardInfoList(selected_list);
            // Unlike normal mode, the previous type comes straight from topCardTypeId even at a
            // new round, while the previous cards are still empty then.
            List<CardInfoGo> lastRoundCards = CardCommonGo.ConvertServerNumList2CardInfoList(ss3);
            // All valid groupings of the selection against the previous cards are computed. A null
            // or empty result means the play is invalid.
            _selectableAllCardGroup = CardUtilGo.GetAllValidCardGroupList(selectedCards, lastRoundCards, ss5);
            if (_selectableAllCardGroup == null || _selectableAllCardGroup.Count == 0)
            {
                GameCommon.ShowTips("出牌的牌型不符合规则");
                //出牌前把牌重置成未选中的样子
                foreach (JDCardEndgameClickable item in mycardslist)
                {
                    item.SetSelected(false);
                }
                return;
            }

            foreach (var item in _selectableAllCardGroup)
            {
                // Each candidate grouping is logged as JSON at error level.
                QDebug.LogError("出牌组合jd：" + JsonMapper.ToJson(item.CardList));
            }

            // With several groupings, GetMaxCardGroupGo picks one. If it returns null nothing is
            // sent and the selection stays as it is.
            if (_selectableAllCardGroup.Count != 1)
            {
                //有不止一种合法牌组组合方式，选择威力最大的组合方式
                var item = GetMaxCardGroupGo();
                if (item != null)
                {
                    //直接出牌
                    TableMsgSender.Instance.SendMsg_PlayCard(CardCommonGo.ConvertCardInfoList2SeverNumList(item.CardList),
                    MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DLJingdianManager>.Instance.tableInfo.tableId,
                    MonoSingleton<DLJingdianManager>.Instance.mySeatId, MonoSingleton<DLJingdianManager>.Instance.ccrc, MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(item.GroupType));
                }
            }
            else
            {
                //直接出牌
                TableMsgSender.Instance.SendMsg_PlayCard(CardCommonGo.ConvertCardInfoList2SeverNumList(_selectableAllCardGroup[0].CardList),
                    MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DLJingdianManager>.Instance.tableInfo.tableId,
                    MonoSingleton<DLJingdianManager>.Instance.mySeatId, MonoSingleton<DLJingdianManager>.Instance.ccrc, MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(_selectableAllCardGroup[0].GroupType));
            }
        }

        /// <summary>
        /// 提示牌
        /// </summary>
        void TipCards()
        {
            // Every card is deselected first, so only one hint is highlighted at a time.
            foreach (JDCardEndgameClickable item in mycardslist)
            {
                item.SetSelected(false);
            }
            if (tipCard == null || tipCard.Count == 0)
            {
                GameCommon.ShowTips("无匹配");
                return;
            }
            //如果没有提示过牌，则点击提示牌，就提示首个
            if (tipIndex < 0 || tipIndex > tipCard.Count - 1)
            {
                // An index outside the current list is reset to 0, which also covers a hint list
                // that has shrunk since the last call.
                tipIndex = 0;
            }
            //遍历提示牌，让你看到
            foreach (JDCardEndgameClickable item in mycardslist)
            {
                // Every hand card whose cardnum appears in the current hint is selected.
                for (int i = 0; i < tipCard[tipIndex].Count; i++)
                {
                    if (item.cardnum == tipCard[tipIndex][i])
                    {
                        item.SetSelected(true);
                    }
                }
            }
            //遍历到尽头就从头开始
            if (tipIndex == tipCard.Count - 1)
            {
                // The index wraps here. With three hints, clicks show hint 0, 1, 2, then 0 again.
                tipIndex = 0;
                return;
            }
            //没有到尽头就继续++
            tipIndex++;

        }

        protected override void OnEnable()
        {
            // The base enable runs before this view adjusts its layout and starts loading.
            base.OnEnable();
            gameObject.AddComponent<UIViewResize>();
            // The table rect's left offset becomes the x position of the bottom component's tiaofu
            // object, at a fixed y of 145.
            float tableCanvasX = transform.GetComponent<RectTransform>().offsetMin.x;
            bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(tableCanvasX, 145);
            var bottomBg = transform.Find("BottomBg").GetComponent<RectTransform>();
            // The bottom background is stretched to the full screen width at a height of 62.
            bottomBg.sizeDelta = new Vector2(Screen.width, 62);

            // 斗地主实名认证模块 2021-07-26
            // realNameVerified
            // 未进入到过桌面前：进入桌面时根据新手标识判断是否弹窗新手实名认证倒计时，弹窗期间再进行操作的不弹窗，但强制领取奖励（到期想弹也弹不了，因为从大厅进入桌面）
            // 已经进入过桌面：已经进入过桌面的，即使是新手，也不再弹窗提示
            Singleton<RealNameVerifiedMgr>.Instance.NewPlayerTimeLimitedTipInTable();

            SoundMgr.Instance.PlayBGAudio("bgm_table");
            // LoadRes runs over several frames. Update waits for its isinitfinsh flag before
            // handling messages.
            StartCoroutine(LoadRes());

            //开座
            MonoSingleton<ScenesMgr>.Instance.closeBlur(false);

            // The card effect helper gets the hand and fire transforms before any card is dealt.
            MonoSingleton<DDZTableCardEff>.Instance.initData(myCardsTran, myCardsFireTran);

            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
            if (MonoSingleton<RedPointMgr>.Instance.bpSwitch == -1)
            {
                //若还未获取气球派对开关信息，则拉取
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("balloonParty");
            }
            // A fresh GameFinishGaSendInfo is created on each enable, so data from the last table
            // is not carried over.
            MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo = new GameFinishGaSendInfo();
            if (MonoSingleton<RoomMgr>.Instance.selectedSession != null)
            {
                // The play mode is copied only when a session is selected; otherwise the earlier
                // value stays.
                MonoSingleton<TableManager>.Instance.CurPlayMode = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode;
            }

            //这个逻辑要加在新头家拿牌之前
            //进入桌面 如果猎手模式 首要关注的事情 
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null &&
                Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
            }
            
            // The missed-radar window opens once, and the info is set to null right after so that
            // a later enable does not show it again.
            if (Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo != null &&
                Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo.miss)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();
            }

            Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;

            if (Singleton<DefendingAnchorMgr>.Instance._supeiResult != null &&
                Singleton<DefendingAnchorMgr>.Instance._supeiResult.isDefending == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingRadarView>();
            }
        }

        IEnumerator LoadRes()
        {
            // Each yield null before a load spreads the loads across separate frames.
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

            var cameraTrans = transform.Find("Camera");
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), pref =>
            {
                // The effect camera is created under the child named Camera and placed at the UI
                // camera's position. It also resets playingEffectCount to 0.
                _effectCameraObj = Instantiate(pref as GameObject, cameraTrans);
                _effectCamera = _effectCameraObj.GetComponent<Camera>();
                playingEffectCount = 0;
                _effectCameraObj.transform.position = MonoSingleton<DDZUIMgr>.Instance.uicamera.transform.position;
            });

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject), pref =>
            {
                // The post-process instance is parented under the same Camera child, and no
                // reference to it is kept.
                Instantiate(pref as GameObject, cameraTrans);
            });

            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(TOU_YOU_PREFAB, typeof(GameObject), pref =>
            {
                _touyouEffectPrefab = pref as GameObject;
            }, false);

            // 所有的内容加载完毕
            isinitfinsh = true;
            canNext = true;
            StartCoroutine(PreLoadAllEffect());
        }

        /// <summary>
        /// Runs every frame but does nothing until loading is complete.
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
