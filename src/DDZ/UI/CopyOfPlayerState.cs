namespace DDZ.UI
{
    /// <summary>
    /// Seat states of a chip-pool fast-run table, as the table tells an onlooking seat (which takes no
    /// part in the score flight) from a playing one. The code shows no number for it, so it is
    /// numbered from 0.
    /// </summary>
    public enum CopyOfPlayerState
    {
        LOOK_ON,
    }
}
