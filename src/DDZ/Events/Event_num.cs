namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class Event_num
    {
        public const int EVENT_RETURN_BTN_ONCLICK = 800001117;
    }
}
