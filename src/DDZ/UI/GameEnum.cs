namespace DDZ.UI
{
    public static class GameEnum
    {
        /// <summary>
        /// tabType of a secondary hall tab. Types 1 and 3 list rooms (3 without player counts).
        /// </summary>
        public enum RoomLayoutTabType
        {
            Normal = 1,
            SwitchLobby = 2,
            Normal_season = 3,
            Mode = 4,
        }
    }
}
