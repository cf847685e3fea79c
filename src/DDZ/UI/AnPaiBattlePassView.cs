/*
 * Runs a Unity window for a three-tier level reward track. It has one tab per tier, a looping
 * horizontal list of levels, a large preview of an upcoming milestone level, plus buy, claim-all,
 * rule, preview and close buttons, and a countdown label. Awake registers the buttons and then
 * calls InitView, which builds one tab record per tier, fills price texts and calls
 * RefreshBattlePassByServer. That method restarts the countdown and calls RefreshBattlePass, which
 * redraws the selected tab, the list, the progress slider and the preview. All pass data and the
 * selected tab live in the AnPaiBattlePassMgr singleton: this view reads that state, sends
 * requests through the manager, and redraws when EventCenter events arrive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    /// <summary>
    /// Each list item and each preview item is bound through its own UIRuntimeComponents object.
    /// Clicks on the window's own buttons are routed by eventID to OnButtonClick.
    /// </summary>
    public class AnPaiBattlePassView : UIBaseView
    {
        /// <summary>
        /// The values are compared with MButton.eventID after an int cast. Because bg = 1 and the
        /// rest follow in order, tab_wushuang is 2 and btn_yulan is 9. bg has no switch case, so
        /// clicking it only hides the bubble tip.
        /// </summary>
        private enum MButtonEventID
        {
            bg = 1,                     //bg
            tab_wushuang,               //tab_wushuang
            tab_rongyao,                //tab_rongyao
            tab_chuanqi,                //tab_chuanqi
            btn_rule,                   //btn_rule
            btn_close,                  //btn_close
            btn_getAllReward,           //btn_getAllReward
            btn_buy,                    //btn_buy
            btn_yulan,                  //购买预览
        }
        #region 组件变量
        /// <summary>
        /// The fields are hidden in the Inspector because InitUi fills them at runtime from the
        /// UIRuntimeComponents object list.
        /// </summary>
        [HideInInspector]
        public Text m_txt_date_Text;    //UnityEngine.UI.Text
        [HideInInspector]
        public Text m_txt_count_Text;    //UnityEngine.UI.Text
        [HideInInspector]
        public Image m_tittle_shouce_Image;    //UnityEngine.UI.Image
        [HideInInspector]
        public Text m_txt_level_Text;    //UnityEngine.UI.Text
        [HideInInspector]
        public Image m_bg_zhizun_Image;    //UnityEngine.UI.Image
        [HideInInspector]
        public Text m_txt_zhizun_Text;    //UnityEngine.UI.Text
        [HideInInspector]
        public GameObject m_btn_getAllReward_GameObject;    //UnityEngine.GameObject
        [HideInInspector]
        public GameObject m_btn_buy_GameObject;    //UnityEngine.GameObject
        [HideInInspector]
        public GameObject m_rewardBtnRedPoint_GameObject;    //UnityEngine.GameObject
        [HideInInspector]
        public MButton m_tab_wushuang_MButton;    //MButton
        [HideInInspector]
        public MButton m_tab_rongyao_MButton;    //MButton
        [HideInInspector]
        public MButton m_tab_chuanqi_MButton;    //MButton
        [HideInInspector]
        public RectTransform m_TabLayout_RectTransform;    //UnityEngine.RectTransform
        [HideInInspector]
        public RectTransform m_bg_tabs_RectTransform;    //UnityEngine.RectTransform
        [HideInInspector]
        public Text m_txt_buy_Text;    //UnityEngine.UI.Text
        [HideInInspector]
        public GameObject m_AnPaiBattlePassItem_GameObject;    //UnityEngine.GameObject
        [HideInInspector]
        public DDZ.MScrollView m_MScrollView;    //DDZ.MScrollView
        [HideInInspector]
        public RectTransform m_BubbleTips_RectTransform;    //UnityEngine.RectTransform
        [HideInInspector]
        public Slider m_slider_exp_Slider;    //UnityEngine.UI.Slider
        [HideInInspector]
        public RectTransform m_slider_exp_RectTransform;    //UnityEngine.RectTransform
        [HideInInspector]
        public RectTransform m_MScrollView_RectTransform;    //UnityEngine.RectTransform
        [HideInInspector]
        public RectTransform m_Content_RectTransform;    //UnityEngine.RectTransform
        [HideInInspector]
        public RectTransform m_BaseItemBig_RectTransform;    //UnityEngine.RectTransform
        [HideInInspector]
        public RectTransform m_AdvancedItem1Big_RectTransform;    //UnityEngine.RectTransform
        [HideInInspector]
        public RectTransform m_AdvancedItem2Big_RectTransform;    //UnityEngine.RectTransform
        [HideInInspector]
        public Text m_txt_tips_Text;    //UnityEngine.UI.Text
        [HideInInspector]
        public RectTransform m_bg_tips_RectTransform;    //UnityEngine.RectTransform
        #endregion
        /// <summary>
        /// RegisterButton replaces this list with the component's own ButtonList reference, so both
        /// names refer to one list object.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Holds the three tab records in the order wushuang, rongyao, chuanqi. It is indexed by
        /// (int)currentTab and walked in step with battlePassList, so position i must describe the
        /// same tier in both lists.
        /// </summary>
        private List<AnPaiBattlePassTabInfo> seenTabList = new List<AnPaiBattlePassTabInfo>();
        /// <summary>
        /// Holds the width of one list item. RefreshBattlePass measures it from the item template,
        /// and ShowItemRewardBig divides by it to turn a scroll offset into an item index.
        /// </summary>
        private float itemWidth;
        /// <summary>
        /// Holds the running countdown, so that a restart or OnDestroy can stop it before another
        /// one starts.
        /// </summary>
        private Coroutine tCoroutine;
        /// <summary>
        /// Holds the advanced-reward background sprite for each tab, indexed by (int)currentTab. It
        /// has three entries, one per tier.
        /// </summary>
        string[] advancedBgName = { "icon_f_apzl_wushuang.png", "icon_f_apzl_rongyao.png", "icon_f_apzl_chuanqi.png" };
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        /// <summary>
        /// CurrentObject returns the component's stored objects one after another after Reset. The
        /// assignment order here must therefore match the stored order exactly. A mismatch makes
        /// the "as" cast yield null instead of throwing.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents components = this.gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();
            this.m_txt_date_Text = components.CurrentObject() as UnityEngine.UI.Text;
            this.m_txt_count_Text = components.CurrentObject() as UnityEngine.UI.Text;
            this.m_tittle_shouce_Image = components.CurrentObject() as UnityEngine.UI.Image;
            this.m_txt_level_Text = components.CurrentObject() as UnityEngine.UI.Text;
            this.m_bg_zhizun_Image = components.CurrentObject() as UnityEngine.UI.Image;
            this.m_txt_zhizun_Text = components.CurrentObject() as UnityEngine.UI.Text;
            this.m_btn_getAllReward_GameObject = components.CurrentObject() as UnityEngine.GameObject;
            this.m_btn_buy_GameObject = components.CurrentObject() as UnityEngine.GameObject;
            this.m_rewardBtnRedPoint_GameObject = components.CurrentObject() as UnityEngine.GameObject;
            this.m_tab_wushuang_MButton = components.CurrentObject() as DDZ.UI.MButton;
            this.m_tab_rongyao_MButton = components.CurrentObject() as DDZ.UI.MButton;
            this.m_tab_chuanqi_MButton = components.CurrentObject() as DDZ.UI.MButton;
            this.m_TabLayout_RectTransform = components.CurrentObject() as UnityEngine.RectTransform;
            this.m_bg_tabs_RectTransform = components.CurrentObject() as UnityEngine.RectTransform;
            this.m_txt_buy_Text = components.CurrentObject() as UnityEngine.UI.Text;
            this.m_AnPaiBattlePassItem_GameObject = components.CurrentObject() as UnityEngine.GameObject;
            this.m_MScrollView = components.CurrentObject() as DDZ.MScrollView;
            this.m_BubbleTips_RectTransform = components.CurrentObject() as UnityEngine.RectTransform;
            this.m_slider_exp_Slider = components.CurrentObject() as UnityEngine.UI.Slider;
            this.m_slider_exp_RectTransform = components.CurrentObject() as UnityEngine.RectTransform;
            this.m_MScrollView_RectTransform = components.CurrentObject() as UnityEngine.RectTransform;
            this.m_Content_RectTransform = components.CurrentObject() as UnityEngine.RectTransform;
            this.m_BaseItemBig_RectTransform = components.CurrentObject() as UnityEngine.RectTransform;
            this.m_AdvancedItem1Big_RectTransform = components.CurrentObject() as UnityEngine.RectTransform;
            this.m_AdvancedItem2Big_RectTransform = components.CurrentObject() as UnityEngine.RectTransform;
            this.m_txt_tips_Text = components.CurrentObject() as UnityEngine.UI.Text;
            this.m_bg_tips_RectTransform = components.CurrentObject() as UnityEngine.RectTransform;
        }
        // 处理其它UGUI事件
        private void RegisterButton()
        {
            // The list is taken from the component itself. Each button is then given OnButtonClick
            // through AddButtonListener, which does not add it again because it is already in the
            // list.
            UIRuntimeComponents components = this.gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = components.ButtonList;
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = this.ButtonList[i];
                AddButtonListener(mButton);
            }
        }
        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes each button from this same list
            // during the loop. Going from the end keeps the remaining indices valid.
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = this.ButtonList[i];
                RemoveButtonListener(mButton);
            }
            // This clears the shared list object, which is also the list held by
            // UIRuntimeComponents.
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!this.ButtonList.Contains(mButton))
                {
                    this.ButtonList.Add(mButton);
                }
                // Clearing first means that calling this twice for one button still leaves a
                // single OnButtonClick handler.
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
        protected override void Awake()
        {
            base.Awake();
            this.RegisterButton(); //此方法自动生成，注册在此的（ugui）方法如果重复执行导致功能异常，在类内自定义一个方法把处理过功能写在内部，避免重复
            // InitView uses the tab buttons bound by InitUi, so the fields must already be filled
            // when this runs.
            this.InitView();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.UnRegisterButton();
            // Stops the countdown so that its callback cannot request data or write the label
            // after the window is gone.
            this.seenTabList.Clear();
            if (tCoroutine != null)
                StopCoroutine(tCoroutine);
            // Clears the manager's pass data first. RefreshEnterIcon then asks whichever entry
            // windows are open to re-request their own data.
            MonoSingleton<AnPaiBattlePassMgr>.Instance.ClearData();
            RefreshEnterIcon();
        }
        public override void OnAddListener()
        {
            // Single-reward, claim-all and server-refresh events update this view. Recharge
            // results re-request the pass data.
            DDZ.EventCenter.Instance.Register(EventEnum.anPai_GetSingleReward, new EventCenter.EventObjectHandler(GetSingleReward));
            DDZ.EventCenter.Instance.Register(EventEnum.anPai_GetAllReward, new EventCenter.EventNoneHandler(GetAllReward));
            DDZ.EventCenter.Instance.Register(EventEnum.anPai_RefreshBattlePassByServer, new EventCenter.EventNoneHandler(RefreshBattlePassByServer));
            EventCenter.Instance.Register(EventEnum.rechargeSuccess, new EventCenter.EventNoneHandler(RechargeSuccess));
            EventCenter.Instance.Register(EventEnum.rechargeFail, new EventCenter.EventNoneHandler(RechargeFail));
        }
        public override void OnRemoveListener()
        {
            DDZ.EventCenter.Instance.Unregister(EventEnum.anPai_GetSingleReward, new EventCenter.EventObjectHandler(GetSingleReward));
            DDZ.EventCenter.Instance.Unregister(EventEnum.anPai_GetAllReward, new EventCenter.EventNoneHandler(GetAllReward));
            DDZ.EventCenter.Instance.Unregister(EventEnum.anPai_RefreshBattlePassByServer, new EventCenter.EventNoneHandler(RefreshBattlePassByServer));
            EventCenter.Instance.Unregister(EventEnum.rechargeSuccess, new EventCenter.EventNoneHandler(RechargeSuccess));
            EventCenter.Instance.Unregister(EventEnum.rechargeFail, new EventCenter.EventNoneHandler(RechargeFail));

        }

        /// <summary>
        /// Builds one record per tier holding its tab button, title and background sprite paths
        /// under the manager's atlas prefix, and the label text. It then adds price and coin texts
        /// from the server package and redraws everything.
        /// </summary>
        public void InitView()
        {
            AnPaiBattlePassTabInfo wskzInfo = new AnPaiBattlePassTabInfo(m_tab_wushuang_MButton,
                MonoSingleton<AnPaiBattlePassMgr>.Instance.atlasPrefix + "tittle_apzl_wushuang.png",
                MonoSingleton<AnPaiBattlePassMgr>.Instance.atlasPrefix + "pic_apzl_di_wszz_wushuang.png",
                "无双\n至尊", "", "");
            seenTabList.Add(wskzInfo);

            AnPaiBattlePassTabInfo rysdInfo = new AnPaiBattlePassTabInfo(m_tab_rongyao_MButton,
                MonoSingleton<AnPaiBattlePassMgr>.Instance.atlasPrefix + "tittle_apzl_rongyao.png",
                MonoSingleton<AnPaiBattlePassMgr>.Instance.atlasPrefix + "pic_apzl_di_wszz_rongyao.png",
                "荣耀\n至尊", "", "");
            seenTabList.Add(rysdInfo);

            AnPaiBattlePassTabInfo cqsdInfo = new AnPaiBattlePassTabInfo(m_tab_chuanqi_MButton,
                MonoSingleton<AnPaiBattlePassMgr>.Instance.atlasPrefix + "tittle_apzl_chuanqi.png",
                MonoSingleton<AnPaiBattlePassMgr>.Instance.atlasPrefix + "pic_apzl_di_wszz_chuanqi.png",
                "传奇\n至尊", "", "");
            seenTabList.Add(cqsdInfo);
            AnPaiBattlePassPackageResult anPaiBattlePassPackageResult = MonoSingleton<AnPaiBattlePassMgr>.Instance.anPaiBattlePassPackageResult;
            // When the package has no pass list, buyText and chipCountText stay as the constructor
            // set them.
            if (anPaiBattlePassPackageResult.battlePassList != null && anPaiBattlePassPackageResult.battlePassList.Count > 0)
            {
                // Entry i of battlePassList is the product for tab i. The price is turned into
                // text with a fixed suffix, so a price of 30 displays as "30" followed by that
                // suffix.
                seenTabList[0].buyText = MonoSingleton<AnPaiBattlePassMgr>.Instance.anPaiBattlePassPackageResult.battlePassList[0].product.price + "元解锁";
                // The coin text is built only when the product has items, and it uses the count of
                // the first item only.
                if (anPaiBattlePassPackageResult.battlePassList[0].product.items != null && anPaiBattlePassPackageResult.battlePassList[0].product.items.Count > 0)
                    seenTabList[0].chipCountText = "购买立得" + GameCommon.ConvertLongNum2DisplayStrNew(anPaiBattlePassPackageResult.battlePassList[0].product.items[0].count) + "金币";

                // Index 1 pairs with the rongyao tab record.
                seenTabList[1].buyText = MonoSingleton<AnPaiBattlePassMgr>.Instance.anPaiBattlePassPackageResult.battlePassList[1].product.price + "元解锁";
                if (anPaiBattlePassPackageResult.battlePassList[1].product.items != null && anPaiBattlePassPackageResult.battlePassList[1].product.items.Count > 0)
                    seenTabList[1].chipCountText = "购买立得" + GameCommon.ConvertLongNum2DisplayStrNew(anPaiBattlePassPackageResult.battlePassList[1].product.items[0].count) + "金币";

                // Index 2 pairs with the chuanqi tab record.
                seenTabList[2].buyText = MonoSingleton<AnPaiBattlePassMgr>.Instance.anPaiBattlePassPackageResult.battlePassList[2].product.price + "元解锁";
                if (anPaiBattlePassPackageResult.battlePassList[2].product.items != null && anPaiBattlePassPackageResult.battlePassList[2].product.items.Count > 0)
                    seenTabList[2].chipCountText = "购买立得" + GameCommon.ConvertLongNum2DisplayStrNew(anPaiBattlePassPackageResult.battlePassList[2].product.items[0].count) + "金币";
            }

            // All three tabs are always made visible, whatever the pass list holds.
            GameObjectEx.SetActiveEx(m_tab_wushuang_MButton.gameObject, true);
            GameObjectEx.SetActiveEx(m_tab_rongyao_MButton.gameObject, true);
            GameObjectEx.SetActiveEx(m_tab_chuanqi_MButton.gameObject, true);

            RefreshBattlePassByServer();
        }
        /// <summary>
        /// MScrollView calls this for each list slot it shows. itemIndex is the level slot, and it
        /// is used both to look up the reward and to decide whether the level is locked.
        /// </summary>
        void RefreshRewardItem(MScrollView.ItemInfo itemInfo)
        {
            GameObject item = itemInfo.itemGO;
            int itemIndex = itemInfo.itemIndex;
            int levelRequired = MonoSingleton<AnPaiBattlePassMgr>.Instance.GetRewardRequiredLevel(itemInfo.itemIndex);
            // A slot is locked when its required level is above the player's current level. For
            // example, a required level of 12 with a current level of 10 shows the lock.
            bool isLevelLock = levelRequired > MonoSingleton<AnPaiBattlePassMgr>.Instance.GetCurrentLevel();
            UIRuntimeComponents baseItemObject;
            if (item.TryGetComponent<UIRuntimeComponents>(out baseItemObject))
            {
                // Binds in the stored order: free-reward holder, first paid holder, second paid
                // holder, required-level text and lock overlay.
                baseItemObject.Reset();
                RectTransform m_RewardLevel_RectTransform = baseItemObject.CurrentObject() as UnityEngine.RectTransform;
                RectTransform m_AdvancedItem_RectTransform = baseItemObject.CurrentObject() as UnityEngine.RectTransform;
                RectTransform m_Bg_RectTransform = baseItemObject.CurrentObject() as UnityEngine.RectTransform;
                UnityEngine.UI.Text m_txt_count_Text = baseItemObject.CurrentObject() as UnityEngine.UI.Text;
                GameObject m_UIReward_Lock_GameObject = baseItemObject.CurrentObject() as UnityEngine.GameObject;
                m_txt_count_Text.text = levelRequired.ToString();
                if (isLevelLock)
                    GameObjectEx.SetActiveEx(m_UIReward_Lock_GameObject, true);
                else
                    GameObjectEx.SetActiveEx(m_UIReward_Lock_GameObject, false);
                AnPaiBattlePassLevelRewardInfo levelReward = MonoSingleton<AnPaiBattlePassMgr>.Instance.GetLevelReward(itemIndex);
                // With no reward data the method returns before the slot is activated, so the slot
                // keeps whatever active state it already had.
                if (levelReward == null)
                    return;
                RefreshPopupsItemFree(m_RewardLevel_RectTransform.Find("AnPaiRewardItem"), levelReward, itemIndex, isLevelLock);
                // The second paid reward is found under the holder bound third, so it and the
                // first paid holder are filled together.
                RefreshPopupsItemAdvanced(m_AdvancedItem_RectTransform.Find("AnPaiRewardItem"), m_Bg_RectTransform.Find("AnPaiRewardItem"), levelReward, itemIndex, isLevelLock);
                GameObjectEx.SetActiveEx(item, true);
                // Only the final slot hides its connector lines. With a maximum level of 50 that
                // is itemIndex 49, so the track does not draw a line past its end.
                if (itemIndex == MonoSingleton<AnPaiBattlePassMgr>.Instance.GetMaxLevel() - 1)
                {
                    GameObjectEx.SetActiveEx(m_RewardLevel_RectTransform.Find("base_line").gameObject, false);
                    GameObjectEx.SetActiveEx(m_AdvancedItem_RectTransform.Find("base_line").gameObject, false);
                    GameObjectEx.SetActiveEx(m_Bg_RectTransform.Find("base_line").gameObject, false);
                }
            }
        }
        /// <summary>
        /// Any handled click first hides the bubble tip. The switch then acts on the button's
        /// eventID.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            // Returns early for a null button, or when HasBeenClicked reports true.
            if (mButton == null || mButton.HasBeenClicked())
            {
                return;
            }
            GameObjectEx.SetActiveEx(m_BubbleTips_RectTransform.gameObject, false);
            BaseConfigItem configItem;
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.tab_wushuang:
                    {
                        // Each tab case only changes the manager's currentTab. RefreshBattlePass
                        // then redraws everything from that value.
                        MonoSingleton<AnPaiBattlePassMgr>.Instance.currentTab = AnPaiBattlePassMgr.TabID.wushuang;
                        RefreshBattlePass();
                    }
                    break;
                case (int)MButtonEventID.tab_rongyao:
                    {
                        MonoSingleton<AnPaiBattlePassMgr>.Instance.currentTab = AnPaiBattlePassMgr.TabID.rongyao;
                        RefreshBattlePass();
                    }
                    break;
                case (int)MButtonEventID.tab_chuanqi:
                    {
                        MonoSingleton<AnPaiBattlePassMgr>.Instance.currentTab = AnPaiBattlePassMgr.TabID.chuanqi;
                        RefreshBattlePass();
                    }
                    break;
                case (int)MButtonEventID.btn_rule:
                    {
                        // Opens the rule window only if the config table "rule" has an
                        // "anpaiShouce" row. A missing title or content field leaves that part of
                        // the view data unset.
                        if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out configItem, "anpaiShouce"))
                        {
                            CommonRuleViewData commonRuleViewData = new CommonRuleViewData();
                            string text;
                            if (configItem.TryGetString(out text, "title"))
                            {
                                commonRuleViewData.title = text;
                            }
                            string content_text;
                            if (configItem.TryGetString(out content_text, "content"))
                            {
                                commonRuleViewData.content = content_text;
                            }
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, commonRuleViewData);
                        }
                    }
                    break;
                case (int)MButtonEventID.btn_close:
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<AnPaiBattlePassView>(true);
                    }
                    break;
                case (int)MButtonEventID.btn_getAllReward:
                    {
                        // This only sends the request. The buttons change when the
                        // anPai_GetAllReward event calls GetAllReward.
                        MonoSingleton<AnPaiBattlePassMgr>.Instance.SendReqAllReward();
                    }
                    break;
                case (int)MButtonEventID.btn_buy:
                    {
                        // The product is chosen by casting currentTab to an index into
                        // battlePassList, so the TabID order must follow the list order. The
                        // outcome arrives through the rechargeSuccess or rechargeFail events.
                        AnPaiBattlePassProductInfo product = MonoSingleton<AnPaiBattlePassMgr>.Instance.anPaiBattlePassPackageResult.battlePassList[(int)MonoSingleton<AnPaiBattlePassMgr>.Instance.currentTab].product;
                        MonoSingleton<StoreMgr>.Instance.BuyProduct(product.buy_type,product.id, product.price, product.name, "1", "", SKProductType.XYNormal);
                    }
                    break;
                case (int)MButtonEventID.btn_yulan:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIAnPaiBattlePassPreview>(null);
                    break;
            }
        }
        /// <summary>
        /// Draws the selected and unselected looks of every tab. For the tab whose button eventID
        /// matches, it also fills the header, the buy area and the claim-all state, and rebuilds
        /// the list.
        /// </summary>
        void RefreshTabInfo(int tabEventID)
        {
            int itemCount = seenTabList.Count;
            AnPaiBattlePassPackageResult anPaiBattlePassPackageResult = MonoSingleton<AnPaiBattlePassMgr>.Instance.anPaiBattlePassPackageResult;
            for (int i = 0; i < itemCount; i++)
            {
                // Tab i reads battlePassList[i], so this loop needs the pass list to hold at least
                // as many entries as seenTabList.
                if (seenTabList[i].tabButton.eventID == tabEventID)
                {
                    GameObjectEx.SetActiveEx(seenTabList[i].tabButton.transform.Find("selected").gameObject, true);
                    GameObjectEx.SetActiveEx(seenTabList[i].tabButton.transform.Find("unselected").gameObject, false);
                    // A tab shows its red point only when its pass entry's redPoint equals 1,
                    // whether or not that tab is selected.
                    GameObjectEx.SetActiveEx(seenTabList[i].tabButton.transform.Find("tab_redPoint").gameObject, (anPaiBattlePassPackageResult.battlePassList[i].redPoint == 1));
                    m_txt_zhizun_Text.text = seenTabList[i].zhiZunText;
                    GameCommon.LoadImage(m_tittle_shouce_Image, seenTabList[i].tittleImagePath);
                    GameCommon.LoadImage(m_bg_zhizun_Image, seenTabList[i].zhiZunBgPath);
                    // A paid tier hides the buy button. Otherwise the button shows the price text
                    // and the tips line shows the coin text.
                    if (anPaiBattlePassPackageResult.battlePassList[i].paid)
                    {
                        GameObjectEx.SetActiveEx(m_btn_buy_GameObject, false);
                    }
                    else
                    {
                        GameObjectEx.SetActiveEx(m_btn_buy_GameObject, true);
                        m_txt_buy_Text.text = seenTabList[i].buyText;
                        m_txt_tips_Text.text = seenTabList[i].chipCountText;
                        // Rebuilds the tips background right away so its size fits the new text
                        // within the same frame.
                        UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(m_bg_tips_RectTransform);
                    }
                    // The claim-all button and its red point are shown or hidden together, based
                    // only on whether any reward is still unclaimed. The returned index is
                    // discarded here.
                    bool hasReward = MonoSingleton<AnPaiBattlePassMgr>.Instance.HasNotGetReward(out _);
                    m_btn_getAllReward_GameObject.SetActive(hasReward);
                    m_rewardBtnRedPoint_GameObject.SetActive(hasReward);
                    // The list is rebuilt with one slot per level, as GetMaxLevel reports, and
                    // RefreshRewardItem fills each slot.
                    m_MScrollView.InitForLoop(m_AnPaiBattlePassItem_GameObject, 1, MonoSingleton<AnPaiBattlePassMgr>.Instance.GetMaxLevel(), RefreshRewardItem);
                    // Removing before adding keeps a single ScrollValueChange listener across
                    // repeated tab switches.
                    m_MScrollView.onValueChanged.RemoveListener(ScrollValueChange);
                    m_MScrollView.onValueChanged.AddListener(ScrollValueChange);
                }
                else
                {
                    GameObjectEx.SetActiveEx(seenTabList[i].tabButton.transform.Find("selected").gameObject, false);
                    GameObjectEx.SetActiveEx(seenTabList[i].tabButton.transform.Find("unselected").gameObject, true);
                    GameObjectEx.SetActiveEx(seenTabList[i].tabButton.transform.Find("tab_redPoint").gameObject, (anPaiBattlePassPackageResult.battlePassList[i].redPoint == 1));
                }
            }
        }
        /// <summary>
        /// Called when the window closes. The secondary hall, the lobby and the dark-card
        /// settlement window each re-request their own data, but only if that window is active.
        /// </summary>
        void RefreshEnterIcon()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISecondaryHallView>())
            {
                MonoSingleton<SecondaryHallMgr>.Instance.refreshTop = true;
                MonoSingleton<SecondaryHallMgr>.Instance.SendSecondHallInfo();
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILobbyView>())
            {
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("gameManual");
                MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconInfo("topRight");
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanDarkCard>())
            {
                MonoSingleton<AnPaiBattlePassMgr>.Instance.SendReqAnPaiBattlePassJieSuanInfo();
            }
        }

        /// <summary>
        /// Fills one free-reward icon: its background, item sprite, name, count, lock, claimable
        /// and received states, and its click action. The free track is track 0 in claim requests.
        /// </summary>
        void RefreshPopupsItemFree(Transform baseItem, AnPaiBattlePassLevelRewardInfo rewardInfo, int itemLevel, bool isLevelLock)
        {
            UIRuntimeComponents baseItemObject;
            // Binding runs in a fixed order: background, claimable glow, item sprite, lock icon,
            // received mark, count, name, click button.
            if (!baseItem.gameObject.TryGetComponent<UIRuntimeComponents>(out baseItemObject))
                return;
            baseItemObject.Reset();
            Image m_icon_bg_Image = baseItemObject.CurrentObject() as UnityEngine.UI.Image;
            GameObject m_UIReward_Light_GameObject = baseItemObject.CurrentObject() as UnityEngine.GameObject;
            Image m_icon_item_Image = baseItemObject.CurrentObject() as UnityEngine.UI.Image;
            Image m_icon_Lock_Image = baseItemObject.CurrentObject() as UnityEngine.UI.Image;
            GameObject m_UIReward_Received_GameObject = baseItemObject.CurrentObject() as UnityEngine.GameObject;
            UnityEngine.UI.Text m_txt_count_Text = baseItemObject.CurrentObject() as UnityEngine.UI.Text;
            UnityEngine.UI.Text m_txt_rewardName_Text = baseItemObject.CurrentObject() as UnityEngine.UI.Text;
            DDZ.UI.MButton m_Icon_MButton = baseItemObject.CurrentObject() as DDZ.UI.MButton;
            GameCommon.LoadImage(m_icon_bg_Image, MonoSingleton<AnPaiBattlePassMgr>.Instance.atlasPrefix + "icon_f_apzl_putong.png");
            // An empty free list hides the whole icon. The lock and state setup below still runs.
            if (rewardInfo.free.Count > 0)
            {
                GameCommon.LoadImageByItemId(m_icon_item_Image, "item", rewardInfo.free[0].itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
                GameCommon.SetTextByItemId(m_txt_rewardName_Text, "item", rewardInfo.free[0].itemId, "name");
                m_txt_count_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(rewardInfo.free[0].count);
                GameObjectEx.SetActiveEx(baseItem.gameObject, true);
            }
            else
            {
                GameObjectEx.SetActiveEx(baseItem.gameObject, false);
            }
            // A level-locked slot shows only the lock sprite. Otherwise the lock is hidden and
            // recvStat[0] picks the look: 0 shows the glow, 1 shows the received mark, and any
            // other value shows neither.
            if (isLevelLock)
            {
                GameObjectEx.SetActiveEx(m_UIReward_Light_GameObject, false);
                GameObjectEx.SetActiveEx(m_UIReward_Received_GameObject, false);

                GameCommon.LoadImage(m_icon_Lock_Image, MonoSingleton<AnPaiBattlePassMgr>.Instance.atlasPrefix + "icon_apzl_03.png");
                GameObjectEx.SetActiveEx(m_icon_Lock_Image.gameObject, true);
            }
            else
            {
                GameObjectEx.SetActiveEx(m_UIReward_Light_GameObject, rewardInfo.recvStat[0] == 0);
                GameObjectEx.SetActiveEx(m_UIReward_Received_GameObject, rewardInfo.recvStat[0] == 1);
                GameObjectEx.SetActiveEx(m_icon_Lock_Image.gameObject, false);
            }
            // Old handlers are cleared because list slots are reused for other levels. A stale
            // handler would otherwise claim the wrong level.
            m_Icon_MButton.RemoveAllListeners();
            #region 按钮监听
            m_Icon_MButton.AddListener(_ =>
            {
                // Reads the glow's state when the click happens. A glowing icon sends a claim for
                // this level on track 0, and any other state shows the item's bubble tip at the
                // icon.
                if (m_UIReward_Light_GameObject.activeSelf )
                {
                    MonoSingleton<AnPaiBattlePassMgr>.Instance.SendReqSingleReward(itemLevel, 0);
                }
                else
                {
                    GameCommon.ResetBubble(m_BubbleTips_RectTransform, m_icon_item_Image.transform.position, rewardInfo.free[0].itemId, rewardInfo.free[0].count);
                }
            });
            #endregion
        }
        /// <summary>
        /// Fills the two paid-reward icons of one level. Both icons share recvStat[1] and the same
        /// track 1 claim request, so they always show the same state, and either icon claims the
        /// level's whole paid reward.
        /// </summary>
        void RefreshPopupsItemAdvanced(Transform item1, Transform item2, AnPaiBattlePassLevelRewardInfo rewardInfo, int itemLevel, bool isLevelLock)
        {
            UIRuntimeComponents baseItemObject;
            // If either holder lacks UIRuntimeComponents, the method returns before changing
            // anything visible.
            if (!item1.gameObject.TryGetComponent<UIRuntimeComponents>(out baseItemObject))
                return;
            baseItemObject.Reset();
            Image m_icon_bg_Image = baseItemObject.CurrentObject() as UnityEngine.UI.Image;
            GameObject m_UIReward_Light_GameObject = baseItemObject.CurrentObject() as UnityEngine.GameObject;
            Image m_icon_item_Image = baseItemObject.CurrentObject() as UnityEngine.UI.Image;
            Image m_icon_Lock_Image = baseItemObject.CurrentObject() as UnityEngine.UI.Image;
            GameObject m_UIReward_Received_GameObject = baseItemObject.CurrentObject() as UnityEngine.GameObject;
            UnityEngine.UI.Text m_txt_count_Text = baseItemObject.CurrentObject() as UnityEngine.UI.Text;
            UnityEngine.UI.Text m_txt_rewardName_Text = baseItemObject.CurrentObject() as UnityEngine.UI.Text;
            DDZ.UI.MButton m_Icon_MButton = baseItemObject.CurrentObject() as DDZ.UI.MButton;

            if (!item2.gameObject.TryGetComponent<UIRuntimeComponents>(out baseItemObject))
                return;
            baseItemObject.Reset();
            Image m_icon_bg_Image2 = baseItemObject.CurrentObject() as UnityEngine.UI.Image;
            GameObject m_UIReward_Light_GameObject2 = baseItemObject.CurrentObject() as UnityEngine.GameObject;
            Image m_icon_item_Image2 = baseItemObject.CurrentObject() as UnityEngine.UI.Image;
            Image m_icon_Lock_Image2 = baseItemObject.CurrentObject() as UnityEngine.UI.Image;
            GameObject m_UIReward_Received_GameObject2 = baseItemObject.CurrentObject() as UnityEngine.GameObject;
            UnityEngine.UI.Text m_txt_count_Text2 = baseItemObject.CurrentObject() as UnityEngine.UI.Text;
            UnityEngine.UI.Text m_txt_rewardName_Text2 = baseItemObject.CurrentObject() as UnityEngine.UI.Text;
            DDZ.UI.MButton m_Icon_MButton2 = baseItemObject.CurrentObject() as DDZ.UI.MButton;

            // The background sprite follows the current tab through advancedBgName.
            GameCommon.LoadImage(m_icon_bg_Image, MonoSingleton<AnPaiBattlePassMgr>.Instance.atlasPrefix + advancedBgName[(int)MonoSingleton<AnPaiBattlePassMgr>.Instance.currentTab]);
            GameCommon.LoadImage(m_icon_bg_Image2, MonoSingleton<AnPaiBattlePassMgr>.Instance.atlasPrefix + advancedBgName[(int)MonoSingleton<AnPaiBattlePassMgr>.Instance.currentTab]);
            // Expects pay to hold at least two entries, one for each icon.
            GameCommon.LoadImageByItemId(m_icon_item_Image, "item", rewardInfo.pay[0].itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
            GameCommon.LoadImageByItemId(m_icon_item_Image2, "item", rewardInfo.pay[1].itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
            GameCommon.SetTextByItemId(m_txt_rewardName_Text, "item", rewardInfo.pay[0].itemId, "name");
            GameCommon.SetTextByItemId(m_txt_rewardName_Text2, "item", rewardInfo.pay[1].itemId, "name");
            m_txt_count_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(rewardInfo.pay[0].count);
            m_txt_count_Text2.text = GameCommon.ConvertLongNum2DisplayStrNew(rewardInfo.pay[1].count);
            // Read once for each redraw. The click handlers below keep this value until the next
            // redraw rebinds them.
            bool isPurchased = MonoSingleton<AnPaiBattlePassMgr>.Instance.GetUnlockState();

            // The rongyao tier uses lock sprite 02, and the other two tiers use 01.
            if (MonoSingleton<AnPaiBattlePassMgr>.Instance.currentTab == AnPaiBattlePassMgr.TabID.rongyao)
            {
                GameCommon.LoadImage(m_icon_Lock_Image, MonoSingleton<AnPaiBattlePassMgr>.Instance.atlasPrefix + "icon_apzl_02.png");
                GameCommon.LoadImage(m_icon_Lock_Image2, MonoSingleton<AnPaiBattlePassMgr>.Instance.atlasPrefix + "icon_apzl_02.png");
            }
            else
            {
                GameCommon.LoadImage(m_icon_Lock_Image, MonoSingleton<AnPaiBattlePassMgr>.Instance.atlasPrefix + "icon_apzl_01.png");
                GameCommon.LoadImage(m_icon_Lock_Image2, MonoSingleton<AnPaiBattlePassMgr>.Instance.atlasPrefix + "icon_apzl_01.png");
            }
            // The lock shows while the paid tier is not unlocked.
            if (!isPurchased)
            {
                GameObjectEx.SetActiveEx(m_icon_Lock_Image.gameObject, true);
                GameObjectEx.SetActiveEx(m_icon_Lock_Image2.gameObject, true);
            }
            else
            {
                GameObjectEx.SetActiveEx(m_icon_Lock_Image.gameObject, false);
                GameObjectEx.SetActiveEx(m_icon_Lock_Image2.gameObject, false);
            }


            // A level lock hides both glows and received marks. It also forces the lock icons on,
            // overriding the purchase check above.
            if (isLevelLock)
            {
                GameObjectEx.SetActiveEx(m_UIReward_Light_GameObject, false);
                GameObjectEx.SetActiveEx(m_UIReward_Received_GameObject, false);
                GameObjectEx.SetActiveEx(m_UIReward_Light_GameObject2, false);
                GameObjectEx.SetActiveEx(m_UIReward_Received_GameObject2, false);
                GameObjectEx.SetActiveEx(m_icon_Lock_Image.gameObject, true);
                GameObjectEx.SetActiveEx(m_icon_Lock_Image2.gameObject, true);
            }
            else
            {
                // Both icons use recvStat[1]: 0 shows the glows, 1 shows the received marks.
                GameObjectEx.SetActiveEx(m_UIReward_Light_GameObject, rewardInfo.recvStat[1] == 0);
                GameObjectEx.SetActiveEx(m_UIReward_Received_GameObject, rewardInfo.recvStat[1] == 1);
                GameObjectEx.SetActiveEx(m_UIReward_Light_GameObject2, rewardInfo.recvStat[1] == 0);
                GameObjectEx.SetActiveEx(m_UIReward_Received_GameObject2, rewardInfo.recvStat[1] == 1);
            }
            m_Icon_MButton.RemoveAllListeners();
            m_Icon_MButton2.RemoveAllListeners();

            #region 按钮监听
            m_Icon_MButton.AddListener(_ =>
            {
                // A claim is sent only when the icon glows and the tier was unlocked at bind time.
                // Any other case shows the bubble tip for that item.
                if (m_UIReward_Light_GameObject.activeSelf && isPurchased)
                {
                    MonoSingleton<AnPaiBattlePassMgr>.Instance.SendReqSingleReward(itemLevel, 1);
                }
                else
                {
                    GameCommon.ResetBubble(m_BubbleTips_RectTransform, m_icon_item_Image.transform.position, rewardInfo.pay[0].itemId, rewardInfo.pay[0].count);
                }
            });
            // The second icon sends the same level and track as the first, and its bubble shows
            // the second pay entry.
            m_Icon_MButton2.AddListener(_ =>
            {
                if (m_UIReward_Light_GameObject2.activeSelf && isPurchased)
                {
                    MonoSingleton<AnPaiBattlePassMgr>.Instance.SendReqSingleReward(itemLevel, 1);
                }
                else
                {
                    GameCommon.ResetBubble(m_BubbleTips_RectTransform, m_icon_item_Image2.transform.position, rewardInfo.pay[1].itemId, rewardInfo.pay[1].count);
                }
            });
            #endregion
            // Both holders are activated only after both have been filled.
            GameObjectEx.SetActiveEx(item1.gameObject, true);
            GameObjectEx.SetActiveEx(item2.gameObject, true);
        }

        /// <summary>
        /// After one reward is claimed, this recomputes only the claim-all button and its red
        /// point. The list slots are not redrawn here.
        /// </summary>
        void GetSingleReward(object ob)
        {
            bool hasReward = MonoSingleton<AnPaiBattlePassMgr>.Instance.HasNotGetReward(out _);
            m_btn_getAllReward_GameObject.SetActive(hasReward);
            m_rewardBtnRedPoint_GameObject.SetActive(hasReward);
        }
        /// <summary>
        /// Claiming everything leaves nothing to claim, so both are hidden without asking the
        /// manager.
        /// </summary>
        void GetAllReward()
        {
            m_btn_getAllReward_GameObject.SetActive(false);
            m_rewardBtnRedPoint_GameObject.SetActive(false);
        }
        /// <summary>
        /// Turns the horizontal scroll position x (0 to 1) into the next milestone slot at or after
        /// the right edge of the view, then shows that slot's rewards in the large preview items.
        /// </summary>
        void ShowItemRewardBig(float x)
        {
            Vector2 viewRectSize = m_MScrollView_RectTransform.sizeDelta;
            // Finds the right edge of the view in content space and converts it to a slot index.
            // For example, with content width 5000, view width 1000, itemWidth 100 and x 0.5:
            // (0.5*4000+1000)/100 = 30, and floor minus 1 gives 29.
            int showItemMaxcount = Convert.ToInt32(Math.Floor((x * (m_Content_RectTransform.sizeDelta.x - viewRectSize.x) + viewRectSize.x) / itemWidth)) - 1;
            int maxCount = 5;
            // Moves to the next multiple of five above the index. An index of 29 gives (5+1)*5 =
            // 30, and an exact 30 gives 35.
            int topIndex = (showItemMaxcount / maxCount + 1) * maxCount;
            // Clamps to the last slot. With a maximum level of 50, a result of 50 becomes 49.
            topIndex = CommonTools.MathMin(topIndex, MonoSingleton<AnPaiBattlePassMgr>.Instance.GetMaxLevel() - 1);
            m_txt_level_Text.text = topIndex.ToString();
            AnPaiBattlePassLevelRewardInfo levelReward = MonoSingleton<AnPaiBattlePassMgr>.Instance.GetLevelReward(topIndex);
            if (levelReward == null)
                return;
            // The preview uses the same lock rule as the list slots.
            bool isLevelLock = MonoSingleton<AnPaiBattlePassMgr>.Instance.GetRewardRequiredLevel(topIndex) > MonoSingleton<AnPaiBattlePassMgr>.Instance.GetCurrentLevel();
            RefreshPopupsItemFree(m_BaseItemBig_RectTransform.Find("AnPaiRewardItem"), levelReward, topIndex, isLevelLock);
            RefreshPopupsItemAdvanced(m_AdvancedItem1Big_RectTransform.Find("AnPaiRewardItem"), m_AdvancedItem2Big_RectTransform.Find("AnPaiRewardItem"), levelReward, topIndex, isLevelLock);
        }

        /// <summary>
        /// ve2.x is the normalized horizontal scroll. Moving the list updates the preview and hides
        /// any open bubble, since the bubble's position no longer matches its icon.
        /// </summary>
        void ScrollValueChange(Vector2 ve2)
        {
            ShowItemRewardBig(ve2.x);
            if (m_BubbleTips_RectTransform.gameObject.activeSelf)
                GameObjectEx.SetActiveEx(m_BubbleTips_RectTransform.gameObject, false);
        }
        /// <summary>
        /// Redraws the whole window for the current tab. It exits early while the manager has no
        /// package result.
        /// </summary>
        void RefreshBattlePass()
        {
            if (MonoSingleton<AnPaiBattlePassMgr>.Instance.anPaiBattlePassPackageResult == null)
                return;
            // Passes the eventID of the current tab's button, so RefreshTabInfo can match it
            // against each tab record.
            RefreshTabInfo(seenTabList[(int)MonoSingleton<AnPaiBattlePassMgr>.Instance.currentTab].tabButton.eventID);
            //设置Item Slider长度
            itemWidth = m_AnPaiBattlePassItem_GameObject.GetComponent<RectTransform>().rect.width;
            int count = MonoSingleton<AnPaiBattlePassMgr>.Instance.GetMaxLevel();
            // The slider spans every slot except half of the last one. For example, 50 slots of
            // width 100 give a width of 4950.
            m_slider_exp_RectTransform.sizeDelta = new Vector2(count * itemWidth - itemWidth / 2, m_slider_exp_RectTransform.sizeDelta.y);
            m_slider_exp_RectTransform.localPosition = new Vector2(0, m_slider_exp_RectTransform.localPosition.y);
            // Adding .5 puts the fill in the middle of the current level's slot. Level 10 with a
            // GetMaxGameCount of 50 gives 0.21.
            m_slider_exp_Slider.value = (MonoSingleton<AnPaiBattlePassMgr>.Instance.GetCurrentLevel() + .5f) / MonoSingleton<AnPaiBattlePassMgr>.Instance.GetMaxGameCount();
            // Forces the tab layout to update its height now, because the next line halves that
            // height to size the tab background.
            UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(m_TabLayout_RectTransform);
            m_bg_tabs_RectTransform.sizeDelta = new Vector2(m_bg_tabs_RectTransform.sizeDelta.x, m_TabLayout_RectTransform.rect.height / 2);
            m_txt_count_Text.text = MonoSingleton<AnPaiBattlePassMgr>.Instance.GetCurrentLevel().ToString();
            // Only the out index is used here, as the slot to scroll to.
            MonoSingleton<AnPaiBattlePassMgr>.Instance.HasNotGetReward(out int rewardIndex);
            float x = 0;

            // Converts the slot index into a normalized scroll position. Slot 12 with itemWidth
            // 100, content width 5000 and view width 1000 gives 0.3.
            x = (rewardIndex * itemWidth) / (m_Content_RectTransform.sizeDelta.x - m_MScrollView_RectTransform.sizeDelta.x);
            x = CommonTools.MathMin(x, 1);
            // Scrolls only for an index above 0, so slot 0 leaves the list where InitForLoop put
            // it.
            if (rewardIndex > 0)
            {
                m_MScrollView.ScrollToForLoop(rewardIndex, .5f);
            }
            // The preview is driven from the computed x instead of waiting for a scroll event.
            ShowItemRewardBig(x);
        }
        /// <summary>
        /// Runs when the window opens and on each anPai_RefreshBattlePassByServer event. It
        /// replaces the countdown with one based on the package's leftTime and then redraws.
        /// </summary>
        void RefreshBattlePassByServer()
        {
            if (tCoroutine != null)
                StopCoroutine(tCoroutine);
            // The label shows the remaining time after a fixed prefix. When the countdown ends,
            // the callback asks the server for the pass info again.
            tCoroutine = StartCoroutine(CountDown(m_txt_date_Text, (int)MonoSingleton<AnPaiBattlePassMgr>.Instance.anPaiBattlePassPackageResult.leftTime, "剩余时间：", () =>
            {
                //刷新口令界面
                MonoSingleton<AnPaiBattlePassMgr>.Instance.SendReqAnPaiBattlePassInfo();
            }));
            RefreshBattlePass();
        }

        /// <summary>
        /// A successful recharge shows a tip and re-requests the pass info.
        /// </summary>
        void RechargeSuccess()
        {
            GameCommon.ShowTips("充值成功");
            //刷新口令界面
            MonoSingleton<AnPaiBattlePassMgr>.Instance.SendReqAnPaiBattlePassInfo();
        }
        /// <summary>
        /// A failed recharge also re-requests the pass info.
        /// </summary>
        void RechargeFail()
        {
            GameCommon.ShowTips("充值失败");
            MonoSingleton<AnPaiBattlePassMgr>.Instance.SendReqAnPaiBattlePassInfo();
        }
        /// <summary>
        /// Updates the label once per second. t counts down from leftTime while i counts up, so the
        /// loop runs leftTime times. For leftTime 3 it shows 3, 2 and 1, then 0, and then runs
        /// callBack. With leftTime of 0 or less it shows 0 and calls back at once.
        /// </summary>
        static public IEnumerator CountDown(Text label, int leftTime, string desStr = "", Action callBack = null)
        {
            for(int t = leftTime,i= 0; i < leftTime; t--,i++)
            {
                // With sixty seconds left, an extra pass-info request is sent one time during the
                // countdown.
                if(t==60)
                {
                    MonoSingleton<AnPaiBattlePassMgr>.Instance.SendReqAnPaiBattlePassInfo();
                }
                label.text = string.Format("{0}{1}", desStr, GameUtils.GetLastTimeStrFor2Unit(t, false));
                // Waits one second between updates, using the wait object supplied by
                // WaitForTimeMgr.
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1);
            }
            // The final zero is written after the loop, because the loop's last pass shows 1.
            label.text = string.Format("{0}{1}", desStr, GameUtils.GetLastTimeStrFor2Unit(0, false));
            if (callBack != null)
                callBack();
        }
    }
}
