/*
 * Static client identity values: channel names, game and app ids, and properties that read
 * platform, product and device data from Unity on every access. Init parses a JSON config string
 * into a JObject.
 */
using GamePlugin;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Core
{
    public class SystemInfo
    {
        public static string ClientDefault = "weixin,talnotia";
        public static string PayChannel = "appStore";

        /// <summary>
        /// 特殊特供渠道，以-分割，前者代表游戏类型，后者代表渠道类型
        /// </summary>
        public static string SpecialDefault = "0-hall3";
        public static string MainChannel = "appStore";
        public static string SubChannel = "officialversion";

        /// <summary>
        /// 游戏ID
        /// </summary>
        public static int GameId = 9999;

        /// <summary>
        /// Kept as a string; HallCmd converts it with ToInt each time a command is built.
        /// </summary>
        public static string AppId = "9999";
        
        //操作系统
        public static string Platform => Application.platform.ToString();
        //平台
        public static string PlatformString => "Android";
        //版本
        public static string Version => "5.543";
        //应用名
        public static string AppName => Application.productName;
        //渠道ID
        public static string ClientId => GamePluginInfo.ClientId;
        //设备ID
        public static string DeviceId => UnityEngine.SystemInfo.deviceUniqueIdentifier;
        //机型
        public static string DeviceModel => UnityEngine.SystemInfo.deviceModel;
        //手机名
        public static string DeviceName => UnityEngine.SystemInfo.deviceName;

        public void Init(string jsoncfg)
        {
            var obj = JsonConvert.DeserializeObject<JObject>(jsoncfg);
        }
    }
}
