/*
 * Drives the Dragon Palace screen. On Awake it binds its widgets, asks DragonPalaceMgr for base,
 * tiger, task and shop info, and hooks up buttons and EventCenter handlers. Each reply arrives as
 * an EventCenter event, and its handler redraws one part of the screen from the manager's state.
 * The centre area switches among the treasure, task, shop and tiger panels by turning them on and
 * off. A hunt goes out through hunt() and locks further hunts with isHunting until HuntSuccess
 * releases it. Coroutines run the closing countdown and two repeating show/hide loops, and
 * OnDestroy undoes what Awake registered.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    /// <summary>
    /// The public widget fields are filled by InitUi in a fixed order, so adding, removing or
    /// reordering a field means changing the matching entry list on the prefab's
    /// UIRuntimeComponents.
    /// </summary>
    public class UIDragonPalaceView : UIBaseView
    {
        public GameObject m_top_GameObject;
        
        public Text m_ticketTxt_Text;
        
        public Text m_coinTxt_Text;
        
        public Text m_diamondTxt_Text;
        
        public Text m_openTimeTxt_Text;
        
        public GameObject m_bottom_GameObject;
        
        public GameObject m_center_GameObject;
        
        public GameObject m_treasure_GameObject;
        
        public GameObject m_itemTreasure_GameObject;
        
        /// <summary>
        /// The seven slot transforms are put into treasuresPos in this order by InitView. Each slot
        /// gets one cloned treasure item, and slots 2 to 7 are tweened into place.
        /// </summary>
        public RectTransform m_treasure1Pos_RectTransform;
        
        public RectTransform m_treasure2Pos_RectTransform;
        
        public RectTransform m_treasure3Pos_RectTransform;
        
        public RectTransform m_treasure4Pos_RectTransform;
        
        public RectTransform m_treasure5Pos_RectTransform;
        
        public RectTransform m_treasure6Pos_RectTransform;
        
        public RectTransform m_treasure7Pos_RectTransform;
        
        public GameObject m_huntBtn1RedPoint_GameObject;
        
        public GameObject m_huntBtn10RedPoint_GameObject;
        
        public GameObject m_huntNumPanel_GameObject;
        
        public Text m_huntNumTxt_Text;
        
        public GameObject m_bigRewardHuntNumPanel_GameObject;
        
        public Text m_bigRewardHuntNumTxt_Text;
        
        /// <summary>
        /// isOn mirrors isJumpHuntAnimation, and the value is stored in PlayerPrefs under the key
        /// that InitView reads back.
        /// </summary>
        public Toggle m_isShowHuntAniTog_Toggle;
        
        public GameObject m_task_GameObject;
        
        public RectTransform m_itemTaskPanel_RectTransform;
        
        public GameObject m_getAllBtnTask_GameObject;
        
        public GameObject m_shop_GameObject;
        
        public RectTransform m_itemShopPanel_RectTransform;
        
        public GameObject m_left_GameObject;
        
        public GameObject m_treasureBtnRedPoint_GameObject;
        
        public MButton m_taskBtn_MButton;
        
        public GameObject m_taskBtnRedPoint_GameObject;
        
        public MButton m_shopBtn_MButton;
        
        public GameObject m_shopBtnRedPoint_GameObject;
        
        public GameObject m_right_GameObject;
        
        /// <summary>
        /// Holds one DragonPalaceLevelItem per tiger level, and child index i matches
        /// freeRewards[i]. ScrollToTargetElement scrolls by reading these children's positions.
        /// </summary>
        public RectTransform m_reward_RectTransform;
        
        public ScrollRect m_list_ScrollRect;
        
        /// <summary>
        /// Its children are fixed in the prefab. UpdateLastRewardData fills child i from reward i
        /// of the last cost level.
        /// </summary>
        public RectTransform m_boxDetailcontent_RectTransform;
        
        public GameObject m_reward_tips_GameObject;
        
        public Text m_reward_tips_Text;
        
        public GameObject m_dragonPalaceLevelItem_GameObject;
        
        public Text m_level_Text;
        
        public Slider m_curCount_Slider;
        
        public Text m_count_Text;
        
        public MButton m_buy_MButton;
        
        public MButton m_getAllReward_MButton;
        
        public MButton m_getDebrisBtn_MButton;
        
        public GameObject m_rewardShow_GameObject;
        
        public GameObject m_detail_GameObject;
        
        public GameObject m_tiger_GameObject;
        
        public Image m_bigRewardHasGet_Image;
        
        public GameObject m_hupai_GameObject;
        
        public Text m_rewardShowName_Text;
        
        public Text m_rewardShowDetail_Text;
        
        public GameObject m_tigerBtnRedPoint_GameObject;
        
        public Text m_bigRewardName_Text;
        
        /// <summary>
        /// Template cloned by ShopInfoSuccess when the shop panel has fewer children than products.
        /// </summary>
        public GameObject m_ItemShopDragonPalace_GameObject;
        
        /// <summary>
        /// Template cloned by TaskInfoSuccess when the task panel has fewer children than daily
        /// tasks.
        /// </summary>
        public GameObject m_ItemTaskDragonPalace_GameObject;
        
        // button event ids
        private enum MButtonEventID
        {
            /// <summary>
            /// These values are compared with MButton.eventID in OnButtonClick, so each must equal
            /// the eventID set on the matching button in the prefab.
            /// </summary>
            _closeBtn = 1,
            _ruleBtn = 2,
            _ticketBtn = 3,
            _coinBtn = 4,
            _diamondBtn = 5,
            _treasureBtn = 6,
            _tigerShapedBtn = 7,
            _taskBtn = 8,
            _shopBtn = 9,
            _playHuPaiEffectBtn = 10,
            _huntBtn1 = 11,
            _huntBtn10 = 12,
            _getAllBtnTask = 13,
            _getDebrisBtn = 14,
            _getAllReward = 15,
            _buy = 16,
            _boxIconBtn_MButton = 17,
            _closeDetail_MButton = 18,
            _reward_tips_MButton = 19,
        }
        
        /// <summary>
        /// Runs the base setup and then binds the widget fields through InitUi. This is separate
        /// from InitView, which Awake calls.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        
        /// <summary>
        /// Each CurrentObject call is read in turn, so the order of these assignments must match
        /// the order of the component's stored entries. An entry of a different type comes back as
        /// null through the 'as' cast rather than throwing.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            // Rewinds the component's read position so a repeated call binds from the first entry
            // again.
            runtimeComponents.Reset();
            m_top_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_ticketTxt_Text = runtimeComponents.CurrentObject() as Text;
            
            m_coinTxt_Text = runtimeComponents.CurrentObject() as Text;
            
            m_diamondTxt_Text = runtimeComponents.CurrentObject() as Text;
            
            m_openTimeTxt_Text = runtimeComponents.CurrentObject() as Text;
            
            m_bottom_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_center_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_treasure_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_itemTreasure_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_treasure1Pos_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            
            m_treasure2Pos_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            
            m_treasure3Pos_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            
            m_treasure4Pos_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            
            m_treasure5Pos_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            
            m_treasure6Pos_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            
            m_treasure7Pos_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            
            m_huntBtn1RedPoint_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_huntBtn10RedPoint_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_huntNumPanel_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_huntNumTxt_Text = runtimeComponents.CurrentObject() as Text;
            
            m_bigRewardHuntNumPanel_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_bigRewardHuntNumTxt_Text = runtimeComponents.CurrentObject() as Text;
            
            m_isShowHuntAniTog_Toggle = runtimeComponents.CurrentObject() as Toggle;
            
            m_task_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_itemTaskPanel_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            
            m_getAllBtnTask_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_shop_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_itemShopPanel_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            
            m_left_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_treasureBtnRedPoint_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_taskBtn_MButton = runtimeComponents.CurrentObject() as MButton;
            
            m_taskBtnRedPoint_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_shopBtn_MButton = runtimeComponents.CurrentObject() as MButton;
            
            m_shopBtnRedPoint_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_right_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_reward_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            
            m_list_ScrollRect = runtimeComponents.CurrentObject() as ScrollRect;
            
            m_boxDetailcontent_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            
            m_reward_tips_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_reward_tips_Text = runtimeComponents.CurrentObject() as Text;
            
            m_dragonPalaceLevelItem_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_level_Text = runtimeComponents.CurrentObject() as Text;
            
            m_curCount_Slider = runtimeComponents.CurrentObject() as Slider;
            
            m_count_Text = runtimeComponents.CurrentObject() as Text;
            
            m_buy_MButton = runtimeComponents.CurrentObject() as MButton;
            
            m_getAllReward_MButton = runtimeComponents.CurrentObject() as MButton;
            
            m_getDebrisBtn_MButton = runtimeComponents.CurrentObject() as MButton;
            
            m_rewardShow_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_detail_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_tiger_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_bigRewardHasGet_Image = runtimeComponents.CurrentObject() as Image;
            
            m_hupai_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_rewardShowName_Text = runtimeComponents.CurrentObject() as Text;
            
            m_rewardShowDetail_Text = runtimeComponents.CurrentObject() as Text;
            
            m_tigerBtnRedPoint_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_bigRewardName_Text = runtimeComponents.CurrentObject() as Text;
            
            m_ItemShopDragonPalace_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
            m_ItemTaskDragonPalace_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
        }
        
        /// <summary>
        /// RegisterButton replaces this with the component's own list, so both names then refer to
        /// one list object.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// When true, HuntSuccess hands rewards to the manager's common display instead of playing
        /// the draw effect.
        /// </summary>
        private bool isJumpHuntAnimation;
        /// <summary>
        /// Set just before a hunt request is sent and cleared only in HuntSuccess. While it is set,
        /// further hunt presses are ignored.
        /// </summary>
        private bool isHunting;
        /// <summary>
        /// Slot transforms in order 1 to 7. Index i here is the parent of treasuresGameObject[i].
        /// </summary>
        private List<RectTransform> treasuresPos = new List<RectTransform>();
        /// <summary>
        /// One hidden treasure clone per slot. showPoolRewards fills and shows as many as there are
        /// pool rewards.
        /// </summary>
        private List<GameObject> treasuresGameObject = new List<GameObject>();
        /// <summary>
        /// Kept so BaseInfoSuccess can stop the running countdown before starting a new one.
        /// </summary>
        private Coroutine CountDownFunction_Coroutine;
        /// <summary>
        /// Updated by ShowHupai on every cycle, so it always refers to the loop's current instance
        /// and stopping it ends the loop.
        /// </summary>
        private Coroutine ShowHupai_Coroutine;
        /// <summary>
        /// Updated by ShowChenghao on every cycle, so it always refers to the loop's current
        /// instance.
        /// </summary>
        private Coroutine ShowChenghao_Coroutine;
        /// <summary>
        /// One cached one-second wait, reused on every countdown tick.
        /// </summary>
        WaitForSeconds forSeconds = new WaitForSeconds(1);
        
        /// <summary>
        /// Takes the component's button list by reference. Because AddButtonListener's Contains
        /// check then finds each button already present, the loop only rebinds every button's
        /// listener to OnButtonClick.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponents.ButtonList;
            // Walks the list from the end, which keeps it valid if a listener helper changes its
            // length.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }
        
        /// <summary>
        /// Loops backward because RemoveButtonListener removes each button from this same list;
        /// going from the end keeps the remaining lower indices valid. The list is the component's
        /// own, so clearing it also empties the component's list.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
            // After this the field is null, so neither listener helper may be called again on this
            // view.
            ButtonList = null;
        }
        
        /// <summary>
        /// A null button is ignored. Clearing all listeners before adding one means repeated calls
        /// leave exactly one OnButtonClick handler on the button.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if(null != mButton)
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
        /// A null button is ignored. Clears the button's onClick listeners and drops it from
        /// ButtonList.
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if(null != mButton)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        
        /// <summary>
        /// The model event is sent before the base Awake. InitView then sends the data requests and
        /// sets up the toggle, and only after that are the EventCenter handlers and button
        /// listeners attached.
        /// </summary>
        protected override void Awake()
        {
            EventCenter.Instance.SendEvent(EventCenter.EventType.UI_OPENORCLOSE_WITHMODEL, "hall_duchengtanbao");
            base.Awake();
            InitView();
            RegisterEventHandler();
            RegisterButton();
        }
        
        /// <summary>
        /// Mirrors Awake: switches the model event back to "hall", detaches the event handlers and
        /// buttons, and removes the toggle listener that InitView added.
        /// </summary>
        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(EventCenter.EventType.UI_OPENORCLOSE_WITHMODEL, "hall");
            base.OnDestroy();
            UnRegisterEventHandler();
            UnRegisterButton();
            m_isShowHuntAniTog_Toggle.onValueChanged.RemoveAllListeners();
        }
        
        /// <summary>
        /// Every registration here has a matching Unregister call with the same method in
        /// UnRegisterEventHandler, and the two lists must stay paired one to one. HuntSuccess and
        /// GetSingleTaskRewardSuccess take the event's payload as their argument.
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventCenter.EventType.UPDATE_USER_ASSETS_INFO, UpdateUserTopAssets);
            EventCenter.Instance.Register(EventCenter.EventType.DRAGONPALACE_BASEINFO_SUCCESS, BaseInfoSuccess);
            EventCenter.Instance.Register(EventCenter.EventType.DRAGONPALACE_SHOPINFO_SUCCESS, ShopInfoSuccess);
            EventCenter.Instance.Register(EventCenter.EventType.DRAGONPALACE_BUYPRODUCT_SUCCESS, BuyProductSuccess);
            EventCenter.Instance.Register(EventCenter.EventType.DRAGONPALACE_TASKINFO_SUCCESS, TaskInfoSuccess);
            EventCenter.Instance.Register(EventCenter.EventType.DRAGONPALACE_GETSINGLETASKREWARD_SUCCESS, GetSingleTaskRewardSuccess);
            EventCenter.Instance.Register(EventCenter.EventType.DRAGONPALACE_GETALLTASKREWARD_SUCCESS, GetAllTaskRewardSuccess);
            EventCenter.Instance.Register(EventCenter.EventType.DRAGONPALACE_GETFREETICKET_SUCCESS, GetFreeTicketSuccess);
            EventCenter.Instance.Register(EventCenter.EventType.DRAGONPALACE_HUNT_SUCCESS, HuntSuccess);
            EventCenter.Instance.Register(EventCenter.EventType.DRAGONPALACE_TIGERINFO_SUCCESS, UpdateTigerData);
            EventCenter.Instance.Register(EventCenter.EventType.DRAGONPALACE_REWARDINFO_TIPS, OnShowRewardsTips);
        }
        
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventCenter.EventType.UPDATE_USER_ASSETS_INFO, UpdateUserTopAssets);
            EventCenter.Instance.Unregister(EventCenter.EventType.DRAGONPALACE_BASEINFO_SUCCESS, BaseInfoSuccess);
            EventCenter.Instance.Unregister(EventCenter.EventType.DRAGONPALACE_SHOPINFO_SUCCESS, ShopInfoSuccess);
            EventCenter.Instance.Unregister(EventCenter.EventType.DRAGONPALACE_BUYPRODUCT_SUCCESS, BuyProductSuccess);
            EventCenter.Instance.Unregister(EventCenter.EventType.DRAGONPALACE_TASKINFO_SUCCESS, TaskInfoSuccess);
            EventCenter.Instance.Unregister(EventCenter.EventType.DRAGONPALACE_GETSINGLETASKREWARD_SUCCESS, GetSingleTaskRewardSuccess);
            EventCenter.Instance.Unregister(EventCenter.EventType.DRAGONPALACE_GETALLTASKREWARD_SUCCESS, GetAllTaskRewardSuccess);
            EventCenter.Instance.Unregister(EventCenter.EventType.DRAGONPALACE_GETFREETICKET_SUCCESS, GetFreeTicketSuccess);
            EventCenter.Instance.Unregister(EventCenter.EventType.DRAGONPALACE_HUNT_SUCCESS, HuntSuccess);
            EventCenter.Instance.Unregister(EventCenter.EventType.DRAGONPALACE_TIGERINFO_SUCCESS, UpdateTigerData);
            EventCenter.Instance.Unregister(EventCenter.EventType.DRAGONPALACE_REWARDINFO_TIPS, OnShowRewardsTips);
        }
        
        
        /// <summary>
        /// Sends the data requests, fills the top assets, restores the hunt-animation toggle, then
        /// builds the seven treasure clones and animates the slots into their layout. Slot 1 is
        /// never tweened and keeps its authored position.
        /// </summary>
        public void InitView()
        {
            initDta();
            UpdateUserTopAssets();
            // PlayerPrefs.GetInt returns 0 for a missing key, so on first open the animation is
            // shown. Any stored value other than 1 also gives false.
            if (PlayerPrefs.GetInt("isJumpHuntAnimation_DP") == 1)
            {
                isJumpHuntAnimation = true;
            }else
            {
                isJumpHuntAnimation = false;
            }
            // isOn is set before the listener is added, so the initial value does not fire
            // isShowHuntAniChange, play its sound or rewrite PlayerPrefs.
            m_isShowHuntAniTog_Toggle.isOn = isJumpHuntAnimation;
            m_isShowHuntAniTog_Toggle.onValueChanged.AddListener(isShowHuntAniChange);
            treasuresPos.Add(m_treasure1Pos_RectTransform);
            treasuresPos.Add(m_treasure2Pos_RectTransform);
            treasuresPos.Add(m_treasure3Pos_RectTransform);
            treasuresPos.Add(m_treasure4Pos_RectTransform);
            treasuresPos.Add(m_treasure5Pos_RectTransform);
            treasuresPos.Add(m_treasure6Pos_RectTransform);
            treasuresPos.Add(m_treasure7Pos_RectTransform);
            
            // Each clone stays hidden until showPoolRewards gives it data. Scale and position are
            // reset after SetParent because SetParent keeps the world transform by default.
            for (int i = 0; i < treasuresPos.Count; i++)
            {
                GameObject item = Object.Instantiate(m_itemTreasure_GameObject);
                item.transform.SetParent(treasuresPos[i]);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                item.SetActive(false);
                treasuresGameObject.Add(item);
            }
            
            // Targets are given in local units, for example -12f * 10 = -120 on y here and 4.48f *
            // 100 = 448 on x for slot 3. Every move and scale tween takes 0.5 seconds.
            m_treasure2Pos_RectTransform.DOLocalMove(new Vector3(-54f, -12f * 10, 0), 0.5f);
            m_treasure2Pos_RectTransform.DOScale(new Vector3(0.7f, 0.7f, 1), 0.5f);
            
            m_treasure3Pos_RectTransform.DOLocalMove(new Vector3(4.48f*100, -1.2f*100, 0), 0.5f);
            m_treasure3Pos_RectTransform.DOScale(new Vector3(0.7f, 0.7f, 1), 0.5f);
            
            m_treasure4Pos_RectTransform.DOLocalMove(new Vector3(-83f, 48, 0), 0.5f);
            m_treasure4Pos_RectTransform.DOScale(new Vector3(0.65f, 0.65f, 1), 0.5f);
            
            m_treasure5Pos_RectTransform.DOLocalMove(new Vector3(4.73f*100, 48, 0), 0.5f);
            m_treasure5Pos_RectTransform.DOScale(new Vector3(0.65f, 0.65f, 1), 0.5f);
            
            m_treasure6Pos_RectTransform.DOLocalMove(new Vector3(-7.3f, 1.75f*100, 0), 0.5f);
            m_treasure6Pos_RectTransform.DOScale(new Vector3(0.6f, 0.6f, 1), 0.5f);
            
            m_treasure7Pos_RectTransform.DOLocalMove(new Vector3(3.96f*100, 1.75f*100, 0), 0.5f);
            // The completion callback is attached only to slot 7's scale tween. All six tweens
            // last 0.5 seconds, so the slots have all settled when the bobbing starts.
            m_treasure7Pos_RectTransform.DOScale(new Vector3(0.6f, 0.6f, 1), 0.5f).OnComplete(() =>
            {
                // Each y target is read at completion, so the bob is +5 above the settled
                // position. With LoopType.Yoyo and -1 loops it goes up and back forever, and the
                // periods of 0.8 to 1.3 seconds keep the slots out of step.
                m_treasure2Pos_RectTransform.DOLocalMoveY(m_treasure2Pos_RectTransform.transform.localPosition.y + 5, 0.8f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                m_treasure3Pos_RectTransform.DOLocalMoveY(m_treasure3Pos_RectTransform.transform.localPosition.y + 5, 0.9f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                m_treasure4Pos_RectTransform.DOLocalMoveY(m_treasure4Pos_RectTransform.transform.localPosition.y + 5, 1f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                m_treasure5Pos_RectTransform.DOLocalMoveY(m_treasure5Pos_RectTransform.transform.localPosition.y + 5, 1.1f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                m_treasure6Pos_RectTransform.DOLocalMoveY(m_treasure6Pos_RectTransform.transform.localPosition.y + 5, 1.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                m_treasure7Pos_RectTransform.DOLocalMoveY(m_treasure7Pos_RectTransform.transform.localPosition.y + 5, 1.3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            });
        }
        
        /// <summary>
        /// Sends the four info requests. Their replies come back as the BASEINFO, TIGERINFO,
        /// TASKINFO and SHOPINFO success events handled by BaseInfoSuccess, UpdateTigerData,
        /// TaskInfoSuccess and ShopInfoSuccess. BuyProductSuccess also calls this to reload
        /// everything.
        /// </summary>
        private void initDta()
        {
            DDZ.Singleton<DragonPalaceMgr>.Instance.SendReqBaseInfo();
            DDZ.Singleton<DragonPalaceMgr>.Instance.SendReqTigerInfo();
            DDZ.Singleton<DragonPalaceMgr>.Instance.SendReqTaskInfo();
            DDZ.Singleton<DragonPalaceMgr>.Instance.SendReqShopInfo();
            DDZ.Singleton<DragonPalaceMgr>.Instance.isFirstInit = true;
        }
        
        /// <summary>
        /// Hides the reward panel opened by _playHuPaiEffectBtn as soon as a new touch begins. Only
        /// the first touch is checked, and only in its Began phase.
        /// </summary>
        void Update () 
        {
            // 检测触摸输入
            if (Input.touchCount > 0) 
            {
                // 获取第一个触摸点的信息
                Touch touch = Input.GetTouch(0);

                // 如果触摸开始
                if (touch.phase == TouchPhase.Began) 
                {
                    // 隐藏物体
                    m_rewardShow_GameObject.SetActiveEx(false);
                }
            }
        }
        /// <summary>
        /// Also called directly on each UPDATE_USER_ASSETS_INFO event. Chip and diamond amounts are
        /// formatted through ConvertLongNum2DisplayStr.
        /// </summary>
        void UpdateUserTopAssets()
        {
            m_coinTxt_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            m_diamondTxt_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }
        
        /// <summary>
        /// Reads the current count from the manager. It is called after each event that can change
        /// the count: base info, hunt, task rewards and free ticket.
        /// </summary>
        void UpdateTicketCount()
        {
            m_ticketTxt_Text.text = GameCommon.ConvertLongNum2DisplayStr(DDZ.Singleton<DragonPalaceMgr>.Instance.GetTicketCount());
        }
        
        /// <summary>
        /// Entry point for every registered button. hunt() also calls it with the shop or task
        /// button to switch panels through the same path.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if(null == mButton)
            {
                return;
            }
            base.OnButtonClick(mButton);
            // A press on a button whose HasBeenClicked returns true goes through the base handling
            // and stops here.
            if(mButton.HasBeenClicked())
            {
                return;
            }
            
            int eventId = mButton.eventID;
            switch (eventId)
            {
                case (int)MButtonEventID._closeBtn:
                    CloseView();
                    break;
                case (int)MButtonEventID._ruleBtn:
                    // 显示玩法说明window
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDragonPalaceRule>();
                    break;
                case (int)MButtonEventID._coinBtn:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide ("coin");
                    MonoSingleton<EvmeTia.GAManager>.Instance.track("ClickTopCoinButtonFromDragonPalace");
                    break;
                case (int)MButtonEventID._diamondBtn:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide ("diamond");
                    MonoSingleton<EvmeTia.GAManager>.Instance.track("ClickTopDiamondButtonFromDragonPalace");
                    break;
                // hunt checks the ticket count against 1 or 10 before it sends anything.
                case (int)MButtonEventID._huntBtn1:
                    hunt(1);
                    break;
                case (int)MButtonEventID._huntBtn10:
                    hunt(10);
                    break;
                case (int)MButtonEventID._getAllBtnTask:
                    DDZ.Singleton<DragonPalaceMgr>.Instance.SendReqTaskAllReward();
                    break;
                case (int)MButtonEventID._treasureBtn:
                    showTreasure();
                    break;
                case (int)MButtonEventID._taskBtn:
                    showTask();
                    break;
                case (int)MButtonEventID._shopBtn:
                    showShop();
                    break;
                case (int)MButtonEventID._tigerShapedBtn:
                    ShowTigerView();
                    break;
                case (int)MButtonEventID._getAllReward:
                    DDZ.Singleton<DragonPalaceMgr>.Instance.SendReqTigerAllReward();
                    break;
                // Opens the buy tips window and sets its data in the callback, which runs once the
                // window instance is available.
                case (int)MButtonEventID._buy:
                    //点头奖
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICityTreasuresBuyTips>(baseView =>
                    {
                        (baseView as UICityTreasuresBuyTips).SetDataDragon();
                    });
                        break;
                        
                // Switches to the task panel; the task button's selected state is set before the
                // switch.
                case (int)MButtonEventID._getDebrisBtn:
                    //点兑换进度条
                    m_taskBtn_MButton.isSelect = true;
                    m_taskBtn_MButton.HasBeenClicked();
                    showTask();
                    break;
                // Shows the detail box and fills it from the last cost level's rewards.
                case (int)MButtonEventID._boxIconBtn_MButton:
                    GameObjectEx.SetActiveEx(m_detail_GameObject, true);
                    UpdateLastRewardData();
                    break;
                case (int)MButtonEventID._closeDetail_MButton:
                    GameObjectEx.SetActiveEx(m_detail_GameObject, false);
                    break;
                // Opens the reward show panel; Update hides it again on the next touch.
                case (int)MButtonEventID._playHuPaiEffectBtn:
                    ShowRewardDetail();
                    break;
                case (int)MButtonEventID._reward_tips_MButton:
                    GameObjectEx.SetActiveEx(m_reward_tips_GameObject, false);
                    break;
            }
        }
        
        /// <summary>
        /// All four panel switches stop the ShowHupai loop, and only this one restarts it. The
        /// hunt-animation toggle is visible only on the treasure panel.
        /// </summary>
        void showTreasure()
        {
            if(ShowHupai_Coroutine != null)
            {
                StopCoroutine(ShowHupai_Coroutine);
            }
            
            ShowHupai_Coroutine = StartCoroutine(ShowHupai());
            m_isShowHuntAniTog_Toggle.gameObject.SetActive(true);
            m_treasure_GameObject.SetActive(true);
            m_task_GameObject.SetActive(false);
            m_tiger_GameObject.SetActive(false);
            m_shop_GameObject.SetActive(false);
        }
        /// <summary>
        /// Shows only the task panel and hides the toggle.
        /// </summary>
        void showTask()
        {
            if(ShowHupai_Coroutine != null)
            {
                StopCoroutine(ShowHupai_Coroutine);
            }
            m_isShowHuntAniTog_Toggle.gameObject.SetActive(false);
            m_treasure_GameObject.SetActive(false);
            m_task_GameObject.SetActive(true);
            m_tiger_GameObject.SetActive(false);
            m_shop_GameObject.SetActive(false);
        }
        /// <summary>
        /// Shows only the shop panel and hides the toggle.
        /// </summary>
        void showShop()
        {
            if (ShowHupai_Coroutine != null)
            {
                StopCoroutine(ShowHupai_Coroutine);
            }
            m_isShowHuntAniTog_Toggle.gameObject.SetActive(false);
            m_treasure_GameObject.SetActive(false);
            m_task_GameObject.SetActive(false);
            m_tiger_GameObject.SetActive(false);
            m_shop_GameObject.SetActive(true);
        }
        /// <summary>
        /// Besides showing the tiger panel, it starts ScrollToTargetElement. That coroutine waits
        /// one frame before it reads child positions, so the panel is already active when it does.
        /// </summary>
        void ShowTigerView()
        {
            if (ShowHupai_Coroutine != null)
            {
                StopCoroutine(ShowHupai_Coroutine);
            }
            m_isShowHuntAniTog_Toggle.gameObject.SetActive(false);
            m_treasure_GameObject.SetActive(false);
            m_task_GameObject.SetActive(false);
            m_shop_GameObject.SetActive(false);
            m_tiger_GameObject.SetActive(true);
            StartCoroutine(ScrollToTargetElement());
        }
        
        /// <summary>
        /// Ignored while a hunt is in flight. With enough tickets, it locks hunting and sends the
        /// request. Otherwise it shows a tip and redirects: to the shop when the manager says a
        /// product can be bought, else to tasks. Example: with 7 tickets, hunt(10) redirects and
        /// hunt(1) sends a request.
        /// </summary>
        private void hunt(int num)
        {
            if(isHunting){
                return;
            }
            if(DDZ.Singleton<DragonPalaceMgr>.Instance.GetTicketCount()>=num)
            {
                isHunting = true;
                DDZ.Singleton<DragonPalaceMgr>.Instance.SendReqHunt(num);
            }else{
                GameCommon.ShowTips("探宝券不足");
                if(DDZ.Singleton<DragonPalaceMgr>.Instance.CanBuyProduct())
                {
                    OnButtonClick(m_shopBtn_MButton);
                }else{
                    OnButtonClick(m_taskBtn_MButton);
                }
            }
        }
        
        /// <summary>
        /// Stores the choice as 1 or 0 under the key InitView reads, and plays the click sound.
        /// </summary>
        private void isShowHuntAniChange(bool value)
        {
            isJumpHuntAnimation = value;
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if(value)
            {
                PlayerPrefs.SetInt("isJumpHuntAnimation_DP", 1);
            }else
            {
                PlayerPrefs.SetInt("isJumpHuntAnimation_DP", 0);
            }
        }
        
        /// <summary>
        /// If the big reward is already taken, shows the taken image and hides both hunt counters;
        /// otherwise writes the hit and must-hit counts. It then refreshes the red points and
        /// ticket text, restarts the countdown, redraws the pool and reloads the big-reward prefab.
        /// </summary>
        void BaseInfoSuccess()
        {
            if(DDZ.Singleton<DragonPalaceMgr>.Instance.GetHasBigReward()){
                m_bigRewardHasGet_Image.gameObject.SetActive(true);
                m_huntNumPanel_GameObject.SetActive(false);
                m_bigRewardHuntNumPanel_GameObject.SetActive(false);
            }else{
                m_huntNumTxt_Text.text = DDZ.Singleton<DragonPalaceMgr>.Instance.GetHitCount().ToString();
                m_bigRewardHuntNumTxt_Text.text = DDZ.Singleton<DragonPalaceMgr>.Instance.GetMustHitCount().ToString();
            }
            showHuntBtnRedPoint();
            UpdateTicketCount();
            if(CountDownFunction_Coroutine != null)
            {
                StopCoroutine(CountDownFunction_Coroutine);
            }
            CountDownFunction_Coroutine = StartCoroutine(CountDownFunction());
            // 86400 is 24 * 3600 seconds. At that value or above, the open-time description is
            // written here, and the countdown only writes text once fewer than 86400 seconds
            // remain. Example: from 90000 it stays silent until 86399, then shows 23:59:59.
            if(DDZ.Singleton<DragonPalaceMgr>.Instance.GetLeftSeconds() >= 86400){
                m_openTimeTxt_Text.text = DDZ.Singleton<DragonPalaceMgr>.Instance.GetOpenTimeDesc();
            }
            showPoolRewards();
            
            // Clears the previous prefab so repeated base-info events don't stack copies under
            // m_hupai_GameObject.
            GameCommon.DestroyAllChild(m_hupai_GameObject.transform);
            DragonPalacePopupsInfo dragonPalacePopupsInfo = DDZ.Singleton<DragonPalaceMgr>.Instance.GetBigReward();
            // The ShowHupai loop is restarted inside the load callback, so its cycle starts only
            // after the new prefab is in place.
            GameCommon.LoadPrefabByItemId(m_hupai_GameObject.transform, "item", dragonPalacePopupsInfo.itemId,"prefabPath",go =>
            {
                ResetOrderArrayAfterInitView();
                if(ShowHupai_Coroutine != null)
                {
                    StopCoroutine(ShowHupai_Coroutine);
                }
            
                ShowHupai_Coroutine = StartCoroutine(ShowHupai());
            },false);

            // The big-reward description and detail go into the reward show panel opened by
            // _playHuPaiEffectBtn.
            m_rewardShowName_Text.text = dragonPalacePopupsInfo.desc;
            m_rewardShowDetail_Text.text = dragonPalacePopupsInfo.detail;
        }
        
        /// <summary>
        /// Shows m_hupai_GameObject, waits 2 seconds, hides it and starts a fresh instance of
        /// itself. StartCoroutine runs the new instance up to its first yield at once, so the
        /// object is reactivated in the same frame, giving one disable and enable every 2 seconds.
        /// </summary>
        IEnumerator ShowHupai()
        {
            GameObjectEx.SetActiveEx(m_hupai_GameObject, true);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2.0f);
            GameObjectEx.SetActiveEx(m_hupai_GameObject, false);
            ShowHupai_Coroutine = StartCoroutine(ShowHupai());
        }
        
        /// <summary>
        /// The same self-restarting pattern as ShowHupai, applied to slot 2's container on a
        /// 5-second cycle.
        /// </summary>
        IEnumerator ShowChenghao()
        {
            GameObjectEx.SetActiveEx(m_treasure2Pos_RectTransform.gameObject, true);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(5.0f);
            GameObjectEx.SetActiveEx(m_treasure2Pos_RectTransform.gameObject, false);
            ShowChenghao_Coroutine = StartCoroutine(ShowChenghao());
        }
        
        /// <summary>
        /// The panel stays open until Update sees the next touch.
        /// </summary>
        private void ShowRewardDetail()
        {
            m_rewardShow_GameObject.SetActive(true);
        }
        
        /// <summary>
        /// Reads the remaining seconds once and then counts down locally, writing each new value
        /// back to the manager. When the count reaches zero, it closes the view and sends fresh
        /// base-info and lobby icon requests. A starting value of 0 or less skips the loop and
        /// closes at once.
        /// </summary>
        IEnumerator CountDownFunction()
        {
            int seconds = DDZ.Singleton<DragonPalaceMgr>.Instance.GetLeftSeconds();
            while (seconds > 0)
            {
            
                
                 // 计算剩余小时
                if(seconds < 24*3600)
                {
                    // Example: 3725 seconds gives 1 hour, (3725 - 3600) / 60 = 2 minutes and 125 %
                    // 60 = 5 seconds. The TimeSpan then prints 01:02:05 after the prefix.
                    int hoursLeft = seconds / 3600;
                    // 计算剩余分钟
                    int minutesLeft = (seconds - hoursLeft * 3600) / 60;
                
                    // 计算剩余秒
                    int secondsLeft = (seconds - hoursLeft * 3600) % 60;
                    m_openTimeTxt_Text.text ="距离活动结束：" + new System.TimeSpan(hoursLeft,minutesLeft,secondsLeft);
                }
                // The value is decremented before it is stored, so the manager holds what remains
                // after this tick, and the loop condition tests that same value.
                DDZ.Singleton<DragonPalaceMgr>.Instance.SetLeftSeconds(--seconds);
                yield return forSeconds;
            }
            CloseView();
            DDZ.Singleton<DragonPalaceMgr>.Instance.SendReqBaseInfo();
            MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconInfo("left");
        }
        
        
        
        /// <summary>
        /// Example: with 7 tickets, the treasure tab and x1 dots are on and the x10 dot is off.
        /// With 0, all three are off. At 10 or more, all three are on.
        /// </summary>
        void showHuntBtnRedPoint()
        {
            if( DDZ.Singleton<DragonPalaceMgr>.Instance.GetTicketCount() >= 1)
            {
                m_treasureBtnRedPoint_GameObject.SetActive(true);
                m_huntBtn1RedPoint_GameObject.SetActive(true);
                if(DDZ.Singleton<DragonPalaceMgr>.Instance.GetTicketCount() >= 10)
                {
                    m_huntBtn10RedPoint_GameObject.SetActive(true);
                }else{
                    m_huntBtn10RedPoint_GameObject.SetActive(false);
                }
            }else{
                m_treasureBtnRedPoint_GameObject.SetActive(false);
                m_huntBtn1RedPoint_GameObject.SetActive(false);
                m_huntBtn10RedPoint_GameObject.SetActive(false);
            }
            
        }
        /// <summary>
        /// The dot follows the manager's check for unclaimed tiger rewards.
        /// </summary>
        void showTigerRedPoint()
        {
            m_tigerBtnRedPoint_GameObject.SetActive(DDZ.Singleton<DragonPalaceMgr>.Instance.CheckHaveUnreceive());
        }
        /// <summary>
        /// The task dot needs unclaimed tasks and a tiger level different from the number of free
        /// rewards, the same equality UpdateTigerData treats as the top level. It reads
        /// tigerInfoResult directly, so tiger info must already be loaded. The claim-all button
        /// follows the unclaimed-task check alone.
        /// </summary>
        void showTaskRedPoint()
        {
            m_taskBtnRedPoint_GameObject.SetActive(DDZ.Singleton<DragonPalaceMgr>.Instance.HasNotGetTask() && !(DDZ.Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.level == DDZ.Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.freeRewards.Count));
            m_getAllBtnTask_GameObject.SetActive(DDZ.Singleton<DragonPalaceMgr>.Instance.HasNotGetTask());
        }
        void showShopRedPoint()
        {
            m_shopBtnRedPoint_GameObject.SetActive(DDZ.Singleton<DragonPalaceMgr>.Instance.HasShopFree());
        }
        
        /// <summary>
        /// Hides all seven clones, then fills and shows the first min(pool size, 7) of them.
        /// Example: a pool of 9 shows 7 and a pool of 3 fills slots 1 to 3. The second entry, in
        /// slot 2, restarts the ShowChenghao loop; with fewer than two entries the loop isn't
        /// restarted here.
        /// </summary>
        void showPoolRewards()
        {
            for (int i = 0; i < treasuresGameObject.Count; i++)
            {
                treasuresGameObject[i].SetActive(false);
            }
            
            int count = CommonTools.MathMin(DDZ.Singleton<DragonPalaceMgr>.Instance.GetBaseInfoPoolReward().Count, treasuresGameObject.Count);
            for (int i = 0; i < count; i++)
            {
                GameObject item = treasuresGameObject[i];
                DragonPalacePopupsInfo reward = DDZ.Singleton<DragonPalaceMgr>.Instance.GetBaseInfoPoolReward()[i];
                SetPoolRewardItemData(item, reward);
                
                if(i == 1)
                {
                    if(ShowChenghao_Coroutine != null)
                    {
                        StopCoroutine(ShowChenghao_Coroutine);
                    }
                    ShowChenghao_Coroutine =StartCoroutine(ShowChenghao());
                }
                item.SetActive(true);
            
            }
            
        }
        
        /// <summary>
        /// Binds six widgets from the clone's own UIRuntimeComponents in a fixed order, using the
        /// same rewind-and-read pattern as InitUi. It then sets the icon, the count text such as
        /// "x" plus the formatted number, and the name.
        /// </summary>
        private void SetPoolRewardItemData(GameObject item , DragonPalacePopupsInfo info)
        {
            UIRuntimeComponents runtimeComponents = item.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            Image m_item_bg_1_Image = runtimeComponents.CurrentObject() as Image;
            GameObject m_img_ysptgm_GameObject = runtimeComponents.CurrentObject() as GameObject;
            Text m_jpmc_1_Text = runtimeComponents.CurrentObject() as Text;
            Image m_item_1_Image = runtimeComponents.CurrentObject() as Image;
            Text m_count_1_Text = runtimeComponents.CurrentObject() as Text;
            GameObject m_bg_sp_1_GameObject = runtimeComponents.CurrentObject() as GameObject;
            GameCommon.LoadImageOrPrefabByItemId("item",info.itemId, m_item_1_Image, ImageSizeType.NativeSizeScale,null,false);
            m_count_1_Text.text = ("x"+GameCommon.ConvertLongNum2DisplayStr(info.count));
            GameCommon.SetTextByItemId(m_jpmc_1_Text,"item",info.itemId,"name");
            // Grey is cleared first because clones are reused on every refresh, so an earlier
            // greyed state would otherwise remain.
            GlobalFunc.Instance.SetImgGreyMaterial(m_item_1_Image, false, null);
            GlobalFunc.Instance.SetImgGreyMaterial(m_item_bg_1_Image, false, null);
            // Only an entry with both special and received set to 1 is greyed and gets the
            // alternate overlay; every other combination gets the normal overlay.
            if(info.special == 1 && info.received == 1)
            {
                GlobalFunc.Instance.SetImgGreyMaterial(m_item_1_Image, true, null);
                GlobalFunc.Instance.SetImgGreyMaterial(m_item_bg_1_Image, true, null);
                m_bg_sp_1_GameObject.SetActiveEx(true);
                m_img_ysptgm_GameObject.SetActiveEx(false);
            }else{
                m_bg_sp_1_GameObject.SetActiveEx(false);
                m_img_ysptgm_GameObject.SetActiveEx(true);
            }
            
            // Writes to a field of the view shared by all slots, so when several shown entries
            // have bigReward 1, the last one wins.
            if(info.bigReward == 1 )
            {
                m_bigRewardName_Text.text = info.desc;
            }
        }
        
        /// <summary>
        /// Loops to the larger of the product count and the existing child count. It creates a
        /// clone when the index passes the children, and hides the extra children instead of
        /// destroying them. Example: 3 products and 5 children fill 0 to 2 and hide 3 and 4; 6
        /// products and 4 children create 2 new items.
        /// </summary>
        void ShopInfoSuccess()
        {
            showShopRedPoint();
            List<DragonPalaceProductInfo> list = DDZ.Singleton<DragonPalaceMgr>.Instance.GetShopProductInfoList();
            for (int i = 0; i < CommonTools.MathMax(list.Count,m_itemShopPanel_RectTransform.childCount); i++)
            {
                if (i >= m_itemShopPanel_RectTransform.childCount)
                {
                    // SetParent makes the clone the last child, so GetChild(i) below returns it,
                    // since i equals the old child count.
                    var go = Object.Instantiate(m_ItemShopDragonPalace_GameObject);
                    go.transform.SetParent(m_itemShopPanel_RectTransform);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    var comp = go.AddComponent<ItemShopDragonPalace>();
                    comp.initView();
                }

                var child = m_itemShopPanel_RectTransform.GetChild(i);

                if (i < list.Count)
                {
                    child.GetComponent<ItemShopDragonPalace>().SetData(list[i]);
                    child.gameObject.SetActive(true);
                }
                else
                {
                    child.gameObject.SetActive(false);
                }
            }
        }
        
        /// <summary>
        /// The same grow-and-hide pattern as ShopInfoSuccess, applied to the daily task list. The
        /// red point is refreshed first.
        /// </summary>
        void TaskInfoSuccess()
        {
            showTaskRedPoint();
            for (int i = 0; i < CommonTools.MathMax(DDZ.Singleton<DragonPalaceMgr>.Instance.tigerTaskInfoResult.dailyTasks.Count,m_itemTaskPanel_RectTransform.childCount); i++)
            {
                if (i >= m_itemTaskPanel_RectTransform.childCount)
                {
                    var go = Object.Instantiate(m_ItemTaskDragonPalace_GameObject);
                    go.transform.SetParent(m_itemTaskPanel_RectTransform);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    var comp = go.AddComponent<ItemTaskDragonPalace>();
                    comp.initView();
                }
                var child = m_itemTaskPanel_RectTransform.GetChild(i);
                if (i < DDZ.Singleton<DragonPalaceMgr>.Instance.tigerTaskInfoResult.dailyTasks.Count)
                {
                    child.GetComponent<ItemTaskDragonPalace>().SetData(DDZ.Singleton<DragonPalaceMgr>.Instance.tigerTaskInfoResult.dailyTasks[i]);
                    child.gameObject.SetActive(true);
                }
                else
                {
                    child.gameObject.SetActive(false);
                }
            }
        }
        
        /// <summary>
        /// Re-requests all four infos instead of patching local state, so the screen redraws when
        /// the replies arrive.
        /// </summary>
        void BuyProductSuccess()
        {
            initDta();
        }
        
        /// <summary>
        /// Casts the payload to DragonPalaceHuntResult, then updates the tickets, red points, hit
        /// count and pool. isHunting is cleared only in this handler, so every branch below must
        /// reset it.
        /// </summary>
        void HuntSuccess(System.Object ob)
        {
            UpdateTicketCount();
            showHuntBtnRedPoint();
            DragonPalaceHuntResult result = ob as DragonPalaceHuntResult;
            m_huntNumTxt_Text.text = result.hitCount.ToString();
            // A hit shows the big-reward taken image and hides both hunt counters, matching
            // BaseInfoSuccess.
            if(result.isHit)
            {
                m_bigRewardHasGet_Image.gameObject.SetActive(true);
                m_huntNumPanel_GameObject.SetActive(false);
                m_bigRewardHuntNumPanel_GameObject.SetActive(false);
            }
            showPoolRewards();
            
            if(!isJumpHuntAnimation)
            {
                if(result.rewards.Count>0)
                {
                    // Copies each reward's id, picture, description and count into a RewardItem
                    // for the draw effect view.
                    List<RewardItem> list = new List<RewardItem>();
                    foreach (var reward in result.rewards)
                    {
                        string itemId = reward.itemId;
                        string icon = reward.pic;
                        string name = reward.desc;
                        long count = reward.count;
                        var item = new RewardItem(itemId, icon, name, count);
                        list.Add(item);
                        
                    }
                    GameCommon.ShowDrawEffectsView(list);
                    float timeCount = 0;
                    // Tweens a throwaway local float from 0 to 1 over 0.5 seconds, purely as a
                    // timer, so hunting unlocks half a second after the effect starts.
                    DOTween.To(() => timeCount, a => timeCount = a, 1f, 0.5f).OnComplete(() =>
                    {
                        isHunting = false;
                    });
                }else{
                    isHunting = false;
                   
                }
            }else{
                // With the animation skipped, the manager shows the rewards and hunting unlocks at
                // once.
                DDZ.Singleton<DragonPalaceMgr>.Instance.ShowRewardCommon(result.rewards);
                isHunting = false;
            }
           
        }
        
        /// <summary>
        /// Returns early while tiger info or its free reward list is missing. Otherwise it fills
        /// the level, progress and buttons, then rebuilds the level list.
        /// </summary>
        void UpdateTigerData()
        {
            if(DDZ.Singleton<DragonPalaceMgr>.Instance.tigerInfoResult == null || DDZ.Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.freeRewards==null)
            {
                return;
            }
            DragonPalaceSupplyRewardPackageResult dragonPalaceSupplyRewardPackageResult = DDZ.Singleton<DragonPalaceMgr>.Instance.tigerInfoResult;
            m_level_Text.text = dragonPalaceSupplyRewardPackageResult .level.ToString();
            // The float cast avoids integer division: for example exp 30 and levelExp 120 give
            // 0.25 rather than 0.
            m_curCount_Slider.value = dragonPalaceSupplyRewardPackageResult .exp / (float)dragonPalaceSupplyRewardPackageResult .levelExp;
            // The rich-text colour tag applies to the current exp part only.
            m_count_Text.text = string.Format("<color=#F9E296>{0}</color>/{1}", dragonPalaceSupplyRewardPackageResult .exp,  dragonPalaceSupplyRewardPackageResult .levelExp);
            // The buy button shows only while unlockState is 0.
            GameObjectEx.SetActiveEx(m_buy_MButton.gameObject, DDZ.Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.unlockState==0);
            GameObjectEx.SetActiveEx(m_getAllReward_MButton.gameObject, DDZ.Singleton<DragonPalaceMgr>.Instance.CheckHaveUnreceive());
            // A level equal to the number of free rewards is treated as the top level: the
            // exchange button is hidden, the slider is full and the text reads levelExp/levelExp.
            if(DDZ.Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.level == DDZ.Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.freeRewards.Count )
            {
                GameObjectEx.SetActiveEx(m_getDebrisBtn_MButton.gameObject, false);
                m_curCount_Slider.value = 1.0f;
                
                m_count_Text.text = string.Format("<color=#F9E296>{0}</color>/{1}", dragonPalaceSupplyRewardPackageResult .levelExp,  dragonPalaceSupplyRewardPackageResult .levelExp);
            }
            UpdateRewardData();
        }
        
        /// <summary>
        /// The same grow-and-hide pattern, with a DragonPalaceLevelItem added and initialised on
        /// each new clone. Each shown item pairs freeRewards[i] with costRewards[i], so costRewards
        /// needs at least as many entries as freeRewards.
        /// </summary>
        void UpdateRewardData()
        {
            showTigerRedPoint();
            for (int i = 0; i < CommonTools.MathMax(DDZ.Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.freeRewards.Count,m_reward_RectTransform.childCount); i++)
            {
                if (i >= m_reward_RectTransform.childCount)
                {
                    // This Instantiate overload parents the clone at creation, so it becomes the
                    // last child and GetChild(i) finds it.
                    var go = Object.Instantiate(m_dragonPalaceLevelItem_GameObject, m_reward_RectTransform);
                    go.AddComponent<DragonPalaceLevelItem>().InitUi();
                }

                var child = m_reward_RectTransform.GetChild(i);

                if (i < DDZ.Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.freeRewards.Count )
                {
                    child.GetComponent<DragonPalaceLevelItem>().SetData(DDZ.Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.freeRewards[i],DDZ.Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.costRewards[i]);
                    child.gameObject.SetActive(true);
                }
                else
                {
                    child.gameObject.SetActive(false);
                }
            }
        }
        
        /// <summary>
        /// Does nothing while tiger info is missing. Otherwise it waits one frame so the level
        /// items' positions are current, picks a target level and slides the content so that item's
        /// left edge sits at the view's origin over 0.5 seconds.
        /// </summary>
        public IEnumerator ScrollToTargetElement()
        {
            if(DDZ.Singleton<DragonPalaceMgr>.Instance.tigerInfoResult!=null)
            {
                yield return null;
                int size = DDZ.Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.freeRewards.Count;
                int scrollLevel = DDZ.Singleton<DragonPalaceMgr>.Instance.GetScrollLevel();
                // If fewer than 5 levels follow scrollLevel, it targets size - 4 so the last
                // levels fill the view. Example: size 20 with scrollLevel 18 gives level 16, and
                // scrollLevel 10 gives level 10. GetChild(level - 1) needs level between 1 and the
                // child count.
                int level = size-scrollLevel <5?size - 4 : scrollLevel;
            
                Transform child = m_reward_RectTransform.GetChild(level-1);
            
                // Subtracts half the child's width from its x position to get its left edge, and
                // the content is moved to the negative of that.
                Vector2 targetPosition = new Vector2(child.localPosition.x - child.GetComponent<RectTransform>().rect.width * 0.5f, 0);

                m_list_ScrollRect.content.DOLocalMoveX(-targetPosition.x, 0.5f);
                
               
            } 
        }
        /// <summary>
        /// Each fixed child gets a DragonPalaceRewardItem component. Child i is filled from reward
        /// i of the last cost level, so that level must have at least as many rewards as there are
        /// children.
        /// </summary>
        void UpdateLastRewardData()
        {
            for (int i = 0; i < m_boxDetailcontent_RectTransform.childCount; i++)
            {
                var child = m_boxDetailcontent_RectTransform.GetChild(i);

                var item = child.gameObject.TryAddComponent<DragonPalaceRewardItem>();
                DragonPalaceSupplyLevelRewardInfo level = DDZ.Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.costRewards[DDZ.Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.costRewards.Count-1];
                item.SetLastData(level.rewards[i],2,level.level,level.state);
                
            }
        }
       
        /// <summary>
        /// Builds one line per reward of the last cost level, as the description, "x", the
        /// formatted count and a newline. Two rewards give two lines with a trailing newline, and
        /// no rewards give an empty text.
        /// </summary>
        void OnShowRewardsTips()
        {
            GameObjectEx.SetActiveEx(m_reward_tips_GameObject, true);
            string desc = "";
            foreach(var reward in DDZ.Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.costRewards[DDZ.Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.costRewards.Count-1].rewards)
            {
                desc += reward.desc +"x"+GameCommon.ConvertLongNum2DisplayStr(reward.count)+"\n";
            }
            m_reward_tips_Text.text =desc;
        }
        
        /// <summary>
        /// Refreshes the task and hunt red points and the ticket count from manager state; the task
        /// id isn't needed for that.
        /// </summary>
        void GetSingleTaskRewardSuccess(int taskId)
        {
            showTaskRedPoint();
            showHuntBtnRedPoint();
            UpdateTicketCount();
        }
        
        /// <summary>
        /// Same refresh as a single claim, since claiming all can also change tickets and unclaimed
        /// tasks.
        /// </summary>
        void GetAllTaskRewardSuccess()
        {
            showTaskRedPoint();
            showHuntBtnRedPoint();
            UpdateTicketCount();
        }
        
        /// <summary>
        /// Refreshes the shop dot as well as the hunt dots and ticket count.
        /// </summary>
        void GetFreeTicketSuccess()
        {
            showShopRedPoint();
            showHuntBtnRedPoint();
            UpdateTicketCount();
        }
        
        /// <summary>
        /// Sends the "treasure" red point, stops every coroutine on this view (the countdown, both
        /// show/hide loops and any pending scroll), then asks the UI manager to close this window.
        /// </summary>
        void CloseView()
        {
            MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("treasure");
            StopAllCoroutines();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDragonPalaceView>();
        }
    }
}
