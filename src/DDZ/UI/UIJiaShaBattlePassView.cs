/*
 * Runs a battle-pass reward track screen. Awake binds the UI references, wires buttons and
 * EventCenter handlers, and builds a pool of reward items under a horizontal ScrollRect.
 * RefreshDataInfo, run on the refresh event, reads level and exp from FireBattlePassMgr. It sets
 * or animates the exp slider, sizes the content to the maximum level, and places the pooled items
 * around the level returned by HasNotGetReward. It then scrolls there, with a sweep the first
 * time. As the list scrolls, ScrollValueChange recycles pooled items ten levels at a time and
 * updates the large preview item through ShowItemRewardBig. The other handlers update the claim
 * buttons, the VIP label and the item bubble, and OnDestroy unregisters everything and clears the
 * manager's data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    /// <summary>
    /// The pooled items must exist before RefreshDataInfo runs, because it indexes loopItems from 0
    /// to loopItemCount - 1; Awake guarantees this through SetView.
    /// </summary>
    public class UIJiaShaBattlePassView : DDZMonoBehaviour
    {
        /// <summary>
        /// RegisterButton replaces this with the UIRuntimeComponents list object itself, so adding,
        /// removing or clearing here also changes that component's list.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// OnButtonClick casts MButton.eventID to these values, so they must match the ids set on
        /// the buttons.
        /// </summary>
        private enum MButtonEventID
        {
            _getAllBtnReward = 1,
            _buyCommonBtn    = 2,
            _detailBtn       = 3
        }

        //================添加滚动列表开始================//
        private List<ItemRewardFirePass> loopItems = new List<ItemRewardFirePass>();
        /// <summary>
        /// This is the pool size and also the step size: recycling moves an item by this many
        /// levels, the shown window spans this many levels, and ShowItemRewardBig rounds up to
        /// multiples of it.
        /// </summary>
        private int loopItemCount = 10;
        /// <summary>
        /// The 120 is only a default, because InitScrollview overwrites it with the template item's
        /// width.
        /// </summary>
        private float loopItem_width = 120;
        //================添加滚动列表结束================//

        public GameObject m_getAllBtnReward_GameObject;
        public GameObject m_buyCommonBtn_GameObject;
        public Slider m_expSlider_Slider;
        public RectTransform m_itemRewardPanel_RectTransform;
        public RectTransform m_listReward_RectTransform;
        public RectTransform m_rewardPanel_RectTransform;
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
        /// <summary>
        /// This is fetched in RefreshDataInfo, so it stays null until the first refresh.
        /// </summary>
        private ScrollRect m_listReward_ScrollRect;
        /// <summary>
        /// Tracks whether the "root2" preview is shown, so ScrollValueChange toggles it only when
        /// 0.98 is crossed.
        /// </summary>
        private bool isShowRewardBig = false;
        /// <summary>
        /// True during the first-open scroll sweep; OnButtonClick ignores every button while it is
        /// set.
        /// </summary>
        private bool isShowingAnimation = false;
        /// <summary>
        /// Holds the previous horizontal normalized scroll position, starting at 0;
        /// ScrollValueChange compares against it to tell the scroll direction.
        /// </summary>
        private float oldDir;
        /// <summary>
        /// This is the "root2" child of the large preview item, cached by InitScrollview.
        /// </summary>
        private GameObject m_ItemRewardBigReward_GameObject;
        
        /// <summary>
        /// Each CurrentObject call returns the next bound object, so the assignment order must
        /// exactly match the order of objects stored on UIRuntimeComponents. Inserting or
        /// reordering a line shifts every later field, and an "as" cast of the wrong type gives
        /// null instead of failing.
        /// </summary>
        public void InitUi()
        {
            var runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            //必须先重置使用顺序获取游标到0
            runtimeComponents.Reset();
            m_getAllBtnReward_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_buyCommonBtn_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_expSlider_Slider = runtimeComponents.CurrentObject() as Slider;
            m_itemRewardPanel_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_listReward_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_rewardPanel_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_expSlider_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_ItemRewardBig_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_rewardBtnRedPoint_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_ItemRewardBig_ItemRewardFirePass = runtimeComponents.CurrentObject() as ItemRewardFirePass;
            m_vipImg_Image = runtimeComponents.CurrentObject() as Image;
            m_vipTxt_Text = runtimeComponents.CurrentObject() as Text;
            m_BubbleTips_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_tips_img_reward_Image = runtimeComponents.CurrentObject() as Image;
            m_bubbleTips_text_name_Text = runtimeComponents.CurrentObject() as Text;
            m_bubbleTips_text_des_Text = runtimeComponents.CurrentObject() as Text;
            m_ItemRewardFirePass_GameObject = runtimeComponents.CurrentObject() as GameObject;
        }
        
        /// <summary>
        /// Adopts the component's list and walks it backwards; AddButtonListener finds each button
        /// already present, so nothing is added twice.
        /// </summary>
        private void RegisterButton()
        {
            var runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponents.ButtonList;

            // Each button loses its existing listeners and gets only OnButtonClick.
            for (int index = ButtonList.Count - 1; index >= 0; --index)
            {
                MButton mButton = ButtonList[index];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Walks backwards because RemoveButtonListener removes from the same list being iterated.
        /// Clear then empties the list shared with UIRuntimeComponents.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int index = ButtonList.Count - 1; index >= 0; --index)
            {
                MButton mButton = ButtonList[index];
                RemoveButtonListener(mButton);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// A null button is ignored. A repeated button is not added again, and clearing its
        /// listeners first ensures OnButtonClick is attached only once per button.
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
        /// Clears the listeners on the button's onClick event and drops the button from the shared
        /// list.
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
        /// InitUi must run first because the other steps use the bound fields, for example InitView
        /// uses m_ItemRewardBig_ItemRewardFirePass. No data is drawn here; the list is filled only
        /// when the refresh event arrives.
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
        /// Each handler here must be removed in UnRegisterEventHandler with the same method group;
        /// otherwise a destroyed view would keep receiving these events.
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventEnum.RefreshJiaShaBattlePassView, this.RefreshDataInfo);
            EventCenter.Instance.Register(EventEnum.GetCurSingleRewardReponse, this.GetSingleReward);
            EventCenter.Instance.Register(EventEnum.GetCurAllRewardReponse, this.GetAllReward);
            EventCenter.Instance.Register(EventEnum.RechargeSuccess, this.RechargeSuccess);
            EventCenter.Instance.Register(EventEnum.RechargeVipStateChange, this.RechargeVipState);
            EventCenter.Instance.Register(EventEnum.ShowFirePassBubbleTips, this.ResetBubble);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventEnum.RefreshJiaShaBattlePassView, this.RefreshDataInfo);
            EventCenter.Instance.Unregister(EventEnum.GetCurSingleRewardReponse, this.GetSingleReward);
            EventCenter.Instance.Unregister(EventEnum.GetCurAllRewardReponse, this.GetAllReward);
            EventCenter.Instance.Unregister(EventEnum.RechargeSuccess, this.RechargeSuccess);
            EventCenter.Instance.Unregister(EventEnum.RechargeVipStateChange, this.RechargeVipState);
            EventCenter.Instance.Unregister(EventEnum.ShowFirePassBubbleTips, this.ResetBubble);
        }

        /// <summary>
        /// Buttons and events are unregistered before the manager data is cleared.
        /// </summary>
        protected void OnDestroy()
        {
            UnRegisterButton();
            UnRegisterEventHandler();
            MonoSingleton<FireBattlePassMgr>.Instance.ClearData();
        }

        /// <summary>
        /// Does nothing unless the purchase window is open. After closing it, pop mode also closes
        /// the 315 variant window and sends CloseMultipleFunctions; otherwise it requests the pass
        /// info again from the manager.
        /// </summary>
        public void RechargeSuccess()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiaShaBattlePassBuy>())
            {
                GameCommon.ShowTips("充值成功");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiaShaBattlePassBuy>();
                if (MonoSingleton<FireBattlePassMgr>.Instance.IsPopMode())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiaShaBattlePassView315>();
                    EventCenter.Instance.SendEvent(ActivityComponentHelper.CloseMultipleFunctions);
                }
                else
                {
                    MonoSingleton<FireBattlePassMgr>.Instance.SendReqFireBattlePassInfo();
                }
            }
        }
        
        /// <summary>
        /// Lets the large preview item bind its own UI references before RefreshDataInfo calls
        /// SetData on it.
        /// </summary>
        public void InitView()
        {
            m_ItemRewardBig_ItemRewardFirePass.InitUi();
        }

        private void SetView()
        {
            InitScrollview();
        }

        /// <summary>
        /// Clicks are dropped while the first-open sweep runs, or when HasBeenClicked returns true.
        /// The bubble tip is hidden before any action is taken.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null || isShowingAnimation)
            {
                return;
            }

            if (mButton.HasBeenClicked())
            {
                return;
            }
            m_BubbleTips_GameObject.SetActiveEx(false);
            var eventID = (MButtonEventID)mButton.eventID;
            switch (eventID)
            {
                case MButtonEventID._getAllBtnReward:
                    MonoSingleton<FireBattlePassMgr>.Instance.SendReqAllReward();
                    break;
                case MButtonEventID._buyCommonBtn:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiaShaBattlePassBuy>();
                    break;
                case MButtonEventID._detailBtn:
                    // The callback fills the detail window's vipBonusList before InitContent runs;
                    // the list is null when no pass result is loaded yet.
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameDetailView>((view) =>
                    {
                        ((UITurntableGameDetailView)view).vipBonusList = MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult?.vipRewardK;
                        ((UITurntableGameDetailView)view).InitContent();
                    });

                    // Sends an analytics event with fixed values when the detail button is used.
                    string[] valus = { "card1", "vip" };
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "fireworks", valus);
                    break;
            }
        }

        //================添加滚动列表开始================//
        private void InitScrollview()
        {
            // Taking the width from the template keeps item spacing, panel width and slider width
            // consistent with the prefab.
            loopItem_width = m_ItemRewardFirePass_GameObject.GetComponent<RectTransform>().sizeDelta.x;
            m_itemRewardPanel_RectTransform.anchoredPosition = Vector2.zero;
            // The pool is created only once, so calling this again does not duplicate the items.
            if (loopItems.Count == 0)
            {
                GameObject tempObject;
                for (int i = 0; i < loopItemCount; ++i)
                {
                    // Clones are created under the reward panel, then their scale is reset and
                    // each is placed at i times the item width. Each clone gets its own
                    // ItemRewardFirePass component and is activated.
                    tempObject = Instantiate(m_ItemRewardFirePass_GameObject, m_rewardPanel_RectTransform, true);
                    tempObject.transform.localScale = Vector3.one;
                    tempObject.transform.localPosition = new Vector3((i) * loopItem_width, 0, 0);
                    ItemRewardFirePass tempItem = tempObject.AddComponent<ItemRewardFirePass>();
                    tempItem.InitUi();
                    loopItems.Add(tempItem);
                    tempObject.SetActive(true);
                }
            }
            //获取大奖UI
            if (m_ItemRewardBigReward_GameObject == null)
            {
                var runtimeComponents = m_ItemRewardBig_ItemRewardFirePass.GetComponent<UIRuntimeComponents>();
                if (runtimeComponents.TryGetComponentByName("root2", out GameObject rewardObj))
                {
                    m_ItemRewardBigReward_GameObject = rewardObj;
                }
            }
        }

        /// <summary>
        /// Starts by refreshing the VIP label, then reads the current level (lastLevel) and the
        /// previous level (oldLevel) from the manager.
        /// </summary>
        public void RefreshDataInfo()
        {
            RechargeVipState();
            int lastLevel = MonoSingleton<FireBattlePassMgr>.Instance.GetCurrentLevel();
            int oldLevel = MonoSingleton<FireBattlePassMgr>.Instance.GetLastLevel();
            //设置进度条
            if (MonoSingleton<FireBattlePassMgr>.Instance.GetExp() == MonoSingleton<FireBattlePassMgr>.Instance.GetLastExp() || oldLevel == MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel())
            {
                // When exp has not changed, or the previous level was already the maximum, the
                // slider is set directly with no animation.
                if (lastLevel == MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel())
                {
                    m_expSlider_Slider.value = 1f;
                }
                else
                {
                    // Slider 0 is level 1 and slider 1 is the maximum level. The value is (L - 1 +
                    // (exp - rewards[L-1].exp) / rewards[L].deltaExp) / (max - 1). Example: max
                    // 30, L 5, exp 450, rewards[4].exp 400, rewards[5].deltaExp 100 gives (4 +
                    // 0.5) / 29 ≈ 0.155.
                    float value = ((lastLevel-1) * 1.0f + ((MonoSingleton<FireBattlePassMgr>.Instance.GetExp() - (lastLevel == 0 ? 0 : MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[lastLevel-1].exp)) * 1.0f / MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[lastLevel].deltaExp)) / (MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel() - 1);
                    m_expSlider_Slider.value = value;
                }
            }
            else
            {
                // The slider first jumps to the old position computed from the last exp and the
                // old level. After 0.5 s it tweens over 0.5 s to the new value, or to 1 at the
                // maximum level.
                float to = ((oldLevel-1) * 1.0f + ((MonoSingleton<FireBattlePassMgr>.Instance.GetLastExp() - (oldLevel == 0 ? 0 :MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[oldLevel-1].exp)) * 1.0f / MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[oldLevel].deltaExp)) / (MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel() - 1);
                m_expSlider_Slider.value = to;
                GameCommon.DelayExecute(0.5f, _ =>
                {
                    // Unity's null check stops the tween if the view was destroyed during the
                    // delay.
                    if (m_expSlider_Slider && lastLevel == MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel())
                    {
                        m_expSlider_Slider.DOValue(1f, 0.5f);
                    }

                    else if (m_expSlider_Slider && lastLevel != MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel())
                    {
                        float value = ((lastLevel-1) * 1.0f + ((MonoSingleton<FireBattlePassMgr>.Instance.GetExp() - (lastLevel == 0 ? 0 : MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[lastLevel-1].exp) ) * 1.0f / MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[lastLevel].deltaExp)) / (MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel() - 1);
                        m_expSlider_Slider.DOValue(value, 0.5f);
                    }
                });   
            }
            
            // The content is maxCount item widths wide. The slider is one item narrower and
            // shifted half an item, so its ends sit under the centres of the first and last items.
            // Example: width 120 and max 30 give a 3600 panel and a 3480 slider starting at x 60.
            int maxCount = MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel();
            m_itemRewardPanel_RectTransform.sizeDelta = new Vector2(maxCount * loopItem_width,
                m_itemRewardPanel_RectTransform.sizeDelta.y);
            m_expSlider_RectTransform.sizeDelta =
                new Vector2(maxCount * loopItem_width - loopItem_width, m_expSlider_RectTransform.sizeDelta.y);
            m_itemRewardPanel_RectTransform.anchoredPosition = Vector2.zero;
            m_expSlider_RectTransform.localPosition =
                new Vector2(loopItem_width / 2, m_expSlider_RectTransform.localPosition.y);
            //设置领取奖励按钮状态
            var hasNotGetReward = MonoSingleton<FireBattlePassMgr>.Instance.HasNotGetReward(out int oldLv);
            m_getAllBtnReward_GameObject.SetActive(hasNotGetReward);
            m_rewardBtnRedPoint_GameObject.SetActive(hasNotGetReward);
            //设置奖励展示
            int minLv = 0;
            int maxLv = 0;
            // The ten pooled items cover oldLv to oldLv + 9, clamped to end at the maximum.
            // Example: with max 30, oldLv 8 shows levels 8 to 17, and oldLv 25 shows levels 21 to
            // 30.
            if (oldLv <= maxCount - loopItemCount)
            {
                minLv = oldLv;
                maxLv = oldLv + loopItemCount - 1;
            }
            else
            {
                minLv = maxCount - loopItemCount + 1;
                maxLv = maxCount;
            }

            for (int i = minLv; i <= maxLv; i++)
            {
                loopItems[i - minLv].SetData(i);
                // Each item is placed at (level - 1) times the width, so level 1 sits at x 0.
                loopItems[i - minLv].transform.localPosition = new Vector3((i - 1) * loopItem_width, 0, 0);
            }

            float scrollTo = 0f;
            // The target puts level oldLv - 1 at the left edge, as a fraction of the scrollable
            // range. Example: oldLv 8, width 120, panel 3600 and viewport 720 give 720 / 2880 =
            // 0.25, clamped to at most 1.
            if (oldLv > 1)
            {
                //跳转到旧的位置
                float x = ((oldLv - 2) > 0 ? (oldLv - 2) : 0) * loopItem_width;
                scrollTo = x / (m_itemRewardPanel_RectTransform.sizeDelta.x - m_listReward_RectTransform.sizeDelta.x);
                scrollTo = CommonTools.MathMin(scrollTo, 1);
            }
            
            // This is three item widths as a normalized fraction; in the example above it is 360 /
            // 2880 = 0.125.
            float unitScrollValue = loopItem_width * 3 / (m_itemRewardPanel_RectTransform.sizeDelta.x - m_listReward_RectTransform.sizeDelta.x);
            m_listReward_ScrollRect = m_listReward_RectTransform.GetComponent<ScrollRect>();
            // Clearing the listeners first stops repeated refreshes from stacking
            // ScrollValueChange handlers.
            m_listReward_ScrollRect.onValueChanged.RemoveAllListeners();
            m_listReward_ScrollRect.onValueChanged.AddListener(ScrollValueChange);
            //更新按钮状态
            var unlockState = MonoSingleton<FireBattlePassMgr>.Instance.GetUnlockState();
            // The buy button is hidden once the unlock state is true.
            m_buyCommonBtn_GameObject.SetActive(!unlockState);
            //为任务做和任务面板为兼容，展示用法临时处理
            if (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult != null)
            {
                // When an exceeded reward count exists, the preview's "root2" and "finalRewardGo"
                // are shown. The label and a formatted count are then written into its text
                // fields.
                if (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.exceededReward.count !=0  && m_ItemRewardBig_ItemRewardFirePass)
                {
                    var runtimeComponents = m_ItemRewardBig_ItemRewardFirePass.GetComponent<UIRuntimeComponents>();
                    if (runtimeComponents.TryGetComponentByName("root2", out GameObject rootGo))
                    {
                        rootGo.SetActiveEx(true);
                    }
                    if (runtimeComponents.TryGetComponentByName("finalRewardGo", out GameObject rewardGo))
                    {
                        rewardGo.SetActiveEx(true);
                    }
                    if (runtimeComponents.TryGetComponentByName("finalRewardTipTxt", out Text itemTip))
                    {
                        itemTip.text =
                            $"目前累计";
                    }
                    if (runtimeComponents.TryGetComponentByName("finalRewardNumTxt", out Text itemNumTxt))
                    {
                        itemNumTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.exceededReward.count);
                    }
                }
            }
           
            m_ItemRewardBig_GameObject.SetActive(true);
            // On first open, the list snaps to the end in 0.15 s. After 0.5 s it sweeps to the
            // start over 1 s, then waits 0.5 s and moves to scrollTo in 0.3 s. Clicks are blocked
            // for the whole sweep, and firstOpen is cleared so the sweep does not replay for this
            // result.
            if (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult != null && MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.firstOpen)
            {
                m_listReward_ScrollRect.DOHorizontalNormalizedPos(1, 0.15f);
                Timer.DelayCallBack(0.5f, _ =>
                {
                    if (m_listReward_ScrollRect)
                    {
                        isShowingAnimation = true;
                        m_listReward_ScrollRect.DOHorizontalNormalizedPos(0, 1f).SetEase(Ease.Linear).OnComplete(() => {
                            m_listReward_ScrollRect.DOHorizontalNormalizedPos(scrollTo, 0.30f).SetEase(Ease.Linear).SetDelay(0.5f).OnComplete(() => {
                                isShowingAnimation = false;
                            });
                        });
                    }
                });
                MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.firstOpen = false;
            }
            else
            {
                // Otherwise the list starts at scrollTo - unitScrollValue + 0.2, which is 0.325 in
                // the example, and eases back to scrollTo in 0.1 s. This refreshes the preview
                // first.
                m_listReward_ScrollRect.normalizedPosition = new Vector2(scrollTo - unitScrollValue + 0.2f, 0);
                ShowItemRewardBig(scrollTo);
                m_listReward_ScrollRect.DOHorizontalNormalizedPos(scrollTo, 0.1f);
            }
        }

        /// <summary>
        /// 滚动列表Item循环
        /// </summary>
        /// <param name="ve2"></param>
        private void ScrollValueChange(Vector2 ve2)
        {
            // Each item's on-screen x is its local x plus the content offset.
            int length = loopItems.Count;
            for (int i = 0; i < length; i++)
            {
                ItemRewardFirePass item = loopItems[i];
                float itemPos = item.transform.localPosition.x + m_itemRewardPanel_RectTransform.anchoredPosition.x;
                int lv = item.GetLevel();
                // When the position grows, content moves left. An item two widths past the left
                // edge jumps forward ten widths and takes level + 10. Example: width 120, item at
                // level 8 at 840 and content at -1100 give -260, so the item moves to 2040 and
                // shows level 18.
                if (ve2.x - oldDir > 0)
                {
                    if (itemPos <= -loopItem_width * 2)
                    {
                        //左边出界需要将Item放置到右边
                        int targetLv = lv + loopItemCount;
                        if (targetLv >= 1 && targetLv <= MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel())
                        {
                            item.transform.localPosition = new Vector3(item.transform.localPosition.x + loopItemCount * loopItem_width, 0, 0);
                            item.SetData(targetLv); 
                        }
                    }
                }
                else
                {
                    // When scrolling back, an item past the right edge of the viewport jumps back
                    // ten widths and takes level - 10. Moves that would leave the range 1 to max
                    // are skipped, so the item stays put.
                    if (itemPos >= m_listReward_RectTransform.sizeDelta.x)
                    {
                        //右边出界需要将Item放置到左边
                        int targetLv = lv - loopItemCount;
                        if (targetLv >= 1 && targetLv <= MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel())
                        {
                            item.transform.localPosition = new Vector3(item.transform.localPosition.x - loopItemCount * loopItem_width, 0, 0);
                            item.SetData(targetLv);
                        }
                    }
                }

            }

            ShowItemRewardBig(ve2.x);
            // The "root2" preview is shown once the position reaches 0.98 while moving forward,
            // and hidden when moving back below it. The flag avoids repeated SetActive calls.
            if (ve2.x - oldDir >= 0)
            {
                if (ve2.x >= 0.98 && !isShowRewardBig)
                {
                    //显示大奖Item
                    m_ItemRewardBigReward_GameObject.SetActive(true);
                    isShowRewardBig = true;
                }
            }
            else
            {
                if (ve2.x - oldDir < 0 && ve2.x < 0.98 && isShowRewardBig)
                {
                    m_ItemRewardBigReward_GameObject.SetActive(false);
                    isShowRewardBig = false;
                }
            }

            // The position is stored after all comparisons so the next call can tell the
            // direction. Any scroll also hides the bubble tip.
            oldDir = ve2.x;
            if (m_BubbleTips_GameObject.activeSelf)
            {
                m_BubbleTips_GameObject.SetActiveEx(false);
            }
        }

        /// <summary>
        /// 展示大奖UI
        /// </summary>
        /// <param name="x"></param>
        private void ShowItemRewardBig(float x)
        {
            if (m_ItemRewardBig_ItemRewardFirePass != null)
            {
                var runtimeComponents = m_ItemRewardBig_ItemRewardFirePass.GetComponent<UIRuntimeComponents>();
                Vector2 point = m_listReward_RectTransform.sizeDelta;
                //计算等级比例
                int leve = (Convert.ToInt32(Math.Floor((x * (m_itemRewardPanel_RectTransform.sizeDelta.x - point.x) + point.x) / loopItem_width)) / loopItemCount + 1) * loopItemCount;
                leve = CommonTools.MathMin(leve, MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel());
                m_ItemRewardBig_ItemRewardFirePass.SetData(leve);
            }
        }
        //================添加滚动列表结束================//
        
        private void GetSingleReward(object ob)
        {
            // The result is null when the event payload is not that type; the buttons are still
            // refreshed from the manager.
            var result = ob as FireBattlePassGetSingleRewardPackageResult;
            //设置领取奖励按钮状态
            var hasNotGetReward = MonoSingleton<FireBattlePassMgr>.Instance.HasNotGetReward(out int oldLv);
            m_getAllBtnReward_GameObject.SetActive(hasNotGetReward);
            m_rewardBtnRedPoint_GameObject.SetActive(hasNotGetReward);
            // The reward index is zero-based while levels start at 1. If the claimed level is the
            // one in the preview, SetData is called again with that level.
            if (result != null && m_ItemRewardBig_ItemRewardFirePass.GetLevel() == result.index + 1)
            {
                m_ItemRewardBig_ItemRewardFirePass.SetData(m_ItemRewardBig_ItemRewardFirePass.GetLevel());
            }
        }

        /// <summary>
        /// 领取所有奖励
        /// </summary>
        private void GetAllReward()
        {
            // Both the claim button and its red point are hidden without asking the manager, and
            // the preview calls SetData again with its current level.
            m_getAllBtnReward_GameObject.SetActive(false);
            m_rewardBtnRedPoint_GameObject.SetActive(false);
            m_ItemRewardBig_ItemRewardFirePass.SetData(m_ItemRewardBig_ItemRewardFirePass.GetLevel());
        }

        public void  RechargeVipState()
        {
            // The icon path and the bonus percentage both use the privilege level. When there is
            // no result or no vipRewardK list, string.Format receives null and the percentage is
            // empty.
            GameCommon.LoadImage(m_vipImg_Image, string.Format("UI/Atlas/privilege/vip_icon_{0}.png",MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel), ImageSizeType.None, null, false);
            m_vipTxt_Text.text = String.Format("特权加赠<color=#faec5d>{0}%</color>", MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult?.vipRewardK?[MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel]);
        }
        
        /// <summary>
        /// 重置气泡
        /// </summary>
        private void ResetBubble(int isOpen)
        {
            // 1 shows the bubble at the manager's tipsPos, which is a world position because it is
            // set through position. It loads the item image and reads name and desc from the
            // "item" config, and a missing key leaves the previous text. 2 opens the purchase
            // window without touching the bubble. Any other value hides it.
            switch (isOpen)
            {
                case 1:
                    m_BubbleTips_GameObject.SetActiveEx(true);
                    m_BubbleTips_GameObject.GetComponent<RectTransform>().position =
                        MonoSingleton<FireBattlePassMgr>.Instance.tipsPos;

                    var info = MonoSingleton<FireBattlePassMgr>.Instance.TipsItemIdInfo;
                    if (info!=null)
                    {
                        GameCommon.LoadImageByItemId(m_tips_img_reward_Image,"item",info.itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
                        if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var itemConfig, info.itemId))
                        {
                            if (itemConfig.TryGetString(out string name, "name"))
                            {
                                m_bubbleTips_text_name_Text.text = name;
                            }

                            if (itemConfig.TryGetString(out string desc, "desc"))
                            {
                                m_bubbleTips_text_des_Text.text = desc;
                            }
                        }
                    }
                    break;
                case 2:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiaShaBattlePassBuy>();
                    break;
                default:
                    m_BubbleTips_GameObject.SetActiveEx(false);
                    break;
            }
        }
    }
}
