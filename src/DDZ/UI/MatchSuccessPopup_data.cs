/*
 * MatchResult carries an integer result, streamer identity fields, two miss counts and a
 * missReward list of MissReward entries. Each entry holds an item id, a count and a description,
 * and none of these types has behaviour.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
	public class MissReward
	{
		public string itemId { get; set; }
		public int count {get; set; }
		public string desc {get; set; }
	}
	public class MatchResult
	{
		public int result { get; set; }

		public int streamerId { get; set; }

		public string name { get; set; }

		public string avatar { get; set; }

		public int missCount { get; set; }

		public int missCountTotal { get; set; }
		public List<MissReward> missReward;
	}
}
