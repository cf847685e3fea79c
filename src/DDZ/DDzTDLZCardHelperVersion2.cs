/*
 * Builds hint lists for a card game with wild cards. Given the hand's server card numbers, the
 * previous play and that play's type code, Tips returns every candidate play that could follow it,
 * each as a list of server numbers, in a fixed order of preference. Tips first splits the hand
 * into natural cards and wild cards, groups each by rank key, and derives the previous play's
 * strength with GetCardsValue. It then passes the grouped data to one GetXxxTipBySort method per
 * type. Each of those recomputes the hand's reasonable straights, pair runs and planes so it can
 * prefer cards that break none of them, and most finish by appending bombs from
 * AddNormalBombTipsBySort. Every method is static and the class holds only constants, so each call
 * rebuilds its grouping from its arguments.
 */
namespace DDZ
{
    using UnityEngine;
    using System;
    using System.Collections.Generic;
    using LitJson;
    using System.Linq;
    /// <summary>
    /// Stateless holder of the hint search. Natural cards use rank keys 3 to CARDKEYE, the two
    /// kings keep 52 and 53, and wild cards stay in separate lists keyed by GetLzKeyValue, so no
    /// natural-card structure ever contains a wild card.
    /// </summary>
    public class DDZTDLZCardHelperVersion2
    {
		/// <summary>
		/// Result of GetNormalBombType, decided only by which cards of a play are wild. YingBomb
		/// has no wild card, SingleLzBomb has wild cards and no card below CARDKEYXW, and RuanBomb
		/// mixes wild and natural cards.
		/// </summary>
		public enum TDLZBombType
		{
			RuanBomb,//软炸弹
			YingBomb,//硬炸弹
			LzBomb,//癞子炸弹
			SingleLzBomb,//单个癞子炸弹
		};
		/// <summary>
		/// Rank keys on one ascending integer scale, so plain comparison orders cards. The
		/// server-number mapping in Tips, GetCardsValue and GetCardKey yields 3 to 15 for natural
		/// cards, and straights, pair runs and planes must end at or below CARDKEYA.
		/// </summary>
		public const int CARDKEY3 = 3;
		public const int CARDKEY4 = 4;
		public const int CARDKEY5 = 5;
		public const int CARDKEY6 = 6;
		public const int CARDKEY7 = 7;
		public const int CARDKEY8 = 8;
		public const int CARDKEY9 = 9;
		public const int CARDKEY10 = 10;
		public const int CARDKEYJ = 11;
		public const int CARDKEYQ = 12;
		public const int CARDKEYk = 13;
		public const int CARDKEYA = 14;
		public const int CARDKEYE = 15;
		/// <summary>
		/// The two kings keep their server numbers 52 and 53 as keys. They therefore sort above
		/// every natural key and can never be consecutive with CARDKEYA. Tips treats any server
		/// number above CARDKEYDW as a wild card.
		/// </summary>
		public const int CARDKEYXW = 52;
		public const int CARDKEYDW = 53;
		/// <summary>
		/// Entry point. allcards is the hand, upcards the previous play and outedCardType its type
		/// code from 1 to 14; any other code leaves the result empty. Before dispatch, cardkeys and
		/// lzCardkeys are sorted ascending and lzCards is sorted by wild key. Every helper relies
		/// on that order, both for its run checks and for treating lzCards[0] as the lowest wild
		/// card and the last entries as the highest.
		/// </summary>
		public static List<List<int>> Tips(List<int> allcards, List<int> upcards, int outedCardType)
		{
			List<List<int>> tips = new List<List<int>>(); //所有提示
			Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>(); //服务器数值，每个元素对应的牌的keys
			Dictionary<int, int> cardsStat = new Dictionary<int, int>();  //服务器数组，每个元素对应的牌的数量
			List<int> cardkeys = new List<int>();  //服务器牌值数组
			Dictionary<int, List<int>> lzCardsDict = new Dictionary<int, List<int>>(); //服务器数值，每个元素对应的牌的keys
			Dictionary<int, int> lzCardsStat = new Dictionary<int, int>();  //服务器癞子牌数组，每个元素对应的牌的数量
			List<int> lzCardkeys = new List<int>();  //服务器癞子牌值数组

			List<int> lzCards = new List<int>();  //所有癞子牌(键值)
			int origin=0; //初始化参数
			int lzKEY = 0;
			foreach (int servernum in allcards)
			{
				// Any number above CARDKEYDW is treated as wild and grouped by GetLzKeyValue. Wild
				// cards therefore never enter cardsDict, cardsStat or cardkeys; only the lz
				// parameters carry them into the type methods.
				if (servernum > CARDKEYDW)
				{
					lzKEY = GetLzKeyValue(servernum);
					if (!lzCardsDict.ContainsKey(lzKEY))
					{
						lzCardsDict.Add(lzKEY, new List<int>());
						lzCardsStat.Add(lzKEY, 0);
						lzCardkeys.Add(lzKEY);
					}
					lzCardsDict[lzKEY].Add(servernum);
					lzCardsStat[lzKEY] += 1;
					lzCards.Add(servernum);
				}
				else
				{
					// Natural cards map by n % 13 + 1, and results 1 and 2 are lifted by 13. For
					// example, 15 gives 3, 25 gives 13, and 26 gives 1 and then 14. The numbers 52
					// and 53 keep themselves as keys.
					origin = servernum % CARDKEYk + 1;
					if (servernum > 51)
					{
						origin = servernum;
					}
					else
					{
						origin = servernum % CARDKEYk + 1;
					}
					if (origin < 3)
					{
						origin = origin + 13;
					}
					// The first time a key is seen, its card list, its counter and its cardkeys
					// entry are created together. The three structures therefore share one key
					// set, and cardsDict[key].Count always equals cardsStat[key].
					if (!cardsDict.ContainsKey(origin))
					{
						cardsDict.Add(origin, new List<int>());
						cardsStat.Add(origin, 0);
						cardkeys.Add(origin);
					}
					cardsDict[origin].Add(servernum);
					cardsStat[origin] += 1;
				}

			}
			// Sorting is required. Every run search tests cardkeys[i + n - 1] against cardkeys[i]
			// + n - 1, and that only proves n consecutive ranks on a sorted list of distinct keys.
			cardkeys.Sort();
			lzCardkeys.Sort((int a, int b) =>
			{
				return a - b;
			});
			// Ordering by wild key makes lzCards[0] the wild card with the lowest key and the last
			// element the highest. Cards that share a wild key keep no defined relative order,
			// because List.Sort is not stable.
			lzCards.Sort((int a, int b) =>
			{
				return GetLzKeyValue(a) - GetLzKeyValue(b);
			});
			// cardvalue is the one number most type methods compare against: a natural candidate's
			// leading key must be strictly greater than it.
			int cardvalue = GetCardsValue(upcards, outedCardType);//上家出牌的牌型值
			QDebug.LogError("上家出牌的牌力值:---->>  " + cardvalue);
			// The type code selects the search. Straights, pair runs and planes also receive
			// upcards.Count, because the strength key alone does not fix their length; the bomb
			// search receives upcards itself so it can classify the previous bomb.
			switch (outedCardType)
			{
				case 1:
					tips = GetDanTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, lzCardsDict, lzCardsStat, lzCardkeys, lzCards);
					break;
				case 2:
					tips = GetDuiTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, lzCardsDict, lzCardsStat, lzCardkeys, lzCards);
					break;
				case 3:
					tips = GetSanzhangTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, lzCardsDict, lzCardsStat, lzCardkeys, lzCards);
					break;
				case 4:
					tips = GetSanDai1TipBySort(cardsDict, cardsStat, cardkeys, cardvalue, lzCardsDict, lzCardsStat, lzCardkeys, lzCards);
					break;
				case 5:
					tips = GetSanDai2TipBySort(cardsDict, cardsStat, cardkeys, cardvalue, lzCardsDict, lzCardsStat, lzCardkeys, lzCards);
					break;
				case 6:
					tips = GetDanShunTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count, lzCardsDict, lzCardsStat, lzCardkeys, lzCards);
					break;
				case 7:
					tips = GetShuangShunTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count, lzCardsDict, lzCardsStat, lzCardkeys, lzCards);
					break;
				case 8:
					tips = GetSanShunTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count, lzCardsDict, lzCardsStat, lzCardkeys, lzCards);
					break;
				case 9:
					tips = GetFeijiDaiDanTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count, lzCardsDict, lzCardsStat, lzCardkeys, lzCards);
					break;
				case 10:
					tips = GetFeijiDaiDuiTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count, lzCardsDict, lzCardsStat, lzCardkeys, lzCards);
					break;
				case 11:
					tips = GetSiDai2danTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, lzCardsDict, lzCardsStat, lzCardkeys, lzCards);
					break;
				case 12:
					tips = GetSiDai2duiTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, lzCardsDict, lzCardsStat, lzCardkeys, lzCards);
					break;
				case 13:
					tips = GetNormalBombTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards, lzCardsDict, lzCardsStat, lzCardkeys, lzCards);
					break;
				// Code 14 returns no tips at all, not even bombs.
				case 14:
					tips = new List<List<int>>();
					break;
			}
			// The result is written as JSON through QDebug at error level before it is returned.
			QDebug.LogError("提示内容：" + JsonMapper.ToJson(tips));
			return tips;
		}
		/// <summary>
		/// 服务端数,表示一手牌,各花色的数量;
		/// 0方块3,1方块4,2方块5,3方块6,4方块7,5方块8,6方块9,7方块10,8方块J,9方块Q,10方块K,11方块A,12方块2
		/// 13梅花3,14梅花4,15梅花5,16梅花6,17梅花7,18梅花8,19梅花9,20梅花10,21梅花J,22梅花Q,23梅花K,24梅花A,25梅花2
		/// 26红桃3,27红桃4,28红桃5,29红桃6,30红桃7,31红桃8,32红桃9,33红桃10,34红桃J,35红桃Q,36红桃K,37红桃A,38红桃2
		/// 39黑桃3,40黑桃4,41黑桃5,42黑桃6,43黑桃7,44黑桃8,45黑桃9,46黑桃10,47黑桃J,48黑桃Q,49黑桃K,50黑桃A,51黑桃2
		/// 服务器牌是从0开始，到       54普通癞子1,55普通癞子2,56普通癞子3,57普通癞子4, 69天王癞子1, 70天王癞子2,  71天王癞子3,72天王癞子4,52小王,53大王
		/// </summary>
		public static int GetCardsValue(List<int> allcards, int cardType)
		{
			// Derives the previous play's strength key from its cards and type code. It counts
			// cards per key, then picks one key according to the type; only cardsStat and cardkeys
			// are read afterwards. A type code not listed below leaves the result at 0.
			int time = 0; //牌的最大牌力值
			Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>(); //服务器数值，每个元素对应的牌的keys
			Dictionary<int, int> cardsStat = new Dictionary<int, int>();  //服务器数组，每个元素对应的牌的数量
			List<int> cardkeys = new List<int>();  //服务器牌值数组
			int origin = 0;
			foreach (int servernum in allcards)
			{
				// Wild detection here uses GameCommon.IsWildCard rather than the CARDKEYDW
				// threshold. A wild card is counted under its wild key, so three natural cards of
				// key 8 plus a wild card of key 8 count as four under key 8.
				origin = servernum % CARDKEYk + 1;
				if (GameCommon.IsWildCard(servernum))
				{
					origin = GetLzKeyValue(servernum);
				}
				else
				{
					if (servernum > 51)
					{
						origin = servernum;
					}
					else
					{
						origin = servernum % CARDKEYk + 1;
					}

					if (origin < 3)
					{
						origin = origin + CARDKEYk;
					}
				}
				if (!cardsDict.ContainsKey(origin))
				{
					cardsDict.Add(origin, new List<int>());
					cardsStat.Add(origin, 0);
					cardkeys.Add(origin);
				}
				cardsStat[origin] += 1;
			}
			cardkeys.Sort();
			switch (cardType)
			{
				// Single, pair, triple and bomb take the key of whichever entry the dictionary
				// enumerates first. For a play of one key that is simply the key; for a mixed bomb
				// it depends on the entries present.
				case 1:
				case 2:
				case 3:
				case 13:
					foreach (KeyValuePair<int, int> kv in cardsStat)
					{
						time = kv.Key;
						break;
					}
					break;
				// Three with attachments uses the key counted exactly three times. For example,
				// keys 5, 5, 5 and 9 give 5.
				case 4:
				case 5:
					foreach (KeyValuePair<int, int> kv in cardsStat)
					{
						if (kv.Value == 3)
						{
							time = kv.Key;
							break;
						}
					}
					break;
				// Runs use their lowest key, wild keys included. For example, a straight with keys
				// 7 to 11 gives 7.
				case 6:
				case 7:
				case 8:
					time = cardkeys.Min();
					break;
				// A plane with singles accepts a count of three or more, so a key holding three
				// plane cards plus one attachment still qualifies. The loop stops at the first
				// qualifying entry enumerated, which is not necessarily the lowest key.
				case 9:
					foreach (KeyValuePair<int, int> kv in cardsStat)
					{
						if (kv.Value >= 3)
						{
							time = kv.Key;
							break;
						}
					}
					break;
				case 10:
					foreach (KeyValuePair<int, int> kv in cardsStat)
					{
						if (kv.Value == 3)
						{
							time = kv.Key;
							break;
						}
					}
					break;
				// Four with attachments takes the highest key counted four times. For example,
				// four cards of key 4 and four of key 9, the 9s played as two pairs, give 9.
				case 11:
				case 12:
					foreach (KeyValuePair<int, int> kv in cardsStat)
					{
						if (kv.Value == 4)
						{
							time = kv.Key > time ? kv.Key : time;
						}
					}
					break;
				// Code 14 always gets CARDKEYA as its value.
				case 14:
					time = CARDKEYA;
					break;
			}
			return time;
		}
		/// <summary>
		/// 获取癞子牌的牌力
		/// </summary>
		/// <param name="cardnum"></param>
		/// <returns></returns>
		public static int GetLzKeyValue(int serverNum)
		{
			// Maps a wild card's server number to a rank key. It subtracts 54 or 69, depending on
			// which GameCommon predicate accepts the card, then applies the same % 13 + 1 rule and
			// lift-by-13 as natural cards. For example, a card accepted by IsNormalWildCard
			// numbered 56 gives 2, then 3. A number matching neither predicate keeps -1; C# %
			// leaves that at -1, which becomes 0 and is then lifted to 13.
			int lzkey = -1;
			if (GameCommon.IsNormalWildCard(serverNum))
			{
				lzkey = serverNum - 54;
			}
			else if (GameCommon.IsTianWildCard(serverNum))
			{
				lzkey = serverNum - 69;
			}
			// For 52 and 53 the modulo step is skipped. If no predicate matched either of them,
			// the -1 is lifted to 12.
			if (serverNum != CARDKEYDW && serverNum != CARDKEYXW)
			{
				lzkey = lzkey % CARDKEYk + 1;
			}
			if (lzkey < 3)
			{
				lzkey += CARDKEYk;
			}
			return lzkey;
		}
		/// <summary>
		/// 修改带癞子的牌的牌力
		/// </summary>
		/// <param name="changeKey"></param>
		/// <returns></returns>
		private static int ChangeLzKeyValue(int serverNum, int changeKey)
		{
			// From a target key, computes a server number for a card of the same wild group as
			// serverNum, using one offset for keys above CARDKEYk and another for the rest. For
			// example, for a card accepted by IsNormalWildCard, key 14 gives 67 and key 5 gives
			// 45; for one accepted by IsTianWildCard, 14 gives 82 and 5 gives 60. It returns -1
			// when neither predicate matches.
			int lzkey = -1; 
			if (GameCommon.IsNormalWildCard(serverNum))
			{
				if (changeKey > CARDKEYk)
				{
					lzkey = changeKey + CARDKEYDW;
				}
				else
				{
					lzkey = changeKey + 40;
				}

			}
			else if (GameCommon.IsTianWildCard(serverNum))
			{
				if (changeKey > CARDKEYk)
				{
					lzkey =  changeKey + 68;
				}
				else
				{
					lzkey = changeKey + 55;
				}

			}

			return lzkey;
		}
		/// <summary>
		/// 顺子搜索结果拆分
		/// </summary>
		/// <param name="hlszkeys"></param>
		/// <param name="cardsStat"></param>
		/// <returns></returns>
		public static List<List<int>> GetShunziKeyList(List<int> hlszkeys, Dictionary<int, int> cardsStat, out List<bool> zhaStateList)
		{
			// Splits hlszkeys into stretches of consecutive keys and flags each stretch that
			// contains a key held four or more times. zhaStateList is index-aligned with the
			// returned stretches. An empty hlszkeys gives two empty outputs.
			List<List<int>> shunzikeyList = new List<List<int>>();
			zhaStateList = new List<bool>(); //是否存在炸弹状态

			// A new stretch starts whenever a key is not one more than the previous one. For
			// example, [3,4,5,6,7,10,11,12,13,14] gives [3..7] and [10..14]. The list is not
			// sorted here, so keys arriving out of order start extra stretches.
			int lastkey = -2;
			List<int> newList = new List<int>();
			for (int i = 0; i < hlszkeys.Count; i++)
			{
				int val = hlszkeys[i];
				if (i != 0 && val != lastkey + 1)
				{
					shunzikeyList.Add(newList);
					newList = new List<int>();
				}

				if (newList != null)
				{
					newList.Add(val);
					lastkey = val;
				}

				// The stretch still open is added after the last key; without this step the final
				// stretch would be lost.
				if (i == hlszkeys.Count - 1)
				{
					shunzikeyList.Add(newList);
				}
			}
			for (int i = 0; i < shunzikeyList.Count; i++)
			{
				zhaStateList.Add(false);
				foreach (int k in shunzikeyList[i])
				{
					// Reads cardsStat for every key in every stretch. This is safe because
					// hlszkeys is built from the same hand's keys.
					if (cardsStat[k] >= 4)
					{
						zhaStateList[i] = true;
					}
				}
			}
			return shunzikeyList;
		}
		/// <summary>
		/// 寻找合理顺子
		/// </summary>
		/// <param name="cardKeys"></param>
		/// <param name="cardsDict"></param>
		/// <param name="cardsStat"></param>
		/// <param name="cardvalue"></param>
		/// <returns></returns>
		public static List<List<int>> GetHeliShunziKeys(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, out List<List<int>> bhlsz, out List<int> hlszkeys, int cardvalue = 0)
		{
			// Enumerates every straight of length 5 or more in cardKeys, longest first and then by
			// start key, and classifies each window. A window is reasonable when at least half its
			// keys, rounded up, are held exactly once. Reasonable windows go into the return value
			// and their keys into hlszkeys; the others go to bhlsz. Each window takes the first
			// card of every key. Overlapping windows all appear, so a 7-key straight yields 1 + 2
			// + 3 windows.
			List<List<int>> tips = new List<List<int>>();
			int key = -1;
			int length = -1; //长度
			bhlsz = new List<List<int>>();
			hlszkeys = new List<int>();
			for (int n = cardKeys.Count; n >= 5; n--)
			{
				// Every caller in this class omits cardvalue, so it is 0. This early exit would
				// then need n of at least 16, more distinct keys than a hand can hold, so in
				// practice the full search always runs.
				if (cardvalue + n - 1 >= CARDKEYE)
				{
					return tips;
				}
				for (int i = 0; i < cardKeys.Count; i++)
				{
					// Because cardKeys is sorted and distinct, equality at the far end proves the
					// window is consecutive. The top key may not pass CARDKEYA, which keeps
					// CARDKEYE and the kings out of every straight.
					if (cardKeys[i] > cardvalue
						&& i + n - 1 < cardKeys.Count
						&& cardKeys[i + n - 1] == cardKeys[i] + n - 1
						&& cardKeys[i] + n - 1 <= CARDKEYA
						)
					{
						// The threshold is half the length, rounded up: lengths 5 and 6 need 3
						// singles, and lengths 7 and 8 need 4. For example, keys 5 to 9 held 1, 1,
						// 2, 1 and 3 times have 3 singles, so the window is reasonable.
						int icount = Mathf.CeilToInt(n * 1.0f / 2.0f);
						int total = 0;
						for (int j = i; j < i + n; j++)
						{
							if (cardsDict[cardKeys[j]].Count == 1)
							{
								total++;
							}
						}
						if (total >= icount)
						{
							key = cardKeys[i];
							length = n;

							List<int> cards = new List<int>();
							for (int j = 0; j < length; j++)
							{
								// key + j is always present in cardsDict, because the window was
								// just shown to be consecutive.
								cards.Add(cardsDict[key + j][0]);
								if (hlszkeys.IndexOf(cardKeys[i] + j) == -1)
								{
									hlszkeys.Add(cardKeys[i] + j);
								}
							}
							tips.Add(cards);
						}
						else
						{
							// Windows that fail the singles test are kept whole in bhlsz.
							// GetDanShunTipBySort offers them only after bombs.
							key = cardKeys[i];
							length = n;
							List<int> cards = new List<int>();
							for (int j = 0; j < length; j++)
							{
								cards.Add(cardsDict[key + j][0]);
							}
							bhlsz.Add(cards);
						}
					}
				}
			}
			return tips;
		}
		/// <summary>
		/// 连对
		/// </summary>
		/// <param name="cardKeys"></param>
		/// <param name="cardsDict"></param>
		/// <param name="cardsStat"></param>
		/// <returns></returns>
		public static List<List<int>> GetLianduis(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, out List<int> ldkeys)
		{
			// Finds every run of three or more consecutive keys that are each held at least twice,
			// for every start and every length, taking two cards per key. ldkeys collects every
			// key used by any run. For example, pairs of 5, 6, 7 and 8 give 5-8, 5-7 and 6-8. The
			// top key must stay below CARDKEYE.
			ldkeys = new List<int>();
			List<int> dps = new List<int>();
			List<List<int>> tips = new List<List<int>>();
			for (int i = 0; i < cardKeys.Count; i++)
			{
				if (cardsStat[cardKeys[i]] >= 2)
				{
					dps.Add(cardKeys[i]);
				}
			}
			for (int i = 0; i < dps.Count; i++)
			{
				for (int n = dps.Count; n >= 3; n--)
				{
					// The bound i + n - 1 < dps.Count is evaluated before dps[i + n - 1] is read,
					// so no index goes out of range.
					if (dps[i] + n - 1 < CARDKEYE && i + n - 1 < dps.Count && dps[i + n - 1] == dps[i] + n - 1)
					{
						List<int> cards = new List<int>();
						for (int j = 0; j < n; j++)
						{
							cards.Add(cardsDict[dps[i] + j][0]);
							cards.Add(cardsDict[dps[i] + j][1]);
							if (ldkeys.IndexOf(dps[i] + j) == -1)
							{
								ldkeys.Add(dps[i] + j);
							}
						}
						tips.Add(cards);

					}
				}

			}
			return tips;
		}

		/// <summary>
		/// 寻找连对，只用2对的数
		/// </summary>
		/// <param name="cardKeys"></param>
		/// <param name="cardsDict"></param>
		/// <param name="cardsStat"></param>
		/// <returns></returns>
		public static List<List<int>> GetLianduisJust2(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
		{
			// Uses the same run search as GetLianduis, but only keys held exactly twice qualify,
			// so a key held three or four times breaks the run. No key list is produced.
			List<int> dps = new List<int>();
			List<List<int>> tips = new List<List<int>>();
			for (int i = 0; i < cardKeys.Count; i++)
			{
				if (cardsStat[cardKeys[i]] == 2)
				{
					dps.Add(cardKeys[i]);
				}
			}
			for (int i = 0; i < dps.Count; i++)
			{
				for (int n = dps.Count; n >= 3; n--)
				{
					if (dps[i] + n - 1 < CARDKEYE && i + n - 1 < dps.Count && dps[i + n - 1] == dps[i] + n - 1)
					{
						List<int> cards = new List<int>();
						for (int j = 0; j < n; j++)
						{
							cards.Add(cardsDict[dps[i] + j][0]);
							cards.Add(cardsDict[dps[i] + j][1]);
						}
						tips.Add(cards);
					}
				}

			}
			return tips;
		}
		/// <summary>
		/// 寻找连对，用到3
		/// </summary>
		/// <param name="cardKeys"></param>
		/// <param name="cardsDict"></param>
		/// <param name="cardsStat"></param>
		/// <returns></returns>
		public static List<List<int>> GetLianduisInclude3(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
		{
			// Searches runs over keys held two or three times and keeps a run only when at least
			// one key in it has three cards. Only two cards per key are still taken, so the third
			// card stays in hand.
			List<int> dps = new List<int>();
			List<List<int>> tips = new List<List<int>>();
			for (int i = 0; i < cardKeys.Count; i++)
			{
				if (cardsStat[cardKeys[i]] == 2 || cardsStat[cardKeys[i]] == 3)
				{
					dps.Add(cardKeys[i]);
				}
			}
			for (int i = 0; i < dps.Count; i++)
			{
				for (int n = dps.Count; n >= 3; n--)
				{
					if (dps[i] + n - 1 < CARDKEYE && i + n - 1 < dps.Count && dps[i + n - 1] == dps[i] + n - 1)
					{
						List<int> cards = new List<int>();
						bool have3 = false;
						for (int j = 0; j < n; j++)
						{
							cards.Add(cardsDict[dps[i] + j][0]);
							cards.Add(cardsDict[dps[i] + j][1]);
							// cardsDict[key].Count equals the key's count, because Tips fills both
							// structures together.
							if (cardsDict[dps[i] + j].Count == 3)
							{
								have3 = true;
							}
						}
						if (have3)
						{
							tips.Add(cards);
						}

					}
				}

			}
			return tips;
		}
		/// <summary>
		/// 连对，用到四张的
		/// </summary>
		/// <param name="cardKeys"></param>
		/// <param name="cardsDict"></param>
		/// <param name="cardsStat"></param>
		/// <returns></returns>
		public static List<List<int>> GetLianduisInclude4(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
		{
			// Searches runs over keys held two or more times and keeps a run only when some key in
			// it holds four cards. Using such a run splits that four-card group.
			List<int> dps = new List<int>();
			List<List<int>> tips = new List<List<int>>();
			for (int i = 0; i < cardKeys.Count; i++)
			{
				if (cardsStat[cardKeys[i]] >= 2)
				{
					dps.Add(cardKeys[i]);
				}
			}
			for (int i = 0; i < dps.Count; i++)
			{
				for (int n = dps.Count; n >= 3; n--)
				{
					if (dps[i] + n - 1 < CARDKEYE && i + n - 1 < dps.Count && dps[i + n - 1] == dps[i] + n - 1)
					{
						List<int> cards = new List<int>();
						bool have4 = false;
						for (int j = 0; j < n; j++)
						{
							cards.Add(cardsDict[dps[i] + j][0]);
							cards.Add(cardsDict[dps[i] + j][1]);
							if (cardsDict[dps[i] + j].Count == 4)
							{
								have4 = true;
							}
						}
						if (have4)
						{
							tips.Add(cards);
						}

					}
				}

			}
			return tips;
		}
		/// <summary>
		/// 飞机
		/// </summary>
		/// <param name="cardKeys"></param>
		/// <param name="cardsDict"></param>
		/// <param name="cardsStat"></param>
		/// <returns></returns>
		public static List<List<int>> GetFeijis(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat,out List<int> fjkeys)
		{
			// Finds every run of two or more consecutive keys held at least three times, three
			// cards each, for every start and length. fjkeys collects every key in any run. For
			// example, triples of 9, 10 and 11 give 9-11, 9-10 and 10-11.
			fjkeys = new List<int>();
			List<int> dps = new List<int>();
			List<List<int>> tips = new List<List<int>>();
			for (int i = 0; i < cardKeys.Count; i++)
			{
				if (cardsStat[cardKeys[i]] >= 3)
				{
					dps.Add(cardKeys[i]);
				}
			}
			for (int i = 0; i < dps.Count; i++)
			{
				for (int n = dps.Count; n >= 2; n--)
				{
					if (dps[i] + n - 1 < CARDKEYE && i + n - 1 < dps.Count && dps[i + n - 1] == dps[i] + n - 1)
					{
						List<int> cards = new List<int>();
						for (int j = 0; j < n; j++)
						{
							cards.Add(cardsDict[dps[i] + j][0]);
							cards.Add(cardsDict[dps[i] + j][1]);
							cards.Add(cardsDict[dps[i] + j][2]);
							if (fjkeys.IndexOf(dps[i] + j) == -1)
							{
								fjkeys.Add(dps[i] + j);
							}
						}
						tips.Add(cards);

					}
				}
			}
			return tips;
		}
		/// <summary>
		/// 寻找飞机，只用3个的
		/// </summary>
		/// <param name="cardKeys"></param>
		/// <param name="cardsDict"></param>
		/// <param name="cardsStat"></param>
		/// <returns></returns>
		public static List<List<int>> GetFeijisJust3(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
		{
			// Like GetFeijis, but only keys held exactly three times qualify, so a four-card key
			// breaks the run.
			List<int> dps = new List<int>();
			List<List<int>> tips = new List<List<int>>();
			for (int i = 0; i < cardKeys.Count; i++)
			{
				if (cardsStat[cardKeys[i]] == 3)
				{
					dps.Add(cardKeys[i]);
				}
			}
			for (int i = 0; i < dps.Count; i++)
			{
				for (int n = dps.Count; n >= 2; n--)
				{
					if (dps[i] + n - 1 < CARDKEYE && i + n - 1 < dps.Count && dps[i + n - 1] == dps[i] + n - 1)
					{
						List<int> cards = new List<int>();
						for (int j = 0; j < n; j++)
						{
							cards.Add(cardsDict[dps[i] + j][0]);
							cards.Add(cardsDict[dps[i] + j][1]);
							cards.Add(cardsDict[dps[i] + j][2]);
						}
						tips.Add(cards);
					}
				}
			}
			return tips;
		}
		/// <summary>
		/// 飞机，用到四张的
		/// </summary>
		/// <param name="cardKeys"></param>
		/// <param name="cardsDict"></param>
		/// <param name="cardsStat"></param>
		/// <returns></returns>
		public static List<List<int>> GetFeijisInclude4(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
		{
			// Searches runs over keys held three or more times and keeps a run only when one key
			// holds four cards. Three of those four are taken and one stays in hand.
			List<int> dps = new List<int>();
			List<List<int>> tips = new List<List<int>>();
			for (int i = 0; i < cardKeys.Count; i++)
			{
				if (cardsStat[cardKeys[i]] >= 3)
				{
					dps.Add(cardKeys[i]);
				}
			}
			for (int i = 0; i < dps.Count; i++)
			{
				for (int n = dps.Count; n >= 2; n--)
				{
					if (dps[i] + n - 1 < CARDKEYE && i + n - 1 < dps.Count && dps[i + n - 1] == dps[i] + n - 1)
					{
						List<int> cards = new List<int>();
						bool have4 = false;
						for (int j = 0; j < n; j++)
						{
							cards.Add(cardsDict[dps[i] + j][0]);
							cards.Add(cardsDict[dps[i] + j][1]);
							cards.Add(cardsDict[dps[i] + j][2]);
							if (cardsDict[dps[i] + j].Count == 4)
							{
								have4 = true;
							}
						}
						if (have4)
						{
							tips.Add(cards);
						}

					}
				}
			}
			return tips;
		}
		/// <summary>
		/// 获取某一个牌的数量
		/// </summary>
		/// <param name="cardsStat"></param>
		/// <param name="key"></param>
		/// <returns></returns>
		private static int GetFeijiKeyNum(Dictionary<int, int> cardsStat, int key)
		{
			// Returns the key's count, or 0 when the key is absent. This lets the neighbour checks
			// at key - 1 and key + 1 skip a separate ContainsKey; a run starting at key 3, for
			// example, reads 0 at key 2.
			int keyCount = 0;
			if (cardsStat.ContainsKey(key))
			{
				keyCount = cardsStat[key];
			}
			return keyCount;
		}
		#region 用到的函数
		/// <summary>
		/// 对象不重复添加
		/// </summary>
		/// <param name="addTo"></param>
		/// <param name="list"></param>
		/// <returns></returns>
		public static List<List<int>> AddListToList(List<List<int>> addTo,List<int> list)
		{
			// Appends list unless addTo already holds a list of the same length with the same
			// values in the same order; order matters, so [1,2] and [2,1] are different. It
			// returns addTo itself, and every caller ignores that return value. The cost is linear
			// in the number of tips already collected.
			bool needAdd = true;
			foreach (List<int> varList in addTo)
			{
				if (varList.Count != list.Count)
				{
					needAdd = true;
				}
				else
				{
					needAdd = false;
					bool theSame = true;
					for (int i = 0; (theSame == true) && (i < list.Count); i++)
					{
						if (varList[i] != list[i])
						{
							needAdd = true;
							break;
						}
					}
					// Any element-by-element match ends the scan with needAdd false. A mismatch
					// sets needAdd back to true before the next candidate is checked.
					if (needAdd == false)
					{
						break;
					}
				}
			}
			if (needAdd == true)
				addTo.Add(list);
			return addTo;
		}
		/// <summary>
		/// 整型不重复添加
		/// </summary>
		/// <param name="addTo"></param>
		/// <param name="intnum"></param>
		/// <returns></returns>
		private static void AddIntNumToList(List<int> addTo, int intnum)
		{
			// Appends intnum only when it is absent, so a card number never appears twice in an
			// attachment list. A repeated card therefore leaves the list's size unchanged.
			if (addTo.IndexOf(intnum) == -1)
			{
				addTo.Add(intnum);
			}
		}
		#endregion
		/// <summary>
		/// 获取牌型对应的键
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public static int GetCardKey(int key)
		{
			// Returns the rank key of one server number by the same rule as Tips. Numbers above 51
			// come back unchanged, so 52 and 53 stay king keys and a wild card returns its own
			// server number, not its GetLzKeyValue key. For example, 40 gives 40 % 13 + 1 = 2,
			// which is lifted to 15.
			int origin = 0;
			if (key > 51)
			{
				origin = key;
			}
			else
			{
				origin = key % CARDKEYk + 1;
			}
			if (origin < 3)
			{
				origin = origin + CARDKEYk;
			}
			return origin;
		}
		/// <summary>
		/// 获取炸弹类型
		/// </summary>
		/// <param name="cards"></param>
		/// <returns></returns>
		public static TDLZBombType GetNormalBombType(List<int> cards)
		{
			// Classifies a play by its distinct natural cards, those below CARDKEYXW, and its
			// distinct wild cards, those above CARDKEYDW; kings count in neither group. No wild
			// card gives YingBomb, which covers an empty list and the king pair. Wild cards alone
			// give SingleLzBomb, and wild plus natural cards give RuanBomb.
			List<int> lzCards = new List<int>();
			List<int> normalCards = new List<int>();
			foreach (int num in cards)
			{
				if (num < CARDKEYXW)
				{
					if (normalCards.IndexOf(num) == -1)
					{
						normalCards.Add(num);
					}
				}
				if (num > CARDKEYDW)
				{
					if (lzCards.IndexOf(num) == -1)
					{
						lzCards.Add(num);
					}
				}
			}
			if (lzCards.Count == 0)
			{
				return TDLZBombType.YingBomb;
			}
			else if (lzCards.Count > 0 )
			{
				if (normalCards.Count == 0)
				{
					return TDLZBombType.SingleLzBomb;
				}
				return TDLZBombType.RuanBomb;
			}
			return TDLZBombType.LzBomb;
		}
		/// <summary>
		/// 添加炸弹提示
		/// </summary>
		/// <param name="addTo"></param>
		/// <param name="cardsDict"></param>
		/// <param name="cardsStat"></param>
		/// <param name="cardkeys"></param>
		/// <param name="lzCardsDict"></param>
		/// <param name="lzCardsStat"></param>
		/// <param name="lzCardkeys"></param>
		/// <param name="lzCards"></param>
		public static void AddNormalBombTipsBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys,
			Dictionary<int, List<int>> lzCardsDict, Dictionary<int, int> lzCardsStat, List<int> lzCardkeys, List<int> lzCards,
			List<int> fjkeys, List<int> hlszkeys, List<int> ldkeys, List<List<int>> allTips)
		{
			// Appends every bomb-like play the hand can form to allTips, with no cardvalue test,
			// in a fixed order. The order is: natural groups completed to four by the lowest wild
			// cards, natural four of a kind, four wild cards, the king pair, all wild cards, and
			// finally all wild cards plus one natural group. Groups needed by pair runs or
			// reasonable straights are skipped where the tests below say so. lzCards must be
			// sorted by wild key, as Tips leaves it.
			bool haveKing = cardkeys.IndexOf(CARDKEYXW) != -1 && (cardkeys.IndexOf(CARDKEYDW) != -1);
			//0+1+1+1
			if (lzCards.Count >= 1)
			{
				foreach (int k in cardkeys)
				{
					// The k <= CARDKEYDW test holds for every key in cardkeys, since wild cards
					// never enter it. A triple plus lzCards[0], the lowest wild card, forms a
					// four-card bomb.
					if (cardsStat[k] == 3 && k <= CARDKEYDW)
					{
						List<int> oneTips = new List<int>();
						oneTips.Add(cardsDict[k][0]);
						oneTips.Add(cardsDict[k][1]);
						oneTips.Add(cardsDict[k][2]);
						oneTips.Add(lzCards[0]);
						AddListToList(allTips, oneTips);
					}
				}
			}
			//0+2+1+1
			if (lzCards.Count >= 2)
			{
				foreach (int k in cardkeys)
				{
					// Pairs that belong to a pair run or a reasonable straight are left out, so
					// those groups stay intact. This list is appended without the duplicate check.
					if (cardsStat[k] == 2 && ldkeys.IndexOf(k) == -1
					&& hlszkeys.IndexOf(k) == -1 && k <= CARDKEYDW)
					{
						List<int> oneTips = new List<int>();
						oneTips.Add(cardsDict[k][0]);
						oneTips.Add(cardsDict[k][1]);
						oneTips.Add(lzCards[0]);
						oneTips.Add(lzCards[1]);
						allTips.Add(oneTips);
					}
				}
			}
			//0+2-3+1+1+1
			if (lzCards.Count >= 3)
			{
				foreach (int k in cardkeys)
				{
					if (k != CARDKEYXW && k != CARDKEYDW)
					{
						// && binds before ||. The test selects a key held once outside every
						// reasonable straight, or a key held twice inside one, so that the
						// straight keeps one card.
						if (cardsStat[k] == 1 && hlszkeys.IndexOf(k) == -1
					|| cardsStat[k] == 2 && hlszkeys.IndexOf(k) != -1)
						{
							List<int> oneTips = new List<int>();
							oneTips.Add(cardsDict[k][0]);
							oneTips.Add(lzCards[0]);
							oneTips.Add(lzCards[1]);
							oneTips.Add(lzCards[2]);
							AddListToList(allTips, oneTips);
						}
					}
				}
			}
			//0+四炸
			foreach (int k in cardkeys)
			{
				// Every natural four of a kind is offered, after the soft bombs and before the
				// plays built from four or more wild cards.
				if (cardsStat[k] == 4)
				{
					List<int> oneTips = new List<int>();
					oneTips.Add(cardsDict[k][0]);
					oneTips.Add(cardsDict[k][1]);
					oneTips.Add(cardsDict[k][2]);
					oneTips.Add(cardsDict[k][3]);
					allTips.Add(oneTips);
				}
			}
			//4+0
			if (lzCards.Count >= 4)
			{
				// Four wild cards sharing one wild key are offered as a group. haveTianwang
				// records whether any such group was found.
				bool haveTianwang = false;
				foreach (int k in lzCardkeys)
				{
					if (lzCardsStat[k] == 4)
					{
						List<int> oneTips = new List<int>();
						oneTips.Add(lzCardsDict[k][0]);
						oneTips.Add(lzCardsDict[k][1]);
						oneTips.Add(lzCardsDict[k][2]);
						oneTips.Add(lzCardsDict[k][3]);
						allTips.Add(oneTips);
						haveTianwang = true;
					}
				}
				// When no wild key holds four cards, the four highest wild cards, the last four of
				// lzCards, are offered instead.
				if (!haveTianwang)
				{
					List<int> oneTips = new List<int>();
					oneTips.Add(lzCards[lzCards.Count - 1]);
					oneTips.Add(lzCards[lzCards.Count - 2]);
					oneTips.Add(lzCards[lzCards.Count - 3]);
					oneTips.Add(lzCards[lzCards.Count - 4]);
					allTips.Add(oneTips);
				}

			}
			//火箭
			if (haveKing)
			{
				// The king pair is offered only when both CARDKEYXW and CARDKEYDW are among the
				// natural keys.
				List<int> oneTips = new List<int>();
				oneTips.Add(CARDKEYXW);
				oneTips.Add(CARDKEYDW);
				allTips.Add(oneTips);
			}
			//多个癞子
			if (lzCards.Count > 4)
			{
				// With more than four wild cards, the whole wild set is offered as one play;
				// exactly four wild cards were already covered above.
				List<int> oneTips = new List<int>();
				foreach (int k in lzCards)
				{
					oneTips.Add(k);
				}
				allTips.Add(oneTips);
			}
			//4+2-1-1
			if (lzCards.Count >= 4)
			{
				// All wild cards plus one loose single, or plus one card of a straight key held
				// twice. For example, 4 wild cards and a loose key 9 give a 5-card play.
				foreach (int k in cardkeys)
				{
					if (k != CARDKEYXW && k != CARDKEYDW)
					{
						if (cardsStat[k] == 1 && hlszkeys.IndexOf(k) == -1
							|| cardsStat[k] == 2 && hlszkeys.IndexOf(k) != -1)
						{
							List<int> oneTips = new List<int>();
							foreach (int jj in lzCards)
							{
								oneTips.Add(jj);
							}
							oneTips.Add(cardsDict[k][0]);
							allTips.Add(oneTips);
						}
					}
				}
			}
			if (lzCards.Count >= 3)
			{
				foreach (int k in cardkeys)
				{
					// All wild cards plus a pair that lies outside every pair run and reasonable
					// straight.
					if (cardsStat[k] == 2 && ldkeys.IndexOf(k) == -1
						&& hlszkeys.IndexOf(k) == -1 && k <= CARDKEYDW)
					{
						List<int> oneTips = new List<int>();
						foreach (int jj in lzCards)
						{
							oneTips.Add(jj);
						}
						oneTips.Add(cardsDict[k][0]);
						oneTips.Add(cardsDict[k][1]);
						allTips.Add(oneTips);
					}
				}
			}
			//癞子个数大于等于2  癞子+3
			if (lzCards.Count >= 2)
			{
				foreach (int k in cardkeys)
				{
					// All wild cards plus a natural triple.
					if (cardsStat[k] ==3 && k <= CARDKEYDW)
					{
						List<int> oneTips = new List<int>();
						foreach (int jj in lzCards)
						{
							oneTips.Add(jj);
						}
						oneTips.Add(cardsDict[k][0]);
						oneTips.Add(cardsDict[k][1]);
						oneTips.Add(cardsDict[k][2]);
						allTips.Add(oneTips);
					}
				}
			}
			if (lzCards.Count >= 1)
			{
				foreach (int k in cardkeys)
				{
					// All wild cards plus a natural four of a kind, the largest combination
					// offered.
					if (cardsStat[k] == 4 && k <= CARDKEYDW)
					{
						List<int> oneTips = new List<int>();
						foreach (int jj in lzCards)
						{
							oneTips.Add(jj);
						}
						oneTips.Add(cardsDict[k][0]);
						oneTips.Add(cardsDict[k][1]);
						oneTips.Add(cardsDict[k][2]);
						oneTips.Add(cardsDict[k][3]);
						allTips.Add(oneTips);
					}
				}
			}
		}

		/// <summary>
		/// 寻找单牌提示
		/// </summary>
		/// <param name="cardsDict"></param>
		/// <param name="cardsStat"></param>
		/// <param name="cardkeys"></param>
		/// <param name="cardvalue"></param>
		/// <returns></returns>
		public static List<List<int>> GetDanTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue,
			Dictionary<int, List<int>> lzCardsDict, Dictionary<int, int> lzCardsStat, List<int> lzCardkeys, List<int> lzCards)
		{
			// Single-card hints, ordered from least to most disruptive: loose singles, a lone
			// king, one card of a loose pair, cards from straights that contain a four-card key,
			// one card of a loose triple, lone wild cards, cards from plain straights, pair-run
			// and plane keys, then bombs. Every natural candidate needs a key above cardvalue. A
			// key held four times outside a straight is never split for a single; it appears only
			// among the bombs.
			List<List<int>> allTips = new List<List<int>>();

			List<int> hlszkeys = new List<int>();
			List<List<int>> bhlSzArry = new List<List<int>>();
			// Only hlszkeys is used here; the reasonable straights themselves are discarded.
			// Omitting cardvalue lets the search cover the whole hand.
			GetHeliShunziKeys(cardkeys, cardsDict, out bhlSzArry, out hlszkeys);
			List<bool> zhaStateList = new List<bool>();
			// Groups the reasonable straight keys into stretches. Keys in stretches flagged as
			// holding a four-card key are offered before the loose triple, and keys in plain
			// stretches come later.
			List<List<int>> shunzikeyList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
			List<int> ldkeys = new List<int>();
			GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
			List<int> fjkeys = new List<int>();
			GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
			// With both kings in hand, neither is offered as a single; they appear only as the
			// king pair among the bombs.
			bool haveKing = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
			QDebug.LogError(JsonMapper.ToJson(hlszkeys));
			//1
			foreach (int key in cardkeys)
			{
				//不拆分提示
				if (key > cardvalue && key != CARDKEYXW && key != CARDKEYDW && cardsStat[key] == 1 && hlszkeys.IndexOf(key) == -1)
				{
					// A key held once that lies outside every reasonable straight is the cheapest
					// single, so these lead the list. Kings are handled separately below.
					List<int> subTips = new List<int>();
					subTips.Add(cardsDict[key][0]);
					allTips.Add(subTips);
				}
			}
			// With one king only, the small king is offered when it beats cardvalue. Otherwise the
			// big king is offered, which covers holding only the big king or facing a previous
			// single of CARDKEYXW.
			if (!haveKing)
			{
				List<int> subTips = new List<int>();
				if (CARDKEYXW > cardvalue && cardkeys.IndexOf(CARDKEYXW) != -1)
				{
					subTips.Add(CARDKEYXW);
					allTips.Add(subTips);
				}
				else if (CARDKEYDW > cardvalue && cardkeys.IndexOf(CARDKEYDW) != -1)
				{
					subTips.Add(CARDKEYDW);
					allTips.Add(subTips);
				}
			}

			//2
			foreach (int key in cardkeys)
			{
				// Loose pairs give one card each. From here on AddListToList drops any card that
				// was already offered.
				if (key > cardvalue && cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
				{
					List<int> subTips = new List<int>();
					subTips.Add(cardsDict[key][0]);
					AddListToList(allTips, subTips);
				}
			}
			//3或者4
			for (int n = 0; n < 3; n++)
			{
				// The outer n runs 0 to 2, so counts 1, 2 and then 3 are tried within stretches
				// that contain a four-card key. The four-card key itself is never offered as a
				// single here.
				for (int i = 0; i < shunzikeyList.Count; i++)
				{
					foreach (int key in shunzikeyList[i])
					{
						if (key > cardvalue && cardsStat[key]== n + 1 && zhaStateList[i])
						{
							List<int> subTips = new List<int>();
							subTips.Add(cardsDict[key][0]);
							AddListToList(allTips, subTips);
						}
					}
				}
			}

			//3个
			foreach (int key in cardkeys)
			{
				// A loose triple: held three times and in no pair run, plane or reasonable
				// straight.
				if (key > cardvalue && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
				{
					List<int> subTips = new List<int>();
					subTips.Add(cardsDict[key][0]);
					AddListToList(allTips, subTips);
				}
			}
			//1
			foreach (int lzCardkey in lzCardkeys)
			{
				// A wild card is offered alone only when it is the only wild card of its key. It
				// is compared with cardvalue by its wild key.
				if (lzCardsStat[lzCardkey] == 1 && lzCardkey > cardvalue)
				{
					List<int> oneTips = new List<int>();
					oneTips.Add(lzCardsDict[lzCardkey][0]);
					allTips.Add(oneTips);
				}
			}

			//4或者3
			for (int x = 0; x < 2; x++)
			{
				// x gives counts 2 and then 3 within plain stretches. Their single-count keys
				// follow, because taking those breaks the straight itself.
				for (int i = 0; i < shunzikeyList.Count; i++)
				{
					foreach (int key in shunzikeyList[i])
					{
						if (key > cardvalue && cardsStat[key] == x + 2 && !zhaStateList[i])
						{
							List<int> subTips = new List<int>();
							subTips.Add(cardsDict[key][0]);
							AddListToList(allTips, subTips);
						}
					}
				}
			}
			//单张
			for (int i = 0; i < shunzikeyList.Count; i++)
			{
				foreach (int key in shunzikeyList[i])
				{
					if (key > cardvalue && cardsStat[key] == 1 && !zhaStateList[i])
					{
						List<int> subTips = new List<int>();
						subTips.Add(cardsDict[key][0]);
						AddListToList(allTips, subTips);
					}
				}
			}
			//对子
			foreach (int key in ldkeys)
			{
				// Next come pair-run keys held twice, then those held three times, then triples
				// that belong to a plane. These break the most structure, so they come last among
				// natural cards.
				if (key > cardvalue && cardsStat[key] == 2)
				{
					List<int> subTips = new List<int>();
					subTips.Add(cardsDict[key][0]);
					AddListToList(allTips, subTips);
				}
			}
			//三条
			foreach (int key in ldkeys)
			{
				if (key > cardvalue && cardsStat[key] == 3)
				{
					List<int> subTips = new List<int>();
					subTips.Add(cardsDict[key][0]);
					AddListToList(allTips, subTips);
				}
			}
			//三条
			foreach (int key in cardkeys)
			{
				// Triples that belong to a plane.
				if (key > cardvalue
					&& cardsStat[key] == 3
					&& fjkeys.IndexOf(key) != -1)
				{
					List<int> subTips = new List<int>();
					subTips.Add(cardsDict[key][0]);
					AddListToList(allTips, subTips);
				}
			}
			//癞子炸弹 0+1 +1+1
			AddNormalBombTipsBySort(cardsDict, cardsStat, cardkeys, lzCardsDict, lzCardsStat, lzCardkeys, lzCards, fjkeys, hlszkeys, ldkeys, allTips);


			// The list ends with the bombs appended just above, which AddNormalBombTipsBySort adds
			// without any cardvalue test.
			return allTips;
		}
		/// <summary>
		/// Pair hints: loose pairs, pairs and triples from straights that contain a four-card key,
		/// loose triples cut to a pair, a single completed by the lowest wild card, groups from
		/// plain straights, pair-run and plane keys, two wild cards, then bombs. Every natural
		/// candidate needs a key above cardvalue, and each pair takes the first two cards of its
		/// key.
		/// </summary>
		public static List<List<int>> GetDuiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue,
			Dictionary<int, List<int>> lzCardsDict, Dictionary<int, int> lzCardsStat, List<int> lzCardkeys, List<int> lzCards)
		{
			List<List<int>> allTips = new List<List<int>>();
			List<int> hlszkeys = new List<int>();
			List<List<int>> bhlSzArry = new List<List<int>>();
			GetHeliShunziKeys(cardkeys, cardsDict, out bhlSzArry, out hlszkeys);
			List<bool> zhaStateList = new List<bool>();
			List<List<int>> shunzikeyList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
			List<int> ldkeys = new List<int>();
			GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
			List<int> fjkeys = new List<int>();
			GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
			//2
			foreach (int key in cardkeys)
			{
				// Loose pairs come first. Each key yields one list, so these are appended without
				// the duplicate check.
				if (key > cardvalue
					&& cardsStat[key] == 2
					&& ldkeys.IndexOf(key) == -1
					&& hlszkeys.IndexOf(key) == -1)
				{
					List<int> subTips = new List<int>();
					subTips.Add(cardsDict[key][0]);
					subTips.Add(cardsDict[key][1]);
					allTips.Add(subTips);
				}
			}
			//2
			for (int  i = 0; i < shunzikeyList.Count; i++)
			{
				foreach (int key in shunzikeyList[i])
				{
					// Pairs inside straights that contain a four-card key, followed by triples in
					// those straights cut to two cards.
					if (key > cardvalue && cardsStat[key] == 2 && zhaStateList[i])
					{
						List<int> subTips = new List<int>();
						subTips.Add(cardsDict[key][0]);
						subTips.Add(cardsDict[key][1]);
						AddListToList(allTips, subTips);
					}
				}
			}
			//3
			for (int i = 0; i < shunzikeyList.Count; i++)
			{
				foreach (int key in shunzikeyList[i])
				{
					if (key >cardvalue && cardsStat[key] == 3 && zhaStateList[i])
					{
						List<int> subTips = new List<int>();
						subTips.Add(cardsDict[key][0]);
						subTips.Add(cardsDict[key][1]);
						AddListToList(allTips, subTips);
					}
				}
			}
			//3个
			foreach (int key in cardkeys)
			{
				if (key > cardvalue
					&& cardsStat[key] == 3
					&& ldkeys.IndexOf(key) == -1
					&& fjkeys.IndexOf(key) == -1
					&& hlszkeys.IndexOf(key) == -1)
				{
					List<int> subTips = new List<int>();
					subTips.Add(cardsDict[key][0]);
					subTips.Add(cardsDict[key][1]);
					AddListToList(allTips, subTips);
				}
			}

			// One wild card turns a loose single, or a straight key held twice (leaving the
			// straight one card), into a pair with lzCards[0]. Kings are never completed this way.
			if (lzCards.Count >= 1)
			{
				foreach (int key in cardkeys)
				{
					if (key != CARDKEYXW && key != CARDKEYDW && key > cardvalue)
					{
						if (cardsStat[key] == 1 && hlszkeys.IndexOf(key) == -1
					|| cardsStat[key] == 2 && hlszkeys.IndexOf(key) != -1)
						{
							List<int> oneTips = new List<int>();
							oneTips.Add(cardsDict[key][0]);
							oneTips.Add(lzCards[0]);
							allTips.Add(oneTips);
						}
					}
				}
			}

			//3
			for (int i = 0; i < shunzikeyList.Count; i++)
			{
				foreach (int key in shunzikeyList[i])
				{
					// Plain straights give up a triple before a pair, because a triple still
					// leaves one card for the straight.
					if (key > cardvalue && cardsStat[key] == 3 && !zhaStateList[i])
					{
						List<int> subTips = new List<int>();
						subTips.Add(cardsDict[key][0]);
						subTips.Add(cardsDict[key][1]);
						AddListToList(allTips, subTips);
					}
				}
			}
			//2
			for (int i = 0; i < shunzikeyList.Count; i++)
			{
				foreach (int key in shunzikeyList[i])
				{
					if (key > cardvalue && cardsStat[key] == 2 && !zhaStateList[i])
					{
						List<int> subTips = new List<int>();
						subTips.Add(cardsDict[key][0]);
						subTips.Add(cardsDict[key][1]);
						AddListToList(allTips, subTips);
					}
				}
			}
			//连对
			if (ldkeys.Count > 0)
			{
				// Pair-run keys held twice, then three times, then plane triples. These break
				// runs, so they follow every looser option.
				foreach (int ldkey in ldkeys)
				{
					if (ldkey > cardvalue && cardsStat[ldkey] == 2)
					{
						List<int> subTips = new List<int>();
						subTips.Add(cardsDict[ldkey][0]);
						subTips.Add(cardsDict[ldkey][1]);
						AddListToList(allTips, subTips);
					}
				}
			}
			if (ldkeys.Count > 0)
			{
				foreach (int ldkey in ldkeys)
				{
					if (ldkey > cardvalue && cardsStat[ldkey] == 3)
					{
						List<int> subTips = new List<int>();
						subTips.Add(cardsDict[ldkey][0]);
						subTips.Add(cardsDict[ldkey][1]);
						AddListToList(allTips, subTips);
					}
				}
			}
			if (fjkeys.Count > 0)
			{
				foreach (int fjkey in fjkeys)
				{
					if (fjkey > cardvalue && cardsStat[fjkey] == 3)
					{
						List<int> subTips = new List<int>();
						subTips.Add(cardsDict[fjkey][0]);
						subTips.Add(cardsDict[fjkey][1]);
						AddListToList(allTips, subTips);
					}
				}
			}

			//癞子对
			if (lzCards.Count >= 2 && lzCardkeys[lzCardkeys.Count - 1] > cardvalue)
			{
				// Two wild cards as a pair: the two highest wild cards, allowed when the highest
				// wild key beats cardvalue. The two cards may have different wild keys.
				List<int> subTips = new List<int>();
				subTips.Add(lzCards[lzCards.Count - 1]);
				subTips.Add(lzCards[lzCards.Count - 2]);
				allTips.Add(subTips);
			}

			//非法括癞子
			AddNormalBombTipsBySort(cardsDict, cardsStat, cardkeys, lzCardsDict, lzCardsStat, lzCardkeys, lzCards, fjkeys, hlszkeys, ldkeys, allTips);

			return allTips;
		}
		/// <summary>
		/// Triple hints: natural triples above cardvalue, a loose pair plus the lowest wild card,
		/// one card plus two wild cards, the three highest wild cards, bombs, and last of all three
		/// cards taken from a four of a kind. Natural triples inside pair runs or planes are not
		/// filtered out here, unlike in the single and pair searches.
		/// </summary>
		public static List<List<int>> GetSanzhangTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue,
			Dictionary<int, List<int>> lzCardsDict, Dictionary<int, int> lzCardsStat, List<int> lzCardkeys, List<int> lzCards)
		{
			List<List<int>> allTips = new List<List<int>>();
			List<int> hlszkeys = new List<int>();
			List<List<int>> bhlSzArry = new List<List<int>>();
			GetHeliShunziKeys(cardkeys, cardsDict, out bhlSzArry, out hlszkeys);
			List<int> ldkeys = new List<int>();
			GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
			List<int> fjkeys = new List<int>();
			GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
			//3
			foreach (int key in cardkeys)
			{
				if (key > cardvalue
					&& cardsStat[key] == 3)
				{
					List<int> subTips = new List<int>();
					subTips.Add(cardsDict[key][0]);
					subTips.Add(cardsDict[key][1]);
					subTips.Add(cardsDict[key][2]);
					allTips.Add(subTips);
				}
			}
			// Only pairs outside pair runs and reasonable straights are completed with a wild
			// card.
			if (lzCards.Count >= 1)
			{
				foreach (int key in cardkeys)
				{
					if (key > cardvalue
						&& cardsStat[key] == 2
						&& ldkeys.IndexOf(key) == -1
						&& hlszkeys.IndexOf(key) == -1)
					{
						List<int> oneTips = new List<int>();
						oneTips.Add(cardsDict[key][0]);
						oneTips.Add(cardsDict[key][1]);
						oneTips.Add(lzCards[0]);
						allTips.Add(oneTips);
					}
				}
			}
			// Two wild cards complete a loose single, or a straight key held twice so the straight
			// keeps one card. Kings are excluded.
			if (lzCards.Count >= 2)
			{
				foreach (int key in cardkeys)
				{
					if (key > cardvalue)
					{
						if (key != CARDKEYXW && key != CARDKEYDW)
						{
							if (cardsStat[key] == 1 && hlszkeys.IndexOf(key) == -1
						|| cardsStat[key] == 2 && hlszkeys.IndexOf(key) != -1)
							{
								List<int> oneTips = new List<int>();
								oneTips.Add(cardsDict[key][0]);
								oneTips.Add(lzCards[0]);
								oneTips.Add(lzCards[1]);
								allTips.Add(oneTips);
							}
						}
					}
				}
			}
			// Three wild cards alone use the three highest, allowed when the highest wild key
			// beats cardvalue.
			if (lzCards.Count >= 3 && lzCardkeys[lzCardkeys.Count - 1] > cardvalue)
			{
				List<int> oneTips = new List<int>();
				oneTips.Add(lzCards[lzCards.Count - 1]);
				oneTips.Add(lzCards[lzCards.Count - 2]);
				oneTips.Add(lzCards[lzCards.Count - 3]);
				allTips.Add(oneTips);
			}
			//0，2+1
			AddNormalBombTipsBySort(cardsDict, cardsStat, cardkeys, lzCardsDict, lzCardsStat, lzCardkeys, lzCards, fjkeys, hlszkeys, ldkeys, allTips);
			// Breaking a four of a kind into a triple is the last resort and comes after the
			// bombs. The duplicate check keeps it from repeating an earlier list.
			foreach (int key in cardkeys)
			{
				if (cardsStat[key] == 4 && key > cardvalue)
				{
					List<int> subTips = new List<int>();
					subTips.Add(cardsDict[key][0]);
					subTips.Add(cardsDict[key][1]);
					subTips.Add(cardsDict[key][2]);
					AddListToList(allTips, subTips);
				}
			}


			return allTips;
		}
		/// <summary>
		/// 寻找提示牌候选项
		/// </summary>
		/// <param name="_cardsDict"></param>
		/// <param name="_cardsStat"></param>
		/// <param name="_cardkeys"></param>
		/// <param name="_exceptCard"></param>
		/// <param name="_exceptCount"></param>
		/// <returns></returns>
		public static List<int> choiceDanzhangForSandai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard, int _exceptCount)
		{
			// Picks one attachment card for a triple. It removes _exceptCount cards of key
			// _exceptCard from what GameUtils.Clone returns, recomputes straights, pair runs and
			// planes on the rest, and returns the first card found by the same preference ladder
			// as GetDanTipBySort. There is no cardvalue test, and the _exceptCard key is skipped
			// entirely. The result has one element, or none when the key holds too few cards or
			// nothing fits. Passing -1 and 0 searches the whole hand.
			List<int> result_cards = new List<int>();
			Dictionary<int, List<int>> cardsDict = GameUtils.Clone<Dictionary<int, List<int>>>(_cardsDict);
			Dictionary<int, int> cardsStat = GameUtils.Clone<Dictionary<int, int>>(_cardsStat);
			List<int> cardkeys = GameUtils.Clone<List<int>>(_cardkeys);
			if (_exceptCount > 0)
			{
				// With _exceptCount above 0, _exceptCard must be a key of cardsStat or the indexer
				// throws. Callers pass a key taken from cardkeys.
				if (cardsStat[_exceptCard] < _exceptCount)
				{
					return result_cards;
				}
				// When the count reaches 0, the key is removed from the card lists and cardkeys,
				// while its zero count stays in cardsStat. No loop reads that entry, because every
				// loop iterates cardkeys or lists derived from it.
				cardsStat[_exceptCard] -= _exceptCount;
				if (cardsStat[_exceptCard] == 0)
				{
					cardsDict.Remove(_exceptCard);
					cardkeys.Remove(_exceptCard);
				}
				else
				{
					cardsDict[_exceptCard].RemoveRange(0, _exceptCount);
				}
			}
			List<int> hlszkeys = new List<int>();
			List<List<int>> bhlSzArry = new List<List<int>>();
			GetHeliShunziKeys(cardkeys, cardsDict, out bhlSzArry, out hlszkeys);
			List<bool> zhaStateList = new List<bool>();
			List<List<int>> shunzikeyList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
			List<int> ldkeys = new List<int>();
			GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
			List<int> fjkeys = new List<int>();
			GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
			bool haveKing = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;

			//1
			foreach (int key in cardkeys)
			{
				//不拆分提示
				if (key != _exceptCard && key != CARDKEYXW && key != CARDKEYDW && cardsStat[key] == 1 && hlszkeys.IndexOf(key) == -1)
				{
					// The first hit returns at once, so a more disruptive category is reached only
					// when every earlier one is empty. For example, with loose keys 4 and 9 the 4
					// is returned, since cardkeys is ascending.
					result_cards.Add(cardsDict[key][0]);
					return result_cards;
				}
			}
			// With one king only, that king is chosen before any pair is split; with both kings,
			// neither is used.
			if (!haveKing)
			{
				if (cardkeys.IndexOf(CARDKEYXW) != -1)
				{
					result_cards.Add(CARDKEYXW);
					return result_cards;
				}
				else if (cardkeys.IndexOf(CARDKEYDW) != -1)
				{
					result_cards.Add(CARDKEYDW);
					return result_cards;
				}
			}

			//2
			foreach (int key in cardkeys)
			{
				if (key != _exceptCard && cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
				{
					result_cards.Add(cardsDict[key][0]);
					return result_cards;
				}
			}

			//3或者4
			for (int x = 0; x < 3; x++)
			{
				for (int i = 0; i < shunzikeyList.Count; i++)
				{
					foreach (int key in shunzikeyList[i])
					{
						if (key != _exceptCard && cardsStat[key] == x + 1 && zhaStateList[i])
						{
							result_cards.Add(cardsDict[key][0]);
							return result_cards;
						}
					}
				}
			}

			//3个
			foreach (int key in cardkeys)
			{
				if (key != _exceptCard && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
				{
					result_cards.Add(cardsDict[key][0]);
					return result_cards;
				}
			}
			//4或者3
			for (int x = 0; x < 2; x++)
			{
				for (int i = 0; i < shunzikeyList.Count; i++)
				{
					foreach (int key in shunzikeyList[i])
					{
						if (key != _exceptCard && cardsStat[key] == x + 2 && !zhaStateList[i])
						{
							result_cards.Add(cardsDict[key][0]);
							return result_cards;
						}
					}
				}
			}
			//单张
			for (int i = 0; i < shunzikeyList.Count; i++)
			{
				foreach (int key in shunzikeyList[i])
				{
					if (key != _exceptCard && cardsStat[key] == 1 && !zhaStateList[i])
					{
						result_cards.Add(cardsDict[key][0]);
						return result_cards;
					}
				}
			}
			//对子
			foreach (int key in ldkeys)
			{
				if (key != _exceptCard && cardsStat[key] == 2)
				{
					result_cards.Add(cardsDict[key][0]);
					return result_cards;
				}
			}
			//三条
			foreach (int key in ldkeys)
			{
				if (key != _exceptCard && cardsStat[key] == 3)
				{
					result_cards.Add(cardsDict[key][0]);
					return result_cards;
				}
			}
			//三条
			foreach (int key in cardkeys)
			{
				if (key != _exceptCard && cardsStat[key] == 3 && fjkeys.IndexOf(key) != -1)
				{
					result_cards.Add(cardsDict[key][0]);
					return result_cards;
				}
			}

			// Empty when every category came up dry. Callers check Count before reading element 0.
			return result_cards;
		}
		/// <summary>
		/// Three-with-one hints: a natural triple, a pair plus one wild card, a single plus two
		/// wild cards, or three wild cards, each with an attachment from choiceDanzhangForSandai;
		/// then bombs; then three cards of a four of a kind plus an attachment. Every candidate key
		/// must beat cardvalue, except in the three-wild case, which has no cardvalue test.
		/// </summary>
		public static List<List<int>> GetSanDai1TipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue,
			Dictionary<int, List<int>> lzCardsDict, Dictionary<int, int> lzCardsStat, List<int> lzCardkeys, List<int> lzCards)
		{
			List<List<int>> allTips = new List<List<int>>();
			List<int> danzhang = new List<int>();
			List<int> hlszkeys = new List<int>();
			List<List<int>> bhlSzArry = new List<List<int>>();
			GetHeliShunziKeys(cardkeys, cardsDict, out bhlSzArry, out hlszkeys);
			List<int> ldkeys = new List<int>();
			GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
			List<int> fjkeys = new List<int>();
			GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
			foreach (int key in cardkeys)
			{
				if (key > cardvalue
					&& cardsStat[key] == 3)
				{
					// The attachment is chosen after the triple's three cards are removed, so it
					// comes from another key; the GetCardKey comparison checks this again.
					danzhang = choiceDanzhangForSandai(cardsDict, cardsStat, cardkeys, key, 3);
					if (danzhang.Count > 0 && key != GetCardKey(danzhang[0]))
					{
						List<int> subTips = new List<int>();
						subTips.Add(cardsDict[key][0]);
						subTips.Add(cardsDict[key][1]);
						subTips.Add(cardsDict[key][2]);
						subTips.Add(danzhang[0]);
						allTips.Add(subTips);
					}
				}
			}
			//lz+2
			if (lzCards.Count >= 1)
			{
				foreach (int key in cardkeys)
				{
					if (key > cardvalue
						&& cardsStat[key] == 2)
					{
						// The pair's two cards are removed before the attachment search. The wild
						// card is placed first in the resulting list.
						danzhang = choiceDanzhangForSandai(cardsDict, cardsStat, cardkeys, key, 2);
						if (danzhang.Count > 0 && key != GetCardKey(danzhang[0]))
						{
							List<int> oneTips = new List<int>();
							oneTips.Add(lzCards[0]);
							oneTips.Add(cardsDict[key][0]);
							oneTips.Add(cardsDict[key][1]);
							oneTips.Add(danzhang[0]);
							allTips.Add(oneTips);
						}
					}
				}
			}
			//lz+1
			if (lzCards.Count >= 2)
			{
				foreach (int key in cardkeys)
				{
					if (key > cardvalue && key != CARDKEYXW && key != CARDKEYDW
						&& cardsStat[key] == 1)
					{
						// Kings are never the key completed by two wild cards.
						danzhang = choiceDanzhangForSandai(cardsDict, cardsStat, cardkeys, key, 1);
						if (danzhang.Count > 0 && key != GetCardKey(danzhang[0]))
						{
							List<int> oneTips = new List<int>();
							oneTips.Add(lzCards[0]);
							oneTips.Add(lzCards[1]);
							oneTips.Add(cardsDict[key][0]);
							oneTips.Add(danzhang[0]);
							allTips.Add(oneTips);
						}
					}
				}
			}
			//lz+lz
			if (lzCards.Count >= 3)
			{
				// -1 and 0 remove nothing, so the attachment may come from any key. The three
				// lowest wild cards form the triple.
				danzhang = choiceDanzhangForSandai(cardsDict, cardsStat, cardkeys, -1, 0);
				if (danzhang.Count > 0)
				{
					List<int> oneTips = new List<int>();
					oneTips.Add(lzCards[0]);
					oneTips.Add(lzCards[1]);
					oneTips.Add(lzCards[2]);
					oneTips.Add(danzhang[0]);
					allTips.Add(oneTips);
				}
			}
			//0，2+1
			AddNormalBombTipsBySort(cardsDict, cardsStat, cardkeys, lzCardsDict, lzCardsStat, lzCardkeys, lzCards, fjkeys, hlszkeys, ldkeys, allTips);
			//4+2
			foreach (int key in cardkeys)
			{
				if (cardsStat[key] == 4 && key > cardvalue)
				{
					// Removing three of the four leaves one card, but choiceDanzhangForSandai
					// skips the _exceptCard key, so the attachment comes from another key.
					danzhang = choiceDanzhangForSandai(cardsDict, cardsStat, cardkeys, key, 3);
					if (danzhang.Count > 0 && key != GetCardKey(danzhang[0]))
					{
						List<int> subTips = new List<int>();
						subTips.Add(cardsDict[key][0]);
						subTips.Add(cardsDict[key][1]);
						subTips.Add(cardsDict[key][2]);
						subTips.Add(danzhang[0]);
						allTips.Add(subTips);
					}
				}
			}
			return allTips;
		}
		/// <summary>
		/// 寻找提示牌候选项,先搜索对子，再搜索3个的
		/// </summary>
		/// <param name="_cardsDict"></param>
		/// <param name="_cardsStat"></param>
		/// <param name="_cardkeys"></param>
		/// <param name="_exceptCard"></param>
		/// <param name="_exceptCount"></param>
		/// <returns></returns>
		public static List<int> choiceDuiForSidaiOrSidai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard, int _exceptCount,bool isSandai)
		{
			// Collects pair attachments: two cards when isSandai is true, otherwise four cards,
			// meaning two pairs. It removes _exceptCount cards of _exceptCard from what
			// GameUtils.Clone returns and recomputes the groups. It then takes two cards at a time
			// from loose pairs, from pairs and triples in straights with a four-card key, from
			// loose triples, from plain-straight triples and pairs, from pair-run keys and from
			// plane keys, stopping at need_num. The result may be shorter, so callers check Count.
			int need_num = isSandai ? 2 : 4;
			List<int> result_cards = new List<int>();

			Dictionary<int, List<int>> cardsDict = GameUtils.Clone<Dictionary<int, List<int>>>(_cardsDict);
			Dictionary<int, int> cardsStat = GameUtils.Clone<Dictionary<int, int>>(_cardsStat);
			List<int> cardkeys = GameUtils.Clone<List<int>>(_cardkeys);
			if (_exceptCount > 0)
			{
				// _exceptCard must exist in cardsStat whenever _exceptCount is above 0, or the
				// indexer throws.
				if (cardsStat[_exceptCard] < _exceptCount)
				{
					return result_cards;
				}
				cardsStat[_exceptCard] -= _exceptCount;
				if (cardsStat[_exceptCard] == 0)
				{
					cardsDict.Remove(_exceptCard);
					cardkeys.Remove(_exceptCard);
				}
				else
				{
					cardsDict[_exceptCard].RemoveRange(0, _exceptCount);
				}
			}
			List<int> hlszkeys = new List<int>();
			List<List<int>> bhlSzArry = new List<List<int>>();
			GetHeliShunziKeys(cardkeys, cardsDict, out bhlSzArry, out hlszkeys);
			List<bool> zhaStateList = new List<bool>();
			List<List<int>> shunzikeyList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
			List<int> ldkeys = new List<int>();
			GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
			List<int> fjkeys = new List<int>();
			GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

			//搜索对子
			foreach (int key in cardkeys)
			{
				// No key is skipped here, unlike in choiceDanzhangForSandai. Leftover cards of
				// _exceptCard stay eligible, so callers reject a result whose first card shares
				// the main key.
				if (cardsStat[key] == 2
					&& ldkeys.IndexOf(key) == -1
					&& hlszkeys.IndexOf(key) == -1)
				{
					// Each step adds two distinct cards, so the count goes 0, 2, 4 and the ==
					// need_num stop can never be stepped over.
					AddIntNumToList(result_cards, cardsDict[key][0]);
					AddIntNumToList(result_cards, cardsDict[key][1]);
				}
				//0+2+2、0+2+1+1
				if (result_cards.Count == need_num)
				{
					break;
				}
			}
			if (result_cards.Count < need_num)
			{
				//3或者4
				for (int i = 0; i < shunzikeyList.Count; i++)
				{
					foreach (int key in shunzikeyList[i])
					{
						if (result_cards.Count == need_num)
						{
							break;
						}
						// A pair taken from a straight that contains a four-card key comes before
						// any loose triple is split.
						if (cardsStat[key] == 2 && zhaStateList[i])
						{
							AddIntNumToList(result_cards, cardsDict[key][0]);
							AddIntNumToList(result_cards, cardsDict[key][1]);
						}
					}
				}
			}

			if (result_cards.Count < need_num)
			{
				//3或者4
				for (int i = 0; i < shunzikeyList.Count; i++)
				{
					foreach (int key in shunzikeyList[i])
					{
						if (result_cards.Count == need_num)
						{
							break;
						}
						if (cardsStat[key] == 3 && zhaStateList[i])
						{
							// A triple gives its first two cards; the third stays in hand.
							AddIntNumToList(result_cards, cardsDict[key][0]);
							AddIntNumToList(result_cards, cardsDict[key][1]);
						}
					}
				}
			}
		
			if (result_cards.Count < need_num)
			{
				//3个
				foreach (int key in cardkeys)
				{
					if (cardsStat[key] == 3
						&& ldkeys.IndexOf(key) == -1
						&& fjkeys.IndexOf(key) == -1
						&& hlszkeys.IndexOf(key) == -1)
					{
						AddIntNumToList(result_cards, cardsDict[key][0]);
						AddIntNumToList(result_cards, cardsDict[key][1]);
					}
					if (result_cards.Count == need_num)
					{
						break;
					}
				}
			}

			if (result_cards.Count < need_num)
			{
				//3或者4
				for (int i = 0; i < shunzikeyList.Count; i++)
				{
					foreach (int key in shunzikeyList[i])
					{
						if (result_cards.Count == need_num)
						{
							break;
						}
						if (cardsStat[key] == 3 && !zhaStateList[i])
						{
							AddIntNumToList(result_cards, cardsDict[key][0]);
							AddIntNumToList(result_cards, cardsDict[key][1]);
						}
					}
				}
			}
			
			if (result_cards.Count < need_num)
			{
				//2或者1
				for (int i = 0; i < shunzikeyList.Count; i++)
				{
					foreach (int key in shunzikeyList[i])
					{
						if (result_cards.Count == need_num)
						{
							break;
						}
						if (cardsStat[key] == 2 && !zhaStateList[i])
						{
							AddIntNumToList(result_cards, cardsDict[key][0]);
							AddIntNumToList(result_cards, cardsDict[key][1]);
						}
					}
				}
			}
		
			if (result_cards.Count < need_num)
			{
				//对子
				foreach (int key in ldkeys)
				{
					if (result_cards.Count == need_num)
					{
						break;
					}
					if (cardsStat[key] == 2)
					{
						AddIntNumToList(result_cards, cardsDict[key][0]);
						AddIntNumToList(result_cards, cardsDict[key][1]);
					}
				}
			}
			if (result_cards.Count < need_num)
			{
				//三条
				foreach (int key in ldkeys)
				{
					if (result_cards.Count == need_num)
					{
						break;
					}
					if (cardsStat[key] == 3)
					{
						AddIntNumToList(result_cards, cardsDict[key][0]);
						AddIntNumToList(result_cards, cardsDict[key][1]);
					}
				}
			}
			if (result_cards.Count < need_num && fjkeys.Count > 0)
			{
				//三条
				foreach (int key in fjkeys)
				{
					if (cardsStat[key] == 3)
					{
						AddIntNumToList(result_cards, cardsDict[key][0]);
						AddIntNumToList(result_cards, cardsDict[key][1]);
					}
					if (result_cards.Count == need_num)
					{
						break;
					}
				}
			}
			// May hold fewer than need_num cards when the hand runs out of pairs.
			return result_cards;
		}
		/// <summary>
		/// Three-with-a-pair hints. This follows the same ladder as GetSanDai1TipBySort, but
		/// choiceDuiForSidaiOrSidai supplies a pair as the attachment. A candidate is kept only
		/// when at least two attachment cards are found.
		/// </summary>
		public static List<List<int>> GetSanDai2TipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue,
			Dictionary<int, List<int>> lzCardsDict, Dictionary<int, int> lzCardsStat, List<int> lzCardkeys, List<int> lzCards)
		{
			List<List<int>> allTips = new List<List<int>>();
			List<int> danzhang = new List<int>();
			List<int> hlszkeys = new List<int>();
			List<List<int>> bhlSzArry = new List<List<int>>();
			GetHeliShunziKeys(cardkeys, cardsDict, out bhlSzArry, out hlszkeys);
			List<int> ldkeys = new List<int>();
			GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
			List<int> fjkeys = new List<int>();
			GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
			foreach (int key in cardkeys)
			{
				if (key > cardvalue
					&& cardsStat[key] == 3)
				{
					// The triple's three cards are removed first. danzhang[0] and danzhang[1] are
					// one pair, because cards are added two at a time.
					danzhang = choiceDuiForSidaiOrSidai(cardsDict, cardsStat, cardkeys, key, 3, true);
					if (danzhang.Count >= 2 && key != GetCardKey(danzhang[0]))
					{
						List<int> subTips = new List<int>();
						subTips.Add(cardsDict[key][0]);
						subTips.Add(cardsDict[key][1]);
						subTips.Add(cardsDict[key][2]);
						subTips.Add(danzhang[0]);
						subTips.Add(danzhang[1]);
						allTips.Add(subTips);
					}
				}
			}
			//lz+2对
			if (lzCards.Count >= 1)
			{
				foreach (int key in cardkeys)
				{
					if (key > cardvalue
						&& cardsStat[key] == 2)
					{
						danzhang = choiceDuiForSidaiOrSidai(cardsDict, cardsStat, cardkeys, key, 2, true);
						if (danzhang.Count >= 2 && key != GetCardKey(danzhang[0]))
						{
							List<int> oneTips = new List<int>();
							oneTips.Add(lzCards[0]);
							oneTips.Add(cardsDict[key][0]);
							oneTips.Add(cardsDict[key][1]);
							oneTips.Add(danzhang[0]);
							oneTips.Add(danzhang[1]);
							allTips.Add(oneTips);
						}
					}
				}
			}
			//lz+1
			if (lzCards.Count >= 2)
			{
				foreach (int key in cardkeys)
				{
					if (key > cardvalue && key != CARDKEYXW && key != CARDKEYDW
						&& cardsStat[key] == 1)
					{
						danzhang = choiceDuiForSidaiOrSidai(cardsDict, cardsStat, cardkeys, key, 1, true);
						if (danzhang.Count >= 2 && key != GetCardKey(danzhang[0]))
						{
							List<int> oneTips = new List<int>();
							oneTips.Add(lzCards[0]);
							oneTips.Add(lzCards[1]);
							oneTips.Add(cardsDict[key][0]);
							oneTips.Add(danzhang[0]);
							oneTips.Add(danzhang[1]);
							allTips.Add(oneTips);
						}
					}
				}
			}
			//lz+lz
			if (lzCards.Count >= 3)
			{
				// Nothing is removed and no cardvalue test applies. The three lowest wild cards
				// make the triple.
				danzhang = choiceDuiForSidaiOrSidai(cardsDict, cardsStat, cardkeys, -1, 0, true);
				if (danzhang.Count >= 2)
				{
					List<int> oneTips = new List<int>();
					oneTips.Add(lzCards[0]);
					oneTips.Add(lzCards[1]);
					oneTips.Add(lzCards[2]);
					oneTips.Add(danzhang[0]);
					oneTips.Add(danzhang[1]);
					allTips.Add(oneTips);
				}
			}
			//0，2+2
			AddNormalBombTipsBySort(cardsDict, cardsStat, cardkeys, lzCardsDict, lzCardsStat, lzCardkeys, lzCards, fjkeys, hlszkeys, ldkeys, allTips);
			foreach (int key in cardkeys)
			{
				if (cardsStat[key] == 4 && key > cardvalue)
				{
					// Removing three of the four leaves a single card, which can never form a
					// pair, so the attachment comes from other keys.
					danzhang = choiceDuiForSidaiOrSidai(cardsDict, cardsStat, cardkeys, key, 3, true);
					if (danzhang.Count >= 2 && key != GetCardKey(danzhang[0]))
					{
						List<int> subTips = new List<int>();
						subTips.Add(cardsDict[key][0]);
						subTips.Add(cardsDict[key][1]);
						subTips.Add(cardsDict[key][2]);
						subTips.Add(danzhang[0]);
						subTips.Add(danzhang[1]);
						allTips.Add(subTips);
					}
				}
			}
			return allTips;
		}
		/// <summary>
		/// 当出牌类型为4带2单的时候，找单没办法，只能出炸出四带二
		/// </summary>
		/// <param name="_cardsDict"></param>
		/// <param name="_cardsStat"></param>
		/// <param name="_cardkeys"></param>
		/// <param name="_exceptCard"></param>
		/// <returns></returns>
		public static List<int> choiceDanzhangForSidai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard)
		{
			// Finds two single attachments for four-with-two after removing four cards of
			// _exceptCard, and returns empty when that key holds fewer than four. It first gathers
			// up to two loose singles and, unless both kings are held, one king. Then it branches:
			// with two cards it is done; with one it looks for a second; with none it looks for
			// two. Each search walks the same ladder, from loose pairs through straight stretches,
			// loose triples, pair runs and planes. The returned list may hold fewer than two
			// cards.
			List<int> result_cards = new List<int>();
			List<int> cards = new List<int>();
			Dictionary<int, List<int>> cardsDict = GameUtils.Clone<Dictionary<int, List<int>>>(_cardsDict);
			Dictionary<int, int> cardsStat = GameUtils.Clone<Dictionary<int, int>>(_cardsStat);
			List<int> cardkeys = GameUtils.Clone<List<int>>(_cardkeys);
			// Indexing cardsStat needs _exceptCard to be present. GetSiDai2danTipBySort passes a
			// key from cardkeys.
			if (cardsStat[_exceptCard] < 4)
			{
				return result_cards;
			}
			cardsStat[_exceptCard] -= 4;
			if (cardsStat[_exceptCard] == 0)
			{
				cardsDict.Remove(_exceptCard);
				cardkeys.Remove(_exceptCard);
			}
			else
			{
				cardsDict[_exceptCard].RemoveRange(0, 4);
			}
			List<int> hlszkeys = new List<int>();
			List<List<int>> bhlSzArry = new List<List<int>>();
			GetHeliShunziKeys(cardkeys, cardsDict, out bhlSzArry, out hlszkeys);
			List<bool> zhaStateList = new List<bool>();
			List<List<int>> shunzikeyList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
			List<int> ldkeys = new List<int>();
			GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
			List<int> fjkeys = new List<int>();
			GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
			bool haveKing = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;

			//1
			foreach (int key in cardkeys)
			{
				//不拆分提示
				if (key != _exceptCard && key != CARDKEYXW && key != CARDKEYDW && cardsStat[key] == 1 && hlszkeys.IndexOf(key) == -1)
				{
					// Gathering stops after two loose singles; any further ones are ignored.
					if (result_cards.Count == 2)
					{
						break;
					}
					AddIntNumToList(result_cards, cardsDict[key][0]);
				}
			}
			// A lone king counts as a single here. With both kings, neither is taken, which keeps
			// the king pair whole.
			if (!haveKing && result_cards.Count < 2)
			{
				if (cardkeys.IndexOf(CARDKEYXW) != -1)
				{
					result_cards.Add(CARDKEYXW);
				}
				else if (cardkeys.IndexOf(CARDKEYDW) != -1)
				{
					result_cards.Add(CARDKEYDW);
				}
			}

            // The branches below depend on how many singles were found: none needs two cards, one
            // needs one more, and two or more uses the first two.
            if (result_cards.Count == 0)
            {
				//3或者4
				if (cards.Count == 0)
				{
					// A loose pair supplies both missing cards at once.
					foreach (int key in cardkeys)
					{
						if (key != _exceptCard && cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
						{
							AddIntNumToList(cards, cardsDict[key][0]);
							AddIntNumToList(cards, cardsDict[key][1]);
							break;
						}
					}
				}


				if (cards.Count == 0)
				{
					//3或者4
					for (int i = 0; i < shunzikeyList.Count; i++)
					{
						foreach (int key in shunzikeyList[i])
						{
							// Next, singles inside straights that contain a four-card key, up to
							// two.
							if (key != _exceptCard && cards.Count < 2 && cardsStat[key] == 1 && zhaStateList[i])
							{
								AddIntNumToList(cards, cardsDict[key][0]);
							}
						}
					}

					// Then keys held two or three times in such straights. Two cards are taken
					// when none are held yet and one when one is; each break leaves only the
					// current stretch.
					for (int x = 0; x < 2; x++)
					{
						if (cards.Count < 2)
						{
							for (int i = 0; i < shunzikeyList.Count; i++)
							{
								foreach (int key in shunzikeyList[i])
								{
									if (key != _exceptCard && cards.Count < 2 && cardsStat[key] == x + 2 && zhaStateList[i])
									{
										if (cards.Count == 0)
										{
											AddIntNumToList(cards, cardsDict[key][0]);
											AddIntNumToList(cards, cardsDict[key][1]);
											break;
										}
										else if (cards.Count == 1)
										{
											AddIntNumToList(cards, cardsDict[key][0]);
											break;
										}
									}
								}
							}
						}
					}
				}
				// A loose triple gives two of its cards.
				if (cards.Count == 0)
				{
					foreach (int key in cardkeys)
					{
						if (key != _exceptCard && cardsStat[key] == 3
							&& ldkeys.IndexOf(key) == -1
							&& fjkeys.IndexOf(key) == -1
							&& hlszkeys.IndexOf(key) == -1)
						{
							AddIntNumToList(cards, cardsDict[key][0]);
							AddIntNumToList(cards, cardsDict[key][1]);
							break;
						}
					}

				}
				if (cards.Count == 0)
				{
					// Plain straights: keys held twice or three times first, then single-count
					// keys, one card each.
					for (int x = 0; x < 2; x++)
					{
						for (int i = 0; i < shunzikeyList.Count; i++)
						{
							foreach (int key in shunzikeyList[i])
							{
								if (key != _exceptCard && cards.Count < 2 && cardsStat[key] == x + 2 && !zhaStateList[i])
								{
									if (cards.Count == 0)
									{
										AddIntNumToList(cards, cardsDict[key][0]);
										AddIntNumToList(cards, cardsDict[key][1]);
										break;
									}
									else if (cards.Count == 1)
									{
										AddIntNumToList(cards, cardsDict[key][0]);
										break;
									}
								}
							}
						}
					}
					//单张
					for (int i = 0; i < shunzikeyList.Count; i++)
					{
						foreach (int key in shunzikeyList[i])
						{
							if (key != _exceptCard && cards.Count < 2 && cardsStat[key] == 1 && !zhaStateList[i])
							{
								AddIntNumToList(cards, cardsDict[key][0]);
								break;
							}
						}
					}
				}
				// Pair-run keys held twice, then pair-run keys held three times, then plane
				// triples come last.
				if (cards.Count == 0)
				{
					foreach (int key in ldkeys)
					{
						if (key != _exceptCard && cardsStat[key] == 2)
						{
							AddIntNumToList(cards, cardsDict[key][0]);
							AddIntNumToList(cards, cardsDict[key][1]);
							break;
						}
					}
				}
				if (cards.Count == 0)
				{
					foreach (int key in ldkeys)
					{
						if (key != _exceptCard && cardsStat[key] == 3)
						{
							AddIntNumToList(cards, cardsDict[key][0]);
							AddIntNumToList(cards, cardsDict[key][1]);
							break;
						}
					}
				}
				if (cards.Count == 0)
				{
					foreach (int key in fjkeys)
					{
						if (key != _exceptCard && cardsStat[key] == 3)
						{
							AddIntNumToList(cards, cardsDict[key][0]);
							AddIntNumToList(cards, cardsDict[key][1]);
							break;
						}
					}
				}
			}
            else if (result_cards.Count == 1)
            {

                // The single already found is kept, and one more card is sought down the same
                // ladder, taking one card from each candidate key.
                cards.Add(result_cards[0]);

                if (cards.Count == 1)
                {
					foreach (int key in cardkeys)
					{
						if (key != _exceptCard && cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
						{
							AddIntNumToList(cards, cardsDict[key][0]);
							break;
						}
					}
				}

				if (cards.Count == 1)
				{
					//3或者4
					for (int x = 0; x < 3; x++)
					{
						for (int i = 0; i < shunzikeyList.Count; i++)
						{
							foreach (int key in shunzikeyList[i])
							{
								if (key != _exceptCard && cards.Count < 2 && cardsStat[key] == x + 1 && zhaStateList[i])
								{
									AddIntNumToList(cards, cardsDict[key][0]);
									break;
								}
							}
						}
					}

				}
				if (cards.Count == 1)
				{
					foreach (int key in cardkeys)
					{
						if (key != _exceptCard && cardsStat[key] == 3
							&& ldkeys.IndexOf(key) == -1
							&& fjkeys.IndexOf(key) == -1
							&& hlszkeys.IndexOf(key) == -1)
						{
							AddIntNumToList(cards, cardsDict[key][0]);
							break;
						}
					}

				}
				if (cards.Count == 1)
				{
					//3或者4
					for (int x = 0; x < 2; x++)
					{
						for (int i = 0; i < shunzikeyList.Count; i++)
						{
							foreach (int key in shunzikeyList[i])
							{
								if (key != _exceptCard && cards.Count < 2 && cardsStat[key] == x + 2 && !zhaStateList[i])
								{
									AddIntNumToList(cards, cardsDict[key][0]);
									break;
								}
							}
						}
					}
					if (cards.Count == 1)
					{
						//3或者4
						for (int i = 0; i < shunzikeyList.Count; i++)
						{
							foreach (int key in shunzikeyList[i])
							{
								if (key != _exceptCard && cards.Count < 2 && cardsStat[key] == 1 && !zhaStateList[i])
								{
									AddIntNumToList(cards, cardsDict[key][0]);
									break;
								}
							}
						}
					}

				}
				if (cards.Count == 1)
				{
					foreach (int key in ldkeys)
					{
						if (key != _exceptCard && cardsStat[key] == 2)
						{
							AddIntNumToList(cards, cardsDict[key][0]);
							break;
						}

					}
					if (cards.Count == 1)
					{
						foreach (int key in ldkeys)
						{
							if (key != _exceptCard && cardsStat[key] == 3)
							{
								AddIntNumToList(cards, cardsDict[key][0]);
								break;
							}

						}
					}

				}
				if (cards.Count == 1)
				{
					foreach (int key in cardkeys)
					{
						if (key != _exceptCard && cardsStat[key] == 3 && fjkeys.IndexOf(key) != -1)
						{
							AddIntNumToList(cards, cardsDict[key][0]);
							break;
						}

					}
				}

			}
            else
            {
                // Two or more loose singles: only the first two are used.
                cards.Add(result_cards[0]);
                cards.Add(result_cards[1]);
			}
			return cards;
		}
		/// <summary>
		/// Four-with-two-singles hints: each natural four of a kind above cardvalue, plus two
		/// attachments from choiceDanzhangForSidai, followed by bombs. Wild cards are not used to
		/// complete a four here.
		/// </summary>
		public static List<List<int>> GetSiDai2danTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue,
			Dictionary<int, List<int>> lzCardsDict, Dictionary<int, int> lzCardsStat, List<int> lzCardkeys, List<int> lzCards)
		{
			List<List<int>> allTips = new List<List<int>>();
			List<int> hlszkeys = new List<int>();
			List<List<int>> bhlSzArry = new List<List<int>>();
			GetHeliShunziKeys(cardkeys, cardsDict, out bhlSzArry, out hlszkeys);
			List<int> ldkeys = new List<int>();
			GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
			List<int> fjkeys = new List<int>();
			GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
			bool haveKing = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
			List<int> lastcards = new List<int>();
			foreach (int key in cardkeys)
			{
				if (cardsStat[key] == 4 && key > cardvalue)
				{
					lastcards = choiceDanzhangForSidai(cardsDict, cardsStat, cardkeys, key);
					// With fewer than two attachments, the four is offered only among the bombs.
					if (lastcards.Count >= 2)
					{
						List<int> subTips = new List<int>();
						subTips.Add(cardsDict[key][0]);
						subTips.Add(cardsDict[key][1]);
						subTips.Add(cardsDict[key][2]);
						subTips.Add(cardsDict[key][3]);
						subTips.Add(lastcards[0]);
						subTips.Add(lastcards[1]);
						allTips.Add(subTips);
					}
				}
			}
			AddNormalBombTipsBySort(cardsDict, cardsStat, cardkeys, lzCardsDict, lzCardsStat, lzCardkeys, lzCards, fjkeys, hlszkeys, ldkeys, allTips);
			return allTips;
		}
		/// <summary>
		/// Four-with-two-pairs hints: each natural four above cardvalue, plus four cards from
		/// choiceDuiForSidaiOrSidai (which removes all four cards of the key first), followed by
		/// bombs.
		/// </summary>
		public static List<List<int>> GetSiDai2duiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue,
			Dictionary<int, List<int>> lzCardsDict, Dictionary<int, int> lzCardsStat, List<int> lzCardkeys, List<int> lzCards)
		{
			List<List<int>> allTips = new List<List<int>>();
			List<int> hlszkeys = new List<int>();
			List<List<int>> bhlSzArry = new List<List<int>>();
			GetHeliShunziKeys(cardkeys, cardsDict, out bhlSzArry, out hlszkeys);
			List<int> ldkeys = new List<int>();
			GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
			List<int> fjkeys = new List<int>();
			GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
			List<int> lastCards = new List<int>();
			foreach (int key in cardkeys)
			{
				if (cardsStat[key] == 4 && key > cardvalue)
				{
					lastCards = choiceDuiForSidaiOrSidai(cardsDict, cardsStat, cardkeys, key, 4,false);
					if (lastCards.Count >= 4)
					{
						List<int> subTips = new List<int>();
						subTips.Add(cardsDict[key][0]);
						subTips.Add(cardsDict[key][1]);
						subTips.Add(cardsDict[key][2]);
						subTips.Add(cardsDict[key][3]);
						subTips.Add(lastCards[0]);
						subTips.Add(lastCards[1]);
						subTips.Add(lastCards[2]);
						subTips.Add(lastCards[3]);
						allTips.Add(subTips);
					}
				}
			}
			AddNormalBombTipsBySort(cardsDict, cardsStat, cardkeys, lzCardsDict, lzCardsStat, lzCardkeys, lzCards, fjkeys, hlszkeys, ldkeys, allTips);
			return allTips;
		}
		/// <summary>
		/// 寻找炸弹提示牌
		/// </summary>
		/// <param name="orginCards"></param>
		/// <returns></returns>
		public static List<List<int>> GetNormalBombTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, List<int> upcards,
			Dictionary<int, List<int>> lzCardsDict, Dictionary<int, int> lzCardsStat, List<int> lzCardkeys, List<int> lzCards)
		{
			// Bomb hints. upcards is classified with GetNormalBombType, and candidates are
			// filtered by size, key and type. Against a four-card play: soft bombs are offered
			// only when that play is soft; natural fours beat a soft play at any key but a hard
			// one only at a higher key; four wild cards join under the conditions below. The king
			// pair and the larger all-wild plays are then tested by their own rules, whatever the
			// previous play's size.
			List<List<int>> allTips = new List<List<int>>();
			List<int> hlszkeys = new List<int>();
			List<List<int>> bhlSzArry = new List<List<int>>();
			GetHeliShunziKeys(cardkeys, cardsDict, out bhlSzArry, out hlszkeys);
			List<int> ldkeys = new List<int>();
			GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
			List<int> fjkeys = new List<int>();
			GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
			bool haveKing = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
			TDLZBombType upcardBombType = GetNormalBombType(upcards);
			//癞子炸弹
			if (upcards.Count == 4)
			{
				// A soft four-card play can be met by a soft bomb of a higher key: a triple plus
				// the lowest wild card, a loose pair plus two, or a single plus three.
				if (upcardBombType == TDLZBombType.RuanBomb)
				{
					if (lzCards.Count >= 1)
					{
						foreach (int k in cardkeys)
						{
							if (k > cardvalue && cardsStat[k] == 3 && k <= CARDKEYDW)
							{
								List<int> oneTips = new List<int>();
								oneTips.Add(cardsDict[k][0]);
								oneTips.Add(cardsDict[k][1]);
								oneTips.Add(cardsDict[k][2]);
								oneTips.Add(lzCards[0]);
								allTips.Add(oneTips);
							}
						}
					}
					if (lzCards.Count >= 2)
					{
						foreach (int k in cardkeys)
						{
							if (k > cardvalue && cardsStat[k] == 2 && ldkeys.IndexOf(k) == -1
							&& hlszkeys.IndexOf(k) == -1 && k <= CARDKEYDW)
							{
								List<int> oneTips = new List<int>();
								oneTips.Add(cardsDict[k][0]);
								oneTips.Add(cardsDict[k][1]);
								oneTips.Add(lzCards[0]);
								oneTips.Add(lzCards[1]);
								allTips.Add(oneTips);
							}
						}
					}
					if (lzCards.Count >= 3)
					{
						foreach (int k in cardkeys)
						{
							if (k > cardvalue)
							{
								if (k != CARDKEYXW && k != CARDKEYDW)
								{
									if (cardsStat[k] == 1 && hlszkeys.IndexOf(k) == -1
								|| cardsStat[k] == 2 && hlszkeys.IndexOf(k) != -1)
									{
										List<int> oneTips = new List<int>();
										oneTips.Add(cardsDict[k][0]);
										oneTips.Add(lzCards[0]);
										oneTips.Add(lzCards[1]);
										oneTips.Add(lzCards[2]);
										allTips.Add(oneTips);
									}
								}
							}
						}
					}
				}
				//1
				foreach (int k in cardkeys)
				{
					//硬炸判定
					if (upcardBombType == TDLZBombType.RuanBomb
					|| (upcardBombType == TDLZBombType.YingBomb && k > cardvalue))
					{
						// Natural fours beat any soft play regardless of key, but against a hard
						// play only a higher key qualifies. Against a wild-only play, none are
						// offered.
						if (cardsStat[k] == 4)
						{
							List<int> singleTips = new List<int>();
							singleTips.Add(cardsDict[k][0]);
							singleTips.Add(cardsDict[k][1]);
							singleTips.Add(cardsDict[k][2]);
							singleTips.Add(cardsDict[k][3]);
							allTips.Add(singleTips);
						}
					}
				}
				//新增4王的tips 从4张癞子中找天王
				if (lzCards.Count >= 4)
				{
					{
						// haveTw records whether four wild cards of one wild key were offered.
						bool haveTw = false;
						//4+0天王
						if (upcards.Count == 4)
						{
							foreach (int key in lzCardkeys)
							{
								// Four wild cards of one wild key are offered unless the previous
								// play was wild-only; in that case the wild key must reach
								// cardvalue.
								if (lzCardsStat[key] == 4)
								{
									if (upcardBombType != TDLZBombType.SingleLzBomb || key >= cardvalue)//此处应该大于等于上家牌大小，不然存在天王3343也会提起天王3
									{
										List<int> singleTips = new List<int>();
										singleTips.Add(lzCardsDict[key][0]);
										singleTips.Add(lzCardsDict[key][1]);
										singleTips.Add(lzCardsDict[key][2]);
										singleTips.Add(lzCardsDict[key][3]);
										allTips.Add(singleTips);
										haveTw = true;
									}
								}
							}

							// When no such group was offered, the four highest wild cards are
							// offered, but only against a soft or hard previous play.
							if (upcardBombType == TDLZBombType.RuanBomb || upcardBombType == TDLZBombType.YingBomb)
							{
								if (!haveTw)
								{
									List<int> singleTips = new List<int>();
									singleTips.Add(lzCards[lzCards.Count - 1]);
									singleTips.Add(lzCards[lzCards.Count - 2]);
									singleTips.Add(lzCards[lzCards.Count - 3]);
									singleTips.Add(lzCards[lzCards.Count - 4]);
									allTips.Add(singleTips);
								}
							}

						}
					}
				}
			}
			//火箭
			if (haveKing)
			{
				// The king pair is offered whenever both kings are held.
				List<int> kingTips = new List<int>();
				kingTips.Add(CARDKEYXW);
				kingTips.Add(CARDKEYDW);
				allTips.Add(kingTips);
			}
			//lz炸弹
			if (lzCards.Count > 4)
			{
				// All wild cards, when there are more than four, are offered if they outnumber the
				// previous play, or if they match its count and it was soft or hard. For example,
				// 5 wild cards against a 4-card play qualify on size alone.
				if (lzCards.Count > upcards.Count || (lzCards.Count == upcards.Count && (upcardBombType == TDLZBombType.YingBomb || upcardBombType == TDLZBombType.RuanBomb)))
				{
					List<int> oneTips = new List<int>();
					foreach (int k in lzCards)
					{
						oneTips.Add(k);
					}
					allTips.Add(oneTips);
				}
			}
			//lz+1
			if (lzCards.Count >= 4)
			{
				foreach (int k in cardkeys)
				{
					// All wild cards plus one natural card must outnumber upcards; otherwise the
					// second alternative compares lzCards.Count with upcards.Count, and a soft
					// previous play or a higher key decides. For example, 4 wild cards and a loose
					// 9 against a 4-card play make 5 cards and qualify.
					if (lzCards.Count + 1 > upcards.Count || (lzCards.Count == upcards.Count && (upcardBombType == TDLZBombType.RuanBomb || k > cardvalue)))
					{
						if (k != CARDKEYXW && k != CARDKEYDW)
						{
							if (cardsStat[k] == 1 && hlszkeys.IndexOf(k) == -1
								|| cardsStat[k] == 2 && hlszkeys.IndexOf(k) != -1)
							{
								List<int> oneTips = new List<int>();
								foreach (int jj in lzCards)
								{
									oneTips.Add(jj);
								}
								oneTips.Add(cardsDict[k][0]);
								allTips.Add(oneTips);
							}
						}
					}
				}
			}
			//lz+2
			if (lzCards.Count >= 3)
			{
				foreach (int k in cardkeys)
				{
					// Same size test with a pair added, so 3 wild cards and a loose pair make 5
					// cards.
					if (lzCards.Count + 2 > upcards.Count || (lzCards.Count == upcards.Count && (upcardBombType == TDLZBombType.RuanBomb || k > cardvalue)))
					{
						if (cardsStat[k] == 2 && ldkeys.IndexOf(k) == -1
							&& hlszkeys.IndexOf(k) == -1 && k <= CARDKEYDW)
						{
							List<int> oneTips = new List<int>();
							foreach (int jj in lzCards)
							{
								oneTips.Add(jj);
							}
							oneTips.Add(cardsDict[k][0]);
							oneTips.Add(cardsDict[k][1]);
							allTips.Add(oneTips);
						}
					}
				}
			}
			//lz+3
			if (lzCards.Count >= 2)
			{
				foreach (int k in cardkeys)
				{
					// Same size test with a triple added.
					if (lzCards.Count + 3 > upcards.Count || (lzCards.Count == upcards.Count && (upcardBombType == TDLZBombType.RuanBomb || k > cardvalue)))
					{
						if (cardsStat[k] == 3 && k <= CARDKEYDW)
						{
							List<int> oneTips = new List<int>();
							foreach (int jj in lzCards)
							{
								oneTips.Add(jj);
							}
							oneTips.Add(cardsDict[k][0]);
							oneTips.Add(cardsDict[k][1]);
							oneTips.Add(cardsDict[k][2]);
							allTips.Add(oneTips);
						}
					}
				}
			}
			//lz+4
			if (lzCards.Count >= 1)
			{
				foreach (int k in cardkeys)
				{
					// Same size test with a natural four added.
					if (lzCards.Count + 4 > upcards.Count || (lzCards.Count == upcards.Count && (upcardBombType == TDLZBombType.RuanBomb || k > cardvalue)))
					{
						if (cardsStat[k] == 4 && k <= CARDKEYDW)
						{
							List<int> oneTips = new List<int>();
							foreach (int jj in lzCards)
							{
								oneTips.Add(jj);
							}
							oneTips.Add(cardsDict[k][0]);
							oneTips.Add(cardsDict[k][1]);
							oneTips.Add(cardsDict[k][2]);
							oneTips.Add(cardsDict[k][3]);
							allTips.Add(oneTips);
						}
					}
				}
			}

			return allTips;
		}
		/// <summary>
		/// 寻找单顺提示牌
		/// </summary>
		/// <param name="cardsDict"></param>
		/// <param name="cardsStat"></param>
		/// <param name="cardkeys"></param>
		/// <param name="cardvalue"></param>
		/// <param name="outcardcount"></param>
		/// <returns></returns>
		public static List<List<int>> GetDanShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount,
			Dictionary<int, List<int>> lzCardsDict, Dictionary<int, int> lzCardsStat, List<int> lzCardkeys, List<int> lzCards)
		{
			// Straight hints of outcardcount cards: reasonable straights of that exact length
			// starting above cardvalue, then straights completed by one, two or three wild cards,
			// then bombs, and last the straights that would break many groups. Wild-completed
			// candidates take the first card of each natural key and append the lowest wild cards.
			List<List<int>> tips = new List<List<int>>();
			List<int> hlszkeys = new List<int>();
			List<List<int>> bhlSzArry = new List<List<int>>();
			List<List<int>> allHlszArry = GetHeliShunziKeys(cardkeys, cardsDict, out bhlSzArry, out hlszkeys);
			List<int> ldkeys = new List<int>();
			GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
			List<int> fjkeys = new List<int>();
			GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
			bool haveKing = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;

			// allHlszArry holds every reasonable window of every length, so only the exact length
			// is kept. The first card of a window gives its start key.
			for (int i = 0; i < allHlszArry.Count; i++)
			{
				if (allHlszArry[i].Count == outcardcount && GetCardKey(allHlszArry[i][0]) > cardvalue)
				{
					tips.Add(allHlszArry[i]);
				}
			}
			//1癞+4
			int cnt = outcardcount - 1;
			// Here cnt natural keys plus one wild card make outcardcount cards. Two shapes are
			// tried at each start: cnt consecutive keys, or cnt keys spanning cnt + 1 ranks.
			if (lzCards.Count >= 1)
			{
				for (int i = 0; i < cardkeys.Count; i++)
				{
					if (cardkeys[i] > cardvalue)
					{
						//上家是从A遍历过来的
						if (i + cnt - 1 < cardkeys.Count && cardkeys[i + cnt - 1] == cardkeys[i] + cnt - 1)
						{
							// The top end stays at or below A. When it reaches A, the wild card
							// would extend downward, so the rank just below the run's start must
							// not equal cardvalue. For example, outcardcount 5 and cnt 4: J-Q-K-A plus
							// a wild card works unless 10 is the previous start.
							if (cardkeys[i] + cnt - 1 < CARDKEYA
								|| (cardkeys[i] + cnt - 1 == CARDKEYA && cardkeys[i] - 1 != cardvalue))
							{
								// Consecutive shape: the natural cards come first and the wild
								// card last; duplicates are dropped.
								List<int> oneTips = new List<int>();
								for (int j = i; j < i + cnt; j++)
								{
									oneTips.Add(cardsDict[cardkeys[j]][0]);
								}
								oneTips.Add(lzCards[0]);
								AddListToList(tips, oneTips);
							}
						}
						//遍历出牌寻找后续接的牌
						if (i + cnt - 1 < cardkeys.Count && cardkeys[i + cnt - 1] == (cardkeys[i] + cnt - 1) + 1
							&& cardkeys[i + cnt - 1] <= CARDKEYA)
						{
							// Gap shape: sorted distinct keys whose last key lies one beyond the
							// consecutive span leave exactly one rank empty for the wild card. For
							// example, outcardcount 5 with keys 5, 6, 8, 9 gives 9 == 5 + 3 + 1,
							// so the wild card fills 7.
							List<int> oneTips = new List<int>();
							for (int j = i; j < i + cnt; j++)
							{
								oneTips.Add(cardsDict[cardkeys[j]][0]);
							}
							oneTips.Add(lzCards[0]);
							AddListToList(tips, oneTips);
						}
					}
				}
			}
			//2癞+3
			cnt = outcardcount - 2;
			// Two wild cards with cnt = outcardcount - 2 natural keys.
			if (lzCards.Count >= 2)
			{
				for (int i = 0; i < cardkeys.Count; i++)
				{
					if (cardkeys[i] > cardvalue)
					{
						//上家是从A遍历过来的
						if (i + cnt - 1 < cardkeys.Count && cardkeys[i + cnt - 1] == cardkeys[i] + cnt - 1)
						{
							// A run ending below K is accepted. When it ends at K or A, the test
							// subtracts 1 or 2 from cardkeys[cardkeys.Count - cnt], the start of
							// the hand's highest cnt keys, and compares the result with cardvalue.
							if (cardkeys[i] + cnt - 1 < CARDKEYk
								|| (cardkeys[i] + cnt - 1 == CARDKEYk && cardkeys[cardkeys.Count - cnt] - 1 != cardvalue)
								|| (cardkeys[i] + cnt - 1 == CARDKEYA && cardkeys[cardkeys.Count - cnt] - 2 != cardvalue)
								)
							{
								List<int> oneTips = new List<int>();
								for (int j = i; j < i + cnt; j++)
								{
									oneTips.Add(cardsDict[cardkeys[j]][0]);
								}
								oneTips.Add(lzCards[0]);
								oneTips.Add(lzCards[1]);
								AddListToList(tips, oneTips);
							}
						}
						//遍历出牌寻找后续接的牌
						if (i + cnt - 1 < cardkeys.Count && cardkeys[i + cnt - 1] == (cardkeys[i] + cnt - 1) + 2
			 && cardkeys[i + cnt - 1] <= CARDKEYA)
						{
							// Gap shape for two wild cards: cnt keys spanning cnt + 2 ranks. For
							// example, outcardcount 5 with keys 6, 8, 10 gives 10 == 6 + 2 + 2,
							// and the wild cards fill 7 and 9.
							List<int> oneTips = new List<int>();
							for (int j = i; j < i + cnt; j++)
							{
								oneTips.Add(cardsDict[cardkeys[j]][0]);
							}
							oneTips.Add(lzCards[0]);
							oneTips.Add(lzCards[1]);
							AddListToList(tips, oneTips);

						}
					}
				}
			}
			//3癞+2
			cnt = outcardcount - 3;
			// Three wild cards with cnt = outcardcount - 3 natural keys, using Q, K and A as the
			// top-end thresholds in the same way.
			if (lzCards.Count >= 3)
			{
				for (int i = 0; i < cardkeys.Count; i++)
				{
					if (cardkeys[i] > cardvalue)
					{
						//上家是从A遍历过来的
						if (i + cnt - 1 < cardkeys.Count && cardkeys[i + cnt - 1] == cardkeys[i] + cnt - 1)
						{
							if (cardkeys[i] + cnt - 1 < CARDKEYQ
								|| (cardkeys[i] + cnt - 1 == CARDKEYQ && cardkeys[cardkeys.Count - cnt] - 1 != cardvalue)
								|| (cardkeys[i] + cnt - 1 == CARDKEYk && cardkeys[cardkeys.Count - cnt] - 2 != cardvalue)
								|| (cardkeys[i] + cnt - 1 == CARDKEYA && cardkeys[cardkeys.Count - cnt] - 3 != cardvalue)
								)
							{
								List<int> oneTips = new List<int>();
								for (int j = i; j < i + cnt; j++)
								{
									oneTips.Add(cardsDict[cardkeys[j]][0]);
								}
								oneTips.Add(lzCards[0]);
								oneTips.Add(lzCards[1]);
								oneTips.Add(lzCards[2]);
								AddListToList(tips, oneTips);
							}
						}
						//遍历出牌寻找后续接的牌
						if (i + cnt - 1 < cardkeys.Count && cardkeys[i + cnt - 1] == (cardkeys[i] + cnt - 1) + 3
							&& cardkeys[i + cnt - 1] <= CARDKEYA)
						{
							// Gap shape for three wild cards: cnt keys spanning cnt + 3 ranks. For
							// example, outcardcount 6 with keys 5, 7, 10 leaves 6, 8 and 9 to the
							// wild cards.
							List<int> oneTips = new List<int>();
							for (int j = i; j < i + cnt; j++)
							{
								oneTips.Add(cardsDict[cardkeys[j]][0]);
							}
							oneTips.Add(lzCards[0]);
							oneTips.Add(lzCards[1]);
							oneTips.Add(lzCards[2]);
							AddListToList(tips, oneTips);
						}
					}
				}
			}
			//非法括癞子
			AddNormalBombTipsBySort(cardsDict, cardsStat, cardkeys, lzCardsDict, lzCardsStat, lzCardkeys, lzCards, fjkeys, hlszkeys, ldkeys, tips);

			// Unreasonable straights of the right length come after the bombs, as the least
			// preferred choice.
			foreach (List<int> shunzicards in bhlSzArry)
			{
				if (shunzicards.Count == outcardcount && GetCardKey(shunzicards[0]) > cardvalue)
				{
					tips.Add(shunzicards);
				}
			}
			return tips;
		}
		/// <summary>
		/// 寻找双顺提示估计
		/// </summary>
		/// <param name="cardsDict"></param>
		/// <param name="cardsStat"></param>
		/// <param name="cardkeys"></param>
		/// <param name="cardvalue"></param>
		/// <param name="outcardcount"></param>
		/// <returns></returns>
		public static List<List<int>> GetShuangShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount,
			Dictionary<int, List<int>> lzCardsDict, Dictionary<int, int> lzCardsStat, List<int> lzCardkeys, List<int> lzCards)
		{
			// Pair-run hints: runs of keys held exactly twice, runs needing one wild card, runs
			// completed by a whole wild pair, runs needing two or three wild cards, runs that
			// split a triple, bombs, and runs that split a four. outcardcount is twice the number
			// of ranks.
			List<List<int>> tips = new List<List<int>>();
			List<int> hlszkeys = new List<int>();
			List<List<int>> bhlSzArry = new List<List<int>>();
			GetHeliShunziKeys(cardkeys, cardsDict, out bhlSzArry, out hlszkeys);
			List<int> ldkeys = new List<int>();
			GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
			List<int> fjkeys = new List<int>();
			GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
			List<List<int>> allLds = GetLianduisJust2(cardkeys, cardsDict, cardsStat);
			if (allLds.Count > 0)
			{
				for (int i = 0; i < allLds.Count; i++)
				{
					// Only runs of the exact length starting above cardvalue are kept; shorter
					// runs built from the same pairs are skipped.
					if (allLds[i].Count == outcardcount && GetCardKey(allLds[i][0]) > cardvalue)
					{
						tips.Add(allLds[i]);
					}
				}
			}

			// Each window of pairRankCount consecutive keys may mix keys held twice with keys held
			// once, and each single needs one wild card. For example, outcardcount 6 with keys 7,
			// 7, 8, 9, 9 needs one wild card, giving those five cards plus lzCards[0].
			int pairRankCount = outcardcount / 2;
			List<List<int>> _2nmlz1 = new List<List<int>>();
			List<List<int>> _nlz2 = new List<List<int>>();
			if (lzCards.Count > 0)
			{
				for (int i = 0; i < cardkeys.Count; i++)
				{
					if (cardkeys[i] > cardvalue
						&& i + pairRankCount - 1 < cardkeys.Count
						&& (cardkeys[i + pairRankCount - 1] == cardkeys[i] + pairRankCount - 1)
						&& cardkeys[i] + pairRankCount - 1 <= CARDKEYA
						)
					{
						int lzcnt = 0;
						List<int> aOnePredict = new List<int>();
						bool isSuit = true;
						for (int j = i; j < i + pairRankCount; j++)
						{
							if (cardsStat[cardkeys[j]] == 1)
							{
								lzcnt++;
								aOnePredict.Add(cardsDict[cardkeys[j]][0]);
							}
							else if (cardsStat[cardkeys[j]] == 2)
							{
								aOnePredict.Add(cardsDict[cardkeys[j]][0]);
								aOnePredict.Add(cardsDict[cardkeys[j]][1]);
							}
							else
							{
								// Any key held three or four times rules the window out.
								isSuit = false;
								break;
							}
						}
						if (!isSuit || lzcnt > 3)
						{
							aOnePredict.Clear();
						}
						else
						{
							// Windows needing one wild card are added at once. Windows needing two
							// or three are held back until after the whole-pair case below, so
							// plays using fewer wild cards come first. A window of pure pairs
							// falls to the final else and is dropped, because the first loop
							// already covered it.
							if (lzcnt == 1)
							{
								aOnePredict.Add(lzCards[0]);
								AddListToList(tips, aOnePredict);
							}
							else if (lzcnt == 2 && lzCards.Count >= 2)
							{
								aOnePredict.Add(lzCards[0]);
								aOnePredict.Add(lzCards[1]);
								_2nmlz1.Add(aOnePredict);
							}
							else if (lzcnt == 3 && lzCards.Count >= 3)
							{
								aOnePredict.Add(lzCards[0]);
								aOnePredict.Add(lzCards[1]);
								aOnePredict.Add(lzCards[2]);
								_nlz2.Add(aOnePredict);
							}
							else
							{
								aOnePredict.Clear();
							}
						}

					}
				}
			}
			// Two wild cards form one whole extra pair: pairRankCount - 1 natural pairs, either consecutive
			// or with a one-rank gap.
			pairRankCount = outcardcount / 2 - 1;
			// For example, outcardcount 6 gives pairRankCount 2: pairs of 7 and 8 plus two wild
			// cards, or pairs of 7 and 9 with the wild cards filling 8.
			if (lzCards.Count >= 2)
			{
				for (int i = 0; i < cardkeys.Count; i++)
				{
					if (cardkeys[i] > cardvalue)
					{
						if (i + pairRankCount - 1 < cardkeys.Count && (cardkeys[i + pairRankCount - 1] == cardkeys[i] + pairRankCount - 1) && cardkeys[i] + pairRankCount - 1 <= CARDKEYA)
						{
							bool isSuit = true;
							List<int> oneSubes = new List<int>();
							for (int k = i; k < i + pairRankCount; k++)
							{
								if (cardsStat[cardkeys[k]] != 2)
								{
									isSuit = false;
									break;
								}
								oneSubes.Add(cardsDict[cardkeys[k]][0]);
								oneSubes.Add(cardsDict[cardkeys[k]][1]);
							}
							//上家牌不通顾
							if (!isSuit)
							{
								oneSubes.Clear();
								// continue moves to the next start. The contiguous and one-gap
								// shapes cannot both match the same start, so no case is lost.
								continue;
							}
							oneSubes.Add(lzCards[0]);
							oneSubes.Add(lzCards[1]);
							AddListToList(tips, oneSubes);
						}
						if (i + pairRankCount - 1 < cardkeys.Count && cardkeys[i + pairRankCount - 1] == (cardkeys[i] + pairRankCount - 1) + 1 && cardkeys[i + pairRankCount - 1] <= CARDKEYA)
						{
							bool isSuit = true;
							List<int> oneSubes = new List<int>();
							for (int k = i; k < i + pairRankCount; k++)
							{
								if (cardsStat[cardkeys[k]] != 2)
								{
									isSuit = false;
									break;
								}
								oneSubes.Add(cardsDict[cardkeys[k]][0]);
								oneSubes.Add(cardsDict[cardkeys[k]][1]);
							}
							//上家牌不通顾
							if (!isSuit)
							{
								oneSubes.Clear();
							}
							else
							{
								oneSubes.Add(lzCards[0]);
								oneSubes.Add(lzCards[1]);
								AddListToList(tips, oneSubes);
							}
						}
					}
				}
			}

			// Deferred windows needing two wild cards, then those needing three, with duplicates
			// dropped.
			foreach (List<int> nmlz1 in _2nmlz1)
			{
				AddListToList(tips, nmlz1);
			}
			foreach (List<int> nlz2 in _nlz2)
			{
				AddListToList(tips, nlz2);
			}
			#region 获取连对
			// Runs that take two cards from a triple come after every wild-card option. Bombs
			// follow, and runs that split a four come last.
			List<List<int>> _lds = GetLianduisInclude3(cardkeys, cardsDict, cardsStat);
			if (_lds.Count > 0)
			{
				for (int i = 0; i < _lds.Count; i++)
				{
					if (_lds[i].Count == outcardcount && GetCardKey(_lds[i][0]) > cardvalue)
					{
						tips.Add(_lds[i]);
					}
				}
			}
			#endregion
			//非法括癞子
			AddNormalBombTipsBySort(cardsDict, cardsStat, cardkeys, lzCardsDict, lzCardsStat, lzCardkeys, lzCards, fjkeys, hlszkeys, ldkeys, tips);
			#region 获取带四张的连对
			List<List<int>> _lds4 = GetLianduisInclude4(cardkeys, cardsDict, cardsStat);
			if (_lds4.Count > 0)
			{
				for (int i = 0; i < _lds4.Count; i++)
				{
					if (_lds4[i].Count == outcardcount && GetCardKey(_lds4[i][0]) > cardvalue)
					{
						tips.Add(_lds4[i]);
					}
				}
			}
			#endregion
			return tips;
		}
		/// <summary>
		/// 寻找三顺提示牌
		/// </summary>
		/// <param name="cardsDict"></param>
		/// <param name="cardsStat"></param>
		/// <param name="cardkeys"></param>
		/// <param name="cardvalue"></param>
		/// <param name="outcardcount"></param>
		/// <returns></returns>
		public static List<List<int>> GetSanShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount,
			Dictionary<int, List<int>> lzCardsDict, Dictionary<int, int> lzCardsStat, List<int> lzCardkeys, List<int> lzCards)
		{
			List<List<int>> tips = new List<List<int>>();
			List<int> hlszkeys = new List<int>();
			List<List<int>> bhlSzArry = new List<List<int>>();
			GetHeliShunziKeys(cardkeys, cardsDict, out bhlSzArry, out hlszkeys);
			List<int> ldkeys = new List<int>();
			GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
			List<int> fjkeys = new List<int>();
			GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
			//找特殊飞机
			List<List<int>> allLds = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
			if (allLds.Count > 0)
			{
				for (int i = 0; i < allLds.Count; i++)
				{
					if (allLds[i].Count == outcardcount && GetCardKey(allLds[i][0]) > cardvalue)
					{
						// A run counts as isolated when the key below it is not held three times
						// and the key above is not either; a rank above at CARDKEYE counts as not
						// held. && binds before ||.
						if (GetFeijiKeyNum(cardsStat, GetCardKey(allLds[i][0]) - 1) != 3)
						{
							if (GetFeijiKeyNum(cardsStat, GetCardKey(allLds[i][allLds[i].Count - 1]) + 1) != 3 || GetCardKey(allLds[i][allLds[i].Count - 1]) + 1 == CARDKEYE)
							{
								tips.Add(allLds[i]);
							}
						}
					}
				}
			}
			if (allLds.Count > 0)
			{
				for (int i = 0; i < allLds.Count; i++)
				{
					if (allLds[i].Count == outcardcount && GetCardKey(allLds[i][0]) > cardvalue)
					{
						// This test is the exact complement of the one above, so each exact-length
						// run appears in exactly one of the two passes, with isolated runs first.
						if (GetFeijiKeyNum(cardsStat, GetCardKey(allLds[i][0]) - 1) == 3 || GetFeijiKeyNum(cardsStat, GetCardKey(allLds[i][allLds[i].Count - 1]) + 1) == 3 && GetCardKey(allLds[i][allLds[i].Count - 1]) + 1 != CARDKEYE)
						{
							tips.Add(allLds[i]);
						}
					}
				}
			}
			
			//癞子炸弹
			int rankCount = outcardcount / 3;
			// Windows of rankCount keys held one to three times. lzcnt counts singles, which need
			// two wild cards each, and cnt2 counts pairs, which need one each. Accepted mixes: one
			// pair (added at once), two or three pairs, one single, or one single plus one pair.
			// Two or more singles are dropped, and runs of pure triples were covered above.
			List<List<int>> _nmlz3 = new List<List<int>>();
			List<List<int>> _2nmlz2 = new List<List<int>>();
			List<List<int>> _nmlz2lz1 = new List<List<int>>();
			List<List<int>> _2nlz2 = new List<List<int>>();
			if (lzCards.Count > 0)
			{
				for (int i = 0; i < cardkeys.Count; i++)
				{
					if (cardkeys[i] > cardvalue
						&& i + rankCount - 1 < cardkeys.Count
						&& (cardkeys[i + rankCount - 1] == cardkeys[i] + rankCount - 1)
						&& cardkeys[i] + rankCount - 1 <= CARDKEYA
						)
					{
						int lzcnt = 0;
						int cnt2 = 0;
						bool isSuit = true;
						List<int> aOnePredict = new List<int>();
						for (int j = i; j < i + rankCount; j++)
						{
							if (cardsStat[cardkeys[j]] == 1)
							{
								lzcnt++;
								aOnePredict.Add(cardsDict[cardkeys[j]][0]);
							}
							else if (cardsStat[cardkeys[j]] == 2)
							{
								cnt2++;
								aOnePredict.Add(cardsDict[cardkeys[j]][0]);
								aOnePredict.Add(cardsDict[cardkeys[j]][1]);
							}
							else if (cardsStat[cardkeys[j]] == 3)
							{
								aOnePredict.Add(cardsDict[cardkeys[j]][0]);
								aOnePredict.Add(cardsDict[cardkeys[j]][1]);
								aOnePredict.Add(cardsDict[cardkeys[j]][2]);
							}
							else
							{
								isSuit = false;
								break;
							}

						}
						// A key held four times sets isSuit false and drops the window, and so
						// does having more than three pairs.
						if (!isSuit || cnt2 > 3)
						{
							aOnePredict.Clear();
						}
						else
						{
							if (lzcnt == 0)
							{
								if (cnt2 == 1)
								{
									aOnePredict.Add(lzCards[0]);
									AddListToList(tips, aOnePredict);
								}
								else if (cnt2 == 2 && lzCards.Count >= 2)
								{
									aOnePredict.Add(lzCards[0]);
									aOnePredict.Add(lzCards[1]);
									_2nmlz2.Add(aOnePredict);
								}
								else if (cnt2 == 3 && lzCards.Count >= 3)
								{
									aOnePredict.Add(lzCards[0]);
									aOnePredict.Add(lzCards[1]);
									aOnePredict.Add(lzCards[2]);
									_2nlz2.Add(aOnePredict);
								}

							}
							else if (lzcnt == 1)
							{
								if (cnt2 == 0)
								{
									if (lzCards.Count >= 2)
									{
										aOnePredict.Add(lzCards[0]);
										aOnePredict.Add(lzCards[1]);
										_nmlz3.Add(aOnePredict);
									}
								}
								else if (cnt2 == 1)
								{
									if (lzCards.Count >= 3)
									{
										aOnePredict.Add(lzCards[0]);
										aOnePredict.Add(lzCards[1]);
										aOnePredict.Add(lzCards[2]);
										_nmlz2lz1.Add(aOnePredict);
									}
								}
							}
							else
							{
								aOnePredict.Clear();
							}
						}
					}
				}
			}
			// Deferred lists are appended in this order: a single plus two wild cards, two pairs,
			// three pairs, then a single plus a pair.
			foreach (List<int> nlmz3 in _nmlz3)
			{
				AddListToList(tips, nlmz3);
			}
			foreach (List<int> _2n_ in _2nmlz2)
			{
				AddListToList(tips, _2n_);
			}
			foreach (List<int> _2nl_ in _2nlz2)
			{
				AddListToList(tips, _2nl_);
			}
			foreach (List<int> _n_1 in _nmlz2lz1)
			{
				AddListToList(tips, _n_1);
			}

			// Three wild cards form one whole extra triple next to rankCount - 1 natural triples, or in
			// a one-rank gap.
			rankCount = outcardcount / 3 - 1;
			// For example, outcardcount 9 gives rankCount 2: triples of 5 and 6, or of 5 and 7,
			// each plus three wild cards.
			if (lzCards.Count >= 3)
			{
				for (int i = 0; i < cardkeys.Count; i++)
				{
					if (cardkeys[i] > cardvalue)
					{
						if (i + rankCount - 1 < cardkeys.Count && (cardkeys[i + rankCount - 1] == cardkeys[i] + rankCount - 1) && cardkeys[i] + rankCount - 1 <= CARDKEYA)
						{
							bool isSuit = true;
							List<int> oneSubes = new List<int>();
							for (int k = i; k < i + rankCount; k++)
							{
								if (cardsStat[cardkeys[k]] != 3)
								{
									isSuit = false;
									break;
								}
								oneSubes.Add(cardsDict[cardkeys[k]][0]);
								oneSubes.Add(cardsDict[cardkeys[k]][1]);
								oneSubes.Add(cardsDict[cardkeys[k]][2]);
							}
							if (!isSuit)
							{
								oneSubes.Clear();
								continue;
							}
							oneSubes.Add(lzCards[0]);
							oneSubes.Add(lzCards[1]);
							oneSubes.Add(lzCards[2]);
							AddListToList(tips, oneSubes);
						}
						if (i + rankCount - 1 < cardkeys.Count && cardkeys[i + rankCount - 1] == (cardkeys[i] + rankCount - 1) + 1 && cardkeys[i + rankCount - 1] <= CARDKEYA)
						{
							bool isSuit = true;
							List<int> oneSubes = new List<int>();
							for (int k = i; k < i + rankCount; k++)
							{
								if (cardsStat[cardkeys[k]] != 3)
								{
									isSuit = false;
									break;
								}
								oneSubes.Add(cardsDict[cardkeys[k]][0]);
								oneSubes.Add(cardsDict[cardkeys[k]][1]);
								oneSubes.Add(cardsDict[cardkeys[k]][2]);
							}
							//上家牌不通顾
							if (!isSuit)
							{
								oneSubes.Clear();
								continue;
							}
							oneSubes.Add(lzCards[0]);
							oneSubes.Add(lzCards[1]);
							oneSubes.Add(lzCards[2]);
							AddListToList(tips, oneSubes);
						}

					}
				}
			}
			//非法括癞子
			AddNormalBombTipsBySort(cardsDict, cardsStat, cardkeys, lzCardsDict, lzCardsStat, lzCardkeys, lzCards, fjkeys, hlszkeys, ldkeys, tips);
			#region 获取飞机
			// Runs that take three cards from a four come after the bombs.
			List<List<int>> _fjs = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
			if (_fjs.Count > 0)
			{
				for (int i = 0; i < _fjs.Count; i++)
				{
					if (_fjs[i].Count == outcardcount && GetCardKey(_fjs[i][0]) > cardvalue)
					{
						tips.Add(_fjs[i]);
					}
				}
			}
			#endregion
			return tips;
		}
		/// <summary>
		/// 飞机-->带单牌的时候选带牌
		/// </summary>
		/// <param name="_cardsDict"></param>
		/// <param name="_cardsStat"></param>
		/// <param name="_cardkeys"></param>
		/// <param name="_exceptCard"></param>
		/// <returns></returns>
		public static List<int> choiceDanzhangForFeiji(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> feijiCards)
		{
			// Chooses one single per plane rank. The plane's cards are removed from what
			// GameUtils.Clone returns, and attachmentCount is the number of distinct ranks in
			// feijiCards. Loose singles and a lone king come first; if they fall short, all of
			// them are kept and the rest is filled from loose pairs, straight stretches, loose
			// triples, pair runs and planes, but never from a plane rank. Returns empty if the
			// hand lacks any plane card.
			List<int> result_cards = new List<int>();
			List<int> danCards = new List<int>();
			Dictionary<int, List<int>> cardsDict = GameUtils.Clone<Dictionary<int, List<int>>>(_cardsDict);
			Dictionary<int, int> cardsStat = GameUtils.Clone<Dictionary<int, int>>(_cardsStat);
			List<int> cardkeys = GameUtils.Clone<List<int>>(_cardkeys);
			Dictionary<int, int> feijiStat = new Dictionary<int, int>();
			foreach (int card in feijiCards)
			{
				// Plane cards passed in are natural cards, so GetCardKey gives their rank key.
				int temp = GetCardKey(card);
				if (feijiStat.ContainsKey(temp))
				{
					feijiStat[temp] += 1;
				}
				else
				{
					feijiStat.Add(temp, 1);
				}
			}
			foreach (int key in feijiStat.Keys)
			{
				// Indexing cardsStat requires the key to be present; feijiCards always come from
				// the same hand.
				if (cardsStat[key] < feijiStat[key])
				{
					return result_cards;
				}
				cardsStat[key] -= feijiStat[key];
				if (cardsStat[key] == 0)
				{
					cardsDict.Remove(key);
					cardkeys.Remove(key);
				}
				else
				{
					cardsDict[key].RemoveRange(0, feijiStat[key]);
				}
			}
			// One attachment per distinct plane rank. For example, triples of 9 and 10 give 2, and
			// a wild-completed window 9, 9, 9, 10, 10 also gives 2, since its wild cards are not
			// in feijiCards.
			int attachmentCount = feijiStat.Count;

			List<int> hlszkeys = new List<int>();
			List<List<int>> bhlSzArry = new List<List<int>>();
			GetHeliShunziKeys(cardkeys, cardsDict, out bhlSzArry, out hlszkeys);
			List<bool> zhaStateList = new List<bool>();
			List<List<int>> shunzikeyList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
			List<int> ldkeys = new List<int>();
			GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
			List<int> fjCandidate = new List<int>();
			GetFeijis(cardkeys, cardsDict, cardsStat, out fjCandidate);
			bool haveKing = (cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1);
			//先拿单张
			foreach (int key in cardkeys)
			{
				if (!feijiStat.ContainsKey(key) && key != CARDKEYXW && key != CARDKEYDW && cardsStat[key] == 1
					&& hlszkeys.IndexOf(key) == -1)
				{
					AddIntNumToList(danCards, cardsDict[key][0]);
				}
			}
			if (!haveKing)
			{
				if (cardkeys.IndexOf(CARDKEYXW) != -1)
				{
					AddIntNumToList(danCards, CARDKEYXW);
				}
				else if (cardkeys.IndexOf(CARDKEYDW) != -1)
				{
					AddIntNumToList(danCards, CARDKEYDW);
				}
			}
			// Enough loose singles: take the first attachmentCount. Otherwise take all of them and fill the
			// rest.
			if (danCards.Count < attachmentCount)
			{
				int ll_num = danCards.Count;
				for (int i = 0; i < ll_num; i++)
				{
					result_cards.Add(danCards[i]);
				}
				// loop_num is how many cards are still missing. Each source below takes one, two
				// or three cards of a key depending on loop_num, and lowers it accordingly.
				int loop_num = attachmentCount - ll_num;
				if (loop_num > 0)
				{
					//先拿对子
					foreach (int key in cardkeys)
					{
						// A loose pair gives one card when one is missing and both cards when two
						// or more are.
						if (!(feijiStat.ContainsKey(key)) && cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
						{
							if (loop_num == 0)
							{
								break;
							}
							else if (loop_num == 1)
							{
								AddIntNumToList(result_cards, cardsDict[key][0]);
								loop_num -= 1;
							}
							else if (loop_num >= 2)
							{
								AddIntNumToList(result_cards, cardsDict[key][0]);
								AddIntNumToList(result_cards, cardsDict[key][1]);
								loop_num -= 2;
							}
						}
					}
					if (loop_num > 0)
					{
						//再拿2个
						for (int i = 0; i < shunzikeyList.Count; i++)
						{
							foreach (int key in shunzikeyList[i])
							{
								// Next, singles inside straights that contain a four-card key.
								if (!(feijiStat.ContainsKey(key)) && loop_num > 0 && cardsStat[key] == 1 && zhaStateList[i])
								{
									AddIntNumToList(result_cards, cardsDict[key][0]);
									loop_num -= 1;
								}
							}
						}
					}
					if (loop_num > 0)
					{
						//炸弹中2个的
						for (int i = 0; i < shunzikeyList.Count; i++)
						{
							foreach (int key in shunzikeyList[i])
							{
								if (!(feijiStat.ContainsKey(key)) && cardsStat[key] == 2 && zhaStateList[i])
								{
									if (loop_num == 0)
									{
										break;
									}
									else if (loop_num == 1)
									{
										AddIntNumToList(result_cards, cardsDict[key][0]);
										loop_num -= 1;
									}
									else if (loop_num >= 2)
									{
										AddIntNumToList(result_cards, cardsDict[key][0]);
										AddIntNumToList(result_cards, cardsDict[key][1]);
										loop_num -= 2;
									}
								}
							}
						}
					}
					if (loop_num > 0)
					{
						//炸弹中3个的
						for (int i = 0; i < shunzikeyList.Count; i++)
						{
							foreach (int key in shunzikeyList[i])
							{
								// Triples inside such straights can supply up to three cards.
								if (!(feijiStat.ContainsKey(key)) && cardsStat[key] == 3 && zhaStateList[i])
								{
									if (loop_num == 0)
									{
										break;
									}
									else if (loop_num == 1)
									{
										AddIntNumToList(result_cards, cardsDict[key][0]);
										loop_num -= 1;
									}
									else if (loop_num == 2)
									{
										AddIntNumToList(result_cards, cardsDict[key][0]);
										AddIntNumToList(result_cards, cardsDict[key][1]);
										loop_num -= 2;
									}
									else if (loop_num >= 3)
									{
										AddIntNumToList(result_cards, cardsDict[key][0]);
										AddIntNumToList(result_cards, cardsDict[key][1]);
										AddIntNumToList(result_cards, cardsDict[key][2]);
										loop_num -= 3;
									}
								}
							}
						}
					}
					if (loop_num > 0)
					{
						//三张
						foreach (int key in cardkeys)
						{
							// Loose triples outside pair runs, planes and reasonable straights.
							if (!(feijiStat.ContainsKey(key)) && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1
								&& fjCandidate.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
							{
								if (loop_num == 0)
								{
									break;
								}
								else if (loop_num == 1)
								{
									AddIntNumToList(result_cards, cardsDict[key][0]);
									loop_num -= 1;
								}
								else if (loop_num == 2)
								{
									AddIntNumToList(result_cards, cardsDict[key][0]);
									AddIntNumToList(result_cards, cardsDict[key][1]);
									loop_num -= 2;
								}
								else if (loop_num >= 3)
								{
									AddIntNumToList(result_cards, cardsDict[key][0]);
									AddIntNumToList(result_cards, cardsDict[key][1]);
									AddIntNumToList(result_cards, cardsDict[key][2]);
									loop_num -= 3;
								}
							}
						}
					}
					if (loop_num > 0)
					{
						//炸弹中2个的
						for (int i = 0; i < shunzikeyList.Count; i++)
						{
							foreach (int key in shunzikeyList[i])
							{
								if (!(feijiStat.ContainsKey(key)) && cardsStat[key] == 2 && zhaStateList[i])
								{
									if (loop_num == 0)
									{
										break;
									}
									else if (loop_num == 1)
									{
										AddIntNumToList(result_cards, cardsDict[key][0]);
										loop_num -= 1;
									}
									else if (loop_num >= 2)
									{
										AddIntNumToList(result_cards, cardsDict[key][0]);
										AddIntNumToList(result_cards, cardsDict[key][1]);
										loop_num -= 2;
									}
								}
							}
						}
					}
					if (loop_num > 0)
					{
						//炸弹中3个的
						for (int i = 0; i < shunzikeyList.Count; i++)
						{
							foreach (int key in shunzikeyList[i])
							{
								if (!(feijiStat.ContainsKey(key)) && cardsStat[key] == 3 && zhaStateList[i])
								{
									if (loop_num == 0)
									{
										break;
									}
									else if (loop_num == 1)
									{
										AddIntNumToList(result_cards, cardsDict[key][0]);
										loop_num -= 1;
									}
									else if (loop_num == 2)
									{
										AddIntNumToList(result_cards, cardsDict[key][0]);
										AddIntNumToList(result_cards, cardsDict[key][1]);
										loop_num -= 2;
									}
									else if (loop_num >= 3)
									{
										AddIntNumToList(result_cards, cardsDict[key][0]);
										AddIntNumToList(result_cards, cardsDict[key][1]);
										AddIntNumToList(result_cards, cardsDict[key][2]);
										loop_num -= 3;
									}
								}
							}
						}
					}
					if (loop_num > 0)
					{
						for (int i = 0; i < shunzikeyList.Count; i++)
						{
							foreach (int key in shunzikeyList[i])
							{
								if (!(feijiStat.ContainsKey(key)) && loop_num > 0 && cardsStat[key] == 1 && zhaStateList[i])
								{
									AddIntNumToList(result_cards, cardsDict[key][0]);
									loop_num -= 1;
								}
							}
						}
					}
				    //对子
					if (loop_num > 0)
					{
						foreach (int key in ldkeys)
						{
							if (!(feijiStat.ContainsKey(key)) && cardsStat[key] == 2)
							{
								if (loop_num == 0)
								{
									break;
								}
								else if (loop_num == 1)
								{
									AddIntNumToList(result_cards, cardsDict[key][0]);
									loop_num -= 1;
								}
								else if (loop_num >= 2)
								{
									AddIntNumToList(result_cards, cardsDict[key][0]);
									AddIntNumToList(result_cards, cardsDict[key][1]);
									loop_num -= 2;
								}
							}
						}
					}
					if (loop_num > 0)
					{
						foreach (int key in ldkeys)
						{
							if (!(feijiStat.ContainsKey(key)) && cardsStat[key] == 3)
							{
								if (loop_num == 0)
								{
									break;
								}
								else if (loop_num == 1)
								{
									AddIntNumToList(result_cards, cardsDict[key][0]);
									loop_num -= 1;
								}
								else if (loop_num == 2)
								{
									AddIntNumToList(result_cards, cardsDict[key][0]);
									AddIntNumToList(result_cards, cardsDict[key][1]);
									loop_num -= 2;
								}
								else if (loop_num >= 3)
								{
									AddIntNumToList(result_cards, cardsDict[key][0]);
									AddIntNumToList(result_cards, cardsDict[key][1]);
									AddIntNumToList(result_cards, cardsDict[key][2]);
									loop_num -= 3;
								}
							}
						}
					}
					if (loop_num > 0)
					{
						foreach (int key in fjCandidate)
						{
							if (!(feijiStat.ContainsKey(key)) && cardsStat[key] == 3)
							{
								if (loop_num == 0)
								{
									break;
								}
								else if (loop_num == 1)
								{
									AddIntNumToList(result_cards, cardsDict[key][0]);
									loop_num -= 1;
								}
								else if (loop_num == 2)
								{
									AddIntNumToList(result_cards, cardsDict[key][0]);
									AddIntNumToList(result_cards, cardsDict[key][1]);
									loop_num -= 2;
								}
								else if (loop_num >= 3)
								{
									AddIntNumToList(result_cards, cardsDict[key][0]);
									AddIntNumToList(result_cards, cardsDict[key][1]);
									AddIntNumToList(result_cards, cardsDict[key][2]);
									loop_num -= 3;
								}
							}
						}
					}
				}
			}
			else
			{
				// Enough loose singles: the first attachmentCount are taken in ascending key
				// order, with a lone king last, since it was appended after the loop.
				for (int i = 0; i < attachmentCount; i++)
				{
					result_cards.Add(danCards[i]);
				}
			}
			return result_cards;
		}
		/// <summary>
		/// 飞机带单牌
		/// </summary>
		/// <param name="cardsDict"></param>
		/// <param name="cardsStat"></param>
		/// <param name="cardkeys"></param>
		/// <param name="cardvalue"></param>
		/// <param name="outcardcount"></param>
		/// <returns></returns>
		public static List<List<int>> GetFeijiDaiDanTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount,
			Dictionary<int, List<int>> lzCardsDict, Dictionary<int, int> lzCardsStat, List<int> lzCardkeys, List<int> lzCards)
		{
			// Plane-with-singles hints: natural runs of exact triples, isolated runs first, each
			// with singles from choiceDanzhangForFeiji; wild-completed planes grouped by how they
			// use wild cards; bombs; and planes that split a four. Each rank takes four cards,
			// three in the plane plus one single, so outcardcount / 4 is the number of ranks. For
			// example, 8 cards give 2 ranks: a 6-card plane and 2 singles.
			List<List<int>> tips = new List<List<int>>();
			List<int> hlszkeys = new List<int>();
			List<List<int>> bhlSzArry = new List<List<int>>();
			GetHeliShunziKeys(cardkeys, cardsDict, out bhlSzArry, out hlszkeys);
			List<int> ldkeys = new List<int>();
			GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
			List<int> fjkeys = new List<int>();
			GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
			int planeRankCount = outcardcount / 4;
			List<int> lastTips = new List<int>();
			//找特殊飞机
			List<List<int>> allLds = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
			if (allLds.Count > 0)
			{
				for (int i = 0; i < allLds.Count; i++)
				{
					// The plane alone must be outcardcount - planeRankCount cards, i.e. three per triple.
					if (allLds[i].Count + planeRankCount == outcardcount && GetCardKey(allLds[i][0]) > cardvalue)
					{
						//前面没有3个的
						if (GetFeijiKeyNum(cardsStat, GetCardKey(allLds[i][0]) - 1) != 3)
						{
							//后面没有3个的或者后面的牌是A或者king
							if (GetFeijiKeyNum(cardsStat, GetCardKey(allLds[i][allLds[i].Count - 1]) + 1) != 3 || GetCardKey(allLds[i][allLds[i].Count - 1]) + 1 == CARDKEYE)
							{
								// Attachments are chosen with the plane's cards removed; if fewer
								// than one per rank is found, the candidate is dropped.
								lastTips = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, allLds[i]);
								if (lastTips.Count == planeRankCount)
								{
									List<int> oneTips = new List<int>();
									// If any plane card also appears among the attachments, the
									// candidate is dropped and the partly built oneTips is
									// discarded.
									bool hasInclude = false;
									foreach (int key in allLds[i])
									{
										oneTips.Add(key);
										if (lastTips.IndexOf(key) != -1)
										{
											hasInclude = true;
											break;
										}
									}
									if (!hasInclude)
									{
										foreach (int key in lastTips)
										{
											oneTips.Add(key);
										}
										tips.Add(oneTips);
									}
								}
							}
						}
					}
				}
			}
			if (allLds.Count > 0)
			{
				for (int i = 0; i < allLds.Count; i++)
				{
					// Second pass over the same candidates: those with a neighbouring triple,
					// selected by the complementary test.
					if (allLds[i].Count + planeRankCount == outcardcount && GetCardKey(allLds[i][0]) > cardvalue)
					{
						//前面有3个的
						if (GetFeijiKeyNum(cardsStat, GetCardKey(allLds[i][0]) - 1) == 3 || GetFeijiKeyNum(cardsStat, GetCardKey(allLds[i][allLds[i].Count - 1]) + 1) == 3 && GetCardKey(allLds[i][allLds[i].Count - 1]) + 1 != CARDKEYE)
						{

							lastTips = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, allLds[i]);
							if (lastTips.Count == planeRankCount)
							{
								List<int> oneTips = new List<int>();

								bool hasInclude = false;
								foreach (int key in allLds[i])
								{
									oneTips.Add(key);
									if (lastTips.IndexOf(key) != -1)
									{
										hasInclude = true;
										break;
									}
								}
								if (!hasInclude)
								{
									foreach (int key in lastTips)
									{
										oneTips.Add(key);
									}
									tips.Add(oneTips);
								}

							}
						}
					}
				}
			}
			
			// Wild-completed planes: each window of planeRankCount consecutive keys held one to
			// three times. secList collects the natural cards, and lzcnt counts keys held once.
			planeRankCount = outcardcount / 4;
			Dictionary<int, List<List<int>>> _fjlz = new Dictionary<int, List<List<int>>>();
			if (lzCards.Count > 0)
			{
				for (int i = 0; i < cardkeys.Count; i++)
				{
					if (cardkeys[i] > cardvalue && i + planeRankCount - 1 < cardkeys.Count && cardkeys[i + planeRankCount - 1] == cardkeys[i] + planeRankCount - 1 && cardkeys[i] + planeRankCount - 1 <= CARDKEYA)
					{
						int lzcnt = 0;
						List<int> secList = new List<int>();
						for (int j = i; j < i + planeRankCount; j++)
						{
							if (cardsStat[cardkeys[j]] == 1)
							{
								secList.Add(cardsDict[cardkeys[j]][0]);
								lzcnt++;
							}
							else if (cardsStat[cardkeys[j]] == 2)
							{
								secList.Add(cardsDict[cardkeys[j]][0]);
								secList.Add(cardsDict[cardkeys[j]][1]);
							}
							else if (cardsStat[cardkeys[j]] == 3)
							{
								secList.Add(cardsDict[cardkeys[j]][0]);
								secList.Add(cardsDict[cardkeys[j]][1]);
								secList.Add(cardsDict[cardkeys[j]][2]);
							}
						}
						// Wild cards needed to bring planeRankCount ranks to three each. For example, planeRankCount 2
						// with 3 + 2 cards needs 1; with 3 + 1 it needs 2.
						int useLzNum = planeRankCount * 3 - secList.Count;
						// Only windows needing at most two wild cards are tried. A need of 0
						// passes but matches no bucket below, so pure triples are not repeated
						// here.
						if (useLzNum == 0 || useLzNum <= 2)
						{
							if (useLzNum <= lzCards.Count)
							{
								// Attachments are chosen against the natural cards only; the wild
								// cards are appended after them.
								lastTips = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, secList);
								if (lastTips.Count == planeRankCount)
								{
									foreach (int key in lastTips)
									{
										secList.Add(key);
									}
									// Bucket 1: one rank held twice, completed by one wild card.
									// Bucket 2: two ranks held twice, one wild card each. Bucket
									// 3: one rank held once, completed by two wild cards.
									if (lzcnt == 0 && useLzNum == 1)
									{
										secList.Add(lzCards[0]);
										if (_fjlz.ContainsKey(1))
										{
											_fjlz[1].Add(secList);
										}
										else
										{
											_fjlz[1] = new List<List<int>>();
											_fjlz[1].Add(secList);
										}
									}
									if (lzcnt == 0 && useLzNum == 2)
									{
										secList.Add(lzCards[0]);
										secList.Add(lzCards[1]);
										if (_fjlz.ContainsKey(2))
										{
											_fjlz[2].Add(secList);
										}
										else
										{
											_fjlz[2] = new List<List<int>>();
											_fjlz[2].Add(secList);
										}
									}
									if (lzcnt == 1 && useLzNum == 2)
									{
										secList.Add(lzCards[0]);
										secList.Add(lzCards[1]);
										if (_fjlz.ContainsKey(3))
										{
											_fjlz[3].Add(secList);
										}
										else
										{
											_fjlz[3] = new List<List<int>>();
											_fjlz[3].Add(secList);
										}
									}
								}
							}
						}

					}
				}
			}
			// Buckets are appended in order 1 to 3 with duplicates dropped, so plays that need
			// fewer wild cards, or split fewer keys, come first.
			for (int i = 1; i <= 3; i++)
			{
				if (_fjlz.ContainsKey(i) && _fjlz[i].Count > 0)
				{
				for(int j=0;j<_fjlz[i].Count;j++)
					{
						AddListToList(tips, _fjlz[i][j]);
					}
				}
			}
			//非法括癞子
			AddNormalBombTipsBySort(cardsDict, cardsStat, cardkeys, lzCardsDict, lzCardsStat, lzCardkeys, lzCards, fjkeys, hlszkeys, ldkeys, tips);
			#region 获取飞机
			// Planes taking three cards of a four come after the bombs. The fourth card is never
			// chosen as an attachment, because its key is excluded.
			List<List<int>> _fjs = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
			if (_fjs.Count > 0)
			{
				for (int i = 0; i < _fjs.Count; i++)
				{
					if (_fjs[i].Count + planeRankCount == outcardcount && GetCardKey(_fjs[i][0]) > cardvalue)
					{
						lastTips = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, _fjs[i]);
						if (lastTips.Count == planeRankCount)
						{
							List<int> oneTips = new List<int>();
							bool hasInclude = false;
							foreach (int key in _fjs[i])
							{
								oneTips.Add(key);
								if (lastTips.IndexOf(key) != -1)
								{
									hasInclude = true;
									break;
								}
							}
							if (!hasInclude)
							{
								foreach (int key in lastTips)
								{
									oneTips.Add(key);
								}
								tips.Add(oneTips);
							}
						}
					}
				}
			}
			#endregion
			return tips;
		}
		/// <summary>
		/// 飞机带对牌的时候选带牌
		/// </summary>
		/// <param name="_cardsDict"></param>
		/// <param name="_cardsStat"></param>
		/// <param name="_cardkeys"></param>
		/// <param name="_exceptCard"></param>
		/// <returns></returns>
		public static List<int> choiceDuiForFeiji(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> feijiCards)
		{
			// Chooses one pair per plane rank after removing the plane's cards from what
			// GameUtils.Clone returns; attachmentCardCount is twice the number of distinct ranks.
			// Sources, two cards each, are: pairs outside reasonable straights, pairs and triples
			// in straights with a four-card key, loose triples, plain-straight triples and pairs,
			// pair-run keys, and plane keys. Plane ranks are never used, and the result may be
			// short or empty.
			List<int> result_cards = new List<int>();
			Dictionary<int, List<int>> cardsDict = GameUtils.Clone<Dictionary<int, List<int>>>(_cardsDict);
			Dictionary<int, int> cardsStat = GameUtils.Clone<Dictionary<int, int>>(_cardsStat);
			List<int> cardkeys = GameUtils.Clone<List<int>>(_cardkeys);
			Dictionary<int, int> feijiStat = new Dictionary<int, int>();
			foreach (int card in feijiCards)
			{
				int temp = GetCardKey(card);
				if (feijiStat.ContainsKey(temp))
				{
					feijiStat[temp] += 1;
				}
				else
				{
					feijiStat.Add(temp, 1);
				}
			}
			foreach (int key in feijiStat.Keys)
			{
				if (cardsStat[key] < feijiStat[key])
				{
					return result_cards;
				}
				cardsStat[key] -= feijiStat[key];
				if (cardsStat[key] == 0)
				{
					cardsDict.Remove(key);
					cardkeys.Remove(key);
				}
				else
				{
					cardsDict[key].RemoveRange(0, feijiStat[key]);
				}
			}
			int attachmentCardCount = feijiStat.Count * 2;

			List<int> hlszkeys = new List<int>();
			List<List<int>> bhlSzArry = new List<List<int>>();
			GetHeliShunziKeys(cardkeys, cardsDict, out bhlSzArry, out hlszkeys);
			List<bool> zhaStateList = new List<bool>();
			List<List<int>> shunzikeyList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
			List<int> ldkeys = new List<int>();
			GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
			List<int> fjCandidate = new List<int>();
			GetFeijis(cardkeys, cardsDict, cardsStat, out fjCandidate);
			//先对子候选
			foreach (int key in cardkeys)
			{
				if (result_cards.Count == attachmentCardCount)
				{
					break;
				}
				// This first step excludes keys in reasonable straights but does not exclude
				// pair-run keys.
				if (!feijiStat.ContainsKey(key) && cardsStat[key] == 2
					&& hlszkeys.IndexOf(key) == -1)
				{
					AddIntNumToList(result_cards, cardsDict[key][0]);
					AddIntNumToList(result_cards, cardsDict[key][1]);
				}
			}
			if (result_cards.Count < attachmentCardCount)
			{
				//炸弹中有2个的
				for (int i = 0; i < shunzikeyList.Count; i++)
				{
					foreach (int key in shunzikeyList[i])
					{
						if (result_cards.Count == attachmentCardCount)
						{
							break;
						}
						if (!feijiStat.ContainsKey(key) && cardsStat[key] == 2 && zhaStateList[i])
						{
							AddIntNumToList(result_cards, cardsDict[key][0]);
							AddIntNumToList(result_cards, cardsDict[key][1]);
						}
					}
				}
			}
			if (result_cards.Count < attachmentCardCount)
			{
				//炸弹中有3个的
				for (int i = 0; i < shunzikeyList.Count; i++)
				{
					foreach (int key in shunzikeyList[i])
					{
						if (result_cards.Count == attachmentCardCount)
						{
							break;
						}
						if (!feijiStat.ContainsKey(key) && cardsStat[key] == 3 && zhaStateList[i])
						{
							AddIntNumToList(result_cards, cardsDict[key][0]);
							AddIntNumToList(result_cards, cardsDict[key][1]);
						}
					}
				}
			}
			if (result_cards.Count < attachmentCardCount)
			{
				//3个
				foreach (int key in cardkeys)
				{
					if (result_cards.Count == attachmentCardCount)
					{
						break;
					}
					if (!feijiStat.ContainsKey(key) && cardsStat[key] == 3
						&& ldkeys.IndexOf(key) == -1
						&& fjCandidate.IndexOf(key) == -1
						&& hlszkeys.IndexOf(key) == -1)
					{
						AddIntNumToList(result_cards, cardsDict[key][0]);
						AddIntNumToList(result_cards, cardsDict[key][1]);
					}
				}
			}
			if (result_cards.Count < attachmentCardCount)
			{
				//炸弹中没有3个的
				for (int i = 0; i < shunzikeyList.Count; i++)
				{
					foreach (int key in shunzikeyList[i])
					{
						if (result_cards.Count == attachmentCardCount)
						{
							break;
						}
						if (!feijiStat.ContainsKey(key) && cardsStat[key] == 3 && !zhaStateList[i])
						{
							AddIntNumToList(result_cards, cardsDict[key][0]);
							AddIntNumToList(result_cards, cardsDict[key][1]);
						}
					}
				}
			}
			if (result_cards.Count < attachmentCardCount)
			{
				//炸弹中没有2个的
				for (int i = 0; i < shunzikeyList.Count; i++)
				{
					foreach (int key in shunzikeyList[i])
					{
						if (result_cards.Count == attachmentCardCount)
						{
							break;
						}
						if (!feijiStat.ContainsKey(key) && cardsStat[key] == 2 && !zhaStateList[i])
						{
							AddIntNumToList(result_cards, cardsDict[key][0]);
							AddIntNumToList(result_cards, cardsDict[key][1]);
						}
					}
				}
			}
			if (result_cards.Count < attachmentCardCount)
			{
				//1个
				foreach (int key in ldkeys)
				{
					if (result_cards.Count == attachmentCardCount)
					{
						break;
					}
					if (!feijiStat.ContainsKey(key) && cardsStat[key] == 2)
					{
						AddIntNumToList(result_cards, cardsDict[key][0]);
						AddIntNumToList(result_cards, cardsDict[key][1]);
					}
				}
			}
			if (result_cards.Count < attachmentCardCount)
			{
				foreach (int key in ldkeys)
				{
					if (result_cards.Count == attachmentCardCount)
					{
						break;
					}
					if (!feijiStat.ContainsKey(key) && cardsStat[key] == 3)
					{
						AddIntNumToList(result_cards, cardsDict[key][0]);
						AddIntNumToList(result_cards, cardsDict[key][1]);
					}
				}
			}
			if (result_cards.Count < attachmentCardCount)
			{
				foreach (int key in fjCandidate)
				{
					if (result_cards.Count == attachmentCardCount)
					{
						break;
					}
					if (!feijiStat.ContainsKey(key) && cardsStat[key] == 3)
					{
						AddIntNumToList(result_cards, cardsDict[key][0]);
						AddIntNumToList(result_cards, cardsDict[key][1]);
					}
				}
			}
			// Each step adds two cards and the stops compare for equality, so the list never
			// exceeds attachmentCardCount.
			return result_cards;
		}
		/// <summary>
		/// 飞机带对牌
		/// </summary>
		/// <param name="cardsDict"></param>
		/// <param name="cardsStat"></param>
		/// <param name="cardkeys"></param>
		/// <param name="cardvalue"></param>
		/// <param name="outcardcount"></param>
		/// <returns></returns>
		public static List<List<int>> GetFeijiDaiDuiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount,
			Dictionary<int, List<int>> lzCardsDict, Dictionary<int, int> lzCardsStat, List<int> lzCardkeys, List<int> lzCards)
		{
			// Plane-with-pairs hints. The order and structure are the same as in
			// GetFeijiDaiDanTipBySort, with choiceDuiForFeiji supplying two cards per rank. Each
			// rank takes five cards, so outcardcount / 5 is the number of ranks. For example, 10
			// cards give 2 ranks: a 6-card plane and 4 pair cards.
			List<List<int>> tips = new List<List<int>>();
			List<int> hlszkeys = new List<int>();
			List<List<int>> bhlSzArry = new List<List<int>>();
			GetHeliShunziKeys(cardkeys, cardsDict, out bhlSzArry, out hlszkeys);
			List<int> ldkeys = new List<int>();
			GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
			List<int> fjkeys = new List<int>();
			GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
			int planeRankCount = outcardcount / 5;
			List<int> lastTips = new List<int>();
			//找特殊飞机
			List<List<int>> allLds = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
			if (allLds.Count > 0)
			{
				for (int i = 0; i < allLds.Count; i++)
				{
					// The plane alone must leave exactly two cards per rank for the pairs.
					if (allLds[i].Count + planeRankCount * 2 == outcardcount && GetCardKey(allLds[i][0]) > cardvalue)
					{
						//前面没有3个的
						if (GetFeijiKeyNum(cardsStat, GetCardKey(allLds[i][0]) - 1) != 3)
						{
							//后面没有3个的或者后面的牌是A或者king
							if (GetFeijiKeyNum(cardsStat, GetCardKey(allLds[i][allLds[i].Count - 1]) + 1) != 3 || GetCardKey(allLds[i][allLds[i].Count - 1]) + 1 == CARDKEYE)
							{
								// Pairs are chosen with the plane's cards removed; a candidate
								// without a full set of pairs is dropped.
								lastTips = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, allLds[i]);
								if (lastTips.Count == planeRankCount * 2)
								{
									List<int> oneTips = new List<int>();
									bool hasInclude = false;
									foreach (int key in allLds[i])
									{
										oneTips.Add(key);
										if (lastTips.IndexOf(key) != -1)
										{
											hasInclude = true;
											break;
										}
									}
									if (!hasInclude)
									{
										foreach (int key in lastTips)
										{
											oneTips.Add(key);
										}
										tips.Add(oneTips);
									}
								}
							}
						}
					}
				}
			}
			if (allLds.Count > 0)
			{
				for (int i = 0; i < allLds.Count; i++)
				{
					if (allLds[i].Count + planeRankCount * 2 == outcardcount && GetCardKey(allLds[i][0]) > cardvalue)
					{
						//前面有3个的
						if (GetFeijiKeyNum(cardsStat, GetCardKey(allLds[i][0]) - 1) == 3 || GetFeijiKeyNum(cardsStat, GetCardKey(allLds[i][allLds[i].Count - 1]) + 1) == 3 && GetCardKey(allLds[i][allLds[i].Count - 1]) + 1 != CARDKEYE)
						{
							lastTips = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, allLds[i]);
							if (lastTips.Count == planeRankCount * 2)
							{
								List<int> oneTips = new List<int>();
								bool hasInclude = false;
								foreach (int key in allLds[i])
								{
									oneTips.Add(key);
									if (lastTips.IndexOf(key) != -1)
									{
										hasInclude = true;
										break;
									}
								}
								if (!hasInclude)
								{
									foreach (int key in lastTips)
									{
										oneTips.Add(key);
									}
									tips.Add(oneTips);
								}
							}
						}
					}
				}
			}
			
			// Wild-completed windows and buckets work as in the single-attachment plane.
			// Attachments are again chosen from the natural cards only, before the wild cards are
			// appended.
			planeRankCount = outcardcount / 5;
			Dictionary<int, List<List<int>>> _fjlz = new Dictionary<int, List<List<int>>>();
			if (lzCards.Count > 0)
			{
				for (int i = 0; i < cardkeys.Count; i++)
				{
					if (cardkeys[i] > cardvalue && i + planeRankCount - 1 < cardkeys.Count && cardkeys[i + planeRankCount - 1] == cardkeys[i] + planeRankCount - 1 && cardkeys[i] + planeRankCount - 1 <= CARDKEYA)
					{
						int lzcnt = 0;
						List<int> secList = new List<int>();
						for (int j = i; j < i + planeRankCount; j++)
						{
							if (cardsStat[cardkeys[j]] == 1)
							{
								secList.Add(cardsDict[cardkeys[j]][0]);
								lzcnt++;
							}
							else if (cardsStat[cardkeys[j]] == 2)
							{
								secList.Add(cardsDict[cardkeys[j]][0]);
								secList.Add(cardsDict[cardkeys[j]][1]);
							}
							else if (cardsStat[cardkeys[j]] == 3)
							{
								secList.Add(cardsDict[cardkeys[j]][0]);
								secList.Add(cardsDict[cardkeys[j]][1]);
								secList.Add(cardsDict[cardkeys[j]][2]);
							}
						}
						// Same wild-card count as the single-attachment plane, e.g. planeRankCount 2 with 3 +
						// 2 needs 1.
						int useLzNum = planeRankCount * 3 - secList.Count;
						if (useLzNum == 0 || useLzNum <= 2)
						{
							if (useLzNum <= lzCards.Count)
							{
								lastTips = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, secList);
								if (lastTips.Count == planeRankCount * 2)
								{
									foreach (int key in lastTips)
									{
										secList.Add(key);
									}
									if (lzcnt == 0 && useLzNum == 1)
									{
										secList.Add(lzCards[0]);
										if (_fjlz.ContainsKey(1))
										{
											_fjlz[1].Add(secList);
										}
										else
										{
											_fjlz[1] = new List<List<int>>();
											_fjlz[1].Add(secList);
										}
									}
									if (lzcnt == 0 && useLzNum == 2)
									{
										secList.Add(lzCards[0]);
										secList.Add(lzCards[1]);
										if (_fjlz.ContainsKey(2))
										{
											_fjlz[2].Add(secList);
										}
										else
										{
											_fjlz[2] = new List<List<int>>();
											_fjlz[2].Add(secList);
										}
									}
									if (lzcnt == 1 && useLzNum == 2)
									{
										secList.Add(lzCards[0]);
										secList.Add(lzCards[1]);
										if (_fjlz.ContainsKey(3))
										{
											_fjlz[3].Add(secList);
										}
										else
										{
											_fjlz[3] = new List<List<int>>();
											_fjlz[3].Add(secList);
										}
									}
								}
							}
						}

					}
				}
			}
			// Buckets are appended in order 1 to 3 with duplicates dropped.
			for (int i = 1; i <= 3; i++)
			{
				if (_fjlz.ContainsKey(i) && _fjlz[i].Count > 0)
				{
					for (int j = 0; j < _fjlz[i].Count; j++)
					{
						AddListToList(tips, _fjlz[i][j]);
					}
				}
			}
			//非法括癞子
			AddNormalBombTipsBySort(cardsDict, cardsStat, cardkeys, lzCardsDict, lzCardsStat, lzCardkeys, lzCards, fjkeys, hlszkeys, ldkeys, tips);
			#region 获取飞机
			List<List<int>> _fjs = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
			if (_fjs.Count > 0)
			{
				for (int i = 0; i < _fjs.Count; i++)
				{
					if (_fjs[i].Count + planeRankCount * 2 == outcardcount && GetCardKey(_fjs[i][0]) > cardvalue)
					{
						lastTips = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, _fjs[i]);
						if (lastTips.Count == planeRankCount * 2)
						{
							List<int> oneTips = new List<int>();
							bool hasInclude = false;
							// Here the overlap test runs before a card is added; an overlapping
							// candidate is discarded either way.
							foreach (int key in _fjs[i])
							{
								if (lastTips.IndexOf(key) != -1)
								{
									hasInclude = true;
									break;
								}
								oneTips.Add(key);
							}
							if (!hasInclude)
							{
								foreach (int key in lastTips)
								{
									oneTips.Add(key);
								}
								tips.Add(oneTips);
							}
						}
					}
				}
			}
			#endregion
			return tips;
		}
	}
}
