/*
 * Action payload whose only own field is an integer entry-page code.
 */
namespace DDZ
{
    public class DoushenInfoVo : BaseSendActionVo
    {
        public int enterPage { get; set; } //详情的进入页面.1-界面入口进入.0-活动详情页活动入口页面. 2-见习大师领取页面
    }
}
