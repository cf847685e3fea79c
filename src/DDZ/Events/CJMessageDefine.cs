namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class CJMessageDefine
    {
        public const int CJ_MSG_REQ_TABLE = 40300;
        public const int CJ_MSG_RESET_HALL_SCENES = 800000018;
    }
}
