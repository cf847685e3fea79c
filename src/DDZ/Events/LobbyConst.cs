namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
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
