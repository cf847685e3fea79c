using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// One window waiting in PopWindMgr's show list: its type, its weight in the sort, and what
    /// the window needs to open.
    /// </summary>
    public class PopWindData
    {
        public string type;
        public int sortWeights;
        public Dictionary<string, object> paramsDic;
        public RewardPopupsCallback rewardCallback;
    }
}
