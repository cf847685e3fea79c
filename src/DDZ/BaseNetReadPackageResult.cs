/*
 * Common result base carrying the int isOk and the tip and tips strings.
 */
namespace DDZ
{
    public class BaseNetReadPackageResult
    {
        public virtual int isOk { get; set; }
        public virtual string tip { get; set; }
        public virtual string tips { get; set; }
    }
}
