/*
 * Data holder for a reward list, where each entry gives an item id, a count, a picture and a url.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
    public class GetBaoPeiRewardVo
    {
        public List<BaoPeiReward> baopeiRewards { get; set; }
    }

    public class BaoPeiReward
    {
        public string itemId { get; set; }

        public int count { get; set; }

        public string pic { get; set; }

        public string url { get; set; }
    }
}
