namespace DDZ.UI
{
    /// <summary>
    /// The two-player table's in-game server states (stat.state), as ErDouManager numbers them:
    /// calling the landlord 15, grabbing and doubling 18, playing 20.
    /// </summary>
    public enum CallState
    {
        CALLING = 15,
        GRABING = 18,
        PLAYING = 20,
    }
}
