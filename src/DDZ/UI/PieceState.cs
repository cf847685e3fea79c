namespace DDZ.UI
{
    /// <summary>
    /// State of a puzzle piece (AcSignInPieceItem.state): a claim sets the piece to 2 and opens its
    /// neighbours from 0 to 1 (ActivityPuzzleMgr).
    /// </summary>
    public enum PieceState
    {
        NotArrived = 0,
        CanCollect = 1,
        Collected = 2,
    }
}
