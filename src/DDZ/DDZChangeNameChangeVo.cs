/*
 * Name-change request whose only added field is the newName string.
 */
using Newtonsoft.Json;

namespace DDZ
{
    public class DDZChangeNameChangeVo : BaseSendActionVo
    {
        public string newName { get; set; }
    }
}
