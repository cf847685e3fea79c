namespace DDZ
{
    /// <summary>
    /// The answer to an arena revival offer (SendChargeMsg's isOk): 1 buys the package, 0 declines.
    /// </summary>
    public enum CallGameWinType
    {
        CALL_GAME_WIN_CANCEL_BUY = 0,
        CALL_GAME_WIN_PAY_PACKAGE = 1,
    }
}
