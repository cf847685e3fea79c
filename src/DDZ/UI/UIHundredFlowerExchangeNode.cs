/*
 * A timed choice between two cards. Awake calls InitView, which draws the two entries of
 * XLManager's hundredFlowerInfo.mirrorGroup into the two card images and starts a one-second
 * countdown from its timeout. OnEnable copies the runtime button list and routes every button to
 * OnButtonClick. A click on the first or second button goes to ShowState, which highlights that
 * side, marks the other side for removal and stores the chosen mirrorGroup entry in selectCard.
 * When UI_HUNDRED_FLOWER_NOTIFY_COLLECT fires, SendSelectResult sends selectCard to XLManager and
 * closes this window; if no button was clicked by then, the value sent is -1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ.UI
{
    public class UIHundredFlowerExchangeNode : UIAniBaseView
    {
        /// <summary>
        /// These values are compared against MButton.eventID after an int cast, so 1 picks the
        /// first card and 2 picks the second.
        /// </summary>
        private enum MButtonEventID
        {
            btn_select_1 = 1,
            btn_select_2 = 2,
        }

        #region COMPONENTS
        /// <summary>
        /// InitUi fills these fields from UIRuntimeComponents. Each _1 group holds the visuals for
        /// the first card and each _2 group those for the second.
        /// </summary>
        public Text m_TextCountDown_Text;
        public GameObject m_ImageDef1_GameObject;
        public GameObject m_ImageDeleteBg1_GameObject;
        public GameObject m_ImageSelectBg1_GameObject;
        public Image m_ImageCard1_Image;
        public GameObject m_ImageDelete_1_GameObject;
        public GameObject m_ImageAdd_1_GameObject;
        public GameObject m_ImageDef2_GameObject;
        public GameObject m_ImageDeleteBg2_GameObject;
        public GameObject m_ImageSelectBg2_GameObject;
        public Image m_ImageCard2_Image;
        public GameObject m_ImageDelete_2_GameObject;
        public GameObject m_ImageAdd_2_GameObject;
        public GameObject m_UIHundredFlowerExchangeNode_01_cue_GameObject;
        public GameObject m_UIHundredFlowerExchangeNode_02_cue_GameObject;
        #endregion

        #region Init
        public override void initView()
        {
            base.initView();
            this.InitUi();
        }

        /// <summary>
        /// After Reset, each field is read by a successive CurrentObject call, so the order of
        /// these assignments follows the order of the stored objects. An object of another type
        /// becomes null through the as cast.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents wRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            wRuntimeComponents.Reset();

            this.m_TextCountDown_Text = wRuntimeComponents.CurrentObject() as Text;
            this.m_ImageDef1_GameObject = wRuntimeComponents.CurrentObject() as GameObject;
            this.m_ImageDeleteBg1_GameObject = wRuntimeComponents.CurrentObject() as GameObject;
            this.m_ImageSelectBg1_GameObject = wRuntimeComponents.CurrentObject() as GameObject;
            this.m_ImageCard1_Image = wRuntimeComponents.CurrentObject() as Image;
            this.m_ImageDelete_1_GameObject = wRuntimeComponents.CurrentObject() as GameObject;
            this.m_ImageAdd_1_GameObject = wRuntimeComponents.CurrentObject() as GameObject;
            this.m_ImageDef2_GameObject = wRuntimeComponents.CurrentObject() as GameObject;
            this.m_ImageDeleteBg2_GameObject = wRuntimeComponents.CurrentObject() as GameObject;
            this.m_ImageSelectBg2_GameObject = wRuntimeComponents.CurrentObject() as GameObject;
            this.m_ImageCard2_Image = wRuntimeComponents.CurrentObject() as Image;
            this.m_ImageDelete_2_GameObject = wRuntimeComponents.CurrentObject() as GameObject;
            this.m_ImageAdd_2_GameObject = wRuntimeComponents.CurrentObject() as GameObject;
            this.m_UIHundredFlowerExchangeNode_01_cue_GameObject = wRuntimeComponents.CurrentObject() as GameObject;
            this.m_UIHundredFlowerExchangeNode_02_cue_GameObject = wRuntimeComponents.CurrentObject() as GameObject;
        }
        #endregion

        #region Register Button
        /// <summary>
        /// The list is rebuilt on every enable because UnRegisterButton sets it to null on disable.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents wRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList is a copy of the component's list, so the Contains check in
            // AddButtonListener finds each entry already present.
            ButtonList = new List<MButton>(wRuntimeComponents.ButtonList);
            // For each button, AddButtonListener clears its earlier listeners before adding
            // OnButtonClick. Repeated enable cycles therefore leave exactly one handler per
            // button.
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton wMButton = ButtonList[i];
                this.AddButtonListener(wMButton);
            }
        }

        /// <summary>
        /// The loop walks backwards because RemoveButtonListener removes the current entry from
        /// ButtonList, and this keeps the remaining indices valid. The list is then dropped until
        /// the next RegisterButton.
        /// </summary>
        private void UnRegisterButton()
        {
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton wMButton = ButtonList[i];
                this.RemoveButtonListener(wMButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
            ButtonList = null;
        }

        /// <summary>
        /// Null buttons are ignored and a button already in the list is not added twice. Clearing
        /// listeners before AddListener keeps OnButtonClick from being attached more than once.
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
                mButton.AddListener(this.OnButtonClick);
            }
        }

        /// <summary>
        /// This clears every onClick listener on the button, not only OnButtonClick, and then drops
        /// the button from ButtonList.
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        #endregion

        #region Life Cycle

        /// <summary>
        /// Awake runs once per instance, so the card images are drawn and the countdown starts only
        /// once, even across later enable and disable cycles.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            this.InitView();
        }

        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }

        /// <summary>
        /// On every enable the buttons are re-registered, after the event hook, and SetView runs
        /// last.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            this.RegisterEventHandler();
            this.RegisterButton();
            this.SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            this.UnRegisterEventHandler();
            this.UnRegisterButton();
        }

        public override void OnAddListener()
        {
            // On the collect notification, the current selection is submitted. A newly built
            // delegate for the same instance method compares equal to this one, which lets
            // OnRemoveListener match it.
            EventCenter.Instance.Register(UIEventType.UI_HUNDRED_FLOWER_NOTIFY_COLLECT, new EventCenter.EventNoneHandler(SendSelectResult));
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_HUNDRED_FLOWER_NOTIFY_COLLECT, new EventCenter.EventNoneHandler(SendSelectResult));
        }

        #endregion

        #region MButton Handler

        /// <summary>
        /// Null buttons and buttons whose HasBeenClicked reports true are ignored. Event IDs other
        /// than 1 and 2 fall through and do nothing.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            
            if (mButton.HasBeenClicked())
            {
                return;
            }

            int mID = mButton.eventID;
            switch (mID)
            {
                case (int)MButtonEventID.btn_select_1:
                {
                    this.ShowState(1);
                    return;
                }

                case (int)MButtonEventID.btn_select_2:
                {
                    this.ShowState(2);
                    return;
                }

                default:
                {
                    break;
                }
            }
        }

        /// <summary>
        /// select is 1 or 2 and maps to mirrorGroup index 0 or 1. Example, select = 1: side 1 shows
        /// its select background and add marker, while side 2 shows its delete background and
        /// delete marker. select = 2 mirrors this.
        /// </summary>
        private void ShowState(int select)
        {
            SoundMgr.Instance.PlayVoice("hundredFlower_flower_click");
            
            //底牌背景默认隐藏
            m_ImageDef1_GameObject.SetActive(false);
            // The cue objects are hidden on any selection, whichever side was picked.
            m_UIHundredFlowerExchangeNode_01_cue_GameObject.SetActive(false);
            //删除背景显示
            m_ImageDeleteBg1_GameObject.SetActive(select == 2);
            //选择背景显示
            m_ImageSelectBg1_GameObject.SetActive(select == 1);
            //删牌按钮显示
            GameObjectEx.SetActiveEx(m_ImageDelete_1_GameObject, select == 2);
            //换牌按钮显示
            GameObjectEx.SetActiveEx(m_ImageAdd_1_GameObject, select == 1);
            //底牌背景默认隐藏
            m_ImageDef2_GameObject.gameObject.SetActive(false);
            m_UIHundredFlowerExchangeNode_02_cue_GameObject.SetActive(false);
            //删除背景显示
            m_ImageDeleteBg2_GameObject.gameObject.SetActive(select == 1);
            //选择背景显示
            m_ImageSelectBg2_GameObject.gameObject.SetActive(select == 2);
            //删牌按钮显示
            GameObjectEx.SetActiveEx(m_ImageDelete_2_GameObject, select == 1);
            //换牌按钮显示
            GameObjectEx.SetActiveEx(m_ImageAdd_2_GameObject, select == 2);

            // This value is what SendSelectResult later submits. Clicking the other side
            // overwrites it.
            selectCard = MonoSingleton<XLManager>.Instance.hundredFlowerInfo.mirrorGroup[select - 1];
        }

        #endregion

        #region Private Method

        /// <summary>
        /// mirrorGroup must hold at least two entries, and the card images must already be resolved
        /// by InitUi.
        /// </summary>
        public void InitView()
        {
            MonoSingleton<XLManager>.Instance.InitCardsNum(MonoSingleton<XLManager>.Instance.hundredFlowerInfo.mirrorGroup[0], this.m_ImageCard1_Image);
            MonoSingleton<XLManager>.Instance.InitCardsNum(MonoSingleton<XLManager>.Instance.hundredFlowerInfo.mirrorGroup[1], this.m_ImageCard2_Image);
            StartCoroutine(ShowCountDown(MonoSingleton<XLManager>.Instance.hundredFlowerInfo.timeout));
        }

        /// <summary>
        /// Example: with _time = 3 the text shows 3, 2 and 1, one second apart. It stays at 1 when
        /// the loop ends. A value of zero or less leaves the text unchanged.
        /// </summary>
        public System.Collections.IEnumerator ShowCountDown(int _time)
        {
            while (_time >0)
            {
                this.m_TextCountDown_Text.text = _time.ToString();
                _time--;
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.0f);
            }
        }
        
        /// <summary>
        /// selectCard still holds -1 here if neither card was chosen. The window is closed right
        /// after the send.
        /// </summary>
        public void SendSelectResult()
        {
            MonoSingleton<XLManager>.Instance.SendHundresFlowerChoose(selectCard);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIHundredFlowerExchangeNode>();
        }
        
        public void SetView()
        {

        }
        #endregion
        
        #region Private Field

        /// <summary>
        /// RegisterButton replaces this list on enable, and UnRegisterButton sets it to null on
        /// disable.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// -1 until ShowState stores a chosen mirrorGroup entry.
        /// </summary>
        int selectCard = -1;
        #endregion
    }
}
