/*
 * Builds and drives the player's hand of card objects on the table view. SetCardList fills the
 * children of a parent transform from a list of card values and, when base cards are given, marks
 * the matching cards and starts AddBaseCards to animate them while input is locked. Drag selection
 * runs through OnPointerDown_Handler, OnPointerEnter_Handler and OnPointerUp_Handler, which share
 * the idnexCards and endindexCards fields to preview a range in mycardslist and then toggle it on
 * release. The selected active cards, read through GetSelectCards, feed the bomb effects, the fire
 * position and the multiplier display. The remaining methods update seat panels, refund marks,
 * card counts and the sniper-anchor windows and effects from manager state.
 */
using DDZ.Table;
using DDZ.UI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using DG.Tweening;
using System;
using UnityEngine.EventSystems;

namespace DDZ.UI
{
	public partial class UITableGDY : UITableBaseView
	{

        /// <summary>
        /// Existing children of ptrans are reused by index, and extra cards are created with
        /// CreateHandCard only when the list is longer than childCount. As a result, savelist ends
        /// up holding exactly cardInfoList.Count cards in hand order. HideAllMyCards hides the
        /// children of myCardsTran, which is the ptrans that UpdateMyHandCards passes, so any spare
        /// children beyond the hand stay hidden.
        /// </summary>
        private void SetCardList(List<CardInfo> cardInfoList, Transform ptrans,
		    List<GDYCardEndgameClickable> savelist, bool initShow = true, List<CardInfo> baseCardInfoList = null)
		{
			// Nothing is touched, not even savelist, when there is no card list or no prefab.
			if (cardInfoList == null || _cardPrefab == null)
            {
                return;
            }
			HideAllMyCards();
			// savelist is rebuilt from scratch; UpdateMyHandCards passes mycardslist here, so
			// afterwards it mirrors the hand shown on screen.
			savelist.Clear();
			int mySeat = MonoSingleton<GDYManager>.Instance.mySeatId;
			int dizhuSeat = MonoSingleton<GDYManager>.Instance.dizhuSeatId;
			GDYCardEndgameClickable cardItem;
			// Holds the indexes into cardInfoList of the cards matched to base cards; AddBaseCards
			// later animates exactly these indexes.
			List<int> selectBaseCardIndexs= new List<int>();
			for (int i = 0; i < cardInfoList.Count; i++)
			{
				if (i < ptrans.childCount)
				{
					cardItem = ptrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
                }
				else
				{
					cardItem = CreateHandCard(ptrans);
                }
				savelist.Add(cardItem);
				cardItem.SetCardInfoByNum(cardInfoList[i].ServerNum, initShow);
				cardItem.SetCardGray(false);
				cardItem.gameObject.SetActive(true);
				// Without base cards, every card is reset to its resting place, unselected, with
				// its mask shown and its back hidden.
				if (baseCardInfoList == null)
				{
					cardItem.ResetLocalPosition();
					cardItem.SetSelected(false, false);
                    cardItem.transform.Find("Panel").SetTransActive(true);  // 显示遮罩层
                    cardItem.SetBackShow(false);
                }
                else
                {
                    // Each base card matches at most one hand card, because a matched entry is
                    // removed from the caller's baseCardInfoList before the break, and at most
                    // four cards are marked in total. Example: hand [5,5,9] with base [5,9] marks
                    // indexes 0 and 2, and the second 5 stays unmarked. Unmatched cards are not
                    // reset here; AddBaseCards resets them after its delay.
                    for (int j = 0; j < baseCardInfoList.Count; j++)
                    {
                        if (cardInfoList[i].ServerNum == baseCardInfoList[j].ServerNum 
                            && selectBaseCardIndexs.IndexOf(i) == -1 && selectBaseCardIndexs.Count < 4)
                        {
                            cardItem.SetSelected(false, false);
                            cardItem.transform.Find("Panel").SetTransActive(false);  // 隐藏遮罩层

                            selectBaseCardIndexs.Add(i);
                            baseCardInfoList.RemoveAt(j);
                            break;
                        }
                    }

                }
				
				// The wild tag appears only when initShow is false and the card's point is one of
				// the two wild points; with initShow true, the tag is always cleared.
				if (!initShow)
				{
					int cardPoint = GDYCardAnalyser.GetPointOfCard(cardInfoList[i].ServerNum);
					if (cardPoint == GDYCardAnalyser.WILD_3_POINT || cardPoint == GDYCardAnalyser.WILD_4_POINT)
					{
						cardItem.SetWildTagShow(true);
					}else{
						cardItem.SetWildTagShow(false);
					}
				}else{
					cardItem.SetWildTagShow(false);
				}
				cardItem.SetDizhuShow(false);
				cardItem.SetAnDizhuShow(false);
				cardItem.SetZhaShow(false);
				cardItem.SetAnCardShow(false);

                // These two fields are reset on every pass, so after a call with a non-empty list
                // they are -1 and false.
                perBombValue = -1;
                isShowAnCardSign = false;
            }

            // The coroutine looks cards up by child index of ptrans, the same index used in the
            // loop above, so ptrans must still hold at least cardInfoList.Count children when it
            // runs.
            if (baseCardInfoList != null)
            {
                StartCoroutine(AddBaseCards(cardInfoList, ptrans, selectBaseCardIndexs));
            }
        }

		/// <summary>
		/// Walks every child of myCardsTran, active or hidden, and applies the same wild-point rule
		/// that SetCardList uses when initShow is false.
		/// </summary>
		private void SetWildTagForMyCards()
		{
			for (int i = 0; i < myCardsTran.childCount; i++)
			{
				GDYCardEndgameClickable item = myCardsTran.GetChild(i).GetComponent<GDYCardEndgameClickable>();
				int cardPoint = GDYCardAnalyser.GetPointOfCard(item.cardnum);
				if (cardPoint == GDYCardAnalyser.WILD_3_POINT || cardPoint == GDYCardAnalyser.WILD_4_POINT)
				{
					item.SetWildTagShow(true);
				}
				else
				{
					item.SetWildTagShow(false);
				}
			}
		}
		//设置选中炸弹光带
		private void SetZhaSelectFrame(Transform cardsTran, Transform ptrans)
		{
            // Clears frames left from an earlier call. Destroy is deferred to the end of the
            // frame, so childCount stays stable while this loop runs.
            for (int i = 0; i < myBombSelectFrameTran.childCount; i++)
            {
                GameObject.Destroy(myBombSelectFrameTran.GetChild(i).gameObject);
            }
            Transform item;
			// Frame size is derived from the grid's cell size and spacing, and each frame is 30
			// units taller than a card.
			Vector2 size = cardsTran.GetComponent<GridLayoutGroup>().cellSize;
			Vector2 space = cardsTran.GetComponent<GridLayoutGroup>().spacing;
			float width = size.x;
			float height = size.y + 30;
			float space_x = width + space.x;
			for (int i = 0; i < cardsTran.childCount; i++)
			{
				item = cardsTran.GetChild(i);
				// A frame covers as many consecutive children as mycardZhaDict holds for that key,
				// starting at the first child with the key. Cards of one group must therefore sit
				// next to each other in child order.
				int key = GDYCardHelperVersion2.GetCardKey(item.GetComponent<GDYCardEndgameClickable>().cardnum);
				if (mycardZhaDict.ContainsKey(key))
				{
					int endIndex = i + mycardZhaDict[key].Count - 1;
					// If a group would run past the last child, the whole method returns, and
					// later groups get no frame.
					if (endIndex >= cardsTran.childCount) return;
					Transform endItem = cardsTran.GetChild(endIndex);
					Vector3 itemStart = item.localPosition;
					Vector3 itemEnd = endItem.localPosition;
					Transform frameTran = Instantiate(mySelectFrameTran, ptrans);
					// For a group that ends at the last card, the width is measured from the card
					// positions; otherwise it is cell width plus spacing per card. Example: cell
					// 100 and spacing -40 for a group of 4 gives 60*4 = 240, which becomes 262
					// after the 22 padding below.
					float w = itemEnd.x - itemStart.x + width;
					if(endIndex != cardsTran.childCount -1)
					{
						w = space_x * mycardZhaDict[key].Count;
					}
					w += 22;
					frameTran.GetComponent<RectTransform>().sizeDelta = new Vector2(w, height);
					// The frame's x is placed half a card width plus 5 to the left of the first
					// card's local x, at that card's height.
					frameTran.localPosition = new Vector3(itemStart.x - width/2 - 5, itemStart.y, itemStart.z);
					frameTran.gameObject.SetActive(true);
					Image img = frameTran.GetComponent<Image>();
					// The frame starts fully transparent and fades in and out in 0.5 s halves. Six
					// yoyo loops give three flashes over 3 s, ending at alpha 0, and then the
					// frame destroys itself.
					img.color = new Color(img.color.r, img.color.g, img.color.b, 0);
					img.DOColor(new Color(img.color.r, img.color.g, img.color.b, 1), 0.5f).SetLoops(6, LoopType.Yoyo).OnComplete(() => {
						GameObject.Destroy(frameTran.gameObject);
					});
					// Jumps to the group's last card, so the loop's i++ continues with the card
					// after the group.
					i = endIndex;
				}
			}
		}

		/// <summary>
		/// After 0.05 s, cards not in basecardIndexList get the reset that SetCardList skipped.
		/// Base cards start their intro pose, fade from alpha 0 to 1 over 0.25 s, and play their
		/// drop animation. lockCards then blocks the pointer handlers for 1.5 s.
		/// </summary>
		IEnumerator AddBaseCards(List<CardInfo> cardInfoList, Transform ptrans, List<int> basecardIndexList)
		{
			yield return new WaitForSeconds(0.05f);
			GDYCardEndgameClickable cardItem;
			for (int i = 0; i < cardInfoList.Count; i++)
			{
				cardItem = ptrans.GetChild(i).GetComponent<GDYCardEndgameClickable>();
				if (basecardIndexList.IndexOf(i) == -1)
				{
					cardItem.ResetLocalPosition();
					cardItem.SetSelected(false, false);
                    cardItem.transform.Find("Panel").SetTransActive(true);  // 显示遮罩层
                }
				else
				{
					cardItem.SetBaseCardAniInitShow();
					// The CanvasGroup stays on the card after the fade, with alpha ending at 1.
					CanvasGroup canvasGroup = CommonTools.GetOrAddComponent<CanvasGroup>(cardItem.gameObject);
					canvasGroup.alpha = 0;
					DOTween.To(()=> {
							return canvasGroup.alpha;
						},x=> {
							canvasGroup.alpha =x;
						},1,0.25f).SetEase(Ease.Linear);
					cardItem.SetBaseCardDownAni();
				}
			}
			lockCards = true;
			yield return new WaitForSeconds(1.5f);
			lockCards = false;
		}

		/// <summary>
		/// Acts only when the local seat equals dizhuSeatId. The icon goes on the last active
		/// child; scanning from the end skips hidden spare children. This method only turns the
		/// icon on, never off.
		/// </summary>
		private void ResetDizhuIconShow() {
			bool diZhu = MonoSingleton<GDYManager>.Instance.mySeatId == MonoSingleton<GDYManager>.Instance.dizhuSeatId? true: false;
			if (!diZhu) return;
            for (int i = myCardsTran.childCount - 1; i >= 0; i--)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    myCardsTran.GetChild(i).GetComponent<GDYCardEndgameClickable>().SetDizhuShow(diZhu);
                    break;
                }
            }
		}
		/// <summary>
		/// Same rule as ResetDizhuIconShow, but compared against anDizhuSeatId and using the other
		/// icon.
		/// </summary>
		private void ResetAnDizhuIconShow() {
			bool diZhu = MonoSingleton<GDYManager>.Instance.mySeatId == MonoSingleton<GDYManager>.Instance.anDizhuSeatId? true: false;
			if (!diZhu) return;
            for (int i = myCardsTran.childCount - 1; i >= 0; i--)
            {
                if (myCardsTran.GetChild(i).gameObject.activeSelf)
                {
                    myCardsTran.GetChild(i).GetComponent<GDYCardEndgameClickable>().SetAnDizhuShow(diZhu);
                    break;
                }
            }
        }

		/// <summary>
		/// A press records the first card of a drag and immediately treats that card as entered, so
		/// a plain tap previews a one-card range.
		/// </summary>
		public void OnPointerDown_Handler(GameObject go, PointerEventData eventData) {
			if (lockCards || tuoguan) {
				return;
			}
			idnexCards = go.GetComponent<GDYCardEndgameClickable>();
			OnPointerEnter_Handler(go , eventData);
		}

		/// <summary>
		/// Release commits the range previewed during the drag. The select event and click sound
		/// are sent even when no press was recorded, unless input is locked or the tuoguan state is
		/// on.
		/// </summary>
		public void OnPointerUp_Handler(GameObject go , PointerEventData eventData) {
			if (lockCards || tuoguan) {
				return;
			}
			setSelectEndStat();
			EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SELECT_CARDS);
			SoundMgr.Instance.PlayVoice("click_cards", null);
		}
		/// <summary>
		/// Ignored until a press has set idnexCards, so hovering without a press does nothing; each
		/// card entered becomes the new end of the range.
		/// </summary>
		private void OnPointerEnter_Handler(GameObject go , PointerEventData eventData) {
			if (idnexCards == null) {
				return;
			}
			if (lockCards || tuoguan)
			{
				return;
			}
			endindexCards = go.GetComponent<GDYCardEndgameClickable>();
            setSelectStat();
		}

		/// <summary>
		/// The range is inclusive between the start and end positions in mycardslist, in either
		/// direction. Inside it, each active, clickable, unselected card becomes selected, and
		/// every other active card is set unselected. Example: for range 2..4 with card 3 already
		/// selected, cards 2 and 4 end selected and card 3 unselected. The selecting highlight is
		/// cleared on every clickable card.
		/// </summary>
		private void setSelectEndStat() {
			if (lockCards || tuoguan) {
				return;
			}
			if (idnexCards == null || endindexCards == null) {
				return;
			}
			List<int> selectIndexs = new List<int>();
			List<int> selectCards = new List<int>();
			List<int> noselectIndex = new List<int>();
			int start = mycardslist.IndexOf(idnexCards);
			int end = mycardslist.IndexOf(endindexCards);
			if (start > end) {
				for (int i = 0; i < mycardslist.Count; i++) {
					if (i <=start && i >= end) {
						if ( mycardslist[i].gameObject.activeSelf &&
						 !mycardslist[i].IsSelected() &&  mycardslist[i].IsCanClick()) {
							selectIndexs.Add(mycardslist[i].cardnum);
							selectCards.Add(i);
						}else
						if ( mycardslist[i].gameObject.activeSelf) {
							noselectIndex.Add(i);
						}
					}
					if (mycardslist[i].IsCanClick()) {
                        mycardslist[i].SetSelecting(false);

                    }
				}
			}else {
				for (int i = 0; i < mycardslist.Count; i++) {
					if (i >= start && i <= end) {
						if ( mycardslist[i].gameObject.activeSelf &&
						!mycardslist[i].IsSelected() &&  mycardslist[i].IsCanClick()) {
							selectIndexs.Add(mycardslist[i].cardnum);
							selectCards.Add(i);
						}else
						if ( mycardslist[i].gameObject.activeSelf) {
							noselectIndex.Add(i);
						}
					}
					if (mycardslist[i].IsCanClick()) {
                        mycardslist[i].SetSelecting(false);

                    }
				}
			}

            for (int i = 0; i < mycardslist.Count; i++)
			{
                if (selectCards.IndexOf(i) != -1)
                {
                    mycardslist[i].SetSelected(true, true);
                }
                if (noselectIndex.IndexOf(i) != -1)
                {
                    mycardslist[i].SetSelected(false, true);
                }

            }

            // Both ends are cleared so that later enter events do nothing until the next press.
            idnexCards = null;
			endindexCards = null;
			// Runs after the selection change so the manager sees the final selected set.
			CheckSelectCardsNum();
		}
		/// <summary>
		/// Live preview during a drag: clickable cards inside the inclusive range get the selecting
		/// highlight, and clickable cards outside lose it. Each non-clickable card inside the range
		/// shows the tip once per call, and this method runs again on every card entered.
		/// </summary>
		private void setSelectStat() {
			if (tuoguan) {
				return;
			}
			if (idnexCards == null || endindexCards == null) {
				return;
			}
			int start = mycardslist.IndexOf(idnexCards);
			int end = mycardslist.IndexOf(endindexCards);
			if (start > end) {
				for (int i = 0; i < mycardslist.Count; i++) {
					if (i <=start && i >= end) {
						if ( mycardslist[i].IsCanClick()) {
							mycardslist[i].SetSelecting(true);
						}else {
							GameCommon.ShowTips("地主牌不可以交换");
						}
					}else {
						if (mycardslist[i].IsCanClick()) {
                            mycardslist[i].SetSelecting(false);

                        }
					}
				}
			}else {
				for (int i = 0; i < mycardslist.Count; i++) {
					if (i >= start && i <= end) {
						if ( mycardslist[i].IsCanClick()) {
							mycardslist[i].SetSelecting(true);
						}else {
							GameCommon.ShowTips("地主牌不可以交换");
						}
					}else {
                        if (mycardslist[i].IsCanClick())
                        {
                            mycardslist[i].SetSelecting(false);

                        }
					}
				}
			}
		}
		/// <summary>
		/// Changing the state deselects every card and grays or restores all of mycardslist. While
		/// the flag is true, the pointer handlers return at once.
		/// </summary>
		private void TuoguanStateSet(bool state) {
			bottomCom.TuoguanHandler(state);
			tuoguan = state;
			foreach (var item in mycardslist) {
				item.SetSelected(false, true);
				item.SetCardGray(state);
			}
		}


		private void ChangeBaseHideCardShow(int isShow) {
		}
		/// <summary>
		/// Skipped during replay; the coin total shown is tableChip plus chip.
		/// </summary>
		private void UpdateMyChipInfo()
		{
			if (!MonoSingleton<ReplayManager>.Instance.isReplay)
				myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
		}

		/// <summary>
		/// Sends the cards of _selectableStreakPattern with the room, table, seat and ccrc values
		/// read from the managers, plus the given start point, then hides the bomb multiplier
		/// panel.
		/// </summary>
		private void SelectedPlayCard(int startPoint) {
			TableMsgSender.Instance.SendMsg_PlayCard(_selectableStreakPattern.PatternCards,
					MonoSingleton<RoomMgr>.Instance.curRoomId,
	                MonoSingleton<GDYManager>.Instance.tableInfo.tableId,
	                MonoSingleton<GDYManager>.Instance.mySeatId,
	                MonoSingleton<GDYManager>.Instance.ccrc,
					startPoint,
					null);
			myoperaCom.ShowBombMultiRoot(0, 0, false);
		}

		/// <summary>
		/// Needs a non-null param and a non-empty basecardShow. It then sets _usedBaseCardItem and
		/// passes the param's description and multiplier to the top panel and to the multiplier
		/// view, together with the table's base multiplier.
		/// </summary>
		private void SetBaseCardShow(System.Object param)
		{
			ShowBaseCardParam data = (ShowBaseCardParam)param;
			if (param != null && basecardShow != null && basecardShow.Count > 0)
			{
				_usedBaseCardItem = true;
				topCom.SetBaseCardShow(basecardShow, data.bcdesc, data.bcmulti);
				bottomCom.multiCom.RefreshMultiWithGameReady(MonoSingleton<GDYManager>.Instance.tableInfo.config.basemulti, data.bcmulti);
			}
		}

		/// <summary>
		/// Does nothing unless all_wear_change is set; the table clock is given the fixed id 1001.
		/// </summary>
		private void UpdateDecoratin()
		{
			if (!Singleton<DecorationMgr>.Instance.all_wear_change)
			{
				return;
			}
			myPlayerHead.UpdateMyPlayerDecoratin();
			myoperaCom.tableClock.SetDecoration(1001);
			topCom.Updateredpoint();
		}

        /// <summary>
        /// Classifies the current selection and turns the bomb standby effect on with the pattern's
        /// BombStar for a bomb, or off otherwise. When started with StartCoroutine, all of this
        /// runs before the single yield.
        /// </summary>
        IEnumerator ResetBombStandbyFx()
        {
            CardPattern pattern = GDYCardAnalyser.GetPattern(GetSelectCards(), MonoSingleton<GDYManager>.Instance.allWildSet, -1);

            if (pattern is BombPattern || (pattern is AllWildPattern && ((AllWildPattern)pattern).IsBomb))
            {
                GDYTableFxCtrl.Instance.PlayGDYBombStandbyFx(true, pattern.BombStar);
            }
            else
            {
                GDYTableFxCtrl.Instance.PlayGDYBombStandbyFx(false, 0);
            }
            yield return null;
        }
        
		/// <summary>
		/// Clears the fire effect and classifies the selected cards. For a bomb, or an all-wild
		/// pattern flagged as a bomb, it shows the standby and fire effects. The multiplier is
		/// shown only when the selection beats the cards on the table; in every other case the
		/// multiplier panel is hidden.
		/// </summary>
		private void showSelectCardsTypeAni()
		{
			MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
	        CardPattern pattern = GDYCardAnalyser.GetPattern(GetSelectCards(), MonoSingleton<GDYManager>.Instance.allWildSet, -1);
			
            if (pattern is BombPattern || (pattern is AllWildPattern && ((AllWildPattern)pattern).IsBomb))
            {
                GDYTableFxCtrl.Instance.PlayGDYBombStandbyFx(true, pattern.BombStar);
                int count = GetSelectCards().Count;
                var firePos = GetFirePosition();
                var startIndex = GetSelectCardsIndexes();
                // Fire effects follow runs of adjacent hand positions; for example, selected
                // positions [1,2,3,7,8] give [[1,2,3],[7,8]].
                List<List<int>> resultList = GroupConsecutiveNumbers(startIndex);
				MonoSingleton<DDZTableCardEff>.Instance.ShowZhaDanFireCommom(count, firePos, resultList, false);
                //判断火箭是不是真的产生了倍数
				List<int> selectCards = new List<int>();
				foreach(var card in mycardslist)
                {
					if (card.IsSelected()&& card.gameObject.activeSelf)
					{
						selectCards.Add(card.cardnum);
					}
				}


				bool isNewRound = MonoSingleton<GDYManager>.Instance.isNewRound;
				// At the start of a new round there is nothing to beat, so the empty topcards list
				// makes firstPoint -1.
				List<int> topcards = isNewRound? new List<int>() : MonoSingleton<GDYManager>.Instance.topcards;
			 	int firstPoint =  topcards.Count == 0 ? -1 : MonoSingleton<GDYManager>.Instance.topCardPoint;

				bool canPlay = GDYCardAnalyser.IsGreater(pattern,selectCards,mycardslist.Count, 
				topcards, firstPoint, MonoSingleton<GDYManager>.Instance.allWildSet);
		 		if (!canPlay)
				{
					myoperaCom.ShowBombMultiRoot(0, 0, false);
        			return;
				}

				// The base multiplier is 4 for two cards and 2^(count-2) otherwise; for example,
				// five cards give 8. With a bomb settle record, the multiplier is scaled by
				// totalMulti, using at least 1, and the count shown is bombNumber + 1.
				if (MonoSingleton<GDYManager>.Instance.tableBombSettle != null && 
		 		MonoSingleton<GDYManager>.Instance.tableBombSettle.bombInfo != null )
				{
					int bombNumber = MonoSingleton<GDYManager>.Instance.tableBombSettle.bombNumber;
					float baseBmobNum = 0;
		            if (count == 2){
		                baseBmobNum = 4;
		            }else 
		            {
		                baseBmobNum = Mathf.Pow(2, count-2);
		            }
					int doubleMultiple  =MonoSingleton<GDYManager>.Instance.tableBombSettle.bombInfo.totalMulti; //炸弹翻倍倍数
		            baseBmobNum *= Mathf.Max(1,doubleMultiple);

		            bombNumber += 1;
		            myoperaCom.ShowBombMultiRoot(bombNumber, (int)baseBmobNum, true);
				}else {
                    
                    // Without a settle record, the count shown is 1 and no extra doubling is
                    // applied.
                    int bombNumber = 1;
                    float baseBmobNum = 0;
                    if (count == 2){
                        baseBmobNum = 4;
                    }else 
                    {
                        baseBmobNum = Mathf.Pow(2, count-2);
                    }
                    myoperaCom.ShowBombMultiRoot(bombNumber, (int)baseBmobNum, true);
				}
               
            }
            else
          	{
                GDYTableFxCtrl.Instance.PlayGDYBombStandbyFx(false, 0);
                myoperaCom.ShowBombMultiRoot(0, 0, false);
            }
        }

        /// <summary>
        /// Returns positions in mycardslist in ascending order, which GroupConsecutiveNumbers needs
        /// to find runs.
        /// </summary>
        private List<int> GetSelectCardsIndexes()
		{
			List<int> cards = new List<int>();
			for (int i = 0; i < mycardslist.Count; i++)
			{
				var item = mycardslist[i];
                if (item.IsSelected()&& item.gameObject.activeSelf)
				{
					cards.Add(i);
				}
			}
			return cards;
		}

		/// <summary>
		/// Splits the list into runs in which each value is one more than the one before, keeping
		/// the input order; an empty input gives an empty result. Example: [4,5,9] gives
		/// [[4,5],[9]], while [5,4] gives [[5],[4]].
		/// </summary>
		static List<List<int>> GroupConsecutiveNumbers(List<int> inputList)
        {
            List<List<int>> resultList = new List<List<int>>();

            if (inputList.Count == 0)
                return resultList;

            List<int> currentGroup = new List<int> { inputList[0] };

            for (int i = 1; i < inputList.Count; i++)
            {
                if (inputList[i] == inputList[i - 1] + 1)
                {
                    currentGroup.Add(inputList[i]);
                }
                else
                {
                    resultList.Add(currentGroup);
                    currentGroup = new List<int> { inputList[i] };
                }
            }

            resultList.Add(currentGroup);

            return resultList;
        }


        /// <summary>
        /// Passes the current selection to the other card helper with 0 as the last argument; both
        /// trim indexes are discarded.
        /// </summary>
        private int checkSelectCardType() {
            int trimMaXIndex, trimMinIndex;
			return DDZJDCardHelper.GetCardType(GetSelectCards(), out trimMaXIndex, out trimMinIndex,0);
        }

        /// <summary>
        /// Returns (-1,-1,-1) when nothing is selected or no matching card has EffPos. Otherwise it
        /// returns the world position of EffPos on the first active, selected card whose value
        /// equals the first selected value.
        /// </summary>
        private Vector3 GetFirePosition()
        {
            Vector3 firePos = new Vector3(-1, -1, -1);
            List<int> selectCards = GetSelectCards();
            if (selectCards.Count > 0)
            {
                foreach (var cardItem in mycardslist) // 遍历手牌，牌面与第一张选中牌相等且选中且可见
                {
                    if (selectCards[0] == cardItem.cardnum && cardItem.IsSelected() && cardItem.gameObject.activeSelf
                        && cardItem.EffPos != null)
                    {
                        firePos = cardItem.EffPos.position;
                        break;
                    }
                }
            }
            return firePos;
        }
        /// <summary>
        /// 获取选择出牌列表
        /// </summary>
        /// <returns></returns>
        public List<int> GetSelectCards()
        {
            // Order follows mycardslist, and only active selected cards count, so cards hidden
            // after a play drop out.
            List<int> cards = new List<int>();
            foreach (var item in mycardslist)
            {
                if (item.IsSelected() && item.gameObject.activeSelf)
                {
                    cards.Add(item.cardnum);
                }
            }
            return cards;
        }
        /// <summary>
        /// Hides one active card per value in cards, so a repeated value hides that many different
        /// copies; a value with no active card is skipped.
        /// </summary>
        private void HideMyCard(List<int> cards)
        {
            foreach (var item in cards)
            {
                foreach (var card in mycardslist)
                {
                    if (card.cardnum == item && card.gameObject.activeSelf)
                    {
                        card.gameObject.SetActive(false);
                        break;
                    }
                }
            }

        }
        /// <summary>
        /// Hides every child of myCardsTran, including spare children that are not in mycardslist.
        /// </summary>
        private void HideAllMyCards()
        {
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }

        }
        /// <summary>
        /// Only when exactly four active cards are selected is the manager's selectCards list
        /// replaced with their values; any other count leaves it unchanged.
        /// </summary>
        private void CheckSelectCardsNum()
        {
            var selectedCount = 0;
            foreach (var card in mycardslist)
            {
                if (card.IsSelected() && card.gameObject.activeSelf)
                {
                    selectedCount++;
                }
            }
            if (selectedCount == 4)
            {

                MonoSingleton<GDYManager>.Instance.selectCards.Clear();
                foreach (var card in mycardslist)
                {
                    if (card.IsSelected() && card.gameObject.activeSelf)
                    {
                        MonoSingleton<GDYManager>.Instance.selectCards.Add(card.cardnum);
                    }
                }

            }
        }
        /// <summary>
        /// refundCardInfo is indexed by seat id minus one, so seat ids start at 1. Only the local
        /// player's head is passed true.
        /// </summary>
        private void OnDealRefund(Table.TableInfo _tableInfo)
        {
            if (_tableInfo.refundCardInfo != null)
            {
                if (_tableInfo.refundCardInfo[MonoSingleton<GDYManager>.Instance.mySeatId - 1].refundCard)
                {
                    myPlayerHead.ShowRefundCard(true);
                }

                //左边玩家
                if (_tableInfo.refundCardInfo[MonoSingleton<GDYManager>.Instance.leftSeatId - 1].refundCard)
                {
                    leftPlayerHead.ShowRefundCard(false);
                }
                //右边玩家
                if (_tableInfo.refundCardInfo[MonoSingleton<GDYManager>.Instance.rightSeatId - 1].refundCard)
                {
                    rightPlayerHead.ShowRefundCard(false);
                }
                //对面玩家
                if (_tableInfo.refundCardInfo[MonoSingleton<GDYManager>.Instance.oppositeSeatId - 1].refundCard)
                {
                    oppositePlayerHead.ShowRefundCard(false);
                }
            }
        }

        /// <summary>
        /// Stores the count on tipCom for the matching side and pushes it to that side's panel; the
        /// local seat and unknown seats are ignored.
        /// </summary>
        private void UpdatePlayerCardNum(int seat, int cardNum)
        {
            if (seat == MonoSingleton<GDYManager>.Instance.leftSeatId)
            {
                tipCom.leftSeatCard = cardNum;
                leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            }
            else if (seat == MonoSingleton<GDYManager>.Instance.rightSeatId)
            {
                tipCom.rightSeatCard = cardNum;
                rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
            }
            else if (seat == MonoSingleton<GDYManager>.Instance.oppositeSeatId)
            {
                tipCom.oppositeSeatCard = cardNum;
                oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
            }
        }

        /// <summary>
        /// mycards takes the given list reference itself. The hand is rebuilt with initShow false,
        /// so wild tags are shown, and with no base list, so no base-card animation runs.
        /// </summary>
        private void UpdateMyHandCards(List<int> cards)
        {
            mycards = cards;
            List<CardInfo> cis = new List<CardInfo>();
            for (int i = 0; i < mycards.Count; i++)
            {
                cis.Add(new CardInfo(mycards[i]));
            }
            SetCardList(cis, myCardsTran, mycardslist, false);
        }
        
		/// <summary>
		/// Result codes 0, 1 and 2 open the fail, matching and matched windows; code 0 also closes
		/// the matching radar window. The radar window is closed for every code.
		/// </summary>
		void SniperAnchorMatchResult()
		{
			MatchResult result = Singleton<SniperAnchorMgr>.Instance.matchResult;
			if (result.result == 0)
			{
				MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorMatchingRadarView>();
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchFailView>();
			}else if (result.result == 1)
			{
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingView>();
			}else if (result.result == 2)
			{
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchedView>();
			}
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorRadarView>();
		}
		
		/// <summary>
		/// The result windows open 4.5 s later, through DelayExecute.
		/// </summary>
		void SniperAnchorGameResult()
		{
			GameCommon.DelayExecute(4.5f, (object[] obj) => { SniperAnchorGameResultImp(); });
		}
		
		/// <summary>
		/// Result 1 opens the big success view when count is 0 and the normal success view
		/// otherwise; codes 2 and 3 open the defend views, and any other code opens nothing.
		/// </summary>
		void SniperAnchorGameResultImp()
		{
			SniperResult result = Singleton<SniperAnchorMgr>.Instance.sniperResult;
			if (result.result == 0)
			{
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperFailView>();
			}else if (result.result == 1)
			{
				if (result.count == 0)
				{
					MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperBigSuccessView>();
				}else
				{
					MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperSuccessView>();
				}
			}else if (result.result == 2)
			{
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendFailView>();
			}else if (result.result == 3)
			{
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendSuccessView>();
			}
		}
		
		/// <summary>
		/// Shows the hunter mark on every seated player except the one whose uid equals streamId. A
		/// streamId of 0 does nothing, and seats outside the four known ones are skipped.
		/// </summary>
		private void ShowSniperHunters(int streamId){
			if(streamId == 0) return;
			foreach (var item in MonoSingleton<GDYManager>.Instance.tableseatDict) {
				int seatId  = item.Key;
				int uid = item.Value.uid;
                if(streamId == uid ) {
                    continue;
                }
                if(seatId == MonoSingleton<GDYManager>.Instance.mySeatId){
                    myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                }else if(seatId == MonoSingleton<GDYManager>.Instance.rightSeatId){
                    rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                }else if(seatId == MonoSingleton<GDYManager>.Instance.oppositeSeatId){
                    oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                }else if(seatId == MonoSingleton<GDYManager>.Instance.leftSeatId){
                    leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                }
            }
		}
		
		/// <summary>
		/// Finds the seat whose uid equals streamId and uses that head's anchor as both parent and
		/// target; if several seats match, the last one wins. Any earlier effect is destroyed
		/// first, so only one exists at a time.
		/// </summary>
		private void ShowSniperStreamEffect(int streamId)
		{
			if(streamId == 0) return;
			Transform pos = null;
			foreach (var item in MonoSingleton<GDYManager>.Instance.tableseatDict) {
				int seatId  = item.Key;
				int uid = item.Value.uid;
				if(streamId == uid ) {
					if(seatId == MonoSingleton<GDYManager>.Instance.mySeatId){
						pos = myPlayerHead.sniperAnchorPos;
					}else if(seatId == MonoSingleton<GDYManager>.Instance.rightSeatId){
						pos = rightPlayerHead.sniperAnchorPos;
					}else if(seatId == MonoSingleton<GDYManager>.Instance.oppositeSeatId){
						pos = oppositePlayerHead.sniperAnchorPos;
					}else if(seatId == MonoSingleton<GDYManager>.Instance.leftSeatId){
						pos = leftPlayerHead.sniperAnchorPos;
					}
				}
			}
			if(pos == null) return;
			if (sniperAnchorObj) {
				Destroy(sniperAnchorObj);
			}
			// Instantiated in world space under pos, so the effect keeps the prefab's world
			// position as its starting point before moving.
			sniperAnchorObj = Instantiate(sniperAnchorFx, pos, true);
			sniperAnchorObj.SetActive(true);
			Animator animator = sniperAnchorObj.GetComponent<Animator>();
			animator.Play("DDZ_UI_touxiang_jvjizhubo_start", 0, 0);
			// The opposite seat gets a straight 1 s move; the other seats follow Parabola from
			// FXBox to the anchor with 3 as its third argument, also over 1 s. Both paths end by
			// calling animator.Play(0).
			if (pos == oppositePlayerHead.sniperAnchorPos)
			{
				sniperAnchorObj.transform.DOMove(pos.transform.position, 1).SetEase(Ease.InSine).onComplete +=
					() =>
					{
						animator.Play(0);
					};
			}
			else
			{
				DOTween.To((value => {
					sniperAnchorObj.transform.position = Parabola(this.FXBox.transform.position, pos.position,3, value);
				}) , 0 ,1,1).SetEase(Ease.InSine).onComplete +=
					() =>
					{
						animator.Play(0);
					};
			}
		}

	}
}
