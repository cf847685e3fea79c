/*
 * Sends an int switch; the @ only escapes the C# keyword.
 */
using Newtonsoft.Json;

namespace DDZ
{
    public class UserInvisibleVo : BaseSendActionVo
    {
        public int @switch { get; set; }
    }
}
