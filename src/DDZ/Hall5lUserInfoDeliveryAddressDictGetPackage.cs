/*
 * Wraps the delivery address dictionary response as DeliveryAddressDictGetResult.
 */
namespace DDZ
{
    public class Hall5lUserInfoDeliveryAddressDictGetPackage : BaseNetReadPackage
    {
        public DeliveryAddressDictGetResult result { get; set; }
    }
}
