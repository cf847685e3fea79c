/*
 * Shows the rule pages as a scrolling stack of images. Awake binds the scroll view and a template
 * URLRawImage, then hooks the bound buttons. RefreshData clones the template once per rule URL
 * from DarkCardsKingMgr into the template's own parent, so each clone is added as that parent's
 * last child.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DarkCardsKingRule : DDZMonoBehaviour
    {
        public ScrollRect m_ScrollView_ScrollRect;

        public URLRawImage m_ruleItem_URLRawImage;

        /// <summary>
        /// The assignment order must match the objects bound on UIRuntimeComponents, since each
        /// CurrentObject call returns the next one.
        /// </summary>
        public void InitUi()
        {
            var uIBehaviourBind = this.gameObject.GetComponent<UIRuntimeComponents>();
            uIBehaviourBind.Reset();

            m_ScrollView_ScrollRect = uIBehaviourBind.CurrentObject() as ScrollRect;
            m_ruleItem_URLRawImage = uIBehaviourBind.CurrentObject() as URLRawImage;
        }

        private void RegisterButton()
        {
            var curBtnBind = this.gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = curBtnBind.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener shrinks this list as it goes.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!this.ButtonList.Contains(mButton))
                {
                    this.ButtonList.Add(mButton);
                }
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

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            if (mButton.HasBeenClicked())
                return;

            _ = mButton.eventID;

        }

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

        }

        protected void OnDisable()
        {

        }

        protected void OnDestroy()
        {
            UnRegisterButton();
        }

        #region Public


        public void OnAddListener()
        {

        }

        public void OnRemoveListener()
        {

        }

        // Functions 方法组 -------------------------------------------          

        public void InitView()
        {

        }
        public void RefreshData() {
            // The template itself is one child of the parent, so more than one child means the
            // clones already exist. For example, three rules leave four children, and every later
            // call returns here. An empty rule list adds nothing, so a later call tries again.
            if (m_ruleItem_URLRawImage.transform.parent.childCount > 1) return;
            for (int i = 0; i < MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRuleInfo.rules.Count; i++)
            {
                //生成
                URLRawImage item = Instantiate(m_ruleItem_URLRawImage.transform, m_ruleItem_URLRawImage.transform.parent).GetComponent<URLRawImage>();
                // Each clone loads its image from the rule string used as its URL, sized to the
                // image's native size.
                item.ImgUrl = MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingRuleInfo.rules[i];
                item.imgSizeType = ImageSizeType.NativeSize;
                // Clones are switched on explicitly, so they show even if the template is kept
                // hidden.
                item.gameObject.SetActiveEx(true);
            }
        }
        private List<MButton> ButtonList = new List<MButton>();
        #endregion
    }
}
