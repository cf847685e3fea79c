/*
 * Wraps the mail delete response, carrying UI.EmailDelete in result.
 */
namespace DDZ
{
    // 邮件删除响应信息
    public class EmailDeletePackage : BaseNetReadPackage
    {
        public UI.EmailDelete result { get; set; }
    }

}
