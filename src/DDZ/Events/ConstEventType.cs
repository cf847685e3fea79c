namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class ConstEventType
    {
        public const int JiJiaChouJiangMainDataMassageBack = 800000033;
        public const int JiJiaChouJiangMainUIRedChange = 800000034;
    }
}
