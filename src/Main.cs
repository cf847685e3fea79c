/*
 * Boots the client from the start scene. Awake runs the app helper init and adds the store
 * component only for a fixed set of channel names. The Start coroutine then loads the loading
 * panel, notice tip and loading view prefabs one after another, loads scene objects and player
 * config, attaches the manager and interface components and finally calls
 * GameMgr.Instance.Startup. The prefabs are parented under UI layers found by fixed paths. Two
 * further coroutines wait on a privacy update window and download a text file, and a certificate
 * handler accepts a certificate only when a chain can be built for it.
 */
using DDZ.UI;
using System.Collections;
using UnityEngine;
using QFramework;
using UnityEngine.Networking;
using System;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using DDZ.Bridge;
using System.Collections.Generic;
using DDZ.AssetBundles;
using DDZ;
using EvmeTia;

public  class Main : MonoBehaviour
{

    const string loadingpanelPrefabPath = "UI/Prefabs/View/loading/LoadingPanel.prefab";
    const string noticeTipPrefabPath = "UI/Prefabs/Common/UINoticeTip.prefab";
    const string loadingViewPrefabPath = "UI/Prefabs/View/LoadingTip.prefab";

    public IOSStoreUp storeUp;

    const string UserPirvateVersionUrl = "https://agreement.example/version.json";

    private int initYooAssetsError = 0;

    void Awake()
    {
        DDZGameAsHelper.InitMain();

        string channelName = AppInfoManager.Instance.GetChannelName();
        if ("OPPO" == channelName|| "VIVO" == channelName || "HUAWEI" == channelName
        || "XIAOMI" == channelName || "SANLIULING" == channelName || "YINGYONGBAO" == channelName || "SSJJ"== channelName)
        {
            // For any other channel name storeUp stays null.
            storeUp = gameObject.AddComponent<IOSStoreUp>();
        }
    }

    IEnumerator  Start()
    {
        QDebug.LogError("=====>Main.cs Start");
        GAManager.Instance.track("EnterGame");

        // Each yield finishes its step before the next begins; a failed prefab load only logs and
        // ends that coroutine, so Start still goes on to the later steps.
        yield return InitLoadingPrefab();
        yield return InitNoticeTipPrefab();
        yield return InitLoadingViewPrefab();


        yield return ScenesMgr.Instance.getAllGameObj(this.transform);
        yield return PlayerConfigDataMgr.Instance.StartLoadConfig();

        gameObject.AddComponent<SoundMgr>();
        gameObject.AddComponent<EvmeTia.LORSANEXManager>();
        gameObject.AddComponent<EvmeTia.HallInterface>();
        gameObject.AddComponent<EvmeTia.AdInterface>();
        gameObject.AddComponent<EvmeTia.NativeInterface>();
        gameObject.AddComponent<EvmeTia.SurveyInterface>();

        // Runs only after every component above has been attached.
        GameMgr.Instance.Startup();
    }

    IEnumerator InitLoadingPrefab()
    {
        var loader = AssetBundleManager.Instance.LoadAssetAsync(loadingpanelPrefabPath, typeof(GameObject));
        yield return loader;
        var loadingpanelPrefab = loader.asset as GameObject;
       
        if (loadingpanelPrefab == null)
        {
            QDebug.Log("loadingpanelPrefabPath noticeTipPrefab err : "+ loadingpanelPrefabPath);
            yield break;
        }
        // This panel goes under SceneLayer and gets a Loadingpanel component, while the other two
        // prefabs go under LuanchLayer.
        var loadingpanelobj= InstantiateLoadingGameObject(loadingpanelPrefab);


        loadingpanelobj.SetActive(true);
        loader.Dispose();
    }

    IEnumerator InitNoticeTipPrefab()
    {
        var loader = AssetBundleManager.Instance.LoadAssetAsync(noticeTipPrefabPath, typeof(GameObject));
        yield return loader;
        var noticeTipPrefab = loader.asset as GameObject;
        loader.Dispose();
        if (noticeTipPrefab == null)
        {
            QDebug.Log("LoadAssetAsync noticeTipPrefab err : "+ noticeTipPrefabPath);
            yield break;
        }
        GameObject obj = InstantiateGameObject(noticeTipPrefab);
        UINoticeTip.Instance.UIGameObject = obj;
    }
    IEnumerator InitLoadingViewPrefab()
    {
        var loader = AssetBundleManager.Instance.LoadAssetAsync(loadingViewPrefabPath, typeof(GameObject));
        yield return loader;
        var noticeTipPrefab = loader.asset as GameObject;
        loader.Dispose();
        if (noticeTipPrefab == null)
        {
            QDebug.Log("LoadAssetAsync noticeTipPrefab err : "+ loadingViewPrefabPath);
            QDebug.LogError("没有加载进来loadingViewPrefab");
            yield break;
        }
        GameObject obj = InstantiateGameObject(noticeTipPrefab);
        UILoadingView.Instance.UIGameObject = obj;
        QDebug.LogError("加载进来loadingViewPrefab");
    }
    private GameObject InstantiateGameObject(GameObject prefab)
    {
        GameObject obj = GameObject.Instantiate(prefab);
        // GameObject.Find returns null when the path is missing, so this layer must already exist
        // when the prefabs load.
        GameObject canvasObj = GameObject.Find("GameStart/DDZUIManager/LuanchLayer");
        // SetParent keeps the world transform by default, so scale and position are reset below
        // and the zero offsets pin the edges to the anchors.
        obj.transform.SetParent(canvasObj.transform);
        var rectTransform = obj.GetComponent<RectTransform>();
        rectTransform.offsetMax = Vector2.zero;
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.localScale = Vector3.one;
        rectTransform.localPosition = Vector3.zero;
        return obj;
    }
    private GameObject InstantiateLoadingGameObject(GameObject prefab)
    {
        GameObject obj = GameObject.Instantiate(prefab);
        GameObject canvasObj = GameObject.Find("GameStart/DDZUIManager/SceneLayer");
        obj.transform.SetParent(canvasObj.transform);
        var rectTransform = obj.GetComponent<RectTransform>();
        rectTransform.offsetMax = Vector2.zero;
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.localScale = Vector3.one;
        rectTransform.localPosition = Vector3.zero;
        var tran = obj.transform;
        tran.gameObject.AddComponent<Loadingpanel>();
        return obj;
    }
    IEnumerator GetPrivaceVersion()
    {
        if (PrivaceUpdateMgr.Instance.IsUserProtocolUpdated())
        {
            DDZGAManagerBridge.Instance.track(INEventType.game, InEventStr.Funnel, "card1", "DDZMain", "card2", "UIPrivaceTip_Start");
            DDZUIMgr.Instance.OpenWindow<UIPrivaceUpdateTip>(null, null);
        }
        yield return null;
        // After one frame the coroutine yields each frame while the window is active, so a caller
        // yielding on it waits until the window closes; when no update is flagged nothing opens
        // and it ends after that frame.
        while (DDZUIMgr.Instance.GetWindowActive<UIPrivaceUpdateTip>() == true)
        {
            yield return null;
        }
    }

    IEnumerator DownJsonFile(string downlingUrl, Action<string> callback = null)
    {
        UnityWebRequest webRequest;
        webRequest = UnityWebRequest.Get(downlingUrl);
        // The timeout is in seconds.
        webRequest.timeout = 30;
        yield return webRequest.SendWebRequest();
        // Only network errors are checked here, so an HTTP error reply still takes the else branch
        // and its body reaches the callback; on a network error the callback is not called.
        if (webRequest.isNetworkError)
        {
            Debug.Log("webRequest Error:" + webRequest.error);
        }
        else
        {
            var data = webRequest.downloadHandler.data;
            if (callback != null)
            {
                callback(Encoding.UTF8.GetString(data));
            }
        }
    }
}

class DDZAcceptAllCertificates : CertificateHandler
{
    protected override bool ValidateCertificate(byte[] certificateData)
    {
        // Null or empty certificate data is refused before any parsing.
        if (certificateData == null || certificateData.Length == 0)
        {
            return false;
        }
        try
        {
            using (var certificate = new X509Certificate2(certificateData))
            using (var chain = new X509Chain())
            {
                // Building the chain with default policy gives the answer, and a parse failure
                // caught below also refuses the certificate.
                return chain.Build(certificate);
            }
        }
        catch (CryptographicException)
        {
            return false;
        }
    }
}
