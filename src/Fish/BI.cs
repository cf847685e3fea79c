/*
 * Builds one JSON analytics record per event and posts it with Utils.HttpPost, through a single
 * instance created on first access to Inst. Device model and OS strings are read when that
 * instance is created, while user id, network state and timestamp are read again on every send.
 * Both numeric entry points funnel into ReportBi(string, ...), which drops the event unless
 * RoleData.privacyChecked is set. First-run state comes from a PlayerPrefs flag that is cleared
 * the first time it is read.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
/// <summary>
/// BI数据上报
/// </summary>
public class BI
{
    private static BI inst;

    /// <summary>
    /// Creates the instance lazily, so the SDK device lookups in the field initializers and
    /// constructor run on first access rather than at startup.
    /// </summary>
    public static BI Inst
    {
        get
        {
            if (inst == null) inst = new BI();
            return inst;
        }
    }

    #region 基础字段

    /// <summary>
    /// 				项目ID
    /// </summary>
    private int cloudId = Global.cloudId;

    /// <summary>
    /// 				数据发往的url
    /// </summary>
    private string sendUrl = "https://cbi.example/api/bilog5/ga";

    /// <summary>
    /// 				游戏ID
    /// </summary>
    private int gameId = Global.gameId;

    /// <summary>
    /// 				设备ID
    /// </summary>
    private string deviceId = Framework4Unity.Instance.sdkInterface.deviceInfo.uuid;

    /// <summary>
    /// 				手机制造商
    /// </summary>
    private string phoneMaker = "xxx";

    /// <summary>
    /// 				设备型号
    /// </summary>
    private string deviceModel = SystemInfo.deviceModel;
    
    /// <summary>
    /// 手机服务商
    /// </summary>
    private string phoneOperator = "xxx";

    private string operatingSystem = SystemInfo.operatingSystem;
    #endregion

    private JObject eventParamObj;
    
    public void InitULR(string url)
    {
        sendUrl = url;
    }
    /// <summary>
    /// Maps reachability to a code: NotReachable gives "0", local area network gives "1", and any
    /// other state keeps the default "4".
    /// </summary>
    public string GetNetType()
    {
        string netType = "4"; //未知
        if (Application.internetReachability == NetworkReachability.NotReachable) netType = "0";
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) netType = "4";
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) netType = "1";  
        return netType;
    }


    /// <summary>
    /// Ids already sent through ReportBiJustOnce; nothing clears this set, so it lasts as long as
    /// the single instance.
    /// </summary>
    private HashSet<int> hasSentEventIds;
    private readonly bool _firstRun;
    private string _clientDeviceId;

    private BI()
    {
        hasSentEventIds = new HashSet<int>();
        eventParamObj = new JObject();
        eventParamObj.Add(new JProperty("fb_appid", "xxx"));
        eventParamObj.Add(new JProperty("fb_playerid", "xxx"));
        eventParamObj.Add(new JProperty("iplocinfo", "xxx"));
        eventParamObj.Add(new JProperty("event_timezone", "xxx"));
        // Field initializers run before this body, so this call replaces the uuid value assigned
        // to deviceId above.
        deviceId = Framework4Unity.Instance.sdkInterface.GetOriginalDeviceId();
        // Read once here, so every report from this instance sends the same proj_first_open value.
        _firstRun = IsFirstRunApp();
    }

    public void ReportBiJustOnce(int eventId, params string[] args)
    {
        // The id is added after ReportBi returns, whether or not that call posted anything, so
        // each id passes through at most once.
        if (!hasSentEventIds.Contains(eventId))
        {
            ReportBi(eventId, args);
            hasSentEventIds.Add(eventId);
        }
    }

    public void ReportBi(int eventId, params object[] args)
    {
        // Numeric ids travel as their decimal text; for example, BIEvents.AF_REPORT becomes
        // "314314", which the string overload recognises.
        ReportBi(eventId.ToString(), args);
    }

    /// <summary>
    /// eventName	string	必须 	事件的名称 
    /// message	        object	必须	事件的属性
    /// </summary>        
    public void ReportBi(string eventName, params object[] args)
    {
        // With the flag unset, the event is dropped rather than queued.
        if (!RoleData.privacyChecked) return;
        // Fetched on the first send that passes the privacy check, then reused.
        if (string.IsNullOrEmpty(_clientDeviceId))
        {
            _clientDeviceId = Framework4Unity.Instance.sdkInterface.deviceInfo.uuid;
        }

        long timeStapm = Utils.GetTimeStampMs();
        string netType = GetNetType();

        JObject jsonObject = new JObject();
        jsonObject.Add("project_id", Global.sdkGameID);
        jsonObject.Add("client_id", Global.clientId);
        jsonObject.Add("event_time", timeStapm);
        // The AF_REPORT id goes out under the name "af_report"; any other name is sent unchanged.
        if (BIEvents.AF_REPORT.ToString() == eventName)
        {
            jsonObject.Add("event", "af_report");
        }
        else
        {
            jsonObject.Add("event", eventName);
        }

        jsonObject.Add("type", "track");
        jsonObject.Add("device_id", deviceId);
        jsonObject.Add("user_id", RoleData.userId.ToString());
        jsonObject.Add("lib", new JObject());

        var reachablity = "NotReachable";
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            reachablity = "WIFI";
        }

        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            reachablity = "MOBILE";
        }

        JObject eventInfo = new JObject();
        eventInfo.Add("phone_number", "");
        eventInfo.Add("phone_model", deviceModel);
        eventInfo.Add("phone_maker", deviceModel);
        eventInfo.Add("network", reachablity);
        eventInfo.Add("os_name", operatingSystem);
        eventInfo.Add("os_version", operatingSystem);
        eventInfo.Add("sdk_yidun_device_id", Framework4Unity.Instance.sdkInterface.GetFingerPointId());
        eventInfo.Add("proj_first_open", _firstRun);
        eventInfo.Add("proj_client_device_id", _clientDeviceId);
        if (BIEvents.AF_REPORT.ToString() == eventName)
        {
            var afdevId = Framework4Unity.Instance.sdkInterface.GetAppsFlyerDevId((int)RoleData.userId);
            eventInfo.Add("proj_af_device_id", afdevId);
        }
        // Extra args are read as key/value pairs; for example, ("level", 3) adds "level": 3. With
        // an odd count, none of them are added.
        if (args.Length % 2 == 0)
        {
            for (int i = 0, l = args.Length; i < l; i += 2)
            {
                // Keys must be strings, and JObject.Add throws on a name already present,
                // including the fixed fields above such as network.
                eventInfo.Add((string)args[i], JToken.FromObject(args[i + 1]));
            }
        }
        jsonObject.Add("properties", eventInfo);

        Utils.HttpPost(sendUrl, jsonObject.ToString(Newtonsoft.Json.Formatting.None), 10, SendCallback);
    }

    // 发送数据后的回调
    private void SendCallback(int code, string resContend)
    {
    }

    private static int _firstRunValue = -1;

    public static bool IsFirstRunApp()
    {
        if (_firstRunValue == -1)
        {
            // A missing key reads as 1, so only the first launch sees 1. Saving 0 makes later
            // launches return false, while later calls in this launch still return true from the
            // cached value.
            _firstRunValue = PlayerPrefs.GetInt("FIRST_RUN_APP", 1);
            if (_firstRunValue == 1)
            {
                PlayerPrefs.SetInt("FIRST_RUN_APP", 0);
                PlayerPrefs.Save();
            }
        }

        return _firstRunValue > 0;
    }
}
}
