/*
 * Runs the table's special card sequences: the duobao reveal, the 3D card-rubbing (nianpai)
 * animation, the turn clock, the start-game buttons and dealing after a match. ShowDuoBaoWindow
 * flips the cards in XLManager.duobaoCards one after another, flies them to a top panel, then
 * shows the top tip cards (the topDuobao_8 layout in zhulu mode, topDuobao otherwise) and
 * refreshes the hand. ShowCuoPai loads and caches NianPaiRoot once, then DoNianPai animates the
 * card and starts the clock through StartTimer, which needs InitClock to have run first.
 * InitStartGame wires the table buttons, which share the btnLockStatus flag with OnClickStartGame.
 * Receive_MatchSuccess starts four dealing coroutines, and ShowPlayerCards stops them and shows
 * the final hands.
 */
using System;
using System.Linq;
using DDZ.Table;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using DG.Tweening;
using Cinemachine;

namespace DDZ.UI
{
    public partial class UITableXL : UITableBaseView
    {
        /// <summary> 显示多宝界面：country/配色title/配色框底/开始动画/牌移动到顶部 </summary>
        /// <param name="tip"></param>
        void ShowDuoBaoWindow(string tip)
        {
            // A null list returns with no window. An empty list still shows the window with every
            // card hidden. transCards must have at least as many children as there are duobao
            // cards, or GetChild throws.
            if (MonoSingleton<XLManager>.Instance.duobaoCards == null) return;
            string globalTip = tip;
            Transform transCards = nodeDuobao.Find("cards");
            // Cards are laid out 170 units apart around the centre. With 3 cards, (i-1)*170 gives
            // -170, 0 and 170. With 4 cards, (i-1.5)*170 gives -255, -85, 85 and 255.
            for (int i = 0; i < MonoSingleton<XLManager>.Instance.duobaoCards.Count; i++)
            {
                Transform card = transCards.GetChild(i);
                if (MonoSingleton<XLManager>.Instance.duobaoCards.Count < 4)
                {
                    card.localPosition = new Vector3((i - 1) * 170, 0, 0);
                }
                else
                {
                    card.localPosition = new Vector3((i - 1.5f) * 170, 0, 0);
                }
                // The scale is reset because the fly-to-top step of an earlier run leaves each
                // card at 0.1 scale near topDuobao.
                card.localScale = Vector3.one;
            }
            nodeDuobao.gameObject.SetActiveEx(true);
            nodeDuobao.localScale = Vector3.one;
            nodeDuobao.localPosition = Vector3.zero;
            duobaoTitle.gameObject.SetActiveEx(true);
            duobaoBg.gameObject.SetActiveEx(true);
            duobaoTipTxt.gameObject.SetActiveEx(true);
            // Alpha is forced to 0 first, so the 0.1s fade always starts from fully transparent.
            nodeDuobao.GetComponent<CanvasGroup>().alpha = 0;
            nodeDuobao.GetComponent<CanvasGroup>().DOFade(1f, 0.1f);
            SoundMgr.Instance.PlayVoice("duobao_show");
            // This loop runs over every child, not just the used ones. Surplus slots are hidden so
            // a shorter list does not show stale cards from an earlier reveal.
            for (int i = 0; i < transCards.childCount; i++)
            {
                Transform card = transCards.GetChild(i);
                if (i > MonoSingleton<XLManager>.Instance.duobaoCards.Count - 1)
                {
                    card.gameObject.SetActiveEx(false);
                    continue;
                }
                Transform Back = card.Find("Back");
                Transform Front = card.Find("Front");
                Image CardNum = Front.Find("CardNum").GetComponent<Image>();
                Image ColorS = Front.Find("ColorS").GetComponent<Image>();
                card.gameObject.SetActiveEx(true);
                // Each card starts face down. Its front images are requested now, so the async
                // sprite loads have time to finish before the flip reaches them.
                Back.gameObject.SetActiveEx(true);
                Front.gameObject.SetActiveEx(false);
                SetDuoBaoCardInfo(MonoSingleton<XLManager>.Instance.duobaoCards[i], CardNum, ColorS);
                Sequence sequence = DOTween.Sequence();
                // The flips are staggered by 0.5s: card 0 starts at 0.2s, card 1 at 0.7s, card 3
                // at 1.7s. Each flip lasts 0.4s, so a fourth card finishes at 2.1s, before the
                // 2.6s fly-out in seq1.
                sequence.AppendInterval(0.2f + i * 0.5f);
                sequence.AppendCallback(() =>
                {
                    SoundMgr.Instance.PlayVoice("duobao_flip");
                });
                // The card is squeezed edge-on (X to 0) while stretched to 1.2 in Y. The face swap
                // happens at that invisible midpoint, and then the card returns to full scale.
                sequence.Append(card.DOScaleX(0, 0.2f));
                sequence.Join(card.DOScaleY(1.2f, 0.2f));
                sequence.AppendCallback(() =>
                {
                    Back.gameObject.SetActiveEx(false);
                    Front.gameObject.SetActiveEx(true);
                });
                sequence.Append(card.DOScaleX(1f, 0.2f));
                sequence.Join(card.DOScaleY(1f, 0.2f));
            }
            // seq1 is a separate timeline. At 2.6s it hides the title, background and tip and
            // sends every child to topDuobao, each starting 0.05s after the previous one and
            // shrinking over 0.5s. After a further 0.5s (3.1s) it runs the steps below in order.
            Sequence seq1 = DOTween.Sequence();
            seq1.AppendInterval(2.6f);
            seq1.AppendCallback(() =>
            {
                duobaoTitle.gameObject.SetActiveEx(false);
                duobaoBg.gameObject.SetActiveEx(false);
                duobaoTipTxt.gameObject.SetActiveEx(false);
                SoundMgr.Instance.PlayVoice("duobao_fly");
                for (int i = 0; i < transCards.childCount; i++)
                {
                    Transform card = transCards.GetChild(i);
                    Sequence sequenceCard = DOTween.Sequence();
                    sequenceCard.AppendInterval(i * 0.05f);
                    sequenceCard.Append(card.DOMove(topDuobao.position, 0.5f));
                    sequenceCard.Join(card.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f));
                }
            });
            seq1.AppendInterval(0.5f);
            // Zhulu rooms use the topDuobao_8 panel, which shows rank-only images. Other rooms use
            // topDuobao with rank and suit images.
            if (MonoSingleton<RoomMgr>.Instance.isZhuLuPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                seq1.AppendCallback(() => { ShowZhuLuDuoBaoTipCards(); });
            }
            else
            {
                seq1.AppendCallback(() => { ShowDuoBaoTipCards(); });
            }
            // The hand is refreshed only after the top cards are shown, and the optional tip comes
            // last.
            seq1.AppendCallback(() => { RefreshHandDuoBao(); });
            seq1.AppendCallback(() =>
            {
                // tip was captured into globalTip when the method was called, and it is shown 3.1s
                // later only if it is non-empty.
                if (!string.IsNullOrEmpty(globalTip))
                {
                    GameCommon.ShowTips(globalTip);
                }
            });
        }
        /// <summary> 设置多宝牌值&设置多宝牌花色 </summary>
        /// <param name="duobaoNum"></param>
        /// <param name="cardNum"></param>
        /// <param name="cardColor"></param>
        void SetDuoBaoCardInfo(int duobaoNum, Image cardNum, Image cardColor)
        {
            // Sprite paths are built from a rank or suit index. The red or black rank set is
            // chosen from the suit index.
            string path = "UI/Atlas/table_base/card/";
            string red = path + "red_{0}.png";
            string black = path + "black_{0}.png";
            string color = path + "color_{0}.png";
            // A card value packs the suit as value/13 and the rank as value%13. For example, 27
            // gives colorID 2 and rank 1, so it loads red_1.png and color_2.png. A value of 14
            // gives colorID 1, so it loads black_1.png and color_1.png.
            int colorID = duobaoNum / 13;
            int rank = duobaoNum % 13;
            if (colorID == 0 || 2 == colorID)
            {
                string cardNumPath = string.Format(red, rank.ToString());
                // The load is asynchronous, and the Image may be destroyed before the sprite
                // arrives. The Unity null check in the callback skips assignment in that case.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(cardNumPath, typeof(Sprite), (UnityEngine.Object obj) =>
                {
                    if (cardNum != null)
                    {
                        cardNum.sprite = obj as Sprite;
                    }
                }, false, false);
            }
            else
            {
                string cardNumPath = string.Format(black, rank.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(cardNumPath, typeof(Sprite), (UnityEngine.Object obj) =>
                {
                    if (cardNum != null)
                    {
                        cardNum.sprite = obj as Sprite;
                    }
                }, false, false);
            }
            // The suit image is loaded on both colour branches, using colorID directly as the file
            // index.
            string cardColorPath = string.Format(color, colorID.ToString());
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(cardColorPath, typeof(Sprite), (UnityEngine.Object obj) =>
            {
                if (cardColor != null)
                {
                    cardColor.sprite = obj as Sprite;
                }
            }, false, false);
        }


        /// <summary> 多宝提示展示3张顶端牌 </summary>
        void ShowDuoBaoTipCards()
        {
            // Unlike ShowDuoBaoWindow, an empty list also returns here, so the top panel is never
            // shown empty.
            if (MonoSingleton<XLManager>.Instance.duobaoCards == null || MonoSingleton<XLManager>.Instance.duobaoCards.Count == 0) return;
            Transform tranCards = topDuobao.Find("cards");
            for (int i = 0; i < tranCards.childCount; i++)
            {
                Transform card = tranCards.GetChild(i);
                if (i > MonoSingleton<XLManager>.Instance.duobaoCards.Count - 1)
                {
                    card.gameObject.SetActiveEx(false);
                    continue;
                }
                // The surplus cards are hidden above and the used cards are re-activated here.
                card.gameObject.SetActiveEx(true);
                Image CardNum = card.Find("num").GetComponent<Image>();
                Image ColorS = card.Find("type").GetComponent<Image>();
                SetDuoBaoCardInfo(MonoSingleton<XLManager>.Instance.duobaoCards[i], CardNum, ColorS);
            }
            // The panel fades in from alpha 0, and the reveal window nodeDuobao is hidden, which
            // ends the flip-and-fly sequence.
            topDuobao.gameObject.SetActiveEx(true);
            topDuobao.GetComponent<CanvasGroup>().alpha = 0;
            topDuobao.GetComponent<CanvasGroup>().DOFade(1f, 0.1f);
            SoundMgr.Instance.PlayVoice("duobao_over");
            nodeDuobao.gameObject.SetActiveEx(false);
        }
        /// <summary> 多宝顶部自适应底牌的数量 </summary>
        void ShowZhuLuDuoBaoTipCards()
        {
            if (MonoSingleton<XLManager>.Instance.duobaoCards == null || MonoSingleton<XLManager>.Instance.duobaoCards.Count == 0) return;
            // This is the same slot logic as ShowDuoBaoTipCards, but in the topDuobao_8 panel with
            // one image per card.
            Transform tranCards = topDuobao_8.Find("cards");
            for (int i = 0; i < tranCards.childCount; i++)
            {
                Transform card = tranCards.GetChild(i);
                if (i > MonoSingleton<XLManager>.Instance.duobaoCards.Count - 1)
                {
                    card.gameObject.SetActiveEx(false);
                    continue;
                }
                card.gameObject.SetActiveEx(true);
                // Only the rank is used. For example, card 27 loads lz_1.png whatever its suit.
                string path = "UI/Atlas/table_base/card/lz_" + (MonoSingleton<XLManager>.Instance.duobaoCards[i] % 13).ToString() + ".png";
                GameCommon.LoadImage(card.Find("num").GetComponent<Image>(), path);
            }
            topDuobao_8.gameObject.SetActiveEx(true);
            topDuobao_8.GetComponent<CanvasGroup>().alpha = 0;
            topDuobao_8.GetComponent<CanvasGroup>().DOFade(1f, 0.1f);
            SoundMgr.Instance.PlayVoice("duobao_over");
            nodeDuobao.gameObject.SetActiveEx(false);
        }
        /// <summary> 更新多宝后的手牌 </summary>
        void RefreshHandDuoBao()
        {
            // The hand operator redraws its cards to reflect the duobao cards.
            myOperator.RefreshHandDuoBaoCards();
        }
        void HideTopDuoBao()
        {
            // Each panel is null-checked separately, so the call works when a layout lacks either
            // top panel.
            if (topDuobao != null) topDuobao.gameObject.SetActiveEx(false);
            if (topDuobao_8 != null) topDuobao_8.gameObject.SetActiveEx(false);
        }
        public Transform cardShow
        {
            get { return _cardShow; }
        }

        /// <summary> 搓牌Node </summary>
        public Transform nodeCuoPai
        {
            get { return _nodeCuoPai; }
        }

        /// <summary>
        /// 搓牌节点初始枚举
        /// </summary>
        private void InitCuoPai()
        {
            // When cuopai is off, _nodeCuoPai is never assigned here, so nodeCuoPai keeps whatever
            // value it had before.
            if (MonoSingleton<XLManager>.Instance.isOpenCuoPai == false)
            {
                return;
            }
            _nodeCuoPai = transform.Find("CuopaiNode");
        }

        /// <summary>
        /// 显示搓牌 
        /// </summary>
        public void ShowCuoPai(int cardNum, XLMoPaiInfo info)
        {
            // 覆盖任何右侧其他面板
            MonoSingleton<DDZUIMgr>.Instance.CloseWindowByLayer(UILayers.InfoLayer);
            // Windows on both the info and normal layers are closed before the rubbing view
            // appears.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindowByLayer(UILayers.NormalLayer);
            // The card is stored in a field because DoNianPai reads cuopaiCardNum rather than
            // taking it as a parameter.
            cuopaiCardNum = cardNum;

            // The local player's Op and Hint children are hidden while the card is being rubbed.
            myOperator.SelfTrans.Find("Op").gameObject.SetActive(false);
            myOperator.SelfTrans.Find("Hint").gameObject.SetActive(false);
            // The first call loads the prefab asynchronously and caches the root, the 3D nianpai
            // object and the end-position transform. DoNianPai must wait for the load because it
            // uses NianPaiRoot and nianPaiEndTran. The return stops the code below from running
            // before they exist.
            if (NianPaiRoot == null)
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync("Models/NianPaiRoot.prefab", typeof(GameObject), (UnityEngine.Object obj) =>
                {
                    NianPaiRoot = Instantiate(obj as GameObject);
                    nianPaiMax = NianPaiRoot.transform.Find("DDZ_3D_NianPai").gameObject;
                    nianPaiEndTran = NianPaiRoot.transform.Find("nianpaiEndPos");
                    // tingInfo is stored only after the rubbing animation has finished. The clock
                    // then starts for seat 0 with info.timeout, and only when the player rubs
                    // manually.
                    DoNianPai(info.willManualCuo, () =>
                    {
                        MonoSingleton<XLManager>.Instance.tingInfo = info.tingInfo;
                        if (info.willManualCuo)
                            StartTimer(0, info.timeout);
                    });
                },false,false);
                return;
            }

            // On later calls the cached root is reused directly, with the same completion
            // callback.
            DoNianPai(info.willManualCuo, () =>
            {
                MonoSingleton<XLManager>.Instance.tingInfo = info.tingInfo;
                if (info.willManualCuo)
                    StartTimer(0, info.timeout);
            });
        }

        /// <summary> 触发念牌效果 </summary>
        private void DoNianPai(bool isCuoPai, System.Action callBack)
        {
            NianpaiPanel.gameObject.SetActiveEx(true);
            NianpaiPanel.DOFade(0.5f, 0.2f);
            // This picks the NianPaiRoot child named cardValue+1. For example, card 16 has 16%13 =
            // 3 and uses child "4". Jokers, card 39 and any rank above 9 are mapped to -1, so they
            // use child "0".
            int cardValue = cuopaiCardNum % 13;
            if (GameCommon.IsJoker(cuopaiCardNum) || cardValue > 9 || cuopaiCardNum == 39)
            {
                cardValue = -1;
            }
            cuoPaiGo = NianPaiRoot.transform.Find((cardValue + 1).ToString()).gameObject;
            // The chosen object is reset to the end position with zero rotation, because a
            // previous run may have moved it.
            cuoPaiGo.transform.position = nianPaiEndTran.position;
            cuoPaiGo.transform.rotation = Quaternion.Euler(Vector3.zero);
            // TryAddComponent reuses an existing component, so repeated rubs reconfigure the same
            // card face with Init and SetNumber.
            SSBaseCardComponent3D sSBaseCardComponent3D = cuoPaiGo.transform.Find("NianPai").gameObject.TryAddComponent<SSBaseCardComponent3D>();
            sSBaseCardComponent3D.Init();
            sSBaseCardComponent3D.SetNumber(cuopaiCardNum);
            sSBaseCardComponent3D.SetActive(true);
            sSBaseCardComponent3D.SetStarCard();
            sSBaseCardComponent3D.transform.position = Vector3.zero;
            // The card face is placed at the world origin and turned 180 degrees about Z.
            sSBaseCardComponent3D.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -180));
            // The object scales to one over 0.3s. The callback inserted at 0.3s kills any tweens
            // left on it, then hands the card to NianPai for the manual or automatic animation.
            // callBack runs when that animation completes.
            Sequence s = DOTween.Sequence();
            s.Append(cuoPaiGo.transform.DOScale(Vector3.one, 0.3f));
            s.InsertCallback(0.3f, () =>
            {
                cuoPaiGo.transform.DOKill();
                isInsertOneCard = false;
                if (isCuoPai)
                {
                    NianpaiPanel.GetComponent<NianPai>().SetAnimatorInfo(null, cuopaiCardNum, cuoPaiGo, () =>
                    {
                        callBack();
                    });
                }
                else
                {
                    NianpaiPanel.GetComponent<NianPai>().SetAutoCuoPaiAnimatorInfo(null, cuopaiCardNum, cuoPaiGo, () =>
                    {
                        callBack();
                    });
                }
            });
        }
        /// <summary>
        /// 隐藏搓牌
        /// </summary>
        public void HideCuoPai()
        {
        }

        /// <summary>
        /// 关闭计时器
        /// </summary>
        public void HideClock()
        {
            // This stops the XLClock created by InitClock, which must already have run.
            xLClock.StopTimer();
        }

        /// <summary>
        /// 开始发牌/检测当前行动玩家/开启计时器
        /// </summary>
        /// <param name="playerId"></param>
        /// <param name="time"></param>
        public void StartTimer(int playerId, int time)
        {
            // This forwards to XLClock. ShowCuoPai passes 0 here as the player id for the local
            // rubbing timer.
            xLClock.StartTimer(playerId, time);
        }
        public void InitClock()
        {
            // xLClock is assigned only here, so StartTimer, HideClock and Receive_MatchSuccess
            // depend on this having run.
            xLClock = SelfTrans.Find("clock").gameObject.TryAddComponent<XLClock>();
            xLClock.Init();
        }
        public void InitStartGame()
        {
            // The components are found by fixed child paths under SelfTrans, and a path that does
            // not exist would throw here.
            promptLoading = SelfTrans.Find("TipParent/PromptMessageLoading").gameObject.TryAddComponent<PromptMessage>();
            prompt = SelfTrans.Find("TipParent/PromptMessage").gameObject.TryAddComponent<PromptMessage>();
            startBtn = SelfTrans.Find("TipParent/TipBtns/BtnStartGame").GetComponent<UIButtonScale>();
            btnChangeTablecloth = SelfTrans.Find("TipParent/BtnChangeTablecloth").GetComponent<Button>();
            btnShuffleCards = SelfTrans.Find("TipParent/BtnShuffleCards").GetComponent<Button>();


            targetTaskNode = SelfTrans.Find("flyParent/taskNode");
            // On wide screens the fly target for tasks moves 50 units left.
            if (GameCommon.IsWideScreen())
            {
                targetTaskNode.localPosition += new Vector3(-50, 0, 0);
            }


            // The flag is cleared on each init. OnClickStartGame reads it to decide whether to
            // change tables before starting.
            isGameStartImg1Show = false;
            GameCommon.RegisterButtonClickEvent(startBtn, OnClickStartGame);
            GameCommon.RegisterButtonClickEvent(infoButton, (Button btn) =>
            {
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "matchClick",
                    new string[] { "card1", "system", "card2", "rate" });
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIXLInfo>();
            });

            // A ticket tip is attached to the start button.
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(startBtn.transform, 0);
            // 开始游戏按钮
            startBtn.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && !MonoSingleton<XLManager>.Instance.isSwitchTable && !MonoSingleton<XLManager>.Instance.isOBTable && !MonoSingleton<ReplayManager>.Instance.isReplay);

            // Unlike the start button, the tablecloth and shuffle buttons ignore the switch-table
            // and replay flags. They stay hidden only for quick start, reconnect and observer
            // tables.
            btnChangeTablecloth.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && !MonoSingleton<XLManager>.Instance.isOBTable);
            btnShuffleCards.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && !MonoSingleton<XLManager>.Instance.isOBTable);

            // Each prompt is initialised before its DealSupei call. The normal one starts hidden
            // and the observer loading one is shown.
            prompt.Init();
            DealSupeiForNormal(false);
            promptLoading.Init();
            DealSupeiLoadingForOb(true);
            // The anonymity notice uses the start button's conditions without the replay check,
            // plus the isShowAnonyMity notice setting. Its prefab is loaded and instantiated once,
            // 60 units above centre; later inits just re-activate it.
            if (!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<TableLogicCtrl>.Instance.IsReconnect()
               && !MonoSingleton<XLManager>.Instance.isSwitchTable && !MonoSingleton<XLManager>.Instance.isOBTable
               && MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.Notice))
            {
                if (anonyMityObj == null)
                {
                    StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/View/AnonyMity/AnonyMityTip.prefab", typeof(GameObject), (UnityEngine.Object pref) =>
                    {
                        if (pref == null)
                            return;
                        anonyMityObj = pref as GameObject;
                        anonyMityObj = Instantiate(anonyMityObj, transform);
                        anonyMityObj.transform.localPosition = new Vector3(0, 60, 0);
                        anonyMityObj.SetActiveEx(true);
                    }));
                }
                else
                {
                    anonyMityObj.SetActiveEx(true);
                }
            }
            // After 0.2s, the normal matching prompt is shown when the game was entered by quick
            // start or a table switch.
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(0.2f);
            seq.AppendCallback(() =>
            {
                DealSupeiForNormal(MonoSingleton<LobbyMgr>.Instance.isQuickStart || MonoSingleton<XLManager>.Instance.isSwitchTable);
            });
            // btnLockStatus is a lock shared by this button, the shuffle button and
            // OnClickStartGame. It stays set until the start button's fade finishes: 0s hide, then
            // a 1s wait, then a 1.2s fade, for 2.2s in all. Clicks on any of the three are ignored
            // during that time.
            btnChangeTablecloth.onClick.AddListener(() =>
            {
                if (btnLockStatus) return;
                SoundMgr.Instance.PlayVoice("btn_huanpaizhuo");
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                btnLockStatus = true;
                //换牌桌显示反欺诈弹窗界面
                EventCenter.Instance.SendEvent(UIEventType.UI_CHANGETABLECLOTH);
                // The start button is made invisible at once and then fades back in, and
                // UI_CHANGETABLECLOTHOVER is sent at the end.
                Sequence fadeSeq = DOTween.Sequence();
                fadeSeq.Append(startBtn.GetComponent<CanvasGroup>().DOFade(0, 0));
                fadeSeq.AppendInterval(1);
                fadeSeq.Append(startBtn.GetComponent<CanvasGroup>().DOFade(1, 1.2f));
                fadeSeq.AppendCallback(() => { btnLockStatus = false;
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHANGETABLECLOTHOVER);
                });
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "matchClick",
                    new string[] { "card4", "changeTable" });
            });
            btnShuffleCards.onClick.AddListener(() =>
            {
                // Shuffle respects the lock but does not set it, so it can be clicked repeatedly.
                if (btnLockStatus) return;
                SoundMgr.Instance.PlayVoice("btn_xipai");
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIShuffleCardsEffectView>();
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "matchClick",
                    new string[] { "card4", "washCard" });
            });
          
        }
        /// <summary>
        /// 按钮开始游戏方法
        /// </summary>
        public void OnClickStartGame()
        {
            // Start is ignored while a tablecloth change holds the lock.
            if (btnLockStatus) return;
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<XLHintPanel>())
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<XLHintPanel>();
            EventCenter.Instance.SendEvent(UIEventType.XL_CloseCardHint);
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "matchClick",
                new string[] { "card1", "table", "card2", "kaishi" });
            // When isGameStartImg1Show is set, quick start is flagged and the table is changed
            // before the start request is sent. Showing the settlement screen is disabled after
            // AnotherGame.
            if (isGameStartImg1Show)
            {
                MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
                MonoSingleton<XLManager>.Instance.ChangeTable();
            }
            if (anonyMityObj != null)
            {
                anonyMityObj.SetActiveEx(false);
            }
            // The ready flag is set before the request is sent and the table is reset for another
            // game.
            isReadyToNextGame = true;
            MonoSingleton<XLManager>.Instance.SendStartGame();
            AnotherGame();
            if (isGameStartImg1Show)
            {
                MonoSingleton<XLManager>.Instance.canShowJiesuan = false;
            }
            // Leaving high time removes the fire border effect and clears the flag, so it does not
            // carry into the next game.
            if (MonoSingleton<XLManager>.Instance.inHighTime)
            {
                HideFirebiankuangEffect();
                MonoSingleton<XLManager>.Instance.inHighTime = false;
            }
        }

        void StartSupei(int empty = 0)
        {
            // Each radar view opens on its own condition: a sniper result with a positive
            // streamerId, and a defending result with isDefending equal to 1. Both can open
            // together.
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null && Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
            }

            if (Singleton<DefendingAnchorMgr>.Instance._supeiResult != null && Singleton<DefendingAnchorMgr>.Instance._supeiResult.isDefending == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingRadarView>();
            }
        }
        public void JinbibuzuClose()
        {
            // This restores the matching prompt and all three table buttons without checking the
            // flags used in InitStartGame.
            DealSupeiForNormal(false);
            startBtn.gameObject.SetActive(true);
            btnChangeTablecloth.gameObject.SetActive(true);
            btnShuffleCards.gameObject.SetActive(true);
        }
        /// <summary>
        /// 开始发牌
        /// </summary>
        public void Receive_MatchSuccess()
        {
            // The matching prompt is hidden before dealing starts.
            DealSupeiForNormal(false);
            // In lingji mode the lingqi display is signalled, and in zhulu rooms all four heads
            // show the zhulu marker.
            if (MonoSingleton<XLManager>.Instance.isDuoBaoLingjiPlayMode)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_LINGJI_SHOW_LINGQI, 1);
                if (MonoSingleton<RoomMgr>.Instance.isZhuLuPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
                {
                    myPlayerHead.ShowZhulu(true);
                    rightPlayerHead.ShowZhulu(true);
                    upPlayerHead.ShowZhulu(true);
                    leftPlayerHead.ShowZhulu(true);
                }
            }
            // Each seat deals with a start delay 0.05s later than the previous one (0.2, 0.25,
            // 0.3, 0.35). The coroutine handles are kept so that ShowPlayerCards can stop them.
            _renderingCoroutineMy = StartCoroutine(myOperator.StartDealCardsOnStart(0.2f, true));
            _renderingCoroutineRight = StartCoroutine(rightOperator.StartDealCardsOnStart(0.25f));
            _renderingCoroutineUp = StartCoroutine(upOperator.StartDealCardsOnStart(0.3f));
            _renderingCoroutineLeft = StartCoroutine(leftOperator.StartDealCardsOnStart(0.35f));
            xLClock.FaPai();

            // 刷新超级玩家
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CHAT_BTN_SHOW);


            // For sniper results 1 or 2, every seated user other than the streamer gets the hunter
            // icon. Seats 0 to 3 map to my, right, up and left heads, and any other seat id is
            // ignored.
            if (Singleton<SniperAnchorMgr>.Instance.matchResult != null)
            {
                if (Singleton<SniperAnchorMgr>.Instance.matchResult.result == 1 || Singleton<SniperAnchorMgr>.Instance.matchResult.result == 2)
                {
                    int powerfulPlayer = Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0;
                    foreach (var item in MonoSingleton<XLManager>.Instance.seatIdUserIdDict)
                    {
                        int _seatId = item.Key;
                        int _userId = item.Value;
                        if (powerfulPlayer != _userId)
                        {
                            if (_seatId == 0)
                            {
                                myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                            }
                            else if (_seatId == 1)
                            {
                                rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                            }
                            else if (_seatId == 2)
                            {
                                upPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                            }
                            else if (_seatId == 3)
                            {
                                leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                            }
                        }
                    }
                }
            }
        }

        public void ShowPlayerCards()
        {
            // Unfinished deal coroutines are stopped so they do not keep animating over the final
            // hands set below.
            if (_renderingCoroutineMy != null)
            {
                StopCoroutine(_renderingCoroutineMy);
            }
            if (_renderingCoroutineRight != null)
            {
                StopCoroutine(_renderingCoroutineRight);
            }
            if (_renderingCoroutineUp != null)
            {
                StopCoroutine(_renderingCoroutineUp);
            }
            if (_renderingCoroutineLeft != null)
            {
                StopCoroutine(_renderingCoroutineLeft);
            }

            // Only the local hand is rebuilt from MyStartCards. The other three seats just show
            // their hand display.
            myOperator.RefreshHandCards(MonoSingleton<XLManager>.Instance.MyStartCards);
            rightOperator.ShowHandCards();
            upOperator.ShowHandCards();
            leftOperator.ShowHandCards();
        }
    }
}
