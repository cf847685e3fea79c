namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class DDZ_EVENT
    {
        public const int SYSTEM_ZHUANGBANG_DECORATION_RESULT = 4206;
    }
}
