namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class E_GameCoreToGameUI
    {
        public const int GameUi_GameCoreNoticeUpdateUserDataInfo = 800000224;
    }
}
