/*
 * Carries an FtContinueResult in its result, on top of BaseNetReadPackage.
 */
namespace DDZ
{
    public class FtContinuePackage : BaseNetReadPackage
    {
        public FtContinueResult result { get; set; }
    }
}
