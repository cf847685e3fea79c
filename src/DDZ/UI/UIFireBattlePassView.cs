/*
 * Drives a level-based reward pass screen: a looped horizontal list with one reward item per
 * level, an experience slider laid across that list, a large preview item for upcoming levels,
 * claim-all and buy buttons, and a tips bubble. Awake binds the UI references, subscribes to
 * EventCenter events and button clicks, then measures the item prefab. The list itself is only
 * built in RefreshDataInfo, when the open-pass event arrives, and all data comes from the
 * FireBattlePassMgr singleton. Scroll changes feed ShowItemRewardBig and the end-of-list reward
 * toggle, and clicks are blocked by isShowingAnimation during the intro scroll. OnDestroy undoes
 * the subscriptions and calls ClearData on the manager.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIFireBattlePassView :DDZMonoBehaviour
    {
        /// <summary>
        /// OnButtonClick matches these values against MButton.eventID, so they have to equal the
        /// IDs set on the buttons.
        /// </summary>
        private enum MButtonEventID 
        {
            _getAllBtnReward=1,
            _buyCommonBtn=2,
            _detailBtn=3,
        }
        public GameObject m_getAllBtnReward_GameObject;
        public GameObject m_buyCommonBtn_GameObject;
        public Slider m_expSlider_Slider;
        public RectTransform m_expSlider_RectTransform;
        public GameObject m_ItemRewardBig_GameObject;
        public GameObject m_rewardBtnRedPoint_GameObject;
        public ItemRewardFirePass m_ItemRewardBig_ItemRewardFirePass;
        public Image m_vipImg_Image;
        public Text m_vipTxt_Text;
        public GameObject m_BubbleTips_GameObject;
        public Image m_tips_img_reward_Image;
        public Text m_bubbleTips_text_name_Text;
        public Text m_bubbleTips_text_des_Text;
        public GameObject m_ItemRewardFirePass_GameObject;
        public MScrollView m_MScrollView;
        public RectTransform m_Content_RectTransform;
        public RectTransform m_MScrollView_RectTransform;
        
        /// <summary>
        /// Buttons whose clicks route to OnButtonClick; RegisterButton replaces this list with the
        /// one from UIRuntimeComponents.
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();
        
        /// <summary>
        /// After Reset, each CurrentObject call yields the next bound object, so the order of these
        /// assignments must match the order the objects were bound in. Reordering or inserting one
        /// shifts every later field to the wrong object, and the as casts then give null instead of
        /// throwing.
        /// </summary>
        public void InitUi(){
            var ui = gameObject.GetComponent<UIRuntimeComponents>();
            ui.Reset();
            m_getAllBtnReward_GameObject = ui.CurrentObject() as GameObject;
            m_buyCommonBtn_GameObject = ui.CurrentObject() as GameObject;
            m_expSlider_Slider = ui.CurrentObject() as Slider;
            m_expSlider_RectTransform = ui.CurrentObject() as RectTransform;
            m_ItemRewardBig_GameObject = ui.CurrentObject() as GameObject;
            m_rewardBtnRedPoint_GameObject = ui.CurrentObject() as GameObject;
            m_ItemRewardBig_ItemRewardFirePass = ui.CurrentObject() as ItemRewardFirePass;
            m_vipImg_Image = ui.CurrentObject() as Image;
            m_vipTxt_Text = ui.CurrentObject() as Text;
            m_BubbleTips_GameObject = ui.CurrentObject() as GameObject;
            m_tips_img_reward_Image = ui.CurrentObject() as Image;
            m_bubbleTips_text_name_Text = ui.CurrentObject() as Text;
            m_bubbleTips_text_des_Text = ui.CurrentObject() as Text;
            m_ItemRewardFirePass_GameObject = ui.CurrentObject() as GameObject;
            m_MScrollView = ui.CurrentObject() as MScrollView;
            m_Content_RectTransform = ui.CurrentObject() as RectTransform;
            m_MScrollView_RectTransform = ui.CurrentObject() as RectTransform;
        }
        
        /// <summary>
        /// Each button already sits in ButtonList, so AddButtonListener only rewires its click
        /// handler and adds nothing.
        /// </summary>
        private void RegisterButton()
        {
            var ui = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = ui.ButtonList;
            for (int i = ButtonList.Count-1; i >=0; i--)
            {
                MButton _item = ButtonList[i];
                AddButtonListener(_item); 
            }
        }
        
        /// <summary>
        /// Iterates backwards because RemoveButtonListener removes the current button from
        /// ButtonList, and a forward loop would skip elements. Clear and TrimExcess then drop
        /// anything left and release the spare capacity.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count-1; i >=0; i--)
            {
                MButton _item = ButtonList[i];
                RemoveButtonListener(_item);   
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
        
        /// <summary>
        /// The Contains check keeps ButtonList free of duplicates. Removing all listeners before
        /// adding OnButtonClick means calling this twice for one button still leaves a single
        /// handler.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if(mButton != null)
            {
                if (ButtonList.Contains(mButton) == false)
                {
                    ButtonList.Add(mButton);
                }
                
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if(mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        
        /// <summary>
        /// Order matters: InitUi assigns the fields that every later step reads, and SetView
        /// measures the item prefab whose width RefreshDataInfo later uses for the slider and
        /// scroll math.
        /// </summary>
        protected void Awake()
        {
            InitUi();
            RegisterEventHandler();
            RegisterButton();
            InitView();
            SetView();
        }

        /// <summary>
        /// The list and slider are only set up once the open-pass event reaches RefreshDataInfo.
        /// The other handlers patch the buttons, the preview item, the VIP label or the bubble.
        /// </summary>
        public void RegisterEventHandler(){
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPEACH_OPENBATTLEPASS, new EventCenter.EventNoneHandler(RefreshDataInfo));
            EventCenter.Instance.Register(UIEventType.UI_FIREPASS_GETSINGLEREWARD, new EventCenter.EventObjectHandler(GetSingleReward));
            EventCenter.Instance.Register(UIEventType.UI_FIREPASS_GETALLREWARD, new EventCenter.EventNoneHandler(GetAllReward));
            EventCenter.Instance.Register(UIEventType.UI_STORE_PAY_SUCCESS, new EventCenter.EventNoneHandler(RechargeSuccess));
            EventCenter.Instance.Register(UIEventType.UI_VIPSTATE_REFRESH, new EventCenter.EventNoneHandler(RechargeVipState));
            EventCenter.Instance.Register(UIEventType.UI_FIREPASS_CLICKITEM, new EventCenter.EventIntHandler(ResetBubble));
        }

        /// <summary>
        /// Mirrors RegisterEventHandler event for event, passing new delegates built from the same
        /// methods; C# delegates with the same method and target compare equal.
        /// </summary>
        public void UnRegisterEventHandler(){
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPEACH_OPENBATTLEPASS, new EventCenter.EventNoneHandler(RefreshDataInfo));
            EventCenter.Instance.Unregister(UIEventType.UI_FIREPASS_GETSINGLEREWARD, new EventCenter.EventObjectHandler(GetSingleReward));
            EventCenter.Instance.Unregister(UIEventType.UI_FIREPASS_GETALLREWARD, new EventCenter.EventNoneHandler(GetAllReward));
            EventCenter.Instance.Unregister(UIEventType.UI_STORE_PAY_SUCCESS, new EventCenter.EventNoneHandler(RechargeSuccess));
            EventCenter.Instance.Unregister(UIEventType.UI_VIPSTATE_REFRESH, new EventCenter.EventNoneHandler(RechargeVipState));
            EventCenter.Instance.Unregister(UIEventType.UI_FIREPASS_CLICKITEM, new EventCenter.EventIntHandler(ResetBubble));
        }
        
        /// <summary>
        /// Tears down in reverse of Awake: button handlers, then event subscriptions, then
        /// FireBattlePassMgr.ClearData.
        /// </summary>
        protected void OnDestroy()
        {
            UnRegisterButton();
            UnRegisterEventHandler();
            MonoSingleton<FireBattlePassMgr>.Instance.ClearData();
        }

        /// <summary>
        /// Only reacts while the buy window is open, so a payment made elsewhere does nothing here.
        /// It closes the buy window; in pop mode it also closes the pass view and sends
        /// UI_PUSH_WINDOW_CLOSED, and otherwise it requests fresh pass info.
        /// </summary>
        private void RechargeSuccess()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UZhouNianBattlePassBuy>())
            {
                GameCommon.ShowTips("充值成功");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UZhouNianBattlePassBuy>();
                if (MonoSingleton<FireBattlePassMgr>.Instance.IsPopMode())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ZhouNianBattlePassView316>();
                    EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
                    return;
                }
                MonoSingleton<FireBattlePassMgr>.Instance.SendReqFireBattlePassInfo();
            }
        }

        private void InitView()
        {
            m_ItemRewardBig_ItemRewardFirePass.InitUi();
        }

        private void SetView()
        {
            InitScrollableView();
        }

        private void OnButtonClick(MButton mButton)
        {
            if (mButton == null) return;
            // Clicks are ignored while the intro scroll runs; isShowingAnimation is set back to
            // false once it ends.
            if (isShowingAnimation) return;
            if (mButton.HasBeenClicked()) return;

            // Every click that passes the guards hides the tips bubble before acting.
            GameObjectEx.SetActiveEx(m_BubbleTips_GameObject, false);

            switch (mButton.eventID)
            {
                case (int)MButtonEventID._getAllBtnReward:
                {
                    MonoSingleton<FireBattlePassMgr>.Instance.SendReqAllReward();
                    break;
                }
                case (int)MButtonEventID._buyCommonBtn:
                {
                    //打开购买界面
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UZhouNianBattlePassBuy>();
                    break;
                }
                case (int)MButtonEventID._detailBtn:
                {
                    // Opens the detail window and, in its open callback, hands it the VIP bonus
                    // list before InitContent; the list is null when no pass data is loaded. An
                    // analytics event is sent afterwards.
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameDetailView>(delegate(UIBaseView view)
                    {
                        (view as UITurntableGameDetailView).vipBonusList = MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult?.vipRewardK;
                        (view as UITurntableGameDetailView).InitContent();
                    });
                    var args1 = new string[] { "card1", "vip" };
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "fireworks", args1);
                    break;
                }
            }
        }

        private void InitScrollableView()
        {
            // Replaces the default width of 120 with the prefab's real width for all later layout
            // math. The root2 node of the preview item is looked up only while the cached
            // reference is null, so repeated calls keep the first result.
            loopItem_width = m_ItemRewardFirePass_GameObject.GetComponent<RectTransform>().sizeDelta.x;
            GameObject item;
            if (m_ItemRewardBigReward_GameObject == null &&
                m_ItemRewardBig_ItemRewardFirePass.GetComponent<UIRuntimeComponents>().TryGetComponentByName<GameObject>("root2", out item))
            {
                m_ItemRewardBigReward_GameObject = item;
            }
        }

        /// <summary>
        /// Called by the looped scroll view with an item GameObject and its index. The index is
        /// zero-based and levels start at 1, so item 0 shows level 1.
        /// </summary>
        private void RefreshRewardItem(MScrollView.ItemInfo itemInfo)
        {
            var itemGo = itemInfo.itemGO;
            var index = itemInfo.itemIndex;
            var item = GameObjectEx.TryAddComponent<ItemRewardFirePass>(itemGo);
            item.InitUi();
            itemGo.SetActive(true);
            item.SetData(index + 1);
        }
        
        /// <summary>
        /// Rebuilds the screen from FireBattlePassMgr in this order: VIP label, slider, looped
        /// list, button states, preview item and scroll position.
        /// </summary>
        private void RefreshDataInfo()
        {
            RechargeVipState();
            var maxLevel = MonoSingleton<FireBattlePassMgr>.Instance.GetCurrentLevel();
            var maxLevel_last = MonoSingleton<FireBattlePassMgr>.Instance.GetLastLevel();
            // The slider is set directly when the experience is unchanged since the last recorded
            // value, or when the last level was already the maximum. Otherwise it starts at the
            // last progress and animates to the current one.
            if (MonoSingleton<FireBattlePassMgr>.Instance.GetExp() == MonoSingleton<FireBattlePassMgr>.Instance.GetLastExp() 
                || maxLevel_last == MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel())
            {
                if (maxLevel == MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel())
                {
                    m_expSlider_Slider.value = 1;
                }
                else
                {
                    // Progress covers the whole pass: the levels already done plus the fraction of
                    // the current level, divided by max-1 gaps. For example, max 10, level 3, exp
                    // 250, rewards[2].exp 200 and rewards[3].deltaExp 100 give (2 + 50/100) / 9 ≈
                    // 0.28.
                    var value =( (maxLevel-1) * 1.0f + (MonoSingleton<FireBattlePassMgr>.Instance.GetExp() - (maxLevel==0?0:MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[maxLevel-1].exp)) * 1.0f / 
                                 MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[maxLevel].deltaExp)
                                / (MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel() - 1);
                    m_expSlider_Slider.value = value;
                }
            }
            else
            {
                // Same formula with the last recorded level and experience, so the bar first shows
                // where it stood before.
                var value = ((maxLevel_last - 1) * 1.0f + (MonoSingleton<FireBattlePassMgr>.Instance.GetLastExp() - 
                                                           (maxLevel_last==0?0:MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[maxLevel_last-1].exp)) * 1.0f / 
                             MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[maxLevel_last].deltaExp) / (MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel()- 1);
                m_expSlider_Slider.value = value;
                
                // After half a second the bar tweens over 0.5 s to the current progress. The Unity
                // null check on the slider skips the tween if the view was destroyed during the
                // delay.
                GameCommon.DelayExecute(0.5f, args =>
                {
                    if (maxLevel == MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel())
                    {
                        m_expSlider_Slider.DOValue(1, 0.5f);
                    }

                    else if (m_expSlider_Slider)
                    {
                        var _value = ((maxLevel - 1) * 1.0f + (MonoSingleton<FireBattlePassMgr>.Instance.GetExp() - 
                                                               (maxLevel==0?0:MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[maxLevel-1].exp)) * 1.0f / 
                                      MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[maxLevel].deltaExp) / (MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel()- 1);
                        m_expSlider_Slider.DOValue(_value, 0.5f);
                    }

                });
            }

            var loopItemTotal = MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel();
            // One looped item per level, each filled by RefreshRewardItem. The scroll listener is
            // removed before it is added, so repeated refreshes do not stack it.
            m_MScrollView.InitForLoop(m_ItemRewardFirePass_GameObject, 1, loopItemTotal, RefreshRewardItem);
            m_MScrollView.onValueChanged.RemoveListener(ScrollValueChange);
            m_MScrollView.onValueChanged.AddListener(ScrollValueChange);

            // The slider width is n-1 item widths and it is offset by half an item. For example,
            // 10 levels at 120 give a width of 1080 placed 60 in, the distance between the centres
            // of the first and last items.
            m_expSlider_RectTransform.sizeDelta = new Vector2(loopItemTotal * loopItem_width - loopItem_width, m_expSlider_RectTransform.sizeDelta.y);
            m_expSlider_RectTransform.localPosition = new Vector2(loopItem_width / 2, m_expSlider_RectTransform.localPosition.y);
            
            // HasNotGetReward also returns index, which drives the scroll targets below. The
            // claim-all button and its red dot share hasReward, and the buy button hides once
            // GetUnlockState is true.
            var hasReward = MonoSingleton<FireBattlePassMgr>.Instance.HasNotGetReward(out var index);
            m_getAllBtnReward_GameObject.SetActive(hasReward);
            m_rewardBtnRedPoint_GameObject.SetActive(hasReward);
            var state = MonoSingleton<FireBattlePassMgr>.Instance.GetUnlockState();
            m_buyCommonBtn_GameObject.SetActive(!state);
            // When exceededReward has a non-zero count, the preview item switches on its root2 and
            // final-reward nodes and shows that count. Each node is looked up by name and skipped
            // if it is not found.
            if (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult != null &&
                MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.exceededReward.count!=0 &&
                m_ItemRewardBig_ItemRewardFirePass)
            {
                var funComponent = m_ItemRewardBig_ItemRewardFirePass.GetComponent<UIRuntimeComponents>();
                if (funComponent.TryGetComponentByName<GameObject>("root2", out var root2))
                {
                    GameObjectEx.SetActiveEx(root2, true);
                }
                if (funComponent.TryGetComponentByName<GameObject>("finalRewardGo", out var finalRewardGo))
                {
                    GameObjectEx.SetActiveEx(finalRewardGo, true);
                }
                if (funComponent.TryGetComponentByName<Text>("finalRewardTipTxt", out var finalRewardTipTxt))
                {
                    finalRewardTipTxt.text = "目前累计";
                }
                if (funComponent.TryGetComponentByName<Text>("finalRewardNumTxt", out var finalRewardNumTxt))
                {
                    finalRewardNumTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.exceededReward.count);
                }
            }
            
            //滑动到当前奖励领取层数
            var posX = 0f;
            // Normalized scroll position that leaves two items before index. For example, index 5,
            // width 120, content 1200 and viewport 600 give 3*120/600 = 0.6; the result is capped
            // at 1 for levels near the end.
            posX = ((index - 2 > 0 ? index - 2 : 0) * loopItem_width) / (m_Content_RectTransform.sizeDelta.x - m_MScrollView_RectTransform.sizeDelta.x);
            posX = CommonTools.MathMin(posX, 1);
            
            m_ItemRewardBig_GameObject.SetActive(true);
            // The intro scroll runs on the first open only; later refreshes scroll to the
            // claimable level.
            if (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult != null 
                && MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.firstOpen)
            {
                // Jumps near the end and scrolls to the second-last item in 0.15 s. After 0.5 s it
                // scrolls back to the first item over 1 s, and clicks are blocked for that second.
                m_MScrollView.horizontalNormalizedPosition = 0.8f;
                m_MScrollView.ScrollToForLoop(loopItemTotal - 1 - 1, 0.15f);
                Timer.DelayCallBack(0.5f, objects =>
                {
                    isShowingAnimation = true;
                    m_MScrollView.ScrollToForLoop(0, 1);
                    Timer.DelayCallBack(1f, o =>
                    {
                        isShowingAnimation = false;
                    });
                    
                });
                // Clearing firstOpen on the manager's result object keeps later refreshes from
                // replaying the intro.
                MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.firstOpen = false;
            }
            else
            {
                // Scrolls so that two items precede the target, for example index 5 scrolls to
                // item 3. At index 1 or less the list stays where it is.
                if (index > 1)
                {
                    m_MScrollView.ScrollToForLoop(index - 2, 0.5f);
                }
            }
            // Sets the preview item from the computed position without waiting for a scroll event.
            ShowItemRewardBig(posX);
        }
        /// <summary>
        /// Previous horizontal scroll position, used only to tell the scroll direction.
        /// </summary>
        float oldDir;

        private void ScrollValueChange(Vector2 ve2)
        {
            // The preview item follows every scroll change.
            ShowItemRewardBig(ve2.x);

            // Moving right to 0.98 or beyond shows the preview's root2 node, and moving left below
            // 0.98 hides it. isShowRewardBig stops repeated SetActive calls while the position
            // stays on one side.
            if (ve2.x - oldDir >= 0)
            {
                if (ve2.x >= 0.98f && !isShowRewardBig)
                {
                    m_ItemRewardBigReward_GameObject.SetActive(true);
                    isShowRewardBig = true;
                }
            }
            else
            {
                if (ve2.x - oldDir < 0 && ve2.x < 0.98f && isShowRewardBig)
                {
                    m_ItemRewardBigReward_GameObject.SetActive(false);
                    isShowRewardBig = false;
                }
            }

            oldDir = ve2.x;
            // Any scroll hides the tips bubble.
            if (m_BubbleTips_GameObject.activeSelf)
            {
                GameObjectEx.SetActiveEx(m_BubbleTips_GameObject,false);
            }
        }

        bool isShowRewardBig;
        bool isShowingAnimation;
        private GameObject m_ItemRewardBigReward_GameObject;

        /// <summary>
        /// count is how many item widths fit from the content's start to the viewport's right edge.
        /// level rounds count down to a multiple of total and adds total; with total 5, count 7
        /// gives 10 and count 10 gives 15. The result is then capped at the max level.
        /// </summary>
        private void ShowItemRewardBig(float x)
        {
            if (m_ItemRewardBig_ItemRewardFirePass != null)
            {
                Vector2 tempViewportSize = m_MScrollView_RectTransform.sizeDelta;
                int count = Convert.ToInt32(Math.Floor((x * (m_Content_RectTransform.sizeDelta.x - tempViewportSize.x) + tempViewportSize.x) / loopItem_width));
                var total = m_Content_RectTransform.childCount - 1;
                var level = count/total* total + total;
                level = CommonTools.MathMin(level, MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel());
                m_ItemRewardBig_ItemRewardFirePass.SetData(level);
            }
        }
        /// <summary>
        /// Used until InitScrollableView measures the prefab.
        /// </summary>
        private float loopItem_width = 120;

        /// <summary>
        /// Refreshes the claim-all button and red dot from the manager. The preview is redrawn only
        /// when it shows the level just claimed; result.index is zero-based while levels start at
        /// 1.
        /// </summary>
        private void GetSingleReward(object ob)
        {
            var result = ob as FireBattlePassGetSingleRewardPackageResult;
            var hasReward = MonoSingleton<FireBattlePassMgr>.Instance.HasNotGetReward(out var index);
            m_getAllBtnReward_GameObject.SetActive(hasReward);
            m_rewardBtnRedPoint_GameObject.SetActive(hasReward);
            
            if (result != null && m_ItemRewardBig_ItemRewardFirePass.GetLevel() == result.index+1)
            {
                m_ItemRewardBig_ItemRewardFirePass.SetData(m_ItemRewardBig_ItemRewardFirePass.GetLevel());
            }
        }

        /// <summary>
        /// After everything is claimed, the claim-all button and red dot are hidden and the preview
        /// is redrawn at its current level.
        /// </summary>
        private void GetAllReward()
        {
            m_getAllBtnReward_GameObject.SetActive(false);
            m_rewardBtnRedPoint_GameObject.SetActive(false);
            
            m_ItemRewardBig_ItemRewardFirePass.SetData(m_ItemRewardBig_ItemRewardFirePass.GetLevel());
        }

        /// <summary>
        /// The icon path and the bonus percentage both use PrivilegeLevel as the key into
        /// vipRewardK. When the pass result or the list is null, the percentage is left blank.
        /// </summary>
        private void RechargeVipState()
        {
            GameCommon.LoadImage(m_vipImg_Image, $"UI/Atlas/privilege/vip_icon_{MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel}.png");
            m_vipTxt_Text.text = $"特权加赠<color=#faec5d>{MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult?.vipRewardK?[MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel]}%</color>";
        }

        /// <summary>
        /// A value of 1 shows the bubble at the manager's tipsPos with the tipped item's image,
        /// name and description; the name and description keep their old text if the config lacks
        /// them. A value of 2 opens the buy window, and any other value hides the bubble.
        /// </summary>
        private void ResetBubble(int isOpen)
        {
            switch (isOpen)
            {
                case 1:
                    GameObjectEx.SetActiveEx(m_BubbleTips_GameObject,true);
                    m_BubbleTips_GameObject.GetComponent<RectTransform>().position = MonoSingleton<FireBattlePassMgr>.Instance.tipsPos;
                    var itemId = MonoSingleton<FireBattlePassMgr>.Instance.TipsItemIdInfo;
                    if (itemId != null)
                    {
                        GameCommon.LoadImageByItemId(m_tips_img_reward_Image, "item", itemId.itemId, 
                            "imagePath");
                        if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var mapItem, itemId.itemId))
                        {
                            if (mapItem.TryGetString(out var value, "name"))
                            {
                                m_bubbleTips_text_name_Text.text = value;
                            }

                            if (mapItem.TryGetString(out var value1,"desc"))
                            {
                                m_bubbleTips_text_des_Text.text = value1;
                            }
                        }
                    }
                    
                    break;
                case 2:
                    //打开购买界面
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UZhouNianBattlePassBuy>();
                    break;
                default:
                    GameObjectEx.SetActiveEx(m_BubbleTips_GameObject,false);
                    break;
            }
        }
    }
}
