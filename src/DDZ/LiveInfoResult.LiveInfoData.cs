/*
 * Live listing: a single isLiving flag plus a list of LiveInfoData, each with a long user id,
 * name, picture url, int state, cover and live url.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class LiveInfoResult
    {
        public bool isLiving { get; set; }
        public List<LiveInfoData> liveInfo { get; set; }
    }

    public class LiveInfoData
    {
        public long userId { get; set; }
        public string name { get; set; }
        public string purl { get; set; }
        public int state { get; set; }
        public string cover { get; set; }
        public string liveUrl { get; set; }
    }
}
