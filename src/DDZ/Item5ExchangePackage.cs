/*
 * Exchange response carrying Item5ExchangeResult in result and CommonError in error.
 */
namespace DDZ
{
    public class Item5ExchangePackage : BaseNetReadPackage
    {
        public Item5ExchangeResult result { get; set; }
        public CommonError error { get; set; }
    }
}
