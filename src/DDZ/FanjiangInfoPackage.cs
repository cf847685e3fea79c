/*
 * Wraps the Fanjiang activity info response, with FanjiangTaskInfoData as result.
 */
using DDZ.UI;
namespace DDZ
{
    // 返奖活动信息，服务端返回的原始数据
    public class FanjiangInfoPackage : BaseNetReadPackage
    {
        public FanjiangTaskInfoData result { get; set; }
    }
}
