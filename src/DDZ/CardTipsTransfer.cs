/*
 * Converts cards between CardInfo objects and integer server codes and forwards hint requests to
 * the prompt AI engines. Codes of 54 and above count as laizi (wild) cards. GetLaiziFollowTips
 * first checks whether the card on the table is a laizi bomb and sends its raw codes to the laizi
 * engine if so. Otherwise it strips the laizi offsets with GetClassicIntCards and picks the
 * classic engine when the hand has no laizi cards, or the laizi engine when it does.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

namespace DDZ{
	public class CardTipsTransfer{

		static DizhuPromptAI_Freeout_V1 freeoutAI = null;
		static DizhuPromptAI_Follow_V1 followAI = null;
		/// <summary>
		/// Created on the first laizi follow request and shared by every later call.
		/// </summary>
		static DizhuPromptAI_LaiziFollow_V1 followLaiziAI = null;
		List<CardInfo> myCards=null;

		/// <summary>
		/// Keeps the input order and reads ServerNum from each card.
		/// </summary>
		public static List<int> GetCardsInt(List<CardInfo> myCards){
			List<int> cardNums = new List<int>();
			for (var i = 0; i < myCards.Count; i++) {
				cardNums.Add (myCards [i].ServerNum);
			}
			return cardNums;
		}


		/// <summary>
		/// Each inner list of codes becomes one hint made of new CardInfo objects.
		/// </summary>
		public static List<List<CardInfo>> GetTipsCardInfo(List<List<int>> tipsInt){
			List<List<CardInfo>> retVal = new List<List<CardInfo>>();
			foreach (List<int> single in tipsInt) {
				List<CardInfo> cardinfo = new List<CardInfo>();
				for (int i = 0; i < single.Count; i++) {
					cardinfo.Add (new CardInfo (single[i]));
				}
				retVal.Add (cardinfo);
			}
			return retVal;
		}

		public static void PrintTips(List<List<int>> tips){
			StringBuilder sb= new StringBuilder ();
			sb.Append ("cardTipTest:ret=");
			sb.Append ("[");
			foreach (List<int> single in tips) {
				sb.Append ("[");
				for (int i = 0; i < single.Count; i++) {
					sb.Append (single [i]);
					sb.Append (",");
				}
				sb.Append ("]");
			}
			sb.Append ("]");

		}


		public static void GetFreeoutTips(List<CardInfo> myCards) {
			MonoSingleton<AIMgr>.Instance.AI_promptCards (GetCardsInt (myCards));
		}

		public static void GetFollowTips(List<CardInfo> topCards,List<CardInfo> myCards){
			MonoSingleton<AIMgr>.Instance.AI_promptCards(
				GetCardsInt(topCards), 
				GetCardsInt(myCards),0);
		}

		public static void GetLaiziFollowTips(
			List<int> topCards, 
			List<int> myCards,
			List<CardInfo> laiziCards,
			int laiziMode,
			int topCardTypeId){

			if(followLaiziAI == null){
				followLaiziAI = new DizhuPromptAI_LaiziFollow_V1();
			}



			int laiziBompType=0;

			// Only a top card type id of 13 is checked for a laizi bomb; any other type keeps
			// laiziBompType at 0.
			if(topCardTypeId==13){
				laiziBompType = IsLaiziBomp(topCards);
			}
			QDebug.LogError ("laiziBompType 个数:"+laiziBompType);

			if(laiziBompType>0){

				followLaiziAI.AI_promptCards(topCards, myCards,  GetCardsInt (laiziCards),laiziBompType,laiziMode);
				return;
			}


			// GetClassicIntCards rewrites the caller's topCards list in place, so the caller sees
			// the stripped codes afterwards.
			List<int> qudiaoLaizi =  GetClassicIntCards(topCards);
			if (laiziCards.Count == 0) {
				//提示0个，走老的算法
				MonoSingleton<AIMgr>.Instance.AI_promptCards (qudiaoLaizi, myCards, 0);
				return;
			}

			followLaiziAI.AI_promptCards(qudiaoLaizi, myCards, GetCardsInt (laiziCards),laiziBompType,laiziMode);

		}

		/// <summary>
		/// True when any code is 54 or above; an empty list gives false.
		/// </summary>
		public static bool IsIncludeLaizi(List<int> cards){
			QDebug.Log ("IsLaiziBomp topCards:" + CardTipsTransfer.arrayToString (cards));
			foreach (int card in cards) {
				if (card >= 54) {
					return true;
				}
			}
			return false;
		}

		public static bool IsIncludeLaizi(List<CardInfo> cards){
			List<int> topCards = GetCardsInt (cards);
			QDebug.Log ("IsLaiziBomp topCards:" + CardTipsTransfer.arrayToString (topCards));
			foreach (int card in topCards) {
				if (card >= 54) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Joins the values with commas and no spaces, so {3,16,29} gives "3,16,29" and an empty
		/// list gives "".
		/// </summary>
		public static string arrayToString(List<int> array){
			string retVal = "";
			foreach(int s in array){
				if(retVal!=""){
					retVal = retVal+","+s;
				}else{
					retVal = $"{s}";
				}
			}
			return retVal;

		}



		public static bool IsIncludeLaiziTest(List<int> cards){
			List<int> topCards = cards;
			QDebug.Log ("IsLaiziBomp topCards:" + CardTipsTransfer.arrayToString (topCards));
			foreach (int card in topCards) {
				if (card >= 54) {
					return true;
				}
			}
			return false;
		}




		/// <summary>
		/// Returns 0 when the group is not a laizi bomb, 1 when the natural cards share one rank, 3
		/// when all cards are laizi with one readable name, and 2 for all-laizi groups with several
		/// names.
		/// </summary>
		public static int IsLaiziBomp(List<int> cards){
			if (cards.Count < 4) {
				return 0;
			}
			if (!IsIncludeLaizi (cards)) {
				return 0;
			}
			bool isTrue = true;
			int firstCard = -1;
			for (int i = 0; i < cards.Count; i++) {
				// Natural cards of the same rank differ by a multiple of 13, for example 3 and 16
				// give -13, and -13 % 13 is 0.
				if (cards [i] < 54) {
					if (firstCard == -1) {
						firstCard = cards [i];
					} else if ((firstCard-cards [i])%13!=0) {
						isTrue = false;
						break;
					}
				}
			}
			if (!isTrue) {
				return 0;
			}
			// firstCard stays -1 only when every card is a laizi code.
			if (firstCard>-1) {
				return 1;
			} else {
				Dictionary<string, int> remove = BaseDeckPattern.groupby(HumanReadableCardHelper.readableList(cards));
				if (remove.Count == 1) {
					return 3;
				} else {
					return 2;
				}
			}
		}


		public static int IsLaiziBompTest(List<int> cards){
			if (cards.Count < 4) {
				return  0;
			}
			if (!IsIncludeLaiziTest (cards)) {
				return  0;
			}
			List<int> topCards = cards;

			bool isTrue = true;
			int firstCard = -1;
			for (var i = 0; i < topCards.Count; i++) {
				if (topCards [i] < 54) {
					if (firstCard == -1) {
						firstCard = topCards [i];
					} else if ((firstCard-topCards [i])%13!=0) {
						isTrue = false;
						break;
					} 
				}
			}
			if (!isTrue) {
				//不符合条件的直接返回
				return 0;
			}
			if (firstCard>-1) {
				return 1;
			} else {
				Dictionary<string, int> remove = BaseDeckPattern.groupby (HumanReadableCardHelper.readableList (topCards));
				//点数相同的郎子炸弹
				if (remove.Count == 1) {
					return 3;
				} else {
					return 2;
				}
			}
		}

		/// <summary>
		/// Maps 54–68 to 0–14 by subtracting 54, and 69 and above by subtracting 69, so 60 becomes
		/// 6 and 72 becomes 3. Codes below 54 are kept, and the same list is returned after being
		/// changed in place.
		/// </summary>
		public static List<int> GetClassicIntCards(List<int> cards){
			for (var j = 0; j < cards.Count; j++) {
					if (cards[j] >= 54&&cards[j]<69) {
						cards[j] = cards[j] - 54;
					} else if(cards[j]>=69){
						cards[j]=cards[j]-69;
					}

			}
			return cards;
		}


}
}
