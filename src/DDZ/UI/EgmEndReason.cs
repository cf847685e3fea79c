namespace DDZ.UI
{
    /// <summary>
    /// Why an endgame-match player's round ended (WaitStatus.code; 0, a fresh status, is none):
    /// the hand was played out, declared unsolvable, or given up.
    /// </summary>
    public enum EgmEndReason
    {
        OutCardSuccess = 1,
        DeclareWin = 2,
        Giveup = 3,
    }
}
