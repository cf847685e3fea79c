namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class MONOSYSTEM_EVENT
    {
        public const int FANSMATCH_MATCH_NAME_ERROR = 800001305;
        public const int FANSMATCH_SIGNIN_SUCCESS = 800001306;
        public const int FANSMATCH_SIGN_INFO_SUCCESS = 800001307;
        public const int FANSMATCH_SIGN_IN_SUCCESS = 800001308;
    }
}
