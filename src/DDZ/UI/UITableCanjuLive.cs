/*
 * Runs a two-seat endgame challenge table: the local player in the Down seat plays against a robot
 * in the Up seat, whose moves come either from EndGameAI or from the user tapping the robot's own
 * panel. initView finds the UI, replaces the CanjuLiveTableTools component and starts LoadRes, and
 * only once both card prefabs have loaded does ReadyComplete attach the button listeners. Each
 * play goes through UpdateHandCards to remove the cards and UpdateOutedCards to show them and
 * record them as that seat's last play; ChangeTurn then flips IsRobotTurn and UpdateOperateState
 * works out which buttons the next seat gets. On the robot's turn with AI on, Calculate starts the
 * AI with a callback that fills airesult, and Update turns that result into a move. calcSerial,
 * bumped by ClearTable, lets results from an abandoned calculation be dropped.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.EndGame;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 残局挑战对战牌桌UI
    /// </summary>
    public class UITableCanjuLive : UITableBaseView
    {
        // 顶部“菜单”按钮
        GameObject topLeftBtnsPart;
        /// <summary>
        /// Collapsed menu button; its click handler disables it so repeated taps cannot start a
        /// second expand, and it is re-enabled only when the retract animation in SwitchMenuPart
        /// completes.
        /// </summary>
        Button btnMenu;

        // 展开菜单按钮 "回退","装饰","设置"
        Button btnRetract;
        Button btnOrnament;
        Button btnExit;
        Button btnSetting;
        GameObject btnMenu_redpoint;
        GameObject btnOrnament_redpoint;
        /// <summary>
        /// Holds btnRetract, btnOrnament and btnSetting in that order; SwitchMenuPart staggers
        /// their tweens by index, and the tween of the last entry is the one that ends the open
        /// animation.
        /// </summary>
        List<Button> btnPartList = new List<Button>();

        Button btnReplay;     // “重玩”按钮
        Button btnManual;     // “手动”按钮
        GameObject btnManualSelected; // “手动”选中图片
        Button btnAI;         // “托管”按钮
        GameObject btnAISelected;     // “托管”选中图片
        Button btnStart;      // “开始”按钮

        // 操作面板：[过， 出， 不拿]
        Transform operatePanel;
        /// <summary>
        /// Filled from clearGamerCount in RefreshTableInfo.
        /// </summary>
        private int winPlayerCount = 0; // 挑战成功的总次数
        /// <summary>
        /// Spine graphic shown while the AI is computing; RobotThinkAni switches it on and off.
        /// </summary>
        private SkeletonGraphic _robotThinkSke;

        Transform robotOperatePanel; // 托管操作面板：[过， 出， 不拿]
        /// <summary>
        /// Maps Pass, OutCard and CantAfford to the player's panel buttons; Unknown is never a key,
        /// so it never has a button. UpdateOperateState walks these keys to show or hide each
        /// button.
        /// </summary>
        Dictionary<OperateType, Button> operateBtnsDict = new Dictionary<OperateType, Button>();
        Button btnPass;
        Button btnOut;
        Button btnCantAfford;
        /// <summary>
        /// Same mapping for the panel used when the user plays the robot's cards by hand.
        /// </summary>
        Dictionary<OperateType, Button> robotOperateBtnsDict = new Dictionary<OperateType, Button>();
        Button robotBtnPass;
        Button robotBtnOut;
        Button robotBtnCantAfford;

        // Misc      
        Button btnRule;       // 规则按钮
        /// <summary>
        /// Guard set at the start of SwitchMenuPart and cleared in the last tween callback, so a
        /// switch requested mid-animation is ignored instead of stacking tweens.
        /// </summary>
        bool isSwitching;     // 正在切换“菜单”展开状态 

        // 关卡信息
        Text textLvInfo;
        /// <summary>
        /// Hidden in initView until RefreshTableInfo supplies the server's pass count.
        /// </summary>
        Text textWinNum;
        Text textPlayCnt;

        // 倒数计时
        Text textCountdown;
        /// <summary>
        /// Set only in OnGameStart; once true, SetCountdown (run every frame from Update) keeps
        /// rewriting the countdown text.
        /// </summary>
        bool isGameStart;
        /// <summary>
        /// Realtime at which the start button was pressed. Replay goes through OnGameStart without
        /// touching it, so the countdown keeps running across replays.
        /// </summary>
        float timeCountdownStart;


        //----牌-----
        const string CARD_PREFAB = "UI/Prefabs/Common/JD/JDCardPrefab.prefab";
        /// <summary>
        /// Both paths are loaded in LoadRes; the hand prefab is used for both seats' hand cards and
        /// the out prefab for every played card.
        /// </summary>
        const string CARD_PREFAB_M = "UI/Prefabs/Common/JD/JDCardOutPrefab.prefab";

        /// <summary>
        /// True while the robot (Up seat) is to act; it decides which panel, which pass tip, which
        /// hand is clickable and which out-card area is cleared.
        /// </summary>
        public bool IsRobotTurn { get; set; } // 是否是机器人出牌

        //牌
        GameObject cardPrefab;   // 玩家等待出牌时手牌对象 
        /// <summary>
        /// Both prefabs are null until LoadRes finishes; the buttons that lead to card creation
        /// have no listeners until then.
        /// </summary>
        GameObject cardPrefab_M; // 玩家弃牌完毕后的已出牌牌对象
        //牌摆放位置
        Transform cardsPanel;
        /// <summary>
        /// Hand and out containers per seat; player cards go into the "my" panels and robot cards
        /// into the "landLord" panels.
        /// </summary>
        Transform farmerHandCardsTran;   // 玩家手牌容器机器20
        Transform landLordHandCardsTran; // NPC手牌容器机器17
        Transform farmerOutCardsTran;    // 玩家出牌面板机器17
        Transform landLordOutCardsTran;  // NPC出牌面板机器17

        // 剧情--不出
        Transform playerBuchuTip; // 玩家不出
        /// <summary>
        /// Each tip is shown when its seat passes and hidden by UpdateOperateState when that seat's
        /// next turn starts.
        /// </summary>
        Transform robotBuchuTip; // 机器人不出
        // 手牌间距的两种状态
        Vector2 wideSpace = new Vector2(166f, 214f);
        Vector2 narrowSpace = new Vector2(158f, 214f);

        //计算
        bool isAIAvailable;

        /// <summary>
        /// True means the robot plays on its own from AI results; false means the robot panel is
        /// shown so the user plays the robot's cards. InitEndGameAI overwrites it to match whether
        /// the level's AI data loaded.
        /// </summary>
        bool isAIOpen = true; // 0-开启托管(切换到托管时触发),1-关闭托管(切换到手动时触发)

        /// <summary>
        /// Maps each DizhuState to the Animator state name played by UpdateDizhuState; all four
        /// enum values have an entry, so the lookup there always finds one.
        /// </summary>
        Dictionary<DizhuState, string> dizhuStateDict = new Dictionary<DizhuState, string>()
        {
            {DizhuState.Idle, "AnimR_Idle"},
            {DizhuState.Waiting, "AnimR_Waiting"},
            {DizhuState.Victory, "AnimR_Victory"},
            {DizhuState.Defeated, "AnimR_Defeated"},
        };

        /// <summary>
        /// Animator on the CanJu_Robot object under headsPanel; UpdateDizhuState drives it.
        /// </summary>
        Animator dizhuAnimatior;
        Transform headsPanel;
        /// <summary>
        /// Fresh per-table helper holding each seat's hand card list, both seats' last plays and
        /// types, the selection and the started flag; its static canjuTable field points back to
        /// this view.
        /// </summary>
        private CanjuLiveTableTools tableTools;

        /// <summary>
        /// Handle of the delayed automatic "can't afford" pass started in UpdateOperateState;
        /// ExecutePass stops and clears it, so a manual tap cancels the pending automatic one.
        /// </summary>
        Coroutine passCoroutine;
        /// <summary>
        /// Handle of the two-second timer that switches the robot head to Waiting; each turn that
        /// offers OutCard restarts it, and SendMsgOutCard stops it.
        /// </summary>
        Coroutine dizhuWaitingCoroutine;

        /// <summary>
        /// Set by the AI callback in Calculate and consumed, then nulled, by Update, so each result
        /// triggers at most one robot move.
        /// </summary>
        private EndGameAI.AIResult airesult;
        private MinMaxNode minmaxnode;
        /// <summary>
        /// Generation counter for AI runs. Calculate captures it and its callback keeps a result
        /// only if it still matches; ClearTable increments it. Example: a run started with serial
        /// 3, the user replays, ClearTable makes it 4, and the late result is discarded.
        /// </summary>
        private int calcSerial;

        /// <summary>
        /// Any CanjuLiveTableTools already on this object is destroyed and a new one is added, so
        /// hand lists and last plays from an earlier session are not reused. The final step starts
        /// LoadRes, which finishes setup asynchronously.
        /// </summary>
        public override void initView()
        {
            tableTools = GetComponent<CanjuLiveTableTools>();
            if (tableTools != null)
            {
                Destroy(tableTools);
            }

            tableTools = gameObject.AddComponent<CanjuLiveTableTools>();
            tableTools.IsGameStarted = false;
            // Static back-reference so CanjuLiveTableTools code can reach this table.
            CanjuLiveTableTools.canjuTable = this;

            Transform categrayinfo = UITools.GetChild("levelInfo", transform);
            Transform bottomInfo = UITools.GetChild("bottomInfo", transform);
            var topRightBtns = UITools.GetChild("topRightBtns", transform);

            // 初始化“菜单”展开选项区域
            topLeftBtnsPart = UITools.GetChild("downParts", topRightBtns).gameObject;

            // The expandable block is found under topRightBtns/downParts, while btnExit,
            // btnReplay, btnManual and btnAI sit under topLeftBtns; btnExit is therefore not in
            // btnPartList and SwitchMenuPart never animates it.
            btnMenu = UITools.GetChild("btnMenu", transform).GetComponent<Button>();

            btnRetract = topLeftBtnsPart.transform.Find("btnRetract").GetComponent<Button>();
            btnOrnament = topLeftBtnsPart.transform.Find("btnOrnament").GetComponent<Button>();
            btnExit = transform.Find("topLeftBtns/btnExit").GetComponent<Button>();
            btnSetting = topLeftBtnsPart.transform.Find("btnSetting").GetComponent<Button>();
            btnPartList.Add(btnRetract);
            btnPartList.Add(btnOrnament);
            btnPartList.Add(btnSetting);

            btnMenu_redpoint = btnMenu.transform.Find("redpoint").gameObject;
            btnOrnament_redpoint = btnOrnament.transform.Find("redpoint").gameObject;

            // 初始化“重玩”、“托管”、“手动”、“开始”等按钮
            btnReplay = transform.Find("topLeftBtns/btnReplay").GetComponent<Button>();

            btnManual = transform.Find("topLeftBtns/btnManual").GetComponent<Button>();
            btnManualSelected = transform.Find("topLeftBtns/btnManual/icon_selected").gameObject;

            btnAI = transform.Find("topLeftBtns/btnAI").GetComponent<Button>();
            btnAISelected = transform.Find("topLeftBtns/btnAI/icon_selected").gameObject;

            // Hands the logo object to DDZGlobleFunc.ShowLogoImage.
            MonoSingleton<DDZGlobleFunc>.Instance.ShowLogoImage(transform.Find("logo").gameObject);

            btnRule = UITools.GetChild("btnRule", categrayinfo).GetComponent<Button>();
            btnMenu.gameObject.SetActive(true);
            // Starts in the collapsed state that SwitchMenuPart(true) expects: menu button
            // visible, option block hidden.
            topLeftBtnsPart.SetActive(false);

            btnStart = UITools.GetChild("btnStart", transform).GetComponent<Button>();
            btnStart.gameObject.SetActive(true);

            operatePanel = UITools.GetChild("operatePanel", transform);
            // Both operate panels stay hidden until the first UpdateOperateState call in
            // OnGameStart.
            operatePanel.gameObject.SetActive(false);
            btnPass = operatePanel.Find("btnPass").GetComponent<Button>();
            btnOut = operatePanel.Find("btnOut").GetComponent<Button>();
            btnCantAfford = operatePanel.Find("notAfford/btnNotAfford").GetComponent<Button>();
            operateBtnsDict.Add(OperateType.Pass, btnPass);
            operateBtnsDict.Add(OperateType.OutCard, btnOut);
            operateBtnsDict.Add(OperateType.CantAfford, btnCantAfford);


            robotOperatePanel = UITools.GetChild("operatePanelRobot", transform);
            robotOperatePanel.gameObject.SetActive(false);
            robotBtnPass = robotOperatePanel.Find("btnPass").GetComponent<Button>();
            robotBtnOut = robotOperatePanel.Find("btnOut").GetComponent<Button>();
            robotBtnCantAfford = robotOperatePanel.Find("notAfford/btnNotAfford").GetComponent<Button>();
            robotOperateBtnsDict.Add(OperateType.Pass, robotBtnPass);
            robotOperateBtnsDict.Add(OperateType.OutCard, robotBtnOut);
            robotOperateBtnsDict.Add(OperateType.CantAfford, robotBtnCantAfford);

            // 初始化头像UI
            headsPanel = UITools.GetChild("headsPanel", transform);
            // The robot's head animation lives under headsPanel and is driven only through
            // UpdateDizhuState.
            dizhuAnimatior = UITools.GetChild("CanJu_Robot", headsPanel).GetComponent<Animator>();

            var imgHead = UITools.GetChild("imgHead", headsPanel).GetComponent<URLRawImage>();
            // The player's avatar and name come from UserData; the robot side keeps whatever the
            // prefab shows.
            imgHead.ImgUrl = UserData.Instance.purl;

            var textUsername = UITools.GetChild("textUserName", headsPanel).GetComponent<Text>();
            textUsername.text = UserData.Instance.userName;

            _robotThinkSke = UITools.GetChild("robot_think", transform).GetComponent<SkeletonGraphic>();
            RobotThinkAni(false);

            RefreshUserHeadFrame();

            // 初始化关卡信息的显示            
            textLvInfo = UITools.GetChild("textLevelInfo", transform).GetComponent<Text>();
            // Shows the current level over the level count from CanjuLiveMgr, with the current
            // number coloured yellow; UpdateLevelInfo writes the same text again on each start.
            textLvInfo.text = string.Format("第<color=yellow>{0}</color>/{1}关", Singleton<CanjuLiveMgr>.Instance.CurPlayLevel,
                Singleton<CanjuLiveMgr>.Instance.MaxLevelNum);

            textWinNum = UITools.GetChild("textWinNumber", categrayinfo).GetComponent<Text>();
            textWinNum.gameObject.SetActive(false);

            textCountdown = UITools.GetChild("textCountdown", categrayinfo).GetComponent<Text>();

            textPlayCnt = UITools.GetChild("textPlayCnt", bottomInfo).GetComponent<Text>();


            //------------牌-------------
            cardsPanel = UITools.GetChild("cardsPanel", transform);
            // Card containers are looked up by fixed child names under cardsPanel; a missing child
            // would make later card layout calls fail.
            farmerHandCardsTran = cardsPanel.Find("myHandCardsPanel");
            landLordHandCardsTran = cardsPanel.Find("landLordHandCardsPanel");
            farmerOutCardsTran = cardsPanel.Find("myOutCardsPanel");
            landLordOutCardsTran = cardsPanel.Find("landLordOutCardsPanel");

            playerBuchuTip = cardsPanel.Find("playerBuchu");
            robotBuchuTip = cardsPanel.Find("robotBuchu");

            StartCoroutine(LoadRes());
            // 显示红点
            Updateredpoint();

            // Switches to the table music; OnDisable switches back to the hall music.
            SoundMgr.Instance.PlayBGAudio("bgm_table");
        }

        /// <summary>
        /// Loads the hand-card prefab, then the out-card prefab, each followed by one extra frame,
        /// and only then calls ReadyComplete. Because the listeners are attached there, taps on the
        /// buttons before both loads finish do nothing.
        /// </summary>
        IEnumerator LoadRes()
        {
            yield return ResourceMgr.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), delegate(Object pref)
            {
                this.cardPrefab = pref as GameObject;
            });
            yield return null;
            yield return ResourceMgr.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject), delegate(Object pref)
            {
                this.cardPrefab_M = pref as GameObject;
            });
            yield return null;
            ReadyComplete();
        }

        /// <summary>
        /// Runs once per initView: attaches every button listener, calls the message hook and puts
        /// the robot head into its Waiting animation.
        /// </summary>
        void ReadyComplete()
        {
            RegsiterButtonsEvent();
            RegisterMsgHandler();
            UpdateDizhuState(DizhuState.Waiting);
        }

        void RegsiterButtonsEvent()
        {
            // Expands the menu; btnMenu stays disabled until the retract animation completes.
            btnMenu.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                btnMenu.enabled = false;
                SwitchMenuPart(true);
            });

            btnRetract.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                SwitchMenuPart(false);
            });

            // Each of these window buttons returns early if its window is already active, so
            // repeated taps do not open it twice.
            btnOrnament.onClick.AddListener(() =>
            {
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIDecorationInGameView>()) return;
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDecorationInGameView>();
            });

            btnStart.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // The countdown start is recorded before OnGameStart so SetCountdown measures from
                // this press.
                timeCountdownStart = Time.realtimeSinceStartup;
                OnGameStart();
            });

            btnExit.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                ExitGame();
            });

            btnRule.onClick.AddListener(() =>
            {
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UICanjuRule>()) return;
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICanjuRule>();
            });

            btnSetting.onClick.AddListener(() =>
            {
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISettingView>()) return;
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>();
            });

            btnReplay.onClick.AddListener(delegate()
            {
                // Replay is ignored until a game has been dealt.
                if (!tableTools.IsGameStarted) return;
                // The disable is brief: Replay reaches OnGameStart, which sets btnReplay.enabled
                // back to true in the same call.
                btnReplay.enabled = false;
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                Replay();
            });

            // Manual mode sets isAIOpen to false whether or not AI data is available.
            btnManual.onClick.AddListener(delegate()
            {
                if (isAIAvailable)
                {
                    isAIOpen = false;
                }
                else
                {
                    isAIOpen = false;
                }

                // 如果是在机器人托管状态下，调用控制面板
                if (IsRobotTurn)
                {
                    // If the robot is already thinking, showing its panel hands the move to the
                    // user, forceStop asks MinMaxEngine to halt, and the thinking animation is
                    // hidden. A result that still arrives is dropped because the callback in
                    // Calculate requires isAIOpen.
                    robotOperatePanel.gameObject.SetActive(!isAIOpen);
                    MinMaxEngine.forceStop = true;
                    RobotThinkAni(false);
                }

                // The two "selected" icons always mirror isAIOpen.
                btnManualSelected.SetActive(!isAIOpen);
                btnAISelected.SetActive(isAIOpen);
            });

            btnAI.onClick.AddListener(delegate()
            {
                // Remembering the previous value means a second tap on AI during the robot's turn
                // does not start another calculation.
                bool wasAIOpen = isAIOpen;
                isAIOpen = true;

                // 如果是机器人回合，调用机器人的面板
                if (IsRobotTurn && !wasAIOpen)
                {
                    // isAIOpen is now true, so this hides the robot panel before the AI takes over
                    // the current move.
                    robotOperatePanel.gameObject.SetActive(!isAIOpen);
                    Calculate();
                }

                btnManualSelected.SetActive(!isAIOpen);
                btnAISelected.SetActive(isAIOpen);
            });

            // Player passes: plays the pass voice for the robot's last play, hides the panel, and
            // sends an empty list through both card updates. The empty list removes nothing from
            // the hand, clears the player's out area and records an empty player last play. When
            // the robot's turn starts, UpdateOperateState sees that empty last play and offers the
            // robot only OutCard, a free lead.
            btnPass.onClick.AddListener(delegate()
            {
                var passVoice = TableVoiceHelper.YaoBuQi(MonoSingleton<JingdianManager>.Instance.myGender,
                    true, tableTools.robotLastOutCards, true);
                if (passVoice != null)
                {
                    SoundMgr.Instance.PlayVoice(passVoice);
                }

                operatePanel.gameObject.SetActive(false);
                List<int> passCards = new List<int>();
                UpdateHandCards(CanjuMgr.PlayerPos.Down, passCards, true);
                UpdateOutedCards(CanjuMgr.PlayerPos.Down, passCards);

                // 机器人的运行
                ChangeTurn(true);
                // The player's pass tip stays visible through the robot's turn; UpdateOperateState
                // hides it only when the player's next turn begins.
                playerBuchuTip.SetTransActive(true);
                
                // Lets the tutorial flow advance after the pass.
                EventCenter.Instance.SendEvent(EventEnum.TUTORIAL_PROS);
            });

            btnOut.onClick.AddListener(delegate()
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");

                // The selected cards come back as numbers that UpdateHandCards matches against
                // each card's ServerNum.
                List<int> selCards = tableTools.GetSelectedCardsZB();
                if (selCards.Count == 0)
                {
                    GameCommon.ShowTips("请选择牌型");
                    return;
                }

                // Both the selection and the robot's last play are converted before the CanSend
                // check. On rejection every card in the player's hand is deselected and the turn
                // stays with the player.
                List<int> turncards = EndGameCardHelper.ConvertToBase(selCards);
                List<int> basecards_last = EndGameCardHelper.ConvertToBase(tableTools.robotLastOutCards);
                if (!EndGameCardHelper.CanSend(turncards, basecards_last))
                {
                    GameCommon.ShowTips("出牌的牌型不符合规则");
                    foreach (var tempCard in tableTools.handCards[CanjuMgr.PlayerPos.Down])
                    {
                        tempCard.cardClickable.SetSelected(false);
                    }

                    return;
                }

                // Cards are removed from the hand first; UpdateOutedCards then records them as
                // playerLastOutCards, which the robot's next turn must beat.
                UpdateHandCards(CanjuMgr.PlayerPos.Down, selCards, true);
                UpdateOutedCards(CanjuMgr.PlayerPos.Down, selCards);

                // 检查游戏是否结束
                if (CheckGameFinish())
                {
                    // IsRobotTurn is still false here, so CheckGameFinish tested the player's
                    // hand; an empty hand set IsWin to true, and the result window opens without
                    // passing the turn.
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICanjuJiesuanLive>();
                    return;
                }

                // IsRobotTurn is false at this point, so this hands the turn to the robot.
                ChangeTurn(!IsRobotTurn);
            });
            btnCantAfford.onClick.AddListener(delegate()
            {
                // A manual tap passes after a zero wait; ExecutePass also stops the three-second
                // automatic pass that UpdateOperateState may have scheduled.
                StartCoroutine(ExecutePass(0, false));
                EventCenter.Instance.SendEvent(EventEnum.TUTORIAL_PROS);

            });
            // The robot panel buttons call the same handlers that RobotOutCard uses for AI
            // results, so manual and AI robot moves follow one path.
            robotBtnPass.onClick.AddListener(OnRobotPass);
            robotBtnOut.onClick.AddListener(delegate()
            {
                List<int> outCards = tableTools.GetSelectedCardsZB();
                OnRobotOut(outCards);
            });
            robotBtnCantAfford.onClick.AddListener(OnRobotCantAfford);
        }

        /// <summary>
        /// 机器人要不起
        /// </summary>
        void OnRobotCantAfford()
        {
            // ExecutePass picks the passing seat from IsRobotTurn, so this is the same routine as
            // the player's "can't afford" button, run while it is the robot's turn.
            StartCoroutine(ExecutePass(0, false));
            EventCenter.Instance.SendEvent(EventEnum.TUTORIAL_PROS);

        }

        /// <summary>
        /// 机器人都按键不出
        /// </summary>
        void OnRobotPass()
        {
            // The voice is chosen from robotLastOutCards, as in the player's pass handler.
            var passVoice2 = TableVoiceHelper.YaoBuQi(MonoSingleton<JingdianManager>.Instance.myGender,
                true, tableTools.robotLastOutCards, true);
            if (passVoice2 != null)
            {
                SoundMgr.Instance.PlayVoice(passVoice2);
            }

            List<int> passCards = new List<int>();
            // The empty list clears the robot's out area and records an empty robot last play,
            // which gives the player a free lead on the next turn.
            UpdateHandCards(CanjuMgr.PlayerPos.Up, passCards, true);
            UpdateOutedCards(CanjuMgr.PlayerPos.Up, passCards);

            // 机器人的运行
            ChangeTurn(!IsRobotTurn);
            // Shown after the turn change; UpdateOperateState hides it again when the robot's next
            // turn starts.
            robotBuchuTip.SetTransActive(true);
            
            EventCenter.Instance.SendEvent(EventEnum.TUTORIAL_PROS);

        }

        //机器人出牌
        void OnRobotOut(List<int> selCards)
        {
            // Plays the robot's cards, whether chosen by the AI result or selected by the user on
            // the robot panel; the cards are checked against the player's last play.
            SoundMgr.Instance.PlayVoice("effect_btn_click");

            if (selCards.Count == 0)
            {
                GameCommon.ShowTips("请选择牌型");
                return;
            }

            List<int> turncards = EndGameCardHelper.ConvertToBase(selCards);
            List<int> basecards_last = EndGameCardHelper.ConvertToBase(tableTools.playerLastOutCards);
            if (!EndGameCardHelper.CanSend(turncards, basecards_last))
            {
                GameCommon.ShowTips("出牌的牌型不符合规则");
                foreach (var tempCard in tableTools.handCards[CanjuMgr.PlayerPos.Down])
                {
                    tempCard.cardClickable.SetSelected(false);
                }

                return;
            }

            // Removes the cards from the robot's hand and records them as robotLastOutCards for
            // the player's next turn.
            UpdateHandCards(CanjuMgr.PlayerPos.Up, selCards, true);
            UpdateOutedCards(CanjuMgr.PlayerPos.Up, selCards);

            // 检查游戏是否结束
            if (CheckGameFinish())
            {
                // CheckGameFinish ran with IsRobotTurn true, so it tested the robot's hand; an
                // empty hand set IsWin to false before this window opens.
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICanjuJiesuanLive>();
                return;
            }

            // Passes the turn back to the player.
            ChangeTurn(!IsRobotTurn);
        }

        /// <summary>
        /// Stores the cards as tableTools.curOutCards, stops the robot head's waiting timer, and
        /// sends an endgame_card message carrying the cards and the elapsed seconds.
        /// </summary>
        void SendMsgOutCard(List<int> outcards)
        {
            tableTools.curOutCards.Clear();
            tableTools.curOutCards = outcards;
            if (dizhuWaitingCoroutine != null)
            {
                StopCoroutine(dizhuWaitingCoroutine);
                dizhuWaitingCoroutine = null;
            }

            // Elapsed time uses whole seconds of Time.time. Example: Time.time 125.8 and StartTime
            // 100 give 125 - 100 = 25.
            CanjuLiveTableTools.PlayTime = (int) Time.time - CanjuLiveTableTools.StartTime;
            var pack = QMessageTools.GetBaseSendPackage<EndgameCardSendVo>("dizhu", "endgame_card");
            var data = pack.@params as EndgameCardSendVo;
            data.cards = outcards;
            data.seconds = CanjuLiveTableTools.PlayTime;
            QMsgService.Instance.SendMsg(pack);
        }

        /// <summary>
        /// Sends the same message as SendMsgOutCard after a one-second wait, but leaves curOutCards
        /// and the waiting timer untouched.
        /// </summary>
        IEnumerator RealSendMsgOutCard(List<int> outcards)
        {
            yield return new WaitForSeconds(1f);
            CanjuLiveTableTools.PlayTime = (int) Time.time - CanjuLiveTableTools.StartTime;
            var pack = QMessageTools.GetBaseSendPackage<EndgameCardSendVo>("dizhu", "endgame_card");
            var data = pack.@params as EndgameCardSendVo;
            data.cards = outcards;
            data.seconds = CanjuLiveTableTools.PlayTime;
            QMsgService.Instance.SendMsg(pack);
        }

        /// <summary>
        /// Called from OnEnable and undone in OnDisable: the live replay event resets the table,
        /// and a decoration change redraws the head frame.
        /// </summary>
        void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventEnum.ON_REPLAY_LIVE, ResetTable);
            EventCenter.Instance.Register(EventEnum.ON_DECORATION_CHANGED, RefreshUserHeadFrame);
        }

        /// <summary>
        /// The delegates passed here must be the same methods given to Register for the removal to
        /// match.
        /// </summary>
        void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventEnum.ON_REPLAY_LIVE, ResetTable);
            EventCenter.Instance.Unregister(EventEnum.ON_DECORATION_CHANGED, RefreshUserHeadFrame);
        }

        void RegisterMsgHandler()
        {
        }

        void UnRegisterMsgHandler()
        {
        }

        void OnGameStart()
        {
            // The player always leads: IsRobotTurn is cleared first, and the operate list passed
            // below holds only OutCard.
            IsRobotTurn = false;
            //-------牌局控制-----------
            ClearTable();
            // ClearTable has already stopped every coroutine and bumped calcSerial, so no earlier
            // AI result or pass timer can act on the new deal.
            tableTools.Clear();

            btnStart.gameObject.SetActive(false);
            // Re-enables replay, including after the replay button's own handler disabled it.
            btnReplay.enabled = true;

            isGameStart = true;

            var levelConfig = Singleton<CanjuLiveMgr>.Instance.GetCurPlayLevelConfig();

            UpdateLevelInfo();

            // The level's original cards are kept statically so InitEndGameAI can load AI data for
            // exactly this deal.
            CanjuLiveTableTools.playerOriCards = levelConfig.playerCards;
            CanjuLiveTableTools.robotOriCards = levelConfig.robotCards;
            UpdateHandCards(CanjuMgr.PlayerPos.Down, levelConfig.playerCards);
            UpdateHandCards(CanjuMgr.PlayerPos.Up, levelConfig.robotCards);
            List<OperateType> operates = new List<OperateType>();
            operates.Add(OperateType.OutCard);
            // A list that does not start with Unknown skips the last-play analysis in
            // UpdateOperateState and is used as given.
            UpdateOperateState(operates);
            // StartTime is truncated to whole seconds, matching the PlayTime computation.
            CanjuLiveTableTools.StartTime = (int) Time.time;
            CanjuLiveTableTools.PlayTime = 0;

            tableTools.IsGameStarted = true;
            UpdateDizhuState(DizhuState.Idle);
            // AI data loads asynchronously; until InitEndGameAI finishes, isAIOpen keeps whatever
            // value it had before.
            StartCoroutine(InitEndGameAI());

            // Marks the current play mode on TableManager as "end_game_live".
            MonoSingleton<TableManager>.Instance.CurPlayMode = "end_game_live";

            MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;
        }

        IEnumerator InitEndGameAI()
        {
            // Initialises the AI for the current level, then waits for the live data built from
            // both original hands.
            EndGameAI.InitLevel(Singleton<CanjuLiveMgr>.Instance.CurPlayLevel);
            yield return EndGameAI.LoadLiveData(CanjuLiveTableTools.playerOriCards, CanjuLiveTableTools.robotOriCards);
            // A null aiPreResultHead after loading means no precomputed data: the table switches
            // to manual mode and shows the manual icon. Otherwise AI mode is turned on.
            if (EndGameAI.aiPreResultHead == null)
            {
                Debug.Log("当前关卡AI预计算数据不可用.");
                isAIAvailable = false;
                isAIOpen = false;
                btnManualSelected.SetActive(true);
                btnAISelected.SetActive(false);
            }
            else
            {
                isAIAvailable = true;
                isAIOpen = true;
                btnManualSelected.SetActive(false);
                btnAISelected.SetActive(true);
            }
        }

        void UpdateHandCards(CanjuMgr.PlayerPos pPos, List<int> cards, bool isOut = false)
        {
            // Works on the seat's live PokerCard list in tableTools, so every change here is
            // visible to the click locks, the AI input and CheckGameFinish.
            List<PokerCard> hCards = tableTools.handCards[pPos];

            #region 出牌（客户端变化快）

            // 出牌动效
            if (isOut)
            {
                // Removal mode: collects every hand card of this seat whose ServerNum is in cards.
                // An empty list collects nothing, which is how passes reuse this method.
                List<PokerCard> curOutCards = new List<PokerCard>();
                if (pPos == CanjuMgr.PlayerPos.Down)
                {
                    for (int i = 0; i < hCards.Count; i++)
                    {
                        PokerCard hcard = hCards[i];
                        if (cards.Contains(hcard.cardInfo.ServerNum))
                        {
                            curOutCards.Add(hcard);
                        }
                    }
                }
                else if (pPos == CanjuMgr.PlayerPos.Up)
                {
                    for (int i = 0; i < hCards.Count; i++)
                    {
                        PokerCard hcard = hCards[i];
                        if (cards.Contains(hcard.cardInfo.ServerNum))
                        {
                            curOutCards.Add(hcard);
                        }
                    }
                }

                foreach (PokerCard card in curOutCards)
                {
                    // Removal runs over the separate collected list, not hCards, so the index
                    // loops above are not disturbed; the objects are destroyed as well as
                    // unlisted.
                    hCards.Remove(card);
                    UnityEngine.Object.Destroy(card.gameObject);
                }

                // Removal mode returns here and never runs the creation, spacing or sound steps.
                return;
            }
            #endregion

            #region 生成手牌牌对象 等待出牌。时间循环短 

            // 生成手牌牌对象 等待出牌。时间循环短
            // 简单算下容器的尺寸
            float scale = pPos == CanjuMgr.PlayerPos.Down ? 1f : 0.8f;
            // Creation mode: the player's cards use full size and the robot's 0.8, so the base
            // card width is 166 or 132.8.
            Transform cardPanel = pPos == CanjuMgr.PlayerPos.Down ? farmerHandCardsTran : landLordHandCardsTran;
            int cardCount = cards.Count;
            float width = (166 * scale);
            // Container width is 0.35 of a card per card plus one full card. Example: 10 player
            // cards give 10 × 166 × 0.35 + 166 = 747; 10 robot cards give 10 × 132.8 × 0.35 +
            // 132.8 = 597.6.
            float containerW = cardCount * width * 0.35f + width;
            // 设置容器尺寸
            cardPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(containerW, 100);

            // 添加间距 正扇-公开的牌少间距小
            float spacing = -100;

            // 排序
            List<CardInfo> hcards = new List<CardInfo>();
            // Numbers are wrapped in CardInfo and sorted by CardCommon, so the on-screen order and
            // each SortIndex follow the sorted order, not the order in the level config.
            for (int i = 0; i < cards.Count; i++)
            {
                hcards.Add(new CardInfo(cards[i]));
            }

            hcards = CardCommon.GetCardListSorted(hcards);

            if (pPos == CanjuMgr.PlayerPos.Down)
            {
                for (int i = 0; i < hcards.Count; i++)
                {
                    // The player's cards get a left pivot and the robot's a right pivot at 687, so
                    // the two rows line up from opposite edges.
                    var cardObj = Object.Instantiate(cardPrefab, farmerHandCardsTran);
                    // 设置锚点在左边
                    cardObj.transform.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);

                    PokerCard card = cardObj.AddComponent<PokerCard>();
                    // Each card gets its own clickable component, and the touch event is
                    // registered on every card; UpdateOperateState later decides which seat's
                    // cards are clickable.
                    card.cardClickable = cardObj.AddComponent<JDCardEndgameClickable>();
                    card.cardInfo = hcards[i];
                    card.cardClickable.SetCardInfoByNum(hcards[i].ServerNum);
                    card.cardClickable.SetZhaShow(false);
                    card.cardClickable.SetDizhuShow(false);
                    card.RegisterTouchEvent();
                    card.SortIndex = i;
                    hCards.Add(card);
                }
            }
            else if (pPos == CanjuMgr.PlayerPos.Up)
            {
                // The robot's row tweens to a tighter spacing (-110) than the player's (-100).
                spacing = -110;
                int hcardsCount = hcards.Count;
                for (int i = 0; i < hcardsCount; i++)
                {
                    var cardObj = Object.Instantiate(cardPrefab, landLordHandCardsTran);
                    cardObj.transform.GetComponent<RectTransform>().pivot = new Vector2(1f, 0.5f);
                    PokerCard card = cardObj.AddComponent<PokerCard>();
                    card.cardClickable = cardObj.AddComponent<JDCardEndgameClickable>();
                    card.cardInfo = hcards[i];
                    card.cardClickable.SetCardInfoByNum(hcards[i].ServerNum);
                    card.cardClickable.SetZhaShow(false);
                    // The scale matches the 0.8 factor used in the container width.
                    card.transform.localScale = new Vector3(scale, scale, scale);
                    card.RegisterTouchEvent();
                    card.SortIndex = i;
                    hCards.Add(card);
                }
            }

            #endregion

            #region 手牌间距动画

            // 手牌间距调整动画
            HorizontalLayoutGroup myCardsGroup = cardPanel.GetComponent<HorizontalLayoutGroup>();
            // Spacing starts at -166, one full card width so the cards sit stacked, then tweens to
            // the seat's target over 0.5 s with OutBack, which fans the cards out.
            myCardsGroup.spacing = -166f;
            DOTween.To(() => myCardsGroup.spacing, x => myCardsGroup.spacing = x, spacing, 0.5f).SetEase(Ease.OutBack); // 正扇-公开的牌少间距小

            #endregion

            #region 音效

            // 音效
            SoundMgr.Instance.PlayVoice("mopai");

            #endregion
        }

        /// 响应出牌的回包 更新已出牌panel
        void UpdateOutedCards(CanjuMgr.PlayerPos pPos, List<int> cards)
        {
            // Clears the seat's out area, builds played cards from the out prefab, plays a voice
            // for the card type and records the list and type as that seat's last play. An empty
            // list leaves the area empty and records an empty last play, which UpdateOperateState
            // reads as a free lead for the opponent.
            Transform outCardPlane = pPos == CanjuMgr.PlayerPos.Down ? farmerOutCardsTran : landLordOutCardsTran;

            // 先清空已过出的牌 出牌的响应 比结束出的响应快，所以可以添加完所有响应再清空 
            for (int i = outCardPlane.childCount - 1; i >= 0; i--)
            {
                // Destroy is used even when cards is empty, so a pass always wipes the seat's
                // previous play from the table.
                Object.Destroy(outCardPlane.GetChild(i).gameObject);
            }

            // 简单算下容器的尺寸
            int cardCount = cards.Count;
            float width = 84;
            // Same formula with an 84-wide card: 3 cards give 3 × 84 × 0.35 + 84 = 172.2.
            float containerW = cardCount * width * 0.35f + width;
            // 设置容器尺寸
            outCardPlane.GetComponent<RectTransform>().sizeDelta = new Vector2(containerW, 100);
            // Left pivot for the player's area and right pivot for the robot's, matching the hand
            // rows.
            Vector2 pivot = new Vector2(0, 0.5f);
            if (pPos == CanjuMgr.PlayerPos.Up)
            {
                pivot = new Vector2(1, 0.5f);
            }

            for (int i = 0; i < cardCount; i++)
            {
                var cardObj = Object.Instantiate(cardPrefab_M, outCardPlane);
                cardObj.transform.GetComponent<RectTransform>().pivot = pivot;
                // Resets the new card's local transform inside the container.
                UnityExtension.LocalNormalize(cardObj.transform);
                JDCardEndComponent card = cardObj.AddComponent<JDCardEndComponent>();
                card.SetCardInfoByServerNum(cards[i], false);
                card.SetDizhuShow(false);
                // 被压住的牌反扣
                card.SetGrayShow(false);
            }
            
            //音效
            int max = -1;
            // The type is derived from the base values of the played cards and is both used for
            // the voice and stored with the last play.
            OutCardType outCardType = EndGameCardHelper.GetCardsType(EndGameCardHelper.ConvertToBase(cards), out max);
            string cardVoice = TableVoiceHelper.ChuPai(MonoSingleton<JingdianManager>.Instance.myGender, cards,
                (int) outCardType);
            if (cardVoice != null)
            {
                SoundMgr.Instance.PlayVoice(cardVoice);
            }

            // The list itself is stored, not copied, as the seat's last play; callers pass a new
            // list or the selection.
            if (pPos == CanjuMgr.PlayerPos.Down)
            {
                tableTools.playerLastOutCards = cards;
                tableTools.playerLastOutCardsType = (int) outCardType;
            }
            else
            {
                tableTools.robotLastOutCards = cards;
                tableTools.robotLastOutCardsType = (int) outCardType;
            }
        }

        IEnumerator ExecutePass(float waittime, bool isAutoPass = false)
        {
            // Waits first (zero for a manual tap, three seconds for the automatic pass), then
            // stops the scheduled automatic pass so it cannot run a second time.
            yield return new WaitForSeconds(waittime);
            if (passCoroutine != null)
            {
                StopCoroutine(passCoroutine);
                passCoroutine = null;
            }

            var passVoice2 = TableVoiceHelper.YaoBuQi(MonoSingleton<JingdianManager>.Instance.myGender,
                true, tableTools.robotLastOutCards, true);
            if (passVoice2 != null)
            {
                SoundMgr.Instance.PlayVoice(passVoice2);
            }

            // The player panel is hidden whichever seat is passing.
            operatePanel.gameObject.SetActive(false);
            EventCenter.Instance.SendEvent(EventEnum.TUTORIAL_PROS);

            // The passing seat comes from IsRobotTurn; only that seat's pass tip is shown and the
            // other one is hidden.
            CanjuMgr.PlayerPos pPos = IsRobotTurn ? CanjuMgr.PlayerPos.Up : CanjuMgr.PlayerPos.Down;
            // 自动操作提示
            robotBuchuTip.SetTransActive(IsRobotTurn);
            playerBuchuTip.SetTransActive(!IsRobotTurn);
            List<int> passCards = new List<int>();
            // An empty list removes no cards and records an empty last play for the passing seat,
            // then the turn is flipped.
            UpdateHandCards(pPos, passCards, true);
            UpdateOutedCards(pPos, passCards);

            // 机器人的运行
            ChangeTurn(!IsRobotTurn);
        }

        /// <summary>
        /// 刷新头像上的档期头像框（长图框和头像框）
        /// </summary>
        void RefreshUserHeadFrame()
        {
            // Picks one of three frame displays: a local sprite path loads into the image frame,
            // otherwise a URL goes to the raw image, otherwise the plain image frame is shown with
            // whatever sprite it already has. It then refreshes the hanging decoration and the red
            // points.
            var headFrame = UITools.GetChild("img_head_frame", headsPanel);  // 头像框
            var headFrameRaw = UITools.GetChild("rawImg_head_frame", headsPanel); // 长图装扮
             
            string headFrameLocalPath = UserData.Instance.headFrameLocalPath;
            string headFrameUrl = UserData.Instance.headFrameUrl;
            if (!string.IsNullOrWhiteSpace(headFrameLocalPath))
            {
                headFrameRaw.gameObject.SetActive(false);
                headFrame.gameObject.SetActive(true);
                ResourceMgr.Instance.LoadAsync(headFrameLocalPath, typeof(Sprite), delegate(Object imgSp) {
                    // The sprite arrives later, so both the frame object and the loaded sprite are
                    // checked before assigning.
                    if(headFrame != null && imgSp != null) {
                        headFrame.GetComponent<Image>().sprite = (Sprite) imgSp;
                    }
                }, true);
            }
            else if (!string.IsNullOrWhiteSpace(headFrameUrl))
            {
                headFrameRaw.gameObject.SetActive(true);
                headFrame.gameObject.SetActive(false);
                var image = headFrameRaw.GetComponent<URLRawImage>();
                image.ClearImgUrl();
                image.ImgUrl = headFrameUrl;
            }
            else
            {
                headFrameRaw.gameObject.SetActive(false);
                headFrame.gameObject.SetActive(true);
            }
            
            var headDecorationRaw = UITools.GetChild("rawImg_head_decoration", headsPanel) .GetComponent<URLRawImage>();
            // DecorationMgr fills the decoration raw image for the user.
            Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(headDecorationRaw);
            
            Updateredpoint();
        }

        /// <summary>
        /// Run on the live replay event: clears the table, shows the start button and disables
        /// replay until the next deal.
        /// </summary>
        void ResetTable()
        {
            ClearTable();
            tableTools.Clear();
            btnStart.gameObject.SetActive(true);
            btnReplay.enabled = false;
            operatePanel.gameObject.SetActive(false);
        }

        void SetCountdown()
        {
            if (isGameStart)
            {
                // One-hour countdown from the start press. Example: 125.4 s elapsed leaves 3474.6,
                // shown as 00:57:54 (57 whole minutes, 54 whole seconds). The hour field is always
                // "00", and once the time runs out the text switches to "请解题".
                float countdown = 60 * 60 - (Time.realtimeSinceStartup - timeCountdownStart);
                if (countdown < 0)
                {
                    textCountdown.text = "请解题";
                    return;
                }

                textCountdown.text = string.Format("00:{0}:{1}",
                    Mathf.FloorToInt(countdown / 60).ToString().PadLeft(2, '0'),
                    Mathf.FloorToInt(countdown % 60).ToString().PadLeft(2, '0'));
            }
        }

        public void RefreshTableInfo(object tableInfo)
        {
            // Expects a CanjuTableInfo; it shows the pass count and stores the challenge count
            // statically before displaying it.
            var canjuTableInfo = tableInfo as CanjuTableInfo;
            textWinNum.gameObject.SetActive(true);
            winPlayerCount = canjuTableInfo.clearGamerCount;
            UpdateWinCount(canjuTableInfo.clearGamerCount);
            CanjuLiveTableTools.PlayCount = canjuTableInfo.challengeCount;
            UpdatePlayCount(canjuTableInfo.challengeCount);
        }

        void UpdateWinCount(int winCount)
        {
            textWinNum.text = string.Format("已有<color=yellow>{0}</color>位玩家通过此关", winCount);
        }

        // 更新挑战次数
        public void UpdatePlayCount(int cnt)
        {
            // If the level selected in CanjuMgr is below its CurLevelId, the level counts as
            // cleared and the cleared text replaces the challenge count.
            if (MonoSingleton<CanjuMgr>.Instance.CurSelLevel < MonoSingleton<CanjuMgr>.Instance.CurLevelId)
            {
                textPlayCnt.text = "已通关";
            }
            else
            {
                textPlayCnt.text = string.Format("挑战<color=yellow>{0}</color>次", cnt);
            }
        }

        public void UpdateLevelInfo()
        {
            // Same format as the text built in initView.
            textLvInfo.text =
                string.Format("第<color=yellow>{0}</color>/{1}关",
                    Singleton<CanjuLiveMgr>.Instance.CurPlayLevel,
                    Singleton<CanjuLiveMgr>.Instance.MaxLevelNum);
        }

        /// <summary>
        /// Sets up the current seat's turn. When the first entry is Unknown, the options are
        /// derived from the opponent's last play: empty means OutCard only; otherwise the seat's
        /// hand numbers go to DDZJDCardHelper.Tips, and any suggestion gives Pass and OutCard, none
        /// gives CantAfford. It then sets panels, tips, click locks and button visibility, clears
        /// this seat's old play, and starts the timers. Callers always pass a list with at least
        /// one entry.
        /// </summary>
        void UpdateOperateState(List<OperateType> operates)
        {
            if (operates[0] == OperateType.Unknown)
            {
                operates.Clear();
                // On the robot's turn the opponent is the player, and vice versa.
                List<int> lastCards
                    = IsRobotTurn
                        ? tableTools.playerLastOutCards
                        : tableTools.robotLastOutCards;
                // An empty last play means the opponent passed or nothing has been played yet, so
                // the seat must lead.
                if (lastCards.Count == 0)
                {
                    operates = new List<OperateType>()
                    {
                        OperateType.OutCard
                    };
                }
                else
                {
                    List<PokerCard> cards
                        = IsRobotTurn
                            ? tableTools.handCards[CanjuMgr.PlayerPos.Up]
                            : tableTools.handCards[CanjuMgr.PlayerPos.Down];
                    List<int> handCards = new List<int>();
                    for (int i = 0; i < cards.Count; i++)
                    {
                        handCards.Add(cards[i].cardInfo.ServerNum);
                    }

                    int lastType
                        = IsRobotTurn
                            ? tableTools.playerLastOutCardsType
                            : tableTools.robotLastOutCardsType;

                    if (DDZJDCardHelper.Tips(handCards, lastCards, lastType).Count > 0)
                    {
                        operates = new List<OperateType>()
                        {
                            OperateType.Pass,
                            OperateType.OutCard
                        };
                    }
                    else
                    {
                        operates = new List<OperateType>()
                        {
                            OperateType.CantAfford
                        };
                    }
                }
            }


            // The player panel shows only on the player's turn; the robot panel only on the
            // robot's turn with AI off.
            operatePanel.gameObject.SetActive(!IsRobotTurn);

            if (IsRobotTurn && !isAIOpen)
            {
                robotOperatePanel.gameObject.SetActive(true);
            }
            else
            {
                robotOperatePanel.gameObject.SetActive(false);
            }

            // Hides only the tip of the seat about to act, so the opponent's pass tip stays on
            // screen.
            if (IsRobotTurn)
            {
                robotBuchuTip.SetTransActive(false);
            }
            else
            {
                playerBuchuTip.SetTransActive(false);
            }

            List<PokerCard> farmerHandCards
                = tableTools.handCards[CanjuMgr.PlayerPos.Down];
            List<PokerCard> landLordHandCards
                = tableTools.handCards[CanjuMgr.PlayerPos.Up];
            // Locks the waiting seat's hand: during the robot's turn the player's cards are
            // unclickable and the robot's clickable, which is what lets the user select robot
            // cards in manual mode.
            foreach (var card in farmerHandCards)
            {
                card.CanNotClick = IsRobotTurn;
            }

            foreach (var card in landLordHandCards)
            {
                card.CanNotClick = !IsRobotTurn;
            }

            // 更新按钮的interactable状态
            Dictionary<OperateType, Button> curOpration = IsRobotTurn ? robotOperateBtnsDict : operateBtnsDict;
            // Only the acting seat's buttons change. CantAfford toggles its parent, the notAfford
            // object, because the button sits under it.
            foreach (var type in curOpration.Keys)
            {
                if (type == OperateType.CantAfford)
                {
                    curOpration[type].transform.parent.gameObject.SetActive(operates.Contains(type));
                }
                else
                {
                    curOpration[type].gameObject.SetActive(operates.Contains(type));
                }
            }

            // Clears this seat's previous play at the start of its turn while the opponent's last
            // play stays visible.
            ClearOutedCards();
            if (!IsRobotTurn)
            {
                // 自动要不起
                if (operates.Contains(OperateType.CantAfford))
                {
                    // Automatic pass applies only to the player: if "can't afford" is not tapped
                    // within three seconds, ExecutePass runs on its own. The robot passes through
                    // the AI result or its own panel.
                    passCoroutine = StartCoroutine(ExecutePass(3, true));
                }
            }

            // Any turn that offers OutCard restarts the timer that switches the robot head to
            // Waiting after two seconds.
            if (operates.Contains(OperateType.OutCard))
            {
                if (dizhuWaitingCoroutine != null)
                {
                    StopCoroutine(dizhuWaitingCoroutine);
                    dizhuWaitingCoroutine = null;
                }

                dizhuWaitingCoroutine = StartCoroutine(DizhuWaiting());
            }
        }

        void ClearOutedCards()
        {
            // Picks the out area of the seat whose turn it is, the same seat that
            // UpdateOperateState is preparing.
            Transform outCardPlane = IsRobotTurn ? landLordOutCardsTran : farmerOutCardsTran;
            for (int i = outCardPlane.childCount - 1; i >= 0; i--)
            {
                Object.Destroy(outCardPlane.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// 动画切换“菜单”状态
        /// </summary>
        /// <param name="isOpen"></param>
        void SwitchMenuPart(bool isOpen)
        {
            // Open timeline: btnMenu fades out over 0.17 s, then the block fades in and stretches
            // to 1.05 in Y over 0.2 s and settles to 1 at 0.37 s. Button i grows from 0.2 to 1.05
            // starting at 0.17 + 0.05i and settles at 0.37 + 0.05i; with three buttons the last
            // one finishes at 0.55 s. Close shrinks the block and buttons, and btnMenu fades back
            // in after a 0.2 s delay, finishing about 0.37 s later.
            if (isSwitching) return;
            isSwitching = true;
            float menuSwitchGap = 0.17f;
            float btnRetractSpreadDur = 0.2f;
            if (isOpen)
            {
                // 展开选项
                topLeftBtnsPart.transform.localScale = new Vector3(1, 0, 1);
                // The menu button is hidden and the block shown only after the fade completes; the
                // buttons are reset to 0.2 there so their grow tweens start small.
                btnMenu.transform.GetComponent<Image>().DOFade(0, menuSwitchGap).onComplete = delegate()
                {
                    btnMenu.gameObject.SetActive(false);
                    topLeftBtnsPart.SetActive(true);
                    for (int i = 0; i < btnPartList.Count; i++)
                    {
                        btnPartList[i].transform.localScale = new Vector3(0.2f, 0.2f, 1);
                    }
                };
                topLeftBtnsPart.transform.GetComponent<Image>().DOFade(1, 0.12f).SetDelay(menuSwitchGap);
                topLeftBtnsPart.transform.DOScaleY(1.05f, btnRetractSpreadDur).SetDelay(menuSwitchGap);
                topLeftBtnsPart.transform.DOScaleY(1f, 0.08f)
                    .SetDelay(menuSwitchGap + btnRetractSpreadDur);

                for (int i = 0; i < btnPartList.Count; i++)
                {
                    float indexWeight = i * 0.05f;
                    btnPartList[i].transform.DOScale(new Vector3(1.05f, 1.05f, 1), btnRetractSpreadDur)
                        .SetDelay(menuSwitchGap + indexWeight);

                    Tweener tw = btnPartList[i].transform.DOScale(new Vector3(1f, 1f, 1), 0.08f)
                        .SetDelay(menuSwitchGap + btnRetractSpreadDur + indexWeight);

                    if (i == btnPartList.Count - 1)
                    {
                        // Only the last button's settle tween re-enables the button Animators and
                        // clears isSwitching, since it ends after all the others.
                        tw.OnComplete(new TweenCallback(() =>
                        {
                            for (int j = 0; j < btnPartList.Count; j++)
                            {
                                btnPartList[j].transform.GetComponent<Animator>().enabled = true;
                            }

                            isSwitching = false;
                        }));
                    }
                }
            }
            else
            {
                topLeftBtnsPart.transform.GetComponent<Image>().DOFade(0, menuSwitchGap);
                topLeftBtnsPart.transform.DOScaleY(0, btnRetractSpreadDur);
                for (int i = btnPartList.Count - 1; i >= 0; i--)
                {
                    // Animators are turned off before the shrink tweens and only turned back on
                    // when an open finishes.
                    btnPartList[i].transform.GetComponent<Animator>().enabled = false;
                    // Closing runs in reverse order: the last button shrinks first, each earlier
                    // one 0.05 s later.
                    float indexWeight = ((btnPartList.Count - 1) - i) * 0.05f;
                    Tweener tw = btnPartList[i].transform.DOScale(new Vector3(0, 0, 1), 0.08f).SetDelay(indexWeight);
                }

                // When btnMenu has faded back in it is re-enabled, the block hidden, and the
                // button scales restored to 1 so the next open starts from a known state.
                btnMenu.transform.GetComponent<Image>().DOFade(1, menuSwitchGap).SetDelay(btnRetractSpreadDur)
                    .onComplete = delegate()
                {
                    btnMenu.gameObject.SetActive(true);
                    btnMenu.enabled = true;
                    topLeftBtnsPart.SetActive(false);

                    for (int i = 0; i < btnPartList.Count; i++)
                    {
                        btnPartList[i].transform.localScale = new Vector3(1f, 1f, 1);
                    }

                    isSwitching = false;
                };
            }
        }

        /// <summary>
        /// 清除牌桌
        /// </summary>
        public void ClearTable()
        {
            // Stops every coroutine on this view (loading, auto pass, waiting timer, robot move),
            // bumps calcSerial so an AI run still in flight is ignored, and drops any pending
            // result. It closes the settings and UICanjuJiesuan windows, resets both last plays,
            // and destroys both out areas; hand card objects are left to tableTools.Clear.
            StopAllCoroutines();
            calcSerial++;
            airesult = null;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICanjuJiesuan>();
            // 重置出牌
            tableTools.robotLastOutCards = new List<int>();
            tableTools.robotLastOutCardsType = 0;
            tableTools.playerLastOutCards = new List<int>();
            tableTools.playerLastOutCardsType = 0;
            // 清理桌面的牌
            for (int i = landLordOutCardsTran.childCount - 1; i >= 0; i--)
            {
                Object.Destroy(landLordOutCardsTran.GetChild(i).gameObject);
            }


            for (int i = farmerOutCardsTran.childCount - 1; i >= 0; i--)
            {
                Object.Destroy(farmerOutCardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        void ExitGame()
        {
            // Clears the table before closing this window and opening the live level selection
            // view.
            ClearTable();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITableCanjuLive>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICanjuLiveLevelSelView>();
        }

        /// <summary>
        /// 重玩
        /// </summary>
        public void Replay()
        {
            // Stops coroutines and resets the robot head, then deals again through OnGameStart.
            StopAllCoroutines();
            UpdateDizhuState(DizhuState.Idle);
            OnGameStart();
        }

        void UpdateDizhuState(DizhuState state)
        {
            // Update(0) applies the new state in the same frame instead of waiting for the next
            // Animator tick.
            dizhuAnimatior.Play(dizhuStateDict[state]);
            dizhuAnimatior.Update(0);
        }

        IEnumerator DizhuWaiting()
        {
            // Switches the robot head to Waiting after two seconds unless the coroutine is stopped
            // first.
            yield return new WaitForSeconds(2f);
            UpdateDizhuState(DizhuState.Waiting);
        }

        // 打开窗口时添加委托
        protected override void OnEnable()
        {
            // Registers the replay and decoration events, hides both pass tips and closes the
            // sniper anchor popup whenever the table is shown.
            base.OnEnable();

            RegisterEventHandler();
            // 清理
            playerBuchuTip.SetTransActive(false);
            robotBuchuTip.SetTransActive(false);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
        }

        // 关闭窗口时清理委托
        protected override void OnDisable()
        {
            // Stops all coroutines, removes the event hooks, restores the hall music and announces
            // that the live table closed.
            base.OnDisable();
            StopAllCoroutines();
            UnRegisterEventHandler();
            UnRegisterMsgHandler();
            SoundMgr.Instance.PlayBGAudio("bgm_hall");
            EventCenter.Instance.SendEvent(EventEnum.CANJU_LIVE_TABLE_CLOSED);
        }

        void Updateredpoint()
        {
            // Both red points start hidden; if decoration info has not arrived yet, a request is
            // sent and both stay hidden until this runs again. Otherwise both show when
            // decorationCount is above zero.
            btnMenu_redpoint.SetActive(false);
            btnOrnament_redpoint.SetActive(false);
            if (MonoSingleton<RedPointMgr>.Instance.decorationRedInfo == null)
            {
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("decoration");
                return;
            }

            btnMenu_redpoint.SetActive(MonoSingleton<RedPointMgr>.Instance.decorationCount > 0);
            btnOrnament_redpoint.SetActive(MonoSingleton<RedPointMgr>.Instance.decorationCount > 0);
        }

        #region 机器人部分逻辑

        void ChangeTurn(bool isRobotTurn)
        {
            // Switches sides and lets UpdateOperateState derive the new seat's options from the
            // table through the Unknown entry.
            IsRobotTurn = isRobotTurn;
            List<OperateType> operates = new List<OperateType>();
            operates.Add(OperateType.Unknown);
            UpdateOperateState(operates);

            // 如果是操作机器人，开始计算难度
            if (IsRobotTurn)
            {
                // With AI off, the robot panel is already showing; the AI's precomputed data
                // reference is cleared and no calculation starts.
                if (!isAIOpen)
                {
                    //如果不开托管，则没有预计算数据
                    EndGameAI.aiPreResultHead = null;
                    return;
                }

                Calculate();
            }
        }

        void Calculate()
        {
            // Collects the ServerNums of both hands and passes them, with the player's last play,
            // to the AI.
            List<PokerCard> cards = tableTools.handCards[CanjuMgr.PlayerPos.Down];
            List<PokerCard> rCards = tableTools.handCards[CanjuMgr.PlayerPos.Up];

            List<int> cardnums = new List<int>();

            for (int i = 0; i < cards.Count; i++)
            {
                cardnums.Add(cards[i].cardInfo.ServerNum);
            }

            List<int> robotNums = new List<int>();
            for (int i = 0; i < rCards.Count; i++)
            {
                robotNums.Add(rCards[i].cardInfo.ServerNum);
            }

            Debug.Log("开始计算出牌...");
            // The serial and isAIOpen are checked inside the callback, so a result from before a
            // replay or after switching to manual is thrown away. The callback only stores the
            // result; Update acts on it.
            int serial = calcSerial;
            EndGameAI.CalCulateCanJu(cardnums, robotNums, tableTools.playerLastOutCards, delegate(EndGameAI.AIResult result)
            {
                if (isAIOpen && serial == calcSerial)
                {
                    //如果关掉了托管，则不产生结果
                    airesult = result;
                }
            });
            // The thinking animation stays until RobotOutCard finishes or manual mode hides it.
            RobotThinkAni(true);
        }

        void Update()
        {
            // Each frame, a stored result is turned into a robot move only on the robot's turn;
            // airesult is nulled at once so the move starts only once.
            if (IsRobotTurn && airesult != null)
            {
                StartCoroutine(RobotOutCard(airesult));
                airesult = null;
            }

            // Refreshes the countdown every frame; it does nothing until the first game starts.
            SetCountdown();
        }

        /// <summary>
        /// Robot head states; each has an Animator state name in dizhuStateDict.
        /// </summary>
        private enum DizhuState
        {
            Idle = 0,
            Waiting = 1,
            Victory = 2,
            Defeated = 3
        }

        /// <summary>
        /// Operate options; Unknown tells UpdateOperateState to work out the real options from the
        /// table.
        /// </summary>
        private enum OperateType
        {
            Pass = 0,
            OutCard = 1,
            CantAfford = 2,
            Unknown=3
        }

        public IEnumerator RobotOutCard(EndGameAI.AIResult result)
        {
            // Waits one second so the robot's move does not appear instantly, then dispatches on
            // the AI's choice; any other state makes no move, and the thinking animation is hidden
            // in every case.
            yield return new WaitForSeconds(1.0f);
            Debug.Log("出牌计算完毕");
            switch (result.state)
            {
                case EndGameAI.AIResultState.Out:
                    Debug.Log("出牌:" + result.outcards);
                    OnRobotOut(result.outcards);
                    break;
                case EndGameAI.AIResultState.Pass:
                    Debug.Log("选择不出");
                    OnRobotPass();
                    break;
                case EndGameAI.AIResultState.CantAfford:
                    Debug.Log("要不起");
                    OnRobotCantAfford();
                    break;
            }

            RobotThinkAni(false);
        }
        #endregion

        /// <summary>
        /// 游戏结束检查
        /// </summary>
        /// <returns></returns>
        bool CheckGameFinish()
        {
            // Checks only the seat whose turn it is, which is the seat that just played because
            // callers check before ChangeTurn. An empty robot hand records a loss (IsWin false),
            // an empty player hand a win (IsWin true).
            if (IsRobotTurn)
            {
                //是地主的回合，检查机器人的牌是否打完
                if (tableTools.handCards[CanjuMgr.PlayerPos.Up].Count <= 0)
                {
                    CanjuLiveTableTools.IsWin = false;
                    return true;
                }
            }
            else
            {
                //是农民的回合，检查玩家的牌是否打完
                if (tableTools.handCards[CanjuMgr.PlayerPos.Down].Count <= 0)
                {
                    CanjuLiveTableTools.IsWin = true;
                    return true;
                }
            }

            return false;
        }

        private void RobotThinkAni(bool show)
        {
            // Showing reactivates the skeleton and restarts its tracks; hiding just deactivates
            // it.
            _robotThinkSke.gameObject.SetActive(show);

            if (show)
            {
                // Clears every track, then sets track 0 first to a one-shot "start" and then to a
                // looping "idle".
                _robotThinkSke.AnimationState.ClearTracks();
                _robotThinkSke.AnimationState.SetAnimation(0, "start", false);
                _robotThinkSke.AnimationState.SetAnimation(0, "idle", true);
            }
        }
    }
}
