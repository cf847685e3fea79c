/*
 * Runs a four-step tutorial overlay over a UIFeedMonkeyView: each step highlights one element of
 * that view through the GuideEvent mask and slides up a tip panel. Awake fills the fields from
 * UIRuntimeComponents, hooks up the buttons and the mask, and queues the steps in guideActions;
 * Start runs the first one. GuideProgress is the only place that advances, reached from a mask
 * click, the circle-mask button or the UI_CAISHEN_GUIDEPROGRESS event. Each step first calls
 * CloseAllGuide to reset shared overlay state and cancel the previous step's tween and timer. The
 * last step hides the object after three seconds and writes the user id to PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using QFramework;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class ActivityFeedMonkeyGuideComment312 : DDZMonoBehaviour
    {

        /// <summary>
        /// Tip panel root; each step places it 400 units below its resting position and tweens it
        /// up.
        /// </summary>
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

        /// <summary>
        /// Kept active while the tip panel slides in, then turned off by the tween's completion
        /// callback.
        /// </summary>
        public RectTransform m_Lock_RectTransform;

        /// <summary>
        /// Draws the highlight; each step points it at the target's position and scaled half-size.
        /// </summary>
        public GuideEvent m_CircleMask_GuideEvent;

        /// <summary>
        /// Its click listeners are replaced in every step, so steps one to three each leave exactly
        /// one GuideProgress handler and step four leaves none.
        /// </summary>
        public MButton m_CircleMask_MButton;

        /// <summary>
        /// Pointer clicks on this object also call GuideProgress; CloseAllGuide deactivates it at
        /// the start of every step.
        /// </summary>
        public GameObject m_Mask_GameObject;

        public Text m_TipText_Text;

        public RectTransform m_TipContent_RectTransform;

        public MButton m_ReactBtn_MButton;

        /// <summary>
        /// Replaced in RegisterButton by the list collected by UIRuntimeComponents.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        private Tweener fingerTween;

        private Tweener tipTween;

        /// <summary>
        /// Pending delay from GuideAction1; CloseAllGuide destroys it so the delayed callback
        /// cannot run after a later step has begun.
        /// </summary>
        private TimeEvent timeEvent;

        /// <summary>
        /// Index of the next step in guideActions; starts at 0 and only grows, so no step repeats
        /// during this component's lifetime.
        /// </summary>
        private int currIndex;

        private UIFeedMonkeyView feedMonkeyView;
        /// <summary>
        /// Filled once in Awake with the four step methods, in the order they are shown.
        /// </summary>
        private List<Action> guideActions = new List<Action>();

        private float tipTxtTime = 0.3f;

        /// <summary>
        /// Implicit numbering continues from CircleMask = 1, so ReactBtn is 2 and SkipBtn is 3;
        /// OnButtonClick compares mButton.eventID against these raw values.
        /// </summary>
        private enum MButtonEventID
        {
            CircleMask = 1,
            ReactBtn,
            SkipBtn
        }

        /// <summary>
        /// Reads components from UIRuntimeComponents as a cursor: Reset rewinds it and each
        /// CurrentObject call yields the next stored entry, so the assignment order must match the
        /// stored order exactly. Inserting or reordering a line shifts every later field, and a
        /// mismatched type makes the as-cast leave the field null.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents uiruntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiruntimeComponents.Reset();
            m_TipNode_RectTransform = (uiruntimeComponents.CurrentObject() as RectTransform);
            m_CircleNode_RectTransform = (uiruntimeComponents.CurrentObject() as RectTransform);
            m_CircleUI_RectTransform = (uiruntimeComponents.CurrentObject() as RectTransform);
            m_CircleUI2_RectTransform = (uiruntimeComponents.CurrentObject() as RectTransform);
            m_RectUI_RectTransform = (uiruntimeComponents.CurrentObject() as RectTransform);
            m_RectUI2_RectTransform = (uiruntimeComponents.CurrentObject() as RectTransform);
            m_RectUI3_RectTransform = (uiruntimeComponents.CurrentObject() as RectTransform);
            m_ArrowUI_RectTransform = (uiruntimeComponents.CurrentObject() as RectTransform);
            m_ContinueUI_RectTransform = (uiruntimeComponents.CurrentObject() as RectTransform);
            m_FinishUI_RectTransform = (uiruntimeComponents.CurrentObject() as RectTransform);
            m_CloseUI_RectTransform = (uiruntimeComponents.CurrentObject() as RectTransform);
            m_FingerAvatar_RectTransform = (uiruntimeComponents.CurrentObject() as RectTransform);
            m_Lock_RectTransform = (uiruntimeComponents.CurrentObject() as RectTransform);
            m_CircleMask_GuideEvent = (uiruntimeComponents.CurrentObject() as GuideEvent);
            m_CircleMask_MButton = (uiruntimeComponents.CurrentObject() as MButton);
            m_Mask_GameObject = (uiruntimeComponents.CurrentObject() as GameObject);
            m_TipText_Text = (uiruntimeComponents.CurrentObject() as Text);
            m_TipContent_RectTransform = (uiruntimeComponents.CurrentObject() as RectTransform);
            m_ReactBtn_MButton = (uiruntimeComponents.CurrentObject() as MButton);
        }

        /// <summary>
        /// Routes every button collected by UIRuntimeComponents to OnButtonClick. AddButtonListener
        /// adds a button only if it is absent, so walking this list does not duplicate its entries.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents component = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = component.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Walks backwards because RemoveButtonListener removes each button from ButtonList during
        /// the loop; walking forwards would skip every other entry. Clear and TrimExcess then drop
        /// any leftovers and the backing storage.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                RemoveButtonListener(button);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Clears the button's existing listeners before adding OnButtonClick, so calling this
        /// twice on one button still leaves a single handler. Null is ignored.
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

        /// <summary>
        /// Removes listeners through onClick directly and drops the button from ButtonList; null is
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

        /// <summary>
        /// InitUi must run first, because RegisterButton and the mask hookup read the fields it
        /// assigns. The step list is filled here so it exists before Start calls GuideProgress.
        /// </summary>
        private void Awake()
        {
            InitUi();
            RegisterButton();
            EventTriggerListener.GetListener(m_Mask_GameObject).onPointerClick += OnMaskClick;
            InitGuideActions();
        }

        /// <summary>
        /// Returns early for null or for a button whose HasBeenClicked reports true; otherwise
        /// reads eventID, where 1 is MButtonEventID.CircleMask.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton is null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }
            int eventID = mButton.eventID;
            if (eventID == 1)
            {
            }
        }

        /// <summary>
        /// Listens for the external progress event only while enabled, so a hidden guide ignores
        /// it; OnDisable removes the same handler.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Instance.Register(UIEventType.UI_CAISHEN_GUIDEPROGRESS, GuideProgress);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CAISHEN_GUIDEPROGRESS, GuideProgress);
        }

        /// <summary>
        /// Releases every button registered in Awake.
        /// </summary>
        protected void OnDestroy()
        {
            UnRegisterButton();
        }


        /// <summary>
        /// Runs after Awake has filled guideActions, so this first GuideProgress call starts
        /// GuideAction1 and sets currIndex to 1.
        /// </summary>
        private void Start()
        {
            gameObject.GetComponent<Canvas>().sortingLayerName = "Default";
            GuideProgress();
        }

        /// <summary>
        /// Every step reads its target transform from this view, so it must be set before the steps
        /// run. GuideAction1 reads it only inside its 0.1 s delayed callback; the later steps read
        /// it immediately.
        /// </summary>
        public void SetView(UIFeedMonkeyView view)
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
        /// Invokes the step at currIndex, then advances. Example: Start runs step 0, and three
        /// further triggers run steps 1 to 3 and leave currIndex at 4, equal to guideActions.Count;
        /// from then on every call does nothing.
        /// </summary>
        private void GuideProgress()
        {
            if (currIndex < guideActions.Count)
            {
                guideActions[currIndex].Invoke();
                currIndex++;
            }
        }

        private void GuideAction1()
        {
            CloseAllGuide();
            ShowLockNoe(true);
            m_CircleMask_GuideEvent.SetMaskShow(true);
            // Measurement of the target is deferred by 0.1 s, and the handle is kept in timeEvent
            // so CloseAllGuide can cancel it.
            timeEvent = Timer.DelayCallBack(0.1f, delegate (object[] _)
            {
                Transform designation = feedMonkeyView.m_Designation_RectTransform;
                Vector2 sizeDelta = designation.GetComponent<RectTransform>().sizeDelta;
                Vector3 localScale = designation.localScale;
                // Half-extents multiply the size by the transform's own scale: a 200×100 sizeDelta
                // at scale 1.2 gives halfWidth 120 and halfHeight 60. Parent scale is not
                // included.
                float halfWidth = sizeDelta.x / 2f * localScale.x;
                float halfHeight = sizeDelta.y / 2f * localScale.y;
                // The mask is first set on the target with 3000 by 3000, then ReSetRectMask is
                // called with the target's position from GetRectTransPos and the half-extents
                // above.
                m_CircleMask_GuideEvent.SetRectMaskAndClick(designation, 3000f, 3000f);
                Vector2 rectTransPos5 = m_CircleMask_GuideEvent.GetRectTransPos(designation);
                m_CircleMask_GuideEvent.ReSetRectMask(rectTransPos5, halfWidth, halfHeight);
                Vector3 localPosition5 = new Vector3(0f, -110f, 0f);
                m_ContinueUI_RectTransform.gameObject.SetActiveEx(true);
                m_ContinueUI_RectTransform.localPosition = localPosition5;
                m_TipText_Text.text = "集齐6个人参果可获得至尊角色齐天大圣或巨额金币奖励\n已累积的人参果会点亮\n每次敲树获得的人参果不会消失";
                ShowTipNoe(true);
                // Rebuilds the text first and its container second, so the container sizes from
                // the new text in this frame rather than in a later layout pass.
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_TipText_Text.rectTransform);
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_TipContent_RectTransform);
                Vector3 localPosition6 = new Vector3(0f, -400f, 0f);
                Vector3 v = new Vector3(0f, 0f, 0f);
                // The tip starts 400 units below rest and eases to the origin over 0.5 s with
                // OutQuint; the lock node stays on until the tween completes.
                m_TipNode_RectTransform.localPosition = localPosition6;
                tipTween = m_TipNode_RectTransform.DOLocalMove(v, 0.5f, false).SetEase(Ease.OutQuint).OnComplete(delegate
                {
                    ShowLockNoe(false);
                });
                // Replacing rather than adding listeners keeps exactly one GuideProgress handler,
                // so one click advances exactly one step.
                m_CircleMask_MButton.onClick.RemoveAllListeners();
                m_CircleMask_MButton.onClick.AddListener(GuideProgress);
            }, Array.Empty<object>());
        }

        /// <summary>
        /// Same flow as GuideAction1, with the shell as the target, but it runs immediately with no
        /// delay timer.
        /// </summary>
        private void GuideAction2()
        {
            CloseAllGuide();
            ShowLockNoe(true);
            m_CircleMask_GuideEvent.SetMaskShow(true);
            Transform shell = feedMonkeyView.m_seaShellImg_RectTransform;
            Vector2 sizeDelta = shell.GetComponent<RectTransform>().sizeDelta;
            Vector3 localScale = shell.localScale;
            float halfWidth = sizeDelta.x / 2f * localScale.x;
            float halfHeight = sizeDelta.y / 2f * localScale.y;
            m_CircleMask_GuideEvent.SetRectMaskAndClick(shell, 3000f, 3000f);
            Vector2 rectTransPos = m_CircleMask_GuideEvent.GetRectTransPos(shell);
            m_CircleMask_GuideEvent.ReSetRectMask(rectTransPos, halfWidth, halfHeight);
            Vector3 localPosition = new Vector3(0f, -110f, 0f);
            m_ContinueUI_RectTransform.gameObject.SetActiveEx(true);
            m_ContinueUI_RectTransform.localPosition = localPosition;
            m_TipText_Text.text = "每次敲树均有可能获得葫芦\n玩家可通过累积葫芦来领取相应奖励\n别忘记点击领取";
            ShowTipNoe(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_TipText_Text.rectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_TipContent_RectTransform);
            Vector3 localPosition2 = new Vector3(0f, -400f, 0f);
            Vector3 v = new Vector3(0f, 0f, 0f);
            m_TipNode_RectTransform.localPosition = localPosition2;
            tipTween = m_TipNode_RectTransform.DOLocalMove(v, 0.5f, false).SetEase(Ease.OutQuint).OnComplete(delegate
            {
                ShowLockNoe(false);
            });
            m_CircleMask_MButton.onClick.RemoveAllListeners();
            m_CircleMask_MButton.onClick.AddListener(GuideProgress);
        }

        private void GuideAction3()
        {
            CloseAllGuide();
            ShowLockNoe(true);
            m_CircleMask_GuideEvent.SetMaskShow(true);
            Transform fishlReward = feedMonkeyView.m_FishlReward_RectTransform;
            Vector2 sizeDelta = fishlReward.GetComponent<RectTransform>().sizeDelta;
            Vector3 localScale = fishlReward.localScale;
            // Adds fixed padding around the reward area: a 400×150 sizeDelta at scale 1 gives
            // halfWidth 236 and halfHeight 95.
            float halfWidth = sizeDelta.x / 2f * localScale.x + 36f;
            float halfHeight = sizeDelta.y / 2f * localScale.y + 20f;
            m_CircleMask_GuideEvent.SetRectMaskAndClick(fishlReward, 3000f, 3000f);
            Vector2 rectTransPos = m_CircleMask_GuideEvent.GetRectTransPos(fishlReward);
            m_CircleMask_GuideEvent.ReSetRectMask(rectTransPos, halfWidth, halfHeight);
            // This step and the next shift the continue label and the tip panel 170 units to the
            // right.
            Vector3 localPosition = new Vector3(170f, -125f, 0f);
            m_ContinueUI_RectTransform.gameObject.SetActiveEx(true);
            m_ContinueUI_RectTransform.localPosition = localPosition;
            m_TipText_Text.text = "每次敲树均有可能获得这5种宝物，\n宝物越高级奖励越好，\n单次敲树结果需集齐某种宝物3个才能兑换相应奖励！\n每次敲树结果不保留";
            ShowTipNoe(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_TipText_Text.rectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_TipContent_RectTransform);
            Vector3 localPosition2 = new Vector3(170f, -400f, 0f);
            Vector3 v = new Vector3(170f, 0f, 0f);
            m_TipNode_RectTransform.localPosition = localPosition2;
            tipTween = m_TipNode_RectTransform.DOLocalMove(v, 0.5f, false).SetEase(Ease.OutQuint).OnComplete(delegate
            {
                ShowLockNoe(false);
            });
            m_CircleMask_MButton.onClick.RemoveAllListeners();
            m_CircleMask_MButton.onClick.AddListener(GuideProgress);
        }

        private void GuideAction4()
        {
            CloseAllGuide();
            // Clears the button's listeners without adding GuideProgress, so in this last step the
            // button no longer advances; the guide ends through the timer below instead.
            m_CircleMask_MButton.onClick.RemoveAllListeners();
            ShowLockNoe(true);
            m_CircleMask_GuideEvent.SetMaskShow(true);
            Transform gachaSingleBtn = feedMonkeyView.m_gachaSingleBtn_RectTransform;
            Vector2 sizeDelta = gachaSingleBtn.GetComponent<RectTransform>().sizeDelta;
            Vector3 localScale = gachaSingleBtn.localScale;
            float halfWidth = sizeDelta.x / 2f * localScale.x;
            float halfHeight = sizeDelta.y / 2f * localScale.y;
            m_CircleMask_GuideEvent.SetRectMaskAndClick(gachaSingleBtn, 3000f, 3000f);
            Vector2 rectTransPos = m_CircleMask_GuideEvent.GetRectTransPos(gachaSingleBtn);
            m_CircleMask_GuideEvent.ReSetRectMask(rectTransPos, halfWidth, halfHeight);
            m_TipText_Text.text = "消耗活动币敲树！快来帮助大圣获得更多宝物吧！";
            ShowTipNoe(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_TipText_Text.rectTransform);
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_TipContent_RectTransform);
            m_FingerAvatar_RectTransform.gameObject.SetActiveEx(true);
            // The finger sits 40 units above the target's mask position.
            Vector3 localPosition = new Vector3(rectTransPos.x, rectTransPos.y + 40f, 0f);
            m_FingerAvatar_RectTransform.localPosition = localPosition;
            Vector3 localPosition2 = new Vector3(170f, -400f, 0f);
            Vector3 v = new Vector3(170f, 0f, 0f);
            m_TipNode_RectTransform.localPosition = localPosition2;
            tipTween = m_TipNode_RectTransform.DOLocalMove(v, 0.5f, false).SetEase(Ease.OutQuint).OnComplete(delegate
            {
                ShowLockNoe(false);
            });
            // After 3 s the guide hides itself and stores the user id under the FeedMonkey312 key.
            // The gameObject check skips this if the object was destroyed during the wait.
            GameCommon.DelayExecute(3f, delegate (object[] _)
            {
                if (gameObject)
                {
                    gameObject.SetActiveEx(false);
                    PlayerPrefs.SetString("FeedMonkey312", UserData.Instance.userId.ToString());
                }
            }, null);
        }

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

        /// <summary>
        /// Pointer clicks on the mask object advance one step, the same as the circle-mask button.
        /// </summary>
        private void OnMaskClick(GameObject go, PointerEventData eventData)
        {
            GuideProgress();
        }

        /// <summary>
        /// Puts the overlay into a neutral state before each step: all guide nodes are hidden
        /// except the circle node, which is turned on, and the mask data is cleared.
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
            m_FingerAvatar_RectTransform.localRotation = Quaternion.identity;
            m_TipText_Text.alignment = TextAnchor.MiddleCenter;
            if (tipTween != null)
            {
                // Kill(false) stops the tween without completing it, so the OnComplete that hides
                // the lock does not run.
                tipTween.Kill(false);
                tipTween = null;
            }
            if (fingerTween != null)
            {
                fingerTween.Kill(false);
                fingerTween = null;
            }
            if (timeEvent != null)
            {
                // Cancels GuideAction1's pending delay if it has not fired yet.
                Timer.DestroyTimer(timeEvent, false);
            }
        }
    }
}
