namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EKeyEvent
    {
        public const int On_Dark_Cards_King_Tab_Clicked = 5851;
    }
}
