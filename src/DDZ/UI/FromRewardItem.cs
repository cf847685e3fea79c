/*
 * Pairs a reward item id with a count, which defaults to one.
 */
namespace DDZ.UI
{
public class FromRewardItem
{
	public FromRewardItem(string itemId,long count)
	{
		this.itemId = itemId;
		this.count = count;
	}
	public FromRewardItem()
	{
	}
	public string itemId = "";
	public long count = 1;
}
}
