/*
 * Gives the result of a BaseNetReadPackage a set of named target slots. Three are SmallTargetItem
 * slots with current and total progress. Four are SpecialSmallTargetItem slots that split an
 * amount into an old part and an increase. Any slot is null when unset.
 */
namespace DDZ
{
	public class SmallTargetInfoPackage : BaseNetReadPackage
    {
        public SmallTargetInfo result { get; set; }
    }

	public class SmallTargetInfo
    {
        public SmallTargetItem small { get; set; }
        public SmallTargetItem big { get; set; }
        public SmallTargetItem monopoly { get; set; }
        public SpecialSmallTargetItem monopolyZhounian { get; set; }
        public SpecialSmallTargetItem fishChallenge { get; set; }
        public SpecialSmallTargetItem stl { get; set; }
        public SpecialSmallTargetItem westRoad { get; set; }
    }

	public class SmallTargetItem
    {
        public string name { get; set; }
        /// <summary>
        /// now and total are separate ints, and nothing checks that now stays at or below total.
        /// Any progress ratio needs a guard for a total of 0.
        /// </summary>
        public int now { get; set; }
        public int total { get; set; }
        public string finishTips { get; set; }
        public string picItemId { get; set; }
        public string targetTips { get; set; }
        public string tips { get; set; }
    }

	public class SpecialSmallTargetItem
    {
        // 环比增加后上浮的道具数量(总额-环比增加)
        public int oldItemCount { get; set; }

        // 环比上浮上去增加的数量
        public int increaseItemCount { get; set; }
	
        // 环比增加后道具剩余百分比(总额-环比增加)
        public int oldPercent { get; set; }
	    
        public int increasePercent { get; set; }

        public string picItemId { get; set; }
        public string targetTips { get; set; }

        public string tips { get; set; }
    }
}
