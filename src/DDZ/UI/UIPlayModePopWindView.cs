/*
 * Shows a guide popup for one play-mode challenge task and closes it from either of two buttons.
 * At Awake, InitView takes the task at PlayModeChallengeMgr's popWindIndex in its
 * PlayModeChallengeTaskResult and fills the title, tip and description texts. It then loads a
 * guide picture whose path comes from the guidePic config. Once the picture has loaded, the image
 * and content fade in and four layout containers are rebuilt. RegisterButton routes the buttons
 * held by UIRuntimeComponents to OnButtonClick, and OnDestroy removes those listeners again.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIPlayModePopWindView : UIAniBaseView
    {
        /// <summary>
        /// Bound by InitUi in the order listed; InitView writes the three texts and the image, and
        /// the load callback fades the canvas group and rebuilds the four RectTransforms.
        /// </summary>
        public Text                                 m_tipText_Text;
        public Text                                 m_titleText_Text;
        public Text                                 m_descText_Text;
        public Image                                m_ContentImage_Image;
        public RectTransform                        m_ItemBg_RectTransform;
        public RectTransform                        m_Desc_RectTransform;
        public RectTransform                        m_tipBg_RectTransform;
        public RectTransform                        m_bgCenter_RectTransform;
        public CanvasGroup                          m_ContentRoot_CanvasGroup;
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
            // The nine fields come from consecutive CurrentObject calls after Reset, so each
            // line's position is tied to the order of objects the component yields; an `as` cast
            // of a mismatched type leaves the field null instead of throwing.
            UIRuntimeComponents UIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            UIRuntimeComponents.Reset();
            m_tipText_Text = UIRuntimeComponents.CurrentObject() as Text;
            m_titleText_Text = UIRuntimeComponents.CurrentObject() as Text;
            m_descText_Text = UIRuntimeComponents.CurrentObject() as Text;
            m_ContentImage_Image = UIRuntimeComponents.CurrentObject() as Image;
            m_ItemBg_RectTransform = UIRuntimeComponents.CurrentObject() as RectTransform;
            m_Desc_RectTransform = UIRuntimeComponents.CurrentObject() as RectTransform;
            m_tipBg_RectTransform = UIRuntimeComponents.CurrentObject() as RectTransform;
            m_bgCenter_RectTransform = UIRuntimeComponents.CurrentObject() as RectTransform;
            m_ContentRoot_CanvasGroup = UIRuntimeComponents.CurrentObject() as CanvasGroup;
        }
        private void RegisterButton()
        {
            UIRuntimeComponents UIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList is replaced by the component's list, so the Contains check in
            // AddButtonListener finds each entry already present and the loop only swaps in
            // OnButtonClick as the listener.
            ButtonList = UIRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                AddButtonListener(button);
            }
        }
        private void UnRegisterButton()
        {
            // Iterates from the end because RemoveButtonListener removes each button from
            // ButtonList as it goes; a forward loop would skip every second entry.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                RemoveButtonListener(button);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
        /// <summary>
        /// Compared with MButton.eventID as ints, so these values must match the IDs set on the
        /// buttons; both close the window.
        /// </summary>
        enum MButtonEventID
        {
            PlayModePopWindCloseBG = 1,
            _closeBtn = 2,
        }
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Null is ignored; otherwise the button is added to ButtonList at most once, its listeners
        /// are cleared, and OnButtonClick is attached.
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
        /// <summary>
        /// InitView runs before RegisterButton and reads the text and image fields, so those must
        /// already be bound when Awake runs.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }

        private void InitView()
        {
            // With no task result the popup keeps its prefab texts and no picture is loaded.
            if (MonoSingleton<PlayModeChallengeMgr>.Instance.PlayModeChallengeTaskResult != null)
            {
                // popWindIndex selects the task, and an index outside taskList throws here; for
                // example, popWindIndex 2 with a five-task list shows the third task.
                PlayModeChallengeTaskItem playModeChallengeTaskItem = MonoSingleton<PlayModeChallengeMgr>.Instance.PlayModeChallengeTaskResult.taskList[MonoSingleton<PlayModeChallengeMgr>.Instance.popWindIndex];

                m_titleText_Text.text = playModeChallengeTaskItem.title;
                m_tipText_Text.text = playModeChallengeTaskItem.guideTips;
                m_descText_Text.text = playModeChallengeTaskItem.guideText;

                string picPath;
                // Looks up column picPath in the guidePic config for the row keyed by the task's
                // guideRes; if the lookup fails, neither fade below is started.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("guidePic", out picPath, playModeChallengeTaskItem.guideRes, "picPath"))
                {
                    // NativeSize sizes the image to its sprite, so the callback forces the four
                    // containers to rebuild their layout at once rather than on a later layout
                    // pass; the image and content root fade to full alpha over 0.2 seconds.
                    GameCommon.LoadImage(m_ContentImage_Image, picPath, ImageSizeType.NativeSize, () => {
                                m_ContentImage_Image.DOFade(1f, 0.2f);
                                m_ContentRoot_CanvasGroup.DOFade(1f, 0.2f);
                                LayoutRebuilder.ForceRebuildLayoutImmediate(m_ItemBg_RectTransform);
                                LayoutRebuilder.ForceRebuildLayoutImmediate(m_Desc_RectTransform);
                                LayoutRebuilder.ForceRebuildLayoutImmediate(m_tipBg_RectTransform);
                                LayoutRebuilder.ForceRebuildLayoutImmediate(m_bgCenter_RectTransform);
                    } );
                }
            }
            
        }

        public override void OnButtonClick(MButton mButton)
        {
            // Returns early for null buttons and whenever HasBeenClicked reports true, so such
            // clicks reach neither case below.
            if (mButton == null || mButton.HasBeenClicked())
            {
                return;
            }

            switch (mButton.eventID)
            {
                case (int)MButtonEventID.PlayModePopWindCloseBG:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPlayModePopWindView>();
                    break;
                case (int)MButtonEventID._closeBtn:
                     MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPlayModePopWindView>();
                    break;
            }
        }
    }
}
