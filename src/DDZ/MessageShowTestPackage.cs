/*
 * MessageShowTestPackage carries a MessageShowTestResult of action, userId and a message string.
 */
namespace DDZ
{
    public class MessageShowTestPackage : BaseNetReadPackage
    {
        public MessageShowTestResult result { get; set; }
    }

    public class MessageShowTestResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string message { get; set; }
    }
}
