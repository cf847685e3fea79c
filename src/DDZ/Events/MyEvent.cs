namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class MyEvent
    {
        public const int LWD_UpdateStageUiInfos = 800001327;
        public const int LWD_UpdateSuPeiInfos = 800001328;
    }
}
