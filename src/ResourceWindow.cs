/*
 * Drives the boot loading screen while resources are checked, downloaded, merged and imported.
 * Initialize resolves the landscape or portrait layout and loads the language table unless
 * GameReload._reloading is set. It then routes resource event messages to OnHandleEvent, which
 * updates the tips text, progress slider and gift node. For failures it opens a message box whose
 * confirm callback hands an EResourceOperation to the FsmManager singleton. FoundNewApp shows an
 * update prompt built by the ShowForceUpdateWindow coroutine. ResourceWindowHelper keeps the
 * static text table these lookups share, and BatteryDisplay separately draws battery figures
 * sampled about once a second.
 */
using Fish;
using GamePlugin;
using System.Collections;
using System.Collections.Generic;
using UniFramework.Event;
using UniFramework.Singleton;
using UnityEngine;
using UnityEngine.UI;
using YooAsset;

public class ResourceWindow : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened window wins; nothing here clears it on
    /// destroy.
    /// </summary>
    public static ResourceWindow Instance;

    // 缓存数据
    private bool _froceUpdate;// 是否强制更新
    /// <summary>
    /// The URL and the force flag declared above are copied from FoundNewApp. They are read when
    /// the update prompt is built and when its jump button is clicked.
    /// </summary>
    private string _installURL;// 安装路径
    /// <summary>
    /// Instantiated once on first demand and then reused, so later prompts only reactivate it.
    /// </summary>
    private GameObject _updateObj;

    // 补丁窗口相关变量
    private GameObject _bootRoot;
    /// <summary>
    /// These references are re-resolved by every SetUI call and point into whichever layout matches
    /// the current orientation.
    /// </summary>
    private GameObject _bootInfoRoot;
    private GameObject _bootSliderRoot;
    Text _bootTips;
    Text _progress;
    Slider _bootSlider;
    /// <summary>
    /// Holds every listener added in Initialize so that OnDestroy can remove them together.
    /// </summary>
    private readonly EventGroup _eventGroup = new EventGroup();
    /// <summary>
    /// SetUI hides it, and only the MergeFiles and ImportFiles states show it.
    /// </summary>
    GameObject _giftObj;

    void Awake()
    {
        Instance = this;
    }
    void OnDestroy()
    {
        // Only the message listeners go here; the CANVAS_CHANGE listener is removed separately in
        // OnDisable.
        _eventGroup.RemoveAllListener();
    }

    private void OnEnable()
    {
        // Pairing Listen here with Ignore in OnDisable keeps a disabled window from reacting to
        // canvas changes.
        EventCenter.Listen("CANVAS_CHANGE", OnCanvasChange);
    }

    private void OnDisable()
    {
        EventCenter.Ignore("CANVAS_CHANGE", OnCanvasChange);
    }
    public void OnCanvasChange(object[] arr)
    {
        // SetUI always hides the slider, so its visibility is saved first and restored after the
        // new layout is resolved. Only visibility carries over: the texts come back empty and the
        // new slider keeps its own value.
        bool activeSelf = _bootSliderRoot != null && _bootSliderRoot.activeSelf;

        SetUI();

        _bootSliderRoot?.gameObject.SetActive(activeSelf);
    }

    private void SetUI()
    {
        // Equal width and height counts as portrait.
        bool isLandscape = Screen.width > Screen.height;

        // 补丁窗口相关变量
        _bootRoot = isLandscape ? transform.BFSearch("bootLoading").gameObject : transform.BFSearch("bootLoadingPortrait").gameObject;
        _bootRoot.SetActive(true);
        _bootInfoRoot = _bootRoot.transform.Find("bootInfo").gameObject;
        _bootSliderRoot = _bootRoot.transform.Find("bootSlider").gameObject;
        // Stays hidden until a download, merge or import state shows it.
        _bootSliderRoot.SetActive(false);
        _bootTips = _bootInfoRoot.transform.Find("tips").GetComponent<Text>();
        _bootTips.text = string.Empty;
        _progress = _bootSliderRoot.transform.Find("progress").GetComponent<Text>();
        _progress.text = string.Empty;
        _bootSlider = _bootSliderRoot.GetComponent<Slider>();

        //礼物
        _giftObj = transform.BFSearch("gift_node").gameObject;
        _giftObj.SetActive(false);
    }


    public void Initialize()
    {
        SetUI();

        // When NativeInterface.isVELNEZO() returns true, the isbn/line3 label under bootInfo gets
        // a fixed string. It goes to a TextMeshProUGUI if the node has one, otherwise to a legacy
        // Text.
        if (NativeInterface.isVELNEZO())
        {
            Debug.Log("[ResourceWindow]using isbn velnezo");
            var obj = _bootInfoRoot.transform.Find("isbn/line3");
            var mp = obj.gameObject.GetComponent<TMPro.TextMeshProUGUI>();
            if (mp != null)
            {
                mp.text = "©Example Author　游戏著作权人：示例科技有限公司　出版单位：示例电子出版社";
                Debug.Log("[ResourceWindow]Set VELNEZO textMeshPro");
            }
            else
            {
                obj.gameObject.GetComponent<Text>().text = "©Example Author　游戏著作权人：示例科技有限公司　出版单位：示例电子出版社";
                Debug.Log("[ResourceWindow]Set VELNEZO text");
            }
        }
        // InitLang clears and rebuilds the static table; during a reload it is skipped, so the
        // table is left as it is.
        if (!GameReload._reloading)
            ResourceWindowHelper.InitLang();

        // OnHandleEvent has a branch for each of these 18 message types. Any new type needs both a
        // listener here and a branch there, or it reaches the NotImplementedException.
        _eventGroup.AddListener<ResourceEventMessageDefine.StatesChange>(OnHandleEvent);
        _eventGroup.AddListener<ResourceEventMessageDefine.ManifestUpdateSteps>(OnHandleEvent);
        _eventGroup.AddListener<ResourceEventMessageDefine.FoundNewApp>(OnHandleEvent);
        _eventGroup.AddListener<ResourceEventMessageDefine.FoundUpdateFiles>(OnHandleEvent);
        _eventGroup.AddListener<ResourceEventMessageDefine.DownloadProgress>(OnHandleEvent);
        _eventGroup.AddListener<ResourceEventMessageDefine.ClearCacheProgress>(OnHandleEvent);
        _eventGroup.AddListener<ResourceEventMessageDefine.ResourceInitFailed>(OnHandleEvent);
        _eventGroup.AddListener<ResourceEventMessageDefine.ManifestUpdateFailed>(OnHandleEvent);
        _eventGroup.AddListener<ResourceEventMessageDefine.WebFileDownloadFailed>(OnHandleEvent);
        _eventGroup.AddListener<ResourceEventMessageDefine.LowStorageSpace>(OnHandleEvent);
        _eventGroup.AddListener<ResourceEventMessageDefine.FoundDiffFiles>(OnHandleEvent);
        _eventGroup.AddListener<ResourceEventMessageDefine.ParseDiffDataFailed>(OnHandleEvent);
        _eventGroup.AddListener<ResourceEventMessageDefine.QueryDiffDataFailed>(OnHandleEvent);
        _eventGroup.AddListener<ResourceEventMessageDefine.DiffConfigDownloadFailed>(OnHandleEvent);
        _eventGroup.AddListener<ResourceEventMessageDefine.DiffZipDownloadFailed>(OnHandleEvent);
        _eventGroup.AddListener<ResourceEventMessageDefine.DiffDownloadProgress>(OnHandleEvent);
        _eventGroup.AddListener<ResourceEventMessageDefine.MergeProgress>(OnHandleEvent);
        _eventGroup.AddListener<ResourceEventMessageDefine.ImportProgress>(OnHandleEvent);
    }

    /// <summary>
    /// Dispatches by type test and uses the references cached by SetUI, so Initialize must have run
    /// before any message arrives.
    /// </summary>
    private void OnHandleEvent(IEventMessage msg)
    {
        // Each state sets the tips text from the language entry named after it. Download, merge
        // and import states also show the slider and reset it to 0.
        if (msg is ResourceEventMessageDefine.StatesChange)
        {
            var ms = msg as ResourceEventMessageDefine.StatesChange;
            GameLogger.Info($"Update state change：{ms.CurrentStates}");
            // The state name is also passed as a string to BI.Inst.ReportBi.
            BI.Inst.ReportBi("boot_state_info", "proj_param01", ms.CurrentStates.ToString());
            if (ms.CurrentStates == EResourceStates.ApplicationInit)
            {
                _bootTips.text = ResourceWindowHelper.GetLang("ApplicationInit");
            }
            else if (ms.CurrentStates == EResourceStates.ResourceInit)
            {
                _bootTips.text = ResourceWindowHelper.GetLang("ResourceInit");
            }
            else if (ms.CurrentStates == EResourceStates.ResourceManifest)
            {
                _bootTips.text = ResourceWindowHelper.GetLang("ResourceManifest");
            }
            else if (ms.CurrentStates == EResourceStates.CheckAppVersion)
            {
                _bootTips.text = ResourceWindowHelper.GetLang("CheckAppVersion");
            }
            else if (ms.CurrentStates == EResourceStates.CreateDownloader)
            {
                _bootTips.text = ResourceWindowHelper.GetLang("CreateDownloader");
            }
            else if (ms.CurrentStates == EResourceStates.DownloadWebFiles)
            {
                _bootSliderRoot.SetActive(true);
                _bootSlider.value = 0f;
                _bootTips.text = ResourceWindowHelper.GetLang("DownloadWebFiles");
            }
            else if (ms.CurrentStates == EResourceStates.ClearUnusedFiles)
            {
                _bootTips.text = ResourceWindowHelper.GetLang("ClearUnusedFiles");
            }
            else if (ms.CurrentStates == EResourceStates.StartGame)
            {
                _bootTips.text = ResourceWindowHelper.GetLang("StartGame");
            }
            else if (ms.CurrentStates == EResourceStates.QueryDiffData)
            {
                _bootTips.text = ResourceWindowHelper.GetLang("QueryDiffData");
            }
            else if (ms.CurrentStates == EResourceStates.DownloadDiffConfig)
            {
                _bootSliderRoot.SetActive(true);
                _bootSlider.value = 0f;
                _bootTips.text = ResourceWindowHelper.GetLang("DownloadDiffConfig");
            }
            else if (ms.CurrentStates == EResourceStates.DownloadDiffZip)
            {
                _bootSliderRoot.SetActive(true);
                _bootSlider.value = 0f;
                _bootTips.text = ResourceWindowHelper.GetLang("DownloadDiffZip");
            }
            else if (ms.CurrentStates == EResourceStates.MergeFiles)
            {
                _bootSliderRoot.SetActive(true);
                _bootSlider.value = 0f;
                _bootTips.text = ResourceWindowHelper.GetLang("MergeFiles");

                // No branch here hides the gift node again, not even MergeDone; only SetUI does.
                _giftObj.SetActive(true);
            }
            else if (ms.CurrentStates == EResourceStates.ImportFiles)
            {
                _bootSliderRoot.SetActive(true);
                _bootSlider.value = 0f;
                _bootTips.text = ResourceWindowHelper.GetLang("ImportFiles");

                _giftObj.SetActive(true);
            }
            else if (ms.CurrentStates == EResourceStates.MergeDone)
            {
                // MergeDone hides the slider and leaves the gift node as it is.
                _bootSliderRoot.SetActive(false);
                _bootTips.text = ResourceWindowHelper.GetLang("MergeDone");
            }
            else
            {
                // Unhandled states are only logged, unlike unhandled message types, which throw.
                Debug.LogError($"{ms.CurrentStates}");
            }
        }
        else if (msg is ResourceEventMessageDefine.LowStorageSpace)
        {
            // Confirming re-enters this handler with the same message, so the box reopens after
            // each confirm. No operation is sent to FsmManager.
            ResMessageBoxMgr.ShowMessageBox(ResourceWindowHelper.GetLang("LowStorageSpace"), transform, () => { OnHandleEvent(msg); });
        }
        else if (msg is ResourceEventMessageDefine.ManifestUpdateSteps)
        {
            var ms = msg as ResourceEventMessageDefine.ManifestUpdateSteps;
            BI.Inst.ReportBi(124003, "proj_param01", $"steps{ms.Steps}");
            _bootTips.text = ResourceWindowHelper.GetLang("ManifestUpdateSteps", ms.Steps);
        }
        else if (msg is ResourceEventMessageDefine.FoundNewApp)
        {
            var ms = msg as ResourceEventMessageDefine.FoundNewApp;
            GameLogger.Info($"发现了新的APP：{ms.ForceInstall} URL：{ms.InstallURL}");
            _froceUpdate = ms.ForceInstall;
            _installURL = ms.InstallURL;
            // Passing false shows the prompt without the half-second delay.
            StartCoroutine(ShowForceUpdateWindow(false));
        }
        else if (msg is ResourceEventMessageDefine.FoundUpdateFiles)
        {
            // Found update files start downloading at once, with no confirmation box.
            SingletonInstance<FsmManager>.Instance.HandleOperation(EResourceOperation.BeginDownloadWebFiles);
        }
        else if (msg is ResourceEventMessageDefine.DownloadProgress)
        {
            var ms = msg as ResourceEventMessageDefine.DownloadProgress;
            // Both sizes are in bytes, so the slider gets a 0–1 fraction.
            _bootSlider.value = (float)ms.CurrentDownloadSizeBytes / ms.TotalDownloadSizeBytes;
            // Rounds up to whole megabytes. For example, 1,500,000 bytes gives 2,548,575 /
            // 1,048,576 = 2, and exactly 1,048,576 bytes gives 1.
            long size = (ms.TotalDownloadSizeBytes + 1048576L - 1) / 1048576L;
            _bootTips.text = ResourceWindowHelper.GetLang("DownloadProgress", size);
            _progress.text = $"{ms.CurrentDownloadSizeBytes}/{ms.TotalDownloadSizeBytes}";
        }
        else if (msg is ResourceEventMessageDefine.ClearCacheProgress)
        {
            var ms = msg as ResourceEventMessageDefine.ClearCacheProgress;
            // Reuses the StartGame text with the reported Progress appended as a percentage, shown
            // unscaled.
            _bootTips.text = ResourceWindowHelper.GetLang("StartGame") + $" ({ms.Progress}%)";
        }
        else if (msg is ResourceEventMessageDefine.ResourceInitFailed)
        {
            // Each failure branch below follows the same pattern. It shows a localized message
            // box, and confirming sends a Try… operation to FsmManager to retry the failed step.
            ResMessageBoxMgr.ShowMessageBox(ResourceWindowHelper.GetLang("ResourceInitFailed"), transform, () =>
            {
                SingletonInstance<FsmManager>.Instance.HandleOperation(EResourceOperation.TryInitResource);
            });
        }
        else if (msg is ResourceEventMessageDefine.ManifestUpdateFailed)
        {
            GameLogger.LogWarning("请求游戏资源清单失败，请检查网络状态");
            ResMessageBoxMgr.ShowMessageBox(ResourceWindowHelper.GetLang("ManifestUpdateFailed"), transform, () =>
            {
                SingletonInstance<FsmManager>.Instance.HandleOperation(EResourceOperation.TryUpdateManifest);
            });
        }
        else if (msg is ResourceEventMessageDefine.WebFileDownloadFailed)
        {
            var ms = msg as ResourceEventMessageDefine.WebFileDownloadFailed;
            GameLogger.LogWarning($"文件下载失败 : {ms.Name}");
            ResMessageBoxMgr.ShowMessageBox(ResourceWindowHelper.GetLang("WebFileDownloadFailed"), transform, () =>
            {
                SingletonInstance<FsmManager>.Instance.HandleOperation(EResourceOperation.TryDownloadWebFiles);
            });
        }
        else if (msg is ResourceEventMessageDefine.FoundDiffFiles)
        {
            SingletonInstance<FsmManager>.Instance.HandleOperation(EResourceOperation.BeginDownloadDiffFiles);
        }
        else if (msg is ResourceEventMessageDefine.ParseDiffDataFailed)
        {
            ResMessageBoxMgr.ShowMessageBox(ResourceWindowHelper.GetLang("ParseDiffDataFailed"), transform, () =>
            {
                // A diff-data parse failure does not retry the parse; it falls back to downloading
                // the web files.
                SingletonInstance<FsmManager>.Instance.HandleOperation(EResourceOperation.TryDownloadWebFiles);
            });
        }
        else if (msg is ResourceEventMessageDefine.QueryDiffDataFailed)
        {
            ResMessageBoxMgr.ShowMessageBox(ResourceWindowHelper.GetLang("QueryDiffDataFailed"), transform, () =>
            {
                SingletonInstance<FsmManager>.Instance.HandleOperation(EResourceOperation.TryQueryDiffData);
            });
        }
        else if (msg is ResourceEventMessageDefine.DiffConfigDownloadFailed)
        {
            ResMessageBoxMgr.ShowMessageBox(ResourceWindowHelper.GetLang("DiffConfigDownloadFailed"), transform, () =>
            {
                SingletonInstance<FsmManager>.Instance.HandleOperation(EResourceOperation.TryDownloadDiffConfigFile);
            });
        }
        else if (msg is ResourceEventMessageDefine.DiffZipDownloadFailed)
        {
            ResMessageBoxMgr.ShowMessageBox(ResourceWindowHelper.GetLang("DiffZipDownloadFailed"), transform, () =>
            {
                SingletonInstance<FsmManager>.Instance.HandleOperation(EResourceOperation.TryDownloadDiffZipFile);
            });
        }
        else if (msg is ResourceEventMessageDefine.DiffDownloadProgress)
        {
            var ms = msg as ResourceEventMessageDefine.DiffDownloadProgress;
            // Same arithmetic as the web-file download branch, applied to the diff package's byte
            // counts.
            _bootSlider.value = (float)ms.CurrentDownloadBytes / ms.TotalDownloadBytes;
            long size = (ms.TotalDownloadBytes + 1048576L - 1) / 1048576L;
            _bootTips.text = ResourceWindowHelper.GetLang("DownloadProgress", size);
            _progress.text = $"{ms.CurrentDownloadBytes}/{ms.TotalDownloadBytes}";
        }
        else if (msg is ResourceEventMessageDefine.MergeProgress)
        {
            var ms = msg as ResourceEventMessageDefine.MergeProgress;
            // Progress is used directly as the slider value and multiplied by 100 for the label,
            // so it is a 0–1 fraction. For example, 0.4567 becomes "45.7".
            _bootSlider.value = ms.Progress;
            string percent = (ms.Progress * 100).ToString("f1");
            _bootTips.text = $"{ResourceWindowHelper.GetLang("MergeFiles")}" + " (" + percent + "%)";
            _progress.text = string.Empty;
        }
        else if (msg is ResourceEventMessageDefine.ImportProgress)
        {
            var ms = msg as ResourceEventMessageDefine.ImportProgress;
            float processPercent = 0;
            // When TotalCount is 0, the slider is left untouched and the label reads 0.0%.
            // Otherwise, 3 of 8 gives 0.375 on the slider and "37.5%" in the text.
            if (ms.TotalCount > 0)
            {
                processPercent = (float)ms.CurrentCount / ms.TotalCount;
                _bootSlider.value = processPercent;
                processPercent *= 100;
            }
            _bootTips.text = ResourceWindowHelper.GetLang("ImportFiles") + $" ({processPercent:f1}%)";
            _progress.text = string.Empty;
        }
        else
        {
            throw new System.NotImplementedException($"{msg.GetType()}");
        }
    }

    /// <summary>
    /// The prompt is built only on the first call. If the asset fails to load, a fresh coroutine
    /// without delay is started and this one ends, so loading is retried until it succeeds. Later
    /// calls just reactivate the existing prompt.
    /// </summary>
    IEnumerator ShowForceUpdateWindow(bool delayShow)
    {
        if (delayShow)
            yield return new WaitForSeconds(0.5f);
        //显示窗口
        if (_updateObj == null)
        {
            var package = YooAssets.GetPackage(Game.FishPackageName);
            var handle = package.LoadAssetAsync<GameObject>("Assets/GameRes/UIPanel/Prefab/update/update_main");
            yield return handle;
            if (handle.AssetObject == null)
            {
                StartCoroutine(ShowForceUpdateWindow(false));
                yield break;
            }
            _updateObj = handle.InstantiateSync();
            _updateObj.transform.SetParent(transform, false);
            _updateObj.transform.BFSearch<Button>("jump").onClick.AddListener(OnClickUpdate);
            var btn_close = _updateObj.transform.BFSearch<Button>("close");
            btn_close.onClick.AddListener(OnClickClose);
            // The close button's visibility is fixed from the force flag when the prompt is built.
            // A later FoundNewApp with a different flag does not change it.
            btn_close.gameObject.SetActive(!_froceUpdate);
            BI.Inst.ReportBi("FIND_NEW_APP_SHOW");
        }
        if (_updateObj != null)
        {
            _updateObj.SetActive(true);
        }
    }

    void OnClickUpdate()
    {
        BI.Inst.ReportBi("FIND_NEW_APP_UPDATE");
        // The coroutine runs until its 0.5 s wait, and then the prompt is hidden below. When the
        // wait ends, the coroutine reactivates the prompt, so it reappears half a second after the
        // URL is opened.
        StartCoroutine(ShowForceUpdateWindow(true));
        NativeInterface.Instance.OpenUrl(_installURL);
        _updateObj.SetActive(false);
    }
    void OnClickClose()
    {
        BI.Inst.ReportBi("FIND_NEW_APP_CLOSE");
        // Closing the prompt continues the boot flow with the diff-data query.
        SingletonInstance<FsmManager>.Instance.HandleOperation(EResourceOperation.TryQueryDiffData);
        _updateObj.SetActive(false);
    }
}

#region

public static class ResourceWindowHelper
{
    /// <summary>
    /// The constructor takes cn, tw, en, in the same order as the columns that InitLang reads.
    /// </summary>
    public class LangeTable
    {
        public string CN { get; private set; }
        public string EN { get; private set; }
        public string TW { get; private set; }

        public LangeTable(string cn, string tw, string en)
        {
            CN = cn;
            EN = en;
            TW = tw;
        }
    }

    /// <summary>
    /// Static and shared by all lookups; 100 is only the initial capacity.
    /// </summary>
    public static Dictionary<string, LangeTable> _tables = new Dictionary<string, LangeTable>(100);
    public static void InitLang()
    {
        _tables.Clear();
        // Loads the BootLang TextAsset through Resources. Removing "\r" lets files with CRLF line
        // endings split cleanly on "\n".
        var str = Resources.Load<TextAsset>("BootLang").text;
        string[] lines = str.Replace("\r", "").Split('\n');
        // Starts at index 2, so the first two lines are treated as headers and never read.
        for (int i = 2; i < lines.Length; i++)
        {
            var line = lines[i];
            if (string.IsNullOrEmpty(line))
                continue;

            // Each non-empty row needs at least four tab-separated columns: key, CN, TW, EN. A
            // repeated key makes Dictionary.Add throw.
            string[] divs = line.Split('\t');
            string key = divs[0];
            string cn = divs[1];
            string tw = divs[2];
            string en = divs[3];

            var lt = new LangeTable(cn, tw, en);
            _tables.Add(key, lt);
        }
    }
    public static string GetLang(string key)
    {
        if (_tables.TryGetValue(key, out var lt))
        {
            // Any Global.lang value other than "EN" or "TW" falls back to the CN text.
            if (Global.lang == "EN")
                return lt.EN;
            else if (Global.lang == "TW")
                return lt.TW;
            else
                return lt.CN;
        }
        else
        {
            Debug.LogError($"Not found boot lang config key : {key}");
            // A missing key shows the key itself on screen, while the formatting overload below
            // returns an empty string instead.
            return key;
        }
    }
    public static string GetLang(string key, object arg0)
    {
        if (_tables.TryGetValue(key, out var lt))
        {
            if (Global.lang == "EN")
                return string.Format(lt.EN, arg0);
            else if (Global.lang == "TW")
                return string.Format(lt.TW, arg0);
            else
                return string.Format(lt.CN, arg0);
        }
        else
        {
            Debug.LogError($"Not found boot lang config key : {key}");
            return string.Empty;
        }
    }
}

#endregion

public class BatteryDisplay : MonoBehaviour
{
    /// <summary>
    /// e holds the last sampled current and t the time of that sample.
    /// </summary>
    float e = 0, t = 0;
    void OnGUI()
    {
        GUILayout.Label(string.Format($"<size=80>电池总容量{AndroidBattery.TotalCapacity}毫安, 电压{AndroidBattery.Voltage}伏</size>"));
        // Power is the sampled current times the voltage, truncated to int. Play time is total
        // capacity divided by the sampled current, formatted to two decimals.
        GUILayout.Label(string.Format($"<size=80>实时电流{e}毫安, 实时功率{(int)(e * AndroidBattery.Voltage)}, 满电量能玩{(AndroidBattery.TotalCapacity / e).ToString("f2")}小时</size>"));
    }
    private void Update()
    {
        // Samples the current only once more than a second has passed since the last sample.
        // Because t starts at 0, the first sample comes after Time.time passes 1.
        if (Time.time - t > 1)
        {
            t = Time.time;
            e = AndroidBattery.Electricity;
        }
    }
}
