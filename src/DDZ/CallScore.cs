namespace DDZ
{
    /// <summary>
    /// A seat's call (tseat.call, tseat.call2): no call 0, then one to three points; in grab mode 1 is a grab.
    /// </summary>
    public enum CallScore
    {
        CALLSCORE_ZERO = 0,
        CALLSCORE_ONE = 1,
        CALLSCORE_TWO = 2,
        CALLSCORE_THREE = 3
    }
}
