using System.Collections.Generic;

namespace DDZ
{
	public class DDZGuanEggCardHelperVersion2
	{
		private static bool IsAllJiPai(List<int> cards, int fengRenPeiNum)
		{
			// A null or empty list returns false, so an empty play never counts as all-ji.
			if (cards == null || cards.Count == 0)
			{
				return false;
			}
			foreach (int card in cards)
			{
				if (!EggCardInfo.GetIsJiPaiByServerNum(card, fengRenPeiNum))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns the ranking value of a played set for the given type code, built on a fresh
		/// grouping of topcards; a type code not listed in the switch returns 0.
		/// </summary>
		public static int GetTopCardsValue(List<int> topcards, int cardType, int fengRenPeiNum)
		{
			int result = 0;
			GetCardsInfo(topcards, fengRenPeiNum, out var cardsDict, out var stat, out var sortedCardKeys);
			switch (cardType)
			{
			case 1:
			case 2:
			case 3:
			case 13:
				// When every card is ji the value is 14, skipping the key scan below.
				if (IsAllJiPai(topcards, fengRenPeiNum))
				{
					result = 14;
					break;
				}
				// Takes the first key other than 14 in the count dictionary's enumeration; for a
				// single, pair or triple all real cards share one key, so that key is the value.
				// If only key 14 is present, result stays 0.
				foreach (int key in stat.Keys)
				{
					if (key != 14)
					{
						result = key;
						break;
					}
				}
				break;
			case 15:
				// The remaining cases hand the grouped data to DDZGuanEggCardHelper, whose out
				// parameter supplies the value.
				DDZGuanEggCardHelper.GetCardType(sortedCardKeys, stat, cardsDict, topcards, fengRenPeiNum, out result, 0);
				break;
			case 5:
				DDZGuanEggCardHelper.IsSanDaiDui(sortedCardKeys, stat, cardsDict, topcards, fengRenPeiNum, out result);
				break;
			case 6:
				DDZGuanEggCardHelper.IsShunzi(sortedCardKeys, stat, cardsDict, topcards, fengRenPeiNum, out result);
				break;
			case 7:
				DDZGuanEggCardHelper.IsLiandui(sortedCardKeys, stat, cardsDict, topcards, fengRenPeiNum, out result);
				break;
			case 8:
				DDZGuanEggCardHelper.IsFeijhi0(sortedCardKeys, stat, cardsDict, topcards, fengRenPeiNum, out result);
				break;
			}
			return result;
		}

		/// <summary>
		/// Groups cards by EggCardInfo.GetSortedNumByServerNum, which takes fengRenPeiNum into
		/// account. In the outputs each key's list keeps the input order of its cards, its count
		/// equals that list's length, and cardKeys holds each key once in ascending order. Null or
		/// empty input yields three empty collections.
		/// </summary>
		public static void GetCardsInfo(List<int> allcards, int fengRenPeiNum, out Dictionary<int, List<int>> cardsDict, out Dictionary<int, int> cardsStatDict, out List<int> cardKeys)
		{
			cardsDict = new Dictionary<int, List<int>>();
			cardsStatDict = new Dictionary<int, int>();
			cardKeys = new List<int>();
			if (allcards == null || allcards.Count == 0)
			{
				return;
			}
			for (int i = 0; i < allcards.Count; i++)
			{
				int card = allcards[i];
				int item = EggCardInfo.GetSortedNumByServerNum(card, fengRenPeiNum);
				if (!cardsDict.ContainsKey(item))
				{
					cardsDict.Add(item, new List<int>());
					cardsStatDict.Add(item, 0);
					cardKeys.Add(item);
				}
				cardsDict[item].Add(card);
				cardsStatDict[item]++;
			}
			cardKeys.Sort();
		}

		/// <summary>
		/// Same grouping as GetCardsInfo, but keyed by GetContainLaiziOriginalSortNum, which takes
		/// no fengRenPeiNum.
		/// </summary>
		public static void GetOutCardsInfo(List<int> allcards, out Dictionary<int, List<int>> cardsDict, out Dictionary<int, int> cardsStatDict, out List<int> cardKeys)
		{
			cardsDict = new Dictionary<int, List<int>>();
			cardsStatDict = new Dictionary<int, int>();
			cardKeys = new List<int>();
			if (allcards == null || allcards.Count == 0)
			{
				return;
			}
			for (int i = 0; i < allcards.Count; i++)
			{
				int card = allcards[i];
				int item = EggCardInfo.GetContainLaiziOriginalSortNum(card);
				if (!cardsDict.ContainsKey(item))
				{
					cardsDict.Add(item, new List<int>());
					cardsStatDict.Add(item, 0);
					cardKeys.Add(item);
				}
				cardsDict[item].Add(card);
				cardsStatDict[item]++;
			}
			cardKeys.Sort();
		}

		/// <summary>
		/// For each key above cardvalue, builds a five-card tip: a triple from that key, topped up
		/// with one or two wilds when it holds two or one card, followed by a pair. The pair comes
		/// from the first other key with exactly two cards, else two cards of a key with three,
		/// else one single plus a wild. Only lists that reach exactly five cards are kept. Example:
		/// key 9 with two cards, one wild and key 4 holding a pair gives [9, 9, wild, 4, 4].
		/// </summary>
		private static void Add3Dai2ToTip(List<List<int>> allTips, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int fengRenPeiNum)
		{
			int wildCount = 0;
			if (cardkeys.IndexOf(14) != -1)
			{
				// The wild count is read from key 14's cards only; with no key 14 no wild can be
				// used.
				wildCount = DDZGuanEggCardHelper.GetFengRenPeiCount(cardsDict[14], fengRenPeiNum);
			}
			foreach (int cardkey in cardkeys)
			{
				if (cardkey <= cardvalue)
				{
					continue;
				}
				// The wild budget is reset for each candidate key, so tips are built independently
				// and may reuse the same wilds.
				int wildsLeft = wildCount;
				List<int> list = new List<int>();
				if (cardsStat[cardkey] == 3)
				{
					list.AddRange(cardsDict[cardkey]);
				}
				else if (cardsStat[cardkey] == 2 && wildsLeft > 0)
				{
					list.AddRange(cardsDict[cardkey]);
					list.Add(fengRenPeiNum);
					wildsLeft--;
				}
				else if (cardsStat[cardkey] == 1 && wildsLeft > 1)
				{
					list.AddRange(cardsDict[cardkey]);
					list.Add(fengRenPeiNum);
					list.Add(fengRenPeiNum);
					wildsLeft -= 2;
				}
				bool pairFound = false;
				foreach (int key in cardkeys)
				{
					if (key != cardkey && cardsStat[key] == 2 && !(key == 14 && wildsLeft < wildCount))
					{
						list.AddRange(cardsDict[key]);
						pairFound = true;
						break;
					}
				}
				if (!pairFound)
				{
					foreach (int key2 in cardkeys)
					{
						if (key2 != cardkey && cardsStat[key2] == 3)
						{
							list.Add(cardsDict[key2][0]);
							list.Add(cardsDict[key2][1]);
							pairFound = true;
							break;
						}
					}
				}
				if (!pairFound)
				{
					foreach (int key3 in cardkeys)
					{
						if (key3 != cardkey && cardsStat[key3] == 1 && wildsLeft > 0)
						{
							list.Add(cardsDict[key3][0]);
							list.Add(fengRenPeiNum);
							break;
						}
					}
				}
				// Keys with four or more cards, or too few wilds, leave fewer than five cards and
				// are dropped here.
				if (list.Count == 5)
				{
					allTips.Add(list);
				}
			}
		}

		/// <summary>
		/// Adds every group of exactly four cards, then every group of exactly five, each in
		/// ascending key order and with no value comparison.
		/// </summary>
		private static void Add4Or5ZhaToTips(List<List<int>> allTips, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys)
		{
			for (int i = 4; i <= 5; i++)
			{
				foreach (int cardkey in cardkeys)
				{
					if (cardsStat[cardkey] == i)
					{
						List<int> list = new List<int>();
						list.AddRange(cardsDict[cardkey]);
						allTips.Add(list);
					}
				}
			}
		}

		/// <summary>
		/// Adds groups of exactly six, seven and eight cards in that order; groups outside 4–8 are
		/// not added by this or the previous helper.
		/// </summary>
		private static void Add6OrMoreZhaToTips(List<List<int>> allTips, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys)
		{
			for (int i = 6; i <= 8; i++)
			{
				foreach (int cardkey in cardkeys)
				{
					if (cardsStat[cardkey] == i)
					{
						List<int> list = new List<int>();
						list.AddRange(cardsDict[cardkey]);
						allTips.Add(list);
					}
				}
			}
		}

		/// <summary>
		/// Adds groups whose count matches the played bomb and whose key beats it, ordered by the
		/// group's SortNum.
		/// </summary>
		private static void AddSameCountBiggerZhaToTip(List<List<int>> allTips, int upcardsCount, int upcardvalue, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys)
		{
			List<EggCardTongHuaShunGroup> list = new List<EggCardTongHuaShunGroup>();
			foreach (int cardkey in cardkeys)
			{
				if (cardsStat[cardkey] == upcardsCount && cardkey > upcardvalue)
				{
					EggCardTongHuaShunGroup item = new EggCardTongHuaShunGroup(cardsDict[cardkey], cardkey);
					list.Add(item);
				}
			}
			if (list.Count == 0)
			{
				return;
			}
			list.Sort((EggCardTongHuaShunGroup a, EggCardTongHuaShunGroup b) => a.SortNum - b.SortNum);
			for (int i = 0; i < list.Count; i++)
			{
				allTips.Add(list[i].CardsServerNumList);
			}
		}

		/// <summary>
		/// Adds every group with more cards than upcardsCount, whatever its key, since a larger
		/// count is enough to beat the played bomb.
		/// </summary>
		private static void AddMoreCountZhaToTip(List<List<int>> allTips, int upcardsCount, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys)
		{
			foreach (int cardkey in cardkeys)
			{
				if (cardsStat[cardkey] > upcardsCount)
				{
					List<int> list = new List<int>();
					list.AddRange(cardsDict[cardkey]);
					allTips.Add(list);
				}
			}
		}

		/// <summary>
		/// Adds every group with exactly needCount cards, with no value check.
		/// </summary>
		private static void AddNXingZhaToTip(List<List<int>> allTips, int needCount, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys)
		{
			foreach (int cardkey in cardkeys)
			{
				if (cardsStat[cardkey] == needCount)
				{
					List<int> list = new List<int>();
					list.AddRange(cardsDict[cardkey]);
					allTips.Add(list);
				}
			}
		}

		/// <summary>
		/// Beats a bomb of the same size by adding one wild to a group one card short. Keys 14, 15
		/// and 16 are excluded, and played sets under four cards are ignored. Example: played four
		/// 7s (count 4, value 7); three 9s plus a wild gives [9, 9, 9, wild]. The wild is appended
		/// as fengRenPeiNum, not as a card taken from key 14.
		/// </summary>
		private static void AddSameCountBiggerWith1FengRenPeiZhaToTips(List<List<int>> allTips, int upcardsCount, int upcardsValue, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int fengRenPeiNum)
		{
			if (upcardsCount < 4)
			{
				return;
			}
			int wildCount = 0;
			if (cardkeys.IndexOf(14) != -1)
			{
				wildCount = DDZGuanEggCardHelper.GetFengRenPeiCount(cardsDict[14], fengRenPeiNum);
			}
			if (wildCount <= 0)
			{
				return;
			}
			foreach (int cardkey in cardkeys)
			{
				if (cardkey != 14 && cardkey != 15 && cardkey != 16 && cardsStat[cardkey] == upcardsCount - 1 && cardkey > upcardsValue)
				{
					List<int> list = new List<int>();
					list.AddRange(cardsDict[cardkey]);
					list.Add(fengRenPeiNum);
					allTips.Add(list);
				}
			}
		}

		/// <summary>
		/// Same as the one-wild version but for groups two cards short, and it needs at least two
		/// wilds.
		/// </summary>
		private static void AddSameCountBiggerWith2FengRenPeiZhaToTips(List<List<int>> allTips, int upcardsCount, int upcardsValue, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int fengRenPeiNum)
		{
			if (upcardsCount < 4)
			{
				return;
			}
			int wildCount = 0;
			if (cardkeys.IndexOf(14) != -1)
			{
				wildCount = DDZGuanEggCardHelper.GetFengRenPeiCount(cardsDict[14], fengRenPeiNum);
			}
			if (wildCount <= 1)
			{
				return;
			}
			foreach (int cardkey in cardkeys)
			{
				if (cardkey != 14 && cardkey != 15 && cardkey != 16 && cardsStat[cardkey] == upcardsCount - 2 && cardkey > upcardsValue)
				{
					List<int> list = new List<int>();
					list.AddRange(cardsDict[cardkey]);
					list.Add(fengRenPeiNum);
					list.Add(fengRenPeiNum);
					allTips.Add(list);
				}
			}
		}

		/// <summary>
		/// For every bomb size from minBombCardsCount up to 10, adds groups one short of that size
		/// plus one wild. With the default 4, groups of 3 to 9 cards qualify. Keys 14, 15 and 16
		/// are skipped.
		/// </summary>
		private static void AddWith1FengRenPeiZhaToTips(List<List<int>> allTips, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int fengRenPeiNum, int minBombCardsCount)
		{
			if (minBombCardsCount < 4)
			{
				return;
			}
			int wildCount = 0;
			if (cardkeys.IndexOf(14) != -1)
			{
				wildCount = DDZGuanEggCardHelper.GetFengRenPeiCount(cardsDict[14], fengRenPeiNum);
			}
			if (wildCount <= 0)
			{
				return;
			}
			for (int i = minBombCardsCount; i < 11; i++)
			{
				foreach (int cardkey in cardkeys)
				{
					if (cardkey != 14 && cardkey != 15 && cardkey != 16 && cardsStat[cardkey] == i - 1)
					{
						List<int> list = new List<int>();
						list.AddRange(cardsDict[cardkey]);
						list.Add(fengRenPeiNum);
						allTips.Add(list);
					}
				}
			}
		}

		/// <summary>
		/// Two-wild counterpart: groups two short of each size from minBombCardsCount to 10, so
		/// with 4 that is groups of 2 to 8 cards, each given two wilds.
		/// </summary>
		private static void AddWith2FengRenPeiZhaToTips(List<List<int>> allTips, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int fengRenPeiNum, int minBombCardsCount)
		{
			if (minBombCardsCount < 4)
			{
				return;
			}
			int wildCount = 0;
			if (cardkeys.IndexOf(14) != -1)
			{
				wildCount = DDZGuanEggCardHelper.GetFengRenPeiCount(cardsDict[14], fengRenPeiNum);
			}
			if (wildCount <= 1)
			{
				return;
			}
			for (int i = minBombCardsCount; i < 11; i++)
			{
				foreach (int cardkey in cardkeys)
				{
					if (cardkey != 14 && cardkey != 15 && cardkey != 16 && cardsStat[cardkey] == i - 2)
					{
						List<int> list = new List<int>();
						list.AddRange(cardsDict[cardkey]);
						list.Add(fengRenPeiNum);
						list.Add(fengRenPeiNum);
						allTips.Add(list);
					}
				}
			}
		}

		private static void AddTongHuaToTips(List<List<int>> allTips, List<int> allcards, int fengRenPeiNum, int cardvalue)
		{
			// Suit codes are queried from 3 down to 0; the stable sort below keeps this order
			// among groups of equal SortNum.
			List<int> list = new List<int> { 3, 2, 1, 0 };
			List<EggCardTongHuaShunGroup> groups = new List<EggCardTongHuaShunGroup>();
			for (int i = 0; i < list.Count; i++)
			{
				int tonghuaWithColor = list[i];
				List<EggCardTongHuaShunGroup> tongHuaGroups = DDZGuanEggCardHelper.GetTongHuaGroups(allcards, fengRenPeiNum, tonghuaWithColor);
				foreach (EggCardTongHuaShunGroup item in tongHuaGroups)
				{
					// Only flush groups whose SortNum exceeds cardvalue are kept; passing 0 keeps
					// every group with a positive SortNum.
					if (item.SortNum > cardvalue)
					{
						groups.Add(item);
					}
				}
			}
			int count = groups.Count;
			// Insertion sort, ascending by SortNum. Example: SortNums [9, 6, 9] become [6, 9, 9],
			// and the two 9s keep their suit order.
			if (count > 1)
			{
				for (int j = 1; j < count; j++)
				{
					EggCardTongHuaShunGroup eggCardTongHuaShunGroup = groups[j];
					int k = j - 1;
					while (k > -1 && eggCardTongHuaShunGroup.SortNum < groups[k].SortNum)
					{
						groups[k + 1] = groups[k];
						k--;
					}
					groups[k + 1] = eggCardTongHuaShunGroup;
				}
			}
			for (int l = 0; l < count; l++)
			{
				allTips.Add(groups[l].CardsServerNumList);
			}
		}

		/// <summary>
		/// Adds keys 15 and 16 together as one tip, only when each holds exactly two cards.
		/// </summary>
		private static void AddTianWanZhaToTips(List<List<int>> allTips, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
		{
			if (cardsStat.ContainsKey(15) && cardsStat.ContainsKey(16) && cardsStat[15] == 2 && cardsStat[16] == 2)
			{
				List<int> list = new List<int>();
				list.AddRange(cardsDict[15]);
				list.AddRange(cardsDict[16]);
				allTips.Add(list);
			}
		}

		/// <summary>
		/// For each key above cardvalue holding exactly paiCount cards, takes its first needCount
		/// cards as a tip. needCount must not exceed paiCount or the index runs past the list.
		/// </summary>
		private static void ChaiPaiToTip(List<List<int>> allTips, int cardvalue, int paiCount, int needCount, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys)
		{
			foreach (int cardkey in cardkeys)
			{
				if (cardkey > cardvalue && cardsStat[cardkey] == paiCount)
				{
					List<int> list = new List<int>();
					for (int i = 0; i < needCount; i++)
					{
						list.Add(cardsDict[cardkey][i]);
					}
					allTips.Add(list);
				}
			}
		}

		public static List<List<int>> GetDanTipBySort(List<int> allCards, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int fengRenPeiNum)
		{
			List<List<int>> list = new List<List<int>>();
			// Whole singles come first, then singles split from pairs, then from triples. Example:
			// cardvalue 5, key 6 with one card and key 7 with two gives [6] before [7].
			for (int i = 1; i <= 3; i++)
			{
				ChaiPaiToTip(list, cardvalue, i, 1, cardsDict, cardsStat, cardkeys);
			}
			Add4Or5ZhaToTips(list, cardsDict, cardsStat, cardkeys);
			AddTongHuaToTips(list, allCards, fengRenPeiNum, 0);
			Add6OrMoreZhaToTips(list, cardsDict, cardsStat, cardkeys);
			AddWith1FengRenPeiZhaToTips(list, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
			AddWith2FengRenPeiZhaToTips(list, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
			AddTianWanZhaToTips(list, cardsDict, cardsStat);
			return list;
		}

		public static List<List<int>> GetDuiTipBySort(List<int> allCards, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int fengRenPeiNum)
		{
			List<List<int>> list = new List<List<int>>();
			// Whole pairs come before pairs split from triples.
			for (int i = 2; i <= 3; i++)
			{
				ChaiPaiToTip(list, cardvalue, i, 2, cardsDict, cardsStat, cardkeys);
			}
			Add4Or5ZhaToTips(list, cardsDict, cardsStat, cardkeys);
			AddTongHuaToTips(list, allCards, fengRenPeiNum, 0);
			Add6OrMoreZhaToTips(list, cardsDict, cardsStat, cardkeys);
			AddWith1FengRenPeiZhaToTips(list, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
			AddWith2FengRenPeiZhaToTips(list, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
			AddTianWanZhaToTips(list, cardsDict, cardsStat);
			return list;
		}

		public static List<List<int>> GetSanzhangTipBySort(List<int> allCards, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int fengRenPeiNum)
		{
			List<List<int>> list = new List<List<int>>();
			// Only groups of exactly three are used for triples; larger groups appear later among
			// the bombs.
			ChaiPaiToTip(list, cardvalue, 3, 3, cardsDict, cardsStat, cardkeys);
			Add4Or5ZhaToTips(list, cardsDict, cardsStat, cardkeys);
			AddTongHuaToTips(list, allCards, fengRenPeiNum, 0);
			Add6OrMoreZhaToTips(list, cardsDict, cardsStat, cardkeys);
			AddWith1FengRenPeiZhaToTips(list, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
			AddWith2FengRenPeiZhaToTips(list, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
			AddTianWanZhaToTips(list, cardsDict, cardsStat);
			return list;
		}

		public static List<List<int>> GetSanDai2TipBySort(List<int> allCards, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int fengRenPeiNum)
		{
			List<List<int>> list = new List<List<int>>();
			// Triple-with-pair tips are built by Add3Dai2ToTip and come first.
			Add3Dai2ToTip(list, cardsDict, cardsStat, cardkeys, cardvalue, fengRenPeiNum);
			Add4Or5ZhaToTips(list, cardsDict, cardsStat, cardkeys);
			AddTongHuaToTips(list, allCards, fengRenPeiNum, 0);
			Add6OrMoreZhaToTips(list, cardsDict, cardsStat, cardkeys);
			AddWith1FengRenPeiZhaToTips(list, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
			AddWith2FengRenPeiZhaToTips(list, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
			AddTianWanZhaToTips(list, cardsDict, cardsStat);
			return list;
		}

		public static List<List<int>> GetDanShunTipBySort(List<int> allCards, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount, int fengRenPeiNum)
		{
			List<List<int>> allTips = new List<List<int>>();
			// Straights come from DDZGuanEggCardHelper.GetPureShunziGroups, keep only those with
			// SortNum above cardvalue, and are listed ascending before the bombs.
			List<EggCardTongHuaShunGroup> pureShunziGroups = DDZGuanEggCardHelper.GetPureShunziGroups(allCards, fengRenPeiNum);
			List<EggCardTongHuaShunGroup> list = new List<EggCardTongHuaShunGroup>();
			foreach (EggCardTongHuaShunGroup item2 in pureShunziGroups)
			{
				if (item2.SortNum > cardvalue)
				{
					list.Add(item2);
				}
			}
			list.Sort((EggCardTongHuaShunGroup a, EggCardTongHuaShunGroup b) => a.SortNum - b.SortNum);
			for (int i = 0; i < list.Count; i++)
			{
				allTips.Add(list[i].CardsServerNumList);
			}
			Add4Or5ZhaToTips(allTips, cardsDict, cardsStat, cardkeys);
			AddTongHuaToTips(allTips, allCards, fengRenPeiNum, 0);
			Add6OrMoreZhaToTips(allTips, cardsDict, cardsStat, cardkeys);
			AddWith1FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
			AddWith2FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
			AddTianWanZhaToTips(allTips, cardsDict, cardsStat);
			return allTips;
		}

		public static List<List<int>> GetShuangShunTipBySort(List<int> allCards, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount, int fengRenPeiNum)
		{
			List<List<int>> allTips = new List<List<int>>();
			// Same pattern as the single straight, using GetMubanGroups.
			List<EggCardTongHuaShunGroup> mubanGroups = DDZGuanEggCardHelper.GetMubanGroups(allCards, fengRenPeiNum);
			List<EggCardTongHuaShunGroup> list = new List<EggCardTongHuaShunGroup>();
			foreach (EggCardTongHuaShunGroup item2 in mubanGroups)
			{
				if (item2.SortNum > cardvalue)
				{
					list.Add(item2);
				}
			}
			list.Sort((EggCardTongHuaShunGroup a, EggCardTongHuaShunGroup b) => a.SortNum - b.SortNum);
			for (int i = 0; i < list.Count; i++)
			{
				allTips.Add(list[i].CardsServerNumList);
			}
			Add4Or5ZhaToTips(allTips, cardsDict, cardsStat, cardkeys);
			AddTongHuaToTips(allTips, allCards, fengRenPeiNum, 0);
			Add6OrMoreZhaToTips(allTips, cardsDict, cardsStat, cardkeys);
			AddWith1FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
			AddWith2FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
			AddTianWanZhaToTips(allTips, cardsDict, cardsStat);
			return allTips;
		}

		public static List<List<int>> GetSanShunTipBySort(List<int> allCards, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount, int fengRenPeiNum)
		{
			List<List<int>> allTips = new List<List<int>>();
			// Same pattern as the single straight, using GetGangbanGroups.
			List<EggCardTongHuaShunGroup> gangbanGroups = DDZGuanEggCardHelper.GetGangbanGroups(allCards, fengRenPeiNum);
			List<EggCardTongHuaShunGroup> list = new List<EggCardTongHuaShunGroup>();
			foreach (EggCardTongHuaShunGroup item2 in gangbanGroups)
			{
				if (item2.SortNum > cardvalue)
				{
					list.Add(item2);
				}
			}
			list.Sort((EggCardTongHuaShunGroup a, EggCardTongHuaShunGroup b) => a.SortNum - b.SortNum);
			for (int i = 0; i < list.Count; i++)
			{
				allTips.Add(list[i].CardsServerNumList);
			}
			Add4Or5ZhaToTips(allTips, cardsDict, cardsStat, cardkeys);
			AddTongHuaToTips(allTips, allCards, fengRenPeiNum, 0);
			Add6OrMoreZhaToTips(allTips, cardsDict, cardsStat, cardkeys);
			AddWith1FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
			AddWith2FengRenPeiZhaToTips(allTips, cardsDict, cardsStat, cardkeys, fengRenPeiNum, 4);
			AddTianWanZhaToTips(allTips, cardsDict, cardsStat);
			return allTips;
		}

		/// <summary>
		/// Lists bombs that beat a played bomb of upcardsCount cards and value upcardvalue. The
		/// plain '&amp;' evaluates both operands but gives the same result as '&amp;&amp;'.
		/// </summary>
		public static List<List<int>> GetAllZha(List<int> allCards, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int upcardvalue, int upcardsCount, int fengRenPeiNum, bool isTonghua)
		{
			List<List<int>> list = new List<List<int>>();
			// A played five-card flush is beaten only by a higher flush, a group of six or more,
			// wild-augmented groups of six or more, or the key 15 and 16 set; groups of the same
			// size are never offered.
			if (upcardsCount == 5 & isTonghua)
			{
				AddTongHuaToTips(list, allCards, fengRenPeiNum, upcardvalue);
				AddMoreCountZhaToTip(list, 5, cardsDict, cardsStat, cardkeys);
				AddWith1FengRenPeiZhaToTips(list, cardsDict, cardsStat, cardkeys, fengRenPeiNum, upcardsCount + 1);
				AddWith2FengRenPeiZhaToTips(list, cardsDict, cardsStat, cardkeys, fengRenPeiNum, upcardsCount + 1);
				AddTianWanZhaToTips(list, cardsDict, cardsStat);
				return list;
			}
			AddSameCountBiggerZhaToTip(list, upcardsCount, upcardvalue, cardsDict, cardsStat, cardkeys);
			if (upcardsCount == 4)
			{
				// A played four-card bomb is beaten by any group of exactly five, any flush and
				// any larger group, after the same-size groups with higher keys.
				AddNXingZhaToTip(list, 5, cardsDict, cardsStat, cardkeys);
				AddTongHuaToTips(list, allCards, fengRenPeiNum, 0);
				AddMoreCountZhaToTip(list, 5, cardsDict, cardsStat, cardkeys);
			}
			else if (upcardsCount == 5)
			{
				AddTongHuaToTips(list, allCards, fengRenPeiNum, 0);
				AddMoreCountZhaToTip(list, upcardsCount, cardsDict, cardsStat, cardkeys);
			}
			else
			{
				// For any other size only larger groups are added after the same-size ones.
				AddMoreCountZhaToTip(list, upcardsCount, cardsDict, cardsStat, cardkeys);
			}
			// Wild-augmented same-size groups need upcardsCount of at least four, because those
			// helpers return early otherwise.
			AddSameCountBiggerWith1FengRenPeiZhaToTips(list, upcardsCount, upcardvalue, cardsDict, cardsStat, cardkeys, fengRenPeiNum);
			AddSameCountBiggerWith2FengRenPeiZhaToTips(list, upcardsCount, upcardvalue, cardsDict, cardsStat, cardkeys, fengRenPeiNum);
			// Passing upcardsCount + 1 limits wild-augmented bombs to sizes strictly greater than
			// the played bomb, up to 10.
			AddWith1FengRenPeiZhaToTips(list, cardsDict, cardsStat, cardkeys, fengRenPeiNum, upcardsCount + 1);
			AddWith2FengRenPeiZhaToTips(list, cardsDict, cardsStat, cardkeys, fengRenPeiNum, upcardsCount + 1);
			AddTianWanZhaToTips(list, cardsDict, cardsStat);
			return list;
		}
	}
}
