namespace DDZ
{
    /// <summary>Screen positions the four-seat tables turn the server's seat ids into.</summary>
    public enum PosType
    {
        MYSELF = 1001,
        LEFT = 1002,
        RIGHT = 1003,
        OPPOSITE = 1004,
    }
}
