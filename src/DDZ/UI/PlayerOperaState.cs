namespace DDZ.UI
{
    /// <summary>
    /// The state the gandengyan tables hand their seat operation views when a hand starts, numbered as
    /// the other gandengyan tables pass it on game_ready.
    /// </summary>
    public static class PlayerOperaState
    {
        public const int GameReady = 20;
    }
}
