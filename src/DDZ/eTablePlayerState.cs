namespace DDZ
{
    /// <summary>
    /// Seat state of a GoFast chip table seat that sits the round out; such a seat sends no coins when the
    /// round's result flies.
    /// </summary>
    public enum eTablePlayerState
    {
        STATE_CHECK
    }
}
