/*
 * Runs a draw screen. Scene references are bound from a UIRuntimeComponents list, and button
 * clicks send draw requests through FeedMonkeyMgr. Replies come back as EventCenter events:
 * HuntSuccess or GachaFail, which lead into DoAnimation or StopGachaAnimation. DoAnimation builds
 * one DOTween sequence per draw that reveals the pond items, the left-hand multiplier rows, the
 * gourd counter and the ginseng slots. It then either ends a single draw or chains the next
 * request of a continuous run. Two flags shape every click and every sequence end:
 * _isAnimationPlaying and _shouldContinue. _rewardList holds the current draw's pond slots grouped
 * by item kind. Each request starts a 10-second real-time TimeOut, and each reply cancels it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// A single screen instance holds all draw state, so only one draw or continuous run can be in
    /// progress at a time.
    /// </summary>
    public class UIFuHaoBaoBaoWuView : UIBaseView
    {
        /// <summary>
        /// These public references are overwritten by InitUi from the UIRuntimeComponents list, so
        /// values assigned in the inspector do not survive initView.
        /// </summary>
        public Text m_openTimeTxt_Text;
        public Text m_seaShellTxt_Text;
        public RectTransform m_FishlReward_RectTransform;
        public GameObject m_redPoint_GameObject;
        public RectTransform m_FishRewardRoot_RectTransform;
        public RectTransform m_FishPondRoot_RectTransform;
        public GameObject m_Tail1_GameObject;
        public GameObject m_Tail2_GameObject;
        public GameObject m_Tail3_GameObject;
        public GameObject m_seaShellGetEff_GameObject;
        public GameObject m_DesignationEff_GameObject;
        public Text m_txtCoin_Text;
        public Text m_txtDiamond_Text;
        public Text m_txtTicket_Text;
        public RectTransform m_Reward_RectTransform;
        public CanvasGroup m_ContentRoot_CanvasGroup;
        public CanvasGroup m_BgRoot_CanvasGroup;
        public GameObject m_gachaMultiBtnStop_GameObject;
        public Text m_gachaMultiBtnText_Text;
        public RectTransform m_seaShellImg_RectTransform;
        public Animator m_Dashu_Animator;
        public Image m_Bg_Image;
        public GameObject m_bigRewardRole_GameObject;
        public Text m_bigRewardCoinTxt_Text;
        public GameObject m_GuideComment_GameObject;
        public GameObject m_bigRewardCoin_GameObject;
        public RectTransform m_gachaSingleBtn_RectTransform;
        public RectTransform m_Designation_RectTransform;
        public RectTransform m_ui_node_role_RectTransform;
        public GameObject m_RoleArea_GameObject;
        public InvisibleGraphic m_RoleArea_InvisibleGraphic;
        public GameObject m_Mask_GameObject;
        public RectTransform m_Static_RectTransform;
        
        /// <summary>
        /// Values must match the eventID set on each MButton in the prefab; OnButtonClick switches
        /// on them, and an ID with no case here does nothing beyond the shared guard logic.
        /// </summary>
        enum MButtonEventID
        {
            BackGround = 1,// 背景
            RoleArea = 2,// 人物区域
            closeBtn = 3,//关闭
            ruleBtn = 4,//规则
            btn_coin = 5,//go商城购买界面
            btn_diamond = 6,//go商城购买界面
            btn_ticket = 7,//go弹窗界面
            _gachaSingleBtn = 8,//单次抽奖
            _gachaMultiBtn = 9,//连抽
            seaShell = 10,//福葫芦
            Designation = 11,//展示间
            _detailBtnText = 12,//详情
        }
        
        /// <summary>
        /// Replaced in RegisterButton by the runtime component's own list object, so clearing it in
        /// UnRegisterButton also empties that shared list.
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Countdown coroutine that writes the remaining time; RefreshView stops the previous one
        /// before starting another, so only one writes to the text.
        /// </summary>
        private Coroutine _tCoroutine;
        
        /// <summary>
        /// Keys are added once in InitView: "ginseng", "gourd", "fish:0" to "fish:4" and "other".
        /// Each value lists the pond slot indexes that got that kind in the current draw. Lists are
        /// cleared at the start of every DoAnimation and after StopGachaAnimation. Several places
        /// index "fish:{n}" without a key check, so n must stay in 0 to 4.
        /// </summary>
        private Dictionary<string, List<int>> _rewardList = new Dictionary<string, List<int>>();
        /// <summary>
        /// Effects switched on during a draw; DoAnimation turns them all off and empties the list
        /// before the next reveal.
        /// </summary>
        private readonly List<GameObject> _effList = new List<GameObject>();
        private readonly List<Text> _textList = new List<Text>();
        private Coroutine coroutine;
        /// <summary>
        /// While true, a continuous run requests the next draw at the end of each sequence; the
        /// stop click and every single draw set it false.
        /// </summary>
        private bool _shouldContinue = true;
        /// <summary>
        /// Gates clicks: while true only the multi-draw and rule buttons respond, and everything
        /// else shows a wait tip.
        /// </summary>
        private bool _isAnimationPlaying = false;
        /// <summary>
        /// Handle of the pending TimeOut; StopTimeOut is called before every new TimeOut is stored,
        /// so at most one is pending.
        /// </summary>
        private Coroutine timeOutCoroutine;
        private bool _isFullyCollect = false;
        /// <summary>
        /// Set by HuntSuccess when the result carries a supreme item other than "user:chip"; the
        /// role-gain animation plays once and clears it.
        /// </summary>
        private bool _isGetRole;
        /// <summary>
        /// True until the first draw of a continuous run plays its slide-in and attack intro;
        /// StopGacha sets it back to true. Single draws never clear it, so every single draw also
        /// clears the multiplier texts.
        /// </summary>
        private bool _isFirstShowAnimInMulti = true;
        /// <summary>
        /// Home X of the reward root, captured in InitView before any tween moves it; every
        /// slide-out returns here.
        /// </summary>
        private float _currentPosX;
        /// <summary>
        /// Assigned only when LoadRole's load callback runs; the draw sequences call its animation
        /// methods directly, so a draw started before the role exists would hit a null reference.
        /// </summary>
        private RoleController _role;
  

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// After Reset, each CurrentObject call is read in turn, so the assignment order must match
        /// the component list saved on the prefab. A mismatched type makes the as cast yield null
        /// instead of throwing.
        /// </summary>
        public void InitUi()
        {
            var runtime = gameObject.GetComponent<UIRuntimeComponents>();
            runtime.Reset();
            m_openTimeTxt_Text = runtime.CurrentObject() as Text;
            m_seaShellTxt_Text = runtime.CurrentObject() as Text;
            m_FishlReward_RectTransform = runtime.CurrentObject() as RectTransform;
            m_redPoint_GameObject = runtime.CurrentObject() as GameObject;        
            
            m_FishRewardRoot_RectTransform = runtime.CurrentObject() as RectTransform;
            m_FishPondRoot_RectTransform = runtime.CurrentObject() as RectTransform;
            m_Tail1_GameObject = runtime.CurrentObject() as GameObject;
            m_Tail2_GameObject = runtime.CurrentObject() as GameObject;
            m_Tail3_GameObject = runtime.CurrentObject() as GameObject;
            m_seaShellGetEff_GameObject = runtime.CurrentObject() as GameObject;
            m_DesignationEff_GameObject = runtime.CurrentObject() as GameObject;
            
            m_txtCoin_Text = runtime.CurrentObject() as Text;
            m_txtDiamond_Text = runtime.CurrentObject() as Text;
            m_txtTicket_Text = runtime.CurrentObject() as Text;
            m_Reward_RectTransform = runtime.CurrentObject() as RectTransform;
            m_ContentRoot_CanvasGroup = runtime.CurrentObject() as CanvasGroup;
            m_BgRoot_CanvasGroup = runtime.CurrentObject() as CanvasGroup;
            
            m_gachaMultiBtnStop_GameObject = runtime.CurrentObject() as GameObject;
            m_gachaMultiBtnText_Text = runtime.CurrentObject() as Text;
            m_seaShellImg_RectTransform = runtime.CurrentObject() as RectTransform;
            m_Dashu_Animator = runtime.CurrentObject() as Animator;
            m_Bg_Image = runtime.CurrentObject() as Image;
            m_bigRewardRole_GameObject = runtime.CurrentObject() as GameObject;
            m_bigRewardCoinTxt_Text = runtime.CurrentObject() as Text;
            m_GuideComment_GameObject = runtime.CurrentObject() as GameObject;
            m_bigRewardCoin_GameObject = runtime.CurrentObject() as GameObject;
            m_gachaSingleBtn_RectTransform = runtime.CurrentObject() as RectTransform;
            m_Designation_RectTransform = runtime.CurrentObject() as RectTransform;
            m_ui_node_role_RectTransform = runtime.CurrentObject() as RectTransform;
            m_RoleArea_GameObject = runtime.CurrentObject() as GameObject;
            m_RoleArea_InvisibleGraphic = runtime.CurrentObject() as InvisibleGraphic;
            m_Mask_GameObject = runtime.CurrentObject() as GameObject;
            m_Static_RectTransform = runtime.CurrentObject() as RectTransform;
        }


        /// <summary>
        /// Takes the runtime's list as its own. AddButtonListener finds each button already
        /// contained, so nothing is appended; it only rewires the click handler.
        /// </summary>
        private void RegisterButton()
        {
            var runtime = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtime.ButtonList;

            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                this.AddButtonListener(mButton);
            }
        }


        /// <summary>
        /// Walks backward because RemoveButtonListener removes the current item from the same list;
        /// a forward loop would skip every other button.
        /// </summary>
        void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                this.RemoveButtonListener(mButton);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Removing all listeners before adding OnButtonClick keeps exactly one handler even when a
        /// button is registered twice.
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

        /// <summary>
        /// Clears listeners through onClick rather than through MButton's own remover, then drops
        /// the button from the tracked list.
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();            
                this.ButtonList.Remove(mButton);
            }
        }
        
        /// <summary>
        /// InitView must run before RegisterButton and before any click, because OnButtonClick
        /// touches references and state that InitView sets up.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
            SoundMgr.Instance.StopAllVoice();
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "huodong_baojirenshenguo");
        }

        /// <summary>
        /// Announces a return to the "hall" scene name and clears the manager's activity data.
        /// Stopping the countdown keeps it from writing to a destroyed text.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            MonoSingleton<FeedMonkeyMgr>.Instance.ClearData();
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
            if (_tCoroutine != null)
            {
                StopCoroutine(_tCoroutine);
            }
        }
        
        /// <summary>
        /// A delegate built from the same instance method compares equal in C#, so the new
        /// EventStringHandler made in OnRemoveListener matches the one registered here.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(1100, UpdateUserDataInfo);
            EventCenter.Instance.Register(UIEventType.UI_FEEDMONKEY_INFO, RefreshView);
            EventCenter.Instance.Register(UIEventType.UI_MONKEY_GACHA_SUCCESS_INFO, HuntSuccess);
            EventCenter.Instance.Register(UIEventType.UI_MONKEY_GACHA_FAIL_INFO, GachaFail);
            EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, new EventCenter.EventStringHandler(RefreshProductInfo));
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(1100, UpdateUserDataInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_FEEDMONKEY_INFO, RefreshView);
            EventCenter.Instance.Unregister(UIEventType.UI_MONKEY_GACHA_SUCCESS_INFO, HuntSuccess);
            EventCenter.Instance.Unregister(UIEventType.UI_MONKEY_GACHA_FAIL_INFO, GachaFail);
            EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, new EventCenter.EventStringHandler(RefreshProductInfo));
        }
        
        /// <summary>
        /// The X position must be read before the fade tweens start. From() makes both canvas
        /// groups animate from 0 up to their current alpha.
        /// </summary>
        private void InitView()
        {
            _currentPosX = m_FishRewardRoot_RectTransform.localPosition.x;
            m_ContentRoot_CanvasGroup.DOFade(0f, 0.3f).From();
            m_BgRoot_CanvasGroup.DOFade(0f, 0.3f).From();
            SoundMgr.Instance.PlayBGAudio(ActivityConfig.BgmDic["20240715"], true, true);
            RefreshView();
            // Dictionary.Add throws on a duplicate key, so InitView may run only once per view
            // instance.
            _rewardList.Add("ginseng", new List<int>());
            _rewardList.Add("gourd", new List<int>());
            _rewardList.Add("fish:0", new List<int>());
            _rewardList.Add("fish:1", new List<int>());
            _rewardList.Add("fish:2", new List<int>());
            _rewardList.Add("fish:3", new List<int>());
            _rewardList.Add("fish:4", new List<int>());
            _rewardList.Add("other", new List<int>());
            // Shows the guide when the stored key is missing (default "0") or holds another user's
            // id; CloseGuide writes the current id so it will not show again for that user.
            if (PlayerPrefs.GetString("FuHaoBBW319", "0") == "0" || PlayerPrefs.GetString("FuHaoBBW319") != UserData.Instance.userId.ToString())
            {
                m_GuideComment_GameObject.AddComponent<ActivityFuHaoBBWGuideComment319>().SetView(this);
                m_GuideComment_GameObject.SetActiveEx(true);
            }

            // Loads the role only when the node is still empty, so a prefab that already holds a
            // role is not given a second one.
            if (m_ui_node_role_RectTransform.childCount == 0)
            {
                StartCoroutine(LoadRole());
            }

            // The post-process prefab is loaded inside the camera's callback because it is
            // parented under the instantiated camera. The camera's CameraSetting is disabled right
            // after it is created.
            MonoSingleton<ResourceMgr>.Instance
                .LoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), (pref) =>
                {
                    var effectCameraObj = GameObject.Instantiate(pref as GameObject, transform);
                    if (effectCameraObj.TryGetComponent<CameraSetting>(out var camera1))
                    {
                        camera1.enabled = false;
                    }
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync("EffPref/common/XLPostProcess.prefab",
                        typeof(GameObject), (o) => { GameObject.Instantiate(o as GameObject, effectCameraObj.transform); }, true);
                }, true);
        }

        /// <summary>
        /// Waits 0.2 s before reading the supreme role name, so FeedMonkeyBasePackageResult must be
        /// non-null by then or this throws. After load it re-sorts canvas order, attaches the
        /// dispatcher to the role area, and plays the show animation when a RoleController exists.
        /// </summary>
        private IEnumerator LoadRole()
        {
            yield return new WaitForSeconds(0.2f);
            var roleName = MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.supreme;
            GameCommon.LoadRole2D(m_ui_node_role_RectTransform, roleName, (go) =>
            {
                gameObject.GetComponent<UICanvas>().ResetOrderArrayAfterInitView();
                var role = go.GetComponent<RoleController>();
                _role = role;
                m_RoleArea_GameObject.AddComponent<ParentEventDispatcher>();
                if (role)
                {
                    role.PlayShow();
                    role.SetCurrentActionDataToBase();
                }
            });
        }

        /// <summary>
        /// A click already marked by HasBeenClicked is dropped. When no animation is running, every
        /// click first fades the dim background and hides the pond items left from the last draw.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null || mButton.HasBeenClicked())
            {
                return;
            }
            if (_isAnimationPlaying)
            {
                // During a draw only the multi button (to stop a run) and the rule button pass
                // through.
                if (mButton.eventID != (int)MButtonEventID._gachaMultiBtn && mButton.eventID != (int)MButtonEventID.ruleBtn)
                {
                    GameCommon.ShowTips("请稍候~");   
                    return;
                }
            }
            else
            {
                m_Bg_Image.DOFade(0f, 0.1f);
                HideRewards();
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.closeBtn:
                    CloseView();
                    break;
                case (int)MButtonEventID.ruleBtn:
                    Singleton<ActivityCollectionMgr>.Instance.OpenRuleView("fuHaoBBW");
                    break;
                case (int)MButtonEventID.btn_coin:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
                    break;
                case (int)MButtonEventID.btn_diamond:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                    break;
                case (int)MButtonEventID.btn_ticket:
                    OpenShopView(1);
                    break;
                case (int)MButtonEventID._detailBtnText:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameDetailView>((view =>
                        {
                            ((UITurntableGameDetailView)view).vipBonusList = MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult?.vipK;
                            ((UITurntableGameDetailView)view).InitContent();
                        }));
                    break;
                // With no raffle coins the shop opens with initial value 1 instead of a request.
                // The guide closes on either path.
                case (int)MButtonEventID._gachaSingleBtn:
                    if (UserData.Instance.raffleCoin == 0)
                    {
                        OpenShopView(1);
                    }
                    else
                    {
                        MonoSingleton<FeedMonkeyMgr>.Instance.SendReqGacha("single");
                        StopTimeOut();
                        // Setting the flag right after sending blocks other clicks until
                        // HuntSuccess, GachaFail or TimeOut releases it.
                        _isAnimationPlaying = true;
                        timeOutCoroutine = StartCoroutine(TimeOut("single"));
                    }
                    CloseGuide();
                    break;
                case (int)MButtonEventID._gachaMultiBtn:
                    // Three states. If a run is playing and not yet stopping, the click only
                    // clears _shouldContinue, and the chain ends with StopGacha when the current
                    // sequence finishes. If idle, the click starts a run. Otherwise a stop is
                    // already pending, or a single draw is playing (it sets _shouldContinue
                    // false), so the click only shows the wait tip.
                    if (_isAnimationPlaying && _shouldContinue)
                    {
                        _shouldContinue = false;
                        m_gachaMultiBtnText_Text.text = "连续玩";
                        m_gachaMultiBtnStop_GameObject.SetActiveEx(false);
                    }
                    else if (!_isAnimationPlaying && _shouldContinue)
                    {
                        m_Bg_Image.DOFade(0f, 0.1f);
                        HideRewards();
                        _isAnimationPlaying = true;
                        MonoSingleton<FeedMonkeyMgr>.Instance.SendReqGacha("continuous");
                        StopTimeOut();
                        timeOutCoroutine = StartCoroutine(TimeOut("continuous"));
                    }
                    else
                    {
                        GameCommon.ShowTips("请稍候~");   
                    }
                    break;
                case (int)MButtonEventID.seaShell:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFuHaoBaoBaoProgressView>();
                    // Fixed analytics values sent with the collection event each time the progress
                    // view is opened.
                    string[] values = new string[] { "card1", "feed_money", "card2", "hulu" };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "activity_collection", values);
                    break;
                case (int)MButtonEventID.Designation:
                    break;
            }
        }

        /// <summary>
        /// Acts only while the guide is visible, so the user id is written once, on the first draw
        /// click.
        /// </summary>
        private void CloseGuide()
        {
            if (m_GuideComment_GameObject.activeSelf)
            {
                m_GuideComment_GameObject.SetActiveEx(false);
                PlayerPrefs.SetString("FuHaoBBW319", UserData.Instance.userId.ToString());
            }
        }
        
        /// <summary>
        /// The product can be null when no base result has arrived; initialVal is passed to the buy
        /// window unchanged (1 from buttons, 10 after a run ends with no coins).
        /// </summary>
        private void OpenShopView(int initialVal)
        {
            var data = new UIFestivalZPBuyViewData()
            {
                initialVal = initialVal,
                product = MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult?.productInfo
            };
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFestivalZPBuy>(curData:data);
        }
        
        /// <summary>
        /// "single" and "continuous" replies play one draw; a "stop" reply plays the run's closing
        /// animation. Any other method is ignored, and the timeout then stays pending.
        /// </summary>
        private void HuntSuccess()
        {
            QDebug.Log("抽奖成功");
            FeedMonkeyGachaRewardPackageResult result = MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyGachaGetPackageResult;
            switch (result.method)
            {
                case "single":
                case "continuous":
                    StopTimeOut();
                    // A continuous reply turns the button into a stop control. A single reply
                    // clears _shouldContinue so the multi button cannot start or stop a run while
                    // the single draw animates; DoAnimation sets it back at the end.
                    if (string.Equals(result.method, "continuous"))
                    {
                        m_gachaMultiBtnText_Text.text = "停止";
                        m_gachaMultiBtnStop_GameObject.SetActiveEx(true);
                    }
                    else
                    {
                        _shouldContinue = false;
                    }
                    if (result.supreme != null && !string.IsNullOrEmpty(result.supreme.itemId) && !string.Equals(result.supreme.itemId, "user:chip"))
                    {
                        _isGetRole = true;
                    }
                    // The ticket count comes from the reply rather than UserData, so the display
                    // drops immediately even before user data refreshes.
                    m_txtTicket_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(result.raffleCoinCount);
                    DoAnimation(result.method == "continuous" ? 1 : 0);
                    break;
                case "stop":
                    StopGachaAnimation(result);
                    break;
            }
        }

        /// <summary>
        /// Ends a continuous run once the server's "stop" reply arrives. It cancels pending work,
        /// replays the accumulated multiplier counters, plays any pending role gain, then shows
        /// rewards and resets the screen to idle.
        /// </summary>
        private void StopGachaAnimation(FeedMonkeyGachaRewardPackageResult result)
        {
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
            StopTimeOut();
            SoundMgr.Instance.StopVoice("gacha_result");
            var sequence = DOTween.Sequence();
            if (MonoSingleton<FeedMonkeyMgr>.Instance.historyGain != null && MonoSingleton<FeedMonkeyMgr>.Instance.historyGain.Count > 0)
            {
                var delay = 0f;
                _isAnimationPlaying = true;
                // Walks the rows backward and indexes historyGain by row, so historyGain must have
                // at least as many entries as there are rows.
                for (int i = m_FishlReward_RectTransform.childCount - 1; i > -1; i--)
                {
                    if (m_FishlReward_RectTransform.GetChild(i).TryGetComponent<UIRuntimeComponents>(out var runtime))
                    {
                        runtime.Reset();
                        // The first bound object is the row's count text, set in RefreshView; it
                        // is read only to advance the cursor past it.
                        var curComponent = runtime.CurrentObject();
                        GameObject m_Eff_GameObject = runtime.CurrentObject() as GameObject;
                        Text m_multiTxt_Text = runtime.CurrentObject() as Text;
                        GameObject m_FishIconShadow1_GameObject = runtime.CurrentObject() as GameObject;
                        GameObject m_FishIconShadow2_GameObject = runtime.CurrentObject() as GameObject;
                        GameObject m_FishIconShadow3_GameObject = runtime.CurrentObject() as GameObject;
                        GameObject m_seaShellGetEff_GameObject = runtime.CurrentObject() as GameObject;
                        GameObject m_seaShellGetEff2_GameObject = runtime.CurrentObject() as GameObject;
                        GameObject m_seaShellGetEff3_GameObject = runtime.CurrentObject() as GameObject;

                        // Every counter starts together 0.1 s later; delay only lengthens the
                        // sequence by 0.4 s per gaining row. For example, gains [2, 0, 5] give a
                        // 0.8 s wait before the role and reward steps.
                        if (MonoSingleton<FeedMonkeyMgr>.Instance.historyGain[i] > 0)
                        {
                            delay += 0.4f;
                            // The copy is needed because C# for-loop lambdas share one loop
                            // variable; without it every callback would read the final index.
                            var index = i;
                            Timer.DelayCallBack(0.1f, _ =>
                            {
                                m_FishIconShadow1_GameObject.SetActiveEx(false);
                                m_FishIconShadow2_GameObject.SetActiveEx(false);
                                m_FishIconShadow3_GameObject.SetActiveEx(false);
                                m_seaShellGetEff_GameObject.SetActiveEx(true);
                                m_seaShellGetEff2_GameObject.SetActiveEx(true);
                                m_seaShellGetEff3_GameObject.SetActiveEx(true);
                                m_Eff_GameObject.SetActiveEx(true);
                                SoundMgr.Instance.PlayVoice("zgbc_scoreRefresh");
                                StartCoroutine(DoRollingWord(MonoSingleton<FeedMonkeyMgr>.Instance.historyGain[index],
                                    m_multiTxt_Text, true));
                            });
                        }
                        else
                        {
                            m_FishIconShadow1_GameObject.SetActiveEx(true);
                            m_FishIconShadow2_GameObject.SetActiveEx(true);
                            m_FishIconShadow3_GameObject.SetActiveEx(true);
                            m_seaShellGetEff_GameObject.SetActiveEx(false);
                            m_seaShellGetEff2_GameObject.SetActiveEx(false);
                            m_seaShellGetEff3_GameObject.SetActiveEx(false);
                            m_Eff_GameObject.SetActiveEx(false);
                            m_multiTxt_Text.text = "";
                        }
                    }
                }
                sequence.AppendInterval(delay);
            }
            // Adds nothing unless a role was gained during the run and the role is loaded.
            // DoAnimation skips this step for continuous draws, so the role gain waits for this
            // stop.
            ShowRoleGainAnimation(sequence);
            sequence.AppendCallback(() =>
            {
                // With no coins left the shop opens with initial value 10: at once if the run gave
                // nothing, otherwise after the reward popup's callback closes it.
                if (UserData.Instance.raffleCoin == 0)
                {
                    if (result.reward == null || result.reward.Count == 0)    
                    {
                        OpenShopView(10);
                    }
                    else
                    {
                        MonoSingleton<FeedMonkeyMgr>.Instance.ShowRewardFeedMonkey(result.reward, () =>
                        {
                            OpenShopView(10);
                            UIRewardPopupsMgr.Instance.CloseWindowNormal();
                        });  
                    }
                }
                else
                {      
                    MonoSingleton<FeedMonkeyMgr>.Instance.ShowRewardFeedMonkey(result.reward);
                }
                foreach (var (_, value) in _rewardList)
                {
                    value.Clear();
                }
                // Refreshes base data so the counters and slots reflect the server's totals after
                // the run.
                MonoSingleton<FeedMonkeyMgr>.Instance.SendBaseReq();
                m_gachaMultiBtnText_Text.text = "连续玩";
                m_gachaMultiBtnStop_GameObject.SetActiveEx(false);
                m_Bg_Image.DOFade(0f, 0.1f);
                HideRewards();
                _isAnimationPlaying = false;
                _shouldContinue = true;
            });
            sequence.Play();
        }
        
        /// <summary>
        /// Does nothing beyond user data until a base result exists. Ginseng slots are shown for
        /// index below ginsengCount: a count of 2 with four slots shows the first two.
        /// </summary>
        void RefreshView()
        {
            UpdateUserDataInfo();
            if (MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult != null)
            {
                if (_tCoroutine != null)
                {
                    StopCoroutine(_tCoroutine);
                }              
                _tCoroutine = StartCoroutine(GameCommon.IELeftTimeCountdown(m_openTimeTxt_Text, MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.endTime, "剩余时间：", ""));
                for (int i = 0; i < m_Reward_RectTransform.childCount; i++)
                {
                    m_Reward_RectTransform.GetChild(i).gameObject.SetActiveEx(i < MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.ginsengCount);
                }
                for (int i = 0; i < m_FishlReward_RectTransform.childCount; i++)
                {
                    // Rows past the end of rewardTable keep their old text. Each shown row
                    // displays the count of its table entry's first reward.
                    if (m_FishlReward_RectTransform.GetChild(i).TryGetComponent<UIRuntimeComponents>(out var runtime) && i < MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.rewardTable.Count)
                    { 
                        runtime.Reset();
                        var text = runtime.CurrentObject() as Text;
                        var count =  MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.rewardTable[i].rewards[0].count;
                        text.text = GameCommon.ConvertLongNum2DisplayStrNew(count);
                    }
                }
                RefreshGroud();
                // supremeHasGot 0 shows the role prize and 1 shows the coin prize; any other value
                // hides both.
                m_bigRewardRole_GameObject.SetActiveEx(MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.supremeHasGot == 0);
                m_bigRewardCoin_GameObject.SetActiveEx(MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.supremeHasGot == 1);
                m_bigRewardCoinTxt_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.supremeChips.count);
            }
        }

        /// <summary>
        /// Builds the gourd progress text "current/target" and the red point. gourdRewards must be
        /// non-empty, because [^1] reads the last tier as the cap.
        /// </summary>
        private void RefreshGroud()
        {
            int shellCount = MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.gourdInfo.count;
            int maxShellNum = MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.gourdInfo.gourdRewards[^1].exp;
            int EXP = maxShellNum;
            // The lazy Where stops at the first tier that is unreached or unclaimed (recv 0). With
            // tiers 10, 30 and 60, a count of 35 and the first two claimed, it shows "35/60". With
            // 70 and all claimed, nothing matches, and the capped count gives "60/60".
            foreach (var info in MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.gourdInfo.gourdRewards.Where(t => shellCount < t.exp || t.recv == 0))
            {
                EXP = info.exp;
                break;
            }
            this.m_seaShellTxt_Text.text = $"{(shellCount > maxShellNum ? maxShellNum : shellCount)}/{EXP}";
            m_redPoint_GameObject.SetActiveEx(MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.gourdInfo.redPoint == 1);
        }

        void UpdateUserDataInfo()
        {
            m_txtDiamond_Text.text =  GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            m_txtTicket_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(UserData.Instance.raffleCoin);
        }

        private void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFuHaoBaoBaoWuView>();
            Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
        }

        /// <summary>
        /// Safety net: when no draw response arrives within 10 real-time seconds (unaffected by
        /// timeScale), the draw is ended locally by the method of the request that got no reply.
        /// </summary>
        IEnumerator TimeOut(string method)
        {
            // StopTimeOut cancels this before it fires whenever a reply, failure or new request
            // comes first.
            yield return new WaitForSecondsRealtime(10f);
            StopGacha(method);
        }

        /// <summary>
        /// Resets the run state. A single draw ends on the client by showing its stored reward. A
        /// continuous run asks the server to stop, and the "stop" response then finishes through
        /// StopGachaAnimation. A timed-out request is ended by its own method, since the stored
        /// result is an earlier draw's: a single draw then shows no reward.
        /// </summary>
        void StopGacha(string timedOutMethod = null)
        {
            // Returns the view to idle and re-enables role-area hits; a later "stop" reply sets
            // _isAnimationPlaying again while StopGachaAnimation plays.
            _shouldContinue = true;
            _isAnimationPlaying = false;
            _isFirstShowAnimInMulti = true;
            m_RoleArea_InvisibleGraphic.raycastTarget = true;
            // A timed-out single only refreshes base data, because the stored result belongs to an
            // earlier draw.
            if (timedOutMethod == "single")
            {
                MonoSingleton<FeedMonkeyMgr>.Instance.SendBaseReq();
            }
            else if (timedOutMethod == null && string.Equals(MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyGachaGetPackageResult.method, "single"))
            {
                MonoSingleton<FeedMonkeyMgr>.Instance.ShowRewardFeedMonkey(MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyGachaGetPackageResult.reward);
                MonoSingleton<FeedMonkeyMgr>.Instance.SendBaseReq();
            }
            else
            {
                MonoSingleton<FeedMonkeyMgr>.Instance.SendReqGacha("stop");
            }  
        }

        /// <summary>
        /// Plays one draw's reveal from FeedMonkeyGachaGetPackageResult. isMulti 0 is a single draw
        /// and 1 is a continuous step. distance is half the layer width plus half the reward root
        /// width: a 1920 layer with a 400-wide root gives 1160.
        /// </summary>
        private void DoAnimation(int isMulti)
        {
            float distance = MonoSingleton<DDZUIMgr>.Instance.GetLayerSize().x / 2f + m_FishRewardRoot_RectTransform.sizeDelta.x / 2f;
            foreach (var (_, value) in _rewardList)
            {
                value.Clear();
            }
            HideRewards();
            foreach (var go in _effList)
            {
                go.SetActiveEx(false);
            }
            _effList.Clear();
            // Clearing the previous draw's state first matters because rows, effects and lists
            // from the last draw are still visible or filled.
            MonoSingleton<FeedMonkeyMgr>.Instance.historyGain?.Clear();
            foreach (var text in _textList)
            {
                text.transform.localScale = Vector3.zero;
            }
            _textList.Clear();
            // _rewardList is empty here, so every row resets to all shadows. Multiplier texts are
            // cleared only when _isFirstShowAnimInMulti is true, so texts persist across the steps
            // of one run.
            for (int i = 0; i < m_FishlReward_RectTransform.childCount; i++)
            {
                RefreshLeftTable(i, _isFirstShowAnimInMulti);
            }
            
            List<int> soundTypeList = new List<int>();
            _isAnimationPlaying = true;
            m_RoleArea_InvisibleGraphic.raycastTarget = false;
            // historyGain now refers to this draw's formulaState; StopGachaAnimation later reads
            // it per row.
            MonoSingleton<FeedMonkeyMgr>.Instance.historyGain = MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyGachaGetPackageResult
                .formulaState;
            for (int i = 0; i < m_FishPondRoot_RectTransform.childCount; i++)
            {
                // Only slots with a runtime, an "ItemImg" image and a matching detail entry are
                // processed. soundTypeList stays aligned with slot indexes only while no earlier
                // slot is skipped.
                if (m_FishPondRoot_RectTransform.GetChild(i).GetChild(0).TryGetComponent<UIRuntimeComponents>(out var runtime)
                    && runtime.TryGetComponentByName<Image>("ItemImg", out var itemImg)
                    && i < MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyGachaGetPackageResult.detail.Count)
                {
                    int itemType;
                    var itemId = MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyGachaGetPackageResult.detail[i].itemId;
                    // The ginseng test runs first, so any id containing "ginseng" counts as
                    // ginseng even if it equals the gourd id.
                    if (itemId.Contains("ginseng"))
                    {
                        itemType = 6;
                        GameCommon.LoadImage(itemImg, "Extend/Minigame/FeedMonkey319/Atlas/Main/bjrsg_item_rsg.png");
                        _rewardList["ginseng"].Add(i);
                    }
                    else
                    {
                        if (string.CompareOrdinal(itemId, MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.gourdInfo.itemId) == 0)
                        {
                            itemType = 5;
                            GameCommon.LoadImage(itemImg, "Extend/Minigame/FeedMonkey319/Atlas/Main/bjrsg_item_hulu.png");
                            _rewardList["gourd"].Add(i);
                        }
                        else if (itemId.StartsWith("fish"))
                        {
                            // The fish suffix must parse as an integer in 0 to 4. The ?. only
                            // guards a null list value; a key outside the ones InitView adds still
                            // throws from the indexer.
                            var fishType = int.Parse(MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyGachaGetPackageResult.detail[i].itemId.Replace("fish:", ""));
                            itemType = fishType;
                            GameCommon.LoadImageByItemId(itemImg, "item", itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
                            _rewardList[$"fish:{fishType}"]?.Add(i);
                        }
                        else
                        {
                            // Ids other than "user:chip" and "item:6666" still get type 2 but keep
                            // the old icon and join no list.
                            itemType = 2;
                            if (itemId == "user:chip")
                            {
                                GameCommon.LoadImage(itemImg, "Extend/Minigame/FeedMonkey319/Atlas/Main/zgbc_icon_prop_level_coin.png");
                                _rewardList["other"]?.Add(i);
                            }
                            else if (itemId == "item:6666")
                            {
                                GameCommon.LoadImage(itemImg, "Extend/Minigame/FeedMonkey319/Atlas/Main/zgbc_icon_prop_level_xingdou.png");
                                _rewardList["other"]?.Add(i);
                            }
                        }
                    }
                    // The type picks which child of the item's first child is shown. A type of at
                    // least the child count leaves all children as they were; with seven children,
                    // type 6 shows the seventh.
                    if (itemType < runtime.transform.GetChild(0).childCount)
                    {
                        for (int j = 0; j < runtime.transform.GetChild(0).childCount; j++)
                        {
                            runtime.transform.GetChild(0).GetChild(j).gameObject.SetActiveEx(itemType == j);
                        }
                    }
                    
                    soundTypeList.Add(itemType);
                }
            }

            var animTime = 0f;
            var scaleDuration = 0.2f;
            var duration = 0.4f;
            var delay = 0.2f;
            var sequence = DOTween.Sequence();
            // The outward slide runs inside a callback, so the sequence does not wait for it. The
            // return slide is appended, so the sequence waits 1.8 + 0.5 s and then 0.3 s for it.
            // _role must be loaded here.
            if (isMulti == 0)
            {
                sequence.AppendCallback(() =>
                {
                    m_FishRewardRoot_RectTransform.DOLocalMoveX(-distance, 0.3f);
                });
                sequence.AppendCallback((() =>
                { 
                    _role.PlayAttack(0);
                }));
                sequence.AppendInterval(1.8f); 
                sequence.AppendInterval(0.5f);
                sequence.Append(m_FishRewardRoot_RectTransform.DOLocalMoveX(_currentPosX, 0.3f));
            }
            else
            {
                // The flag is cleared while the sequence is built, not when it plays, so a second
                // draw built before this one plays skips the intro.
                if (_isFirstShowAnimInMulti)
                {
                    sequence.AppendCallback((() =>
                    {
                        m_FishRewardRoot_RectTransform.DOLocalMoveX(-distance, 0.3f);
                    }));
                    sequence.AppendCallback((() =>
                    { 
                        _role.PlayIdle();
                    }));
                    sequence.AppendInterval(0.05f); 
                    sequence.AppendCallback((() =>
                    { 
                        _role.PlayAttack(0);
                    }));
                    sequence.AppendInterval(1.8f); 
                    sequence.AppendInterval(0.5f);
                    sequence.Append(m_FishRewardRoot_RectTransform.DOLocalMoveX(_currentPosX, 0.3f));
                    _isFirstShowAnimInMulti = false;
                }
                else
                {
                    sequence.AppendInterval(0.2f);
                }
            }
            // animTime becomes 0.1 s, the stagger used between slots and rows below.
            animTime += 0.1f;
            
            var effectDelay = 0f;
            var fishDelay = 0.2f;
            if (isMulti == 0)
            {
                // Each callback fires at the same moment; the stagger comes from DelayExecute
                // times 0, 0.1, 0.2 and so on. With nine slots the last appears at 0.8 s and its
                // star 0.5 s later. The interval after the loop is 0.9 s.
                for (int i = 0; i < m_FishPondRoot_RectTransform.childCount; i++)
                {
                    int index = i;
                    var time = effectDelay;
                    sequence.AppendCallback(() => GameCommon.DelayExecute(time, _ =>
                    {
                        if (index == 0)
                        {
                            m_Bg_Image.DOFade(0.95f, 0.3f);
                        }
                        m_FishPondRoot_RectTransform.GetChild(index).GetChild(0).gameObject.SetActiveEx(true);   
                        m_FishPondRoot_RectTransform.GetChild(index).GetChild(0).GetChild(1).GetChild(0).transform.localScale = Vector3.zero;
                        // Types below 3 (fish 0 to 2 and other items) play the small sound; higher
                        // fish, gourd and ginseng play the big one.
                        SoundMgr.Instance.PlayVoice(index >= soundTypeList.Count || soundTypeList[index] < 3
                            ? "zgbc_getRewardSmall"
                            : "zgbc_getRewardBig");
                    }));
                    sequence.AppendCallback(() => GameCommon.DelayExecute(time + 0.5f, _ =>
                    {
                        m_FishPondRoot_RectTransform.GetChild(index).GetChild(0).GetChild(1).GetChild(0).transform.localScale = Vector3.one;
                    })); 
                    effectDelay += animTime;
                }
                sequence.AppendInterval(effectDelay);
                // Pulses every "other" slot to 1.5x and back after 0.1 s. This pushes later steps
                // back by delay + scaleDuration = 0.4 s, taking fishDelay from 0.2 to 0.6.
                if (_rewardList["other"].Count > 0)
                {
                    sequence.AppendCallback(() =>
                    {
                        GameCommon.DelayExecute(0.1f, _ =>
                        {
                            for (int i = 0; i < _rewardList["other"].Count; i++)
                            {
                                var index = i;
                                m_FishPondRoot_RectTransform.GetChild(_rewardList["other"][i]).GetChild(0).DOScale(Vector3.one * 1.5f, scaleDuration).SetDelay(delay / 2).OnComplete(() =>
                                {
                                    m_FishPondRoot_RectTransform.GetChild(_rewardList["other"][index]).GetChild(0).DOScale(Vector3.one, scaleDuration);
                                });
                            }

                        });
                    });

                    fishDelay += delay + scaleDuration;
                }
                // Rows are refreshed in reverse, each 0.1 s after the last, plus 0.4 s after a row
                // with more than two fish. Five rows where only row 3 has three fish fire at 0.2,
                // 0.3, 0.8, 0.9 and 1.0 s, ending at fishDelay 1.1.
                for (int i = m_FishlReward_RectTransform.childCount - 1; i > -1; i--)
                {
                    var tmpIndex = i;
                    var time = fishDelay;
                    sequence.AppendCallback(() => Timer.DelayCallBack(time, _ =>
                    {
                        RefreshLeftTable(tmpIndex);
                    }));
                    fishDelay += _rewardList[$"fish:{i}"].Count > 2 ? animTime + 0.4f : animTime;
                }
                // Only the first gourd slot is animated. Its pulse (0.1 s delay + 0.2 s) and 0.4 s
                // flight finish 0.7 s in, inside the 0.8 s added before the ginseng step, which
                // reuses the same Tail1 trail.
                if (_rewardList["gourd"].Count > 0)
                {
                    var gourdTime = fishDelay;
                    sequence.AppendCallback(() =>
                    {
                        GameCommon.DelayExecute(gourdTime, _ =>
                        {
                            m_Tail1_GameObject.transform.position = m_FishPondRoot_RectTransform.GetChild(_rewardList["gourd"][0]).GetChild(0).position;
                            m_FishPondRoot_RectTransform.GetChild(_rewardList["gourd"][0]).GetChild(0).DOScale(Vector3.one * 1.5f, scaleDuration).SetDelay(delay / 2).OnComplete((() =>
                            {
                                GameObjectEx.SetActiveEx(m_Tail1_GameObject, true);
                                m_FishPondRoot_RectTransform.GetChild(_rewardList["gourd"][0]).GetChild(0).DOScale(Vector3.one, scaleDuration);
                                SoundMgr.Instance.PlayVoice("zgbc_trail");
                                m_Tail1_GameObject.transform.DOMove(m_seaShellImg_RectTransform.position, duration)
                                    .OnComplete((() =>
                                    {
                                        GameObjectEx.SetActiveEx(m_Tail1_GameObject, false);
                                        GameObjectEx.SetActiveEx(m_seaShellGetEff_GameObject, true);
                                        SoundMgr.Instance.PlayVoice("zgbc_scoreRefresh");
                                        _effList.Add(m_seaShellGetEff_GameObject);
                                        RefreshGroud();
                                    }));
                            }));
                        });
                    });

                    fishDelay += duration + delay + scaleDuration;
                }
                if (_rewardList["ginseng"].Count > 0)
                {
                    var ginsengTime = fishDelay;
                    sequence.AppendCallback(() =>
                    {
                        GameCommon.DelayExecute(ginsengTime, _ =>
                        {
                            m_Tail1_GameObject.transform.position = m_FishPondRoot_RectTransform.GetChild(_rewardList["ginseng"][0]).GetChild(0).position;
                            m_FishPondRoot_RectTransform.GetChild(_rewardList["ginseng"][0]).GetChild(0).DOScale(Vector3.one * 1.5f, scaleDuration).SetDelay(delay / 2).OnComplete((() =>
                            {
                                GameObjectEx.SetActiveEx(m_Tail1_GameObject, true);
                                m_FishPondRoot_RectTransform.GetChild(_rewardList["ginseng"][0]).GetChild(0).DOScale(Vector3.one, scaleDuration);
                                SoundMgr.Instance.PlayVoice("zgbc_trail");
                                // The target slot is the next unlit one, clamped to the last. With
                                // four slots and a count of 4, the trail flies to slot 3 and
                                // lights nothing. The local increment lets a later draw aim at the
                                // next slot before the server refresh.
                                var index = MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.ginsengCount;
                                m_Tail1_GameObject.transform.DOMove(m_Reward_RectTransform.GetChild(Mathf.Min(index, m_Reward_RectTransform.childCount - 1)).position, duration)
                                    .OnComplete(() =>
                                    {
                                        m_Tail1_GameObject.SetActiveEx(false);
                                        if (index < m_Reward_RectTransform.childCount)
                                        {
                                            SoundMgr.Instance.PlayVoice("zgbc_scoreRefresh");
                                            m_Reward_RectTransform.GetChild(index).gameObject
                                                .SetActiveEx(true);
                                            MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult
                                                .ginsengCount++;
                                        }
                                    });
                            }));
                        });
                    });
                    fishDelay += duration + delay + scaleDuration;
                }
            }
            else
            {
                // Reveals every slot at once with one sound, which is big if any processed slot
                // has type above 2.
                sequence.AppendCallback(() =>
                {
                    var moreStar = false;
                    m_Bg_Image.DOFade(0.95f, 0.3f);
                    for (int i = 0; i < m_FishPondRoot_RectTransform.childCount; i++)
                    {
                        m_FishPondRoot_RectTransform.GetChild(i).GetChild(0).gameObject.SetActiveEx(true);
                        m_FishPondRoot_RectTransform.GetChild(i).GetChild(0).GetChild(1).GetChild(0).transform.localScale = Vector3.zero;
                        if (!moreStar && i < soundTypeList.Count && soundTypeList[i] > 2)
                        {
                            moreStar = true;
                        }
                    }
                    SoundMgr.Instance.PlayVoice(moreStar ? "zgbc_getRewardBig" : "zgbc_getRewardSmall");
                });
                sequence.AppendInterval(0.5f);
                sequence.AppendCallback(() =>
                {
                    for (int i = 0; i < m_FishPondRoot_RectTransform.childCount; i++)
                    {
                        m_FishPondRoot_RectTransform.GetChild(i).GetChild(0).GetChild(1).GetChild(0).transform.localScale = Vector3.one;
                    }
                });
                sequence.AppendInterval(0.2f); 
                sequence.AppendCallback(() =>
                {
                    for (int i = m_FishlReward_RectTransform.childCount - 1; i > -1; i--)
                    {
                        // isMulti 1 makes rows with more than two fish roll their text up to
                        // formulaState for that row.
                        RefreshLeftTable(i, false, 1);
                    }
                });
                sequence.AppendInterval(0.1f); 
                sequence.AppendCallback(() =>
                {
                    if (_rewardList["gourd"].Count > 0)
                    {
                        m_Tail1_GameObject.transform.position =
                            m_FishPondRoot_RectTransform.GetChild(_rewardList["gourd"][0]).GetChild(0).position;
                        m_FishPondRoot_RectTransform.GetChild(_rewardList["gourd"][0]).GetChild(0)
                            .DOScale(Vector3.one * 1.5f, scaleDuration).SetDelay(delay / 2)
                            .OnComplete((() =>
                            {
                                GameObjectEx.SetActiveEx(m_Tail1_GameObject, true);
                                m_FishPondRoot_RectTransform.GetChild(_rewardList["gourd"][0]).GetChild(0)
                                    .DOScale(Vector3.one, scaleDuration);
                                SoundMgr.Instance.PlayVoice("zgbc_trail");
                                m_Tail1_GameObject.transform.DOMove(m_seaShellImg_RectTransform.position, duration)
                                    .OnComplete((() =>
                                    {
                                        GameObjectEx.SetActiveEx(m_Tail1_GameObject, false);
                                        GameObjectEx.SetActiveEx(m_seaShellGetEff_GameObject, true);
                                        SoundMgr.Instance.PlayVoice("zgbc_scoreRefresh");
                                        _effList.Add(m_seaShellGetEff_GameObject);
                                        RefreshGroud();
                                    }));
                            }));
                    }
                });
                sequence.AppendInterval(0.1f);
                // Tail2 is used so this flight cannot collide with the gourd's Tail1. Four Yoyo
                // loops go up, down, up, down, ending at scale 1 without a second tween. The added
                // 2 s makes the closing wait 1.1 s instead of 0.1 s.
                if (_rewardList["ginseng"].Count > 0)
                {
                    fishDelay += 2f;
                    sequence.AppendCallback(() =>
                    {
                        m_Tail2_GameObject.transform.position =
                            m_FishPondRoot_RectTransform.GetChild(_rewardList["ginseng"][0]).GetChild(0).position;
                        m_FishPondRoot_RectTransform.GetChild(_rewardList["ginseng"][0]).GetChild(0)
                            .DOScale(Vector3.one * 1.5f, scaleDuration).SetDelay(delay / 2).SetLoops(4, LoopType.Yoyo)
                            .OnComplete((() =>
                            {
                                GameObjectEx.SetActiveEx(m_Tail2_GameObject, true);
                                SoundMgr.Instance.PlayVoice("zgbc_trail");
                                var index = MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult
                                    .ginsengCount;
                                m_Tail2_GameObject.transform.DOMove(m_Reward_RectTransform.GetChild(Mathf.Min(index, m_Reward_RectTransform.childCount - 1)).position,
                                        duration)
                                    .OnComplete(() =>
                                    {
                                        m_Tail2_GameObject.SetActiveEx(false);
                                        if (index < m_Reward_RectTransform.childCount)
                                        {
                                            SoundMgr.Instance.PlayVoice("zgbc_scoreRefresh");
                                            m_Reward_RectTransform.GetChild(index).gameObject
                                                .SetActiveEx(true);
                                            MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult
                                                .ginsengCount++;
                                        }
                                    });
                            }));
                    });
                }
            }
           
            // Waits only half of the accumulated schedule, so effects scheduled late by
            // DelayExecute can still be running when the closing callback fires.
            sequence.AppendInterval(fishDelay/2);

            if (isMulti == 1)
            {
                sequence.AppendInterval(0.1f);
            }
            else
            {
                // Same steps as ShowRoleGainAnimation, with the extra 200 subtracted in the move
                // instead of added to distance. It plays only on single draws; continuous runs
                // defer it to StopGachaAnimation.
                if (_isGetRole && _role)
                {
                    float targetY = MonoSingleton<DDZUIMgr>.Instance.GetLayerSize().y / 2f + m_FishRewardRoot_RectTransform.sizeDelta.y / 2f;
                    float curPosY = m_Static_RectTransform.localPosition.y;
                    sequence.AppendCallback(() =>
                    {
                        m_Bg_Image.DOFade(0f, 0.1f);
                        HideRewards();
                        m_FishRewardRoot_RectTransform.DOLocalMoveX(-distance - 200f, 0.3f);
                        m_Static_RectTransform.DOLocalMoveY(-targetY, 0.3f);
                        _role.PlayShow();
                    });
                    sequence.AppendInterval(4.3f);
                    sequence.AppendCallback(() => { _role.PlayWin(); });
                    sequence.AppendInterval(4.25f);
                    sequence.AppendCallback(() =>
                    {
                        _role.PlayRelax(0);
                        m_FishRewardRoot_RectTransform.DOLocalMoveX(_currentPosX, 0.3f);
                        m_Static_RectTransform.DOLocalMoveY(curPosY, 0.3f);
                        _isGetRole = false;
                    });   
                }
            }
            sequence.AppendCallback(() =>
            {
                m_RoleArea_InvisibleGraphic.raycastTarget = true;
                // A single draw shows its reward and refreshes base data here, then ends.
                if (isMulti == 0)
                {
                    _shouldContinue = true;
                    _isAnimationPlaying = false;
                    MonoSingleton<FeedMonkeyMgr>.Instance.ShowRewardFeedMonkey(MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyGachaGetPackageResult.reward);
                    MonoSingleton<FeedMonkeyMgr>.Instance.SendBaseReq();
                    return;
                }
                // needStop 1 from the server ends the run like a stop click. Otherwise the next
                // request goes out 0.3 s later while _isAnimationPlaying stays true, so other
                // buttons remain blocked.
                if (_shouldContinue)
                {
                    if (MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyGachaGetPackageResult.needStop == 1)
                    {
                        StopGacha();
                    }
                    else
                    {
                        Timer.DelayCallBack(0.3f,
                            _ =>
                            {
                                MonoSingleton<FeedMonkeyMgr>.Instance.SendReqGacha("continuous");
                                StopTimeOut();
                                timeOutCoroutine = StartCoroutine(TimeOut("continuous"));
                            });
                    }
                }
                else
                {
                    StopGacha();
                }
            });
            sequence.Play();
        }

        /// <summary>
        /// Appends the role-gain sequence when a role was gained and is loaded. The reward root
        /// slides left by half the layer width plus half its width plus 200, and the static root
        /// drops by half the layer height plus half the root height. With a 1080 layer and a
        /// 600-tall root that is -840. It plays show, then win after 4.3 s, then after 4.25 s relax
        /// and restore. The restore positions are captured while the sequence is built.
        /// </summary>
        private void ShowRoleGainAnimation(Sequence sequence)
        {
            if (_isGetRole && _role)
            {
                float distance = MonoSingleton<DDZUIMgr>.Instance.GetLayerSize().x / 2f + m_FishRewardRoot_RectTransform.sizeDelta.x / 2f + 200f;
                float targetY = MonoSingleton<DDZUIMgr>.Instance.GetLayerSize().y / 2f + m_FishRewardRoot_RectTransform.sizeDelta.y / 2f;
                float curPosY = m_Static_RectTransform.localPosition.y;
                sequence.AppendCallback(() =>
                {
                    m_Bg_Image.DOFade(0f, 0.1f);
                    HideRewards();
                    m_FishRewardRoot_RectTransform.DOLocalMoveX(-distance, 0.3f);
                    m_Static_RectTransform.DOLocalMoveY(-targetY, 0.3f);
                    _role.PlayShow();
                });
                sequence.AppendInterval(4.3f);
                sequence.AppendCallback(() => { _role.PlayWin(); });
                sequence.AppendInterval(4.25f);
                sequence.AppendCallback(() =>
                {
                    _role.PlayRelax(0);
                    m_FishRewardRoot_RectTransform.DOLocalMoveX(_currentPosX, 0.3f);
                    m_Static_RectTransform.DOLocalMoveY(curPosY, 0.3f);
                    _isGetRole = false;
                });   
            }
        }

        /// <summary>
        /// Only the first child of each slot, the item display that the reveal activates, is turned
        /// off.
        /// </summary>
        private void HideRewards()
        {
            for (int i = 0; i < m_FishPondRoot_RectTransform.childCount; i++)
            {
                m_FishPondRoot_RectTransform.GetChild(i).GetChild(0).gameObject.SetActiveEx(false);
            }
        }
        
        /// <summary>
        /// Updates left row i from this draw's fish of type i. Shadows turn off one per fish, at 0
        /// s, 0.1 s and 0.2 s, with glow effects taking their place. Two fish leave the third
        /// shadow on. Three or more also light the row effect and, in multi mode, roll the counter.
        /// With no fish the row resets fully, and its text is cleared only when isClearText is set.
        /// </summary>
        private void RefreshLeftTable(int i, bool isClearText = false, int isMulti = 0)
        {
            if (m_FishlReward_RectTransform.GetChild(i).TryGetComponent<UIRuntimeComponents>(out var runtime))
            {
                runtime.Reset();
                var curComponent = runtime.CurrentObject();
                GameObject m_Eff_GameObject = runtime.CurrentObject() as GameObject;
                Text m_multiTxt_Text = runtime.CurrentObject() as Text;
                GameObject m_FishIconShadow1_GameObject = runtime.CurrentObject() as GameObject;
                GameObject m_FishIconShadow2_GameObject = runtime.CurrentObject() as GameObject;
                GameObject m_FishIconShadow3_GameObject = runtime.CurrentObject() as GameObject;
                GameObject m_seaShellGetEff_GameObject = runtime.CurrentObject() as GameObject;
                GameObject m_seaShellGetEff2_GameObject = runtime.CurrentObject() as GameObject;
                GameObject m_seaShellGetEff3_GameObject = runtime.CurrentObject() as GameObject;
                if (_rewardList.ContainsKey($"fish:{i}") && _rewardList[$"fish:{i}"].Count > 0)
                {
                    m_FishIconShadow1_GameObject.SetActiveEx(false);
                    Timer.DelayCallBack(0.1f,
                        _ =>
                        {
                            // The delayed lambdas read _rewardList when they fire, so they see
                            // whatever the list holds 0.1 s or 0.2 s later.
                            m_FishIconShadow2_GameObject.SetActiveEx(_rewardList[$"fish:{i}"].Count < 2);
                            m_seaShellGetEff2_GameObject.SetActiveEx(_rewardList[$"fish:{i}"].Count > 1);
                        });
                    Timer.DelayCallBack(0.2f,
                        _ =>
                        {
                            m_FishIconShadow3_GameObject.SetActiveEx(_rewardList[$"fish:{i}"].Count < 3);
                            m_seaShellGetEff3_GameObject.SetActiveEx(_rewardList[$"fish:{i}"].Count > 2);
                        });
                    m_seaShellGetEff_GameObject.SetActiveEx(true);
                    if (_rewardList[$"fish:{i}"].Count > 2)
                    {
                        Timer.DelayCallBack(0.2f, _ =>
                        {
                            _effList.Add(m_Eff_GameObject);
                            m_Eff_GameObject.SetActiveEx(true);
                            SoundMgr.Instance.PlayVoice("zgbc_scoreRefresh");
                            if (isMulti == 1
                                && MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyGachaGetPackageResult.formulaState !=
                                null)
                            {
                                StartCoroutine(DoRollingWord(
                                    MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyGachaGetPackageResult.formulaState
                                        [i], m_multiTxt_Text));
                            }
                        });
                    }
                    
                }
                else
                {
                    m_FishIconShadow1_GameObject.SetActiveEx(true);
                    m_FishIconShadow2_GameObject.SetActiveEx(true);
                    m_FishIconShadow3_GameObject.SetActiveEx(true);
                    m_seaShellGetEff_GameObject.SetActiveEx(false);
                    m_seaShellGetEff2_GameObject.SetActiveEx(false);
                    m_seaShellGetEff3_GameObject.SetActiveEx(false);
                    m_Eff_GameObject.SetActiveEx(false);
                    if (isClearText)
                    {
                        m_multiTxt_Text.text = "";
                    }
                }
            }
        }

        /// <summary>
        /// Shows "x{n}" counting up to indedx every 0.08 s: from 0 when fromZero, else from indedx
        /// - 2, floored at 0. A target of 5 shows x4 then x5. The last step pops to 2x and
        /// intermediate steps to 1.2x. A target of 0 or less leaves the text unchanged.
        /// </summary>
        private IEnumerator DoRollingWord(int indedx, Text multiTxt, bool fromZero = false)
        {
            var index = fromZero ? 0 : indedx - 2 < 0 ? 0 : indedx - 2;
            while (index < indedx)
            {
                yield return new WaitForSeconds(0.08f);
                multiTxt.text = string.Format("x{0}", ++index);
                if (index == indedx)
                {
                    multiTxt.transform.DOScale(Vector3.one * 2f, 0.1f).SetEase(Ease.OutBack).OnComplete(
                        () =>
                        {
                            multiTxt.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.InSine);
                        }
                    );
                }
                else
                {
                    multiTxt.transform.DOScale(Vector3.one * 1.2f, 0.04f).SetEase(Ease.OutBack).OnComplete(
                        () =>
                        {
                            multiTxt.transform.DOScale(Vector3.one, 0.04f);
                        }
                    );
                }
            }
        }

        /// <summary>
        /// Cancels the pending timeout so a late StopGacha cannot run after a reply. The field
        /// keeps the old handle, which is harmless because every use stops it first.
        /// </summary>
        private void StopTimeOut()
        {
            if (timeOutCoroutine != null)
            {
                StopCoroutine(timeOutCoroutine);
            }
        }

        /// <summary>
        /// Returns to idle and asks the server to stop. Its "stop" reply then runs
        /// StopGachaAnimation, which also shows any accumulated gains.
        /// </summary>
        private void GachaFail()
        {
            StopTimeOut();
            _shouldContinue = true;
            _isAnimationPlaying = false;
            m_RoleArea_InvisibleGraphic.raycastTarget = true;
            MonoSingleton<FeedMonkeyMgr>.Instance.SendReqGacha("stop");
        }

        /// <summary>
        /// Refreshes base data only when the paid product is this screen's product; the base result
        /// and its productInfo must be non-null.
        /// </summary>
        private void RefreshProductInfo(string proId)
        {
            if (string.Equals(proId, MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.productInfo.productId))
            {
                MonoSingleton<FeedMonkeyMgr>.Instance.SendBaseReq();
            }
        }
    }
}
