/*
 * Network read package whose result carries the GoodComment data that DDZFiveStarMgr stores.
 */
namespace DDZ
{
    /// <summary>
    /// 评价有礼弹窗数据包
    /// </summary>
    public class GoodCommentPackage : BaseNetReadPackage
    {
        public GoodComment result { get; set; }
    }
}
