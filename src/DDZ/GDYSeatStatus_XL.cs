namespace DDZ
{
    /// <summary>
    /// Seat states of the gandengyan XL table (TableSeat.state), as GDYRightPlayerComment_XL switches on them.
    /// </summary>
    public enum GDYSeatStatus_XL
    {
        SEAT_STATUS_EMPTY = 10,
        SEAT_STATUS_REST = 12,
        SEAT_STATUS_NORMAL = 20
    }
}
