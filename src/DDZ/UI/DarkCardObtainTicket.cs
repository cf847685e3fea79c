/*
 * Pop-up announcing a dark-card ticket. Awake binds every MButton in UIRuntimeComponents to
 * OnButtonClick and shows the tip from DarkCardManager.darkCardStarTip. Close just closes the
 * window. Enter starts a game in goToRoom when that is above zero, and closes the pop-up in every
 * other case. OnDestroy unbinds the buttons and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ.UI
{
    public class DarkCardObtainTicket : UIAniBaseView
    {
        /// <summary>
        /// Buttons bound to OnButtonClick. RegisterButton replaces this with the component's list,
        /// and UnRegisterButton empties it.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Values must match the eventID configured on each MButton. Unknown IDs fall through the
        /// switch untouched.
        /// </summary>
        private enum MButtonEventID
        {
            btn_close = 1, //关闭弹窗
            btn_enter = 2, //立即配平
        }
        //tip文本框
        public Text m_tip_Text;
        public Text m_txt_desc_Text;
        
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
            m_tip_Text = lUIRuntimeComponents.CurrentObject() as Text;
            // The two CurrentObject reads follow Reset in a fixed order. The as casts leave a
            // field null, rather than throwing, if the object there is not a Text.
            m_txt_desc_Text = lUIRuntimeComponents.CurrentObject() as Text;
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
            // Iterates from the end because each RemoveButtonListener call removes that button
            // from ButtonList, so lower indices stay valid while the loop runs.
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
                // Skips the add when the button is already listed, so binding the same button
                // twice leaves one entry.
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
            // InitView sets m_tip_Text.text when a tip exists, so m_tip_Text must be assigned by
            // this point or that line throws.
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
            if (tipResult != null)
            {
                m_tip_Text.text = tipResult.tip;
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

            // A click that HasBeenClicked reports is dropped before any action runs.
            if (mButton.HasBeenClicked())
            {
                return;
            }

            switch (mButton.eventID)
            {
                case (int) MButtonEventID.btn_close:
                    CloseView();
                    break;
                case (int) MButtonEventID.btn_enter:
                    OnClickEnter();
                    break;
            }
        }

        //关闭视图界面，退出数组层
        public void CloseView()
        {
            // Closes only while the window is active, so calling this again after closing has no
            // effect.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DarkCardObtainTicket>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DarkCardObtainTicket>(true, null);
            }
        }
        
        public void OnClickEnter() //立即配平
        {
            var mng = MonoSingleton<DarkCardManager>.Instance;

            GameCommon.ColorDebug("devuser say 进入明星场");

            var tipResult = mng.darkCardStarTip;
            // Unlike the loss pop-up, a missing tip result still closes this window instead of
            // doing nothing.
            if (tipResult != null)
            {
                var roomID = tipResult.goToRoom;
                // Only a positive goToRoom triggers the start-game request. With goToRoom 0 or
                // below, the else branch just closes the pop-up.
                if (roomID > 0)  //发协议
                {
                    EventCenter.Instance.SendEvent(UIEventType.DarkCard_AnotherGame); // 弹窗关闭埋点
                    // Closes the settlement window and sets isQuickStart before SendStartGame.
                    // matchResult is cleared afterwards.
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanDarkCard>(true, null);
                    MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
                    MonoSingleton<DarkCardManager>.Instance.SendStartGame(roomID, "");
                    Singleton<SniperAnchorMgr>.Instance.matchResult = null;
                }
                else  // 跳转到大场合集界面
                {
                    CloseView();
                }
            }
            else  // 跳转到大场合集界面
            {
                CloseView();
            }
        }
        #endregion
    }
}
