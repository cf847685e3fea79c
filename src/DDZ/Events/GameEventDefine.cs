namespace DDZ.GameEventDefine
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class GameEventDefine
    {
        public const int ClosingCurrentTable = 800001227;
        public const int NewBagUpdate = 800001228;
        public const int NewChangedHeadFrame = 12008;
        public const int NewMyChosenState = 800001229;
        public const int NewStartLevel = 40301;
    }
}
