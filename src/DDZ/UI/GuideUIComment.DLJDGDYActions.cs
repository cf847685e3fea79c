/*
 * Drives tutorial steps for two card games, one public method per step, inside a partial UI
 * component. Most steps call CloseAllGuide first; DLJDAction_2 calls it only inside its timer
 * callback, and BaiHuaAction_11 calls it before its delay. Each step then asks guideEvent for a
 * click mask around a button, a range of hand cards or a fixed node. The positions it returns
 * place helper nodes such as rectUI2, fingerNode, arrowUI and tipNode, and DOTween animates the
 * tip into view. Card steps fill selectCards and selectCardCount and broadcast them with
 * SELECT_GUIDE_CARDS. Lookups use fixed child paths and indices under tableRoot, so the scene
 * hierarchy and hand size must match them.
 */
using System;
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;
using System.Collections.Generic;
using QFramework;
using Object = UnityEngine.Object;

namespace DDZ.UI
{
    public partial class GuideUIComment : MonoBehaviour
    {
        #region 斗地主

        /// <summary>
        /// 和:贺喜
        /// </summary>
        public void BaiHuaAction_11()
        {
            // CloseAllGuide runs at once, but nothing below appears until the DelayExecute
            // callback runs with its delay argument of 5.
            CloseAllGuide();
            GameCommon.DelayExecute(5, (obj) =>{
                // In the callback the circle node is hidden and the bubble is placed at (-230, 50)
                // with an empty second text. The partner node is moved to (-300, 0) before it is
                // shown, so it first appears at the new position.
                ShowCircleUI2Node(false);
                ShowBubbleTip(true);
                SetBubbleTip(new Vector3(-230, 50, 0), string.Format("<color=#{0}>恭喜您击败所有人，获得胜利！</color>", "e83100"), "");
                partnerUI.localPosition = new Vector3(-300, 0, 0);
                ShowPartnerUINode(true);
            });
        }

        /// <summary>
        /// 底牌界面
        /// </summary>
        public void DLJDAction_0()
        {
            CloseAllGuide();

            // 箭头+手牌mask
            var handCardPath = tableRoot.Find("TopParent/TopCenter/ShowBaseCardView/item/btn/buy");
            // kandipai supplies both the mask half-extents and, later, the position of rectUI. For
            // a 300 by 120 sizeDelta, outW is 300 / 2 - 10 = 140 and outH is 120 / 2 - 10 = 50.
            Transform myHand = tableRoot.Find("Guide/kandipai");
            var srcSize = myHand.GetComponent<RectTransform>().sizeDelta;
            float outW = srcSize.x / 2 - 10;
            float outH = srcSize.y / 2 - 10;
            // The click mask opens first on the base-card button path, and the finger is offset
            // (+20, +40) from the position returned here. myHandPos is overwritten just after, so
            // the finger and rectUI end up anchored to two different nodes; swapping the calls
            // would move the finger onto kandipai.
            Vector3 myHandPos = guideEvent.SetRectMaskAndClick(handCardPath, outW, outH);
            fingerNode.localPosition = new Vector3(myHandPos.x + 20, myHandPos.y + 40, 0);
            ShowFingerNoe(true);

            // ReSetRectMask reuses the same half-extents on kandipai. The mask is shown only after
            // this, and rectUI gets kandipai's sizeDelta and the position this call returns.
            myHandPos = guideEvent.ReSetRectMask(myHand, outW, outH);
            guideEvent.SetMaskShow(true);

            rectUI.sizeDelta = srcSize;
            rectUI.localPosition = new Vector3(myHandPos.x, myHandPos.y, 0);
            ShowRectUINode(true);

            // 横向mask
            Transform tfCardNode = tableRoot.Find("MyHandCard");
            // The band spans the Panel/Front of the first and last MyHandCard children. GetChild
            // throws when the index is out of range, so this step needs at least one card in hand.
            var rtStartPos = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(0).Find("Panel/Front"));
            var rtEndPos = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(tfCardNode.childCount - 1).Find("Panel/Front"));

            // The centre x is the midpoint of the two fronts plus 4, and y is the first card's y
            // plus 3. With start x -400 and end x 400, outPos.x is 4 and stepW is (800 + 166) / 2
            // - 6 = 477, with halfH fixed at 110.
            Vector2 outPos = new Vector2(rtStartPos.x + (rtEndPos.x - rtStartPos.x) / 2 + 4, rtStartPos.y + 3);
            float stepW = ((rtEndPos.x - rtStartPos.x) + 166) / 2 - 6;
            float halfH = 110;
            guideEvent.SetRectMask_Expand(new Vector2(outPos.x, outPos.y), stepW, halfH);

            // 文本
            tipContentUI.sizeDelta = new Vector2(600, 80);
            tipText.alignment = TextAnchor.MiddleCenter;
            tipText.text = "手牌还不错，看看底牌怎么样？(本次免费)";
            
            // The tip starts 200 below centre and slides to y 0 in 0.5 with OutQuint. tipTween
            // keeps the running tween, and the empty OnComplete chains nothing after it.
            var endPos = new Vector3(32, -200, 0);
            var toEndPos = new Vector3(32, 0, 0);
            tipNode.localPosition = endPos;
            ShowTipNoe(true);

            tipTween = tipNode.DOLocalMove(toEndPos, 0.5f).SetEase(Ease.OutQuint).OnComplete(() =>
            {
                
            });
        }
        
        
        /// <summary>
        /// 地主界面
        /// </summary>
        public void DLJDAction_1()
        {
            CloseAllGuide();
            // 按钮属性
            Transform tfGrabDizhuOp = tableRoot.Find(
                "Operatings/MyPlayer/OpParent/GrabDizhuOp/BtnGrabDizhu");
            // The mask surrounds the grab button with 3000 by 3000 extents, but SetMaskShow(false)
            // keeps it hidden. The returned position puts rectUI2 on the button and the tip 100
            // above it.
            var pos = guideEvent.SetRectMaskAndClick(tfGrabDizhuOp, 3000, 3000);
            guideEvent.SetMaskShow(false);

            rectUI2.localPosition = pos;
            ShowRectUI2Node(true);

            // 文本
            tipContentUI.sizeDelta = new Vector2(500, 80);
            tipText.alignment = TextAnchor.MiddleCenter;
            tipText.text = "底牌很好，胜算很大，我也当地主！";
            tipNode.localPosition = new Vector3(pos.x, pos.y + 100, 0);
            ShowTipNoe(true);
            // Scale is zeroed after ShowTipNoe, so the pop below grows the tip from nothing.
            tipNode.localScale= Vector3.zero;
            // The tip grows to 1.33 in 0.2 with OutCubic, then the nested tween settles it to 1 in
            // 0.2. Because tipTween is reassigned in the callback, it always refers to the stage
            // currently running.
            tipTween = tipNode.DOScale(Vector3.one * 1.33f, 0.2f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                tipTween = tipNode.DOScale(Vector3.one, 0.2f).OnComplete(() =>
                {
                
                });
            });
        }
        /// <summary>
        /// 地主界面
        /// </summary>
        public void DLJDAction_2()
        {
            // The lock shows immediately, and the whole setup waits for Timer.DelayCallBack with
            // argument 3, whose handle is stored in _timeEvent. CloseAllGuide runs only inside the
            // callback, so whatever it clears stays until then.
            ShowLockNoe(true);
            _timeEvent = Timer.DelayCallBack(3, (obj) =>
            {
                CloseAllGuide();
                // 按钮属性
                Transform tfGrabDizhuOp = tableRoot.Find(
                    "Operatings/MyPlayer/OpParent/GrabDizhuOp/BtnGrabDizhu");
                var pos = guideEvent.SetRectMaskAndClick(tfGrabDizhuOp, 3000, 3000);
                guideEvent.SetMaskShow(false);

                rectUI2.localPosition = pos;
                ShowRectUI2Node(true);

                // 文本
                tipContentUI.sizeDelta = new Vector2(500, 120);
                tipText.alignment = TextAnchor.MiddleCenter;
                tipText.text = "休想和我抢，一抢到底\n<color=#f0521b>（本次抢地主之后可达成双地主）！</color>";
                tipNode.localPosition = new Vector3(pos.x, pos.y + 110, 0);
                ShowTipNoe(true);
                tipNode.localScale= Vector3.zero;
                tipTween = tipNode.DOScale(Vector3.one * 1.33f, 0.2f).SetEase(Ease.OutCubic).OnComplete(() =>
                {
                    tipTween = tipNode.DOScale(Vector3.one, 0.2f).OnComplete(() =>
                    {
                
                    });
                });
            });
        }

        /// <summary>
        /// 加倍
        /// </summary>
        public void DLJDAction_3()
        {
            CloseAllGuide();
            // 按钮属性
            Transform tfGrabDizhuOp = tableRoot.Find(
                "Operatings/MyPlayer/OpParent/MultiplyOp/BtnSuperJiaBei");
            // This uses the same hidden-mask and pop pattern as the grab step, but tfGrabDizhuOp
            // here holds the MultiplyOp super-double button.
            var pos = guideEvent.SetRectMaskAndClick(tfGrabDizhuOp, 3000, 3000);
            guideEvent.SetMaskShow(false);

            rectUI2.localPosition = pos;
            ShowRectUI2Node(true);

            // 文本
            tipContentUI.sizeDelta = new Vector2(450, 80);
            tipText.alignment = TextAnchor.MiddleCenter;
            tipText.text = "胜算很大，超级加倍赢得更多！";
            tipNode.localPosition = new Vector3(pos.x, pos.y + 100, 0);
            ShowTipNoe(true);
            tipNode.localScale= Vector3.zero;
            tipTween = tipNode.DOScale(Vector3.one * 1.33f, 0.2f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                tipTween = tipNode.DOScale(Vector3.one, 0.2f).OnComplete(() =>
                {
                
                });
            });
        }

        /// <summary>
        /// 加倍等待
        /// </summary>
        public void DLJDAction_4()
        {
            CloseAllGuide();
            // The mask opens on the GuideClick node. continueUI and the finger go to fixed points
            // (250, 80) and (250, 70) rather than to a position derived from the mask.
            Transform tfTemp = tableRoot.Find("GuideClick");
            var pos = guideEvent.SetRectMaskAndClick(tfTemp, 3000, 3000);
            guideEvent.SetMaskShow(false);
            // 底牌立即进入倒数，白色遮罩
            continueUI.localPosition = new Vector3(250, 80, 0);
            ShowContinueUINode(true);

            fingerNode.localPosition = new Vector3(250, 70, 0);
            ShowFingerNoe(true);

            // 文本
            tipContentUI.sizeDelta = new Vector2(450, 120);
            tipText.alignment = TextAnchor.MiddleCenter;
            tipText.text =  "是否加倍选择完成后，\n会在<color=#f0521b>3家</color>之中<color=#f0521b>随机</color>选择<color=#f0521b>首出权</color>。";
            
            // The tip slides from (-100, -200) to (-100, 50), left of centre, unlike the centred
            // slides in later steps.
            var endPos = new Vector3(-100, -200, 0);
            var toEndPos = new Vector3(-100, 50, 0);
            tipNode.localPosition = endPos;
            ShowTipNoe(true);

            tipTween = tipNode.DOLocalMove(toEndPos, 0.5f).SetEase(Ease.OutQuint).OnComplete(() =>
            {
                
            });
        }

        /// <summary>
        /// 地主首出
        /// </summary>
        public void DLJDAction_5()
        {
            CloseAllGuide();
            
            // 文本
            tipContentUI.sizeDelta = new Vector2(450, 80);
            tipText.alignment = TextAnchor.MiddleCenter;
            tipText.text =  "很幸运，<color=#f0521b>本局拿到了首出权！</color>";
            
            var endPos = new Vector3(0, -200, 0);
            var toEndPos = new Vector3(0, 100, 0);
            tipNode.localPosition = endPos;
            ShowTipNoe(true);

            tipTween = tipNode.DOLocalMove(toEndPos, 0.5f).SetEase(Ease.OutQuint).OnComplete(() =>
            {
                
            });
            // The slide and the timer run side by side. After DelayCallBack with argument 3,
            // CLOSE_GUIDE_EVENT is sent, so this step ends without a tap.
            ShowLockNoe(true);
            _timeEvent = Timer.DelayCallBack(3, (obj) =>
            {
                EventCenter.Instance.SendEvent(Define.GameEvent.CLOSE_GUIDE_EVENT);
            });
        }

        /// <summary>
        /// 首次出牌
        /// </summary>
        public void DLJDAction_6()
        {
            CloseAllGuide();

            List<Transform> cardList = new List<Transform>();
            Transform tfMyHandCard = tableRoot.Find("MyHandCard");
            selectCardCount = 10;
            // The loop takes every child from index 10 to the last; 17 children gives indices 10
            // to 16. The hand needs more than 10 cards, or GetChild(10) below throws.
            for (int i = 10; i < tfMyHandCard.childCount; i++)
            {
                // Card fronts go to cardList for the click mask, while the card GameObjects go to
                // selectCards, which is broadcast afterwards.
                cardList.Add(tfMyHandCard.GetChild(i).Find("Panel/Front"));
                selectCards.Add(tfMyHandCard.GetChild(i).gameObject);
            }

            // The list overload of SetRectMaskAndClick is used; its result is not kept, because
            // the band position is recomputed from the end cards.
            guideEvent.SetRectMaskAndClick(cardList, 3000, 3000);

            EventCenter.Instance.SendEvent(
                Define.GuideEvents.SELECT_GUIDE_CARDS, selectCards);
           
            var rtStartPos = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(10).Find("Panel/Front"));
            var rtEndPos = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(tfMyHandCard.childCount -1).Find("Panel/Front"));

            // This is the band formula from DLJDAction_0, anchored on child 10 with y +11 and
            // halfH 120. Start x 100 and end x 400 give outPos.x 100 + 150 + 4 = 254 and stepW
            // (300 + 166) / 2 - 6 = 227.
            Vector2 outPos = new Vector2(rtStartPos.x + (rtEndPos.x - rtStartPos.x) / 2+ 4, rtStartPos.y + 11);
            float stepW = ((rtEndPos.x - rtStartPos.x) + 166)/2 - 6;
            float halfH = 110+10;
            guideEvent.ReSetRectMask(new Vector2(outPos.x, outPos.y), stepW, halfH);

            guideEvent.SetMaskShow(true);

            isLoopFingerAni = true;
            ShowFingerLoopAni(rtStartPos, rtEndPos);
            ShowFingerNoe(true);
            // 滑动提示动效
            arrowUI.localPosition = new Vector3(rtStartPos.x - 100, rtStartPos.y, 0);
            arrowUI.sizeDelta = new Vector2(rtEndPos.x - rtStartPos.x + 80, 86);
            ShowArrowUINode(true);
            // 文本
            tipContentUI.sizeDelta = new Vector2(450, 80);
            tipText.alignment = TextAnchor.MiddleCenter;
            tipText.text = "请滑动选择飞机，试试看吧！";
            
            var endPos = new Vector3(0, -200, 0);
            var toEndPos = new Vector3(0, 100, 0);
            tipNode.localPosition = endPos;
            ShowTipNoe(true);

            tipTween = tipNode.DOLocalMove(toEndPos, 0.5f).SetEase(Ease.OutQuint).OnComplete(() =>
            {
                
            });
        }
        
        /// <summary>
        /// 首次出牌
        /// </summary>
        public void DLJDAction_7()
        {
            CloseAllGuide();
            Transform tfPlayCardOp = tableRoot.Find(
                "Operatings/MyPlayer/OpParent/PlayCardCanNotPassOp/BtnPlayCard");
            var pos = guideEvent.SetRectMaskAndClick(tfPlayCardOp, 3000, 3000);
            guideEvent.SetMaskShow(false);

            rectUI2.localPosition = pos;
            ShowRectUI2Node(true);

            // 文本
            tipContentUI.sizeDelta = new Vector2(250, 80);
            tipText.alignment = TextAnchor.MiddleCenter;
            tipText.text = "请点击出牌";
            tipNode.localPosition = new Vector3(pos.x, pos.y + 100, 0);
            ShowTipNoe(true);
            tipNode.localScale= Vector3.zero;
            tipTween = tipNode.DOScale(Vector3.one * 1.33f, 0.2f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                tipTween = tipNode.DOScale(Vector3.one, 0.2f).OnComplete(() =>
                {
                
                });
            });
        }

        /// <summary>
        /// 飞机炸弹
        /// </summary>
        public void DLJDAction_8()
        {
            CloseAllGuide();
            List<Transform> cardList = new List<Transform>();
            Transform tfMyHandCard = tableRoot.Find("MyHandCard");
            // Children 6 through 9 are taken, exactly four, matching selectCardCount. The band is
            // anchored on children 6 and 9, so the hand needs at least ten cards.
            selectCardCount = 4;
            for (int i = 6; i < 10; i++)
            {
                selectCards.Add(tfMyHandCard.GetChild(i).gameObject);
                cardList.Add(tfMyHandCard.GetChild(i).Find("Panel/Front"));
            }

            guideEvent.SetRectMaskAndClick(cardList, 3000, 3000);

            EventCenter.Instance.SendEvent(
                Define.GuideEvents.SELECT_GUIDE_CARDS, selectCards);
           
            var rtStartPos = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(6).Find("Panel/Front"));
            var rtEndPos = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(9).Find("Panel/Front"));

            Vector2 outPos = new Vector2(rtStartPos.x + (rtEndPos.x - rtStartPos.x) / 2+ 4, rtStartPos.y + 11);
            float stepW = ((rtEndPos.x - rtStartPos.x) + 166)/2 - 6;
            float halfH = 110+10;
            // The band uses the same +11 offset and halfH of 120 as DLJDAction_6, but it spans
            // only children 6 to 9.
            guideEvent.ReSetRectMask(new Vector2(outPos.x, outPos.y), stepW, halfH);

            guideEvent.SetMaskShow(true);

            isLoopFingerAni = true;
            ShowFingerLoopAni(rtStartPos, rtEndPos);
            ShowFingerNoe(true);
            // 滑动提示动效
            arrowUI.localPosition = new Vector3(rtStartPos.x - 100, rtStartPos.y, 0);
            arrowUI.sizeDelta = new Vector2(rtEndPos.x - rtStartPos.x + 80, 86);
            ShowArrowUINode(true);
            // 文本
            tipContentUI.sizeDelta = new Vector2(350, 80);
            tipText.alignment = TextAnchor.MiddleCenter;
            tipText.text = "4个K，管住他！";
            
            var endPos = new Vector3(0, -200, 0);
            var toEndPos = new Vector3(0, 100, 0);
            tipNode.localPosition = endPos;
            ShowTipNoe(true);

            tipTween = tipNode.DOLocalMove(toEndPos, 0.5f).SetEase(Ease.OutQuint).OnComplete(() =>
            {
                
            });
        }

        /// <summary>
        /// 压炸出牌
        /// </summary>
        public void DLJDAction_9()
        {
            CloseAllGuide();
            // 按钮属性
            Transform tfPlayCardOp = tableRoot.Find(
                "Operatings/MyPlayer/OpParent/PlayCardCanPassOp/BtnPlayCard");
            // This step targets the button under PlayCardCanPassOp, while DLJDAction_7 targets
            // PlayCardCanNotPassOp, so each step needs its matching operation panel in the
            // hierarchy.
            var pos = guideEvent.SetRectMaskAndClick(tfPlayCardOp, 3000, 3000);
            guideEvent.SetMaskShow(false);

            rectUI2.localPosition = pos;
            ShowRectUI2Node(true);

            // 文本
            tipContentUI.sizeDelta = new Vector2(250, 80);
            tipText.alignment = TextAnchor.MiddleCenter;
            tipText.text = "请点击出牌";
            tipNode.localPosition = new Vector3(pos.x, pos.y + 100, 0);
            ShowTipNoe(true);
            tipNode.localScale= Vector3.zero;
            tipTween = tipNode.DOScale(Vector3.one * 1.33f, 0.2f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                tipTween = tipNode.DOScale(Vector3.one, 0.2f).OnComplete(() =>
                {
                
                });
            });
        }

        /// <summary>
        /// 王炸
        /// </summary>
        public void DLJDAction_10()
        {
            CloseAllGuide();
            List<Transform> cardList = new List<Transform>();
            Transform tfMyHandCard = tableRoot.Find("MyHandCard");
            // Only children 0 and 1 are taken. The band centre is the midpoint minus 42, and its
            // half-width is a fixed 65 rather than derived from the span; start x -300 and end x
            // -200 give outPos.x -300 + 50 - 42 = -292.
            selectCardCount = 2;
            for (int i = 0; i < 2; i++)
            {
                selectCards.Add(tfMyHandCard.GetChild(i).gameObject);
                cardList.Add(tfMyHandCard.GetChild(i).Find("Panel/Front"));
            }

            guideEvent.SetRectMaskAndClick(cardList, 3000, 3000);

            EventCenter.Instance.SendEvent(
                Define.GuideEvents.SELECT_GUIDE_CARDS, selectCards);
           
            var rtStartPos = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(0).Find("Panel/Front"));
            var rtEndPos = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(1).Find("Panel/Front"));

            Vector2 outPos = new Vector2(rtStartPos.x + (rtEndPos.x - rtStartPos.x) / 2 - 42, rtStartPos.y + 11);
            float stepW = 65;
            float halfH = 110+10;
            guideEvent.ReSetRectMask(new Vector2(outPos.x, outPos.y), stepW, halfH);

            guideEvent.SetMaskShow(true);

            isLoopFingerAni = true;
            ShowFingerLoopAni(rtStartPos, rtEndPos);
            ShowFingerNoe(true);
            // 滑动提示动效
            arrowUI.localPosition = new Vector3(rtStartPos.x - 100, rtStartPos.y, 0);
            arrowUI.sizeDelta = new Vector2(rtEndPos.x - rtStartPos.x + 80, 86);
            ShowArrowUINode(true);
            // 文本
            tipContentUI.sizeDelta = new Vector2(300, 80);
            tipText.alignment = TextAnchor.MiddleCenter;
            tipText.text = "王炸，压死！";
            
            var endPos = new Vector3(0, -200, 0);
            var toEndPos = new Vector3(0, 100, 0);
            tipNode.localPosition = endPos;
            ShowTipNoe(true);

            tipTween = tipNode.DOLocalMove(toEndPos, 0.5f).SetEase(Ease.OutQuint).OnComplete(() =>
            {
                
            });
        }

        /// <summary>
        /// 压炸出牌
        /// </summary>
        public void DLJDAction_11()
        {
            CloseAllGuide();
            // 按钮属性
            Transform tfPlayCardOp = tableRoot.Find(
                "Operatings/MyPlayer/OpParent/PlayCardCanPassOp/BtnPlayCard");
            // This repeats the DLJDAction_9 highlight and pop on the same PlayCardCanPassOp
            // button.
            var pos = guideEvent.SetRectMaskAndClick(tfPlayCardOp, 3000, 3000);
            guideEvent.SetMaskShow(false);

            rectUI2.localPosition = pos;
            ShowRectUI2Node(true);

            // 文本
            tipContentUI.sizeDelta = new Vector2(250, 80);
            tipText.alignment = TextAnchor.MiddleCenter;
            tipText.text = "请点击出牌";
            tipNode.localPosition = new Vector3(pos.x, pos.y + 100, 0);
            ShowTipNoe(true);
            tipNode.localScale= Vector3.zero;
            tipTween = tipNode.DOScale(Vector3.one * 1.33f, 0.2f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                tipTween = tipNode.DOScale(Vector3.one, 0.2f).OnComplete(() =>
                {
                
                });
            });
        }
        
        #endregion

        #region 干瞪眼

        /// <summary>
        /// This clears the guides and then hands this step to the GuideMuscleInCommon2 coroutine on this component.
        /// </summary>
        public void GDYAction_0()
        {
            CloseAllGuide();
            StartCoroutine(GuideMuscleInCommon2());
        }
        
        /// <summary>
        /// 出牌按钮
        /// </summary>
        public void GDYAction_1()
        {
            CloseAllGuide();
            // 按钮属性
            Transform tfGrabDizhuOp = tableRoot.Find(
                "Operatings/MyPlayer/OpParent/PlayCardCanPassOp/BtnPlayCard");
            // This only highlights the play button; no tip or animation is set up.
            var pos = guideEvent.SetRectMaskAndClick(tfGrabDizhuOp, 3000, 3000);
            guideEvent.SetMaskShow(false);

            rectUI2.localPosition = pos;
            ShowRectUI2Node(true);
        }
        
        /// <summary>
        /// 炸弹提示
        /// </summary>
        public void GDYAction_2()
        {
            CloseAllGuide();
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-296, 62, 0), string.Format("<color=#{0}>打出炸弹即时结算，</color>收割金币<color=#{0}>抢福袋！</color>", "f0521b"), "点击任意位置继续");
            
            // ShowLockNoe(false) here and ShowLockNoe(true) in the listener bracket the wait for a
            // tap. RemoveAllListeners before AddListener keeps one runtime listener even if the
            // step is entered again. On a tap, the lock returns before PLAY_GUIDE_POKER is sent.
            ShowLockNoe(false);
            guideEventBtn.onClick.RemoveAllListeners();
            guideEventBtn.onClick.AddListener(() =>
			{
                ShowLockNoe(true);
                EventCenter.Instance.SendEvent(Define.GuideEvents.PLAY_GUIDE_POKER);
            });
        }

        /// <summary>
        /// This uses the same tap-to-continue wiring as GDYAction_2; only the bubble text differs.
        /// </summary>
        public void GDYAction_3()
        {
            CloseAllGuide();
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-296, 62, 0), string.Format("<color=#{0}>二轮炸！奖励翻倍，</color>福袋更大！", "f0521b"), "点击任意位置继续");
            
            ShowLockNoe(false);
            guideEventBtn.onClick.RemoveAllListeners();
            guideEventBtn.onClick.AddListener(() =>
			{
                ShowLockNoe(true);
                EventCenter.Instance.SendEvent(Define.GuideEvents.PLAY_GUIDE_POKER);
            });
        }
        
        /// <summary>
        /// 选中炸弹
        /// </summary>
        public void GDYAction_4()
        {
            CloseAllGuide();
            List<Transform> cardList = new List<Transform>();
            Transform tfMyHandCard = tableRoot.Find("MyHandCard");
            selectCardCount = 3;
            // Children 0 to 2 are taken, three cards. As in DLJDAction_10, the band centre is the
            // midpoint minus 42 with a fixed half-width, here 97.5; start x -300 and end x -100
            // give outPos.x -300 + 100 - 42 = -242.
            for (int i = 0; i < 3; i++)
            {
                selectCards.Add(tfMyHandCard.GetChild(i).gameObject);
                cardList.Add(tfMyHandCard.GetChild(i).Find("Panel/Front"));
            }

            guideEvent.SetRectMaskAndClick(cardList, 3000, 3000);

            EventCenter.Instance.SendEvent(
                Define.GuideEvents.SELECT_GUIDE_CARDS, selectCards);
           
            var rtStartPos = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(0).Find("Panel/Front"));
            var rtEndPos = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(2).Find("Panel/Front"));

            Vector2 outPos = new Vector2(rtStartPos.x + (rtEndPos.x - rtStartPos.x) / 2 - 42, rtStartPos.y + 11);
            float stepW = 97.5f;
            float halfH = 110+10;
            guideEvent.ReSetRectMask(new Vector2(outPos.x, outPos.y), stepW, halfH);

            guideEvent.SetMaskShow(true);

            isLoopFingerAni = true;
            ShowFingerLoopAni(rtStartPos, rtEndPos);
            ShowFingerNoe(true);
            // 滑动提示动效
            arrowUI.localPosition = new Vector3(rtStartPos.x - 100, rtStartPos.y, 0);
            arrowUI.sizeDelta = new Vector2(rtEndPos.x - rtStartPos.x + 80, 86);
            ShowArrowUINode(true);
            
            // Listeners are removed and none is added back. Unlike GDYAction_2, a tap on
            // guideEventBtn triggers nothing set up here, and the bubble's second text names the
            // card selection as the way on.
            guideEventBtn.onClick.RemoveAllListeners();
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-296, 62, 0), string.Format("<color=#{0}>癞子可作任意牌，</color>出3A炸，三轮炸炸翻全场！", "f0521b"), "选中“炸弹”继续");
        }

        /// <summary>
        /// 出牌按钮
        /// </summary>
        public void GDYAction_5()
        {
            CloseAllGuide();
            // 按钮属性
            Transform tfPlayCardOp = tableRoot.Find(
                "Operatings/MyPlayer/OpParent/PlayCardCanPassOp/BtnPlayCard");
            // pos is a Vector2 here, so assigning it to rectUI2.localPosition converts it
            // implicitly with z set to 0.
            Vector2 pos = guideEvent.SetRectMaskAndClick(tfPlayCardOp, 3000, 3000);
            guideEvent.SetMaskShow(false);

            rectUI2.localPosition = pos;
            ShowRectUI2Node(true);

            // 文本
            tipContentUI.sizeDelta = new Vector2(250, 80);
            tipText.alignment = TextAnchor.MiddleCenter;
            tipText.text = "请点击出牌";
            tipNode.localPosition = new Vector3(pos.x, pos.y + 100, 0);
            ShowTipNoe(false);
            tipNode.localScale= Vector3.zero;
            tipTween = tipNode.DOScale(Vector3.one * 1.33f, 0.2f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                tipTween = tipNode.DOScale(Vector3.one, 0.2f).OnComplete(() =>
                {
                
                });
            });
        }

        /// <summary>
        /// 点击Q牌
        /// </summary>
        public void GDYAction_6()
        {
            CloseAllGuide();
            // Only the card at child index 4 is used. Its half-extents are its rect halved minus
            // 5, so a 160 by 220 card gives outW 75 and outH 105.
            Transform tfTemp = tableRoot.Find("MyHandCard").GetChild(4).Find("Panel/Front");
            Rect tfRect = tfTemp.GetComponent<RectTransform>().rect;
            float outW = tfRect.width / 2 - 5;
            float outH = tfRect.height / 2 - 5;
            Vector3 tempPos = guideEvent.SetRectMaskAndClick(tfTemp, outW, outH);
            // The mask is reset 3 up and 3 right of the returned position and then shown. That
            // single card goes into selectCards with count 1 before the broadcast.
            guideEvent.ReSetRectMask(new Vector2(tempPos.x + 3, tempPos.y + 3), outW, outH);
            guideEvent.SetMaskShow(true);
            selectCardCount = 1;
            selectCards.Add(tableRoot.Find("MyHandCard").GetChild(4).gameObject);
            EventCenter.Instance.SendEvent(
                Define.GuideEvents.SELECT_GUIDE_CARDS, selectCards);
            // The finger sits 20 left of and 50 above the card's mask position.
            fingerNode.localPosition = new Vector3(tempPos.x - 20, tempPos.y + 50, 0);
            ShowFingerNoe(true);
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-284, 0, 0), string.Format("<color=#{0}>Q更小，出Q！</color>", "f0521b"), "点击“Q”继续");
        }

        /// <summary>
        /// 多出牌
        /// </summary>
        public void GDYAction_7()
        {
            CloseAllGuide();
            Transform tfPlayCardOp = tableRoot.Find(
                "Operatings/MyPlayer/OpParent/PlayCardCanNotPassOp/BtnPlayCard");
            // This is a highlight-only step like GDYAction_1, but on the PlayCardCanNotPassOp
            // button.
            Vector2 pos = guideEvent.SetRectMaskAndClick(tfPlayCardOp, 3000, 3000);
            guideEvent.SetMaskShow(false);

            rectUI2.localPosition = pos;
            ShowRectUI2Node(true);
        }

        /// <summary>
        /// 上楼提示
        /// </summary>
        public void GDYAction_8()
        {
            CloseAllGuide();
            ShowBubbleTip(true);
            // The bubble sits lower, at (-284, -180), and the tap wiring matches GDYAction_2,
            // relocking before PLAY_GUIDE_POKER is sent.
            SetBubbleTip(new Vector3(-284, -180, 0), string.Format("三家全不要，即可“上楼”！<color=#{0}>上楼结算再翻倍！</color>", "f0521b"), "点击任意位置继续");
            
            ShowLockNoe(false);
            guideEventBtn.onClick.RemoveAllListeners();
            guideEventBtn.onClick.AddListener(() =>
			{
                ShowLockNoe(true);
                EventCenter.Instance.SendEvent(Define.GuideEvents.PLAY_GUIDE_POKER);;
            });
        }
        #endregion
    } // class end
} // namespace end
