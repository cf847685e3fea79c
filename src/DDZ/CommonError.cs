namespace DDZ
{
    /// <summary>
    /// The error part of a server reply; info is the text shown to the player.
    /// </summary>
    public class CommonError
    {
        public string info { get; set; }
    }
}
