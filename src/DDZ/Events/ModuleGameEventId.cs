namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class ModuleGameEventId
    {
        public const int MIANSHU_INFO_CHANGED = 46000;
    }
}
