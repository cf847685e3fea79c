namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class ConstValue
    {
        public static class ChargeRebateEvt
        {
            public const int TIMER_CHARGEREBATE_REFRESH_RIGHTTIME = 800000035;
            public const int UPDATE_CHARGEREBATE_CURRENTDATA = 800000036;
            public const int UPDATE_CHARGEREBATE_GIVEDATA = 800000037;
            public const int UPDATE_CHARGEREBATE_NOTICEDATA = 800000038;
        }
        public static class DaldalinSignInEvt
        {
            public const int UPDATE_EXCLUSIVESIGNIN_STATE = 303201;
        }
        public static class LobbyEvt
        {
            public const int REFRESH_USERDATA_INFO = 1100;
            public const int UPDATE_BAG_DATA = 800000041;
            public const int UPDATE_EMAIL_UNREAD = 800000042;
        }
        /// <summary>Server action names of the back-to-the-top activity.</summary>
        public static class Actions
        {
            public const string GET_ACTIVITY_INFO = "topOnceMoreInfo";
        }
        /// <summary>Popup types in PopWindMgr's show list.</summary>
        public static class PupWindEvt
        {
            public const string PUPWIND_TOP_ONCE_MORE = "topOnceMoreBundle";
        }
    }
}
