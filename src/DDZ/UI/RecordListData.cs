/*
 * Data-only types for record and ranking lists. RecordListData wraps RecordItem entries, and
 * DailyListData combines totals, a rankList of DailyItem and one PlayerData. AvatarFrameItem and
 * HatItem are kind-id and picture pairs that HotListData also uses.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
	public class RecordItem
	{
		public long lostCoin { get; set; }

		public string playmode { get; set; }

		public int result { get; set; }

		/// <summary>
		/// sniper is a list property here, whereas most list members in these types are public
		/// fields.
		/// </summary>
		public List<string> sniper { get; set; }

		public string time { get; set; }
	}

	/// <summary>
	/// AvatarFrameItem and HatItem have the same shape but are distinct types, so a value of one
	/// cannot be assigned to the other.
	/// </summary>
	public class AvatarFrameItem
	{
		public int kindId { get; set; }
		public string pic { get; set; }
	}

	public class HatItem
	{
		public int kindId { get; set; }
		public string pic { get; set; }
	}

	public class DailyItem
	{
		public int userId { get; set; }

		public int snipingCount { get; set; }

		public long winChip { get; set; }

		public string name { get; set; }

		public string avatar { get; set; }

		public int headKindId { get; set; }

		public AvatarFrameItem avatarFrame { get; set; }

		public HatItem hat { get; set; }
	}

	/// <summary>
	/// Matches DailyItem except that it adds rank and lacks headKindId.
	/// </summary>
	public class PlayerData
	{
		public int userId { get; set; }

		public int snipingCount { get; set; }

		public long winChip { get; set; }

		public string name { get; set; }

		public string avatar { get; set; }

		public int rank { get; set; }

		public AvatarFrameItem avatarFrame { get; set; }

		public HatItem hat { get; set; }
	}

	public class DailyListData
	{
		public int total { get; set; }

		public int failed { get; set; }

		/// <summary>
		/// Public fields that stay null until assigned.
		/// </summary>
		public List<DailyItem> rankList;

		public PlayerData playerData;

		public string avatar { get; set; }

		public string name { get; set; }

		public AvatarFrameItem avatarFrame { get; set; }
		public HatItem hat { get; set; }
	}

	public class RecordListData
	{
		public List<RecordItem> record;
	}
}
