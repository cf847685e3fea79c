namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class DDZEvents
    {
        public const int DividingSelfGuanEgg_ClickButton = 800000083;
        public const int TEAMUP_CANCEL_MATCH = 800000084;
        public const int TEAMUP_CHAT = 400019;
        public const int TEAMUP_TEAMMATE_MATCH = 800000086;
        public const int TEAMUP_TEAM_INFO_UPDATE = 400015;
        public const int TEAMUP_TEAM_JOINED = 400018;
        public const int TEAMUP_TEAM_NOT_EXIST = 400016;
    }
}
