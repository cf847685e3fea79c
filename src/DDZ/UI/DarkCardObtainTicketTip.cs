/*
 * Confirmation pop-up for a dark-card ticket. Awake binds every MButton in UIRuntimeComponents to
 * OnButtonClick and fills the tip text from DarkCardManager.darkCardStarTip. Both the close and
 * the confirm button end up closing the window, and OnDestroy unbinds the buttons and clears the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ.UI
{
    public class DarkCardObtainTicketTip : UIAniBaseView
    {
        /// <summary>
        /// Buttons bound to OnButtonClick. RegisterButton replaces this with the component's list,
        /// and UnRegisterButton clears it.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// IDs compared against each MButton's eventID. Both IDs lead to CloseView.
        /// </summary>
        private enum MButtonEventID
        {
            btn_close = 1, //关闭弹窗
            btn_sure = 2, //确认 去淘汰赛
        }
        //tip文本框
        public Text m_txt_tip_Text;
        public Text m_txt_sure_Text;
        
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        //按钮初始化
        public void InitUi()
        {
            UIRuntimeComponents lUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            lUIRuntimeComponents.Reset();
            m_txt_tip_Text = lUIRuntimeComponents.CurrentObject() as Text;
            // After Reset the two CurrentObject reads fill the fields in order. The as casts give
            // null for an object that is not a Text.
            m_txt_sure_Text = lUIRuntimeComponents.CurrentObject() as Text;
        }
        
        #region  自动生成MButton代码
        //绑定按钮
        private void RegisterButton()
        {
            //自动绑定MButton组件,开发禁止修改该段代码
            UIRuntimeComponents lUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = lUIRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                AddButtonListener(button);
            }
        }

        //注销按钮
        private void UnRegisterButton()
        {
            // Reverse order is needed because RemoveButtonListener removes from ButtonList inside
            // the loop. Going forward would skip every other button.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                RemoveButtonListener(button);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        //为MButton绑定回调
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // The Contains check stops duplicate entries when a button is bound more than
                // once.
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

                //绑定发射MButton事件
                mButton.RemoveAllListeners();
                mButton.AddListener(this.OnButtonClick);
            }
        }

        //移除MButton的回调
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                //取消绑定发射MButton事件
                mButton.onClick.RemoveAllListeners();

                //按钮移除时释放内存
                ButtonList.Remove(mButton);
            }
        }
        #endregion

        protected override void Awake()
        {
            base.Awake();
            RegisterButton();
            // m_txt_tip_Text must be set before this call whenever a tip result exists, since
            // InitView assigns its text.
            InitView();
        }

        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }

        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }

        //初始化界面
        public void InitView()
        {
            var mng = MonoSingleton<DarkCardManager>.Instance;

            var tipResult = mng.darkCardStarTip;
            // A null tip result leaves the text as it was.
            if (tipResult != null)
            {
                m_txt_tip_Text.text = tipResult.tip;
            }
        }

        //设置界面
        public void SetView()
        {
        }
        
        #region 按钮点击事件

        //关闭按钮被点击
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            // Drops a click that HasBeenClicked reports, so the switch runs only for accepted
            // clicks.
            if (mButton.HasBeenClicked())
            {
                return;
            }

            switch (mButton.eventID)
            {
                case (int) MButtonEventID.btn_close:
                    CloseView();
                    break;
                case (int) MButtonEventID.btn_sure:
                    OnClickSure();
                    break;
            }
        }

        //关闭视图界面，退出数组层
        public void CloseView()
        {
            // The active check makes repeated close requests do nothing once the window is gone.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DarkCardObtainTicketTip>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DarkCardObtainTicketTip>(true, null);
            }
        }
        
        /// <summary>
        /// Confirm does nothing beyond closing, the same as the close button.
        /// </summary>
        public void OnClickSure() //立即配平
        {
            CloseView();
        }
        #endregion
    }
}
