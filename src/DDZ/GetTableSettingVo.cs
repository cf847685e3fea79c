/*
 * Table-setting query that carries method and module strings as public fields.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace DDZ
{
    public class GetTableSettingVo : BaseSendActionVo
    {
        public string method;
        public string module;
    }
}
