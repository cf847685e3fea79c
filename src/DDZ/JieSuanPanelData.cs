/*
 * Lazily created singleton holding the settlement panel's inputs: the two side seats' ids and
 * names, base multiplier, room score and win coin limit.
 */
using QFramework;

namespace DDZ
{
    public class JieSuanPanelData
    {
        private static JieSuanPanelData _instance;
        public static JieSuanPanelData Instance { get { return _instance ?? (_instance = new JieSuanPanelData()); } }

        public int leftSeatId;
        public int rightSeatId;
        public string leftSeatName;
        public string rightSeatName;
        public int baseMulti;
        public int roomScore;
        public long winCoinLimit;
    }
}
