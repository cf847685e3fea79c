namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class QUANONORMessageName
    {
        public const int UI_ACTION_MONSTER_ATTACK = 800001425;
        public const int UI_ACTION_MONSTER_BASE_REFRESH = 800001426;
        public const int UI_ACTION_MONSTER_ITEM_REFRESH = 402004;
        public const int UI_ACTION_MONSTER_RANK = 402005;
        public const int UI_ACTION_MONSTER_TASK_REFRESH = 402001;
        public const int UI_ACTION_MONSTER_TASK_REWARD_REFRESH = 800001430;
    }
}
