namespace DDZ
{
    /// <summary>
    /// How the table's task popup opens, sent as the argument of the table task popup event.
    /// </summary>
    public enum TaskOpenType
    {
        PopupNormal,
    }
}
