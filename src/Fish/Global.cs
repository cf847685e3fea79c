/*
 * Provides a lazily created singleton on a persistent "Global" GameObject, which also hosts the
 * UI, FPS, SortingNodeManager and View components. It holds static settings such as server lists,
 * CDN and version strings, login and SDK switches, and tokens. The certification values are
 * forwarded to Certificate.inst. Update ticks the network, event and action managers every frame
 * and handles exit requests from plugins. StartGame initializes positions, loads the config
 * tables, starts networking and reports the device's free space.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using YooAsset;

namespace Fish
{
public class Global : MonoBehaviour
{
    private static Global _inst = null;
    public static Global inst
    {
        get
        {
            // Unity's overloaded bool test treats a destroyed component as false, so a destroyed
            // instance is also rebuilt here.
            if (!_inst)
            {
                GameObject go = new GameObject("Global");
                _inst = go.AddComponent<Global>();
                // Init runs before the other components are added, and it reads Certificate.inst
                // and Framework4Unity.Instance.
                _inst.Init();
                // The object survives scene loads, so the singleton and the components added
                // beside it last for the whole session.
                DontDestroyOnLoad(go);
                go.AddComponent<UI>();
                go.AddComponent<FPS>();
                go.AddComponent<SortingNodeManager>();
                go.AddComponent<View>();
            }
            return _inst;
        }
    }

    /// <summary>
    /// Server base addresses that can be chosen from; the serverUrl setter is how a chosen one is
    /// applied.
    /// </summary>
    public static readonly List<string> GameServerList = new List<string>(){
        "https://test01.gameserver.example/",
        "https://test02.gameserver.example/",
        "https://sim01.gameserver.example/",
        "https://linetest.gameserver.example/",
        "https://live.gameserver.example/",
        "https://slotstest.overseas.example/",
        "https://fz.overseas.example/",
        "https://slotsim01.gameserver.example", // slot服务器
    };

    // 是否是HW包
    public static string packageName = "com.talnotia.fish3d.official";
    public static bool isHW = false;
    public static string lang = "CN";
    public static string cdnUrl1 = "https://cdn1.gamecdn.example/u3d/release/";
    public static string cdnUrl2 = "https://cdn2.gamecdn.example/u3d/release/";
    public static string cdnVer = "1.510n";  // 资源的版本
    public static int buildVer = 0; // 客户端资源的版本号
    public static string fishResourceVer = null;
    public static string baseResourceVer = null;
    public static string platform = "android";
    public static string displayVersion  = "v1.510"; // 界面显示版本号
    private string _clientId = "Android_5.510_tyGuest.talnotia.0-hall20509.tybydzz.chess2d";
    private string _currentScene = "";
    public static float verifyTokenTime = 0;
    public static string authorCode = ""; // 授权码
    public static string token = "";
    public static string jwttoken = "";

    public static string userPwd = "";
    public static JArray userList = null;

    //大厅账号登录方式配置
    public static string loginTypeLeft = "tyAccount";
    public static string loginTypeRight = "";
    public static string loginTypeAuto = "tyAccount";

    //实名用哪个sdk弹出
    public static string realNameSdk = "talnotia";

    //退出游戏sdk名称
    public static string exitSdk = "";

    //是否屏蔽客服群、客服按键
    public static bool disableCSGroup = true;
    public static bool disableCSButton = true;
    public static bool enableHandleEventException = true;
    public static bool enableYidunCaptcha = true;
    public static int cloudId = 3;
    public static int gameId = 9999;
    public static int fishGameId = 28;
    public static int sdkGameID = 10010;

    //协议
    public static string privacyUrl = "https://docs.gamecdn.example/agreement/newPrivacy.html";
    public static string protocolUrl = "https://docs.gamecdn.example/agreement/Terms_of_Service.html";
    public static string childPrivacyUrl = "https://docs.gamecdn.example/agreement/child_policy.html";

    /// <summary>
    /// Certification state is stored on Certificate.inst; these static properties only forward
    /// reads and writes to it.
    /// </summary>
    public static bool verified {
        get {
            return Certificate.inst.isCertification;
        }
        set {
            Certificate.inst.isCertification = value;
        }
    }

    public static int nextCheckTime {
        get { return Certificate.inst.nextCheckTime; }
        set { Certificate.inst.nextCheckTime = value; }
    }

    public static int checkInterval {
        get { return Certificate.inst.checkInterval; }
        set { Certificate.inst.checkInterval = value; }
    }

    /// <summary>
    /// clientId and currentScene live on the instance, so reading or writing them creates the
    /// singleton if it does not exist yet.
    /// </summary>
    public static string clientId {
        get { return inst._clientId; }
        set { inst._clientId = value; }
    }

    public static string sdkUrl = "https://open.gameserver.example/"; // 用户系统
    public static string srvUrl = "https://open.gameserver.example/"; // 游戏服务器

    private SDKInterface sdkInterface;
    public static bool manifestLoaded = false; //判断ab资源是否加载完毕
    public static bool loadConfigFlag = false; //判断 Config(配置)资源是否加载完毕
    public static bool loadLuaFlag = false; //判断luacode 是否加载完毕

    public static bool quit = false;
    public static string SystemLanguage;
    
    public static bool pluginExit = false;
    public static string currentScene {
        get { return inst._currentScene; }
        set { inst._currentScene = value; }
    }
    /// <summary>
    /// Write-only: one assignment points both the user-system URL and the game-server URL at the
    /// same base.
    /// </summary>
    public static string serverUrl {
        set {
            Global.sdkUrl = value;
            Global.srvUrl = value;
        }
    }

    // Use this for initialization
    private void Init()
    {
        // Schedules the first certification check checkInterval seconds from now; for example,
        // Time.time 12.7 with an interval of 300 gives 12 + 300 = 312.
        Global.nextCheckTime = (int)Time.time + Global.checkInterval;
        // vSync must be off for targetFrameRate to take effect, which caps the game at 40 frames
        // per second.
        QualitySettings.vSyncCount = 0;
        Application.runInBackground = true;
        Application.targetFrameRate = 40;
        SystemLanguage = Application.systemLanguage.ToString();
        this.sdkInterface = Framework4Unity.Instance.sdkInterface;
    }

    // Update is called once per frame
    void Update()
    {
        // Drives the network, event and action managers once per frame from this single component,
        // in this fixed order.
        NetCenter.inst.Update();
        EventCenter.inst.Update();
        GActionManager.inst.Update();

        // The flag is cleared before the SDK exit call, so each time it is set the request is
        // handled only once.
        if (Global.pluginExit)
        {
            Global.pluginExit = false;
            Framework4Unity.Instance.sdkInterface.ExitGame("plugin");
        }
    }

    /// <summary>
    /// Positions are initialized before the configs load, and the network starts only after the
    /// configs are in place.
    /// </summary>
    public void StartGame()
    {
        Position.Init();
        LoadConfig();
        NetCenter.inst.Start();

        long freeSpace = Framework4Unity.Instance.sdkInterface.GetDeviceAvailableSpace();
        // Converts bytes to megabytes with two integer divisions; for example, 5,368,709,120 bytes
        // becomes 5120.
        freeSpace = freeSpace / 1024 / 1024; //转换成MB
        BI.Inst.ReportBi(120221, "FreeSpace", freeSpace);
    }

    private void LoadConfig()
    {
        Config.Init();
        FishType.Init();
        Path.Init();
        Track.Init();
        // Set only after all four tables have been initialized, so readers can treat it as the
        // sign that configuration is ready.
        loadConfigFlag = true;
    }
}
}
