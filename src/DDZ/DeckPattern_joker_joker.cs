/*
 * Defines concrete card patterns on top of the base classes DeckPatternSpecific,
 * DeckPatternAggregate, DeckPattern_XXXYZ and DeckPatternComposite. Each class mostly supplies
 * constructor arguments and a name. The two joker patterns score by summing card values. The two
 * composite patterns look for consecutive runs of triples among the streakable ranks. For those,
 * preciseMatch decides whether a hand fits. patternScore picks the highest run and reports it
 * under streak, condition and value. basicCards turns that run back into three copies of each
 * rank.
 */
using System;
using System.Collections.Generic;
namespace DDZ
{
	public class DeckPattern_joker_joker : DeckPatternSpecific	
	{
		/// <summary>
		/// Fixes the pattern to exactly this two-card list. The uppercase class below differs only
		/// in its strings and name.
		/// </summary>
		public DeckPattern_joker_joker() : base(new List<string> { "joker", "joker" }) { }

		//牌型名称(string)
		public override string patternName()
		{
			return "joker_joker";
		}		
		//牌型分数(dict[string,object]) 约定如下：
		//value(int) 最大点数，同牌型大小比较时，具有相同长度序列的牌型可以比较该值
		public override Dictionary<string,object> patternScore(List<string> cards)
		{
			// Adds up each card's CARD_SCORE_MAP entry, so a card missing from that map throws
			// KeyNotFoundException. The sum is returned under the single key value.
			int total = 0;
			foreach(var card in cards) {
				total += CardTransfer.CARD_SCORE_MAP[card];
			}
			var dict = new Dictionary<string,object>();
			dict.Add("value",total);
			return dict;
		}
	}
	public class DeckPattern_JOKER_JOKER : DeckPatternSpecific	
	{
		public DeckPattern_JOKER_JOKER() : base(new List<string> { "JOKER", "JOKER" }) { }

		//牌型名称(string)
		public override string patternName()
		{
			return "JOKER_JOKER";
		}		
		//牌型分数(dict[string,object]) 约定如下：
		//value(int) 最大点数，同牌型大小比较时，具有相同长度序列的牌型可以比较该值
		public override Dictionary<string,object> patternScore(List<string> cards)
		{
			int total = 0;
			foreach(var card in cards) {
				total += CardTransfer.CARD_SCORE_MAP[card];
			}
			var dict = new Dictionary<string,object>();
			dict.Add("value",total);
			return dict;
		}
	}
	//炸弹
	public class DeckPattern_AAAA : DeckPatternAggregate
	{
		/// <summary>
		/// The base argument is the size of the same-rank group: AAAA through AAAAAAAA pass 4 to 8.
		/// XXXX, XXYY and AAAX also pass 4 and differ here only by name.
		/// </summary>
		public DeckPattern_AAAA() : base(4)
		{
		}
		public override string patternName()
		{
			return "AAAA";
		}
	}
	//三张
	public class DeckPattern_KKK : DeckPatternAggregate
	{
		public DeckPattern_KKK() : base(3)
		{
		}
		public override string patternName()
		{
			return "KKK";
		}
	}
	//对子
	public class DeckPattern_QQ : DeckPatternAggregate
	{
		public DeckPattern_QQ() : base(2)
		{
		}
		public override string patternName()
		{
			return "QQ";
		}
	}
	public class DeckPattern_AAAAA : DeckPatternAggregate	
	{
		public DeckPattern_AAAAA() : base(5) 
		{			
		}
		//牌型名称(string)
		public override string patternName()
		{
			return "AAAAA";
		}		
	}
	public class DeckPattern_AAAAAA : DeckPatternAggregate	
	{
		public DeckPattern_AAAAAA() : base(6) 
		{			
		}
		//牌型名称(string)
		public override string patternName()
		{
			return "AAAAAA";
		}		
	}
	public class DeckPattern_AAAAAAA : DeckPatternAggregate	
	{
		public DeckPattern_AAAAAAA() : base(7) 
		{			
		}
		//牌型名称(string)
		public override string patternName()
		{
			return "AAAAAAA";
		}		
	}
	public class DeckPattern_AAAAAAAA : DeckPatternAggregate	
	{
		public DeckPattern_AAAAAAAA() : base(8) 
		{			
		}
		//牌型名称(string)
		public override string patternName()
		{
			return "AAAAAAAA";
		}		
	}
	public class DeckPattern_XXXX : DeckPatternAggregate	
	{
		public DeckPattern_XXXX() : base(4) 
		{			
		}
		//牌型名称(string)
		public override string patternName()
		{
			return "XXXX";
		}		
	}
	public class DeckPattern_XXYY : DeckPatternAggregate	
	{
		public DeckPattern_XXYY() : base(4) 
		{			
		}
		//牌型名称(string)
		public override string patternName()
		{
			return "XXYY";
		}		
	}
	public class DeckPattern_AAAX : DeckPatternAggregate	
	{
		public DeckPattern_AAAX() : base(4) 
		{			
		}
		//牌型名称(string)
		public override string patternName()
		{
			return "AAAX";
		}		
	}
	public class DeckPattern_KKKQ : DeckPattern_XXXYZ	
	{
		/// <summary>
		/// KKKQ, KKKJJ, AAAA45 and AAAA4455 pass {3,1}, {3,2}, {4,1,1} and {4,2,2}, matching the
		/// shapes in their names. They report KKK or AAAA as the basic pattern.
		/// </summary>
		public DeckPattern_KKKQ() : base(new List<int> { 3, 1 }, 0) { }

		//牌型名称(string)
		public override string patternName()
		{
			return "KKKQ";
		}		
		public override string basicPatternName()
		{
			return "KKK";
		}
	}
	public class DeckPattern_KKKJJ : DeckPattern_XXXYZ	
	{
		public DeckPattern_KKKJJ() : base(new List<int> { 3, 2 }, 0) { }

		//牌型名称(string)
		public override string patternName()
		{
			return "KKKJJ";
		}		
		public override string basicPatternName()
		{
			return "KKK";
		}
	}
	public class DeckPattern_AAAA45 : DeckPattern_XXXYZ	
	{
		public DeckPattern_AAAA45() : base(new List<int> { 4, 1, 1 }, 0) { }

		//牌型名称(string)
		public override string patternName()
		{
			return "AAAA45";
		}		
		public override string basicPatternName()
		{
			return "AAAA";
		}
	}
	public class DeckPattern_AAAA4455 : DeckPattern_XXXYZ	
	{
		public DeckPattern_AAAA4455() : base(new List<int> { 4, 2, 2 }, 0) { }

		//牌型名称(string)
		public override string patternName()
		{
			return "AAAA4455";
		}		
		public override string basicPatternName()
		{
			return "AAAA";
		}
	}
	public class DeckPattern_QQQKKK45 : DeckPatternComposite	
	{
		/// <summary>
		/// Ranks allowed in a run, in ascending order. A rank's position is what the
		/// consecutiveness test compares, and 2 and the jokers are absent, so they never join a
		/// run.
		/// </summary>
		private List<string> streakable;
		//牌型名称(string)
		public override string patternName()
		{
			return "QQQKKK45";
		}		
		public override string basicPatternName()
		{
			return "QQQKKK";
		}
		//牌型分数(dict[string,object]) 约定如下：
		//condition(int) 条件满足之后才要比较大小，当该值为0时通常有特别意义
		//value(int) 最大点数，同牌型大小比较时，具有相同长度序列的牌型可以比较该值
		public override Dictionary<string,object> patternScore(List<string> cards)
		{
			// Each triple plus one wing card takes four cards, so an 8-card hand such as QQQKKK45
			// gives minum 2.
			int minum = cards.Count / 4;
			Dictionary<string,int> map = groupby(cards);
			List<string> keylist = new List<string>();
			foreach(var item in map)
			{
				string key = item.Key;
				// Ranks held three or more times that are in streakable are the triple candidates.
				if(item.Value >= 3 && streakable.Contains(key)) 
				{
					keylist.Add(key);
				}
			}
			int maxScore = -1;
			List<string> finCards = null;	
			// Tries every minum-sized combination of candidates. A combination is a run when its
			// sorted indices span exactly count-1, which holds because the keys are distinct. For
			// Q (9) and K (10): 10-9 = 1 = 2-1.
			foreach(var arr in PermutationAndCombination<string>.GetCombination(keylist.ToArray(),minum)) 
			{
				List<string> list = new List<string>{ };
				list.AddRange(arr);
				List<int> lst = new List<int>();
				foreach(string strData in list){
					lst.Add(GetIndex(streakable,strData));
				}
				lst.Sort();
				if(lst[lst.Count - 1] - lst[0] == lst.Count - 1)
				{ 
					// After sortscore, the score of list[0] stands for the run, and the highest
					// one is kept. A maxScore of -1 means no run has been found yet.
					sortscore(list);
					if(-1 == maxScore) {
						maxScore = CardTransfer.CARD_SCORE_MAP[list[0]];
						finCards = list;
					} else {
						if(maxScore < CardTransfer.CARD_SCORE_MAP[list[0]]) {
							maxScore = CardTransfer.CARD_SCORE_MAP[list[0]];
							finCards = list;
							}
					}
				}
						
			}
			// With no run, streak stays null and value stays -1. condition carries the required
			// run length.
			var dict = new Dictionary<string,object>();
			dict.Add("streak",finCards);
			dict.Add("condition",minum);
			dict.Add("value",maxScore);
			return dict;
		}	
		/// <summary>
		/// Linear search returning the first matching position, or -1 when the value is absent.
		/// Callers pass only keys already checked against streakable.
		/// </summary>
		private int GetIndex(List<string> strList, string value) {
			int index = -1;
			for(int i = 0; i < strList.Count; i++) {
				if(strList[i] == value) {
					index = i;
					break;
				}
			}
			return index;
		}

	    /// <summary>
	    /// Keeps three copies of each rank in the chosen run and drops the wings. The streak entry
	    /// is cast and iterated directly, so this needs patternScore to have found a run.
	    /// </summary>
	    public override List<string> basicCards(List<string> cards) {
			Dictionary<string,object> obj = patternScore(cards);
			List<string> basicCards = new List<string>{};
			foreach(string item in (List<string>)obj["streak"])
				{
					basicCards.AddRange(new List<string>{item,item,item});
				}
			return basicCards;
		}

		/// <summary>
		/// Needs at least two triples with wings (8 cards) and a multiple of 4. For example, 12
		/// cards calls for 3 consecutive triples.
		/// </summary>
		public override bool preciseMatch(List<string> deckCards, Dictionary<string,int> deckGroups) {
			if(deckCards.Count < 4 * 2) {
				return false;
			}
			if(deckCards.Count % 4 != 0) {
				return false;
			}
			int count = deckCards.Count / 4;

			// 获取三张的值
			List<string> keylist = new List<string>();
			foreach(var item in deckGroups)
			{
				string key = item.Key;
				int value = item.Value;
				// Counts of 1 or 2 are wings. Any count of 3 or more in streakable can supply a
				// triple.
				if(1 == value || 2 == value) {
					continue;
				}
				if(!streakable.Contains(key)){
					continue;
				}
				keylist.Add(key);
			}
			// 如果三张的值的长度不足，那么匹配失败
			if(keylist.Count < count) {
				return false;
			}
			// Returns true at the first consecutive combination. Unlike patternScore, it does not
			// look for the highest run.
			foreach(var arr in PermutationAndCombination<string>.GetCombination(keylist.ToArray(),count)) 
			{
				List<int> lst = new List<int>();
				foreach(string strData in arr){
					lst.Add(GetIndex(streakable,strData));
				}
				lst.Sort();
				if(lst[lst.Count - 1] - lst[0] == lst.Count - 1)
				{ 
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// streakable must be filled here before any scoring or matching call reads it.
		/// </summary>
		public DeckPattern_QQQKKK45() {
			streakable = new List<string>{
				"3","4","5","6","7","8","9","10","J","Q","K","A"
			};
		}
	}
	public class DeckPattern_QQQKKK6677 : DeckPatternComposite	
	{
		private List<string> streakable;
		//牌型名称(string)
		public override string patternName()
		{
			return "QQQKKK6677";
		}		
		public override string basicPatternName()
		{
			return "QQQKKK";
		}
		private int GetIndex(List<string> strList, string value) {
			int index = -1;
			for(int i = 0; i < strList.Count; i++) {
				if(strList[i] == value) {
					index = i;
					break;
				}
			}
			return index;
		}

		//牌型分数(dict[string,object]) 约定如下：
		//condition(int) 条件满足之后才要比较大小，当该值为0时通常有特别意义
		//value(int) 最大点数，同牌型大小比较时，具有相同长度序列的牌型可以比较该值
		public override Dictionary<string,object> patternScore(List<string> cards)
		{
			// Each triple with a pair wing takes five cards, so 10 cards such as 888999 33 44 give
			// minum 2.
			int minum = cards.Count / 5;
			Dictionary<string,int> map = groupby(cards);
			List<string> keylist = new List<string>();
			foreach(var item in map)
			{
				string key = item.Key;
				// Only odd counts of 3 or more qualify, so a rank held four times is never taken
				// as a triple.
				if(item.Value >= 3 && item.Value % 2 == 1 && streakable.Contains(key)) 
				{
					keylist.Add(key);
				}
			}
			int maxScore = -1;
			List<string> finCards = null;	
			// Run detection and the choice of best run follow the same steps as in
			// DeckPattern_QQQKKK45.
			foreach(var arr in PermutationAndCombination<string>.GetCombination(keylist.ToArray(),minum)) 
			{
				List<string> list = new List<string>{ };
				list.AddRange(arr);
				List<int> lst = new List<int>();
				foreach(string strData in list){
					lst.Add(GetIndex(streakable,strData));
				}
				lst.Sort();
				if(lst[lst.Count - 1] - lst[0] == lst.Count - 1)
				{ 
					sortscore(list);
					if(-1 == maxScore) {
						maxScore = CardTransfer.CARD_SCORE_MAP[list[0]];
						finCards = list;
					} else {
						if(maxScore < CardTransfer.CARD_SCORE_MAP[list[0]]) {
							maxScore = CardTransfer.CARD_SCORE_MAP[list[0]];
							finCards = list;
							}
					}
				}	
			}
			var dict = new Dictionary<string,object>();
			dict.Add("streak",finCards);
			dict.Add("condition",minum);
			dict.Add("value",maxScore);
			return dict;
		}	

	    /// <summary>
	    /// Same expansion as in DeckPattern_QQQKKK45: three copies per run rank, wings dropped.
	    /// </summary>
	    public override List<string> basicCards(List<string> cards) {
			Dictionary<string,object> obj = patternScore(cards);
			List<string> basicCards = new List<string>{};
			foreach(string item in (List<string>)obj["streak"])
				{
					basicCards.AddRange(new List<string>{item,item,item});
				}
			return basicCards;
		}

		public override bool preciseMatch(List<string> deckCards, Dictionary<string,int> deckGroups) {
			// Requires at least 10 cards, in a multiple of 5.
			if(deckCards.Count < 5 * 2) {
				return false;
			}
			if(deckCards.Count % 5 != 0) {
				return false;
			}
			int count = deckCards.Count / 5;
			// 获取三张的值
			List<string> keylist = new List<string>();
			foreach(var item in deckGroups)
			{
				string key = item.Key;
				int value = item.Value;
				// A lone card can't be a pair wing, so any count of 1 fails the whole match. Pairs
				// are skipped as wings.
				if(1 == value){
					return false;
				}
				if(2 == value){
					continue;
				}
				// A triple outside streakable (a 2 or a joker) fails at once rather than being
				// ignored.
				if(3 == value){
					if(streakable.Contains(key)){
						keylist.Add(key);
						continue;
					} else {
						return false;
					}
				}
				// Odd counts above 3, such as 5, are taken as a triple plus pairs and must be in
				// streakable. Even counts such as 4 pass through without being added or rejected.
				if(value % 2 == 1){
					if(streakable.Contains(key)){
						keylist.Add(key);
					} else {
						return false;
					}
				}
			}
			// 如果三张的值的长度不足，那么匹配失败
			if(keylist.Count < count) {
				return false;
			}
			// Returns true once any consecutive set of count triples exists.
			foreach(var arr in PermutationAndCombination<string>.GetCombination(keylist.ToArray(),count)) 
			{
				List<int> lst = new List<int>();
				foreach(string strData in arr){
					lst.Add(GetIndex(streakable,strData));
				}
				lst.Sort();
				if(lst[lst.Count - 1] - lst[0] == lst.Count - 1)
				{ 
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Same rank order as in DeckPattern_QQQKKK45, set before any call uses it.
		/// </summary>
		public DeckPattern_QQQKKK6677() {
			streakable = new List<string>{
				"3","4","5","6","7","8","9","10","J","Q","K","A"
			};
		}
	}
}
