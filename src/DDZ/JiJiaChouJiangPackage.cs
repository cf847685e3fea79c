/*
 * Carries a JiJiaChouJiangMainResult as the result property of a BaseNetReadPackage.
 */
namespace DDZ
{
    public class JiJiaChouJiangPackage : BaseNetReadPackage
    {
        public JiJiaChouJiangMainResult result { get; set; }
    }
}
