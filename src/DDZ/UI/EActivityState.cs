namespace DDZ.UI
{
    /// <summary>
    /// Activity switch values of DoushenMgr.GetDoushenEnabled; 1 shows the activity, as CommonPatFaceMgr reads it.
    /// </summary>
    public enum EActivityState
    {
        Show = 1,
    }
}
