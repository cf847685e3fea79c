/*
 * Request body with a single string command field, cmd.
 */
namespace DDZ
{
    /** 领取新手任务的action包体 */
    public class WelcomNewPlayerVo : BaseSendActionVo
    {
        public string cmd { get; set; }
    }
}
