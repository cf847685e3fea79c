/*
 * Wraps the handle-all mail response, reusing UI.EmailReceived as result.
 */
namespace DDZ
{
    public class EmailHandleAllPackage : BaseNetReadPackage
    {
        public UI.EmailReceived result { get; set; }
    }
}
