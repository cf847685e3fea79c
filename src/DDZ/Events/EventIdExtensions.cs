namespace DDZ
{
    /// <summary>
    /// Id() gives an event id as the int EventCenter takes; callers write EventEnum.X.Id().
    /// </summary>
    public static class EventIdExtensions
    {
        public static int Id(this int eventId)
        {
            return eventId;
        }

        /// <summary>The name some callers give Id().</summary>
        public static int ToInt(this int eventId) => eventId.Id();
    }
}
