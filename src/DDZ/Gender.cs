namespace DDZ
{
    /// <summary>A player's sex as the server sends it in user_info.sex (0 a man), which picks the table voices.</summary>
    public enum Gender
    {
        Female = 1,
    }
}
