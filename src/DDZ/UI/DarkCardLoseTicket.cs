/*
 * Pop-up for a lost dark-card ticket. Awake binds every MButton listed in UIRuntimeComponents to
 * OnButtonClick, then writes the tip from DarkCardManager.darkCardStarTip; initView separately
 * resolves the two Text fields. Close only closes this window. Confirm reads goToRoom from the
 * same tip result and either starts a game in that room, or clears sniper, target-task and
 * dark-card state and leaves the room. OnDestroy unbinds the buttons and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ.UI
{
    public class DarkCardLoseTicket : UIAniBaseView
    {
        /// <summary>
        /// Buttons bound to OnButtonClick. RegisterButton replaces this with the component's list,
        /// and UnRegisterButton empties it.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Values must match the eventID set on each MButton. OnButtonClick ignores any other ID.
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
            // Reset is followed by two CurrentObject reads in a fixed order. Each is cast with as,
            // so an object of another type leaves the field null instead of throwing.
            m_txt_tip_Text = lUIRuntimeComponents.CurrentObject() as Text;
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
            // Walks backwards because RemoveButtonListener removes the button from this same list.
            // With three buttons, removing index 2, then 1, then 0 never shifts an index still to
            // be visited.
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
                // Contains keeps a button from being listed twice when it is bound again.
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
            // InitView writes into m_txt_tip_Text, so that field must already be assigned when
            // Awake reaches here, or setting its text throws.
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

            // Returns early when HasBeenClicked reports true, so only a click it accepts reaches
            // the switch.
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
            // Closing only while the window is active makes a repeated call do nothing.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DarkCardLoseTicket>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DarkCardLoseTicket>(true, null);
            }
        }
        
        public void OnClickSure() //立即配平
        {
            var mng = MonoSingleton<DarkCardManager>.Instance;

            GameCommon.ColorDebug("devuser say 获取资格");

            var tipResult = mng.darkCardStarTip;
            // With no tip result the button does nothing and the pop-up stays open.
            if (tipResult != null)
            {
                var roomID = tipResult.goToRoom;
                // Any goToRoom above zero is a room to join. Zero or a negative value takes the
                // else branch; for example, goToRoom 0 leaves the current room instead.
                if (roomID > 0)  //发协议
                {
                    EventCenter.Instance.SendEvent(UIEventType.DarkCard_AnotherGame); // 弹窗关闭埋点
                    // The settlement window is closed and isQuickStart set before SendStartGame;
                    // matchResult is cleared after the request is sent.
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanDarkCard>(true, null);
                    MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
                    MonoSingleton<DarkCardManager>.Instance.SendStartGame(roomID, "");
                    Singleton<SniperAnchorMgr>.Instance.matchResult = null;
                }
                else  // 跳转到大场合集界面
                {
                    // Clears the sniper table-to-table flag, match and table results, the
                    // dark-card in-game flag and the target-task result before the room-leave
                    // message goes out.
                    Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
                    Singleton<SniperAnchorMgr>.Instance.matchResult = null;
                    Singleton<SniperAnchorMgr>.Instance.sniperTableResult = null;
                    MonoSingleton<DarkCardManager>.Instance.inGame = false;
                    Singleton<TargetTaskMgr>.Instance.targetTaskResult = null;
                    TableMsgSender.Instance.SendMsg_RoomLeave();
                }
            }
        }
        #endregion
    }
}
