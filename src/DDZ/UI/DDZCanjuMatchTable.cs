/*
 * Runs a two-seat endgame card table: initView finds the UI nodes, wires the buttons and loads two
 * card prefabs one after the other, and then ReadyComplete either plays a four-second opening
 * countdown or rebuilds the table at once from saved state. Server replies reach HandleCanjuMsg,
 * which copies each result into the DDZCanjuMatchMgr singleton and then redraws the hands, the
 * played cards, the operation buttons and the timers. Shared table state lives in that singleton
 * and in a DDZCanjuMatchTableTools component that is replaced on every init and holds the hand
 * card lists and the Up seat's last play. Each timed step runs as a coroutine whose handle is
 * stopped before it is restarted, and OnDisable stops all of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Event = Spine.Event;

namespace DDZ.UI
{
    /// <summary>
    /// The table view for one endgame match. The Down seat is the local player, with selectable
    /// cards and the operate buttons. The Up seat is the server-driven opponent, whose cards are
    /// shown smaller and cannot be touched.
    /// </summary>
    public class DDZCanjuMatchTable : UIBaseView
    {
        /// <summary>
        /// Set from playerPokerInfo.nextTo == 1 in OnOutCardHandle and OnGameStart.
        /// UpdateOperateState reads it to decide whether the operate panel is shown and which
        /// seat's "buchu" tip to hide, and ClearOutedCards reads it to decide which played-card
        /// area to empty.
        /// </summary>
        public bool IsRobotTurn{ get; set; }

        #region UI

        // 退出
        Button btnExit;

        // 各部（自类内部自行实现）
        List<Button> btnPartList = new List<Button>();

        // 重玩
        Button btnReplay;

        /// <summary>
        /// Countdown overlay on the replay button, shown by ShowReplayCountDown and hidden by
        /// ReplayRefresh.
        /// </summary>
        GameObject _replayTimeObj;
        Text       _replayCountDown;

        // operate
        Transform _operatePanel;
        Transform _selectPanel;

        Button _btnDeath;
        Button _btnJiabei;
        /// <summary>
        /// Options for the player's turn. Unknown is a marker: when it is the first entry passed to
        /// UpdateOperateState, the real options are worked out locally from the Up seat's last play
        /// and the player's hand.
        /// </summary>
        enum OperateType
        {
            Pass = 0,
            OutCard = 1,
            CantAfford = 2, // 要不起按钮
            Unknown = 3,
        }

        /// <summary>
        /// Filled once in initView. UpdateOperateState loops over its keys to show or hide each
        /// button. Unknown has no entry, so it is never shown as a button.
        /// </summary>
        Dictionary<OperateType, Button> operateBtnsDict = new Dictionary<OperateType, Button>();
        Button                          btnPass; // 不要按钮
        Button                          btnOut;
        /// <summary>
        /// Only this button sits under an extra "notAfford" node, and UpdateOperateState toggles
        /// that parent node rather than the button itself.
        /// </summary>
        Button                          btnCantAfford; // 要不起按钮
        // end operate

        // cards
        Transform cardsPanel;

        /// <summary>
        /// The Down seat uses the farmer panels and the Up seat uses the landLord panels, for both
        /// the hand area and the played-card area.
        /// </summary>
        Transform farmerHandCardsTran;
        Transform landLordHandCardsTran;
        Transform farmerOutCardsTran;
        Transform landLordOutCardsTran;

        /// <summary>
        /// Shows the stage countdown as HH:MM:SS, written by StartTimeCountDown and reset to zeros
        /// by RefreshSettleState.
        /// </summary>
        Text _timeDown;

        Text _curTitle;
        Text _curTurn;

        Text _debugTextLevelId;

        Text           _jiabeiCount;
        SkeletonGraphic _robotThinkSke;
        Animator _countDownAni;
        Animator _bgAni;
        Animator _bombAni;
        /// <summary>
        /// Text child of the bomb animation that shows the seconds left, driven by
        /// BombTimeCountDown.
        /// </summary>
        Text     _bombCountDown;
        Button   _btnGiveUp;

        GameObject _rulePanel;
        Button     _ruleBtn;
        Transform  _ruleBtnArrowTrans;
        Text       _releDes_Top;
        Text       _releDes_Bottom;

        GameObject _deadNode;
        Text       _waitTipText;

        // gameover
        GameObject _successNode;
        GameObject _failNode;

        /// <summary>
        /// True while the opening countdown plays. During that time OnGameStart returns at once and
        /// RefreshView ends by hiding every overlay, so no cards or buttons appear before the
        /// countdown ends.
        /// </summary>
        private bool isPlayingAni = false;
        /// <summary>
        /// Set only at the end of ReadyComplete. Until then HandleCanjuMsg drops every message, so
        /// no reply can touch views that are not built yet.
        /// </summary>
        private bool isinitfinsh;

        /// <summary>
        /// Full-screen background button. Tapping it clears the selection of all hand cards.
        /// </summary>
        private Button btnMaskBg;

        #endregion

        #region 成员实现
        // 地主ani
        enum DizhuState
        {
            Idle      = 0,
            Waiting   = 1,
            Victory   = 2,
            Defeated  = 3,
        }

        /// <summary>
        /// Maps each state to an Animator state name for UpdateDizhuState. Every enum value needs
        /// an entry here, or the indexer throws KeyNotFoundException.
        /// </summary>
        Dictionary<DizhuState, string> dizhuStateDict = new Dictionary<DizhuState, string>()
        {
            { DizhuState.Idle, "AnimR_Idle" },
            { DizhuState.Waiting, "AnimR_Waiting" },
            { DizhuState.Victory, "AnimR_Victory" },
            { DizhuState.Defeated, "AnimR_Defeated" },
        };

        private Animator dizhuAnimatior;

        // heads
        private Transform headsPanel;

        // table
        private DDZCanjuMatchTableTools tableTools;
        /// <summary>
        /// Handle of the ExecutePass coroutine, used for both the timed auto-pass and the "can't
        /// afford" button. It is always stopped before a new one starts, so at most one pass is
        /// pending.
        /// </summary>
        Coroutine                   passCoroutine;

        // props
        Coroutine robotOutCoroutine;
        /// <summary>
        /// Handle of the two-second DizhuWaiting delay. It is restarted each time OutCard becomes
        /// an option.
        /// </summary>
        Coroutine dizhuWaitingCoroutine;
        /// <summary>
        /// Handle of DelyResult. It is replaced on every OnOutCardHandle call, so only the latest
        /// play's result check runs.
        /// </summary>
        Coroutine delyResultCoroutine;
        Coroutine startAniCoroutine;

        // 打出的牌每次有值或者没值时，控制不要的提示显隐的中间节点
        private Transform playerBuchuTip;
        /// <summary>
        /// Tip shown when a seat has passed, toggled through SetTransActive by UpdateOutedCards,
        /// UpdateOperateState, ExecutePass and InitViewState.
        /// </summary>
        private Transform robotBuchuTip;

        private int _selfSeatId;
        private int _otherSeatId;
        private int _crc;
        private int _otherUserId;

        /// <summary>
        /// Stage clock, bomb clock and robot-play delay. Each is stopped before its starter runs it
        /// again.
        /// </summary>
        Coroutine _stageCoroutine;
        Coroutine _outCardCoroutine;
        Coroutine _bombCoroutine;

        #endregion

        /// <summary>
        /// Setup order matters. The tools component and the static canjuTable pointer are set
        /// first. Every node lookup must finish before RefreshUserHeadFrame, which needs
        /// headsPanel, and before LoadRes, whose ReadyComplete uses all of these fields. The
        /// lookups use fixed child paths, so a renamed node makes Find return null and the chained
        /// GetComponent throw.
        /// </summary>
        public override void initView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            tableTools = GetComponent<DDZCanjuMatchTableTools>();
            // Any tools component left from an earlier init is removed and a new one is added, so
            // hand lists and last-play data always start empty for this view.
            if (tableTools != null) Destroy(tableTools);
            tableTools = gameObject.AddComponent<DDZCanjuMatchTableTools>();
            tableTools.IsGameStarted   = false;
            DDZCanjuMatchTableTools.canjuTable = this;
            _bgAni                     = transform.Find("ddz_pz_bg").GetComponent<Animator>();
            
            Transform content         = transform.Find("content/scaleNode");
            Transform levelInfoPanel  =  UITools.GetChild("levelInfo",transform);
            btnReplay = content.Find("topLeftBtns/btnReplay").GetComponent<Button>();
            
            _replayTimeObj   = btnReplay.transform.Find("countDown").gameObject;
            _replayCountDown = btnReplay.transform.Find("countDown/time").GetComponent<Text>();
            btnExit          = content.Find("topLeftBtns/btnExit").GetComponent<Button>();

            _operatePanel                     = UITools.GetChild("operatePanel", transform);
            // Hidden until UpdateOperateState decides that it is the player's turn.
            _operatePanel.gameObject.SetActive(false);
            btnPass                           = _operatePanel.Find("btnPass").GetComponent<Button>();
            btnOut                            = _operatePanel.Find("btnOut").GetComponent<Button>();
            btnCantAfford                     = _operatePanel.Find("notAfford/btnNotAfford").GetComponent<Button>();

            // Dictionary.Add throws if a key is already present, so initView may only run once per
            // instance of this view.
            operateBtnsDict.Add(OperateType.Pass,        btnPass);
            operateBtnsDict.Add(OperateType.OutCard,     btnOut);
            operateBtnsDict.Add(OperateType.CantAfford,  btnCantAfford);

            _selectPanel = UITools.GetChild("selectPanel", transform);
            _btnDeath    = _selectPanel.Find("btnDeath").GetComponent<Button>();
            _btnJiabei   = _selectPanel.Find("btnJiabei").GetComponent<Button>();
            _jiabeiCount = _selectPanel.Find("btnJiabei/JiaBei/JiaBeiCount").GetComponent<Text>();
            _btnGiveUp   = _selectPanel.Find("btnGiveUp").GetComponent<Button>();

            headsPanel = UITools.GetChild("headsPanel", transform);
            dizhuAnimatior = UITools.GetChild("CanJu_Robot",headsPanel).GetComponent<Animator>();

            _countDownAni   = UITools.GetChild("countDownAni",content).GetComponent<Animator>();
            
            // Needs headsPanel, which is assigned a few lines above.
            RefreshUserHeadFrame();
            _bombAni = UITools.GetChild("bombAni",content).GetComponent<Animator>();
            _bombCountDown = _bombAni.transform.Find("ui/countDown").GetComponent<Text>();

            _rulePanel = content.Find("rule/panel").gameObject;
            _rulePanel.gameObject.TryAddComponent<XLFiltter>().ChangePosition(50);
            _ruleBtn          = content.Find("rule/btn").GetComponent<Button>();
            _ruleBtnArrowTrans = content.Find("rule/btn/icon");
            _releDes_Top      = content.Find("rule/panel/des1").GetComponent<Text>();
            _releDes_Bottom   = content.Find("rule/panel/des2").GetComponent<Text>();

            _timeDown         = content.Find("levelInfo/time/time").GetComponent<Text>();

            _curTitle         = content.Find("info/title").GetComponent<Text>();
            _curTurn          = content.Find("info/des").GetComponent<Text>();

            // card真的起作用的地方
            cardsPanel = UITools.GetChild("cardsPanel", transform);
            farmerHandCardsTran = cardsPanel.Find("myHandCardsPanel");
            landLordHandCardsTran = cardsPanel.Find("landLordHandCardsPanel");
            farmerOutCardsTran = cardsPanel.Find("myOutCardsPanel");
            landLordOutCardsTran = cardsPanel.Find("landLordOutCardsPanel");

            _deadNode         = content.Find("deadNode").gameObject;
            _waitTipText      = content.Find("deadNode/waitTip").GetComponent<Text>();

            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();
            playerBuchuTip = cardsPanel.Find("playerBuchu");
            robotBuchuTip = cardsPanel.Find("robotBuchu");
            _robotThinkSke = content.Find("robot_think").GetComponent<SkeletonGraphic>();
            
            _debugTextLevelId = content.Find("debug_level").GetComponent<Text>();

            _successNode = content.Find("success").gameObject;
            _failNode    = content.Find("fail").gameObject;
            
            SoundMgr.Instance.PlayBGAudio("bgm_table");
            // Reset to foreground on entry. OnApplicationPause sets it again as the app moves to
            // or from the background.
            MonoSingleton<DDZCanjuMatchMgr>.Instance.matchIsBackground = false;
            RegsiterButtonsEvent();
            RegisterMsgHandler();
            // Started last, because ReadyComplete, which runs when loading ends, uses every field
            // assigned above.
            StartCoroutine(LoadRes());
        }

        Coroutine _cardPrefabLoader;
        const string CARD_PREFAB = "UI/Prefabs/Common/JD/JDCardPrefab.prefab";
        const string CARD_PREFAB_M = "UI/Prefabs/Common/JD/JDCardOutPrefab.prefab";
        GameObject cardPrefab;
        GameObject cardPrefab_M;
        /// <summary>
        /// Loads the hand-card prefab and then the smaller played-card prefab, waiting one frame
        /// after each, and only then calls ReadyComplete. Each callback stores the result with an
        /// "as" cast, so a failed load leaves that field null. UpdateHandCards then creates no card
        /// objects for a null hand prefab.
        /// </summary>
        IEnumerator LoadRes()
        {
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), (pref) =>
            {
                cardPrefab = pref as GameObject;
            });

            yield return null;

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject), (pref) =>
            {
                cardPrefab_M = pref as GameObject;
            });

            yield return null;       

            ReadyComplete();
        }
        /// <summary>
        /// Also registered for DdzCanjuGameReady, so it can run again on a live view. ResetTable
        /// clears everything, and then the branch below picks a fresh deal or a restore.
        /// </summary>
        private void ReadyComplete()
        {
            ResetTable();
            UpdateDizhuState(DizhuState.Waiting);
            // lastFrom == -1 means nobody has played yet. Only a fresh deal that is not a
            // reconnect gets the four-second countdown. A reconnect or a game in progress goes
            // straight to OnGameStart.
            if (MonoSingleton<DDZCanjuMatchMgr>.Instance.playerPokerInfo.lastFrom == -1 && !MonoSingleton<DDZCanjuMatchMgr>.Instance.isReConnect)
            {
                isPlayingAni = true;
                btnReplay.interactable = false;
                // Stops any earlier countdown before starting a new one, so two DelyStartAni runs
                // can never both call OnGameStart.
                StopDelyStartCoroutine();
                _countDownAni.gameObject.SetActive(true);
                startAniCoroutine = StartCoroutine(DelyStartAni());    
            }
            else
            {
                isPlayingAni = false; 
                // Skipped when the player's hand is already empty. In that case RefreshResult
                // below shows the success state without rebuilding the hands.
                if (!CheckGameFinish())
                {
                    OnGameStart(null, true);
                }
                RefreshView();
                RefreshResult(MonoSingleton<DDZCanjuMatchMgr>.Instance.playerPokerInfo);
            }
            RefreshView();
            isinitfinsh = true;
        }

        /// <summary>
        /// Redraws everything that is not a card from the singleton's playerInfo, stateInfo,
        /// stageInfo, delayWaitInfo and miniScoreInfo. It returns early when there is no table info
        /// yet or when the state is GG_ACCEPT. Several message handlers call it after they replace
        /// a piece of that data.
        /// </summary>
        private void RefreshView()
        {
            if (MonoSingleton<DDZCanjuMatchMgr>.Instance.TableBaseInfo == null)
            {
                return;
            }

            if (MonoSingleton<DDZCanjuMatchMgr>.Instance.stateInfo.stateId == (int)StateIdType.GG_ACCEPT)
            {
                return;
            }

            Text textUserName = UITools.GetChild("textUserName",headsPanel).GetComponent<Text>();

            URLRawImage imgHead = UITools.GetChild("imgHead",headsPanel).GetComponent<URLRawImage>();
            string failParam =  string.Format("item:{0}", MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.headKindId);
            GameCommon.SetHeadAvatar(imgHead, MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.avatar,failParam);

            textUserName.text = MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.name;
            // curStage starts at zero and is shown one higher, so curStage 0 is shown as "第1局".
            _curTitle.text = string.Format("第{0}局", MonoSingleton<DDZCanjuMatchMgr>.Instance.stageInfo.curStage+1);
            _debugTextLevelId.text = "levelId: " + (MonoSingleton<DDZCanjuMatchMgr>.Instance.stageInfo.curStage + 1).ToString();
            _jiabeiCount.text = string.Format("加倍x{0}", MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.multiItemCount);
            _ruleBtn.gameObject.SetActive(false);
            UpdateStageTime();

            // The death button is shown only in the GG_CHOICE state.
            _btnDeath.gameObject.SetActive(MonoSingleton<DDZCanjuMatchMgr>.Instance.stateInfo.stateId == (int)StateIdType.GG_CHOICE);
            // The multiplier button needs both the canUseMulti flag and at least one item. For
            // example, canUseMulti true with multiItemCount 0 keeps it hidden.
            _btnJiabei.gameObject.SetActive(MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.canUseMulti && MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.multiItemCount > 0);
            
            
            // A player whose status is End gets the success node if the end reason is
            // OutCardSuccess. Any other end reason shows the dead node with the server's wait tip.
            // All hand cards are deselected either way.
            if (MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.status == (int)MatchPlayerStatus.End)
            {
                InitViewState();
                _deadNode.SetActive(MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.waitStatus.code != (int)EgmEndReason.OutCardSuccess);
                SetWaitTipShow(MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.waitStatus.code != (int)EgmEndReason.OutCardSuccess,
                MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.waitStatus.waitTip);
                _successNode.SetActive(MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.waitStatus.code == (int)EgmEndReason.OutCardSuccess);
                foreach (var card in tableTools.handCards[CanjuMgr.PlayerPos.Down])
                {
                    card.cardClickable.SetSelected(false, true);
                }
            }
            else if (MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.status == (int)MatchPlayerStatus.Confirming)
            {
                // In the Confirming status only the select panel is opened. The other overlays
                // keep their current visibility.
                _selectPanel.gameObject.SetActive(true);
            }
            else
            {
                InitViewState();
            }
            // The bomb timer is visible only in GG_DECIDE and only while the player has not ended.
            _bombAni.gameObject.SetActive(MonoSingleton<DDZCanjuMatchMgr>.Instance.stateInfo.stateId == (int)StateIdType.GG_DECIDE
                && ((MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.status != (int)MatchPlayerStatus.End))
            );
            _btnGiveUp.gameObject.SetActive(MonoSingleton<DDZCanjuMatchMgr>.Instance.stateInfo.showGiveUpBtn);
            // Restarts the bomb countdown on every refresh in GG_DECIDE, unless the player's hand
            // is already empty.
            if (MonoSingleton<DDZCanjuMatchMgr>.Instance.stateInfo.stateId == (int)StateIdType.GG_DECIDE && !CheckGameFinish())
            {
                PlayBombAni();
            }

            // The lower rule text follows the state: choose for GG_CHOICE, normal for GG_COMPETING
            // and final for GG_DECIDE. Any other state leaves the previous text in place.
            if (MonoSingleton<DDZCanjuMatchMgr>.Instance.stateInfo.stateId == (int)StateIdType.GG_CHOICE)
            {
                _releDes_Bottom.text = MonoSingleton<DDZCanjuMatchMgr>.Instance.delayWaitInfo.ruleText.choose;
            }
            else if (MonoSingleton<DDZCanjuMatchMgr>.Instance.stateInfo.stateId == (int)StateIdType.GG_COMPETING)
            {
                _releDes_Bottom.text = MonoSingleton<DDZCanjuMatchMgr>.Instance.delayWaitInfo.ruleText.normal;
            }
            else if (MonoSingleton<DDZCanjuMatchMgr>.Instance.stateInfo.stateId == (int)StateIdType.GG_DECIDE)
            {
                _releDes_Bottom.text = MonoSingleton<DDZCanjuMatchMgr>.Instance.delayWaitInfo.ruleText.final;
            }

            string topText = "";
            // Builds one line per score entry: the name shortened by ConvertLongStr2Short with a
            // limit of 5, then the score in green, then a newline. An empty list leaves the top
            // text empty.
            for (int i = 0; i < MonoSingleton<DDZCanjuMatchMgr>.Instance.miniScoreInfo.Count; i++)
            {
                topText += string.Format("{0}：<color=#26D142>{1}</color>\n",
                    GameCommon.ConvertLongStr2Short( MonoSingleton<DDZCanjuMatchMgr>.Instance.miniScoreInfo[i].name,5),
                    MonoSingleton<DDZCanjuMatchMgr>.Instance.miniScoreInfo[i].score);
            }
            _releDes_Top.text = topText;

            // Runs last so that, during the opening countdown, it hides any panel the state
            // branches above turned on.
            if (isPlayingAni)
            {
                InitViewState();
            }
        }

        /// <summary>
        /// Called from OnEnable and undone by UnRegisterEventHandler in OnDisable. The two lists
        /// must stay in step, or a handler would stay registered on a disabled view.
        /// </summary>
        void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventConst.DdzCanjuGoodgameEnd,  RefreshSettleState);
            // Re-running ReadyComplete on this event rebuilds the whole table.
            EventCenter.Instance.Register(EventConst.DdzCanjuGameReady,  ReadyComplete);
            EventCenter.Instance.Register(EventConst.DdzCanjuReceiveMsg, HandleCanjuMsg);

            EventCenter.Instance.Register(EventConst.DdzCanjuPauseRefresh, PauseRefreshTime);

            EventCenter.Instance.Register(EventConst.DDZRefreshDecorationEvent,RefreshUserHeadFrame);
            EventCenter.Instance.Register(EventConst.DdzReconnect2Lobby,
                Reconnect2Lobby_Handler);
        }

        void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventConst.DdzCanjuGoodgameEnd,  RefreshSettleState);
            EventCenter.Instance.Unregister(EventConst.DdzCanjuGameReady,  ReadyComplete);
            EventCenter.Instance.Unregister(EventConst.DdzCanjuReceiveMsg, HandleCanjuMsg);

            EventCenter.Instance.Unregister(EventConst.DdzCanjuPauseRefresh, PauseRefreshTime);

            EventCenter.Instance.Unregister(EventConst.DDZRefreshDecorationEvent,RefreshUserHeadFrame);
            EventCenter.Instance.Unregister(EventConst.DdzReconnect2Lobby,
                Reconnect2Lobby_Handler);
        }


        /// <summary>
        /// Kept in pairs with UnRegisterMsgHandler, which OnDisable calls.
        /// </summary>
        void RegisterMsgHandler()
        {

        }

        void UnRegisterMsgHandler()
        {

        }

        /// <summary>
        /// Opens the lobby with no follow-up action.
        /// </summary>
        private void Reconnect2Lobby_Handler()
        {
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
        }


        /// <summary>
        /// Called once from initView. AddListener adds to the existing listeners, so a second call
        /// would fire every handler twice.
        /// </summary>
        private void RegsiterButtonsEvent()
        {
            btnExit.onClick.AddListener
            (() =>
                {
                    SoundMgr.Instance.PlayVoice("effect_btn_close");
                    // The cancel button gets a null callback. Only the confirm callback sends the
                    // quit, opens the match lobby, switches the music and raises the task event.
                    MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提示", "退出牌局视为放弃比赛，将无法获得任何奖励，且无法返还体力，是否确认退出牌局？", "取消", "确定", null, ()=>
                    {
                        MonoSingleton<DDZCanjuMatchMgr>.Instance.SendQuit();
                        MonoSingleton<DDZCanjuMatchMgr>.Instance.OpenMatchLobbyView(DDZCanjuMatchMgr.CanjuLobbyReturnView.Lobby);
                        SoundMgr.Instance.PlayBGAudio("bgm_hall");
                        EventCenter.Instance.SendEvent(EventConst.HallEntityTaskEggGameStart);
                    });
                }
            );


            // The pass voice is chosen from the Up seat's last cards. Sending an empty card list
            // is how a pass is reported to the server.
            btnPass.onClick.AddListener
            (() =>
                {
                    var str = TableVoiceHelper.YaoBuQi(JingdianManager.Instance.myGender, false,
                                  tableTools.landlordLastOutCards, true);
                    if (str != null)
                    {
                        SoundMgr.Instance.PlayVoice(str);
                    }

                    _operatePanel.gameObject.SetActive(false);
                    SendMsgForOutCard(new List<int>());
                    EventCenter.Instance.SendEvent(EventConst.HallEntityTaskEggGamePlayOne);
                }
            );

            // Rejects an empty selection. It then asks CanSend_Match whether the selection beats
            // the Up seat's last play and its type. A refused play deselects every hand card, so
            // the player starts the choice again.
            btnOut.onClick.AddListener
            (() => {
                    SoundMgr.Instance.PlayVoice("effect_btn_click");
                    var selectCards = tableTools.GetSelectedCards();
                    if(selectCards.Count == 0)
                    {
                        GameCommon.ShowTips("请选择牌型");
                        return;
                    }
                    int cardType;
                    int keyValue;
                    int feijiCount;
                    // Only the returned type is used here. keyValue and feijiCount are required
                    // out parameters.
                    cardType = DDZJDCardHelper.GetCardType(selectCards, out keyValue,out feijiCount);
                   if (!DDZJDCardHelper.CanSend_Match(selectCards, tableTools.landlordLastOutCards,cardType, tableTools.landlordLastOutCardsType))
                    {
                        GameCommon.ShowTips("出牌的牌型不符合规则");
                        foreach (var card in tableTools.handCards[CanjuMgr.PlayerPos.Down])
                        {
                            card.cardClickable.SetSelected(false, true);
                        }
                        return;
                    }

                    // curOutCards now points at the same list the tools returned. The Clear call
                    // runs on the old list first.
                    tableTools.curOutCards.Clear();
                    tableTools.curOutCards = selectCards;
                    _operatePanel.gameObject.SetActive(false);
                    SendMsgForOutCard(selectCards);
                }
            );

            // Replaces the pending three-second auto-pass with an immediate one, so the pass is
            // sent once either way.
            btnCantAfford.onClick.AddListener
            (()=>{
                    if (passCoroutine != null)
                    {
                        StopCoroutine(passCoroutine);
                    }
                    passCoroutine = StartCoroutine(ExecutePass(0f));
                    EventCenter.Instance.SendEvent(EventConst.HallEntityTaskEggGamePlayOne);
                }
            );
            
            // Returns at once when the hand is empty. Otherwise it deselects every card in the
            // Down hand.
            GameCommon.RegisterButtonClickEvent(btnMaskBg, (btn) =>
            {
                List<PokerCard> myHandCards = tableTools.handCards[CanjuMgr.PlayerPos.Down];
                if (myHandCards.Count <= 0)
                    return;
                foreach (var card in myHandCards)
                {
                    card.cardClickable.SetSelected(false, true);
                }
            }, true, true);
            
            btnReplay.onClick.AddListener(OnClickReplayBtn);
            _btnDeath.onClick.AddListener(OnClickDeathBtn);
            _btnJiabei.onClick.AddListener(OnClickJiabeiBtn);
            _btnGiveUp.onClick.AddListener(OnClickGiveUpBtn);
        }

        /// <summary>
        /// Dispatches on ActionName. Messages are dropped until ReadyComplete has finished. Each
        /// case checks the field it needs, then writes the same object both into TableBaseInfo and
        /// into the singleton's own field, so the two stay equal for later readers such as
        /// OnGameStart.
        /// </summary>
        private void HandleCanjuMsg(object obj)
        {
            if (obj == null||!isinitfinsh)
                return;
            TMsgBody msgBody = obj as TMsgBody;
            var action  = msgBody.ActionName;
            switch (action)
            {
                // Stores the new state, then stops before any redraw if the player has ended, the
                // state is GG_ACCEPT or the player's hand is empty.
                case "state_info":
                {
                    var    response      = (msgBody.registerObj as DDZEgmTableBaseInfoPackage).result;

                    if (response.stateInfo == null) return;

                    MonoSingleton<DDZCanjuMatchMgr>.Instance.TableBaseInfo.stateInfo = response.stateInfo;
                    MonoSingleton<DDZCanjuMatchMgr>.Instance.stateInfo = response.stateInfo;
                    if (MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.status == (int)MatchPlayerStatus.End)
                    {
                        return;
                    }
                    if (MonoSingleton<DDZCanjuMatchMgr>.Instance.stateInfo.stateId == (int)StateIdType.GG_ACCEPT)
                    {
                        return;
                    }

                    if(CheckGameFinish())
                    {
                        return;
                    }
                    RefreshView();
                    break;
                }
                // Only the stage end time changes, so only the stage clock is restarted.
                case "stage_info":
                {
                    var    response      = (msgBody.registerObj as DDZEgmTableBaseInfoPackage).result;
                    if (response.stageInfo == null) return;

                    MonoSingleton<DDZCanjuMatchMgr>.Instance.stageInfo = response.stageInfo;
                    UpdateStageTime();
                    break;
                }
                // lastFrom 0 is the player's own play and is applied at once. Any other lastFrom
                // goes through AIDelayOutCard(1), which waits two half-second steps and then reads
                // the singleton. A newer play_card stops the pending one, so only the latest data
                // is drawn.
                case "play_card":
                {
                    var       response      = (msgBody.registerObj as DDZEgmTableBaseInfoPackage).result;
                    if (response.playerPokerInfo == null) return;

                    MonoSingleton<DDZCanjuMatchMgr>.Instance.TableBaseInfo.playerPokerInfo = response.playerPokerInfo;
                    MonoSingleton<DDZCanjuMatchMgr>.Instance.playerPokerInfo               = response.playerPokerInfo;
                    if (response.playerPokerInfo.lastFrom == 0)
                    {
                        OnOutCardHandle(MonoSingleton<DDZCanjuMatchMgr>.Instance.playerPokerInfo);
                    }
                    else
                    {
                        int duration = 1;
                        if (_outCardCoroutine != null) StopCoroutine(_outCardCoroutine);
                        _outCardCoroutine = StartCoroutine(AIDelayOutCard(duration));
                    }
                    break;
                }
                // canReset false shows the server's message and changes nothing. Otherwise the
                // hands are rebuilt from the new poker info through Replay, and the cooldown is
                // shown only while resetCdUntil is still in the future.
                case "reset_card":
                {
                    var response = (msgBody.registerObj as DDZEgmTableBaseInfoPackage).result;
                    if (!response.canReset)
                    {
                        GameCommon.ShowTips(response.msg);
                        return;
                    }
                    if (response.playerPokerInfo == null) return;

                    MonoSingleton<DDZCanjuMatchMgr>.Instance.TableBaseInfo.playerPokerInfo = response.playerPokerInfo;
                    MonoSingleton<DDZCanjuMatchMgr>.Instance.playerPokerInfo               = response.playerPokerInfo;
                    // resetCdUntil is in seconds, while NowTimer is divided by 1000 to match. If
                    // the cooldown has already passed, the table is still rebuilt but no
                    // countdown is shown.
                    long nowsec    = GameCommon.NowTimer() / 1000;
                    long closesec  = MonoSingleton<DDZCanjuMatchMgr>.Instance.playerPokerInfo.resetCdUntil - nowsec;
                    
                    // Rebuilt first, so the countdown starts on the new table.
                    Replay();
                    if (closesec > 0) ShowReplayCountDown(((int)closesec));
                    break;
                }
                
                // Logs the click_double event with result "success" and the current stage and
                // table ids. It then applies the returned playerInfo, which changes the item count
                // and the multiplier button through RefreshView. A reply with success false only
                // shows its message.
                case "use_multi":
                {
                    //"param01"：埋点事件名,
                    //  "param02"：埋点类型
                    //  "param03"：当前结果 ,success）
                    //  "param04"：失败原因)
                    //  "param05"：当前赛关id
                    //  "param06"：场次id
                    string[] strArray = new []
                    {
                        "param01" , "click_double",
                        "param02" , "egm_hall",
                        "param03" , "success",
                        "param05" , MonoSingleton<DDZCanjuMatchMgr>.Instance._curStageId.ToString(),
                        "param06" , MonoSingleton<DDZCanjuMatchMgr>.Instance._curTableId.ToString()
                    };
                    EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "CL_EGM", strArray);
                    

                    var response = (msgBody.registerObj as DDZEgmTableBaseInfoPackage).result;
                    if (!response.success)
                    {
                        GameCommon.ShowTips(response.msg);
                        return;
                    }
                    if (response.playerInfo == null) return;

                    MonoSingleton<DDZCanjuMatchMgr>.Instance.TableBaseInfo.playerInfo = response.playerInfo;
                    MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo               = response.playerInfo;
                    RefreshView();
                    break;
                }
                // Logs click_unsolvable, then applies the returned playerInfo. RefreshView then
                // shows the end overlays if the status became End.
                case "confirm_dead_end":
                {
                    //"param01"：埋点事件名,
                    //  "param02"：埋点类型
                    //  "param03"：当前结果 ,success）
                    //  "param04"：失败原因)
                    //  "param05"：当前赛关id
                    //  "param06"：场次id
                    string[] strArray = new []
                    {
                        "param01" , "click_unsolvable",
                        "param02" , "egm_hall",
                        "param03" , "success",
                        "param05" , MonoSingleton<DDZCanjuMatchMgr>.Instance._curStageId.ToString(),
                        "param06" , MonoSingleton<DDZCanjuMatchMgr>.Instance._curTableId.ToString()
                    };
                    EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "CL_EGM", strArray);
                    
                    var response = (msgBody.registerObj as DDZEgmTableBaseInfoPackage).result;
                    if (response.playerInfo == null) return;

                    MonoSingleton<DDZCanjuMatchMgr>.Instance.TableBaseInfo.playerInfo = response.playerInfo;
                    MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo               = response.playerInfo;
                    RefreshView();

                    break;
                }
                // InitViewState runs before RefreshView, so every overlay is hidden first and only
                // the ones the new status asks for are shown again.
                case "give_up":
                {
                    //"param01"：埋点事件名,
                    //  "param02"：埋点类型
                    //  "param03"：当前结果 ,success）
                    //  "param04"：失败原因)
                    //  "param05"：当前赛关id
                    //  "param06"：场次id
                    string[] strArray = new []
                    {
                        "param01" , "click_abandon",
                        "param02" , "egm_hall",
                        "param03" , "success",
                        "param05" , MonoSingleton<DDZCanjuMatchMgr>.Instance._curStageId.ToString(),
                        "param06" , MonoSingleton<DDZCanjuMatchMgr>.Instance._curTableId.ToString()
                    };
                    EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "CL_EGM", strArray);
                    
                    var response = (msgBody.registerObj as DDZEgmTableBaseInfoPackage).result;
                    if (response.playerInfo == null) return;

                    MonoSingleton<DDZCanjuMatchMgr>.Instance.TableBaseInfo.playerInfo = response.playerInfo;
                    MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo               = response.playerInfo;
                    InitViewState();
                    RefreshView();

                    break; 
                }
            }
        }

        // 出牌结果逻辑
        private void OnOutCardHandle(DDZEgmTablePlayerPokerInfo playerPokerInfo)
        {
            // lastFrom 1 is the Up seat. A non-empty play removes those cards from its hand, shows
            // them, and stores them with their type as the play to beat, which CanSend_Match and
            // Tips compare against. An empty play is a pass: it plays the pass voice, switches to
            // the Defeated animation, clears the play to beat and shows the robot's pass tip.
            if (playerPokerInfo.lastFrom == 1)
            {
                if (playerPokerInfo.lastCard != null && playerPokerInfo.lastCard.Count != 0)
                {
                    UpdateHandCards(CanjuMgr.PlayerPos.Up, playerPokerInfo.lastCard, true);
                    UpdateOutedCards(CanjuMgr.PlayerPos.Up, playerPokerInfo.lastCard);
                    tableTools.landlordLastOutCards = playerPokerInfo.lastCard;
                    int keyValue, feijiCount;
                    tableTools.landlordLastOutCardsType = DDZJDCardHelper.GetCardType(playerPokerInfo.lastCard, out keyValue, out feijiCount);
                }
                else
                {
                    SoundMgr.Instance.PlayVoice("table_voice_male_follow_yaobuqi-3");
                    UpdateDizhuState(DizhuState.Defeated);
                    // With no play to beat, UpdateOperateState offers only OutCard, so the player
                    // leads freely.
                    tableTools.landlordLastOutCards.Clear();
                    tableTools.landlordLastOutCardsType = 0;
                    UpdateOutedCards(CanjuMgr.PlayerPos.Up, playerPokerInfo.lastCard);
                }

                RobotThinkAni(false);
            }else if (playerPokerInfo.lastFrom == 0)
            {
                // lastFrom 0 is the player. A non-empty play removes the cards from the Down hand
                // and shows them. An empty one shows the player's pass tip.
                if (playerPokerInfo.lastCard != null && playerPokerInfo.lastCard.Count != 0)
                {
                    UpdateHandCards(CanjuMgr.PlayerPos.Down, playerPokerInfo.lastCard, true);
                    UpdateOutedCards(CanjuMgr.PlayerPos.Down, playerPokerInfo.lastCard);
                    
                }
                else
                {
                    UpdateOutedCards(CanjuMgr.PlayerPos.Down, playerPokerInfo.lastCard);
                }
            }


            // nextTo 1 hands the turn to the Up seat. It must be set before UpdateOperateState,
            // which reads it.
            IsRobotTurn = (playerPokerInfo.nextTo == 1);
            var operateList = new List<OperateType>();
            // Unknown makes UpdateOperateState pick the options itself from the stored play to
            // beat and the player's hand.
            operateList.Add(OperateType.Unknown);
            UpdateOperateState(operateList);

            if (delyResultCoroutine != null)
            {
                StopCoroutine(delyResultCoroutine);
            }

            // Waits 0.5 s when the player's hand is empty, so the last play is seen before the
            // success overlay. Otherwise the result check runs on the next frame.
            float delayTime = CheckGameFinish() ? 0.5f : 0f;
            delyResultCoroutine = StartCoroutine(DelyResult(delayTime, playerPokerInfo));
        }

        /// <summary>
        /// Builds both hands from scratch, using obj when given or else the singleton's
        /// TableBaseInfo, and returns while the opening countdown plays. It restores the last play,
        /// sets whose turn it is, offers the options, and then marks the tools as started.
        /// </summary>
        public void OnGameStart(object obj, bool isReconnect = false)
        {
            if (isPlayingAni) return;
            btnReplay.interactable = true;
            RobotThinkAni(false);
            UpdateDizhuState(DizhuState.Idle);
            DDZEgmTableBaseInfo msg;
            if (obj != null)
            {
                msg = (obj as DDZEgmTableBaseInfo);
            }
            else
            {
                msg = MonoSingleton<DDZCanjuMatchMgr>.Instance.TableBaseInfo;
            }
            if (msg == null) return;

            ClearTable();
            tableTools.Clear();
            // The starting hands are copied into new lists held by static fields on the tools
            // class, so later changes to the message lists do not alter them.
            DDZCanjuMatchTableTools.farmerOriCards = new List<int>(msg.playerPokerInfo.handCards);
            UpdateHandCards(CanjuMgr.PlayerPos.Down, msg.playerPokerInfo.handCards);
            DDZCanjuMatchTableTools.landlordOriCards = new List<int>(msg.playerPokerInfo.aiHandCards);
            UpdateHandCards(CanjuMgr.PlayerPos.Up, msg.playerPokerInfo.aiHandCards);

            bool isCanPlayVoice = true;
            // On a reconnect where either hand is already empty, the deal and last-play voices are
            // muted.
            if (isReconnect && (CheckGameFinish() || CheckAIFinish()))
            {
                isCanPlayVoice = false;
            }

            if (isCanPlayVoice)
            {
                SoundMgr.Instance.PlayVoice("mopai");
            }
            // Restores the last visible play. A play by the player becomes curOutCards. A play by
            // the Up seat becomes the play to beat, together with its computed type.
            if (msg.playerPokerInfo.lastCard != null && msg.playerPokerInfo.lastCard.Count>0)
            {
                if (msg.playerPokerInfo.lastFrom == 0)
                {
                    tableTools.curOutCards = msg.playerPokerInfo.lastCard;
                    UpdateOutedCards(CanjuMgr.PlayerPos.Down, msg.playerPokerInfo.lastCard, isCanPlayVoice);
                }
                else if (msg.playerPokerInfo.lastFrom == 1)
                {
                    tableTools.landlordLastOutCards = msg.playerPokerInfo.lastCard;
                    int keyValue, feijiCount;
                    tableTools.landlordLastOutCardsType = DDZJDCardHelper.GetCardType(msg.playerPokerInfo.lastCard, out keyValue, out feijiCount);
                    UpdateOutedCards(CanjuMgr.PlayerPos.Up, msg.playerPokerInfo.lastCard, isCanPlayVoice);
                }
            }

            IsRobotTurn = msg.playerPokerInfo.nextTo == 1;

            // lastFrom 0 or 1 lets UpdateOperateState work out the options. lastFrom -1, where
            // nobody has played, offers OutCard only. Any other value leaves the operate panel
            // unchanged.
            if (msg.playerPokerInfo.lastFrom == 1)
            {
                var operateList = new List<OperateType>();
                operateList.Add(OperateType.Unknown);
                UpdateOperateState(operateList);
            }else if (msg.playerPokerInfo.lastFrom == 0)
            {
                var operateList = new List<OperateType>();
                operateList.Add(OperateType.Unknown);
                UpdateOperateState(operateList);
            }
            else if (msg.playerPokerInfo.lastFrom == -1)
            {
                var operateList = new List<OperateType>();
                operateList.Add(OperateType.OutCard);
                UpdateOperateState(operateList);
            }
            

            tableTools.IsGameStarted = true;
        }

        // 手牌相关
        private void UpdateHandCards(CanjuMgr.PlayerPos pPos, List<int> cards, bool isOut = false)
        {
            // In isOut mode it removes every PokerCard whose ServerNum is in cards. Otherwise it
            // appends a new sorted card object for each number. Existing cards are not cleared
            // here, so callers clear the tools first when rebuilding.
            List<PokerCard> pokerCards = tableTools.handCards[pPos];

            // Matches are collected first and removed afterwards, so the list is not changed while
            // it is being scanned. Both seats use the same match rule.
            if (isOut)
            {
                List<PokerCard> list = new List<PokerCard>();
                if (pPos == CanjuMgr.PlayerPos.Down)
                {
                    for (int i = 0; i < pokerCards.Count; i++)
                    {
                        var card = pokerCards[i];
                        if (cards.Contains(card.cardInfo.ServerNum))
                        {
                            list.Add(card);
                        }
                    }
                }else if (pPos == CanjuMgr.PlayerPos.Up)
                {
                    for (int i = 0; i < pokerCards.Count; i++)
                    {
                        var card = pokerCards[i];
                        if (cards.Contains(card.cardInfo.ServerNum))
                        {
                            list.Add(card);
                        }
                    }
                }

                foreach (var card in list)
                {
                    pokerCards.Remove(card);
                    Destroy(card.gameObject);
                }

                return;
            }

            // Down cards are 166 wide at scale 1 and Up cards 99.6 wide at scale 0.6. The
            // container's x size is cnt × width × 0.35 + width: ten Down cards give 10 × 58.1 +
            // 166 = 747, and ten Up cards give 348.6 + 99.6 = 448.2.
            float scale = pPos == CanjuMgr.PlayerPos.Down ? 1f : 0.6f;
            var selfTran = pPos == CanjuMgr.PlayerPos.Down ? farmerHandCardsTran : landLordHandCardsTran;

            var cnt = cards.Count;
            float width = 166f * scale;
            float height = cnt * width * 0.35f + width;
            selfTran.GetComponent<RectTransform>().sizeDelta = new Vector2(height, 100);
            // The final overlap between cards: -100 for the Down hand and -130 for the Up hand,
            // set in the Up branch below.
            float spacingVal = -100f;
            var myCards = new List<CardInfo>();
            for (var i = 0; i < cards.Count; i++)
            {
                myCards.Add(new CardInfo(cards[i]));
            }
            // Cards are sorted by CardCommon before any object is made, so SortIndex follows that
            // sorted order.
            myCards = CardCommon.GetCardListSorted(myCards);
            // Down cards are anchored on the left, get touch handling, and are numbered by their
            // sorted position. Up cards are anchored on the right, scaled down and given no touch
            // events. With no prefab, neither branch creates anything, but the layout below still
            // runs.
            if (pPos == CanjuMgr.PlayerPos.Down && cardPrefab != null)
            {
                for (var i = 0; i < myCards.Count; i++)
                {
                    var go = Instantiate(cardPrefab, farmerHandCardsTran);
                    go.transform.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);
                    PokerCard newCard = go.AddComponent<PokerCard>();
                    newCard.cardClickable = go.AddComponent<JDCardEndgameClickable>();
                    newCard.cardInfo = myCards[i];
                    newCard.cardClickable.SetCardInfoByNum(myCards[i].ServerNum);
                    newCard.cardClickable.SetZhaShow(false);
                    newCard.cardClickable.SetDizhuShow(false);
                    newCard.RegisterTouchEvent();
                    newCard.SortIndex = i;

                    pokerCards.Add(newCard);
                }
            }
            else if(pPos == CanjuMgr.PlayerPos.Up && cardPrefab != null) 
            {
                spacingVal = -130f;
                var length = myCards.Count;
                for (var i = 0; i < length; i++)
                {
                    var go = Instantiate(cardPrefab, landLordHandCardsTran);
                    go.transform.GetComponent<RectTransform>().pivot = new Vector2(1, 0.5f);
                    PokerCard newCard = go.AddComponent<PokerCard>();
                    newCard.cardClickable = go.AddComponent<JDCardEndgameClickable>();
                    newCard.cardInfo = myCards[i];
                    newCard.cardClickable.SetCardInfoByNum(myCards[i].ServerNum);
                    newCard.cardClickable.SetZhaShow(false);
                    newCard.transform.localScale = new Vector3(scale, scale, scale);

                    pokerCards.Add(newCard);
                }
            }

            // Spacing jumps to -166, so the cards start stacked on top of each other. It then
            // eases out over 0.5 s to the target overlap, which fans the hand open.
            HorizontalLayoutGroup myCardsGroup = selfTran.GetComponent<HorizontalLayoutGroup>();
            myCardsGroup.spacing = -166f;

            // 过程动画
            var dotween = DOTween.To(() => myCardsGroup.spacing, x => myCardsGroup.spacing = x, spacingVal, 0.5f);
            dotween.SetEase(Ease.OutBack);
        }

        /// <summary>
        /// A null or empty list only shows that seat's pass tip. Otherwise it hides the tip, sizes
        /// the container, adds one small card per number in the given order and plays the card-type
        /// voice when allowed. Old children are not removed here; ClearOutedCards and ClearTable do
        /// that.
        /// </summary>
        private void UpdateOutedCards(CanjuMgr.PlayerPos pPos, List<int> cards, bool canPlayVoice = true)
        {
            Transform outCardTran = pPos == CanjuMgr.PlayerPos.Down ? farmerOutCardsTran : landLordOutCardsTran;

            if (cards == null || cards.Count <= 0)
            {
                if (pPos == CanjuMgr.PlayerPos.Down)
                {
                    playerBuchuTip.SetTransActive(true);
                }
                else
                {
                    robotBuchuTip.SetTransActive(true);
                }
                
                return;
            }

            if (pPos == CanjuMgr.PlayerPos.Down)
            {
                playerBuchuTip.SetTransActive(false);
            }
            else
            {
                robotBuchuTip.SetTransActive(false);
            }


            
            // The played-card width is fixed at 84, so 5 cards give 5 × 84 × 0.35 + 84 = 231 as
            // the container's x size.
            var cnt = cards.Count;
            float width = 84 ;
            float height = cnt * width * 0.35f + width;

            outCardTran.GetComponent<RectTransform>().sizeDelta = new Vector2(height, 100);
            var pivot = new Vector2(0, 0.5f);
            if (pPos == CanjuMgr.PlayerPos.Up)
            {
                pivot = new Vector2(1, 0.5f);
            }
            
            for (var i = 0; i < cnt; i++)
            {
                var go = Instantiate(cardPrefab_M, outCardTran);
                go.transform.GetComponent<RectTransform>().pivot = pivot;
                go.transform.LocalNormalize();
                JDCardEndComponent card = go.AddComponent<JDCardEndComponent>();
                card.SetCardInfoByServerNum(cards[i]);
                card.SetDizhuShow(false);
                card.SetGrayShow(false);
            }

            int keyValue = 0;
            int feijiCount = 0;
            // The type is computed only to choose the voice line for this play.
            int cardType = DDZJDCardHelper.GetCardType(cards, out keyValue, out feijiCount);

            var str = TableVoiceHelper.ChuPai(JingdianManager.Instance.myGender, cards, cardType);
            if (str != null && canPlayVoice)
            {
                SoundMgr.Instance.PlayVoice(str);
            }
        }

        /// <summary>
        /// Stops any pending pass, hides both pass tips, replaces the play to beat with a new empty
        /// list and destroys every played card in both areas. Hand cards are left to
        /// tableTools.Clear.
        /// </summary>
        public void ClearTable()
        {
            StopPassCoroutine();
            playerBuchuTip.gameObject.SetActive(false);
            robotBuchuTip.gameObject.SetActive(false);
            // A new list is assigned instead of clearing the old one, so lists shared elsewhere,
            // such as one taken from a message, are not emptied.
            tableTools.landlordLastOutCards = new List<int>();
            tableTools.landlordLastOutCardsType = 0;
            for (var i = landLordOutCardsTran.childCount - 1; i >= 0; i--)
            {
                Destroy(landLordOutCardsTran.GetChild(i).gameObject);
            }
            
            for (var i = farmerOutCardsTran.childCount - 1; i >= 0; i--)
            {
                Debug.Log(farmerOutCardsTran.GetChild(i).gameObject);
                Destroy(farmerOutCardsTran.GetChild(i).gameObject);
            }
        }

        // 重置桌面
        private void ResetTable()
        {
            // Tools first, then the played cards and tips, then the overlays, leaving an empty
            // table with every panel hidden.
            tableTools.Clear();
            ClearTable();
            InitViewState();
        }
        
        /// <summary>
        /// Turns a list of options into visible buttons. It is skipped entirely once the Up hand is
        /// empty. It arms an auto-pass when the player cannot beat the play, restarts the robot's
        /// waiting animation when OutCard is offered, and clears the played-card area of whoever's
        /// turn it is. operates must contain at least one entry, since the first one is read.
        /// </summary>
        private void UpdateOperateState(List<OperateType> operates)
        {
            if (CheckAIFinish())
            {
                _operatePanel.gameObject.SetActive(false);
                return;
            }
            if (IsRobotTurn)
            {
                robotBuchuTip.SetTransActive(false);
            }
            else
            {
                playerBuchuTip.SetTransActive(false);
            }

            // 保错保护（每回合只要服务端发来协议，都会有至少1种选择）
            if (operates[0] == OperateType.Unknown)
            {
                // With no play to beat, only OutCard is offered. Otherwise Tips lists the Down
                // hand's combinations that beat the stored play and its type. Any result gives
                // Pass and OutCard, and none gives only CantAfford.
                operates.Clear();
                if (tableTools.landlordLastOutCards.Count == 0)
                {
                    var operateList = new List<OperateType>();
                    operateList.Add(OperateType.OutCard);
                    operates = operateList;
                }
                else
                {
                    List<PokerCard> myHandCards = tableTools.handCards[CanjuMgr.PlayerPos.Down];
                    List<int> myHandCardsIntList = new List<int>();
                    for (int i = 0; i < myHandCards.Count; i++)
                    {
                        myHandCardsIntList.Add(myHandCards[i].cardInfo.ServerNum);
                    }
                    
                    if (DDZJDCardHelper.Tips(myHandCardsIntList, tableTools.landlordLastOutCards, tableTools.landlordLastOutCardsType).Count > 0)
                    {
                        var operateList = new List<OperateType>();
                        operateList.Add(OperateType.Pass);
                        operateList.Add(OperateType.OutCard);
                        operates = operateList;
                    }
                    else
                    {
                        var operateList = new List<OperateType>();
                        operateList.Add(OperateType.CantAfford);
                        operates = operateList;
                    }
                }
            }
            // The buttons below are set up on either turn, but the panel holding them shows only
            // on the player's turn.
            _operatePanel.gameObject.SetActive(!IsRobotTurn);

            // 执行过程
            if (operates.Contains(OperateType.CantAfford) && !IsRobotTurn)
            {
                // When the player cannot beat the play, a pass is sent by itself after 3 seconds.
                // The CantAfford button replaces this with an immediate pass.
                if (passCoroutine != null)
                {
                    StopCoroutine(passCoroutine);
                }
                passCoroutine = StartCoroutine(ExecutePass(3f, true));
            }
            
            if (operates.Contains(OperateType.OutCard))
            {
                // The Waiting animation starts 2 seconds after each turn that offers OutCard. An
                // earlier pending switch is cancelled first.
                if (dizhuWaitingCoroutine != null)
                {
                    StopCoroutine(dizhuWaitingCoroutine);
                    dizhuWaitingCoroutine = null;
                }

                dizhuWaitingCoroutine = StartCoroutine(DizhuWaiting());
            }

            foreach (var operateType in operateBtnsDict.Keys)
            {
                if (operateType == OperateType.CantAfford)
                {
                    // CantAfford's visibility is set on its parent "notAfford" node.
                    operateBtnsDict[operateType].transform.parent.gameObject.SetActive(operates.Contains(operateType));
                }
                else
                {
                    operateBtnsDict[operateType].gameObject.SetActive(operates.Contains(operateType));
                }
            }

            // Empties the played-card area of the seat about to act, as chosen by IsRobotTurn.
            ClearOutedCards();
        }

        // 清除已打出的牌
        private void ClearOutedCards()
        {
            Transform cardsTran = IsRobotTurn ? landLordOutCardsTran : farmerOutCardsTran;
            for (int i = cardsTran.childCount - 1; i >= 0; i--)
            {
                Destroy(cardsTran.GetChild(i).gameObject);
            }
        }
        
        /// <summary>
        /// Uses the later of the server time and the local clock in seconds. Remaining time is
        /// tsStageEnd − now − 1, so an end of 1000 at time 940 gives 59. The countdown restarts
        /// only when the result is positive, and a null stageInfo starts nothing.
        /// </summary>
        void UpdateStageTime()
        {
            long nowTimer = GameCommon.NowTimer() / 1000;
            int serverTime = MonoSingleton<DDZCanjuMatchMgr>.Instance.serverTime;
            long curTime = serverTime > nowTimer ? serverTime : nowTimer;
            long tsStageEnd = 0;
            if(MonoSingleton<DDZCanjuMatchMgr>.Instance.stageInfo != null)
            {
                tsStageEnd =  MonoSingleton<DDZCanjuMatchMgr>.Instance.stageInfo.tsStageEnd - curTime - 1;
            }
            if (tsStageEnd > 0)
            {
                if(_stageCoroutine != null)
                {
                    StopCoroutine(_stageCoroutine);
                }
                _stageCoroutine = StartCoroutine(StartTimeCountDown(tsStageEnd));
            }
        }

        /// <summary>
        /// Sends the chosen card numbers to the server through the match manager. An empty list
        /// means a pass.
        /// </summary>
        private void SendMsgForOutCard(List<int> cards)
        {
            MonoSingleton<DDZCanjuMatchMgr>.Instance.SendMsgForTableCard(cards);
        }

        /// <summary>
        /// Counts from closeSec down to 0 inclusive, one tick per second, showing
        /// hours:minutes:seconds. For example, 3725 shows "01:02:05". Hours do not wrap, so 100
        /// hours or more shows three digits. It calls OnTimeDownFinish after the zero tick.
        /// </summary>
        private IEnumerator StartTimeCountDown(long closeSec)
        {
            for (var secondsLeft = closeSec; secondsLeft >= 0; secondsLeft--)
            {
                var seconds = secondsLeft % 60;
                var minutes = (secondsLeft / 60) % 60;
                var hours = (secondsLeft / 3600);

                var strSec = seconds < 10 ? "0" + seconds.ToString() : seconds.ToString();
                var strMin = minutes < 10 ? "0" + minutes.ToString() : minutes.ToString();
                var strHour = hours < 10 ? "0" + hours.ToString() : hours.ToString();
            
                _timeDown.text = strHour + ":" + strMin + ":" + strSec;
            
                yield return new WaitForSeconds(1);
            }
            
            OnTimeDownFinish();
        }

        /// <summary>
        /// Only logs when the stage countdown ends. Ending the game depends on server messages.
        /// </summary>
        private void OnTimeDownFinish()
        {
            QDebug.Log("倒计时结束-游戏结束");
        }

        /// <summary>
        /// Waits duration + 1 steps of 0.5 s, so duration 1 waits 1 s in total. It then applies
        /// whatever play is in the singleton at that moment.
        /// </summary>
        private IEnumerator AIDelayOutCard(int duration)
        {
            for (int i = duration; i >= 0; i--)
            {
                yield return new WaitForSeconds(.5f);
            }

            OnOutCardHandle(MonoSingleton<DDZCanjuMatchMgr>.Instance.playerPokerInfo);
        }

        /// <summary>
        /// Update(0) applies the new state in the same frame instead of waiting for the next
        /// Animator update.
        /// </summary>
        private void UpdateDizhuState(DizhuState state)
        {
            dizhuAnimatior.Play(dizhuStateDict[state]);
            dizhuAnimatior.Update(0);
        }

        private IEnumerator DizhuWaiting()
        {
            yield return new WaitForSeconds(2);
            UpdateDizhuState(DizhuState.Waiting);
        }

        /// <summary>
        /// 强制停止开局动画的协程
        /// </summary>
        void StopDelyStartCoroutine()
        {
            // The countdown object is hidden only when a coroutine was running.
            if (startAniCoroutine != null)
            {
                StopCoroutine(startAniCoroutine);
                startAniCoroutine = null;
                _countDownAni.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The flag is cleared before OnGameStart, which returns at once while it is still set.
        /// </summary>
        private IEnumerator DelyStartAni()
        {
            yield return new WaitForSeconds(4);
            isPlayingAni = false;
            _countDownAni.gameObject.SetActive(false);
            OnGameStart(null, false);
            RefreshView();
        }

        /// <summary>
        /// Hiding only deactivates the object. Showing clears every track and sets track 0, ending
        /// on the looping idle animation.
        /// </summary>
        private void RobotThinkAni(bool show)
        {
            _robotThinkSke.gameObject.SetActive(show);
            if (show)
            {
                _robotThinkSke.AnimationState.ClearTracks();
                _robotThinkSke.AnimationState.SetAnimation(0, "start", false);
                _robotThinkSke.AnimationState.SetAnimation(0, "idle", true);
            }
        }

        /// <summary>
        /// Uses the same later-of-two clocks rule as UpdateStageTime, but times to
        /// stateInfo.stateTimeoutTs. A remaining time of zero or less leaves any running bomb
        /// countdown alone.
        /// </summary>
        private void PlayBombAni()
        {
            long nowTimer = GameCommon.NowTimer() / 1000;
            int  serverTime = MonoSingleton<DDZCanjuMatchMgr>.Instance.serverTime;
            long curTime = serverTime > nowTimer ? serverTime : nowTimer;
            long tsStageEnd = MonoSingleton<DDZCanjuMatchMgr>.Instance.stateInfo.stateTimeoutTs - curTime - 1;
            if (tsStageEnd > 0)
            {
                if (_bombCoroutine != null)
                {
                    StopCoroutine(_bombCoroutine);
                    _bombCoroutine = null;
                }

                _bombCoroutine = StartCoroutine(BombTimeCountDown((int)tsStageEnd));
            }
        }

        /// <summary>
        /// Shows duration+1 ticks, one per second, from the full value down to 0, then hides both
        /// the text and the animation.
        /// </summary>
        private IEnumerator BombTimeCountDown(int duration)
        {
            _bombAni.gameObject.SetActive(true);
            _bombCountDown.gameObject.SetActive(true);
            for (var secondsLeft = duration; secondsLeft >= 0; secondsLeft--)
            {
                _bombCountDown.text = secondsLeft.ToString();
                // Maps the remaining seconds onto the normalized start time of the bomb animation,
                // using 28 seconds as the full span. For example, secondsLeft = 28 gives -0.1, secondsLeft = 14
                // gives 0.4 and secondsLeft = 0 gives 0.9, so the animation advances as the final
                // countdown runs out.
                float normal = 1.0f - secondsLeft / 28f - 0.1f;
                _bombAni.Play("ddz_daojishi",0,normal);
                yield return new WaitForSeconds(1);
            }

            _bombCountDown.gameObject.SetActive(false);
            _bombAni.gameObject.SetActive(false);
        }

        /// <summary>
        /// Sends the give-up request and logs a click_abandon event with result "click". The reply
        /// is handled in the give_up case of HandleCanjuMsg.
        /// </summary>
        private void OnClickGiveUpBtn()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<DDZCanjuMatchMgr>.Instance.SendMsgGive_Up();
            //              "param01"：埋点事件名,
            //  "param02"：埋点类型
            //  "param03"：当前结果 ,success）
            //  "param04"：失败原因)
            //  "param05"：当前赛关id
            //  "param06"：场次id
            string[] strArray = new []
            {
                "param01" , "click_abandon",
                "param02" , "egm_hall",
                "param03" , "click",
                "param05" , MonoSingleton<DDZCanjuMatchMgr>.Instance._curStageId.ToString(),
                "param06" , MonoSingleton<DDZCanjuMatchMgr>.Instance._curTableId.ToString()
            };
            EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "CL_EGM", strArray);
        }

        /// <summary>
        /// The button is hidden right away so it cannot be sent twice. The reply arrives as
        /// confirm_dead_end.
        /// </summary>
        private void OnClickDeathBtn()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            _btnDeath.gameObject.SetActive(false);
            MonoSingleton<DDZCanjuMatchMgr>.Instance.SendMsgConfirm_Dead_End();
            //              "param01"：埋点事件名,
            //  "param02"：埋点类型
            //  "param03"：当前结果 ,success）
            //  "param04"：失败原因)
            //  "param05"：当前赛关id
            //  "param06"：场次id
            string[] strArray = new []
            {
                "param01" , "click_unsolvable",
                "param02" , "egm_hall",
                "param03" , "click",
                "param05" , MonoSingleton<DDZCanjuMatchMgr>.Instance._curStageId.ToString(),
                "param06" , MonoSingleton<DDZCanjuMatchMgr>.Instance._curTableId.ToString()
            };
            EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "CL_EGM", strArray);
        }

        /// <summary>
        /// Acts only when an item remains. It hides the button at once, and use_multi later redraws
        /// it from the new item count.
        /// </summary>
        private void OnClickJiabeiBtn()
        {
            if (MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.multiItemCount > 0)
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                MonoSingleton<DDZCanjuMatchMgr>.Instance.SendMsgUseMulti();
                _btnJiabei.gameObject.SetActive(false);
                //              "param01"：埋点事件名,
                //  "param02"：埋点类型
                //  "param03"：当前结果 ,success）
                //  "param04"：失败原因)
                //  "param05"：当前赛关id
                //  "param06"：场次id
                string[] strArray = new []
                {
                    "param01" , "click_double",
                    "param02" , "egm_hall",
                    "param03" , "click",
                    "param05" , MonoSingleton<DDZCanjuMatchMgr>.Instance._curStageId.ToString(),
                    "param06" , MonoSingleton<DDZCanjuMatchMgr>.Instance._curTableId.ToString()
                };
                EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "CL_EGM", strArray);
            }
        }

        /// <summary>
        /// Replay is refused for an ended player whose end reason is OutCardSuccess, DeclareWin or
        /// Giveup, and while the cooldown runs. Otherwise a request is sent, and the table is
        /// rebuilt only when reset_card returns.
        /// </summary>
        private void OnClickReplayBtn()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            if (MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.status == (int)MatchPlayerStatus.End
                && MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.waitStatus.code == (int)EgmEndReason.OutCardSuccess)
            {
                GameCommon.ShowTips("解局成功后不能重玩");
                return;
            }
            if (MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.status == (int)MatchPlayerStatus.End
                && MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.waitStatus.code == (int)EgmEndReason.DeclareWin)
            {
                GameCommon.ShowTips("判定死局后不能重玩");

                return;
            }
            if (MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.status == (int)MatchPlayerStatus.End
                && MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.waitStatus.code == (int)EgmEndReason.Giveup)
            {
                GameCommon.ShowTips("弃权博弈后不能重玩");
                return;
            }

            if (_replayIsInCD)
            {
                GameCommon.ShowTips("重玩按钮正在冷却中，请稍后再试");
                return;
            }
            MonoSingleton<DDZCanjuMatchMgr>.Instance.SendMsgForReplay();
        }

        /// <summary>
        /// Clears the table and rebuilds it from the singleton's TableBaseInfo, which reset_card
        /// has just updated.
        /// </summary>
        private void Replay()
        {
            ResetTable();
            OnGameStart(MonoSingleton<DDZCanjuMatchMgr>.Instance.TableBaseInfo);
            RefreshView();
        }
        
        /// <summary>
        /// Set by ShowReplayCountDown and cleared by ReplayRefresh. OnClickReplayBtn refuses
        /// replays while it is set.
        /// </summary>
        private bool _replayIsInCD = false;
        Coroutine _replayCoroutine;

        /// <summary>
        /// Restarts the countdown, so a second call replaces the time shown instead of running two
        /// timers.
        /// </summary>
        private void ShowReplayCountDown(int time)
        {
            _replayIsInCD = true;
            _replayTimeObj.SetActive(true);

            if(_replayCoroutine != null)
            {
                StopCoroutine(_replayCoroutine);
            }
            _replayCoroutine =  StartCoroutine(ReplayCountDown(time));
        }

        /// <summary>
        /// duration 3 shows 3, 2, 1 and 0, one second apart, then clears the cooldown.
        /// </summary>
        private IEnumerator ReplayCountDown(long duration)
        {
            for (var secondsLeft = duration; secondsLeft >= 0; secondsLeft--)
            {
                _replayCountDown.text = string.Format("{0}", secondsLeft);
                yield return new WaitForSeconds(1);
            }

            ReplayRefresh();
        }

        void ReplayRefresh()
        {
            _replayIsInCD = false;
            _replayTimeObj.SetActive(false);
        }

        /// <summary>
        /// Sends the pass after waittime seconds: an empty card list to the server, then the pass
        /// voice and task event, hiding the operate panel and showing the player's pass tip.
        /// StopPassCoroutine runs first, so passCoroutine is null once this has started sending.
        /// </summary>
        private IEnumerator ExecutePass(float waittime, bool isAutoPass = false)
        {
            yield return new WaitForSeconds(waittime);
            StopPassCoroutine();
            if(MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.status == (int)MatchPlayerStatus.End
                && MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.waitStatus.code != (int)EgmEndReason.OutCardSuccess)
            {
                yield return null;
            }
            var str = TableVoiceHelper.YaoBuQi(JingdianManager.Instance.myGender, false,
                          tableTools.landlordLastOutCards, true);
            if (str != null)
            {
                SoundMgr.Instance.PlayVoice(str);
            }

            SendMsgForOutCard(new List<int>());
            EventCenter.Instance.SendEvent(EventConst.HallEntityTaskEggGamePlayOne);
            _operatePanel.gameObject.SetActive(false);
                
            playerBuchuTip.SetTransActive(true);
        }

        /// <summary>
        /// Event handlers are registered whenever the view is enabled. The background animation
        /// restarts from its first frame.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            _bgAni.Play("ddz_pz_bg_an_01",0,0);
        }

        /// <summary>
        /// StopAllCoroutines ends every timer and delay. OnEnable does not restart them, and
        /// _replayIsInCD keeps its value.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            StopAllCoroutines();
            UnRegisterEventHandler();
            UnRegisterMsgHandler();
        }

        private void StopPassCoroutine()
        {
            if (passCoroutine != null)
            {
                StopCoroutine(passCoroutine);
                passCoroutine = null;
            }
        }

        #region 界面显示相关
        
        /// <summary>
        /// Hiding leaves the old text in place. Showing writes the new one.
        /// </summary>
        void SetWaitTipShow(bool show, string tipText)
        {
            _waitTipText.gameObject.SetActive(show);
            if (show)
            {
                _waitTipText.text = tipText;
            }
        }

        /// <summary>
        /// The baseline used before state-specific displays. It hides the select and operate
        /// panels, the success, fail and dead nodes, the bomb timer, the wait tip and both pass
        /// tips.
        /// </summary>
        void InitViewState()
        {
            _selectPanel.gameObject.SetActive(false);
            _operatePanel.gameObject.SetActive(false);
            _successNode.SetActive(false);
            _failNode.SetActive(false);
            _deadNode.SetActive(false);
            _bombAni.gameObject.SetActive(false);
            SetWaitTipShow(false,"");
            playerBuchuTip.SetTransActive(false);
            robotBuchuTip.SetTransActive(false);
        }
        #endregion
        /// <summary>
        /// Runs on the match-end event. It stops every coroutine, hides all overlays, lifts the
        /// replay cooldown and shows the stage clock as zero.
        /// </summary>
        private void RefreshSettleState()
        { 
            StopAllCoroutines();
            InitViewState();
            ReplayRefresh();
            _timeDown.text = "00:00:00";
        }
        /// <summary>
        /// The Up seat has finished when the singleton's aiHandCards is empty. Checks that come
        /// before the first server data would read a null playerPokerInfo.
        /// </summary>
        bool CheckAIFinish()
        {
            return MonoSingleton<DDZCanjuMatchMgr>.Instance.playerPokerInfo.aiHandCards.Count <= 0;
        }
        /// <summary>
        /// The player has finished when the singleton's handCards is empty.
        /// </summary>
        bool CheckGameFinish()
        {
            return MonoSingleton<DDZCanjuMatchMgr>.Instance.playerPokerInfo.handCards.Count <= 0;
        }

        /// <summary>
        /// Waits the given seconds, then checks for a finished hand with the data captured when it
        /// started.
        /// </summary>
        IEnumerator DelyResult(float waittime, DDZEgmTablePlayerPokerInfo playerPokerInfo)
        {
            yield return new WaitForSeconds(waittime);
            RefreshResult(playerPokerInfo);
        }

        /// <summary>
        /// An empty player hand marks a win, sets the local status to End with reason
        /// OutCardSuccess, resets the table and shows success. An empty Up hand shows failure and
        /// locks every hand card. Both checks run, so if both hands are empty the second one hides
        /// the success node.
        /// </summary>
        void RefreshResult(DDZEgmTablePlayerPokerInfo playerPokerInfo)
        {
            if (playerPokerInfo.handCards.Count <= 0)
            {
                DDZCanjuMatchTableTools.IsWin = true;
                MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.status = (int)MatchPlayerStatus.End;
                MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.waitStatus = new WaitStatus();
                MonoSingleton<DDZCanjuMatchMgr>.Instance.playerInfo.waitStatus.code =(int)EgmEndReason.OutCardSuccess;
                ResetTable();
                 _successNode.SetActive(true);
            }
            if (playerPokerInfo.aiHandCards.Count <= 0)
            {
                DDZCanjuMatchTableTools.IsWin = false;
                _failNode.SetActive(true);
                _operatePanel.gameObject.SetActive(false);
                _successNode.SetActive(false);
                _deadNode.SetActive(false);
                playerBuchuTip.SetTransActive(false);
                robotBuchuTip.SetTransActive(false);
                foreach (var card in tableTools.handCards[CanjuMgr.PlayerPos.Down])
                {
                    card.cardClickable.SetSelected(false,true);
                    card.CanNotClick = true;
                }

            }
        }

        /// <summary>
        /// Unity calls this when the app goes to or returns from the background. On return it marks
        /// the times for refresh and asks the server for the current time.
        /// </summary>
        public void OnApplicationPause(bool isPause)
        {
            if (isPause){
                QDebug.Log("切到后台了！！ Application enter background!!!");
                MonoSingleton<DDZCanjuMatchMgr>.Instance.matchIsBackground = true;
            }
            else
            {
                MonoSingleton<DDZCanjuMatchMgr>.Instance.matchIsBackground = false;
                MonoSingleton<DDZCanjuMatchMgr>.Instance.pauseRefreshTime = true;
                MonoSingleton<DDZCanjuMatchMgr>.Instance.SendMsgUpDateTime();
            }
        }

        /// <summary>
        /// Bound to DdzCanjuPauseRefresh. It recomputes the stage clock, the bomb clock in
        /// GG_DECIDE while the hand is not empty, and the replay cooldown from resetCdUntil, using
        /// the later of server and local time. If the cooldown has passed, it stops its coroutine
        /// and clears it.
        /// </summary>
        void PauseRefreshTime()
        {
            UpdateStageTime();
            if (MonoSingleton<DDZCanjuMatchMgr>.Instance.stateInfo != null && 
                MonoSingleton<DDZCanjuMatchMgr>.Instance.stateInfo.stateId == (int)StateIdType.GG_DECIDE
                && !CheckGameFinish()
                )
            {
                PlayBombAni();
            }
            long nowTimer = GameCommon.NowTimer() / 1000;
            int serverTime = MonoSingleton<DDZCanjuMatchMgr>.Instance.serverTime;
            long curTime = serverTime > nowTimer ? serverTime : nowTimer;
            long closeTime = 0;
            if(MonoSingleton<DDZCanjuMatchMgr>.Instance.playerPokerInfo != null)
            {
                closeTime = MonoSingleton<DDZCanjuMatchMgr>.Instance.playerPokerInfo.resetCdUntil - curTime;
            }
            if (closeTime > 0)
            {
                ShowReplayCountDown((int)closeTime);
            }
            else
            {
                if(_replayCoroutine != null)
                {
                    StopCoroutine(_replayCoroutine);
                }
                ReplayRefresh();
            }
        }

        /// <summary>
        /// Applies the player's decoration through DecorationMgr and loads the frame into
        /// headsPanel's frame nodes. It runs in initView and again on DDZRefreshDecorationEvent.
        /// </summary>
        void RefreshUserHeadFrame()
        {
            DecorationRewardData decorationRewardData;
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3,out decorationRewardData);
            LoadItemPicFromLocalOrWebForLobby(headsPanel.gameObject,decorationRewardData);

            URLRawImage rawImg_head_decoration = UITools.GetChild("rawImg_head_decoration",headsPanel).GetComponent<URLRawImage>();
            
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(rawImg_head_decoration);
        }
        
        /// <summary>
        /// Looks up both frame nodes under rewardGO and passes the decoration's kindId and picUrl
        /// to ShowPlayerHeadFrame.
        /// </summary>
        void LoadItemPicFromLocalOrWebForLobby(GameObject rewardGO, DecorationRewardData rewardData)
        {
            Transform rawImg_head_frame = UITools.GetChild("rawImg_head_frame",rewardGO.transform);
            Transform img_head_frame = UITools.GetChild("img_head_frame",rewardGO.transform);
            GameCommon.ShowPlayerHeadFrame(rawImg_head_frame.gameObject, img_head_frame.gameObject, rewardData.kindId,
                rewardData.picUrl);
        }
    }
}
