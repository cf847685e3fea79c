namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventCommon
    {
        public const int DDZ_UPDATE_GUAN_EGG_RUCHANGKA = 3003;
        public const int SUPEI_LIST_CHANGE = 180052;
    }
}
