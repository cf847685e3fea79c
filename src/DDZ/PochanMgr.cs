/*
 * Keeps shared state in public fields of a Singleton<PochanMgr> instance, which other code reads
 * and writes directly; UpdateJinbiBuzuData sets the product fields and coinNum together.
 */
using System.Collections.Generic;

namespace DDZ;

public class PochanMgr : Singleton<PochanMgr>
{
	public int remainCount = 0;

	public long count = 0L;

	public long basicCount = 0L;

	public long bonusCount = 0L;

	public long coinNum;

	public string productId;

	public string productPrice;

	public string productName;

	public long partitionChip;

	public string displayName;

	public string price;

	public long originalChipAmount = 0L;

	public long chipAmount = 0L;

	public bool productFlag = false;

	public int pochanSecondPopwndCode;

	public DDZ.UI.SecondBrokeGiftPack pochanSceondBrokeGiftData;

	public List<DDZ.UI.QuickStartBundle> quickStartBundle;

	/// <summary>
	/// partition defaults to 0, so a call that omits it resets partitionChip to 0 instead of
	/// keeping the earlier value.
	/// </summary>
	public void UpdateJinbiBuzuData(long coinNum, string productId, string productPrice, string productName, long partition = 0L)
	{
		this.productId = productId;
		this.productPrice = productPrice;
		this.productName = productName;
		this.coinNum = coinNum;
		partitionChip = partition;
	}
}
