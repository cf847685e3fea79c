namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class MONOSYSTEM_EVENT
    {
        public const int FANSMATCH_MATCH_NAME_ERROR = 800000149;
        public const int FANSMATCH_SIGNIN_SUCCESS = 800000150;
        public const int FANSMATCH_SIGN_INFO_SUCCESS = 800000155;
        public const int FANSMATCH_SIGN_IN_SUCCESS = 800001308;
    }
}
