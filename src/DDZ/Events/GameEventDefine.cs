namespace DDZ.GameEventDefine
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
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
