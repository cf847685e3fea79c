namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class GameEventDef
    {
        public const int Canju_Match_LoadScene = 800001226;
    }
}
