/*
 * Wraps the single mail claim response, with UI.EmailReceived as result.
 */
namespace DDZ
{
    // 领取邮件响应信息
    public class EmailReceivePackage : BaseNetReadPackage
    {
        public UI.EmailReceived result { get; set; }
    }

}
