/*
 * Read package whose result is an int ok code with errorMsg text.
 */
namespace DDZ
{
    public class TotalRechargeReceivePackage : BaseNetReadPackage
    {
        public TotalRechargeReceiveResult result;


    }

    public class TotalRechargeReceiveResult
    {
        public int ok;
        public string errorMsg;
    }
}
