/*
 * Carries a JiJiaChouJiangJinDuResult as the result property of a BaseNetReadPackage.
 */
namespace DDZ
{
    public class JiJiaChouJiangJinDuPackage : BaseNetReadPackage
    {
        public JiJiaChouJiangJinDuResult result { get; set; }
    }
}
