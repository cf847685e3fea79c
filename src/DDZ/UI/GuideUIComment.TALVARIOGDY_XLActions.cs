/*
 * Steps of an on-table tutorial for several card modes, with each public method drawing one step
 * over the scene found under tableRoot. Most steps start with CloseAllGuide, look up nodes by
 * fixed hierarchy paths, and ask guideEvent to cut a clickable hole in the mask over a card or
 * button. They then place a finger, frame, arrow or text bubble near the position it returns.
 * Steps that want cards chosen fill selectCards and selectCardCount and send
 * SuperGuanEggGuideActionEvents with that list. Explanation steps rebind guideEventBtn so one
 * click sends GuideActionEventsNext or GuideActionEventsCompleted. TALVARIOAction_4 must come
 * before TALVARIOAction_5, because the second destroys the extra finger the first makes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI 
{
    public partial class GuideUIComment : MonoBehaviour
    {
        /// <summary>
        /// Points the player at the play-card button of the group that allows passing, leaves the
        /// dark mask hidden and draws the rectUI2 frame on the button.
        /// </summary>
        public void SuperGuanEggAction_7()
        {
            CloseAllGuide();
            // Two layouts exist, and the vertical one is tried first. Transform.Find returns null
            // for a missing path, so a null here means the other layout is active.
            Transform btnPlayCard = tableRoot.Find("Operatings_vertical/MyPlayer/OpParent/PlayCardCanPassOp/BtnPlayCard");
            if (btnPlayCard == null)
            {
                // If neither path exists, btnPlayCard stays null and is passed on to
                // SetRectMaskAndClick as is.
                btnPlayCard = tableRoot.Find("Operatings/MyPlayer/OpParent/PlayCardCanPassOp/BtnPlayCard");
            }
            // The position returned for the hole is reused as the frame position, so the frame and
            // the clickable area line up.
            Vector3 pos = guideEvent.SetRectMaskAndClick(btnPlayCard);
            guideEvent.SetMaskShow(false);

            rectUI2.localPosition = pos;
            ShowRectUI2Node(true);
        }

        /// <summary>
        /// Selects the first four cards of the first group in the vertical hand for the player and
        /// masks everything but that group.
        /// </summary>
        public void SuperGuanEggAction_8()
        {
            CloseAllGuide();
            List<Transform> rectTransforms = new List<Transform>();
            // The group must have at least four children, or GetChild in the loop throws.
            Transform myHandCard = tableRoot.Find("MyHandCardVertical/0/SuperGuanEggCardGroup(Clone)");
            // The count is set to match the four cards added below, so the receiver of the event
            // can compare it with the list.
            selectCardCount = 4;
            for (int i = 0; i < 4; i++)
            {
                // The card object itself goes into selectCards, while its Panel/Front child is the
                // rectangle used for the click hole.
                selectCards.Add(myHandCard.GetChild(i).gameObject);
                rectTransforms.Add(myHandCard.GetChild(i).Find("Panel/Front"));
            }
            // The four fronts become click targets before ReSetRectMask below replaces the visible
            // hole with one rectangle around the whole group.
            guideEvent.SetRectMaskAndClick(rectTransforms);
            EventCenter.Instance.SendEvent(Area.C1Game.EventType.SuperGuanEggGuideActionEvents, selectCards);
            
            Vector2 pos1 = guideEvent.GetRectTransPos(myHandCard);
            Vector2 sizeDelta = myHandCard.GetComponent<RectTransform>().sizeDelta;
            // Half sizes are used, so the hole extends width and height on each side of its
            // centre. For a 400 by 300 group this gives 194 and 82.
            float width = sizeDelta.x / 2 - 6;
            float height = sizeDelta.y / 2 - 68;
            // The centre is moved 2 right and 60 down from the group position, matching the 68
            // taken off the half height so the hole covers the lower part of the group.
            guideEvent.ReSetRectMask(new Vector2(pos1.x + 2, pos1.y - 60), width, height);
            guideEvent.SetMaskShow(true);
            
            // The finger sits on the group's own position, not on the shifted hole centre.
            fingerNode.localPosition = new Vector3(pos1.x, pos1.y, 0);
            ShowFingerNoe(true);
            
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-276f, 79, 0), "掼蛋中，先出完手牌的玩家为头游，获得头游的一方会赢得本局游戏胜利。打出Q炸赢得本局胜利。","选中“4个Q”继续");
        }

        /// <summary>
        /// Same as SuperGuanEggAction_7, but targets the button group used when passing is not
        /// allowed.
        /// </summary>
        public void SuperGuanEggAction_9()
        {
            CloseAllGuide();
            Transform btnPlayCard = tableRoot.Find("Operatings_vertical/MyPlayer/OpParent/PlayCardCanNotPassOp/BtnPlayCard");
            if (btnPlayCard == null)
            {
                btnPlayCard = tableRoot.Find("Operatings/MyPlayer/OpParent/PlayCardCanNotPassOp/BtnPlayCard");
            }
            
            Vector3 pos = guideEvent.SetRectMaskAndClick(btnPlayCard);
            guideEvent.SetMaskShow(false);

            rectUI2.localPosition = pos;
            ShowRectUI2Node(true);
        }

        /// <summary>
        /// Everything this step shows is built inside the delayed callback; until it runs, only
        /// CloseAllGuide has taken effect.
        /// </summary>
        public void SuperGuanEggAction_10()
        {
            CloseAllGuide();
            // The handle is kept in _timeEvent, unlike the other delayed calls in this file, so
            // the pending callback can be reached later.
            _timeEvent = Timer.DelayCallBack(3f, (obj) =>
            {
                Transform guideClick = tableRoot.Find("GuideClick");
                guideEvent.SetRectMaskAndClick(guideClick);
                guideEvent.SetMaskShow(false);
                
                ShowBubbleTip(true);
                SetBubbleTip(new Vector3(-241f, 10, 0), "当头游决出后，牌局会继续进行，直至任意一方的2名玩家出完手牌。获得头游的玩家队友名次越高，则赢的越多。","点击任意位置继续");
                // Re-enables the return button at the top left as part of this final step of the
                // sequence.
                tableRoot.Find("TopParent/TopLeft/BtnReturn").gameObject.SetActiveEx(true);
            });
        }
        
        /// <summary>
        /// Explanation step with no CloseAllGuide, so whatever the previous step drew stays on
        /// screen under the new bubble and frame.
        /// </summary>
        public void TALVARIOAction_0()
        {
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-260, 245, 0), "<color=#f0521b>5、10、K</color>为分牌，计5、10、10分，出分牌，分池<color=#f0521b>分数累加</color>！","点击任意位置继续");
			// The frame is drawn around the score area at a fixed 204 by 86 size, raised 2 units
			// above its position.
			Transform scoreRoot = tableRoot.Find("CardPile/ScoreRoot");
            Vector3 pos = guideEvent.GetRectTransPos(scoreRoot);
            rectUI.sizeDelta = new Vector2(204, 86);
            rectUI.localPosition = new Vector3(pos.x, pos.y + 2, 0);
            ShowRectUINode(true);
            
            ShowLockNoe(false);
            // Clearing first stops handlers from earlier steps from stacking on the shared button;
            // one click then relocks input and asks for the next step.
            guideEventBtn.onClick.RemoveAllListeners();
            guideEventBtn.onClick.AddListener(() => {
                ShowLockNoe(true);
                EventCenter.Instance.SendEvent(Area.C1Game.EventType.GuideActionEventsNext);
            });
        }

        /// <summary>
        /// Asks the player to tap the card at index 5 of MyHandCard, so the hand must hold at least
        /// six cards.
        /// </summary>
        public void TALVARIOAction_1()
        {
            CloseAllGuide();
            // Only the Panel/Front child is used for geometry; the card object itself is what gets
            // selected.
            Transform card1 = tableRoot.Find("MyHandCard").GetChild(5).Find("Panel/Front");
            Rect rect = card1.GetComponent<RectTransform>().rect;
            // Half the card width less 50 gives a narrow hole over the visible strip of an
            // overlapped card. A 150 wide card gives 25, so the hole is 50 wide.
            float width = rect.width / 2 - 50;
            float height = 126;
            Vector3 pos = guideEvent.SetRectMaskAndClick(card1, width, height);
            // The hole is reset to sit 42 left and 17 up from the returned position, while the
            // finger below uses offsets of -25 and +54 from the same point.
            guideEvent.ReSetRectMask(new Vector2(pos.x - 42, pos.y + 17), width, height);
            guideEvent.SetMaskShow(true);
            
            selectCardCount = 1;
            selectCards.Add(tableRoot.Find("MyHandCard").GetChild(5).gameObject);
            EventCenter.Instance.SendEvent(Area.C1Game.EventType.SuperGuanEggGuideActionEvents, selectCards);
            
            // The finger is placed from the unshifted position returned above.
            fingerNode.localPosition = new Vector3(pos.x - 25, pos.y + 54, 0);
            ShowFingerNoe(true);
            
            guideEventBtn.onClick.RemoveAllListeners();
            
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-255, 113, 0), "<color=#f0521b>同数字</color>可贴牌，无视张数，贴牌<color=#f0521b>分数加倍</color>!","点击“10”继续");
        }

        /// <summary>
        /// Points at the play-card button of the group that allows passing, using only the
        /// non-vertical layout path.
        /// </summary>
        public void TALVARIOAction_2()
        {
            CloseAllGuide();
            Transform btnPlayCard = tableRoot.Find("Operatings/MyPlayer/OpParent/PlayCardCanPassOp/BtnPlayCard");
            Vector3 pos = guideEvent.SetRectMaskAndClick(btnPlayCard);
            guideEvent.SetMaskShow(false);

            rectUI2.localPosition = pos;
            ShowRectUI2Node(true);
        }

        /// <summary>
        /// Explains card ranking and frames the card the left player has just played, chosen by
        /// screen width.
        /// </summary>
        public void TALVARIOAction_3()
        {
            CloseAllGuide();
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-260, 245, 0), "7最大，<color=#f0521b>7＞王＞5＞2＞其他</color>","点击任意位置继续");
            
            // UI需要等打出牌后才显示动画
            Timer.DelayCallBack(0.5f, (obj) =>
            {
                Transform card1 = null;
                // Wide and normal screens keep the left player's played cards under different
                // parents, so the path depends on the screen check.
                if (GameCommon.IsWideScreen())
                {
                    card1 = tableRoot.Find("Operatings/LeftPlayer/outCardList/TALVARIOCardOutPrefab(Clone)/Panel/Front");
                }
                else
                {
                    card1 = tableRoot.Find("Operatings/LeftNormalScreen/LeftPlayer/outCardList/TALVARIOCardOutPrefab(Clone)/Panel/Front");
                }

                // If the played card is not there yet when the delay ends, no frame is drawn and
                // the step still works through the bubble and button.
                if (card1 != null)
                {
                    Vector3 pos = guideEvent.GetRectTransPos(card1);
                    rectUI.sizeDelta = new Vector2(100, 132);
                    rectUI.localPosition = new Vector3(pos.x, pos.y, 0);
                    ShowRectUINode(true);
                }
            });
            
            // The click handler is bound at once, so the player can go on before the delayed frame
            // appears.
            ShowLockNoe(false);
            guideEventBtn.onClick.RemoveAllListeners();
            guideEventBtn.onClick.AddListener(() => {
                ShowLockNoe(true);
                EventCenter.Instance.SendEvent(Area.C1Game.EventType.GuideActionEventsNext);
            });
        }

        /// <summary>
        /// Selects three cards: indices 3 and 4 of the hand, plus index 0 added after the loop.
        /// </summary>
        public void TALVARIOAction_4()
        {
            CloseAllGuide();
            List<Transform> rectTransforms = new List<Transform>();
            Transform myHandCard = tableRoot.Find("MyHandCard");
            selectCardCount = 3;
            // The loop covers only two cards, and the third comes from child 0 below, which is why
            // selectCardCount is 3.
            for (int i = 3; i < 5; i++)
            {
                selectCards.Add(myHandCard.GetChild(i).gameObject);
                rectTransforms.Add(myHandCard.GetChild(i).Find("Panel/Front"));
            }
            
            Vector2 pos1 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(3).Find("Panel/Front"));
            Vector2 pos2 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(4).Find("Panel/Front"));
            // The hole is centred between cards 3 and 4 and moved 42 left. For pos1.x 100 and
            // pos2.x 200 the centre x is 100 + 50 - 42 = 108, and the y is raised by 11.
            Vector2 pos = new Vector2(pos1.x + (pos2.x - pos1.x) / 2 - 42, pos1.y+11);
            float width = 65f;
            float height = 119f;
            
            // Card 0 is added after the positions are taken, so it becomes a click target without
            // moving the main hole.
            rectTransforms.Add(tableRoot.Find("MyHandCard").GetChild(0).Find("Panel/Front"));
            selectCards.Add(tableRoot.Find("MyHandCard").GetChild(0).gameObject);
            
            // All three fronts become click targets before ReSetRectMask narrows the visible hole
            // to the 65 by 119 area between cards 3 and 4.
            guideEvent.SetRectMaskAndClick(rectTransforms);
            guideEvent.ReSetRectMask(pos, width, height);
            guideEvent.SetMaskShow(true);
			EventCenter.Instance.SendEvent(Area.C1Game.EventType.SuperGuanEggGuideActionEvents, selectCards);
            
			// The arrow starts 100 left of card 3 and is 80 wider than the gap between the two
			// cards. A gap of 100 gives a width of 180.
			arrowUI.localPosition = new Vector3(pos1.x - 100, pos1.y, 0);
            arrowUI.sizeDelta = new Vector2(pos2.x - pos1.x + 80, 86);
            ShowArrowUINode(true);

            Transform tempAA = tableRoot.Find("MyHandCard").GetChild(0).Find("Panel/Front");
            Rect tempRect = tempAA.GetComponent<RectTransform>().rect;
            float tempWidth = tempRect.width / 2 - 51;
            float tempHeight = tempRect.height / 2 + 5;
            Vector3 tempPos = guideEvent.GetRectTransPos(tempAA);
            // A second hole is opened over card 0 with the same -41 and +11 shift, so that
            // separate card can also be seen and tapped.
            guideEvent.SetRectMask_Expand(new Vector2(tempPos.x - 41, tempPos.y+11), tempWidth, tempHeight);
            // The copied finger is a child of this object under a fixed name, so TALVARIOAction_5 can
            // find it and destroy it; CloseAllGuide does not remove it here.
            Transform newFingerNode = Object.Instantiate(fingerNode, this.transform);
            // The copy is activated on its own here, since ShowFingerNoe is not used for this
            // finger.
            newFingerNode.name = "tempFingerNode";
            newFingerNode.localPosition = new Vector3(tempPos.x - 25, tempPos.y + 55, 0);
            newFingerNode.gameObject.SetActive(true);
            guideEventBtn.onClick.RemoveAllListeners();
            
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-301, 107, 0), "<color=#f0521b>7不能被贴，癞子可作任意牌</color>，出3个A炸他！出炸弹<color=#f0521b>分数再加倍</color>","");
        }

        /// <summary>
        /// Clears the extra finger from TALVARIOAction_4 and then points at the play-card button.
        /// </summary>
        public void TALVARIOAction_5()
        {
            CloseAllGuide();
            // This removes the extra finger made in TALVARIOAction_4; if it is missing, Find returns
            // null and nothing is destroyed.
            Transform newFingerNode = this.transform.Find("tempFingerNode");
            if (newFingerNode != null)
            {
                GameObject.Destroy(newFingerNode.gameObject);
            }

            // Only the non-vertical layout path is used here, with no fallback. A missing button
            // gives a null Transform.
            Transform btnPlayCard = tableRoot.Find("Operatings/MyPlayer/OpParent/PlayCardCanPassOp/BtnPlayCard");
            // The result is stored as a Vector2, so z is dropped and set to 0 when it is put back
            // into localPosition.
            Vector2 pos = guideEvent.SetRectMaskAndClick(btnPlayCard);
            guideEvent.SetMaskShow(false);

            rectUI2.localPosition = pos;
            ShowRectUI2Node(true);
        }

        /// <summary>
        /// Explanation step with no CloseAllGuide. Its click ends the guide sequence with
        /// GuideActionEventsCompleted instead of moving to the next step.
        /// </summary>
        public void TALVARIOAction_5_2()
        {
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-255, 113, 0), "三家全不要或打完手牌回合结束，即时结算金币！","点击任意位置继续");
			
			ShowLockNoe(false);
            guideEventBtn.onClick.RemoveAllListeners();
            guideEventBtn.onClick.AddListener(() => {
                ShowLockNoe(true);
                EventCenter.Instance.SendEvent(Area.C1Game.EventType.GuideActionEventsCompleted);
            });
        }

        /// <summary>
        /// Explanation step that keeps the previous drawing and moves to the next step on click.
        /// </summary>
        public void TALVARIOAction_6()
        {
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-255, 113, 0), "<color=#f0521b>补满7张手牌</color>，上回合胜者首出，继续战斗！","点击任意位置继续");
			
            ShowLockNoe(false);
            guideEventBtn.onClick.RemoveAllListeners();
            guideEventBtn.onClick.AddListener(() => {
                ShowLockNoe(true);
                EventCenter.Instance.SendEvent(Area.C1Game.EventType.GuideActionEventsNext);
            });
        }

        /// <summary>
        /// Asks the player to drag across hand cards 4 to 6, so the hand needs at least seven
        /// cards.
        /// </summary>
        public void TALVARIOAction_7()
        {
            CloseAllGuide();
            List<Transform> rectTransforms = new List<Transform>();
            Transform myHandCard = tableRoot.Find("MyHandCard");
            selectCardCount = 3;
            for (int i = 4; i < 7; i++)
            {
                selectCards.Add(myHandCard.GetChild(i).gameObject);
                rectTransforms.Add(myHandCard.GetChild(i).Find("Panel/Front"));
            }
            
            guideEvent.SetRectMaskAndClick(rectTransforms);
			EventCenter.Instance.SendEvent(Area.C1Game.EventType.SuperGuanEggGuideActionEvents, selectCards);
            
            Vector2 pos1 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(4).Find("Panel/Front"));
            Vector2 pos2 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(6).Find("Panel/Front"));
            // The centre is midway between the first and last card plus 4, raised by 11. For
            // pos1.x 0 and pos2.x 120 it is 64.
            Vector2 pos = new Vector2(pos1.x + (pos2.x - pos1.x) / 2 + 4, pos1.y+11);
            // The width spans from the first to the last card plus 166 for card size, halved and
            // less 6. For a gap of 120 this is (120 + 166) / 2 - 6 = 137.
            float width = (pos2.x - pos1.x + 166) / 2 - 6;
            float height = 120f;
            guideEvent.ReSetRectMask(new Vector2(pos.x, pos.y), width, height);
            guideEvent.SetMaskShow(true);
            
            arrowUI.localPosition = new Vector3(pos1.x - 100, pos1.y, 0);
            arrowUI.sizeDelta = new Vector2(pos2.x - pos1.x + 80, 86);
            ShowArrowUINode(true);
            
            ///找到最后一张牌，手指从第一张牌滑动到最后一张牌
            isLoopFingerAni = true;
            // The flag is set before the animation starts, and the animation moves the finger
            // between the first and last card positions.
            ShowFingerLoopAni(pos1, pos2);
            ShowFingerNoe(true);
            
            arrowUI.localPosition = new Vector3(pos1.x - 100, pos1.y, 0);
            arrowUI.sizeDelta = new Vector2(pos2.x - pos1.x + 80, 86);
            ShowArrowUINode(true);
            
            guideEventBtn.onClick.RemoveAllListeners();
            
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-255, 113, 0), "请滑动选牌","选中“3张9”继续");
        }
		
		/// <summary>
		/// Points at the play-card button of the group that does not allow passing, using the
		/// non-vertical layout path only.
		/// </summary>
		public void TALVARIOAction_8()
        {
            CloseAllGuide();
            Transform btnPlayCard = tableRoot.Find("Operatings/MyPlayer/OpParent/PlayCardCanNotPassOp/BtnPlayCard");
            Vector2 pos = guideEvent.SetRectMaskAndClick(btnPlayCard);
            guideEvent.SetMaskShow(false);

            rectUI2.localPosition = pos;
            ShowRectUI2Node(true);
        }

        /// <summary>
        /// Explanation step that clears the screen, shows the bomb ranking bubble and moves to the
        /// next step on click.
        /// </summary>
        public void TALVARIOAction_9()
        {
            CloseAllGuide();
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-301, 107, 0), "<color=#f0521b>四星炸＞王炸＞三星炸</color>","点击任意位置继续");
			
            ShowLockNoe(false);
            guideEventBtn.onClick.RemoveAllListeners();
            guideEventBtn.onClick.AddListener(() => {
                ShowLockNoe(true);
                EventCenter.Instance.SendEvent(Area.C1Game.EventType.GuideActionEventsNext);
            });
        }

        /// <summary>
        /// Asks the player to tap the card at index 3, which needs a hand of at least four cards.
        /// </summary>
        public void TALVARIOAction_10()
        {
            CloseAllGuide();
            Transform card1 = tableRoot.Find("MyHandCard").GetChild(3).Find("Panel/Front");
            Rect rect = card1.GetComponent<RectTransform>().rect;
            // Half width less 5 gives a nearly full card hole, unlike the -50 used in TALVARIOAction_1.
            float width = rect.width / 2 - 5;
            float height = 126;
            Vector3 pos = guideEvent.SetRectMaskAndClick(card1, width, height);
            // Here the hole moves only 3 right and 17 up, because the wider width already covers
            // most of the card.
            guideEvent.ReSetRectMask(new Vector2(pos.x + 3, pos.y + 17), width, height);
            guideEvent.SetMaskShow(true);
            
            selectCardCount = 1;
            selectCards.Add(tableRoot.Find("MyHandCard").GetChild(3).gameObject);
            EventCenter.Instance.SendEvent(Area.C1Game.EventType.SuperGuanEggGuideActionEvents, selectCards);
            
            fingerNode.localPosition = new Vector3(pos.x, pos.y + 50, 0);
            ShowFingerNoe(true);
            
            guideEventBtn.onClick.RemoveAllListeners();
            
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-300, 27, 0), "<color=#f0521b>炸弹也可以被贴</color>，贴他！","点击“2”继续");
        }
		
		/// <summary>
		/// Points at the play-card button of the group that allows passing, using the non-vertical
		/// layout path.
		/// </summary>
		public void TALVARIOAction_11()
        {
            CloseAllGuide();
            Transform btnPlayCard = tableRoot.Find("Operatings/MyPlayer/OpParent/PlayCardCanPassOp/BtnPlayCard");
            Vector2 pos = guideEvent.SetRectMaskAndClick(btnPlayCard);
            guideEvent.SetMaskShow(false);

            rectUI2.localPosition = pos;
            ShowRectUI2Node(true);
        }
		
		/// <summary>
		/// Explanation step with no CloseAllGuide. Its click completes the guide sequence.
		/// </summary>
		public void TALVARIOAction_12()
        {
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-270, 170, 0), "恭喜你收割全场，三家破产，直接结束战斗！","点击任意位置继续");
			
            ShowLockNoe(false);
            guideEventBtn.onClick.RemoveAllListeners();
            guideEventBtn.onClick.AddListener(() => {
                ShowLockNoe(true);
                EventCenter.Instance.SendEvent(Area.C1Game.EventType.GuideActionEventsCompleted);
            });
        }
        
        /// <summary>
        /// Unlike the other steps, this one sets nothing up directly and gives all drawing to the
        /// coroutine.
        /// </summary>
        public void GDY_XLAction_1()
        {
            CloseAllGuide();

            // The work of this step is done in the GuideMuscleInCommon coroutine, so it runs on this MonoBehaviour
            // and stops if the object is disabled.
            StartCoroutine(GuideMuscleInCommon());
        }
        
        /// <summary>
        /// Points at the play-card button of the group that allows passing and frames it with
        /// rectUI2.
        /// </summary>
        public void GDY_XLAction_2()
        {
            CloseAllGuide();
            Transform btnPlayCard = tableRoot.Find("Operatings/MyPlayer/OpParent/PlayCardCanPassOp/BtnPlayCard");
            Vector3 pos = guideEvent.SetRectMaskAndClick(btnPlayCard);
            guideEvent.SetMaskShow(false);

            rectUI2.localPosition = pos;
            ShowRectUI2Node(true);
        }

        /// <summary>
        /// Frames the first card the opposite player has played and completes the sequence on
        /// click.
        /// </summary>
        public void GDY_XLAction_3()
        {
            CloseAllGuide();
            Transform card1 = null;
            // Wide and normal screens keep the opposite player's played cards under different
            // parents. The outCardList must have at least one child.
            if (GameCommon.IsWideScreen())
            {
                card1 = tableRoot.Find("Operatings/OppositePlayer/outCardList").GetChild(0).Find("Panel/Front");
            }
            else
            {
                card1 = tableRoot.Find("Operatings/OppositeNormalScreen/OppositePlayer/outCardList").GetChild(0).Find("Panel/Front");
            }
            
            // The mask is shown before the hole is set, and the bubble is placed while the mask is
            // already on.
            guideEvent.SetMaskShow(true);
            
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-278, 77, 0), "<color=#e83100>【2】最大</color>，可压所有牌","点击任意位置继续");
            
            Vector2 sizeDelta = card1.GetComponent<RectTransform>().sizeDelta;
            Vector3 localScale = card1.localScale;
            // The half size is multiplied by the card's own scale and its grandparent's scale, so
            // the hole matches the card as drawn. A 160 wide card at scale 1 under a 0.5
            // grandparent gives 80 * 1 * 0.5 - 5 = 35.
            float width = sizeDelta.x / 2 * localScale.x * card1.parent.parent.localScale.x - 5;
            float height = sizeDelta.y / 2 * localScale.y * card1.parent.parent.localScale.y - 7;
            guideEvent.SetRectMaskAndClick(card1);
            
            // The click hole comes from the card itself, and the visible hole is then reset to the
            // scaled size on the card's position.
            Vector2 pos = guideEvent.GetRectTransPos(card1);
            guideEvent.ReSetRectMask(pos, width, height);
            
            guideEventBtn.onClick.RemoveAllListeners();
            guideEventBtn.onClick.AddListener(() => {
                ShowLockNoe(true);
                EventCenter.Instance.SendEvent(Area.C1Game.EventType.GuideActionEventsCompleted);
            });
        }

        /// <summary>
        /// Explanation step whose click completes the sequence. Input is not unlocked here.
        /// </summary>
        public void GDY_XLAction_4()
        {
            CloseAllGuide();
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-278, 77, 0), "没人接着压，<color=#e83100>马上结算金币！</color>","点击任意位置继续");
            
            guideEventBtn.onClick.RemoveAllListeners();
            guideEventBtn.onClick.AddListener(() => {
                ShowLockNoe(true);
                EventCenter.Instance.SendEvent(Area.C1Game.EventType.GuideActionEventsCompleted);
            });
        }

        /// <summary>
        /// Highlights both the card pile back and the whole hand, then completes the sequence on
        /// click.
        /// </summary>
        public void GDY_XLAction_5()
        {
            CloseAllGuide();
            Transform blueBack = tableRoot.Find("CardPile/BlueBack");
            Vector2 sizeDelta = blueBack.GetComponent<RectTransform>().sizeDelta;
            float width = sizeDelta.x / 2;
            float height = sizeDelta.y / 2;
            // The first hole uses the pile's full half sizes with no margin.
            guideEvent.SetRectMask_Expand(blueBack, width, height);
            guideEvent.SetMaskShow(true);

            Transform myHandCard = tableRoot.Find("MyHandCard");
            Vector2 pos1 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(0).Find("Panel/Front"));
            // The last card is found with childCount - 1, so the hole follows the hand whatever
            // its size. An empty hand would make GetChild(-1) throw.
            Vector2 pos2 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(myHandCard.childCount - 1).Find("Panel/Front"));
            Vector2 pos = new Vector2(pos1.x + (pos2.x - pos1.x) / 2 + 4, pos1.y);
            // Same span formula as TALVARIOAction_7, but 110 high and with no vertical shift,
            // since it covers the whole hand.
            float width1 = (pos2.x - pos1.x + 166) / 2 - 6;
            float height1 = 110f;
            guideEvent.SetRectMask_Expand(new Vector2(pos.x, pos.y), width1, height1);
            guideEvent.SetMaskShow(true);
            
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-278, 77, 0), "使用两副牌，<color=#e83100>每次补2张</color>，炸弹更多更长！","点击任意位置继续");
            
			ShowLockNoe(false);
            guideEventBtn.onClick.RemoveAllListeners();
            guideEventBtn.onClick.AddListener(() => {
                ShowLockNoe(true);
                EventCenter.Instance.SendEvent(Area.C1Game.EventType.GuideActionEventsCompleted);
            });
        }

        public void GDY_XLAction_6()
        {
            CloseAllGuide();
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-278, 77, 0), "打出<color=#e83100>炸弹马上结算</color>，收金币抢福袋！","点击任意位置继续");
			
            ShowLockNoe(false);
            guideEventBtn.onClick.RemoveAllListeners();
            guideEventBtn.onClick.AddListener(() => {
                ShowLockNoe(true);
                EventCenter.Instance.SendEvent(Area.C1Game.EventType.GuideActionEventsCompleted);
            });
        }

        /// <summary>
        /// Asks the player to select hand cards 3 to 5 and masks everything except that run.
        /// </summary>
        public void GDY_XLAction_7()
        {
            CloseAllGuide();
            List<Transform> rectTransforms = new List<Transform>();
            Transform myHandCard = tableRoot.Find("MyHandCard");
            // The hand must have at least six children for this loop and the index 5 lookups
            // below.
            for (int i = 3; i < 6; i++)
            {
                selectCards.Add(myHandCard.GetChild(i).gameObject);
                rectTransforms.Add(myHandCard.GetChild(i).Find("Panel/Front"));
            }
            
            guideEvent.SetRectMaskAndClick(rectTransforms);
            Vector2 pos1 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(3).Find("Panel/Front"));
            Vector2 pos2 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(5).Find("Panel/Front"));
            // The hole is centred between cards 3 and 5 plus 4 and raised 11, using the same span
            // formula as TALVARIOAction_7.
            Vector2 pos = new Vector2(pos1.x + (pos2.x - pos1.x) / 2 + 4, pos1.y+11);
            float width = (pos2.x - pos1.x + 166) / 2 - 6;
            float height = 120f;
            guideEvent.ReSetRectMask(new Vector2(pos.x, pos.y), width, height);
            guideEvent.SetMaskShow(true);
            
            // Set after the mask work and just before the event, so the receiver sees the count
            // with the list.
            selectCardCount = 3;
            selectCards.Add(tableRoot.Find("MyHandCard").GetChild(3).gameObject);
            selectCards.Add(tableRoot.Find("MyHandCard").GetChild(4).gameObject);
            selectCards.Add(tableRoot.Find("MyHandCard").GetChild(5).gameObject);
            EventCenter.Instance.SendEvent(Area.C1Game.EventType.SuperGuanEggGuideActionEvents, selectCards);
            
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-278, 77, 0), "出【3张J】炸他！","选中“3张J”继续");
			
			ShowLockNoe(false);
            guideEventBtn.onClick.RemoveAllListeners();
        }
        
        /// <summary>
        /// Points at the play-card button of the group that allows passing and adds a small text
        /// tip above it with a pop-in animation.
        /// </summary>
        public void GDY_XLAction_7_1()
        {
            CloseAllGuide();
            Transform btnPlayCard = tableRoot.Find("Operatings/MyPlayer/OpParent/PlayCardCanPassOp/BtnPlayCard");
            Vector3 pos = guideEvent.SetRectMaskAndClick(btnPlayCard);
            guideEvent.SetMaskShow(false);

            rectUI2.localPosition = pos;
            ShowRectUI2Node(true);
            
            // The tip box is sized and its text centred before the node is placed 100 units above
            // the button.
            tipContentUI.sizeDelta = new Vector2(280, 80);
            tipText.alignment = TextAnchor.MiddleCenter;
            tipText.text = "点击【出牌】";
            tipNode.localPosition = new Vector3(pos.x, pos.y + 100, 0);
            ShowTipNoe(false);

            // Starting from zero scale makes the tip grow from nothing on the first tween.
            tipNode.localScale = Vector3.zero;
            // The tip grows to 1.33 times over 0.2 seconds with OutCubic, then settles back to 1
            // over another 0.2 seconds. tipTween is reassigned so it always holds the tween that
            // is running.
            tipTween = tipNode.DOScale(Vector3.one * 1.33f, 0.2f).SetEase(Ease.OutCubic).OnComplete(()=> {
                tipTween = tipNode.DOScale(Vector3.one, 0.2f).OnComplete(() => { });
            });
        }

        /// <summary>
        /// Explanation step whose click completes the sequence.
        /// </summary>
        public void GDY_XLAction_8()
        {
            CloseAllGuide();
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-278, 77, 0), "二轮炸，<color=#e83100>赢金币再加倍</color>！","点击任意位置继续");
            
            ShowLockNoe(false);
            guideEventBtn.onClick.RemoveAllListeners();
            guideEventBtn.onClick.AddListener(() => {
                ShowLockNoe(true);
                EventCenter.Instance.SendEvent(Area.C1Game.EventType.GuideActionEventsCompleted);
            });
        }

        /// <summary>
        /// Explains the refill rule and highlights the whole hand, then moves to the next step on
        /// click.
        /// </summary>
        public void GDY_XLAction_9()
        {
            CloseAllGuide();
            ShowBubbleTip(true);
            SetBubbleTip(new Vector3(-278, 77, 0), "<color=#e83100>玩家越少，补牌越多</color>，加速战斗！","点击任意位置继续");
            guideEvent.SetMaskShow(true);
            
            // Same whole-hand span as GDY_XLAction_5, with the centre 4 right of the midpoint and
            // a half height of 110. An empty hand would throw at GetChild(-1).
            Transform myHandCard = tableRoot.Find("MyHandCard");
            Vector2 pos1 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(0).Find("Panel/Front"));
            Vector2 pos2 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(myHandCard.childCount - 1).Find("Panel/Front"));
            Vector2 pos = new Vector2(pos1.x + (pos2.x - pos1.x) / 2 + 4, pos1.y);
            float width = (pos2.x - pos1.x + 166) / 2 - 6;
            float height = 110f;
            guideEvent.SetRectMask_Expand(new Vector2(pos.x, pos.y), width, height);
            
            ShowLockNoe(false);
            guideEventBtn.onClick.RemoveAllListeners();
            guideEventBtn.onClick.AddListener(() => {
                ShowLockNoe(true);
                EventCenter.Instance.SendEvent(Area.C1Game.EventType.GuideActionEventsNext);
            });
        }
    }
}
