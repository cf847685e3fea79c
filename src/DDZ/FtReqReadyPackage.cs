/*
 * Carries an FtReqReadyResult in its result, on top of BaseNetReadPackage.
 */
namespace DDZ
{
    public class FtReqReadyPackage : BaseNetReadPackage
    {
        public FtReqReadyResult result { get; set; }
    }
}
