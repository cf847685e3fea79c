namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventKeyWord
    {
        public const int DECORATION_ON_STORE_CHANGE = 800001059;
        public const int DECORATION_SHOW_NEW = 800001060;
        public const int GAME_Jdrun_StartGame = 800001061;
        public const int GAME_REMOVE_BIAOQING_GTEN = 800001062;
        public const int LOBBY_REMOVE_BIAOQING_GTEN = 800001063;
        public const int MAIL_REFRESH_UIRD = 800001064;
        public const int TITLE_GET_CONTINUE_WIN = 800001065;
        public const int TITLE_GET_USERTITLE_COMPLETE = 800001066;
        public const int TITLE_INFO_NEED_REFRESH = 800001067;
        public const int VIDEO_GAMEWIN_INFO = 800001068;
        public const int VIDEO_LOBBY_INFO = 800001069;
    }
}
