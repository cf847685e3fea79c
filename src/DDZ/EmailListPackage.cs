/*
 * Wraps the mail list response, carrying UI.EmailListData in result.
 */
namespace DDZ
{
    // 获取邮箱列表响应信息
    public class EmailListPackage : BaseNetReadPackage
    {
        public UI.EmailListData result { get; set; }
    }
}
