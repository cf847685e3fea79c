namespace DDZ.UI
{
    /// <summary>
    /// The sharpshooter's game result (SniperResult.result), numbered as the other tables read it:
    /// 0 failed, 1 succeeded, 2 the anchor's defence failed, 3 it succeeded.
    /// </summary>
    public enum ESniperMatching
    {
        Fail = 0,
        Success = 1,
        RedeemedFail = 2,
        RedeemedSuccess = 3,
    }
}
