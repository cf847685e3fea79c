/*
 * Shows a preview of one item, either as a loaded prefab or as a plain image, with the item's name
 * as the title. Awake fades in the backdrop and content and routes the runtime component's buttons
 * to OnButtonClick. Callers then use SetView to fill the window, and may call HideTable or
 * SetDelayClose. Closing by button and closing by timer both close the window through DDZUIMgr and
 * then send ON_PREVIEW_TABLE_CLOSE. OnDestroy kills any pending close timer and removes the button
 * listeners.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EvmeTia;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;


namespace DDZ.UI
{
    public class UIPreviewTableShowView : UIBaseView
    {

        /// <summary>
        /// Bound by InitUi in this order; SetView fills either m_tableShowImage_Image or
        /// m_rewardShow_RectTransform and hides the one it does not use.
        /// </summary>
        public Text                                 m_titleTxt_Text;
        public Image                                m_tableShowImage_Image;
        public RectTransform                        m_rewardShow_RectTransform;
        public Image                                m_closeBg_Image;
        public CanvasGroup                          m_ContentRoot_CanvasGroup;
        public GameObject                           m_block_GameObject;
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
            // The six fields come from consecutive CurrentObject calls after Reset, so their order
            // must match what the component yields, and a mismatched type comes back null from
            // `as`.
            UIRuntimeComponents UIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            UIRuntimeComponents.Reset();
            m_titleTxt_Text = UIRuntimeComponents.CurrentObject() as Text;
            m_tableShowImage_Image = UIRuntimeComponents.CurrentObject() as Image;
            m_rewardShow_RectTransform = UIRuntimeComponents.CurrentObject() as RectTransform;
            m_closeBg_Image = UIRuntimeComponents.CurrentObject() as Image;
            m_ContentRoot_CanvasGroup = UIRuntimeComponents.CurrentObject() as CanvasGroup;
            m_block_GameObject = UIRuntimeComponents.CurrentObject() as GameObject;
        }
        private void RegisterButton()
        {
            UIRuntimeComponents UIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // The field now refers to the component's list, so AddButtonListener's Contains check
            // finds every button and only rewires its listener.
            ButtonList = UIRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                AddButtonListener(button);
            }
        }
        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes from ButtonList during the
            // loop; going forward would skip entries.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                RemoveButtonListener(button);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
        enum MButtonEventID
        {
            closeBg = 1,
            _backBtn = 2,
        }

        private List<MButton> ButtonList = new List<MButton>();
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
        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Killing the tween stops a pending SetDelayClose callback from closing the window or
            // sending the event after this window is gone.
            m_delayCloseTween?.Kill();
            m_delayCloseTween = null;
            UnRegisterButton();
        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            // base.OnButtonClick runs before the HasBeenClicked check, so it sees every non-null
            // click, including ones this switch then ignores.
            base.OnButtonClick(mButton);
            if (mButton.HasBeenClicked())
            {
                return;
            }

            switch (mButton.eventID)
            {
                // Both IDs share one branch: the window closes first and ON_PREVIEW_TABLE_CLOSE is
                // sent after.
                case (int)MButtonEventID.closeBg:
                case (int)MButtonEventID._backBtn:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPreviewTableShowView>();
                    EventCenter.Instance.SendEvent(EventID.ON_PREVIEW_TABLE_CLOSE);
                    break;
            }
        }

        private void InitView()
        {
            // Fades the backdrop to 0.9 alpha and the content to full alpha over 0.2 seconds,
            // starting at Awake before SetView has filled anything.
            m_closeBg_Image.DOFade(0.9f, 0.2f);
            m_ContentRoot_CanvasGroup.DOFade(1f, 0.2f);
        }

        public void SetView(string itemId, string emojiName = "",bool resetOrder = false)
        {
            string prefabPath;
            // The prefab branch is taken only when the item row has a non-empty prefabPath;
            // otherwise the image is loaded from the same row's imagePath and the reward container
            // is hidden.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out prefabPath, itemId, "prefabPath") && !string.IsNullOrEmpty(prefabPath))
            {
                GameCommon.LoadPrefabByItemId(m_rewardShow_RectTransform, "item", itemId, "prefabPath", (o)=>
                {
                   
                    // Runs after the prefab loads and uses the captured prefabPath; `|` evaluates
                    // both sides, which for plain bools gives the same result as `||`. Example:
                    // with resetOrder false and a path without the substring, the reset is
                    // skipped.
                    if (prefabPath.Contains("hupai") | resetOrder)
                    {
                        ResetOrderArrayAfterInitView();
                    }

                    if (!string.IsNullOrEmpty(emojiName))
                    {
                        // Plays emojiName looping on track 0 of the first SkeletonGraphic under
                        // the reward container, so the loaded prefab needs one that has that
                        // animation.
                        m_rewardShow_RectTransform.GetComponentInChildren<SkeletonGraphic>().AnimationState.SetAnimation(0, emojiName, true);
                    }

                });
                // Hidden right away rather than in the callback, so the image is already off while
                // the prefab is still loading.
                m_tableShowImage_Image.gameObject.SetActive(false);
            }
            else
            {
                GameCommon.LoadImageByItemId(m_tableShowImage_Image, "item", itemId, "imagePath");
                m_rewardShow_RectTransform.gameObject.SetActive(false);
            }

            string text;
            // Newlines are stripped so the name fits on one title line; if the item has no name
            // entry, the title keeps its previous text.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out text, itemId, "name"))
            {
                text = text.Replace("\n", "");
                m_titleTxt_Text.text = text;
            }
        }

        /// <summary>
        /// Hides the backdrop and the image and shows the blocker; the reward container stays as
        /// SetView left it.
        /// </summary>
        public void HideTable()
        {
           m_closeBg_Image.gameObject.SetActiveEx(false);
           m_block_GameObject.gameObject.SetActiveEx(true);
           m_tableShowImage_Image.gameObject.SetActive(false);
        }

        /// <summary>
        /// The single pending delayed close, or null when none is pending.
        /// </summary>
        private Tween m_delayCloseTween;

        public void SetDelayClose(float seconds)
        {
            // The delayed call is tied to this window and is killed when the window is destroyed.
            m_delayCloseTween?.Kill();
            // Killing the previous tween first keeps only one close pending: SetDelayClose(2)
            // followed by SetDelayClose(5) fires once, 5 seconds after the second call. The
            // callback clears the field before closing, so OnDestroy finds nothing left to kill.
            m_delayCloseTween = DOVirtual.DelayedCall(seconds, () =>
            {
                m_delayCloseTween = null;
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPreviewTableShowView>();
                EventCenter.Instance.SendEvent(EventID.ON_PREVIEW_TABLE_CLOSE);
            });
        }
    }
}
