/*
 * The first step of the update flow. It reads the server address, the CDN address and the pinned
 * package versions from the SDK interface into Global, initializes ResourceWindow, and then moves
 * to FsmResourceInit. An empty server or CDN value from the SDK is logged and leaves the matching
 * Global fields untouched.
 */
using Fish;
using System.Text.RegularExpressions;
using UniFramework.Machine;
using UnityEngine;

/// <summary>
/// 准备更新
/// </summary>
public class FsmPrepare : IStateNode
{
    public string Name { private set; get; } = "FsmPrepare";

    public void OnCreate(StateMachine machine)
    {
    }
    public void OnEnter()
    {
        // 获取服务器地址
        var serverUrl = Framework4Unity.Instance.sdkInterface.GetServerUrl();
        if(!string.IsNullOrEmpty(serverUrl))
        {
            GameLogger.Info("SER Tools : server url = " + serverUrl);
            Global.serverUrl = serverUrl;
        }
        else
        {
            GameLogger.Info("SER Tools : server url group is null or empty");
        }

        // 获取CDN下载地址
        var cdnUrl = Framework4Unity.Instance.sdkInterface.GetCdnUrl();
        if (!string.IsNullOrEmpty(cdnUrl))
        {
            // The greedy .* makes group 1 everything up to the slash before the segment that comes
            // just ahead of the platform name, and group 2 is that segment, which becomes cdnVer.
            // For a URL ending in /res/v3/ios/, group 1 ends with res/ and group 2 is v3. The
            // scheme must be http or https for any match.
            var regex = new Regex(@"(https?://.*/)([^/]+)/(android|ios|mac|windows|openharmony)/?");
            var matchs = regex.Matches(cdnUrl);
            if (matchs.Count > 0)
            {
                Global.cdnUrl1 = matchs[0].Groups[1].ToString();
                // Both CDN slots receive the same base URL.
                Global.cdnUrl2 = matchs[0].Groups[1].ToString();
                Global.cdnVer = matchs[0].Groups[2].ToString();

                GameLogger.Info("CDN Tools : cdn url = " + Global.cdnUrl1);
                GameLogger.Info("CDN Tools : cdn ver = " + Global.cdnVer);
            }
            else
            {
                GameLogger.LogError("CDN Tools : cdn url format error : " + cdnUrl);
            }
        }
        else
        {
            GameLogger.Info("CDN Tools : cdn url group is null or empty");
        }

        // 指定资源包下载基础版本
        Global.fishResourceVer = Framework4Unity.Instance.sdkInterface.GetFishPackageVersion();
        Global.baseResourceVer = Framework4Unity.Instance.sdkInterface.GetBasePackageVersion();
        // The package versions are stored as returned even when empty, and are only logged when
        // they are not empty.
        if (!string.IsNullOrEmpty(Global.fishResourceVer)) 
        {
            GameLogger.Info("CDN Tools : fish resource ver = " + Global.fishResourceVer);
        }
        if(!string.IsNullOrEmpty(Global.baseResourceVer))
        {
            GameLogger.Info("CDN Tools : base resource ver = " + Global.baseResourceVer);
        }

        // 初始化资源更新窗口
        ResourceWindow.Instance.Initialize();

        // 切换到下一个流程节点
        FsmManager.Instance.Transition("FsmResourceInit");
    }
    public void OnExit()
    {
    }
    public void OnUpdate()
    {
    }
}
