namespace DDZ
{
    /// <summary>Screen positions a mode manager turns the server's seat ids into (self, left, right).</summary>
    public static class TableSeatID
    {
        public const int eMine = 1001;
        public const int eLeft = 1002;
        public const int eRight = 1003;
    }
}
