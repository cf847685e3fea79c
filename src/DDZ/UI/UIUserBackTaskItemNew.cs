using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    public class UIUserBackTaskItemNew : DDZMonoBehaviour
    {
        /// <summary>
        /// OnButtonClick compares these values with MButton.eventID, so each value must equal the
        /// eventID carried by the matching button.
        /// </summary>
        private enum MButtonEventID
        {
            btn_go = 1, //按钮
            btn_receive = 2, //按钮
        }

        public Text m_count_Text;
        public Text m_description_Text;
        public Text m_currCount_Text;
        public GameObject m_btn_go_GameObject;
        public GameObject m_btn_receive_GameObject;
        public GameObject m_received_GameObject;
        public Slider m_SliderCount_Slider;
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Task state from RefrashData: 0 shows the go button, 1 the receive button and 2 the
        /// received marker; any other value hides all three.
        /// </summary>
        private int state;

        private int taskId, subId;
        /// <summary>
        /// Action key from RefrashData that the go button matches against a fixed set of strings;
        /// it stays null until RefrashData runs.
        /// </summary>
        private string todo;
        /// <summary>
        /// ShowHandler creates or fetches this and the Show coroutine reads it, so Show relies on
        /// ShowHandler having set it first.
        /// </summary>
        private CanvasGroup canvasGroup;
        
        public void InitUi()
        {
            UIRuntimeComponents components = this.gameObject.GetComponent<UIRuntimeComponents>();

            // Reset comes first, then CurrentObject is read once per field, so the order of the
            // assignments below pairs each field with the component's stored objects by position;
            // a reordering that mismatches types leaves a field null through the as cast.
            components.Reset();

            m_count_Text = components.CurrentObject() as Text;
            m_description_Text = components.CurrentObject() as Text;
            m_currCount_Text = components.CurrentObject() as Text;
            m_btn_go_GameObject = components.CurrentObject() as GameObject;
            m_btn_receive_GameObject = components.CurrentObject() as GameObject;
            m_received_GameObject = components.CurrentObject() as GameObject;
            m_SliderCount_Slider = components.CurrentObject() as Slider;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents component = this.gameObject.GetComponent<UIRuntimeComponents>();

            // The field is replaced by the list the component returns, so the Contains check in
            // AddButtonListener finds each button already present and only the listener gets
            // attached.
            ButtonList = component.ButtonList;

            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];

                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];

                RemoveButtonListener(mButton);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();

            ButtonList = null;
        }

        /// <summary>
        ///     添加按键监听事件
        /// </summary>
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

                // Listeners are cleared before OnButtonClick is attached, so registering the same
                // button again does not stack a second click handler.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        ///     移除按键监听事件
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        ///     按钮事件
        /// </summary>
        /// <param name="mButton"></param>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            //判断1秒内不重复收到点击事件
            if (mButton.HasBeenClicked())
            {
                return;
            }

            // The button's eventID selects the branch; an id other than the two enum values does
            // nothing.
            int eventID = mButton.eventID;

            if (eventID == (int)MButtonEventID.btn_go)
            {
                if (todo.Equals("quickstart:default"))
                {
                    QuickStartLogicCtrl.Instance.QuickStartBtnFunction("quickStart");
                }
                else if (todo.Equals("subHall:comboBomb"))
                {
                    // Each sub-hall branch sets a mode value, closes the lobby, opens the
                    // secondary hall by key and then requests that hall's pop-up windows, passing
                    // the same key literal to both calls.
                    HallInfo.Instance.roomList.selectModeInit = 11;//进入二级大厅房间
                    DDZUIMgr.Instance.CloseWindow<UILobbyView>();//关闭大厅，避免bug
                    SecondaryHallMgr.Instance.OpenSecondaryHall("combo_bomb");
                    PushWindowMgr.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "combo_bomb");
                }
                else if (todo.Equals("subHall:gandengyan"))
                {
                    HallInfo.Instance.roomList.selectModeInit = 13;//进入二级大厅房间
                    DDZUIMgr.Instance.CloseWindow<UILobbyView>();//关闭大厅，避免bug
                    SecondaryHallMgr.Instance.OpenSecondaryHall("gandengyan");
                    PushWindowMgr.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "gandengyan");
                }
                else if (todo.Equals("subHall:xueliubabao"))
                {
                    HallInfo.Instance.roomList.selectModeInit = 9;//进入二级大厅房间
                    DDZUIMgr.Instance.CloseWindow<UILobbyView>();//关闭大厅，避免bug
                    SecondaryHallMgr.Instance.OpenSecondaryHall("xueliubabao");
                    PushWindowMgr.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "xueliubabao");
                }
                else if (todo.Equals("store:exchange"))
                {
                    StoreMgr.Instance.ShowStoreView("coin", StoreReturnView.Lobby);
                }
            }
            else if (eventID == (int)MButtonEventID.btn_receive)
            {
                // Both ids come from the last RefrashData call, so the request targets whichever
                // task this row currently shows.
                UIUserBackNewActivityMgr.Instance.SendMsgUserBackTaskReward(taskId, subId);
            }
        }

        #region monobehaviour callback

        /// <summary>
        /// InitUi runs first because RefrashData writes to the widget fields it fills;
        /// RegisterButton then takes its button list from the same component.
        /// </summary>
        protected void Awake()
        {
            //组件初始化
            InitUi();

            //初始化界面显示
            InitView();

            //按键监听
            RegisterButton();
        }

        /// <summary>
        /// 注册事件监听
        /// </summary>
        public void RegisterEventHandler()
        {
        }

        /// <summary>
        /// 解除注册监听
        /// </summary>
        public void UnRegisterEventHandler()
        {
        }

        protected void OnEnable()
        {
            RegisterEventHandler();
            SetView();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
        }

        protected void OnDestroy()
        {
        }

        /// <summary>
        /// 监听事件注册
        /// </summary>
        public void OnAddListener()
        {
        }

        /// <summary>
        /// 监听事件移除
        /// </summary>
        public void OnRemoveListener()
        {
        }

        /// <summary>
        /// 初始化界面显示
        /// </summary>
        public void InitView()
        {
        }

        /// <summary>
        /// 各种事件触发后的界面逻辑显示
        /// </summary>
        public void SetView()
        {
        }

        /// <summary>
        /// Expects Awake to have bound the widgets. For example, expCount 500 shows "x500", and
        /// progress 3 of totalProgress 5 shows "3/5".
        /// </summary>
        public void RefrashData(UserBackTaskInfoData data)
        {
            this.todo = data.todo;
            this.taskId = data.taskId;
            this.subId = data.subTaskId;
            this.state = data.state;

            this.m_count_Text.text = string.Format("x{0}", data.expCount);
            this.m_currCount_Text.text = string.Format("{0}/{1}",
                data.progress,
                data.totalProgress);
            this.m_description_Text.text = data.desc;
            m_btn_go_GameObject.SetActiveEx(state == 0);
            m_btn_receive_GameObject.SetActiveEx(state == 1);
            m_received_GameObject.SetActiveEx(state == 2);
            // Multiplying by 1.0 forces double division, so 3 of 5 gives 0.6 instead of the
            // integer result 0; a totalProgress of 0 gives infinity, or NaN when progress is also
            // 0.
            m_SliderCount_Slider.value = (float)(data.progress*1.0/data.totalProgress);
        }
        
        public void ShowHandler(int delay)
        {
            // The CanvasGroup is fetched or added on each call, and its alpha is zeroed so the row
            // stays invisible until the coroutine fades it in.
            canvasGroup = CommonTools.GetOrAddComponent<CanvasGroup>(gameObject);
            canvasGroup.alpha = 0;
            StartCoroutine(Show(delay));
        }

        IEnumerator<WaitForSeconds> Show(int delay)
        {
            // The wait is delay tenths of a second, so delay 3 waits 0.3 s before a 0.3 s fade to
            // full alpha; rising delays make rows appear one after another.
            yield return new WaitForSeconds(delay* 0.1f);
            canvasGroup.DOFade(1, 0.3f);
        }
        #endregion monobehaviour callback
    }
}
