/*
 * Carries an FtReqDisbindAnswerResult in its result, on top of BaseNetReadPackage.
 */
namespace DDZ
{
    public class FtReqDisbindAnswerPackage : BaseNetReadPackage
    {
        public FtReqDisbindAnswerResult result { get; set; }
    }
}
