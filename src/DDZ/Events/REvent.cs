namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class REvent
    {
        public const int TDTransformPosPlayerStart = 800001432;
        public const int UPDATE_SHARE_TABLE_INFO_NOTICE = 3093;
    }
}
