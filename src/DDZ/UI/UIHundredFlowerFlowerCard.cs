/*
 * Drives a view that shows two flower cards in two slots. Awake fills the fields from the
 * UIRuntimeComponents on the same GameObject and wires its buttons. OnEnable wires them again, and
 * OnDisable unhooks them and drops the button list, so the list exists only between enable and
 * disable. SetView draws a chosen card value and its partner through XLManager, and HideSelf turns
 * the view off again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIHundredFlowerFlowerCard : DDZMonoBehaviour
    {
        public Image m_imageCard_1_Image;
        public Image m_imageCard_2_Image;
        public GameObject m_imageDelete_1_GameObject;
        public GameObject m_ImageAdd_1_GameObject;
        public GameObject m_ImageDelete_2_GameObject;
        public GameObject m_ImageAdd_2_GameObject;
        public RectTransform m_flowerCard1_RectTransform;
        public RectTransform m_flowerCard2_RectTransform;

        public void InitUi()
        {
            // Nothing checks for a missing component, so the GameObject is expected to carry
            // UIRuntimeComponents.
            var uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();

            uiRuntimeComponents.Reset();

            // The eight reads run in a fixed sequence after Reset, so their order decides which
            // stored object each field receives. Each uses an as cast, so an object of the wrong
            // type leaves the field null instead of throwing.
            this.m_imageCard_1_Image = uiRuntimeComponents.CurrentObject() as Image;
            this.m_imageCard_2_Image = uiRuntimeComponents.CurrentObject() as Image;
            this.m_imageDelete_1_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_ImageAdd_1_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_ImageDelete_2_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_ImageAdd_2_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_flowerCard1_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            this.m_flowerCard2_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
        }

        /// <summary>
        /// Set to null by UnRegisterButton; RegisterButton must build a new list before
        /// AddButtonListener or RemoveButtonListener touches it again.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Replaces the list with a copy of the runtime component's list, then rewires every button to
        /// OnButtonClick. Iterating backwards is harmless here since AddButtonListener never
        /// removes entries.
        /// </summary>
        private void RegisterButton()
        {
            var runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            // A copy is taken so that removing entries in RemoveButtonListener never changes the
            // runtime component's own list.
            this.ButtonList = new List<MButton>(runtimeComponents.ButtonList);

            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // RemoveButtonListener removes the current entry from ButtonList, so the loop runs
            // backwards to keep the remaining indexes valid.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            //Dispose之后这个List就需要赋空，不然OnDestroy的时候会去判断List中的值
            ButtonList.TrimExcess(); // 最小化内存使用
            // After this, the list is null until OnEnable runs RegisterButton again.
            ButtonList = null;
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // The Contains check keeps a button from being listed twice when RegisterButton
                // passes entries already in the list.
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Clearing first means repeated registration leaves exactly one OnButtonClick
                // listener rather than stacking them.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);


            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // This clears onClick's listeners directly, while AddButtonListener goes through
                // MButton's own methods.
                mButton.onClick.RemoveAllListeners();

                ButtonList.Remove(mButton);
            }
        }

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            // A button that reports it has already been clicked is ignored.
            if (mButton.HasBeenClicked())
            {
                return;
            }

            var eventID = mButton.eventID;
        }
        /// <summary>
        /// In Unity, Awake runs before the first OnEnable, so on first activation RegisterButton
        /// runs here and again in OnEnable, and the second call rebuilds the list.
        /// </summary>
        protected void Awake()
        {
            // InitUi must come before the other steps, which rely on the component lookup and the
            // filled fields.
            InitUi();
            InitView();
            RegisterButton();
        }

        //********************注册事件*************************//
        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }

        protected void OnEnable()
        {
            RegisterEventHandler();
            // Rebuilds the button list that OnDisable set to null.
            RegisterButton();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
            // Also drops the list, so any button call between disable and re-enable would find it
            // null.
            UnRegisterButton();
        }

        protected void OnDestroy()
        {

        }
        public void OnAddListener()
        {

        }
        public void OnRemoveListener()
        {

        }
        //**************************扩展属性*************************************//
        public void InitView()
        {

        }

        /// <summary>
        /// The partner index is 1 when index is 0 and 0 for any other index. For example, card =
        /// [5, 9] with index 1 draws 9 in the first image and 5 in the second. card needs an entry
        /// at index and at the partner index, or the list indexer throws.
        /// </summary>
        public void SetView(List<int> card, int index)
        {
            int num;
            if (index == 0)
            {
                num = 1;
            }
            else
            {
                num = 0;
            }
            // Turns the root and both slots on, so a view hidden by HideSelf comes back whole.
            gameObject.SetActiveEx(true);
            m_flowerCard1_RectTransform.gameObject.SetActiveEx(true);
            m_flowerCard2_RectTransform.gameObject.SetActiveEx(true);
            MonoSingleton<XLManager>.Instance.InitCardsNum(card[index], m_imageCard_1_Image);
            MonoSingleton<XLManager>.Instance.InitCardsNum(card[num], m_imageCard_2_Image);
        }
        public void HideSelf()
        {
            m_flowerCard1_RectTransform.gameObject.SetActiveEx(false);
            m_flowerCard2_RectTransform.gameObject.SetActiveEx(false);
            // The slots are turned off before the root, so the next SetView has to turn all three
            // on again.
            gameObject.SetActiveEx(false);
        }
    }
}
