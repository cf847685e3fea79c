/*
 * MatchingRadarItems wraps a sniperList of MatchingRadarVo entries, each holding a user id, a name
 * and an avatar.
 */
using System.Collections.Generic;
namespace DDZ.UI
{
	public class MatchingRadarVo
	{
		public int userId { get; set; }
		public string name { get; set; }
		public string avatar { get; set; }
	}
	public class MatchingRadarItems
	{
		public List<MatchingRadarVo> sniperList;
	}
}
