/*
 * Runs a five-step tutorial overlay for the daily puzzle screen. Awake finds the overlay's child
 * nodes and reward labels by fixed paths and fills a list of step actions. StartGuide picks the
 * starting step, and each later step runs when the mask is clicked or the
 * UI_DUALDANPUZZLE_GUIDEPROGRESS event fires; both go through GuideProgress, which runs the step
 * at currIndex and then advances it. Steps one to four first call CloseAllGuide and then show
 * their content after a 0.3 s timer, and step five only sends the guide-end event. The skip button
 * writes -1 to the "puzzleguide" preference, sends the same end event and records an analytics
 * event.
 */
using DDZ.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DualDanDailyGiftsGuideComment : DDZMonoBehaviour
    {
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
        private Image maskImg;

        private GameObject puzzleItem;
        private DualDanDailyGiftsView.PuzzleItem piece;

        private GameObject bigReward;
        private Text txtSmallRewardTarget;
        private Text txtBigRewardTarget;
        private Text txtSmallRewardNum;
        private Text txtBigRewardNum1;
        private Text txtBigRewardNum2;

        private Tweener fingerTween;
        private Tweener tipTween;

        private TimeEvent timeEvent;

        /// <summary>
        /// Step actions in run order; currIndex is the zero-based index of the next step to run.
        /// </summary>
        private List<Action> guideActions = new List<Action>();
        /// <summary>
        /// Once currIndex reaches guideActions.Count (5), GuideProgress does nothing, so extra
        /// clicks after the last step are ignored.
        /// </summary>
        private int currIndex;

        /// <summary>
        /// Duration in seconds of the tip panel's slide-in tween used by every step.
        /// </summary>
        private float tipTxtTime = 0.3f;

        private void Awake()
        {
            // Each path below must exist under this object, because Find returns null for a
            // missing child and the chained GetComponent call would then throw.
            skipBtn = transform.Find("SkipBtn").GetComponent<Button>();
            skipBtn.onClick.AddListener(SkipFunc);

            // The grandparent is treated as the puzzle view root; later steps look up
            // "ContentRoot/Center/..." under it, and Start reads its UICanvas.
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
            // Clicking anywhere on the mask advances the guide by one step, since the mask stays
            // active during every step.
            var listener = EventTriggerListener.GetListener(mask);
            listener.onPointerClick += OnMaskClick;

            puzzleItem = transform.Find("Mask/PuzzleItem").gameObject;
            // Wraps the overlay's own puzzle item so step one can show a copy of a piece above the
            // dimmed view.
            piece = new DualDanDailyGiftsView.PuzzleItem(puzzleItem);

            bigReward = transform.Find("Mask/BigReward").gameObject;
            txtSmallRewardTarget = transform.Find("Mask/BigReward/reward1/txtInfo").GetComponent<Text>();
            txtBigRewardTarget = transform.Find("Mask/BigReward/reward2/txtInfo").GetComponent<Text>();
            txtSmallRewardNum = transform.Find("Mask/BigReward/reward1/item1/num").GetComponent<Text>();
            txtBigRewardNum1 = transform.Find("Mask/BigReward/reward2/item1/num").GetComponent<Text>();
            txtBigRewardNum2 = transform.Find("Mask/BigReward/reward2/item2/num").GetComponent<Text>();

            // The list is filled here in Awake, which runs before OnEnable registers
            // GuideProgress, so the progress event never finds an empty list.
            InitGuideActions();
        }

        private void OnEnable()
        {
            // Progress events are only heard while the overlay is enabled; OnDisable removes the
            // handler.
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
            // Places the overlay one sorting order above the root's UICanvas so it draws over the
            // view; this object must carry a Canvas component.
            canvas.sortingOrder = uiRoot.GetComponent<UICanvas>().relative_order + 1;
        }

        private void Update()
        {
        }


        /// <summary>
        /// 开始引导
        /// </summary>
        public void StartGuide(int step) {
            // The step is zero-based: StartGuide(2) runs GuideAction3 right away and leaves
            // currIndex at 3, so the next click runs step four.
            currIndex = step;
            GuideProgress();
        }

        /// <summary>
        /// 引导
        /// </summary>
        private void InitGuideActions()
        {
            guideActions.Add(GuideAction1);
            guideActions.Add(GuideAction2);
            guideActions.Add(GuideAction3);
            guideActions.Add(GuideAction4);
            guideActions.Add(GuideAction5);
        }

        private void GuideProgress() {
            if (currIndex < guideActions.Count)
            {
                guideActions[currIndex]();
                // The index moves forward as soon as the action returns, which is before that
                // step's delayed content appears.
                currIndex++;
            }
        }

        /// <summary>
        /// 引导步骤1：
        /// </summary>
        private void GuideAction1() {
            // Clearing first also destroys the previous step's pending timer, so a quick second
            // click cannot let an older delayed callback draw over this step.
            CloseAllGuide();
            timeEvent = Timer.DelayCallBack(0.3f, (objs) =>
            {
                // Shows the first entry of puzzleInfo.pieces, placed on the world position of the
                // view's "Puzzle/0" slot; the pieces list must not be empty.
                piece.SetData(Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.pieces[0]);
                //检测正确的显示位置
                puzzleItem.transform.position = uiRoot.Find("ContentRoot/Center/Puzzle/0").transform.position;
                puzzleItem.SetActiveEx(true);

                tipText.text = "欢迎来到每日拼图！每日可收集一块拼图，可收集的拼图必须与之前已收集的相邻！";
                tipContentUI.sizeDelta = new Vector2(420, 150);
                // The tip starts at local (-255,-200) and slides up to (-255,88) with an OutQuint
                // ease.
                var shoPos = new Vector3(-255, -200, 0);
                var endPos = new Vector3(-255, 88, 0);
                tipNode.localPosition = shoPos;
                tipNode.gameObject.SetActiveEx(true);
                tipTween = tipNode.DOLocalMove(endPos, tipTxtTime).SetEase(Ease.OutQuint);
            });
        }


        /// <summary>
        /// 引导步骤2：
        /// </summary>
        private void GuideAction2()
        {
            CloseAllGuide();
            timeEvent = Timer.DelayCallBack(0.3f, (objs) =>
            {
                // The claim button's anchored coordinates are used directly in this overlay: the
                // tip's end x and rectUI2's anchored position both come from them.
                var posx = (uiRoot.Find("ContentRoot/Center/btnClaim").transform as RectTransform).anchoredPosition.x;
                var posy = (uiRoot.Find("ContentRoot/Center/btnClaim").transform as RectTransform).anchoredPosition.y;
                // A transparent mask lets the real view show through while still catching clicks;
                // step four sets a dark tint again.
                maskImg.color = Color.clear;
                puzzleItem.SetActiveEx(false);

                EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPUZZLE_GUIDEACTION2);

                tipText.text = "点击按钮收集拼图，并领取该拼图块上的奖励！";
                tipContentUI.sizeDelta = new Vector2(420, 120);
                var shoPos = new Vector3(600, -150, 0);
                var endPos = new Vector3(posx, -150, 0);
                tipNode.localPosition = shoPos;
                tipNode.gameObject.SetActiveEx(true);
                tipTween = tipNode.DOLocalMove(endPos, tipTxtTime).SetEase(Ease.OutQuint);
                rectUI2.anchoredPosition = new Vector2(posx, posy);
                rectUI2.gameObject.SetActiveEx(true);

                // Steps two, three and four write 1, 3 and -1 to "puzzleguide", and skip also
                // writes -1.
                PlayerPrefs.SetInt("puzzleguide", 1);
            });   
        }

        /// <summary>
        /// 引导步骤3：
        /// </summary>
        private void GuideAction3()
        {
            CloseAllGuide();
            timeEvent = Timer.DelayCallBack(0.3f, (objs) =>
            {
                // Step three draws nothing of its own; CloseAllGuide leaves only the mask active,
                // with whatever colour the previous step left, so the next click still advances.
                EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPUZZLE_GUIDEACTION3);
                PlayerPrefs.SetInt("puzzleguide", 3);
            });
        }

        /// <summary>
        /// 引导步骤4：
        /// </summary>
        private void GuideAction4()
        {
            CloseAllGuide();
            timeEvent = Timer.DelayCallBack(0.3f, (objs) =>
            {
                // Near-opaque black (alpha 0.95) dims everything behind the reward preview.
                maskImg.color = new Color(0f, 0f, 0f, 0.95f);

                // Progress is always shown as one collected piece; a float 1.0 formats as "1", so
                // a small target of 7 gives "(1/7)".
                float count = 1.0f;
                Transform pPanel = uiRoot.Find("ContentRoot/Center/RewardPanel");
                // A temporary node at local (-450,0,0) under RewardPanel marks where the tip
                // should end.
                GameObject posNode = new GameObject
                {
                    transform =
                        {
                            parent = pPanel,
                            localPosition = new Vector3(-450f, 0, 0)
                        }
                };
                txtSmallRewardTarget.text = string.Format("累计领取{0}块拼图（{1}/{2}）", Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.smallRewardTarget, count, Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.smallRewardTarget);
                txtBigRewardTarget.text = string.Format("累计领取21块拼图（{0}/21）", count);
                // smallReward needs at least one entry and bigReward at least two, or these
                // indexers throw.
                txtSmallRewardNum.text = Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.smallReward[0].count.ToString();
                txtBigRewardNum1.text = GameCommon.ConvertLongNum2DisplayStrStore(Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.bigReward[0].count);
                txtBigRewardNum2.text = GameCommon.ConvertLongNum2DisplayStrStore(Singleton<DualDanPuzzleMgr>.Instance.puzzleInfo.bigReward[1].count);

                // Centres the reward preview on the real RewardPanel's world position.
                bigReward.transform.position = pPanel.position;
                bigReward.SetActiveEx(true);

                tipText.text = "收集所有拼图赢取最终大奖！还有神秘好礼等着你！";
                tipContentUI.sizeDelta = new Vector2(420, 120);
                var shoPos = new Vector3(-600, 20, 0);
                // Setting parent keeps the world position, so the node's new localPosition is that
                // marker point in this overlay's space and serves as the tip's end position.
                posNode.transform.parent = transform;
                var endPos = posNode.transform.localPosition;
                tipNode.localPosition = shoPos;
                tipNode.gameObject.SetActiveEx(true);
                tipTween = tipNode.DOLocalMove(endPos, tipTxtTime).SetEase(Ease.OutQuint);

                PlayerPrefs.SetInt("puzzleguide", -1);
            });

        }


        /// <summary>
        /// 引导步骤5：
        /// </summary>
        private void GuideAction5()
        {
            // Step five does not call CloseAllGuide; this class only sends the end event here.
            EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPUZZLE_GUIDEEND);
        }

        /// <summary>
        /// 跳过
        /// </summary>
        private void SkipFunc()
        {
            // Skipping writes the same -1 as step four, then sends the end event that step five
            // sends.
            PlayerPrefs.SetInt("puzzleguide", -1);
            EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPUZZLE_GUIDEEND);

            string[] labels = { "card1", "skip" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "puzzle", labels);
        }

        private void OnMaskClick(GameObject go, PointerEventData eventData)
        {
            GuideProgress();
        }

        /// <summary>
        /// 全部关闭
        /// </summary>
        private void CloseAllGuide()
        {
            // The mask is switched on, not off, so it keeps blocking input to the view and keeps
            // receiving the clicks that advance the guide.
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

            // Hides the cutout highlight and clears its stored target, so no earlier highlight
            // shape carries over into the next step.
            guideEvent.SetMaskShow(false);
            guideEvent.ClearMaskData();

            // Resets state that some steps may change, so each step starts from the same finger
            // rotation and centred tip text.
            fingerNode.localRotation = Quaternion.identity;
            tipText.alignment = TextAnchor.MiddleCenter;

            // Kill stops the tween where it is; the field is then nulled so a later clear does not
            // kill it again.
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
            if(timeEvent != null)
            {
                Timer.DestroyTimer(timeEvent);
            }
        }
    }
}
