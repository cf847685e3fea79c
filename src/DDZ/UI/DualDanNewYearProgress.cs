/*
 * Shows a timed event screen with a personal progress reward made of two items and three store
 * products, all read from the sprint manager's sprintResult. InitUi fills the component fields
 * from UIRuntimeComponents, and InitView then finds the effect child nodes under them. Awake also
 * wires the buttons. While the view is enabled, SetView redraws everything on enable and on each
 * refresh event. Purchases, claims and closing only send requests to managers. Every click goes
 * through OnButtonClick and is dispatched on the button's integer eventID.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Coffee.UIExtensions;

namespace DDZ.UI
{
    public class DualDanNewYearProgress : UIAniBaseView
    {
        /// <summary>
        /// OnButtonClick compares these values with MButton.eventID as plain integers, so each
        /// value must equal the eventID set on the matching button; changing a number here silently
        /// moves that button to another case.
        /// </summary>
        private enum MButtonEventID
        {
            btnClose = 1,
            btnHelp = 2,
            _detailBtn = 3,
            selfIcon = 4,
            selfIcon2 = 5,
            reward1Btn = 6,
            reward2Btn = 7,
            reward3Btn = 8,  
        }
        /// <summary>
        /// These references are assigned at runtime by InitUi, not through the Inspector, so their
        /// values come from the UIRuntimeComponents order rather than serialized links.
        /// </summary>
        [HideInInspector]
        public Text m_txtDate_Text;
        [HideInInspector]
        public Image m_selfIcon_Image;
        [HideInInspector]
        public Text m_selfCount_Text;
        [HideInInspector]
        public Text m_selfDesc_Text;
        [HideInInspector]
        public Text m_SelfProgress_Text;
        [HideInInspector]
        public RectTransform m_Reward1_RectTransform;
        [HideInInspector]
        public Image m_reward1Icon_Image;
        [HideInInspector]
        public Text m_reward1Count_Text;
        [HideInInspector]
        public Text m_reward1Desc_Text;
        [HideInInspector]
        public RectTransform m_Reward2_RectTransform;
        [HideInInspector]
        public Image m_reward2Icon_Image;
        [HideInInspector]
        public Text m_reward2Count_Text;
        [HideInInspector]
        public Text m_reward2Desc_Text;
        [HideInInspector]
        public MButton m_reward2Btn_MButton;
        [HideInInspector]
        public Text m_newPrice2_Text;
        [HideInInspector]
        public Text m_oldPrice2_Text;
        [HideInInspector]
        public RectTransform m_Reward3_RectTransform;
        [HideInInspector]
        public Image m_reward3Icon_Image;
        [HideInInspector]
        public Text m_reward3CountNouse_Text;
        [HideInInspector]
        public Text m_reward3Desc_Text;
        [HideInInspector]
        public MButton m_reward3Btn_MButton;
        [HideInInspector]
        public Text m_Text;
        [HideInInspector]
        public MButton m_btnClose_MButton;
        [HideInInspector]
        public Text m_totalProgress_Text;
        [HideInInspector]
        public Text m_reward1Value_Text;
        [HideInInspector]
        public Text m_reward2Value_Text;
        [HideInInspector]
        public Text m_reward3Value_Text;
        [HideInInspector]
        public RectTransform m_ProgressNode_RectTransform;
        [HideInInspector]
        public Text m_newPrice1_Text;
        [HideInInspector]
        public Text m_oldPrice1_Text;
        [HideInInspector]
        public RectTransform m_selfLock_RectTransform;
        [HideInInspector]
        public RectTransform m_selfGeted_RectTransform;
        [HideInInspector]
        public RectTransform m_reward1Lock_RectTransform;
        [HideInInspector]
        public RectTransform m_reward1Geted_RectTransform;
        [HideInInspector]
        public RectTransform m_reward2Lock_RectTransform;
        [HideInInspector]
        public RectTransform m_reward2Geted_RectTransform;
        [HideInInspector]
        public RectTransform m_reward3Lock_RectTransform;
        [HideInInspector]
        public RectTransform m_reward3Geted_RectTransform;
        [HideInInspector]
        public GameObject m_vipPanel_GameObject;
        [HideInInspector]
        public MButton m_detailBtn_MButton;
        [HideInInspector]
        public Image m_vipImg_Image;
        [HideInInspector]
        public Text m_vipTxt_Text;
        [HideInInspector]
        public Image m_selfIcon2_Image;
        [HideInInspector]
        public Text m_selfCount2_Text;
        [HideInInspector]
        public Text m_selfDesc2_Text;
        [HideInInspector]
        public RectTransform m_selfGeted2_RectTransform;
        [HideInInspector]
        public Slider m_totalProgress_Slider;
        [HideInInspector]
        public Slider m_SelfProgress_Slider;
        [HideInInspector]
        public Text m_newPrice3_Text;
        [HideInInspector]
        public Text m_oldPrice3_Text;
        [HideInInspector]
        public Text m_reward3Count_Text;

        /// <summary>
        /// SetView replaces this from DualDanSprintMgr each time it runs; OnButtonClick reads
        /// productList[0..2] and personalRewardReceived from it, so clicks act on whatever the last
        /// refresh loaded.
        /// </summary>
        public DualDanSprintResult sprintResult;

        /// <summary>
        /// RegisterButton replaces this with the UIRuntimeComponents list object itself, so adding,
        /// removing or clearing here also changes that component's list.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Spinning effect objects beside the two personal reward icons, found by child name in
        /// InitView and shown only while the reward is ready to claim.
        /// </summary>
        private GameObject effSelf1;
        private GameObject effSeft2;

        /// <summary>
        /// UIShiny on the grandparent of the personal progress slider; SetView enables it only
        /// until the personal reward has been received.
        /// </summary>
        private UIShiny shinySelfNode;

        /// <summary>
        /// Per-product particle and effect nodes; SetView shows each pair only while that product
        /// still has remain above zero.
        /// </summary>
        private GameObject parReward1;
        private GameObject effReward1;

        private GameObject parReward2;
        private GameObject effReward2;

        private GameObject parReward3;
        private GameObject effReward3;

        /// <summary>
        /// The second product's count label lives deep in an animated child and is found by path,
        /// so SetView writes the count here instead of to m_reward2Count_Text.
        /// </summary>
        private Text txtReward2Count;

        /// <summary>
        /// Base initialization runs first, then InitUi binds the component fields that InitView and
        /// SetView later dereference.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
          


        }
        public void InitUi()
        {
            // Reset rewinds the component's cursor and each CurrentObject call reads the next
            // stored reference, so the assignment order below must match the stored order exactly;
            // moving one line shifts every later field, and a type mismatch makes the `as` cast
            // store null.
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            m_txtDate_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_selfIcon_Image = uiRuntimeComponents.CurrentObject() as Image;
            m_selfCount_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_selfDesc_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_SelfProgress_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_Reward1_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_reward1Icon_Image = uiRuntimeComponents.CurrentObject() as Image;
            m_reward1Count_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_reward1Desc_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_Reward2_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_reward2Icon_Image = uiRuntimeComponents.CurrentObject() as Image;
            m_reward2Count_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_reward2Desc_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_reward2Btn_MButton = uiRuntimeComponents.CurrentObject() as MButton;
            m_newPrice2_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_oldPrice2_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_Reward3_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_reward3Icon_Image = uiRuntimeComponents.CurrentObject() as Image;
            m_reward3CountNouse_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_reward3Desc_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_reward3Btn_MButton = uiRuntimeComponents.CurrentObject() as MButton;
            m_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_btnClose_MButton = uiRuntimeComponents.CurrentObject() as MButton;
            m_totalProgress_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_reward1Value_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_reward2Value_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_reward3Value_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_ProgressNode_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_newPrice1_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_oldPrice1_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_selfLock_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_selfGeted_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_reward1Lock_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_reward1Geted_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_reward2Lock_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_reward2Geted_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_reward3Lock_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_reward3Geted_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_vipPanel_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_detailBtn_MButton = uiRuntimeComponents.CurrentObject() as MButton;
            m_vipImg_Image = uiRuntimeComponents.CurrentObject() as Image;
            m_vipTxt_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_selfIcon2_Image = uiRuntimeComponents.CurrentObject() as Image;
            m_selfCount2_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_selfDesc2_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_selfGeted2_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_totalProgress_Slider = uiRuntimeComponents.CurrentObject() as Slider;
            m_SelfProgress_Slider = uiRuntimeComponents.CurrentObject() as Slider;
            m_newPrice3_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_oldPrice3_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_reward3Count_Text = uiRuntimeComponents.CurrentObject() as Text;
        }
        /// <summary>
        /// Adopts the component's button list and attaches OnButtonClick to each entry; the
        /// Contains check in AddButtonListener stops duplicates being appended while walking that
        /// same list.
        /// </summary>
        private void RegisterButton()
        {
            var uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = uiRuntimeComponents.ButtonList;
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                var btn = this.ButtonList[i];
                this.AddButtonListener(btn);
            }
        }
        /// <summary>
        /// Walks backwards because RemoveButtonListener removes each button from this same list, so
        /// removing from the end keeps the remaining indices valid; with 3 buttons it visits
        /// indices 2, 1, 0.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                var btn = this.ButtonList[i];
                this.RemoveButtonListener(btn);
            }
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }
        /// <summary>
        /// Null buttons are ignored; the listener is reset before OnButtonClick is attached so this
        /// button has only this view's handler.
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
                mButton.AddListener(this.OnButtonClick);
            }
        }
        /// <summary>
        /// Clears the button's onClick listeners and drops it from ButtonList; a null button does
        /// nothing.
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
        /// Announces this screen's scene name before base setup, then InitView looks up effect
        /// children through fields InitUi must already have filled; OnDestroy sends the matching
        /// "hall" change.
        /// </summary>
        protected override void Awake()
        {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "huodong_zhouzhouzuanshili");
            base.Awake();
            this.InitView();
            this.RegisterButton();
        }

        #region 事件与方法
		/// <summary>
		/// Registered in OnEnable and removed in OnDisable, so refresh, payment and end events
		/// reach this view only while it is active, and each enable adds one subscription per
		/// event.
		/// </summary>
		public void RegisterEventHandler()
		{
            EventCenter.Instance.Register(UIEventType.UI_DUALDANSPRINT_REFRESH, SetView);
            EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, BuySucceed);
            EventCenter.Instance.Register(UIEventType.UI_DUALDAN_SPRINTEND, OnSprintEnd);
        }

		public void UnRegisterEventHandler()
		{
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANSPRINT_REFRESH, SetView);
            EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, BuySucceed);
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDAN_SPRINTEND, OnSprintEnd);
        }

        /// <summary>
        /// Registers handlers before the first SetView so no refresh is missed, then starts the
        /// date countdown on m_txtDate_Text; Unity stops the coroutine when the object is
        /// deactivated, so each enable starts a fresh countdown from leftTime.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            SetView();
            StartCoroutine(Singleton<DualDanMainMgr>.Instance.IELeftTimeCountdown(m_txtDate_Text, Singleton<DualDanMainMgr>.Instance.leftTime));
            SoundMgr.Instance.PlayBGAudio("bgm_dualdan", false, true);
        }
        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }
        /// <summary>
        /// Restores the hall scene name before teardown, then unhooks and clears the buttons
        /// registered in Awake.
        /// </summary>
        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
            base.OnDestroy();
            UnRegisterButton();
        }
        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }

        /// <summary>
        /// Exits on a null button or when HasBeenClicked reports a repeat, then dispatches on
        /// eventID; the three purchase cases index productList 0, 1 and 2, so sprintResult must
        /// hold at least three products.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }
           
            int eventID = mButton.eventID;
            switch (eventID)
            {
                // Closing only sends the main info request and does not close this window here.
                case (int)MButtonEventID.btnClose:
                    Singleton<DualDanMainMgr>.Instance.SendDualDanInfoVo();
                    break;
                case (int)MButtonEventID.btnHelp:
                    Singleton<DualDanMainMgr>.Instance.OpenRuleView("weeklyDiamond");
                    break;
                case (int)MButtonEventID.reward1Btn:
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(sprintResult.productList[0].buyType, sprintResult.productList[0].productId, sprintResult.productList[0].price.ToString(), sprintResult.productList[0].name, "1", "", SKProductType.XYNormal);
                    break;
                case (int)MButtonEventID.reward2Btn:
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(sprintResult.productList[1].buyType, sprintResult.productList[1].productId, sprintResult.productList[1].price.ToString(), sprintResult.productList[1].name, "1", "", SKProductType.XYNormal);
                    break;
                case (int)MButtonEventID.reward3Btn:
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(sprintResult.productList[2].buyType, sprintResult.productList[2].productId, sprintResult.productList[2].price.ToString(), sprintResult.productList[2].name, "1", "", SKProductType.XYNormal);
                    break;

                // Both personal reward icons share one claim request, and it is sent only while
                // personalRewardReceived is false, so tapping after claiming does nothing.
                case (int)MButtonEventID.selfIcon:
                case (int)MButtonEventID.selfIcon2:

                    if (!sprintResult.personalRewardReceived)
                    {
                        Singleton<DualDanSprintMgr>.Instance.SendDualDanSprintPersonalReward();
                    }
                    break;
                case (int)MButtonEventID._detailBtn:
                    // vipBonusList is set before InitContent so the detail view builds from the
                    // VIP bonus table.
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameDetailView>((view) =>
                    {
                        (view as UITurntableGameDetailView).vipBonusList = Singleton<DualDanMainMgr>.Instance.vipRewardK;
                        (view as UITurntableGameDetailView).InitContent();
                    });
                    break;
                default:
                    break;
            }

        }
        #endregion

        /// <summary>
        /// Caches effect nodes by child name under the bound component fields; if a name is
        /// missing, Transform.Find returns null and reading .gameObject throws, so these names must
        /// match the prefab.
        /// </summary>
        public void InitView()
        {
            effSelf1 = m_selfIcon_Image.transform.parent.Find("huiwangchengjin_zhuan").gameObject;
            effSeft2 = m_selfIcon2_Image.transform.parent.Find("huiwangchengjin_zhuan").gameObject;

            shinySelfNode = m_SelfProgress_Slider.transform.parent.parent.GetComponent<UIShiny>();

            parReward1 = m_Reward1_RectTransform.Find("6yuan_lizi").gameObject;
            effReward1 = m_Reward1_RectTransform.Find("Image_1").gameObject;
         

            parReward2 = m_Reward2_RectTransform.Find("68yuan_lizi").gameObject;
            effReward2 = m_Reward2_RectTransform.Find("Image_2").gameObject;


            parReward3 = m_Reward3_RectTransform.Find("mianfei_lizi").gameObject;
            effReward3 = m_Reward3_RectTransform.Find("Image_3").gameObject;

            txtReward2Count = m_Reward2_RectTransform.Find("RewardBG/ewaizengsong_ani (1)/root/Image/reward2Count").GetComponent<Text>();
        } 
       
        /// <summary>
        /// Redraws the whole screen from the manager's current sprintResult: VIP bonus, personal
        /// progress and both personal rewards, then the three product cards.
        /// </summary>
        public void SetView()
        {
            sprintResult = Singleton<DualDanSprintMgr>.Instance.sprintResult;
            int level = MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel;
            // The privilege level indexes vipRewardK directly and also picks the VIP icon file, so
            // the level must be a valid index into that table.
            m_vipTxt_Text.text = $"特权加赠<color=#FAEC5D>{Singleton<DualDanMainMgr>.Instance.vipRewardK[level]}%</color>";
            // The sprite is assigned when the asynchronous load calls back, which can be after
            // SetView has returned.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync($"UI/Atlas/privilege/vip_icon_{level}.png", typeof(Sprite), obj =>
            {
                m_vipImg_Image.sprite = obj as Sprite;
            });

            // Progress is a plain ratio: 150 of a 100 target gives 1.5, while the text caps the
            // shown count at the target, giving "100/100".
            m_SelfProgress_Slider.value = (float)sprintResult.personalProgress / sprintResult.personalTarget;
            m_SelfProgress_Text.text = $"{Mathf.Min(sprintResult.personalProgress, sprintResult.personalTarget)}/{sprintResult.personalTarget}";

            // The lock shows only while progress is below target; the received overlays follow
            // personalRewardReceived on their own.
            m_selfLock_RectTransform.gameObject.SetActiveEx(sprintResult.personalProgress < sprintResult.personalTarget);
            m_selfGeted2_RectTransform.gameObject.SetActiveEx(sprintResult.personalRewardReceived);

            GameCommon.LoadImageByItemId(m_selfIcon_Image, "item", sprintResult.personalRewards[0].itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
            GameCommon.SetTextByItemId(m_selfDesc_Text, "item", sprintResult.personalRewards[0].itemId, "name");
            m_selfCount_Text.text = GameCommon.ConvertLongNum2DisplayStr(sprintResult.personalRewards[0].count);

            m_selfGeted_RectTransform.gameObject.SetActiveEx(sprintResult.personalRewardReceived);

            GameCommon.LoadImageByItemId(m_selfIcon2_Image, "item", sprintResult.personalRewards[1].itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
            GameCommon.SetTextByItemId(m_selfDesc2_Text, "item", sprintResult.personalRewards[1].itemId, "name");
            m_selfCount2_Text.text = GameCommon.ConvertLongNum2DisplayStr(sprintResult.personalRewards[1].count);

            // The icon effects run only when the bar is full and the reward is still unclaimed;
            // with progress 100/100 and no claim both show, and after claiming both hide.
            if (m_SelfProgress_Slider.value >= 1 && !sprintResult.personalRewardReceived)
            {
                effSelf1.SetActiveEx(true);
                effSeft2.SetActiveEx(true);
            }
            else
            {
                effSelf1.SetActiveEx(false);
                effSeft2.SetActiveEx(false);
            }

            shinySelfNode.enabled = !sprintResult.personalRewardReceived;


            // Product icons are looked up by productId in the "product" table, while the personal
            // reward icons above use itemId in the "item" table.
            GameCommon.LoadImageByItemId(m_reward1Icon_Image, "product", sprintResult.productList[0].productId, "imagePath", null, ImageSizeType.NativeSize);
            m_reward1Count_Text.text = GameCommon.ConvertLongNum2DisplayStrStore(sprintResult.productList[0].clientParams.more);
            m_reward1Desc_Text.text = sprintResult.productList[0].name;
            m_newPrice1_Text.text = $"{sprintResult.productList[0].price}元";
            // The second price label shows the product's buyLimit value, not a previous price.
            m_oldPrice1_Text.text = $"{sprintResult.productList[0].buyLimit}";
            // The received overlay and the effect pair use opposite tests on remain, so exactly
            // one is visible: remain 0 shows the overlay, remain 1 shows the effects.
            m_reward1Geted_RectTransform.gameObject.SetActiveEx(sprintResult.productList[0].remain <= 0);

            parReward1.SetActiveEx(sprintResult.productList[0].remain > 0);
            effReward1.SetActiveEx(sprintResult.productList[0].remain > 0);


            GameCommon.LoadImageByItemId(m_reward2Icon_Image, "product", sprintResult.productList[1].productId, "imagePath", null, ImageSizeType.NativeSize);
            txtReward2Count.text = GameCommon.ConvertLongNum2DisplayStrStore(sprintResult.productList[1].clientParams.more);
            m_reward2Desc_Text.text = sprintResult.productList[1].name;
            m_newPrice2_Text.text = $"{sprintResult.productList[1].price}元";
            m_oldPrice2_Text.text = $"{sprintResult.productList[1].buyLimit}";
            m_reward2Geted_RectTransform.gameObject.SetActiveEx(sprintResult.productList[1].remain <= 0);

            parReward2.SetActiveEx(sprintResult.productList[1].remain > 0);
            effReward2.SetActiveEx(sprintResult.productList[1].remain > 0);


            GameCommon.LoadImageByItemId(m_reward3Icon_Image, "product", sprintResult.productList[2].productId, "imagePath", null, ImageSizeType.NativeSize);
            m_reward3Geted_RectTransform.gameObject.SetActiveEx(sprintResult.productList[2].remain <= 0);
            m_newPrice3_Text.text = $"{sprintResult.productList[2].price}元";
            m_oldPrice3_Text.text = $"{sprintResult.productList[2].buyLimit}";
            m_reward3Count_Text.text = GameCommon.ConvertLongNum2DisplayStrStore(sprintResult.productList[2].clientParams.more);
            m_reward3Desc_Text.text = sprintResult.productList[2].name;

            parReward3.SetActiveEx(sprintResult.productList[2].remain > 0);
            effReward3.SetActiveEx(sprintResult.productList[2].remain > 0);
        }

        /// <summary>
        /// The purchased productId is ignored; any successful gift payment re-requests the sprint
        /// info.
        /// </summary>
        public void BuySucceed(string productId)
        {
            Singleton<DualDanSprintMgr>.Instance.SendDualDanSprintInfoVo();
        }

        /// <summary>
        /// When the event ends, the main event info is requested again and a tip is shown.
        /// </summary>
        private void OnSprintEnd()
        {
            Singleton<DualDanMainMgr>.Instance.SendDualDanInfoVo();
            GameCommon.ShowTips("限时活动已结束");
        }
    }
}
