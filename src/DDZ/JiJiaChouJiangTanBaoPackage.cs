/*
 * Carries a JiJiaChouJiangTanBaoResult as the result property of a BaseNetReadPackage.
 */
namespace DDZ
{
    public class JiJiaChouJiangTanBaoPackage : BaseNetReadPackage
    {
        public JiJiaChouJiangTanBaoResult result { get; set; }
    }
}
