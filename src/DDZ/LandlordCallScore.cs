namespace DDZ
{
    /// <summary>
    /// A seat's call on a big-bang table, as the server sends it: no call 0, then the score called (1 to 3);
    /// while grabbing, 0 and 1 are no grab and grab.
    /// </summary>
    public static class LandlordCallScore
    {
        public const int Not_Call = 0;
        public const int One_Call = 1;
        public const int Two_Call = 2;
        public const int Three_Call = 3;
    }
}
