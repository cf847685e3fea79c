namespace DDZ.UI
{
    /// <summary>
    /// Unlock state of the pass (DoushenMgr.GetUnlockState): 0 nothing bought, 1 the normal tier,
    /// 2 the normal and advanced tiers.
    /// </summary>
    public enum DoushenUnlockState
    {
        DoushenNotUnlock = 0,
        DoushenLowUnlock = 1,
        DoushenHighUnlock = 2,
    }
}
