/*
 * Drives the scripted tutorial steps of two guided hands, the BaBao sequence and the DuoBao
 * sequence, with one public method per step. Each step first calls CloseAllGuide, then finds a
 * target under tableRoot or uiRoot by hierarchy path and asks guideEvent to cut a circular or
 * rectangular mask around it. Highlight frames, the finger and the tip are then placed relative to
 * the centre that guideEvent returns. BaBao steps show text with SetBubbleTip, while DuoBao steps
 * fill tipText and animate tipNode with DOTween, keeping the latest tween in tipTween. A step
 * advances by sending UI_TABLEXL_GUIDE_NEXT or UI_TABLEXL_GUIDE_MSGCONTINUE through EventCenter,
 * either from a guideEventBtn tap or from a Timer callback kept in _timeEvent; the other steps
 * wait for the player to act on the highlighted control.
 */
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
	public partial class GuideUIComment : MonoBehaviour
	{
		/// <summary>
		/// Shows the bubble and waits for a tap anywhere on guideEventBtn. The lock node is hidden
		/// while waiting and shown again just before the step sends UI_TABLEXL_GUIDE_NEXT.
		/// </summary>
		public void BaBaoAction_5()
		{
            CloseAllGuide();

            ShowBubbleTip(true);
			SetBubbleTip(new Vector3(-230f, 50f, 0f), "手气不错，<i><color=#f0521b>打出6</color></i>就听牌了，牌型为“<i><color=#f0521b>五湖四海</color></i>”！", "点击任意位置继续");
			ShowLockNoe(false);


			// Clearing first keeps only this step's handler. Without it, handlers left by earlier
			// steps would also run, and one tap could send more than one event.
			guideEventBtn.onClick.RemoveAllListeners();


            guideEventBtn.onClick.AddListener(() =>
			{
				ShowLockNoe(true);
				//手动出一张牌
				EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_NEXT);
			});	
        }

		//6.点击牌出牌
		public void BaBaoAction_6()
		{

            //清理所有遮罩
            CloseAllGuide();

			//取高亮牌的中心坐标
			Transform cardNode0 = tableRoot.Find("Player0/HandCards").GetChild(0).Find("Panel/Front");

			//取牌的宽高
			Rect cardSize = cardNode0.GetComponent<RectTransform>().rect;


			// The mask is inset from the card's half-size. For example, a 150 by 200 card gives a
			// half-width of 75 − 55 = 20 and a half-height of 100 − 26 = 74. GetChild(0) throws if
			// the hand has no cards, and Find returns null if the path is missing, so these lines
			// need the hand to be populated.
			float radius = (cardSize.width / 2) - 55;
			float height = (cardSize.height / 2) - 26;


			Vector3 otherPos = guideEvent.SetRectMaskAndClick(cardNode0, radius, height); //居中
			guideEvent.SetMaskShow(true); //打开蒙版
			// Stored so that later steps can reuse this card's position.
			lastCardLocalPos = otherPos;
			// The rectangle is moved 32 left and 2 up from the returned centre. The finger below
			// uses the same centre, 20 left and 50 up, so both stay tied to the card.
			guideEvent.ReSetRectMask(new Vector2(otherPos.x - 32, otherPos.y + 2), radius, height);

			fingerNode.localPosition = new Vector3(otherPos.x - 20, otherPos.y + 50, 0f);
			ShowFingerNoe(true);

			//清除手动点击缓存
			guideEventBtn.onClick.RemoveAllListeners();

			//显示手指气泡
			ShowBubbleTip(true);
			// The listeners were cleared above, so a tap on guideEventBtn does nothing in this
			// step. The prompt asks for a double-click on the 6, so progress depends on that card
			// being played.
			SetBubbleTip(new Vector3(-520f, -57, 0.0f), "<i><color=#f0521b>双击出牌</color></i>，坐等和牌！", "双击“6”继续");





        }

		/// <summary>
		/// 剧本3的出牌2
		/// </summary>
		public void BaBaoAction_6_2()
		{

            //清理所有遮罩
            CloseAllGuide();

			//取高亮牌的中心坐标
			Transform cardNode0 = tableRoot.Find("Player0/HandCards").GetChild(0).Find("Panel/Front");

			//取牌的宽高
			Rect cardSize = cardNode0.GetComponent<RectTransform>().rect;


			// Uses the same inset as BaBaoAction_6, but this repeat does not update
			// lastCardLocalPos.
			float radius = (cardSize.width / 2) - 55;
			float height = (cardSize.height / 2) - 26;


			Vector3 otherPos = guideEvent.SetRectMaskAndClick(cardNode0, radius, height); //居中
			guideEvent.SetMaskShow(true); //打开蒙版

			// The rectangle is lifted 6 here instead of 2, with the same 32 shift to the left.
			guideEvent.ReSetRectMask(new Vector2(otherPos.x - 32, otherPos.y + 6), radius, height);

			fingerNode.localPosition = new Vector3(otherPos.x - 20, otherPos.y + 50, 0f);
			// This step sets no bubble text or position of its own before showing the bubble.
			ShowFingerNoe(true);

            //显示手指气泡
            ShowBubbleTip(true);
        }

		//7.点击和牌 
		public void BaBaoAction_7()
		{
            //清理所有遮罩
            CloseAllGuide();

			//圆形框选中和牌
			Transform button = tableRoot.Find("BottomParent/RightCorner/btn_winHint");
			// A 100-wide button gives a circle radius of 100/2 − 10 = 40. circleUI is moved onto
			// the returned centre so the frame and the cutout coincide.
			float radius = (button.GetComponent<RectTransform>().sizeDelta.x / 2) - 10;
			Vector3 otherPos = guideEvent.SetCircleMaskAndClick(button, radius); //居中
			guideEvent.SetMaskShow(true); //打开蒙版

			circleUI.localPosition = otherPos;
			ShowCircleUINode(true);



			//显示手指气泡
			ShowBubbleTip(true);
			SetBubbleTip(new Vector3(100f, -225f, 0f), "点击此处查看和牌收益", "点击“和”继续");





        }


		/// <summary>
		/// 剧本3的和牌
		/// </summary>
		public void BaBaoAction_8()
		{
			CloseAllGuide();
			//选中黑色遮罩
			Transform backClick = tableRoot.Find("BackClick");

			Transform tipTransform = tableRoot.Find("Guide/hintTip");

			Vector2 tipSize = tipTransform.GetComponent<RectTransform>().sizeDelta;

			float radius = (tipSize.x / 2) - 10;
			float height = (tipSize.y / 2) - 10;

			// The rectangle is first anchored on BackClick, sized from half of hintTip minus 10
			// each way; for example, 400 by 200 gives 190 by 90. The two ReSetRectMask calls below
			// then move it onto hintTip and lift it 4 above the centre the first of them returns.
			Vector3 otherPos1 = guideEvent.SetRectMaskAndClick(backClick, radius, height); //居中

			guideEvent.SetMaskShow(true); //打开蒙版

			//选中遮罩
			Vector3 otherPos = guideEvent.ReSetRectMask(tipTransform, radius, height);

			otherPos = guideEvent.ReSetRectMask(new Vector3(otherPos.x, otherPos.y + 4), radius, height);


			//手势需要挪位置
			rectUI.sizeDelta = tipSize;
			// rectUI takes hintTip's full size and the final mask centre, so the frame outlines
			// the open area.
			rectUI.localPosition = otherPos;
			ShowRectUINode(true);


			// The finger sits 360 right and 140 down from the tip centre, and the continue label
			// sits 10 lower still. No click handler is bound in this step.
			fingerNode.localPosition = new Vector3(otherPos.x + 360, otherPos.y - 140, 0f);
			ShowFingerNoe(true);


			continueUI.localPosition = new Vector3(otherPos.x + 360, otherPos.y - 150, 0);
			ShowContinueUINode(true);



		}




		/// <summary>
		/// 引导出牌
		/// </summary>
		public void BaBaoAction_9()
		{
            //清理所有遮罩
            CloseAllGuide();

			//取高亮牌的中心坐标
			Transform cardNode0 = tableRoot.Find("Player0/Op/op2/zha1");
			// The circle radius is half the zha1 button's width less 20; for example, 120 wide
			// gives 40. circleUI2, rather than circleUI, frames it.
			float radius = (cardNode0.GetComponent<RectTransform>().sizeDelta.x / 2) - 20;


			Vector3 otherPos = guideEvent.SetCircleMaskAndClick(cardNode0, radius); //居中
			guideEvent.SetMaskShow(true); //打开蒙版

			circleUI2.localPosition = otherPos;
			ShowCircleUI2Node(true);


			//显示手指气泡
			ShowBubbleTip(true);
			SetBubbleTip(new Vector3(-10f, 75f, 0), "<i><color=#f0521b>4张</color></i>相同的牌可炸，炸牌可<i><color=#f0521b>翻倍</color></i>，赢的<i><color=#f0521b>更多</color></i>！", "点击“炸”继续");
		}


		//出牌 出5
		public void BaBaoAction_10()
		{

			//清理所有遮罩
			CloseAllGuide();

			//取高亮牌的中心坐标
			Transform cardNode0 = tableRoot.Find("Player0/HandCards").GetChild(4).Find("Panel/Front");
			Rect cardSize = cardNode0.GetComponent<RectTransform>().rect;
			float radius = (cardSize.width / 2) - 20;
			float height = (cardSize.height / 2) - 26;

			// The circle call uses a fixed 3000 instead of a radius taken from the card. Its
			// returned centre drives the rectangle, the finger and lastCardLocalPos. The
			// rectangle's half-sizes come from the fifth card (child index 4), inset by 20 and 26,
			// so a 150 by 200 card gives 55 by 74.
			Vector3 otherPos = guideEvent.SetCircleMaskAndClick(cardNode0, 3000); //居中
			guideEvent.SetMaskShow(true); //打开蒙版
			lastCardLocalPos = otherPos;
			//与选项y坐标一致
			guideEvent.ReSetRectMask(new Vector2(otherPos.x + 2, otherPos.y + 2), radius, height);

			// The finger sits 15 right and 50 up from the card centre.
			fingerNode.localPosition = new Vector3(otherPos.x + 15, otherPos.y + 50, 0f);


			ShowFingerNoe(true);


			//显示手指气泡
			ShowBubbleTip(true);
			// Same double-click prompt as the step for the 6, with the bubble placed further right
			// and asking for the 5.
			SetBubbleTip(new Vector3(-203f, -57, 0.0f), "<i><color=#f0521b>双击出牌</color></i>，坐等和牌！", "双击“5”继续");



        }

		/// <summary>
		/// A repeat of BaBaoAction_10 that leaves lastCardLocalPos untouched, lifts the rectangle 6
		/// instead of 2, and sets no bubble text of its own.
		/// </summary>
		public void BaBaoAction_10_2()
		{

			//清理所有遮罩
			CloseAllGuide();

			//取高亮牌的中心坐标
			Transform cardNode0 = tableRoot.Find("Player0/HandCards").GetChild(4).Find("Panel/Front");
			Rect cardSize = cardNode0.GetComponent<RectTransform>().rect;
			float radius = (cardSize.width / 2) - 20;
			float height = (cardSize.height / 2) - 26;

			Vector3 otherPos = guideEvent.SetCircleMaskAndClick(cardNode0, 3000); //居中
			guideEvent.SetMaskShow(true); //打开蒙版
			//与选项y坐标一致
			guideEvent.ReSetRectMask(new Vector2(otherPos.x + 2, otherPos.y+6), radius, height);

			fingerNode.localPosition = new Vector3(otherPos.x + 15, otherPos.y + 50, 0f);
			ShowFingerNoe(true);


			//显示手指气泡
			ShowBubbleTip(true);
		}

        /// <summary>
        /// Highlights op4 with circleUI2 and waits for the player to press it. Nothing here binds a
        /// handler or starts a timer.
        /// </summary>
        public void BaBaoAction_11()
		{


            //清理所有遮罩
            CloseAllGuide();
			Transform button = tableRoot.Find("Player0/Op/op4");
			// For example, a 140-wide op4 button gives a radius of 70 − 20 = 50.
			float radius = (button.GetComponent<RectTransform>().sizeDelta.x / 2) - 20;
			Vector3 otherPos = guideEvent.SetCircleMaskAndClick(button, radius); //居中
			guideEvent.SetMaskShow(true); //打开蒙版

			circleUI2.localPosition = otherPos;
			ShowCircleUI2Node(true);




			//显示手指气泡
			ShowBubbleTip(true);
			SetBubbleTip(new Vector3(-161f, 92f, 0.0f), "点击和牌", "点击“和”继续");



        }




		/// <summary>
		/// The whole step runs after a delay of 3 through Timer. The handle goes into _timeEvent,
		/// replacing any handle stored there earlier.
		/// </summary>
		public void BaBaoAction_12()
        {
			_timeEvent = Timer.DelayCallBack(3, (obj) => {
                //清理所有遮罩
                CloseAllGuide();
				Transform button = tableRoot;
				float radius = (button.GetComponent<RectTransform>().sizeDelta.x / 2) - 20;
				// The mask is centred on tableRoot itself, with a radius from its width; for
				// example, 1920 wide gives 940. SetMaskShow is not called here, and the bubble
				// uses a fixed position rather than the returned centre.
				Vector3 otherPos = guideEvent.SetCircleMaskAndClick(button, radius); //居中

				//显示气泡
				ShowBubbleTip(true);
				SetBubbleTip(new Vector3(-230f, 50f, 0f), "今天手气太好了，又摸到5， <i><color=#f0521b>自摸了</color></i>。\n和牌之后，系统会帮您自动和牌！", "点击任意位置继续");
				ShowLockNoe(false);

				//绑定响应
				guideEventBtn.onClick.RemoveAllListeners();
				// Same tap-to-continue pattern as BaBaoAction_5, but the event sent is
				// UI_TABLEXL_GUIDE_MSGCONTINUE.
				guideEventBtn.onClick.AddListener(() =>
				{
					ShowLockNoe(true);
					EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
				});	
            });
        }









        /// <summary>
        /// 剧本 4 和牌初体验
        /// </summary>
        public void DuoBaoAction_0()
		{
			CloseAllGuide();
			//选下一步
			Transform nextButton = tableRoot.Find("Guide/duobao/duobaoNextBtn");

			//选遮罩
			Transform tipTransform = tableRoot.Find("Guide/duobao/duobaoTip");
			Vector2 tipSize = tipTransform.GetComponent<RectTransform>().sizeDelta;

			float radius = (tipSize.x / 2) - 10;
			float height = (tipSize.y / 2) - 10;

			// The rectangle is anchored on duobaoNextBtn but sized from duobaoTip, inset 10 each
			// way. For example, a 600 by 300 tip gives half-sizes of 290 and 140.
			Vector3 otherPos = guideEvent.SetRectMaskAndClick(nextButton, radius, height); //居中



			guideEvent.SetMaskShow(true); //打开蒙版

			// The mask and rectUI are both moved 60 up from the button centre, so the cutout and
			// the frame line up. otherPos itself stays at the button and is used to place the tip,
			// the finger and the continue label.
			Vector3 otherPos1 = guideEvent.ReSetRectMask(new Vector2(otherPos.x, otherPos.y + 60), radius, height);

			//手势需要挪位置
			rectUI.sizeDelta = tipSize;
			rectUI.localPosition = new Vector3(otherPos.x, otherPos.y + 60, 0f);
			ShowRectUINode(true);


			tipContentUI.sizeDelta = new Vector2(380, 140);
			tipText.alignment = TextAnchor.MiddleLeft;
			tipText.text = "和牌时手牌中宝牌数量越多,倍率越大，赢的越多!";
			// The tip slides up 200 units over 0.5 seconds with OutQuint easing. For example, with
			// the button at y 0, it moves from −380 to −180.
			Vector3 startPos = new Vector3(otherPos.x, otherPos.y - 380);
			Vector3 endPos = new Vector3(otherPos.x, otherPos.y - 180);
			tipNode.localPosition = startPos;
			ShowTipNoe(true);
			tipTween = tipNode.DOLocalMove(endPos, 0.5f).SetEase(Ease.OutQuint).OnComplete(() =>
			{

			});

			// The finger and the continue label use the same offsets as the hintTip steps: 360
			// right, and 140 or 150 down.
			fingerNode.localPosition = new Vector3(otherPos.x + 360, otherPos.y - 140, 0f);
			ShowFingerNoe(true);


			continueUI.localPosition = new Vector3(otherPos.x + 360, otherPos.y - 150, 0f);
			ShowContinueUINode(true);



		}


		/// <summary>
		/// 剧本 3 凑牌引导 出2 探听凤凰胡
		/// </summary>
		public void DuoBaoAction_1()
		{
			CloseAllGuide();

			// No mask is cut in this step. The tip alone slides from y −250 to −50 at x 0.
			tipContentUI.sizeDelta = new Vector2(600, 120);
			tipText.text = "手牌很棒，只差一步就可以凑成一个较大牌型！";
			Vector3 startPos = new Vector3(0, -250);
			Vector3 endPos = new Vector3(0, -50);
			tipNode.localPosition = startPos;
			ShowTipNoe(true);
			tipTween = tipNode.DOLocalMove(endPos, 0.5f).SetEase(Ease.OutQuint).OnComplete(() =>
			{

			});






            // The lock node is shown, and after a delay of 3, UI_TABLEXL_GUIDE_NEXT is sent
            // without any player input.
            ShowLockNoe(true);
			_timeEvent = Timer.DelayCallBack(3, (obj) => {
				EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_NEXT);
			});
		}


		/// <summary>
		/// 剧本 3 打开探听
		/// </summary>
		public void DuoBaoAction_2()
		{
			CloseAllGuide();

			Transform button = tableRoot.Find("TopParent/btn_beilv");
			// For example, a 100-wide btn_beilv gives a radius of 30.
			float radius = (button.GetComponent<RectTransform>().sizeDelta.x / 2) - 20;
			Vector3 otherPos = guideEvent.SetCircleMaskAndClick(button, radius); //居中
			guideEvent.SetMaskShow(true); //打开蒙版


			circleUI.localPosition = otherPos;
			ShowCircleUINode(true);

			tipContentUI.sizeDelta = new Vector2(270, 80);
			tipText.text = "可快速查看牌型";
			// The tip slides right by 240 at a fixed 150 below the button, from x −220 to +20
			// relative to the button's centre.
			Vector3 startPos = new Vector3(otherPos.x - 220, otherPos.y - 150);
			Vector3 endPos = new Vector3(otherPos.x + 20, otherPos.y - 150);
			tipNode.localPosition = startPos;
			ShowTipNoe(true);
			tipTween = tipNode.DOLocalMove(endPos, 0.5f).SetEase(Ease.OutQuint).OnComplete(() =>
			{

			});
		}


		/// <summary>
		/// 剧本 3 探听界面
		/// </summary>
		public void DuoBaoAction_3()
		{
			CloseAllGuide();

			ShowQuickStartNoe(false);
			//选遮罩
			Transform topView = tableRoot.Find("Guide/paixingTip_longfengchengxiang");


			Vector2 size = topView.GetComponent<RectTransform>().sizeDelta;


			// Here the rectangle uses the view's full half-size with no inset, while rectUI is a
			// fixed 160 by 90 box drawn at the same centre.
			Vector3 otherPos = guideEvent.SetRectMaskAndClick(topView, size.x / 2, size.y / 2); //居中
			guideEvent.SetMaskShow(true); //打开蒙版




			rectUI.sizeDelta = new Vector2(160, 90);
			rectUI.localPosition = new Vector3(otherPos.x, otherPos.y, 0f);
			ShowRectUINode(true);

			tipContentUI.sizeDelta = new Vector2(400, 80);
			tipText.text = "可以凑成“龙凤呈祥”牌型！";
			Vector3 startPos = new Vector3(otherPos.x, otherPos.y + 80);

			tipNode.localPosition = startPos;
			ShowTipNoe(true);

			// Starting from zero scale, the tip pops to 1.33 in 0.2 seconds and settles back to 1
			// in another 0.2. tipTween is reassigned in the first callback so that it refers to
			// the tween still running.
			tipNode.localScale = Vector3.zero;
			tipTween = tipNode.DOScale(Vector3.one * 1.33f, 0.2f).SetEase(Ease.OutCubic).OnComplete(() =>
			{
				tipTween = tipNode.DOScale(Vector3.one, 0.2f).OnComplete(() =>
				{

				});
			});
            // The step advances after a delay of 3 whether or not the pop animation has finished.
            _timeEvent = Timer.DelayCallBack(3, (obj) => {
				EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_NEXT);
			});
		}



		/// <summary>
		/// 剧本 3 关闭探听2
		/// </summary>
		public void DuoBaoAction_4()
		{
			CloseAllGuide();

            ShowQuickStartNoe(false);
            //选遮罩
            Transform button = uiRoot.Find("NormalLayer/UIXLInfo/ContentRoot/bgWindow/UIWindowBigBg/bg/btn_close");
			// This target is found under uiRoot, inside the open info window, rather than under
			// tableRoot. closeUI is placed 120 below its centre.
			float radius = (button.GetComponent<RectTransform>().sizeDelta.x / 2) - 20;



			Vector3 otherPos = guideEvent.SetCircleMaskAndClick(button, radius); //居中
			guideEvent.SetMaskShow(true); //打开蒙版



			circleUI.localPosition = otherPos;
			ShowCircleUINode(true);

			closeUI.localPosition = new Vector3(otherPos.x, otherPos.y - 120, 0);
			ShowCloseUINode(true);
		}


		/// <summary>
		/// 剧本 3 打出8进入听牌状态
		/// </summary>
		public void DuoBaoAction_5()
		{
			CloseAllGuide();
			//显示手指气泡
			tipContentUI.sizeDelta = new Vector2(630, 120);
			tipText.alignment = TextAnchor.MiddleLeft;
			tipText.text = "手气不错，<i><color=#f0521b>打出8</color></i>就听牌了，牌型为“<i><color=#f0521b>龙凤呈祥</color></i>”！";
			Vector3 startPos = new Vector3(0, -250);
			Vector3 endPos = new Vector3(0, -50);
			tipNode.localPosition = startPos;
			ShowTipNoe(true);
			tipTween = tipNode.DOLocalMove(endPos, 0.5f).SetEase(Ease.OutQuint).OnComplete(() =>
			{

			});





			// Like DuoBaoAction_1, this step only shows a tip, then shows the lock node and
			// advances after a delay of 3.
			ShowLockNoe(true);
			_timeEvent = Timer.DelayCallBack(3, (obj) => {
				EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_NEXT);
			});
		}

		//出牌
		public void DuoBaoAction_6()
		{

            //清理所有遮罩
            CloseAllGuide();

			//取高亮牌的中心坐标
			Transform cardNode0 = tableRoot.Find("Player0/HandCards").GetChild(7).Find("Panel/Front");
			// The eighth card (child index 7) is targeted. For example, a 150 by 200 card gives
			// half-sizes of 55 and 74.
			Rect cardSize = cardNode0.GetComponent<RectTransform>().rect;
			float radius = (cardSize.width / 2) - 20;
			float height = (cardSize.height / 2) - 26;

			Vector3 otherPos = guideEvent.SetRectMaskAndClick(cardNode0, radius, height); //居中
			guideEvent.SetMaskShow(true); //打开蒙版
			// Saved so that DuoBaoAction_6_2 can place its tip above this same position.
			lastCardLocalPos = otherPos;
			//与选项y坐标一致
			guideEvent.ReSetRectMask(new Vector2(otherPos.x + 2, otherPos.y + 2), radius, height);

			fingerNode.localPosition = new Vector3(otherPos.x + 15, otherPos.y + 50, 0f);


			ShowFingerNoe(true);


			//显示手指气泡
			tipContentUI.sizeDelta = new Vector2(400, 100);
			tipText.text = "<i><color=#f0521b>双击出牌</color></i>，坐等和牌！";
			// The tip is placed 150 above the card and popped in with the same two-stage scale as
			// DuoBaoAction_3.
			tipNode.localPosition = new Vector3(otherPos.x, otherPos.y + 150, 0f);
			ShowTipNoe(true);
			tipNode.localScale = Vector3.zero;
			tipTween = tipNode.DOScale(Vector3.one * 1.33f, 0.2f).SetEase(Ease.OutCubic).OnComplete(() =>
			{
				tipTween = tipNode.DOScale(Vector3.one, 0.2f).OnComplete(() =>
				{

				});
			});

		}


		//出牌
		public void DuoBaoAction_6_2()
		{

			CloseAllGuide();

			//取高亮牌的中心坐标
			Transform cardNode0 = tableRoot.Find("Player0/HandCards").GetChild(7).Find("Panel/Front");
			Rect cardSize = cardNode0.GetComponent<RectTransform>().rect;
			float radius = (cardSize.width / 2) - 20;
			float height = (cardSize.height / 2) - 26;

			Vector3 otherPos = guideEvent.SetRectMaskAndClick(cardNode0, radius, height); //居中
			guideEvent.SetMaskShow(true); //打开蒙版

			guideEvent.ReSetRectMask(new Vector2(otherPos.x + 2, otherPos.y + 6), radius, height);

			fingerNode.localPosition = new Vector3(otherPos.x + 15, otherPos.y + 50, 0f);


			ShowFingerNoe(true);


			//显示手指气泡
			tipContentUI.sizeDelta = new Vector2(400, 100);
			tipText.text = "<i><color=#f0521b>双击出牌</color></i>，坐等和牌！";
			// The tip is placed from lastCardLocalPos rather than this step's own centre, so it
			// lands above whichever card position was saved last, normally the one from
			// DuoBaoAction_6. No scale animation is started here.
			tipNode.localPosition = new Vector3(lastCardLocalPos.x, lastCardLocalPos.y + 150, 0f);
			ShowTipNoe(true);


		}


		//和牌
		public void DuoBaoAction_7()
		{
			//清理所有遮罩
			CloseAllGuide();

			//圆形框选中和牌
			Transform button = tableRoot.Find("BottomParent/RightCorner/btn_winHint");
			// For example, a 100-wide button gives a radius of 40.
			float radius = (button.GetComponent<RectTransform>().sizeDelta.x / 2) - 10;
			Vector3 otherPos = guideEvent.SetCircleMaskAndClick(button, radius); //居中
			guideEvent.SetMaskShow(true); //打开蒙版


			circleUI.localPosition = otherPos;
			ShowCircleUINode(true);



			//显示手指气泡
			tipContentUI.sizeDelta = new Vector2(400, 100);
			tipText.text = "点击此处查看和牌收益";
			// The tip slides in from 200 to the right, ending directly 100 above the button.
			Vector3 startPos = new Vector3(otherPos.x + 200, otherPos.y + 100);
			Vector3 endPos = new Vector3(otherPos.x, otherPos.y + 100);
			tipNode.localPosition = startPos;
			ShowTipNoe(true);


			tipTween = tipNode.DOLocalMove(endPos, 0.5f).SetEase(Ease.OutQuint).OnComplete(() =>
			{

			});
		}


		/// <summary>
		/// 剧本3的和牌
		/// </summary>
		public void DuoBaoAction_8()
		{
			CloseAllGuide();
			//选中黑色遮罩
			Transform backClick = tableRoot.Find("BackClick");

			Transform tipTransform = tableRoot.Find("Guide/hintTip");

			Vector2 tipSize = tipTransform.GetComponent<RectTransform>().sizeDelta;

			float radius = (tipSize.x / 2) - 10;
			float height = (tipSize.y / 2) - 10;

			// Same mask set-up as BaBaoAction_8: anchored on BackClick, then moved onto hintTip
			// and lifted 4.
			Vector3 otherPos1 = guideEvent.SetRectMaskAndClick(backClick, radius, height); //居中

			guideEvent.SetMaskShow(true); //打开蒙版

			//选中遮罩
			Vector3 otherPos = guideEvent.ReSetRectMask(tipTransform, radius, height);

			otherPos = guideEvent.ReSetRectMask(new Vector3(otherPos.x, otherPos.y + 4), radius, height);


			//手势需要挪位置
			rectUI.sizeDelta = tipSize;
			rectUI.localPosition = otherPos;
			ShowRectUINode(true);


			fingerNode.localPosition = new Vector3(otherPos.x + 360, otherPos.y - 140, 0f);
			ShowFingerNoe(true);


			continueUI.localPosition = new Vector3(otherPos.x + 360, otherPos.y - 150, 0);
			ShowContinueUINode(true);


		}


		//引导出炸
		public void DuoBaoAction_9()
		{
			CloseAllGuide();

			//取高亮牌的中心坐标
			Transform cardNode0 = tableRoot.Find("Player0/Op/op2/zha1");

			//取牌的宽高
			float radius = (cardNode0.GetComponent<RectTransform>().sizeDelta.x / 2) - 20;


			Vector3 otherPos = guideEvent.SetCircleMaskAndClick(cardNode0, radius); //居中
			guideEvent.SetMaskShow(true); //打开蒙版

			circleUI2.localPosition = otherPos;
			ShowCircleUI2Node(true);

			//显示手指气泡
			tipContentUI.sizeDelta = new Vector2(440, 120);
			// The tip slides down from 350 to 150 above the bomb button.
			tipText.alignment = TextAnchor.MiddleLeft;
			tipText.text = "<i><color=#f0521b>4张</color></i>相同的牌可炸，炸牌可<i><color=#f0521b>翻倍</color></i>，赢的<i><color=#f0521b>更多</color></i>！";
			Vector3 startPos = new Vector3(otherPos.x, otherPos.y + 350);
			Vector3 endPos = new Vector3(otherPos.x, otherPos.y + 150); ;


			tipNode.localPosition = startPos;
			ShowTipNoe(true);
			tipTween = tipNode.DOLocalMove(endPos, 0.5f).SetEase(Ease.OutQuint).OnComplete(() =>
			{

			});

		}


		//引导出5
		public void DuoBaoAction_10()
		{
			CloseAllGuide();

			//取高亮牌的中心坐标
			Transform cardNode0 = tableRoot.Find("Player0/HandCards").GetChild(3).Find("Panel/Front");
			// Here the fourth card (child index 3) is targeted, inset by 20 and 26 like the other
			// discard steps.
			Rect cardSize = cardNode0.GetComponent<RectTransform>().rect;
			float radius = (cardSize.width / 2) - 20;
			float height = (cardSize.height / 2) - 26;

			Vector3 otherPos = guideEvent.SetCircleMaskAndClick(cardNode0, 3000); //居中
			guideEvent.SetMaskShow(true); //打开蒙版
			lastCardLocalPos = otherPos;
			//与选项y坐标一致
			guideEvent.ReSetRectMask(new Vector2(otherPos.x + 2, otherPos.y + 2), radius, height);

			fingerNode.localPosition = new Vector3(otherPos.x + 15, otherPos.y + 50, 0f);


			ShowFingerNoe(true);


			//显示手指气泡
			tipContentUI.sizeDelta = new Vector2(400, 100);
			tipText.text = "<i><color=#f0521b>双击出牌</color></i>，坐等和牌！";
			tipNode.localPosition = new Vector3(otherPos.x, otherPos.y + 150, 0f);
			ShowTipNoe(true);
			tipNode.localScale = Vector3.zero;
			tipTween = tipNode.DOScale(Vector3.one * 1.33f, 0.2f).SetEase(Ease.OutCubic).OnComplete(() =>
			{
				tipTween = tipNode.DOScale(Vector3.one, 0.2f).OnComplete(() =>
				{

				});
			});
		}


		//引导出5
		public void DuoBaoAction_10_2()
		{

			CloseAllGuide();

			//取高亮牌的中心坐标
			Transform cardNode0 = tableRoot.Find("Player0/HandCards").GetChild(3).Find("Panel/Front");
			Rect cardSize = cardNode0.GetComponent<RectTransform>().rect;
			float radius = (cardSize.width / 2) - 20;
			float height = (cardSize.height / 2) - 26;

			Vector3 otherPos = guideEvent.SetCircleMaskAndClick(cardNode0, 3000); //居中
			guideEvent.SetMaskShow(true); //打开蒙版
			//与选项y坐标一致
			guideEvent.ReSetRectMask(new Vector2(otherPos.x + 2, otherPos.y + 6), radius, height);

			fingerNode.localPosition = new Vector3(otherPos.x + 15, otherPos.y + 50, 0f);
			ShowFingerNoe(true);


			//显示手指气泡
			tipContentUI.sizeDelta = new Vector2(400, 100);
			tipText.text = "<i><color=#f0521b>双击出牌</color></i>，坐等和牌！";
			// As in DuoBaoAction_6_2, the tip is placed from lastCardLocalPos, which here normally
			// holds the value saved by DuoBaoAction_10.
			tipNode.localPosition = new Vector3(lastCardLocalPos.x, lastCardLocalPos.y + 150, 0f);
			ShowTipNoe(true);

		}


		//引导和牌
		public void DuoBaoAction_11()
		{
			CloseAllGuide();

			//取高亮牌的中心坐标
			Transform button = tableRoot.Find("Player0/Op/op4");
			// For example, a 140-wide op4 button gives a radius of 50.
			float radius = (button.GetComponent<RectTransform>().sizeDelta.x / 2) - 20;

			Vector3 otherPos = guideEvent.SetCircleMaskAndClick(button, radius); //居中
			guideEvent.SetMaskShow(true); //打开蒙版

			circleUI2.localPosition = otherPos;
			ShowCircleUI2Node(true);

			//显示手指气泡
			tipContentUI.sizeDelta = new Vector2(300, 80);
			tipText.text = "点击和牌";
			Vector3 startPos = new Vector3(otherPos.x, otherPos.y + 350);
			Vector3 endPos = new Vector3(otherPos.x, otherPos.y + 150); ;
			tipNode.localPosition = startPos;
			ShowTipNoe(true);
			tipTween = tipNode.DOLocalMove(endPos, 0.5f).SetEase(Ease.OutQuint).OnComplete(() =>
			{

			});
		}


		//和牌成功
		public void DuoBaoAction_12()
		{
			// After a delay of 3, the tip pops in at the centre returned for tableRoot. A nested
			// timer then waits 6 more before clearing the guide and sending
			// UI_TABLEXL_GUIDE_MSGCONTINUE, so no tap is needed.
			_timeEvent = Timer.DelayCallBack(3, (obj) => {
				CloseAllGuide();
                Transform button = tableRoot;
				float radius = (button.GetComponent<RectTransform>().sizeDelta.x / 2) - 20;

				Vector3 otherPos = guideEvent.SetCircleMaskAndClick(button, radius); //居中

				//显示手指气泡
				tipContentUI.sizeDelta = new Vector2(500, 120);
				tipText.alignment = TextAnchor.MiddleLeft;
				tipText.text = "今天手气太好了，又摸到K, <i><color=#f0521b>自摸了</color></i>。\n和牌之后，系统会帮您自动和牌！";
				tipNode.localPosition = new Vector3(otherPos.x, otherPos.y, 0f);
				ShowTipNoe(true);
				tipNode.localScale = Vector3.zero;
				tipTween = tipNode.DOScale(Vector3.one * 1.33f, 0.2f).SetEase(Ease.OutCubic).OnComplete(() =>
				{
					tipTween = tipNode.DOScale(Vector3.one, 0.2f).OnComplete(() =>
					{

					});
				});


				//手动和牌
				_timeEvent = Timer.DelayCallBack(6, (obj2) => {
					// The nested timer is stored in _timeEvent, replacing the outer handle, whose
					// callback is already running at this point.
					CloseAllGuide();
					EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
				});
			});
		}
	}
}
