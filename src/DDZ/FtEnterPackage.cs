/*
 * Carries an FtEnterResult in its result, on top of BaseNetReadPackage.
 */
namespace DDZ
{
    public class FtEnterPackage : BaseNetReadPackage
    {
        public FtEnterResult result { get; set; }
    }
}
