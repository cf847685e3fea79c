namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EKeyEvent
    {
        public const int On_Dark_Cards_King_Tab_Clicked = 5801;
    }
}
