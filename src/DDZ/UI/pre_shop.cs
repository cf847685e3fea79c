/*
 * Shows the peak race task and gift list with an empty-state tip. Awake binds the list object and
 * tip, attaches a pre_shopListComponent to the list, hooks buttons and subscribes UpdateUI to
 * UI_PEAK_RACE_UPDATE_SHOP. OnEnable then asks PeakRaceMgr for charge info each time the page is
 * enabled. The list changes only when that event delivers a PeakRaceChargeInfoData. OnDestroy
 * releases both the buttons and the event subscription.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class pre_shop : DDZMonoBehaviour
    {
        public GameObject m_listShop_GameObject;

        public Text m_txt_empty_tip_Text;

        /// <summary>
        /// Set in InitView on the list object; UpdateChargeList forwards each new task list to it.
        /// </summary>
        private pre_shopListComponent shopListComponent;

        private List<MButton> ButtonList = new List<MButton>();

        //所有控件初始化方法,请预先用UI Brush自动生成需要的UI控件名称静态声明和初始化方法;注意UI Brush默认生成为Private方法，使用是请修改为此处的Public方法
        public void InitUi()
        {

            UIRuntimeComponents runtimeData = this.gameObject.GetComponent<UIRuntimeComponents>();
            runtimeData.Reset();
            this.m_listShop_GameObject = runtimeData.CurrentObject() as GameObject;
            this.m_txt_empty_tip_Text = runtimeData.CurrentObject() as Text;
        }

        /// <summary>
        /// 引用并注册点击事件处理
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents runtimeData = this.gameObject.GetComponent<UIRuntimeComponents>();

            // Shares the runtime component's list, so the later Clear in UnRegisterButton empties
            // that list too.
            this.ButtonList = runtimeData.ButtonList;

            int i = 0;
            int count = this.ButtonList.Count;
            for (i = count - 1; i >= 0; i--)
            {
                MButton mButton = this.ButtonList[i];
                this.AddButtonListener(mButton);
            }

        }

        /// <summary>
        /// 卸载并注销点击事件处理
        /// </summary>
        private void UnRegisterButton()
        {
            int i = 0;
            int count = this.ButtonList.Count;
            // Backwards because RemoveButtonListener removes from this same list during the loop.
            for (i = count - 1; i >= 0; i--)
            {
                MButton mButton = this.ButtonList[i];
                this.RemoveButtonListener(mButton);
            }

            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }

        /// <summary>
        /// 为一个按键增加事件监听
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!(this.ButtonList.Contains(mButton)))
                {
                    this.ButtonList.Add(mButton);
                }

                /*预先移除所有可能之前加入的监听回调,防止一个事件多个回调*/
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 为一个按键移除事件监听
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                this.ButtonList.Remove(mButton);
            }
        }

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null || mButton.HasBeenClicked())
            {
                return;
            }
            int eventID = mButton.eventID;
        }

        protected void Awake()
        {
            this.InitUi();
            this.InitView();
            this.RegisterButton();
            // Subscribed in Awake, which Unity runs before OnEnable, so the handler is in place
            // before SetView sends the first request.
            RegisterEventHandler();
        }

        /// <summary>
        /// 逻辑事件注册
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_PEAK_RACE_UPDATE_SHOP, UpdateUI);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_PEAK_RACE_UPDATE_SHOP, UpdateUI);
        }

        protected void OnEnable()
        {
            // Requests fresh charge info on every enable, not only on the first.
            this.SetView();
        }

        protected void OnDisable()
        {

        }

        protected void OnDestroy()
        {
            this.UnRegisterButton();
            // Unsubscribes the same handler that Awake subscribed.
            UnRegisterEventHandler();
        }

        public void OnAddListener()
        {

        }

        public void OnRemoveListener()
        {

        }

        public void InitView()
        {
            GameObjectEx.SetActiveEx(m_txt_empty_tip_Text.gameObject, false);

            shopListComponent = GameObjectEx.TryAddComponent<pre_shopListComponent>(m_listShop_GameObject);
        }

        public void SetView()
        {
            PeakRaceMgr.Instance.SendPeakMatchChargeInfo();
        }


        private void UpdateUI(object obj)
        {
            // A payload of any other type is ignored.
            PeakRaceChargeInfoData data = obj as PeakRaceChargeInfoData;
            if (data == null)
            {
                return;
            }

            UpdateChargeList(data);

            // The tip is updated even if the list was not reloaded; a null or empty list shows the
            // message that all of today's tasks are done.
            if (data.chargeList == null || data.chargeList.Count == 0)
            {
                m_txt_empty_tip_Text.text = "今日任务已全部完成";
                GameObjectEx.SetActiveEx(m_txt_empty_tip_Text.gameObject, true);
            }
            else
            {
                GameObjectEx.SetActiveEx(m_txt_empty_tip_Text.gameObject, false);
            }
        }

        private void UpdateChargeList(PeakRaceChargeInfoData data)
        {
            // While this object is inactive the list is not reloaded, and the data is not kept
            // here, so the list changes again only on a later update.
            if (gameObject.activeSelf)
            {
                shopListComponent.ReloadData(data.chargeList);
            }
        }
    }

    //巅峰赛礼包信息
    public class PeakRaceChargeInfoData
    {
        /// <summary>
        /// Null or empty means no rows; UpdateUI then shows the empty tip.
        /// </summary>
        public List<DailyTaskItem> chargeList;
    }
}
