/*
 * Reply to entering: action, ftId and playMode strings, an int code and info text.
 */
namespace DDZ
{
    public class FtEnterResult
    {
        public string action { get; set; }
        public string  ftId { get; set; }
        public string  playMode { get; set; }
        public int code { get; set; }
        public string info { get; set; }
    }
}
