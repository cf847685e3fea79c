/*
 * Draws the bowl window from TreasureBowlMgr.treasureBowlInfo and routes its buttons by eventID.
 * Awake binds the buttons and sends the first info request. OnAddListener hooks UpdateView to the
 * reply event. Each UpdateView fills in the text, slider and overlays and schedules the next
 * request, so the data is polled again for as long as the window lives. The receive button sends
 * the claim, and the manager's reply handler closes this window when the claim succeeds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UITreasureBowl : UIAniBaseView
    {
        public Text m_TextDes_Text;
        public Slider m_Slider;
        public Text m_TextVip_Text;
        public Text m_TextCoin_Text;
        public GameObject m_ImageGray_GameObject;
        public GameObject m_ImageRight_GameObject;
        /// <summary>
        /// These values are compared with the eventID set on each MButton, so they must match the
        /// values set up on the buttons.
        /// </summary>
        private enum MButtonEventID
        {
            _closeBtn = 1,
            helpBtn = 2,
            receiveBtn = 3,
        }

        //激活窗体调用
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            var runtimeData = gameObject.GetComponent<UIRuntimeComponents>();
            // After Reset, the fields are read in a fixed sequence, so their order must match the
            // order of objects stored in UIRuntimeComponents; an object of the wrong type becomes
            // null through the "as" cast.
            runtimeData.Reset();
            m_TextDes_Text = runtimeData.CurrentObject() as Text;
            m_Slider = runtimeData.CurrentObject() as Slider;
            m_TextVip_Text = runtimeData.CurrentObject() as Text;
            m_TextCoin_Text = runtimeData.CurrentObject() as Text;
            m_ImageGray_GameObject = runtimeData.CurrentObject() as GameObject;
            m_ImageRight_GameObject = runtimeData.CurrentObject() as GameObject;
        }

        private void RegisterButton()
        {
            var runtimeData = gameObject.GetComponent<UIRuntimeComponents>();
            // The list is replaced by the component's own button list, and each button in it gets
            // OnButtonClick as its one listener.
            ButtonList = runtimeData.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // The loop runs backward because RemoveButtonListener removes items from ButtonList
            // during the loop; a forward loop would skip items.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        private List<MButton> ButtonList = new List<MButton>();

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // The Contains check keeps a button from being listed twice, while its listeners
                // are still reset on every call.
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

                // Clears any earlier handlers so that a click runs OnButtonClick only once.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
            GetInfo();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(GameEvent.treasureBowlDataRsp, UpdateView);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(GameEvent.treasureBowlDataRsp, UpdateView);
        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            base.OnButtonClick(mButton);
            if (mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
                //关闭窗口
                case (int)MButtonEventID._closeBtn:
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITreasureBowl>(true);
                    }
                    break;
                //聚宝盆规则
                case (int)MButtonEventID.helpBtn:
                    {
                        // This reads treasureBowlInfo, so help does nothing until the first
                        // response has arrived.
                        if (Singleton<TreasureBowlMgr>.Instance.treasureBowlInfo == null)
                        {
                            break;
                        }
                        // The rule text is looked up in the "rule" config by the ruleId from the
                        // reply; if nothing is found, nothing opens.
                        if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out var item, Singleton<TreasureBowlMgr>.Instance.treasureBowlInfo.info.ruleId))
                        {
                            var runtimeData = new CommonRuleViewData();
                            // A missing "title" or "content" key leaves that field of the rule
                            // data at its default.
                            if (item.TryGetString(out var title, new string[] { "title" }))
                            {
                                runtimeData.title = title;
                            }
                            if (item.TryGetString(out var content, new string[] { "content" }))
                            {
                                runtimeData.content = content;
                            }
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, runtimeData);
                        }
                    }
                    break;
                //领取按钮
                case (int)MButtonEventID.receiveBtn:
                    {
                        // Only the request is sent here; success or failure is handled when
                        // TreasureBowlMgr gets the reply.
                        Singleton<TreasureBowlMgr>.Instance.GetTreasureRewardSend();
                    }
                    break;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            // Sends HandleDragPool once this window has been destroyed.
            EventCenter.Instance.SendEvent(EventMsg.HandleDragPool);
        }

        public override void OnAddListener()
        {
            RegisterEventHandler();
        }

        public override void OnRemoveListener()
        {
            UnRegisterEventHandler();
        }

        public void InitView()
        {
        }

        public void UpdateView()
        {
            if (Singleton<TreasureBowlMgr>.Instance.treasureBowlInfo == null)
            {
                return;
            }

            var treasureBowlInfo = Singleton<TreasureBowlMgr>.Instance.treasureBowlInfo.info;
            //刷新数据
            int time = treasureBowlInfo.nextUpdateTime + 2;
            if (time > 0)
            {
                // Invoke finds GetInfo by its name as a string, so renaming that method stops the
                // polling without a compile error.
                Invoke("GetInfo", time);
            }
            m_TextDes_Text.text = treasureBowlInfo.desc;//文本
            // The VIP badge is shown only when vipMsg has text.
            m_ImageRight_GameObject.SetActiveEx(!string.IsNullOrEmpty(treasureBowlInfo.vipMsg));//vip等级
            m_TextVip_Text.text = treasureBowlInfo.vipMsg;
            m_TextCoin_Text.text = $"{GameCommon.ConvertLongNum2DisplayStr(treasureBowlInfo.rewardChip)}/{GameCommon.ConvertLongNum2DisplayStr(treasureBowlInfo.totalRewardChip)}";//金币数量
            // Multiplying by 1.0f makes this a float division; for example 300 of 1200 gives a
            // slider value of 0.25.
            m_Slider.value = treasureBowlInfo.rewardChip * 1.0f / treasureBowlInfo.totalRewardChip;//滑动条
            // The gray overlay is shown when the reward cannot be claimed.
            m_ImageGray_GameObject.SetActiveEx(!treasureBowlInfo.canReceive);//是否可以领取
        }


        private void GetInfo()
        {
            Singleton<TreasureBowlMgr>.Instance.GetTreasureInfoSend();
        }
    }
}
