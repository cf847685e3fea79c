namespace DDZ.Table
{
    /// <summary>
    /// A seat's state (seat.state) under the names the seat panels switch on: the managers' ST_IDLE,
    /// ST_READY and ST_PLAYING (0, 20 and 30).
    /// </summary>
    public static class SeatState
    {
        public const int Idle = 0;
        public const int Ready = 20;
        public const int Playing = 30;

        public const int SEAT_NOTSTART = 0;
        public const int SEAT_CRASH_PROCESSING = 20;
        public const int SEAT_PLAYING = 30;
    }
}
