namespace DDZ.UI
{
    /// <summary>
    /// The saved barrage switch ("sniperAnchorBarrageSwitch"): 0, the default when nothing is
    /// stored, and 2 let the barrage play (UISniperAnchorBarrageView); at 1 SniperAnchorMgr drops
    /// the barrage list.
    /// </summary>
    public enum SettingBarrageType
    {
        Default = 0,
        CloseOthers = 1,
        OpenSelfandOthers = 2,
    }
}
