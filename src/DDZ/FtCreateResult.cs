/*
 * Reply holding action, a string ftId, a card count and a code.
 */
namespace DDZ
{
    public class FtCreateResult
    {
        public string action { get; set; }
        public string  ftId { get; set; }
        public int cardCount { get; set; }
        public int code { get; set; }
    }
}
