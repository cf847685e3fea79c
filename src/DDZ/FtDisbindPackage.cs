/*
 * Carries an FtDisbindResult in its result, on top of BaseNetReadPackage.
 */
namespace DDZ
{
    public class FtDisbindPackage : BaseNetReadPackage
    {
        public FtDisbindResult result { get; set; }
    }
}
