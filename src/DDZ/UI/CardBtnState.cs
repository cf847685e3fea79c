namespace DDZ.UI
{
    /// <summary>
    /// The state the gandengyan tables hand their top bar, bottom bar and tip views when a hand starts,
    /// numbered as the other gandengyan tables pass it on game_ready.
    /// </summary>
    public static class CardBtnState
    {
        public const int gameReady = 12;
    }
}
