namespace DDZ.UI
{
    /// <summary>
    /// How a room is left, sent with the room-exit-type event.
    /// </summary>
    public enum RoomExitTypeEnum
    {
        Type_Normal,
    }
}
