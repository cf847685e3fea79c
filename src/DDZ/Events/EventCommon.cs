namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EventCommon
    {
        public const int DDZ_UPDATE_GUAN_EGG_RUCHANGKA = 3003;
        public const int SUPEI_LIST_CHANGE = 180052;
    }
}
