namespace DDZ
{
    /// <summary>
    /// The needProduct flag a table panel sends with SendGetTableBuyItemsInfo: 1 when it asks at
    /// the ready stage and when it opens the view without the buy-item count yet, as the
    /// guan-egg top bars send it in the same places.
    /// </summary>
    public static class REQ_SOURCE_TYPE
    {
        public const int READY = 1;
        public const int OPEN_VIEW = 1;
    }
}
