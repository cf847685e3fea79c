/*
 * Action payload whose only own field is a string product identifier.
 */
namespace DDZ
{
    public class DoushenProductInfoVo : BaseSendActionVo
    {
        public string productId { get; set; } // 用来请求产品的信息
    }
}
