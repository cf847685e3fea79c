/*
 * Drives a horizontally scrolling reward track that has one slot per level. Awake binds the
 * controls in a fixed order, builds a pool of ten item views, and subscribes to event-center
 * events and button clicks. Nothing shows until the data-refresh event arrives. RefreshDataInfo
 * then sets the experience bar, sizes the content panel to the level count, binds the pooled items
 * around the first unclaimed level and scrolls there, with a one-time intro animation. While the
 * user scrolls, ScrollValueChange moves pooled items that leave the view ten slots over and
 * rebinds them, and it updates the large milestone item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using QFramework;
using TMPro;
using EvmeTia;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIXiandanBattlePassView : DDZMonoBehaviour
    {
        /// <summary>
        /// Buttons whose clicks go to OnButtonClick. RegisterButton replaces this with the list
        /// from UIRuntimeComponents, so the later Add, Remove and Clear calls act on that same list
        /// object.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        
        #region Object控件
        public GameObject m_getAllBtnReward_GameObject; //GameObject : m_getAllBtnReward
        public GameObject m_buyCommonBtn_GameObject; //GameObject : m_buyCommonBtn
        public Slider m_expSlider_Slider; //Slider : m_expSlider
        public RectTransform m_itemRewardPanel_RectTransform; //RectTransform : m_itemRewardPanel
        public RectTransform m_listReward_RectTransform; //RectTransform : m_listReward
        public RectTransform m_rewardPanel_RectTransform; //RectTransform : m_rewardPanel
        public RectTransform m_expSlider_RectTransform; //RectTransform : m_expSlider
        public GameObject m_ItemRewardBig_GameObject; //GameObject : m_ItemRewardBig
        public GameObject m_rewardBtnRedPoint_GameObject; //GameObject : m_rewardBtnRedPoint
        public ItemRewardFirePass m_ItemRewardBig_ItemRewardFirePass; //GameObject : m_ItemRewardBig
        public Image m_vipImg_Image; //Image : m_vipImg
        public Text m_vipTxt_Text; //Text : m_vipTxt
        public GameObject m_BubbleTips_GameObject; //GameObject : m_BubbleTips
        public Image m_tips_img_reward_Image; //Image : tips_img_reward
        public Text m_bubbleTips_text_name_Text; //Text : m_bubbleTips_text_name
        public Text m_bubbleTips_text_des_Text; //Text : m_bubbleTips_text_des
        public GameObject m_ItemRewardFirePass_GameObject; //GameObject : m_ItemRewardFirePass
        /// <summary>
        /// Pool of reusable reward item views, created once in InitScrollview. Each item sits at x
        /// = (level - 1) * loopItem_width for the level it currently shows.
        /// </summary>
        private List<ItemRewardFirePass> loopItems = new List<ItemRewardFirePass>();
        /// <summary>
        /// Pool size, and also the recycling step: an item that scrolls out jumps this many slots
        /// and this many levels. ShowItemRewardBig rounds levels up to multiples of it.
        /// </summary>
        private int loopItemCount = 10;
        /// <summary>
        /// Width of one level slot in panel units. InitScrollview overwrites it with the template's
        /// sizeDelta.x, so 120 only holds before that call.
        /// </summary>
        private float loopItem_width = 120;
        /// <summary>
        /// Remembers whether the big item's extra reward object is shown, so SetActive runs once
        /// per crossing of the 0.98 threshold.
        /// </summary>
        private bool isShowRewardBig = false;
        private ScrollRect m_listReward_ScrollRect;
        /// <summary>
        /// True during the first-open intro scroll. OnButtonClick ignores every click while it is
        /// set.
        /// </summary>
        private bool isShowingAnimation;
        /// <summary>
        /// Horizontal normalized position from the previous scroll callback. Comparing it with the
        /// new value gives the scroll direction.
        /// </summary>
        private float oldDir;
        /// <summary>
        /// The "root2" child of the big reward item, looked up once in InitScrollview and toggled
        /// near the end of the track.
        /// </summary>
        private GameObject m_ItemRewardBigReward_GameObject;
        #endregion
    
        /// <summary>
        /// Values carried in MButton.eventID. OnButtonClick casts to this enum, and any value not
        /// listed does nothing.
        /// </summary>
        private enum MButtonEventID
        {
            _getAllBtnReward = 1,
            _buyCommonBtn = 2,
            _detailBtn = 3,
        }
    
        /// <summary>
        /// Reads the controls in order after Reset by calling CurrentObject in turn, so the
        /// assignment order must match the order stored in UIRuntimeComponents. An `as` cast to the
        /// wrong type yields null rather than throwing.
        /// </summary>
        public void InitUi()
        {
            var components= gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();
            m_getAllBtnReward_GameObject = components.CurrentObject() as GameObject;
            m_buyCommonBtn_GameObject = components.CurrentObject() as GameObject;
            m_expSlider_Slider = components.CurrentObject() as Slider;
            m_itemRewardPanel_RectTransform = components.CurrentObject() as RectTransform;
            m_listReward_RectTransform = components.CurrentObject() as RectTransform;
            m_rewardPanel_RectTransform = components.CurrentObject() as RectTransform;
            m_expSlider_RectTransform = components.CurrentObject() as RectTransform;
            m_ItemRewardBig_GameObject = components.CurrentObject() as GameObject;
            m_rewardBtnRedPoint_GameObject = components.CurrentObject() as GameObject;
            m_ItemRewardBig_ItemRewardFirePass = components.CurrentObject() as ItemRewardFirePass;
            m_vipImg_Image = components.CurrentObject() as Image;
            m_vipTxt_Text = components.CurrentObject() as Text;
            m_BubbleTips_GameObject = components.CurrentObject() as GameObject;
            m_tips_img_reward_Image = components.CurrentObject() as Image;
            m_bubbleTips_text_name_Text = components.CurrentObject() as Text;
            m_bubbleTips_text_des_Text = components.CurrentObject() as Text;
            m_ItemRewardFirePass_GameObject = components.CurrentObject() as GameObject;
        }

        /// <summary>
        /// AddButtonListener only appends buttons it does not already hold, so walking this same
        /// list never changes its count.
        /// </summary>
        void RegisterButton()
        {
            UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = components.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Walks backwards because RemoveButtonListener removes each button from ButtonList during
        /// the loop; a forward loop would skip every other entry.
        /// </summary>
        void UnRegisterButton()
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
        /// Listeners are cleared before OnButtonClick is added, so registering the same button
        /// twice does not make one click fire twice.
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
        /// Clears listeners through onClick rather than MButton.RemoveAllListeners, then drops the
        /// button from the list.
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
        /// InitUi must run first because InitView and SetView use the fields it binds. SetView only
        /// builds the pool; levels are bound later, when FireBattlePassDataRefresh triggers
        /// RefreshDataInfo.
        /// </summary>
        protected void Awake()
        {
            InitUi();
            InitView();
            RegisterEventHandler();
            RegisterButton();
            SetView();
        }

        /// <summary>
        /// Each Register here has a matching Unregister in UnRegisterEventHandler. Keep the two in
        /// step, or a destroyed view keeps receiving events.
        /// </summary>
        public void RegisterEventHandler()
        {
            // 数据刷新
            EventCenter.Instance.Register(DDZEvent.EventList.FireBattlePassDataRefresh, RefreshDataInfo);
            // 领取单个奖励
            EventCenter.Instance.Register(DDZEvent.EventList.FireBattlePassGetSingleReward, GetSingleReward);
            // 领取全部奖励
            EventCenter.Instance.Register(DDZEvent.EventList.FireBattlePassGetAllReward, GetAllReward);
            // 充值成功回调
            EventCenter.Instance.Register(DDZEvent.EventList.RechargeSuccess, RechargeSuccess);
            // 更改刷新数据
            EventCenter.Instance.Register(DDZEvent.EventList.ModifyLocalUserInfoData, RechargeVipState);
            // 设置按钮出现与否
            EventCenter.Instance.Register(DDZEvent.EventList.ResetBubble, ResetBubble);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(DDZEvent.EventList.FireBattlePassDataRefresh, RefreshDataInfo);
            // 领取单个奖励
            EventCenter.Instance.Unregister(DDZEvent.EventList.FireBattlePassGetSingleReward, GetSingleReward);
            // 领取全部奖励
            EventCenter.Instance.Unregister(DDZEvent.EventList.FireBattlePassGetAllReward, GetAllReward);
            // 充值成功回调
            EventCenter.Instance.Unregister(DDZEvent.EventList.RechargeSuccess, RechargeSuccess);
            // 更改刷新数据
            EventCenter.Instance.Unregister(DDZEvent.EventList.ModifyLocalUserInfoData, RechargeVipState);
            // 设置按钮出现与否
            EventCenter.Instance.Unregister(DDZEvent.EventList.ResetBubble, ResetBubble);
        }

        /// <summary>
        /// Releases the buttons and the events, then asks the manager to clear its battle-pass
        /// data.
        /// </summary>
        protected void OnDestroy()
        {
            UnRegisterButton();
            UnRegisterEventHandler();
            MonoSingleton<FireBattlePassMgr>.Instance.ClearData();
        }

        
        /// <summary>
        /// 充值成功弹出界面
        /// </summary>
        public void RechargeSuccess()
        {
            // Acts only while the purchase window is open, so recharge events from anywhere else
            // are ignored here. In pop mode it also closes the 312 window and broadcasts
            // UpdateWindowList; otherwise it asks the manager to request the info again.
            if (DDZUIMgr.Instance.GetWindowActive<UIXianDanBattlePassBuy>())
            {
                GameCommon.ShowTips("充值成功");
                DDZUIMgr.Instance.CloseWindow<UIXianDanBattlePassBuy>(true);
                //四选一弹窗需要关闭全部
                if (MonoSingleton<FireBattlePassMgr>.Instance.IsPopMode())
                {
                    DDZUIMgr.Instance.CloseWindow<UIXiandanBattlePassView312>(true);
                    EventCenter.Instance.SendEvent(DDZEvent.EventList.UpdateWindowList);
                }
                //刷新这个界面显示数据
                else
                {
                    MonoSingleton<FireBattlePassMgr>.Instance.SendReqFireBattlePassInfo();
                }
            }
        }

        public void InitView()
        {
            m_ItemRewardBig_ItemRewardFirePass.InitUi();
        }

        private void SetView()
        {
            InitScrollview();
        }

        /// <summary>
        /// Rejects null buttons, clicks during the intro animation, and clicks that HasBeenClicked
        /// reports. It then hides the bubble tip before dispatching on eventID.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (ReferenceEquals(mButton, null) || isShowingAnimation)
            {
                return;
            }

            if (mButton.HasBeenClicked())
            {
                return;
            }

            m_BubbleTips_GameObject.SetActiveEx(false);
            var eventID = mButton.eventID;
            switch ((MButtonEventID)eventID)
            {
                case MButtonEventID._getAllBtnReward:
                {
                    MonoSingleton<FireBattlePassMgr>.Instance.SendReqAllReward();
                }
                    break;
                case MButtonEventID._buyCommonBtn:
                {
                    DDZUIMgr.Instance.OpenWindow<UIXianDanBattlePassBuy>();
                }
                    break;
                case MButtonEventID._detailBtn:
                {
                    // The detail window gets the VIP bonus list before InitContent is called. The
                    // null-conditional passes null if no reward package has been received yet.
                    DDZUIMgr.Instance.OpenWindow<UITurntableGameDetailView>((view) =>
                    {
                        var componentsView =((UITurntableGameDetailView) view);
                        componentsView.vipBonusList = MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult?.vipRewardK;
                        componentsView.InitContent();
                    });
                    // Sends an analytics event for opening the VIP detail.
                    var param = new string[]{"card1","vip"};
                    GAManager.Instance.track(GAManager.EventType.game,"fireworks",param);
                }
                    break;
            }
        }

        private void InitScrollview()
        {
            // Slot width comes from the template prefab, so all later layout math follows its
            // size.
            loopItem_width = m_ItemRewardFirePass_GameObject.GetComponent<RectTransform>().sizeDelta.x;
            m_itemRewardPanel_RectTransform.anchoredPosition = Vector2.zero;
            // Builds the pool only once, so later calls do not add more clones. Each clone keeps
            // its world position when parented and is then given unit scale and a slot at i *
            // width. RefreshDataInfo moves the clones to their real level positions.
            if (loopItems.Count == 0)
            {
                for (int i = 0; i < loopItemCount; i++)
                {
                    GameObject item = GameObject.Instantiate(m_ItemRewardFirePass_GameObject, m_rewardPanel_RectTransform, true);
                    item.transform.localScale = Vector3.one;
                    item.transform.localPosition = new Vector3(i * loopItem_width, 0, 0);
                    ItemRewardFirePass itemRewardFirePass = item.AddComponent<ItemRewardFirePass>();
                    itemRewardFirePass.InitUi();
                    loopItems.Add(itemRewardFirePass);
                    item.SetActive(true);
                }
            }

            GameObject tempGo;
            // Caches the big item's "root2" child on the first successful lookup, and retries on
            // later calls while it is still missing.
            if (ReferenceEquals(m_ItemRewardBigReward_GameObject, null) 
                && m_ItemRewardBig_ItemRewardFirePass.GetComponent<UIRuntimeComponents>().TryGetComponentByName("root2", out tempGo))
            {
                m_ItemRewardBigReward_GameObject = tempGo;
            }
        }
        
        /// <summary>
        /// 刷新数据信息
        /// </summary>
        public void RefreshDataInfo()
        {
            // The slider maps progress over the whole track as ((level - 1) + fraction of the
            // current level) / (maxLevel - 1). For example, with max 31, level 5, exp 250,
            // rewards[4].exp 200 and rewards[5].deltaExp 100, the value is (4 + 0.5) / 30 = 0.15.
            // At level 0 the base exp is 0.
            RechargeVipState();
            var tempLevel = MonoSingleton<FireBattlePassMgr>.Instance.GetCurrentLevel();
            var tempMaxLevel = MonoSingleton<FireBattlePassMgr>.Instance.GetLastLevel();
            //经验条设置
            if ((MonoSingleton<FireBattlePassMgr>.Instance.GetExp() == MonoSingleton<FireBattlePassMgr>.Instance.GetLastExp())
                || tempMaxLevel == MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel())
            {
                // This branch sets the bar directly. It is taken when the exp has not changed
                // since the last stored value, or when the last level was already the max.
                if (tempLevel == MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel())
                {
                    m_expSlider_Slider.value = 1;
                }
                else
                {
                    float tempValue = ((tempLevel - 1) * 1f +
                                                 (MonoSingleton<FireBattlePassMgr>.Instance.GetExp() -
                                                  (tempLevel == 0 ? 0 : MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[tempLevel - 1].exp)) * 1f /
                                                 MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[tempLevel].deltaExp) /
                                                 (MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel() - 1);
                    m_expSlider_Slider.value = tempValue;
                }
            }
            else
            {
                // Otherwise the bar first shows the previous level and exp, so the delayed tween
                // below can animate from the old progress to the new one.
                float tempValue = ((tempMaxLevel - 1) * 1f +
                                                 (MonoSingleton<FireBattlePassMgr>.Instance.GetLastExp() -
                                                  (tempMaxLevel == 0
                                                      ? 0
                                                      : MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult
                                                          .rewards[tempMaxLevel - 1].exp)) * 1f /
                                                 MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[tempMaxLevel].deltaExp) /
                                                (MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel() - 1);
                m_expSlider_Slider.value = tempValue;
                GameCommon.DelayExecute(0.5f,args =>
                {
                    // Runs 0.5 s later and tweens over 0.5 s, to full at the max level or else to
                    // the same formula with the current level and exp. The Unity null check in the
                    // else branch skips the tween if the slider was destroyed during the delay.
                    if (tempLevel == MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel())
                    {
                        m_expSlider_Slider.DOValue(1, 0.5f);
                    }

                    else if (m_expSlider_Slider)
                    {
                        float targetValue = ((tempLevel - 1) * 1f + (MonoSingleton<FireBattlePassMgr>.Instance.GetExp() - (tempLevel == 0 ? 0 : MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[tempLevel - 1].exp)) * 1f /
                            MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[tempLevel].deltaExp) / (MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel() - 1);
                        m_expSlider_Slider.DOValue(targetValue, 0.5f);
                    }
                    
                });
            }
            

            var maxLv = MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel();
            // The panel holds one slot per level. The slider is one slot shorter and shifted half
            // a slot, so it runs from the centre of the first slot to the centre of the last. With
            // 30 levels and width 120, the panel is 3600 wide and the slider is 3480 wide,
            // starting at x 60.
            m_itemRewardPanel_RectTransform.sizeDelta = new Vector2(maxLv * loopItem_width, m_itemRewardPanel_RectTransform.sizeDelta.y);
            m_expSlider_RectTransform.sizeDelta = new Vector2(maxLv * loopItem_width - loopItem_width, m_expSlider_RectTransform.sizeDelta.y);

            //scrollView设置
            m_itemRewardPanel_RectTransform.anchoredPosition = Vector2.zero;
            m_expSlider_RectTransform.localPosition =new Vector2(loopItem_width / 2, m_expSlider_RectTransform.localPosition.y);

            // The first unclaimed level chooses which window of levels the pool shows. The same
            // result drives the claim-all button and its red dot.
            var showGetAllBtn = MonoSingleton<FireBattlePassMgr>.Instance.HasNotGetReward(out int currentNotGetRewardLv);
            m_getAllBtnReward_GameObject.SetActive(showGetAllBtn);
            m_rewardBtnRedPoint_GameObject.SetActive(showGetAllBtn);

            int minLv = 0;
            int maxLv2 = 0;
            // The window holds loopItemCount levels, starting at the unclaimed level and shifted
            // back so it never passes maxLv. With 30 levels and a pool of 10, unclaimed level 8
            // gives levels 8 to 17, and unclaimed level 25 gives 21 to 30.
            if (currentNotGetRewardLv <= maxLv - loopItemCount)
            {
                minLv = currentNotGetRewardLv;
                maxLv2 = currentNotGetRewardLv + loopItemCount - 1;
            }
            else
            {
                minLv = maxLv - loopItemCount + 1;
                maxLv2 = maxLv;
            }


            for (int i = minLv; i <= maxLv2; i++)
            {
                // Pool index is level - minLv. Position (level - 1) * width puts level 1 at x 0,
                // which lines up with the slider's half-slot offset.
                loopItems[i - minLv].SetData(i);
                loopItems[i - minLv].transform.localPosition = new Vector3((i - 1) * loopItem_width, 0, 0);
            }

            // Scroll target that puts the level two slots before the unclaimed one at the left
            // edge: (lv - 2) * width / (panel - viewport), capped at 1. With lv 8, width 120,
            // panel 3600 and viewport 720, this is 720 / 2880 = 0.25. Levels 0 and 1 keep the
            // target at 0.
            float scrollTo = 0;
            if (currentNotGetRewardLv > 1)
            {
                var tempExtraLength =(currentNotGetRewardLv - 2 > 0 ? currentNotGetRewardLv - 2 : 0) * loopItem_width;
                scrollTo = (float) (tempExtraLength / (m_itemRewardPanel_RectTransform.sizeDelta.x - m_listReward_RectTransform.sizeDelta.x));
                scrollTo = CommonTools.MathMin(scrollTo, 1f);
            }
            float detlaScrollTo = loopItem_width * 3 / (m_itemRewardPanel_RectTransform.sizeDelta.x - m_listReward_RectTransform.sizeDelta.x);

            m_listReward_ScrollRect = m_listReward_RectTransform.GetComponent<ScrollRect>();
            // Removing before adding keeps repeated refreshes from stacking ScrollValueChange
            // handlers.
            m_listReward_ScrollRect.onValueChanged.RemoveAllListeners();
            m_listReward_ScrollRect.onValueChanged.AddListener(ScrollValueChange);

            var show = MonoSingleton<FireBattlePassMgr>.Instance.GetUnlockState();
            // The buy button shows only while the manager reports the pass as locked.
            m_buyCommonBtn_GameObject.SetActive(!show);
            // When the package has a non-zero exceeded reward, the big item shows its "root2" and
            // final-reward objects along with the formatted accumulated count. Any child not found
            // by name is left as it is.
            if (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult !=
                null &&
                MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.exceededReward.count !=
                0 && m_ItemRewardBig_ItemRewardFirePass)
            {
                var root2Transform = m_ItemRewardBig_ItemRewardFirePass.GetComponent<UIRuntimeComponents>();
                GameObject tmp;
                if (root2Transform.TryGetComponentByName("root2", out tmp))
                {
                    tmp.SetActiveEx(true);
                }
                if (root2Transform.TryGetComponentByName("finalRewardGo", out tmp))
                {
                    tmp.SetActiveEx(true);
                }
                Text tmpTxt;
                if (root2Transform.TryGetComponentByName("finalRewardTipTxt", out tmpTxt))
                {
                    tmpTxt.text = "目前累计";
                }
                if (root2Transform.TryGetComponentByName("finalRewardNumTxt", out tmpTxt))
                {
                    tmpTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.exceededReward.count);
                }
            }

            m_ItemRewardBig_GameObject.SetActive(true);

            // On the first open it jumps to the end over 0.15 s, waits 0.5 s, scrolls back to the
            // start over 1 s, then after another 0.5 s eases to scrollTo over 0.3 s.
            // isShowingAnimation blocks clicks until that last tween finishes. Clearing firstOpen
            // makes this play once per package, and the return skips the normal positioning.
            if (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult != null &&
                MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.firstOpen)
            {
                //第一次打开动画
                m_listReward_ScrollRect.DOHorizontalNormalizedPos(1, 0.15f);
                Timer.DelayCallBack(0.5f, _ =>
                {
                    if (m_listReward_ScrollRect)
                    {
                        isShowingAnimation = true;
                        m_listReward_ScrollRect.DOHorizontalNormalizedPos(0, 1).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            m_listReward_ScrollRect.DOHorizontalNormalizedPos(scrollTo, 0.3f).SetEase(Ease.Linear).SetDelay(0.5f).OnComplete(() => { isShowingAnimation = false; });
                        });
                    }
                });
                MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.firstOpen = false;
                return;
            }
            // Normal open: the list starts at scrollTo - detlaScrollTo + 0.2 (0.325 in the
            // example) and tweens to scrollTo over 0.1 s. ShowItemRewardBig sets the milestone
            // item from the target position first.
            m_listReward_ScrollRect.normalizedPosition = new Vector2(scrollTo - detlaScrollTo + 0.2f, 0);
            ShowItemRewardBig(scrollTo);
            m_listReward_ScrollRect.DOHorizontalNormalizedPos(scrollTo, 0.1f);
        }
        /// <summary>
        /// scrollView滑动事件
        /// </summary>
        /// <param name="ve2"></param>
        private void ScrollValueChange(Vector2 ve2)
        {
            // tempX is each item's x as seen from the viewport, its local x plus the panel offset.
            // The direction comes from the change in normalized x since the last call.
            int loopCount = loopItems.Count;
            for (int i = 0; i < loopCount; i++)
            {
                ItemRewardFirePass itemRewardFirePass = loopItems[i];
                float tempX = itemRewardFirePass.transform.localPosition.x + m_itemRewardPanel_RectTransform.anchoredPosition.x;
                var temporaryLv = itemRewardFirePass.GetLevel();
                // When normalized x grows, an item more than two slots past the left edge jumps
                // ten slots right and takes level + 10, unless that passes the max. For example,
                // with width 120, a level 3 item at x 240 with the panel at -500 has tempX -260 ≤
                // -240, so it moves to x 1440 and shows level 13.
                if (ve2.x - oldDir > 0)
                {
                    //右滑动
                    if (tempX <= -loopItem_width * 2)
                    {
                        var temp = temporaryLv + 1 * loopItemCount;
                        if (temp >= 1 && temp <= MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel())
                        {
                            itemRewardFirePass.transform.localPosition = new Vector3(itemRewardFirePass.transform.localPosition.x + (loopItemCount * loopItem_width), 0, 0);
                            itemRewardFirePass.SetData(temp);
                        }
                    }
                }
                else
                {
                    //左滑动
                    if (tempX >= m_listReward_RectTransform.sizeDelta.x)
                    {
                        var temp = temporaryLv - 1 * loopItemCount;
                        if (temp >= 1)
                        {
                            if (temp <= MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel())
                            {
                                itemRewardFirePass.transform.localPosition = new Vector3(itemRewardFirePass.transform.localPosition.x - (loopItemCount * loopItem_width), 0, 0);
                                itemRewardFirePass.SetData(temp);
                            }
                        }
                    }
                }
            }

            //动态加载下一个节点
            ShowItemRewardBig(ve2.x);

            //最后加载大图
            if (ve2.x - oldDir >= 0)
		    {
			    if (ve2.x >= 0.98f && isShowRewardBig == false)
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
		    // Stored so the next callback can tell the direction.
		    oldDir = ve2.x;

		    // Any scroll movement dismisses an open bubble tip.
		    if (m_BubbleTips_GameObject.activeSelf)
		    {
		    	 m_BubbleTips_GameObject.SetActiveEx(false);
		    }
        }
        
        /// <summary>
        /// 显示最大节点
        /// </summary>
        /// <param name="x"></param>
        private void ShowItemRewardBig(float x)
        {
            if (m_ItemRewardBig_ItemRewardFirePass != null)
            {
                var root = m_ItemRewardBig_ItemRewardFirePass.GetComponent<UIRuntimeComponents>();
                Vector2 notShow = m_listReward_RectTransform.sizeDelta;
                // Finds the slot at the viewport's right edge, floor((x * (panel - viewport) +
                // viewport) / width), then rounds up to the next multiple of loopItemCount and
                // caps it at the max level. For example, x 0.25, panel 3600 and viewport 720 give
                // slot 12, and (12 / 10 + 1) * 10 = 20. An exact multiple such as 20 moves on to
                // 30.
                int currentLv = (Convert.ToInt32(Math.Floor((x * (m_itemRewardPanel_RectTransform.sizeDelta.x - notShow.x) + notShow.x) / loopItem_width)) / loopItemCount + 1) * loopItemCount;
                currentLv = CommonTools.MathMin(currentLv, MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel());
                m_ItemRewardBig_ItemRewardFirePass.SetData(currentLv);
            }
        }

        /// <summary>
        /// 领取单个奖励
        /// </summary>
        private void GetSingleReward(System.Object ob)
        {
            // A payload of any other type gives null; the claim-all button and red dot are still
            // refreshed from the manager. tempData.index is compared as index + 1 with the big
            // item's level, and on a match the item is rebound to the same level so it redraws its
            // claimed state.
            var tempData = ob as FireBattlePassGetSingleRewardPackageResult;
            var showGetAllBtn = MonoSingleton<FireBattlePassMgr>.Instance.HasNotGetReward(out int currentNotGetRewardLv);
            m_getAllBtnReward_GameObject.SetActive(showGetAllBtn);
            m_rewardBtnRedPoint_GameObject.SetActive(showGetAllBtn);
            if (tempData != null && m_ItemRewardBig_ItemRewardFirePass.GetLevel() == tempData.index + 1)
            {
                m_ItemRewardBig_ItemRewardFirePass.SetData(m_ItemRewardBig_ItemRewardFirePass.GetLevel());
            }
        }
        
        /// <summary>
        /// 领取全部奖励
        /// </summary>
        private void GetAllReward()
        {
            // Claiming everything leaves nothing unclaimed, so both the button and its red dot are
            // hidden without asking the manager. The big item is rebound to redraw its state.
            m_getAllBtnReward_GameObject.SetActive(false);
            m_rewardBtnRedPoint_GameObject.SetActive(false);
            m_ItemRewardBig_ItemRewardFirePass.SetData(m_ItemRewardBig_ItemRewardFirePass.GetLevel());
        }

        public void RechargeVipState()
        {
            // The icon and the bonus text are both keyed by the current privilege level. The bonus
            // is that level's entry in vipRewardK, and the null-conditionals leave the number
            // blank when no package or list exists.
            GameCommon.LoadImage(m_vipImg_Image,
                $"UI/Atlas/privilege/vip_icon_{MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel}.png");
            m_vipTxt_Text.text = $"特权加赠<color=#faec5d>{MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult?.vipRewardK?[MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel]}%</color>" ;
        }

        private void ResetBubble(int isOpen)
        {
            // Case 1 shows the bubble tip at the manager's tipsPos, with the item icon, name and
            // description from the item config; a field whose lookup fails keeps its previous
            // text. Case 2 opens the purchase window, and any other value hides the tip.
            switch (isOpen)
            {
                case 1:
                {
                    m_BubbleTips_GameObject.SetActiveEx(true);
                    m_BubbleTips_GameObject.GetComponent<RectTransform>().position = MonoSingleton<FireBattlePassMgr>.Instance.tipsPos;
                    var temp = MonoSingleton<FireBattlePassMgr>.Instance.TipsItemIdInfo;
                    if (temp != null)
                    {
                        GameCommon.LoadImageByItemId(m_tips_img_reward_Image,"item",temp.itemId,"imagePath");
                        if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var data, temp.itemId))
                        {
                            if (data.TryGetString(out var tempString,"name"))
                            {
                                m_bubbleTips_text_name_Text.text = tempString;
                            }
                            if (data.TryGetString(out tempString,"desc"))
                            {
                                m_bubbleTips_text_des_Text.text = tempString;
                            }
                        }
                    }
                }
                    break;
                
                case 2:
                {
                    DDZUIMgr.Instance.OpenWindow<UIXianDanBattlePassBuy>();
                }
                    break;
                default:
                    m_BubbleTips_GameObject.SetActiveEx(false);
                    break;
            }
        }
    }
}
