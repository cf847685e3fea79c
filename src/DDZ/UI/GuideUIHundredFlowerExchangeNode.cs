/*
 * Drives a two-slot guide panel. It draws two cards from GuideXLManager's
 * hundredFlowerInfo.mirrorGroup, and tapping a slot marks it with the select background and add
 * icon while the other slot gets the delete background and delete icon. InitUi pulls the widgets
 * from UIRuntimeComponents, InitView draws the cards, and OnEnable/OnDisable bind and unbind the
 * component's buttons. A click goes through OnButtonClick to ShowState, which stores the chosen
 * card in selectCard. When UI_HUNDRED_FLOWER_NOTIFY_COLLECT arrives, SendSelectResult sends that
 * value and closes the window.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    /// <summary>
    /// GuideUIHundredFlowerExchangeNode ui
    /// </summary>
    public class GuideUIHundredFlowerExchangeNode : UIAniBaseView
    {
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

        private enum MButtonEventID
        {
            btn_select_1 = 1,
            btn_select_2 = 2,
        }

        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Holds the mirrorGroup value of the chosen slot. It stays -1 until ShowState runs, and
        /// SendSelectResult sends -1 if no slot was picked.
        /// </summary>
        private int selectCard = -1;


        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
            UIRuntimeComponents bindComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // After Reset, each CurrentObject call reads the next bound object, so these
            // assignments must follow the order the objects are bound in. An object of another
            // type yields null through the as cast.
            bindComponents.Reset();
            m_TextCountDown_Text = bindComponents.CurrentObject() as Text;
            m_ImageDef1_GameObject = bindComponents.CurrentObject() as GameObject;
            m_ImageDeleteBg1_GameObject = bindComponents.CurrentObject() as GameObject;
            m_ImageSelectBg1_GameObject = bindComponents.CurrentObject() as GameObject;
            m_ImageCard1_Image = bindComponents.CurrentObject() as Image;
            m_ImageDelete_1_GameObject = bindComponents.CurrentObject() as GameObject;
            m_ImageAdd_1_GameObject = bindComponents.CurrentObject() as GameObject;
            m_ImageDef2_GameObject = bindComponents.CurrentObject() as GameObject;
            m_ImageDeleteBg2_GameObject = bindComponents.CurrentObject() as GameObject;
            m_ImageSelectBg2_GameObject = bindComponents.CurrentObject() as GameObject;
            m_ImageCard2_Image = bindComponents.CurrentObject() as Image;
            m_ImageDelete_2_GameObject = bindComponents.CurrentObject() as GameObject;
            m_ImageAdd_2_GameObject = bindComponents.CurrentObject() as GameObject;
            m_UIHundredFlowerExchangeNode_01_cue_GameObject = bindComponents.CurrentObject() as GameObject;
            m_UIHundredFlowerExchangeNode_02_cue_GameObject = bindComponents.CurrentObject() as GameObject;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents bindComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // The list is a copy of the component's ButtonList, so unbinding leaves the bound list
            // intact.
            this.ButtonList = new List<MButton>(bindComponents.ButtonList);
            // Every button is already in the copied list, so AddButtonListener only rebinds it
            // here and the list does not grow during the loop.
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = this.ButtonList[i];
                this.AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes each button from this same
            // list, and removing at the end keeps lower indices valid.
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = this.ButtonList[i];
                this.RemoveButtonListener(mButton);
            }
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
            // ButtonList stays null until RegisterButton builds a new copy on the next OnEnable.
            // AddButtonListener and RemoveButtonListener therefore need RegisterButton to have run
            // first.
            this.ButtonList = null;
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!this.ButtonList.Contains(mButton))
                {
                    this.ButtonList.Add(mButton);
                }
                // Clearing first means binding the same button again leaves it with exactly one
                // OnButtonClick handler. It also drops any other handler on that button.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.RemoveAllListeners();
                this.ButtonList.Remove(mButton);
            }
        }
        protected override void Awake()
        {
            base.Awake();
            // InitView reads both card images and the countdown text, so those fields must already
            // hold their widgets when Awake runs.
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
            RegisterEventHandler();
            RegisterButton();
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
            UnRegisterButton();
        }

        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_HUNDRED_FLOWER_NOTIFY_COLLECT, SendSelectResult);
        }
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_HUNDRED_FLOWER_NOTIFY_COLLECT, SendSelectResult);
        }
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            // A button that reports it was already clicked is ignored, so a repeat tap neither
            // reruns ShowState nor queues another continue event.
            if (mButton.HasBeenClicked())
            {
                return;
            }
            int eventID = mButton.eventID;
            switch (eventID)
            {
                case (int)MButtonEventID.btn_select_1:
                    ShowState(1);
                    // Only the first slot sends UI_TABLEXL_GUIDE_MSGCONTINUE, one second after the
                    // tap. Picking the second slot only updates the view and selectCard.
                    GameCommon.DelayExecute(1f, time =>
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
                    }, null);
                    break;
                case (int)MButtonEventID.btn_select_2:
                    ShowState(2);
                    break;
            }
        }

        /// <summary>
        /// select must be 1 or 2. It chooses which slot shows the select background and add icon,
        /// and mirrorGroup[select - 1] becomes selectCard; for example, select 2 stores
        /// mirrorGroup[1]. Both default images and cue objects are hidden in either case.
        /// </summary>
        private void ShowState(int select)
        {
            SoundMgr.Instance.PlayVoice("hundredFlower_flower_click");
            m_ImageDef1_GameObject.SetActive(false);
            m_UIHundredFlowerExchangeNode_01_cue_GameObject.SetActive(false);
            m_ImageDeleteBg1_GameObject.SetActive(select == 2);
            m_ImageSelectBg1_GameObject.SetActive(select == 1);
            m_ImageDelete_1_GameObject.SetActiveEx(select == 2);
            m_ImageAdd_1_GameObject.SetActiveEx(select == 1);

            m_ImageDef2_GameObject.gameObject.SetActive(false);
            m_UIHundredFlowerExchangeNode_02_cue_GameObject.SetActive(false);
            m_ImageDeleteBg2_GameObject.gameObject.SetActive(select == 1);
            m_ImageSelectBg2_GameObject.gameObject.SetActive(select == 2);
            m_ImageDelete_2_GameObject.SetActiveEx(select == 1);
            m_ImageAdd_2_GameObject.SetActiveEx(select == 2);
            selectCard = GuideXLManager.Instance.hundredFlowerInfo.mirrorGroup[select - 1];
        }

        public void InitView()
        {
            GuideXLManager.Instance.InitCardsNum(GuideXLManager.Instance.hundredFlowerInfo.mirrorGroup[0], m_ImageCard1_Image);
            GuideXLManager.Instance.InitCardsNum(GuideXLManager.Instance.hundredFlowerInfo.mirrorGroup[1], m_ImageCard2_Image);
            // Sets the starting countdown text, which ShowCountDown replaces when it runs.
            m_TextCountDown_Text.text = "7";
        }

        /// <summary>
        /// Shows _time, then decrements, then waits one second. For example, 3 shows 3, 2 and 1
        /// over three seconds and ends with "1" still displayed. A value of 0 or less changes
        /// nothing.
        /// </summary>
        public IEnumerator ShowCountDown(int _time)
        {
            while(_time>0)
            {
                m_TextCountDown_Text.text = _time.ToString();
                _time--;
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
            }
        }

        public void SendSelectResult()
        {
            GuideXLManager.Instance.SendHundresFlowerChoose(selectCard);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow< GuideUIHundredFlowerExchangeNode >();
        }

        public void SetView()
        {

        }
    }

}
