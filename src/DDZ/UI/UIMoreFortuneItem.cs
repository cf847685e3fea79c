/*
 * Drives one card in the fortune list. Init binds its widgets and staggers its appearance, then
 * refreshView lays the card out for one of four module types, as either a row of filled and empty
 * progress pips or a per-second countdown. The card listens to global events for the whole life of
 * the object, but it only reacts to refresh data whose moduleType matches the info it is showing.
 * Timer expiry and button presses go back to UIMoreFortuneMgr, and its server replies return as
 * refresh or speed-up events, so the only data the card changes itself is the countdown it ticks.
 */
using System;
using Coffee.UIExtensions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QFramework;
using EvmeTia;

namespace DDZ.UI
{
    public class UIMoreFortuneItem : DDZMonoBehaviour
    {
        private GameObject m_Zhong_GameObject;
        private Image m_icon_Image;
        private Text m_name_Text;
        private UIGradient m_name_UIGradient;
        private Text m_count_Text;
        private Text m_desc_Text;
        private Text m_timeDown_Text;
        private MButton m_toGetBtn_MButton;
        private MButton m_toAccelerateBtn_MButton;
        private RectTransform m_progress_RectTransform;
        private GameObject m_progressItem_GameObject;
        private GameObject m_progressItemGet_GameObject;
        private GameObject m_BG_Turntable_GameObject;
        private GameObject m_BG_Dice_GameObject;
        private GameObject m_BG_GoodLuck_GameObject;
        private GameObject m_BG_LittleLuck_GameObject;
        private Image m_toAccelerateItemIcon_Image;
        private GameObject m_Treal_time_GameObject;
        private GameObject m_Dianji_time_GameObject;
        /// <summary>
        /// Last info shown. The refresh filter, the timer and the click handler all read it, and it
        /// stays null until Init has got past its checks.
        /// </summary>
        private MoreFortuneItemInfo m_info;
        /// <summary>
        /// 0 while the goal is unmet, which shows the description; 1 once it is met, which shows
        /// the claim button. It is rebuilt from scratch on every refresh.
        /// </summary>
        private int state = 0;

        public void Init(MoreFortuneItemInfo info, int index)
        {
            if (info == null)
            {
                QDebug.LogError("UIMoreFortuneItem.Init: MoreFortuneItemInfo is null");
                return;
            }
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            if (uiRuntimeComponents == null)
            {
                QDebug.LogError("UIMoreFortuneItem.Init: UIRuntimeComponents is null");
                return;
            }
            // Reset rewinds the component so that each following CurrentObject call hands out the
            // next stored object in order. The assignments below must stay in exactly that order:
            // inserting or moving one shifts every later field onto the wrong object, and a
            // mismatched type becomes null through the as cast.
            uiRuntimeComponents.Reset();
            m_Zhong_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_icon_Image = uiRuntimeComponents.CurrentObject() as Image;
            m_name_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_name_UIGradient = uiRuntimeComponents.CurrentObject() as UIGradient;
            m_count_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_desc_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_timeDown_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_toGetBtn_MButton = uiRuntimeComponents.CurrentObject() as MButton;
            m_toAccelerateBtn_MButton = uiRuntimeComponents.CurrentObject() as MButton;
            m_progress_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_progressItem_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_progressItemGet_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_BG_Turntable_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_BG_Dice_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_BG_GoodLuck_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_BG_LittleLuck_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_toAccelerateItemIcon_Image = uiRuntimeComponents.CurrentObject() as Image;
            m_Treal_time_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_Dianji_time_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;

            // Staggers the card's entrance by its position in the list, so index 3 shows the
            // content and enables the Animator after 0.3 seconds. The data is filled in at once
            // below, before the card becomes visible.
            GameCommon.DelayCallBack(index * 0.1f, () =>
            {
                GameObjectEx.SetActiveEx(m_Zhong_GameObject, true);
                Animator animator = gameObject.GetComponent<Animator>();
                if (animator != null)
                {
                    animator.enabled = true;
                }
            });
            refreshView(info);
        }

        /// <summary>
        /// Handlers are hooked up in Awake rather than Init, so they are live even before Init
        /// runs; m_info is still null then, which is why the refresh filter checks it.
        /// </summary>
        void Awake()
        {
            RegisterEventHandler();
        }

        void OnDestroy()
        {
            UnRegisterEventHandler();
        }

        private void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EGameEvent.RefreshMoreFortuneInfo, recevieRefreshInfo);
            EventCenter.Instance.Register(EGameEvent.SpeedupSuccese, speedupSuccese);
        }

        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EGameEvent.RefreshMoreFortuneInfo, recevieRefreshInfo);
            EventCenter.Instance.Unregister(EGameEvent.SpeedupSuccese, speedupSuccese);
        }

        /// <summary>
        /// Every card receives every refresh event, and only the card showing the same moduleType
        /// rebuilds; a LittleLuck update, for example, leaves the wheel and dice cards untouched.
        /// </summary>
        private void recevieRefreshInfo(System.Object ob)
        {
            MoreFortuneItemInfo receiveInfo = ob as MoreFortuneItemInfo;
            if (m_info != null && m_info.moduleType == receiveInfo.moduleType)
            {
                refreshView(receiveInfo);
            }
        }

        /// <summary>
        /// Rebuilds the whole card from info. It hides the timer, both buttons and the progress row
        /// and clears old pips, then turns parts back on by moduleType, so a second call with new
        /// data leaves no stale pieces behind.
        /// </summary>
        private void refreshView(MoreFortuneItemInfo info)
        {
            m_info = info;
            m_name_Text.text = m_info.name;            
            m_count_Text.text = GameCommon.ConvertLongNum2DisplayStr(m_info.reward.count);
            m_desc_Text.text = m_info.text;

            GameObjectEx.SetActiveEx(m_timeDown_Text.gameObject, false);
            GameObjectEx.SetActiveEx(m_toGetBtn_MButton.gameObject, false);
            GameObjectEx.SetActiveEx(m_toAccelerateBtn_MButton.gameObject, false);
            GameObjectEx.SetActiveEx(m_progress_RectTransform.gameObject, false);
            GameCommon.DestroyAllChild(m_progress_RectTransform);
            Transform nameParent = null;
            state = 0; // 0进度未完成显示描述按钮隐藏 1条件完成按钮显示
            //转盘游戏
            if (m_info.moduleType == 1)
            {
                GameObjectEx.SetActiveEx(m_BG_Turntable_GameObject, true);
                nameParent = m_BG_Turntable_GameObject.transform;
                m_name_UIGradient.enabled = true;
                // progress holds done and goal. With done 2 and goal 5 the loop below makes two
                // filled pips and three empty ones; with done at or past goal no pips are drawn
                // and the claim button appears instead.
                int progress = m_info.progress[0];
                int max = m_info.progress[1];
                if (progress >= max)
                {
                    state = 1;
                }
                else
                {
                    GameObjectEx.SetActiveEx(m_progress_RectTransform.gameObject, true);
                    for (int i = 1; i <= max; i++)
                    {
                        GameObject progressGo = null;
                        if (i <= progress)
                        {
                            // Pips are clones of the template objects and are activated one by one
                            // below; DestroyAllChild above removes them on the next refresh.
                            progressGo = Instantiate(m_progressItemGet_GameObject, m_progress_RectTransform);
                        }
                        else
                        {
                            progressGo = Instantiate(m_progressItem_GameObject, m_progress_RectTransform);
                        }
                        GameObjectEx.SetActiveEx(progressGo, true);
                    }
                }
            }
            else if (m_info.moduleType == 2) //摇骰子游戏
            {
                GameObjectEx.SetActiveEx(m_BG_Dice_GameObject, true);
                nameParent = m_BG_Dice_GameObject.transform;
                m_name_UIGradient.enabled = true;
                int progress = m_info.progress[0];
                int max = m_info.progress[1];
                if (progress >= max)
                {
                    state = 1;
                }
                else
                {
                    GameObjectEx.SetActiveEx(m_progress_RectTransform.gameObject, true);
                    for (int i = 1; i <= max; i++)
                    {
                        GameObject progressGo = null;
                        if (i <= progress)
                        {
                            progressGo = Instantiate(m_progressItemGet_GameObject, m_progress_RectTransform);
                        }
                        else
                        {
                            progressGo = Instantiate(m_progressItem_GameObject, m_progress_RectTransform);
                        }
                        GameObjectEx.SetActiveEx(progressGo, true);
                    }
                }
            }
            else if (m_info.moduleType == 3) //福到摇摇乐加速
            {
                GameCommon.LoadImageByItemId(m_toAccelerateItemIcon_Image, "item", m_info.buffItem.itemId, "imagePath");
                GameObjectEx.SetActiveEx(m_BG_GoodLuck_GameObject, true);
                nameParent = m_BG_GoodLuck_GameObject.transform;
                m_name_UIGradient.enabled = false;
                // Stops any timer left from an earlier refresh before a new one may start, so
                // repeated refreshes never run two countdowns that each subtract a second.
                CancelInvoke("timeDown");
                if (m_info.countDown > 0)
                {
                    m_toAccelerateBtn_MButton.AddListener(OnButtonClick);
                    GameObjectEx.SetActiveEx(m_toAccelerateBtn_MButton.gameObject, true);
                    GameObjectEx.SetActiveEx(m_timeDown_Text.gameObject, true);
                    m_timeDown_Text.text = GameUtils.GetLastTimeStr(m_info.countDown, true);
                    // The first tick comes one second after the label was set, so the shown text
                    // and the decrements stay in step.
                    InvokeRepeating("timeDown", 1f, 1f);
                }
                else
                {
                    GameObjectEx.SetActiveEx(m_toAccelerateBtn_MButton.gameObject, false);
                    state = 1;
                }
            }
            else if (m_info.moduleType == 4) //福到小金垫手气入口
            {
                GameObjectEx.SetActiveEx(m_BG_LittleLuck_GameObject, true);
                nameParent = m_BG_LittleLuck_GameObject.transform;
                m_name_UIGradient.enabled = false;
                CancelInvoke("timeDown");
                if (m_info.countDown > 0)
                {
                    GameObjectEx.SetActiveEx(m_timeDown_Text.gameObject, true);
                    m_timeDown_Text.text = GameUtils.GetLastTimeStr(m_info.countDown, true);
                    InvokeRepeating("timeDown", 1f, 1f);
                }
                else
                {
                    state = 1;
                }
            }

            // Both buttons route to OnButtonClick, which tells them apart by reference.
            m_toGetBtn_MButton.AddListener(OnButtonClick);
            GameObjectEx.SetActiveEx(m_toGetBtn_MButton.gameObject, state == 1);
            GameObjectEx.SetActiveEx(m_desc_Text.gameObject, state == 0);

            if (nameParent != null)
            {
                // Moves the shared name label under the background chosen above and pins it 27
                // units up. For an unknown moduleType no background is chosen and the label stays
                // where it was.
                m_name_Text.transform.SetParent(nameParent);
                m_name_Text.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 27);
            }
        }

        /// <summary>
        /// Called once a second by InvokeRepeating. A countDown of 3 shows 2, then 1; on reaching 0
        /// the timer stops itself and asks the manager for fresh data, whose reply rebuilds the
        /// card through the refresh event.
        /// </summary>
        private void timeDown()
        {
            m_info.countDown--;
            if (m_info.countDown <= 0)
            {
                CancelInvoke("timeDown");
                MonoSingleton<UIMoreFortuneMgr>.Instance.SendRequestMoreFortuneInfo();
            }
            else
            {
                m_timeDown_Text.text = GameUtils.GetLastTimeStr(m_info.countDown, true);
            }
        }

        /// <summary>
        /// Plays a two-stage effect on the boost card only: the first object shows for 0.4 seconds,
        /// then the second for 1.0 second. Other cards get the same event and ignore it.
        /// </summary>
        private void speedupSuccese()
        {
            if (m_info.moduleType == 3)
            {
                GameObjectEx.SetActiveEx(m_Treal_time_GameObject, true);
                GameCommon.DelayExecute(0.4f, (param) =>
                {
                    GameObjectEx.SetActiveEx(m_Treal_time_GameObject, false);
                    GameObjectEx.SetActiveEx(m_Dianji_time_GameObject, true);
                    GameCommon.DelayExecute(1.0f, (innerParam) =>
                    {
                        GameObjectEx.SetActiveEx(m_Dianji_time_GameObject, false);
                    }, null);
                }, null);
            }
        }

        /// <summary>
        /// The action depends on moduleType and on which button was pressed. Each branch only sends
        /// a request or opens a window, and the visible result arrives later from the reply.
        /// </summary>
        private void OnButtonClick(MButton mButton)
        {
            if (m_info.moduleType == 1) //转盘
            {
                if (mButton == m_toGetBtn_MButton)
                {
                    // Wheel and dice claims go straight to their game managers with the Disposable
                    // entry type, then log the claim under good_luck_main with the game's label.
                    TurntableGameMgr.Instance.SendBaseReq(TurntableGameEnterType.Disposable);
                    var paraParam = new string[] { "card1", "receive", "card2", "wheel" };
                    GAManager.Instance.track(GAManager.EventType.game, "good_luck_main", paraParam);
                }
            }
            else if (m_info.moduleType == 2) //骰子摇摇乐
            {
                if (mButton == m_toGetBtn_MButton)
                {
                    DiceGameMgr.Instance.SendBaseReq(DiceGameEnterType.Disposable);
                    var paraParam = new string[] { "card1", "receive", "card2", "dice" };
                    GAManager.Instance.track(GAManager.EventType.game, "good_luck_main", paraParam);
                }
            }
            else if (m_info.moduleType == 3) //福到摇摇乐加速
            {
                if (mButton == m_toGetBtn_MButton)
                {
                    MonoSingleton<UIMoreFortuneMgr>.Instance.SendRequestCanReceiveGoodLuckInfo();
                }
                else if (mButton == m_toAccelerateBtn_MButton)
                {
                    // Speeding up needs a boost item count above zero. Without one, a purchase
                    // window opens with the GoodLuck entry's product info and a tip is shown.
                    if (m_info.buffItem.count > 0)
                    {
                        MonoSingleton<UIMoreFortuneMgr>.Instance.SendRequestSpeedUpGoodLuckInfo();
                    }
                    else
                    {
                        DDZUIMgr.Instance.OpenWindow<UIBuyProductIndirection>((c)=> 
                        {
                            (c as UIBuyProductIndirection).SetData(MonoSingleton<UIMoreFortuneMgr>.Instance.GetMoreFortuneItemInfo(MoreFortuneType.GoodLuck).productInfo);
                        });
                        GameCommon.ShowTips("暂无加速道具");
                    }
                }
            }
            else if (m_info.moduleType == 4) //福到小金垫手气
            {
                if (mButton == m_toGetBtn_MButton)
                {
                    MonoSingleton<UIMoreFortuneMgr>.Instance.SendRequestCanReceiveLittleLuckInfo();
                }
            }
        }
    }
}
