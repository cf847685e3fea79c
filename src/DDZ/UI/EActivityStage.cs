namespace DDZ.UI
{
    /// <summary>
    /// Unlock stage of the returning players' pass (UIDoushenReturnMgr.GetUnlockState): 1 is
    /// unlocked, as HasRewardCanGet reads it.
    /// </summary>
    public enum EActivityStage
    {
        UNLOCK = 1,
    }
}
