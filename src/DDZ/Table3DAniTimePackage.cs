/*
 * Server reply that wraps a result whose one value is a float delay.
 */
namespace DDZ
{
    public class Table3DAniTimePackage : BaseNetReadPackage
    {
        public Table3DAniTimeResult result { get; set; }
    }

    public class Table3DAniTimeResult
    {
        public float delay { get; set; }
    }
}
