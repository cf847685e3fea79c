/*
 * Drives the three-tier cumulative recharge prize screen (Fortune, Luxury, Ultra). It shows the
 * selected tier's reward pool and grand prize, plays the draw animation and hosts an exchange shop
 * whose rows it feeds to an EnhancedScroller. Almost all state lives in the CumulativeRechargeMgr
 * singleton: the selected tier, the cached box-info and shop results per tier, the isDrawing and
 * canGacha flags and the per-tier canRefreshBoxInfo flags, so the view mostly reads that state and
 * redraws. Work arrives through OnButtonClick and through EventCenter events that are live only
 * between OnEnable and OnDisable. Those events lead to SetBoxView, UpdateState, RefreshShop or
 * PlayDrawAnimation. Tiers travel between methods as the ids "low", "high" and "very_high".
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Screen component for the recharge prize tiers; it also serves as the
    /// IEnhancedScrollerDelegate of the exchange list, supplying a row count, a fixed row height
    /// and filled rows from the manager's shopItemList.
    /// </summary>
    public class UICumulativeRechargeView : UIBaseView, IEnhancedScrollerDelegate
    {
        #region UI控件

        /// <summary> 充值按鈕 </summary>
        public MButton m_RechargeBtn_MButton;
        /// <summary> 刷新豪礼按鈕 </summary>
        public MButton m_ResetBtn_MButton;
        /// <summary> 兑换窗口 </summary>
        public GameObject m_ShopView_GameObject;
        /// <summary> 窗口panel </summary>
        public RectTransform m_ContentRoot_RectTransform;
        /// <summary> 背景遮罩 </summary>
        public Image m_mask_Image;
        /// <summary> 主标题 </summary>
        public Text m_topTitle_Text;
        /// <summary> 前景的CanvasGroup </summary>
        public CanvasGroup m_ContentRoot_CanvasGroup;
        /// <summary>背景的CanvasGroup</summary>
        public CanvasGroup m_BgRoot_CanvasGroup;

        /// <summary> 福运底上红点 </summary>
        public GameObject m_FortuneBtnRedPoint_GameObject;
        /// <summary> 豪华底上红点 </summary>
        public GameObject m_LuxuryBtnRedPoint_GameObject;
        /// <summary> 福运按钮 </summary>
        public MButton m_FortuneBtn_MButton;
        /// <summary> 豪华按钮 </summary>
        public MButton m_LuxuryBtn_MButton;
        /// <summary> 至尊按钮 </summary>
        public MButton m_UltraBtn_MButton;

        /// <summary> 兑换列表Scroller </summary>
        public EnhancedScroller m_shopScroll_EnhancedScroller;
        /// <summary> 兑换CellItem </summary>
        public EnhancedScrollerCellView m_shopCellItem_EnhancedScrollerCellView;
        /// <summary> 兑换窗口主标题 </summary>
        public Text m_nameTxt_Text;

        #region 规则奖励相关

        /// <summary> 活动描述底图 </summary>
        public DDZMirrorImage m_RewardsDescBg_DDZMirrorImage;
        /// <summary> 活动描述 </summary>
        public Text m_RewardsDescText_Text;

        #endregion

        #region 背景随类型切换相关

        /// <summary> 顶部背景 </summary>
        public Image m_TitleBg_Image;
        /// <summary> 背景图 </summary>
        public DDZMirrorImage m_Background_DDZMirrorImage;
        /// <summary> 中心底图 </summary>
        public GameObject m_CenterBgFortune_GameObject;
        /// <summary> 中心底图 </summary>
        public GameObject m_CenterBgLuxury_GameObject;

        #endregion

        #region 关闭免费宝箱相关

        /// <summary> 免费按钮红点 </summary>
        public GameObject m_DDZ_dailyRewardBtn_box_GameObject;

        #endregion

        #endregion

        #region 红点相关

        /// <summary> 兑换按钮红点 </summary>
        public GameObject m_ShopBtnRedPoint_GameObject;

        #endregion
        
        #region 充值按钮相关(切换类型相关)

        /// <summary> 充值按鈕文本 </summary>
        public Text m_RechargeBtnText_Text;
        /// <summary> 充值按鈕图片 </summary>
        public Image m_RechargeBtn_Image;
        /// <summary> 充值之前机会的气泡 </summary>
        public GameObject m_RechargeBubble_GameObject;
        /// <summary> 充值之前气泡文本 </summary>
        public Text m_tipsRechargeBubbleTxt_Text;

        #endregion

        #region 展示奖励(切换类型相关)

        #region 豪华

        /// <summary> 奖励面板(豪华) </summary>
        public RectTransform m_RewardPanelLuxury_RectTransform;
        /// <summary> 货币图标(豪华) </summary>
        public Image m_currencyIcon_Image;
        /// <summary> 货币数量(豪华) </summary>
        public Text m_currency_Text;
        /// <summary> 中心至顶部的多边形(豪华) </summary>
        public PolygonImage m_LuxuryTopPolygon_PolygonImage;

        #endregion

        #region 福运

        /// <summary> 遮罩 </summary>
        public GameObject m_RewardsGetBg_GameObject;
        /// <summary> 奖励面板(福运) </summary>
        public RectTransform m_RewardPanelFortune_RectTransform;
        /// <summary> 中心图片 </summary>
        public Image m_FortuneContentCoreImage_Image;
        /// <summary> 中心至顶部的多边形(福运) </summary>
        public PolygonImage m_FortuneTopPolygon_PolygonImage;
        /// <summary> 蛇1动效组件 </summary>
        public RectTransform m_Eff_bao_1_RectTransform;
        /// <summary> 蛇2动效组件 </summary>
        public RectTransform m_Eff_bao_2_RectTransform;
        /// <summary> 高亮框(福运) </summary>
        public GameObject m_BloomFrameFortune_GameObject;
        /// <summary> 选中状态展示(福运) </summary>
        public GameObject m_FortuneContentGet_GameObject;
        /// <summary> 选中状态展示(豪华) </summary>
        public GameObject m_LuxuryContentGet_GameObject;
        /// <summary> 高亮框(豪华) </summary>
        public GameObject m_BloomFrameLuxury_GameObject;
        /// <summary> 图片(豪华) </summary>
        public Image m_LuxuryContent_Image;

        #endregion

        #region 大奖展示

        /// <summary> 大奖预览标题 </summary>
        public Text m_RewardsNameText_Text;
        /// <summary> 大奖预览名称框 </summary>
        public GameObject m_RewardsName_GameObject;

        #endregion

        #endregion

        #region 切换皮肤

        /// <summary> 字牌名 </summary>
        public Text m_partnerNameTxt_Text;
        /// <summary> 音色名 </summary>
        public Text m_cvNameTxt_Text;
        /// <summary> 宝箱文本(福运&豪华) </summary>
        public Text m_bgRewardsBoxText_Text;

        /// <summary> 大奖挂载点 </summary>
        public RectTransform m_ui_node_role_RectTransform;
        /// <summary> 大奖区域 </summary>
        public GameObject m_RoleArea_GameObject;
        /// <summary> 卷轴展开动效 </summary>
        public GameObject m_juanzhou_effect_GameObject;
        /// <summary> 字牌 </summary>
        public SkinnedMeshRenderer m_PaiZhuo_SkinnedMeshRenderer;

        #endregion

        #region 切换类型

        /// <summary> 至尊奖励面板 </summary>
        public RectTransform m_RewardPanelUltra_RectTransform;
        /// <summary> 至尊高亮框 </summary>
        public GameObject m_BloomFrameUltra_GameObject;
        /// <summary> 至尊中心奖励图片 </summary>
        public Image m_UltraContent_Image;
        /// <summary> 至尊红点 </summary>
        public GameObject m_UltraBtnRedPoint_GameObject;
        /// <summary> 至尊中心至顶部的多边形 </summary>
        public PolygonImage m_UltraTopPolygon_PolygonImage;
        /// <summary> 至尊中心底图 </summary>
        public GameObject m_CenterBgUltra_GameObject;

        /// <summary> 顶部底图（福） </summary>
        public Image m_topBgLow_Image;
        /// <summary> 顶部底图（豪） </summary>
        public Image m_topBgHigh_Image;
        /// <summary> 顶部底图（至） </summary>
        public Image m_topBgUltra_Image;

        /// <summary> 大奖预览标题(至尊) </summary>
        public Text m_RewardsNameTextUltra_Text;

        /// <summary> 大奖预览标题(豪华) </summary>
        public Text m_RewardsNameTextLux_Text;
        /// <summary> 大奖预览名称框(豪华) </summary>
        public GameObject m_RewardsNameLux_GameObject;
        /// <summary> 兑换底图（福） </summary>
        public GameObject m_ShopBgLow_GameObject;
        /// <summary> 兑换底图（豪&至） </summary>
        public GameObject m_ShopBgHigh_GameObject;
        /// <summary> 至尊选中状态展示 </summary>
        public GameObject m_UltraContentGet_GameObject;

        #endregion

        /// <summary> 气泡跟手组件 </summary>
        public RectTransform m_BubbleTips_RectTransform;

        public RectTransform m_bg_rewards_zhizun_RectTransform;

        #region 其他变量
        /// <summary> MButton集合 </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary> 顶部背景(福运)路径 </summary>
        private readonly string titleBgFortunePath = "UI/Atlas/CumulativeRecharge/font_rewards_luck.png";
        /// <summary> 顶部背景(豪华)路径 </summary>
        private readonly string titleBgLuxuryPath = "UI/Atlas/CumulativeRecharge/font_rewards_luxury.png";
        /// <summary> 顶部背景(至尊)路径 </summary>
        private readonly string titleBgUltraPath = "UI/Atlas/CumulativeRecharge/font_rewards_zhizun.png";
        /// <summary> 背景图(福运)路径 </summary>
        private readonly string bgFortunePath = "UI/Atlas/CumulativeRecharge/bg_rewards_luck01.png";
        /// <summary> 背景图(豪华)路径 </summary>
        private readonly string bgLuxuryPath = "UI/Atlas/CumulativeRecharge/bg_rewards_luxury01.png";
        /// <summary> 背景图(至尊)路径 </summary>
        private readonly string bgUltraPath = "UI/Atlas/CumulativeRecharge/bg_rewards_zhizun01.png";
        /// <summary> 活动描述底图(福运)路径 </summary>
        private readonly string bgRewardsDescFortunePath = "UI/Atlas/CumulativeRecharge/bg_rewards_luck03.png";
        /// <summary> 活动描述底图(豪华)路径 </summary>
        private readonly string bgRewardsDescLuxuryPath = "UI/Atlas/CumulativeRecharge/bg_rewards_luxury03.png";
        /// <summary> 活动描述底图(至尊)路径 </summary>
        private readonly string bgRewardsDescUltraPath = "UI/Atlas/CumulativeRecharge/bg_rewards_zhizun03.png";
        /// <summary> 兑换CellItem的Prefab路径 </summary>
        private readonly string shopItemPath = "UI/Prefabs/View/CumulativeRecharge/CumulativeShopItem.prefab";
        /// <summary> 抽中时高亮颜色 </summary>
        private Color highlightColor = new Color(1f, 0.92156863f, 0.56078434f, 1f);
        /// <summary> 抽中时高亮颜色透明 </summary>
        private Color highlightColorHide = new Color(1f, 0.92156863f, 0.56078434f, 0f);
        /// <summary> 背景颜色（灰） </summary>
        private Color shadowColor = new Color(0f, 0f, 0f, 0.549f);
        /// <summary> 动画闪烁次数 </summary>
        private readonly int flashCount = 15;
        /// <summary> 兑换CellItem的预制体 </summary>
        private GameObject shopItem_prefab = null;
        /// <summary> 是否已经展示过 </summary>
        private bool hasShow = true;
        #endregion

        #region UI相关函数

        /// <summary>
        /// Override hook that runs the base initialisation and then binds every serialized field
        /// through InitUi.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Fills every UI field from the UIRuntimeComponents on this object. After Reset, each
        /// CurrentObject call hands out the next stored object, so the order of these assignments
        /// must match the stored order exactly. Inserting, removing or reordering one line shifts
        /// every later field onto the wrong object, and the `as` casts then leave those fields null
        /// instead of failing here.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents runtimeComponent = gameObject.GetComponent<UIRuntimeComponents>();
            // Rewinds the component's read position so the sequence of CurrentObject calls below
            // starts from its first stored object on every call of InitUi.
            runtimeComponent.Reset();
            this.m_RechargeBtn_MButton = runtimeComponent.CurrentObject() as MButton;
            this.m_ResetBtn_MButton = runtimeComponent.CurrentObject() as MButton;
            this.m_ShopView_GameObject = runtimeComponent.CurrentObject() as GameObject;
            this.m_ContentRoot_RectTransform = runtimeComponent.CurrentObject() as RectTransform;
            this.m_mask_Image = runtimeComponent.CurrentObject() as Image;
            this.m_topTitle_Text = runtimeComponent.CurrentObject() as Text;
            this.m_ContentRoot_CanvasGroup = runtimeComponent.CurrentObject() as CanvasGroup;
            this.m_BgRoot_CanvasGroup = runtimeComponent.CurrentObject() as CanvasGroup;

            this.m_FortuneBtnRedPoint_GameObject = runtimeComponent.CurrentObject() as GameObject;
            this.m_LuxuryBtnRedPoint_GameObject = runtimeComponent.CurrentObject() as GameObject;
            this.m_FortuneBtn_MButton = runtimeComponent.CurrentObject() as MButton;
            this.m_LuxuryBtn_MButton = runtimeComponent.CurrentObject() as MButton;

            this.m_shopScroll_EnhancedScroller = runtimeComponent.CurrentObject() as EnhancedScroller;
            this.m_shopCellItem_EnhancedScrollerCellView = runtimeComponent.CurrentObject() as EnhancedScrollerCellView;
            this.m_nameTxt_Text = runtimeComponent.CurrentObject() as Text;

            this.m_RewardsDescBg_DDZMirrorImage = runtimeComponent.CurrentObject() as DDZMirrorImage;
            this.m_RewardsDescText_Text = runtimeComponent.CurrentObject() as Text;

            this.m_TitleBg_Image = runtimeComponent.CurrentObject() as Image;
            this.m_Background_DDZMirrorImage = runtimeComponent.CurrentObject() as DDZMirrorImage;
            this.m_CenterBgFortune_GameObject = runtimeComponent.CurrentObject() as GameObject;
            this.m_CenterBgLuxury_GameObject = runtimeComponent.CurrentObject() as GameObject;

            this.m_DDZ_dailyRewardBtn_box_GameObject = runtimeComponent.CurrentObject() as GameObject;
            this.m_ShopBtnRedPoint_GameObject = runtimeComponent.CurrentObject() as GameObject;
            this.m_RechargeBtnText_Text = runtimeComponent.CurrentObject() as Text;
            this.m_RechargeBtn_Image = runtimeComponent.CurrentObject() as Image;
            this.m_RechargeBubble_GameObject = runtimeComponent.CurrentObject() as GameObject;
            this.m_tipsRechargeBubbleTxt_Text = runtimeComponent.CurrentObject() as Text;

            this.m_RewardPanelLuxury_RectTransform = runtimeComponent.CurrentObject() as RectTransform;
            this.m_currencyIcon_Image = runtimeComponent.CurrentObject() as Image;
            this.m_currency_Text = runtimeComponent.CurrentObject() as Text;
            this.m_LuxuryTopPolygon_PolygonImage = runtimeComponent.CurrentObject() as PolygonImage;

            this.m_RewardsGetBg_GameObject = runtimeComponent.CurrentObject() as GameObject;
            this.m_RewardPanelFortune_RectTransform = runtimeComponent.CurrentObject() as RectTransform;
            this.m_FortuneContentCoreImage_Image = runtimeComponent.CurrentObject() as Image;
            this.m_FortuneTopPolygon_PolygonImage = runtimeComponent.CurrentObject() as PolygonImage;
            this.m_Eff_bao_1_RectTransform = runtimeComponent.CurrentObject() as RectTransform;
            this.m_Eff_bao_2_RectTransform = runtimeComponent.CurrentObject() as RectTransform;
            this.m_BloomFrameFortune_GameObject = runtimeComponent.CurrentObject() as GameObject;
            this.m_FortuneContentGet_GameObject = runtimeComponent.CurrentObject() as GameObject;
            this.m_LuxuryContentGet_GameObject = runtimeComponent.CurrentObject() as GameObject;
            this.m_BloomFrameLuxury_GameObject = runtimeComponent.CurrentObject() as GameObject;
            this.m_LuxuryContent_Image = runtimeComponent.CurrentObject() as Image;
            this.m_RewardsNameText_Text = runtimeComponent.CurrentObject() as Text;
            this.m_RewardsName_GameObject = runtimeComponent.CurrentObject() as GameObject;

            this.m_partnerNameTxt_Text = runtimeComponent.CurrentObject() as Text;
            this.m_cvNameTxt_Text = runtimeComponent.CurrentObject() as Text;
            this.m_bgRewardsBoxText_Text = runtimeComponent.CurrentObject() as Text;
            this.m_ui_node_role_RectTransform = runtimeComponent.CurrentObject() as RectTransform;
            this.m_RoleArea_GameObject = runtimeComponent.CurrentObject() as GameObject;
            this.m_juanzhou_effect_GameObject = runtimeComponent.CurrentObject() as GameObject;
            this.m_PaiZhuo_SkinnedMeshRenderer = runtimeComponent.CurrentObject() as SkinnedMeshRenderer;
            // The Ultra button is bound at this point in the sequence, not next to the Fortune and
            // Luxury buttons. Only the position in this sequence decides which stored object a
            // field receives.
            this.m_UltraBtn_MButton = runtimeComponent.CurrentObject() as MButton;
            this.m_RewardPanelUltra_RectTransform = runtimeComponent.CurrentObject() as RectTransform;
            this.m_BloomFrameUltra_GameObject = runtimeComponent.CurrentObject() as GameObject;
            this.m_UltraContent_Image = runtimeComponent.CurrentObject() as Image;
            this.m_UltraBtnRedPoint_GameObject = runtimeComponent.CurrentObject() as GameObject;
            this.m_UltraTopPolygon_PolygonImage = runtimeComponent.CurrentObject() as PolygonImage;
            this.m_CenterBgUltra_GameObject = runtimeComponent.CurrentObject() as GameObject;
            this.m_topBgLow_Image = runtimeComponent.CurrentObject() as Image;
            this.m_topBgHigh_Image = runtimeComponent.CurrentObject() as Image;
            this.m_topBgUltra_Image = runtimeComponent.CurrentObject() as Image;
            this.m_RewardsNameTextUltra_Text = runtimeComponent.CurrentObject() as Text;

            this.m_RewardsNameTextLux_Text = runtimeComponent.CurrentObject() as Text;
            this.m_RewardsNameLux_GameObject = runtimeComponent.CurrentObject() as GameObject;
            
            this.m_ShopBgLow_GameObject = runtimeComponent.CurrentObject() as GameObject;
            this.m_ShopBgHigh_GameObject = runtimeComponent.CurrentObject() as GameObject;
            this.m_UltraContentGet_GameObject = runtimeComponent.CurrentObject() as GameObject;
            // The last two bindings sit at the end of the sequence, so a new stored object would
            // have to be read after them.
            this.m_BubbleTips_RectTransform = runtimeComponent.CurrentObject() as RectTransform;
            this.m_bg_rewards_zhizun_RectTransform = runtimeComponent.CurrentObject() as RectTransform;
        }


        #region 按鈕绑定、解绑

        /// <summary>
        /// Takes the button list from the runtime component and wires each entry to OnButtonClick.
        /// The same list is later indexed by MButtonEventID values (see ShopBtn), so its order
        /// carries meaning.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents runtimeComponent = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponent.ButtonList;
            // Walks the list from the end; AddButtonListener may append to ButtonList, and
            // iterating backwards keeps the indexes still to be visited unchanged.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                AddButtonListener(btn);
            }
        }

        /// <summary>
        /// Detaches every button and empties the list; it is called from OnDestroy, so nothing here
        /// runs OnButtonClick after the view is gone.
        /// </summary>
        private void UnRegisterButton()
        {
            // Iterates backwards because RemoveButtonListener removes the current entry from
            // ButtonList; a forward loop would skip the element that slides into the freed slot.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                RemoveButtonListener(btn);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Adds the button only once to ButtonList (Contains check). Clearing all listeners before
        /// adding OnButtonClick keeps a single subscription even when the same button is passed
        /// twice.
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
        /// Null input is ignored. Otherwise the click listeners are cleared and the button leaves
        /// ButtonList, which shifts later entries and changes what index-based lookups return.
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        #endregion

        /// <summary>
        /// Announces the scene name before base.Awake runs. Awake precedes the first OnEnable, so
        /// the shop prefab load is started and all buttons are wired before SetView first draws the
        /// screen.
        /// </summary>
        protected override void Awake()
        {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall_huikuilihe");
            base.Awake();
            InitView();
            RegisterButton();
        }

        /// <summary>
        /// Subscribes ten handlers, one per event, including refresh of a tier's pool
        /// (RefreshBoxView takes the tier id string), the reward bubble (ResetBubble takes a pool
        /// index) and the draw animation. Every entry needs a matching Unregister line in
        /// UnRegisterEventHandler.
        /// </summary>
        public void RegisterEventHandler()
        {
            //关闭免费宝箱
            EventCenter.Instance.Register(UIEventType.UI_CUMULAITIVERECHARGE_GETFREEGIFT, new EventCenter.EventNoneHandler(CloseFreeGift));
            //刷新界面
            EventCenter.Instance.Register(UIEventType.UI_CUMULAITIVERECHARGE_GETBOXINFO, new EventCenter.EventStringHandler(RefreshBoxView));
            //刷新气泡
            EventCenter.Instance.Register(UIEventType.UI_CUMULAITIVERECHARGE_SHOWREWARDTIPS, new EventCenter.EventIntHandler(ResetBubble));
            //刷新商店
            EventCenter.Instance.Register(UIEventType.UI_CUMULAITIVERECHARGE_REFRESHSHOP, new EventCenter.EventNoneHandler(RefreshShop));
            //刷新二级页红点
            EventCenter.Instance.Register(UIEventType.UI_CUMULAITIVERECHARGE_REFRESHREDPOINT, new EventCenter.EventNoneHandler(RefreshTabRedPoint));
            //打开兑换
            EventCenter.Instance.Register(UIEventType.UI_CUMULAITIVERECHARGE_OPENSHOP, new EventCenter.EventNoneHandler(OpenShop));
            //转动
            EventCenter.Instance.Register(UIEventType.UI_CUMULAITIVERECHARGE_GACHAANIMATION, new EventCenter.EventNoneHandler(PlayDrawAnimation));
            //卷轴特效
            EventCenter.Instance.Register(UIEventType.UI_PREVIEW_CLOSE_INFO, new EventCenter.EventNoneHandler(CloseJuanzhou));
            //大奖展示
            EventCenter.Instance.Register(UIEventType.UI_ROLESHOW_CLOSE, new EventCenter.EventNoneHandler(OpenBigReward));
            // The close-big-reward event hides all three centre reward images through
            // CloseBigReward; the role-show close event above shows them again.
            EventCenter.Instance.Register(UIEventType.UI_CUMULAITIVERECHARGE_CLOSEBIGREWARD, new EventCenter.EventNoneHandler(CloseBigReward));
        }

        /// <summary>
        /// Mirrors RegisterEventHandler entry for entry, using the same event type and handler
        /// method. Adding an event to one list without the other would leave a handler attached
        /// after the view is disabled or destroyed.
        /// </summary>
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CUMULAITIVERECHARGE_GETFREEGIFT, new EventCenter.EventNoneHandler(CloseFreeGift));
            EventCenter.Instance.Unregister(UIEventType.UI_CUMULAITIVERECHARGE_GETBOXINFO, new EventCenter.EventStringHandler(RefreshBoxView));
            EventCenter.Instance.Unregister(UIEventType.UI_CUMULAITIVERECHARGE_SHOWREWARDTIPS, new EventCenter.EventIntHandler(ResetBubble));
            EventCenter.Instance.Unregister(UIEventType.UI_CUMULAITIVERECHARGE_REFRESHSHOP, new EventCenter.EventNoneHandler(RefreshShop));
            EventCenter.Instance.Unregister(UIEventType.UI_CUMULAITIVERECHARGE_REFRESHREDPOINT, new EventCenter.EventNoneHandler(RefreshTabRedPoint));
            EventCenter.Instance.Unregister(UIEventType.UI_CUMULAITIVERECHARGE_OPENSHOP, new EventCenter.EventNoneHandler(OpenShop));
            EventCenter.Instance.Unregister(UIEventType.UI_CUMULAITIVERECHARGE_GACHAANIMATION, new EventCenter.EventNoneHandler(PlayDrawAnimation));
            EventCenter.Instance.Unregister(UIEventType.UI_PREVIEW_CLOSE_INFO, new EventCenter.EventNoneHandler(CloseJuanzhou));
            EventCenter.Instance.Unregister(UIEventType.UI_ROLESHOW_CLOSE, new EventCenter.EventNoneHandler(OpenBigReward));
            EventCenter.Instance.Unregister(UIEventType.UI_CUMULAITIVERECHARGE_CLOSEBIGREWARD, new EventCenter.EventNoneHandler(CloseBigReward));
        }

        /// <summary>
        /// Runs on every activation, so the event handlers are attached again and SetView rebuilds
        /// the tier display from the manager's cached data each time the view is shown.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            SetView();
        }

        /// <summary>
        /// Detaches the event handlers, so while the view is inactive no refresh, shop or animation
        /// event reaches it.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        /// <summary>
        /// Restores the scene name that Awake changed, unwires the buttons, asks the red point
        /// manager to query hall red point state again and clears the manager's data. The next time
        /// this view opens it therefore starts without cached tier results.
        /// </summary>
        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
            base.OnDestroy();
            UnRegisterButton();
            
            //重新刷新机会
            MonoSingleton<RedPointMgr>.Instance.SendRedPointHallQueryRedPointStateReqMsg();
            
            MonoSingleton<CumulativeRechargeMgr>.Instance.ClearData();
        }

        #endregion

        #region 导出相关
        public override void OnAddListener()
        {

        }

        public override void OnRemoveListener()
        {

        }
        #endregion

        #region 界面相关

        /// <summary>
        /// 初始化界面相关
        /// </summary>
        public void InitView()
        {
            //加载商城Cell预制体
            LoadShopPrefab();
            // All three tier refresh flags start as true; SetView clears a tier's flag when it
            // draws cached data, and RefreshState sets it back one second after a reward image has
            // loaded.
            MonoSingleton<CumulativeRechargeMgr>.Instance.canRefreshBoxInfoLow = true;
            MonoSingleton<CumulativeRechargeMgr>.Instance.canRefreshBoxInfoHigh = true;
            MonoSingleton<CumulativeRechargeMgr>.Instance.canRefreshBoxInfoUltra = true;
        }

        /// <summary>
        /// Loads the shop cell prefab asynchronously. A null result leaves shopItem_prefab null, so
        /// RefreshShop will call this again instead of filling the list.
        /// </summary>
        private void LoadShopPrefab()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(shopItemPath, typeof(GameObject), (obj) =>
            {
                if (obj == null)
                {
                    return;
                }
                shopItem_prefab = obj as GameObject;
            }, true);
        }

        /// <summary>
        /// 界面显示时相关
        /// </summary>
        private void SetView()
        {
            // Only the Luxury flag is raised on every show; the lines near the end of this method
            // clear each tier's flag again if that tier already has cached box info.
            MonoSingleton<CumulativeRechargeMgr>.Instance.canRefreshBoxInfoHigh = true;

            // Both canvas groups are forced to zero alpha before fading in over 0.2 seconds, so
            // each show starts from invisible even if a previous close fade ended part way.
            m_ContentRoot_CanvasGroup.alpha = 0f;
            m_BgRoot_CanvasGroup.alpha = 0f;
            m_ContentRoot_CanvasGroup.DOFade(1f, 0.2f);
            m_BgRoot_CanvasGroup.DOFade(1f, 0.2f);

            // With one or two tiers available, only the tab buttons whose tier is present in
            // GiftBoxes are shown. With any other count the tab visibility is left as it was.
            if (MonoSingleton<CumulativeRechargeMgr>.Instance.GiftBoxes.Count == 1 || MonoSingleton<CumulativeRechargeMgr>.Instance.GiftBoxes.Count == 2)
            {
                m_FortuneBtn_MButton.gameObject.SetActiveEx(MonoSingleton<CumulativeRechargeMgr>.Instance.GiftBoxes.ContainsKey(CumulativeRechargeMgr.CumulativeRechargeType.Fortune));
                m_LuxuryBtn_MButton.gameObject.SetActiveEx(MonoSingleton<CumulativeRechargeMgr>.Instance.GiftBoxes.ContainsKey(CumulativeRechargeMgr.CumulativeRechargeType.Luxury));
                m_UltraBtn_MButton.gameObject.SetActiveEx(MonoSingleton<CumulativeRechargeMgr>.Instance.GiftBoxes.ContainsKey(CumulativeRechargeMgr.CumulativeRechargeType.Ultra));
            }

            // Red points are set before the tier is drawn, so they reflect GiftBoxes even if the
            // tier selection below returns early.
            RefreshTabRedPoint();
            switch (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType)
            {
                case CumulativeRechargeMgr.CumulativeRechargeType.Fortune:
                    // If the button group already marks this tab as current, the panel is drawn
                    // directly. Otherwise the click is simulated through OnButtonClick, which also
                    // ends in ShowFortunePanel but first passes its guards; while a draw is
                    // running or the button reports it was already clicked, nothing is drawn
                    // there.
                    if (m_FortuneBtn_MButton.mButtonGroup.currMButton == m_FortuneBtn_MButton)
                    {
                        ShowFortunePanel();
                    }
                    else
                    {
                        OnButtonClick(m_FortuneBtn_MButton);
                    }
                    break;
                case CumulativeRechargeMgr.CumulativeRechargeType.Luxury:
                    if (m_LuxuryBtn_MButton.mButtonGroup.currMButton == m_LuxuryBtn_MButton)
                    {
                        ShowLuxuryPanel();
                    }
                    else
                    {
                        OnButtonClick(m_LuxuryBtn_MButton);
                    }
                    break;
                case CumulativeRechargeMgr.CumulativeRechargeType.Ultra:
                    if (m_UltraBtn_MButton.mButtonGroup.currMButton == m_UltraBtn_MButton)
                    {
                        ShowUltraPanel();
                    }
                    else
                    {
                        OnButtonClick(m_UltraBtn_MButton);
                    }
                    break;
                default:
                    break;
            }
            // For each tier with cached box info, its refresh flag is cleared and its pool is
            // drawn. Example: with only Luxury cached, only canRefreshBoxInfoHigh becomes false
            // and only SetBoxView("high") runs.
            if (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeFortuneBoxInfoResult != null)
            {
                MonoSingleton<CumulativeRechargeMgr>.Instance.canRefreshBoxInfoLow = false;
                SetBoxView("low");
            }
            if (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeLuxuryBoxInfoResult != null)
            {
                MonoSingleton<CumulativeRechargeMgr>.Instance.canRefreshBoxInfoHigh = false;
                SetBoxView("high");
            }
            if (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeUltraBoxInfoResult != null)
            {
                MonoSingleton<CumulativeRechargeMgr>.Instance.canRefreshBoxInfoUltra = false;
                SetBoxView("very_high");
            }
        }
        #endregion

        #region 按钮事件相关
        /// <summary>
        /// Central click router for every registered button, and also the path used by SetView and
        /// UpdateState to simulate clicks. It ignores null buttons and every click (close included)
        /// while a draw animation runs. After the base handling it ignores buttons that report
        /// HasBeenClicked, then dispatches on the button's eventID cast to MButtonEventID.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            // While isDrawing is true every click is dropped, so tabs, shop and close cannot
            // change the tier or the panels under the running animation, whose delayed callbacks
            // capture the tier at its start.
            if (MonoSingleton<CumulativeRechargeMgr>.Instance.isDrawing)
            {
                return;
            }
            base.OnButtonClick(mButton);
            // Checked after base.OnButtonClick, so the base handling still runs for a click that
            // stops here.
            if (mButton.HasBeenClicked())
            {
                return;
            }
            
            // Any click hides the reward bubble that ResetBubble positioned, so the bubble never
            // outlives the next interaction.
            m_BubbleTips_RectTransform.gameObject.SetActiveEx(false);
            
            switch ((MButtonEventID)mButton.eventID)
            {
                case MButtonEventID._closeBtn:
                    CloseView();
                    break;
                case MButtonEventID.RoleArea:
                    QDebug.Log("点击角色区域");
                    break;
                case MButtonEventID.FortuneBtn:
                    ShowFortunePanel();
                    break;
                case MButtonEventID.LuxuryBtn:
                    ShowLuxuryPanel();
                    break;
                case MButtonEventID.UltraBtn:
                    ShowUltraPanel();
                    break;
                case MButtonEventID.RechargeBtn:
                    //抽奖
                    if (MonoSingleton<CumulativeRechargeMgr>.Instance.canGacha)
                    {
                        // canGacha is set in UpdateState to drawCount != 0, so with at least one
                        // draw left the button sends the draw request instead of opening the
                        // store.
                        MonoSingleton<CumulativeRechargeMgr>.Instance.SendGachaReq();
                    }
                    else//充值
                    {
                        // With no draws left, the current tier's box info decides where to go:
                        // only a jumpTo of type "store" opens the store, on the tab named in its
                        // params. A tier without cached box info opens nothing, but the analytics
                        // event below is still sent.
                        switch (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType)
                        {
                            case CumulativeRechargeMgr.CumulativeRechargeType.Fortune:
                                if (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeFortuneBoxInfoResult != null && string.CompareOrdinal(MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeFortuneBoxInfoResult.jumpTo.jumpType, "store") == 0)
                                {
                                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide(MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeFortuneBoxInfoResult.jumpTo.@params.tab);
                                }
                                break;
                            case CumulativeRechargeMgr.CumulativeRechargeType.Luxury:
                                if (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeLuxuryBoxInfoResult != null && string.CompareOrdinal(MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeLuxuryBoxInfoResult.jumpTo.jumpType, "store") == 0)
                                {
                                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide(MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeLuxuryBoxInfoResult.jumpTo.@params.tab);
                                }
                                break;
                            case CumulativeRechargeMgr.CumulativeRechargeType.Ultra:
                                if (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeUltraBoxInfoResult != null && string.CompareOrdinal(MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeUltraBoxInfoResult.jumpTo.jumpType, "store") == 0)
                                {
                                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide(MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeUltraBoxInfoResult.jumpTo.@params.tab);
                                }
                                break;
                            default:
                                break;
                        }
                        // Analytics payload of alternating keys and values; the last value is the
                        // current tier's gift box id, read with ?. so a null entry sends a null
                        // id.
                        string[] data = new string[4] { "card1", "recharge", "card2", MonoSingleton<CumulativeRechargeMgr>.Instance.GiftBoxes[MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType]?.id };
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "cumul_recharge_btn", data);
                    }
                    break;
                case MButtonEventID._ruleBtn:
                    //打开规则
                    string key = "";
                    // Picks the rule config key for the current tier. The rule window opens only
                    // if the "rule" config holds an item for that key, and a missing title or
                    // content just leaves that field unset.
                    switch (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType)
                    {
                        case CumulativeRechargeMgr.CumulativeRechargeType.Fortune:
                            key = "cumulativeRechargeFortune";
                            break;
                        case CumulativeRechargeMgr.CumulativeRechargeType.Luxury:
                            key = "cumulativeRechargeLuxury";
                            break;
                        case CumulativeRechargeMgr.CumulativeRechargeType.Ultra:
                            key = "cumulativeRechargeUltra";
                            break;
                        default:
                            break;
                    }
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out var configItem, key))
                    {
                        CommonRuleViewData commonRuleViewData = new CommonRuleViewData();
                        if (configItem.TryGetString(out var title, "title"))
                        {
                            commonRuleViewData.title = title;
                        }
                        if (configItem.TryGetString(out var content, "content"))
                        {
                            commonRuleViewData.content = content;
                        }
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, commonRuleViewData);
                    }
                    break;
                case MButtonEventID.ShopBtn:
                    OpenShop();
                    break;
                case MButtonEventID.Detail:
                    OpenDetail();
                    break;
                case MButtonEventID._closeShopBtn:
                    // Closing the shop fades the mask out and shrinks the panel over 0.3 seconds.
                    // Only when the shrink completes is the shop hidden, the scroller emptied and
                    // a base request sent.
                    m_mask_Image.DOFade(0f, 0.3f);
                    m_ContentRoot_RectTransform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(() =>
                    {
                        m_ShopView_GameObject.SetActiveEx(false);
                        m_shopScroll_EnhancedScroller.ClearAll();

                        // Sent after the close animation, so the refreshed data arrives once the
                        // shop is already hidden.
                        MonoSingleton<CumulativeRechargeMgr>.Instance.SendBaseReq();
                    });
                    break;
                case MButtonEventID.box:
                    MonoSingleton<CumulativeRechargeMgr>.Instance.SendFreeGiftReq();
                    break;
                case MButtonEventID.ResetBtn:
                    // Asks for confirmation first; only the second of the three callbacks sends
                    // the pool reset request, the other two do nothing.
                    MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示", "是否确认刷新奖池？", "取消", "确定",
                    () =>
                    {

                    },
                    () =>
                    {
                        MonoSingleton<CumulativeRechargeMgr>.Instance.SendResetPoolReq();
                    },
                    () =>
                    {

                    });
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region 点击事件

        /// <summary>
        /// 打开兑换
        /// </summary>
        private void OpenShop()
        {
            // Opens the exchange shop with a 0.3 second scale-in from zero and a mask fade from
            // fully transparent black. The rows themselves are filled later by RefreshShop when
            // the requested shop data arrives.
            m_ShopView_GameObject.SetActiveEx(true);
            m_ContentRoot_RectTransform.localScale = Vector3.zero;

            m_ContentRoot_RectTransform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
            // The mask colour is reset to transparent before each fade, so reopening always
            // animates from the same start value.
            m_mask_Image.color = new Color(0f, 0f, 0f, 0f);
            m_mask_Image.DOFade(0.9490196f, 0.3f);

            // Requests shop data for the current tier id and picks the shop background: Fortune
            // uses the low background, while Luxury and Ultra share the high one.
            switch (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType)
            {
                case CumulativeRechargeMgr.CumulativeRechargeType.Fortune:
                    MonoSingleton<CumulativeRechargeMgr>.Instance.SendShopInfoReq("low");
                    m_ShopBgLow_GameObject.SetActiveEx(true);
                    m_ShopBgHigh_GameObject.SetActiveEx(false);
                    break;
                case CumulativeRechargeMgr.CumulativeRechargeType.Luxury:
                    MonoSingleton<CumulativeRechargeMgr>.Instance.SendShopInfoReq("high");
                    m_ShopBgLow_GameObject.SetActiveEx(false);
                    m_ShopBgHigh_GameObject.SetActiveEx(true);
                    break;
                case CumulativeRechargeMgr.CumulativeRechargeType.Ultra:
                    MonoSingleton<CumulativeRechargeMgr>.Instance.SendShopInfoReq("very_high");
                    m_ShopBgLow_GameObject.SetActiveEx(false);
                    m_ShopBgHigh_GameObject.SetActiveEx(true);
                    break;
                default:
                    break;
            }

            // Exactly one top background is made white and the other two Color.clear; they stay
            // active and are hidden only through their colour.
            m_topBgLow_Image.color = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType == CumulativeRechargeMgr.CumulativeRechargeType.Fortune ? Color.white : Color.clear;
            m_topBgHigh_Image.color = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType == CumulativeRechargeMgr.CumulativeRechargeType.Luxury ? Color.white : Color.clear;
            m_topBgUltra_Image.color = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType == CumulativeRechargeMgr.CumulativeRechargeType.Ultra ? Color.white : Color.clear;
            // Same analytics event as the recharge button, with "shop" as the second value and the
            // tier's gift box id last.
            string[] data = new string[4] { "card1", "shop", "card2", MonoSingleton<CumulativeRechargeMgr>.Instance.GiftBoxes[MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType]?.id };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "cumul_recharge_btn", data);
        }

        /// <summary>
        /// 展示福运礼盒
        /// </summary>
        private void ShowFortunePanel()
        {
            // The tier is stored in the manager before UpdateState runs, because UpdateState and
            // every later handler read the tier from there rather than from a parameter.
            MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType = CumulativeRechargeMgr.CumulativeRechargeType.Fortune;
            UpdateState();
        }

        /// <summary>
        /// 展示豪华礼盒
        /// </summary>
        private void ShowLuxuryPanel()
        {
            // Same pattern as ShowFortunePanel for the Luxury tier.
            MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType = CumulativeRechargeMgr.CumulativeRechargeType.Luxury;
            UpdateState();
        }

        /// <summary>
        /// 展示至尊礼盒
        /// </summary>
        private void ShowUltraPanel()
        {
            // Same pattern as ShowFortunePanel for the Ultra tier.
            MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType = CumulativeRechargeMgr.CumulativeRechargeType.Ultra;
            UpdateState();
        }



        #endregion

        /// <summary>
        /// 刷新界面（切换界面或刷新时更改文案，图靠资源名直接加载(机会数和免费奖励红点)）
        /// </summary>
        /// <param name="type"></param>
        private void UpdateState(CumulativeRechargeMgr.CumulativeRechargeType type = CumulativeRechargeMgr.CumulativeRechargeType.None)
        {
            // Stays null when the drawn tier has no cached box info; the shared block at the end
            // of this method then leaves buttons, bubble and red points untouched.
            CumulativeRechargeBoxInfoResult cumulativeRechargeBoxInfoResult = null;

            // With the default None the current tier is redrawn. A specific type redraws only when
            // it equals the current tier, so a refresh event for a tier that is not on screen
            // changes nothing here.
            if (type == CumulativeRechargeMgr.CumulativeRechargeType.None || type == MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType)
            {
                switch (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType)
                {
                    case CumulativeRechargeMgr.CumulativeRechargeType.Fortune:
                        // The tier's GiftBoxes description becomes both the main title and the
                        // shop title.
                        m_topTitle_Text.text = MonoSingleton<CumulativeRechargeMgr>.Instance.GiftBoxes[CumulativeRechargeMgr.CumulativeRechargeType.Fortune]?.desc;
                        m_nameTxt_Text.text = m_topTitle_Text.text;
                        m_RewardPanelFortune_RectTransform.gameObject.SetActiveEx(true);
                        m_RewardPanelUltra_RectTransform.gameObject.SetActiveEx(false);
                        m_RewardPanelLuxury_RectTransform.gameObject.SetActiveEx(false);
                        m_CenterBgFortune_GameObject.SetActiveEx(true);
                        m_CenterBgLuxury_GameObject.SetActiveEx(false);
                        m_CenterBgUltra_GameObject.SetActiveEx(false);
                        GameCommon.LoadImage(m_TitleBg_Image, titleBgFortunePath, ImageSizeType.NativeSize);
                        GameCommon.LoadImage(m_Background_DDZMirrorImage, bgFortunePath);
                        GameCommon.LoadImage(m_RewardsDescBg_DDZMirrorImage, bgRewardsDescFortunePath);
                        // Relies on ButtonList holding the shop button at index 9, the value of
                        // MButtonEventID.ShopBtn. Fortune always shows it here, although
                        // LoadBigReward below may hide it again.
                        ButtonList[(int)MButtonEventID.ShopBtn].gameObject.SetActiveEx(true);
                        if (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeFortuneBoxInfoResult != null)
                        {
                            cumulativeRechargeBoxInfoResult = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeFortuneBoxInfoResult;
                            // The grand prize block is drawn only when an item id is set;
                            // otherwise name, frame and image keep their earlier state.
                            if(!string.IsNullOrEmpty(cumulativeRechargeBoxInfoResult.bigReward.itemId))
                            {
                                GameCommon.SetTextByItemId(m_RewardsNameText_Text, "item", cumulativeRechargeBoxInfoResult.bigReward.itemId, "name");
                                // The name frame's layout is rebuilt right after the text changes,
                                // so its size matches the new name in the same frame.
                                LayoutRebuilder.ForceRebuildLayoutImmediate(m_RewardsName_GameObject.GetComponent<RectTransform>());
                                // The name frame is shown only when the grand prize has a
                                // description; LoadBigReward may still change its visibility
                                // afterwards.
                                m_RewardsName_GameObject.SetActiveEx(!string.IsNullOrEmpty(cumulativeRechargeBoxInfoResult.bigReward.desc));
                                LoadBigReward(cumulativeRechargeBoxInfoResult,m_FortuneContentCoreImage_Image);
                            }
                        }
                        break;
                    case CumulativeRechargeMgr.CumulativeRechargeType.Luxury:
                        m_topTitle_Text.text = MonoSingleton<CumulativeRechargeMgr>.Instance.GiftBoxes[CumulativeRechargeMgr.CumulativeRechargeType.Luxury]?.desc;
                        m_nameTxt_Text.text = m_topTitle_Text.text;
                        // The daily coin line is written only when the Luxury result exists and
                        // has at least one free reward, and it uses the count of the first free
                        // reward.
                        if (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeLuxuryBoxInfoResult?.freeRewards.Count > 0)
                        {
                            m_bgRewardsBoxText_Text.text = "每日领取" + GameCommon.ConvertLongNum2DisplayStr(MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeLuxuryBoxInfoResult.freeRewards[0].count) + "金币";
                        }
                        m_RewardPanelFortune_RectTransform.gameObject.SetActiveEx(false);
                        m_RewardPanelUltra_RectTransform.gameObject.SetActiveEx(false);
                        m_RewardPanelLuxury_RectTransform.gameObject.SetActiveEx(true);
                        m_CenterBgFortune_GameObject.SetActiveEx(false);
                        m_CenterBgLuxury_GameObject.SetActiveEx(true);
                        m_CenterBgUltra_GameObject.SetActiveEx(false);
                        GameCommon.LoadImage(m_TitleBg_Image, titleBgLuxuryPath, ImageSizeType.NativeSize);
                        GameCommon.LoadImage(m_Background_DDZMirrorImage, bgLuxuryPath);
                        GameCommon.LoadImage(m_RewardsDescBg_DDZMirrorImage, bgRewardsDescLuxuryPath);

                        if (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeLuxuryBoxInfoResult != null)
                        {
                            cumulativeRechargeBoxInfoResult = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeLuxuryBoxInfoResult;
                            if(!string.IsNullOrEmpty(cumulativeRechargeBoxInfoResult.bigReward.itemId))
                            {
                                GameCommon.SetTextByItemId(m_RewardsNameTextLux_Text, "item", cumulativeRechargeBoxInfoResult.bigReward.itemId, "name");
                                LayoutRebuilder.ForceRebuildLayoutImmediate(m_RewardsNameLux_GameObject.GetComponent<RectTransform>());
                                m_RewardsNameLux_GameObject.SetActiveEx(!string.IsNullOrEmpty(cumulativeRechargeBoxInfoResult.bigReward.desc));
                                LoadBigReward(cumulativeRechargeBoxInfoResult,m_LuxuryContent_Image);
                            }
                        }
                        break;
                    case CumulativeRechargeMgr.CumulativeRechargeType.Ultra:
                        m_topTitle_Text.text = MonoSingleton<CumulativeRechargeMgr>.Instance.GiftBoxes[CumulativeRechargeMgr.CumulativeRechargeType.Ultra]?.desc;
                        m_nameTxt_Text.text = m_topTitle_Text.text;
                        if (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeUltraBoxInfoResult?.freeRewards.Count > 0)
                        {
                            m_bgRewardsBoxText_Text.text = "每日领取" + GameCommon.ConvertLongNum2DisplayStr(MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeUltraBoxInfoResult.freeRewards[0].count) + "金币";
                        }
                        m_RewardPanelFortune_RectTransform.gameObject.SetActiveEx(false);
                        m_RewardPanelUltra_RectTransform.gameObject.SetActiveEx(true);
                        m_RewardPanelLuxury_RectTransform.gameObject.SetActiveEx(false);
                        m_CenterBgFortune_GameObject.SetActiveEx(false);
                        m_CenterBgLuxury_GameObject.SetActiveEx(false);
                        m_CenterBgUltra_GameObject.SetActiveEx(true);
                        GameCommon.LoadImage(m_TitleBg_Image, titleBgUltraPath, ImageSizeType.NativeSize);
                        GameCommon.LoadImage(m_Background_DDZMirrorImage, bgUltraPath);
                        GameCommon.LoadImage(m_RewardsDescBg_DDZMirrorImage, bgRewardsDescUltraPath);
                        if (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeUltraBoxInfoResult != null)
                        {
                            cumulativeRechargeBoxInfoResult = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeUltraBoxInfoResult;
                            // Unlike the other tiers, the Ultra grand prize name is set before the
                            // item id check, so it runs even with an empty id.
                            GameCommon.SetTextByItemId(m_RewardsNameTextUltra_Text, "item", cumulativeRechargeBoxInfoResult.bigReward.itemId, "name");
                            // The Ultra name background is rebuilt after a 0.05 second delay
                            // rather than immediately.
                            GameCommon.DelayCallBack(0.05f, () =>
                            {
                                LayoutRebuilder.ForceRebuildLayoutImmediate(m_bg_rewards_zhizun_RectTransform);
                            });

                            if(!string.IsNullOrEmpty(cumulativeRechargeBoxInfoResult.bigReward.itemId))
                            {
                                LoadBigReward(cumulativeRechargeBoxInfoResult,m_UltraContent_Image);
                            }
                        }
                        break;
                    default:
                        break;
                }

                // Settings shared by all tiers, taken from whichever box info the switch selected.
                if (cumulativeRechargeBoxInfoResult != null)
                {
                    m_RewardsDescText_Text.text = cumulativeRechargeBoxInfoResult.tipText;
                    // resetState drives two elements: 2 shows the reset button, 1 shows the
                    // RewardsGetBg overlay and disables the recharge button.
                    m_ResetBtn_MButton.gameObject.SetActiveEx(cumulativeRechargeBoxInfoResult.resetState == 2);
                    m_DDZ_dailyRewardBtn_box_GameObject.SetActiveEx(cumulativeRechargeBoxInfoResult.freeRewardsRedPoint);//免费按钮红点
                    m_ShopBtnRedPoint_GameObject.SetActiveEx(cumulativeRechargeBoxInfoResult.exchangeShopRedPoint);//兑换按钮红点
                    // Example: drawCount 3 gives the label "抽奖", shows the bubble with "3" and
                    // enables the button. drawCount 0 gives "去充值" and hides the bubble, and the
                    // button is then enabled only if drawChanceCanGet is true and resetState is
                    // not 1.
                    m_RechargeBtnText_Text.text = cumulativeRechargeBoxInfoResult.drawCount == 0 ? "去充值" : "抽奖";
                    m_RechargeBubble_GameObject.SetActiveEx(cumulativeRechargeBoxInfoResult.drawCount != 0);
                    m_tipsRechargeBubbleTxt_Text.text = cumulativeRechargeBoxInfoResult.drawCount.ToString();
                    m_RewardsGetBg_GameObject.SetActiveEx(cumulativeRechargeBoxInfoResult.resetState == 1);
                    // The disabled state both turns off interaction and swaps in the gray button
                    // sprite; the enabled branch restores the yellow sprite, so both branches must
                    // stay paired.
                    if ((cumulativeRechargeBoxInfoResult.drawCount == 0 && !cumulativeRechargeBoxInfoResult.drawChanceCanGet) || cumulativeRechargeBoxInfoResult.resetState == 1)
                    {
                        m_RechargeBtn_MButton.interactable = false;
                        GameCommon.LoadImage(m_RechargeBtn_Image, "UI/Atlas/comment/button/common_graybtn.png");

                    }
                    else
                    {
                        m_RechargeBtn_MButton.interactable = true;
                        GameCommon.LoadImage(m_RechargeBtn_Image, "UI/Atlas/comment/button/common_yellowbtn.png");
                    }
                    // This flag is what OnButtonClick reads to choose between sending a draw and
                    // going to the store.
                    MonoSingleton<CumulativeRechargeMgr>.Instance.canGacha = cumulativeRechargeBoxInfoResult.drawCount != 0;
                    // For a grand prize with previewType 3, the shop opens once per view instance
                    // through a simulated shop click. hasShow is cleared even if OnButtonClick's
                    // guards drop that click.
                    if(cumulativeRechargeBoxInfoResult.bigReward.previewType == 3 && hasShow)
                    {
                        OnButtonClick(ButtonList[(int)MButtonEventID.ShopBtn]);
                        hasShow = false;
                    }
                }
            }
        }

        /// <summary>
        /// 加载大奖预览
        /// </summary>
        private void LoadBigReward(CumulativeRechargeBoxInfoResult cumulativeRechargeBoxInfoResult, Image rewardImg)
        {
            // Shows the grand prize in one of two ways. Role items use the role area and a loaded
            // 2D role. All other items go into rewardImg, as a painting, a prefab or a plain
            // image, chosen from which item config fields are set. Both branches also toggle the
            // name frames, the Ultra name background and the shop button.
            if(Singleton<DecorationMgr>.Instance.IsRoleItem(cumulativeRechargeBoxInfoResult.bigReward.itemId))
            {
                //隐藏皮肤预览，展示大奖区域
                m_RoleArea_GameObject.SetActiveEx(true);
                rewardImg.gameObject.SetActiveEx(false);
                m_bg_rewards_zhizun_RectTransform.gameObject.SetActiveEx(false);
                m_RewardsName_GameObject.SetActiveEx(false);
                m_RewardsNameLux_GameObject.SetActiveEx(false);
                // For a role prize the shop button is hidden, overriding what UpdateState set for
                // Fortune earlier.
                ButtonList[(int)MButtonEventID.ShopBtn].gameObject.SetActiveEx(false);
                m_cvNameTxt_Text.text = cumulativeRechargeBoxInfoResult.bigReward.desc;
                GameCommon.SetTextByItemId(m_partnerNameTxt_Text, "item", cumulativeRechargeBoxInfoResult.bigReward.itemId, "noUnitName");
                // The role is loaded again only when the grand-prize role changes. Later refreshes
                // for the same role reuse the child already under the mount point.
                if(m_ui_node_role_RectTransform.childCount == 0 || loadedRoleId != cumulativeRechargeBoxInfoResult.bigReward.itemId)
                {
                    // Clears the mount point before a different role is requested; iterating from
                    // the last child keeps indexes valid while children are destroyed.
                    for (int i = m_ui_node_role_RectTransform.childCount - 1; i > -1; i--)
                    {
                        Destroy(m_ui_node_role_RectTransform.GetChild(i).gameObject);
                    }
                    loadedRoleId = cumulativeRechargeBoxInfoResult.bigReward.itemId;
                    // loadedRoleId is set before the coroutine starts, so LoadRole can compare
                    // against it and drop a load that a newer prize has replaced.
                    StartCoroutine(LoadRole(cumulativeRechargeBoxInfoResult.bigReward.itemId));
                }
            }
            else
            {
                //隐藏大奖区域，展示皮肤预览
                m_RoleArea_GameObject.SetActiveEx(false);
                rewardImg.gameObject.SetActiveEx(true);
                m_bg_rewards_zhizun_RectTransform.gameObject.SetActiveEx(true);
                m_RewardsName_GameObject.SetActiveEx(true);
                m_RewardsNameLux_GameObject.SetActiveEx(true);
                // The shop button is shown for any previewType other than 0.
                ButtonList[(int)MButtonEventID.ShopBtn].gameObject.SetActiveEx(cumulativeRechargeBoxInfoResult.bigReward.previewType!=0);
                // Removes whatever a previous prefab preview placed under the image, so switching
                // tiers or prizes never stacks two previews.
                for(int i = rewardImg.transform.childCount-1;i>-1;i--)
                {
                    Destroy(rewardImg.transform.GetChild(i).gameObject);
                }
                // A non-empty paintingPath takes priority over prefabPath and imagePath.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imgPath, cumulativeRechargeBoxInfoResult.bigReward.itemId, "paintingPath") && !string.IsNullOrEmpty(imgPath))
                {
                    if(Singleton<DecorationMgr>.Instance.IsSceneItem(cumulativeRechargeBoxInfoResult.bigReward.itemId))
                    {
                        // Scene items load the painting and, if the item has an imagePath, also
                        // put that sprite's texture on the second material of the PaiZhuo
                        // renderer, so the renderer needs at least two materials.
                        GameCommon.LoadImageByItemId(rewardImg, "item", cumulativeRechargeBoxInfoResult.bigReward.itemId, "paintingPath", RefreshState, ImageSizeType.NativeSizeScale);
                        if(Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var paizhuo, cumulativeRechargeBoxInfoResult.bigReward.itemId, "imagePath"))
                        {
                            MonoSingleton<ResourceMgr>.Instance.LoadAsync(paizhuo, typeof(Sprite), (ob) =>
                            {
                                if (ob != null)
                                {
                                    Sprite tempSprite = ob as Sprite;
                                    m_PaiZhuo_SkinnedMeshRenderer.materials[1].mainTexture = tempSprite.texture;
                                }
                            }, true);
                        }
                    } 
                    else
                    {
                        // The image component is re-enabled before loading, since an earlier
                        // prefab preview may have left it disabled.
                        rewardImg.enabled = true;
                        GameCommon.LoadImageByItemId(rewardImg, "item", cumulativeRechargeBoxInfoResult.bigReward.itemId, "paintingPath", RefreshState, ImageSizeType.NativeSizeScale);
                    }
                }
                else
                {
                    // Without a painting, a non-empty prefabPath loads a prefab under the image;
                    // paths containing "hupai" or "chenghao" also start the blinking loop in
                    // ShowHupai.
                    if(Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var shoujiquan, cumulativeRechargeBoxInfoResult.bigReward.itemId, "prefabPath") && !string.IsNullOrEmpty(shoujiquan))
                    {
                        if(shoujiquan.Contains("hupai")||shoujiquan.Contains("chenghao"))
                        {
                            GameCommon.LoadPrefabByItemId(rewardImg.rectTransform,"item",cumulativeRechargeBoxInfoResult.bigReward.itemId, "prefabPath",(go)=>
                            {
                                ResetOrderArrayAfterInitView();
                                if(ShowHupai_Coroutine != null)
                                {
                                    StopCoroutine(ShowHupai_Coroutine);
                                }
                                m_hupai_GameObject = go;
                                // The blink period is 2 seconds for "hupai" paths and 6 seconds
                                // otherwise. Any running loop is stopped first, so only one loop
                                // drives m_hupai_GameObject.
                                int wait = shoujiquan.Contains("hupai") ? 2 : 6;
                                ShowHupai_Coroutine = StartCoroutine(ShowHupai(wait));
                            });
                        }
                        else
                        {
                            GameCommon.LoadPrefabByItemId(rewardImg.rectTransform,"item",cumulativeRechargeBoxInfoResult.bigReward.itemId, "prefabPath",(go)=>
                            {
                                ResetOrderArrayAfterInitView();
                            });
                        }
                    } 
                    else
                    {
                        // Last resort: the item's imagePath is loaded into the image, with
                        // RefreshState as the completion callback like the painting loads.
                        GameCommon.LoadImageByItemId(rewardImg, "item", cumulativeRechargeBoxInfoResult.bigReward.itemId, "imagePath", RefreshState, ImageSizeType.NativeSizeScale);
                    }
                }
            }
        }

        /// <summary>
        /// Completion callback of the reward image loads. One second later it sets the refresh flag
        /// back to true for the tier that is current when the load finishes, not the tier that
        /// started the load; None and other values do nothing.
        /// </summary>
        private void RefreshState()
        {
            switch (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType)
            {
                case CumulativeRechargeMgr.CumulativeRechargeType.None:
                    break;
                case CumulativeRechargeMgr.CumulativeRechargeType.Fortune:
                    Timer.DelayCallBack(1f, (_) =>
                    {
                        MonoSingleton<CumulativeRechargeMgr>.Instance.canRefreshBoxInfoLow = true;
                    });
                    break;
                case CumulativeRechargeMgr.CumulativeRechargeType.Luxury:
                    Timer.DelayCallBack(1f, (_) =>
                    {
                        MonoSingleton<CumulativeRechargeMgr>.Instance.canRefreshBoxInfoHigh = true;
                    });
                    break;
                case CumulativeRechargeMgr.CumulativeRechargeType.Ultra:
                    Timer.DelayCallBack(1f, (_) =>
                    {
                        MonoSingleton<CumulativeRechargeMgr>.Instance.canRefreshBoxInfoUltra = true;
                    });
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 打开详情
        /// </summary>
        private void OpenDetail()
        {
            // Opens the grand prize preview of the current tier; a tier without cached box info
            // opens nothing.
            switch (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType)
            {
                case CumulativeRechargeMgr.CumulativeRechargeType.Fortune:
                    if (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeFortuneBoxInfoResult != null)
                    {
                        ShowPreview(MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeFortuneBoxInfoResult?.bigReward);
                    }
                    break;
                case CumulativeRechargeMgr.CumulativeRechargeType.Luxury:
                    if (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeLuxuryBoxInfoResult != null)
                    {
                        ShowPreview(MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeLuxuryBoxInfoResult?.bigReward);
                    }
                    break;
                case CumulativeRechargeMgr.CumulativeRechargeType.Ultra:
                    if (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeUltraBoxInfoResult != null)
                    {
                        ShowPreview(MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeUltraBoxInfoResult?.bigReward);
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 打开(大奖)预览
        /// </summary>
        private void ShowPreview(CumulativeRechargeBigRewardItem item)
        {
            // Chooses the preview by item kind. Roles use the role previewer. Scene items first
            // play the scroll effect for 2 seconds and then open the table preview with the table
            // hidden. Everything else opens the table preview at once, and previewType 3
            // additionally passes true and closes it after 2.5 seconds.
            if (Singleton<DecorationMgr>.Instance.IsRoleItem(item.itemId))
            {
                GameCommon.PreviewRole(item.itemId);
            }
            else if (Singleton<DecorationMgr>.Instance.IsSceneItem(item.itemId))
            {
                //展示卷轴动效
                m_juanzhou_effect_GameObject.SetActiveEx(true);
                // The window check inside the delay keeps the preview from opening if this view
                // was closed during the 2 seconds.
                GameCommon.DelayCallBack(2, () =>
                {
                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UICumulativeRechargeView>())
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPreviewTableShowView>(delegate (UIBaseView view)
                        {
                            UIPreviewTableShowView previewTableShowView = (UIPreviewTableShowView)view;
                            previewTableShowView.SetView(item.itemId, "", false);
                            previewTableShowView.HideTable();
                        }, null);
                    }
                });
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPreviewTableShowView>(delegate (UIBaseView view)
                {
                    UIPreviewTableShowView previewTableShowView = (UIPreviewTableShowView)view;
                    // previewType 3 is the same value that makes UpdateState open the shop once.
                    if (item.previewType == 3)
                    {
                        previewTableShowView.SetView(item.itemId, "", true);
                        previewTableShowView.SetDelayClose(2.5f);
                    }
                    else
                    {
                        previewTableShowView.SetView(item.itemId, "", false);
                    }

                }, null);
            }
        }
        #region 商城功能和红点相关
        /// <summary>
        /// 刷新兑换
        /// </summary>
        private void RefreshShop()
        {
            // Runs on the shop refresh event. While the cell prefab is not loaded yet it only
            // restarts the load and fills nothing, so the rows appear on the next refresh event
            // after the load succeeds.
            if(shopItem_prefab == null)
            {
                LoadShopPrefab();
            }
            else
            {
                // The scroller is pointed at this view on each refresh, so GetNumberOfCells and
                // GetCellView read the list stored just below.
                m_shopScroll_EnhancedScroller.Delegate = this;
                CumulativeRechargeShopInfoResult cumulativeRechargeShopInfoResult = null;
                switch (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType)
                {
                    case CumulativeRechargeMgr.CumulativeRechargeType.Fortune:
                        cumulativeRechargeShopInfoResult = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeFortuneShopInfoResult;
                        // The current tier's shop items become the manager's shopItemList, the
                        // single source the scroller callbacks read. The tier's shop result and
                        // box info must both be loaded, because they are dereferenced without a
                        // null check.
                        MonoSingleton<CumulativeRechargeMgr>.Instance.shopItemList = cumulativeRechargeShopInfoResult.shopItems;
                        // The shop red point is copied into the tier's box info, so a later
                        // UpdateState shows the same state as the one set here.
                        MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeFortuneBoxInfoResult.exchangeShopRedPoint = cumulativeRechargeShopInfoResult.redPoint;
                        break;
                    case CumulativeRechargeMgr.CumulativeRechargeType.Luxury:
                        cumulativeRechargeShopInfoResult = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeLuxuryShopInfoResult;
                        MonoSingleton<CumulativeRechargeMgr>.Instance.shopItemList = cumulativeRechargeShopInfoResult.shopItems;
                        MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeLuxuryBoxInfoResult.exchangeShopRedPoint = cumulativeRechargeShopInfoResult.redPoint;
                        break;
                    case CumulativeRechargeMgr.CumulativeRechargeType.Ultra:
                        cumulativeRechargeShopInfoResult = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeUltraShopInfoResult;
                        MonoSingleton<CumulativeRechargeMgr>.Instance.shopItemList = cumulativeRechargeShopInfoResult.shopItems;
                        MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeUltraBoxInfoResult.exchangeShopRedPoint = cumulativeRechargeShopInfoResult.redPoint;
                        break;
                    default:
                        break;
                }

                // Shows the exchange currency: red point, coupon count and the coupon's icon
                // loaded by item id.
                if (cumulativeRechargeShopInfoResult != null)
                {
                    m_ShopBtnRedPoint_GameObject.SetActiveEx(cumulativeRechargeShopInfoResult.redPoint);
                    m_currency_Text.text = cumulativeRechargeShopInfoResult.exchangeCoupon.count.ToString();
                    GameCommon.LoadImageByItemId(m_currencyIcon_Image, "item", cumulativeRechargeShopInfoResult.exchangeCoupon.itemId, "imagePath",null,ImageSizeType.NativeSizeScale);
                }
            }
        }
        /// <summary>
        /// 刷新大按钮（商店在外头）红点
        /// </summary>
        private void RefreshTabRedPoint()
        {
            // With more than one tier, each tab's red point follows its own GiftBoxes entry and
            // stays off for a missing tier. With one tier or none, only the current tier's red
            // point is set, and that tier must exist in GiftBoxes.
            if(MonoSingleton<CumulativeRechargeMgr>.Instance.GiftBoxes.Count > 1)
            {
                m_FortuneBtnRedPoint_GameObject.SetActiveEx(MonoSingleton<CumulativeRechargeMgr>.Instance.GiftBoxes.ContainsKey(CumulativeRechargeMgr.CumulativeRechargeType.Fortune)&&MonoSingleton<CumulativeRechargeMgr>.Instance.GiftBoxes[CumulativeRechargeMgr.CumulativeRechargeType.Fortune].redPoint);
                m_LuxuryBtnRedPoint_GameObject.SetActiveEx(MonoSingleton<CumulativeRechargeMgr>.Instance.GiftBoxes.ContainsKey(CumulativeRechargeMgr.CumulativeRechargeType.Luxury)&&MonoSingleton<CumulativeRechargeMgr>.Instance.GiftBoxes[CumulativeRechargeMgr.CumulativeRechargeType.Luxury].redPoint);
                m_UltraBtnRedPoint_GameObject.SetActiveEx(MonoSingleton<CumulativeRechargeMgr>.Instance.GiftBoxes.ContainsKey(CumulativeRechargeMgr.CumulativeRechargeType.Ultra)&&MonoSingleton<CumulativeRechargeMgr>.Instance.GiftBoxes[CumulativeRechargeMgr.CumulativeRechargeType.Ultra].redPoint);
            }
            else
            {
                switch (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType)
                {
                    case CumulativeRechargeMgr.CumulativeRechargeType.Fortune:
                        m_FortuneBtnRedPoint_GameObject.SetActiveEx(MonoSingleton<CumulativeRechargeMgr>.Instance.GiftBoxes[CumulativeRechargeMgr.CumulativeRechargeType.Fortune].redPoint);
                        break;
                    case CumulativeRechargeMgr.CumulativeRechargeType.Luxury:
                        m_LuxuryBtnRedPoint_GameObject.SetActiveEx(MonoSingleton<CumulativeRechargeMgr>.Instance.GiftBoxes[CumulativeRechargeMgr.CumulativeRechargeType.Luxury].redPoint);
                        break;
                    case CumulativeRechargeMgr.CumulativeRechargeType.Ultra:
                        m_UltraBtnRedPoint_GameObject.SetActiveEx(MonoSingleton<CumulativeRechargeMgr>.Instance.GiftBoxes[CumulativeRechargeMgr.CumulativeRechargeType.Ultra].redPoint);
                        break;
                    default:
                        break;
                }
            }
        }

        #region 展示兑换过程相关
        /// <summary>
        /// Rows hold three shop items each, rounded up, and the result is also stored as
        /// curListCount. Example: 7 items give 7 / 3 = 2 with remainder 1, so 3 rows; 6 items give
        /// exactly 2 rows; a null list gives 0.
        /// </summary>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            if (MonoSingleton<CumulativeRechargeMgr>.Instance.shopItemList == null)
            {
                return 0;
            }
            else
            {
                int count = MonoSingleton<CumulativeRechargeMgr>.Instance.shopItemList.Count / 3;
                if (MonoSingleton<CumulativeRechargeMgr>.Instance.shopItemList.Count % 3 == 0)
                {
                    MonoSingleton<CumulativeRechargeMgr>.Instance.curListCount = count;
                    return MonoSingleton<CumulativeRechargeMgr>.Instance.curListCount;
                }
                else
                {
                    MonoSingleton<CumulativeRechargeMgr>.Instance.curListCount = count + 1;
                    return MonoSingleton<CumulativeRechargeMgr>.Instance.curListCount;
                }
            }
        }

        /// <summary>
        /// Every row uses the same fixed height of 284.
        /// </summary>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 284f;
        }

        /// <summary>
        /// Fills row dataIndex with items dataIndex*3 to dataIndex*3+2, clamped to the last item.
        /// Example with 7 items and dataIndex 2: startIndex 6, endIndex 8 is clamped to 6, so only
        /// the first slot shows item 6 and the other slots are hidden.
        /// </summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            int startIndex = dataIndex * 3;
            int endIndex = startIndex + 2;
            if (endIndex >= MonoSingleton<CumulativeRechargeMgr>.Instance.shopItemList.Count)
            {
                endIndex = MonoSingleton<CumulativeRechargeMgr>.Instance.shopItemList.Count - 1;
            }

            EnhancedScrollerCellView cell = scroller.GetCellView(m_shopCellItem_EnhancedScrollerCellView);
            // Inactive children are included, so slots hidden for a previous short row are found
            // and reused.
            CumulativeShopItem[] shopItem = cell.gameObject.GetComponentsInChildren<CumulativeShopItem>(true);
            int totalChangeCount = endIndex - startIndex;
            for (int i = 0; i < shopItem.Length; i++)
            {
                CumulativeShopItem singleItem = shopItem[i];
                // Slot i is filled when i <= endIndex - startIndex; InitUi runs before
                // SetShopItemInfo on every reuse of a recycled cell.
                if (i <= totalChangeCount)
                {
                    singleItem.InitUi();
                    singleItem.SetShopItemInfo(MonoSingleton<CumulativeRechargeMgr>.Instance.shopItemList[startIndex + i]);
                    singleItem.gameObject.SetActiveEx(true);
                }
                else
                {
                    singleItem.gameObject.SetActiveEx(false);
                }
            }
            cell.gameObject.SetActiveEx(true);
            return cell;
        }

        #endregion

        #endregion

        #region 抽奖相关

        /// <summary>
        /// 设置当前档奖池相关
        /// </summary>
        /// <param name="id"></param>
        private void SetBoxView(string id)
        {
            // Draws one tier's reward pool: child i of the panel shows poolRewards[i]. Children
            // without CumulativeRechargeItemReward are skipped but still use up their index, and
            // the pool must not be empty because its last entry decides the centre state.
            switch (id)
            {
                case "low":
                    for (int i = 0; i < m_RewardPanelFortune_RectTransform.childCount; i++)
                    {
                        // The tier type is set on each reward item before SetView, so the item
                        // knows which tier it belongs to.
                        if (m_RewardPanelFortune_RectTransform.GetChild(i).TryGetComponent<CumulativeRechargeItemReward>(out var cumulativeRechargeItemReward))
                        {
                            cumulativeRechargeItemReward.cumulativeRechargeType = CumulativeRechargeMgr.CumulativeRechargeType.Fortune;
                            cumulativeRechargeItemReward.SetView(MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeFortuneBoxInfoResult.poolRewards[i], i);
                        }
                    }
                    // The last pool entry's exist flag decides the centre. When it is 1, the
                    // polygon takes the transparent highlight colour at scale 1 and the bloom
                    // frame shows. Otherwise the polygon is shadowed at scale 1.1 and the "get"
                    // overlay shows.
                    bool hasGet = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeFortuneBoxInfoResult.poolRewards[MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeFortuneBoxInfoResult.poolRewards.Count - 1].exist == 1;
                    m_FortuneTopPolygon_PolygonImage.color = hasGet ? highlightColorHide : shadowColor;
                    m_FortuneTopPolygon_PolygonImage.transform.localScale = hasGet ? Vector3.one : Vector3.one * 1.1f;
                    m_FortuneContentGet_GameObject.SetActiveEx(!hasGet);
                    m_BloomFrameFortune_GameObject.SetActiveEx(hasGet);
                    break;
                case "high":
                    for (int i = 0; i < m_RewardPanelLuxury_RectTransform.childCount; i++)
                    {
                        if (m_RewardPanelLuxury_RectTransform.GetChild(i).TryGetComponent<CumulativeRechargeItemReward>(out var cumulativeRechargeItemReward))
                        {
                            cumulativeRechargeItemReward.cumulativeRechargeType = CumulativeRechargeMgr.CumulativeRechargeType.Luxury;
                            cumulativeRechargeItemReward.SetView(MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeLuxuryBoxInfoResult.poolRewards[i], i);
                        }
                    }
                    bool getLux = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeLuxuryBoxInfoResult.poolRewards[MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeLuxuryBoxInfoResult.poolRewards.Count - 1].exist == 1;
                    m_LuxuryTopPolygon_PolygonImage.color = getLux ? highlightColorHide : shadowColor;
                    m_LuxuryTopPolygon_PolygonImage.transform.localScale = getLux ? Vector3.one : Vector3.one * 1.1f;
                    m_LuxuryContentGet_GameObject.SetActiveEx(!getLux);
                    m_BloomFrameLuxury_GameObject.SetActiveEx(getLux);
                    break;
                case "very_high":
                    for (int i = 0; i < m_RewardPanelUltra_RectTransform.childCount; i++)
                    {
                        if (m_RewardPanelUltra_RectTransform.GetChild(i).TryGetComponent<CumulativeRechargeItemReward>(out var cumulativeRechargeItemReward))
                        {
                            cumulativeRechargeItemReward.cumulativeRechargeType = CumulativeRechargeMgr.CumulativeRechargeType.Ultra;
                            cumulativeRechargeItemReward.SetView(MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeUltraBoxInfoResult.poolRewards[i], i);
                        }
                    }
                    bool getUlt = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeUltraBoxInfoResult.poolRewards[MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeUltraBoxInfoResult.poolRewards.Count - 1].exist == 1;
                    m_UltraTopPolygon_PolygonImage.color = getUlt ? highlightColorHide : shadowColor;
                    m_UltraTopPolygon_PolygonImage.transform.localScale = getUlt ? Vector3.one : Vector3.one * 1.1f;
                    m_UltraContentGet_GameObject.SetActiveEx(!getUlt);
                    m_BloomFrameUltra_GameObject.SetActiveEx(getUlt);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 更新当前档奖池相关
        /// </summary>
        /// <param name="id"></param>
        private void RefreshBoxView(string id)
        {
            // Event handler for a tier's box info: the pool is always redrawn, while UpdateState
            // only redraws the rest if that tier is the current one. Ids other than the three
            // known ones change nothing.
            SetBoxView(id);
            switch (id)
            {
                case "low":
                    UpdateState(CumulativeRechargeMgr.CumulativeRechargeType.Fortune);
                    break;
                case "high":
                    UpdateState(CumulativeRechargeMgr.CumulativeRechargeType.Luxury);
                    break;
                case "very_high":
                    UpdateState(CumulativeRechargeMgr.CumulativeRechargeType.Ultra);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 设置气泡位置和类型
        /// </summary>
        private void ResetBubble(int index)
        {
            // Places the reward bubble over pool slot index of the current tier and fills it with
            // that slot's item and count. The index must be valid for the panel's children; the
            // bubble is skipped when the tier has no cached box info.
            Vector3 pos = Vector3.zero;
            CumulativeRechargeGiftBoxRewardItem cumulativeRechargeGiftBoxRewardItem = null;

            switch (MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType)
            {
                case CumulativeRechargeMgr.CumulativeRechargeType.Fortune:
                    pos = m_RewardPanelFortune_RectTransform.GetChild(index).GetComponent<RectTransform>().position;
                    cumulativeRechargeGiftBoxRewardItem = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeFortuneBoxInfoResult?.poolRewards[index];
                    break;
                case CumulativeRechargeMgr.CumulativeRechargeType.Luxury:
                    pos = m_RewardPanelLuxury_RectTransform.GetChild(index).GetComponent<RectTransform>().position;
                    cumulativeRechargeGiftBoxRewardItem = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeLuxuryBoxInfoResult?.poolRewards[index];
                    break;
                case CumulativeRechargeMgr.CumulativeRechargeType.Ultra:
                    pos = m_RewardPanelUltra_RectTransform.GetChild(index).GetComponent<RectTransform>().position;
                    cumulativeRechargeGiftBoxRewardItem = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeUltraBoxInfoResult?.poolRewards[index];
                    break;
                default:
                    break;
            }

            if (cumulativeRechargeGiftBoxRewardItem != null)
            {
                // The position is moved 4 units back on z before being passed on.
                pos.z -= 4f;
                GameCommon.ResetBubble(m_BubbleTips_RectTransform, pos, cumulativeRechargeGiftBoxRewardItem.itemId, cumulativeRechargeGiftBoxRewardItem.count);
            }
        }

        /// <summary>
        /// 关闭免费宝箱
        /// </summary>
        private void CloseFreeGift()
        {
            // Hides the free box red point when the free gift event arrives.
            m_DDZ_dailyRewardBtn_box_GameObject.SetActiveEx(false);
        }

        /// <summary>
        /// 关闭自身
        /// </summary>
        private void CloseView()
        {
            // Hides the Fortune and Luxury bloom frames and the role mount, then fades both canvas
            // groups out over 0.1 seconds. The window is closed only when the background fade
            // completes.
            m_BloomFrameFortune_GameObject.SetActiveEx(false);
            m_BloomFrameLuxury_GameObject.SetActiveEx(false);
            m_ContentRoot_CanvasGroup.DOFade(0f, 0.1f);
            m_ui_node_role_RectTransform.gameObject.SetActiveEx(false);
            m_BgRoot_CanvasGroup.DOFade(0f, 0.1f).OnComplete(() =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICumulativeRechargeView>();
            });
        }

        /// <summary>
        /// 动画效果
        /// </summary>
        private void PlayDrawAnimation()
        {
            // Plays the draw sequence: 15 timed flashes over the slots that can still be won,
            // ending on the slot the server returned, then the manager's callback. Each flash is
            // scheduled up front through Timer.DelayCallBack and runs only while isDrawing is
            // still true.
            List<int> indexList;//可中的奖励索引
            List<CumulativeRechargeGiftBoxRewardItem> reward = null;

            CumulativeRechargeMgr.CumulativeRechargeType tempType = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeType;
            switch (tempType)
            {
                case CumulativeRechargeMgr.CumulativeRechargeType.Fortune:
                    reward = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeFortuneBoxInfoResult?.poolRewards;
                    break;
                case CumulativeRechargeMgr.CumulativeRechargeType.Luxury:
                    reward = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeLuxuryBoxInfoResult?.poolRewards;
                    break;
                case CumulativeRechargeMgr.CumulativeRechargeType.Ultra:
                    reward = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeUltraBoxInfoResult?.poolRewards;
                    break;
                default:
                    break;
            }

            bool allReady = false;
            if (reward != null)
            {
                indexList = new List<int>();
                for (int i = 0; i < reward.Count; i++)
                {
                    // A slot is a candidate if it still exists or is the won slot. allReady
                    // becomes true if any candidate is flagged bigReward. Example: exist at 0, 2,
                    // 5 and 7 with rewardIndex 5 gives candidates [0, 2, 5, 7].
                    if (reward[i].exist == 1 || i == MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeGachaResult.rewardIndex)
                    {
                        indexList.Add(i);
                        if (reward[i].bigReward == 1)
                        {
                            allReady = true;
                        }
                    }
                }
            }
            else
            {
                return;
            }

            int normalCount = indexList.Count;
            int preIndex = -1;
            bool isBigreward = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeGachaResult.isBigReward;

            // With fewer than two candidates there is nothing to alternate between, so the
            // callback runs at once; here isDrawing is cleared before the callback, the reverse of
            // the order in the final timer.
            if (normalCount < 2)//可中的奖励少于两个，直接处理回调
            {
                MonoSingleton<CumulativeRechargeMgr>.Instance.isDrawing = false;
                MonoSingleton<CumulativeRechargeMgr>.Instance.GetGachaServerCallbackAfterAnimation();
                return;
            }
            int totalFlashCount = flashCount;
            float totalDelay = 0f;//总耗时
            List<int> specialIndex = new List<int>(); //特殊效果的标记

            System.Random random = new System.Random();

            // For a normal win with at least three candidates, the last candidate drops out of the
            // random picks and three special steps are drawn: one of 1 to 3, one of 6 to 8 and one
            // of 11 to 13. Random.Next excludes its upper bound, and the last bound is 15 - 1 =
            // 14.
            if (normalCount > 2 && !isBigreward)
            {

                // In the example, [0, 2, 5, 7] becomes [0, 2, 5]. Slot 7 can then still flash on a
                // special step when allReady is true.
                indexList.RemoveAt(normalCount - 1);
                specialIndex.Add(random.Next(1, 4));
                specialIndex.Add(random.Next(6, 9));
                specialIndex.Add(random.Next(11, totalFlashCount - 1));
            }

            int normalIndexCount = indexList.Count;

            // Set before any timer is scheduled, so clicks are blocked for the whole sequence and
            // every scheduled callback sees the flag raised.
            MonoSingleton<CumulativeRechargeMgr>.Instance.isDrawing = true;
            // Steps 0 to 3 and 13 to 14 last 0.3 seconds and steps 4 to 12 last 0.15 seconds. The
            // sum is 4 × 0.3 + 9 × 0.15 + 2 × 0.3 = 3.15 seconds, so the last flash starts at 2.85
            // seconds and the final callback runs at 3.65 or 3.75 seconds.
            for (int k = 0; k < totalFlashCount; k++)
            {
                float flashTime = 0.3f;
                if (k > 3 && k <= 12)  //加速
                {
                    flashTime = 0.15f;
                }
                int drawIdx = 0;//决定该播放哪张卡牌动效

                // The last step always lands on the server's rewardIndex, whatever the random
                // steps showed.
                bool isLast = k == totalFlashCount - 1;//最后一次抽卡，索引是抽中的奖励索引
                if (isLast)
                {
                    drawIdx = MonoSingleton<CumulativeRechargeMgr>.Instance.cumulativeRechargeGachaResult.rewardIndex;
                }
                else if (specialIndex.Contains(k) && allReady)//半随机非最终奖励，索引随机
                {
                    // A special step shows the last slot unless the previous step already did. In
                    // that case it draws from the candidates until it gets a different slot.
                    drawIdx = reward.Count - 1;//大奖的索引
                    while (drawIdx == preIndex)
                    {
                        int randIdx = random.Next(0, normalIndexCount);
                        drawIdx = indexList[randIdx];
                    }
                    preIndex = drawIdx;
                }
                else                    //完全随机
                {
                    // Picks a random candidate different from the previous step. This always ends
                    // because at least two distinct candidates remain after the early return and
                    // the removal above.
                    int randIdx = random.Next(0, normalIndexCount);
                    while (indexList[randIdx] == preIndex)  //保证不用重复
                    {
                        randIdx = random.Next(0, normalIndexCount);
                    }
                    drawIdx = indexList[randIdx];
                    preIndex = drawIdx;

                }

                // index, delay, flashTime and isLast are declared inside the loop body, so each
                // scheduled lambda captures its own step values.
                int index = drawIdx;
                float delay = totalDelay;
                totalDelay += flashTime;
                // The last slot flashes the centre polygon instead of a pool item, but only when
                // allReady is true; otherwise it is treated like any other pool slot.
                if (index == reward.Count - 1 && allReady)          //大奖动效
                {
                    switch (tempType)
                    {
                        case CumulativeRechargeMgr.CumulativeRechargeType.Fortune:
                            Timer.DelayCallBack(delay, (_) =>
                            {
                                // Checking isDrawing inside the callback drops every flash still
                                // pending once the flag has been cleared.
                                if (MonoSingleton<CumulativeRechargeMgr>.Instance.isDrawing)
                                {
                                    SetAnimationState(m_FortuneTopPolygon_PolygonImage, flashTime);
                                
                                    PlaySoundEffect(isLast);
                                
                                    PlayGetEffect(isLast, isBigreward, delay, m_FortuneTopPolygon_PolygonImage.rectTransform);
                                }
                            });
                            break;
                        case CumulativeRechargeMgr.CumulativeRechargeType.Luxury:
                            Timer.DelayCallBack(delay, (_) =>
                            {
                                if (MonoSingleton<CumulativeRechargeMgr>.Instance.isDrawing)
                                {
                                    SetAnimationState(m_LuxuryTopPolygon_PolygonImage, flashTime);
                                    PlaySoundEffect(isLast);
                                    PlayGetEffect(isLast, isBigreward, delay, m_LuxuryTopPolygon_PolygonImage.rectTransform);
                                }
                            });
                            break;
                        case CumulativeRechargeMgr.CumulativeRechargeType.Ultra:
                            Timer.DelayCallBack(delay, (_) =>
                            {
                                if (MonoSingleton<CumulativeRechargeMgr>.Instance.isDrawing)
                                {
                                    SetAnimationState(m_UltraTopPolygon_PolygonImage, flashTime);
                                    PlaySoundEffect(isLast);
                                    PlayGetEffect(isLast, isBigreward, delay, m_UltraTopPolygon_PolygonImage.rectTransform);
                                }
                            });
                            break;
                        default:
                            break;
                    }
                }
                else
                {                                               //小奖动效
                    switch (tempType)
                    {
                        case CumulativeRechargeMgr.CumulativeRechargeType.Fortune:
                            // A small-slot flash is scheduled only if the child at that index
                            // carries CumulativeRechargeItemReward; otherwise that step shows
                            // nothing but still takes its time.
                            if (m_RewardPanelFortune_RectTransform.GetChild(index).TryGetComponent<CumulativeRechargeItemReward>(out var reward1))
                            {
                                Timer.DelayCallBack(delay, (_) =>
                                {
                                    if (MonoSingleton<CumulativeRechargeMgr>.Instance.isDrawing)
                                    {
                                        reward1.SetAnimationState(flashTime);
                                        PlaySoundEffect(isLast);
                                        PlayGetEffect(isLast, isBigreward, delay, m_RewardPanelFortune_RectTransform.GetChild(index).GetComponent<RectTransform>());
                                    }
                                });

                            }
                            break;
                        case CumulativeRechargeMgr.CumulativeRechargeType.Luxury:
                            if (m_RewardPanelLuxury_RectTransform.GetChild(index).TryGetComponent<CumulativeRechargeItemReward>(out var reward2))
                            {
                                Timer.DelayCallBack(delay, (_) =>
                                {
                                    if (MonoSingleton<CumulativeRechargeMgr>.Instance.isDrawing)
                                    {
                                        reward2.SetAnimationState(flashTime);
                                        PlaySoundEffect(isLast);
                                        PlayGetEffect(isLast, isBigreward, delay, m_RewardPanelLuxury_RectTransform.GetChild(index).GetComponent<RectTransform>());
                                    }
                                });
                            }
                            break;
                        case CumulativeRechargeMgr.CumulativeRechargeType.Ultra:
                            if (m_RewardPanelUltra_RectTransform.GetChild(index).TryGetComponent<CumulativeRechargeItemReward>(out var reward3))
                            {
                                Timer.DelayCallBack(delay, (_) =>
                                {
                                    if (MonoSingleton<CumulativeRechargeMgr>.Instance.isDrawing)
                                    {
                                        reward3.SetAnimationState(flashTime);
                                        PlaySoundEffect(isLast);
                                        PlayGetEffect(isLast, isBigreward, delay, m_RewardPanelUltra_RectTransform.GetChild(index).GetComponent<RectTransform>());
                                    }
                                });
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            //最终奖励，0.5或0.6s后回调
            float waitTime = isBigreward ? 0.6f : 0.5f;
            // The manager callback runs before isDrawing is cleared, and both are skipped if the
            // flag was already cleared before the timer fires.
            Timer.DelayCallBack(totalDelay + waitTime, (_) =>
            {
                if (MonoSingleton<CumulativeRechargeMgr>.Instance.isDrawing)
                {
                    MonoSingleton<CumulativeRechargeMgr>.Instance.GetGachaServerCallbackAfterAnimation();
                    MonoSingleton<CumulativeRechargeMgr>.Instance.isDrawing = false;
                }
            });
        }

        /// <summary>
        /// 设置中间底框渐变效果
        /// </summary>
        /// <param name="image"></param>
        /// <param name="fadeTime"></param>
        private void SetAnimationState(PolygonImage image, float fadeTime)
        {
            // Kills tweens running on this image first, so rapid flashes restart cleanly. The
            // image then holds the highlight for half the step and fades to transparent over the
            // other half; for a 0.15 second step that is 0.075 seconds each.
            DOTween.Kill(image);
            image.color = highlightColor;
            image.DOColor(new Color(1f, 0.7529412f, 0.56078434f, 0f), fadeTime * 0.5f).SetDelay(fadeTime * 0.5f).SetEase(Ease.Linear);
        }

        /// <summary>
        /// 播放音效
        /// </summary>
        /// <param name="isLast"></param>
        private void PlaySoundEffect(bool isLast)
        {
            // The last step plays the "get" sound and every other step the "roll" sound.
            if (isLast)
            {
                SoundMgr.Instance.PlayVoice("CumulativeRechargeGet");
            }
            else
            {
                SoundMgr.Instance.PlayVoice("CumulativeRechargeRoll");
            }
        }

        /// <summary>
        /// 获取中心蛇效果
        /// </summary>
        /// <param name="isLast"></param>
        /// <param name="isBigreward"></param>
        /// <param name="delay"></param>
        /// <param name="rectTrans"></param>
        private void PlayGetEffect(bool isLast, bool isBigreward, float delay, RectTransform rectTrans)
        {
            // Only the last step shows an effect: the big reward effect when isBigreward is true,
            // else the normal one. The effect is moved onto the target, shown and hidden by a
            // timer started here with delay plus 0.6 seconds; the null check skips the hide once
            // the transform reads as null.
            if (isLast)
            {
                if (isBigreward)
                {
                    m_Eff_bao_1_RectTransform.position = rectTrans.position;
                    m_Eff_bao_1_RectTransform.gameObject.SetActive(true);
                    Timer.DelayCallBack(delay + 0.6f, (_) =>
                     {
                         if (m_Eff_bao_1_RectTransform != null)
                         {
                             m_Eff_bao_1_RectTransform.gameObject.SetActiveEx(false);
                         }
                     });
                }
                else
                {
                    m_Eff_bao_2_RectTransform.position = rectTrans.position;
                    m_Eff_bao_2_RectTransform.gameObject.SetActive(true);
                    Timer.DelayCallBack(delay + 0.6f, (_) =>
                    {
                        if (m_Eff_bao_2_RectTransform != null)
                        {
                            m_Eff_bao_2_RectTransform.gameObject.SetActiveEx(false);
                        }
                    });
                }
            }
        }
        #endregion

        #region 大奖预览相关
        /// <summary>
        /// Loads the 2D role prize under the mount point after a 0.1 second wait.
        /// </summary>
        private IEnumerator LoadRole(string roleId)
        {
            yield return new WaitForSeconds(0.1f);
            // If another role id was recorded in loadedRoleId during the wait, this load stops, so
            // only the most recent request places a role.
            if (roleId != loadedRoleId)
            {
                yield break;
            }
            GameCommon.LoadRole2D(m_ui_node_role_RectTransform, roleId, (go) =>
            {
                // After the role is placed, the canvas sort order is recalculated and a
                // ParentEventDispatcher is added to the role area unless one is already there.
                gameObject.GetComponent<UICanvas>().ResetOrderArrayAfterInitView();
                if (m_RoleArea_GameObject.GetComponent<ParentEventDispatcher>() == null)
                {
                    m_RoleArea_GameObject.AddComponent<ParentEventDispatcher>();
                }
            });
        }
        #endregion

        /// <summary>
        /// 关卷轴动效
        /// </summary>
        private void CloseJuanzhou()
        {
            // Hides the scroll effect that ShowPreview turned on for scene items; it runs on the
            // preview close event.
            m_juanzhou_effect_GameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Prefab shown by the blinking loop; set when a "hupai" or "chenghao" prefab finishes
        /// loading.
        /// </summary>
        private GameObject m_hupai_GameObject = null;
        /// <summary> 当前已加载的大奖角色 </summary>
        private string loadedRoleId = null;
        /// <summary>
        /// Handle of the newest ShowHupai run, replaced each time the loop restarts, so
        /// StopCoroutine on it stops the whole chain.
        /// </summary>
        private Coroutine ShowHupai_Coroutine = null;
        /// <summary>
        /// Blinks the loaded prefab: shown, then after wait seconds hidden and restarted. The
        /// restart runs synchronously up to its first yield, so the object is switched off and on
        /// in the same frame, which runs its OnEnable again every wait seconds. A null object ends
        /// the loop.
        /// </summary>
        private IEnumerator ShowHupai(int wait)
        {
            if (m_hupai_GameObject == null)
            {
                yield break;
            }
            m_hupai_GameObject.SetActiveEx(true);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(wait);
            m_hupai_GameObject.SetActiveEx(false);
            // Each restart stores its new handle before the old run ends, keeping the field
            // pointed at the run that is currently waiting.
            ShowHupai_Coroutine = StartCoroutine(ShowHupai(wait));
        }

        /// <summary>
        /// 打开大奖展示跟上次打开大奖展示不做同类型处理
        /// </summary>
        private void OpenBigReward()
        {
            // Shows the centre reward images of all three tiers when the role show closes;
            // UpdateState and LoadBigReward later decide visibility per tier again.
            m_FortuneContentCoreImage_Image.gameObject.SetActiveEx(true);
            m_LuxuryContent_Image.gameObject.SetActiveEx(true);
            m_UltraContent_Image.gameObject.SetActiveEx(true);
        }

        /// <summary>
        /// 关闭大奖展示切换界面时用
        /// </summary>
        private void CloseBigReward()
        {
            // Hides all three centre reward images at once, whatever tier is current.
            m_FortuneContentCoreImage_Image.gameObject.SetActiveEx(false);
            m_LuxuryContent_Image.gameObject.SetActiveEx(false);
            m_UltraContent_Image.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Button event ids read from each MButton's eventID. ShopBtn's value 9 is also used as an
        /// index into ButtonList, so that list must keep the shop button at position 9.
        /// </summary>
        private enum MButtonEventID
        {
            BgPanel = 1,
            _closeBtn = 2,
            _ruleBtn = 3,
            box = 4,
            FortuneBtn = 5,
            LuxuryBtn = 6,
            UltraBtn = 7,
            ResetBtn = 8,
            ShopBtn = 9,
            Detail = 10,
            RechargeBtn = 11,
            RoleArea = 12,
            _closeShopBtn = 13,
        }
    }
}
