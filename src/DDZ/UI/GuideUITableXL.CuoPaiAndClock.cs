/*
 * Runs the view side of the guided four-seat card table: duobao tip cards, the 3D card-reveal
 * (nianpai/cuopai) animation and its countdown, the pre-match buttons, and the routing of deal,
 * draw, discard, burst, bomb and win events to one of four seat operators. Seats use index 0 to 3
 * for mine, right, up and left, except BurstCards, which matches seat ids held by GuideXLManager.
 * State is shared through GuideXLManager.Instance and through flags such as isInsertOneCard,
 * isChuPai and btnLockStatus, which short DOTween sequences set and later clear. InitOperator,
 * InitHeadInfo, InitClock and InitStartGame must run before the methods that use the operators,
 * heads, clock or start buttons.
 */
using System;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DDZ.Table;
using EvmeTia;

namespace DDZ.UI
{
    public partial class GuideUITableXL : UITableBaseView
    {
        #region DuoBao
        /// <summary>
        /// Fills the slots under topDuobao's "cards" child from
        /// GuideXLManager.Instance.duobaoCards, fades the panel in, plays the duobao voice and
        /// hides nodeDuobao. With a null or empty list it returns at once and changes no view. For
        /// example, 2 cards and 4 slots fill slots 0 and 1 and hide slots 2 and 3; cards past the
        /// slot count are not shown, because the loop runs over the slots.
        /// </summary>
        private void ShowDuoBaoTipCards()
        {
            if (GuideXLManager.Instance.duobaoCards == null || GuideXLManager.Instance.duobaoCards.Count == 0)
            {
                return;
            }
            var cardsTrans = topDuobao.Find("cards");
            for (int i = 0; i < cardsTrans.childCount; i++)
            {
                Transform card = cardsTrans.GetChild(i);
                // i > Count - 1 is the same test as i >= Count, so only slots with a matching card
                // stay visible.
                if (i > GuideXLManager.Instance.duobaoCards.Count - 1)
                {
                    card.gameObject.SetActiveEx(false);
                    continue;
                }
                card.gameObject.SetActiveEx(true);
                Image numImg = card.Find("num").GetComponent<Image>();
                Image typeImg = card.Find("type").GetComponent<Image>();
                // Slots in range are reactivated and filled, so a slot hidden by an earlier call
                // with fewer cards shows again.
                SetDuoBaoCardInfo(GuideXLManager.Instance.duobaoCards[i], numImg, typeImg);
            }
            topDuobao.gameObject.SetActiveEx(true);
            // Alpha is reset to 0 before the 0.1 s fade, so every call fades in from invisible,
            // even when the panel is already shown.
            topDuobao.GetComponent<CanvasGroup>().alpha = 0;
            topDuobao.GetComponent<CanvasGroup>().DOFade(1, 0.1f);
            SoundMgr.Instance.PlayVoice("duobao_over");
            nodeDuobao.gameObject.SetActiveEx(false);
        }
        /// <summary>
        /// Same flow as ShowDuoBaoTipCards, but on the topDuobao_8 panel, and each slot gets only a
        /// number image loaded by path, with no type image.
        /// </summary>
        private void ShowZhuLuDuoBaoTipCards()
        {
            if (GuideXLManager.Instance.duobaoCards == null || GuideXLManager.Instance.duobaoCards.Count == 0)
            {
                return;
            }
            var cardsTrans = topDuobao_8.Find("cards");
            for (int i = 0; i < cardsTrans.childCount; i++)
            {
                Transform card = cardsTrans.GetChild(i);
                if (i > GuideXLManager.Instance.duobaoCards.Count - 1)
                {
                    card.gameObject.SetActiveEx(false);
                    continue;
                }
                // As in the plain panel, each used slot is reactivated, so reuse after a shorter
                // list shows correctly.
                card.gameObject.SetActiveEx(true);
                // The sprite is chosen by the card value modulo 13. Card 15 loads "lz_2.png" and
                // card 26 loads "lz_0.png".
                GameCommon.LoadImage(card.Find("num").GetComponent<Image>(), "UI/Atlas/table_base/card/lz_" + GuideXLManager.Instance.duobaoCards[i] % 13 + ".png");
            }
            topDuobao_8.gameObject.SetActiveEx(true);
            topDuobao_8.GetComponent<CanvasGroup>().alpha = 0;
            topDuobao_8.GetComponent<CanvasGroup>().DOFade(1, 0.1f);
            SoundMgr.Instance.PlayVoice("duobao_over");
            nodeDuobao.gameObject.SetActiveEx(false);
        }
        //手牌多宝
        private void RefreshHandDuoBao()
        {
            // Hand duobao marks are refreshed entirely by my own operator.
            myOperator.RefreshHandDuoBaoCards();
        }
        private void HideTopDuoBao()
        {
            // Each panel is checked separately, so this can run before either one has been
            // assigned.
            if (topDuobao != null)
            {
                topDuobao.gameObject.SetActiveEx(false);
            }
            if (topDuobao_8 != null)
            {
                topDuobao_8.gameObject.SetActiveEx(false);
            }
        }
        #endregion

        /// <summary>
        /// Read-only access to the cached show node, which other code reaches through the table.
        /// </summary>
        public Transform cardShow
        {
            get
            {
                return _cardShow;
            }
        }
        /// <summary>
        /// Returns _nodeCuoPai, which InitCuoPai looks up only when isOpenCuoPai is set; otherwise
        /// it keeps its earlier value.
        /// </summary>
        public Transform nodeCuoPai
        {
            get
            {
                return _nodeCuoPai;
            }
        }
        #region 念牌和搓牌
        /// <summary>
        /// 初始化搓牌界面
        /// </summary>
        private void InitCuoPai()
        {
            if (!GuideXLManager.Instance.isOpenCuoPai)
            {
                return;
            }
            // transform.Find gives null when there is no child named "CuopaiNode".
            _nodeCuoPai = transform.Find("CuopaiNode");
        }
        /// <summary>
        /// 显示搓牌界面
        /// </summary>
        public void ShowCuoPai(int cardNum, XLMoPaiInfo info)
        {
            // Windows on the info and normal layers are closed first, so none of them stays over
            // the reveal.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindowByLayer(UILayers.InfoLayer);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindowByLayer(UILayers.NormalLayer);
            
            // DoNianPai reads cuopaiCardNum to pick the model and the card face, so it must be
            // stored before either branch runs.
            cuopaiCardNum = cardNum;
            // My own operation and hint nodes are hidden while the reveal plays.
            myOperator.SelfTrans.Find("Op").gameObject.SetActive(false);
            myOperator.SelfTrans.Find("Hint").gameObject.SetActive(false);
            // On the first call the reveal root is loaded asynchronously, instantiated once, and
            // its max model and end position are cached. The reveal then starts inside the load
            // callback. Later calls reuse the cached root and start the reveal at once.
            if (NianPaiRoot == null)
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync("Models/NianPaiRoot.prefab", typeof(GameObject), (obj) =>
                {
                    NianPaiRoot = GameObject.Instantiate(obj as GameObject);
                    nianPaiMax = NianPaiRoot.transform.Find("DDZ_3D_NianPai").gameObject;
                    nianPaiEndTran = NianPaiRoot.transform.Find("nianpaiEndPos");
                    DoNianPai(info.willManualCuo, () =>
                    {
                        // Listen info is stored only when the reveal animation reports completion.
                        // Seat 0's countdown starts only for a manual reveal, and then it runs for
                        // info.timeout.
                        GuideXLManager.Instance.tingInfo = info.tingInfo;
                        if (info.willManualCuo)
                            StartTimer(0, info.timeout);
                    });
                    // The guide-next event is sent right after the reveal starts, not when it
                    // ends, and only on the first-load path.
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_NEXT);
                });
            }
            else
            {
                DoNianPai(info.willManualCuo, () =>
                {
                    GuideXLManager.Instance.tingInfo = info.tingInfo;
                    if (info.willManualCuo)
                        StartTimer(0, info.timeout);
                });
            }
        }
        /// <summary>
        /// Fades the reveal panel to half opacity, picks the model child for the card, places it at
        /// the cached end position and sets up its 3D card. It then scales the model over 0.3 s and
        /// hands it to the NianPai component, in manual or automatic mode. callBack runs only when
        /// NianPai calls its completion action, so anything chained on the reveal waits for the
        /// whole animation.
        /// </summary>
        private void DoNianPai(bool isCuoPai, System.Action callBack)
        {
            NianpaiPanel.gameObject.SetActiveEx(true);
            NianpaiPanel.DOFade(0.5f, 0.2f);
            

            // Picks the child model by value: rank + 1 gives the child name. Jokers, remainders
            // above 9 and card 39 map to rank -1, so they use child "0". For example, card 15 gives
            // remainder 2 and uses child "3".
            int rank = cuopaiCardNum % 13;
            if (GameCommon.IsJoker(cuopaiCardNum) || rank > 9 || cuopaiCardNum == 39)
            {
                rank = -1;
            }
            cuoPaiGo = NianPaiRoot.transform.Find((rank + 1).ToString()).gameObject;
            // The model starts at the cached end position with zero rotation, so each reveal
            // starts from the same pose whatever the last reveal left.
            cuoPaiGo.transform.position = nianPaiEndTran.position;
            cuoPaiGo.transform.rotation = Quaternion.Euler(Vector3.zero);
            var nianPaiPrefab = cuoPaiGo.transform.Find("NianPai").gameObject;
            // The card component sits on the model's "NianPai" child and is set up with the stored
            // number and the star-card look.
            var card = nianPaiPrefab.TryAddComponent<SSBaseCardComponent3D>();
            card.Init();
            card.SetNumber(cuopaiCardNum);
            card.SetActive(true);
            card.SetStarCard();
            card.transform.position = Vector3.zero;
            // The card is put at the world origin and turned 180 degrees about z before the
            // NianPai animation takes over.
            card.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -180));
            var anSeq = DOTween.Sequence();
            anSeq.Append(cuoPaiGo.transform.DOScale(Vector3.one, 0.3f));
            // The callback fires at 0.3 s, when the scale tween ends. It kills any tweens still on
            // the model and clears isInsertOneCard, which GetOneCard set to true.
            anSeq.InsertCallback(0.3f, () =>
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
        public void HideCuoPai() { }
        #endregion

        #region 本地倒计时
        public void HideClock()
        {
            // Stops the countdown on the clock component that InitClock attached.
            xLClock.StopTimer();
        }
        public void StartTimer(int playerId, int time)
        {
            // Starts the countdown for the given seat index and time. InitClock must have run, or
            // xLClock is unset.
            xLClock.StartTimer(playerId, time);
        }
        public void InitClock()
        {
            // The clock behaviour is attached to the "clock" child and initialised once here.
            xLClock = SelfTrans.Find("clock").gameObject.TryAddComponent<GuideXLClock>();
            xLClock.Init();
        }
        #endregion

         #region 开局相关的各种按钮
        /// <summary>
        /// Caches the prompts and the three pre-match buttons, moves the task target on wide
        /// screens, registers the button handlers, sets which buttons show, and schedules the
        /// matching prompt. Handlers are added with AddListener and RegisterButtonClickEvent, so
        /// how a second call combines with the first depends on those calls.
        /// </summary>
        public void InitStartGame()
        {
            promptLoading = SelfTrans.Find("TipParent/PromptMessageLoading").gameObject.TryAddComponent<PromptMessage>();
            prompt = SelfTrans.Find("TipParent/PromptMessage").gameObject.TryAddComponent<PromptMessage>();
            startBtn = SelfTrans.Find("TipParent/TipBtns/BtnStartGame").GetComponent<UIButtonScale>();
            btnChangeTablecloth = SelfTrans.Find("TipParent/BtnChangeTablecloth").GetComponent<Button>();
            btnShuffleCards = SelfTrans.Find("TipParent/BtnShuffleCards").GetComponent<Button>();
            
            targetTaskNode = SelfTrans.Find("flyParent/taskNode");
            if (GameCommon.IsWideScreen())
            {
                // The task node moves 50 units left in local space. The shift adds to the current
                // position, so each call moves it again.
                targetTaskNode.localPosition = targetTaskNode.localPosition + new Vector3(-50,0,0) ;
            }

            isGameStartImg1Show = false;
            GameCommon.RegisterButtonClickEvent(startBtn, OnClickStartGame, true, true);
            GameCommon.RegisterButtonClickEvent(infoButton, (btn) =>
            {
                var rules = new[] { "card1", "system", "card2", "rate" };
                GAManager.Instance.track(GAManager.EventType.game, "matchClick", rules);
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIXLInfo>();
            }, true, true);

            
            // The start button shows only when the game is not a quick start, not a reconnect, not
            // a table switch and not an observer table. The tablecloth and shuffle buttons use the
            // same test without the table-switch flag, so on a table switch they show while the
            // start button is hidden.
            startBtn.gameObject.SetActive(!LobbyMgr.Instance.isQuickStart && !TableLogicCtrl.Instance.IsReconnect() && !GuideXLManager.Instance.isSwitchTable && !GuideXLManager.Instance.isOBTable);
            btnChangeTablecloth.gameObject.SetActive(!LobbyMgr.Instance.isQuickStart && !TableLogicCtrl.Instance.IsReconnect() && !GuideXLManager.Instance.isOBTable);
            btnShuffleCards.gameObject.SetActive(!LobbyMgr.Instance.isQuickStart && !TableLogicCtrl.Instance.IsReconnect() && !GuideXLManager.Instance.isOBTable);
            prompt.Init();
            DealSupeiForNormal(false);//节点显示在准备阶段显示  开始匹配后隐藏
            promptLoading.Init();
            DealSupeiLoadingForOb(true);
            // The flags are read again 0.2 s later, so a quick-start or table-switch flag set in
            // that gap still decides whether the matching prompt shows.
            Sequence s = DOTween.Sequence();
            s.AppendInterval(0.2f);
            s.AppendCallback(() => {
                DealSupeiForNormal(LobbyMgr.Instance.isQuickStart || GuideXLManager.Instance.isSwitchTable);//一键换桌直接匹配
            });

            // btnLockStatus is shared with the shuffle button and OnClickStartGame. Here it is set
            // for the whole fade: 0 s hide, 1 s wait and a 1.2 s fade back, 2.2 s in all. During
            // that time, clicks on all three are ignored, and then the over event is sent.
            btnChangeTablecloth.onClick.AddListener(() =>
            {
                if (btnLockStatus)
                {
                    return;
                }
                SoundMgr.Instance.PlayVoice("btn_huanpaizhuo");
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                btnLockStatus = true;
                EventCenter.Instance.SendEvent(UIEventType.UI_CHANGETABLECLOTH);
                Sequence sequence = DOTween.Sequence();
                // Fading to 0 over 0 s hides the start button at once while the tablecloth
                // changes.
                sequence.Append(startBtn.GetComponent<CanvasGroup>().DOFade(0, 0f));
                sequence.AppendInterval(1f);
                sequence.Append(startBtn.GetComponent<CanvasGroup>().DOFade(1, 1.2f));
                sequence.AppendCallback(() =>
                {
                    btnLockStatus = false;
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHANGETABLECLOTHOVER);
                });
                var rules = new[] { "card4", "changeTable" };
                GAManager.Instance.track(GAManager.EventType.game, "matchClick", rules);
            });
            // Shuffle checks the shared lock but never sets it, so each click when unlocked opens
            // the shuffle effect window again.
            btnShuffleCards.onClick.AddListener(() =>
            {
                if (btnLockStatus)
                {
                    return;
                }
                SoundMgr.Instance.PlayVoice("btn_xipai");
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIShuffleCardsEffectView>();
                var rules = new[] { "card4", "washCard" };
                GAManager.Instance.track(GAManager.EventType.game, "matchClick", rules);
            });

            // This handler opens the same info window as the one above and also moves the guide to
            // its next step.
            GameCommon.RegisterButtonClickEvent(infoButton, (btn) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIXLInfo>();
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_NEXT);
            }, true, true);
            // The three guide "next" buttons move the guide on: the duobao button runs DuoBaoMove,
            // the mirror button plays the mirror view animation, and the flower button makes all
            // four operators fly flowers and shows the Bao8 tip cards. The mirror and flower
            // buttons also close every guide comment.
            GameCommon.RegisterButtonClickEvent(transform.Find("Guide/duobao/duobaoNextBtn").GetComponent<Button>(), (btn) =>
            {
                DuoBaoMove();
            }, true, true);
            GameCommon.RegisterButtonClickEvent(transform.Find("Guide/mirr/mirrNextBtn").GetComponent<Button>(), (btn) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.GetWindowView<GuideUIXLMirrorView>().PlayAni();
                 transform.Find("GuideUIComment").GetComponent<GuideUIComment>().CloseAllGuide();
            }, true, true);
            GameCommon.RegisterButtonClickEvent(transform.Find("Guide/baihua/flowerNextBtn").GetComponent<Button>(), (btn) =>
            {
                myOperator.FlyFlower();
                leftOperator.FlyFlower();
                rightOperator.FlyFlower();
                upOperator.FlyFlower();
                ShowBao8TipCards();
                transform.Find("GuideUIComment").GetComponent<GuideUIComment>().CloseAllGuide();
            }, true, true);
           
        }


        /// <summary>
        /// Ignored while btnLockStatus is set. Otherwise it closes the hint panel if it is open,
        /// sends the close-hint event, and records the click. It marks the table ready for the next
        /// game, sends a room request for the current mode string and calls AnotherGame.
        /// </summary>
        public void OnClickStartGame()
        {
            if (btnLockStatus)
            {
                return;
            }
            
            
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideXLHintPanel>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideXLHintPanel>();
            }
            EventCenter.Instance.SendEvent(UIEventType.XL_CloseCardHint);
            var rules = new[] { "card1", "table", "card2", "kaishi" };
            GAManager.Instance.track(GAManager.EventType.game, "matchClick", rules);
            // When isGameStartImg1Show is set, quick start is turned on and the table is changed
            // before the room request goes out. canShowJiesuan is also cleared at the end.
            if (isGameStartImg1Show)
            {
                LobbyMgr.Instance.isQuickStart = true;
                GuideXLManager.Instance.ChangeTable();
            }

            if(anonyMityObj != null)
            {
                anonyMityObj.SetActiveEx(false);
            }

            isReadyToNextGame = true;
            RoomMgr.Instance.SendReqChooseRoom(GuideManager.Instance.curModeStr);

            AnotherGame();

            if (isGameStartImg1Show)
            {
                GuideXLManager.Instance.canShowJiesuan = false;
            }
        }
        
        private void StartSupei(int empty = 0)
        {
            // Each radar window opens on its own test, so both open when a sniper streamer id
            // above 0 and a defending flag of 1 are both present.
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null && Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
            }
            if (Singleton<DefendingAnchorMgr>.Instance._supeiResult != null && Singleton<DefendingAnchorMgr>.Instance._supeiResult.isDefending == 1)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingRadarView>();
            }
        }
        /// <summary>
        /// Restores the pre-match state: the matching prompt is hidden and all three buttons are
        /// shown, without the quick-start, reconnect or observer tests used in InitStartGame.
        /// </summary>
        public void JinbibuzuClose()
        {
            DealSupeiForNormal(false);
            startBtn.gameObject.SetActive(true);
            btnChangeTablecloth.gameObject.SetActive(true);
            btnShuffleCards.gameObject.SetActive(true);
        }
        #endregion

        #region 发牌送牌方法
        //开始的发牌
        public void Receive_MatchSuccess()
        {           

            // Starts the opening deal. It hides the matching prompt, shows lingji and zhulu marks
            // in those modes, starts the four deal coroutines staggered at 0.2, 0.25, 0.3 and 0.35
            // s, tells the clock to deal, and shows the chat button.
            DealSupeiForNormal(false);

            
        
        if(GuideXLManager.Instance.isDuoBaoLingjiPlayMode)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_LINGJI_SHOW_LINGQI,1);
              // Zhulu head marks are shown only for the "xueliubabao_zhulu" mode, and only inside
              // the lingji play mode.
              if (GuideManager.Instance.curModeStr == "xueliubabao_zhulu")
            {
                myPlayerHead.ShowZhulu(true);
                rightPlayerHead.ShowZhulu(true);
                upPlayerHead.ShowZhulu(true);
                leftPlayerHead.ShowZhulu(true);
            } 
            }

            // The coroutine handles are kept so ShowPlayerCards can stop dealing partway. Only my
            // own operator gets true for its second argument.
            _renderingCoroutineMy = StartCoroutine(myOperator.StartDealCardsOnStart(0.2f, true));
            _renderingCoroutineRight = StartCoroutine(rightOperator.StartDealCardsOnStart(0.25f,false));
            _renderingCoroutineUp = StartCoroutine(upOperator.StartDealCardsOnStart(0.3f,false));
            _renderingCoroutineLeft = StartCoroutine(leftOperator.StartDealCardsOnStart(0.35f,false));
            xLClock.FaPai();
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CHAT_BTN_SHOW);
          

            // With a match result of 1 or 2, every seated user whose id differs from the streamer
            // id gets the hunter mark, by seat: 0 mine, 1 right, 2 up, 3 left. Other seat ids get
            // no mark.
            if (Singleton<SniperAnchorMgr>.Instance.matchResult != null && (Singleton<SniperAnchorMgr>.Instance.matchResult.result == 1 || Singleton<SniperAnchorMgr>.Instance.matchResult.result == 2))
            {
                var streamerId = Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0;
                foreach(var tmp in GuideXLManager.Instance.seatIdUserIdDict)
                {
                    var seatId = tmp.Key;
                    var userId = tmp.Value;
                    if(streamerId != userId)
                    {
                        if(seatId == 0)
                            myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                        else if(seatId == 1)
                            rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                        else if(seatId == 2)
                            upPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                        else if(seatId == 3)
                            leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                }
            }
        }
        public void ShowPlayerCards()
        {
            // Any deal coroutine still running is stopped first, so its animation cannot overwrite
            // the final hands drawn below.
            if (_renderingCoroutineMy != null)
                StopCoroutine(_renderingCoroutineMy);
            if (_renderingCoroutineRight != null)
                StopCoroutine(_renderingCoroutineRight);
            if (_renderingCoroutineUp != null)
                StopCoroutine(_renderingCoroutineUp);
            if (_renderingCoroutineLeft != null)
                StopCoroutine(_renderingCoroutineLeft);

            // My hand is rebuilt from MyStartCards; the other three seats just show their hands.
            myOperator.RefreshHandCards(GuideXLManager.Instance.MyStartCards);
            rightOperator.ShowHandCards();
            upOperator.ShowHandCards();
            leftOperator.ShowHandCards();
        }
        /// <summary>
        /// Adds a drawn tile to a seat. isInsertOneCard is set at once and cleared 0.5 s later, or
        /// earlier by the reveal's scale callback. Seat 0 plays the reveal when isNianpai is 1 and
        /// the tile is not -1; otherwise the tile is inserted at once and listen info is stored.
        /// Any other seat value changes no hand, but the flag still toggles.
        /// </summary>
        public void GetOneCard(int playerId, XLMoPaiInfo info)
        {
            isInsertOneCard = true;
            var tile = info.tile;
            //摸牌给玩家
            switch (playerId)
            {
                case 0:
                    if (info.isNianpai == 1 && tile != -1)
                    {
                        ShowCuoPai(tile, info);
                    }
                    else
                    {
                        StartCoroutine(myOperator.InsertOneCard(tile));
                        GuideXLManager.Instance.tingInfo = info.tingInfo;
                    }
                    break;
                case 1:
                    // For a manual reveal on another seat, the countdown gets 20 extra: a timeout
                    // of 15 runs for 35, and the seat shows its reveal root. The tile is inserted
                    // either way.
                    if (info.willManualCuo)
                    {
                        StartTimer(playerId, info.timeout + 20);
                        rightOperator.ShowNianPaiRoot();
                    }
                    else
                        StartTimer(playerId, info.timeout);
                    StartCoroutine(rightOperator.InsertOneCard(tile));
                    GuideXLManager.Instance.tingInfo = info.tingInfo;
                    break;
                case 2:
                    if (info.willManualCuo)
                    {
                        StartTimer(playerId, info.timeout + 20);
                        upOperator.ShowNianPaiRoot();
                    }
                    else
                        StartTimer(playerId, info.timeout);
                    StartCoroutine(upOperator.InsertOneCard(tile));
                    GuideXLManager.Instance.tingInfo = info.tingInfo;
                    break;
                case 3:
                    if (info.willManualCuo)
                    {
                        StartTimer(playerId, info.timeout + 20);
                        leftOperator.ShowNianPaiRoot();
                    }
                    else
                        StartTimer(playerId, info.timeout);
                    StartCoroutine(leftOperator.InsertOneCard(tile));
                    GuideXLManager.Instance.tingInfo = info.tingInfo;
                    break;
            }

            var seq = DOTween.Sequence();
            seq.AppendInterval(0.5f);
            seq.AppendCallback(()=> {
                isInsertOneCard = false;
            });
        }
        public void DisCardOneCard(int playerId, int serverNum, bool isNotShowToDisCards = true)
        {
            switch (playerId)
            {
                case 0:
                    myOperator.RemoveOneCard(serverNum, playerId);
                    break;
                case 1:
                    rightOperator.RemoveOneCard(serverNum, playerId,isNotShowToDisCards);
                    break;
                case 2:
                    upOperator.RemoveOneCard(serverNum,playerId,isNotShowToDisCards);
                    break;
                case 3:
                    leftOperator.RemoveOneCard(serverNum,playerId, isNotShowToDisCards);
                    break;
            }
            isChuPai = true; 
            var seq = DOTween.Sequence();
            seq.AppendInterval(0.2f);
            seq.AppendCallback(()=> {
                isChuPai = false;
            });
        }

        public void BurstCards(XLBurstInfo bursrInfo)
        {
            // Unlike the other routers, this one matches the info's seat id against the seat ids
            // held by the manager. The first match wins, and no match does nothing.
            if(bursrInfo.seatId == GuideXLManager.Instance.mySeatId)
            {
                myOperator.BurstCards(bursrInfo);             
            }
            else if(bursrInfo.seatId == GuideXLManager.Instance.rightSeatId)
            {
                 rightOperator.BurstCards(bursrInfo);             
            }
            else if(bursrInfo.seatId == GuideXLManager.Instance.upSeatId)
            {
                upOperator.BurstCards(bursrInfo);  
            }
            else if(bursrInfo.seatId == GuideXLManager.Instance.leftSeatId)            
                leftOperator.BurstCards(bursrInfo);  
        }
        public void BombCards(int playerId, List<int> serverNums, bool isZiMo, int fromID)
        {
            // Routes by seat index 0 to 3; any other index is ignored.
            switch (playerId)
            {
                case 0:
                    myOperator.BombCards(isZiMo, serverNums, fromID);
                    break;
                case 1:
                    rightOperator.BombCards(isZiMo, serverNums, fromID);
                    break;
                case 2:
                    upOperator.BombCards(isZiMo, serverNums, fromID);
                    break;
                case 3:
                    leftOperator.BombCards(isZiMo, serverNums, fromID);
                    break;
            }
        }
        public void WinCard(int playerId, int serverNum,int type, bool isZiMo, int fromSeatId, int kaihu = 0)
        {
            // Routes by seat index 0 to 3 and passes the index itself on as the player id. kaihu
            // defaults to 0 when not given.
            switch (playerId)
            {
                case 0:
                    myOperator.WinOneCard(isZiMo,serverNum,type, fromSeatId, playerId, kaihu);
                    break;
                case 1:
                    rightOperator.WinOneCard(isZiMo,serverNum,type, fromSeatId, playerId, kaihu);
                    break;
                case 2:
                    upOperator.WinOneCard(isZiMo,serverNum,type, fromSeatId, playerId, kaihu);
                    break;
                case 3:
                    leftOperator.WinOneCard(isZiMo,serverNum,type, fromSeatId, playerId, kaihu);
                    break;
            }
        }
        public void SetButtonState(bool canWin, bool canBoom,bool isZiMo,bool canBurst = false,int  burstCount = 0,int tile = 0, bool canLingji = false)
        {
            // Button state is only set on my own operator; the other seats have no action buttons
            // here.
            myOperator.SetButtonState(canWin, canBoom,isZiMo,canBurst,burstCount,tile, canLingji);
        }


        #endregion

        #region 头像和信息互动
        public void InitOperator()
        {
            // Looks up children "Player0" to "Player3" and adds one operator per seat, each given
            // a back reference to this table. AddComponent runs on every call, so calling again
            // adds more components.
            for (int i = 0; i < 4; i++)
            {
                _fourPlayerTrans[i] = SelfTrans.Find(string.Format("Player{0}", i));
            }

            myOperator = _fourPlayerTrans[0].gameObject.AddComponent<GuideXLMyOperator>();
            myOperator.xlTable = this;
            rightOperator = _fourPlayerTrans[1].gameObject.AddComponent<GuideXLRightOperator>();
            rightOperator.xlTable = this;
            upOperator = _fourPlayerTrans[2].gameObject.AddComponent<GuideXLUpOperator>();
            upOperator.xlTable = this;
            leftOperator = _fourPlayerTrans[3].gameObject.AddComponent<GuideXLLeftOperator>();
            leftOperator.xlTable = this;
        }
        
        
        #region Old
        private void ClearHeadState()
        {
            // Only the other three heads are hidden; my own head stays visible. All four lose
            // their AI mark and honour designation.
            upPlayerHead.gameObject.SetActive(false);
            leftPlayerHead.gameObject.SetActive(false);
            rightPlayerHead.gameObject.SetActive(false);


            myPlayerHead.ChangeAiHeadShow(false);
            rightPlayerHead.ChangeAiHeadShow(false);
            upPlayerHead.ChangeAiHeadShow(false);
            leftPlayerHead.ChangeAiHeadShow(false);

            myPlayerHead.ClearHonorDesignation();
            upPlayerHead.ClearHonorDesignation();
            leftPlayerHead.ClearHonorDesignation();
            rightPlayerHead.ClearHonorDesignation();
        }
        public void InitHeadInfo()
        {
            // The other heads are found under SelfTrans, and my head under transform. Each is
            // initialised before ClearHeadState uses it, and my decoration is updated last.
            upPlayerHead = SelfTrans.Find("OtherHeadParent/UpPlayer/TableHeadOtherPlayer").gameObject.AddComponent<GuideXLHeadPlayerInfo>();
            leftPlayerHead = SelfTrans.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject.AddComponent<GuideXLHeadPlayerInfo>();
            rightPlayerHead = SelfTrans.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject.AddComponent<GuideXLHeadPlayerInfo>();
            myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject.AddComponent<GuideXLHeadPlayerInfo>();
            myPlayerHead.Init();
            leftPlayerHead.Init();
            rightPlayerHead.Init();
            upPlayerHead.Init();
            ClearHeadState();
            myPlayerHead.UpdateMyPlayerDecoratin();
        }
        public void SetAiState(int playerId, bool isActive)
        {
            // Maps seat index 0 to 3 to a head's AI mark; other indices are ignored.
            switch (playerId)
            {
                case 0:
                    myPlayerHead.ChangeAiHeadShow(isActive);
                    break;
                case 1:
                    rightPlayerHead.ChangeAiHeadShow(isActive);
                    break;
                case 2:
                    upPlayerHead.ChangeAiHeadShow(isActive);
                    break;
                case 3:
                    leftPlayerHead.ChangeAiHeadShow(isActive);
                    break;
            }
        }
		private void SetTuoGuanObj(object isTuoGuan)
        {
            // The object argument is unboxed to bool, so any other type throws
            // InvalidCastException. After a win the change is applied locally at once; otherwise
            // it is only sent through the manager, and this view changes when SetTuoGuan is called
            // later.
            if (GuideXLManager.Instance.hasWinned)
            {
                SetTuoGuan((bool)isTuoGuan);
                return;
            }
            GuideXLManager.Instance.SendTuoGuan((bool)isTuoGuan);
        }
        public void SetTuoGuan(bool isTuoGuan)
        {

            // The overlay shows only when auto-play is on and the table is not an observer table.
            // The null-conditional calls let this run before the overlay or head is assigned.
            GuideXLManager.Instance.isTuoGuan = isTuoGuan;
            tuoGuanObj?.SetActive(GuideXLManager.Instance.isTuoGuan && !GuideXLManager.Instance.isOBTable);
            myPlayerHead?.ChangeAiHeadShow(GuideXLManager.Instance.isTuoGuan);
        }
        #endregion

        #endregion
    }
}
