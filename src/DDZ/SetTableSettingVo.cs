/*
 * Table-setting update request that carries method and module strings and a nested SettingData
 * payload in its data field.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Serialization;

namespace DDZ
{
    public class SetTableSettingVo : BaseSendActionVo
    {
        public string method;
        public string module;
        public SettingData data;
    }
    
    /// <summary>
    /// Settings object nested in data; theme is a string, auto is a bool, and accept and share are
    /// ints.
    /// </summary>
    public class SettingData
    {
        /// <summary>
        /// 牌桌
        /// </summary>
        public string theme;
    
        /// <summary>
        /// 自动倍率
        /// </summary>
        public bool auto;
    
        /// <summary>
        /// 5张牌翻倍
        /// </summary>
        public int accept;
    
        /// <summary>
        /// 分享翻倍
        /// </summary>
        public int share;
    }
}
