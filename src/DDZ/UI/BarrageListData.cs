/*
 * BarrageListData holds a timestamp pair and a ledList of BarrageItem, and each item nests a
 * BarrageParam in clientParams. PopItem is a separate pair of content text and an integer time,
 * and none of these types has behaviour.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
	public class BarrageListData
	{
		public int timestamp { get; set; }
		public int expireTime { get; set;}
		public List<BarrageItem> ledList;
	}

	public class BarrageItem
	{
		public string text { get; set; }
		public BarrageParam clientParams { get; set; }
		public int timestamp { get; set; }
		public int expireTime {get; set;}

	}

	public class BarrageParam
	{
		public string action { get; set; }
		public int streamerId { get; set; }
		public int inTable { get; set; }
		public string typeId { get; set; }
	}

	public class PopItem
	{
		public string _content = "";
		public int _time;
	}
}
