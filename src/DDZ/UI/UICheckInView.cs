using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Coffee.UIExtensions;
using DG.Tweening;
using DG.Tweening.Core.Easing;
using QFramework;
using EvmeTia;

namespace DDZ.UI
{
    /// <summary>
    /// Check-in screen driven by the data in
    /// MonoSingleton&lt;UICheckInMgr&gt;.Instance.checkInfoResult. It fills the daily row, the
    /// cumulative-gift bar and the eight turntable slots. It sends reward requests back through
    /// SendMsgGetReward, and answers the manager's two events by redrawing or by spinning the wheel
    /// and opening the reward popup.
    /// </summary>
    public class UICheckInView : UIBaseView
    {
        /// <summary>
        /// The public references below are assigned by InitUi by position. Each CurrentObject call
        /// after Reset takes the next entry of the prefab's component list, so the call order must
        /// match that list exactly. Inserting or reordering an entry shifts every later binding.
        /// </summary>
        public RectTransform m_dayGroup_RectTransform;
        public GameObject m_dayItem_GameObject;
        public GameObject m_day7_GameObject;
        public Slider m_slider_Slider;
        public GameObject m_gift1_GameObject;
        public GameObject m_gift2_GameObject;
        public GameObject m_gift3_GameObject;
        public GameObject m_gift4_GameObject;
        public GameObject m_giftPreView_GameObject;
        public RectTransform m_giftPreViewGroup_RectTransform;
        public GameObject m_giftPreViewItem_GameObject;
        public GameObject m_uITurntable_GameObject;
        /// <summary>
        /// Turntable references that InitView binds from the UIRuntimeComponents on
        /// m_uITurntable_GameObject, again in strict positional order.
        /// </summary>
        private RectTransform m_rewardPanel_RectTransform;
        private GameObject m_reward1_GameObject;
        private GameObject m_reward2_GameObject;
        private GameObject m_reward3_GameObject;
        private GameObject m_reward4_GameObject;
        private GameObject m_reward5_GameObject;
        private GameObject m_reward6_GameObject;
        private GameObject m_reward7_GameObject;
        private GameObject m_reward8_GameObject;
        private MButton m_drawBtn_MButton;
        private MButton m_drawBtnGray_MButton;
        private GameObject m_DJ1_GameObject;
        private GameObject m_DJ2_GameObject;
        private GameObject m_XJ1_GameObject;
        private GameObject m_XJ2_GameObject;
        private MButton m_closeTurntableBtn_MButton;
        private MButton m_jumpAniBtn_MButton;
        private Animator m_panelLight_Animator;
       
        /// <summary>
        /// Runs the base setup first, then binds the view's own references through InitUi.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents mUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();

            // Reset rewinds the component cursor, so the first CurrentObject call returns the
            // first entry.
            mUIRuntimeComponents.Reset();
            this.m_dayGroup_RectTransform = mUIRuntimeComponents.CurrentObject() as RectTransform;

            this.m_dayItem_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;

            this.m_day7_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;

            this.m_slider_Slider = mUIRuntimeComponents.CurrentObject() as Slider;

            this.m_gift1_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;

            this.m_gift2_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;

            this.m_gift3_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;

            this.m_gift4_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;

            this.m_giftPreView_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;

            this.m_giftPreViewGroup_RectTransform = mUIRuntimeComponents.CurrentObject() as RectTransform;

            this.m_giftPreViewItem_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;

            this.m_uITurntable_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;

        }
    
        
        /// <summary>
        /// Takes the component's own button list, rather than keeping a separate copy, and routes
        /// every button's click to OnButtonClick. Each button is already in that list, so
        /// AddButtonListener's Contains check skips the add and only replaces the listeners.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents mUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = mUIRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }

        }
        
        /// <summary>
        /// Walks backwards because RemoveButtonListener removes entries from ButtonList while the
        /// loop runs; counting down keeps the remaining indices valid. After this, ButtonList is
        /// null, so AddButtonListener and RemoveButtonListener must not run again on this instance.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
            ButtonList = null;
        }
        
        /// <summary>
        /// Clears the button's listeners before adding OnButtonClick, so calling this twice on one
        /// button still leaves exactly one handler. It requires ButtonList to be non-null.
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
        /// Strips every onClick listener, including any added elsewhere, not just OnButtonClick.
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// Sends the scene-name event before base.Awake. InitView then reads the gift and turntable
        /// fields and calls RefreshView, so those fields and the manager's checkInfoResult must
        /// already be set when the view wakes. Buttons are wired last.
        /// </summary>
        protected override void Awake()
        {

            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "huodong_qiandao");
            base.Awake();
            InitView();
            RegisterButton();
        }

        protected override void OnDestroy()
        {
            // Restores the scene name that Awake changed. It also drops both event handlers and
            // all button listeners before the base teardown.
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
            UnRegisterEventHandler();
            UnRegisterButton();
            base.OnDestroy();
        }

        /// <summary>
        /// The info event redraws the whole view. The rewards event starts either the popup or the
        /// wheel spin. Both are registered only while the view is enabled.
        /// </summary>
        public void RegisterEventHandler() {
            EventCenter.Instance.Register(UIEventType.UI_SIGNIN_IN_SHOW_INFOS, new EventCenter.EventNoneHandler(RefreshView));
            EventCenter.Instance.Register(UIEventType.UI_SIGNIN_IN_GET_REWARDS, new EventCenter.EventNoneHandler(GetRewardsBack));
        }

        public void UnRegisterEventHandler()
        {
            // A new delegate for the same method on the same instance compares equal to the one
            // registered in RegisterEventHandler. This runs on disable and again on destroy.
            EventCenter.Instance.Unregister(UIEventType.UI_SIGNIN_IN_SHOW_INFOS, new EventCenter.EventNoneHandler(RefreshView));
            EventCenter.Instance.Unregister(UIEventType.UI_SIGNIN_IN_GET_REWARDS, new EventCenter.EventNoneHandler(GetRewardsBack));

        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        public override void OnAddListener()
        {
        }


        public override void OnRemoveListener()
        {
        }
  
        public void InitView() {
            // The gift list order defines which checkInfoResult.addUp entry each gift object
            // shows. Index 0 is gift1, and so on.
            gifts_obj.Add(m_gift1_GameObject);
            gifts_obj.Add(m_gift2_GameObject);
            gifts_obj.Add(m_gift3_GameObject);
            gifts_obj.Add(m_gift4_GameObject);
            // The turntable slot list is rebuilt from scratch; its index is the lottery index used
            // by showTurntableView and PlayRotatiion.
            turntableRewards_obj.Clear();
            UIRuntimeComponents mUIRuntimeComponents = this.m_uITurntable_GameObject.GetComponent<UIRuntimeComponents>();
            mUIRuntimeComponents.Reset();
            m_rewardPanel_RectTransform = mUIRuntimeComponents.CurrentObject() as RectTransform;
            m_reward1_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_reward2_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_reward3_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_reward4_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_reward5_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_reward6_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_reward7_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_reward8_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_drawBtn_MButton = mUIRuntimeComponents.CurrentObject() as MButton;
            m_drawBtnGray_MButton = mUIRuntimeComponents.CurrentObject() as MButton;
            m_DJ1_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_DJ2_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_XJ1_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_XJ2_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_closeTurntableBtn_MButton = mUIRuntimeComponents.CurrentObject() as MButton;
            m_jumpAniBtn_MButton = mUIRuntimeComponents.CurrentObject() as MButton;
            m_panelLight_Animator = mUIRuntimeComponents.CurrentObject() as Animator;
            m_closeTurntableBtn_MButton.onClick.RemoveAllListeners();

            // Closing the wheel while it spins still finishes the draw. The sequence is killed
            // without running its completion callback, then the panel is forced to endRotation and
            // the rewards are shown at once.
            m_closeTurntableBtn_MButton.onClick.AddListener(() => {
                m_jumpAniBtn_MButton.gameObject.SetActiveEx(false);
                m_uITurntable_GameObject.SetActiveEx(false);
                // With no spin running, the button only hides the panel and the skip button.
                if (rotationQuence != null && rotationQuence.IsPlaying()) {
                    SoundMgr.Instance.StopVoice("turnplate");
                    // PlayRotatiion doubles the light animation speed, so it is put back here
                    // because the completion callback that normally resets it is not run.
                    m_panelLight_Animator.speed = 1;
                    rotationQuence.Kill();
                    rotationQuence = null;
                    m_rewardPanel_RectTransform.DOKill();
                    m_rewardPanel_RectTransform.localEulerAngles = new Vector3(0, 0, endRotation);
                    ShowRewards();
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "NEW_SIGNIN", "param01", "clickm_jumpAni_x", "param02", "hall");
                }
            });      
            m_jumpAniBtn_MButton.onClick.RemoveAllListeners();

            // Skips the spin animation but keeps the normal ending. Kill(true) completes the
            // sequence, so its OnComplete still runs: the light speed is reset, the big or small
            // effect plays, and ShowRewards follows after the delay. This differs from the close
            // button, which shows the rewards at once with no effect.
            m_jumpAniBtn_MButton.onClick.AddListener(() => {
                m_jumpAniBtn_MButton.gameObject.SetActiveEx(false);

                if (rotationQuence != null && rotationQuence.IsPlaying())
                {
                    SoundMgr.Instance.StopVoice("turnplate");
                    rotationQuence.Kill(true);
                    rotationQuence = null;
                    // Stops any tween still running on the panel, then snaps the panel to the
                    // final angle computed in PlayRotatiion.
                    m_rewardPanel_RectTransform.DOKill();
                    m_rewardPanel_RectTransform.localEulerAngles = new Vector3(0, 0, endRotation);
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "NEW_SIGNIN", "param01", "clickm_jumpAni", "param02", "hall");
                }
            });

            // Idle spin: a full turn every 10 seconds at constant speed, looping forever.
            // PlayRotatiion and the skip/close handlers remove it with DOKill.
            m_rewardPanel_RectTransform.DORotate(new Vector3(0, 0, -360), 10, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1);
            turntableRewards_obj.Add(m_reward1_GameObject);
            turntableRewards_obj.Add(m_reward2_GameObject);
            turntableRewards_obj.Add(m_reward3_GameObject);
            turntableRewards_obj.Add(m_reward4_GameObject);
            turntableRewards_obj.Add(m_reward5_GameObject);
            turntableRewards_obj.Add(m_reward6_GameObject);
            turntableRewards_obj.Add(m_reward7_GameObject);
            turntableRewards_obj.Add(m_reward8_GameObject);

            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "NEW_SIGNIN", "params01", "enter_sign_in", "params02", "hall");

             //初始化图片
             if(showIcons != null)
			{
                showIcons.Add("UI/Atlas/localPicProduct/jinbi_2.png");
                showIcons.Add("UI/Atlas/localPicProduct/jinbi_2.png");
                showIcons.Add("");
                showIcons.Add("UI/Atlas/localPicProduct/jinbi_3.png");
                showIcons.Add("UI/Atlas/localPicProduct/jinbi_4.png");
                showIcons.Add("UI/Atlas/localPicProduct/jinbi_5.png");
                showIcons.Add("UI/Atlas/localPicProduct/zuanshi_2.png");

                // Scale for the local icon of the same day index. ShowDayInfo reads this list with
                // the index it used for showIcons, so both lists must stay the same length.
                showIconScale.Add(0.8f);
                showIconScale.Add(0.8f);
                showIconScale.Add(0.8f);
                showIconScale.Add(0.77f);
                showIconScale.Add(0.77f);
                showIconScale.Add(0.78f);
                showIconScale.Add(1);
            }
            // First draw uses the data the manager already holds; later redraws come from the info
            // event.
            RefreshView();
        }

        /// <summary>
        /// Same redraw path for the initial fill and for every info event; the three parts share no
        /// state, so their order does not matter.
        /// </summary>
        private void RefreshView() {
            showDayView();
            showAddUpView();
            showTurntableView();
        }

        /// <summary>
        /// Every series entry except the last goes into the day group, and the last always goes
        /// into the separate big slot m_day7_GameObject. For example, a 7-entry series puts indices
        /// 0–5 into the group and index 6 into the big slot. The series must hold at least one
        /// entry, since series[totalDays - 1] is read unconditionally.
        /// </summary>
        private void showDayView() {
            days_obj.Clear();
            int totalDays = MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.series.Count;
            for (int i = 0; i < totalDays - 1; i++) {
                GameObject dayItem = null;
                // Existing children are reused by position. A clone of the template is added only
                // when the series is longer than the group, and children beyond the series are
                // left as they are.
                if (i >= m_dayGroup_RectTransform.childCount)
                {
                    dayItem = GameObject.Instantiate(m_dayItem_GameObject, m_dayGroup_RectTransform);
                }
                else {
                    dayItem = m_dayGroup_RectTransform.GetChild(i).gameObject;
                }
                ShowDayInfo(dayItem, MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.series[i],i);
                days_obj.Add(dayItem);
            }
            var lastDayInfo = MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.series[totalDays - 1];
            ShowDayInfo(m_day7_GameObject, lastDayInfo, totalDays - 1); //显示第7天
            days_obj.Add(m_day7_GameObject);
            // The draw button is live only when the last day is in state 1. Otherwise the gray
            // button shows the server's lotteryMsg as a tip.
            if (lastDayInfo.state == 1) {
                m_drawBtn_MButton.onClick.RemoveAllListeners();
                m_drawBtn_MButton.onClick.AddListener(() => {
                    draw();
                });
                m_drawBtn_MButton.gameObject.SetActiveEx(true);
                m_drawBtnGray_MButton.gameObject.SetActiveEx(false);
            }
            else
            {
                m_drawBtn_MButton.gameObject.SetActiveEx(false);
                m_drawBtnGray_MButton.onClick.RemoveAllListeners();
                m_drawBtnGray_MButton.onClick.AddListener(()=> {
                    GameCommon.ShowTips(MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.lotteryMsg);
                });
                m_drawBtnGray_MButton.gameObject.SetActiveEx(true);
            }
        }

        /// <summary>
        /// Requests the last day's reward as day index 6 with request type 2, the same type that
        /// onClickDay uses for earlier days. The reply arrives as the rewards event and is handled
        /// by GetRewardsBack.
        /// </summary>
        private void draw() {
            MonoSingleton<UICheckInMgr>.Instance.SendMsgGetReward(2, 6);
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "NEW_SIGNIN", "param01", "click_draw", "param02", "hall");
        }

        /// <summary>
        /// Binds seven slots of the day item in fixed order and chooses the icon source by index.
        /// It then writes the day label and reward text and sets the tick marks and click behaviour
        /// from info.state. The method reads info.rewards[0], so each day must carry at least one
        /// reward.
        /// </summary>
        private void ShowDayInfo(GameObject go, CheckDayInfo info, int index) {
            UIRuntimeComponents mUIRuntimeComponents = go.GetComponent<UIRuntimeComponents>();
            mUIRuntimeComponents.Reset();
            var pic = mUIRuntimeComponents.CurrentObject() as URLRawImage;
            var dayText = mUIRuntimeComponents.CurrentObject() as Text;
            var rewardText = mUIRuntimeComponents.CurrentObject() as Text;
            var receivedSignImg = mUIRuntimeComponents.CurrentObject() as GameObject;

            var dayTextChecked = mUIRuntimeComponents.CurrentObject() as Text;
            var rewardTextChecked = mUIRuntimeComponents.CurrentObject() as Text;
            var receivedSignImg_check = mUIRuntimeComponents.CurrentObject() as GameObject;
            String changeIcon = "";
            if (index < showIcons.Count)
            {
                changeIcon = showIcons[index];
            }
            // With a local icon, the RawImage on the picture object is scaled and loaded from the
            // local path. The URLRawImage component is then disabled.
            if (!string.IsNullOrEmpty(changeIcon))
            {
                var rawImage = pic.GetComponent<RawImage>();
                if (rawImage != null)
                {
                    rawImage.transform.localScale = new Vector3(showIconScale[index], showIconScale[index], showIconScale[index]);
                    QDebug.LogError(showIconScale[index].ToString());

                    GameCommon.LoadRawImage(rawImage, changeIcon, ImageSizeType.NativeSize);
                }
                pic.enabled = false;
            }
            else
            {
                pic.ImgUrl = info.rewards[0].pic;
            }
            // Day labels are "0" plus the 1-based index. Index 0 gives "01" and index 6 gives
            // "07"; an index of 9 or more would give "010" and beyond.
            dayText.text = string.Format("0{0}", (index + 1));
            dayTextChecked.text = string.Format("0{0}", (index + 1));

            // The same text goes to both the normal and the checked label: the reward description,
            // then "x", then the converted count.
            var count = GameCommon.ConvertLongNum2DisplayStr(info.rewards[0].count);
            var desb = info.rewards[0].desc + "x" + count;
            rewardText.text = desb;
            rewardTextChecked.text = desb;
            var fixedIndex = index;
            MButton btn = go.GetComponent<MButton>();
            // The boxed index is what onClickDay later unboxes with an int cast.
            btn.paramObject = fixedIndex;
            // Listeners are cleared before state-based ones are added, so repeated refreshes do
            // not stack click handlers.
            btn.onClick.RemoveAllListeners();
            if (info.state == 0)
            {
                //还未签到
                receivedSignImg.SetActiveEx(false);
                receivedSignImg_check.SetActiveEx(false);
                // Only day index 6 reacts while it is still in state 0, by opening the turntable;
                // earlier unchecked days have no click action.
                if (index == 6) {
                    btn.onClick.AddListener(()=> {
                        showTurntable();
                    });
                }
            }
            else if (info.state == 1)
            {
                receivedSignImg.SetActiveEx(true);
                receivedSignImg_check.SetActiveEx(false);
                btn.onClick.AddListener(()=> {
                    onClickDay(btn);
                }); //已签到可领取
            }
            else if (info.state == 2) {
                //已签到已领取
                receivedSignImg.SetActiveEx(false);
                receivedSignImg_check.SetActiveEx(true);
            }
            go.SetActiveEx(true);
        }

        /// <summary>
        /// Indexes below 6 claim that day's reward directly with request type 2. Index 6 or above
        /// only opens the turntable, where the draw button sends the claim.
        /// </summary>
        private void onClickDay(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            var index = (int)mButton.paramObject;
            if (index < 6)
            {
                MonoSingleton<UICheckInMgr>.Instance.SendMsgGetReward(2, index);
            }
            else {
                m_uITurntable_GameObject.SetActiveEx(true);
            }
        }

        private void showTurntable() {
            m_uITurntable_GameObject.SetActiveEx(true);
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "NEW_SIGNIN", "param01", "not7_show_turntable", "param02", "hall");
        }

        /// <summary>
        /// Maps cumulative days onto the slider with three stretches joined at day 7 (0.4) and day
        /// 14 (0.7). For example, day 4 gives 0.18 + 2 × 0.045 = 0.27, day 10 gives 0.4 + 3 × 0.042
        /// = 0.526, and day 21 gives 0.7 + 7 × 0.0425 = 0.9975. Day 0, negative values and values
        /// above 21 match no branch and leave the slider where it was.
        /// </summary>
        private void showAddUpView() {
            if (MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.addUpDays == 1)
            {
                m_slider_Slider.value = 0.09f;
            }
            else if (MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.addUpDays == 2)
            {
                m_slider_Slider.value = 0.18f;
            }
            else if ((MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.addUpDays >= 3) && (MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.addUpDays <= 6))
            {
                m_slider_Slider.value = 0.18f + (MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.addUpDays - 2) * 0.045f;
            }
            else if (MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.addUpDays == 7)
            {
                m_slider_Slider.value = 0.4f;
            }
            else if ((MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.addUpDays >= 8) && (MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.addUpDays <= 13))
            {
                m_slider_Slider.value = 0.4f + (MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.addUpDays - 7) * 0.042f;
            }
            else if (MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.addUpDays == 14)
            {
                m_slider_Slider.value = 0.7f;
            }
            else if ((MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.addUpDays >= 15) && (MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.addUpDays <= 21))
            {
                m_slider_Slider.value = 0.7f + (MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.addUpDays - 14) * 0.0425f;
            }

            // Only as many entries as there are gift objects, four, are shown. Extra addUp entries
            // are ignored, and gift objects without an entry keep their previous look.
            var addUpCount = MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.addUp.Count;
            for (int i = 0; i < addUpCount; i++) {
                GameObject go = null;
                if (i < gifts_obj.Count)
                {
                    go = gifts_obj[i];
                    ShowAddUpGiftInfo(go, MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.addUp[i], i);
                }
            }
        }

        /// <summary>
        /// Binds the gift item by position. The two calls whose results are discarded only advance
        /// the cursor past unused slots, so removing them would shift every later binding. The
        /// icon's wobble tween is killed and its rotation reset first, so a gift that was claimable
        /// on an earlier refresh stops shaking when its state changes.
        /// </summary>
        private void ShowAddUpGiftInfo(GameObject go, AddUpInfo info, int index) {
            UIRuntimeComponents mUIRuntimeComponents = go.GetComponent<UIRuntimeComponents>();
            mUIRuntimeComponents.Reset();
            mUIRuntimeComponents.CurrentObject();
            var btn_select = mUIRuntimeComponents.CurrentObject() as GameObject;
            mUIRuntimeComponents.CurrentObject();
            var btn_received = mUIRuntimeComponents.CurrentObject() as GameObject;
            var giftIcon_EffectRaycastMask = mUIRuntimeComponents.CurrentObject() as GameObject;
            var gift_open_Image = mUIRuntimeComponents.CurrentObject() as GameObject;
            var giftIcon_RectTransform = giftIcon_EffectRaycastMask.transform;
            giftIcon_RectTransform.DOKill();
            giftIcon_RectTransform.localRotation = Quaternion.identity;
            MButton btn = go.GetComponent<MButton>();
            btn.paramObject = index;
            btn.onClick.RemoveAllListeners();
            // In states 0 and 2, pressing and holding shows the reward preview and releasing hides
            // it. Only state 1 claims on click and starts the wobble: a 0.2-second swing to 5
            // degrees and back, repeated forever.
            if (info.state == 0)
            {
                //未选中
                btn_select.SetActiveEx(false);
                gift_open_Image.SetActiveEx(false);
                btn_received.SetActiveEx(false);
                btn.AddPointerDownListener(showGiftReward);
                btn.AddPointerUpListener(hideGiftReward);
            }
            else if (info.state == 1)
            {
                btn_select.SetActiveEx(true);
                gift_open_Image.SetActiveEx(true);
                btn_received.SetActiveEx(false);
                btn.onClick.AddListener(()=> {
                    onClickAddUpGift(btn);
                });
                giftIcon_RectTransform.DOLocalRotate(new Vector3(0, 0, 5), 0.2f, RotateMode.Fast).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            }
            else if (info.state == 2) {
                btn_select.SetActiveEx(true);
                gift_open_Image.SetActiveEx(false);
                btn_received.SetActiveEx(true);
                btn.AddPointerDownListener(showGiftReward);
                btn.AddPointerUpListener(hideGiftReward);
            }

            go.SetActiveEx(true);
        }

        /// <summary>
        /// Reuses preview children by position after hiding them all, and instantiates the template
        /// for any extra rewards. The preview box is then moved to the pressed gift's anchored x at
        /// a fixed y of 110.
        /// </summary>
        private void showGiftReward(MButton mButton) {
            var index = (int)mButton.paramObject;
            AddUpInfo data = MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.addUp[index];
            GameCommon.HideAllChild(m_giftPreViewGroup_RectTransform);
            int rewardCount = data.rewards.Count;
            for (int i = 0; i < rewardCount; i++) {
                GameObject item = null;
                if (i < m_giftPreViewGroup_RectTransform.childCount)
                {
                    item = m_giftPreViewGroup_RectTransform.GetChild(i).gameObject;
                }
                else {
                    item = GameObject.Instantiate(m_giftPreViewItem_GameObject, m_giftPreViewGroup_RectTransform);
                }
                DDZ.RewardInfo rewardInfo = data.rewards[i];
                UIRuntimeComponents mUIRuntimeComponents = item.GetComponent<UIRuntimeComponents>();
                mUIRuntimeComponents.Reset();
                var rewardIcon_zjh_urlimage = mUIRuntimeComponents.CurrentObject() as URLRawImage;
                var rewardCount_Text = mUIRuntimeComponents.CurrentObject() as Text;
                rewardIcon_zjh_urlimage.ImgUrl = rewardInfo.pic;
                rewardCount_Text.text = GameCommon.ConvertLongNum2DisplayStr(rewardInfo.count);
                item.SetActiveEx(true);
            }
            float rectTransformX = mButton.GetComponent<RectTransform>().anchoredPosition.x;
            RectTransform thisRectTransform = m_giftPreView_GameObject.GetComponent<RectTransform>();
            thisRectTransform.anchoredPosition = new Vector2(rectTransformX, 110);
            m_giftPreView_GameObject.SetActiveEx(true);

        }

        private void hideGiftReward(MButton mButton)
        {
            m_giftPreView_GameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Request type 1 claims the cumulative gift at the index stored in paramObject by
        /// ShowAddUpGiftInfo.
        /// </summary>
        private void onClickAddUpGift(MButton mButton) {
            if (mButton == null) {
                return;
            }
            var index = (int)mButton.paramObject;
            MonoSingleton<UICheckInMgr>.Instance.SendMsgGetReward(1, index);
        }

        /// <summary>
        /// Only as many lottery entries as there are slots, eight, are drawn; slot i shows
        /// lottery[i].
        /// </summary>
        private void showTurntableView() {
            int turntableRewardCount = MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.lottery.Count;
            for (int i = 0; i < turntableRewardCount; i++) {
                if (i < turntableRewards_obj.Count)
                {
                    showLotteryRewardInfo(turntableRewards_obj[i], MonoSingleton<UICheckInMgr>.Instance.checkInfoResult.lottery[i]);
                }
            }
        }

        /// <summary>
        /// Four slots are bound by position. Both count texts receive the same converted number,
        /// and the second slot's object is hidden.
        /// </summary>
        private void showLotteryRewardInfo(GameObject go, DDZ.RewardInfo info) {
            UIRuntimeComponents mUIRuntimeComponents = go.GetComponent<UIRuntimeComponents>();
            mUIRuntimeComponents.Reset();
            var rewardCount_Text_original = mUIRuntimeComponents.CurrentObject() as Text;
            var rewardCount_Text_mosaicWhite = mUIRuntimeComponents.CurrentObject() as GameObject;
            var rewardCount_Text = mUIRuntimeComponents.CurrentObject() as Text;
            var rewardIcon_zjh_urlimage = mUIRuntimeComponents.CurrentObject() as URLRawImage;
            rewardCount_Text_original.text = GameCommon.ConvertLongNum2DisplayStr(info.count);
            rewardCount_Text.text = GameCommon.ConvertLongNum2DisplayStr(info.count);
            rewardIcon_zjh_urlimage.ImgUrl = info.pic;
            rewardCount_Text_mosaicWhite.SetActiveEx(false);
        }

        /// <summary>
        /// A lotteryIndex of -1 means there is no spin, so the popup opens directly. Any other
        /// value is the slot the wheel must stop on.
        /// </summary>
        private void GetRewardsBack() {
            if (MonoSingleton<UICheckInMgr>.Instance.signInGetRewardsResult.lotteryIndex == -1) {
                //没有抽奖转盘，直接显示奖励
                ShowRewards();
                return;
            }
            PlayRotatiion(MonoSingleton<UICheckInMgr>.Instance.signInGetRewardsResult.lotteryIndex);
        }


        /// <summary>
        /// Non-null only while a spin is set up and not yet finished. The close and skip handlers
        /// and CloseView test it to decide whether a spin needs stopping.
        /// </summary>
        private Sequence rotationQuence;
        /// <summary>
        /// Final wheel angle of the current spin. The skip and close handlers snap the panel to
        /// this value, and it matches the sequence's own end angle modulo 360.
        /// </summary>
        private float endRotation;
        /// <summary>
        /// Any earlier spin and the idle rotation are stopped first, so only one tween drives the
        /// panel.
        /// </summary>
        private void PlayRotatiion(int rewardIndex) {
            if (rotationQuence != null) {
                rotationQuence.Kill();
                rotationQuence = null;
            }
            SoundMgr.Instance.PlayVoice("turnplate");

            m_rewardPanel_RectTransform.DOKill();
            m_panelLight_Animator.speed = 2;
            m_jumpAniBtn_MButton.gameObject.SetActiveEx(true);

            var chioceIndex = 0;
            // Works out where the panel ends with slot index r on top. r becomes (8 − r) % 8,
            // eight full turns are added, and each slot is 45 degrees. For r = 3 this gives r' = 5
            // and resAngle = −5 × 45 − 8 × 360 = −3105. The first step adds 50 degrees in 0.4 s,
            // and the second adds resAngle − 50 + 360 − curAngle in 4.1 s. The net change is
            // resAngle + 360 − curAngle, so the panel ends at resAngle + 360 whatever curAngle
            // was. That lands slot r at 45 × r degrees, here 135.
            rewardIndex = (8 - rewardIndex) % 8;
            int round = 8 * 1;
            var rotationAdd = 360 / 8;
            var resAngle = -((rewardIndex - chioceIndex)) * rotationAdd + -(round * 360);
            var curAngle = m_rewardPanel_RectTransform.localEulerAngles.z;
            endRotation = resAngle;
            rotationQuence = DOTween.Sequence();
            rotationQuence.Append(m_rewardPanel_RectTransform.DORotate(new Vector3(0, 0, 50), 0.4f, RotateMode.LocalAxisAdd));
            rotationQuence.Append(m_rewardPanel_RectTransform.DORotate(new Vector3(0, 0, (resAngle - 50 + (360 - curAngle))), 4.1f, RotateMode.LocalAxisAdd));
            rotationQuence.Play();
            // On completion, the skip button is hidden and the light speed reset. A big reward
            // plays fireworks with the DJ objects for 1.5 s; otherwise the XJ objects show for 1
            // s. Then the reward popup opens. Kill(true) from the skip button also reaches this
            // callback, but the close button's plain Kill does not.
            rotationQuence.OnComplete(() => {
                m_jumpAniBtn_MButton.gameObject.SetActiveEx(false);
                m_panelLight_Animator.speed = 1;
                if (MonoSingleton<UICheckInMgr>.Instance.signInGetRewardsResult.bigRewards)
                {
                    SoundMgr.Instance.PlayVoice("fireworks");

                    m_DJ1_GameObject.SetActiveEx(true);
                    m_DJ2_GameObject.SetActiveEx(true);
                    GameCommon.DelayExecute(1.5f, (object[] o) => {
                        m_DJ1_GameObject.SetActiveEx(false);
                        m_DJ2_GameObject.SetActiveEx(false);
                        ShowRewards();
                    }, null);

                }
                else
                {
                    m_XJ1_GameObject.SetActiveEx(true);
                    m_XJ2_GameObject.SetActiveEx(true);
                    GameCommon.DelayExecute(1f, (object[] o)=> {
                        m_XJ1_GameObject.SetActiveEx(false);
                        m_XJ2_GameObject.SetActiveEx(false);
                        ShowRewards();
                    }, null);
                }
                rotationQuence = null;
            });

        }

        /// <summary>
        /// Copies each returned reward into a RewardItem and opens the standard reward popup with a
        /// single confirm button.
        /// </summary>
        private void ShowRewards() {
            List<RewardItem> rewardItemList = new List<RewardItem>();
            foreach (var item in MonoSingleton<UICheckInMgr>.Instance.signInGetRewardsResult.rewards)
            {
                var itemId = item.itemId;
                var icon = item.pic;
                var desc = item.desc;
                var count = item.count;
                rewardItemList.Add(new RewardItem(itemId, icon, desc, count));
            }
            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItemList, null, "确定", null, "", null, null);
        }

        /// <summary>
        /// The base handler runs first. After that, a button whose HasBeenClicked returns true is
        /// ignored, and the remaining event IDs are mapped to close or rules.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            base.OnButtonClick(mButton);
            if (mButton.HasBeenClicked())
            {
                return;
            }
            MButtonEventID eventId = (MButtonEventID)mButton.eventID;
            switch (eventId)
            {
                case MButtonEventID._closeBtn:
                    {
                        CloseView();
                        return;
                    }
                case MButtonEventID._descBtn:
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICheckInRuleView>();
                        return;
                    }
            }

        }
        /// <summary>
        /// Values must match the eventID set on the prefab's buttons: 1 closes and 2 opens the
        /// rules. Numbering starts at 1, so an eventID of 0 matches no case.
        /// </summary>
        private enum MButtonEventID
        {
            _closeBtn = 1,
            _descBtn,
        }

        /// <summary>
        /// Stops a running spin without completing it, so neither its effects nor its delayed popup
        /// are started. It then refreshes the hall red points and closes this window. The
        /// window-closed event is broadcast, and the welfare list is re-requested only when
        /// WelfareLobby is open.
        /// </summary>
        private void CloseView()
        {
            if (rotationQuence != null) {
                rotationQuence.Kill();
                rotationQuence = null;
            }
            MonoSingleton<RedPointMgr>.Instance.SendRedPointHallQueryRedPointStateReqMsg();
            StopAllCoroutines();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICheckInView>();
            EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
			if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<WelfareLobby>())
			{
				MonoSingleton<WelfareMgr>.Instance.SendMsgList();
			}
		}

        /// <summary>
        /// Replaced by the component's list in RegisterButton and set to null in UnRegisterButton.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();


        private List<GameObject> days_obj = new List<GameObject>();
        /// <summary>
        /// Position i shows checkInfoResult.addUp[i].
        /// </summary>
        private List<GameObject> gifts_obj = new List<GameObject>();

        /// <summary>
        /// Position i is wheel slot i and shows checkInfoResult.lottery[i]; PlayRotatiion's angle
        /// math assumes exactly eight slots.
        /// </summary>
        private List<GameObject> turntableRewards_obj = new List<GameObject>();

        /// <summary>
        /// Local icon overrides per day index; an empty string means the server picture is used.
        /// </summary>
        private List<string> showIcons = new List<string>();

        /// <summary>
        /// Parallel to showIcons: entry i is the uniform scale for that day's local icon.
        /// </summary>
        private List<float> showIconScale = new List<float>();
    }
}
