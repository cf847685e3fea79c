/*
 * QuickStartBundle pairs an integer rate with a QuickStartGift product, and the product in turn
 * holds a list of QuickStartBaseItem entries. All three are data-only types.
 */
using System.Collections.Generic;
namespace DDZ.UI
{
	public class QuickStartBundle
	{
		public int rate { get; set; }
		public QuickStartGift product { get; set; }
	}
	public class QuickStartGift
	{
		public string id { get; set; }
		public string name { get; set; }
		public string nameurl { get; set; }
		/// <summary>
		/// Prices and privilege chip totals are strings, so numeric use needs parsing first,
		/// whereas privilegeLevel and privilegeMulti are integers.
		/// </summary>
		public string price { get; set; }
		public string priceurl { get; set; }
		public string desc { get; set; }
		/// <summary>
		/// A list of integers, unlike the single double discount in SecondBrokeGiftPack.
		/// </summary>
		public List<int> discount { get; set; }
		public string pic { get; set; }
		public string price_diamond { get; set; }
		public string buy_type { get; set; }
		public string privilegeTotalChip { get; set; }
		public string privilegeExtraChip { get; set; }
		public int privilegeLevel { get; set; }
		public int privilegeMulti { get; set; }
		public List<QuickStartBaseItem> items { get; set; }
	}
	public class QuickStartBaseItem
	{
        public string itemId { get; set; }
		public long count { get; set; }
		public int itemType { get; set; }
	}
}
