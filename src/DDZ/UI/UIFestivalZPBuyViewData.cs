/*
 * Carries the product, starting quantity, quantity cap and title into the buy window; ClearData
 * resets everything except the title.
 */
using UnityEngine;

namespace DDZ.UI
{
	public class UIFestivalZPBuyViewData : UIBaseViewData
	{
		public int initialVal;
		public int maxVal;
		public string title = "购买状元闹钟，可获赠活动币";
		public DualDanTurntableProduct product = new DualDanTurntableProduct();
		public override void ClearData()
		{
			initialVal = 0;
			maxVal = 0;
			product = new DualDanTurntableProduct();
		}
	}
}
