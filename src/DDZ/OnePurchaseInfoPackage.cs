/*
 * Subclass of BaseNetReadPackage whose result property carries a OnePurchaseInfoResult.
 */
using DDZ.UI;

namespace DDZ
{
   public class OnePurchaseInfoPackage:BaseNetReadPackage
    {
        public OnePurchaseInfoResult result { get; set; }
    }

}
