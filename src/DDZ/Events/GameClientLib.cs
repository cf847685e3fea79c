namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class GameClientLib
    {
        public static class ValroLix
        {
            public const int Store_S_BUY_BMP = 30210;
        }
    }
}
