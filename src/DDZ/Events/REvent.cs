namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class REvent
    {
        public const int TDTransformPosPlayerStart = 800001432;
        public const int UPDATE_SHARE_TABLE_INFO_NOTICE = 800001433;
    }
}
