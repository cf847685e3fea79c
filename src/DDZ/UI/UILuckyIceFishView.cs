/*
 * Runs the fishing-pool draw screen: it reads the pool state held by the LuckyIceFishMgr singleton
 * (fee balance, shell progress, word collection, reward table) and draws it for the selected pool
 * type, Normal or Luxury. Awake restores the saved settings, builds the result buckets, draws the
 * screen once and then wires the buttons, and OnEnable/OnDisable add and remove the three
 * EventCenter handlers and the scroll listener. Button clicks send draw or shop requests through
 * the manager, guarded by its gachaLock. When results arrive, DoAnimation either builds a DOTween
 * sequence or applies the results at once, and both paths end with ShowReward and Refresh.
 * Multi-draw results fill a small set of reused scroll rows that ScrollValueChange moves as the
 * list scrolls, and the pool type and skip setting are kept in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ;
using DG.Tweening;
using QFramework;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DDZ.UI
{
    /// <summary>
    /// The view keeps only flags, counters and widget lists; pool data, the pending-request lock
    /// and the selected pool type live on the LuckyIceFishMgr singleton, which the methods read
    /// again each time instead of keeping copies.
    /// </summary>
    public class UILuckyIceFishView : UIBaseView
    {
        
        /// <summary>
        /// OnButtonClick casts each member to int and compares it with MButton.eventID, so the
        /// numbers decide which case a button reaches; renumbering a member sends its button to
        /// another case or to none.
        /// </summary>
        private enum MButtonEventID
        {
            closeBtn = 1,
            ruleBtn = 2,
            seaShell = 3,
            Designation = 4,
            _detailBtnText = 5,
            ticketBtn = 6,
            _gachaSingleBtn = 7,
            _gachaMultiBtn = 8,
            _changePoolBtn = 9,
        }
        /// <summary>
        /// InitUi overwrites these public references by pulling them one after another from the
        /// view's UIRuntimeComponents, so what matters is the assignment order there, not the
        /// declaration order here.
        /// </summary>
        public UnityEngine.UI.Text m_ticketTxt_Text;
		public UnityEngine.UI.Text m_openTimeTxt_Text;
		public UnityEngine.UI.Slider m_expSlider_Slider;
		public UnityEngine.UI.Text m_seaShellTxt_Text;
		public UnityEngine.UI.Toggle m_isShowHuntAniToggle_Toggle;
		public UnityEngine.UI.Text m_gachaMultiBtnText_Text;
		public UnityEngine.UI.Image m_ticketBtnImg_Image;
		public UnityEngine.RectTransform m_FishlReward_RectTransform;
		public MButton m_gachaMultiBtn_MButton;
		public UnityEngine.UI.Image m_seaShellImg_Image;
		public UnityEngine.GameObject m_Designation_GameObject;
		public DDZMirrorImage m_Bg_MirrorImage;
		public UnityEngine.UI.Image m_changePoolBtn_Image;
		public UnityEngine.UI.Text m_seaShellTargetTxt_Text;
		public UnityEngine.RectTransform m_SpecialReward_RectTransform;
		public UnityEngine.GameObject m_bottomBg_GameObject;
		public UnityEngine.UI.Image m_ticketSingleBtnImg_Image;
		public UnityEngine.UI.Image m_ticketMultiBtnImg_Image;
		public UnityEngine.UI.Text m_gachaMultiBtnCountText_Text;
		public UnityEngine.GameObject m_redPoint_GameObject;
		public UnityEngine.GameObject m_fyluchiEff_GameObject;
		public UnityEngine.GameObject m_bgEffLow_GameObject;
		public UnityEngine.GameObject m_bgEffHigh_GameObject;
		public UnityEngine.GameObject m_BgImageLow_GameObject;
		public UnityEngine.GameObject m_BgImageHigh_GameObject;
		public UnityEngine.UI.Image m_titleBg_Image;
		public UIHyperlinkText m_detailBtnText_UIHyperlinkText;
		public UnityEngine.UI.Text m_questionTxt_Text;
		public UnityEngine.GameObject m_FishNetEff_GameObject;
		public UnityEngine.RectTransform m_FishRewardRoot_RectTransform;
		public UnityEngine.RectTransform m_FishPondRoot_RectTransform;
		public UnityEngine.GameObject m_Tail1_GameObject;
		public UnityEngine.GameObject m_Tail2_GameObject;
		public UnityEngine.GameObject m_Tail3_GameObject;
		public UnityEngine.UI.Text m_gachaSingleBtnCountText_Text;
		public UnityEngine.GameObject m_seaShellGetEff_GameObject;
		public UnityEngine.RectTransform m_ContentMultGacha_RectTransform;
		public UnityEngine.UI.ScrollRect m_ScorllRoot_ScrollRect;
		public UnityEngine.GameObject m_IceFishRewardItem_GameObject;
		public UnityEngine.UI.GridLayoutGroup m_ContentMultGacha_GridLayoutGroup;
		public UnityEngine.GameObject m_DesignationEff_GameObject;
		public UnityEngine.GameObject m_redPoint_ticketBtn_GameObject;

		/// <summary>
		/// RegisterButton replaces this list with the UIRuntimeComponents list object itself, so
		/// later Add, Remove and Clear calls here also change the component's list.
		/// </summary>
		private List<MButton> ButtonList = new List<MButton>();
        
        /// <summary>
        /// True only while the sequence built by DoAnimation plays; OnButtonClick drops every click
        /// while it is set, and the sequence's last callback clears it.
        /// </summary>
        private bool isShowingAnimation = false;
        /// <summary>
        /// Mirrors the skip toggle and the PlayerPrefs key it is saved under; when true,
        /// DoAnimation applies results at once instead of building a sequence.
        /// </summary>
        private bool isJumpHuntAnimation = false;
        /// <summary>
        /// Set once all four wordStat flags read 1, in Refresh or in a word highlight; this class
        /// never sets it back to false, and only the Designation tip reads it.
        /// </summary>
        private bool isFullyCollect = false;
        /// <summary>
        /// Draw count used by the multi-draw request, recomputed by RefreshTicket as the affordable
        /// count capped at 20.
        /// </summary>
        private int multiGachaCount = 0;
        /// <summary>
        /// Number of reused result rows: InitScrollInfo creates at most this many, and
        /// ScrollValueChange moves a row by showCount cells when it leaves the viewport.
        /// </summary>
        private readonly int showCount = 7;
        /// <summary>
        /// Grid cell height, read once in InitView; the content height and both recycling
        /// thresholds are built from it.
        /// </summary>
        private float itemHeight = 0;
        /// <summary>
        /// Height of the content's parent, used as the viewport height when deciding that a row has
        /// left through the bottom.
        /// </summary>
        private float viewPortHeight = 0;
        /// <summary>
        /// Last normalized vertical scroll position; comparing the new value with it gives the
        /// scroll direction, and 1 is the top.
        /// </summary>
        private float oldPositionY = 1f;
        
        /// <summary>
        /// Label tint for the Normal pool; highColor below tints the same labels for the Luxury
        /// pool.
        /// </summary>
        private Color32 lowColor = new Color32(174, 225, 255, 255);
        private Color32 highColor = new Color32(255, 158, 135, 255);
        
        
        /// <summary>
        /// Buckets of pond-slot indices for a single draw, keyed by result kind; InitView creates
        /// the eight keys and DoAnimation empties and refills the lists, so lookups go through
        /// these keys only.
        /// </summary>
        private Dictionary<string, List<int>> _rewardList = new Dictionary<string, List<int>>();
        
        /// <summary>
        /// Effect objects switched on by the last animation; the next DoAnimation and SwitchPond
        /// switch them off and empty the list.
        /// </summary>
        private readonly List<GameObject> _effList = new List<GameObject>();
        
        /// <summary>
        /// Multiplier labels shown on fish reward rows after a multi draw; they are hidden by
        /// scaling to zero, not by deactivation.
        /// </summary>
        private readonly List<Text> _textList = new List<Text>();

        /// <summary>
        /// Row components created by InitScrollInfo; only these rows are moved by
        /// ScrollValueChange, and the list only ever grows.
        /// </summary>
        private List<IceFishRewardItem> _loopItems = new List<IceFishRewardItem>();
        
        /// <summary>
        /// base.initView runs first, then InitUi binds the widget references that Awake and the
        /// refresh methods use.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        
        public void InitUi()
		{
			// UIRuntimeComponents hands out its registered objects in sequence: Reset rewinds to
			// the first and each CurrentObject call returns the next, as the discarded calls in
			// Refresh show. Inserting, removing or reordering a line below moves every later field
			// onto the wrong object, and the as casts then leave mismatched fields null.
			UIRuntimeComponents mUiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
			mUiRuntimeComponents.Reset();
			m_ticketTxt_Text = mUiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_openTimeTxt_Text = mUiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_expSlider_Slider = mUiRuntimeComponents.CurrentObject() as UnityEngine.UI.Slider;
			m_seaShellTxt_Text = mUiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_isShowHuntAniToggle_Toggle = mUiRuntimeComponents.CurrentObject() as UnityEngine.UI.Toggle;
			m_gachaMultiBtnText_Text = mUiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_ticketBtnImg_Image = mUiRuntimeComponents.CurrentObject() as UnityEngine.UI.Image;
			m_FishlReward_RectTransform = mUiRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
			m_gachaMultiBtn_MButton = mUiRuntimeComponents.CurrentObject() as MButton;
			m_seaShellImg_Image = mUiRuntimeComponents.CurrentObject() as UnityEngine.UI.Image;
			m_Designation_GameObject = mUiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_Bg_MirrorImage = mUiRuntimeComponents.CurrentObject() as DDZMirrorImage;
			m_changePoolBtn_Image = mUiRuntimeComponents.CurrentObject() as UnityEngine.UI.Image;
			m_seaShellTargetTxt_Text = mUiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_SpecialReward_RectTransform = mUiRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
			m_bottomBg_GameObject = mUiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_ticketSingleBtnImg_Image = mUiRuntimeComponents.CurrentObject() as UnityEngine.UI.Image;
			m_ticketMultiBtnImg_Image = mUiRuntimeComponents.CurrentObject() as UnityEngine.UI.Image;
			m_gachaMultiBtnCountText_Text = mUiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_redPoint_GameObject = mUiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_fyluchiEff_GameObject = mUiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_bgEffLow_GameObject = mUiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_bgEffHigh_GameObject = mUiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_BgImageLow_GameObject = mUiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_BgImageHigh_GameObject = mUiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_titleBg_Image = mUiRuntimeComponents.CurrentObject() as UnityEngine.UI.Image;
			m_detailBtnText_UIHyperlinkText = mUiRuntimeComponents.CurrentObject() as UIHyperlinkText;
			m_questionTxt_Text = mUiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_FishNetEff_GameObject = mUiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_FishRewardRoot_RectTransform = mUiRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
			m_FishPondRoot_RectTransform = mUiRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
			m_Tail1_GameObject = mUiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_Tail2_GameObject = mUiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_Tail3_GameObject = mUiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_gachaSingleBtnCountText_Text = mUiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_seaShellGetEff_GameObject = mUiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_ContentMultGacha_RectTransform = mUiRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
			m_ScorllRoot_ScrollRect = mUiRuntimeComponents.CurrentObject() as UnityEngine.UI.ScrollRect;
			m_IceFishRewardItem_GameObject = mUiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_ContentMultGacha_GridLayoutGroup = mUiRuntimeComponents.CurrentObject() as UnityEngine.UI.GridLayoutGroup;
			m_DesignationEff_GameObject = mUiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_redPoint_ticketBtn_GameObject = mUiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
		}
		
		/// <summary>
		/// Runs from Awake after InitView. Every button is already in the shared list, so
		/// AddButtonListener only replaces each button's listeners with OnButtonClick.
		/// </summary>
		private void RegisterButton()
        {
            UIRuntimeComponents mUiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = mUiRuntimeComponents.ButtonList;
            // The Contains check in AddButtonListener finds every button here, so the loop adds
            // nothing to the list it walks.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                AddButtonListener(btn);
            }
        }

        /// <summary>
        /// Walks from the end because RemoveButtonListener removes each button from this same list;
        /// a forward loop would skip the element that slides into a removed slot. Clear and
        /// TrimExcess then empty the list shared with UIRuntimeComponents.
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
        }
        
        /// <summary>
        /// 给按钮添加点击监听事件
        /// </summary>
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            // Null buttons are ignored, and the Contains check keeps ButtonList free of duplicates
            // when a button is registered more than once.
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                //防止UI重新生成，重复添加监听的情况，所以在移除之后再添加
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 移除按钮监听事件
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // Removing the button shrinks ButtonList by one, which is why UnRegisterButton
                // counts down.
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// Announces the window key to EventCenter before base.Awake, then InitView restores the
        /// settings and draws the screen, and only after that do the buttons get OnButtonClick.
        /// </summary>
        protected override void Awake()
        {
            //打开鱼池界面
            EventCenter.Instance.SendEvent(EventId.WINDOW_OPEN, "huodong_zhuguangbaochi");
            
            base.Awake();

            // InitView uses the toggle, the grid and many other bound fields, so those references
            // must already be assigned when Awake runs.
            InitView();
            RegisterButton();
        }

        /// <summary>
        /// Runs on each OnEnable and is undone on OnDisable, so the view handles manager events
        /// only while active. DoAnimation takes an int, so the animation event carries one: 0 takes
        /// the single-draw path and 1 the multi-draw path.
        /// </summary>
        public void RegisterEventHandler()
        {
            //刷新鱼池
            EventCenter.Instance.Register(EventId.REFRESH_LUCKY_FISH_ICE_POOL, Refresh);
            //鱼池动画
            EventCenter.Instance.Register(EventId.REFRESH_LUCKY_FISH_ICE_POOL_ANIMATION, DoAnimation);
            //刷新门票
            EventCenter.Instance.Register(EventId.REFRESH_LUCKY_FISH_ICE_POOL_TICKET, RefreshTicket);
            //滚动监听
            m_ScorllRoot_ScrollRect.onValueChanged.AddListener(ScrollValueChange);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventId.REFRESH_LUCKY_FISH_ICE_POOL, Refresh);
            EventCenter.Instance.Unregister(EventId.REFRESH_LUCKY_FISH_ICE_POOL_ANIMATION, DoAnimation);
            EventCenter.Instance.Unregister(EventId.REFRESH_LUCKY_FISH_ICE_POOL_TICKET, RefreshTicket);
            
            // RemoveAllListeners clears every listener on this ScrollRect's event, not only
            // ScrollValueChange.
            m_ScorllRoot_ScrollRect.onValueChanged.RemoveAllListeners();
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

        /// <summary>
        /// Announces a return to the "hall" key, unbinds the buttons and the toggle, then has the
        /// manager ClearData. The pool type is saved after ClearData, so PlayerPrefs receives
        /// whatever luckyIceFishType holds once ClearData has run; InitView reads 1 back as Luxury.
        /// </summary>
        protected override void OnDestroy()
        {
            //关闭鱼池界面
            EventCenter.Instance.SendEvent(EventId.WINDOW_OPEN, "hall");
            
            base.OnDestroy();
            UnRegisterButton();
            
            // Pairs with the AddListener in InitView; it is removed only on destroy, so the toggle
            // keeps its listener while the view is merely inactive.
            m_isShowHuntAniToggle_Toggle.onValueChanged.RemoveAllListeners();
            
            MonoSingleton<LuckyIceFishMgr>.Instance.ClearData();
            
            PlayerPrefs.SetInt("pondType_LuckyIceFish",MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType == LuckyIceFishType.Normal ? 0 : 1);
        }

        #region 逻辑

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void InitView()
        {
            // The skip setting is restored before the toggle listener is added: setting isOn with
            // the listener attached would run IsShowHuntAniChange on a changed value, playing the
            // click sound and, for true, sending the skip analytics event on every open.
            int fisjumpShow = PlayerPrefs.GetInt("isJumpHuntAnimation_LuckyIceFish", 0);
            isJumpHuntAnimation = fisjumpShow == 1;
            m_isShowHuntAniToggle_Toggle.isOn = isJumpHuntAnimation;
            m_isShowHuntAniToggle_Toggle.onValueChanged.AddListener(IsShowHuntAniChange);

            // The pool type goes into the manager, not a local field, so Refresh and the draw
            // requests read it there; a stored 1 picks Luxury and any other value, including the
            // default 0, picks Normal.
            int pondType = PlayerPrefs.GetInt("pondType_LuckyIceFish", 0);
            MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType = pondType == 1 ? LuckyIceFishType.Luxury : LuckyIceFishType.Normal;

            // Measured once; InitScrollInfo and ScrollValueChange assume the cell and viewport
            // sizes stay the same while the view is open.
            itemHeight = m_ContentMultGacha_GridLayoutGroup.cellSize.y;
            // The content's parent serves as the viewport; sizeDelta equals its height only while
            // its anchors do not stretch it vertically.
            viewPortHeight = m_ContentMultGacha_RectTransform.parent.GetComponent<RectTransform>().sizeDelta.y;
            
            // Dictionary.Add throws on a repeated key, so InitView can run only once per instance
            // unless _rewardList is cleared first. The fish keys cover 0 to 4, and DoAnimation
            // builds "fish:n" keys both from drawn item ids and from reward-row positions.
            _rewardList.Add("word",new List<int>());
            _rewardList.Add("shellfish",new List<int>());
            _rewardList.Add("fish:0",new List<int>());
            _rewardList.Add("fish:1",new List<int>());
            _rewardList.Add("fish:2",new List<int>());
            _rewardList.Add("fish:3",new List<int>());
            _rewardList.Add("fish:4",new List<int>());
            _rewardList.Add("other",new List<int>());
            
            // Refresh reads luckyIceFishPackageResult throughout, so the manager must already hold
            // pool data when InitView runs.
            Refresh();
            
            // The same cue SwitchPond plays when switching into Luxury, so opening straight into
            // Luxury sounds the same as switching to it.
            if (MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType == LuckyIceFishType.Luxury)
            {
                SoundMgr.Instance.PlayVoice("zgbc_upgrade");
            }
            
        }
        
        /// <summary>
        /// 刷新界面
        /// </summary>
        private void Refresh()
        {
            // RefreshTicket updates the balance, shell progress and costs; the rest redraws
            // everything that depends on pool type or collection state. SwitchPond and the end of
            // every draw call this to bring the screen in line with the manager.
            RefreshTicket();
            
            // Start and end come from the main manager as it holds them, with no formatting here.
            m_openTimeTxt_Text.text = $"活动时间：{Singleton<DualDanMainMgr>.Instance.startTime} - {Singleton<DualDanMainMgr>.Instance.endTime}";

            // Each wordStat entry drives the slot at the same child index of m_SpecialReward:
            // while the entry is 0 the slot's first child is visible and its own Image off, at 1
            // the reverse. DoAnimation later tests that first child's activeSelf to decide whether
            // a drawn word is new. Slots with no children or no Image are left alone, and GetChild
            // throws if wordStat has more entries than there are slots.
            for (int i = 0; i < MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.wordStat.Count; i++)
            {
                if (m_SpecialReward_RectTransform.GetChild(i).childCount > 0 && m_SpecialReward_RectTransform.GetChild(i).TryGetComponent(out Image wordImg))
                {
                    m_SpecialReward_RectTransform.GetChild(i).GetChild(0).gameObject.SetActiveEx(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.wordStat[i] == 0);
                    wordImg.enabled = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.wordStat[i] == 1;
                }
            }
            
            // The single-draw, multi-draw and balance icons all show the fee item; the shell icon
            // uses the shellfish item id.
            GameCommon.LoadImageByItemId(m_ticketSingleBtnImg_Image, "item", MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.feeInfo.itemId, "imagePath");

            GameCommon.LoadImageByItemId(m_ticketMultiBtnImg_Image, "item", MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.feeInfo.itemId, "imagePath");
            
            GameCommon.LoadImageByItemId(m_ticketBtnImg_Image, "item", MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.feeInfo.itemId, "imagePath");
            
            GameCommon.LoadImageByItemId(m_seaShellImg_Image, "item",MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.shellfishInfo.itemId, "imagePath");
            
            // Rows past the end of rewardTable, and children without UIRuntimeComponents, keep
            // whatever they showed before.
            for (int i = 0; i < m_FishlReward_RectTransform.childCount; i++)
            {
                if(m_FishlReward_RectTransform.GetChild(i).TryGetComponent(out UIRuntimeComponents runtime))
                {
                    if (i >= MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.rewardTable.Count) continue;
                    // Reset and the two discarded CurrentObject calls step over entries this code
                    // does not use, so the locals receive the 2nd and the 4th through 9th
                    // registered objects of each row.
                    runtime.Reset();
                    runtime.CurrentObject();
                    UnityEngine.UI.Text count = runtime.CurrentObject() as UnityEngine.UI.Text;
                    runtime.CurrentObject();
                    UnityEngine.UI.Text farveText2 = runtime.CurrentObject() as UnityEngine.UI.Text;
                    UnityEngine.UI.Image farveImg = runtime.CurrentObject() as UnityEngine.UI.Image;
                    UnityEngine.UI.Text farveText = runtime.CurrentObject() as UnityEngine.UI.Text;
                    UnityEngine.UI.Image arrowImg = runtime.CurrentObject() as UnityEngine.UI.Image;
                    UnityEngine.UI.Image singleImg = runtime.CurrentObject() as UnityEngine.UI.Image;
                    UnityEngine.GameObject doubleRoot = runtime.CurrentObject() as UnityEngine.GameObject;
                    
                    // Shows the row count after an x, for example x3; a null row leaves just x.
                    count.text = $"x{MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.rewardTable[i]?.count}";

                    count.color = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType == LuckyIceFishType.Luxury ? highColor : lowColor;
                    
                    // Normal reads rewards and Luxury reads highRewards. Only a list with at least
                    // two entries fills the widgets: entry 0's count goes to farveText2, entry 1's
                    // icon and count to farveImg and farveText, and doubleRoot shows its first
                    // child for Normal or its second for Luxury. With fewer entries these widgets
                    // keep their previous content.
                    if (MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType == LuckyIceFishType.Normal)
                    {
                        if (MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.rewardTable[i].rewards.Count > 1)
                        {
                            GameCommon.LoadImage(arrowImg, "UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_icon_main_pool_ruyi_arrow.png");
                            GameCommon.LoadImage(singleImg, "UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_board_pool_ruyi3.png");
                            GameCommon.LoadImageByItemId(farveImg, "item", MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.rewardTable[i].rewards[1].itemId, "imagePath");
                            farveText2.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.rewardTable[i].rewards[0].count);
                            farveText.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.rewardTable[i].rewards[1].count);
                            doubleRoot.transform.GetChild(0).gameObject.SetActiveEx(true);
                            doubleRoot.transform.GetChild(1).gameObject.SetActiveEx(false);
                        }
                    }
                    else
                    {
                        if (MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.rewardTable[i].highRewards.Count > 1)
                        {
                            GameCommon.LoadImage(arrowImg, "UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_icon_main_pool_fulu_arrow.png");
                            GameCommon.LoadImage(singleImg, "UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_board_pool_fulu3.png");
                            GameCommon.LoadImageByItemId(farveImg, "item", MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.rewardTable[i].highRewards[1].itemId, "imagePath");
                            farveText2.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.rewardTable[i].highRewards[0].count);
                            farveText.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.rewardTable[i].highRewards[1].count);
                            doubleRoot.transform.GetChild(0).gameObject.SetActiveEx(false);
                            doubleRoot.transform.GetChild(1).gameObject.SetActiveEx(true);
                        }
                    }
                }
            }
            
            // The designation and bottom background appear only in Luxury, and exactly one of the
            // two background images is active.
            m_Designation_GameObject.SetActiveEx(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType==LuckyIceFishType.Luxury);
            m_bottomBg_GameObject.SetActiveEx(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType==LuckyIceFishType.Luxury);
            
            m_BgImageLow_GameObject.SetActiveEx(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType == LuckyIceFishType.Normal);
            m_BgImageHigh_GameObject.SetActiveEx(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType == LuckyIceFishType.Luxury);
            // The effect toggles are deferred 0.1 s; the check uses Unity's bool conversion, which
            // is false for destroyed objects, so a view closed within that delay skips them.
            GameCommon.DelayExecute(0.1f, _ =>
            {
                if (m_bgEffLow_GameObject && m_bgEffHigh_GameObject)
                {
                    m_fyluchiEff_GameObject.SetActiveEx(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType == LuckyIceFishType.Normal);
                    m_bgEffLow_GameObject.SetActiveEx(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType == LuckyIceFishType.Normal);
                    m_bgEffHigh_GameObject.SetActiveEx(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType == LuckyIceFishType.Luxury);
                }
            });
            
            // Background and title load the art of the current pool type, while the switch button
            // loads the other set: Luxury gets the ruyi button path and Normal the fulu one.
            GameCommon.LoadImage(m_Bg_MirrorImage, MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType == LuckyIceFishType.Luxury ? "UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_board_pool_fulu.png" : "UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_board_pool_ruyi.png");
            GameCommon.LoadImage(m_changePoolBtn_Image, MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType == LuckyIceFishType.Luxury ? "UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_btn_main_pool_ruyi.png" : "UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_btn_main_pool_fulu.png");
            GameCommon.LoadImage(m_titleBg_Image, MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType  == LuckyIceFishType.Luxury ? "UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_title_main_pool_fulu.png" : "UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_title_main_pool_ruyi.png");

            // Picks the next shell tier to show. index moves past tier i only while the balance
            // reaches its exp, the tier is claimed (recv not 0) and it is not the last tier; the
            // label shows tier index+1. Example: exps 10, 30, 60, recv 1, 0, 0 and a balance of 35
            // set index 0 at i=0 and break at i=1, showing tier 1. The loop bound is the shell
            // balance, so a balance of 0 leaves index at -1 and shows tier 0.
            int index = -1;
            int fishNum = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.shellfishInfo.count;
            for (int i = 0; i < MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.shellfishInfo.count; i++)
            {
                if (fishNum<MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.shellfishInfo.shellfishRewards[i].exp || MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.shellfishInfo.shellfishRewards[i].recv==0 || i==MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.shellfishInfo.shellfishRewards.Count-1)
                {
                    break;
                }
                index = i;
            }
            m_seaShellTargetTxt_Text.text = GameCommon.ConvertLongNum2DisplayStrNew( MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.shellfishInfo.shellfishRewards[index+1].rewards.count);
            // Moves the reward table per pool, to y -91 for Luxury and 13 for Normal, with x fixed
            // at -10.
            m_FishlReward_RectTransform.anchoredPosition = new Vector2(-10f, MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType == LuckyIceFishType.Luxury ? -91 : 13);
            // The shell red point shows only when the manager reports redPoint as 1.
            m_redPoint_GameObject.SetActiveEx(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.shellfishInfo.redPoint==1);

            // Link text, its inner colour and the question label all take the pool tint.
            m_detailBtnText_UIHyperlinkText.SetInnerColor(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType == LuckyIceFishType.Luxury ? highColor : lowColor);
            m_detailBtnText_UIHyperlinkText.color = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType == LuckyIceFishType.Luxury ? highColor : lowColor;
            m_questionTxt_Text.color = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType == LuckyIceFishType.Luxury ? highColor : lowColor;
            
            // The flags are read at fixed indices 0 to 3. When all are 1 the title effect turns on
            // and isFullyCollect is set; nothing here turns the effect off when the condition
            // fails.
            if (MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.wordStat[0]==1 && MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.wordStat[1]==1 && MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.wordStat[2]==1 && MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.wordStat[3]==1)
            {
                //开启称号
                m_DesignationEff_GameObject.SetActiveEx(true);
                isFullyCollect = true;
            }
        }
        
        /// <summary>
        /// Called by Refresh and directly by the ticket event. Builds the shell progress label and
        /// slider, the affordable multi-draw count and the cost labels from the fee and shell data
        /// in the package result.
        /// </summary>
        private void RefreshTicket()
        {
            int feeCount = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.feeInfo.count;
            int seaShell = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.shellfishInfo.count;
            
            m_redPoint_ticketBtn_GameObject.SetActiveEx(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.freeNetRedP==1);
            // The last tier's exp is the cap; ^1 indexes from the end, so an empty tier list
            // throws here.
            int maxSeaShell = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.shellfishInfo.shellfishRewards[^1].exp;
            int shellNum = maxSeaShell;
            // shellNum becomes the exp of the first tier not yet reached or not yet claimed, and
            // stays at the cap when every tier is both. Example: exps 10, 30, 60, recv 1, 1, 0 and
            // 45 shells stop at tier 2, giving the label 45/60 and a slider value of 0.75.
            for (int i = 0; i < MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.shellfishInfo.shellfishRewards.Count; i++)
            {
                if (seaShell < MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.shellfishInfo.shellfishRewards[i].exp || MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.shellfishInfo.shellfishRewards[i].recv==0)
                {
                    shellNum = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.shellfishInfo.shellfishRewards[i].exp;
                    break;
                }
            }
            // The shown balance is capped at the last tier's exp, so 70 shells against a cap of 60
            // read 60/60; the slider below uses the uncapped count, and a Slider clamps values
            // past its range.
            m_seaShellTxt_Text.text = $"{(seaShell > maxSeaShell ? maxSeaShell : seaShell)}/{shellNum}";
            // Integer division gives how many draws the balance covers at the active pool's price:
            // 57 fee items at a cost of 5 give 11. The count is capped at 20, and the multi label
            // and its cost use the capped value, here 11 draws costing 55.
            int gainCount = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType == LuckyIceFishType.Normal ? feeCount / MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.feeInfo.cost : feeCount / MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.feeInfo.highCost;
            multiGachaCount = gainCount > 20 ? 20 : gainCount;
            m_gachaMultiBtnText_Text.text = $"网{multiGachaCount}次";
            m_gachaMultiBtnCountText_Text.text = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType == LuckyIceFishType.Normal ? (multiGachaCount * MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.feeInfo.cost).ToString() : (multiGachaCount * MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.feeInfo.highCost).ToString();
            m_gachaSingleBtnCountText_Text.text = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType == LuckyIceFishType.Normal ? MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.feeInfo.cost.ToString() : MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.feeInfo.highCost.ToString();
            // The multi-draw button is shown only when at least two draws are affordable; its
            // click case does no balance check of its own.
            m_gachaMultiBtn_MButton.gameObject.SetActiveEx(multiGachaCount>1);
            // The float cast avoids integer division, which would hold the slider at 0 until the
            // target is reached.
            m_expSlider_Slider.value = seaShell / (float)shellNum;
            m_ticketTxt_Text.text = feeCount.ToString();
        }
        
        /// <summary>
        /// Plays the draw result the manager has stored in luckyIceFishGachaPackageResult. It
        /// resets the result widgets, fills the pond slots (single) or the reused scroll rows
        /// (multi), then either builds one sequence whose last callback shows the reward and
        /// refreshes, or, when skipping, shows everything and calls ShowReward and Refresh
        /// directly. The local wordIndex keeps the last word number parsed and is the target of the
        /// word trail.
        /// </summary>
        private void DoAnimation(int isMulti)
        {
            // One entry per filled pond slot, appended in child order; the reveal callbacks read
            // it by child index to pick the small or big sound, so each revealed slot up to the
            // last needs an entry.
            List<int> soundTypeList = new List<int>();
            foreach (var item in _rewardList)
            {
                item.Value.Clear();
            }
            //监测字樣
            int wordIndex = -1;
            
            // The multi list is hidden and each row faded to alpha 0 first, so rows appear only
            // through the fade-in tween or the skip branch.
            m_ContentMultGacha_RectTransform.gameObject.SetActiveEx(false);
            
            for (int i = 0; i < m_ContentMultGacha_RectTransform.childCount; i++)
            {
                if (m_ContentMultGacha_RectTransform.GetChild(i).TryGetComponent(out CanvasGroup group))
                {
                    group.alpha = 0;
                }
            }
            
            // Every pond slot's first child is hidden; single-draw reveals turn them back on one
            // at a time.
            for (int i = 0; i < m_FishPondRoot_RectTransform.childCount; i++)
            {
                m_FishPondRoot_RectTransform.GetChild(i).GetChild(0).gameObject.SetActiveEx(false);
            }
            
            if (isMulti == 0)
            {
                for (int i = 0; i < m_FishPondRoot_RectTransform.childCount; i++)
                {
                    // A slot is filled only when its first child has UIRuntimeComponents with an
                    // entry named ItemImg, and only for indices below singleFishingRes.Count;
                    // other slots stay hidden.
                    if(m_FishPondRoot_RectTransform.GetChild(i).GetChild(0).TryGetComponent(out UIRuntimeComponents uiRun) && uiRun.TryGetComponentByName("ItemImg", out Image img))
                    {
                        if (i>=MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishGachaPackageResult.singleFishingRes.Count) continue;
                        // type picks the visible child under the slot's first child and the sound:
                        // word 0, shell item 2, fish:0 to fish:2 become 1 to 3, higher fish and
                        // other ids 4. For example fish:1 gives 2 and fish:4 gives 4.
                        int type = 0;
                        string itemId = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishGachaPackageResult.singleFishingRes[i].itemId;
                        if (itemId.StartsWith("word"))
                        {
                            type = 0;
                            // The number after the "word:" prefix picks one of four icons for 0 to
                            // 3; int.Parse throws on text that is not a number.
                            wordIndex = int.Parse(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishGachaPackageResult.singleFishingRes[i].itemId.Replace("word:", ""));
                            switch (wordIndex)
                            {
                                case 0:
                                    GameCommon.LoadImage(img,"UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_icon_prop_grandprize_hong.png");
                                    break;
                                case 1:
                                    GameCommon.LoadImage(img,"UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_icon_prop_grandprize_yun.png");
                                    break;
                                case 2:
                                    GameCommon.LoadImage(img,"UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_icon_prop_grandprize_dang.png");
                                    break;
                                case 3:
                                    GameCommon.LoadImage(img,"UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_icon_prop_grandprize_tou.png");
                                    break;
                            }

                            // A drawn word counts as new only if its slot's first child is still
                            // visible, which Refresh keeps while that word's wordStat is 0; an
                            // owned word gets an icon but no trail.
                            if(m_SpecialReward_RectTransform.GetChild(wordIndex).GetChild(0).gameObject.activeSelf)
                            {
                                _rewardList["word"].Add(i);
                            }
                        }
                        else if (string.CompareOrdinal(itemId,MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.shellfishInfo.itemId)==0) 
                        {
                            type = 2;
                            GameCommon.LoadImage(img, "UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/dragonCoin.png");
                            _rewardList["shellfish"].Add(i);
                        }
                        else if (itemId.StartsWith("fish"))
                        {
                            int fishIndex = int.Parse(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishGachaPackageResult.singleFishingRes[i].itemId.Replace("fish:", ""));
                            // Example: "fish:2" parses to 2, gets type 3 and joins the fish:2
                            // bucket.
                            type = fishIndex <= 2 ? fishIndex+1 : 4;
                            GameCommon.LoadImageByItemId(img,"item",itemId, "imagePath");
                            _rewardList[$"fish:{fishIndex}"]?.Add(i);
                        }
                        else
                        {
                            // Only the two listed ids get an icon and join the other bucket; any
                            // remaining id keeps type 4, leaves the slot image as it was and gets
                            // no highlight.
                            type = 4;
                            if (itemId == "user:chip")
                            {
                                GameCommon.LoadImage(img, "UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_icon_prop_level_coin.png");
                                _rewardList["other"]?.Add(i);
                            }
                            else if (itemId == "item:6666")
                            {
                                GameCommon.LoadImage(img, "UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_icon_prop_level_xingdou.png");
                                _rewardList["other"]?.Add(i);
                            }
                        }
                        // The child switch runs only when type is a valid child index, so a slot
                        // with fewer children keeps its previous state while its type is still
                        // recorded for the sound.
                        if (type < uiRun.transform.GetChild(0).childCount)
                        {
                            for (int j = 0; j < uiRun.transform.GetChild(0).childCount; j++)
                            {
                                uiRun.transform.GetChild(0).GetChild(j).gameObject.SetActiveEx(type==j);
                            }
                        }
                        soundTypeList.Add(type);
                    }
                }
            }
            else
            {
                // Multi results go to the reused scroll rows, and the pond slots stay hidden.
                InitScrollInfo();
            }
            
            //清空特效
            for (int i = 0; i < _effList.Count; i++)
            {
                // Effects and multiplier labels from the previous draw are reset for both the
                // animated and the skip path.
                _effList[i].SetActiveEx(false);
            }
            _effList.Clear();
            //清空文字
            for (int i = 0; i < _textList.Count; i++)
            {
                _textList[i].transform.localScale = Vector3.zero;
            }
            _textList.Clear();
            
            // The request lock is released as soon as results arrive, before any animation; during
            // the animation OnButtonClick is still blocked by isShowingAnimation.
            MonoSingleton<LuckyIceFishMgr>.Instance.gachaLock = false;
            
            if (!isJumpHuntAnimation)
            {
                isShowingAnimation = true;
                // The starting x is kept so the root can return to it. distance is half the layer
                // width plus half the root width: a 1920-wide layer and an 800-wide root give 960
                // + 400 = 1360, and the root slides to x -1360.
                float fishRewardRootLocalPosition = m_FishRewardRoot_RectTransform.localPosition.x;
                float distance = (MonoSingleton<DDZUIMgr>.Instance.GetLayerSize().x / 2f) +
                                m_FishRewardRoot_RectTransform.sizeDelta.x / 2f;

                Sequence sequence = DOTween.Sequence();
                
                //显示捕捞网
                sequence.AppendCallback(() =>
                {
                    // The net effect and its sound open the sequence; the effect is hidden again
                    // only in the last callback.
                    m_FishNetEff_GameObject.SetActiveEx(true);
                    SoundMgr.Instance.PlayVoice("zgbc_net");
                });
                //奖励区移出屏幕
                sequence.AppendCallback(() =>
                {
                    // Started from a callback, so the sequence does not wait for this 0.3 s move;
                    // the 2.2 s interval after it covers the move and the pause.
                    m_FishRewardRoot_RectTransform.DOLocalMoveX(-distance, 0.3f);
                });
                //停留2.2秒
                sequence.AppendInterval(2.2f);
                
                //鱼网回到原点
                sequence.Append(m_FishRewardRoot_RectTransform.DOLocalMoveX(fishRewardRootLocalPosition, 0.3f));
                
                // Reveals are spaced 0.1 s apart, and totalTime adds up that spacing so the
                // sequence can wait for the last reveal.
                float time = 0.1f;
                
                float totalTime = 0;
                
                if (isMulti == 0)
                {
                    // All these callbacks fire at the same point of the sequence, and each
                    // schedules its own DelayExecute of aTime, giving delays 0, 0.1, 0.2 and so
                    // on. i1 and aTime are per-iteration copies because lambdas capture variables,
                    // not values; capturing i or totalTime directly would give every slot the
                    // final value.
                    for (int i = 0; i < m_FishPondRoot_RectTransform.childCount; i++)
                    {
                        int i1 = i;
                        Transform item = m_FishPondRoot_RectTransform.GetChild(i);
                        float aTime = totalTime;
                        sequence.AppendCallback(() => GameCommon.DelayExecute(aTime, _ =>
                        {
                            item.GetChild(0).gameObject.SetActiveEx(true);
                            // Types 0 to 2 play the small sound, types 3 and 4 the big one.
                            SoundMgr.Instance.PlayVoice(soundTypeList[i1] < 3 ? "zgbc_getRewardSmall" : "zgbc_getRewardBig");
                        }));
                        totalTime += time;
                    }
                }
                else
                {
                    // Rows slide in from one row width to the left while fading in over 0.2 s,
                    // spaced like the pond reveals; rows without a CanvasGroup were not faded out
                    // and are not animated.
                    m_ContentMultGacha_RectTransform.gameObject.SetActiveEx(true);
                    for (int i = 0; i < m_ContentMultGacha_RectTransform.childCount; i++)
                    {
                        int i1 = i;
                        float aTime = totalTime;
                        sequence.AppendCallback(() => GameCommon.DelayExecute(aTime, _ =>
                        {
                            RectTransform rect = m_ContentMultGacha_RectTransform.GetChild(i1).GetComponent<RectTransform>();
                            if (m_ContentMultGacha_RectTransform.GetChild(i1).TryGetComponent(out CanvasGroup group))
                            {
                                group.DOFade(1, 0.2f);
                                rect.localPosition = new Vector3(-rect.sizeDelta.x, rect.localPosition.y);
                                rect.DOLocalMoveX(0, 0.2f);
                            }
                        }));
                        totalTime += time;
                    }
                    // Waits for the staggered row reveals, then reuses totalTime as the
                    // auto-scroll duration at 0.1 s per result: 20 results scroll to the bottom
                    // over 2 s, and the interval appended after this branch waits the same 2 s.
                    sequence.AppendInterval(totalTime);
                    totalTime = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishGachaPackageResult.multiFishingRes.Count * time;
                    sequence.AppendCallback(() =>
                    {
                        // The tween moves the content, so ScrollValueChange also recycles rows
                        // while it runs.
                        m_ScorllRoot_ScrollRect.DOVerticalNormalizedPos(0, totalTime);
                    });
                }
                
                // For single draws this waits for the last pond reveal, for example 1 s with 10
                // slots.
                sequence.AppendInterval(totalTime);
                
                // showTime is the delay of the next highlight, counted from when the highlight
                // callbacks fire, and starts at 0.6 s; each single-draw highlight adds
                // scaleDuration + duration + delay, 1.2 s.
                float showTime = 0.6f;

                float scaleDuration = 0.5f;
                float duration = 0.5f;
                float delay = 0.2f;
                if (isMulti == 0)
                {
                    for (int i = 0; i < m_FishlReward_RectTransform.childCount; i++)
                    {
                        // The row index doubles as the fish bucket key, and a row is highlighted
                        // only when its fish was drawn at least three times; only the first three
                        // matching slots animate. Example: three fish:0 and four fish:3 highlight
                        // row 0 at 0.6 s and row 3 at 1.8 s, leaving showTime at 3.0 s.
                        if (_rewardList[$"fish:{i}"].Count > 2)
                        {
                            int j1 = i;
                            float aTime = showTime;
                            sequence.AppendCallback(() => GameCommon.DelayExecute(aTime,  _ =>
                            {
                                // Each pulse grows the slot content to 1.5x over 0.5 s after a 0.1
                                // s delay, then shrinks it back while a trail, placed on the slot
                                // beforehand and shown at the peak, flies to the row over 0.5 s.
                                // Only this first trail turns on the row's Eff and plays the
                                // sounds.
                                m_Tail1_GameObject.transform.position = m_FishPondRoot_RectTransform.GetChild(_rewardList[$"fish:{j1}"][0]).GetChild(0).position;
                                m_FishPondRoot_RectTransform.GetChild(_rewardList[$"fish:{j1}"][0]).GetChild(0).DOScale(Vector3.one * 1.5f, scaleDuration).OnComplete(() =>
                                {
                                    GameObjectEx.SetActiveEx(m_Tail1_GameObject, true);
                                    m_FishPondRoot_RectTransform.GetChild(_rewardList[$"fish:{j1}"][0]).GetChild(0).DOScale(Vector3.one, scaleDuration);
                                    m_Tail1_GameObject.transform.DOMove(m_FishlReward_RectTransform.GetChild(j1).position, duration).OnComplete(() =>
                                    {
                                        GameObjectEx.SetActiveEx(m_Tail1_GameObject, false);
                                        if (m_FishlReward_RectTransform.GetChild(j1).TryGetComponent(out UIRuntimeComponents runtime) && runtime.TryGetComponentByName("Eff", out GameObject eff))
                                        {
                                            _effList.Add(eff);
                                            GameObjectEx.SetActiveEx(eff, true);
                                            SoundMgr.Instance.PlayVoice("zgbc_scoreRefresh");
                                        }
                                    });
                                    SoundMgr.Instance.PlayVoice("zgbc_trail");
                                }).SetDelay(delay / 2);
                            
                                // The second and third trails use their own objects so all three
                                // fly at the same time.
                                m_Tail2_GameObject.transform.position = m_FishPondRoot_RectTransform.GetChild(_rewardList[$"fish:{j1}"][1]).GetChild(0).position;
                                m_FishPondRoot_RectTransform.GetChild(_rewardList[$"fish:{j1}"][1]).GetChild(0).DOScale(Vector3.one * 1.5f, scaleDuration).OnComplete(() =>
                                {
                                    GameObjectEx.SetActiveEx(m_Tail2_GameObject, true);
                                    m_FishPondRoot_RectTransform.GetChild(_rewardList[$"fish:{j1}"][1]).GetChild(0).DOScale(Vector3.one, scaleDuration);
                                    m_Tail2_GameObject.transform.DOMove(m_FishlReward_RectTransform.GetChild(j1).position, duration).OnComplete(() =>
                                    {
                                        GameObjectEx.SetActiveEx(m_Tail2_GameObject, false);
                                    });
                                }).SetDelay(delay / 2);
                            
                                m_Tail3_GameObject.transform.position = m_FishPondRoot_RectTransform.GetChild(_rewardList[$"fish:{j1}"][2]).GetChild(0).position;
                                m_FishPondRoot_RectTransform.GetChild(_rewardList[$"fish:{j1}"][2]).GetChild(0).DOScale(Vector3.one * 1.5f, scaleDuration).OnComplete(() =>
                                {
                                    GameObjectEx.SetActiveEx(m_Tail3_GameObject, true);
                                    m_FishPondRoot_RectTransform.GetChild(_rewardList[$"fish:{j1}"][2]).GetChild(0).DOScale(Vector3.one, scaleDuration);
                                    m_Tail3_GameObject.transform.DOMove(m_FishlReward_RectTransform.GetChild(j1).position, duration).OnComplete(() =>
                                    {
                                        GameObjectEx.SetActiveEx(m_Tail3_GameObject, false);
                                    });
                                }).SetDelay(delay / 2);
                            }));
                            showTime += duration + delay + scaleDuration;
                        }
                    }
                    // Only the first shell slot animates; its trail ends on the shell icon, which
                    // then shows the collection effect.
                    if (_rewardList["shellfish"].Count>0) 
                    {
                        float aTime = showTime;
                        sequence.AppendCallback(() => GameCommon.DelayExecute(aTime, _ =>
                        {
                            m_Tail1_GameObject.transform.position = m_FishPondRoot_RectTransform.GetChild(_rewardList["shellfish"][0]).GetChild(0).position;
                            m_FishPondRoot_RectTransform.GetChild(_rewardList["shellfish"][0]).GetChild(0).DOScale(Vector3.one * 1.5f, scaleDuration).OnComplete(() =>
                            {
                                m_FishPondRoot_RectTransform.GetChild(_rewardList["shellfish"][0]).GetChild(0).DOScale(Vector3.one, scaleDuration);
                                GameObjectEx.SetActiveEx(m_Tail1_GameObject, true);
                                SoundMgr.Instance.PlayVoice("zgbc_trail");
                                m_Tail1_GameObject.transform.DOMove(m_seaShellImg_Image.transform.position, duration).OnComplete(() =>
                                {
                                    GameObjectEx.SetActiveEx(m_Tail1_GameObject, false);
                                    GameObjectEx.SetActiveEx(m_seaShellGetEff_GameObject, true);
                                    SoundMgr.Instance.PlayVoice("zgbc_scoreRefresh");
                                    _effList.Add(m_seaShellGetEff_GameObject);
                                });
                            }).SetDelay(delay / 2);
                        }));
                        showTime += duration + delay + scaleDuration;
                    }
                    // The trail starts at the first new word slot and ends at the special slot for
                    // wordIndex, the last word parsed above. That slot is then redrawn from
                    // wordStat as it stands at that moment, and the title effect appears if all
                    // four flags are 1.
                    if (_rewardList["word"].Count>0)
                    {
                        float aTime = showTime;
                        sequence.AppendCallback(() => GameCommon.DelayExecute(aTime, _ =>
                        {
                            m_Tail1_GameObject.transform.position = m_FishPondRoot_RectTransform.GetChild(_rewardList["word"][0]).GetChild(0).position;
                            m_FishPondRoot_RectTransform.GetChild(_rewardList["word"][0]).GetChild(0).DOScale(Vector3.one * 1.5f, scaleDuration).OnComplete(() =>
                            {
                                m_FishPondRoot_RectTransform.GetChild(_rewardList["word"][0]).GetChild(0).DOScale(Vector3.one, scaleDuration);
                                GameObjectEx.SetActiveEx(m_Tail1_GameObject, true);
                                SoundMgr.Instance.PlayVoice("zgbc_trail");
                                m_Tail1_GameObject.transform.DOMove(m_SpecialReward_RectTransform.GetChild(wordIndex).position, duration).OnComplete(() =>
                                {
                                    GameObjectEx.SetActiveEx(m_Tail1_GameObject, false);
                                    if (m_SpecialReward_RectTransform.GetChild(wordIndex).childCount>1)
                                    {
                                        GameObject wordEff = m_SpecialReward_RectTransform.GetChild(wordIndex).GetChild(1).gameObject;
                                        GameObjectEx.SetActiveEx(wordEff, true);
                                        SoundMgr.Instance.PlayVoice("zgbc_scoreRefresh");
                                        _effList.Add(wordEff);

                                        if(m_SpecialReward_RectTransform.GetChild(wordIndex).childCount>0 && m_SpecialReward_RectTransform.GetChild(wordIndex).TryGetComponent(out Image wordImg))
                                        {
                                            m_SpecialReward_RectTransform.GetChild(wordIndex).GetChild(0).gameObject.SetActiveEx(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.wordStat[wordIndex] == 0);
                                            wordImg.enabled = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.wordStat[wordIndex] == 1;
                                        }
                                        if (MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.wordStat[0]==1 && MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.wordStat[1]==1 && MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.wordStat[2]==1 && MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.wordStat[3]==1)
                                        {
                                            //开启称号
                                            m_DesignationEff_GameObject.SetActiveEx(true);
                                            
                                            isFullyCollect = true;
                                        }
                                    }
                                });
                            }).SetDelay(delay / 2);
                        }));
                        showTime += duration + delay + scaleDuration;
                    }
                    // All other slots pulse together with no trail; this step adds delay plus two
                    // scale durations, 1.2 s.
                    if (_rewardList["other"].Count>0)
                    {
                        float aTime = showTime;
                        sequence.AppendCallback(() => GameCommon.DelayExecute(aTime, _ =>
                        {
                            for (int i = 0; i < _rewardList["other"].Count; i++)
                            {
                                var i1 = i;
                                m_FishPondRoot_RectTransform.GetChild(_rewardList["other"][i]).GetChild(0).DOScale(Vector3.one * 1.5f, scaleDuration).OnComplete(() =>
                                {
                                    m_FishPondRoot_RectTransform.GetChild(_rewardList["other"][i1]).GetChild(0).DOScale(Vector3.one, scaleDuration);
                                }).SetDelay(delay / 2);
                            }
                        }));
                        showTime += delay + scaleDuration * 2;
                    }
                }
                else
                {
                    // Multi-draw highlights run at half speed, with scaleDuration and duration at
                    // 0.25 s. Each fish, shellfish or word summary entry moves showTime on by 0.5
                    // s, even a word that turns out not to be new; other types add no time.
                    scaleDuration = scaleDuration * 0.5f;
                    duration = duration * 0.5f;
                    
                    for (int i = 0; i < MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishGachaPackageResult.fishingSummary.Count; i++)
                    {
                        switch (MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishGachaPackageResult.fishingSummary[i].type)
                        {
                            case "fish":
                            {
                                int i1 = i;
                                float aTime = showTime;
                                
                                sequence.AppendCallback(() => GameCommon.DelayExecute(aTime, _ =>
                                {
                                    // The summary index picks the reward row, which needs both an
                                    // Eff and a multiTxt entry; its label then counts up through
                                    // DoRollingWord.
                                    if (m_FishlReward_RectTransform.GetChild(MonoSingleton<LuckyIceFishMgr>.Instance
                                            .luckyIceFishGachaPackageResult.fishingSummary[i1].index).TryGetComponent(out UIRuntimeComponents runtime) && runtime.TryGetComponentByName("Eff",out GameObject eff) && runtime.TryGetComponentByName("multiTxt", out Text multiTxt))
                                    {
                                        _effList.Add(eff);
                                        GameObjectEx.SetActiveEx(eff, true);
                                        SoundMgr.Instance.PlayVoice("zgbc_scoreRefresh");
                                        StartCoroutine(DoRollingWord(i1, multiTxt));
                                        _textList.Add(multiTxt);
                                    }
                                })).SetDelay(delay / 2);

                                showTime += duration + scaleDuration;
                            }
                                break;
                            case "shellfish":
                            {
                                // Shell entries only switch on the shell effect; multi mode draws
                                // no trail.
                                float aTime = showTime;
                                sequence.AppendCallback(() => GameCommon.DelayExecute(aTime, _ =>
                                {
                                    m_seaShellGetEff_GameObject.SetActiveEx(true);
                                    SoundMgr.Instance.PlayVoice("zgbc_scoreRefresh");
                                    _effList.Add(m_seaShellGetEff_GameObject);
                                }));
                                showTime += duration + scaleDuration;
                            }
                                break;
                            case "word":
                            {
                                int i1 = i;
                                float aTime = showTime;
                                // wordIndex is read while building the sequence to test whether
                                // the word is still uncollected; the callback reads the index
                                // again itself, so later iterations that change wordIndex do not
                                // affect it.
                                wordIndex = MonoSingleton<LuckyIceFishMgr>.Instance
                                    .luckyIceFishGachaPackageResult.fishingSummary[i1].index;
                                if (m_SpecialReward_RectTransform.GetChild(wordIndex).GetChild(0).gameObject.activeSelf)
                                {
                                    sequence.AppendCallback(() => GameCommon.DelayExecute(aTime, _ =>
                                    {
                                        int index = MonoSingleton<LuckyIceFishMgr>.Instance
                                            .luckyIceFishGachaPackageResult.fishingSummary[i1].index;
                                        if (m_SpecialReward_RectTransform.GetChild(index).childCount>1)
                                        {
                                            GameObject wordEff = m_SpecialReward_RectTransform.GetChild(index).GetChild(1).gameObject;
                                            GameObjectEx.SetActiveEx(wordEff, true);
                                            SoundMgr.Instance.PlayVoice("zgbc_scoreRefresh");
                                            _effList.Add(wordEff);
                                            if(m_SpecialReward_RectTransform.GetChild(index).childCount>0 && m_SpecialReward_RectTransform.GetChild(index).TryGetComponent(out Image wordImg))
                                            {
                                                m_SpecialReward_RectTransform.GetChild(index).GetChild(0).gameObject.SetActiveEx(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.wordStat[index] == 0);
                                                wordImg.enabled = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.wordStat[index] == 1;
                                            }
                                            if (MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.wordStat[0]==1 && MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.wordStat[1]==1 && MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.wordStat[2]==1 && MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.wordStat[3]==1)
                                            {
                                                //开启称号
                                                m_DesignationEff_GameObject.SetActiveEx(true);
                                                
                                                isFullyCollect = true;
                                            }
                                        }
                                    }));
                                }
                                showTime += duration + scaleDuration;
                            }
                                break;
                        }
                    }
                }
                
                // The last callback waits 0.5 s plus the total highlight time after the reveals.
                sequence.AppendInterval(0.5f);
                
                //额外等待时间
                sequence.AppendInterval(showTime);
                
                // Clears isShowingAnimation so clicks work again, lets the manager show the
                // reward, hides the net and redraws from the manager's current data.
                sequence.AppendCallback(() =>
                {
                    isShowingAnimation = false;
                    MonoSingleton<LuckyIceFishMgr>.Instance.ShowReward();
                    GameObjectEx.SetActiveEx(m_FishNetEff_GameObject, false);
                    Refresh();
                });

                sequence.Play();
            }
            else
            {
                // Skip path for multi draws: rows show at full opacity and each fish row's
                // multiplier is written directly, for example x4, with its effect on; shell and
                // word entries get no effect here.
                if (isMulti==1)
                {
                    m_ContentMultGacha_RectTransform.gameObject.SetActiveEx(true);
                    for (int i = 0; i < m_ContentMultGacha_RectTransform.childCount; i++)
                    {
                        if (m_ContentMultGacha_RectTransform.GetChild(i).TryGetComponent(out CanvasGroup group))
                        {
                            group.alpha = 1;
                        }
                    }
                    for (int i = 0; i < MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishGachaPackageResult.fishingSummary.Count; i++)
                    {
                        switch (MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishGachaPackageResult.fishingSummary[i].type)
                        {
                            case "fish":
                            {
                                if (m_FishlReward_RectTransform.GetChild(MonoSingleton<LuckyIceFishMgr>.Instance
                                        .luckyIceFishGachaPackageResult.fishingSummary[i].index).TryGetComponent(out UIRuntimeComponents runtime) && runtime.TryGetComponentByName("multiTxt", out Text multiTxt) && runtime.TryGetComponentByName("Eff",out GameObject eff))
                                {
                                    _effList.Add(eff);
                                    GameObjectEx.SetActiveEx(eff, true);
                                    multiTxt.text = $"x{MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishGachaPackageResult.fishingSummary[i].count}";
                                    multiTxt.transform.localScale = Vector3.one;
                                    _textList.Add(multiTxt);
                                }
                            }
                                break;
                        }
                    }
                }
                else
                {
                    // Skip path for single draws shows every slot's content; isShowingAnimation
                    // stays false, so clicks are never blocked.
                    for (int i = 0; i < m_FishPondRoot_RectTransform.childCount; i++)
                    {
                        m_FishPondRoot_RectTransform.GetChild(i).GetChild(0).gameObject.SetActiveEx(true);
                    }
                }
                
                // Matches the last callback of the animated path, minus the net effect, which this
                // path never shows.
                MonoSingleton<LuckyIceFishMgr>.Instance.ShowReward();
                Refresh();
            }
        }

        /// <summary>
        /// Counts the label up from x1 to the summary count, one step every 0.08 s, so a count of 5
        /// takes about 0.4 s. Middle steps pulse to 1.2x; the last pops to 2x and settles back. A
        /// count of 0 or less leaves the label as it was. The count is read from the manager on
        /// each step, and as a coroutine of this component it stops when the object is deactivated
        /// or destroyed.
        /// </summary>
        IEnumerator DoRollingWord(int indedx,Text multiTxt)
        {
            int i = 0;
            while (i < MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishGachaPackageResult.fishingSummary[indedx].count)
            {
                yield return new WaitForSeconds(0.08f);
                i++;
                multiTxt.text = $"x{i}";
                if (i == MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishGachaPackageResult.fishingSummary[indedx].count)
                {
                    multiTxt.transform.DOScale(Vector3.one*2, 0.1f).SetEase(Ease.OutBack).OnComplete(() =>
                    {
                        multiTxt.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.InSine);
                    });
                    // i now equals the count, so continue ends the loop at the while test.
                    continue;
                }
                multiTxt.transform.DOScale(Vector3.one*1.2f, 0.04f).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    multiTxt.transform.DOScale(Vector3.one, 0.04f);
                });
            }
        }
        
        public override void OnButtonClick(MButton mButton)
        {
            // Clicks are dropped while the draw animation plays, before base handling.
            if(mButton==null ||isShowingAnimation)return;
            
            base.OnButtonClick(mButton);

            // HasBeenClicked is checked after base.OnButtonClick, so the base handling runs even
            // for a click the switch then ignores.
            if (mButton.HasBeenClicked())
            {
                return;
            }
            
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.closeBtn:
                    {
                        CloseView();
                    }
                    break;
                // Opens the shell progress window and reports the action under the "pond"
                // analytics event.
                case (int)MButtonEventID.seaShell:
                {
                    //打开海螺任务
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISeaShellProgressView>();
                    
                    string[] _params = new string[2] { "card1","long" };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "pond", _params);
                    break;
                }
                case (int)MButtonEventID.ruleBtn:
                    {
                        // The rule window opens only when the config has a rule entry keyed
                        // fishingGame; a missing title or content field leaves that data field at
                        // its default.
                        string toComplete = "fishingGame";
                        if (Singleton<ConfigFormMgr>
                            .Instance.TryGetConfigItem("rule", out BaseConfigItem item, toComplete))
                        {
                            var data = new CommonRuleViewData();
                            if (item.TryGetString(out string title, "title"))
                            {
                                data.title = title;
                            }

                            if (item.TryGetString(out string content, "content"))
                            {
                                data.content = content;
                            }

                            MonoSingleton<DDZUIMgr>.Instance
                                .OpenWindow<UICommonRule>(curData: data);
                            
                            string[] _params = new string[2] { "card1","rule" };
                            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "pond", _params);
                        }
                        break;
                    }
                case (int)MButtonEventID.Designation:
                    // The tip depends on isFullyCollect, which Refresh and the word highlights
                    // set.
                    GameCommon.ShowTips(isFullyCollect ? "恭喜您！已获得\"鸿运当头\"永久称号！" : "集齐\"鸿运当头\"四个字获得永久称号\n已激活的字会以红色显示~");
                    break;
                // The open callback assigns vipBonusList on the new view and only then calls
                // InitContent.
                case (int)MButtonEventID._detailBtnText:
                {
                    //打开VIP奖励详情
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameDetailView>((view)=>{
                        ((UITurntableGameDetailView)view).vipBonusList = Singleton<DualDanMainMgr>.Instance.vipRewardK;
                        ((UITurntableGameDetailView)view).InitContent();
                    });
                    
                    string[] _params = new string[2]{ "card1","vip"};
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "pond", _params);
                    break;
                }
                case (int)MButtonEventID.ticketBtn:
                {
                    // Asks the manager for shop data; a single draw with too small a balance sends
                    // the same request.
                    MonoSingleton<LuckyIceFishMgr>.Instance.SendShopReqInfo();
                    string[] _params = new string[2] { "card1","buy" };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "pond", _params);
                }
                    break;
                case (int)MButtonEventID._gachaSingleBtn:
                {
                    // Normal rejects only a zero balance here, while Luxury rejects any balance
                    // below highCost. This check comes before the lock check, so the tip and shop
                    // request happen even while a draw is pending.
                    if(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.feeInfo.count==0 ||(MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType == LuckyIceFishType.Luxury && MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.feeInfo.count<MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.feeInfo.highCost))
                    {
                        GameCommon.ShowTips("网不够了，快去兑换吧");
                        MonoSingleton<LuckyIceFishMgr>.Instance.SendShopReqInfo();
                        return;
                    }
                    // gachaLock is set after sending and cleared by DoAnimation when results
                    // arrive, so clicks in between are ignored.
                    if (MonoSingleton<LuckyIceFishMgr>.Instance.gachaLock) return;

                    // The pool type enum is sent as an int, with a draw count of 1.
                    MonoSingleton<LuckyIceFishMgr>.Instance.SendGachaReqInfo((int)MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType, 1);
                    
                    MonoSingleton<LuckyIceFishMgr>.Instance.gachaLock = true;
                    string[] _params = new string[2] { "card1","onetime" };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "pond", _params);
                }
                    break;
                case (int)MButtonEventID._gachaMultiBtn:
                {
                    // Sends multiGachaCount from the last RefreshTicket; the button is visible
                    // only when that count is above 1.
                    if (MonoSingleton<LuckyIceFishMgr>.Instance.gachaLock) return;

                    MonoSingleton<LuckyIceFishMgr>.Instance.SendGachaReqInfo((int)MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType, multiGachaCount);
                    
                    MonoSingleton<LuckyIceFishMgr>.Instance.gachaLock = true;
                    string[] _params = new string[2] { "card1","moretimes" };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "pond", _params);
                }
                    break;
                case (int)MButtonEventID._changePoolBtn:
                    SwitchPond();
                    break;
            }
        }
        
        /// <summary>
        /// The toggle's on state means skip. Each change is saved at once under the key InitView
        /// reads, and the analytics event is sent only when skipping is turned on.
        /// </summary>
        private void IsShowHuntAniChange(bool value)
        {
            isJumpHuntAnimation = value;
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            PlayerPrefs.SetInt("isJumpHuntAnimation_LuckyIceFish", value ? 1 : 0);
            if(isJumpHuntAnimation)
            {
                string[] _params = new string[2] { "card1","skip" };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "pond", _params);
            }
        }

        /// <summary>
        /// Flips the manager's pool type, clears the last draw's effects, labels, pond slots and
        /// scroll list, then Refresh redraws for the new type. OnButtonClick is the only caller and
        /// blocks it during an animation; the analytics value names the new type.
        /// </summary>
        private void SwitchPond()
        {
            MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType == LuckyIceFishType.Normal ? LuckyIceFishType.Luxury : LuckyIceFishType.Normal;
            
            foreach (var item in _effList)
            {
                item.SetActiveEx(false);
            }
            _effList.Clear();
            
            foreach (var item in _textList)
            {
                item.transform.localScale = Vector3.zero;
            }
            for (int i = 0; i < m_FishPondRoot_RectTransform.childCount; i++)
            {
                m_FishPondRoot_RectTransform.GetChild(i).GetChild(0).gameObject.SetActiveEx(false);
            }
            _textList.Clear();
            m_ContentMultGacha_RectTransform.gameObject.SetActiveEx(false);
            
            Refresh();
            
            string[] _params = new string[2] { "card1",MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType==LuckyIceFishType.Normal?"ruyi":"fulu" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "pond", _params);

            if (MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishType == LuckyIceFishType.Luxury)
            {
                SoundMgr.Instance.PlayVoice("zgbc_upgrade");
            }
        }

        /// <summary>
        /// Fills the reused rows for a multi draw. With n results it creates rows only while fewer
        /// than min(n, showCount) exist, gives row i result i and shows the first n rows. Example:
        /// n = 3 with 7 rows shows rows 0 to 2 and hides 3 to 6. With no results nothing changes.
        /// </summary>
        private void InitScrollInfo()
        {
            int length = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishGachaPackageResult.multiFishingRes.Count;
            if (length > 0)
            {
                int updateCount = CommonTools.MathMin(length, showCount);
                for (var i = 0; i < updateCount; i++)
                {
                    if (i >= m_ContentMultGacha_RectTransform.childCount)
                    {
                        // New rows are cloned from the template, given an IceFishRewardItem and
                        // added to _loopItems so ScrollValueChange can move them; rows made for
                        // earlier draws are reused.
                        GameObject itemObj = GameObject.Instantiate(m_IceFishRewardItem_GameObject,
                            m_ContentMultGacha_RectTransform);
                        itemObj.transform.localScale = Vector3.one;
                        itemObj.SetActiveEx(true);
                        IceFishRewardItem item = itemObj.AddComponent<IceFishRewardItem>();
                        _loopItems.Add(item);
                        item.InitUi();
                    }

                    IceFishRewardItem rewardItem = m_ContentMultGacha_RectTransform.GetChild(i).GetComponent<IceFishRewardItem>();
                    if (i < length)
                    {
                        List<LuckyIceFishRewardsInfo> values = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishGachaPackageResult.multiFishingRes[i];
                        rewardItem.SetView(values, i);
                    }
                }

                for (int i = 0; i < showCount; i++)
                {
                    if (i < m_ContentMultGacha_RectTransform.childCount)
                    {
                        m_ContentMultGacha_RectTransform.GetChild(i).gameObject.SetActiveEx(i < length);
                    }
                }
                
                // The content is sized for every result although only showCount rows exist: 20
                // results with 100-unit cells give 20 * 100 + 20 = 2020, so the scroll range
                // reaches all of them while ScrollValueChange moves the rows.
                m_ContentMultGacha_RectTransform.sizeDelta = new Vector2(m_ContentMultGacha_RectTransform.sizeDelta.x, length * itemHeight + 20);
                
                // Starts at the top, from where the auto-scroll in DoAnimation moves toward 0, and
                // marks the layout for rebuild so the grid places the rows.
                m_ScorllRoot_ScrollRect.verticalNormalizedPosition=1;
                LayoutRebuilder.MarkLayoutForRebuild(m_ContentMultGacha_RectTransform);
            }
        }

        /// <summary>
        /// Moves the reused rows as the list scrolls. A falling normalized y means scrolling down:
        /// a row more than one cell above the top moves down showCount cells and shows the result
        /// showCount further on; otherwise a row below the viewport bottom moves up showCount cells
        /// and shows the result showCount earlier. Example: with 7 rows and 100-unit cells, row 0
        /// scrolled off the top moves down 700 units and shows result 7. Indices outside the
        /// results leave the row where it is.
        /// </summary>
        public void ScrollValueChange(Vector2 value)
        {
            int loopLength = _loopItems.Count;
            int length = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishGachaPackageResult.multiFishingRes.Count;
            for (var i = 0; i < loopLength; i++)
            {
                IceFishRewardItem rItem = _loopItems[i];
                // Adds the content offset to the row's local y, giving the row's position relative
                // to the content's parent.
                float positionY = rItem.transform.localPosition.y + m_ContentMultGacha_RectTransform.anchoredPosition.y;
                var index = rItem.GetIndex();
                if (value.y - oldPositionY < 0)
                {
                    // Both thresholds include the grid's top padding, with 10 units of slack.
                    if (positionY > itemHeight + m_ContentMultGacha_GridLayoutGroup.padding.top-10)
                    {
                        int currentIndex = index + showCount;
                        if (currentIndex >= 0 && currentIndex <= length - 1)
                        {
                            Vector3 currentLocalPosition = rItem.transform.localPosition;
                            currentLocalPosition = new Vector3(currentLocalPosition.x, currentLocalPosition.y - (showCount * itemHeight), 0);
                            rItem.transform.localPosition = currentLocalPosition;
                            List<LuckyIceFishRewardsInfo> tempAwardList = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishGachaPackageResult.multiFishingRes[currentIndex];
                            rItem.SetView(tempAwardList,currentIndex);
                        }
                    }
                }
                else
                {
                    if (positionY < -viewPortHeight - itemHeight+m_ContentMultGacha_GridLayoutGroup.padding.top+10)
                    {
                        int currentIndex = index - showCount;
                        if (currentIndex >= 0 && currentIndex <= length - 1)
                        {
                            Vector3 currentLocalPosition = rItem.transform.localPosition;
                            currentLocalPosition = new Vector3(currentLocalPosition.x, currentLocalPosition.y + (showCount * itemHeight), 0);
                            rItem.transform.localPosition = currentLocalPosition;
                            List<LuckyIceFishRewardsInfo> tempAwardList = MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishGachaPackageResult.multiFishingRes[currentIndex];
                            rItem.SetView(tempAwardList,currentIndex);
                        }
                    }
                }
            }
            // Saved after the loop so every row in one pass uses the same direction.
            oldPositionY = value.y;
        }
        
        /// <summary>
        /// 关闭界面
        /// </summary>
        private void CloseView()
        {
            // Has the main manager send its info, then closes this window and any of the three
            // related windows that are still open.
            Singleton<DualDanMainMgr>.Instance.SendDualDanInfoVo();
            
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILuckyIceFishView>();
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISeaShellProgressView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISeaShellProgressView>();
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILuckyIceFishStoreView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILuckyIceFishStoreView>();
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIPreviewTableShowView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPreviewTableShowView>();
            }
        }
        #endregion
    }
}
