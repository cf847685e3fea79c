/*
 * Subclass of BaseNetReadPackage whose result property carries a PushWindowResult.
 */
namespace DDZ
{
    public class LoginPopWndPackage:BaseNetReadPackage
    {
        public PushWindowResult result { get; set; }
    }

}
