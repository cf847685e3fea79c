/*
 * Declares one BaseNetReadPackage subclass for each sniper anchor reply. Each adds only a result
 * property typed to its payload: anchor lists, daily and weekly rank lists, hot lists and info,
 * luck draw info and results, time setting, status, matching, sniper and table results, records,
 * barrage lists and matching radar data. The daily and weekly rank packages share DailyListData,
 * so a change to that class reaches both.
 */
using DDZ.UI;

namespace DDZ
{
	public class SniperAnchorListInfoPackage : BaseNetReadPackage
	{
		public AnchorListData result { get; set; }
	}
	
	public class SniperAnchorDailyListPackage : BaseNetReadPackage
	{
		public DailyListData result { get; set; }
	}
	
	/// <summary>
	/// Reuses DailyListData, the same result type as the daily list package above.
	/// </summary>
	public class SniperAnchorWeekRankListPackage : BaseNetReadPackage
	{
		public DailyListData result { get; set; }
	}
	
	public class SniperAnchorHotListPackage : BaseNetReadPackage
	{
		public HotListData result { get; set; }
	}
	
	public class SniperAnchorHotInfoPackage : BaseNetReadPackage
	{
		public HotInfo result { get; set; }
	}
	
	public class SniperAnchorLuckDrawInfoPackage : BaseNetReadPackage
	{
		public LuckDrawInfo result { get; set; }
	}
	
	public class SniperAnchorLuckDrawResultPackage : BaseNetReadPackage
	{
		public LuckDrawResult result { get; set; }
	}
	
	public class SniperAnchorSetTimeResultPackage : BaseNetReadPackage
	{
		public SetTimeResult result { get; set; }
	}
	
	public class SniperAnchorSniperStatusPackage : BaseNetReadPackage
	{
		public SniperStatusData result { get; set; }
	}
	
	public class SniperAnchorMatchResultPackage : BaseNetReadPackage
	{
		public MatchResult result { get; set; }
	}
	
	public class SniperAnchorSniperResultPackage : BaseNetReadPackage
	{
		public SniperResult result { get; set; }
	}
	
	public class SniperAnchorRecordListPackage : BaseNetReadPackage
	{
		public RecordListData result { get; set; }
	}
	
	public class SniperAnchorSniperTableResultPackage : BaseNetReadPackage
	{
		public SniperTableResult result { get; set; }
	}
	
	public class SniperAnchorBarrageListPackage : BaseNetReadPackage
	{
		public BarrageListData result { get; set; }
	}
	
	public class SniperAnchorMatchingRadarItemsPackage : BaseNetReadPackage
	{
		public MatchingRadarItems result { get; set; }
	}
	
	public class SniperAnchorMatchingRadarMissInfoPackage : BaseNetReadPackage
	{
		public MatchRadarMissInfo result { get; set; }
	}
}
