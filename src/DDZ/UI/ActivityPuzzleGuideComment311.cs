/*
 * Runs a step-by-step tutorial overlay on top of the puzzle activity view. Awake caches child
 * nodes by fixed paths and builds an ordered list of step methods. A shared index picks the next
 * step, and StartGuide, clicks on the mask and the guide-progress event all advance it. Each step
 * first resets the overlay with CloseAllGuide, then after 0.3 s places the tip panel relative to
 * nodes found under the parent view and slides it in. Steps write a "puzzleguide" value to
 * PlayerPrefs and send events the puzzle view can react to. The last step and the skip button both
 * send the guide-end event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using QFramework;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class ActivityPuzzleGuideComment311 : DDZMonoBehaviour
    {
        /// <summary>
        /// Step handlers in play order; a handler's position in this list is the value currIndex
        /// uses to select it.
        /// </summary>
        private List<Action> guideActions = new List<Action>();
        private Button skipBtn;
        private Transform uiRoot;
        private Transform tipNode;
        private RectTransform tipContentUI;
        private Text tipText;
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
        private RectTransform partnerUI;
        private Transform fingerNode;
        private Transform lockNode;
        private GuideEvent guideEvent;
        private GameObject mask;
        
        private Tweener fingerTween;
        /// <summary>
        /// Kept so CloseAllGuide can kill a slide still running when the next step starts.
        /// </summary>
        private Tweener tipTween;
        /// <summary>
        /// Duration in seconds of the tip panel's slide-in, shared by every step.
        /// </summary>
        private float tipTxtTime = 0.3f;

        private Image maskImg;

        private GameObject puzzleItem;
        private UIActivityPuzzleView311.PuzzleItem piece;

        private GameObject bigReward;
        private Text txtSmallRewardTarget;
        private Text txtBigRewardTarget;
        private Text txtSmallRewardNum;
        private Text txtBigRewardNum1;
        private Text txtBigRewardNum2;

        /// <summary>
        /// Handle of the pending delayed step setup, kept so CloseAllGuide can cancel it if the
        /// user advances before it fires.
        /// </summary>
        private TimeEvent timeEvent;

        private void Awake()
        {
            // Each lookup expects this exact child path in the prefab; if a path is missing, Find
            // returns null and the chained GetComponent throws.
            skipBtn = transform.Find("SkipBtn").GetComponent<Button>();
            skipBtn.onClick.AddListener(SkipFunc);

            // The grandparent is used as the activity view's root; later steps search it for
            // "ContentRoot/Center/..." nodes and read their positions.
            uiRoot = transform.parent.parent;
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
            partnerUI = transform.Find("PartnerUI").GetComponent<RectTransform>();
            fingerNode = transform.Find("FingerAvatar");
            lockNode = transform.Find("Lock");
            guideEvent = transform.Find("CircleNode/CircleMask").GetComponent<GuideEvent>();

            mask = transform.Find("Mask").gameObject;
            maskImg = mask.GetComponent<Image>();
            // A click anywhere on the full-screen mask advances the guide by one step.
            EventTriggerListener.GetListener(mask).onPointerClick += OnMaskClick;

            puzzleItem = transform.Find("Mask/PuzzleItem").gameObject;
            // Wraps the mask's copy of a puzzle piece in the view's own PuzzleItem helper.
            piece = new UIActivityPuzzleView311.PuzzleItem(puzzleItem);

            bigReward = transform.Find("Mask/BigReward").gameObject;
            txtSmallRewardTarget = transform.Find("Mask/BigReward/reward1/txtInfo").GetComponent<Text>();
            txtBigRewardTarget = transform.Find("Mask/BigReward/reward2/txtInfo").GetComponent<Text>();
            txtSmallRewardNum = transform.Find("Mask/BigReward/reward1/item1/num").GetComponent<Text>();
            txtBigRewardNum1 = transform.Find("Mask/BigReward/reward2/item1/num").GetComponent<Text>();
            txtBigRewardNum2 = transform.Find("Mask/BigReward/reward2/item2/num").GetComponent<Text>();
            // Must run before any StartGuide or GuideProgress call; with an empty list
            // GuideProgress does nothing.
            InitGuideActions();
        }

        private void OnEnable()
        {
            // Subscribed only while enabled, so other code can push the guide forward by sending
            // this event.
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPUZZLE_GUIDEPROGRESS, GuideProgress);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPUZZLE_GUIDEPROGRESS, GuideProgress);
        }

        private void Start()
        {
            var canvas = gameObject.GetComponent<Canvas>();
            
            canvas.sortingLayerName = "Default";
            // One above the root UICanvas's relative_order, so the overlay draws above the view it
            // explains.
            canvas.sortingOrder = uiRoot.GetComponent<UICanvas>().relative_order + 1;
        }

        private void Update()
        {
        }
        
        /// <summary>
        /// Jumps to a step and runs it at once. For example, StartGuide(3) runs GuideAction4 and
        /// leaves currIndex at 4. Any index of 5 or more does nothing.
        /// </summary>
        public void StartGuide(int step)
        {
            currIndex = step;
            GuideProgress();
        }
        
        private void InitGuideActions()
        {
            guideActions.Add(GuideAction1);
            guideActions.Add(GuideAction2);
            guideActions.Add(GuideAction3);
            guideActions.Add(GuideAction4);
            guideActions.Add(GuideAction5);
        }

        private void GuideProgress()
        {
            // Runs the step at currIndex and then moves the index on. Once index 4 has run, later
            // clicks and events are ignored.
            if (currIndex < guideActions.Count)
            {
                guideActions[currIndex]();
                currIndex++;
            }
        }

        /// <summary>
        /// Index of the next step to run. It starts at 0 and is shared by StartGuide, mask clicks
        /// and the progress event.
        /// </summary>
        private int currIndex = 0;
        
        //出现拼图
        private void GuideAction1()
        {
            CloseAllGuide();

            // Layout waits 0.3 s. The handle is stored so a quick second click cancels this setup
            // through CloseAllGuide.
            timeEvent = Timer.DelayCallBack(0.3f, (o) =>
            {
                // Places the piece copy over the first puzzle slot using world position, so it
                // lines up at any canvas scale.
                puzzleItem.transform.position = uiRoot.Find("ContentRoot/Center/Puzzle/0").transform.position;
                puzzleItem.SetActiveEx(true);

                tipText.text = "欢迎来到每日拼图！每日可收集一块拼图，可收集的拼图必须与之前已收集的相邻！";
                tipContentUI.sizeDelta = new Vector2(420, 150f);
                // The tip rises from y -200 to y 88 at x -255, easing with OutQuint.
                var initPos = new Vector3(-255f, -200f, 0);
                var targetPos = new Vector3(-255f, 88, 0);
                tipNode.localPosition = initPos;
                tipNode.gameObject.SetActiveEx(true);
                tipTween = tipNode.DOLocalMove(targetPos, tipTxtTime).SetEase(Ease.OutQuint);
            });
        }
        
        //点击拼图
        private void GuideAction2()
        {
            CloseAllGuide();

            timeEvent = Timer.DelayCallBack(0.3f, (o) =>
            {
                // The claim button's anchored position is used directly as overlay coordinates for
                // both the tip target and the rectUI2 frame.
                var currX = (uiRoot.Find("ContentRoot/Center/btnClaim").transform as RectTransform).anchoredPosition.x;
                var currY = (uiRoot.Find("ContentRoot/Center/btnClaim").transform as RectTransform).anchoredPosition.y;
                // The clear mask still carries the click listener, so clicks keep advancing the
                // guide while the view behind is fully visible.
                maskImg.color = Color.clear;
                puzzleItem.SetActiveEx(false);
                // Tells the puzzle view to set up its side of this step.
                EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPUZZLE_GUIDEACTION2);

                tipText.text = "点击按钮收集拼图，并领取该拼图块上的奖励！";
                tipContentUI.sizeDelta = new Vector2(420f, 120f);
                // The tip slides in from x 600 to the claim button's x at a fixed y of -150.
                var initPos = new Vector3(600f, -150f, 0);
                var targetPos = new Vector3(currX, -150f, 0);
                tipNode.localPosition = initPos;
                tipNode.gameObject.SetActiveEx(true);
                tipTween = tipNode.DOLocalMove(targetPos, tipTxtTime).SetEase(Ease.OutQuint);

                rectUI2.anchoredPosition = new Vector2(currX, currY);
                rectUI2.gameObject.SetActiveEx(true);

                // Progress markers written by the steps are 1 here, 3 in GuideAction3, and -1 in
                // GuideAction4 and SkipFunc.
                PlayerPrefs.SetInt("puzzleguide", 1);
            });
        }
        
        private void GuideAction3()
        {
            CloseAllGuide();
            
            timeEvent = Timer.DelayCallBack(0.3f, (o) =>
            {
                // This step shows no overlay content of its own; only the event and the saved
                // marker come from here.
                EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPUZZLE_GUIDEACTION3);
                PlayerPrefs.SetInt("puzzleguide", 3);
            });
        }
        
        //显示大奖
        private void GuideAction4()
        {
            CloseAllGuide();
            
            timeEvent = Timer.DelayCallBack(0.3f, (o) =>
            {
                // A near-opaque black mask dims the view behind the reward preview.
                maskImg.color = new Color(0,0,0,0.95f);
                // The collected count in the preview text is fixed at 1.
                var num = 1;
                var bigRewardPos = uiRoot.Find("ContentRoot/Center/RewardPanel");
                // Helper object placed 450 units left of the reward panel. Reparenting it to this
                // overlay through transform.parent keeps its world position, so its new
                // localPosition becomes the tip's target in overlay space.
                var obj = new GameObject()
                {
                    transform =
                    {
                        parent = bigRewardPos,
                        localPosition = new Vector3(-450, 0, 0)
                    }
                };
                // Example: with smallRewardTarget 7, the text shows 7 and the progress (1/7). The
                // big-reward target is fixed at 21.
                txtSmallRewardTarget.text = $"累计领取{Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.smallRewardTarget}块拼图（{num}/{Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.smallRewardTarget}）";
                txtBigRewardTarget.text = $"累计领取21块拼图（{num}/21）";
                // Needs at least one smallReward entry and two bigReward entries; with fewer, the
                // indexing throws.
                txtSmallRewardNum.text = $"{Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.smallReward[0].count}";
                txtBigRewardNum1.text = $"{GameCommon.ConvertLongNum2DisplayStrStore(Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigReward[0].count)}";
                txtBigRewardNum2.text = $"{GameCommon.ConvertLongNum2DisplayStrStore(Singleton<ActivityPuzzleMgr>.Instance.puzzleInfo.bigReward[1].count)}";

                // Moves the preview to the reward panel's world position so it covers the real
                // panel.
                bigReward.transform.position = bigRewardPos.position;
                bigReward.SetActiveEx(true);

                tipText.text = "收集所有拼图赢取最终大奖！还有神秘好礼等着你！";
                tipContentUI.sizeDelta = new Vector2(420f, 120f);
                var initPos = new Vector3(-600f, 20f, 0);
                obj.transform.parent = transform;
                var targetPos = obj.transform.localPosition;
                tipNode.localPosition = initPos;
                tipNode.gameObject.SetActiveEx(true);
                tipTween = tipNode.DOLocalMove(targetPos, tipTxtTime).SetEase(Ease.OutQuint);

                PlayerPrefs.SetInt("puzzleguide", -1);
            });
        }

        private void GuideAction5()
        {
            // Only sends the end event. Unlike the other steps, it does not call CloseAllGuide or
            // write PlayerPrefs.
            EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPUZZLE_GUIDEEND);
        }
        
        private void SkipFunc()
        {
            // Writes the same -1 marker as GuideAction4, ends the guide, then records an analytics
            // event tagged "card1" and "skip".
            PlayerPrefs.SetInt("puzzleguide", -1);
            EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPUZZLE_GUIDEEND);
            
            string[] eventType = new string[] { "card1", "skip" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "puzzle", eventType);
        }

        private void OnMaskClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            GuideProgress();
        }

        /// <summary>
        /// Puts the overlay back to a bare mask; every step except the last starts with this. It
        /// hides all highlight nodes, clears the guide mask data, resets the finger rotation and
        /// tip alignment, kills running tweens, and destroys any pending timer so an earlier step's
        /// delayed setup cannot run after a newer one.
        /// </summary>
        private void CloseAllGuide()
        {
            mask.SetActiveEx(true);
            tipNode.gameObject.SetActiveEx(false);
            circleNode.gameObject.SetActiveEx(false);
            circleUI.gameObject.SetActiveEx(false);
            circleUI2.gameObject.SetActiveEx(false);
            rectUI.gameObject.SetActiveEx(false);
            rectUI2.gameObject.SetActiveEx(false);
            rectUI3.gameObject.SetActiveEx(false);
            arrowUI.gameObject.SetActiveEx(false);
            continueUI.gameObject.SetActiveEx(false);
            finishUI.gameObject.SetActiveEx(false);
            closeUI.gameObject.SetActiveEx(false);
            partnerUI.gameObject.SetActiveEx(false);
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
            {
                Timer.DestroyTimer(timeEvent);
            }
        }
    }
}
