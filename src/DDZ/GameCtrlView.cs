namespace DDZ
{
    /// <summary>
    /// Guide steps that the table bars report with MGEventID.Client_RefreshGuide.
    /// </summary>
    public static class GameCtrlView
    {
        public enum GuideEnum
        {
            Going_BackLobby,
        }
    }
}
