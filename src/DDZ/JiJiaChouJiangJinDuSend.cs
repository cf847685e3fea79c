/*
 * Inherits JiJiaChouJiangMainSend unchanged, so it also carries roleItemId.
 */
namespace DDZ
{
    public class JiJiaChouJiangJinDuSend : JiJiaChouJiangMainSend
    {
    }
}
