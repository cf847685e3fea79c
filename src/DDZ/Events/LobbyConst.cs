namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class LobbyConst
    {
        public static class EventKey
        {
            public const int DISSOLVE_UESR_STATE = 800001265;
            public const int JUMP_UIHALLTABLEPAGEVIEW = 800001266;
        }
    }
}
