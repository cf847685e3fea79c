/*
 * Runs a one-step guide overlay that points a finger at this object's own "content" child and
 * finishes when that child is clicked. Awake finds the fixed child nodes, wires the skip button
 * and the mask click, and fills the step list before Start runs the first step. Each step runs
 * only through GuideProgress, which also fires on the TriggerCaishenGuideComment311 event while
 * the object is enabled. The step resets all guide visuals with CloseAllGuide, shows the lock
 * node, and after a 0.3 s timer replaces the target button's click handlers with one that sends
 * CaishenGuideFinished311 and hides the overlay.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
public class ActivityCaishenGuideComment311 : DDZMonoBehaviour
{
    /// <summary>
    /// Ordered guide steps; GuideProgress runs the entry at currIndex, so the order of the Add
    /// calls in InitGuideActions is the order players see.
    /// </summary>
    private List<System.Action> guideActions = new List<System.Action>();
    private Button skipBtn;
    private UnityEngine.Transform tipNode;
    private RectTransform tipContentUI;
    private Text tipText;
    private float tipTxtTime = 0.3f;
    private Transform circleNode;
    private RectTransform circleUI;
    private RectTransform circleUI2;
    private RectTransform rectUI;
    private RectTransform rectUI2;
    private RectTransform rectUI3;
    private RectTransform arrowUI;
    private RectTransform continueUI;
    private RectTransform finishUI;
    private RectTransform closeUI;
    private UnityEngine.Transform fingerNode;
    private Transform lockNode;
    private GuideEvent guideEvent;
    private Button guideEventBtn;
    private GameObject mask;

    private GameObject bigReward;
    private Text txtSmallRewardTarget;
    private Text txtBigRewardTarget;
    private Text txtSmallRewardNum;
    private Text txtBigRewardNum1;
    private Text txtBigRewardNum2;


    private Tweener fingerTween;
    private Tweener tipTween;
    /// <summary>
    /// Handle of the pending delayed step; CloseAllGuide destroys it so a delayed callback from an
    /// earlier run does not fire after a reset.
    /// </summary>
    private TimeEvent timeEvent;


    private void Awake()
    {
        // Each Find uses a fixed child path, so a renamed or missing child makes the GetComponent
        // call here throw before InitGuideActions runs.
        skipBtn = transform.Find("SkipBtn").GetComponent<Button>();
        skipBtn.onClick.AddListener(SkipFunc);
        tipNode = transform.Find("TipNode");
        tipContentUI = transform.Find("TipNode/Content").GetComponent<RectTransform>();
        tipText = transform.Find("TipNode/Content/Text").GetComponent<Text>();
        circleNode = transform.Find("CircleNode");
        circleUI = transform.Find("CircleUI").GetComponent<RectTransform>();
        circleUI2 = transform.Find("CircleUI2").GetComponent<RectTransform>();
        rectUI = transform.Find("RectUI").GetComponent<RectTransform>();
        rectUI2 = transform.Find("RectUI2").GetComponent<RectTransform>();
        rectUI3 = transform.Find("RectUI3").GetComponent<RectTransform>();
        arrowUI = transform.Find("ArrowUI").GetComponent<RectTransform>();
        continueUI = transform.Find("ContinueUI").GetComponent<RectTransform>();
        finishUI = transform.Find("FinishUI").GetComponent<RectTransform>();
        closeUI = transform.Find("CloseUI").GetComponent<RectTransform>();
        fingerNode = transform.Find("FingerAvatar");
        lockNode = transform.Find("Lock");
        guideEvent = transform.Find("CircleNode/CircleMask").GetComponent<GuideEvent>();
        guideEventBtn = guideEvent.GetComponent<Button>();
        mask = transform.Find("Mask").gameObject;
        EventTriggerListener.GetListener(mask).onPointerClick += OnMaskClick;

        InitGuideActions();
    }

    private void OnEnable()
    {
        // Registration lives only while the object is enabled, so hiding it through skip or finish
        // also stops outside events from advancing the guide.
        EventCenter.Instance.Register(GlobalEvent.TriggerCaishenGuideComment311, GuideProgress);
    }

    private void OnDisable()
    {
        EventCenter.Instance.Unregister(GlobalEvent.TriggerCaishenGuideComment311, GuideProgress);
    }


    private void Start()
    {
        gameObject.GetComponent<Canvas>().sortingLayerName = "Default";
        // Awake has already filled guideActions by now, so this call runs GuideAction1 and moves
        // currIndex from 0 to 1.
        GuideProgress();
    }

    /// <summary>
    /// Index of the next step to run; with one step in the list, every GuideProgress call after the
    /// first does nothing.
    /// </summary>
    private int currIndex = 0;

    private void InitGuideActions()
    {
        guideActions.Add(GuideAction1);
    }


    private void GuideProgress()
    {
        if (currIndex < guideActions.Count)
        {
            guideActions[currIndex].Invoke();
            currIndex += 1;
        }
    }

    private void GuideAction1()
    {
        CloseAllGuide();
        ShowLockNoe(true);
        guideEvent.SetMaskShow(true);
        timeEvent = Timer.DelayCallBack(0.3f, a =>
        {
            // Looked up when the timer fires, not in Awake; FingerAvatar and content are both
            // direct children of this transform, so copying localPosition puts the finger over the
            // target.
            var clickTarget = transform.Find("content");
            ShowLockNoe(false);
            guideEvent.SetMaskShow(true);
            tipText.text = "点击这个元宝";
            fingerNode.gameObject.SetActiveEx(true);
            fingerNode.localPosition = clickTarget.localPosition;
            Button clickTargetbtn = clickTarget.GetComponent<Button>();
            // Clearing both buttons' listeners first leaves the target with only the finish
            // handler below, and repeated runs do not stack handlers.
            guideEventBtn.onClick.RemoveAllListeners();
            clickTargetbtn.onClick.RemoveAllListeners();
            clickTargetbtn.onClick.AddListener(() =>
            {
                // The event is sent before this object is deactivated; deactivation then calls
                // OnDisable, which unregisters GuideProgress.
                EventCenter.Instance.SendEvent(GlobalEvent.CaishenGuideFinished311);
                gameObject.SetActiveEx(false);
                clickTarget.gameObject.SetActiveEx(false);
            });

        });
        
    }


    private void SkipFunc()
    {
        gameObject.SetActiveEx(false);
    }

    private void OnMaskClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Mask clicks advance the guide like the trigger event does, but once the one step has run
        // they change nothing.
        GuideProgress();
    }

    public void ShowLockNoe(bool isShow)
    {
        lockNode.gameObject.SetActiveEx(isShow);
    }

    /// <summary>
    /// Returns every guide visual to a hidden state; circleNode is the one node left active, and
    /// the tweens and pending timer are stopped so nothing from a previous step keeps running.
    /// </summary>
    private void CloseAllGuide()
    {
        mask.SetActiveEx(false);
        tipNode.gameObject.SetActiveEx(false);
        circleNode.gameObject.SetActiveEx(true);
        circleUI.gameObject.SetActiveEx(false);
        circleUI2.gameObject.SetActiveEx(false);
        rectUI.gameObject.SetActiveEx(false);
        rectUI2.gameObject.SetActiveEx(false);
        rectUI3.gameObject.SetActiveEx(false);
        arrowUI.gameObject.SetActiveEx(false);
        continueUI.gameObject.SetActiveEx(false);
        finishUI.gameObject.SetActiveEx(false);
        closeUI.gameObject.SetActiveEx(false);
        fingerNode.gameObject.SetActiveEx(false);
        lockNode.gameObject.SetActiveEx(false);
        guideEvent.SetMaskShow(false);
        guideEvent.ClearMaskData();
        fingerNode.localRotation = Quaternion.identity;
        tipText.alignment = TextAnchor.MiddleCenter;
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

        if (timeEvent != null)
            Timer.DestroyTimer(timeEvent);
    }
}
}
