namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class DUITableEvent
    {
        public const int Guide_TALVARIO_Tran_jinbibuzu_Close = 800000107;
    }
}
