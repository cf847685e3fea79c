namespace DDZ
{
    /// <summary>
    /// Lobby activity buttons; each name is the red point module the button queries.
    /// </summary>
    public enum ActivityBtnType
    {
        goBackBundleV3,
        treasureBox,
    }
}
