namespace DDZ
{
    /// <summary>
    /// Table numbers the card views share.
    /// </summary>
    public static class DDZCommon
    {
        /// <summary>
        /// Whose worn decoration a table clock shows, as a seat position; the out-card chooser shows
        /// the own seat's (1001), as the other modes' choosers do.
        /// </summary>
        public static class TableDecorationType
        {
            public const int TDT_SelectOutCard = 1001;
        }
    }
}
