/*
 * Wraps the logistics response, carrying UI.LogisticResult in result.
 */
namespace DDZ
{
    public class LogisticPackage : BaseNetReadPackage
    {
        public UI.LogisticResult result { get; set; }
    }
}
