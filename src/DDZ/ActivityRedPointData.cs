/*
 * Three classes with the same shape: a timeStr string and a string-to-int localData map. Both
 * start as empty values rather than null, so callers can read or add entries straight away.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class ActivityRedPointLocalData
    {
        public string timeStr = "";
        public Dictionary<string, int> localData = new Dictionary<string, int>();
    }

    public class ActivityRedPointZFBLocalData
    {
        public string timeStr = "";
        public Dictionary<string, int> localData = new Dictionary<string, int>();
    }

    public class RewardIntegrateRedPointLocalData
    {
        public string timeStr = "";
        public Dictionary<string, int> localData = new Dictionary<string, int>();
    }
}
