/*
 * A startup state that asks the web server whether a newer app build exists, stores the answer on
 * FsmManager, and then moves on to FsmResourceInit. OnEnter runs the request as a coroutine on
 * UniSingleton. Both the error path and the normal path end in the same transition, so this check
 * never holds up resource setup.
 */
using Fish;
using Newtonsoft.Json.Linq;
using System.Collections;
using UniFramework.Machine;
using UniFramework.Singleton;
using UnityEngine.Networking;

/// <summary>
/// 应用程序初始化
/// </summary>
public class FsmApplicationInit : IStateNode
{
    public string Name { private set; get; } = "FsmApplicationInit";

    public void OnCreate(StateMachine machine)
    {
    }
    public void OnEnter()
    {
        ResourceEventDispatcher.SendStepsChangeMsg(EResourceStates.ApplicationInit);

        UniSingleton.StartCoroutine(RequestWebServer());
    }

    public void OnExit()
    {
    }

    public void OnUpdate()
    {
    }

    
    IEnumerator RequestWebServer()
    {
        var parms = new System.Collections.Generic.SortedDictionary<string, string>();
        parms.Add("clientId", Global.clientId);
        string urlParams = Utils.GetUrlParams(parms);
        string url = $"{Global.srvUrl}fish3d/api/hall/u3d_app_store?{urlParams}";

        var download = new WebPostRequest(url);
        download.SendRequest("null", 30);
        yield return download;
        // A failed request skips the store check and leaves FsmManager's app-update fields as they
        // were.
        if (download.HasError())
        {
            download.Dispose();

            FsmManager.Instance.Transition("FsmResourceInit");

            yield break;
        }

        var content = download.GetResponse();
        download.Dispose();

        JObject matchJson = JObject.Parse(content);
        // Fields are read only when code is present and equal to 0. isForce is optional, and
        // ForceInstall keeps its earlier value when it is absent.
        if (matchJson["code"] != null && (int)matchJson["code"] == 0)
        {
            FsmManager.Instance.AppURL = (string)matchJson["appStoreUrl"];
            FsmManager.Instance.FoundNewApp = (bool)matchJson["isGotoAppStore"];

            if (matchJson["isForce"] != null)
                FsmManager.Instance.ForceInstall = (bool)matchJson["isForce"];
        }

        FsmManager.Instance.Transition("FsmResourceInit");
    }
}
