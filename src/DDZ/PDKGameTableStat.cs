/*
 * PDK table states in order from ready (0) to playing (3).
 */
namespace DDZ
{
    public enum PDKGameTableStat
    {
        PDKReady = 0,
        PDKWaiting = 1,
        PDKGameReady = 2,
        PDKGamePlay = 3
    }
}
