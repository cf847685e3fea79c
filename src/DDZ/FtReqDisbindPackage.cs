/*
 * Carries an FtReqDisbindResult in its result, on top of BaseNetReadPackage.
 */
namespace DDZ
{
    public class FtReqDisbindPackage : BaseNetReadPackage
    {
        public FtReqDisbindResult result { get; set; }
    }
}
