/*
 * Drives a draggable match panel that first counts down to a match start and then shows both
 * sides' chip scores, progress sliders and remaining time. Update polls ZhuBoPkMgr.leftTime every
 * frame and switches the panel from its waiting layout to its match layout when the count reaches
 * zero. Event-center callbacks (RefreshView, RefreshChips, StartPk, ShowTip, Close) push fresh
 * data from the manager's AnchorInPkInfoResult into the widgets. A realtime coroutine runs the
 * match clock and then closes the panel and queues an end message. The private leftTime field is
 * shared state between Update, RefreshView, the countdown coroutine and the Tip click: -1 means
 * waiting, a positive value is the last pre-match second shown, and -2 means the match layout is
 * active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Coffee.UIExtensions;
namespace DDZ.UI

{
    public class UIZhuBoPkControlView : UIBaseView
    {
        /// <summary>
        /// Buttons whose clicks route to OnButtonClick; RegisterButton replaces this list with the
        /// one held by UIRuntimeComponents.
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();
        public GameObject m_icon_flag_GameObject;
        public GameObject m_icon_jbjss_GameObject;
        public Text m_TextTip_Text;
        public Text m_TextTime_Text;
        public RectTransform m_TimeNode_RectTransform;
        public RectTransform m_TextNode_RectTransform;
        public RectTransform m_Tip_RectTransform;
        public EventTriggerListener m_Tip_EventTriggerListener;
        public Text m_TextMode_Text;
        public CanvasGroup m_StartPk_CanvasGroup;
        public Text m_LeftScore_Text;
        public Text m_RightScore_Text;
        public GameObject m_Slider_GameObject;
        public Text m_Goal_Text;
        public Text m_MyName_Text;
        public Text m_EnemyName_Text;
        public Text m_MyCoin_Text;
        public Text m_EnemyCoin_Text;
        public Text m_LeftTime_Text;
        public URLRawImage m_MyHead_URLRawImage;
        public URLRawImage m_EnemyHead_URLRawImage;
        public Slider m_SliderMe_Slider;
        public Slider m_SliderEnemy_Slider;
        public GameObject m_flag_GameObject;
        public RectTransform m_DetailNode_RectTransform;
        public RectTransform m_qipaoEnemy_RectTransform;
        public RectTransform m_qipaoMe_RectTransform;
        public GameObject m_EnemyFire_GameObject;
        public GameObject m_MyFire_GameObject;
        public Text m_qipaoMyCoin_Text;
        public Text m_qipaoEnemyCoin_Text;
        public URLRawImage m_TipMyHead_URLRawImage;
        public URLRawImage m_TipEnemyHead_URLRawImage;
        public RectTransform m_SmaalMode_RectTransform;
        public GameObject m_icon_flag_big_GameObject;
        public GameObject m_icon_jbjss_big_GameObject;
        public GameObject m_WatiMode_GameObject;
        public GameObject m_icon_flag_wait_GameObject;
        public GameObject m_icon_jbjss_wait_GameObject;
        public GameObject m_PkMode_GameObject;
        public RectTransform m_BG_RectTransform;
        public GameObject m_icon_jbjss_detail_GameObject;
        public GameObject m_icon_flag_detail_GameObject;
        public GameObject m_BgPk_GameObject;
        public UIShadow m_LeftScore_UIShadow;
        public UIShadow m_RightScore_UIShadow;
        public Text m_LeftHelpCoin_Text;
        public RectTransform m_LeftBubble_RectTransform;
        public RectTransform m_RightBubble_RectTransform;
        public CanvasGroup m_LeftBubble_CanvasGroup;
        public CanvasGroup m_RightBubble_CanvasGroup;
        public Text m_RightHelpCoin_Text;
        /// <summary>
        /// Last pre-match second drawn by Update: -1 before any countdown is seen, positive while
        /// counting, -2 once the match layout is shown. The Tip click only expands the panel at -2.
        /// </summary>
        private int leftTime = -1;
        /// <summary>
        /// Last whole second drawn by the match clock, used so the labels are rewritten only when
        /// the truncated second changes.
        /// </summary>
        private int pkLeftTime = -1;
        private bool isDrag = false; // 跟踪是否正在拖动UI元素
        private Vector2 localMousePos; // 用于存储拖动前鼠标的本地坐标
        private Vector3 originalPosition; // 用于存储UI元素的原始位置
        /// <summary>
        /// Background sizeDelta for the match layout; styleShort below is the narrower size used
        /// while waiting.
        /// </summary>
        private Vector3 styleLong = new Vector3(392f, 98f, 0);
        private Vector3 styleShort = new Vector3(362f, 98f, 0);
        /// <summary>
        /// Score outline colours: the first is for non-negative chips in mode 0 and the initial
        /// mode-0 state, the second for negative chips in mode 0, the third for every mode-1 score.
        /// </summary>
        private Color winOutlineColor = new Color((float)156 / 255, (float)44 / 255, (float)32 / 255, 1);
        private Color loseOutlineColor = new Color((float)30 / 255, (float)70 / 255, (float)184 / 255);
        private Color pkOutlineColor = new Color((float)75 / 255, (float)73 / 255, (float)159 / 255, 1);
        /// <summary>
        /// Entries from the manager's anchor list: the one whose userId equals the local user, and
        /// the other one. Both stay null until RefreshChips sees data.
        /// </summary>
        private AnchorInPkUserInfo myInfo;
        private AnchorInPkUserInfo rivalInfo;
        /// <summary>
        /// Handle of the running match clock, kept so a new RefreshView or OnDisable can stop it
        /// before another starts.
        /// </summary>
        private Coroutine countDown = null;
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        /// <summary>
        /// Fills every widget field from UIRuntimeComponents. Reset rewinds it and each
        /// CurrentObject call hands out the next stored object, so these assignments must stay in
        /// the same order as the stored objects. Moving a line shifts every later field, and
        /// because of `as` a field whose stored object has another type ends up null.
        /// </summary>
        public  void InitUi()
        {
            UIRuntimeComponents runComHandler = gameObject.GetComponent<UIRuntimeComponents>();
            runComHandler.Reset();
            this.m_icon_flag_GameObject = runComHandler.CurrentObject() as GameObject;
            this.m_icon_jbjss_GameObject = runComHandler.CurrentObject() as GameObject;
            this.m_TextTip_Text = runComHandler.CurrentObject() as Text;
            this.m_TextTime_Text = runComHandler.CurrentObject() as Text;
            this.m_TimeNode_RectTransform = runComHandler.CurrentObject() as RectTransform;
            this.m_TextNode_RectTransform = runComHandler.CurrentObject() as RectTransform;
            this.m_Tip_RectTransform = runComHandler.CurrentObject() as RectTransform;
            this.m_Tip_EventTriggerListener = runComHandler.CurrentObject() as EventTriggerListener;
            this.m_TextMode_Text = runComHandler.CurrentObject() as Text;
            this.m_StartPk_CanvasGroup = runComHandler.CurrentObject() as CanvasGroup;
            this.m_LeftScore_Text = runComHandler.CurrentObject() as Text;
            this.m_RightScore_Text = runComHandler.CurrentObject() as Text;
            this.m_Slider_GameObject = runComHandler.CurrentObject() as GameObject;
            this.m_Goal_Text = runComHandler.CurrentObject() as Text;
            this.m_MyName_Text = runComHandler.CurrentObject() as Text;
            this.m_EnemyName_Text = runComHandler.CurrentObject() as Text;
            this.m_MyCoin_Text = runComHandler.CurrentObject() as Text;
            this.m_EnemyCoin_Text = runComHandler.CurrentObject() as Text;
            this.m_LeftTime_Text = runComHandler.CurrentObject() as Text;
            this.m_MyHead_URLRawImage = runComHandler.CurrentObject() as URLRawImage;
            this.m_EnemyHead_URLRawImage = runComHandler.CurrentObject() as URLRawImage;
            this.m_SliderMe_Slider = runComHandler.CurrentObject() as Slider;
            this.m_SliderEnemy_Slider = runComHandler.CurrentObject() as Slider;
            this.m_flag_GameObject = runComHandler.CurrentObject() as GameObject;
            this.m_DetailNode_RectTransform = runComHandler.CurrentObject() as RectTransform;
            this.m_qipaoEnemy_RectTransform = runComHandler.CurrentObject() as RectTransform;
            this.m_qipaoMe_RectTransform = runComHandler.CurrentObject() as RectTransform;
            this.m_EnemyFire_GameObject = runComHandler.CurrentObject() as GameObject;
            this.m_MyFire_GameObject = runComHandler.CurrentObject() as GameObject;
            this.m_qipaoMyCoin_Text = runComHandler.CurrentObject() as Text;
            this.m_qipaoEnemyCoin_Text = runComHandler.CurrentObject() as Text;
            this.m_TipMyHead_URLRawImage = runComHandler.CurrentObject() as URLRawImage;
            this.m_TipEnemyHead_URLRawImage = runComHandler.CurrentObject() as URLRawImage;
            this.m_SmaalMode_RectTransform = runComHandler.CurrentObject() as RectTransform;
            this.m_icon_flag_big_GameObject = runComHandler.CurrentObject() as GameObject;
            this.m_icon_jbjss_big_GameObject = runComHandler.CurrentObject() as GameObject;
            this.m_WatiMode_GameObject = runComHandler.CurrentObject() as GameObject;
            this.m_icon_flag_wait_GameObject = runComHandler.CurrentObject() as GameObject;
            this.m_icon_jbjss_wait_GameObject = runComHandler.CurrentObject() as GameObject;
            this.m_PkMode_GameObject = runComHandler.CurrentObject() as GameObject;
            this.m_BG_RectTransform = runComHandler.CurrentObject() as RectTransform;
            this.m_icon_jbjss_detail_GameObject = runComHandler.CurrentObject() as GameObject;
            this.m_icon_flag_detail_GameObject = runComHandler.CurrentObject() as GameObject;
            this.m_BgPk_GameObject = runComHandler.CurrentObject() as GameObject;
            this.m_LeftScore_UIShadow = runComHandler.CurrentObject() as UIShadow;
            this.m_RightScore_UIShadow = runComHandler.CurrentObject() as UIShadow;
            this.m_LeftHelpCoin_Text = runComHandler.CurrentObject() as Text;
            this.m_LeftBubble_RectTransform = runComHandler.CurrentObject() as RectTransform;
            this.m_RightBubble_RectTransform = runComHandler.CurrentObject() as RectTransform;
            this.m_LeftBubble_CanvasGroup = runComHandler.CurrentObject() as CanvasGroup;
            this.m_RightBubble_CanvasGroup = runComHandler.CurrentObject() as CanvasGroup;
            this.m_RightHelpCoin_Text = runComHandler.CurrentObject() as Text;
        }
        private void RegisterButton()
        {
            UIRuntimeComponents runComHandler = gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = runComHandler.ButtonList;

            // Walks backwards so the list stays safe to index if a listener call removes entries.
            // AddButtonListener finds each button already in the list, so it only rebinds the
            // click handler.
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mBtn = this.ButtonList[i];
                this.AddButtonListener(mBtn);
            }
        }
        private void UnRegisterButton()
        {
            // Backwards iteration matters here because RemoveButtonListener removes the current
            // entry from the list being walked.
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mBtn = this.ButtonList[i];
                this.RemoveButtonListener(mBtn);
            }
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }
        /// <summary>
        /// Ensures the button is tracked once and has exactly one handler. RemoveAllListeners runs
        /// before AddListener, so calling this repeatedly does not stack duplicate OnButtonClick
        /// calls.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!this.ButtonList.Contains(mButton))
                {
                    this.ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                this.ButtonList.Remove(mButton);
            }
        }
        /// <summary>
        /// Buttons are bound once in Awake and unbound in OnDestroy, so they stay bound while the
        /// view is disabled.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            RegisterButton();
        }
        /// <summary>
        /// Each activation restores the waiting layout. Fields reset in OnDisable make Update treat
        /// the next countdown as new.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            InitView();
        }
        protected override void OnDisable()
        {
            base.OnDisable();
            // Clears the manager's match data as well as this view's cache, so RefreshChips shows
            // nothing until new data arrives.
            MonoSingleton<ZhuBoPkMgr>.Instance.AnchorInPkInfoResult = null;
            leftTime = -1;
            pkLeftTime = -1;
            isDrag = false;
            myInfo = null;
            rivalInfo = null;
            // Runs the click handler for the third registered button, so ButtonList must hold at
            // least three entries when the view is disabled. The effect depends on that button's
            // eventID.
            OnButtonClick(ButtonList[2]);
            // Stops the match clock so it cannot keep writing labels or close windows after the
            // view is disabled.
            if (countDown != null)
            {
                StopCoroutine(countDown);
            }
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }
        /// <summary>
        /// Polls the manager's pre-match countdown each frame. It acts only when the value differs
        /// from the cached leftTime, so the text is rebuilt once per second rather than once per
        /// frame.
        /// </summary>
        void Update()
        {
            if (MonoSingleton<ZhuBoPkMgr>.Instance.leftTime > 0)
            {
                if (leftTime != MonoSingleton<ZhuBoPkMgr>.Instance.leftTime)
                {
                    // The first countdown value seen (cache still -1) switches to the waiting
                    // layout: slider hidden, short background, and mode icons and zero scores
                    // shown. Mode 1 shows "0%" with the pk outline, and other modes show "0" with
                    // the win outline.
                    if (leftTime == -1)
                    {
                        m_TextTip_Text.text = "比赛即将开始";
                        GameObjectEx.SetActiveEx(m_Slider_GameObject, false);
                        GameObjectEx.SetActiveEx(m_WatiMode_GameObject, true);
                        GameObjectEx.SetActiveEx(m_PkMode_GameObject, false);
                        GameObjectEx.SetActiveEx(m_BgPk_GameObject, false);
                        m_BG_RectTransform.sizeDelta = styleShort;
                        GameObjectEx.SetActiveEx(m_TimeNode_RectTransform.gameObject, true);
                        GameObjectEx.SetActiveEx(m_icon_flag_wait_GameObject, MonoSingleton<ZhuBoPkMgr>.Instance.mode == 1);
                        GameObjectEx.SetActiveEx(m_icon_jbjss_wait_GameObject, MonoSingleton<ZhuBoPkMgr>.Instance.mode == 0);
                        m_LeftScore_Text.text = MonoSingleton<ZhuBoPkMgr>.Instance.mode == 1 ? "0%" : "0";
                        m_RightScore_Text.text = MonoSingleton<ZhuBoPkMgr>.Instance.mode == 1 ? "0%" : "0";
                        m_LeftScore_UIShadow.effectColor = MonoSingleton<ZhuBoPkMgr>.Instance.mode == 1 ? pkOutlineColor : winOutlineColor;
                        m_RightScore_UIShadow.effectColor = MonoSingleton<ZhuBoPkMgr>.Instance.mode == 1 ? pkOutlineColor : winOutlineColor;
                    }
                    // At exactly 5 the tip label is hidden and the digit is enlarged to size 52.
                    // The layout rebuild makes the text node resize now rather than on the next
                    // layout pass.
                    if (MonoSingleton<ZhuBoPkMgr>.Instance.leftTime == 5)
                    {
                        GameObjectEx.SetActiveEx(m_TextTip_Text.gameObject, false);
                        m_TextTime_Text.fontSize = 52;
                        LayoutRebuilder.ForceRebuildLayoutImmediate(m_TextNode_RectTransform);
                        m_TextTime_Text.text = $"<color=#EBDA1B>{MonoSingleton<ZhuBoPkMgr>.Instance.leftTime}</color>";
                        leftTime = MonoSingleton<ZhuBoPkMgr>.Instance.leftTime;
                    }
                    else
                    {
                        // Values below 5 are shown as bare seconds, and larger values go through
                        // FormatTimeByMMSS. For example, 4 shows "4", while 75 is passed to the
                        // formatter. Every branch updates the cached leftTime so the same second
                        // is not redrawn.
                        if (MonoSingleton<ZhuBoPkMgr>.Instance.leftTime < 5)
                        {
                            m_TextTime_Text.text = $"<color=#EBDA1B>{MonoSingleton<ZhuBoPkMgr>.Instance.leftTime}</color>";
                            leftTime = MonoSingleton<ZhuBoPkMgr>.Instance.leftTime;
                        }
                        else
                        {
                            var time = GameCommon.FormatTimeByMMSS(MonoSingleton<ZhuBoPkMgr>.Instance.leftTime, true);
                            m_TextTime_Text.text = $"<color=#EBDA1B>" + time + "</color>";
                            leftTime = MonoSingleton<ZhuBoPkMgr>.Instance.leftTime;
                        }

                    }
                }
            }
            else
            {
                // The start transition fires only when the cached second is exactly 1 and the
                // manager reports 0. Setting -2 right away keeps it from firing again and marks
                // the match layout for the Tip click and RefreshView.
                if (leftTime == 1 && MonoSingleton<ZhuBoPkMgr>.Instance.leftTime == 0)
                {
                    leftTime = -2;
                    m_TextTime_Text.fontSize = 24;
                    GameObjectEx.SetActiveEx(m_Tip_RectTransform.gameObject, false);
                    // Outside a table game a start overlay fades in over 0.2s, and after one
                    // second it is hidden and UIZhuBoStartPkView is opened. Inside a table game
                    // the match layout is shown directly.
                    if (!MonoSingleton<TableManager>.Instance.IsInTableGame())
                    {
                        GameObjectEx.SetActiveEx(m_StartPk_CanvasGroup.gameObject, true);
                        m_StartPk_CanvasGroup.DOFade(1f, 0.2f);
                        Timer.DelayCallBack(1f, param =>
                        {
                            GameObjectEx.SetActiveEx(m_StartPk_CanvasGroup.gameObject, false);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIZhuBoStartPkView>();
                        });
                    }
                    else
                    {
                        StartPk();
                    }

                }
            }

        }


        /// <summary>
        /// Drag callbacks come from the Tip's EventTriggerListener, and the rest are client events.
        /// OnRemoveListener must detach each of them with the same delegates.
        /// </summary>
        public override void OnAddListener()
        {
            this.m_Tip_EventTriggerListener.onBeginDrag += OnBeginDrag;
            this.m_Tip_EventTriggerListener.onDrag += OnDrag;
            this.m_Tip_EventTriggerListener.onEndDrag += OnEndDrag;
            EventCenter.Instance.Register(ENUM_DDZClientEventType.UI_ZHUBO_PK__REFRESH, RefreshView);
            EventCenter.Instance.Register(ENUM_DDZClientEventType.UI_ZHUBO_PK__REFRESH_CHIPS, RefreshChips);
            EventCenter.Instance.Register(ENUM_DDZClientEventType.UI_ZHUBO_PK__START, StartPk);
            EventCenter.Instance.Register(ENUM_DDZClientEventType.UI_ZHUBO_PK__TIP, ShowTip);
            EventCenter.Instance.Register(ENUM_DDZClientEventType.UI_ZHUBO_PK__CLOSE, Close);
        }

        public override void OnRemoveListener()
        {
            this.m_Tip_EventTriggerListener.onBeginDrag -= OnBeginDrag;
            this.m_Tip_EventTriggerListener.onDrag -= OnDrag;
            this.m_Tip_EventTriggerListener.onEndDrag -= OnEndDrag;
            EventCenter.Instance.Unregister(ENUM_DDZClientEventType.UI_ZHUBO_PK__REFRESH, RefreshView);
            EventCenter.Instance.Unregister(ENUM_DDZClientEventType.UI_ZHUBO_PK__REFRESH_CHIPS, RefreshChips);
            EventCenter.Instance.Unregister(ENUM_DDZClientEventType.UI_ZHUBO_PK__START, StartPk);
            EventCenter.Instance.Unregister(ENUM_DDZClientEventType.UI_ZHUBO_PK__TIP, ShowTip);
            EventCenter.Instance.Unregister(ENUM_DDZClientEventType.UI_ZHUBO_PK__CLOSE, Close);
        }
        private void Close()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZhuBoPkControlView>();
        }
        /// <summary>
        /// Restores the waiting layout and sets the top icon and mode title from the manager's
        /// mode: mode 1 shows the flag icon and the first title, and mode 0 shows the other icon
        /// and title.
        /// </summary>
        private void InitView()
        {
            m_Tip_RectTransform.DOScale(Vector3.one, 0.3f);
            GameObjectEx.SetActiveEx(m_icon_flag_GameObject, MonoSingleton<ZhuBoPkMgr>.Instance.mode == 1);
            GameObjectEx.SetActiveEx(m_icon_jbjss_GameObject, MonoSingleton<ZhuBoPkMgr>.Instance.mode == 0);
            m_TextMode_Text.text = MonoSingleton<ZhuBoPkMgr>.Instance.mode == 1 ? "金币夺旗赛" : "金币竞速赛";
            GameObjectEx.SetActiveEx(m_WatiMode_GameObject, true);
            GameObjectEx.SetActiveEx(m_PkMode_GameObject, false);
            GameObjectEx.SetActiveEx(m_BgPk_GameObject, false);
            m_BG_RectTransform.sizeDelta = styleShort;
        }
        /// <summary>
        /// Scales the tip back to full size, undoing the zero scale applied when the detail button
        /// opens UIZhuBoPkDetailView.
        /// </summary>
        private void ShowTip()
        {
            m_Tip_RectTransform.DOScale(Vector3.one, 0.25f);
        }
        /// <summary>
        /// Handles a refresh event. If no countdown was seen (cache -1), it jumps straight to the
        /// match layout and marks the state as -2. It then syncs every mode icon, restarts the
        /// match clock from the manager's leftTime when data exists, and redraws scores.
        /// </summary>
        void RefreshView()
        {
            if (leftTime == -1)
            {
                StartPk();
                leftTime = -2;
            }
            GameObjectEx.SetActiveEx(m_icon_flag_GameObject, MonoSingleton<ZhuBoPkMgr>.Instance.mode == 1);
            GameObjectEx.SetActiveEx(m_icon_jbjss_GameObject, MonoSingleton<ZhuBoPkMgr>.Instance.mode == 0);
            GameObjectEx.SetActiveEx(m_icon_flag_big_GameObject, MonoSingleton<ZhuBoPkMgr>.Instance.mode == 1);
            GameObjectEx.SetActiveEx(m_icon_jbjss_big_GameObject, MonoSingleton<ZhuBoPkMgr>.Instance.mode == 0);
            GameObjectEx.SetActiveEx(m_icon_flag_wait_GameObject, MonoSingleton<ZhuBoPkMgr>.Instance.mode == 1);
            GameObjectEx.SetActiveEx(m_icon_jbjss_wait_GameObject, MonoSingleton<ZhuBoPkMgr>.Instance.mode == 0);
            GameObjectEx.SetActiveEx(m_icon_jbjss_detail_GameObject, MonoSingleton<ZhuBoPkMgr>.Instance.mode == 0);
            GameObjectEx.SetActiveEx(m_icon_flag_detail_GameObject, MonoSingleton<ZhuBoPkMgr>.Instance.mode == 1);
            m_TextMode_Text.text = MonoSingleton<ZhuBoPkMgr>.Instance.mode == 1 ? "金币夺旗赛" : "金币竞速赛";
            var info = MonoSingleton<ZhuBoPkMgr>.Instance.AnchorInPkInfoResult;
            if (info != null)
            {
                // Only one clock may run, because two would race on pkLeftTime and both would
                // close the window on expiry.
                if (countDown != null)
                {
                    StopCoroutine(countDown);
                }
                countDown = StartCoroutine(CountdownCoroutineRealtime(info.leftTime));
            }
            RefreshChips();
        }
        /// <summary>
        /// Redraws both sides from AnchorInPkInfoResult and does nothing while it is null. The
        /// entry matching the local userId becomes myInfo and every other entry overwrites
        /// rivalInfo, so with more than two entries the last non-local one wins. Nothing is drawn
        /// until both have been found at least once.
        /// </summary>
        private void RefreshChips()
        {
            var info = MonoSingleton<ZhuBoPkMgr>.Instance.AnchorInPkInfoResult;
            if (info != null)
            {
                foreach (var item in info.anchorInfos)
                {
                    if (item.userId == UserData.Instance.userId)
                    {
                        myInfo = item;
                    }
                    else
                    {
                        rivalInfo = item;
                    }
                }

                if (myInfo != null && rivalInfo != null)
                {
                    float myCoinProportion;
                    float enemyCoinProportion;
                    string myiCoin;
                    string enemyCoin;
                    // Mode 0 scores each side by its share of the combined chips. For example, 300
                    // and 100 give 0.75 and 0.25. A negative side gets 0, and a total of zero
                    // gives 0 to both.
                    if (MonoSingleton<ZhuBoPkMgr>.Instance.mode == 0)
                    {
                        var total = myInfo.chips + rivalInfo.chips;
                        myCoinProportion = total == 0 || myInfo.chips < 0 ? 0 : myInfo.chips / (float)total;
                        enemyCoinProportion = total == 0 || rivalInfo.chips < 0 ? 0 : rivalInfo.chips / (float)total;
                        // These overrides handle a non-positive side. With mine at -50 and the
                        // rival at 100, the total is 50 and the rival's raw share is 2; because
                        // mine is ≤0 and the rival's is >0, the rival is set to exactly 1, keeping
                        // the slider in range.
                        if (myInfo.chips <= 0 && rivalInfo.chips > 0)
                        {
                            enemyCoinProportion = 1;
                        }
                        if (myInfo.chips > 0 && rivalInfo.chips <= 0)
                        {
                            myCoinProportion = 1;
                        }

                        GameObjectEx.SetActiveEx(m_flag_GameObject, false);
                        m_LeftScore_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(myInfo.chips);
                        m_RightScore_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(rivalInfo.chips);
                        m_LeftScore_UIShadow.effectColor = myInfo.chips >= 0 ? winOutlineColor : loseOutlineColor;
                        m_RightScore_UIShadow.effectColor = rivalInfo.chips >= 0 ? winOutlineColor : loseOutlineColor;
                        // Shows the lead or deficit as a positive difference. A tie counts as
                        // leading by 0.
                        m_Goal_Text.text = myInfo.chips >= rivalInfo.chips ? "领先" + GameCommon.ConvertLongNum2DisplayStrNew(myInfo.chips - rivalInfo.chips) : "落后" + GameCommon.ConvertLongNum2DisplayStrNew(rivalInfo.chips - myInfo.chips);
                        m_SliderMe_Slider.value = myCoinProportion;
                        m_SliderEnemy_Slider.value = enemyCoinProportion;
                    }
                    else
                    {
                        // Mode 1 measures each side against info.flagGoal. With a goal of 1000 and
                        // 400 chips the share is 0.4, the label reads "40%" (truncated by the int
                        // cast), and the slider is set to 0.2 because each slider gets half the
                        // share.
                        myCoinProportion = myInfo.chips < 0 ? 0 : myInfo.chips / (float)info.flagGoal;
                        enemyCoinProportion = rivalInfo.chips < 0 ? 0 : rivalInfo.chips / (float)info.flagGoal;
                        GameObjectEx.SetActiveEx(m_flag_GameObject, true);
                        m_LeftScore_Text.text = $"{((int)(myCoinProportion * 100))}%";
                        m_RightScore_Text.text = $"{((int)(enemyCoinProportion * 100))}%";
                        m_LeftScore_UIShadow.effectColor = pkOutlineColor;
                        m_RightScore_UIShadow.effectColor = pkOutlineColor;
                        m_Goal_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(info.flagGoal);
                        m_SliderMe_Slider.value = myCoinProportion / 2f;
                        m_SliderEnemy_Slider.value = enemyCoinProportion / 2f;
                    }
                    myiCoin = GameCommon.ConvertLongNum2DisplayStrNew(myInfo.chips);
                    enemyCoin = GameCommon.ConvertLongNum2DisplayStrNew(rivalInfo.chips);
                    m_MyName_Text.text = myInfo.name;
                    m_EnemyName_Text.text = rivalInfo.name;
                    m_qipaoMyCoin_Text.text = myiCoin;
                    m_qipaoEnemyCoin_Text.text = enemyCoin;
                    m_MyCoin_Text.text = myiCoin;
                    m_EnemyCoin_Text.text = enemyCoin;
                    m_MyHead_URLRawImage.ImgUrl = myInfo.pic;
                    m_EnemyHead_URLRawImage.ImgUrl = rivalInfo.pic;
                    m_TipMyHead_URLRawImage.ImgUrl = myInfo.pic;
                    m_TipEnemyHead_URLRawImage.ImgUrl = rivalInfo.pic;
                    // Rebuilds both coin bubbles now so their layout fits the new coin text before
                    // they are shown.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(m_qipaoEnemy_RectTransform);
                    LayoutRebuilder.ForceRebuildLayoutImmediate(m_qipaoMe_RectTransform);
                    // A share above 0.8 lights that side's fire. In mode 0 it also swaps the
                    // opponent's plain coin text for the opponent's bubble. In mode 1 the bubble
                    // and coin text keep whatever state they already had. Below the threshold both
                    // are reset to plain text with no fire.
                    if (myCoinProportion > 0.8f)
                    {
                        GameObjectEx.SetActiveEx(m_MyFire_GameObject, true);

                        if (MonoSingleton<ZhuBoPkMgr>.Instance.mode == 0)
                        {
                            GameObjectEx.SetActiveEx(m_qipaoEnemy_RectTransform.gameObject, true);
                            GameObjectEx.SetActiveEx(m_EnemyCoin_Text.gameObject, false);

                        }

                    }
                    else
                    {
                        GameObjectEx.SetActiveEx(m_qipaoEnemy_RectTransform.gameObject, false);
                        GameObjectEx.SetActiveEx(m_MyFire_GameObject, false);
                        GameObjectEx.SetActiveEx(m_EnemyCoin_Text.gameObject, true);
                    }

                    if (enemyCoinProportion > 0.8f)
                    {
                        GameObjectEx.SetActiveEx(m_EnemyFire_GameObject, true);
                        if (MonoSingleton<ZhuBoPkMgr>.Instance.mode == 0)
                        {
                            GameObjectEx.SetActiveEx(m_qipaoMe_RectTransform.gameObject, true);
                            GameObjectEx.SetActiveEx(m_MyCoin_Text.gameObject, false);
                        }
                    }
                    else
                    {
                        GameObjectEx.SetActiveEx(m_qipaoMe_RectTransform.gameObject, false);
                        GameObjectEx.SetActiveEx(m_EnemyFire_GameObject, false);
                        GameObjectEx.SetActiveEx(m_MyCoin_Text.gameObject, true);
                    }

                    // A positive bubbleChips plays a "+amount" popup: it snaps back to the origin,
                    // fades in over 0.2s, then after 0.5s rises 50 units and fades out over 0.2s.
                    // Only the local side also sends an analytics event.
                    if (myInfo.bubbleChips > 0)
                    {
                        var param = new string[] { "card1", "zhuli_dabiao" };
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "zhuboPk", param);
                        m_LeftHelpCoin_Text.text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(myInfo.bubbleChips);
                        m_LeftBubble_RectTransform.localPosition = Vector3.zero;
                        m_LeftBubble_CanvasGroup.DOFade(1f, 0.2f);
                        m_LeftBubble_RectTransform.DOLocalMoveY(50f, 0.2f).SetDelay(0.5f);
                        m_LeftBubble_CanvasGroup.DOFade(0f, 0.2f).SetDelay(0.5f);
                    }

                    if (rivalInfo.bubbleChips > 0)
                    {
                        m_RightBubble_RectTransform.localPosition = Vector3.zero;
                        m_RightHelpCoin_Text.text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(rivalInfo.bubbleChips);
                        m_RightBubble_CanvasGroup.DOFade(1f, 0.2f);
                        m_RightBubble_RectTransform.DOLocalMoveY(50f, 0.2f).SetDelay(0.5f);
                        m_RightBubble_CanvasGroup.DOFade(0f, 0.2f).SetDelay(0.5f);
                    }

                }
            }
        }
        /// <summary>
        /// Switches to the match layout: tip text, slider, tip and match nodes shown, pre-match
        /// timer and waiting node hidden, and the wide background size.
        /// </summary>
        private void StartPk()
        {
            GameObjectEx.SetActiveEx(m_TextTip_Text.gameObject, true);
            GameObjectEx.SetActiveEx(m_Slider_GameObject, true);
            GameObjectEx.SetActiveEx(m_Tip_RectTransform.gameObject, true);
            GameObjectEx.SetActiveEx(m_TimeNode_RectTransform.gameObject, false);
            GameObjectEx.SetActiveEx(m_WatiMode_GameObject, false);
            GameObjectEx.SetActiveEx(m_PkMode_GameObject, true);
            GameObjectEx.SetActiveEx(m_BgPk_GameObject, true);
            m_BG_RectTransform.sizeDelta = styleLong;
        }
        /// <summary>
        /// Values of MButton.eventID read by OnButtonClick: Tip is 1 and the next two follow as 2
        /// and 3. Other ids match no case and do nothing.
        /// </summary>
        private enum MButtonEventID
        {
            Tip = 1,
            detailBtn,
            shouqilBtn
        }
        public override void OnButtonClick(MButton mButton)
        {
            // Null buttons and buttons whose HasBeenClicked returns true are ignored before
            // dispatch.
            if (mButton == null || mButton.HasBeenClicked())
            {
                return;
            }
            var eventID = (MButtonEventID)mButton.eventID;
            switch (eventID)
            {
                case MButtonEventID.Tip:
                    // Tip expands the detail node only after the match has started (cache -2 and
                    // manager count 0) and when no drag is in progress. The tip's size is copied
                    // from the detail node so the drag bounds match what is visible.
                    if (leftTime == -2 && MonoSingleton<ZhuBoPkMgr>.Instance.leftTime == 0 && isDrag == false)
                    {
                        m_DetailNode_RectTransform.DOScale(Vector3.one, 0.25f);
                        m_SmaalMode_RectTransform.DOScale(Vector3.zero, 0.25f);
                        m_Tip_RectTransform.sizeDelta = m_DetailNode_RectTransform.sizeDelta;
                    }
                    break;
                // Collapses back to the small node and copies its size to the tip, so the drag
                // clamp uses the smaller rect again.
                case MButtonEventID.shouqilBtn:
                    m_DetailNode_RectTransform.DOScale(Vector3.zero, 0.25f);
                    m_SmaalMode_RectTransform.DOScale(Vector3.one, 0.25f);
                    m_Tip_RectTransform.sizeDelta = m_SmaalMode_RectTransform.sizeDelta;
                    break;
                // Opens the detail window and shrinks the tip to zero; ShowTip restores it.
                case MButtonEventID.detailBtn:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIZhuBoPkDetailView>();
                    m_Tip_RectTransform.DOScale(Vector3.zero, 0.25f);
                    break;
            }
        }

        /// <summary>
        /// Records the tip's position and the pointer's local point in this view's rect. OnDrag
        /// moves the tip by the pointer's offset from this start point instead of snapping its
        /// centre to the pointer.
        /// </summary>
        private void OnBeginDrag(GameObject go, PointerEventData eventData)
        {
            isDrag = true;
            originalPosition = m_Tip_RectTransform.localPosition;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(this.rectTransform, eventData.position, eventData.pressEventCamera, out localMousePos);
        }
        private void OnDrag(GameObject go, PointerEventData eventData)
        {
            // This call uses DDZUIMgr's UI camera, while OnBeginDrag used the press camera, so
            // both points are meaningful only when these are the same camera.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(this.rectTransform, eventData.position, MonoSingleton<DDZUIMgr>.Instance.uicamera, out Vector2 currentMousePos);
            var delta = currentMousePos - localMousePos;
            var newPosition = originalPosition + (Vector3)delta;
            m_Tip_RectTransform.localPosition = newPosition;
            // Clamps horizontally by treating anchoredPosition as the tip's centre, kept between
            // half its width and the view width minus half its width. For example, with a view 800
            // wide and a tip 200 wide, x=50 becomes 100 and x=760 becomes 700.
            if (m_Tip_RectTransform.anchoredPosition.x - m_Tip_RectTransform.rect.width / 2 < 0)
            {
                m_Tip_RectTransform.anchoredPosition = new Vector2(m_Tip_RectTransform.rect.width / 2, m_Tip_RectTransform.anchoredPosition.y); // 修改为设定的值
            }
            else if (m_Tip_RectTransform.anchoredPosition.x + m_Tip_RectTransform.rect.width / 2 > rectTransform.rect.width)
            {
                m_Tip_RectTransform.anchoredPosition = new Vector2(rectTransform.rect.width - m_Tip_RectTransform.rect.width / 2, m_Tip_RectTransform.anchoredPosition.y); // 修改为设定的值
            }

            // Applies the same clamp vertically using heights, done after the horizontal clamp so
            // both axes end up inside the view.
            if (m_Tip_RectTransform.anchoredPosition.y - m_Tip_RectTransform.rect.height / 2 < 0)
            {
                m_Tip_RectTransform.anchoredPosition = new Vector2(m_Tip_RectTransform.anchoredPosition.x, m_Tip_RectTransform.rect.height / 2); // 修改为设定的值
            }
            else if (m_Tip_RectTransform.anchoredPosition.y + m_Tip_RectTransform.rect.height / 2 > rectTransform.rect.height)
            {
                m_Tip_RectTransform.anchoredPosition = new Vector2(m_Tip_RectTransform.anchoredPosition.x, rectTransform.rect.height - m_Tip_RectTransform.rect.height / 2); // 修改为设定的值
            }
        }

        /// <summary>
        /// Clearing the flag re-enables the Tip click's expand branch.
        /// </summary>
        private void OnEndDrag(GameObject go, PointerEventData eventData)
        {
            isDrag = false;
        }
        /// <summary>
        /// Match clock driven by Time.realtimeSinceStartup, so it keeps counting even when
        /// Time.timeScale is changed. Each frame it truncates the remaining time to whole seconds
        /// and updates the labels and the manager's pKLeftTime only when that second changes. For
        /// example, 90.6s first shows 90.
        /// </summary>
        private IEnumerator CountdownCoroutineRealtime(float waitTime)
        {
            float startTime = Time.realtimeSinceStartup;
            float endTime = startTime + waitTime;
            while (Time.realtimeSinceStartup < endTime)
            {
                if ((int)(endTime - Time.realtimeSinceStartup) != pkLeftTime)
                {
                    pkLeftTime = (int)(endTime - Time.realtimeSinceStartup);
                    MonoSingleton<ZhuBoPkMgr>.Instance.pKLeftTime = (int)(endTime - Time.realtimeSinceStartup);
                    m_TextTip_Text.text = "剩余时间 <color=#EBDA1B>" + GameCommon.FormatTimeByMMSS(pkLeftTime, true) + "</color>";
                    m_LeftTime_Text.text = "剩余时间：" + GameCommon.FormatTimeByMMSS(pkLeftTime, false);
                }
                yield return null; // 让出控制权，等待下一帧
            }
            // On expiry this zeroes the manager's clock and resets the cache to -1 so a later
            // countdown is treated as new. It then closes this panel and the detail window.
            pkLeftTime = 0;
            MonoSingleton<ZhuBoPkMgr>.Instance.pKLeftTime = 0;
            leftTime = -1;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZhuBoPkControlView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZhuBoPkDetailView>();
            var endText = "<color=#FFBC1A>挑战结束</color>";
            // The end message is always queued on the manager. The tips window is opened to show
            // it for 2 only if it is not already active; otherwise the queued entry is left for
            // that window.
            MonoSingleton<ZhuBoPkMgr>.Instance.BubbleTextQueue.Enqueue(endText);
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIZhuBoPkTipsView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIZhuBoPkTipsView>(view =>
                {
                    var game = view as UIZhuBoPkTipsView;
                    if (game != null)
                    {
                        game.SetBubbleText(endText, 2);
                    }
                });
            }

        }
    }
}
