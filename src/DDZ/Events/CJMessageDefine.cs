namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class CJMessageDefine
    {
        public const int CJ_MSG_REQ_TABLE = 40300;
        public const int CJ_MSG_RESET_HALL_SCENES = 800000018;
    }
}
