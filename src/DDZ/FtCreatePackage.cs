/*
 * Carries an FtCreateResult in its result, on top of BaseNetReadPackage.
 */
namespace DDZ
{
    public class FtCreatePackage : BaseNetReadPackage
    {
        public FtCreateResult result { get; set; }
    }
}
