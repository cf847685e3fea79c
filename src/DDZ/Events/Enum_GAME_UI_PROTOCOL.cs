namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class Enum_GAME_UI_PROTOCOL
    {
        public const int GAMEUI_SHOWPAYDONE = 800000227;
    }
}
