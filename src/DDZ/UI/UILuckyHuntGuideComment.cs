/*
 * Runs the lucky hunt tutorial overlay as a queue of steps. Each public Start method resets the
 * overlay through CloseAllGuide, fills guideActions with one step sequence and calls
 * GuideProgress. GuideProgress waits 0.1 s, runs the step at curIndex and then advances the index.
 * Later steps run when UI_LUCKY_HUNT_GUIDE_PROCESS fires, because Awake registers GuideProgress
 * for that event. Each visible step hides everything, then after 0.3 s unrolls a tip bubble,
 * copies anchor positions from the parent's guideStep children onto highlight nodes and configures
 * the GuideEvent mask. Each closing step hides the view and sends an event; _timeEvent holds the
 * latest pending timer so that it can be cancelled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using EvmeTia;

namespace DDZ.UI
{
    /// <summary>
    /// 幸运夺宝的新手引导界面
    /// </summary>
    public class UILuckyHuntGuideComment : MonoBehaviour
    {
        private Button skipBtn;
        private Dropdown speedDropdown;
        /// <summary>
        /// Init reads only speedIndex, and it uses it to index the dropdown's option list rather
        /// than this array.
        /// </summary>
        private float[] playSpeeds = { 1.0f, 1.5f, 2.0f };
        /// <summary>
        /// Must stay a valid index into speedDropdown.options, because Init reads that list with it
        /// directly.
        /// </summary>
        private int speedIndex = 0;  //0:x1.0 1:x1.5 2:x2.0
        private Transform uiRoot;
        private Transform tableRoot;

        private Transform guideWindowRoot;

        private Transform tipNode;
        private RectTransform tipContentUI;
        private Text tipText;
        /// <summary>
        /// Duration in seconds of the horizontal scale tween that unrolls the tip bubble in every
        /// visible step.
        /// </summary>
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
        private RectTransform partnerUI;
        private Transform fingerNode;
        private Transform lockNode;
        /// <summary>
        /// Mask and click controller on CircleNode/CircleMask; every step that highlights something
        /// sets its mask through this component.
        /// </summary>
        GuideEvent guideEvent;
        
        //奖励
        private Transform woodBox;
        private Transform goldBox;
        private Transform silverBox;

        //开宝箱
        private Transform box;
        private Transform keyCollect;
        /// <summary>
        /// 新手引导动作索引
        /// </summary>
        private List<Action> guideActions = new List<Action>();
        /// <summary>
        /// Index of the next step to run. GuideProgress increments it only after the step has run,
        /// so guideActions[curIndex - 1] is the step currently on screen.
        /// </summary>
        private int curIndex = 0;
        Tweener tipTween;   //提示动画tween
        /// <summary>
        /// ShowFingerLoopAni checks this flag before each restart. CloseAllGuide sets it to false,
        /// so a running loop ends at its next restart.
        /// </summary>
        bool isLoopFingerAni = false;  //是否需要循环指引动画
        Tweener fingerTween;   //指引点击动画tween
        /// <summary>
        /// CloseAllGuide empties this list and zeroes selectCardCount on every reset.
        /// </summary>
        List<GameObject> selectCards = new List<GameObject>();  //选牌Action中记录牌
        Vector3 lastCardLocalPos = Vector3.zero;  //出牌区上一个所记录的牌的位置
        int selectCardCount = 0;   //出牌总次数记录

        private GuideStep _curGuideStep;
        /// <summary>
        /// Handle of the most recent delayed callback. CloseAllGuide and ClearView pass it to
        /// Timer.DestroyTimer so that a step scheduled earlier cannot draw over a newer state.
        /// </summary>
        private TimeEvent _timeEvent;

        private void Awake()
        {
            // Every path looked up here must exist under this object. Transform.Find returns null
            // for a missing child, and the chained GetComponent or a later SetActiveEx call would
            // then fail.
            skipBtn = transform.Find("skipBtn").GetComponent<Button>();
            speedDropdown = transform.Find("speedOperation").GetComponent<Dropdown>();

            uiRoot = GameObject.Find("DDZUIManager").transform;
            // The parent transform is the table that the step methods search for the guideMask and
            // guideStep anchor nodes.
            tableRoot = this.transform.parent;
            
            tipNode = this.transform.Find("TipNode");
            tipContentUI = transform.Find("TipNode/Content").GetComponent<RectTransform>();
            tipText = transform.Find("TipNode/Content/Text").GetComponent<Text>();

            circleNode = this.transform.Find("CircleNode");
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

            fingerNode = this.transform.Find("FingerAvatar");
            lockNode = this.transform.Find("Lock");
            guideEvent = this.transform.Find("CircleNode/CircleMask").GetComponent<GuideEvent>();

            woodBox = this.transform.Find("woodBox");
            goldBox = this.transform.Find("goldBox");
            silverBox = this.transform.Find("silverBox");
            
            box = transform.Find("box1");
            keyCollect = transform.Find("keyCollect");

            // Requires a Canvas component on this object; the overlay is moved onto the Default
            // sorting layer.
            this.gameObject.GetComponent<Canvas>().sortingLayerName = "Default";

            GameCommon.RegisterButtonClickEvent(skipBtn, SkipFunc, true, true);
            
            // This subscription is how a step after the first is triggered: each
            // UI_LUCKY_HUNT_GUIDE_PROCESS event runs the next queued action. OnDestroy removes
            // both subscriptions.
            EventCenter.Instance.Register(UIEventType.UI_LUCKY_HUNT_GUIDE_PROCESS, GuideProgress);
            EventCenter.Instance.Register(UIEventType.UI_VIEWRESIZE_UPDATE, ViewResizeAdapter);
        }

        void Start()
        {
            // Start runs after Awake, so speedDropdown is already resolved when Init reads it.
            Init();
        }

        void Update()
        {

        }

        void OnDestroy()
        {
            ClearView();

            EventCenter.Instance.Unregister(UIEventType.UI_LUCKY_HUNT_GUIDE_PROCESS, GuideProgress);
            EventCenter.Instance.Unregister(UIEventType.UI_VIEWRESIZE_UPDATE, ViewResizeAdapter);
        }

        public void Init()
        {
            // Writes the caption directly from the option at speedIndex; with the default 0, the
            // first option's text is shown.
            speedDropdown.captionText.text = speedDropdown.options[speedIndex].text;
        }

        
        //幸运夺宝新手引导
        public void StartNewUserGuide()
        {
            // Resetting the index before the reset and the refill makes the new sequence start
            // from its first step, whatever sequence ran before.
            curIndex = 0;
            CloseAllGuide();
            guideActions.Clear();
            guideActions.Add(LuckyHuntAction_1);
            guideActions.Add(LuckyHuntAction_2);
            guideActions.Add(LuckyHuntAction_3);//引导结束
            GuideProgress();
        }
        
        public void StartRewardTipGuide()
        {
            curIndex = 0;
            // Passing false keeps the skip button hidden for this sequence, unlike the new-user
            // sequence.
            CloseAllGuide(false);
            guideActions.Clear();
            guideActions.Add(LuckyHuntRewardTipAction_1);
            guideActions.Add(LuckyHuntRewardTipAction_2);
            guideActions.Add(LuckyHuntRewardTipAction_3);
            GuideProgress();
        }
        
        public void StartNoRewardTipGuide()
        {
            curIndex = 0;
            CloseAllGuide(false);
            guideActions.Clear();
            // Same sequence as StartRewardTipGuide without the key introduction, so the tutorial
            // starts at the box prompt.
            guideActions.Add(LuckyHuntRewardTipAction_2);
            guideActions.Add(LuckyHuntRewardTipAction_3);
            GuideProgress();
        }

        public void StartOpenBoxGuide()
        {
            curIndex = 0;
            CloseAllGuide(false);
            guideActions.Clear();
            guideActions.Add(LuckyHuntOpenBoxAction_1);
            guideActions.Add(LuckyHuntOpenBoxAction_2);
            guideActions.Add(LuckyHuntOpenBoxAction_3);
            GuideProgress();
        }
        
        //显示手指
        public void ShowFingerNoe(bool isShow)
        {
            fingerNode.gameObject.SetActiveEx(isShow);
        }

        //循环播放手指移动动画
        public void ShowFingerLoopAni(Vector2 startPos, Vector2 endPos)
        {
            // The flag is checked on every call, including the recursive call made when a pass
            // completes, so clearing it ends the loop after the current pass.
            if (!isLoopFingerAni) return;
            // Both ends are shifted 30 units left. For a start at (100, 50), the finger begins at
            // (70, 50) and moves for 1.5 s before starting over from the same point.
            fingerNode.localPosition = new Vector3(startPos.x - 30f, startPos.y, 0);
            fingerTween = fingerNode.DOLocalMove(new Vector3(endPos.x - 30f, endPos.y, 0), 1.5f)
                .OnComplete(delegate { ShowFingerLoopAni(startPos, endPos); });
        }

        //显示提示节点
        public void ShowTipNoe(bool isShow)
        {
            tipNode.gameObject.SetActiveEx(isShow);
        }

        //显示全屏节点
        public void ShowCircleNode(bool isShow)
        {
            circleNode.gameObject.SetActiveEx(isShow);
        }
        //显示CircleUI1节点
        public void ShowCircleUINode(bool isShow)
        {
            circleUI.gameObject.SetActiveEx(isShow);
        }
        //显示CircleUI2节点
        public void ShowCircleUI2Node(bool isShow)
        {
            circleUI2.gameObject.SetActiveEx(isShow);
        }
        //显示RectUI节点
        public void ShowRectUINode(bool isShow)
        {
            rectUI.gameObject.SetActiveEx(isShow);
        }
        //显示RectUI2节点
        public void ShowRectUI2Node(bool isShow)
        {
            rectUI2.gameObject.SetActiveEx(isShow);
        }
        //显示RectUI3节点
        public void ShowRectUI3Node(bool isShow)
        {
            rectUI3.gameObject.SetActiveEx(isShow);
        }
        //显示箭头UI节点
        public void ShowArrowUINode(bool isShow)
        {
            arrowUI.gameObject.SetActiveEx(isShow);
        }
        //显示下一步
        public void ShowContinueUINode(bool isShow)
        {
            continueUI.gameObject.SetActiveEx(isShow);
        }
        //显示完成
        public void ShowFinishUINode(bool isShow)
        {
            finishUI.gameObject.SetActiveEx(isShow);
        }
        //显示关闭提示
        public void ShowCloseUINode(bool isShow)
        {
            closeUI.gameObject.SetActiveEx(isShow);
        }
        //显示伙伴提示节点
        public void ShowPartnerUINode(bool isShow)
        {
            partnerUI.gameObject.SetActiveEx(isShow);
        }

        //显示木宝箱提示节点
        public void ShowWoodBoxUINode(bool isShow)
        {
            woodBox.gameObject.SetActiveEx(isShow);
        }

        //显示金宝箱提示节点
        public void ShowGoldBoxUINode(bool isShow)
        {
            goldBox.gameObject.SetActiveEx(isShow);
        }

        //显示银宝箱提示节点
        public void ShowSilverBoxUINode(bool isShow)
        {
            silverBox.gameObject.SetActiveEx(isShow);
        }
        
        //显示宝箱节点
        public void ShowBoxUINode(bool isShow)
        {
            box.gameObject.SetActiveEx(isShow);
        }
        
        //显示钥匙收集节点
        public void ShowKeyCollectUINode(bool isShow)
        {
            keyCollect.gameObject.SetActiveEx(isShow);
        }
        
        //显示Lock节点
        public void ShowLockNoe(bool isShow)
        {
            lockNode.gameObject.SetActiveEx(isShow);
        }
        /// <summary>
        /// 显示跳过按钮
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowSkipNoe(bool isShow)
        {
            skipBtn.gameObject.SetActiveEx(isShow);
        }
        /// <summary>
        /// 直接关闭所有引导节点
        /// </summary>
        public void CloseAllGuide(bool showSkip = true)
        {
            tipNode.gameObject.SetActiveEx(false);
            // CircleNode is switched on here while every other node is switched off, so the
            // full-screen layer stays present between steps.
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
            partnerUI.gameObject.SetActiveEx(false);
            fingerNode.gameObject.SetActiveEx(false);
            lockNode.gameObject.SetActiveEx(false);
            
            ShowWoodBoxUINode(false);
            ShowGoldBoxUINode(false);
            ShowSilverBoxUINode(false);
            ShowBoxUINode(false);
            ShowKeyCollectUINode(false);

            // Defaults to showing the skip button. The reward and open-box step methods hide it
            // again right after calling this method.
            ShowSkipNoe(showSkip);
            
            guideEvent.SetMaskShow(false);
            guideEvent.ClearMaskData();

            // Resets the finger rotation and the tip text alignment, so that a step does not
            // inherit the look of the step before it.
            fingerNode.localRotation = Quaternion.identity;
            tipText.alignment = TextAnchor.MiddleCenter;
            isLoopFingerAni = false;
            selectCards.Clear();
            selectCardCount = 0;
            
            // Killing the tweens stops an unfinished bubble scale or finger loop from moving nodes
            // after they have been reset.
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
            
            // Cancels a step that is still waiting out its delay, so that its callback does not
            // show its nodes after this reset.
            if (_timeEvent != null)
            {
                Timer.DestroyTimer(_timeEvent);
            }
        }
        
        //新手引导进度方法
        /// <summary>
        /// 初始化要触发的引导事件，依次触发
        /// </summary>
        public void GuideProgress()
        {
            // Does nothing once every queued step has run. curIndex is read when the 0.1 s timer
            // fires, not when it is scheduled.
            if (curIndex < guideActions.Count)
            {
                _timeEvent = Timer.DelayCallBack(0.1f, (obj) =>
                {
                    guideActions[curIndex]();
                    // The increment happens after the step runs, so the tracked value is a 1-based
                    // step number: the first step reports "1".
                    curIndex++;
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "new_user_guide",
                        "card1",MonoSingleton<GuideManager>.Instance.curModeStr, "card2", curIndex.ToString());
                });
            }
        }
        //过渡页面完成
        public void MsgContinue()
        {
            CloseAllGuide();
            // Besides resetting the overlay, this clears the GuideManager pause flag so that the
            // guided flow can carry on.
            MonoSingleton<GuideManager>.Instance.isPause = false;
        }
        //锁界面
        public void MsgDistribute()
        {
            ShowLockNoe(true);
        }
        //新手引导完成
        public void GuideFinish()
        {
            // Only hides the view; unlike the closing steps and SkipFunc, it sends no event.
            ClearView();
        }

        public void ClearView()
        {
            if (_timeEvent != null)
            {
                // The pending timer is cancelled before the object is deactivated. OnDestroy also
                // goes through here.
                Timer.DestroyTimer(_timeEvent);
            }
            this.gameObject.SetActiveEx(false);
        }

        public void ViewResizeAdapter()
        {
            // After a layout change, the step on screen is run again so that its positions and
            // mask are recomputed. This happens only while steps remain and a circle or the finger
            // is visible. For example, once the first step has run, curIndex is 1 and
            // guideActions[0] is replayed.
            if(curIndex < guideActions.Count && (circleUI.gameObject.activeSelf||circleUI2.gameObject.activeSelf||fingerNode.gameObject.activeSelf))
            {
                guideActions[curIndex - 1].Invoke();
            }
        }
        
        //跳过事件
        public void SkipFunc()
        {
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "lucky_hunt_main",
                "card1","skip_new");
            ClearView();
            // Sends the same end event as LuckyHuntAction_3, so listeners handle a skip and a
            // completed first guide in the same way.
            EventCenter.Instance.SendEvent(UIEventType.UI_LUCKY_HUNT_FIRST_GUIDE_END);
        }
        /// <summary>
        /// 展示金、银、木三种宝箱
        /// </summary>
        public void LuckyHuntAction_1()
        {
            CloseAllGuide();

            // Each visible step waits 0.3 s after the reset before it builds its layout.
            _timeEvent = Timer.DelayCallBack(0.3f, (obj) =>
            {
                GameCommon.ColorDebug("kestrel say LuckyHuntAction_1");
                tipContentUI.sizeDelta = new Vector2(600, 120);
                tipText.text = "地主有金、银、木三种宝箱，\n用钥匙打开对应宝箱可获得丰厚奖励~";
                // The tip bubble sits at y = -209 + 61 = -148 in local space.
                Vector3 center = new Vector3(0, -209f + 61f, 0);
                tipNode.localPosition = center;
                // The X scale starts at 0 and the DOScaleX tween brings it to 1 over tipTxtTime
                // with OutQuint easing, so the bubble unrolls sideways.
                tipNode.localScale = new Vector3(0, 1f, 1);
                ShowTipNoe(true);
                tipTween = tipNode.DOScaleX(1f, tipTxtTime)
                    .SetEase(Ease.OutQuint).OnComplete(delegate { });
                
                Transform guideMaskTrans = tableRoot.Find("guideMask");
                Transform guideStep1 = tableRoot.Find("guideStep/guide1_wood");
                Transform guideStep2 = tableRoot.Find("guideStep/guide1_gold");
                Transform guideStep3 = tableRoot.Find("guideStep/guide1_silver");
                // The mask comes from the table's guideMask node; this overload is called without
                // the 3000 size arguments used by the multi-highlight steps.
                guideEvent.SetRectMaskAndClick(guideMaskTrans);
                guideEvent.SetMaskShow(true);
                
                // Each box highlight copies its table anchor's local position, so the anchors in
                // guideStep decide where the boxes appear.
                woodBox.localPosition = guideStep1.localPosition;
                ShowWoodBoxUINode(true);
                goldBox.localPosition = guideStep2.localPosition;
                ShowGoldBoxUINode(true);
                silverBox.localPosition = guideStep3.localPosition;
                ShowSilverBoxUINode(true);
                
            });
        }
        /// <summary>
        /// 提示每日任务可获得钥匙
        /// </summary>
        public void LuckyHuntAction_2()
        {
            CloseAllGuide();
            
            _timeEvent = Timer.DelayCallBack(0.3f, (obj) =>
            {
                GameCommon.ColorDebug("kestrel say LuckyHuntAction_2");
                tipContentUI.sizeDelta = new Vector2(600, 120);
                tipText.text = "每日完成对应任务可获得金、银、木钥匙各1把";
                Vector3 center = new Vector3(0, 50f, 0);
                tipNode.localPosition = center;
                tipNode.localScale = new Vector3(0, 1f, 1);
                ShowTipNoe(true);
                tipTween = tipNode.DOScaleX(1f, tipTxtTime)
                    .SetEase(Ease.OutQuint).OnComplete(delegate { });
                
                Transform guideMaskTrans = tableRoot.Find("guideMask");
                Transform guideStep1 = tableRoot.Find("guideStep/guide2_1");
                Transform guideStep2 = tableRoot.Find("guideStep/guide2_2");
                Transform guideStep3 = tableRoot.Find("guideStep/guide2_3");
                var size1 = guideStep1.GetComponent<RectTransform>().sizeDelta;
                var size2 = guideStep2.GetComponent<RectTransform>().sizeDelta;
                var size3 = guideStep3.GetComponent<RectTransform>().sizeDelta;
                // One mask, then three rectangular highlights, one per task anchor. Each gets half
                // the anchor's width and half its height less 10; a 200x100 anchor gives 100 and
                // 40.
                guideEvent.SetRectMaskAndClick(guideMaskTrans, 3000, 3000);
                guideEvent.SetMaskShow(true);
                guideEvent.ReSetRectMask(guideStep1, size1.x / 2f, size1.y / 2f - 10);
                guideEvent.SetRectMask_Expand(guideStep2, size2.x / 2f, size2.y / 2f - 10);
                guideEvent.SetRectMask_Expand2(guideStep3, size3.x / 2f, size3.y / 2f - 10);
            });
        }
        /// <summary>
        /// 引导结束
        /// </summary>
        public void LuckyHuntAction_3()
        {
            // Closes the first-time guide and tells listeners it has ended; GuideProgress never
            // runs past this step because it is the last in its list.
            ClearView();
            EventCenter.Instance.SendEvent(UIEventType.UI_LUCKY_HUNT_FIRST_GUIDE_END);
        }
        
        //获得钥匙
        public void LuckyHuntRewardTipAction_1()
        {
            CloseAllGuide();
            // Called after CloseAllGuide, which shows the skip button by default, so that the
            // button is hidden during this step.
            ShowSkipNoe(false);
            _timeEvent = Timer.DelayCallBack(0.3f, (obj) =>
            {
                GameCommon.ColorDebug("kestrel say LuckyHuntRewardTipAction_1");
                tipContentUI.sizeDelta = new Vector2(600, 120);
                string str;
                str = $"这些钥匙是特意为您准备的!";
                tipText.text = str;
                Vector3 center = new Vector3(0, 30f, 0);
                tipNode.localPosition = center;
                tipNode.localScale = new Vector3(0, 1f, 1);
                ShowTipNoe(true);
                tipTween = tipNode.DOScaleX(1f, tipTxtTime)
                    .SetEase(Ease.OutQuint).OnComplete(delegate { });

                Transform guideMaskTrans = tableRoot.Find("guideMask");
                
                Transform guideStep1 = tableRoot.Find("guideStep/guide3_1");
                Transform guideStep2 = tableRoot.Find("guideStep/guide3_2");
                Transform guideStep3 = tableRoot.Find("guideStep/guide3_3");
                var size1 = guideStep1.GetComponent<RectTransform>().sizeDelta;
                var size2 = guideStep2.GetComponent<RectTransform>().sizeDelta;
                var size3 = guideStep3.GetComponent<RectTransform>().sizeDelta;
                // Same three-highlight layout as LuckyHuntAction_2, with the guide3 anchors used
                // here.
                guideEvent.SetRectMaskAndClick(guideMaskTrans, 3000, 3000);
                guideEvent.SetMaskShow(true);
                guideEvent.ReSetRectMask(guideStep1, size1.x / 2f, size1.y / 2f - 10);
                guideEvent.SetRectMask_Expand(guideStep2, size2.x / 2f, size2.y / 2f - 10);
                guideEvent.SetRectMask_Expand2(guideStep3, size3.x / 2f, size3.y / 2f - 10);
            });
        }

        public void LuckyHuntRewardTipAction_2()
        {
            CloseAllGuide();
            ShowSkipNoe(false);
            
            _timeEvent = Timer.DelayCallBack(0.3f, (obj) =>
            {
                GameCommon.ColorDebug("kestrel say LuckyHuntRewardTipAction_2");
                tipContentUI.sizeDelta = new Vector2(600, 120);
                string str;
                str = $"点击宝箱可进入地主房间~\n在地主房间内我们可以开启宝箱！";
                tipText.text = str;
                Vector3 center = new Vector3(0, -116f, 0);
                tipNode.localPosition = center;
                tipNode.localScale = new Vector3(0, 1f, 1);
                ShowTipNoe(true);
                tipTween = tipNode.DOScaleX(1f, tipTxtTime)
                    .SetEase(Ease.OutQuint).OnComplete(delegate { });

                Transform guideMaskTrans = tableRoot.Find("guideMask");
                // Reuses the gold box anchor from the first tutorial, so the gold highlight
                // appears where LuckyHuntAction_1 puts it.
                Transform guideStep = tableRoot.Find("guideStep/guide1_gold");
                guideEvent.SetRectMaskAndClick(guideMaskTrans);
                guideEvent.SetMaskShow(true);

                Vector3 pos = guideStep.localPosition;
                goldBox.localPosition = pos;
                ShowGoldBoxUINode(true);
                
                // The finger is put exactly on the box position without the 30-unit offset used by
                // ShowFingerLoopAni, and it does not loop.
                fingerNode.localPosition = pos;
                ShowFingerNoe(true);
                
            });
        }
        
        public void LuckyHuntRewardTipAction_3()
        {
            ClearView();
            // Ends the reward tip sequences and sends UI_LUCKY_HUNT_GUIDE_TO_REWARD_BOX rather
            // than an end event. This step closes both StartRewardTipGuide and
            // StartNoRewardTipGuide.
            EventCenter.Instance.SendEvent(UIEventType.UI_LUCKY_HUNT_GUIDE_TO_REWARD_BOX);
        }
        
        public void LuckyHuntOpenBoxAction_1()
        {
            CloseAllGuide();
            ShowSkipNoe(false);
            
            _timeEvent = Timer.DelayCallBack(0.3f, (obj) =>
            {
                GameCommon.ColorDebug("kestrel say LuckyHuntOpenBoxAction_1");
                tipContentUI.sizeDelta = new Vector2(600, 120);
                string str;
                str = $"在周日使用本周收集的钥匙来打开真宝箱，寻找丰厚好礼！";
                tipText.text = str;
                Vector3 center = new Vector3(0, -184f, 0);
                tipNode.localPosition = center;
                tipNode.localScale = new Vector3(0, 1f, 1);
                ShowTipNoe(true);
                tipTween = tipNode.DOScaleX(1f, tipTxtTime)
                    .SetEase(Ease.OutQuint).OnComplete(delegate { });

                Transform guideMaskTrans = tableRoot.Find("guideMask");
                // The box highlight and the finger both take the guide_1 anchor's local position.
                Transform guideStep = tableRoot.Find("guideStep/guide_1");
                guideEvent.SetRectMaskAndClick(guideMaskTrans);
                guideEvent.SetMaskShow(true);

                Vector3 pos = guideStep.localPosition;
                box.localPosition = pos;
                ShowBoxUINode(true);
                
                fingerNode.localPosition = pos;
                ShowFingerNoe(true);
            });
        }
        
        public void LuckyHuntOpenBoxAction_2()
        {
            CloseAllGuide();
            ShowSkipNoe(false);
            
            _timeEvent = Timer.DelayCallBack(0.3f, (obj) =>
            {
                GameCommon.ColorDebug("kestrel say LuckyHuntOpenBoxAction_2");
                tipContentUI.sizeDelta = new Vector2(600, 120);
                string str;
                str = $"并且一起带走保险箱内的金币奖励！";
                tipText.text = str;
                Vector3 center = new Vector3(0, 30f, 0);
                tipNode.localPosition = center;
                tipNode.localScale = new Vector3(0, 1f, 1);
                ShowTipNoe(true);
                tipTween = tipNode.DOScaleX(1f, tipTxtTime)
                    .SetEase(Ease.OutQuint).OnComplete(delegate { });

                Transform guideMaskTrans = tableRoot.Find("guideMask");
                Transform guideStep = tableRoot.Find("guideStep/guide_2");
                guideEvent.SetRectMaskAndClick(guideMaskTrans);
                guideEvent.SetMaskShow(true);
                
                Vector3 pos = guideStep.localPosition;
                // Highlights the key collection node at the guide_2 anchor and points the finger
                // at the same spot.
                keyCollect.localPosition = pos;
                ShowKeyCollectUINode(true);
                
                fingerNode.localPosition = pos;
                ShowFingerNoe(true);
                
            });
        }
        
        public void LuckyHuntOpenBoxAction_3()
        {
            ClearView();
            // Closes the open-box sequence, sending UI_LUCKY_HUNT_REWARD_TIP_GUIDE_END after the
            // view is hidden.
            EventCenter.Instance.SendEvent(UIEventType.UI_LUCKY_HUNT_REWARD_TIP_GUIDE_END);
        }

    }
}
