/*
 * HotListData bundles an avatar frame and hat, a single currentRank, a rankList of HotItem, and
 * remainTicket and highlight counts. HotItem and CurrentRank share most fields; HotItem adds
 * userId, avatarFrame and hat.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
	public class HotItem
	{
		public int userId { get; set; }

		public int heat { get; set; }

		public int reward { get; set; }

		public string name { get; set; }

		public string avatar { get; set; }

		public int sniperCount { get; set; }

		public AvatarFrameItem avatarFrame { get; set; }

		public HatItem hat { get; set; }

		public int streamerId { get; set; }

		public int rank { get; set; }
	}

	public class CurrentRank
	{
		public string avatar { get; set; }

		public int heat { get; set; }

		public string name { get; set; }

		public int reward { get; set; }

		public int sniperCount { get; set; }

		public int streamerId { get; set; }

		public int rank { get; set; }
	}

	public class HotListData
	{
		public AvatarFrameItem avatarFrame { get; set; }

		public HatItem hat { get; set; }

		/// <summary>
		/// currentRank and rankList are public fields rather than properties, and both stay null
		/// until assigned.
		/// </summary>
		public CurrentRank currentRank;

		public List<HotItem> rankList;

		public int remainTicket { get; set; }
		public int highlight { get; set; }
	}
}
