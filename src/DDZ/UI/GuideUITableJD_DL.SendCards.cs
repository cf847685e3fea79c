/*
 * Drives the guided card table: it flies an effect along an arc to a player's head, resets the
 * seats and widgets before a match, checks the player's selected cards against the cards on the
 * table, steps through hint suggestions, and loads resources when the view is enabled. OnEnable
 * starts LoadRes. Update handles queued messages only after LoadRes has finished all its loads and
 * set isinitfinsh. A play goes down either the normal path or the Go-Laizi path, chosen by the
 * manager's isGoLaiziPlayMode flag, which ReturnFakeTable clears. A valid play raises the
 * guide-continue event rather than sending anything itself.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace DDZ.UI
{
    public partial class GuideUITableJD_DL : UITableBaseView
    {
        /// <summary>
        /// Lerps x and z from start to end and adds an arc on top of the lerped y. The arc is
        /// 4·h·t·(1−t), so it is zero at both ends and peaks at h when t is 0.5. With height 3:
        /// t=0.5 gives 4·0.75=3, so y is the midpoint y plus 3. t=0.25 gives 4·0.5625=2.25.
        /// </summary>
        public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
        {
            float Arc(float x)
            {
                return 4f * (-height * x * x + height * x);
            }
            Vector3 flat = Vector3.Lerp(start, end, t);
            return new Vector3(flat.x, Arc(t) + Mathf.Lerp(start.y, end.y, t), flat.z);
        }

        /// <summary>
        /// Picks the head anchor whose seat uid equals streamId, checking my seat, then left, then
        /// right. An id that matches no seat falls back to the right head. Each seat id must be a
        /// key in tableseatDict, or the dictionary lookup throws.
        /// </summary>
        private void SniperAnchorPlaySniperEffect2(int streamId)
        {
            Transform pos = null;
            var manager = MonoSingleton<DLJingdianManager>.Instance;
            if (streamId == manager.tableseatDict[manager.mySeatId].uid)
            {
                pos = myPlayerHead.sniperAnchorPos;
            }
            else if (streamId == manager.tableseatDict[manager.leftSeatId].uid)
            {
                pos = leftPlayerHead.sniperAnchorPos;
            }
            else if (streamId == manager.tableseatDict[manager.rightSeatId].uid)
            {
                pos = rightPlayerHead.sniperAnchorPos;
            }
            else
            {
                pos = rightPlayerHead.sniperAnchorPos;
            }
            // Destroys any earlier effect before cloning, so only one sniper effect is live at a
            // time.
            if (sniperAnchorObj != null)
            {
                Object.Destroy(sniperAnchorObj);
            }
            // Parents the clone to the chosen anchor and keeps its world transform
            // (worldPositionStays true). The tween below then sets its world position directly.
            sniperAnchorObj = Object.Instantiate(sniperAnchorFx, pos, true);
            sniperAnchorObj.SetActive(true);
            Animator animator = sniperAnchorObj.GetComponent<Animator>();
            animator.Play("DDZ_UI_touxiang_jvjizhubo_start", 0, 0f);
            // Tweens t from 0 to 1 over one second with InSine easing, so the effect speeds up as
            // it goes. Each update moves it along Parabola from FXBox to the anchor with an arc
            // height of 3. When the tween completes, animator.Play(0) is called.
            DOTween.To(value =>
            {
                sniperAnchorObj.transform.position = Parabola(FXBox.position, pos.position, 3f, value);
            }, 0f, 1f, 1f).SetEase(Ease.InSine).onComplete += () =>
            {
                animator.Play(0);
            };
        }

        /// <summary>
        /// Destroys the object but leaves the field set. Unity's overloaded null check treats a
        /// destroyed object as null, so later checks of this field skip it.
        /// </summary>
        private void SniperAnchorFXReset()
        {
            if (sniperAnchorObj != null)
            {
                Object.Destroy(sniperAnchorObj);
            }
        }

        /// <summary>
        /// The null-conditional call means nothing happens when no guide component is attached.
        /// </summary>
        private void GuideCantAfford()
        {
            tableGuide?.SwitchSkipOpGuideShow();
        }

        private void GuideReSelectCards()
        {
            tableGuide?.SwitchReSelectCardsGuideShow();
        }

        private void ShowBFReward()
        {
            tableBFGetReward?.ShowReward();
        }

        private void BFChatGetForever()
        {
        }

        private void BFChatGetTryOut(int countdown)
        {
        }

        /// <summary>
        /// Puts the tip and top widgets into state 199, broadcasts state 0 and clears refund
        /// displays on all three heads. Clearing isGoLaiziPlayMode sends later plays back to
        /// SendCardsHandlerNormal.
        /// </summary>
        private void ReturnFakeTable()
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
        /// Readies the table for a new match. It closes the settlement window, sets every operation
        /// widget to state 0, resets the heads (my head through MyHeadReset), removes the sniper
        /// effect, hides the hunters and icons, and moves tip, bottom and top to state 99. It ends
        /// with the same radar-window checks that OnEnable makes.
        /// </summary>
        private void StartSupei(int enableBaseCardItem)
        {
            ClearWinds();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanDLJD>(true, null);
            myoperaCom.UpdateState(0);
            leftoperaCom.UpdateState(0);
            rightoperaCom.UpdateState(0);
            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            myPlayerHead.MyHeadReset();
            SniperAnchorFXReset();
            if (myPlayerHead.sniperAnchorHunter != null)
            {
                myPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            }
            if (leftPlayerHead.sniperAnchorHunter != null)
            {
                leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            }
            if (rightPlayerHead.sniperAnchorHunter != null)
            {
                rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            }
            // Each head's icons are disabled only when both of them exist, so a head missing
            // either icon is left as it is.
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
            // Down cards are shown unless the flag is exactly 1. For example, 1 hides them, while
            // 0 or 2 shows them.
            topCom.SwitchDownCardShow(enableBaseCardItem != 1);
            tipCom.ShowRoomDesc();
            ClearDatas();
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null && Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>(null, null);
            }
            if (Singleton<DefendingAnchorMgr>.Instance._supeiResult != null && Singleton<DefendingAnchorMgr>.Instance._supeiResult.isDefending == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingRadarView>(null, null);
            }
        }

        /// <summary>
        /// direct marks the defending seat: 0 is mine, 1 is left, 2 is right. That head shows its
        /// defend icon and the other heads show the attacker icon. For direct=1, left shows defend
        /// while mine and right show attacker. A value outside 0–2 shows the attacker icon on all
        /// three heads.
        /// </summary>
        private void SetDefendIcon(int direct)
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
            SoundMgr.Instance.PlayVoice("btn_click_positive", null);
            if (MonoSingleton<DLJingdianManager>.Instance.isGoLaiziPlayMode)
            {
                SendCardsHandlerGoLaizi();
                return;
            }
            SendCardsHandlerNormal();
        }

        /// <summary>
        /// Collects the numbers of cards that are both selected and active, so hidden cards never
        /// join a play.
        /// </summary>
        private void SendCardsHandlerNormal()
        {
            List<int> selectedCards = new List<int>();
            foreach (JDCardEndgameClickable card in mycardslist)
            {
                if (card.IsSelected() && card.gameObject.activeSelf)
                {
                    selectedCards.Add(card.cardnum);
                }
            }
            var manager = MonoSingleton<DLJingdianManager>.Instance;
            // On a new round the player leads, so the selection is compared against an empty list.
            // topType is forced to 0 whenever there are no top cards.
            List<int> topCards = manager.isNewRound ? new List<int>() : manager.topcards;
            int topType = topCards.Count == 0 ? 0 : manager.topCardTypeId;
            int firstInfo = 0;
            int secondInfo = 0;
            int cardType = GetCardTypeByMode(selectedCards, out firstInfo, out secondInfo);
            // When following, if the helper reports the selection as not a clear card type (and it
            // is not type 13 in bomb mode), it takes the top type if that type is 9 or 12.
            if (!manager.isNewRound && (!isBombGoGo || cardType != 13) && DDZJDCardHelper.IsNotClearCardType(selectedCards))
            {
                if (topType == 9 || topType == 12)
                {
                    cardType = topType;
                }
            }
            // A selection read as type 8 is re-typed to 9 when the top is type 9 and the card
            // counts match. For example, six selected cards against six top cards of type 9 become
            // type 9.
            if (topType == 9 && cardType == 8 && selectedCards.Count == topCards.Count)
            {
                cardType = 9;
            }
            bool canSend;
            // isBombGoGo chooses which rule helper decides whether the selection may be played.
            if (isBombGoGo)
            {
                canSend = DDZBoomGoCardHelper.CanSend(selectedCards, topCards, cardType, topType);
            }
            else
            {
                canSend = DDZJDCardHelper.CanSend(selectedCards, topCards, cardType, topType);
            }
            if (canSend)
            {
                // When leading with a selection whose type is not clear, the code builds every
                // possible grouping and passes them to selectDiverseOutCard. It starts that
                // panel's countdown and returns without raising the continue event, so the player
                // picks a grouping first.
                if ((!isBombGoGo || cardType != 13) && DDZJDCardHelper.IsNotClearCardType(selectedCards) && manager.isNewRound)
                {
                    _selectableAllCardGroup = DDZJDCardHelper.GetAllCardGroupGo(selectedCards);
                    selectDiverseOutCard.SetAllCandidateGroups(_selectableAllCardGroup);
                    selectDiverseOutCard.tableClock.PlayCountdown(TempSetOpTime, nextTime);
                    return;
                }
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
                return;
            }
            // On rejection the code shows a tip and deselects every card, so the next attempt
            // starts from scratch.
            GameCommon.ShowTips("出牌的牌型不符合规则");
            foreach (JDCardEndgameClickable card in mycardslist)
            {
                card.SetSelected(false, true);
            }
        }

        /// <summary>
        /// Unlike the normal path, topType is read as it stands even when topCards is empty. The
        /// cards are converted to CardInfoGo and all valid groups against the top cards are
        /// computed. No group means rejection. Exactly one group continues the guide. Several
        /// groups continue only when GetMaxCardGroupGo returns non-null, and otherwise nothing
        /// further happens.
        /// </summary>
        private void SendCardsHandlerGoLaizi()
        {
            List<int> selectedCards = new List<int>();
            foreach (JDCardEndgameClickable card in mycardslist)
            {
                if (card.IsSelected() && card.gameObject.activeSelf)
                {
                    selectedCards.Add(card.cardnum);
                }
            }
            var manager = MonoSingleton<DLJingdianManager>.Instance;
            List<int> topCards = manager.isNewRound ? new List<int>() : manager.topcards;
            int topType = manager.topCardTypeId;
            List<CardInfoGo> selectedInfos = CardCommonGo.ConvertServerNumList2CardInfoList(selectedCards);
            List<CardInfoGo> topInfos = CardCommonGo.ConvertServerNumList2CardInfoList(topCards);
            _selectableAllCardGroup = CardUtilGo.GetAllValidCardGroupList(selectedInfos, topInfos, topType);
            if (_selectableAllCardGroup == null || _selectableAllCardGroup.Count == 0)
            {
                GameCommon.ShowTips("出牌的牌型不符合规则");
                foreach (JDCardEndgameClickable card in mycardslist)
                {
                    card.SetSelected(false, true);
                }
                return;
            }
            // Logs each candidate group's card list as JSON through the error log.
            foreach (CardGroupGo group in _selectableAllCardGroup)
            {
                QDebug.LogError("出牌组合jd：" + LitJson.JsonMapper.ToJson(group.CardList));
            }
            if (_selectableAllCardGroup.Count == 1)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
                return;
            }
            if (GetMaxCardGroupGo() != null)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
            }
        }

        /// <summary>
        /// Clears the selection, then selects every card whose number appears in suggestion
        /// tipIndex and moves tipIndex on with wrap-around. An index out of range is reset to 0
        /// first. With three suggestions and tipIndex 2, the third is shown and the index goes back
        /// to 0, so the next press shows the first.
        /// </summary>
        private void TipCards()
        {
            foreach (JDCardEndgameClickable card in mycardslist)
            {
                card.SetSelected(false, true);
            }
            if (tipCard == null || tipCard.Count == 0)
            {
                GameCommon.ShowTips("无匹配");
                return;
            }
            if (tipIndex < 0 || tipIndex > tipCard.Count - 1)
            {
                tipIndex = 0;
            }
            // Each card is checked against every number in the suggestion, so all cards sharing a
            // listed number become selected.
            foreach (JDCardEndgameClickable card in mycardslist)
            {
                for (int i = 0; i < tipCard[tipIndex].Count; i++)
                {
                    if (card.cardnum == tipCard[tipIndex][i])
                    {
                        card.SetSelected(true, true);
                    }
                }
            }
            if (tipIndex == tipCard.Count - 1)
            {
                tipIndex = 0;
                return;
            }
            tipIndex++;
        }

        /// <summary>
        /// Lays out the view: the tiaofu object sits at the root's left offset and a height of 145,
        /// and the bottom bar spans the screen width at a height of 62. It then starts LoadRes,
        /// which Update waits on. It also creates new game-finish info and copies the play mode
        /// from the selected session when there is one.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            gameObject.AddComponent<UIViewResize>();
            float leftOffset = transform.GetComponent<RectTransform>().offsetMin.x;
            bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(leftOffset, 145f);
            transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 62f);
            Singleton<RealNameVerifiedMgr>.Instance.NewPlayerTimeLimitedTipInTable();
            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);
            StartCoroutine(LoadRes());
            MonoSingleton<ScenesMgr>.Instance.closeBlur(false);
            MonoSingleton<DDZTableCardEff>.Instance.initData(myCardsTran, myCardsFireTran, null);
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
            if (MonoSingleton<RedPointMgr>.Instance.bpSwitch == -1)
            {
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("balloonParty");
            }
            MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo = new GameFinishGaSendInfo();
            if (MonoSingleton<RoomMgr>.Instance.selectedSession != null)
            {
                MonoSingleton<TableManager>.Instance.CurPlayMode = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode;
            }
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null && Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>(null, null);
            }
            // The miss record is cleared right after it is checked, so each recorded miss opens
            // the radar window once.
            if (Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo != null && Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo.miss)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>(null, null);
            }
            Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;
            if (Singleton<DefendingAnchorMgr>.Instance._supeiResult != null && Singleton<DefendingAnchorMgr>.Instance._supeiResult.isDefending == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingRadarView>(null, null);
            }
        }

        /// <summary>
        /// Each yield on CoLoadAsync waits for that load before the next one starts. Bare yields
        /// add a frame between steps. Callbacks store the card prefabs and the tou-you prefab. They
        /// create the effect camera under the Camera child, placed at the UI camera's position with
        /// the effect count reset to 0, and they instantiate the post-process object there too.
        /// </summary>
        private IEnumerator LoadRes()
        {
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), pref =>
            {
                _cardPrefab = pref as GameObject;
            }, true, false);
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject), pref =>
            {
                _cardPrefab_M = pref as GameObject;
            }, true, false);
            Transform cameraTrans = transform.Find("Camera");
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), pref =>
            {
                _effectCameraObj = Object.Instantiate(pref as GameObject, cameraTrans);
                _effectCamera = _effectCameraObj.GetComponent<Camera>();
                playingEffectCount = 0;
                _effectCameraObj.transform.position = MonoSingleton<DDZUIMgr>.Instance.uicamera.transform.position;
            }, true, false);
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject), pref =>
            {
                Object.Instantiate(pref as GameObject, cameraTrans);
            }, true, false);
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(TOU_YOU_PREFAB, typeof(GameObject), pref =>
            {
                _touyouEffectPrefab = pref as GameObject;
            }, false, false);
            // These flags are set only after every load has returned. They unblock Update's
            // message handling before effect preloading starts.
            isinitfinsh = true;
            canNext = true;
            StartCoroutine(PreLoadAllEffect());
        }

        /// <summary>
        /// Messages are held back until LoadRes sets isinitfinsh, so no message is handled before
        /// the resources exist.
        /// </summary>
        private void Update()
        {
            if (isinitfinsh)
            {
                HandleMessage();
            }
        }
    }
}
