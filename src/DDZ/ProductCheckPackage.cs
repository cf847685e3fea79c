/*
 * ProductCheckPackage carries a ProductCheckResult made of a bool canBuy and an info string.
 */
namespace DDZ
{
    public class ProductCheckPackage : BaseNetReadPackage
    {
        public ProductCheckResult result { get; set; }
    }

    public class ProductCheckResult
    {
        public bool canBuy { get; set; }
        public string info { get; set; }
    }
}
