/*
 * Data holder for one recommended bundle: a scene, a bundle id, an rmb amount and tip lines.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
    public class BunleRecommendInfo
    {
        public string scene { get; set; }

        public int bundleId { get; set; }

        public int rmb { get; set; }

        public List<string> tip { get; set; }

    }
}
