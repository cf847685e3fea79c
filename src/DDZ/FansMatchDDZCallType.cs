namespace DDZ
{
    /// <summary>
    /// A seat's call on a fans-match table, as the server sends it: no call 0, the score called (1 to 3);
    /// while grabbing, 0 and 1 are no grab and grab.
    /// </summary>
    public static class FansMatchDDZCallType
    {
        public const int NoCall = 0;
        public const int Call = 1;
        public const int Call1 = 1;
        public const int Call2 = 2;
        public const int Call3 = 3;
    }
}
