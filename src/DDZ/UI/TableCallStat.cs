namespace DDZ.UI
{
    /// <summary>
    /// Table states in a "next" message of the double-landlord table: 15 when the landlord has
    /// been called and the grab starts, 20 when the first cards are played.
    /// </summary>
    public static class TableCallStat
    {
        public const int STAT_START_CALL = 15;
        public const int STAT_FIRST_OUT = 20;
    }
}
