/*
 * Runs a four-step tutorial overlay on top of a UIFuHaoBaoBaoWuView that the caller supplies
 * through SetView. Awake binds the serialized UI parts, hooks the buttons and the mask, and builds
 * an ordered list of step methods. GuideProgress runs the next step in that list. It is called
 * once from Start, then again by a background-mask click, a click on the highlighted circle-mask
 * button, or the UI_CAISHEN_GUIDEPROGRESS event while the object is enabled. Each step first
 * resets the overlay with CloseAllGuide, then cuts a rectangular hole over one element of the view
 * and slides a tip box into place. The last step hides the overlay after a delay and records the
 * current user id in PlayerPrefs.
 */
using DDZ.Framework;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace DDZ.UI
{
    public class ActivityFuHaoBBWGuideComment319 : DDZMonoBehaviour
    {
        /// <summary>
        /// Starts as an empty list, but RegisterButton replaces it with the UIRuntimeComponents
        /// list itself, so adding to or clearing it changes that component's list too.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        #region UI coding
        public RectTransform m_TipNode_RectTransform;
        public RectTransform m_CircleNode_RectTransform;
        public RectTransform m_CircleUI_RectTransform;
        public RectTransform m_CircleUI2_RectTransform;
        public RectTransform m_RectUI_RectTransform;
        public RectTransform m_RectUI2_RectTransform;
        public RectTransform m_RectUI3_RectTransform;
        public RectTransform m_ArrowUI_RectTransform;
        public RectTransform m_ContinueUI_RectTransform;
        public RectTransform m_FinishUI_RectTransform;
        public RectTransform m_CloseUI_RectTransform;
        public RectTransform m_FingerAvatar_RectTransform;
        public RectTransform m_Lock_RectTransform;
        public GuideEvent m_CircleMask_GuideEvent;
        public MButton m_CircleMask_MButton;
        public GameObject m_Mask_GameObject;
        public Text m_TipText_Text;
        public RectTransform m_TipContent_RectTransform;
        public MButton m_ReactBtn_MButton;
        
        /// <summary>
        /// Fills the fields from UIRuntimeComponents after Reset, one CurrentObject call per field.
        /// The assignments depend on the calls returning objects in this exact order, so adding or
        /// reordering a field here must match the component's stored order.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents compents = this.gameObject.GetComponent<UIRuntimeComponents>();
            compents.Reset();
            m_TipNode_RectTransform = compents.CurrentObject() as RectTransform;
            m_CircleNode_RectTransform = compents.CurrentObject() as RectTransform;
            m_CircleUI_RectTransform = compents.CurrentObject() as RectTransform;
            m_CircleUI2_RectTransform = compents.CurrentObject() as RectTransform;
            m_RectUI_RectTransform = compents.CurrentObject() as RectTransform;
            m_RectUI2_RectTransform = compents.CurrentObject() as RectTransform;
            m_RectUI3_RectTransform = compents.CurrentObject() as RectTransform;
            m_ArrowUI_RectTransform = compents.CurrentObject() as RectTransform;
            m_ContinueUI_RectTransform = compents.CurrentObject() as RectTransform;
            m_FinishUI_RectTransform = compents.CurrentObject() as RectTransform;
            m_CloseUI_RectTransform = compents.CurrentObject() as RectTransform;
            m_FingerAvatar_RectTransform = compents.CurrentObject() as RectTransform;
            m_Lock_RectTransform = compents.CurrentObject() as RectTransform;
            m_CircleMask_GuideEvent = compents.CurrentObject() as GuideEvent;
            m_CircleMask_MButton = compents.CurrentObject() as MButton;
            m_Mask_GameObject = compents.CurrentObject() as GameObject;
            m_TipText_Text = compents.CurrentObject() as Text;
            m_TipContent_RectTransform = compents.CurrentObject() as RectTransform;
            m_ReactBtn_MButton = compents.CurrentObject() as MButton;
        }
        
        /// <summary>
        /// Adopts the component's button list and routes each button's click to OnButtonClick; the
        /// buttons are already in the list, so AddButtonListener's Contains check does not add them
        /// twice.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents compents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = compents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }
        
        /// <summary>
        /// Walks backwards because RemoveButtonListener deletes each entry from the same list
        /// during the loop; a forward walk would skip every other button.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            // ButtonList is the UIRuntimeComponents list, so this empties that component's list as
            // well.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Also usable for buttons created later: the button is added to the list once, and any
        /// earlier listeners are dropped before OnButtonClick is attached, so clicks are never
        /// delivered twice.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if(!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// Clears the button's onClick listeners and takes it out of ButtonList; a null button is
        /// ignored.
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
        float tipTxtTime = 0.3f;
        /// <summary>
        /// Matches the eventID values set on the MButtons in this prefab.
        /// </summary>
        enum MButtonEventID
        {
            CircleMask = 1,
            ReactBtn = 2 ,
            SkipBtn = 3 , 
        }
        
        /// <summary>
        /// The tween handles are kept so CloseAllGuide can kill any running animation before the
        /// next step starts.
        /// </summary>
        Tweener fingerTween;
        Tweener tipTween;
        /// <summary>
        /// Handle for GuideAction1's delayed setup, so CloseAllGuide can cancel it if the step
        /// changes before it fires.
        /// </summary>
        TimeEvent timeEvent;

        /// <summary>
        /// Order matters: the fields must be bound before the mask listener is attached, and the
        /// step list must exist before Start calls GuideProgress.
        /// </summary>
        private void Awake ()
        {
            InitUi();
            RegisterButton();
            // A click on the full-screen background mask also advances the guide; after the last
            // step, GuideProgress ignores it.
            EventTriggerListener.GetListener(m_Mask_GameObject).onPointerClick += OnMaskClick;
            InitGuideActions();
        }

        /// <summary>
        /// Runs only for buttons wired through AddButtonListener. During steps 1 to 3, the
        /// circle-mask button's onClick is pointed straight at GuideProgress instead.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked())   // 处于点击cd之中则直接无视
            {
                return;
            }

            int eventID = mButton.eventID;
            
            switch (eventID)
            {
                case (int)MButtonEventID.CircleMask:
                    break;
                     
                default:
                    break;
            }
        }

        /// <summary>
        /// Listens for an external request to advance the guide only while this object is enabled;
        /// OnDisable removes the listener.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Instance.Register(UIEventType.UI_CAISHEN_GUIDEPROGRESS, GuideProgress);        
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CAISHEN_GUIDEPROGRESS, GuideProgress);                
        }

        protected void OnDestroy()
        {
            UnRegisterButton();
        }

        /// <summary>
        /// Start runs after Awake has built the step list, so this first call shows step 1 and
        /// moves currIndex to 1.
        /// </summary>
        private void Start()
        {
            this.gameObject.GetComponent<Canvas>().sortingLayerName = "Default";
            GuideProgress();
        }
        
        #region 引导界面应用的函数和方法
        /// <summary>
        /// The ordered tutorial steps; currIndex is the position of the next one to run.
        /// </summary>
        private List<System.Action> guideActions  = new List<System.Action>();
        int currIndex = 0; 
        /// <summary>
        /// The view whose RectTransforms each step highlights. SetView must be called before Start,
        /// because every step reads from it.
        /// </summary>
        UIFuHaoBaoBaoWuView feedMonkeyView;
        public void SetView(UIFuHaoBaoBaoWuView view)
        {
            feedMonkeyView = view;
        }

        private void InitGuideActions()
        {
            guideActions.Add(GuideAction1);
            guideActions.Add(GuideAction2);
            guideActions.Add(GuideAction3);
            guideActions.Add(GuideAction4);
            
        }
        
        /// <summary>
        /// Runs the step at currIndex, then advances. Example: after Start, currIndex is 1; three
        /// more advances run steps 2, 3 and 4 and leave currIndex at 4, and any later call does
        /// nothing.
        /// </summary>
        private void GuideProgress()
        {
            if (currIndex < guideActions.Count)
            {
                guideActions[currIndex].Invoke();
                currIndex++;
            }
        }

        /// <summary>
        /// Highlights the designation element. The layout work runs in a 0.1 delayed callback,
        /// presumably so the target view's RectTransforms have settled first. The callback is
        /// stored in timeEvent so a reset can cancel it.
        /// </summary>
        private void GuideAction1()
        {
            CloseAllGuide();
            ShowLockNoe(true);
            m_CircleMask_GuideEvent.SetMaskShow(true);
            timeEvent = Timer.DelayCallBack(0.1f, (_) =>
            {
                var transform = feedMonkeyView.m_Designation_RectTransform;
                Vector2 size = transform.GetComponent<RectTransform>().sizeDelta;
                Vector3 scale = transform.localScale;
                // Half-extents scaled by localScale. Example: sizeDelta 200x100 with scale 1.2
                // gives width 120 and height 60.
                float width = (size.x / 2) * scale.x;
                float height = (size.y / 2) * scale.y;
                // The mask is first set up with a 3000x3000 area. ReSetRectMask then shrinks the
                // hole to the target's half-extents at the position from GetRectTransPos.
                m_CircleMask_GuideEvent.SetRectMaskAndClick(transform, 3000, 3000);
                var rectLocalPos = m_CircleMask_GuideEvent.GetRectTransPos(transform);
                m_CircleMask_GuideEvent.ReSetRectMask(rectLocalPos, width, height);
                Vector3 finger = new Vector3(0, -110f, 0);
                m_ContinueUI_RectTransform.gameObject.SetActiveEx(true);
                // Places the continue prompt 110 units below the overlay's centre.
                m_ContinueUI_RectTransform.localPosition = finger;
                
                m_TipText_Text.text = "集齐6个喷钞机可获得至尊角色财富大亨或巨额金币奖励\n已累积的喷钞机会点亮\n每次爆宝物获得的喷钞机不会消失";
                ShowTipNoe(true);
                // Rebuilds the text first, then its container, so the tip box gets the new text's
                // size in this frame rather than the next.
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_TipText_Text.rectTransform);
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_TipContent_RectTransform);
                // The tip box starts 400 units below its final position and slides up over 0.5
                // seconds with Ease.OutQuint.
                Vector3 temp = new Vector3(0, -400f, 0);
                Vector3 temp2 = new Vector3(0, 0, 0);
                m_TipNode_RectTransform.localPosition = temp;
                tipTween = m_TipNode_RectTransform.DOLocalMove(temp2, 0.5f).SetEase(Ease.OutQuint)
                    .OnComplete(()=>
                    {
                        // The lock node stays visible only while the tip slides in. If
                        // CloseAllGuide kills this tween first, this callback does not run, and
                        // CloseAllGuide hides the lock itself.
                        ShowLockNoe(false);

                    });
                // Replaces, rather than adds to, the circle-mask button's listeners, so one click
                // advances the guide by exactly one step.
                m_CircleMask_MButton.onClick.RemoveAllListeners();
                
                m_CircleMask_MButton.onClick.AddListener(GuideProgress);
            });
            
        }
        
        /// <summary>
        /// Same layout as step 1, but it targets the shell image and runs immediately instead of
        /// after a delay.
        /// </summary>
        private void GuideAction2()
        {
            CloseAllGuide();
            ShowLockNoe(true);
            m_CircleMask_GuideEvent.SetMaskShow(true);
            var transform = feedMonkeyView.m_seaShellImg_RectTransform;
            Vector2 size = transform.GetComponent<RectTransform>().sizeDelta;
            Vector3 scale = transform.localScale;
            float width = (size.x / 2) * scale.x;
            float height = (size.y / 2) * scale.y;
            m_CircleMask_GuideEvent.SetRectMaskAndClick(transform, 3000, 3000);
            var rectLocalPos = m_CircleMask_GuideEvent.GetRectTransPos(transform);
            m_CircleMask_GuideEvent.ReSetRectMask(rectLocalPos, width, height);
            Vector3 finger = new Vector3(0, -110f, 0);
            m_ContinueUI_RectTransform.gameObject.SetActiveEx(true);
            m_ContinueUI_RectTransform.localPosition = finger;
            
            m_TipText_Text.text = "每次爆宝物均有可能获得葫芦\n玩家可通过累积葫芦来领取相应奖励\n别忘记点击领取";
            ShowTipNoe(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_TipText_Text.rectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_TipContent_RectTransform);
            Vector3 temp = new Vector3(0, -400f, 0);
            Vector3 temp2 = new Vector3(0, 0, 0);
            m_TipNode_RectTransform.localPosition = temp;
            tipTween = m_TipNode_RectTransform.DOLocalMove(temp2, 0.5f).SetEase(Ease.OutQuint)
                .OnComplete(()=>
                {
                    ShowLockNoe(false);
                });
            m_CircleMask_MButton.onClick.RemoveAllListeners();
            m_CircleMask_MButton.onClick.AddListener(GuideProgress);

        }

        /// <summary>
        /// Highlights the reward area, with the prompt and tip offset 170 units to the right.
        /// </summary>
        private void GuideAction3()
        {
            CloseAllGuide();
            ShowLockNoe(true);
            m_CircleMask_GuideEvent.SetMaskShow(true);
            var transform = feedMonkeyView.m_FishlReward_RectTransform;
            Vector2 size = transform.GetComponent<RectTransform>().sizeDelta;
            Vector3 scale = transform.localScale;
            // Pads the hole by 36 horizontally and 20 vertically. Example: a 300x100 target at
            // scale 1 gives half-extents 186 by 70.
            float width = (size.x / 2) * scale.x + 36;
            float height = (size.y / 2) * scale.y + 20;
            m_CircleMask_GuideEvent.SetRectMaskAndClick(transform, 3000, 3000);
            var rectLocalPos = m_CircleMask_GuideEvent.GetRectTransPos(transform);
            m_CircleMask_GuideEvent.ReSetRectMask(rectLocalPos, width, height);
            Vector3 finger = new Vector3(170f, -125f, 0);
            m_ContinueUI_RectTransform.gameObject.SetActiveEx(true);
            m_ContinueUI_RectTransform.localPosition = finger;
            m_TipText_Text.text = "每次爆宝物均有可能获得这5种宝物，\n宝物越高级奖励越好，\n单次爆宝物结果需集齐某种宝物3个才能兑换相应奖励！\n每次爆宝物结果不保留";
            ShowTipNoe(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_TipText_Text.rectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_TipContent_RectTransform);
            Vector3 temp = new Vector3(170f, -400f, 0);
            Vector3 temp2 = new Vector3(170f, 0, 0);
            m_TipNode_RectTransform.localPosition = temp;
            tipTween = m_TipNode_RectTransform.DOLocalMove(temp2, 0.5f).SetEase(Ease.OutQuint)
                .OnComplete(()=>
                {
                    ShowLockNoe(false);

                });
            m_CircleMask_MButton.onClick.RemoveAllListeners();
            m_CircleMask_MButton.onClick.AddListener(GuideProgress);
        }   
        
        /// <summary>
        /// Final step: it highlights the single gacha button and shows a finger instead of the
        /// continue prompt.
        /// </summary>
        private void GuideAction4()
        {
            CloseAllGuide();
            // Leaves the circle-mask button with no listeners, so clicking the highlight no longer
            // advances the guide. A mask click still calls GuideProgress, but currIndex is already
            // past the last step.
            m_CircleMask_MButton.onClick.RemoveAllListeners();
            ShowLockNoe(true);
            m_CircleMask_GuideEvent.SetMaskShow(true);
            var transform = feedMonkeyView.m_gachaSingleBtn_RectTransform;
            Vector2 size = transform.GetComponent<RectTransform>().sizeDelta;
            Vector3 scale = transform.localScale;
            float width = (size.x / 2) * scale.x;
            float height = (size.y / 2) * scale.y;
            m_CircleMask_GuideEvent.SetRectMaskAndClick(transform, 3000, 3000);
            var rectLocalPos = m_CircleMask_GuideEvent.GetRectTransPos(transform);
            m_CircleMask_GuideEvent.ReSetRectMask(rectLocalPos, width, height);
            m_TipText_Text.text = "消耗活动币爆宝物！快来帮助财富大亨获得更多宝物吧！";
            ShowTipNoe(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_TipText_Text.rectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_TipContent_RectTransform);
            m_FingerAvatar_RectTransform.gameObject.SetActiveEx(true);
            // The finger sits 40 units above the highlighted button's position in overlay space.
            Vector3 finger = new Vector3(rectLocalPos.x, rectLocalPos.y + 40f);
            m_FingerAvatar_RectTransform.localPosition = finger;


            Vector3 temp = new Vector3(170f, -400f, 0);
            Vector3 temp2 = new Vector3(170f, 0, 0);
            m_TipNode_RectTransform.localPosition = temp;
            tipTween = m_TipNode_RectTransform.DOLocalMove(temp2, 0.5f).SetEase(Ease.OutQuint)
                .OnComplete(()=>
                {
                    ShowLockNoe(false);
                });
            // After a delay of 3, hides the whole overlay and stores the user id under the
            // FuHaoBBW319 key.
            GameCommon.DelayExecute(3, (_) =>
            {
              // Unity's overloaded bool check, so nothing runs if this object was destroyed during
              // the delay.
              if (gameObject)
              {
                  gameObject.SetActiveEx(false);
                  PlayerPrefs.SetString("FuHaoBBW319", UserData.Instance.userId.ToString());
              }   
            });
        }
        
        

        #region others function
        private void ShowTipNoe(bool isShow)
        {
            m_TipNode_RectTransform.gameObject.SetActiveEx(isShow);
        }

        private void SkipFunc()
        {
            gameObject.SetActiveEx(false);
        }

        private void ShowLockNoe(bool isShow)
        {
            m_Lock_RectTransform.gameObject.SetActiveEx(isShow);
        }
        private void OnMaskClick(GameObject go, PointerEventData eventData)
        {
            GuideProgress();
        }
        /// <summary>
        /// Resets the overlay to a blank state before each step. It hides every element except the
        /// circle node, clears the mask data, and restores the finger rotation and the centred text
        /// alignment. It then stops any running tweens and cancels the pending timer.
        /// </summary>
        private void CloseAllGuide()
        {
            m_Mask_GameObject.SetActiveEx(false);
            m_TipNode_RectTransform.gameObject.SetActiveEx(false);
            m_CircleNode_RectTransform.gameObject.SetActiveEx(true);
            m_CircleUI_RectTransform.gameObject.SetActiveEx(false);
            m_CircleUI2_RectTransform.gameObject.SetActiveEx(false);
            m_RectUI_RectTransform.gameObject.SetActiveEx(false);
            m_RectUI2_RectTransform.gameObject.SetActiveEx(false);
            m_RectUI3_RectTransform.gameObject.SetActiveEx(false);
            m_ArrowUI_RectTransform.gameObject.SetActiveEx(false);
            m_ContinueUI_RectTransform.gameObject.SetActiveEx(false);
            m_FinishUI_RectTransform.gameObject.SetActiveEx(false);
            m_CloseUI_RectTransform.gameObject.SetActiveEx(false);
            m_FingerAvatar_RectTransform.gameObject.SetActiveEx(false);
            m_Lock_RectTransform.gameObject.SetActiveEx(false);
            m_CircleMask_GuideEvent.SetMaskShow(false);
            m_ReactBtn_MButton.gameObject.SetActiveEx(false);
            m_CircleMask_GuideEvent.ClearMaskData();
            // Any step that rotates the finger or realigns the text is undone here, so the next
            // step starts from the defaults.
            m_FingerAvatar_RectTransform.localRotation = Quaternion.identity;
            m_TipText_Text.alignment = TextAnchor.MiddleCenter;
            if (tipTween != null)
            {
                tipTween.Kill();
                tipTween = null;
            }
            if (fingerTween != null)
            {
                fingerTween.Kill(); 
                fingerTween = null;
            }
            // Cancels GuideAction1's delayed setup, so a step change within 0.1 does not let it
            // reposition the overlay afterwards.
            if (timeEvent != null)
            {
                Timer.DestroyTimer(timeEvent);
            }
        }
        #endregion

        #endregion
        
    }
}
