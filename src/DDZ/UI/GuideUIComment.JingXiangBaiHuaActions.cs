/*
 * Drives two scripted tutorial flows on the card table, the JingXiang steps and the BaiHua steps,
 * with one public method per step. Each step clears the previous step's overlay, finds a target
 * under tableRoot by a fixed path, registers a rectangular or circular mask and click area on it,
 * and then places the tip, finger, circle, bubble and partner nodes relative to the position that
 * registration returns. Steps move forward through EventCenter events, Timer and GameCommon
 * delays, a click listener on guideEventBtn, or by starting another guide coroutine. Steps share
 * tipTween, _timeEvent, lastCardLocalPos and a cloned child named TempTipNode, so some steps must
 * run after the ones that set this state.
 */
using DG.Tweening;
using System;
using UnityEngine;

namespace DDZ.UI
{
    public partial class GuideUIComment : MonoBehaviour
    {
        public void JingXiangAction_0()
        {
            // Every step begins with CloseAllGuide, so nodes shown by the previous step do not
            // stay on screen next to the new ones.
            this.CloseAllGuide();
            // The click area is registered on mirrNextBtn, while mirrTip is used only for its
            // size. If either path is missing, Find returns null and the following GetComponent or
            // mask call throws.
            Transform nextBtn = this.tableRoot.Find("Guide/mirr/mirrNextBtn");
            Vector2 sizeDelta = this.tableRoot.Find("Guide/mirr/mirrTip").GetComponent<RectTransform>().sizeDelta;
            // The tip size is halved and shrunk by 10 on each axis. For example, a 600x200 tip
            // gives a half-extent of 290x90.
            float halfWidth = sizeDelta.x / 2f - 10f;
            float halfHeight = sizeDelta.y / 2f - 10f;
            // The returned position is the anchor for every placement below, so all later offsets
            // are relative to the next button and not to screen coordinates.
            Vector3 maskPos = this.guideEvent.SetRectMaskAndClick(nextBtn, halfWidth, halfHeight);
            this.guideEvent.SetMaskShow(true);
            this.guideEvent.ReSetRectMask(new Vector2(maskPos.x, maskPos.y + 20f), halfWidth, halfHeight);
            this.rectUI.sizeDelta = sizeDelta;
            this.rectUI.localPosition = new Vector3(maskPos.x, maskPos.y + 20f, 0f);
            this.ShowRectUINode(true);
            this.tipContentUI.sizeDelta = new Vector2(450f, 120f);
            this.tipText.alignment = TextAnchor.MiddleLeft;
            this.tipText.text = "<i><color=#f0521b>随机6张</color></i>点数被进行镜像，镜像后\n的牌变为16张，被镜像的牌消失！";
            // The tip starts 480 units below the anchor and ends 280 units below it, so the 0.5
            // second OutQuint tween slides it 200 units upward.
            Vector3 startPos = new Vector3(maskPos.x, maskPos.y - 480f, 0f);
            Vector3 endPos = new Vector3(maskPos.x, maskPos.y - 280f, 0f);
            this.tipNode.localPosition = startPos;
            this.ShowTipNoe(true);
            // tipTween keeps the handle of the running tween, so other code in the class can reach
            // the tip animation through this field.
            this.tipTween = this.tipNode.DOLocalMove(endPos, 0.5f, false).SetEase(Ease.OutQuint).OnComplete(delegate ()
            {
            });
            // The continue label and the finger are both 400 units to the right of the anchor. The
            // finger sits 10 units above the label, at -220 against -230.
            this.continueUI.localPosition = new Vector3(maskPos.x + 400f, maskPos.y - 230f, 0f);
            this.ShowContinueUINode(true);
            this.fingerNode.localPosition = new Vector3(maskPos.x + 400f, maskPos.y - 220f, 0f);
            this.ShowFingerNoe(true);
        }

        public void JingXiangAction_1()
        {
            // Two nested timers put 2.8 seconds between the call and the moment the tip appears.
            // _timeEvent holds the outer timer first and is then replaced by the inner one when
            // the outer one fires.
            this._timeEvent = Timer.DelayCallBack(2.5f, delegate (object[] obj)
            {
                this.CloseAllGuide();
                // HINTCONTENT is sent right after the overlay is cleared and 0.3 seconds before
                // the new tip and mask are built.
                EventCenter.Instance.SendEvent<int>(UIEventType.UI_TABLEXL_GUIDE_HINTCONTENT);
                this._timeEvent = Timer.DelayCallBack(0.3f, delegate (object[] obj2)
                {
                    this.tipContentUI.sizeDelta = new Vector2(480f, 120f);
                    this.tipText.alignment = TextAnchor.MiddleLeft;
                    this.tipText.text = "手牌镜像之后很棒，只差一步就可以凑成“郎才女貌”！";
                    Vector3 startPos = new Vector3(0f, -250f, 0f);
                    Vector3 endPos = new Vector3(0f, -50f, 0f);
                    this.tipNode.localPosition = startPos;
                    this.ShowTipNoe(true);
                    this.tipTween = this.tipNode.DOLocalMove(endPos, 0.5f, false).SetEase(Ease.OutQuint).OnComplete(delegate ()
                    {
                    });
                    // Clicks go to CardTypePanel/Button, but the visible mask is reset onto the
                    // Guide/mirr/cardType rectangle, so the highlighted area and the click target
                    // can differ.
                    Transform cardTypeBtn = this.tableRoot.Find("CardTypePanel/Button");
                    Transform highlight = this.tableRoot.Find("Guide/mirr/cardType");
                    Vector2 sizeDelta = highlight.GetComponent<RectTransform>().sizeDelta;
                    // Only the height is shrunk by 10 here. The width keeps the full half of the
                    // highlight size.
                    float halfWidth = sizeDelta.x / 2f;
                    float halfHeight = sizeDelta.y / 2f - 10f;
                    Vector3 maskPos = this.guideEvent.SetRectMaskAndClick(cardTypeBtn, halfWidth, halfHeight);
                    this.guideEvent.SetMaskShow(true);
                    this.guideEvent.ReSetRectMask(highlight, halfWidth, halfHeight);

                    // The tip node is cloned under this transform so that a second tip can show
                    // beside the main one. The clone is renamed TempTipNode because
                    // JingXiangAction_4 finds it by that exact name to destroy it.
                    Transform tempTip = UnityEngine.Object.Instantiate(this.tipNode, this.transform);
                    RectTransform tempContent = tempTip.Find("Content").GetComponent<RectTransform>();
                    UnityEngine.UI.Text tempText = tempTip.Find("Content/Text").GetComponent<UnityEngine.UI.Text>();
                    tempTip.name = "TempTipNode";

                    tempContent.sizeDelta = new Vector2(270f, 80f);
                    tempText.text = "可查看更多牌型";
                    // The clone slides from 500 units below to 90 units above the button, 60 units
                    // to its left, which is a 590 unit rise in 0.5 seconds.
                    Vector3 tempStartPos = new Vector3(maskPos.x - 60f, maskPos.y - 500f, 0f);
                    Vector3 tempEndPos = new Vector3(maskPos.x - 60f, maskPos.y + 90f, 0f);
                    tempTip.localPosition = tempStartPos;
                    this.tipTween = tempTip.DOLocalMove(tempEndPos, 0.5f, false).SetEase(Ease.OutQuint).OnComplete(delegate ()
                    {
                    });
                    // The finger is placed 50 units above the card type button's returned
                    // position.
                    this.fingerNode.localPosition = new Vector3(maskPos.x, maskPos.y + 50f, 0f);
                    this.ShowFingerNoe(true);
                }, Array.Empty<object>());
            }, Array.Empty<object>());
        }

        /// <summary>
        /// Ends the mirror sub-flow. It removes the cloned TempTipNode, hides quick start and hands
        /// over to the GuideDGZRule coroutine.
        /// </summary>
        public void JingXiangAction_4()
        {
            this.CloseAllGuide();
            // Transform.Find searches direct children by name. The clone was parented to this
            // transform, so it is found here. If JingXiangAction_1 never ran, the lookup gives
            // null and nothing is destroyed.
            Transform tempTip = base.transform.Find("TempTipNode");
            if (tempTip != null)
            {
                UnityEngine.Object.Destroy(tempTip.gameObject);
            }
            // Quick start is hidden before the coroutine starts, so GuideDGZRule begins with that
            // node already off.
            this.ShowQuickStartNoe(false);
            // The coroutine runs on this MonoBehaviour, so Unity stops it if this GameObject is
            // deactivated or destroyed.
            base.StartCoroutine(this.GuideDGZRule());
        }

        public void JingXiangAction_5()
        {
            this.CloseAllGuide();
            // This step sets no mask or click target, so the tip, centred near the middle of the
            // screen, is the only guide element shown.
            this.tipContentUI.sizeDelta = new Vector2(600f, 120f);
            this.tipText.alignment = TextAnchor.MiddleLeft;
            this.tipText.text = "手气不错，<i><color=#f0521b>打出K</color></i>就听牌了,牌型为“<i><color=#f0521b>郎才女貌</color></i>”可以先炸牌、再爆牌，和牌倍率更大！";
            Vector3 startPos = new Vector3(0f, -250f, 0f);
            Vector3 endPos = new Vector3(0f, -50f, 0f);
            this.tipNode.localPosition = startPos;
            this.ShowTipNoe(true);
            this.tipTween = this.tipNode.DOLocalMove(endPos, 0.5f, false).SetEase(Ease.OutQuint).OnComplete(delegate ()
            {
            });
            // The lock node is shown, and the step then advances by itself: after 3 seconds
            // GUIDE_NEXT is sent with no user input.
            this.ShowLockNoe(true);
            // Storing the timer in _timeEvent replaces any handle kept from an earlier step.
            this._timeEvent = Timer.DelayCallBack(3f, delegate (object[] obj)
            {
                EventCenter.Instance.SendEvent<int>(UIEventType.UI_TABLEXL_GUIDE_NEXT);
            }, Array.Empty<object>());
        }

        public void JingXiangAction_6()
        {
            this.CloseAllGuide();
            // The target is the front face of the first hand card. If HandCards has no children,
            // GetChild(0) throws.
            Transform card = this.tableRoot.Find("Player0/HandCards").GetChild(0).Find("Panel/Front");
            Rect rect = card.GetComponent<RectTransform>().rect;
            // The card rect is trimmed by 54 on each side horizontally and by 26 vertically. For
            // example, a 180x260 card gives a half-extent of 36x104.
            float halfWidth = rect.width / 2f - 54f;
            float halfHeight = rect.height / 2f - 26f;
            Vector3 maskPos = this.guideEvent.SetRectMaskAndClick(card, halfWidth, halfHeight);
            this.guideEvent.SetMaskShow(true);
            // The anchor is saved so that JingXiangAction_6_2 can put its tip at the same place,
            // so step 6 must run before 6_2.
            this.lastCardLocalPos = maskPos;
            // The mask is moved 32 units left and 2 units up from the returned point. The finger
            // on the next line is 20 units left and 50 units up.
            this.guideEvent.ReSetRectMask(new Vector2(maskPos.x - 32f, maskPos.y + 2f), halfWidth, halfHeight);
            this.fingerNode.localPosition = new Vector3(maskPos.x - 20f, maskPos.y + 50f, 0f);
            this.ShowFingerNoe(true);
            this.tipContentUI.sizeDelta = new Vector2(500f, 100f);
            this.tipText.text = "<i><color=#f0521b>双击出牌</color></i>，坐等炸牌、爆牌、再和牌！";
            // The tip sits 150 units above the card and is not slid in. It grows from zero scale
            // instead.
            this.tipNode.localPosition = new Vector3(maskPos.x, maskPos.y + 150f, 0f);
            this.ShowTipNoe(true);
            // Scale is set to zero first so the pop starts from nothing. It grows to 1.33 in 0.2
            // seconds with OutCubic, then settles back to 1 in another 0.2 seconds, 0.4 seconds in
            // total.
            this.tipNode.localScale = Vector3.zero;
            this.tipTween = this.tipNode.DOScale(Vector3.one * 1.33f, 0.2f).SetEase(Ease.OutCubic).OnComplete(delegate ()
            {
                // The inner tween overwrites tipTween, so once the first half finishes the field
                // refers to the settle-back tween.
                this.tipTween = this.tipNode.DOScale(Vector3.one, 0.2f).OnComplete(delegate ()
                {
                });
            });
        }

        public void JingXiangAction_6_2()
        {
            this.CloseAllGuide();
            // This repeats step 6 with a mask lifted 6 units instead of 2 and without the scale
            // pop. The tip's localScale is not set here, so it keeps whatever scale it already
            // has.
            Transform card = this.tableRoot.Find("Player0/HandCards").GetChild(0).Find("Panel/Front");
            Rect rect = card.GetComponent<RectTransform>().rect;
            float halfWidth = rect.width / 2f - 54f;
            float halfHeight = rect.height / 2f - 26f;
            Vector3 maskPos = this.guideEvent.SetRectMaskAndClick(card, halfWidth, halfHeight);
            this.guideEvent.SetMaskShow(true);
            this.guideEvent.ReSetRectMask(new Vector2(maskPos.x - 32f, maskPos.y + 6f), halfWidth, halfHeight);
            this.fingerNode.localPosition = new Vector3(maskPos.x - 20f, maskPos.y + 50f, 0f);
            this.ShowFingerNoe(true);
            this.tipContentUI.sizeDelta = new Vector2(500f, 100f);
            this.tipText.text = "<i><color=#f0521b>双击出牌</color></i>，坐等炸牌、爆牌、再和牌！";
            // The tip uses the lastCardLocalPos saved by step 6 instead of this call's maskPos, so
            // it stays where step 6 placed it even if the card has moved.
            this.tipNode.localPosition = new Vector3(this.lastCardLocalPos.x, this.lastCardLocalPos.y + 150f, 0f);
            this.ShowTipNoe(true);
        }

        public void JingXiangAction_7()
        {
            this.CloseAllGuide();
            // A circular mask and click area is registered on the zha1 button inside op2.
            Transform button = this.tableRoot.Find("Player0/Op/op2/zha1");
            // The radius is half the button width minus 20. For example, a 140-wide button gives a
            // radius of 50.
            float radius = button.GetComponent<RectTransform>().sizeDelta.x / 2f - 20f;
            Vector3 maskPos = this.guideEvent.SetCircleMaskAndClick(button, radius);
            this.guideEvent.SetMaskShow(true);
            // circleUI2 is centred on the returned position so the ring frames the circular
            // cutout.
            this.circleUI2.localPosition = maskPos;
            this.ShowCircleUI2Node(true);
            this.tipContentUI.sizeDelta = new Vector2(440f, 120f);
            this.tipText.text = "<i><color=#f0521b>4张</color></i>相同的牌可炸，炸牌可<i><color=#f0521b>翻倍</color></i>！";
            // The tip slides from 350 units above the button down to 150 units above it in 0.5
            // seconds.
            Vector3 startPos = new Vector3(maskPos.x, maskPos.y + 350f, 0f);
            Vector3 endPos = new Vector3(maskPos.x, maskPos.y + 150f, 0f);
            this.tipNode.localPosition = startPos;
            this.ShowTipNoe(true);
            this.tipTween = this.tipNode.DOLocalMove(endPos, 0.5f, false).SetEase(Ease.OutQuint).OnComplete(delegate ()
            {
            });
        }

        public void JingXiangAction_8()
        {
            this.CloseAllGuide();
            // Steps 8, 9 and 10 build the same op5 layout and differ only in tip text and tip
            // width. A change to the layout has to be made in all three.
            Transform button = this.tableRoot.Find("Player0/Op/op5");
            float radius = button.GetComponent<RectTransform>().sizeDelta.x / 2f - 20f;
            Vector3 maskPos = this.guideEvent.SetCircleMaskAndClick(button, radius);
            this.guideEvent.SetMaskShow(true);
            this.circleUI2.localPosition = maskPos;
            this.ShowCircleUI2Node(true);
            this.tipContentUI.sizeDelta = new Vector2(450f, 120f);
            // Left alignment is set here but not in steps 9 and 10, so those keep whatever
            // alignment tipText already has.
            this.tipText.alignment = TextAnchor.MiddleLeft;
            this.tipText.text = "手牌中有<i><color=#f0521b>相同的牌</color></i>可以爆牌，和牌<i><color=#f0521b>倍率翻倍 </color></i>，和牌后也可以爆牌！";
            Vector3 startPos = new Vector3(maskPos.x, maskPos.y + 350f, 0f);
            Vector3 endPos = new Vector3(maskPos.x, maskPos.y + 150f, 0f);
            this.tipNode.localPosition = startPos;
            this.ShowTipNoe(true);
            this.tipTween = this.tipNode.DOLocalMove(endPos, 0.5f, false).SetEase(Ease.OutQuint).OnComplete(delegate ()
            {
            });
        }

        public void JingXiangAction_9()
        {
            this.CloseAllGuide();
            Transform button = this.tableRoot.Find("Player0/Op/op5");
            float radius = button.GetComponent<RectTransform>().sizeDelta.x / 2f - 20f;
            Vector3 maskPos = this.guideEvent.SetCircleMaskAndClick(button, radius);
            this.guideEvent.SetMaskShow(true);
            this.circleUI2.localPosition = maskPos;
            this.ShowCircleUI2Node(true);
            this.tipContentUI.sizeDelta = new Vector2(400f, 120f);
            this.tipText.text = "再摸到<i><color=#f0521b>相同的牌</color></i> ，继续爆！";
            Vector3 startPos = new Vector3(maskPos.x, maskPos.y + 350f, 0f);
            Vector3 endPos = new Vector3(maskPos.x, maskPos.y + 150f, 0f);
            this.tipNode.localPosition = startPos;
            this.ShowTipNoe(true);
            this.tipTween = this.tipNode.DOLocalMove(endPos, 0.5f, false).SetEase(Ease.OutQuint).OnComplete(delegate ()
            {
            });
        }

        public void JingXiangAction_10()
        {
            this.CloseAllGuide();
            Transform button = this.tableRoot.Find("Player0/Op/op5");
            float radius = button.GetComponent<RectTransform>().sizeDelta.x / 2f - 20f;
            Vector3 maskPos = this.guideEvent.SetCircleMaskAndClick(button, radius);
            this.guideEvent.SetMaskShow(true);
            this.circleUI2.localPosition = maskPos;
            this.ShowCircleUI2Node(true);
            this.tipContentUI.sizeDelta = new Vector2(400f, 120f);
            this.tipText.text = "继续爆！";
            Vector3 startPos = new Vector3(maskPos.x, maskPos.y + 350f, 0f);
            Vector3 endPos = new Vector3(maskPos.x, maskPos.y + 150f, 0f);
            this.tipNode.localPosition = startPos;
            this.ShowTipNoe(true);
            this.tipTween = this.tipNode.DOLocalMove(endPos, 0.5f, false).SetEase(Ease.OutQuint).OnComplete(delegate ()
            {
            });
        }

        public void JingXiangAction_11()
        {
            this.CloseAllGuide();
            Transform card = this.tableRoot.Find("Player0/HandCards").GetChild(0).Find("Panel/Front");
            Rect rect = card.GetComponent<RectTransform>().rect;
            // The trim is 55 here against 54 in step 6, so the rectangle comes out 2 units
            // narrower in total.
            float halfWidth = rect.width / 2f - 55f;
            float halfHeight = rect.height / 2f - 26f;
            // Unlike step 6, the card is registered with a circle of radius 3000 and the mask is
            // then reset to a rectangle, so the click area and the drawn rectangle are set by
            // different calls.
            Vector3 maskPos = this.guideEvent.SetCircleMaskAndClick(card, 3000);
            this.guideEvent.SetMaskShow(true);
            // The anchor is saved for JingXiangAction_11_2, which must therefore run after this
            // step.
            this.lastCardLocalPos = maskPos;
            this.guideEvent.ReSetRectMask(new Vector2(maskPos.x - 32f, maskPos.y + 2f), halfWidth, halfHeight);
            this.fingerNode.localPosition = new Vector3(maskPos.x - 20f, maskPos.y + 50f, 0f);
            this.ShowFingerNoe(true);
            this.tipContentUI.sizeDelta = new Vector2(500f, 120f);
            this.tipText.alignment = TextAnchor.MiddleLeft;
            this.tipText.text = "王牌是癞子牌，打出王牌相当于爆牌，倍率翻倍！";
            this.tipNode.localPosition = new Vector3(maskPos.x, maskPos.y + 150f, 0f);
            this.ShowTipNoe(true);
            this.tipNode.localScale = Vector3.zero;
            this.tipTween = this.tipNode.DOScale(Vector3.one * 1.33f, 0.2f).SetEase(Ease.OutCubic).OnComplete(delegate ()
            {
                this.tipTween = this.tipNode.DOScale(Vector3.one, 0.2f).OnComplete(delegate ()
                {
                });
            });
        }

        public void JingXiangAction_11_2()
        {
            this.CloseAllGuide();
            Transform card = this.tableRoot.Find("Player0/HandCards").GetChild(0).Find("Panel/Front");
            Rect rect = card.GetComponent<RectTransform>().rect;
            float halfWidth = rect.width / 2f - 55f;
            float halfHeight = rect.height / 2f - 26f;
            Vector3 maskPos = this.guideEvent.SetCircleMaskAndClick(card, 3000f);
            this.guideEvent.SetMaskShow(true);
            this.guideEvent.ReSetRectMask(new Vector2(maskPos.x - 32f, maskPos.y + 2f), halfWidth, halfHeight);
            this.fingerNode.localPosition = new Vector3(maskPos.x - 20f, maskPos.y + 50f, 0f);
            this.ShowFingerNoe(true);
            this.tipContentUI.sizeDelta = new Vector2(500f, 120f);
            this.tipText.alignment = TextAnchor.MiddleLeft;
            this.tipText.text = "王牌是癞子牌，打出王牌相当于爆牌，倍率翻倍！";
            // The tip is placed from lastCardLocalPos, the value set by step 11 when it runs last,
            // and does not pop in.
            this.tipNode.localPosition = new Vector3(this.lastCardLocalPos.x, this.lastCardLocalPos.y + 150f, 0f);
            this.ShowTipNoe(true);
        }

        public void JingXiangAction_12()
        {
            this.CloseAllGuide();
            // A circle is registered on the op3 button, the same target that BaiHuaAction_10 uses.
            Transform button = this.tableRoot.Find("Player0/Op/op3");
            float radius = button.GetComponent<RectTransform>().sizeDelta.x / 2f - 20f;
            Vector3 maskPos = this.guideEvent.SetCircleMaskAndClick(button, radius);
            this.guideEvent.SetMaskShow(true);
            this.circleUI2.localPosition = maskPos;
            this.ShowCircleUI2Node(true);
            this.tipContentUI.sizeDelta = new Vector2(500f, 140f);
            this.tipText.alignment = TextAnchor.MiddleLeft;
            this.tipText.text = "今天手气太好了，又摸到J，<i><color=#f0521b>自摸了</color></i>。和牌之后，系统会帮您自动和牌！";
            // The tip is placed directly 150 units above the button and grows in with the same 0.4
            // second two-stage scale pop as step 6.
            this.tipNode.localPosition = new Vector3(maskPos.x, maskPos.y + 150f, 0f);
            this.ShowTipNoe(true);
            this.tipNode.localScale = Vector3.zero;
            this.tipTween = this.tipNode.DOScale(Vector3.one * 1.33f, 0.2f).SetEase(Ease.OutCubic).OnComplete(delegate ()
            {
                this.tipTween = this.tipNode.DOScale(Vector3.one, 0.2f).OnComplete(delegate ()
                {
                });
            });
        }

        /// <summary>
        /// Closes the guide and hands the baihua flow over to the GuideJLGeneralSelectBaiHua coroutine.
        /// </summary>
        public void BaiHuaAction_1()
        {
            this.CloseAllGuide();
            base.StartCoroutine(this.GuideJLGeneralSelectBaiHua());
        }
        public void BaiHuaAction_2()
        {
            this.CloseAllGuide();
            // flowerNextBtn takes the clicks, while the result node only sets the mask size,
            // halved with no trim.
            Transform nextBtn = this.tableRoot.Find("Guide/baihua/flowerNextBtn");
            Vector2 sizeDelta = this.tableRoot.Find("Guide/baihua/result").GetComponent<RectTransform>().sizeDelta;
            float halfWidth = sizeDelta.x / 2f;
            float halfHeight = sizeDelta.y / 2f;
            // The returned position is not used. The bubble and partner are placed at fixed
            // coordinates instead.
            this.guideEvent.SetRectMaskAndClick(nextBtn, halfWidth, halfHeight);
            // The mask is hidden, so this step shows only the bubble and the partner over the
            // table.
            this.guideEvent.SetMaskShow(false);
            this.ShowBubbleTip(true);
            this.SetBubbleTip(new Vector3(-276f, 58f, 0f), "<color=#e83100>“8”会增加到20张</color>，另一数字则被移除", "点击任意位置继续");
            this.ShowContinueUINode(true);
            this.partnerUI.localPosition = new Vector3(-450f, 0f, 0f);
            this.ShowPartnerUINode(true);
            // The lock node is hidden while the step waits for a click, and the listener shows it
            // again when the click comes.
            this.ShowLockNoe(false);
            // Existing listeners are cleared first so handlers added by earlier steps do not also
            // fire on this click.
            this.guideEventBtn.onClick.RemoveAllListeners();
            this.guideEventBtn.onClick.AddListener(delegate ()
            {
                this.ShowLockNoe(true);
                // MSGCONTINUE is sent on every click, because this listener stays until a later
                // step clears guideEventBtn's listeners.
                EventCenter.Instance.SendEvent<int>(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
            });
        }
        public void BaiHuaAction_3()
        {
            this.CloseAllGuide();
            Transform nextBtn = this.tableRoot.Find("Guide/baihua/flowerNextBtn");
            Transform highlight = this.tableRoot.Find("Guide/baihua/cardType");
            Vector2 sizeDelta = highlight.GetComponent<RectTransform>().sizeDelta;
            float halfWidth = sizeDelta.x / 2f;
            float halfHeight = sizeDelta.y / 2f;
            this.guideEvent.SetRectMaskAndClick(nextBtn, halfWidth, halfHeight);
            this.guideEvent.SetMaskShow(true);
            // The click stays on flowerNextBtn, but the visible mask moves to the cardType
            // rectangle of the same size.
            this.guideEvent.ReSetRectMask(highlight, halfWidth, halfHeight);
            this.ShowBubbleTip(true);
            this.SetBubbleTip(new Vector3(122f, -125f, 0f), "根据推荐，我们可以凑<color=#e83100>八攻八克</color>牌型", "点击任意位置继续");
            this.partnerUI.localPosition = new Vector3(-100f, 0f, 0f);
            this.ShowPartnerUINode(true);
            this.ShowLockNoe(false);
            this.guideEventBtn.onClick.RemoveAllListeners();
            this.guideEventBtn.onClick.AddListener(delegate ()
            {
                this.ShowLockNoe(true);
                // GUIDE_NEXT is sent 0.2 seconds after the click. Listeners are removed only when
                // that delay fires, so the button stays live during those 0.2 seconds.
                GameCommon.DelayExecute(0.2f, delegate (object[] _)
                {
                    EventCenter.Instance.SendEvent<int>(UIEventType.UI_TABLEXL_GUIDE_NEXT);
                    this.guideEventBtn.onClick.RemoveAllListeners();
                }, null);
            });
        }
        public void BaiHuaAction_4()
        {
            this.CloseAllGuide();
            // XL_OnClickBack is sent before the zha1 target is looked up.
            EventCenter.Instance.SendEvent<int>(UIEventType.XL_OnClickBack);
            Transform button = this.tableRoot.Find("Player0/Op/op2/zha1");
            // The trim is 10 here instead of 20, so the circle is larger: a 140-wide button gives
            // 60 rather than 50.
            float radius = button.GetComponent<RectTransform>().sizeDelta.x / 2f - 10f;
            Vector3 maskPos = this.guideEvent.SetCircleMaskAndClick(button, radius);
            this.guideEvent.SetMaskShow(true);
            this.circleUI2.localPosition = maskPos;
            this.ShowCircleUI2Node(true);
            this.ShowBubbleTip(true);
            this.SetBubbleTip(new Vector3(-38f, 100f, 0f), "当有<color=#e83100>4张相同牌时</color>，先炸牌，<color=#e83100>炸牌加倍！</color>", "点击“炸”继续");
            this.partnerUI.localPosition = new Vector3(-400f, 0f, 0f);
            this.ShowPartnerUINode(true);
            // Listeners are removed and none are added, so guideEventBtn does nothing during this
            // step. The zha1 button registered through the mask handles the click.
            this.guideEventBtn.onClick.RemoveAllListeners();
        }
        public void BaiHuaAction_5()
        {
            this.CloseAllGuide();
            Transform button = this.tableRoot.Find("Player0/Op/op5");
            // Steps 5 and 6 build the same op5 layout with the same offsets and differ only in the
            // bubble text.
            float radius = button.GetComponent<RectTransform>().sizeDelta.x / 2f - 20f;
            Vector3 maskPos = this.guideEvent.SetCircleMaskAndClick(button, radius);
            this.guideEvent.SetMaskShow(true);
            this.circleUI2.localPosition = maskPos;
            this.ShowCircleUI2Node(true);
            this.ShowBubbleTip(true);
            this.SetBubbleTip(new Vector3(-177f, 100f, 0f), "有和被炸牌<color=#e83100>同数字的牌</color>，可继续爆牌，<color=#e83100>爆牌翻倍！</color>", "点击“爆”继续");
            this.partnerUI.localPosition = new Vector3(-300f, 0f, 0f);
            this.ShowPartnerUINode(true);
        }
        public void BaiHuaAction_6()
        {
            this.CloseAllGuide();
            Transform button = this.tableRoot.Find("Player0/Op/op5");
            float radius = button.GetComponent<RectTransform>().sizeDelta.x / 2f - 20f;
            Vector3 maskPos = this.guideEvent.SetCircleMaskAndClick(button, radius);
            this.guideEvent.SetMaskShow(true);
            this.circleUI2.localPosition = maskPos;
            this.ShowCircleUI2Node(true);
            this.ShowBubbleTip(true);
            this.SetBubbleTip(new Vector3(-177f, 100f, 0f), "爆牌后会再摸牌，<color=#e83100>手牌还有“8”，继续爆！</color>", "点击“爆”继续");
            this.partnerUI.localPosition = new Vector3(-300f, 0f, 0f);
            this.ShowPartnerUINode(true);
        }
        public void BaiHuaAction_7()
        {
            this.CloseAllGuide();
            // Same hand-card target as JingXiangAction_6, with the 54 and 26 trims. The mask is
            // shifted 32 units left with no vertical offset.
            Transform card = this.tableRoot.Find("Player0/HandCards").GetChild(0).Find("Panel/Front");
            Rect rect = card.GetComponent<RectTransform>().rect;
            float halfWidth = rect.width / 2f - 54f;
            float halfHeight = rect.height / 2f - 26f;
            Vector3 maskPos = this.guideEvent.SetRectMaskAndClick(card, halfWidth, halfHeight);
            this.guideEvent.SetMaskShow(true);
            this.guideEvent.ReSetRectMask(new Vector2(maskPos.x - 32f, maskPos.y), halfWidth, halfHeight);
            this.fingerNode.localPosition = new Vector3(maskPos.x - 20f, maskPos.y + 50f, 0f);
            this.ShowFingerNoe(true);
            this.ShowBubbleTip(true);
            this.SetBubbleTip(new Vector3(-391f, -14f, 0f), "<color=#e83100>王牌是万能牌</color>，打出也是爆牌，请双击出牌，再加倍！", "双击王牌继续");
            this.partnerUI.localPosition = new Vector3(-400f, 0f, 0f);
            this.ShowPartnerUINode(true);
        }
        public void BaiHuaAction_8()
        {
            this.CloseAllGuide();
            // The trim is 55 and the mask is lifted 6 units. No SetBubbleTip call is made here, so
            // the bubble shows whatever text and position were last set.
            Transform card = this.tableRoot.Find("Player0/HandCards").GetChild(0).Find("Panel/Front");
            Rect rect = card.GetComponent<RectTransform>().rect;
            float halfWidth = rect.width / 2f - 55f;
            float halfHeight = rect.height / 2f - 26f;
            Vector3 maskPos = this.guideEvent.SetRectMaskAndClick(card, halfWidth, halfHeight);
            this.guideEvent.SetMaskShow(true);
            this.guideEvent.ReSetRectMask(new Vector2(maskPos.x - 32f, maskPos.y + 6f), halfWidth, halfHeight);
            this.fingerNode.localPosition = new Vector3(maskPos.x - 20f, maskPos.y + 50f, 0f);
            this.ShowFingerNoe(true);
            this.ShowBubbleTip(true);
            this.partnerUI.localPosition = new Vector3(-400f, 0f, 0f);
            this.ShowPartnerUINode(true);
        }
        public void BaiHuaAction_9()
        {
            this.CloseAllGuide();
            // The step waits 2 seconds before building anything, so the overlay is empty in the
            // meantime.
            GameCommon.DelayExecute(2f, delegate (object[] obj)
            {
                // BackClick takes the click, while the highlight is ImageBreak, widened by 10 on
                // each side. For example, a 200-wide image gives a half-width of 110.
                Transform backClick = this.tableRoot.Find("BackClick");
                Transform highlight = this.tableRoot.Find("Player0/ImageBreak");
                Vector2 sizeDelta = highlight.GetComponent<RectTransform>().sizeDelta;
                float halfWidth = sizeDelta.x / 2f + 10f;
                float halfHeight = sizeDelta.y / 2f;
                this.guideEvent.SetRectMaskAndClick(backClick, halfWidth, halfHeight);
                this.guideEvent.SetMaskShow(true);
                this.guideEvent.ReSetRectMask(highlight, halfWidth, halfHeight);
                this.ShowBubbleTip(true);
                this.SetBubbleTip(new Vector3(-546f, -150f, 0f), "<color=#e83100>爆王数量达1、3、5张</color>，\n直接破除场次封顶，赢取更多金币！", "点击任意位置继续");
                this.partnerUI.localPosition = new Vector3(150f, -100f, 0f);
                this.ShowPartnerUINode(true);
            }, null);
        }
        public void BaiHuaAction_10()
        {
            this.CloseAllGuide();
            Transform button = this.tableRoot.Find("Player0/Op/op3");
            float radius = button.GetComponent<RectTransform>().sizeDelta.x / 2f - 20f;
            // The circle is registered on op3, trimmed by 20 like the other op buttons.
            Vector3 maskPos = this.guideEvent.SetCircleMaskAndClick(button, radius);
            this.guideEvent.SetMaskShow(true);
            this.circleUI2.localPosition = maskPos;
            this.ShowCircleUI2Node(true);
            this.ShowBubbleTip(true);
            this.SetBubbleTip(new Vector3(-151f, 100f, 0f), "超幸运！集齐了【八攻八克】牌型，自摸胡牌！", "点击“自摸”继续");
            // The partner and bubble use fixed coordinates that are not tied to the button
            // position, so moving op3 in the layout would leave them behind.
            this.partnerUI.localPosition = new Vector3(-300f, 0f, 0f);
            this.ShowPartnerUINode(true);
        }
    }
}
