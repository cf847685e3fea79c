namespace DDZ
{
    /// <summary>
    /// A seat's call in the score-calling mode (TableSeat.call): no call, or the score called.
    /// </summary>
    public enum CallStatus
    {
        CALLSTATUS_READY = 0,
        CALLSTATUS_1FEN = 1,
        CALLSTATUS_2FEN = 2,
        CALLSTATUS_3FEN = 3,
    }
}
