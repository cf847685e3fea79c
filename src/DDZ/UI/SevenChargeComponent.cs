/*
 * Drives the weekly recharge activity panel. Awake binds the widgets from UIRuntimeComponents in a
 * fixed order and lifts the role effects above the canvas. It also routes the component's MButtons
 * to OnButtonClick and subscribes to "act_wx" messages and store pay success. InitParams stores
 * the server's SevenChargeInfoResult and UpdateView draws the progress bar, day nodes, role reward
 * and box reward from it. Clicks open the store or send role or box reward requests through
 * UIBulletinActivityMgr, and ReceiveMsg handles the replies by refreshing the red point,
 * requesting fresh info and showing the prize. OnDestroy removes the button listeners and both
 * subscriptions.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using QFramework;


namespace DDZ.UI
{
    ///周周充界面
    public class SevenChargeComponent : DDZMonoBehaviour
    {
        // 自动生成组件Start

        public RectTransform m_slider_percent_RectTransform;
        /// <summary>
        /// Holds the child nodes node1 to node6, whose finished and unfinished images UpdateView
        /// toggles per paid day.
        /// </summary>
        public RectTransform m_process_RectTransform;
        public RectTransform m_img_reward_tip_RectTransform;
        public Text m_txt_reward_count_Text;
        public RectTransform m_img_tip_RectTransform;
        public Text m_txt_tip_Text;
        public Text m_txt_charge_count_Text;
        public GameObject m_btn_reward_GameObject;
        public GameObject m_btn_un_reward_GameObject;
        public Image m_img_reward_role_Image;
        public Image m_img_bg_role_Image;
        public GameObject m_btn_reward_over_GameObject;
        public GameObject m_btn_box_reward_GameObject;
        /// <summary>
        /// Effect shown while the role reward can be claimed (state 2); m_eff_role_nor is shown
        /// instead while it cannot yet be claimed (state 1).
        /// </summary>
        public GameObject m_eff_role_get_GameObject;
        public GameObject m_eff_role_nor_GameObject;

        //自动生成组件End

        /// <summary>
        /// 按钮列表 统一监听回调，释放组件
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Values are compared with MButton.eventID in OnButtonClick; btn_un_reward and
        /// btn_reward_over have no case there, so clicking those buttons does nothing.
        /// </summary>
        private enum MButtonEventID
        {
            /// <summary>
            /// 选择充值
            /// </summary>
            btn_charging = 1,
            /// <summary>
            /// 领取角色奖励
            /// </summary>
            btn_reward = 2,
            btn_un_reward = 3,
            /// <summary>
            /// 已经领取
            /// </summary>
            btn_reward_over = 4,
            /// <summary>
            /// 预览
            /// </summary>
            btn_preview = 5,
            /// <summary>
            /// 领取周周充宝箱奖励
            /// </summary>
            btn_box_reward = 6,
        }
        /// <summary>
        /// Set only by InitParams; while it or its info is null, UpdateView returns early and the
        /// preview button does nothing.
        /// </summary>
        private SevenChargeInfoResult sevenChargeInfoResult;

        ///初始化组件
        public void InitUi()
        {
            var mScript = gameObject.GetComponent<UIRuntimeComponents>();
            // Reset rewinds the component's cursor, and each CurrentObject call returns the next
            // stored object, so the assignment order below must match the order the objects are
            // stored in; a type mismatch leaves the field null because of the as casts.
            mScript.Reset();
            m_slider_percent_RectTransform = mScript.CurrentObject() as RectTransform;
            m_process_RectTransform = mScript.CurrentObject() as RectTransform;
            m_img_reward_tip_RectTransform = mScript.CurrentObject() as RectTransform;
            m_txt_reward_count_Text = mScript.CurrentObject() as Text;
            m_img_tip_RectTransform = mScript.CurrentObject() as RectTransform;
            m_txt_tip_Text = mScript.CurrentObject() as Text;
            m_txt_charge_count_Text = mScript.CurrentObject() as Text;
            m_btn_reward_GameObject = mScript.CurrentObject() as GameObject;
            m_btn_un_reward_GameObject = mScript.CurrentObject() as GameObject;
            m_img_reward_role_Image = mScript.CurrentObject() as Image;
            m_img_bg_role_Image = mScript.CurrentObject() as Image;
            m_btn_reward_over_GameObject = mScript.CurrentObject() as GameObject;
            m_btn_box_reward_GameObject = mScript.CurrentObject() as GameObject;
            m_eff_role_get_GameObject = mScript.CurrentObject() as GameObject;
            m_eff_role_nor_GameObject = mScript.CurrentObject() as GameObject;

        }

        private void RegisterButton()
        {
            var uIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // After this, ButtonList is the component's own list object, so the Contains check in
            // AddButtonListener finds each button already present and only rewires its listener.
            ButtonList = uIRuntimeComponents.ButtonList;
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var button = ButtonList[i];
                AddButtonListener(button);
            }
        }

        /// <summary>
        /// 移除按钮监听
        /// </summary>
        private void UnRegisterButton()
        {
            // Runs backwards because RemoveButtonListener removes each button from ButtonList
            // while the loop is still indexing it.
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var button = ButtonList[i];
                RemoveButtonListener(button);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// 添加消息监听
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton == null) return;
            // The Contains check keeps a button from being listed twice, and RemoveAllListeners
            // before AddListener leaves exactly one OnButtonClick handler however often this is
            // called.
            if (!ButtonList.Contains(mButton))
            {
                ButtonList.Add(mButton);
            }
            mButton.RemoveAllListeners();
            mButton.AddListener(OnButtonClick);
        }

        /// <summary>
        /// 移除按钮监听
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton == null) return;
            mButton.onClick.RemoveAllListeners();
            ButtonList.Remove(mButton);
        }

        /// <summary>
        /// UI点击回调统一处理
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null) return;
            // A click is ignored when HasBeenClicked reports true.
            if (mButton.HasBeenClicked()) return;

            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_charging:
                    //选择充值
                    {
                        // The events are sent from the open callback, so they reach the store
                        // window only after it exists; the second event asks it to show the
                        // "diamond" tab first.
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>((view) =>
                        {
                            EventCenter.Instance.SendEvent(1100);

                            EventCenter.Instance.SendEvent(UIEventType.UI_STORE_IN_GAME_TAB_FIRST_SHOW, "diamond");
                        });


                    }

                    break;
                case (int)MButtonEventID.btn_reward:
                    //选择领取
                    {
                        GameCommon.ColorDebug("fenrovia say 领奖");

                        // Both role effects are hidden at once, before any reply arrives; the next
                        // UpdateView shows one again if the state calls for it.
                        m_eff_role_get_GameObject.SetActiveEx(false);
                        m_eff_role_nor_GameObject.SetActiveEx(false);

                        Singleton<UIBulletinActivityMgr>.Instance.SendMsgSevenChargeRoleReward();

                    }

                    break;
                case (int)MButtonEventID.btn_box_reward:
                    //选择领取
                    {
                        GameCommon.ColorDebug("fenrovia say 领奖");

                        Singleton<UIBulletinActivityMgr>.Instance.SendMsgSevenChargeBoxReward();


                    }
                    break;
                case (int)MButtonEventID.btn_preview:
                    //角色预览
                    {
                        GameCommon.ColorDebug("fenrovia say 预览");
                        // Preview needs both the result and its info, so clicks before InitParams
                        // are ignored.
                        if (sevenChargeInfoResult != null && sevenChargeInfoResult.info != null)
                            GameCommon.PreviewRole(sevenChargeInfoResult.info.roleItemId);


                    }
                    break;
                default:
                    return;
            }

        }

        protected void Awake()
        {
            // InitUi must run first because InitView reads the effect fields it binds.
            InitUi();
            InitView();
            RegisterButton();
            OnAddListener();
        }

        /// <summary>
        /// 注册UI事件
        /// </summary>
        public void RegisterEventHandler()
        {
        }
        /// <summary>
        /// 反注册UI事件
        /// </summary>
        public void UnRegisterEventHandler()
        {

        }

        protected void OnEnable()
        {
        }

        protected void OnDisable()
        {
        }


        protected void OnDestroy()
        {
            // Mirrors Awake: detaches button listeners first, then drops the message and event
            // subscriptions that were added in OnAddListener.
            UnRegisterButton();

            OnRemoveListener();
        }

        /// <summary>
        /// 添加事件监听
        /// </summary>
        private void OnAddListener()
        {
            // ReceiveMsg gets every "act_wx" message and filters by action name itself.
            QMsgService.Instance.RegisterMsg("act_wx", ReceiveMsg);

            EventCenter.Instance.Register(UIEventType.UI_STORE_PAY_SUCCESS, OnPaySuccess);

        }

        /// <summary>
        /// 移除事件监听
        /// </summary>
        private void OnRemoveListener()
        {
            QMsgService.Instance.UnregisterMsg("act_wx", ReceiveMsg);
            EventCenter.Instance.Unregister(UIEventType.UI_STORE_PAY_SUCCESS, OnPaySuccess);
        }


        /// <summary>
        /// The only path that stores new data; each call replaces the previous result and redraws
        /// at once.
        /// </summary>
        public void InitParams(SevenChargeInfoResult result)
        {
            sevenChargeInfoResult = result;
            UpdateView();
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        public void InitView()
        {
            // Without a UICanvas among the parents, the sorting orders are left unchanged; with
            // one, every effect renderer gets MaxLayer + 1, e.g. MaxLayer 10 gives 11.
            var root = transform.GetComponentInParent<UICanvas>();
            if (root != null)
            {
                var layer = root.MaxLayer;
                var trailRenders = m_eff_role_get_GameObject.GetComponentsInChildren<TrailRenderer>();
                foreach (var trail in trailRenders)
                {
                    var order = layer + 1;
                    trail.sortingOrder = order;
                }

                // Passing true also reaches inactive children, which covers trail renderers under
                // inactive parents that the first loop misses.
                var getRenders = m_eff_role_get_GameObject.GetComponentsInChildren<Renderer>(true);
                foreach (var render in getRenders)
                {
                    var order = layer + 1;
                    render.sortingOrder = order;
                }

                var norRenders = m_eff_role_nor_GameObject.GetComponentsInChildren<Renderer>(true);
                foreach (var render in norRenders)
                {
                    var order = layer + 1;
                    render.sortingOrder = order;
                }
            }

        }

        /// <summary>
        /// 设置UI
        /// </summary>
        public void SetView()
        {

        }

        /// <summary>
        /// 更新UI
        /// </summary>
        public void UpdateView()
        {
            if (sevenChargeInfoResult == null || sevenChargeInfoResult.info == null) return;

            SevenChargeInfo sevenChargeInfo = sevenChargeInfoResult.info;
            var payDaysTotal = sevenChargeInfo.payDaysTotal;
            var payDaysNow = sevenChargeInfo.payDaysNow; //结算的
            var todayPay = sevenChargeInfo.todayPay;
            var roleItemId = sevenChargeInfo.roleItemId;
            var state = sevenChargeInfo.state;

            // Bar width runs from 0 on day 1 to 749 on the last day, e.g. 3 of 7 days gives
            // 2*749/6 ≈ 249.7; payDaysNow 0 gives width 0 and a one-day total is full once
            // reached.
            var sliderWidth = payDaysTotal > 1
                ? Mathf.Max(0f, payDaysNow - 1) * 749f / (payDaysTotal - 1)
                : (payDaysNow > 0 && payDaysNow >= payDaysTotal ? 749f : 0f);
            // The bar height stays fixed at 24; only the width tracks progress.
            m_slider_percent_RectTransform.sizeDelta = new Vector2(sliderWidth, 24);

            m_txt_charge_count_Text.text = string.Format("累充天数:{0}/{1}", payDaysNow, payDaysTotal);

            if (todayPay == false)
            {
                m_txt_tip_Text.text = "今日未达成";
            }
            else
            {
                m_txt_tip_Text.text = "今日已达成";

            }

            // The tip is shown while days remain or when the last day is paid today, e.g. 7/7 with
            // todayPay false hides it and 6/7 shows it.
            m_img_tip_RectTransform.gameObject.SetActiveEx(
                (payDaysNow == payDaysTotal && todayPay == true) || (payDaysNow < payDaysTotal)
                );

            //奖励领取
            for (int i = 0; i < 6; i++)
            {
                // Assumes m_process has children node1 to node6, each with img_un_finish and
                // img_finish children.
                var cell = m_process_RectTransform.transform.Find("node" + (i + 1));
                var cell_un_finish = cell.Find("img_un_finish").gameObject;
                var cell_finish = cell.Find("img_finish").gameObject;

                // Node i+1 counts as finished when i < payDaysNow, e.g. payDaysNow 3 finishes
                // nodes 1 to 3 and leaves 4 to 6 unfinished; 0 leaves all six unfinished.
                cell_un_finish.SetActiveEx(i >= payDaysNow || payDaysNow == 0);
                cell_finish.SetActiveEx(i < payDaysNow && payDaysNow != 0);
            }

            GameCommon.LoadImageByItemId(m_img_reward_role_Image, "item", roleItemId, "imagePath");

            string colorPath;
            // The background is reloaded only when the role config has a grade, e.g. grade 3 loads
            // bagItemBG3.png; otherwise the previous sprite stays.
            if (Singleton<ConfigFormMgr>.Instance.TryGetInt("role", out int grade, new[] { roleItemId, "grade" }))
            {
                colorPath = $"UI/Atlas/bag/bagItemBG{grade}.png";
                GameCommon.LoadImage(m_img_bg_role_Image, colorPath);
            }

            // State 1 shows the not-yet-claimable button with the normal effect, 2 the claim
            // button with the get effect, 3 the claimed button with no effect; any other value
            // hides all three buttons and both effects.
            m_btn_reward_GameObject.SetActiveEx(state == 2);
            m_btn_un_reward_GameObject.SetActiveEx(state == 1);
            m_btn_reward_over_GameObject.SetActiveEx(state == 3);

            m_eff_role_get_GameObject.SetActiveEx(state == 2);
            m_eff_role_nor_GameObject.SetActiveEx(state == 1);

            SevenChargeBoxRewards boxRewards = sevenChargeInfo.boxRewards;

            // Without box data, the box button and its tip are hidden, and the rest of the method
            // is skipped.
            if (boxRewards == null)
            {
                m_btn_box_reward_GameObject.SetActiveEx(false);
                m_img_reward_tip_RectTransform.gameObject.SetActiveEx(false);
                return;
            }

            var hasRewards = boxRewards.hasRewards;
            m_img_reward_tip_RectTransform.gameObject.SetActiveEx(hasRewards);
            m_btn_box_reward_GameObject.SetActiveEx(hasRewards);

            var rewards = boxRewards.rewards;
            // Only the first reward is shown in the tip: its count formatted for display followed
            // by the item's unit name from the config.
            if (rewards.Count > 0 &&
                Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string assetString, new[] { rewards[0].itemId, "noUnitName" }))
            {

                m_txt_reward_count_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(rewards[0].count) + assetString;

                var widget = m_txt_reward_count_Text.GetComponent<RectTransform>();
                // The rebuild makes the text's sizeDelta reflect the new string before it is read,
                // so the tip fits the current text, e.g. width 100 gives a tip of 125.3 by 53.
                LayoutRebuilder.ForceRebuildLayoutImmediate(widget);
                var addWidget = 25.3f;
                m_img_reward_tip_RectTransform.sizeDelta = new Vector2(widget.sizeDelta.x + addWidget, 53);
            }
        }

        private void OnPaySuccess()
        {
            // The red point and weekly pay info are refreshed only while the bulletin activity
            // window is open.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIBulletinActivityView>())
            {
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("activity_weeklyPay");
                //红点刷新 重置周周充数据
                Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId("activity_weeklyPay", "weekly_pay_info");
            }
        }

        private void ReceiveMsg(TMsgBody netpackage)
        {
            // Only "act_wx" replies for the role reward or the box reward are handled; everything
            // else passes through.
            if (netpackage.registerObj == null) return;
            if (netpackage.Name == "act_wx")
            {
                var msgFilter = new List<string>() { "weekly_pay_role", "weekly_pay_box" };
                if (msgFilter.Contains(netpackage.ActionName))
                {
                    var history = (netpackage.registerObj as ActivitySevenChargeRewardPackage).result;
                    if (history != null)
                    {
                        var result = history.result;
                        if (result != null)
                        {
                            //红点刷新 重置周周充数据
                            if (result.isOk == 1)
                            {

                                // On success, the red point is refreshed and fresh weekly pay info
                                // is requested before the prize is shown.
                                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("activity_weeklyPay");
                                Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId("activity_weeklyPay", "weekly_pay_info");
                                var rewards = result.rewards;
                                if (rewards != null && rewards.Count > 0)
                                {
                                    var id = rewards[0].itemId;

                                    // A wearable first reward that is not marked removed is shown
                                    // as a role; otherwise the whole reward list goes to the
                                    // standard reward popup.
                                    if (Singleton<DecorationMgr>.Instance.IsCanWearItem(id) && rewards[0].removed != 1)
                                    {
                                        GameCommon.ShowRole(rewards[0].itemId);
                                    }
                                    else
                                    {
                                        UIRewardPopupsMgr.Instance.OpenWindowNormal(rewards);
                                    }
                                }
                            }
                            else
                            {
                                // A failed claim only shows the server's tip text.
                                GameCommon.ShowTips(result.tip);
                            }
                        }
                    }
                }


            }
        }

    }
}
