/*
 * Runs the steps of several table tutorials, one public method per step, plus coroutines that wait
 * for a window or for hand cards to appear before highlighting them. Almost every step first calls
 * CloseAllGuide and then builds its own mask, finger, arrow, highlight and bubble tip. Most steps
 * start their work through Timer.DelayCallBack and keep the handle in the shared _timeEvent. Steps
 * move the tutorial on by sending events through EventCenter: UI_TABLEXL_GUIDE_SELECTCARD hands
 * over the cards the player must pick, and UI_TABLEXL_GUIDE_NEXT or UI_TABLEXL_GUIDE_MSGCONTINUE
 * go out after a timer or a click. The card steps share selectCards and selectCardCount with the
 * rest of the class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class GuideUIComment : MonoBehaviour
    {

        /// <summary>
        /// Three speed multipliers: 1x, 1.5x and 2x.
        /// </summary>
        float[] playSpeeds = new float[] { 1f, 1.5f, 2f };
        List<Action> guideActions = new List<Action>();
        /// <summary>
        /// Shared list of hand-card objects. The card steps add to it and then send it with
        /// UI_TABLEXL_GUIDE_SELECTCARD.
        /// </summary>
        List<GameObject> selectCards = new List<GameObject>();

        //---------------欢乐

        public void GDY_XLAction_10()
        {
            // Clears whatever the previous step showed before this step builds its own masks, tips
            // and nodes.
            CloseAllGuide();
            List<Transform> clickTargets = new List<Transform>();
            var playerCards = tableRoot.Find("MyHandCard");
            // Cards 4, 5 and 6 of MyHandCard are the ones to play, so each needs its Panel/Front
            // face as a click target.
            for (int i = 4; i < 7; i++)
            {
                selectCards.Add(playerCards.GetChild(i).gameObject);
                clickTargets.Add(playerCards.GetChild(i).Find("Panel/Front"));
            }
            // Registers the three card faces with very large 3000 by 3000 extents. ReSetRectMask
            // below then reshapes the visible mask to fit just the three cards.
            guideEvent.SetRectMaskAndClick(clickTargets, 3000, 3000);

            Vector2 pos1 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(4).Find("Panel/Front"));
            Vector2 pos2 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(6).Find("Panel/Front"));
            // The mask centre is the midpoint between the first and last card, nudged right by 4
            // and up by 11. Its half-width is half the span plus 166, less 6. For example, pos1.x
            // = 100 and pos2.x = 300 give a centre x of 204 and a width of (200 + 166) / 2 - 6 =
            // 177.
            Vector2 pos3 = new Vector2(pos1.x + (pos2.x - pos1.x) / 2 + 4, pos1.y + 11);
            float width = (pos2.x - pos1.x + 166) / 2-6;
            float height = 120;
            guideEvent.ReSetRectMask(new Vector2(pos3.x, pos3.y), width, height);
            guideEvent.SetMaskShow(true);
            isLoopFingerAni = true;
            // isLoopFingerAni must be set before the loop starts. The finger then swipes
            // repeatedly from the first card to the last.
            ShowFingerLoopAni(pos1, pos2);
            ShowFingerNoe(true);
            // The arrow starts 100 left of the first card and is the span plus 80 wide. With the
            // numbers above, it sits at x = 0 and is 280 wide.
            arrowUI.localPosition = new Vector3(pos1.x - 100, pos1.y, 0);
            arrowUI.sizeDelta = new Vector2(pos2.x - pos1.x + 80, 86);
            ShowArrowUINode(true);

            // selectCardCount tells the selection logic how many cards the player must pick for
            // this step.
            selectCardCount = 3;
            selectCards.Add(tableRoot.Find("MyHandCard").GetChild(4).gameObject);
            selectCards.Add(tableRoot.Find("MyHandCard").GetChild(5).gameObject);
            selectCards.Add(tableRoot.Find("MyHandCard").GetChild(6).gameObject);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, selectCards);

            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-278, 77, 0), "出【3张Q】", "选中“3张Q”继续");

            ShowLockNoe(false);
            // Removes any full-screen click handler, so the step can only move on through the card
            // selection.
            guideEventBtn.onClick.RemoveAllListeners();
        }

        public void GDY_XLAction_11()
        {
            CloseAllGuide();
            // Targets the play button under the PlayCardCanNotPassOp panel. Step 13 uses the
            // PlayCardCanPassOp panel instead.
            Transform clickTarget = tableRoot.Find("Operatings/MyPlayer/OpParent/PlayCardCanNotPassOp/BtnPlayCard");
            // SetRectMaskAndClick returns the button centre. The highlight frame and the tip are
            // placed from that centre.
            var center = guideEvent.SetRectMaskAndClick(clickTarget, 3000, 3000);
            guideEvent.SetMaskShow(false);
            rectUI2.localPosition = center;
            ShowRectUI2Node(true);
            tipContentUI.sizeDelta = new Vector2(280, 80);
            tipText.alignment = TextAnchor.MiddleCenter;
            tipText.text = "点击【出牌】";
            // Puts the tip 100 units above the button.
            tipNode.localPosition = new Vector3(center.x, center.y + 100, 0);
            ShowTipNoe(false);
            // Pop-in animation: the tip scales from 0 up to 1.33 over 0.2 s with OutCubic easing,
            // then settles back to 1 over another 0.2 s. tipTween always holds whichever of the
            // two tweens is running.
            tipNode.localScale = Vector3.zero;
            tipTween = tipNode.DOScale(Vector3.one * 1.33f, 0.2f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                tipTween = tipNode.DOScale(Vector3.one, 0.2f).OnComplete(() =>
                {

                });
            });
        }

        public void GDY_XLAction_12()
        {
            CloseAllGuide();
            List<Transform> clickTargets = new List<Transform>();
            var playerCards = tableRoot.Find("MyHandCard");
            // Cards 0 to 3 of MyHandCard are the four cards this step asks the player to play.
            for (int i = 0; i < 4; i++)
            {
                selectCards.Add(playerCards.GetChild(i).gameObject);
                clickTargets.Add(playerCards.GetChild(i).Find("Panel/Front"));
            }
            guideEvent.SetRectMaskAndClick(clickTargets, 3000, 3000);

            Vector2 pos1 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(0).Find("Panel/Front"));
            Vector2 pos2 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(3).Find("Panel/Front"));
            // Uses the same mask geometry as step 10, spread over cards 0 to 3.
            Vector2 pos3 = new Vector2(pos1.x + (pos2.x - pos1.x) / 2 + 4, pos1.y + 11);
            float width = (pos2.x - pos1.x + 166) / 2 - 6;
            float height = 120;
            guideEvent.ReSetRectMask(new Vector2(pos3.x, pos3.y), width, height);
            guideEvent.SetMaskShow(true);
            isLoopFingerAni = true;
            ShowFingerLoopAni(pos1, pos2);
            ShowFingerNoe(true);
            arrowUI.localPosition = new Vector3(pos1.x - 100, pos1.y, 0);
            arrowUI.sizeDelta = new Vector2(pos2.x - pos1.x + 80, 86);
            ShowArrowUINode(true);

            // All four cards must be picked before the selection counts.
            selectCardCount = 4;
            selectCards.Add(tableRoot.Find("MyHandCard").GetChild(0).gameObject);
            selectCards.Add(tableRoot.Find("MyHandCard").GetChild(1).gameObject);
            selectCards.Add(tableRoot.Find("MyHandCard").GetChild(2).gameObject);
            selectCards.Add(tableRoot.Find("MyHandCard").GetChild(3).gameObject);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, selectCards);


            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-278, 77, 0), "出【4张A】结束战斗！", "选中“4张A”继续");

            ShowLockNoe(false);
            guideEventBtn.onClick.RemoveAllListeners();
        }

        public void GDY_XLAction_13()
        {
            CloseAllGuide();
            // Same button step as 11, but the button sits under PlayCardCanPassOp.
            Transform clickTarget = tableRoot.Find("Operatings/MyPlayer/OpParent/PlayCardCanPassOp/BtnPlayCard");
            var center = guideEvent.SetRectMaskAndClick(clickTarget, 3000, 3000);
            guideEvent.SetMaskShow(false);
            rectUI2.localPosition = center;
            ShowRectUI2Node(true);
            tipContentUI.sizeDelta = new Vector2(280, 80);
            tipText.alignment = TextAnchor.MiddleCenter;
            tipText.text = "点击【出牌】";
            tipNode.localPosition = new Vector3(center.x, center.y + 100, 0);
            ShowTipNoe(false);
            tipNode.localScale = Vector3.zero;
            tipTween = tipNode.DOScale(Vector3.one * 1.33f, 0.2f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                tipTween = tipNode.DOScale(Vector3.one, 0.2f).OnComplete(() =>
                {

                });
            });
        }

        public void GDY_XLAction_14()
        {
            CloseAllGuide();
           

            // Uses two chained timers. The result text appears 4 s after the step starts. Five
            // seconds later the guide closes and UI_TABLEXL_GUIDE_MSGCONTINUE is sent, about 9 s
            // in total. The inner timer overwrites _timeEvent, so the field always holds the timer
            // still pending.
            _timeEvent = Timer.DelayCallBack(4f, (obj) =>
            {
                ShowBubbleTip(true);
                SetBubbleTip(new Vector3(-278, 77, 0), "恭喜您大获全胜！\n下家接风，剩下玩家<color=#e83100>血战到底</color>", "");

                // Shows the lock node while the result text is up. Taps are not wired to anything,
                // so the step only ends when the timer fires.
                ShowLockNoe(true);
                _timeEvent = Timer.DelayCallBack(5f, (a) =>
                {
                    CloseAllGuide();
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
                });
                
            });
        }

    //----------------暗牌教学

    public void DarkCardAction_1_1()
        {
            CloseAllGuide();

            // Waits 2.6 s before highlighting the round indicator.
            _timeEvent = Timer.DelayCallBack(2.6f, (obj) =>
            {

                Transform clickTarget = tableRoot.Find("TopParent/TopLeft/nodeRoundInfo/img_round");
                var size = clickTarget.GetComponent<RectTransform>().sizeDelta;
                // ReSetRectMask takes half-extents, so the sizeDelta is halved. A 200 by 80 image
                // gives 100 and 40.
                float width = size.x / 2;
                float height = size.y / 2;
                // The returned centre of the masked image is also where the finger is placed.
                Vector3 center = guideEvent.ReSetRectMask(clickTarget, width, height);
                guideEvent.SetMaskShow(true);

                fingerNode.localPosition = new Vector3(center.x, center.y, 0);
                ShowFingerNoe(true);

                ShowBubbleTip(true);
                SetBubbleTip(new Vector3(-383, 18, 0), "游戏分为五轮，玩家之间相互比拼", "点击任意位置继续");
                // One-shot flag captured by this listener. It ignores further taps during the 0.2
                // s delay, so UI_TABLEXL_GUIDE_NEXT is sent once. The listener also removes itself
                // after sending.
                bool canClick = true;
                guideEventBtn.onClick.RemoveAllListeners();
                guideEventBtn.onClick.AddListener(() =>
                {
                    if (!canClick)
                        return;
                    canClick = false;
                    GameCommon.DelayExecute(0.2f, (_) => {
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_NEXT);
                        guideEventBtn.onClick.RemoveAllListeners();
                    });
                });
            });
        }


        public void DarkCardAction_1_2()
        {
            CloseAllGuide();
            // Runs the rate-detail walkthrough as a coroutine on this MonoBehaviour, so it stops
            // if the object is disabled or destroyed.
            StartCoroutine(ShowRateDetailGuide());
        }

        public void DarkCardAction_1_3()
        {
            CloseAllGuide();
            _timeEvent = Timer.DelayCallBack(0.3f, (obj) =>
            {
                List<Transform> clickTargets = new List<Transform>();
                // In this tutorial the hand lives under Player0/HandCards, not MyHandCard.
                var playerCards = tableRoot.Find("Player0/HandCards");
                selectCardCount = 2;

                for (int i = 0; i < 2; i++)
                {
                    clickTargets.Add(playerCards.GetChild(i).Find("Panel/Front"));
                    // The first two hand cards are the pair the player must select.
                    selectCards.Add(playerCards.GetChild(i).gameObject);
                }
                guideEvent.SetRectMaskAndClick(clickTargets, 3000, 3000);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, selectCards);

                Vector2 pos1 = guideEvent.GetRectTransPos(tableRoot.Find("Player0/HandCards").GetChild(0).Find("Panel/Front"));
                Vector2 pos2 = guideEvent.GetRectTransPos(tableRoot.Find("Player0/HandCards").GetChild(1).Find("Panel/Front"));
                // The centre is shifted 48 to the left of the midpoint, and the half-width is half
                // the span plus 60. For example, pos1.x = 0 and pos2.x = 60 give a centre x of 30
                // - 48 = -18 and a width of 60.
                Vector2 pos3 = new Vector2(pos1.x + (pos2.x - pos1.x) / 2 - 48f, pos1.y);
                float width = (pos2.x - pos1.x + 60) / 2;
                float height = 110;
                guideEvent.ReSetRectMask(new Vector2(pos3.x, pos3.y), width, height);
                guideEvent.SetMaskShow(true);
                isLoopFingerAni = true;
                ShowFingerLoopAni(pos1, pos2);
                ShowFingerNoe(true);

                ShowBubbleTip(true);
                SetBubbleTip(new Vector3(-296, 19, 0), "打出对2试试吧", "选中“对2”继续");
            });
        }


        public void DarkCardAction_1_4()
        {
            CloseAllGuide();
            _timeEvent = Timer.DelayCallBack(0.3f, (obj) =>
            {
                // Highlights Player0's play button with a frame. The mask is hidden, and no text
                // tip is shown.
                Transform clickTarget = tableRoot.Find("Player0/Op/BtnPlayCard");
                var center = guideEvent.SetRectMaskAndClick(clickTarget, 3000, 3000);
                guideEvent.SetMaskShow(false);
                rectUI2.localPosition = center;
                ShowRectUI2Node(true);
            });
        }

        public void DarkCardAction_1_5()
        {
            CloseAllGuide();
            // The 4 s delay leaves time for the settlement display before the explanation and the
            // tap handler appear.
            _timeEvent = Timer.DelayCallBack(4f, (obj) =>
            {
                ShowBubbleTip(true);
                SetBubbleTip(new Vector3(-227, 100, 0), "无炸弹时，会根据场上牌型依次结算", "点击任意位置继续");
                // Guards against repeat taps. The listener stays registered, but the flag stays
                // false, so later taps do nothing until another step replaces the listeners.
                bool canClick = true;
                guideEventBtn.onClick.RemoveAllListeners();
                guideEventBtn.onClick.AddListener(() =>
                {
                    if (!canClick)
                        return;
                    canClick = false;
                    GameCommon.DelayExecute(0.2f, (_) => {
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
                    });
                });
            });
        }



        public void DarkCardAction_1_6()
        {
            CloseAllGuide();
            // Same pattern as 1_5 with a 3 s delay. One tap sends a single
            // UI_TABLEXL_GUIDE_MSGCONTINUE after 0.2 s.
            _timeEvent = Timer.DelayCallBack(3f, (obj) =>
            {
                ShowBubbleTip(true);
                SetBubbleTip(new Vector3(-227, 100, 0), "同牌型可触发暴击，大对子压小对子", "点击任意位置继续");
                bool canClick = true;
                guideEventBtn.onClick.RemoveAllListeners();
                guideEventBtn.onClick.AddListener(() =>
                {
                    if (!canClick)
                        return;
                    canClick = false;
                    GameCommon.DelayExecute(0.2f, (_) => {
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
                    });
                });
            });
        }
        public void DarkCardAction_1_7()
        {
            CloseAllGuide();
            // Same pattern with a 6 s delay.
            _timeEvent = Timer.DelayCallBack(6f, (obj) =>
            {
                ShowBubbleTip(true);
                SetBubbleTip(new Vector3(-227, 100, 0), "顺子暴击单牌，触发高倍结算", "点击任意位置继续");
                bool canClick = true;
                guideEventBtn.onClick.RemoveAllListeners();
                guideEventBtn.onClick.AddListener(() =>
                {
                    if (!canClick)
                        return;
                    canClick = false;
                    GameCommon.DelayExecute(0.2f, (_) => {
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
                    });
                });
            });
        }

        public void DarkCardAction_1_8()
        {
            CloseAllGuide();
            _timeEvent = Timer.DelayCallBack(2f, (obj) =>
            {
                // Masks the whole RoomRuleDesc panel using half of its sizeDelta as extents, then
                // waits for a single tap.
                Transform clickTarget = tableRoot.Find("RoomRuleDesc");
                var size = clickTarget.GetComponent<RectTransform>().sizeDelta;
                float width = size.x / 2;
                float height = size.y / 2;
                var pos1 = guideEvent.ReSetRectMask(clickTarget, width, height);
                guideEvent.SetMaskShow(true);

                ShowBubbleTip(true);
                SetBubbleTip(new Vector3(-232, -37, 0), "记住压制口诀，打出更大牌型！", "点击任意位置继续");
                bool canClick = true;
                guideEventBtn.onClick.RemoveAllListeners();
                guideEventBtn.onClick.AddListener(() =>
                {
                    if (!canClick)
                        return;
                    canClick = false;
                    GameCommon.DelayExecute(0.2f, (_) => {
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
                    });
                });
            });
        }


        //---------------------暗牌教2

        public void DarkCardAction_2_0()
        {
            // Shows no guide UI. It only sends UI_TABLEXL_GUIDE_MSGCONTINUE after 3 s.
            CloseAllGuide();


            _timeEvent = Timer.DelayCallBack(3f, (obj) =>
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
            });
        }

        public void DarkCardAction_2_1()
        {
            CloseAllGuide();
            _timeEvent = Timer.DelayCallBack(1.5f, (obj) =>
            {
                List<Transform> clickTargets = new List<Transform>();
                var playerCards = tableRoot.Find("Player0/HandCards");
                // Every card in the hand must be selected, so the count comes from the current
                // child count.
                selectCardCount = playerCards.childCount;

                for (int i = 0; i < selectCardCount; i++)
                {
                    clickTargets.Add(playerCards.GetChild(i).Find("Panel/Front"));
                    selectCards.Add(playerCards.GetChild(i).gameObject);
                }
                guideEvent.SetRectMaskAndClick(clickTargets, 3000, 3000);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, selectCards);

                Vector2 pos1 = guideEvent.GetRectTransPos(tableRoot.Find("Player0/HandCards").GetChild(0).Find("Panel/Front"));
                // The last card of the swipe and mask is fixed at child 7, so this step needs at
                // least eight hand cards.
                Vector2 pos2 = guideEvent.GetRectTransPos(tableRoot.Find("Player0/HandCards").GetChild(7).Find("Panel/Front"));
                // The mask is centred exactly on the midpoint, with half-width (span + 166) / 2.
                // For example, a span of 700 gives 433.
                Vector2 pos3 = new Vector2(pos1.x + (pos2.x - pos1.x) / 2, pos1.y);
                float width = (pos2.x - pos1.x + 166) / 2;
                float height = 110;
                guideEvent.ReSetRectMask(new Vector2(pos3.x, pos3.y), width, height);
                guideEvent.SetMaskShow(true);
                isLoopFingerAni = true;
                ShowFingerLoopAni(pos1, pos2);
                ShowFingerNoe(true);

                ShowBubbleTip(true);
                SetBubbleTip(new Vector3(-266, 20, 0), "很幸运，拿到了王炸！把所有牌带出，提高倍数", "选中所有手牌继续");

            });
        }


        public void DarkCardAction_2_2()
        {
            CloseAllGuide();
            _timeEvent = Timer.DelayCallBack(0.3f, (obj) =>
            {
                // Same play-button highlight as 1_4, used after the full hand has been selected.
                Transform clickTarget = tableRoot.Find("Player0/Op/BtnPlayCard");
                var center = guideEvent.SetRectMaskAndClick(clickTarget, 3000, 3000);
                guideEvent.SetMaskShow(false);
                rectUI2.localPosition = center;
                ShowRectUI2Node(true);
            });
        }

        public void DarkCardAction_2_3()
        {
            CloseAllGuide();
            _timeEvent = Timer.DelayCallBack(4f, (obj) =>
            {
                ShowBubbleTip(true);
                SetBubbleTip(new Vector3(-227, 100, 0), "有炸弹时，只比炸弹，直接进行炸弹结算", "点击任意位置继续");
                // One-shot tap guard, the same as in the first dark-card tutorial.
                bool canClick = true;
                guideEventBtn.onClick.RemoveAllListeners();
                guideEventBtn.onClick.AddListener(() =>
                {
                    if (!canClick)
                        return;
                    canClick = false;
                    GameCommon.DelayExecute(0.2f, (_) => {
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
                    });
                });
            });
        }

        public void DarkCardAction_2_4()
        {
            CloseAllGuide();
            _timeEvent = Timer.DelayCallBack(6f, (obj) =>
            {
                ShowBubbleTip(true);
                SetBubbleTip(new Vector3(-227, 100, 0), "触发炸弹暴击，电光天雷炸！", "点击任意位置继续");
                // Hides the lock node so the tap can reach guideEventBtn. This listener has no
                // one-shot flag. It shows the lock again and sends UI_TABLEXL_GUIDE_MSGCONTINUE on
                // each tap it receives.
                ShowLockNoe(false);
                guideEventBtn.onClick.RemoveAllListeners();
                guideEventBtn.onClick.AddListener(() =>
                {
                    ShowLockNoe(true);
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
                });
            });
        }

        public void DarkCardAction_2_5()
        {
            CloseAllGuide();
            // Shows the final message after only 0.2 s and uses the same lock-and-tap handling as
            // 2_4.
            _timeEvent = Timer.DelayCallBack(0.2f, (obj) =>
            {
                ShowBubbleTip(true);
                SetBubbleTip(new Vector3(-227, 100, 0), "恭喜你击败两家！大获全胜", "点击任意位置继续");
                ShowLockNoe(false);
                guideEventBtn.onClick.RemoveAllListeners();
                guideEventBtn.onClick.AddListener(() =>
                {
                    ShowLockNoe(true);
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
                });
            });
        }

        //-----------斗地主新手

        /// <summary>
        /// 点击信息按钮
        /// </summary>
        IEnumerator GuideRule()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIXLInfo>();
            // Opening the window is not instant, so the coroutine waits until the window manager
            // reports it active before looking up its close button.
            yield return new WaitWhile(() => !MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIXLInfo>());
            Transform clickTarget = uiRoot.Find("NormalLayer/UIXLInfo/ContentRoot/bgWindow/UIWindowBigBg/bg/btn_close");
            // Waits another 0.5 s before measuring the button, so the window can settle.
            yield return new WaitForSeconds(0.5f);
            // The circle radius is half the button width minus 20. A 120-wide button gives 40.
            float width = clickTarget.GetComponent<RectTransform>().sizeDelta.x / 2 - 20;
            var center = guideEvent.SetCircleMaskAndClick(clickTarget, width);
            guideEvent.SetMaskShow(false);
            circleUI.localPosition = center;
            ShowCircleUINode(true);
            // Places the close hint 120 units below the circle centre.
            closeUI.localPosition = new Vector3(center.x, center.y - 120, 0);
            ShowCloseUINode(true);
        }

        /// <summary>
        /// 点击斗地主攻略/血战规则/欢乐规则
        /// </summary>
        IEnumerator GuideDGZRule()
        {
            // Same sequence as GuideRule: open the info window, wait until it is active, then
            // circle its close button after 0.5 s.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIXLInfo>();
            yield return new WaitWhile(() => !MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIXLInfo>());
            Transform clickTarget = uiRoot.Find("NormalLayer/UIXLInfo/ContentRoot/bgWindow/UIWindowBigBg/bg/btn_close");
            yield return new WaitForSeconds(0.5f);
            float width = clickTarget.GetComponent<RectTransform>().sizeDelta.x / 2 - 20;
            var center = guideEvent.SetCircleMaskAndClick(clickTarget, width);
            guideEvent.SetMaskShow(false);
            circleUI.localPosition = center;
            ShowCircleUINode(true);
            closeUI.localPosition = new Vector3(center.x, center.y - 120, 0);
            ShowCloseUINode(true);
        }

        /// <summary>
        /// 点击欢乐斗地主选择祝福牌
        /// </summary>
        IEnumerator GuideJLGeneralSelectBaiHua()
        {
            // Blocks until the guide manager has filled in mirrorGroup, then opens the exchange
            // window and waits for it to become active.
            yield return new WaitWhile(() => MonoSingleton<GuideXLManager>.Instance.hundredFlowerInfo.mirrorGroup == null);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<GuideUIHundredFlowerExchangeNode>();
            yield return new WaitWhile(() => !MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUIHundredFlowerExchangeNode>());
            Transform NormalUIClickTarget = uiRoot.Find("InfoLayer/GuideUIHundredFlowerExchangeNode/ContentRoot/card_1/btn_select_1");
            // The first call passes 3000 by 3000 extents. The second call on the same button uses
            // half the size of tableRoot's Guide/baihua/select node as extents.
            var center = guideEvent.SetRectMaskAndClick(NormalUIClickTarget, 3000, 3000);
            guideEvent.SetMaskShow(false);
            Transform clickTarget = tableRoot.Find("Guide/baihua/select");
            Vector2 size = clickTarget.GetComponent<RectTransform>().sizeDelta;
            float width = size.x / 2;
            float height = size.y / 2;
            guideEvent.SetRectMaskAndClick(NormalUIClickTarget, width, height);
            guideEvent.SetMaskShow(true);
            var pos1 = guideEvent.ReSetRectMask(clickTarget, width, height);

            Vector3 pos2 = guideEvent.GetRectTransPos(NormalUIClickTarget);
            // The finger points at the select button from 50 units above, tilted 45 degrees.
            fingerNode.localPosition = new Vector3(pos2.x, pos2.y + 50, 0);
            fingerNode.localRotation = Quaternion.Euler(0, 0, 45);
            ShowFingerNoe(true);

            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-277, -275, 0), "请从2个数字中选择自己的祝福牌，<color=#e83100>点“8”</color>", "点击“8”继续");

            // Shows the partner figure at x = -450 next to the bubble tip.
            partnerUI.localPosition = new Vector3(-450, 0, 0);
            ShowPartnerUINode(true);
        }
        /// <summary>
        /// 血战和欢乐的肌肉记忆
        /// </summary>
        IEnumerator GuideMuscleInCommon()
        {
            // Waits until the hand has at least five cards, because child 4 is the card to
            // highlight.
            yield return new WaitWhile(() => tableRoot.Find("MyHandCard").childCount < 5);

            Transform clickTarget = tableRoot.Find("MyHandCard").GetChild(4).Find("Panel/Front");
            Rect rect = clickTarget.GetComponent<RectTransform>().rect;
            // Insets the mask 5 units on each side of the card face. A 160 by 220 face gives
            // half-extents of 75 and 105.
            float width = rect.width / 2 - 5;
            float height = rect.height / 2 - 5;
            Vector3 center = guideEvent.SetRectMaskAndClick(clickTarget, width, height);
            // Shifts the visible mask 3 units right and up from the registered click centre.
            guideEvent.ReSetRectMask(new Vector2(center.x + 3, center.y + 3), width, height);
            guideEvent.SetMaskShow(true);
            // One card, the fifth in the hand, is the required selection.
            selectCardCount = 1;
            selectCards.Add(tableRoot.Find("MyHandCard").GetChild(4).gameObject);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, selectCards);

            // The finger sits 54 units above the card centre.
            fingerNode.localPosition = new Vector3(center.x, center.y + 54, 0);
            ShowFingerNoe(true);

            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-296, 62, 0), "<color=#f0521b>隔数字不能管，</color>7正好管6！压他！", "点击“7”继续");
        }
        /// <summary>
        /// 斗地主
        /// </summary>
        IEnumerator GuideMuscleInCommon2()
        {
            yield return new WaitWhile(() => tableRoot.Find("MyHandCard").childCount < 5);
            // Same as GuideMuscleInCommon, except it waits a further 2 s after the fifth card
            // appears and uses its own tip text and position.
            yield return new WaitForSeconds(2);
            Transform clickTarget = tableRoot.Find("MyHandCard").GetChild(4).Find("Panel/Front");
            Rect rect = clickTarget.GetComponent<RectTransform>().rect;
            float width = rect.width / 2 - 5;
            float height = rect.height / 2 - 5;
            Vector3 center = guideEvent.SetRectMaskAndClick(clickTarget, width, height);
            guideEvent.ReSetRectMask(new Vector2(center.x + 3, center.y + 3), width, height);
            guideEvent.SetMaskShow(true);
            selectCardCount = 1;
            selectCards.Add(tableRoot.Find("MyHandCard").GetChild(4).gameObject);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, selectCards);

            fingerNode.localPosition = new Vector3(center.x, center.y + 54, 0);
            ShowFingerNoe(true);

            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-265, 105, 0), "<color=#e83100>相邻数字才能压</color>，7正好压6，压他！", "点击“7”继续");
        }
    }
}
