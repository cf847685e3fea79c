namespace DDZ.UI
{
    /// <summary>
    /// States the dragon-king table hands to its panels' UpdateState, in LWDManager's seat numbers:
    /// the game's start 20 (ST_READY), playing 30 (ST_PLAYING).
    /// </summary>
    public enum PlayState
    {
        GameStart = 20,
        PlayCard = 30,
    }
}
