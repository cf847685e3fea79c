/*
 * A full-screen view for a daily treasure hunt event with four switchable panels: a gacha
 * turntable, daily welfare tasks, seven-stage challenge tasks and a ticket shop. Awake binds
 * widgets, subscribes handlers to EventCenter, wires button clicks and sends the first data
 * requests to DailyTreasureHuntMgr. Each reply arrives as an event, and the matching handler
 * redraws from the manager's cached data. A hunt goes hunt() → SendReqGacha → HuntSuccess, which
 * either shows the rewards at once or runs a coroutine that sweeps a light across the reward slots
 * and stops on each won index. The shared isHunting flag blocks overlapping hunts and ends the
 * idle animation loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using EvmeTia;

namespace DDZ.UI
{
    /// <summary>
    /// Button presses arrive through OnButtonClick, which overrides the base view's handler; all
    /// other updates come from EventCenter callbacks registered in Awake.
    /// </summary>
    public class UIDailyTreasureHuntView : UIBaseView
    {
        /// <summary>
        /// RegisterButton replaces this list with the one held by UIRuntimeComponents, and
        /// UnRegisterButton sets it to null, so the add and remove helpers must not run after
        /// OnDestroy.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Both prefab paths are loaded asynchronously from InitView; ShowTasks and ShopInfoSuccess
        /// load them again if the field is still null when data arrives.
        /// </summary>
        private const string ItemTaskDailyTreasureHunt_path = "UI/Prefabs/View/DailyTreasureHunt/ItemTaskDailyTreasureHunt.prefab";
        private const string ItemShopDailyTreasureHunt_path = "UI/Prefabs/View/DailyTreasureHunt/ItemShopDailyTreasureHunt.prefab";

        /// <summary>
        /// Used as the height of one task row: ShowTasks sets the list content height to task count
        /// times this, so 5 tasks give 600.
        /// </summary>
        private float loopItem_width = 120f;

        /// <summary>
        /// Null until the async load in LoadDailyTaskPrefab or ShowTasks completes; ShowTasks
        /// cannot instantiate rows before then.
        /// </summary>
        private GameObject ItemTaskDailyTreasureHunt_prefab;

        /// <summary>
        /// One instance reused by every tick of CountDownFunction; unlike the
        /// WaitForSecondsRealtime waits used by the animations, it follows scaled time.
        /// </summary>
        private WaitForSeconds forSeconds = new WaitForSeconds(1f);

        /// <summary>
        /// Number of slots on the turntable; only half of it (8) is used, to decide where the
        /// second-to-last spin round starts slowing down.
        /// </summary>
        private readonly int gachaRewardsCount = 16;
        /// <summary>
        /// Number of challenge stages, matching the seven per-day field sets and the switch cases 0
        /// to 6 used throughout.
        /// </summary>
        private readonly int taskTabShowCount = 7;
        /// <summary>
        /// Each blink on a won slot is one 0.075 s fade; with 10 yoyo loops the blink lasts 0.75 s,
        /// and the spin coroutine waits exactly that long after each stop.
        /// </summary>
        private readonly float gachaRewardsblinkTime = 0.075f;
        private readonly int gachaRewardsblinkTurn = 10;
        /// <summary>
        /// Applied to the labels of locked stage tabs in ChallengeTaskDataInfo; unlocked tabs get
        /// white instead.
        /// </summary>
        private Color unselectedColor = new Color(195 / 255f, 191 / 255f, 214 / 255f, 255f);

        /// <summary>
        /// Zero-based index of the challenge stage currently shown; ShowExtraRewards, the _getBtn
        /// claim and newly created challenge rows all read it, so it must be set before they run.
        /// </summary>
        private int taskTabIndex;

        /// <summary>
        /// Cached from the manager in ChallengeTaskDataInfo; stage tab k (k ≥ 1) is unlocked only
        /// while currentStage is at least k, and the value also serves as a fallback default tab.
        /// </summary>
        private int currentStage;
        /// <summary>
        /// The tab that showTurntableChallenge selects: the first stage whose state is 2, otherwise
        /// a fallback derived from currentStage.
        /// </summary>
        private int defaultStage;

        /// <summary>
        /// Index of the previous idle animation, so StandbyAnimation never plays the same one twice
        /// in a row; -1 leaves the first pick unconstrained.
        /// </summary>
        private int lastRandomNum = -1;

        /// <summary>
        /// Set in hunt() before the request goes out, cleared when rewards are shown or the hunt is
        /// abandoned; while true, further hunts are ignored and StandbyAnimation stops looping.
        /// </summary>
        private bool isHunting;
        /// <summary>
        /// Time of the last click on a locked tab; the tip shows only if more than 1 s passed since
        /// the previous click, e.g. clicks at 5.0, 5.5, 6.2 and 7.5 show the tip at 5.0 and 7.5
        /// only.
        /// </summary>
        private float clickTime;

        /// <summary>
        /// The running spin coroutine, kept so LeaveFortuneTurntable can stop it mid-hunt.
        /// </summary>
        private Coroutine coroutine;
        /// <summary>
        /// Kept so UpdateBaseAssets can stop the previous countdown before starting a new one;
        /// otherwise two loops would both decrement the manager's seconds.
        /// </summary>
        private Coroutine countDownCoroutine;
        /// <summary>
        /// Mirrors the skip-animation toggle and its PlayerPrefs key; when true, HuntSuccess shows
        /// rewards without the spin, and the value is sent as card2 in every analytics event.
        /// </summary>
        public bool isJumpHuntAnimation = false;

        /// <summary>
        /// Filled by the async load in LoadShopPrefab or ShopInfoSuccess and used as the template
        /// for shop rows.
        /// </summary>
        public GameObject ItemShopDailyTreasureHunt_prefab;

        /// <summary>
        /// OnButtonClick compares each button's eventID against these values, so they must match
        /// the IDs set on the buttons.
        /// </summary>
        private enum MButtonEventID
        {
            /// <summary>
            /// Values start at 1 and rise by one in declaration order, so _firstDayBtnTask is 14
            /// and _seventhDayBtnTask is 20; inserting a member shifts every later ID.
            /// </summary>
            _closeBtn = 1,
            _ruleBtn,
            _ticketBtn,
            _fortuneTurntableBtn,
            _dailyTaskBtn,
            _challengeTaskBtn,
            _productShopBtn,

            _gift_panel,
            _top_coin_info,

            _hunt1_btn,
            _hunt5_btn,

            _task_Btn_Unselected_bg,

            _getBtn,

            /// <summary>
            /// The seven day tabs map to stage indexes 0 to 6 in OnButtonClick.
            /// </summary>
            _firstDayBtnTask,
            _secondDayBtnTask,
            _thirdDayBtnTask,
            _fourthDayBtnTask,
            _fifthDayBtnTask,
            _sixthDayBtnTask,
            _seventhDayBtnTask,
        }

        #region UI Object

        //Header
        public GameObject m_ruleBtn;
        /// <summary>
        /// Shows the ticket count, written by UpdateGachaAssets together with the text under
        /// m_top_coin_info.
        /// </summary>
        public Text m_ticketTxt;
        public MButton m_closeBtn;
        public Text m_openTimeTxt;

        //middlePanel
        public GameObject m_fortuneTurntablePanel;
        public GameObject m_dailyWelfarePanel;
        public GameObject m_turntableChallengePanel;
        public GameObject m_ticketShopPanel;

        //标题挑战区
        public GameObject m_firstDayBtnFinish;
        /// <summary>
        /// Each day's finish object is a child of its day tab: SimulatedClick reaches the tab's
        /// MButton through transform.parent, and the object is shown when that stage's state is 3.
        /// </summary>
        public GameObject m_secondDayBtnFinish;
        public GameObject m_thirdDayBtnFinish;
        public GameObject m_fourthDayBtnFinish;
        public GameObject m_fifthDayBtnFinish;
        public GameObject m_sixthDayBtnFinish;
        public GameObject m_seventhDayBtnFinish;

        //单天红点
        public GameObject m_firstDayRedPoint;
        /// <summary>
        /// Per-day red dots, driven by HasNotGetTaskStage in RefreshChallengeTaskRedPointAndButton.
        /// </summary>
        public GameObject m_secondDayRedPoint;
        public GameObject m_thirdDayRedPoint;
        public GameObject m_fourthDayRedPoint;
        public GameObject m_fifthDayRedPoint;
        public GameObject m_sixthDayRedPoint;
        public GameObject m_seventhDayRedPoint;

        /// <summary>
        /// The four panel tabs; hunt() also presses m_productShopBtn in code to send the player to
        /// the shop when tickets run out.
        /// </summary>
        public MButton m_fortuneTurntableBtn;
        public MButton m_dailyTaskBtn;
        public MButton m_challengeTaskBtn;
        public MButton m_productShopBtn;

        //item_Panel
        public RectTransform m_itemTaskPanel;
        //btn_txt
        public Text m_firstDayBtnTxt;
        /// <summary>
        /// The parent of each day label carries the tab's MButton and Image; ChallengeTaskDataInfo
        /// toggles interactable and raycastTarget there to lock or unlock days two to seven, while
        /// the first day's label is never changed.
        /// </summary>
        public Text m_secondDayBtnTxt;
        public Text m_thirdDayBtnTxt;
        public Text m_fourthDayBtnTxt;
        public Text m_fifthDayBtnTxt;
        public Text m_sixthDayBtnTxt;
        public Text m_seventhDayBtnTxt;

        /// <summary>
        /// Content for daily task rows; ShowTasks tags rows created here with taskType 0, and rows
        /// in m_itemTaskPanel with taskType 1.
        /// </summary>
        public RectTransform m_itemDailyTaskPanel;



        /// <summary>
        /// Red dots on the four panel tabs, each refreshed by its own Refresh…RedPointAndButton
        /// method.
        /// </summary>
        public GameObject m_fortuneTurntableBtnRedPoint;
        public GameObject m_dailyTaskBtnRedPoint;
        public GameObject m_challengeTaskBtnRedPoint;
        public GameObject m_productShopBtnRedPoint;

        /// <summary>
        /// Shop row content; it needs a GridLayoutGroup, since ShopInfoSuccess reads its cell size,
        /// spacing and padding to place it.
        /// </summary>
        public RectTransform m_itemShopPanel;

        //挑战额外奖励
        public RectTransform m_challenge_extra_itemPanel;
        /// <summary>
        /// m_unCompleted, m_getBtn and m_completed are shown one at a time, for stage states 1, 2
        /// and 3 respectively.
        /// </summary>
        public GameObject m_unCompleted;

        public GameObject m_getBtn;

        public GameObject m_completed;
        /// <summary>
        /// Shows the stage round as a one-based number over taskTabShowCount.
        /// </summary>
        public Text m_challenge_extra_turn_text;

        //当天任务完成情况
        public RectTransform m_rewards_panel;


        //转盘任务
        public GameObject m_unfinishedTask_img;
        /// <summary>
        /// The three gacha task images are shown one at a time, for task states 0, 1 and 2.
        /// </summary>
        public GameObject m_canGetTaskReward_img;
        public GameObject m_finishedTask_img;

        //是否跳过动画
        public Toggle m_isShowHuntAniToggle;
        //控制台动画
        public Animator m_games_Console;

        //gacha面板
        public RectTransform m_gacha_rewards_panel;


        //币
        public GameObject m_ticketBtn;
        public RectTransform m_top_coin_info;
        /// <summary>
        /// Screen animator played in step with m_games_Console; the bg2 shadow is a single image
        /// that ResetRewardsState and LeaveFortuneTurntable fade directly.
        /// </summary>
        public Animator m_games_Console_pingmu;
        public RectTransform m_games_Console_bg2_shadow;

        /// <summary>
        /// Both groups start at alpha 0 and fade in on enable, then fade out in CloseView before
        /// the window closes.
        /// </summary>
        public CanvasGroup m_BgRoot_CanvasGroup;
        public CanvasGroup m_ContentRoot_CanvasGroup;

        #endregion

        /// <summary>
        /// After the base setup, widget fields are rebound from UIRuntimeComponents.
        /// </summary>
        public override void initView()
        {
            base.initView();

            InitUi();
        }

        public void InitUi()
        {
            // Reset is called first and CurrentObject is then read once per field, so the
            // assignments are consumed in sequence and their order must match the objects held by
            // UIRuntimeComponents; a mismatched type makes the as cast yield null.
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();

            runtimeComponents.Reset();

            m_ruleBtn = runtimeComponents.CurrentObject() as GameObject;
            m_ticketTxt = runtimeComponents.CurrentObject() as Text;
            m_closeBtn = runtimeComponents.CurrentObject() as MButton;
            m_openTimeTxt = runtimeComponents.CurrentObject() as Text;

            m_fortuneTurntablePanel = runtimeComponents.CurrentObject() as GameObject;
            m_dailyWelfarePanel = runtimeComponents.CurrentObject() as GameObject;
            m_turntableChallengePanel = runtimeComponents.CurrentObject() as GameObject;
            m_ticketShopPanel = runtimeComponents.CurrentObject() as GameObject;

            m_firstDayBtnFinish = runtimeComponents.CurrentObject() as GameObject;
            m_secondDayBtnFinish = runtimeComponents.CurrentObject() as GameObject;
            m_thirdDayBtnFinish = runtimeComponents.CurrentObject() as GameObject;
            m_fourthDayBtnFinish = runtimeComponents.CurrentObject() as GameObject;
            m_fifthDayBtnFinish = runtimeComponents.CurrentObject() as GameObject;
            m_sixthDayBtnFinish = runtimeComponents.CurrentObject() as GameObject;
            m_seventhDayBtnFinish = runtimeComponents.CurrentObject() as GameObject;

            m_firstDayRedPoint = runtimeComponents.CurrentObject() as GameObject;
            m_secondDayRedPoint = runtimeComponents.CurrentObject() as GameObject;
            m_thirdDayRedPoint = runtimeComponents.CurrentObject() as GameObject;
            m_fourthDayRedPoint = runtimeComponents.CurrentObject() as GameObject;
            m_fifthDayRedPoint = runtimeComponents.CurrentObject() as GameObject;
            m_sixthDayRedPoint = runtimeComponents.CurrentObject() as GameObject;
            m_seventhDayRedPoint = runtimeComponents.CurrentObject() as GameObject;

            m_fortuneTurntableBtn = runtimeComponents.CurrentObject() as MButton;
            m_dailyTaskBtn = runtimeComponents.CurrentObject() as MButton;
            m_challengeTaskBtn = runtimeComponents.CurrentObject() as MButton;
            m_productShopBtn = runtimeComponents.CurrentObject() as MButton;

            m_itemTaskPanel = runtimeComponents.CurrentObject() as RectTransform;
            m_firstDayBtnTxt = runtimeComponents.CurrentObject() as Text;
            m_secondDayBtnTxt = runtimeComponents.CurrentObject() as Text;
            m_thirdDayBtnTxt = runtimeComponents.CurrentObject() as Text;
            m_fourthDayBtnTxt = runtimeComponents.CurrentObject() as Text;
            m_fifthDayBtnTxt = runtimeComponents.CurrentObject() as Text;
            m_sixthDayBtnTxt = runtimeComponents.CurrentObject() as Text;
            m_seventhDayBtnTxt = runtimeComponents.CurrentObject() as Text;

            m_itemDailyTaskPanel = runtimeComponents.CurrentObject() as RectTransform;

            m_fortuneTurntableBtnRedPoint = runtimeComponents.CurrentObject() as GameObject;
            m_dailyTaskBtnRedPoint = runtimeComponents.CurrentObject() as GameObject;
            m_challengeTaskBtnRedPoint = runtimeComponents.CurrentObject() as GameObject;
            m_productShopBtnRedPoint = runtimeComponents.CurrentObject() as GameObject;

            m_itemShopPanel = runtimeComponents.CurrentObject() as RectTransform;

            m_challenge_extra_itemPanel = runtimeComponents.CurrentObject() as RectTransform;
            m_unCompleted = runtimeComponents.CurrentObject() as GameObject;
            m_getBtn = runtimeComponents.CurrentObject() as GameObject;

            m_completed = runtimeComponents.CurrentObject() as GameObject;
            m_challenge_extra_turn_text = runtimeComponents.CurrentObject() as Text;

            m_rewards_panel = runtimeComponents.CurrentObject() as RectTransform;
            m_unfinishedTask_img = runtimeComponents.CurrentObject() as GameObject;
            m_canGetTaskReward_img = runtimeComponents.CurrentObject() as GameObject;
            m_finishedTask_img = runtimeComponents.CurrentObject() as GameObject;

            m_isShowHuntAniToggle = runtimeComponents.CurrentObject() as Toggle;
            m_games_Console = runtimeComponents.CurrentObject() as Animator;

            m_gacha_rewards_panel = runtimeComponents.CurrentObject() as RectTransform;
            m_ticketBtn = runtimeComponents.CurrentObject() as GameObject;
            m_top_coin_info = runtimeComponents.CurrentObject() as RectTransform;
            m_games_Console_pingmu = runtimeComponents.CurrentObject() as Animator;
            m_games_Console_bg2_shadow = runtimeComponents.CurrentObject() as RectTransform;

            m_BgRoot_CanvasGroup = runtimeComponents.CurrentObject() as CanvasGroup;
            m_ContentRoot_CanvasGroup = runtimeComponents.CurrentObject() as CanvasGroup;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();

            // After this line ButtonList and the runtime component list are the same object, so
            // AddButtonListener finds each button already present and does not add it twice.
            ButtonList = runtimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes the current element from
            // ButtonList; going forwards would skip every other button.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }

            // The list is cleared and released, so nothing may add to it afterwards.
            ButtonList.Clear();
            ButtonList.TrimExcess();
            ButtonList = null;
        }

        /// <summary>
        /// Adds the button to the list if new, then replaces its listeners, so calling this twice
        /// still leaves one OnButtonClick handler.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // Clears the button's onClick listeners and drops it from the tracked list.
                mButton.onClick.RemoveAllListeners();

                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// Widgets are expected to be bound by then, since InitView reads the toggle and panels;
        /// handlers and buttons are wired next, and UpdateGachaAssets draws the gacha panel from
        /// the manager's current data.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            InitView();
            RegisterEventHandler();
            RegisterButton();
            UpdateGachaAssets();
        }

        /// <summary>
        /// Removing every EventCenter handler keeps the global event hub from calling into this
        /// destroyed view.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();

            UnRegisterEventHandler();
            UnRegisterButton();
            m_isShowHuntAniToggle.onValueChanged.RemoveAllListeners();
            
        }

        protected override void OnEnable()
        {
            // Handled by this view's own UpdateBaseAssets, registered in Awake, which Unity runs
            // before the first OnEnable; this restarts the countdown each time the window is
            // shown.
            EventCenter.Instance.SendEvent(EventType.UpdateDailyTreasureHuntBaseMsg);
            
            // Alpha is forced to 0 first so the 0.2 s fade always starts from invisible, even when
            // the view is re-enabled mid-fade.
            m_ContentRoot_CanvasGroup.alpha = 0f;
            m_BgRoot_CanvasGroup.alpha = 0f;

            m_ContentRoot_CanvasGroup.DOFade(1f, 0.2f);
            m_BgRoot_CanvasGroup.DOFade(1f, 0.2f);
        }

        /// <summary>
        /// Every pairing here must appear in UnRegisterEventHandler with the same delegate, or the
        /// handler stays registered after destroy.
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventType.UpdateDailyTreasureHuntBaseMsg, UpdateBaseAssets);
            EventCenter.Instance.Register(EventType.UpdateDailyTreasureHuntGachaMsg, UpdateGachaAssets);

            EventCenter.Instance.Register(EventType.GetDailyTreasureHuntClgTaskInfo, DailyTaskDataInfo);
            EventCenter.Instance.Register(EventType.UpdateDailyTreasureHuntClgTask, ChallengeTaskDataInfo);

            EventCenter.Instance.Register(EventType.GetDayTaskAllReward, GetDailyTaskAllReward);
            EventCenter.Instance.Register(EventType.GetClgTaskAllReward, GetChallengeTaskAllReward);

            EventCenter.Instance.Register(EventType.GetDailyTreasureShopInfo, ShopInfoSuccess);

            EventCenter.Instance.Register(EventType.BuyProductSuccess, BuyProductSuccess);

            // HuntSuccess receives the gacha result object carried by the event.
            EventCenter.Instance.Register(EventType.HuntSuccess, HuntSuccess);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventType.UpdateDailyTreasureHuntBaseMsg, UpdateBaseAssets);
            EventCenter.Instance.Unregister(EventType.UpdateDailyTreasureHuntGachaMsg, UpdateGachaAssets);

            EventCenter.Instance.Unregister(EventType.GetDailyTreasureHuntClgTaskInfo, DailyTaskDataInfo);
            EventCenter.Instance.Unregister(EventType.UpdateDailyTreasureHuntClgTask, ChallengeTaskDataInfo);

            EventCenter.Instance.Unregister(EventType.GetDayTaskAllReward, GetDailyTaskAllReward);
            EventCenter.Instance.Unregister(EventType.GetClgTaskAllReward, GetChallengeTaskAllReward);

            EventCenter.Instance.Unregister(EventType.GetDailyTreasureShopInfo, ShopInfoSuccess);

            EventCenter.Instance.Unregister(EventType.BuyProductSuccess, BuyProductSuccess);

            EventCenter.Instance.Unregister(EventType.HuntSuccess, HuntSuccess);
        }

        /// <summary>
        /// Nothing to do here: listeners are wired in Awake through RegisterEventHandler and
        /// RegisterButton.
        /// </summary>
        public override void OnAddListener()
        {

        }

        public override void OnRemoveListener()
        {

        }

        public void InitView()
        {
            LoadDailyTaskPrefab();
            LoadShopPrefab();

            // PlayerPrefs.GetInt returns 0 for a missing key, so by default the spin animation is
            // played.
            if (PlayerPrefs.GetInt("isJumpHuntAnimation_DailyTreasureHunt") == 1)
            {
                isJumpHuntAnimation = true;
            }
            else
            {
                isJumpHuntAnimation = false;
            }
            // isOn is set before AddListener, so restoring the saved value does not fire
            // IsShowHuntAniChange, its click sound, its analytics event or its preference write.
            m_isShowHuntAniToggle.isOn = isJumpHuntAnimation;
            m_isShowHuntAniToggle.onValueChanged.AddListener(IsShowHuntAniChange);
            // StandbyAnimation starts only after the requests go out; it runs as long as no hunt
            // is in progress and the turntable panel is active.
            InitDta();
            StartCoroutine(StandbyAnimation());
        }

        /// <summary>
        /// 加载商城
        /// </summary>
        private void LoadShopPrefab()
        {
            // On a null result the field stays null, and ShopInfoSuccess retries the load when
            // shop data arrives.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(ItemShopDailyTreasureHunt_path, typeof(GameObject),
                (obj) =>
                {
                    if (obj == null)
                    {
                        return;
                    }

                    ItemShopDailyTreasureHunt_prefab = obj as GameObject;
                });
        }
        /// <summary>
        /// On a null result the field stays null, and ShowTasks retries the load before drawing
        /// rows.
        /// </summary>
        private void LoadDailyTaskPrefab()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(ItemTaskDailyTreasureHunt_path, typeof(GameObject),
                (obj) =>
                {
                    if (obj == null)
                    {
                        return;
                    }

                    ItemTaskDailyTreasureHunt_prefab = obj as GameObject;
                });
        }

        private void InitDta()
        {
            // Fetches daily tasks, challenge tasks and shop products; the view draws each list
            // when the matching event fires.
            Singleton<DailyTreasureHuntMgr>.Instance.SendReqDailyTaskInfo();  
            Singleton<DailyTreasureHuntMgr>.Instance.SendReqChallengeTaskInfo();
            Singleton<DailyTreasureHuntMgr>.Instance.SendReqProductInfo();
        }

        /// <summary>
        /// A purchase changes both the ticket count and the shop list, so both are fetched again
        /// and redrawn by their event handlers.
        /// </summary>
        private void BuyProductSuccess()
        {
            Singleton<DailyTreasureHuntMgr>.Instance.SendReqGachaInfo();
            Singleton<DailyTreasureHuntMgr>.Instance.SendReqProductInfo();
        }

        private void UpdateBaseAssets()
        {
            // Stops the previous countdown so only one loop decrements the manager's remaining
            // seconds.
            if (countDownCoroutine != null)
            {
                StopCoroutine(countDownCoroutine);
            }
            countDownCoroutine = StartCoroutine(CountDownFunction());

            // With at least a day left (86400 s) the label shows the open-time text, e.g. 90000 s;
            // below that the countdown coroutine writes the remaining time every second.
            if(Singleton<DailyTreasureHuntMgr>.Instance.GetLeftSeconds() >= 1 * 24 * 60 * 60)
            {
                m_openTimeTxt.text = Singleton<DailyTreasureHuntMgr>.Instance.GetOpenTimeDesc();
            }
        }

        private void UpdateGachaAssets()
        {
            // The turntable red dot depends on the ticket count, so it is refreshed together with
            // it.
            RefreshGachaRedPointAndButton();
           
            m_ticketTxt.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<DailyTreasureHuntMgr>.Instance.GetTicketCount());

            m_top_coin_info.Find("Text").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(Singleton<DailyTreasureHuntMgr>.Instance.GetTicketCount());

            // Reward slot i of m_rewards_panel shows reward i, so the panel needs at least
            // rewards.Count children; slots past that count are left as they are.
            List<DailyTreasureHuntRewards> rewards = Singleton<DailyTreasureHuntMgr>.Instance.GetGachaTaskRewardsInfo();
            for(int i = 0;i < rewards.Count;i ++)
            {
                Transform child = m_rewards_panel.GetChild(i);

                GameCommon.LoadImageByItemId(child.Find("_iconImg").GetComponent<Image>(), "item",
                rewards[i].itemId);
                child.Find("_numTxt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(rewards[i].count);

                m_rewards_panel.GetChild(i).gameObject.SetActiveEx(true);
            }

            // State 0 shows the in-progress image with the remaining spin count in 48-size rich
            // text, 1 the claimable image, 2 the finished image.
            int taskStateGacha = Singleton<DailyTreasureHuntMgr>.Instance.GetGachaTaskInfo().state;
            m_unfinishedTask_img.SetActiveEx(taskStateGacha == 0);
            m_canGetTaskReward_img.SetActiveEx(taskStateGacha == 1);
            m_finishedTask_img.SetActiveEx(taskStateGacha == 2);
            if (taskStateGacha == 0)
            {
                m_unfinishedTask_img.transform.Find("Text").GetComponent<Text>().text = string.Format("再转 <size=48>{0}</size> 次", Singleton<DailyTreasureHuntMgr>.Instance.GetGachaTaskInfo().progress);
            }

            // The loop runs over the panel's children and indexes list[i], so the manager must
            // supply at least as many gacha rewards as there are slots.
            List<DailyTreasureHuntGachaRewards> list = Singleton<DailyTreasureHuntMgr>.Instance.GetGachaRewardsInfo();
            for (int i = 0;i < m_gacha_rewards_panel.childCount;i ++)
            {
                Transform item = m_gacha_rewards_panel.GetChild(i);

                // Only rarities 1 and 3 swap the frame sprite; any other rarity keeps whatever
                // frame the slot already shows.
                switch (list[i].rarity)
                {
                    case 1:GameCommon.LoadImage(item.GetComponent<Image>(), "UI/Atlas/dailyTreasureHunt/blue_frame.png");break; 
                    case 3: GameCommon.LoadImage(item.GetComponent<Image>(), "UI/Atlas/dailyTreasureHunt/gold_frame.png"); break;
                }

                GameCommon.LoadImageByItemId(item.Find("content_img").GetComponent<Image>(), "item", list[i].itemId);
                item.Find("Text").GetComponent<Text>().text = "×" + GameCommon.ConvertLongNum2DisplayStr(list[i].count);
            }
        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            base.OnButtonClick(mButton);

            // A button that reports it has already been clicked is ignored after the base handler
            // has run.
            if (mButton.HasBeenClicked())
            {
                return;
            }

            int clickId = mButton.eventID;
            switch (clickId)
            {
                // Leaving the turntable first finishes any running hunt and shows its rewards
                // before the fade-out begins.
                case (int)MButtonEventID._closeBtn:
                    {LeaveFortuneTurntable();CloseView();
                    break;
                }
                case (int)MButtonEventID._ruleBtn:
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDailyTreasureHuntRule>();
                        SendEventCard("rule");
                        break;
                    }
                // The ticket button, the top coin bar and the shop tab all open the shop with the
                // same analytics card.
                case (int)MButtonEventID._ticketBtn:
                    {
                        LeaveFortuneTurntable();
                        showTicketShop();
                        SendEventCard("charge_label");
                        break;
                    }

                // Day tab presses show stage event ID minus 14, so _firstDayBtnTask opens stage 0.
                case (int)MButtonEventID._firstDayBtnTask:
                    {
                        ShowChallengeTaskTab(0);break;
                    }
                case (int)MButtonEventID._secondDayBtnTask:
                    {
                        ShowChallengeTaskTab(1); break;
                    }
                case (int)MButtonEventID._thirdDayBtnTask:
                    {
                        ShowChallengeTaskTab(2); break;
                    }
                case (int)MButtonEventID._fourthDayBtnTask:
                    {
                        ShowChallengeTaskTab(3); break;
                    }
                case (int)MButtonEventID._fifthDayBtnTask:
                    {
                        ShowChallengeTaskTab(4); break;
                    }
                case (int)MButtonEventID._sixthDayBtnTask:
                    {
                        ShowChallengeTaskTab(5); break;
                    }
                case (int)MButtonEventID._seventhDayBtnTask:
                    {
                        ShowChallengeTaskTab(6); break;
                    }

                // The argument is the number of tickets spent and becomes the gacha request count.
                case (int)MButtonEventID._hunt1_btn:
                    {
                        hunt(1); break;
                    }
                case (int)MButtonEventID._hunt5_btn:
                    {
                        hunt(5); break;
                    }

                case (int)MButtonEventID._top_coin_info:
                    {
                        LeaveFortuneTurntable();
                        showTicketShop();
                        SendEventCard("charge_label");
                        break;
                    }

                // No LeaveFortuneTurntable call here, since this tab opens the turntable itself
                // and a running hunt should keep going.
                case (int)MButtonEventID._fortuneTurntableBtn:
                    {
                        showFortuneTurntable();
                        SendEventCard("roll_label");
                        break;
                    }
                case (int)MButtonEventID._dailyTaskBtn:
                    {
                        LeaveFortuneTurntable();
                        showDailyWelfare();
                        SendEventCard("daily_label");
                        break;
                    }
                case (int)MButtonEventID._challengeTaskBtn:
                    {
                        LeaveFortuneTurntable();
                        showTurntableChallenge();
                        SendEventCard("challenge_label");
                        break;
                    }
                case (int)MButtonEventID._productShopBtn:
                    {
                        LeaveFortuneTurntable();
                        showTicketShop();
                        SendEventCard("charge_label");
                        break;
                    }
                // Claims the extra reward of the stage currently shown; the GetClgTaskAllReward
                // reply refreshes red dots and the claim buttons.
                case (int)MButtonEventID._getBtn:
                    {//额外奖励领取
                        Singleton<DailyTreasureHuntMgr>.Instance.SendReqChallengeTaskAllReward(taskTabIndex);
                        break;
                    }
                case (int)MButtonEventID._gift_panel:
                    {
                        LeaveFortuneTurntable();
                        showTurntableChallenge();
                        SendEventCard("challenge_zone");
                        break;
                    }
                // Pressed on the background of a locked stage tab; shows an unlock tip, throttled
                // by clickTime.
                case (int)MButtonEventID._task_Btn_Unselected_bg:
                    {
                        if(Time.time - clickTime > 1)
                        {
                            GameCommon.ShowTips("完成上一轮全部任务后解锁");
                        }
                        clickTime = Time.time;
                        break;
                    }
            }
        }

        private void SendEventCard(string card)
        {
            // Analytics pairs: card1 carries the clicked element, card2 the skip-animation flag as
            // "True" or "False".
            string[] keyValue = { "card1", card, "card2", isJumpHuntAnimation.ToString() };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "lucky_roll_btn", keyValue);
        }

        private void showFortuneTurntable()
        {
            // The panel is activated before StandbyAnimation starts because its loop runs only
            // while this panel is active.
            m_fortuneTurntablePanel.SetActiveEx(true);
            m_dailyWelfarePanel.SetActiveEx(false);
            m_turntableChallengePanel.SetActiveEx(false);
            m_ticketShopPanel.SetActiveEx(false);
            m_ticketBtn.SetActiveEx(false);

            // The ticket button above is hidden only on the turntable panel, which has its own
            // coin bar.
            StartCoroutine(StandbyAnimation());
        }

        private void showDailyWelfare()
        {
            m_fortuneTurntablePanel.SetActiveEx(false);
            m_dailyWelfarePanel.SetActiveEx(true);
            m_turntableChallengePanel.SetActiveEx(false);
            m_ticketShopPanel.SetActiveEx(false);
            m_ticketBtn.SetActiveEx(true);

            // Daily rows are built only the first time; later changes arrive through the
            // GetDailyTreasureHuntClgTaskInfo event.
            if(m_itemDailyTaskPanel.childCount == 0)DailyTaskDataInfo();
        }

        private void showTurntableChallenge()
        {
            m_fortuneTurntablePanel.SetActiveEx(false);
            m_dailyWelfarePanel.SetActiveEx(false);
            m_turntableChallengePanel.SetActiveEx(true);
            m_ticketShopPanel.SetActiveEx(false);
            m_ticketBtn.SetActiveEx(true);
            // defaultStage must be in 0 to 6 here, or SimulatedClick finds no tab.
            SimulatedClick(defaultStage);
        }

        private void showTicketShop()
        {
            m_fortuneTurntablePanel.SetActiveEx(false);
            m_dailyWelfarePanel.SetActiveEx(false);
            m_turntableChallengePanel.SetActiveEx(false);
            m_ticketShopPanel.SetActiveEx(true);
            m_ticketBtn.SetActiveEx(true);
        }

        private void hunt(int num)
        {
            // A second press while a request or spin is pending is ignored.
            if (isHunting)
            {
                return;
            }

            // The ticket count must cover the number of spins, e.g. 4 tickets allow hunt(1) but
            // not hunt(5); isHunting is set before the request so repeated presses cannot send it
            // twice.
            if (Singleton<DailyTreasureHuntMgr>.Instance.GetTicketCount() >= num)
            {
                isHunting = true;
                SendEventCard(string.Format("roll{0}", num));
                Singleton<DailyTreasureHuntMgr>.Instance.SendReqGacha(num);
            }
            else
            {
                GameCommon.ShowTips("幸运币不足");
                // Sends the player to the shop by running the shop tab's click branch in code.
                OnButtonClick(m_productShopBtn);
            }
        }

        /// <summary>
        /// Redraws the daily task rows from the manager's cache and updates the daily tab red dot.
        /// </summary>
        public void DailyTaskDataInfo()
        {
            List<DailyTreasureHuntTaskInfo> tasks = null;

            tasks = Singleton<DailyTreasureHuntMgr>.Instance.DailyTasks();
            ShowTasks(tasks, m_itemDailyTaskPanel);
            RefreshDailyTaskRedPointAndButton();
        }

        public void ChallengeTaskDataInfo()
        {
            // Both are reset before the scan; defaultStage becomes the first stage in state 2, if
            // any.
            taskTabIndex = 0;
            defaultStage = -1;

            for (int i = 0; i < taskTabShowCount; i++)
            {
                int stageState = Singleton<DailyTreasureHuntMgr>.Instance.GetStageState(i);
                if (stageState == 2 && defaultStage == -1)
                {
                    defaultStage = i;
                }
                // 标题区挑战开启情况
                currentStage = Singleton<DailyTreasureHuntMgr>.Instance.GetCurrentStage();
                // Copies the current stage back into the manager; the value is the same on every
                // pass of the loop.
                Singleton<DailyTreasureHuntMgr>.Instance.CurrentStage = currentStage;
                // Only state 3 shows a finish mark here; RefreshChallengeTaskRedPointAndButton,
                // called at the end, also hides marks for other states.
                if (stageState == 3)
                {
                    //刷新被点击“完成”物体状态
                    switch (i)
                    {
                        case 0: m_firstDayBtnFinish.SetActive(true); break;
                        case 1: m_secondDayBtnFinish.SetActive(true); break;
                        case 2: m_thirdDayBtnFinish.SetActive(true); break;
                        case 3: m_fourthDayBtnFinish.SetActive(true); break;
                        case 4: m_fifthDayBtnFinish.SetActive(true); break;
                        case 5: m_sixthDayBtnFinish.SetActive(true); break;
                        case 6: m_seventhDayBtnFinish.SetActive(true); break;
                    }
                }
            }
            // 标题区挑战单天按钮颜色和点击状态
            if (currentStage < taskTabShowCount)
            {
                // Tab k is unlocked when currentStage > k − 1; e.g. currentStage 3 unlocks days
                // two to four in white and leaves days five to seven grey and unclickable. When
                // currentStage is 7 or more this block is skipped and the labels keep their last
                // state.
                if (currentStage > 0)
                {
                    m_secondDayBtnTxt.color = Color.white;
                    m_secondDayBtnTxt.transform.parent.GetComponent<MButton>().interactable = true;
                    m_secondDayBtnTxt.transform.parent.GetComponent<Image>().raycastTarget = true;
                }
                else
                {
                    m_secondDayBtnTxt.color = unselectedColor;
                    m_secondDayBtnTxt.transform.parent.GetComponent<MButton>().interactable = false;
                    m_secondDayBtnTxt.transform.parent.GetComponent<Image>().raycastTarget = false;
                }
                if (currentStage > 1)
                {
                    m_thirdDayBtnTxt.color = Color.white;
                    m_thirdDayBtnTxt.transform.parent.GetComponent<MButton>().interactable = true;
                    m_thirdDayBtnTxt.transform.parent.GetComponent<Image>().raycastTarget = true;
                }
                else
                {
                    m_thirdDayBtnTxt.color = unselectedColor;
                    m_thirdDayBtnTxt.transform.parent.GetComponent<MButton>().interactable = false;
                    m_thirdDayBtnTxt.transform.parent.GetComponent<Image>().raycastTarget = false;

                }
                if (currentStage > 2)
                {
                    m_fourthDayBtnTxt.color = Color.white;
                    m_fourthDayBtnTxt.transform.parent.GetComponent<MButton>().interactable = true;
                    m_fourthDayBtnTxt.transform.parent.GetComponent<Image>().raycastTarget = true;
                }
                else
                {
                    m_fourthDayBtnTxt.color = unselectedColor;
                    m_fourthDayBtnTxt.transform.parent.GetComponent<MButton>().interactable = false;
                    m_fourthDayBtnTxt.transform.parent.GetComponent<Image>().raycastTarget = false;
                }
                if (currentStage > 3)
                {
                    m_fifthDayBtnTxt.color = Color.white;
                    m_fifthDayBtnTxt.transform.parent.GetComponent<MButton>().interactable = true;
                    m_fifthDayBtnTxt.transform.parent.GetComponent<Image>().raycastTarget = true;
                }
                else
                {
                    m_fifthDayBtnTxt.color = unselectedColor;
                    m_fifthDayBtnTxt.transform.parent.GetComponent<MButton>().interactable = false;
                    m_fifthDayBtnTxt.transform.parent.GetComponent<Image>().raycastTarget = false;
                }
                if (currentStage > 4)
                {
                    m_sixthDayBtnTxt.color = Color.white;
                    m_sixthDayBtnTxt.transform.parent.GetComponent<MButton>().interactable = true;
                    m_sixthDayBtnTxt.transform.parent.GetComponent<Image>().raycastTarget = true;
                }
                else
                {
                    m_sixthDayBtnTxt.color = unselectedColor;
                    m_sixthDayBtnTxt.transform.parent.GetComponent<MButton>().interactable = false;
                    m_sixthDayBtnTxt.transform.parent.GetComponent<Image>().raycastTarget = false;
                }
                if (currentStage > 5)
                {
                    m_seventhDayBtnTxt.color = Color.white;
                    m_seventhDayBtnTxt.transform.parent.GetComponent<MButton>().interactable = true;
                    m_seventhDayBtnTxt.transform.parent.GetComponent<Image>().raycastTarget = true;
                }
                else
                {
                    m_seventhDayBtnTxt.color = unselectedColor;
                    m_seventhDayBtnTxt.transform.parent.GetComponent<MButton>().interactable = false;
                    m_seventhDayBtnTxt.transform.parent.GetComponent<Image>().raycastTarget = false;
                }
            }

            // With no stage in state 2, the default is currentStage clamped to the last tab, e.g.
            // 9 becomes 6.
            if (defaultStage == -1) defaultStage = Mathf.Min(currentStage, taskTabShowCount - 1);
            SimulatedClick(defaultStage);
            // This also recomputes defaultStage, after the tab has already been selected.
            RefreshChallengeTaskRedPointAndButton();
        }

        /// <summary>
        /// Selects the stage tab for the index, which must be 0 to 6, or there is no tab to read.
        /// </summary>
        private void SimulatedClick(int index)
        {
            GameObject tab = null;
            switch (index)
            {
                case 0: tab = m_firstDayBtnFinish.transform.parent.gameObject; break;
                case 1: tab = m_secondDayBtnFinish.transform.parent.gameObject; break;
                case 2: tab = m_thirdDayBtnFinish.transform.parent.gameObject; break;
                case 3: tab = m_fourthDayBtnFinish.transform.parent.gameObject; break;
                case 4: tab = m_fifthDayBtnFinish.transform.parent.gameObject; break;
                case 5: tab = m_sixthDayBtnFinish.transform.parent.gameObject; break;
                case 6: tab = m_seventhDayBtnFinish.transform.parent.gameObject; break;
            }
            MButton mButton = tab.GetComponent<MButton>();
            // If the tab is not the group's current button, it is pressed in code so the day case
            // in OnButtonClick shows it; if it already is, the stage is shown directly.
            MButton currMButton = mButton.mButtonGroup.currMButton;
            if(currMButton != mButton)
            {
                OnButtonClick(mButton);
                return;
            }
            ShowChallengeTaskTab(index);
        }


        private void ShowChallengeTaskTab(int index)
        {
            List<DailyTreasureHuntTaskInfo> tasks = null;

            // taskTabIndex is set first because ShowExtraRewards and ShowTasks both read it.
            taskTabIndex = index;
            tasks = Singleton<DailyTreasureHuntMgr>.Instance.SingleStageTasks(index);
            ShowExtraRewards();
            ShowTasks(tasks, m_itemTaskPanel);
        }

        private void ShowExtraRewards()
        {
            // Displays the one-based round over seven, e.g. index 2 shows 3/7.
            m_challenge_extra_turn_text.text = string.Format("当前轮次{0}/{1}",(taskTabIndex + 1),taskTabShowCount);

            List<DailyTreasureHuntRewards> list = Singleton<DailyTreasureHuntMgr>.Instance.SingleStageExtraRewards(taskTabIndex);
            // Extra reward i goes into child i of the panel, which needs at least list.Count
            // children; extra slots are left as they are.
            for (int i = 0;i < list.Count;i ++)
            {
                Transform reward = m_challenge_extra_itemPanel.GetChild(i);
                GameCommon.LoadImageByItemId(reward.Find("_iconImg").GetComponent<Image>(),
                "item", 
                list[i].itemId);
                reward.Find("_numTxt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(list[i].count);
                (m_challenge_extra_itemPanel.GetChild(i)).gameObject.SetActiveEx(true);
            }

            // Stage state 1 shows the uncompleted mark, 2 the claim button, 3 the completed mark;
            // any other state hides all three.
            int gachaTaskInfo = Singleton<DailyTreasureHuntMgr>.Instance.GetStageState(taskTabIndex);
            m_unCompleted.SetActiveEx(gachaTaskInfo == 1);
            m_getBtn.SetActiveEx(gachaTaskInfo == 2);
            m_completed.SetActiveEx(gachaTaskInfo == 3);
        }

        private void ShowTasks(List<DailyTreasureHuntTaskInfo> tasks, RectTransform itemTaskPanel)
        {
            // A null list leaves the panel unchanged.
            if (tasks == null) return;

            // If the row prefab has not loaded yet, it is loaded here; the callback draws the
            // daily task list into the daily panel and this call returns without drawing.
            if (ItemTaskDailyTreasureHunt_prefab == null)
            { 
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(ItemTaskDailyTreasureHunt_path, typeof(GameObject),
                (obj) =>
                {
                    if (obj == null)
                    {
                        return;
                    }
                    ItemTaskDailyTreasureHunt_prefab = obj as GameObject;
                    tasks = Singleton<DailyTreasureHuntMgr>.Instance.DailyTasks();
                    ShowTasks(tasks, m_itemDailyTaskPanel);
                });
                return;
            }

            // Content height follows the task count, and the position is reset to the top of the
            // list.
            itemTaskPanel.sizeDelta = new Vector2(itemTaskPanel.sizeDelta.x, tasks.Count * loopItem_width);
            itemTaskPanel.anchoredPosition = Vector2.zero;
            // Children are reused: with 3 existing rows and 5 tasks, 2 rows are created; with 5
            // rows and 2 tasks, the last 3 are hidden.
            int loopCount = CommonTools.MathMax(tasks.Count, itemTaskPanel.childCount);
            for (int i = 0; i < loopCount; i++)
            {
                if (i >= itemTaskPanel.childCount)
                {
                    GameObject item_prefbObj = UnityEngine.Object.Instantiate<GameObject>(ItemTaskDailyTreasureHunt_prefab);
                    // SetParent keeps the world transform by default, so scale and local position
                    // are reset right after.
                    item_prefbObj.transform.SetParent(itemTaskPanel);
                    item_prefbObj.transform.localScale = Vector3.one;
                    item_prefbObj.transform.localPosition = Vector3.zero;

                    var itemTask = item_prefbObj.AddComponent<ItemTaskDailyTreasureHunt>();
                    // Rows are tagged by the panel they belong to: 0 for daily tasks, 1 for
                    // challenge tasks with their stage.
                    if (itemTaskPanel == m_itemDailyTaskPanel)
                    {
                        itemTask.taskType = 0;
                    }
                    else if(itemTaskPanel == m_itemTaskPanel)
                    {
                        itemTask.taskType = 1;
                        itemTask.taskStage = taskTabIndex;
                    }
                    itemTask.initView();
                    // The back-reference is set after initView, so initView cannot use it.
                    itemTask.DailyTreasureHuntView = this;
                }

                Transform item_transform = itemTaskPanel.GetChild(i);
                if (i < tasks.Count)
                {
                    ItemTaskDailyTreasureHunt itemTaskDailyTreasureHunt = item_transform.GetComponent<ItemTaskDailyTreasureHunt>();
                    // The challenge panel is shared by all seven tabs, so reused rows get the
                    // stage of the tab now shown.
                    if (itemTaskDailyTreasureHunt.taskType == 1)
                    {
                        itemTaskDailyTreasureHunt.taskStage = taskTabIndex;
                    }

                    itemTaskDailyTreasureHunt.SetData(tasks[i]);

                    item_transform.gameObject.SetActive(true);
                }
                else
                {
                    // Rows past the task count are hidden, not destroyed, so a longer list later
                    // can reuse them.
                    item_transform.gameObject.SetActive(false);
                }
            }

        }

        /// <summary>
        /// 刷新幸运转盘红点
        /// </summary>
        private void RefreshGachaRedPointAndButton()
        {
            // The turntable red dot shows whenever the manager reports tickets available.
            bool hasTicket = Singleton<DailyTreasureHuntMgr>.Instance.HasTicket();
            m_fortuneTurntableBtnRedPoint.SetActiveEx(hasTicket);
        }

        /// <summary>
        /// 刷新每日福利红点
        /// </summary>
        private void RefreshDailyTaskRedPointAndButton()
        {
            // Red dot for unclaimed daily tasks; also refreshed after a claim-all reply.
            bool hasNotGetTask = Singleton<DailyTreasureHuntMgr>.Instance.HasNotGetDailyTask();
            m_dailyTaskBtnRedPoint.SetActiveEx(hasNotGetTask);
        }

        /// <summary>
        /// 刷新挑战赛红点
        /// </summary>
        private void RefreshChallengeTaskRedPointAndButton()
        {
            // The first call sets the challenge tab's red dot from the overall flag; the loop then
            // reuses the variable for each stage's flag.
            bool hasNotGetTask = Singleton<DailyTreasureHuntMgr>.Instance.HasNotGetChallengeTask();
            m_challengeTaskBtnRedPoint.SetActiveEx(hasNotGetTask);

            // Recomputed like ChallengeTaskDataInfo: the first stage in state 2, otherwise
            // currentStage without clamping.
            defaultStage = -1;
            for (int i = 0; i < taskTabShowCount; i++)
            {
                hasNotGetTask = Singleton<DailyTreasureHuntMgr>.Instance.HasNotGetTaskStage(i);
                int type = Singleton<DailyTreasureHuntMgr>.Instance.GetStageState(i);

                // 标题区挑战单天完成状态
                switch (i)
                {
                    case 0:
                        m_firstDayRedPoint.SetActiveEx(hasNotGetTask);
                        m_firstDayBtnFinish.SetActive(type == 3);//完成态
                        break;
                    case 1:
                        m_secondDayRedPoint.SetActiveEx(hasNotGetTask);
                        m_secondDayBtnFinish.SetActive(type == 3);//完成态
                        break;
                    case 2:
                       m_thirdDayRedPoint.SetActiveEx(hasNotGetTask);
                        m_thirdDayBtnFinish.SetActive(type == 3);//完成态
                        break;
                    case 3:
                        m_fourthDayRedPoint.SetActiveEx(hasNotGetTask);
                        m_fourthDayBtnFinish.SetActive(type == 3);//完成态
                        break;
                    case 4:
                        m_fifthDayRedPoint.SetActiveEx(hasNotGetTask);
                        m_fifthDayBtnFinish.SetActive(type == 3);//完成态
                        break;
                    case 5:
                        m_sixthDayRedPoint.SetActiveEx(hasNotGetTask);
                        m_sixthDayBtnFinish.SetActive(type == 3);//完成态
                        break;
                    case 6:
                        m_seventhDayRedPoint.SetActiveEx(hasNotGetTask);
                        m_seventhDayBtnFinish.SetActive(type == 3);//完成态
                        break;
                }

                // State 2 is the playable stage; only the first one found becomes the default.
                if(type == 2 && defaultStage == -1)
                {//第几幕可进行
                    defaultStage = i;
                }
            }
            if(defaultStage == -1)
            {
                defaultStage = currentStage;
            }
        }

        private void GetDailyTaskAllReward()
        {
            RefreshDailyTaskRedPointAndButton();
        }

        private void GetChallengeTaskAllReward()
        {
            // The claim can change stage states, so red dots, finish marks and the extra reward
            // buttons are redrawn together.
            RefreshChallengeTaskRedPointAndButton();

            ShowExtraRewards();
        }

        private void ShopInfoSuccess()
        {
            // Waits for the row prefab: the load callback calls this method again once the prefab
            // is set.
            if (ItemShopDailyTreasureHunt_prefab == null)
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(ItemShopDailyTreasureHunt_path, typeof(GameObject),
                (obj) =>
                {
                    if (obj == null)
                    {
                        return;
                    }
                    ItemShopDailyTreasureHunt_prefab = obj as GameObject;

                    ShopInfoSuccess();
                });
                return;
            }

            List<DailyTreasureHuntProductInfo> list = Singleton<DailyTreasureHuntMgr>.Instance.GetShopProductInfoList();
            // Same reuse scheme as ShowTasks: missing rows are instantiated, extra ones hidden.
            int loopCount = CommonTools.MathMax(list.Count, m_itemShopPanel.transform.childCount);
            for (int i = 0; i < loopCount; i++)
            {
                if (i >= m_itemShopPanel.transform.childCount)
                {
                    GameObject item_prefbObj = UnityEngine.Object.Instantiate<GameObject>(ItemShopDailyTreasureHunt_prefab);
                    item_prefbObj.transform.SetParent(m_itemShopPanel.transform);
                    item_prefbObj.transform.localScale = Vector3.one;
                    item_prefbObj.transform.localPosition = Vector3.zero;
                    // The row component is added at runtime, so InitView runs once, right after
                    // creation.
                    ItemShopDailyTreasureHunt itemTask = item_prefbObj.AddComponent<ItemShopDailyTreasureHunt>();
                    itemTask.InitView();
                }

                Transform item_transform = m_itemShopPanel.transform.GetChild(i);
                if (i < list.Count)
                {
                    ItemShopDailyTreasureHunt itemShopDailyTreasureHunt = item_transform.GetComponent<ItemShopDailyTreasureHunt>();
                    itemShopDailyTreasureHunt.SetData(list[i]);

                    item_transform.gameObject.SetActive(true);
                }
                else
                {
                    item_transform.gameObject.SetActive(false);
                }
            }

            GridLayoutGroup itemShopPanelGridLayoutGroup = m_itemShopPanel.GetComponent<GridLayoutGroup>();
            // Rows are counted over all children, hidden ones included; e.g. 5 children with 3
            // columns give CeilToInt(5 / 3f) = 2 rows.
            int row = Mathf.CeilToInt(m_itemShopPanel.transform.childCount / (float)itemShopPanelGridLayoutGroup.constraintCount);
            // Half the grid's height, negated; with 2 rows of 300, spacing 20 and padding 10 + 10,
            // Y is −(600 + 20 + 20) / 2 = −320.
            float Y = -((itemShopPanelGridLayoutGroup.cellSize.y * row) + (m_itemShopPanel.GetComponent<GridLayoutGroup>().spacing.y * (row - 1)) + itemShopPanelGridLayoutGroup.padding.bottom + itemShopPanelGridLayoutGroup.padding.top) / 2;
            m_itemShopPanel.anchoredPosition = new Vector2(m_itemShopPanel.anchoredPosition.x, Y);//设置位置
        }

        private IEnumerator CountDownFunction()
        {
            // Starts from the manager's stored seconds, and the loop writes each decrement back,
            // so a restarted countdown continues where this one stopped.
            int seconds = Singleton<DailyTreasureHuntMgr>.Instance.GetLeftSeconds();
            // The body runs seconds + 1 times, so 0 still draws one last tick before the view
            // closes.
            while (seconds >= 0)
            {
                if(seconds < 1 * 24 * 60 * 60)
                {//24小时内显示倒计时
                    // Splits seconds into parts for TimeSpan, e.g. 3725 gives 1 h, 2 min, 5 s,
                    // displayed as 01:02:05.
                    int hour = seconds / 3600;
                    int minute = (seconds - hour * 3600) / 60;
                    int second = ((seconds - hour * 3600) % 60);
                    TimeSpan timeSpan = new TimeSpan(hour, minute, second);
                    m_openTimeTxt.text = "距离活动结束：" + timeSpan.ToString();
                }
                
                // The label shows the value from before this decrement.
                Singleton<DailyTreasureHuntMgr>.Instance.SetLeftSeconds(--seconds);

                yield return forSeconds;
            }

           // When the time runs out the view closes, the lobby flag is cleared and fresh base data
           // is requested.
           CloseView();

            MonoSingleton<LobbyMgr>.Instance.dailyTreasureHunt = false;

            Singleton<DailyTreasureHuntMgr>.Instance.SendBaseReq();
        }

        /// <summary>
        /// 待机动画
        /// </summary>
        /// <returns></returns>
        private IEnumerator StandbyAnimation()
        {
            // Conditions are checked only between clips, so the loop ends up to 10 s after a hunt
            // starts or the panel hides.
            while (!isHunting && m_fortuneTurntablePanel.activeSelf == true)
            {
                // Random.Range with int bounds excludes the maximum, so the pick is 0, 1 or 2,
                // rerolled until it differs from the last one.
                int standbyAnimationIndex = UnityEngine.Random.Range(0, 3);
                while (standbyAnimationIndex == lastRandomNum)
                {
                    standbyAnimationIndex = UnityEngine.Random.Range(0, 3);
                }
                lastRandomNum = standbyAnimationIndex;
                switch (standbyAnimationIndex)
                {
                    case 0:
                        {
                            m_games_Console.Play("games_Console_loop_01", 0, 0);
                            break;
                        }
                    case 1:
                        {
                            m_games_Console.Play("games_Console_loop_02", 0, 0);
                            break;
                        }
                    case 2:
                        {
                            m_games_Console.Play("games_Console_loop_03", 0, 0);
                            break;
                        }
                }
                m_games_Console_pingmu.Play("games_Console_pingmu_loop_01", 0, 0);
                // Realtime wait, so the idle cycle ignores Time.timeScale.
                yield return new WaitForSecondsRealtime(10);
            }
        }

        private void IsShowHuntAniChange(bool value)
        {
            isJumpHuntAnimation = value;

            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // The choice is saved as 1 or 0 under the key InitView reads.
            if (value)
            {
                PlayerPrefs.SetInt("isJumpHuntAnimation_DailyTreasureHunt", 1);
            }
            else
            {
                PlayerPrefs.SetInt("isJumpHuntAnimation_DailyTreasureHunt", 0);
            }
            SendEventCard("skip_box");
        }

        /// <summary>
        /// 旋转动画
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="rounds"></param>
        /// <param name="rewardIndexList"></param>
        /// <returns></returns>
        IEnumerator TraverseUIAndSetOpacityTo(RectTransform parent, int rounds, List<int> rewardIndexList, DailyTreasureHuntGachaGetPackageResult result)
        {
            // j indexes the next won slot in the sorted rewardIndexList; tempList collects
            // repeated indexes that need another pass, because one sweep can stop on a slot only
            // once.
            int j = 0;
            float speed = 0.04f;
            bool isSlowDown = false;
            List<int> tempList = new List<int>();

            // Each round walks every child in sibling order, fading its shadow out and back to
            // 0.7058 and waiting speed seconds, so a light appears to run around the board.
            for (int i = 0; i < rounds; i++)
            {
                foreach (RectTransform child in parent)
                {
                    // Every slot must have a child named shadow with an Image.
                    Image image = child.Find("shadow").GetComponent<Image>();
                    if (image != null)
                    {
                        // The last round switches the console to its gain animation once, then
                        // stops the light on each won slot in turn.
                        if (i == rounds - 1)
                        {//最后一轮
                            if (!m_games_Console.GetCurrentAnimatorStateInfo(0).IsName("games_Console_gain_01"))
                            {
                                m_games_Console.Play("games_Console_gain_01", 0, 0);
                                m_games_Console_pingmu.Play("games_Console_pingmu_gain_01", 0, 0);
                            }
                            if (j < rewardIndexList.Count)
                            {//需要停止
                                // A stop: the frame is shown, the shadow blinks for 0.75 s, and
                                // speed moves halfway toward 0.2, e.g. 0.04 becomes 0.12.
                                if (child.GetSiblingIndex() == rewardIndexList[j])
                                {
                                    j++;
                                    isSlowDown = false;
                                    speed = Mathf.Lerp(speed, 0.2f, 0.5f);
                                    SoundMgr.Instance.PlayVoice("gacha_result");
                                    child.Find("selected_frame").gameObject.SetActiveEx(true);
                                    image.DOFade(image.color.a == 0 ? 0.7058f : 0, gachaRewardsblinkTime).SetLoops(gachaRewardsblinkTurn, LoopType.Yoyo).OnComplete(() =>
                                    {
                                        image.DOFade(0, 0.05f);
                                    });

                                    //处理重复id需要同时停止的情况
                                    while (j < rewardIndexList.Count && rewardIndexList[j] == rewardIndexList[j - 1])
                                    {
                                        // Because the list is sorted, equal indexes are adjacent;
                                        // e.g. [3, 7, 7, 12] stops at 3, 7 and 12 and leaves [7]
                                        // in tempList for a one-round pass.
                                        tempList.Add(rewardIndexList[j]);
                                        j++;
                                    }

                                    yield return new WaitForSecondsRealtime(gachaRewardsblinkTurn * gachaRewardsblinkTime);
                                }
                                else
                                {
                                    // Slots already stopped on keep their lit frame and are not
                                    // faded; speed moves halfway back toward 0.04, so the light
                                    // speeds up between stops.
                                    if (!child.Find("selected_frame").gameObject.activeSelf)
                                    {
                                        speed = Mathf.Lerp(speed, 0.04f, 0.5f);
                                        image.DOFade(0, 0.2f).OnComplete(() => { image.DOFade(0.7058f, 0.2f); });
                                    }
                                    yield return new WaitForSecondsRealtime(speed);
                                }
                            }
                            else
                            {//不需要停止
                                // All stops done: without repeats the end animation plays and the
                                // sweep leaves the round early; with repeats it finishes the round
                                // before the extra pass.
                                if (tempList.Count == 0)
                                {
                                    m_games_Console.Play("games_Console_end_01", 0, 0);
                                    m_games_Console_pingmu.Play("games_Console_pingmu_end_01", 0, 0);
                                    break;
                                }
                                else
                                {
                                    if (!child.Find("selected_frame").gameObject.activeSelf)
                                    {
                                        speed = Mathf.Lerp(speed, 0.04f, 0.5f);
                                        image.DOFade(0, 0.2f).OnComplete(() => { image.DOFade(0.7058f, 0.2f); });
                                    }
                                    yield return new WaitForSecondsRealtime(speed);
                                }
                            }
                        }
                        else if (i == rounds - 2)
                        {
                            // Slowing starts in the second-to-last round only when the first won
                            // slot is below 8; e.g. with slot 3 first, slots 12 to 15 slow down,
                            // and speed goes 0.04, 0.12, 0.16, 0.18 while the roll sound switches
                            // to the slowdown sound once.
                            if (rewardIndexList[0] < gachaRewardsCount / 2)
                            {
                                if (child.GetSiblingIndex() > rewardIndexList[0] + (gachaRewardsCount / 2))
                                {
                                    image.DOFade(0, 0.2f).OnComplete(() => { image.DOFade(0.7058f, 0.2f); });
                                    speed = Mathf.Lerp(speed, 0.20f, 0.5f);
                                    if (!isSlowDown)
                                    {
                                        SoundMgr.Instance.StopVoice("gacha_roll");
                                        SoundMgr.Instance.PlayVoice("gacha_slowdown");
                                        isSlowDown = true;
                                    }
                                    yield return new WaitForSecondsRealtime(speed);
                                }
                                else
                                {
                                    image.DOFade(0, 0.2f).OnComplete(() => { image.DOFade(0.7058f, 0.2f); });
                                    yield return new WaitForSecondsRealtime(speed);
                                }
                            }
                            else
                            {
                                image.DOFade(0, 0.2f).OnComplete(() => { image.DOFade(0.7058f, 0.2f); });
                                yield return new WaitForSecondsRealtime(speed);
                            }
                        }
                        else
                        {
                            // Earlier rounds keep the starting speed of 0.04 s per slot.
                            image.DOFade(0, 0.2f).OnComplete(() => { image.DOFade(0.7058f, 0.2f); });
                            yield return new WaitForSecondsRealtime(speed);
                        }
                    }
                }
            }

            // 所有的奖励都停止后显示奖励弹窗，若有重复停止的奖励则继续
            if (tempList.Count == 0)
            {
                // After a one-second pause, rewards are shown, isHunting is cleared, all shadows
                // fade to 0, and the idle loop restarts.
                yield return new WaitForSecondsRealtime(1);
                Singleton<DailyTreasureHuntMgr>.Instance.ShowRewardDailyTreasureHunt(result.rewards);
                isHunting = false;
                ResetRewardsState(0, 0.01f, m_gacha_rewards_panel);
                ResetRewardsState(0, 0.01f, m_games_Console_bg2_shadow);
                StartCoroutine(StandbyAnimation());
            }
            else
            {
                // Repeated indexes get a single round, which goes straight to the stopping logic
                // because rounds − 1 is 0.
                coroutine = StartCoroutine(TraverseUIAndSetOpacityTo(m_gacha_rewards_panel, 1, tempList, result));
            }
        }

      
        private void HuntSuccess(System.Object ob)
        {
            // The event payload is cast to the gacha result; its rewards list feeds the reward
            // popup.
            DailyTreasureHuntGachaGetPackageResult result = ob as DailyTreasureHuntGachaGetPackageResult;
            // With the skip toggle on, rewards show at once and the next hunt is allowed
            // immediately.
            if (!isJumpHuntAnimation)
            {
                m_games_Console.Play("games_Console_use_01", 0, 0);

                SoundMgr.Instance.PlayVoice("gacha_roll");
                // Every slot shadow and the bg2 shadow are lit at 0.7058 so the sweep starts from
                // a dimmed board.
                ResetRewardsState(0.7058f, 0.01f, m_gacha_rewards_panel);
                ResetRewardsState(0.7058f, 0.01f, m_games_Console_bg2_shadow);

                List<int> rewardIndexList = result.rewardIndexes;
                // Sorts the result's own list in place; the stopping logic needs ascending order
                // to meet slots in sweep order and find repeats next to each other.
                rewardIndexList.Sort();

                // A single spin sweeps 4 rounds and a five-spin 5; other gachaType values start no
                // sweep.
                if (result.gachaType == 1)
                {
                    StopCoroutine(StandbyAnimation());
                    coroutine = StartCoroutine(TraverseUIAndSetOpacityTo(m_gacha_rewards_panel, 4, rewardIndexList, result));
                }
                else if (result.gachaType == 5)
                {
                    StopCoroutine(StandbyAnimation());
                    coroutine = StartCoroutine(TraverseUIAndSetOpacityTo(m_gacha_rewards_panel, 5, rewardIndexList, result));
                }
            }
            else
            {
                Singleton<DailyTreasureHuntMgr>.Instance.ShowRewardDailyTreasureHunt(result.rewards);
                isHunting = false;
            }
        }

        private void ResetRewardsState(float endValue, float time, RectTransform parent)
        {
            // A parent with children is treated as the slot board: each slot's frame is hidden and
            // its shadow faded; a parent without children fades its own Image.
            if (parent.childCount > 0)
            {
                foreach (RectTransform child in parent)
                {
                    child.Find("selected_frame").gameObject.SetActiveEx(false);
                    child.Find("shadow").GetComponent<Image>().DOFade(endValue, time);
                }
            }
            else
            {
                parent.GetComponent<Image>().DOFade(endValue, time);
            }
        }

        private void LeaveFortuneTurntable()
        {
            // Acts only when the turntable panel is showing, since hunts and the idle loop run
            // only there.
            if (m_fortuneTurntablePanel.activeSelf)
            {
                if (isHunting)
                {
                    isHunting = false;
                    // Stops the sweep mid-run and silences all three gacha sounds it may have
                    // started.
                    StopCoroutine(coroutine);
                    SoundMgr.Instance.StopVoice("gacha_result");
                    SoundMgr.Instance.StopVoice("gacha_roll");
                    SoundMgr.Instance.StopVoice("gacha_slowdown");
                    // 停止gacha界面奖励框的动画
                    foreach (RectTransform child in m_gacha_rewards_panel)
                    {
                        child.Find("selected_frame").gameObject.SetActiveEx(false);
                        Image image = child.Find("shadow").GetComponent<Image>();
                        // DOKill stops running fades on the shadow before its alpha is set to 0,
                        // so no pending tween can relight it.
                        image.DOKill();
                        image.color = new Color(image.color.r, image.color.g, image.color.b, 0);
                    }

                    Image image2 = m_games_Console_bg2_shadow.GetComponent<Image>();
                    image2.DOKill();
                    image2.color = new Color(image2.color.r, image2.color.g, image2.color.b, 0);

                    // The rewards won by the abandoned hunt are still shown, taken from the
                    // manager's stored result.
                    Singleton<DailyTreasureHuntMgr>.Instance.ShowRewardDailyTreasureHunt(Singleton<DailyTreasureHuntMgr>.Instance.GetGachaRewardsGetInfo());
                }
                else
                {
                    StopCoroutine(StandbyAnimation());
                }
            }
        }
     
        private void CloseView()
        {
            // Stops the countdown, idle and spin coroutines before the fade so none of them writes
            // to the view while it closes.
            StopAllCoroutines();

            m_ContentRoot_CanvasGroup.DOFade(0, 0.1f);
            // The window closes and red dots are queried only after the 0.1 s fade ends.
            m_BgRoot_CanvasGroup.DOFade(0, 0.1f).OnComplete(() =>
            {
                MonoSingleton<RedPointMgr>.Instance.SendRedPointHallQueryRedPointStateReqMsg();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDailyTreasureHuntView>();
            });
            // Runs right away, not after the fade: if the welfare task window is open, its task
            // list is requested again.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<WelfareTask>())
            {
                MonoSingleton<WelfareMgr>.Instance.SendMsgTaskList();
            }
        }
    }
}
