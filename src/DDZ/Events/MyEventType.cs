namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class MyEventType
    {
        public const int CHANGE_TO_COCOS2DX = 800001329;
    }
}
