/*
 * Drives a level-based reward track screen whose level, experience, unlock, chest and task data
 * all come from the DoushenMgr singleton. Awake builds the view, subscribes to EventCenter codes
 * and routes every registered MButton to OnButtonClick, where the eventID selects the action.
 * Events such as DoushenDataInfo, LevelUpdate and TaskDataInfo repaint sliders, red points and buy
 * buttons, and most user actions only send a request to the manager and wait for the matching
 * event. The reward track reuses a pool of ten item views that scrollValueChange moves and rebinds
 * as the ScrollRect scrolls, while a large featured item follows the scroll position in steps of
 * ten levels. A repeating Invoke rotates the showcase reward every five seconds, and CloseView
 * restores the hall music, stops coroutines and asks for red point updates before closing the
 * window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DDZ.UI
{
    /// <summary>
    /// Holds all view state for the screen; most fields below are scene references that InitUi
    /// reassigns, and the private fields track the scroll pool, the showcase rotation and the
    /// selected task tab.
    /// </summary>
    public class UIDoushenView_yundongkuangchao : UIBaseView
    {
        /// <summary>
        /// The public references from here down to the last one are assigned by InitUi in exactly
        /// this declaration order, so adding or moving one means changing the UIRuntimeComponents
        /// list on the prefab to match.
        /// </summary>
        public GameObject m_ContentRoot_GameObject;
        public Text m_nameTxt_Text;
        public GameObject m_getAllBtnReward_GameObject;
        public GameObject m_buyCommonBtn_GameObject;
        public GameObject m_buyAdvancedBtn_GameObject;
        public Slider m_expSlider_Slider;
        public Text m_currentLevelTxt_Text;
        public Text m_levelExpTxt_Text;
        public Text m_showRewardName_Text;
        public RectTransform m_itemRewardPanel_RectTransform;
        public RectTransform m_listReward_RectTransform;
        public GameObject m_ItemRewardDoushenBig_GameObject;
        public GameObject m_rewardBox_GameObject;
        public GameObject m_top_GameObject;
        public GameObject m_bottom_GameObject;
        public GameObject m_center_GameObject;
        public GameObject m_right_GameObject;
        public GameObject m_left_GameObject;
        public GameObject m_reward_GameObject;
        public GameObject m_task_GameObject;
        public RectTransform m_itemTaskPanel_RectTransform;
        public GameObject m_getAllBtnTask_GameObject;
        public Text m_txtCoin_Text;
        public Text m_txtDiamond_Text;
        public Text m_openTimeTxt_Text;
        public Text m_boxTxt_Text;
        public Text m_boxExpTxt_Text;
        public Slider m_boxExpSlider_Slider;
        public GameObject m_boxLockImg_GameObject;
        public GameObject m_boxRewardShow_GameObject;
        public RectTransform m_boxRewardList_RectTransform;
        public GameObject m_boxRewardList_Item_GameObject;
        public GameObject m_ruleBtn_GameObject;
        public GameObject m_dayRedPoint_GameObject;
        public GameObject m_weekRedPoint_GameObject;

        public GameObject m_levelMax_GameObject;
        public GameObject m_buyLevelBtn_GameObject;
        public GameObject m_rewardBtnRedPoint_GameObject;
        public GameObject m_taskBtnRedPoint_GameObject;
        public Text m_dayBtnTxt_Text;
        public Text m_dayBtnTxt_select_Text;
        public Text m_weekBtnTxt_Text;
        public Text m_weekBtnTxt_select_Text;
        public GameObject m_expSliderEffect_GameObject;
        public GameObject m_boxExpSliderEffect_GameObject;
        public GameObject m_boxCanGetImg_GameObject;
        public GameObject m_ItemRewardDoushen_GameObject;
        public GameObject m_ItemTaskDoushen_GameObject;
        public MImage m_showReward_MImage;
        public MButton m_rewardBtn_MButton;
        public MButton m_taskBtn_MButton;
        public GameObject m_JuanZhou_GameObject;
        public GameObject m_showReward_paizhuo_GameObject;

        public UIRuntimeComponents m_rewardPreView_UIRuntimeComponents;
        public GameObject m_previewView_GameObject;
        /// <summary>
        /// RegisterButton replaces this with the UIRuntimeComponents list itself, so adding to it,
        /// removing from it or clearing it also changes that component's list.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        private ScrollRect m_listReward_ScrollRect;
        /// <summary>
        /// True while the big featured item is hidden because the track was scrolled to its right
        /// end; scrollValueChange flips it back when the user scrolls left again.
        /// </summary>
        private bool isShowRewardBig = false;
        /// <summary>
        /// Horizontal normalized position from the previous scroll callback; comparing it with the
        /// new value tells scrollValueChange which way the content moved.
        /// </summary>
        private float oldDir = 0;
        private ItemRewardDoushen_yundongkuangchao itemRewardBig;
        private DoushenPopupsInfo currPopupsInfo;
        /// <summary>
        /// Index into GetShowRewards for the showcase; ChangeShowReward and the change button step
        /// it forward and wrap it to 0 past the last entry, e.g. with 3 rewards 2 becomes 3 and
        /// then 0.
        /// </summary>
        private int showRewardIndex = 0;
        /// <summary>
        /// Handle of the running LoopPlayEffect coroutine; it is replaced every cycle so
        /// StopCoroutine on this field always reaches the current one.
        /// </summary>
        private Coroutine showEffect_Coroutine;
        /// <summary>
        /// Fixed pool of reward item views for the track; scrollValueChange moves them along the
        /// content instead of creating one per level.
        /// </summary>
        private List<ItemRewardDoushen_yundongkuangchao> loopItems = new List<ItemRewardDoushen_yundongkuangchao>();
        /// <summary>
        /// Pool size and also the number of consecutive levels the pool covers; the window math in
        /// DoushenDataInfo and the jump distance in scrollValueChange both use it.
        /// </summary>
        private int loopItemCount = 10;
        /// <summary>
        /// Replaced in initScrollview by the width of the reward item prefab; showTaskTab also uses
        /// this value as the height of each task row.
        /// </summary>
        private float loopItem_width = 140f;
        /// <summary>
        /// Task tab last shown; TaskDataInfo reapplies it after every task update so a refresh
        /// keeps the user's tab.
        /// </summary>
        private int taskTabType = 1;
        /// <summary>
        /// Lets only the first TaskDataInfo choose between the reward and task panels; later
        /// updates leave the panel as the user set it.
        /// </summary>
        private bool isInit = true;
        public RectTransform m_changeRewardBtn_RectTransform;
        public GameObject m_jumpToCollect_RedPoint_GameObject;
        public GameObject m_jumpToCollectBtn_GameObject;
        public GameObject m_tuoWei_GameObject;
        public GameObject m_jieshou_GameObject;

        /// <summary>
        /// Limits the animated scroll to the current level to the first time the reward panel is
        /// shown.
        /// </summary>
        private bool isShowRewardScrollTo = true;


        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Reads references positionally: Reset rewinds the component's cursor and each
        /// CurrentObject call takes the next entry, so the order here must match the prefab list,
        /// and an entry of the wrong type becomes null through the as cast.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents mComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            
            mComponents.Reset();
            m_ContentRoot_GameObject = mComponents.CurrentObject() as GameObject;
            m_nameTxt_Text = mComponents.CurrentObject() as Text;
            m_getAllBtnReward_GameObject = mComponents.CurrentObject() as GameObject;
            m_buyCommonBtn_GameObject = mComponents.CurrentObject() as GameObject;
            m_buyAdvancedBtn_GameObject = mComponents.CurrentObject() as GameObject;
            m_expSlider_Slider = mComponents.CurrentObject() as Slider;
            m_currentLevelTxt_Text = mComponents.CurrentObject() as Text;
            m_levelExpTxt_Text = mComponents.CurrentObject() as Text;
            m_showRewardName_Text = mComponents.CurrentObject() as Text;
            m_itemRewardPanel_RectTransform = mComponents.CurrentObject() as RectTransform;
            m_listReward_RectTransform = mComponents.CurrentObject() as RectTransform;
            m_ItemRewardDoushenBig_GameObject = mComponents.CurrentObject() as GameObject;
            m_rewardBox_GameObject = mComponents.CurrentObject() as GameObject;
            m_top_GameObject = mComponents.CurrentObject() as GameObject;
            m_bottom_GameObject = mComponents.CurrentObject() as GameObject;
            m_center_GameObject = mComponents.CurrentObject() as GameObject;
            m_right_GameObject = mComponents.CurrentObject() as GameObject;
            m_left_GameObject = mComponents.CurrentObject() as GameObject;
            m_reward_GameObject = mComponents.CurrentObject() as GameObject;
            m_task_GameObject = mComponents.CurrentObject() as GameObject;
            m_itemTaskPanel_RectTransform = mComponents.CurrentObject() as RectTransform;
            m_getAllBtnTask_GameObject = mComponents.CurrentObject() as GameObject;
            m_txtCoin_Text = mComponents.CurrentObject() as Text;
            m_txtDiamond_Text = mComponents.CurrentObject() as Text;
            m_openTimeTxt_Text = mComponents.CurrentObject() as Text;
            m_boxTxt_Text = mComponents.CurrentObject() as Text;
            m_boxExpTxt_Text = mComponents.CurrentObject() as Text;
            m_boxExpSlider_Slider = mComponents.CurrentObject() as Slider;
            m_boxLockImg_GameObject = mComponents.CurrentObject() as GameObject;
            m_boxRewardShow_GameObject = mComponents.CurrentObject() as GameObject;
            m_boxRewardList_RectTransform = mComponents.CurrentObject() as RectTransform;
            m_boxRewardList_Item_GameObject = mComponents.CurrentObject() as GameObject;
            m_ruleBtn_GameObject = mComponents.CurrentObject() as GameObject;
            m_dayRedPoint_GameObject = mComponents.CurrentObject() as GameObject;
            m_weekRedPoint_GameObject = mComponents.CurrentObject() as GameObject;

            m_levelMax_GameObject = mComponents.CurrentObject() as GameObject;
            m_buyLevelBtn_GameObject = mComponents.CurrentObject() as GameObject;
            m_rewardBtnRedPoint_GameObject = mComponents.CurrentObject() as GameObject;
            m_taskBtnRedPoint_GameObject = mComponents.CurrentObject() as GameObject;
            m_dayBtnTxt_Text = mComponents.CurrentObject() as Text;
            m_dayBtnTxt_select_Text = mComponents.CurrentObject() as Text;
            m_weekBtnTxt_Text = mComponents.CurrentObject() as Text;
            m_weekBtnTxt_select_Text = mComponents.CurrentObject() as Text;
            m_expSliderEffect_GameObject = mComponents.CurrentObject() as GameObject;
            m_boxExpSliderEffect_GameObject = mComponents.CurrentObject() as GameObject;
            m_boxCanGetImg_GameObject = mComponents.CurrentObject() as GameObject;
            m_ItemRewardDoushen_GameObject = mComponents.CurrentObject() as GameObject;
            m_ItemTaskDoushen_GameObject = mComponents.CurrentObject() as GameObject;
            m_showReward_MImage = mComponents.CurrentObject() as MImage;
            m_rewardBtn_MButton = mComponents.CurrentObject() as MButton;
            m_taskBtn_MButton = mComponents.CurrentObject() as MButton;
            m_JuanZhou_GameObject = mComponents.CurrentObject() as GameObject;
            m_showReward_paizhuo_GameObject = mComponents.CurrentObject() as GameObject;
            m_rewardPreView_UIRuntimeComponents = mComponents.CurrentObject() as UIRuntimeComponents;
            m_previewView_GameObject = mComponents.CurrentObject() as GameObject;
            m_changeRewardBtn_RectTransform = mComponents.CurrentObject() as RectTransform;
            m_jumpToCollect_RedPoint_GameObject = mComponents.CurrentObject() as GameObject;
            m_jumpToCollectBtn_GameObject = mComponents.CurrentObject() as GameObject;
            m_tuoWei_GameObject = mComponents.CurrentObject() as GameObject;
            m_jieshou_GameObject = mComponents.CurrentObject() as GameObject;
        }

        /// <summary>
        /// Takes the component's button list and gives each button OnButtonClick as its only
        /// listener; AddButtonListener does not add them again because they are already in the
        /// list.
        /// </summary>
        void RegisterButton()
        {
            var mComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = mComponents.ButtonList;
            // Walks the list backwards so the loop stays valid even if a call changes the list
            // length during iteration.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                AddButtonListener(button);
            }
        }

        /// <summary>
        /// Walks backwards because RemoveButtonListener deletes the current entry; going from the
        /// end keeps the lower indices still to be visited unchanged.
        /// </summary>
        void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                RemoveButtonListener(button);
            }

            // Clears whatever is left and releases the list capacity; with a shared list this also
            // empties the component's button list.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Adds the button to ButtonList if absent and clears its old listeners before adding
        /// OnButtonClick, so registering the same button twice still leaves one handler.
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
        /// Clears the button's onClick listeners and drops it from ButtonList; a null button is
        /// ignored.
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
        /// InitView runs first and leaves most panels hidden; they only become visible when a
        /// DoushenDataInfo event reaches the handler that RegisterEventHandler subscribes next.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterEventHandler();
            RegisterButton();
        }

        /// <summary>
        /// Unsubscribing here stops EventCenter from calling into a destroyed view; the close
        /// notice uses EnumEventCode, a separate enum from the EventCodeEnum codes registered
        /// above.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterEventHandler();
            UnRegisterButton();
            EventCenter.Instance.SendEvent(EnumEventCode.UIDoushenViewClose);
        }

        // Update is called once per frame
        void Update()
        {
            // Any new touch on the screen hides the chest contents popup that the chest click
            // opens; only touch input is checked, mouse input is not.
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    m_boxRewardShow_GameObject.SetActiveEx(false);
                }
            }
        }

        /// <summary>
        /// Each value must equal the eventID set on the matching MButton in the prefab, since
        /// OnButtonClick switches on that number and ignores unknown ids.
        /// </summary>
        private enum MButtonEventID
        {
            /// <summary>
            /// 关闭按钮
            /// </summary>
            _closeBtn = 1,
            /// <summary>
            /// 规则按钮
            /// </summary>
            _ruleBtn = 2,

            _coinBtn = 3,
            
            _diamondBtn = 4,
            
            _previewBtn = 5,
            
            _rewardBtn = 6,
            
            _taskBtn = 7,
            
            _boxImg = 8,
            
            _getAllBtnReward = 9,
            
            _buyCommonBtn = 10,
            
            _buyAdvancedBtn = 11,
            
            _getAllBtnTask = 12,
            
            _dayBtnTask = 13,
            
            _weekBtnTask = 14,
            
            _showAllRewardBtn = 15,
            
            _buyLevelBtn = 16,
            
            changeRewardBtn =17,

            jumpToCollectBtn = 18
        }

        /// <summary>
        /// Sets up the screen before any data arrives: it may open the return-start window, asks
        /// the manager for the collect switch, starts the event music, builds the reward pool and
        /// hides every panel except the top bar until DoushenDataInfo fills them in.
        /// </summary>
        public void InitView()
        {
            if (Singleton<DoushenMgr>.Instance.IsShowDoushenReturnStart())
            {
                Singleton<UIDoushenReturnMgr>.Instance.doushenReturnStart_from = "doushenling";
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDoushenReturnStart>();
            }

            Singleton<DoushenMgr>.Instance.SendReqDoushenCollectSwitch();
            EventCenter.Instance.SendEvent(EnumEventCode.GuideSystem_GuideStep_Often);
            
            SoundMgr.Instance.PlayBGAudio("zhounianqing_bgm", false, true);
            initScrollview();
            UpdateUserTopAssets();

            // The big featured item gets its component at runtime and stays hidden until
            // DoushenDataInfo turns it on.
            itemRewardBig = m_ItemRewardDoushenBig_GameObject.AddComponent<ItemRewardDoushen_yundongkuangchao>();
            m_ItemRewardDoushenBig_GameObject.SetActive(false);
            itemRewardBig.InitUi();
            
            m_top_GameObject.SetActive(true);
            m_bottom_GameObject.SetActive(false);
            m_center_GameObject.SetActive(false);
            m_left_GameObject.SetActive(false);
            m_right_GameObject.SetActive(false);
            
            EventCenter.Instance.SendEvent(EventCodeEnum.EventBGBlur, "hall_doushen");
            
            // The post-process prefab is loaded only inside the camera callback because it is
            // parented under the instantiated camera, which must exist first; the camera's
            // CameraSetting component is switched off right after creation.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject),
                pref =>
                {
                    GameObject effectCameraObj = UnityEngine.Object.Instantiate(pref as GameObject, this.transform);
                    // Guards GetComponent against a failed instantiate so a null camera leaves
                    // CameraSetting unset.
                    CameraSetting cameraSetting = effectCameraObj ? effectCameraObj.GetComponent<CameraSetting>() : null;
                    if (cameraSetting != null)
                    {
                        cameraSetting.enabled = false;
                    }
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject),
                        a =>
                        {
                            UnityEngine.Object.Instantiate(a as GameObject, effectCameraObj.transform);
                        }, true, false);
                }, true, false);

            // Width is cast to float so the aspect keeps its fraction: 2340x1080 gives 2.17 and
            // moves the change button 30 units right, while 2100x1080 gives 1.94 and leaves it in
            // place.
            if (Screen.width / (float) Screen.height >= 2)
            {
                var paramPos = m_changeRewardBtn_RectTransform.anchoredPosition;
                m_changeRewardBtn_RectTransform.anchoredPosition = new Vector2((paramPos.x + 30), paramPos.y);
            }
        }

        /// <summary>
        /// Shows the player's chip and diamond totals in display form; it also runs on every
        /// UpdateUserAssets event.
        /// </summary>
        void UpdateUserTopAssets()
        {
            m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }

        /// <summary>
        /// Every Register here has a matching Unregister in UnRegisterEventHandler; a new event
        /// needs both, or the handler stays subscribed after the view is destroyed.
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventCodeEnum.UpdateUserAssets, UpdateUserTopAssets);
            EventCenter.Instance.Register(EventCodeEnum.DoushenDataInfo, DoushenDataInfo);
            EventCenter.Instance.Register(EventCodeEnum.TaskDataInfo, TaskDataInfo);
            EventCenter.Instance.Register(EventCodeEnum.LevelUpdate, LevelUpdate);
            EventCenter.Instance.Register(EventCodeEnum.GetSingleReward, GetSingleReward);
            EventCenter.Instance.Register(EventCodeEnum.GetAllReward, GetAllReward);
            EventCenter.Instance.Register(EventCodeEnum.GetTaskSingleReward, GetTaskSingleReward);
            EventCenter.Instance.Register(EventCodeEnum.GetTaskAllReward, GetTaskAllReward);
            EventCenter.Instance.Register(EventCodeEnum.BuyProduct, BuyProduct);
            EventCenter.Instance.Register(EventCodeEnum.ShowRewardTip, ShowRewardTip);
            EventCenter.Instance.Register(EventCodeEnum.GetBoxReward, GetBoxReward);
            EventCenter.Instance.Register(EventCodeEnum.BoxExpUpdate, BoxExpUpdate);
            EventCenter.Instance.Register(EventCodeEnum.ToShowRewardPanel, ToShowRewardPanel);
            EventCenter.Instance.Register(EventCodeEnum.GetTaskRefreshInfo, RefreshTask);
            EventCenter.Instance.Register(EventCodeEnum.DoushenClosePreView, ClosePreView);
            EventCenter.Instance.Register(EventCodeEnum.DoushenCloseView, CloseView);
            EventCenter.Instance.Register(EventCodeEnum.DoushenRefreshCollectionButton, refreshDoushenCollectBtn);
            EventCenter.Instance.Register(EventCodeEnum.Doushen_ReturnStar_Close, doushenReturnClose);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventCodeEnum.UpdateUserAssets, UpdateUserTopAssets);
            EventCenter.Instance.Unregister(EventCodeEnum.DoushenDataInfo, DoushenDataInfo);
            EventCenter.Instance.Unregister(EventCodeEnum.TaskDataInfo, TaskDataInfo);
            EventCenter.Instance.Unregister(EventCodeEnum.LevelUpdate, LevelUpdate);
            EventCenter.Instance.Unregister(EventCodeEnum.GetSingleReward, GetSingleReward);
            EventCenter.Instance.Unregister(EventCodeEnum.GetAllReward, GetAllReward);
            EventCenter.Instance.Unregister(EventCodeEnum.GetTaskSingleReward, GetTaskSingleReward);
            EventCenter.Instance.Unregister(EventCodeEnum.GetTaskAllReward, GetTaskAllReward);
            EventCenter.Instance.Unregister(EventCodeEnum.BuyProduct, BuyProduct);
            EventCenter.Instance.Unregister(EventCodeEnum.ShowRewardTip, ShowRewardTip);
            EventCenter.Instance.Unregister(EventCodeEnum.GetBoxReward, GetBoxReward);
            EventCenter.Instance.Unregister(EventCodeEnum.BoxExpUpdate, BoxExpUpdate);
            EventCenter.Instance.Unregister(EventCodeEnum.ToShowRewardPanel, ToShowRewardPanel);
            EventCenter.Instance.Unregister(EventCodeEnum.GetTaskRefreshInfo, RefreshTask);
            EventCenter.Instance.Unregister(EventCodeEnum.DoushenClosePreView, ClosePreView);
            EventCenter.Instance.Unregister(EventCodeEnum.DoushenCloseView, CloseView);
            EventCenter.Instance.Unregister(EventCodeEnum.DoushenRefreshCollectionButton, refreshDoushenCollectBtn);
            EventCenter.Instance.Unregister(EventCodeEnum.Doushen_ReturnStar_Close, doushenReturnClose);
        }
        
        
        /// <summary>
        /// 斗神令回退移动动画
        /// </summary>
        private void doushenReturnClose()
        {
            m_tuoWei_GameObject.transform.localPosition = Vector3.zero;
            m_tuoWei_GameObject.SetActiveEx(true);
            m_tuoWei_GameObject.transform.DOMove(m_jumpToCollectBtn_GameObject.transform.position, .5f)
                .OnComplete(() =>
                {
                    if (m_tuoWei_GameObject != null)
                    {
                        m_tuoWei_GameObject.SetActiveEx(false);
                        m_jieshou_GameObject.SetActiveEx(true);
                        GameCommon.DelayCallBack(1,()=>
                        {
                            if (m_jieshou_GameObject != null)
                            {
                                m_jieshou_GameObject.SetActiveEx(false);
                            }
                        });
                    }
                });
        }
        
        /// <summary>
        /// 刷新斗神令返场按钮
        /// </summary>
        private void refreshDoushenCollectBtn()
        {
            m_jumpToCollectBtn_GameObject.SetActiveEx((Singleton<DoushenMgr>.Instance.ShowDoushensCollection()));
            if (Singleton<DoushenMgr>.Instance.ShowDoushensCollectionRedpoint())
            {
                m_jumpToCollect_RedPoint_GameObject.SetActiveEx((true));
            }
            else
            {
                if (PlayerPrefs.GetInt(string.Format("doushenCollectIsNew_{0}", EvmeTia.AppInfoManager.Version)) == -1)
                {
                    m_jumpToCollect_RedPoint_GameObject.gameObject.SetActiveEx((false));
                }
                else
                {
                    m_jumpToCollect_RedPoint_GameObject.gameObject.SetActiveEx((Singleton<DoushenMgr>.Instance.DoushensCollectionIsNew()));
                }
            }
        }
        
        /// <summary>
        /// Single dispatcher for every registered button; base handling runs before the
        /// HasBeenClicked check, and ToShowRewardPanel and TaskDataInfo also call it directly, so
        /// those calls pass the same check and send the same tracking events as a real tap.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            base.OnButtonClick(mButton);

            if (mButton.HasBeenClicked()) return;

            int id = mButton.eventID;

            switch (id)
            {
                // Closing also sends the hall blur key, undoing the blur key InitView sent on
                // open.
                case (int)MButtonEventID._closeBtn:
                    CloseView();
                    EventCenter.Instance.SendEvent(EventCodeEnum.EventBGBlur, "hall");
                    break;

                case (int)MButtonEventID._ruleBtn:

                    string[] eventInfo = new string[]
                    {
                        "card1",
                        "rule_btn"
                    };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "doushen_btn", eventInfo);
                    
                    showRule();
                    break;

                case (int)MButtonEventID._coinBtn:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
                    MonoSingleton<GAManager>.Instance.track("ClickTopCoinButtonFromDoushen");
                    break;

                case (int)MButtonEventID._diamondBtn:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                    MonoSingleton<GAManager>.Instance.track("ClickTopDiamondButtonFromDoushen");
                    break;
                
                case (int)MButtonEventID._buyLevelBtn:

                    string[] eventInfo2 = new string[]
                    {
                        "card1",
                        "buy_levels"
                    };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "doushen_btn", eventInfo2);
                    
                    buyLevel();
                    break;

                case (int)MButtonEventID._getAllBtnReward:
                    getAllReward();
                    break;

                // The common and advanced buy buttons open the same purchase window and send
                // identical tracking data; which of them is visible depends on the unlock state.
                case (int)MButtonEventID._buyCommonBtn:

                    string[] eventInfo6 = new string[]
                    {
                        "card1",
                        "unlock_doushen",
                        "card2",
                        "main_skip"
                    };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "doushen_btn", eventInfo6);
                    
                    buyPass();
                    break;

                case (int)MButtonEventID._buyAdvancedBtn:

                    string[] eventInfo7 = new string[]
                    {
                        "card1",
                        "unlock_doushen",
                        "card2",
                        "main_skip"
                    };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "doushen_btn", eventInfo7);
                    
                    buyPass();
                    break;

                case (int)MButtonEventID._getAllBtnTask:
                    getAllTask();
                    break;

                case (int)MButtonEventID._dayBtnTask:

                    string[] eventInfo8 = new string[]
                    {
                        "card1",
                        "daily_task"
                    };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "doushen_btn", eventInfo8);
                    
                    showTaskTab((int)DoushenTaskType.daily);
                    break;

                case (int)MButtonEventID._weekBtnTask:

                    string[] eventInfo9 = new string[]
                    {
                        "card1",
                        "weekly_task"
                    };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "doushen_btn", eventInfo9);
                    
                    showTaskTab((int)DoushenTaskType.weekly);
                    break;

                case (int)MButtonEventID._showAllRewardBtn:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDoushenAllReward_yundongkuangchao>();
                    
                    string[] eventInfo5 = new string[]
                    {
                        "card1",
                        "preview_rewards"
                    };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "doushen_btn", eventInfo5);
                    break;

                case (int)MButtonEventID._previewBtn:
                    showPreviewView();
                    
                    string[] eventInfo0 = new string[]
                    {
                        "card1",
                        "yulan"
                    };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "doushen_btn", eventInfo0);
                    
                    break;

                // A full chest sends the claim request, otherwise the chest contents popup is
                // shown; Update hides that popup on the next touch.
                case (int)MButtonEventID._boxImg:
                    if (Singleton<DoushenMgr>.Instance.GetBoxExp() >= Singleton<DoushenMgr>.Instance.GetBoxLevelExp())
                    { 
                        sendGetBoxReward();
                    }
                    else
                    {
                        m_boxRewardShow_GameObject.SetActive(true);
                    }
                    break;

                case (int)MButtonEventID._rewardBtn:

                    string[] eventInfo1 = new string[]
                    {
                        "card1",
                        "gift_btn"
                    };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "doushen_btn", eventInfo1);
                    
                    showReward();
                    break;

                case (int)MButtonEventID._taskBtn:

                    string[] eventInfo4 = new string[]
                    {
                        "card1",
                        "task_btn"
                    };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "doushen_btn", eventInfo4);
                    
                    showTask();
                    break;

                // Restarting the repeating invoke makes the next automatic switch wait a full five
                // seconds after a manual one, then the index steps and wraps the same way
                // ChangeShowReward does.
                case (int)MButtonEventID.changeRewardBtn:
                    CancelInvoke("ChangeShowReward");
                    InvokeRepeating("ChangeShowReward", 5, 5);
                    showRewardIndex += 1;
                    List<ShowRewardInfo> showRewards = Singleton<DoushenMgr>.Instance.GetShowRewards();
                    if (showRewardIndex >= showRewards.Count)
                    {
                        showRewardIndex = 0;
                    }
                    ShowBigRewardInfo(showRewards[showRewardIndex]);

                    string[] eventInfo3 = new string[]
                    {
                        "card1",
                        "qiehuan"
                    };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "doushen_btn", eventInfo3);
                    
                    break;

                // Only asks the collection manager for its base info; nothing on this view changes
                // here.
                case (int)MButtonEventID.jumpToCollectBtn:
                    Singleton<UICollectionMgr>.Instance.SendReqBaseInfo();
                    string[] eventInfo10 = new string[]
                    {
                        "card1",
                        "fanchang"
                    };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "doushen_shouji_btn", eventInfo10);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Hides the main content, shows the JuanZhou object and opens the preview two seconds
        /// later. The index is copied first so a rotation during the delay does not change which
        /// reward the preview starts on, and the null check skips the preview if the view was
        /// destroyed meanwhile.
        /// </summary>
        void showPreviewView()
        {
            m_ContentRoot_GameObject.SetActiveEx(false);
            m_JuanZhou_GameObject.SetActiveEx(true);
            int showIndex = showRewardIndex;
            GameCommon.DelayCallBack(2, () =>
            {
                if (m_JuanZhou_GameObject != null)
                {
                    m_previewView_GameObject.SetActiveEx(true);
                    m_previewView_GameObject.GetComponent<UIDoushenPreviewView_yundongkuangchao>().InitRewardShow(showIndex);
                }
            });
        }

        /// <summary>
        /// Builds the fixed reward pool: item width comes from the prefab, the content is sized for
        /// ten items plus the chest until DoushenDataInfo resizes it for the real level count, and
        /// ten copies are laid out at i times the width and left inactive.
        /// </summary>
        void initScrollview()
        {
            loopItem_width = m_ItemRewardDoushen_GameObject.GetComponent<RectTransform>().sizeDelta.x;
            m_itemRewardPanel_RectTransform.sizeDelta = new Vector2((loopItemCount * loopItem_width) +
                                                                    m_rewardBox_GameObject
                                                                        .GetComponent<RectTransform>().sizeDelta.x,
                m_itemRewardPanel_RectTransform.sizeDelta.y);
            m_itemRewardPanel_RectTransform.anchoredPosition = Vector2.zero;
            for (int i = 0; i < loopItemCount; i++)
            {
                GameObject obj = GameObject.Instantiate(m_ItemRewardDoushen_GameObject);
                obj.transform.SetParent(m_itemRewardPanel_RectTransform);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = new Vector3(i * loopItem_width, 0, 0);
                ItemRewardDoushen_yundongkuangchao item = obj.AddComponent<ItemRewardDoushen_yundongkuangchao>();
                item.InitUi();
                loopItems.Add(item);
                obj.SetActive(false);
            }

            // Makes sure the preview component exists, because DoushenDataInfo and showPreviewView
            // later fetch it with GetComponent.
            m_previewView_GameObject.TryAddComponent<UIDoushenPreviewView_yundongkuangchao>().initView();
        }

        /// <summary>
        /// 基础数据
        /// </summary>
        public void DoushenDataInfo()
        {
            // Any state other than Open shows the ended tip, closes the window and restores the
            // hall blur, so nothing below runs.
            if (Singleton<DoushenMgr>.Instance.GetDoushenEnabled() != (int) DoushenEnabled.Open) //没有开启
            {
                GameCommon.ShowTips("本期斗神令已结束!");
                CloseView();
                EventCenter.Instance.SendEvent(EventCodeEnum.EventBGBlur, "hall");
                return;
            }

            // The left-days tip needs all three: fewer than 6 days by GetLeftDaysDesc, the player
            // below max level, and IsShowLeftDaysTip allowing it.
            if (Singleton<DoushenMgr>.Instance.GetLeftDaysDesc() < 6 && Singleton<DoushenMgr>.Instance.GetCurrentLevel() < Singleton<DoushenMgr>.Instance.GetMaxLevel() && Singleton<DoushenMgr>.Instance.IsShowLeftDaysTip())
            {
                Singleton<DoushenMgr>.Instance.OpenLeftDaysTip();
            }

            // On the last day a player who is not at max level is offered the buy-all-levels
            // window.
            if (Singleton<DoushenMgr>.Instance.IsLastDay() && Singleton<DoushenMgr>.Instance.GetCurrentLevel() !=
                Singleton<DoushenMgr>.Instance.GetMaxLevel())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDoushenBuyAllLevel_yundongkuangchao>();
            }

            m_nameTxt_Text.text = Singleton<DoushenMgr>.Instance.GetSubjectName();
            m_openTimeTxt_Text.text = Singleton<DoushenMgr>.Instance.GetOpenTimeDesc();
            m_currentLevelTxt_Text.text = Singleton<DoushenMgr>.Instance.GetCurrentLevel().ToString();
            // At max level the experience text is emptied, the bar is shown full and the buy-level
            // button is swapped for the max-level marker.
            if (Singleton<DoushenMgr>.Instance.GetCurrentLevel() == Singleton<DoushenMgr>.Instance.GetMaxLevel())
            {
                m_levelExpTxt_Text.text = "";
                m_expSlider_Slider.value = 1;
                m_levelMax_GameObject.SetActive(true);
                m_buyLevelBtn_GameObject.SetActive(false);
            }
            else
            {
                m_levelExpTxt_Text.text = "<color=#fff21f>" + Singleton<DoushenMgr>.Instance.GetExp().ToString() + "</color>" + "/" + Singleton<DoushenMgr>.Instance.GetLevelExp();
                // Multiplying by 1.0f forces float division: 300 of 1000 experience gives 0.3,
                // where integer division would give 0.
                float slider_value = Singleton<DoushenMgr>.Instance.GetExp() * 1.0f / Singleton<DoushenMgr>.Instance.GetLevelExp();
                m_expSlider_Slider.value = slider_value;
                m_levelMax_GameObject.SetActive(false);
                m_buyLevelBtn_GameObject.SetActive(true);
            }

            int maxLevel = Singleton<DoushenMgr>.Instance.GetMaxLevel();
            // Content width holds every level plus the chest: with 50 levels, 140 wide items and a
            // 200 wide chest it is 50 * 140 + 200 = 7200.
            m_itemRewardPanel_RectTransform.sizeDelta = new Vector2((maxLevel * loopItem_width) +
                                                                    m_rewardBox_GameObject
                                                                        .GetComponent<RectTransform>().sizeDelta.x,
                m_itemRewardPanel_RectTransform.sizeDelta.y);
            m_itemRewardPanel_RectTransform.anchoredPosition = Vector2.zero;
            int currentLevel = 0;
            bool hasNotGetReward = Singleton<DoushenMgr>.Instance.HasNotGetReward(out currentLevel);
            m_getAllBtnReward_GameObject.SetActive(hasNotGetReward);
            m_rewardBtnRedPoint_GameObject.SetActive(hasNotGetReward);
            int min = 0;
            int max = 0;
            // Picks ten consecutive levels for the pool, starting at the level from
            // HasNotGetReward but shifted left near the end: with 50 levels, level 12 gives 12 to
            // 21, while level 45 is past 41 and gives 41 to 50.
            if (currentLevel <= maxLevel - (loopItemCount - 1))
            {
                min = currentLevel;
                max = currentLevel + (loopItemCount - 1);
            }
            else
            {
                min = maxLevel - (loopItemCount - 1);
                max = maxLevel;
            }

            for (int i = min; i <= max; i++)
            {
                loopItems[i - min].SetData(i);
                // Level n sits at (n - 1) times the item width, so level 1 is at x 0 and level 41
                // at 40 widths.
                loopItems[i - min].transform.localPosition = new Vector3((i - 1) * loopItem_width, 0, 0);
            }

            m_listReward_ScrollRect = m_listReward_RectTransform.GetComponent<ScrollRect>();
            // Old listeners are removed first because this handler can run more than once and each
            // run would otherwise add another scroll callback.
            m_listReward_ScrollRect.onValueChanged.RemoveAllListeners();
            m_listReward_ScrollRect.onValueChanged.AddListener(scrollValueChange);
            showRewardScrollTo();

            m_ruleBtn_GameObject.SetActive(true);
            int unlockState = Singleton<DoushenMgr>.Instance.GetUnlockState();
            // Unlock state picks the purchase button: not unlocked shows the common one, low
            // unlock shows the advanced one, high unlock hides both; BuyProduct repeats this
            // mapping.
            if ((DoushenUnlockState) unlockState == DoushenUnlockState.DoushenNotUnlock)
            {
                m_buyCommonBtn_GameObject.SetActive(true);
                m_buyAdvancedBtn_GameObject.SetActive(false);
            }
            else if ((DoushenUnlockState) unlockState == DoushenUnlockState.DoushenLowUnlock)
            {
                m_buyCommonBtn_GameObject.SetActive(false);
                m_buyAdvancedBtn_GameObject.SetActive(true);
            }
            else if ((DoushenUnlockState) unlockState == DoushenUnlockState.DoushenHighUnlock)
            {
                m_buyCommonBtn_GameObject.SetActive(false);
                m_buyAdvancedBtn_GameObject.SetActive(false);
            }

            m_ItemRewardDoushenBig_GameObject.SetActive(true);
            initBoxInfo();
            m_bottom_GameObject.SetActive(true);
            m_center_GameObject.SetActive(true);
            m_left_GameObject.SetActive(true);
            m_right_GameObject.SetActive(true);
            m_previewView_GameObject.GetComponent<UIDoushenPreviewView_yundongkuangchao>().SetData();
            List<ShowRewardInfo> showRewards = Singleton<DoushenMgr>.Instance.GetShowRewards();
            // A pending previewItemId comes from a jump request: the matching showcase entry
            // becomes current and the preview opens, and the id is cleared so this happens once;
            // with no match the index stays as it was.
            if (!string.IsNullOrEmpty(Singleton<DoushenMgr>.Instance.previewItemId))//跳转预览
            {
                for (int i = 0; i < showRewards.Count; i++)
                {
                    if (showRewards[i].itemId == Singleton<DoushenMgr>.Instance.previewItemId)
                    {
                        showRewardIndex = i;
                        this.showPreviewView();
                        break;
                    }
                }

                Singleton<DoushenMgr>.Instance.previewItemId = "";
            }
            // Shows the current showcase entry at once, and the repeating invoke below advances it
            // every five seconds after a first five second wait.
            ShowBigRewardInfo(showRewards[showRewardIndex]);
            InvokeRepeating("ChangeShowReward", 5, 5);
            // Task data comes back through TaskDataInfo, which also picks the initial panel on the
            // first run.
            RefreshTask();
        }
        
        /// <summary>
        /// Scrolls the track to the level from HasNotGetReward with a small bounce. With level 12,
        /// width 140, content 7200 and viewport 1000 the scrollable span is 6200, so the target is
        /// 11 * 140 / 6200 = 0.248 and the back step is 140 / 6200 = 0.023; levels of 1 or less
        /// target 0 and the target is capped at 1.
        /// </summary>
        void showRewardScrollTo()
        {
            int currentLevel = 0;
            Singleton<DoushenMgr>.Instance.HasNotGetReward(out currentLevel);
            float scrollTo = 0;
            if (currentLevel > 1)
            {
                float widthNextItem = (currentLevel - 1) * loopItem_width;
                scrollTo = widthNextItem / (m_itemRewardPanel_RectTransform.sizeDelta.x -
                                            m_listReward_RectTransform.sizeDelta.x);
                scrollTo = CommonTools.MathMin(scrollTo, 1.0f);
            }

            //平滑
            float beforeScrollTo = 0;
            beforeScrollTo = loopItem_width / (m_itemRewardPanel_RectTransform.sizeDelta.x -
                                               m_listReward_RectTransform.sizeDelta.x);
            // Jumping straight to the target first fires onValueChanged, so scrollValueChange
            // moves the pool to the right levels before the bounce tweens run.
            m_listReward_ScrollRect.normalizedPosition = new Vector2(scrollTo, 0);

            // Tweens back by one item width in 0.3 seconds, then forward to the target in 0.5
            // seconds.
            m_listReward_ScrollRect.DOHorizontalNormalizedPos(scrollTo - beforeScrollTo, 0.3f).OnComplete(() =>
            {
                m_listReward_ScrollRect.DOHorizontalNormalizedPos(scrollTo, 0.5f);
            });
        }
        
        /// <summary>
        /// Reverses what showPreviewView hid and showed; it runs on the DoushenClosePreView event
        /// and leaves the preview object itself as it is.
        /// </summary>
        void ClosePreView()
        {
            m_ContentRoot_GameObject.SetActiveEx(true);
            m_JuanZhou_GameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Called by name through InvokeRepeating and cancelled by name through CancelInvoke, so
        /// renaming it needs those strings changed too.
        /// </summary>
        void ChangeShowReward()
        {
            showRewardIndex += 1;
            List<ShowRewardInfo> showRewards = Singleton<DoushenMgr>.Instance.GetShowRewards();
            if (showRewardIndex >= showRewards.Count)
            {
                showRewardIndex = 0;
            }

            ShowBigRewardInfo(showRewards[showRewardIndex]);
        }

        /// <summary>
        /// Fills the shared reward tooltip from its UIRuntimeComponents in fixed order, first
        /// clearing all three frame objects, then showing the one that matches the drop type; other
        /// types leave all three hidden.
        /// </summary>
        void ShowRewardTip(object ob)
        {
            m_rewardPreView_UIRuntimeComponents.Reset();
            GameObject pupupsCoin = m_rewardPreView_UIRuntimeComponents.CurrentObject() as GameObject;
            GameObject popupsMaterial = m_rewardPreView_UIRuntimeComponents.CurrentObject() as GameObject;
            GameObject popupsCharacter = m_rewardPreView_UIRuntimeComponents.CurrentObject() as GameObject;
            MImage popupsIcon_MImage = m_rewardPreView_UIRuntimeComponents.CurrentObject() as MImage;
            Text popupsAmountTxt_Text = m_rewardPreView_UIRuntimeComponents.CurrentObject() as Text;
            Text popupsNameTxt_Text = m_rewardPreView_UIRuntimeComponents.CurrentObject() as Text;

            // Direct cast, so the event payload must be a DoushenPopupsInfo; an empty itemId means
            // hide the tooltip and clear its icon.
            DoushenPopupsInfo popupsInfo = (DoushenPopupsInfo) ob;
            if (string.IsNullOrEmpty(popupsInfo.itemId))
            {
                popupsIcon_MImage.Clear();
                m_rewardPreView_UIRuntimeComponents.gameObject.SetActiveEx(false);
                return;
            }

            pupupsCoin.SetActiveEx(false);
            popupsMaterial.SetActiveEx(false);
            popupsCharacter.SetActiveEx(false);
            if ((DoushenDropType) popupsInfo.type == DoushenDropType.coin)
            {
                pupupsCoin.SetActiveEx(true);
            }
            else if ((DoushenDropType) popupsInfo.type == DoushenDropType.Material)
            {
                popupsMaterial.SetActiveEx(true);
            }
            else if ((DoushenDropType) popupsInfo.type == DoushenDropType.Character)
            {
                popupsCharacter.SetActiveEx(true);
            }

            GameCommon.LoadImageByItemId(popupsIcon_MImage, "item", popupsInfo.itemId, "imagePath");
            popupsAmountTxt_Text.text = "x" + GameCommon.ConvertLongNum2DisplayStr(popupsInfo.count);
            GameCommon.SetTextByItemId(popupsNameTxt_Text, "item", popupsInfo.itemId, "name");
            // The tooltip is placed at the world position carried in the payload, so the sender
            // decides where it appears.
            m_rewardPreView_UIRuntimeComponents.transform.position = popupsInfo.pos;
            m_rewardPreView_UIRuntimeComponents.gameObject.SetActiveEx(true);
        }

        /// <summary>
        /// Fills the chest contents list. This is called only from DoushenDataInfo, and each call
        /// removes the previous header and rows before adding a new set.
        /// </summary>
        void initBoxInfo()
        {
            showBoxInfo();
            // Destroy takes effect at the end of the frame, so removing children inside this
            // foreach does not disturb the loop; the template row is a child of the list and is
            // kept for cloning.
            foreach (Transform child in m_boxRewardList_RectTransform)
            {
                if (child.gameObject != m_boxRewardList_Item_GameObject)
                {
                    Destroy(child.gameObject);
                }
            }
            GameObject item = null;
            item = UnityEngine.GameObject.Instantiate(m_boxRewardList_Item_GameObject);
            item.transform.SetParent(m_boxRewardList_RectTransform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            // The first clone is a fixed header line placed above the per-entry rows.
            item.GetComponent<Text>().text = "开启后随机获得1种奖励：";
            item.SetActive(true);

            List<BoxRewardInfo> boxInfos = Singleton<DoushenMgr>.Instance.GetBoxRewards();
            int boxInfosNum = boxInfos.Count;
            for (int i = 0; i < boxInfosNum; i++)
            {
                item = UnityEngine.GameObject.Instantiate(m_boxRewardList_Item_GameObject);
                item.transform.SetParent(m_boxRewardList_RectTransform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                // Each row shows the first item's description, its count in display form and the
                // entry weight followed by a percent sign, e.g. desc x10 and 25%.
                int weight = boxInfos[i].weight;
                DoushenPopupsInfo popupsInfo = boxInfos[i].item[0];
                item.GetComponent<Text>().text = popupsInfo.desc + "x" +
                                                 GameCommon.ConvertLongNum2DisplayStr(popupsInfo.count) + "      " +
                                                 weight.ToString() + "%";
                item.SetActive(true);
            }
        }

        /// <summary>
        /// Recycles pool items: moving right, an item whose left edge has gone a full width past
        /// the viewport's left side jumps ten slots forward and shows its level plus ten; moving
        /// left, an item at or beyond the viewport's right edge jumps ten slots back. A jump that
        /// would leave levels 1 to max is skipped, and each item moves at most once per callback.
        /// </summary>
        void scrollValueChange(Vector2 ve2)
        {
            int itemNum = loopItems.Count;
            for (int i = 0; i < itemNum; i++)
            {
                ItemRewardDoushen_yundongkuangchao item = loopItems[i];
                // Item position relative to the viewport: e.g. an item at local x 1400 with the
                // content anchored at -1560 gives -160, which is at most -140, so with width 140
                // it moves forward.
                float item_vector = item.transform.localPosition.x + (m_itemRewardPanel_RectTransform.anchoredPosition.x);
                int level = item.GetLevel();
                int showLevel = level;
                // A positive difference means the content moved toward its end; no change counts
                // as the leftward case.
                if ((ve2.x - oldDir) > 0)
                {
                    if (item_vector <= -loopItem_width)
                    {
                        showLevel = level + loopItemCount;
                        if (showLevel >= 1 && showLevel <= Singleton<DoushenMgr>.Instance.GetMaxLevel())
                        {
                            item.transform.localPosition =
                                new Vector3(
                                    item.transform.localPosition.x + (loopItemCount * loopItem_width),
                                    0,
                                    0);
                            item.SetData(showLevel);
                        }
                    }
                }
                else
                {
                    if (item_vector >= m_listReward_RectTransform.sizeDelta.x)
                    {
                        showLevel = level - loopItemCount;
                        if (showLevel >= 1 && showLevel <= Singleton<DoushenMgr>.Instance.GetMaxLevel())
                        {
                            item.transform.localPosition =
                                new Vector3(
                                    item.transform.localPosition.x - (loopItemCount * loopItem_width),
                                    0,
                                    0);
                            item.SetData(showLevel);
                        }
                    }
                }
            }

            //奖励大预览
            showItemRewardBig(ve2.x);
            // Near the right end the big featured item is hidden so it does not cover the chest,
            // and any leftward or still callback shows it again.
            if ((ve2.x - oldDir) > 0)
            {
                if (ve2.x >= 0.99f && !isShowRewardBig)
                {
                    m_ItemRewardDoushenBig_GameObject.SetActive(false);
                    isShowRewardBig = true;
                }
            }
            else
            {
                if (isShowRewardBig)
                {
                    m_ItemRewardDoushenBig_GameObject.SetActive(true);
                    isShowRewardBig = false;
                }
            }

            // Stored after both uses so the next callback compares against this position.
            oldDir = ve2.x;
        }

        /// <summary>
        /// Repaints level and experience with a one second bar tween and glow. When the level did
        /// not change it stops there; otherwise it updates the claim flags, opens the level-up
        /// window with old and new levels, and rebinds every pool item, the big item and the chest
        /// so they show the new claim states.
        /// </summary>
        void LevelUpdate(object ob)
        {
            DoushenLevelUpPackageResult result = ob as DoushenLevelUpPackageResult;
            m_currentLevelTxt_Text.text = Singleton<DoushenMgr>.Instance.GetCurrentLevel().ToString();
            if (Singleton<DoushenMgr>.Instance.GetCurrentLevel() == Singleton<DoushenMgr>.Instance.GetMaxLevel())
            {
                m_levelExpTxt_Text.text = "";
                m_expSlider_Slider.value = 1;
                m_levelMax_GameObject.SetActive(true);
                m_buyLevelBtn_GameObject.SetActive(false);
            }
            else
            {
                m_levelExpTxt_Text.text = "<color=#fff21f>" + Singleton<DoushenMgr>.Instance.GetExp().ToString() + "</color>" + "/" + Singleton<DoushenMgr>.Instance.GetLevelExp();
                float slider_value = Singleton<DoushenMgr>.Instance.GetExp() * 1.0f / Singleton<DoushenMgr>.Instance.GetLevelExp();
                m_expSliderEffect_GameObject.SetActive(true);
                // The glow object is switched off only when the tween completes, so it stays
                // visible for the whole second.
                m_expSlider_Slider.DOValue(slider_value, 1).OnComplete(() => { m_expSliderEffect_GameObject.SetActive(false); });
                m_levelMax_GameObject.SetActive(false);
                m_buyLevelBtn_GameObject.SetActive(true);
            }

            if (result.oldLevel == result.newLevel)
            {
                return;
            }

            int currentLevel = 0;
            bool hasNotGetReward = Singleton<DoushenMgr>.Instance.HasNotGetReward(out currentLevel);
            m_getAllBtnReward_GameObject.SetActive(hasNotGetReward);
            m_rewardBtnRedPoint_GameObject.SetActive(hasNotGetReward);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDoushenLevelUp_yundongkuangchao>((UIBaseView baseView) =>
            {
                (baseView as UIDoushenLevelUp_yundongkuangchao).SetData(result.oldLevel, result.newLevel);
            });
            int loopItemsNum = loopItems.Count;
            for (int i = 0; i < loopItemsNum; i++)
            {
                ItemRewardDoushen_yundongkuangchao item = loopItems[i];
                item.SetData(item.GetLevel());
            }

            itemRewardBig.SetData(itemRewardBig.GetLevel());
            showBoxInfo();
        }

        /// <summary>
        /// Opens the reward panel by simulating a tap on the reward button, so it goes through the
        /// same checks and tracking as a real tap.
        /// </summary>
        public void ToShowRewardPanel()
        {
            OnButtonClick(m_rewardBtn_MButton);
        }

        /// <summary>
        /// The chest counts experience only at max level with the pass bought; then it shows red
        /// current over required experience and a can-claim mark once that is met. Otherwise it
        /// shows the lock image with one of two texts depending on whether the pass was bought.
        /// </summary>
        void showBoxInfo()
        {
            m_boxCanGetImg_GameObject.SetActive(false);
            int unlockState = Singleton<DoushenMgr>.Instance.GetUnlockState();
            if (Singleton<DoushenMgr>.Instance.GetCurrentLevel() == Singleton<DoushenMgr>.Instance.GetMaxLevel() && ((DoushenUnlockState) unlockState != DoushenUnlockState.DoushenNotUnlock))
            {
                m_boxTxt_Text.text = "继续获取经验可开启";
                if (Singleton<DoushenMgr>.Instance.GetBoxExp() >= Singleton<DoushenMgr>.Instance.GetBoxLevelExp())
                {
                    m_boxTxt_Text.text = "宝箱可领取！";
                    m_boxCanGetImg_GameObject.SetActive(true);
                }

                m_boxExpTxt_Text.text = "<color=#FF0000>" + Singleton<DoushenMgr>.Instance.GetBoxExp().ToString() + "</color>" + "/" + Singleton<DoushenMgr>.Instance.GetBoxLevelExp();
                // Same float division as the level bar: 150 of 600 chest experience gives 0.25.
                m_boxExpSlider_Slider.value =
                    Singleton<DoushenMgr>.Instance.GetBoxExp() * 1.0f / Singleton<DoushenMgr>.Instance.GetBoxLevelExp();
                m_boxExpSlider_Slider.gameObject.SetActive(true);
                m_boxLockImg_GameObject.SetActive(false);
            }
            else
            {
                m_boxExpSlider_Slider.gameObject.SetActive(false);
                m_boxLockImg_GameObject.SetActive(true);
                if ((DoushenUnlockState) unlockState != DoushenUnlockState.DoushenNotUnlock)
                {
                    m_boxTxt_Text.text = "满级后可解锁";
                }
                else
                {
                    m_boxTxt_Text.text = "购买斗神令且满级后可解锁";
                }
            }
        }

        /// <summary>
        /// Updates the claim-all button and red point, then rebinds the big item only when the
        /// claimed level is the one it shows; pool items are not rebound here.
        /// </summary>
        void GetSingleReward(object ob)
        {
            DoushenGetSingleRewardPackageResult result = ob as DoushenGetSingleRewardPackageResult;
            int currLevel = 0;
            bool hasNotGetReward = Singleton<DoushenMgr>.Instance.HasNotGetReward(out currLevel);
            m_getAllBtnReward_GameObject.SetActive(hasNotGetReward);
            m_rewardBtnRedPoint_GameObject.SetActive(hasNotGetReward);
            if (itemRewardBig.GetLevel() == result.level)
            {
                itemRewardBig.SetData(itemRewardBig.GetLevel());
            }
        }

        /// <summary>
        /// Hides the claim-all button and red point without asking the manager, and rebinds the big
        /// item so its claimed state shows.
        /// </summary>
        void GetAllReward()
        {
            m_getAllBtnReward_GameObject.SetActive(false);
            m_rewardBtnRedPoint_GameObject.SetActive(false);
            itemRewardBig.SetData(itemRewardBig.GetLevel());
        }

        /// <summary>
        /// Recomputes the task red points and the claim-all task button from the manager.
        /// </summary>
        void GetTaskSingleReward(int taskId)
        {
            refreshTaskRedPointAndButton();
            m_getAllBtnTask_GameObject.SetActive(Singleton<DoushenMgr>.Instance.HasNotGetTask());
        }

        void GetTaskAllReward()
        {
            refreshTaskRedPointAndButton();
            m_getAllBtnTask_GameObject.SetActive(Singleton<DoushenMgr>.Instance.HasNotGetTask());
        }

        /// <summary>
        /// After a purchase the claim flags, buy buttons and chest are recomputed, because a new
        /// unlock state can change all three.
        /// </summary>
        void BuyProduct()
        {
            int currLevel = 0;
            bool hasNotGetReward = Singleton<DoushenMgr>.Instance.HasNotGetReward(out currLevel);
            m_getAllBtnReward_GameObject.SetActive(hasNotGetReward);
            m_rewardBtnRedPoint_GameObject.SetActive(hasNotGetReward);
            int unlockState = Singleton<DoushenMgr>.Instance.GetUnlockState();
            if ((DoushenUnlockState) unlockState == DoushenUnlockState.DoushenNotUnlock)
            {
                m_buyCommonBtn_GameObject.SetActive(true);
                m_buyAdvancedBtn_GameObject.SetActive(false);
            }
            else if ((DoushenUnlockState) unlockState == DoushenUnlockState.DoushenLowUnlock)
            {
                m_buyCommonBtn_GameObject.SetActive(false);
                m_buyAdvancedBtn_GameObject.SetActive(true);
            }
            else if ((DoushenUnlockState) unlockState == DoushenUnlockState.DoushenHighUnlock)
            {
                m_buyCommonBtn_GameObject.SetActive(false);
                m_buyAdvancedBtn_GameObject.SetActive(false);
            }

            showBoxInfo();
        }

        /// <summary>
        /// An empty itemId changes nothing, so the previous showcase stays. Character entries show
        /// the table object, clear the image and stop the effect loop; item entries load the
        /// painting image; every other tab loads an image or prefab, and avatar frames are moved
        /// 150 units down and start the effect loop.
        /// </summary>
        public void ShowBigRewardInfo(ShowRewardInfo info)
        {
            string itemId = info.itemId;
            if (!string.IsNullOrEmpty(itemId))
            {
                m_showReward_MImage.transform.localScale = Vector3.one;
                string itemName = "";
                // The name text only changes when the config lookup succeeds; a failed lookup
                // leaves the previous name.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out itemName, itemId, "name"))
                {
                    m_showRewardName_Text.text = itemName;
                }

                if (info.tabId == (int)DoushenJptTabType.character)
                {
                    m_showReward_paizhuo_GameObject.SetActiveEx(true);
                    // Removes any prefab loaded for the previous showcase before the new one is
                    // shown.
                    GameCommon.DestroyAllChild(m_showReward_MImage.transform);
                    if (showEffect_Coroutine != null)
                    {
                        StopCoroutine(showEffect_Coroutine);
                        showEffect_Coroutine = null;
                    }
                    m_showReward_MImage.gameObject.SetActiveEx(true);
                    m_showReward_MImage.Clear();
                }
                else
                {
                    m_showReward_paizhuo_GameObject.SetActiveEx(false);
                    GameCommon.DestroyAllChild(m_showReward_MImage.transform);
                    if (info.tabId == (int)DoushenJptTabType.item)
                    {
                        GameCommon.LoadImageByItemId(m_showReward_MImage, "item", itemId, "paintingPath");
                    }
                    else
                    {
                        GameCommon.LoadImageOrPrefabByItemId("item", itemId, m_showReward_MImage, ImageSizeType.NativeSizeScale,
                            (GameObject o) =>
                            {
                                if (showEffect_Coroutine != null)
                                {
                                    StopCoroutine(showEffect_Coroutine);
                                    showEffect_Coroutine = null;
                                }

                                // Runs after the prefab is in place so the base view can refresh
                                // draw order for the new object.
                                ResetOrderArrayAfterInitView();

                                if (info.tabId == (int)DoushenJptTabType.avatarFrame)
                                {
                                    Vector3 pos = o.transform.localPosition;
                                    o.transform.localPosition = new Vector3(pos.x, pos.y - 150, pos.z);
                                    showEffect_Coroutine = StartCoroutine(LoopPlayEffect());
                                }
                            });
                    }
                }
            }
        }

        /// <summary>
        /// Shows the image, waits two seconds, hides it and starts a fresh copy of itself; the new
        /// copy runs up to its first yield at once, so the image is enabled again in that same
        /// frame. StopAllCoroutines in CloseView ends the chain.
        /// </summary>
        IEnumerator LoopPlayEffect()
        {
            m_showReward_MImage.gameObject.SetActiveEx(true);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2);
            m_showReward_MImage.gameObject.SetActiveEx(false);
            StopCoroutine(showEffect_Coroutine);
            showEffect_Coroutine = StartCoroutine(LoopPlayEffect());
        }

        /// <summary>
        /// Shows the next multiple of ten after the last level visible on the right: with content
        /// 7200, viewport 1000 and width 140, x 0.1 gives (620 + 1000 - 140) / 140 = 10.57, floor
        /// 10, integer-divided by 10 is 1, plus 1 times 10 is 20; x 0 gives 10. The result is
        /// capped at max level and only rebound when it changes.
        /// </summary>
        void showItemRewardBig(float x)
        {
            if (itemRewardBig != null)
            {
                int showIndex = (Convert.ToInt32(Math.Floor((x * (m_itemRewardPanel_RectTransform.sizeDelta.x -
                                                            m_listReward_RectTransform.sizeDelta.x) +
                                                           m_listReward_RectTransform.sizeDelta.x -
                                                           loopItem_width) / loopItem_width)) / 10 + 1) *
                                10;
                showIndex = CommonTools.MathMin(showIndex, Singleton<DoushenMgr>.Instance.GetMaxLevel());
                if (itemRewardBig.GetLevel() != showIndex)
                {
                    itemRewardBig.SetData(showIndex);
                }
            }
        }

        /// <summary>
        /// Only requests task data; the reply is handled by TaskDataInfo. It also runs on the
        /// GetTaskRefreshInfo event.
        /// </summary>
        public void RefreshTask()
        {
            Singleton<DoushenMgr>.Instance.SendReqTaskInfo();
        }

        /// <summary>
        /// Counts tasks whose state is not 0 as finished for both the daily and weekly labels,
        /// writing each label to the normal and selected texts, then redraws the current tab. The
        /// first run opens the reward panel if rewards are unclaimed, the task panel if only tasks
        /// are, and the reward panel otherwise.
        /// </summary>
        public void TaskDataInfo()
        {
            refreshTaskRedPointAndButton();
            int finishNum = 0;
            List<DoushenTaskInfo> tasks = Singleton<DoushenMgr>.Instance.DailyTasks();
            int taskNum = tasks.Count;
            for (int i = 0; i < taskNum; i++)
            {
                if (tasks[i].state != 0)
                {
                    finishNum += 1;
                }
            }

            string dayTaskDesc = String.Format("每日任务（{0}/{1}）", finishNum, taskNum);
            m_dayBtnTxt_Text.text = dayTaskDesc;
            m_dayBtnTxt_select_Text.text = dayTaskDesc;
            finishNum = 0;
            tasks = Singleton<DoushenMgr>.Instance.WeeklyTasks();
            taskNum = tasks.Count;
            for (int i = 0; i < taskNum; i++)
            {
                if (tasks[i].state != 0)
                {
                    finishNum += 1;
                }
            }

            string weekTaskDesc = String.Format("每周任务（{0}/{1}）", finishNum, taskNum);
            m_weekBtnTxt_Text.text = weekTaskDesc;
            m_weekBtnTxt_select_Text.text = weekTaskDesc;
            showTaskTab(taskTabType);
            if (isInit)
            {
                isInit = false;
                int currLevel = 0;
                if (Singleton<DoushenMgr>.Instance.HasNotGetReward(out currLevel))
                {
                    OnButtonClick(m_rewardBtn_MButton);
                }
                else if (Singleton<DoushenMgr>.Instance.HasNotGetTask())
                {
                    OnButtonClick(m_taskBtn_MButton);
                }
                else
                {
                    OnButtonClick(m_rewardBtn_MButton);
                }
            }
        }

        /// <summary>
        /// Sizes the list to the task count times loopItem_width, e.g. 6 tasks at 140 give 840,
        /// creates rows only when there are fewer children than tasks, binds rows in order and
        /// hides the rest. A null list returns with nothing drawn, but the tab is still remembered.
        /// </summary>
        void showTaskTab(int type)
        {
            taskTabType = type;
            List<DoushenTaskInfo> tasks = null;
            if ((DoushenTaskType) type == DoushenTaskType.daily)
            {
                tasks = Singleton<DoushenMgr>.Instance.DailyTasks();
            }
            else
            {
                tasks = Singleton<DoushenMgr>.Instance.WeeklyTasks();
            }

            if (tasks == null)
            {
                return;
            }

            m_itemTaskPanel_RectTransform.sizeDelta =
                new Vector2(m_itemTaskPanel_RectTransform.sizeDelta.x,
                    tasks.Count * loopItem_width);
            m_itemTaskPanel_RectTransform.anchoredPosition = Vector2.zero;
            // Walking up to the larger count lets the same loop create missing rows and hide extra
            // ones.
            int maxCount = CommonTools.MathMax(tasks.Count, m_itemTaskPanel_RectTransform.childCount);
            for (int i = 0; i < maxCount; i++)
            {
                // A row is created exactly when the index reaches the child count, so GetChild
                // with that index finds it right after.
                if (i >= m_itemTaskPanel_RectTransform.childCount)
                {
                    GameObject obj = GameObject.Instantiate(m_ItemTaskDoushen_GameObject);
                    obj.transform.SetParent(m_itemTaskPanel_RectTransform);
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localPosition = Vector3.zero;
                    obj.AddComponent<ItemTaskDoushen_yundongkuangchao>().initView();
                }

                Transform parent = m_itemTaskPanel_RectTransform.transform.GetChild(i);
                if (i < tasks.Count)
                {
                    parent.GetComponent<ItemTaskDoushen_yundongkuangchao>().SetData(tasks[i]);
                    parent.gameObject.SetActive(true);
                }
                else
                {
                    parent.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Opens the pass purchase window; BuyProduct repaints the buttons afterwards.
        /// </summary>
        void buyPass()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDoushenBuyPass_yundongkuangchao>();
        }

        /// <summary>
        /// Switches to the reward panel; the scroll animation runs only on the first visit.
        /// </summary>
        void showReward()
        {
            m_task_GameObject.SetActive(false);
            m_reward_GameObject.SetActive(true);
            if ( isShowRewardScrollTo)
            {
                isShowRewardScrollTo = false;
                showRewardScrollTo();
            }
        }

        void showTask()
        {
            m_task_GameObject.SetActive(true);
            m_reward_GameObject.SetActive(false);
        }

        void showRule()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDoushenRule>();
        }

        /// <summary>
        /// At max level it shows a tip instead of opening the buy-level window.
        /// </summary>
        void buyLevel()
        {
            if (Singleton<DoushenMgr>.Instance.GetCurrentLevel() == Singleton<DoushenMgr>.Instance.GetMaxLevel())
            {
                GameCommon.ShowTips("您已满级");
                return;
            }

            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDoushenBuyLevel>();
        }

        /// <summary>
        /// Only sends the claim request; the chest display is reset in GetBoxReward.
        /// </summary>
        void sendGetBoxReward()
        {
            Singleton<DoushenMgr>.Instance.SendReqBoxReward();
        }

        /// <summary>
        /// Only sends the claim-all request; the view does not change here.
        /// </summary>
        void getAllReward()
        {
            Singleton<DoushenMgr>.Instance.SendReqAllReward();
        }
        
        /// <summary>
        /// Only sends the claim-all task request; the view does not change here.
        /// </summary>
        void getAllTask()
        {
            Singleton<DoushenMgr>.Instance.SendReqTaskAllReward();
        }

        /// <summary>
        /// Resets the chest display to zero experience without reading the manager, and removes the
        /// can-claim mark.
        /// </summary>
        public void GetBoxReward()
        {
            m_boxTxt_Text.text = "继续获取经验可开启";
            m_boxExpTxt_Text.text = "<color=#FF0000>" + 0.ToString() + "</color>" + "/" + Singleton<DoushenMgr>.Instance.GetBoxLevelExp();
            m_boxExpSlider_Slider.value = 0;
            m_boxCanGetImg_GameObject.SetActive(false);
        }

        /// <summary>
        /// The text and bar tween use newExp from the payload, while the can-claim check reads
        /// GetBoxExp from the manager; the glow stays on until the one second tween ends.
        /// </summary>
        void BoxExpUpdate(object ob)
        {
            DoushenBoxExpUpdatePackageResult result = ob as DoushenBoxExpUpdatePackageResult;
            m_boxExpTxt_Text.text = "<color=#FF0000>" + result.newExp.ToString() + "</color>" + "/" + Singleton<DoushenMgr>.Instance.GetBoxLevelExp();
            float slider_value = result.newExp * 1.0f / Singleton<DoushenMgr>.Instance.GetBoxLevelExp();
            m_boxExpSliderEffect_GameObject.SetActive(true);
            m_boxExpSlider_Slider.DOValue(slider_value, 1).OnComplete(() => { m_boxExpSliderEffect_GameObject.SetActive(false); });
            if (Singleton<DoushenMgr>.Instance.GetBoxExp() >= Singleton<DoushenMgr>.Instance.GetBoxLevelExp())
            {
                m_boxTxt_Text.text = "宝箱可领取！";
                m_boxCanGetImg_GameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Sets the task tab red point, the claim-all task button and the daily and weekly red
        /// points from three separate manager checks.
        /// </summary>
        void refreshTaskRedPointAndButton()
        {
            bool hasNotGetReward = Singleton<DoushenMgr>.Instance.HasNotGetTask();
            m_getAllBtnTask_GameObject.SetActive(hasNotGetReward);
            m_taskBtnRedPoint_GameObject.SetActive(hasNotGetReward);
            hasNotGetReward = Singleton<DoushenMgr>.Instance.HasNotGetTaskDay();
            m_dayRedPoint_GameObject.SetActive(hasNotGetReward);
            hasNotGetReward = Singleton<DoushenMgr>.Instance.HasNotGetTaskWeek();
            m_weekRedPoint_GameObject.SetActive(hasNotGetReward);
        }

        /// <summary>
        /// Used by the close button, the ended-activity path and the DoushenCloseView event: it
        /// restores hall music, stops coroutines such as LoopPlayEffect, asks for red point updates
        /// for three keys and closes this window.
        /// </summary>
        void CloseView()
        {
            SoundMgr.Instance.PlayBGAudio("bgm_hall", false, true);
            StopAllCoroutines();
            var list = new List<string>
            {
                "doushen",
                "newcomerGuideAct",
                "collection"
            };
            MonoSingleton<RedPointMgr>.Instance.SendMoreRedPoint(list);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDoushenView_yundongkuangchao>();
        }
    }
}
