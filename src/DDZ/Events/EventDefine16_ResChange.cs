namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EventDefine16_ResChange
    {
        public const int ResChange = 800000527;
    }
}
