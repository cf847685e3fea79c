/*
 * Anchor scope is either My or All, and there are five rank list kinds with explicit values from 0
 * to 4.
 */
namespace DDZ.UI
{
    public enum PeakRaceAnchorType
    {
        My,
        All,
    }

    public enum PeakRaceRankListType
    {
        AnchorRankList = 0,
        AnchorDailyRankList = 1,
        FanRankList = 2,
        FanOfAnchorRankList = 3,
        CoveyRankList = 4,
    }
}
