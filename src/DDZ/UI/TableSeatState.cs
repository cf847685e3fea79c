namespace DDZ.UI
{
    /// <summary>
    /// Seat states the chip table's heads test beside GoFastChipManager's ST_* states; a seat blocked
    /// while offline takes a number that none of those states takes.
    /// </summary>
    public static class TableSeatState
    {
        public const int SEAT_STATE_OFFLINE_BLOCK = 1;
    }
}
