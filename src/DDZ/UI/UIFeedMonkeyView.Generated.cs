/*
 * Runs a feeding-game activity screen. It binds its UI components by position, sends every button
 * to one click handler, and sends single, continuous or stop draw requests through FeedMonkeyMgr.
 * Results arrive as the EventCenter events registered in OnAddListener: a base result redraws
 * counters through RefreshView, and a draw result goes to HuntSuccess, which either builds a
 * DOTween sequence in DoAnimation or winds down in StopGachaAnimation. The click handler, the
 * sequence callbacks and the ten-second watchdog all share _isAnimationPlaying and
 * _shouldContinue, which decide which clicks are accepted and whether a continuous run asks for
 * another round. Each draw sorts its result slots into _rewardList buckets, and the later
 * highlight and fly steps read those buckets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Cinemachine;

namespace DDZ.UI
{
    public class UIFeedMonkeyView : UIBaseView
    {
        //组件typename + childname + components (byte+short+string)
        [HideInInspector] public UnityEngine.UI.Text     m_openTimeTxt_Text;
        [HideInInspector] public UnityEngine.UI.Text     m_seaShellTxt_Text;
        /// <summary>
        /// Each child of this transform is a reward row. Row i pairs with rewardTable[i] in
        /// RefreshView, with the fish:i bucket in RefreshLeftTable and with historyGain[i] in
        /// StopGachaAnimation, so all four must use the same row order.
        /// </summary>
        [HideInInspector] public UnityEngine.RectTransform m_FishlReward_RectTransform;
        [HideInInspector] public UnityEngine.GameObject  m_redPoint_GameObject;
        /// <summary>
        /// Moved left off screen when a draw starts and moved back to _currentPosX before the
        /// result slots appear.
        /// </summary>
        [HideInInspector] public UnityEngine.RectTransform m_FishRewardRoot_RectTransform;
        /// <summary>
        /// Each child's first child is one result slot. Slot i shows detail[i] of the draw result,
        /// and HideRewards hides all of these slots.
        /// </summary>
        [HideInInspector] public UnityEngine.RectTransform m_FishPondRoot_RectTransform;
        /// <summary>
        /// Tail1 carries the gourd trail and the ginseng trail of a single draw. Tail2 carries the
        /// ginseng trail of a continuous draw.
        /// </summary>
        [HideInInspector] public UnityEngine.GameObject  m_Tail1_GameObject;
        [HideInInspector] public UnityEngine.GameObject  m_Tail2_GameObject;
        [HideInInspector] public UnityEngine.GameObject  m_Tail3_GameObject;
        [HideInInspector] public UnityEngine.GameObject  m_seaShellGetEff_GameObject;
        [HideInInspector] public UnityEngine.GameObject  m_DesignationEff_GameObject;
        [HideInInspector] public UnityEngine.UI.Text     m_txtCoin_Text;
        [HideInInspector] public UnityEngine.UI.Text     m_txtDiamond_Text;
        [HideInInspector] public UnityEngine.UI.Text     m_txtTicket_Text;
        /// <summary>
        /// The children are ginseng slots. RefreshView activates the first ginsengCount of them,
        /// and FlyGinsengToReward activates the next one on arrival.
        /// </summary>
        [HideInInspector] public UnityEngine.RectTransform m_Reward_RectTransform;
        [HideInInspector] public UnityEngine.CanvasGroup m_ContentRoot_CanvasGroup;
        [HideInInspector] public UnityEngine.CanvasGroup m_BgRoot_CanvasGroup;
        [HideInInspector] public UnityEngine.GameObject  m_gachaMultiBtnStop_GameObject;
        [HideInInspector] public UnityEngine.UI.Text     m_gachaMultiBtnText_Text;
        [HideInInspector] public UnityEngine.RectTransform m_seaShellImg_RectTransform;
        [HideInInspector] public UnityEngine.Animator    m_Dashu_Animator;
        [HideInInspector] public UnityEngine.UI.Image    m_Bg_Image;
        [HideInInspector] public UnityEngine.GameObject  m_bigRewardRole_GameObject;
        [HideInInspector] public UnityEngine.UI.Text     m_bigRewardCoinTxt_Text;
        [HideInInspector] public UnityEngine.GameObject  m_GuideComment_GameObject;
        [HideInInspector] public UnityEngine.GameObject  m_bigRewardCoin_GameObject;
        [HideInInspector] public UnityEngine.RectTransform m_gachaSingleBtn_RectTransform;
        [HideInInspector] public UnityEngine.RectTransform m_Designation_RectTransform;
        [HideInInspector] public UnityEngine.RectTransform m_ui_node_role_RectTransform;
        [HideInInspector] public UnityEngine.GameObject  m_RoleArea_GameObject;
        /// <summary>
        /// Raycasts are turned off for the whole draw animation. They are turned back on by the
        /// sequence's last callback, by StopGacha and by GachaFail.
        /// </summary>
        [HideInInspector] public InvisibleGraphic        m_RoleArea_InvisibleGraphic;
        /// <summary>
        /// Shown only while the role celebration plays: about 10.55 seconds from PlayShow through
        /// PlayRelax.
        /// </summary>
        [HideInInspector] public UnityEngine.GameObject  m_Mask_GameObject;

        /// <summary>
        /// Holds the remaining-time countdown. RefreshView stops and replaces it, so only one
        /// countdown ever writes the open-time text, and OnDestroy stops it.
        /// </summary>
        private Coroutine _tCoroutine;
        private Coroutine coroutine;
        /// <summary>
        /// Watchdog started with each draw request and stopped when a result or failure arrives. If
        /// it lasts its full ten real seconds, StopGacha ends the draw.
        /// </summary>
        private Coroutine timeOutCoroutine;
        /// <summary>
        /// While true, OnButtonClick accepts only the rule button and the continuous button. In
        /// continuous mode it stays true between rounds, so other buttons remain blocked for the
        /// whole run.
        /// </summary>
        private bool _isAnimationPlaying;
        private bool _isFullyCollect;
        /// <summary>
        /// Set by HuntSuccess when the result carries a prize item other than chips. DoAnimation's
        /// single path or ShowRoleGainAnimation clears it after the role celebration.
        /// </summary>
        private bool _isGetRole;
        /// <summary>
        /// The reward root's resting x, captured once in InitView so the draw animation can slide
        /// the root back to it.
        /// </summary>
        private float _currentPosX;
        private RoleController _role;
        /// <summary>
        /// Buckets of pond slot indices keyed by reward kind. Example: a draw whose slots 1 and 4
        /// hold fish:2 leaves fish:2 = [1, 4]. The buckets are cleared before each draw and after a
        /// stop.
        /// </summary>
        private Dictionary<string, List<int>> _rewardList = new Dictionary<string, List<int>>();
        /// <summary>
        /// Effect objects turned on during a draw. The next DoAnimation hides them and empties the
        /// list.
        /// </summary>
        private readonly List<GameObject> _effList = new List<GameObject>();
        private readonly List<Text> _textList = new List<Text>();
        /// <summary>
        /// Cleared when a single draw starts or when the player stops a continuous run. The final
        /// sequence callback reads it to choose between another round and StopGacha.
        /// </summary>
        private bool _shouldContinue = true;

        public override void initView()
        {
            // InitUi runs after the base setup. InitView and every handler read the fields it
            // binds, so binding must come first.
            base.initView();
            //组件初始化
            InitUi();
        }

        public void InitUi()
        {
            // Binds fields by position. Each CurrentObject call returns the next entry of the
            // component list, so this assignment order must match that list exactly; a shift makes
            // the "as" casts yield null or the wrong object.
            UIRuntimeComponents ui= gameObject.GetComponent<UIRuntimeComponents>();
            // Rewinds the component cursor so the first CurrentObject returns the first entry.
            ui.Reset();
                m_openTimeTxt_Text = ui.CurrentObject() as UnityEngine.UI.Text;
                m_seaShellTxt_Text = ui.CurrentObject() as UnityEngine.UI.Text;
                m_FishlReward_RectTransform = ui.CurrentObject() as UnityEngine.RectTransform;
                m_redPoint_GameObject = ui.CurrentObject() as UnityEngine.GameObject;
                m_FishRewardRoot_RectTransform = ui.CurrentObject() as UnityEngine.RectTransform;
                m_FishPondRoot_RectTransform = ui.CurrentObject() as UnityEngine.RectTransform;
                m_Tail1_GameObject = ui.CurrentObject() as UnityEngine.GameObject;
                m_Tail2_GameObject = ui.CurrentObject() as UnityEngine.GameObject;
                m_Tail3_GameObject = ui.CurrentObject() as UnityEngine.GameObject;
                m_seaShellGetEff_GameObject = ui.CurrentObject() as UnityEngine.GameObject;
                m_DesignationEff_GameObject = ui.CurrentObject() as UnityEngine.GameObject;
                m_txtCoin_Text = ui.CurrentObject() as UnityEngine.UI.Text;
                m_txtDiamond_Text = ui.CurrentObject() as UnityEngine.UI.Text;
                m_txtTicket_Text = ui.CurrentObject() as UnityEngine.UI.Text;
                m_Reward_RectTransform = ui.CurrentObject() as UnityEngine.RectTransform;
                m_ContentRoot_CanvasGroup = ui.CurrentObject() as UnityEngine.CanvasGroup;
                m_BgRoot_CanvasGroup = ui.CurrentObject() as UnityEngine.CanvasGroup;
                m_gachaMultiBtnStop_GameObject = ui.CurrentObject() as UnityEngine.GameObject;
                m_gachaMultiBtnText_Text = ui.CurrentObject() as UnityEngine.UI.Text;
                m_seaShellImg_RectTransform = ui.CurrentObject() as UnityEngine.RectTransform;
                m_Dashu_Animator = ui.CurrentObject() as UnityEngine.Animator;
                m_Bg_Image = ui.CurrentObject() as UnityEngine.UI.Image;
                m_bigRewardRole_GameObject = ui.CurrentObject() as UnityEngine.GameObject;
                m_bigRewardCoinTxt_Text = ui.CurrentObject() as UnityEngine.UI.Text;
                m_GuideComment_GameObject = ui.CurrentObject() as UnityEngine.GameObject;
                m_bigRewardCoin_GameObject = ui.CurrentObject() as UnityEngine.GameObject;
                m_gachaSingleBtn_RectTransform = ui.CurrentObject() as UnityEngine.RectTransform;
                m_Designation_RectTransform = ui.CurrentObject() as UnityEngine.RectTransform;
                m_ui_node_role_RectTransform = ui.CurrentObject() as UnityEngine.RectTransform;
                m_RoleArea_GameObject = ui.CurrentObject() as UnityEngine.GameObject;
                m_RoleArea_InvisibleGraphic = ui.CurrentObject() as InvisibleGraphic;
                m_Mask_GameObject = ui.CurrentObject() as UnityEngine.GameObject;
        }


        #region Button
        /// <summary>
        /// 按钮列表
		///添加按钮事件方式： m_XXX_MButton.AddClickListener(OnButtonClick);
        /// </summary>
        	private enum MButtonEventID
	{ 
	    /// <summary>
	    /// These values are the eventID numbers that OnButtonClick switches on. Changing one here
	    /// without changing its case breaks that button.
	    /// </summary>
	    BackGround = 1,
	    RoleArea = 2,
	    closeBtn = 3,
	    ruleBtn = 4,
	    btn_coin = 5,
	    btn_diamond = 6,
	    btn_ticket = 7,
	    _gachaSingleBtn = 8,
	    _gachaMultiBtn = 9,
	    seaShell = 10,
	    Designation = 11,
	    _detailBtnText = 12,
	}
        
        /// <summary>
        /// Replaced in RegisterButton by the component's own list instance.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

		private void RegisterButton()
        {
			UIRuntimeComponents ui = gameObject.GetComponent<UIRuntimeComponents>();
			// This takes the component's list itself, not a copy, so later removals also change
			// the component's list. For the same reason, the Contains check in AddButtonListener
			// finds each button already present and never adds it twice.
			ButtonList = ui.ButtonList;                 //修改传入控件类型写这里
            // Null entries are skipped. Each remaining button gets OnButtonClick as its only
            // listener.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton v = ButtonList[i];
                if (v != null)
                {
                    AddButtonListener(v);
                }
            }
        }

        private void UnRegisterButton()
        {
            // Walks downward because RemoveButtonListener removes entries from this same list
            // during the loop; going down keeps the indices still to be visited in place.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton v = ButtonList[i];
                if (v != null)
                {
                    RemoveButtonListener(v);
                }
            }
            // Empties the list and releases its spare capacity. As the list is shared, the
            // component's list ends up empty too.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// 添加Button监听事件,并增加到Button列表
        /// </summary>
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            // A null button is ignored. The Contains check keeps ButtonList free of duplicates.
            if (mButton == null ) return;
            if (!ButtonList.Contains(mButton)) ButtonList.Add(mButton);
            // All listeners are removed first so repeated calls never stack handlers, and a click
            // calls OnButtonClick exactly once.
            mButton.RemoveAllListeners();
            mButton.AddListener(OnButtonClick);
        }

        /// <summary>
        /// 移除Button监听事件,并从Button列表中删除
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // Clears the onClick listeners, then drops the button from ButtonList. A button
                // that is not in the list is only cleared.
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        #endregion

        protected override void Awake()
        {
            // Order matters: InitView reads the bound component fields and the base result, and
            // RegisterButton needs the UIRuntimeComponents button list. Both calls come after the
            // base setup.
            base.Awake();
            InitView();
            RegisterButton();
			// Stops any playing voice clips before this screen's background music and effects
			// start.
			SoundMgr.Instance.StopAllVoice(); 
            EventCenter.Instance.SendEvent((int)GameEvent.ReportEventSkyStackingSdk, "huodong_baojirenshenguo");

        }

        /// <summary>
        /// Teardown reverses Awake: it drops button listeners, clears the manager's data, sends the
        /// closing report event and stops the countdown coroutine.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            MonoSingleton<FeedMonkeyMgr>.Instance.ClearData();
            EventCenter.Instance.SendEvent((int)GameEvent.ReportEventSkyStackingSdk, "hall");
            if (_tCoroutine != null)
                StopCoroutine(_tCoroutine);
        }

        public override void OnAddListener()
        {
            // Each handler registered here must be unregistered in OnRemoveListener with the same
            // event and delegate; otherwise a closed view would still receive these events.
            EventCenter.Instance.Register((int) GameEvent.UpdateUserInfo, UpdateUserDataInfo);
            EventCenter.Instance.Register((int) GameEvent.FeedMonkeyBase, RefreshView);
            EventCenter.Instance.Register((int) GameEvent.FeedMonkeyHuntSuccess, HuntSuccess);
            EventCenter.Instance.Register((int) GameEvent.GachaFail, GachaFail);
        }

        public override void OnRemoveListener()
        {
            // Mirrors OnAddListener one for one.
            EventCenter.Instance.Unregister((int) GameEvent.UpdateUserInfo, UpdateUserDataInfo);
            EventCenter.Instance.Unregister((int) GameEvent.FeedMonkeyBase, RefreshView);
            EventCenter.Instance.Unregister((int) GameEvent.FeedMonkeyHuntSuccess, HuntSuccess);
            EventCenter.Instance.Unregister((int) GameEvent.GachaFail, GachaFail);
        }

        private void InitView()
        {
            // Captured before any tween moves the root, so DoAnimation can return it to this x.
            _currentPosX = m_FishRewardRoot_RectTransform.localPosition.x;
            // From() tweens alpha from 0 up to the current value, which fades content and
            // background in over 0.3 seconds.
            m_ContentRoot_CanvasGroup.DOFade(0, 0.3f).From();
            m_BgRoot_CanvasGroup.DOFade(0, 0.3f).From();
            SoundMgr.Instance.PlayBGAudio(ActivityConfig.BgmDic["20240415"], true, true);
            // Runs before the buckets are created; RefreshView does not read _rewardList.
            RefreshView();
            // Dictionary.Add throws on a duplicate key, so InitView must run once per instance.
            // DoAnimation and FlyGourd/FlyGinseng index these keys directly, so every key they use
            // must be created here.
            _rewardList.Add("ginseng", new List<int>());
            _rewardList.Add("gourd", new List<int>());
            _rewardList.Add("fish:0", new List<int>());
            _rewardList.Add("fish:1", new List<int>());
            _rewardList.Add("fish:2", new List<int>());
            _rewardList.Add("fish:3", new List<int>());
            _rewardList.Add("fish:4", new List<int>());
            _rewardList.Add("other", new List<int>());
            // The guide appears when the stored key is missing (default "0") or holds another
            // user's ID. CloseGuide stores the current ID, so each user on a device sees it once.
            if (PlayerPrefs.GetString("FeedMonkey312", "0") == "0" ||
                PlayerPrefs.GetString("FeedMonkey312") != UserData.Instance.userId.ToString())
            {
                // Attaches the guide behaviour at runtime and gives it this view before showing
                // it.
                m_GuideComment_GameObject.AddComponent<ActivityFeedMonkeyGuideComment312>().SetView(this);
                m_GuideComment_GameObject.SetActiveEx(true);
            }

            // The role prefab is loaded only if the role node is empty, so a role that already
            // exists there is reused and never duplicated.
            if (m_ui_node_role_RectTransform.childCount == 0)
            {
                StartCoroutine(LoadRole());
            }
            
            // Two chained async loads: the effect camera goes under this view, then the
            // post-process prefab goes under that camera. The second load starts only after the
            // first finishes.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), (pref =>
            {
                GameObject effectCameraObj = Instantiate(pref as GameObject, transform);
                // The instantiated camera's CameraSetting component, if present, is disabled right
                // away.
                if (effectCameraObj.TryGetComponent(out CameraSetting camera))
                {
                    camera.enabled = false;
                }

                MonoSingleton<ResourceMgr>.Instance.LoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject),
                    (o => { Instantiate(o as GameObject, effectCameraObj.transform); }));
            }));
        }

        private IEnumerator LoadRole()
        {
            // Waits 0.2 seconds before loading. The base result must exist by then, because the
            // next line reads it without a null check.
            yield return new WaitForSeconds(0.2f);
            string supreme = MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.supreme;
            GameCommon.LoadRole2D(m_ui_node_role_RectTransform, supreme,
                (go =>
                {
                    // Once the role object exists, the canvas sort order is reset so the new role
                    // renders in the right layer.
                    gameObject.GetComponent<UICanvas>().ResetOrderArrayAfterInitView();
                    var role = go.GetComponent<RoleController>();
                    _role = role;
                    // The dispatcher is added on every successful load, so LoadRole must not run
                    // twice for one view.
                    m_RoleArea_GameObject.AddComponent<ParentEventDispatcher>();
                    // The role plays its show animation only if the loaded object has a
                    // RoleController; _role is set either way.
                    if (role)
                    {
                        role.PlayShow();
                        role.SetCurrentActionDataToBase();
                    }
                }), false);
        }

        public override void OnButtonClick(MButton mButton)
        {
            // Null buttons and clicks that HasBeenClicked reports are dropped before any state
            // changes.
            if (mButton == null || mButton.HasBeenClicked())
                return;
            
            // During an animation only eventID 9 (continuous/stop) and 4 (rules) get through;
            // every other button shows a wait tip and returns.
            if (_isAnimationPlaying)
            {
                if (mButton.eventID != 9 && mButton.eventID != 4)
                {
                    GameCommon.ShowTips("请稍候~");
                    return;
                }
            }
            else
            {
                // With no animation running, any accepted click first clears the previous result
                // slots and fades the dimmed background.
                HideRewards();
            }
            // Cases follow MButtonEventID. IDs 0 and 11 do nothing, and IDs 1 and 2 have no case,
            // so those clicks have no effect.
            switch (mButton.eventID)
            {
                case 0:
                    break;
                // Closes this window and then asks ActivityCollectionMgr to refresh its collection
                // info.
                case 3: //closeBtn
                    CloseView();
                    break;
                case 4: //ruleBtn ，规则
                    Singleton<ActivityCollectionMgr>.Instance.OpenRuleView("feedMonkey");
                    break;
                case 5: //btn_coin
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
                    break;
                case 6: //btn_diamond
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                    break;
                case 7: //btn_ticket
                    // The ticket button opens the ticket shop with 1 as the starting value.
                    OpenShopView(1);
                    break;
                case 12: //_detailBtnText ，明细
                    // The detail window gets the VIP bonus list, which is null when no base result
                    // exists, before InitContent builds it.
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameDetailView>(view =>
                    {
                        ((UITurntableGameDetailView)view).vipBonusList = MonoSingleton<FeedMonkeyMgr>.Instance
                            .FeedMonkeyBasePackageResult?.vipK;
                        ((UITurntableGameDetailView)view).InitContent();
                    });
                    break;
                case 8: //_gachaSingleBtn
                    // With zero tickets the shop opens instead of a draw. Either way the guide is
                    // dismissed afterwards.
                    if (UserData.Instance.raffleCoin == 0)
                    {
                        OpenShopView(1);
                    }
                    else
                    {
                        // The request goes out first, then any old watchdog is stopped before a
                        // new one starts, so only one timeout can ever fire.
                        MonoSingleton<FeedMonkeyMgr>.Instance.SendReqGacha("single");
                        StopTimeOut();
                        _isAnimationPlaying = true;
                        timeOutCoroutine = StartCoroutine(TimeOut());
                    }

                    // Runs for both outcomes of this button, including the shop path.
                    CloseGuide();
                    break;
                case 9: //_gachaMultiBtn
                    // Three states. Mid-run with continuation allowed means the player asks to
                    // stop: continuation is cleared, and the round still playing ends through
                    // StopGacha in its last callback. Idle means a new continuous run starts.
                    // Anything else shows the wait tip.
                    if (_isAnimationPlaying && _shouldContinue)
                    {
                        // The multi-button label is restored and the stop marker hidden right
                        // away, even though the current round keeps playing.
                        _shouldContinue = false;
                        m_gachaMultiBtnText_Text.text = "连续敲";
                        m_gachaMultiBtnStop_GameObject.SetActiveEx(false);
                    }
                    else if (!_isAnimationPlaying && _shouldContinue)
                    {
                        // Starts a continuous run. There is no ticket check here, unlike the
                        // single button.
                        HideRewards();
                        _isAnimationPlaying = true;
                        MonoSingleton<FeedMonkeyMgr>.Instance.SendReqGacha("continuous");
                        StopTimeOut();
                        timeOutCoroutine = StartCoroutine(TimeOut());
                    }
                    else
                    {
                        // Reached while a single draw is animating, because HuntSuccess clears
                        // _shouldContinue for single draws.
                        GameCommon.ShowTips("请稍候~");
                    }

                    break;
                case 10: //seaShell
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISeaShellProgressView>();
                    // Sends an analytics event with a fixed argument list after opening the
                    // progress window.
                    string[] eventArgs = new string[] { "card1", "feed_money", "card2", "hulu" }; 
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "activity_collection", eventArgs);
                    break;
                case 11: //Designation
                    break;
            }
        }


        private void CloseGuide()
        {
            // Acts only if the guide is showing, so the stored user ID is written once per
            // dismissal.
            if (m_GuideComment_GameObject.activeSelf)
            {
                m_GuideComment_GameObject.SetActiveEx(false);
                PlayerPrefs.SetString("FeedMonkey312", UserData.Instance.userId.ToString());
            }
        }

        private void OpenShopView(int initialVal)
        {
            // initialVal sets the buy view's starting quantity. product is null when no base
            // result exists.
            UIFestivalZPBuyViewData viewData = new UIFestivalZPBuyViewData
            {
                initialVal = initialVal,
                product = MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult?.productInfo
            };

            // No open callback is given; the view data travels as the second argument.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFestivalZPBuy>(null, viewData);
        }

        private void HuntSuccess()
        {
            QDebug.Log("抽奖成功");
            // Reads the latest draw result from the manager. Its method field decides whether a
            // round animates or the run ends.
            var data = MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyGachaGetPackageResult;
            // single and continuous share the animation path. stop goes to the wind-down, and any
            // other method is ignored.
            switch (data.method)
            {
                case "single":
                case "continuous":
                    StopTimeOut();
                    // A continuous result switches the multi button into its stop state. A single
                    // result clears continuation, which blocks the multi button until the
                    // sequence's last callback restores it.
                    if (string.Equals(data.method, "continuous"))
                    {
                        m_gachaMultiBtnText_Text.text = "停止";
                        m_gachaMultiBtnStop_GameObject.SetActiveEx(true);
                    }
                    else
                    {
                        _shouldContinue = false;
                    }

                    // Any prize item other than chips flags the role celebration. Example: a prize
                    // itemId of "user:chip" leaves the flag false.
                    if (data.supreme != null && !string.IsNullOrEmpty(data.supreme.itemId) && !string.Equals(data.supreme.itemId, "user:chip"))
                    {
                        _isGetRole = true;
                    }
                    // The ticket counter shows the count from this result rather than UserData.
                    m_txtTicket_Text.text = GameCommon.ConvertLongNum2DisplayStrNew((long) data.raffleCoinCount);
                    // Maps the method to DoAnimation's flag: continuous gives 1, single gives 0.
                    DoAnimation(data.method == "continuous" ? 1 : 0);
                    break;
                case "stop":
                    // A stop result ends the continuous run with the summary animation and the
                    // final reward popup.
                    StopGachaAnimation(data);
                    break;
            }
        }

        private void StopGachaAnimation(FeedMonkeyGachaRewardPackageResult result)
        {
            // Stops any pending animation coroutine and the watchdog before building the closing
            // sequence.
            if (coroutine != null)
                StopCoroutine(coroutine);
            StopTimeOut();
            // Silences the draw-result voice so it does not overlap the summary effects.
            SoundMgr.Instance.StopVoice("gacha_result");
            Sequence seq = DOTween.Sequence();
            // Replays the accumulated multipliers only when historyGain has entries.
            // historyGain[i] is read for every row index, so it needs at least as many entries as
            // there are rows.
            if (MonoSingleton<FeedMonkeyMgr>.Instance.historyGain != null &&
                MonoSingleton<FeedMonkeyMgr>.Instance.historyGain.Count > 0)
            {
                // Adds 0.4 seconds for each row with a gain. Example: gains [0, 2, 0, 5] make a
                // 0.8-second interval before the role and reward steps.
                float localTotalDuration = 0;
                _isAnimationPlaying = true;
                for (int i = m_FishlReward_RectTransform.childCount - 1;
                     i > -1;
                     i--)
                {
                    // Rows are walked from last to first. A row without UIRuntimeComponents is
                    // skipped.
                    if (m_FishlReward_RectTransform.GetChild(i).TryGetComponent(out UIRuntimeComponents ui))
                    {
                        // Copied because C# shares one for-loop variable across iterations;
                        // without the copy, the delayed callback would read the final value of i.
                        int i1 = i;
                        ui.Reset();
                        // The first slot is the count text that RefreshView fills. It is skipped
                        // here so the remaining slots line up with RefreshLeftTable's reads.
                        ui.CurrentObject();
                        var m_Eff_GameObject = ui.CurrentObject() as GameObject;
                        var m_multiTxt_Text = ui.CurrentObject() as Text;
                        var m_FishIconShadow1_GameObject = ui.CurrentObject() as GameObject;
                        var m_FishIconShadow2_GameObject = ui.CurrentObject() as GameObject;
                        var m_FishIconShadow3_GameObject = ui.CurrentObject() as GameObject;
                        var m_seaShellGetEff_GameObject = ui.CurrentObject() as GameObject;
                        var m_seaShellGetEff2_GameObject = ui.CurrentObject() as GameObject;
                        var m_seaShellGetEff3_GameObject = ui.CurrentObject() as GameObject;
                        // A row with a gain gets its effects shown and its multiplier rolled up
                        // from x1. A row without a gain is reset to shadows and a blank
                        // multiplier.
                        if (MonoSingleton<FeedMonkeyMgr>.Instance.historyGain[i] > 0)
                        {
                            localTotalDuration += 0.4f;
                            // Every gaining row is scheduled at the same 0.1-second delay, so
                            // their effects start together even though the interval grows per row.
                            Timer.DelayCallBack(0.1f, (_) =>
                            {
                                m_FishIconShadow1_GameObject.SetActiveEx(false);
                                m_FishIconShadow2_GameObject.SetActiveEx(false);
                                m_FishIconShadow3_GameObject.SetActiveEx(false);
                                m_seaShellGetEff_GameObject.SetActiveEx(true);
                                m_seaShellGetEff2_GameObject.SetActiveEx(true);
                                m_seaShellGetEff3_GameObject.SetActiveEx(true);
                                m_Eff_GameObject.SetActiveEx(true);
                                SoundMgr.Instance.PlayVoice("zgbc_scoreRefresh");
                                // fromZero makes the roll count through every step. Example: a
                                // gain of 3 shows x1, x2, x3.
                                StartCoroutine(DoRollingWord(
                                    MonoSingleton<FeedMonkeyMgr>.Instance.historyGain[i1], m_multiTxt_Text, true));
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

                // Gives the rolling multipliers time to play before the role celebration or the
                // reward popup.
                seq.AppendInterval(localTotalDuration);
            }

            // Appends the role celebration only if a prize was flagged; otherwise the sequence
            // continues straight to the last callback.
            ShowRoleGainAnimation(seq);
            seq.AppendCallback(() =>
            {
                // When tickets run out, the shop opens with 10 as the starting value: at once if
                // there is no reward, or after the reward popup closes if there is one.
                if (UserData.Instance.raffleCoin == 0)
                {
                    if (result.reward == null || result.reward.Count == 0)
                    {
                        OpenShopView(10);
                    }
                    else
                    {
                        // The close callback opens the shop and then closes the reward popup.
                        MonoSingleton<FeedMonkeyMgr>.Instance.ShowRewardFeedMonkey(result.reward, () =>
                        {
                            OpenShopView(10);
                            UIRewardPopupsMgr.Instance.CloseWindowNormal();
                        });
                    }
                }
                else
                {
                    MonoSingleton<FeedMonkeyMgr>.Instance.ShowRewardFeedMonkey(result.reward, null);
                }

                // The buckets are emptied so the next draw starts with no leftover slot indices.
                foreach (var item in _rewardList)
                {
                    item.Value.Clear();
                }

                // Requests fresh base data, then puts the multi button back in its idle state and
                // clears both flags so new draws are accepted.
                MonoSingleton<FeedMonkeyMgr>.Instance.SendBaseReq();
                m_gachaMultiBtnText_Text.text = "连续敲";
                m_gachaMultiBtnStop_GameObject.SetActiveEx(false);
                HideRewards();
                // Clearing these flags last means no click can start a draw while the closing
                // steps above are still running.
                _isAnimationPlaying = false;
                _shouldContinue = true;
            });
            seq.Play();
        }

        private void RefreshView()
        {
            // The currency counters update even when no base result has arrived yet; everything
            // below needs the base result.
            UpdateUserDataInfo();

            if (MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult != null)
            {
                // The old countdown is stopped before a new one starts, so repeated refreshes
                // never leave two coroutines writing the same text.
                if (_tCoroutine != null)
                    StopCoroutine(_tCoroutine);
                _tCoroutine = StartCoroutine(GameCommon.IELeftTimeCountdown(m_openTimeTxt_Text,
                    MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.endTime, "剩余时间："));

                // Example: with ginsengCount 2 and five slots, slots 0 and 1 are active and slots
                // 2 to 4 are hidden.
                for (int i = 0; i < m_Reward_RectTransform.childCount; i++)
                {
                    m_Reward_RectTransform.GetChild(i).gameObject.SetActiveEx(i <
                        MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.ginsengCount);
                }


                for (int i = 0; i < m_FishlReward_RectTransform.childCount; i++)
                {
                    if (m_FishlReward_RectTransform.GetChild(i).TryGetComponent(out UIRuntimeComponents ui))
                    {
                        // Rows beyond rewardTable.Count keep their old text. The count comes from
                        // the first reward of each table entry, so each entry needs at least one
                        // reward.
                        if (i <
                            MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.rewardTable.Count)
                        {
                            ui.Reset();
                            // Reads only the first component slot of the row, the count text.
                            // RefreshLeftTable and StopGachaAnimation skip this slot.
                            var m_Txt_Text = ui.CurrentObject() as Text;
                            var count = MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult
                                .rewardTable[i]
                                .rewards[0].count;
                            m_Txt_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(count);
                        }
                    }
                }

                // The shell progress text and red point depend on the same base result, so they
                // are refreshed here too.
                RefreshGroud();

                // supremeHasGot 0 shows the role prize and 1 shows the coin prize; any other value
                // hides both.
                m_bigRewardRole_GameObject.SetActiveEx(
                    MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.supremeHasGot == 0);
                m_bigRewardCoin_GameObject.SetActiveEx(
                    MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.supremeHasGot == 1);
                // The chip count text is set whatever the value of supremeHasGot.
                m_bigRewardCoinTxt_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(
                    MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.supremeChips.count);
            }
        }

        private void RefreshGroud()
        {
            // The current shell count. The progress text compares it with the reward thresholds
            // below.
            int shellCount =
                MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.gourdInfo.count;
            // The last threshold is the overall maximum, so gourdRewards must not be empty.
            int max = MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.gourdInfo.gourdRewards[
                MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.gourdInfo.gourdRewards.Count -
                1].exp;

            int tmp = max;

            // Picks the first threshold that is still above the count or not yet claimed; if none
            // matches, the maximum stays. Example: thresholds 10/30/60 with only 10 claimed and a
            // count of 12 give a target of 30.
            foreach (var temp in MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.gourdInfo
                         .gourdRewards
                         .Where(t => shellCount < t.exp || t.recv == 0))
            {
                tmp = temp.exp;
                break;
            }

            // The shown count is capped at the maximum. Example: a count of 70 with all of
            // 10/30/60 claimed shows "60/60".
            m_seaShellTxt_Text.text = $"{(shellCount > max ? max : shellCount)}/{tmp}";
            // The red point is shown only when redPoint is exactly 1.
            m_redPoint_GameObject.SetActiveEx(MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult
                .gourdInfo.redPoint == 1);
        }

        /// <summary>
        /// 更新等级，经验，货币
        /// </summary>
        private void UpdateUserDataInfo()
        {
            // Diamonds and chips use one number formatter and tickets use the other, the same one
            // used for the ticket text in HuntSuccess.
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            m_txtTicket_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(UserData.Instance.raffleCoin);
        }

        private void CloseView()
        {
            // The window closes first, then the collection info is requested.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFeedMonkeyView>();
            Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
        }

        private IEnumerator TimeOut()
        {
            // Realtime wait, so a changed Time.timeScale does not stretch or shrink the ten
            // seconds.
            yield return new WaitForSecondsRealtime(10);
            StopGacha();
        }

        private void StopGacha()
        {
            // Both flags and role-area raycasts are reset first, so the view accepts input even if
            // the follow-up request fails.
            _shouldContinue = true;
            _isAnimationPlaying = false;
            m_RoleArea_InvisibleGraphic.raycastTarget = true;
            // A single draw has nothing to stop, so its stored reward is shown and base data is
            // requested. A continuous run sends stop, and that result comes back through
            // HuntSuccess into StopGachaAnimation.
            if (string.Equals(MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyGachaGetPackageResult.method, "single"))
            {
                MonoSingleton<FeedMonkeyMgr>.Instance.ShowRewardFeedMonkey(MonoSingleton<FeedMonkeyMgr>.Instance
                    .FeedMonkeyGachaGetPackageResult.reward, null);
                MonoSingleton<FeedMonkeyMgr>.Instance.SendBaseReq();
            }
            else
            {
                // The stop result's method is "stop", which HuntSuccess routes to the closing
                // animation.
                MonoSingleton<FeedMonkeyMgr>.Instance.SendReqGacha("stop");
            }
        }

        /// <summary>
        /// 打地鼠动画
        /// </summary>
        private void DoAnimation(int isMulti)
        {
            // Resets everything from the previous round before the new result is sorted into
            // buckets.
            foreach (var item in _rewardList)
            {
                item.Value.Clear();
            }
            
            HideRewards();


            // Hides the effects the last round turned on. The list is then emptied so later rounds
            // do not hide them again.
            foreach (var item in _effList)
            {
                item.SetActiveEx(false);
            }

            _effList.Clear();
            // The old history is cleared and then replaced by this result's formulaState a few
            // lines below.
            MonoSingleton<FeedMonkeyMgr>.Instance.historyGain?.Clear();
            foreach (var item in _textList)
            {
                item.transform.localScale = Vector3.zero;
            }
            _textList.Clear();
             
            
            // The buckets are empty at this point, so every row falls into RefreshLeftTable's
            // reset branch.
            for (int i = 0; i < m_FishlReward_RectTransform.childCount; i++)
            {
                RefreshLeftTable(i);
            }

            List<int> soundTypeList = new List<int>();
            // Setting the flag again here also covers rounds that a continuous run starts
            // automatically.
            _isAnimationPlaying = true;
            
            // The role area stops taking raycasts until the sequence's last callback turns them
            // back on.
            m_RoleArea_InvisibleGraphic.raycastTarget = false;
            // The slide distance is half the layer width plus half the root width. Example: a
            // 1920-wide layer and a 400-wide root give 1160, which moves a root centred in the
            // layer just past the left edge.
            var distance = MonoSingleton<DDZUIMgr>.Instance.GetLayerSize().x / 2f +
                           m_FishRewardRoot_RectTransform.sizeDelta.x / 2f;
            // Keeps this round's multipliers for StopGachaAnimation, which replays them when the
            // run ends.
            MonoSingleton<FeedMonkeyMgr>.Instance.historyGain = MonoSingleton<FeedMonkeyMgr>.Instance
                .FeedMonkeyGachaGetPackageResult.formulaState;
            for (int i = 0; i < m_FishPondRoot_RectTransform.childCount; i++)
            {
                // Slot i uses the first child of pond child i. Slots without UIRuntimeComponents,
                // without an ItemImg, or beyond detail.Count are skipped and add no sound type.
                Transform node = m_FishPondRoot_RectTransform.GetChild(i).GetChild(0);
                if (node.TryGetComponent(out UIRuntimeComponents ui))
                {
                    Image itemImg;
                    if (ui.TryGetComponentByName("ItemImg", out itemImg))
                    {
                        // detail[i] describes pond slot i, so the pond slots and the result detail
                        // must share one order.
                        if (i < MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyGachaGetPackageResult.detail.Count)
                        {
                            int type;
                            string itemId =
                                MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyGachaGetPackageResult.detail[i]
                                    .itemId;
                            // type chooses both the background variant and the sound: ginseng is 6
                            // and the gourd is 5.
                            if (itemId.Contains("ginseng"))
                            {
                                type = 6;
                                GameCommon.LoadImage(itemImg, "Extend/Minigame/FeedMonkey312/Atlas/Main/bjrsg_item_rsg.png");
                                _rewardList["ginseng"].Add(i);
                            }
                            else if (string.CompareOrdinal(itemId,
                                         MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.gourdInfo
                                             .itemId) ==
                                     0)
                            {
                                // The gourd match is an exact ordinal comparison with the gourd
                                // itemId in the base result.
                                type = 5;
                                GameCommon.LoadImage(itemImg, "Extend/Minigame/FeedMonkey312/Atlas/Main/bjrsg_item_hulu.png");
                                _rewardList["gourd"].Add(i);
                            }
                            else if (itemId.StartsWith("fish"))
                            {
                                // The number after "fish:" becomes both the type and the bucket
                                // key. It must parse as an integer and lie between 0 and 4,
                                // because only fish:0 to fish:4 exist in _rewardList.
                                int index = int.Parse(MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyGachaGetPackageResult
                                    .detail[i].itemId
                                    .Replace("fish:", ""));
                                type = index;
                                GameCommon.LoadImageByItemId(itemImg, "item", itemId, "imagePath");
                                // Example: "fish:3" sets type 3, loads that item's image and adds
                                // the slot to fish:3.
                                _rewardList[$"fish:{index}"]?.Add(i);
                            }
                            else
                            {
                                // Any other item gets type 2. Only the chip and "item:6666" ids
                                // load an icon and join the other bucket.
                                type = 2;
                                if (itemId == "user:chip")
                                {
                                    GameCommon.LoadImage(itemImg, "Extend/Minigame/FeedMonkey312/Atlas/Main/zgbc_icon_prop_level_coin.png");
                                    _rewardList["other"]?.Add(i);
                                }
                                else if(itemId == "item:6666")
                                {
                                    GameCommon.LoadImage(itemImg, "Extend/Minigame/FeedMonkey312/Atlas/Main/zgbc_icon_prop_level_xingdou.png");
                                    _rewardList["other"]?.Add(i);
                                }
                            }

                            // Shows only the background child whose index equals type, and only
                            // when that index exists. Otherwise the children keep their previous
                            // state.
                            if (type < node.GetChild(0).childCount)
                            {
                                for (int j = 0; j < node.GetChild(0).childCount; j++)
                                {
                                    node.GetChild(0).GetChild(j).gameObject
                                        .SetActiveEx(type == j);
                                }
                            }
                            // The sound type is later read by pond slot index, so it lines up only
                            // when every slot up to the last one read here added a type.
                            soundTypeList.Add(type);
                        }
                    }
                }
            }

            // Intro of about 1.6 seconds: the root slides out, the role attacks, and after 0.8
            // seconds the target animator's hit flag is set.
            Sequence seq = DOTween.Sequence();
            // This slide starts from a callback, so the sequence does not wait for it. The slide
            // back below is appended, so the sequence waits for that one.
            seq.AppendCallback(() => { m_FishRewardRoot_RectTransform.DOLocalMoveX(-distance, 0.3f); });
            //飞出动画
            seq.AppendCallback(() => { _role.PlayAttack(0); });
            seq.AppendInterval(0.8f); //等待0.8秒
            seq.AppendCallback(() => { m_Dashu_Animator.SetBool("hit", true); });
            seq.AppendInterval(0.5f);
            seq.Append(m_FishRewardRoot_RectTransform.DOLocalMoveX(_currentPosX, 0.3f));

            // localTime is the 0.1-second step between slot reveals. flyTotalDuration adds up the
            // fly steps and starts at 0.2 seconds.
            float localTime = 0.1f, localTotalDuration = 0;
            float flyTotalDuration = 0.2f;

            float delay = 0.2f;
            float scaleDuration = 0.2f, duration = 0.4f;
            // isMulti 0 reveals slots one by one and schedules each fly step at its own offset;
            // isMulti 1 shows everything at once with fixed waits.
            if (isMulti == 0)
            {
                for (int i = 0; i < m_FishPondRoot_RectTransform.childCount; i++)
                {
                    int i1 = i;
                    // Slot i is scheduled at 0.1 × i seconds from this point. Example: nine slots
                    // appear at 0.0 to 0.8 seconds, and the interval below waits 0.9 seconds.
                    float time = localTotalDuration;

                    // All these callbacks sit at the same point in the sequence; only their own
                    // delays spread the slots apart.
                    seq.AppendCallback(() =>
                    {
                        GameCommon.DelayExecute(time, _ =>
                        {
                            // The first revealed slot also starts the 0.3-second background dim to
                            // 0.95 alpha.
                            if (i1 == 0)
                            {
                                m_Bg_Image.DOFade(0.95f, 0.3f);
                            }
                            m_FishPondRoot_RectTransform.GetChild(i1).GetChild(0).gameObject.SetActiveEx(true);
                            // Types below 3 (fish 0 to 2 and the other items) play the small
                            // sound; fish 3 and 4, the gourd and ginseng play the big one.
                            SoundMgr.Instance.PlayVoice(soundTypeList[i1] < 3 ? "zgbc_getRewardSmall" : "zgbc_getRewardBig");
                        });
                    });
                    localTotalDuration += localTime;
                }

                //等待所有的item全部发产出来
                seq.AppendInterval(localTotalDuration);

                // Slots in the other bucket pulse to 1.5× scale and back after a short delay,
                // which adds 0.4 seconds to the fly budget.
                if (_rewardList["other"].Count > 0)
                {
                    var localTime2 = 0.1f;
                    seq.AppendCallback(() =>
                    {
                        float tmpDelay = localTime2;
                        GameCommon.DelayExecute(tmpDelay,_ =>
                            {
                                foreach (var i in _rewardList["other"])
                                {
                                    int i1 = i;
                                    m_FishPondRoot_RectTransform.GetChild(i1).GetChild(0)
                                        .DOScale(Vector3.one * 1.5f, scaleDuration)
                                        .OnComplete(() => { m_FishPondRoot_RectTransform.GetChild(i1).GetChild(0).DOScale(Vector3.one, scaleDuration); })
                                        .SetDelay(delay / 2);
                                }
                            }
                        );
                    });

                    // This adds delay plus scaleDuration, 0.2 + 0.2 = 0.4 seconds.
                    flyTotalDuration += delay + scaleDuration;
                }

                // Rows are walked from last to first. The fish:i lookup here has no key check, so
                // this loop expects at most five rows (fish:0 to fish:4).
                for (int i = m_FishlReward_RectTransform.childCount - 1; i > -1; i--)
                {
                    int i1 = i;
                    float time = flyTotalDuration;
                    seq.AppendCallback(() =>
                    {
                        // Each row refresh is scheduled at the running total; the copies keep
                        // every callback bound to its own index and time.
                        Timer.DelayCallBack(time, _ => { RefreshLeftTable(i1); });
                    });
                    // A row whose fish appears three or more times gets 0.5 seconds instead of
                    // 0.1, leaving time for its effect. Example: with no other items and only
                    // fish:2 tripled, rows 4 to 0 refresh at 0.2, 0.3, 0.4, 0.9 and 1.0 seconds.
                    flyTotalDuration += _rewardList[$"fish:{i}"].Count > 2 ? localTime + 0.4f : localTime;
                }
                
                // The gourd fly runs after the rows; it takes about 0.7 seconds, within the 0.8
                // seconds added to the budget.
                if (_rewardList["gourd"].Count > 0)
                {
                    var localTime2 = flyTotalDuration;
                    seq.AppendCallback(() => GameCommon.DelayExecute(localTime2,_ => {
                        FlyGourdToShell(scaleDuration, duration, delay);
                    }));
                    flyTotalDuration += duration + delay + scaleDuration;
                }

                // The ginseng fly comes last and uses Tail1 with a single scale pulse.
                if (_rewardList["ginseng"].Count > 0)
                {
                    var localTime2 = flyTotalDuration;
                    seq.AppendCallback(() => GameCommon.DelayExecute(localTime2,_ => {
                        FlyGinsengToReward(m_Tail1_GameObject, false, scaleDuration, duration, delay);
                    }));
                    flyTotalDuration += duration + delay + scaleDuration;
                }
            }
            else
            {
                // Continuous rounds show every slot at once and play one sound: the big one if any
                // slot has a type above 2.
                seq.AppendCallback(() =>
                {
                    bool hasBig = false;
                    m_Bg_Image.DOFade(0.95f, 0.3f);
                    for (int i = 0; i < m_FishPondRoot_RectTransform.childCount; i++)
                    {
                        m_FishPondRoot_RectTransform.GetChild(i).GetChild(0).gameObject.SetActiveEx(true);
                        if (!hasBig && soundTypeList[i] > 2)
                        {
                            hasBig = true;
                        }
                    }
                    SoundMgr.Instance.PlayVoice(hasBig ? "zgbc_getRewardBig" : "zgbc_getRewardSmall");
                });
                // Short pause, then all rows refresh together instead of one by one.
                seq.AppendInterval(0.2f);
                //右侧飞走
                seq.AppendCallback(() =>
                {
                    for (int i = m_FishlReward_RectTransform.childCount - 1; i > -1; i--)
                    {
                        RefreshLeftTable(i);
                    }
                });
                seq.AppendInterval(0.3f); //等待0.3秒
                // The gourd fly starts 0.3 seconds after the row refresh, and the ginseng fly 0.3
                // seconds after that.
                seq.AppendCallback(() =>
                {
                    if (_rewardList["gourd"].Count > 0)
                    {
                        FlyGourdToShell(scaleDuration, duration, delay);
                    }
                });
                seq.AppendInterval(0.3f); //等待0.3秒
                if (_rewardList["ginseng"].Count > 0)
                {
                    // Two seconds cover the ginseng fly in continuous mode: 0.1 seconds of delay,
                    // 1.2 seconds of yoyo pulsing and 0.4 seconds of movement.
                    flyTotalDuration += 2f; //扩容动效
                    seq.AppendCallback(() =>
                    {
                        FlyGinsengToReward(m_Tail2_GameObject, true, scaleDuration, duration, delay);
                    });
                }
            }
            
            // Waits for every scheduled fly step. In continuous mode the total is 0.2 seconds, or
            // 2.2 seconds with ginseng.
            seq.AppendInterval(flyTotalDuration);

            // Continuous rounds skip the role celebration here; _isGetRole stays set, and
            // ShowRoleGainAnimation plays it when the run stops.
            if (isMulti == 1)
            {
                seq.AppendInterval(0.2f);
            }
            else
            {
                // The same three steps as ShowRoleGainAnimation: show, a 4.3-second wait, win, a
                // 6.25-second wait, then relax and hide the mask.
                if (_isGetRole && _role)
                {
                    seq.AppendCallback(() =>
                    {
                        HideRewards();
                        m_Mask_GameObject.SetActiveEx(true);
                        _role.PlayShow();
                    });
                    seq.AppendInterval(4.3f);
                    seq.AppendCallback(() =>
                    {
                        _role.PlayWin(0, false);
                    });
                    seq.AppendInterval(6.25f);
                    seq.AppendCallback(() =>
                    {
                        _role.PlayRelax(0);
                        m_Mask_GameObject.SetActiveEx(false);
                        _isGetRole = false;
                    });
                }
            }


            // The last callback turns role-area input back on and clears the hit flag before
            // deciding what follows.
            seq.AppendCallback(() =>
            {
                m_RoleArea_InvisibleGraphic.raycastTarget = true;
                m_Dashu_Animator.SetBool("hit", false);
                // A single draw ends here: flags are cleared, the reward popup is shown and base
                // data is requested.
                if (isMulti == 0)
                {
                    _shouldContinue = true;
                    _isAnimationPlaying = false;
                    MonoSingleton<FeedMonkeyMgr>.Instance.ShowRewardFeedMonkey(MonoSingleton<FeedMonkeyMgr>.Instance
                        .FeedMonkeyGachaGetPackageResult.reward, null);
                    MonoSingleton<FeedMonkeyMgr>.Instance.SendBaseReq();
                }
                else
                {
                    // The run goes on only if the player has not pressed stop and the result does
                    // not set needStop to 1. Each new round comes 0.5 seconds later with a new
                    // watchdog.
                    if (_shouldContinue)
                    {
                        if (MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyGachaGetPackageResult.needStop == 1)
                        {
                            StopGacha();
                        }
                        else
                        {
                            float time = 0.5f;
                            Timer.DelayCallBack(time, _ =>
                            {
                                MonoSingleton<FeedMonkeyMgr>.Instance.SendReqGacha("continuous");
                                StopTimeOut();
                                timeOutCoroutine = StartCoroutine(TimeOut());
                            });
                        }
                    }
                    else
                    {
                        // The player pressed stop during this round, so the run now ends through
                        // the stop request.
                        StopGacha();
                    }
                }
            });
            seq.Play();
        }

        /// <summary>
        /// 葫芦飞向进度条
        /// </summary>
        private void FlyGourdToShell(float scaleDuration, float duration, float delay)
        {
            // Only the first gourd slot flies, even when the bucket holds several.
            Transform item = m_FishPondRoot_RectTransform.GetChild(_rewardList["gourd"][0]).GetChild(0);
            // The trail starts at the slot's world position so it appears to leave from the slot.
            m_Tail1_GameObject.transform.position = item.position;
            // After a 0.1-second delay the slot pulses to 1.5× scale. When the pulse ends, the
            // trail flies to the shell image; the whole move takes about 0.7 seconds.
            item.DOScale(Vector3.one * 1.5f, scaleDuration).OnComplete(() =>
            {
                m_Tail1_GameObject.SetActiveEx(true);
                item.DOScale(Vector3.one, scaleDuration);
                SoundMgr.Instance.PlayVoice("zgbc_trail");
                m_Tail1_GameObject.transform.DOMove(m_seaShellImg_RectTransform.position, duration).OnComplete(() =>
                {
                    m_Tail1_GameObject.SetActiveEx(false);
                    m_seaShellGetEff_GameObject.SetActiveEx(true);
                    SoundMgr.Instance.PlayVoice("zgbc_scoreRefresh");
                    // The shell effect is added to _effList so the next round's DoAnimation hides
                    // it.
                    _effList.Add(m_seaShellGetEff_GameObject);
                    // Redraws the shell progress text from the current base result when the trail
                    // arrives.
                    RefreshGroud();
                });
            }).SetDelay(delay / 2f);
        }

        /// <summary>
        /// 人参果飞向奖励栏
        /// </summary>
        private void FlyGinsengToReward(GameObject tail, bool isMulti, float scaleDuration, float duration, float delay)
        {
            // Only the first ginseng slot flies. The tail is placed on that slot before any tween
            // starts.
            Transform item = m_FishPondRoot_RectTransform.GetChild(_rewardList["ginseng"][0]).GetChild(0);
            tail.transform.position = item.position;
            // The scale tween is kept so continuous mode can add loops before OnComplete is
            // attached.
            Tweener scaleTween = item.DOScale(Vector3.one * 1.5f, scaleDuration);
            if (isMulti)
            {
                // Six yoyo loops of 0.2 seconds make 1.2 seconds of pulsing. With an even loop
                // count the slot ends at its original scale, which is why no scale-back tween is
                // needed in this mode.
                scaleTween.SetLoops(6, LoopType.Yoyo);
            }
            scaleTween.OnComplete(() =>
            {
                tail.SetActiveEx(true);
                if (!isMulti)
                {
                    // A single draw scales the slot back in a separate tween after one pulse.
                    item.DOScale(Vector3.one, scaleDuration);
                }
                SoundMgr.Instance.PlayVoice("zgbc_trail");
                // The target slot is the current ginsengCount. A count at or above the child
                // count flies to the reward bar itself.
                int index = MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.ginsengCount;
                Transform target = index < m_Reward_RectTransform.childCount ? m_Reward_RectTransform.GetChild(index) : m_Reward_RectTransform;
                tail.transform.DOMove(target.position, duration).OnComplete(() =>
                {
                    tail.SetActiveEx(false);
                    if (index < m_Reward_RectTransform.childCount)
                    {
                        SoundMgr.Instance.PlayVoice("zgbc_scoreRefresh");
                        m_Reward_RectTransform.GetChild(index).gameObject.SetActiveEx(true);
                        // Raising the local count makes the next fly target the next slot.
                        // RefreshView shows the same count until new base data replaces it.
                        MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyBasePackageResult.ginsengCount++;
                    }
                });
            }).SetDelay(delay / 2f);
        }

        /// <summary>
        /// Appends the role celebration to the given sequence only if a prize was flagged and a
        /// role is loaded. It adds 10.55 seconds and clears the flag at the end.
        /// </summary>
        private void ShowRoleGainAnimation(Sequence sequence)
        {
            if (_isGetRole && _role)
            {
                sequence.AppendCallback(() =>
                {
                    HideRewards();
                    m_Mask_GameObject.SetActiveEx(true);
                    _role.PlayShow();
                });
                sequence.AppendInterval(4.3f);
                sequence.AppendCallback(() =>
                {
                    _role.PlayWin(0, false);
                });
                sequence.AppendInterval(6.25f);
                sequence.AppendCallback(() =>
                {
                    _role.PlayRelax(0);
                    m_Mask_GameObject.SetActiveEx(false);
                    _isGetRole = false;
                });
            }
        }

        private void HideRewards()
        {
            // Fades the dimmed background out over 0.1 seconds and hides every pond slot at once.
            m_Bg_Image.DOFade(0, 0.1f);
            for (int i = 0; i < m_FishPondRoot_RectTransform.childCount; i++)
            {
                m_FishPondRoot_RectTransform.GetChild(i).GetChild(0).gameObject.SetActiveEx(false);
            }
        }
        
        private void RefreshLeftTable(int i,int isMulti = 0)
        {
            // Rows without UIRuntimeComponents are left unchanged.
            if (m_FishlReward_RectTransform.GetChild(i).TryGetComponent(out UIRuntimeComponents ui))
            {
                ui.Reset();
                // The first slot, the count text that RefreshView fills, is skipped, so the next
                // reads line up with the effect, multiplier, probability, shadow, indicator and
                // glow objects.
                ui.CurrentObject();
                var m_Eff_GameObject = ui.CurrentObject() as GameObject;
                var m_multiTxt_Text = ui.CurrentObject() as Text;
                var m_ProbilityTxt_GameObject = ui.CurrentObject() as GameObject;
                var m_FishIconShadow2_GameObject = ui.CurrentObject() as GameObject;
                var m_FishIconShadow3_GameObject = ui.CurrentObject() as GameObject;
                var m_indiTxt_GameObject = ui.CurrentObject() as GameObject;
                var m_seaShellGetEff2_GameObject = ui.CurrentObject() as GameObject;
                var m_seaShellGetEff3_GameObject = ui.CurrentObject() as GameObject;
                // ContainsKey leaves rows without a bucket in the reset branch. A row with hits
                // hides its probability text and shows its indicator.
                if (_rewardList.ContainsKey($"fish:{i}") && _rewardList[$"fish:{i}"].Count > 0)
                {
                    m_ProbilityTxt_GameObject.SetActiveEx(false);
                    // The delayed checks read the bucket when they fire, not now. Example: a count
                    // of 2 hides shadow 2, shows glow 2 and keeps shadow 3 on; a count of 3 also
                    // swaps shadow 3 for glow 3.
                    Timer.DelayCallBack(0.1f, _ =>
                    {
                        m_FishIconShadow2_GameObject.SetActiveEx(_rewardList[$"fish:{i}"].Count < 2);
                        m_seaShellGetEff2_GameObject.SetActiveEx(_rewardList[$"fish:{i}"].Count > 1);
                    });
                    Timer.DelayCallBack(0.2f, _ =>
                    {
                        m_FishIconShadow3_GameObject.SetActiveEx(_rewardList[$"fish:{i}"].Count < 3);
                        m_seaShellGetEff3_GameObject.SetActiveEx(_rewardList[$"fish:{i}"].Count > 2);
                    });
                    m_indiTxt_GameObject.SetActiveEx(true);
                    // Three or more hits also turn on the row's main effect after 0.2 seconds, and
                    // add it to _effList for the next reset.
                    if (_rewardList[$"fish:{i}"].Count > 2)
                    {
                        Timer.DelayCallBack(0.2f, (_) =>
                        {
                            _effList.Add(m_Eff_GameObject);
                            m_Eff_GameObject.SetActiveEx(true);
                            SoundMgr.Instance.PlayVoice("zgbc_scoreRefresh");
                            if(isMulti == 1 && MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyGachaGetPackageResult.formulaState != null)
                                StartCoroutine(DoRollingWord(MonoSingleton<FeedMonkeyMgr>.Instance.FeedMonkeyGachaGetPackageResult.formulaState[i], m_multiTxt_Text));
                        });
                    }
                }
                else
                {
                    // With no hits the row goes back to its idle look: probability text and both
                    // shadows on, effects off, multiplier blank.
                    m_ProbilityTxt_GameObject.SetActiveEx(true);
                    m_FishIconShadow2_GameObject.SetActiveEx(true);
                    m_FishIconShadow3_GameObject.SetActiveEx(true);
                    m_indiTxt_GameObject.SetActiveEx(false);
                    m_seaShellGetEff2_GameObject.SetActiveEx(false);
                    m_seaShellGetEff3_GameObject.SetActiveEx(false);
                    m_Eff_GameObject.SetActiveEx(false);
                    m_multiTxt_Text.text = "";
                }
            }
        }


        private IEnumerator DoRollingWord(int indedx, Text multiTxt, bool fromZero = false)
        {
            // Starts at zero or two steps below the target, whichever is higher, and ends at the
            // target. Example: a target of 5 without fromZero shows x4 and x5 over 0.16 seconds. A
            // target of 0 or less changes nothing.
            for (int i = fromZero ? 0 : indedx - 2 < 0 ? 0 : indedx - 2; i < indedx;)
            {
                yield return new WaitForSeconds(0.08f);
                // The counter goes up inside the loop body, so each pass waits 0.08 seconds and
                // then shows the new value.
                multiTxt.text = $"x{++i}";
                // The final value pops to 2× scale before settling; each earlier value pops
                // briefly to 1.2×.
                if (i == indedx)
                {
                    multiTxt.transform.DOScale(Vector3.one * 2f, 0.1f).SetEase(Ease.OutBack).OnComplete(() =>
                    {
                        multiTxt.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.InSine);
                    });
                }
                else
                {
                    multiTxt.transform.DOScale(Vector3.one * 1.2f, 0.04f).SetEase(Ease.OutBack).OnComplete(() =>
                    {
                        multiTxt.transform.DOScale(Vector3.one, 0.04f);
                    });
                }
            }
        }

        /// <summary>
        /// Stops the watchdog if one was started. The handle is kept, so calling this again only
        /// repeats the stop.
        /// </summary>
        private void StopTimeOut()
        {
            if (timeOutCoroutine != null)
                StopCoroutine(timeOutCoroutine);
        }

        /// <summary>
        /// A failed request ends any run. The watchdog is stopped, input and flags are reset as in
        /// StopGacha, and a stop request is sent.
        /// </summary>
        private void GachaFail()
        {
            StopTimeOut();
            _shouldContinue = true;
            _isAnimationPlaying = false;
            m_RoleArea_InvisibleGraphic.raycastTarget = true;
            MonoSingleton<FeedMonkeyMgr>.Instance.SendReqGacha("stop");
        }
    }
}
