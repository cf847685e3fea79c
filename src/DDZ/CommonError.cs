namespace DDZ
{
    /// <summary>
    /// The error part of a server reply: its code (4 on a logout means another device logged in) and info, the text
    /// shown to the player.
    /// </summary>
    public class CommonError
    {
        public int code { get; set; }
        public string info { get; set; }
    }
}
