/*
 * Shows two cards in a pair of slots, with the chosen card in the first slot, and hides them
 * again. Awake binds the widgets from UIRuntimeComponents and the component's buttons. OnEnable
 * and OnDisable rebind and unbind those buttons each time the object is toggled. SetView draws two
 * values through GuideXLManager.InitCardsNum and activates everything, while HideSelf deactivates
 * both cards and then the object itself.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    /// <summary>
    /// GuideUIHundredFlowerFlowerCard ui
    /// </summary>
    public class GuideUIHundredFlowerFlowerCard : DDZMonoBehaviour {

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
            UIRuntimeComponents bindComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // After Reset, the bound objects are read in sequence, so these assignments must
            // follow their binding order.
            bindComponents.Reset();
            m_imageCard_1_Image = bindComponents.CurrentObject() as Image;
            m_imageCard_2_Image = bindComponents.CurrentObject() as Image;
            m_imageDelete_1_GameObject = bindComponents.CurrentObject() as GameObject;
            m_ImageAdd_1_GameObject = bindComponents.CurrentObject() as GameObject;
            m_ImageDelete_2_GameObject = bindComponents.CurrentObject() as GameObject;
            m_ImageAdd_2_GameObject = bindComponents.CurrentObject() as GameObject;
            m_flowerCard1_RectTransform = bindComponents.CurrentObject() as RectTransform;
            m_flowerCard2_RectTransform = bindComponents.CurrentObject() as RectTransform;
        }

        /// <summary>
        /// Holds a copy of the bound buttons between RegisterButton and UnRegisterButton.
        /// UnRegisterButton sets it to null.
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();
        // 绑定按钮
        private void RegisterButton()
        {
            UIRuntimeComponents bindComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // Copies the component's ButtonList so unbinding leaves the bound list intact.
            this.ButtonList = new List<MButton>(bindComponents.ButtonList);
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = this.ButtonList[i];
                this.AddButtonListener(mButton);
            }
        }

        // 解绑按钮
        private void UnRegisterButton()
        {
            // Goes backwards because RemoveButtonListener shrinks this same list while the loop
            // runs.
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = this.ButtonList[i];
                this.RemoveButtonListener(mButton);
            }
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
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
                // Clearing first leaves each button with one OnButtonClick handler, even when it
                // is registered twice.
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
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }
            int eventID = mButton.eventID;
        }

        /// <summary>
        /// Unity runs Awake before the first OnEnable, so RegisterButton runs twice on first
        /// activation. The second call takes a fresh copy, and listeners are cleared before being
        /// added, so there are no duplicate handlers.
        /// </summary>
        protected void Awake()
        {
            InitUi();
            InitView();
            RegisterButton();
        }

        public void RegisterEventHandler()
        {

        }
        public void UnRegisterEventHandler()
        {

        }
        protected void OnEnable()
        {
            RegisterEventHandler();
            RegisterButton();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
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

        public void InitView()
        {

        }

        /// <summary>
        /// card needs at least two entries. index goes to m_imageCard_1_Image and index1 to
        /// m_imageCard_2_Image. For example, index 1 shows card[1] then card[0], and any index
        /// other than 0 makes index1 0.
        /// </summary>
        public void SetView(List<int> card,int index)
        {
            //index为1 说明选中了牌2，选中的牌要在前面
            int index1 = index == 0 ? 1 : 0;
            // Activates the root and both card holders, since HideSelf turns all three off.
            gameObject.SetActiveEx(true);
            m_flowerCard1_RectTransform.gameObject.SetActiveEx(true);
            m_flowerCard2_RectTransform.gameObject.SetActiveEx(true);

            GuideXLManager.Instance.InitCardsNum(card[index], m_imageCard_1_Image);
            GuideXLManager.Instance.InitCardsNum(card[index1], m_imageCard_2_Image);
        }

        /// <summary>
        /// Card images are not cleared here; the next SetView redraws them.
        /// </summary>
        public void HideSelf()
        {
            m_flowerCard1_RectTransform.gameObject.SetActiveEx(false);
            m_flowerCard2_RectTransform.gameObject.SetActiveEx(false);
            gameObject.SetActiveEx(false);
        }

    }

}
