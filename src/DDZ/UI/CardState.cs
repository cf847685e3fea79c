namespace DDZ.UI
{
    /// <summary>
    /// The dragon-king table's server states (stat.state) while cards are handled, as LWDManager
    /// numbers them: grabbing the landlord 15, playing 20.
    /// </summary>
    public enum CardState
    {
        GrabLordView = 15,
        PlayCardView = 20,
    }
}
