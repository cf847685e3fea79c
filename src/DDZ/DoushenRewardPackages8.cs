/*
 * Box exp change reply, carrying the value before and after as oldExp and newExp.
 */
namespace DDZ
{
    public class DoushenBoxExpUpdatePackage : BaseNetReadPackage
    {
        public DoushenBoxExpUpdatePackageResult result { get; set; }
    }

    public class DoushenBoxExpUpdatePackageResult
    {
        public int oldExp { get; set; }
        public int newExp { get; set; }
    }
}
