namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class DDZEventDefine
    {
        public const int SHOW_TABLE_SETING = 800000064;
    }
}
