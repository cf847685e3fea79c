/*
 * A hand card that drives drag selection through static indices on TableTools. Pointer down
 * records this card's SortIndex as the start, and entering another card while pressed sets the
 * end. Pointer up resets both and raises CardSelEnd so that TableTools.Update applies the
 * selection.
 */
using UnityEngine;

namespace DDZ.UI
{
	public class PokerCard : MonoBehaviour
	{

		public CardInfo cardInfo;
		public JDCardEndgameClickable cardClickable;

		public bool CanNotClick = false;
		public int SortIndex = 0;
	
		/// <summary>
		/// The card reacts to touches only after this is called; CanNotClick then blocks all three
		/// handlers.
		/// </summary>
		public void RegisterTouchEvent()
		{
			//OnPressDown
			EventTriggerListener.GetListener(this.gameObject).onPointerDown += new EventTriggerListener.PointerEventDelegate(OnPointerDown_Handler);
			//OnPressUp
			EventTriggerListener.GetListener(this.gameObject).onPointerUp += new EventTriggerListener.PointerEventDelegate(OnPointerUp_Handler);
			//OnPointerEnter
			EventTriggerListener.GetListener(this.gameObject).onPointerEnter += new EventTriggerListener.PointerEventDelegate(OnPointerEnter_Handler);
		}
		
		private void OnPointerDown_Handler(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
		{
			if (CanNotClick) return;

			TableTools.CardSelStartIdx = SortIndex;
			
			// Running the enter handler here makes a tap on one card select it, since start and
			// end both become its SortIndex.
			OnPointerEnter_Handler(go, eventData);
		}

		private void OnPointerUp_Handler(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
		{
			if (CanNotClick) return;

			TableTools.CardSelEndIdx = -1;
			TableTools.CardSelStartIdx = -1;
			TableTools.CardSelEnd = true;
			SoundMgr.Instance.PlayVoice("click_cards");
		}
		private void OnPointerEnter_Handler(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
		{
			if (CanNotClick) return;

			// Cards the pointer passes over are ignored unless a press started on a clickable
			// card.
			if (TableTools.CardSelStartIdx == -1) return;
			
			TableTools.CardSelEndIdx = SortIndex;
		}
	}
}
