namespace DDZ
{
    /// <summary>
    /// A dragon-king seat's state (tseat.state), as the other seats of that table switch on it.
    /// </summary>
    public enum SeatStatus
    {
        LWD_S_EMPTY = 0,
        LWD_S_READY = 20,
        LWD_S_DOING = 30,
    }
}
