/*
 * Creates, shows, hides and destroys the game's UI windows on a fixed set of named canvas layers
 * under one persistent root object. Each call looks up a registered UIWindow record by view type
 * in UGUIConfig, and that record's View, ViewScript, Active, IsLoading and IsCacha fields are the
 * state the open, close and destroy paths share. Opening either reuses an existing View or loads
 * the prefab through ResourceMgr, instantiates it, attaches the view script and then calls
 * ActivateWindow. Activating a scene-layer window sweeps most other layers through
 * CloseWindowByLayer and then clears shared resources, while other windows are reparented and
 * given a render layer.
 */
using QFramework;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Singleton that owns the UI root; Init must have run before any other member, because every
    /// lookup goes through the layers dictionary it fills.
    /// </summary>
    public class DDZUIMgr : MonoSingleton<DDZUIMgr>
    {

        public const string UIRootPath = "GameStart/DDZUIManager";
        public const string UICameraPath = "GameStart/DDZUIManager/UICamera";
        public const string UICameraPath2 = "GameStart/DDZUIManager/UICamera2";
        public const string EventSystemPath = "GameStart/DDZUIManager/EventSystem";
        public const int MaxOderPerWindow = 10;
        public static Vector2 Resolution = new Vector2(1336f, 752f);
        /// <summary>
        /// Canvas layers keyed by LayerVo.Name, filled once in Init; every window's View is
        /// parented under the entry for its Layer.Name.
        /// </summary>
        public Dictionary<string, UICanvasLayer> layers;
        private GameObject uiroot;
        private GameObject camera_go;
        private GameObject camera_go2;
        public Camera uicamera;
        public Camera uicamera2;
        /// <summary>
        /// Views scaled to zero on x by HideShowView, held until RevertShowView puts them back and
        /// empties the list.
        /// </summary>
        private List<UIBaseView> hideShowViewList=new List<UIBaseView>();
        /// <summary>
        /// View type of the scene-layer window activated most recently; ActivateWindow reads the
        /// previous value before overwriting it.
        /// </summary>
        private Type _lastScenceType;

        protected override void Init()
        {
            // Each layer is added once in this order; Dictionary.Add throws if two LayerVo entries
            // share a Name.
            layers = new Dictionary<string, UICanvasLayer>();
            uiroot = gameObject;
            camera_go = gameObject.transform.Find("UICamera").gameObject;
            camera_go2 = gameObject.transform.Find("UICamera2").gameObject;
            var uiSettings = UISettingMgr.Instance;
            uicamera = camera_go.GetComponent<Camera>();
            uicamera2 = camera_go2.GetComponent<Camera>();
            // The root survives scene loads, so the layers, the cameras and every cached window
            // live for the whole session.
            DontDestroyOnLoad(uiroot);
            layers.Add(UILayers.SceneLayer.Name, getLayerObj(UILayers.SceneLayer));
            layers.Add(UILayers.BackgroudLayer.Name, getLayerObj(UILayers.BackgroudLayer));
            layers.Add(UILayers.NormalLayer.Name, getLayerObj(UILayers.NormalLayer));
            layers.Add(UILayers.InfoLayer.Name, getLayerObj(UILayers.InfoLayer));
            layers.Add(UILayers.UPInfoLayer.Name, getLayerObj(UILayers.UPInfoLayer));
            layers.Add(UILayers.TipLayer.Name, getLayerObj(UILayers.TipLayer));
            layers.Add(UILayers.TopLayer.Name, getLayerObj(UILayers.TopLayer));
            layers.Add(UILayers.TopTipsLayer.Name, getLayerObj(UILayers.TopTipsLayer));
            layers.Add(UILayers.HightLayer.Name, getLayerObj(UILayers.HightLayer));
        }


        public Vector2 GetLayerSize()
        {
            // getLayerObj finds the existing SceneLayer child by name here, so no new object is
            // created; it only reapplies SetLayer before the size is read.
            var rectTrans = getLayerObj(UILayers.SceneLayer).gameObject.GetComponent<RectTransform>();
            return new Vector2(rectTrans.sizeDelta.x, rectTrans.sizeDelta.y);
        }

        /// <summary>
        /// Reuses a direct child of the root whose name matches the layer, or creates an empty one,
        /// then makes sure it has a UICanvasLayer configured from the LayerVo; cameraType is not
        /// read.
        /// </summary>
        private UICanvasLayer getLayerObj(LayerVo layervo, string cameraType = "")
        {
            Transform layer_transform = uiroot.transform.Find(layervo.Name);
            if (layer_transform == null)
            {
                GameObject tmpGameObject = new GameObject(layervo.Name);
                layer_transform = tmpGameObject.transform;
                layer_transform.parent = uiroot.transform;
            }
            UICanvasLayer layer = layer_transform.gameObject.TryAddComponent<UICanvasLayer>();
            layer.SetLayer(layervo);
            return layer;
        }

        /// <summary>
        /// 加载窗口
        /// </summary>
        /// <param name="opencallback"></param>
        /// <param name="curData"></param>
        public void OpenWindow(Type type, Action<UIBaseView> opencallback = null, UIBaseViewData curData = null)
        {
            // A null type only logs; the callback is not invoked on this path.
            if (type == null)
            {
                QDebug.LogError("传入Type为null");
                return;
            }
            UIWindow tmpuiwindow;
            Singleton<UGUIConfig>.Instance.UIWindowsConfig.TryGetValue(type, out tmpuiwindow);
            if (tmpuiwindow == null)
            {
                QDebug.LogError("窗口未注册，请检查UGUIConfig中位置是否正确");
                if (opencallback != null)
                    opencallback(null);
                return;
            }
            // While a load is in flight the call is dropped and its callback never runs, so only
            // the first caller's callback fires once the prefab arrives.
            if (tmpuiwindow.IsLoading)  // 小弹窗正在下载之中则不会启动协程进行加载打开
                return;
            // An already active window is handed back as is; curData is not applied on this path.
            if (tmpuiwindow.Active)
            {
                if (opencallback != null)
                    opencallback(tmpuiwindow.ViewScript);
                return;
            }
            StartCoroutine(InnerOpenWindow(tmpuiwindow, opencallback, curData));
        }

        /// <summary>
        /// 加载窗口
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="opencallback"></param>
        /// <param name="curData"></param>
        public void OpenWindow<T>(Action<UIBaseView> opencallback = null, UIBaseViewData curData = null) where T : UIBaseView
        {
            // Same flow as the Type overload, without the null check because typeof(T) cannot be
            // null.
            UIWindow tmpuiwindow;
            Singleton<UGUIConfig>.Instance.UIWindowsConfig.TryGetValue(typeof(T), out tmpuiwindow);
            if (tmpuiwindow == null)
            {
                QDebug.LogError("窗口未注册，请检查UGUIConfig中位置是否正确");
                if (opencallback != null)
                    opencallback(null);
                return;
            }
            if (tmpuiwindow.IsLoading)  // 小弹窗正在下载之中则不会启动协程进行加载打开
                return;
            if (tmpuiwindow.Active)
            {
                if (opencallback != null)
                    opencallback(tmpuiwindow.ViewScript);
                return;
            }
            StartCoroutine(InnerOpenWindow(tmpuiwindow, opencallback, curData));
        }

        /// <summary>
        /// Variant for callers that yield on it; the callback is not invoked when the type is
        /// unregistered, already active or loading. On first load the instantiate-and-activate step
        /// runs in a coroutine started from the load callback, so it is not part of the enumerator
        /// being awaited.
        /// </summary>
        public IEnumerator OpenWindowAsyn<T>(Action<UIBaseView> opencallback = null, UIBaseViewData curData = null) where T : UIBaseView
        {
            UIWindow tmpuiwindow;
            Singleton<UGUIConfig>.Instance.UIWindowsConfig.TryGetValue(typeof(T), out tmpuiwindow);
            if (tmpuiwindow == null)
            {
                QDebug.LogError("窗口未注册，请检查UGUIConfig中位置是否正确");
                yield break;
            }
            if (tmpuiwindow.Active || tmpuiwindow.IsLoading) yield break;
            yield return InnerOpenWindow(tmpuiwindow, opencallback, curData);
        }

        /// <summary>
        /// 带泛型的关闭
        /// ignoreSceneLayer=true 忽略关闭的是主界面
        /// ignoreSceneLayer=false 不忽略主界面关闭
        /// </summary>
        public void CloseWindow<T>(bool ignoreSceneLayer = true, System.Action callBack = null) where T : UIBaseView
        {
            // An unregistered type only logs and returns without invoking callBack.
            UIWindow tmpuiwindow;
            Singleton<UGUIConfig>.Instance.UIWindowsConfig.TryGetValue(typeof(T), out tmpuiwindow);
            if (tmpuiwindow == null)
            {
                QDebug.LogError(typeof(T).FullName + "窗口未注册，请检查UGUIConfig中位置是否正确");
                return;
            }
            if (!tmpuiwindow.Active)
            {
                if ((callBack != null))
                    callBack();
                return;
            }
            // With ignoreSceneLayer true a scene-layer window stays open, yet callBack still runs
            // as if it had closed.
            if (ignoreSceneLayer)
            {
                if (tmpuiwindow.Layer != UILayers.SceneLayer)
                    InnerCloseWindow(tmpuiwindow);
            }
            else
                InnerCloseWindow(tmpuiwindow);
            if ((callBack != null))
                callBack();
        }
        /// <loar>
        /// 这里小心非泛型加载
        /// </loar>
        public void CloseWindow(Type type, bool ignoreSceneLayer = true, System.Action callBack = null)
        {
            // Same rules as the generic CloseWindow, keyed by a runtime Type instead.
            UIWindow tmpuiwindow;
            Singleton<UGUIConfig>.Instance.UIWindowsConfig.TryGetValue(type, out tmpuiwindow);
            if (tmpuiwindow == null)
            {
                QDebug.LogError(type.FullName + "窗口未注册，请检查UGUIConfig中位置是否正确");
                return;
            }
            if (!tmpuiwindow.Active)
            {
                if ((callBack != null))
                    callBack();
                return;
            }
            if (ignoreSceneLayer)
            {
                if (tmpuiwindow.Layer != UILayers.SceneLayer)
                    InnerCloseWindow(tmpuiwindow);
            }
            else
                InnerCloseWindow(tmpuiwindow);
            if ((callBack != null))
                callBack();
        }

        /// <summary>
        /// Get the window.
        /// </summary>
        public T GetWindowView<T>() where T : UIBaseView
        {
            UIWindow tmpuiwindow;
            Singleton<UGUIConfig>.Instance.UIWindowsConfig.TryGetValue(typeof(T), out tmpuiwindow);
            if (tmpuiwindow == null)
            {
                QDebug.LogError("窗口未注册，请检查UGUIConfig中位置是否正确");
                return null;
            }
            // Checks only that the View object is active, not the Active flag, so a view activated
            // outside this manager is still returned.
            if (tmpuiwindow.View != null && tmpuiwindow.View.activeSelf)
            {
                return (T)tmpuiwindow.ViewScript;
            }
            return null;
        }
        public bool IsWindowOpening<T>() where T : UIBaseView
        {
            UIWindow tmpuiwindow;
            Singleton<UGUIConfig>.Instance.UIWindowsConfig.TryGetValue(typeof(T), out tmpuiwindow);
            if (tmpuiwindow == null)
            {
                QDebug.LogError("窗口未注册，请检查UGUIConfig中位置是否正确");
                return false;
            }
            // Counts a window that is still loading its prefab as opening, so callers can avoid
            // starting a second open.
            if (tmpuiwindow.Active || tmpuiwindow.IsLoading)
            {
                return true;
            }
            return GetWindowActive<T>();
        }

        public bool GetWindowActive<T>() where T : UIBaseView
        {
            UIWindow tmpuiwindow;
            Singleton<UGUIConfig>.Instance.UIWindowsConfig.TryGetValue(typeof(T), out tmpuiwindow);
            if (tmpuiwindow == null)
            {
                QDebug.LogError("窗口未注册，请检查UGUIConfig中位置是否正确");
                return false;
            }
            // All three checks must hold; a cached window hidden by InnerCloseWindow has Active
            // false and activeSelf false and reports false.
            if (tmpuiwindow.View != null && tmpuiwindow.View.activeSelf && tmpuiwindow.Active)
            {
                return true;
            }
            return false;
        }

        public bool GetWindowActive(Type type)
        {
            UIWindow tmpuiwindow;
            Singleton<UGUIConfig>.Instance.UIWindowsConfig.TryGetValue(type, out tmpuiwindow);
            if (tmpuiwindow == null)
            {
                QDebug.LogError("窗口未注册，请检查UGUIConfig中位置是否正确");
                return false;
            }
            if (tmpuiwindow.View != null && tmpuiwindow.View.activeSelf && tmpuiwindow.Active)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否已经在本地打开过该窗口了
        /// </summary>
        public bool GetWindowOpened<T>() where T : UIBaseView
        {
            UIWindow tmpuiwindow;
            Singleton<UGUIConfig>.Instance.UIWindowsConfig.TryGetValue(typeof(T), out tmpuiwindow);
            if (tmpuiwindow == null)
            {
                QDebug.LogError("窗口未注册，请检查UGUIConfig中位置是否正确");
                return false;
            }

            // True for any live instance, including a cached window that is hidden or a lobby view
            // scaled to zero.
            if (tmpuiwindow.View != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shared by both OpenWindow overloads and OpenWindowAsyn; the View null check picks
        /// between reusing an instance and loading the prefab.
        /// </summary>
        IEnumerator InnerOpenWindow(UIWindow tmpuiwindow, Action<UIBaseView> opencallbanck = null, UIBaseViewData curData = null)
        {
            if (tmpuiwindow.View != null)
            {
                yield return ActivateWindow(tmpuiwindow);
                // Data is applied only after ActivateWindow, so the view is already active and on
                // its layer when InitViewByData runs.
                if (curData != null)
                {
                    tmpuiwindow.ViewScript.InitViewByData(curData);
                }
                if (opencallbanck != null)
                {
                    opencallbanck(tmpuiwindow.ViewScript);
                }
            }
            else if (!tmpuiwindow.IsLoading)
            {
                // IsLoading is set before the first yield so concurrent OpenWindow calls see it
                // and return; InnerOpenWindowNew clears it once the prefab arrives, and
                // InnerDestroyWindow or CloseWindowByLayer also reset it.
                tmpuiwindow.IsLoading = true;
                // The bundle is marked resident for every window here; InnerDestroyWindow later
                // clears the flag, and only cached windows, loaded with isResident true, also get
                // ReleaseResident.
                MonoSingleton<ResourceMgr>.Instance.SetAssetBundleResident(tmpuiwindow.PrefabPath, true);
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(tmpuiwindow.PrefabPath, typeof(GameObject), delegate (UnityEngine.Object pref)
                {
                    StartCoroutine(InnerOpenWindowNew(tmpuiwindow, opencallbanck, curData, pref));
                }, isResident: tmpuiwindow.IsCacha);
            }
            yield return null;
        }

        IEnumerator InnerOpenWindowNew(UIWindow tmpuiwindow, Action<UIBaseView> opencallbanck, UIBaseViewData curData, UnityEngine.Object pref)
        {
            // Only a non-null prefab is instantiated; on this path alone is IsLoading cleared and
            // the callback invoked.
            if (pref != null)
            {
                tmpuiwindow.IsLoading = false;
                var view_go = Instantiate(pref, layers[tmpuiwindow.Layer.Name].transform) as GameObject;
                // The instance takes the registered window name, which ActivateWindow and
                // CloseWindowByLayer compare against fixed names such as UILobbyView and
                // UIBagMain.
                view_go.name = tmpuiwindow.Name;
                tmpuiwindow.View = view_go;
                // The view script is attached at runtime from ViewType rather than being read from
                // the prefab, so every fresh instance gets exactly one script of the registered
                // type.
                UIBaseView tmpuibase = tmpuiwindow.View.AddComponent(tmpuiwindow.ViewType) as UIBaseView;
                tmpuibase.Layer = tmpuiwindow.Layer;
                tmpuiwindow.ViewScript = tmpuibase;
                yield return ActivateWindow(tmpuiwindow);
                if (curData != null)
                {
                    tmpuibase.InitViewByData(curData);
                }
                if (opencallbanck != null)
                {
                    opencallbanck(tmpuibase);
                }
            }
        }

        /// <summary>
        /// Contains no yield before yield break, so when awaited it finishes its work in a single
        /// step.
        /// </summary>
        IEnumerator ActivateWindow(UIWindow uiwindow)
        {
            if (uiwindow.View != null)
            {
                if (uiwindow.Layer == UILayers.SceneLayer)
                {
                    // Computed from the previous scene type before it is replaced: for example,
                    // leaving a Dizhu table or UIAmusementParkView sets allowBackHallMsg false,
                    // and leaving any other scene sets it true.
                    MonoSingleton<LobbyMgr>.Instance.allowBackHallMsg = !MonoSingleton<TableManager>.Instance.IsTypeOfDizhuTable(_lastScenceType) && !(_lastScenceType == typeof(UIAmusementParkView));
                    _lastScenceType = uiwindow.ViewType;

                    // Scene switches close the Normal, Info, UPInfo, Top and other Scene layer
                    // windows except the one being opened; Background, Tip, TopTips and Hight
                    // layer windows are left alone.
                    CloseWindowByLayer(UILayers.NormalLayer, uiwindow.View);
                    CloseWindowByLayer(UILayers.InfoLayer, uiwindow.View);
                    CloseWindowByLayer(UILayers.UPInfoLayer, uiwindow.View);
                    CloseWindowByLayer(UILayers.TopLayer, uiwindow.View);
                    CloseWindowByLayer(UILayers.SceneLayer, uiwindow.View);
                    if (uiwindow != null && null != uiwindow.View)
                    {
                        uiwindow.Active = true;
                        uiwindow.View.SetActiveEx(true);
                        // CloseWindowByLayer hides a cached lobby by scaling it to zero rather
                        // than deactivating it, so a scale sum under 0.1, for example 0+0+0, marks
                        // a lobby that must be restored to full size and re-enabled.
                        if (uiwindow.Name == "UILobbyView" && uiwindow.View.transform.localScale.x + uiwindow.View.transform.localScale.y + uiwindow.View.transform.localScale.z < 0.1f)
                        {
                            uiwindow.View.transform.localScale = Vector3.one;
                            (uiwindow.ViewScript as UILobbyView).CallOnEnable(false);
                        }
                        // Moving the view to the last sibling before updateLayer puts the newest
                        // window on top of its layer's ordering.
                        uiwindow.View.transform.SetAsLastSibling();
                        layers[uiwindow.Layer.Name].updateLayer();
                        LoadingMgr.Instance?.closeLoading();
                    }
                    this.GetWindowView<UIBackgroundView>()?.ChangeBgToTable();
                    // Resource clearing is started as its own coroutine and begins a frame later,
                    // so the activation above is not delayed by it.
                    StartCoroutine(ClearRes());
                }
                else
                {
                    uiwindow.Active = true;
                    uiwindow.View.SetActiveEx(true);
                    uiwindow.View.transform.SetAsLastSibling();
                    layers[uiwindow.Layer.Name].updateLayer();
                    string layerName = "UI";
                    // Only when LobbyMgr requests it do the listed popup and role-show views move
                    // under HightLayer and render on the OutUI layer; every other case parents the
                    // view back to its own layer on UI, undoing an earlier move.
                    if(MonoSingleton<LobbyMgr>.Instance.needChangeLayerOrder)
                    {
                        if(uiwindow.ViewScript.GetType() == typeof(UIRewardPopupsView) || uiwindow.ViewScript.GetType() == typeof(UIRoleShowZi) || uiwindow.ViewScript.GetType() == typeof(UIRoleShowLan) || uiwindow.ViewScript.GetType() == typeof(UIRoleShowJin) || uiwindow.ViewScript.GetType() == typeof(UIRoleShowHong) || uiwindow.ViewScript.GetType() == typeof(UIRoleShowMecha) ||uiwindow.ViewScript.GetType() == typeof(ActBlindBoxDropDownTipsView) ||  uiwindow.ViewScript.GetType() == typeof(UIFansMatchCeremonyView310)||uiwindow.ViewScript.GetType() == typeof(UIZhuBoPkJieSuanView))
                        {
                            uiwindow.View.transform.SetParent(layers[UILayers.HightLayer.Name].transform);
                            var rectTrans = uiwindow.View.GetComponent<RectTransform>();
                            // SetParent keeps world position by default, so the local position and
                            // rotation are reset to put the view at the new parent's origin.
                            rectTrans.localPosition = Vector3.zero;
                            rectTrans.localEulerAngles = Vector3.zero;
                            layerName = "OutUI";
                        }
                        else
                        {
                            uiwindow.View.transform.SetParent(layers[uiwindow.Layer.Name].transform);
                            var rectTrans = uiwindow.View.GetComponent<RectTransform>();
                            rectTrans.localPosition = Vector3.zero;
                            rectTrans.localEulerAngles = Vector3.zero;
                            layerName = "UI";
                        }
                    }
                    else
                    {
                        uiwindow.View.transform.SetParent(layers[uiwindow.Layer.Name].transform);
                        var rectTrans = uiwindow.View.GetComponent<RectTransform>();
                        rectTrans.localPosition = Vector3.zero;
                        rectTrans.localEulerAngles = Vector3.zero;
                        layerName = "UI";
                    }


                    // The true argument includes inactive children, so parts that are shown later
                    // also carry the chosen render layer.
                    Transform[] childTransform = uiwindow.View.GetComponentsInChildren<Transform>(true);
                    for (int i = 0, imax = childTransform.Length; i < imax; i++)
                    {
                        childTransform[i].gameObject.layer = LayerMask.NameToLayer(layerName);
                    }
                }
                yield break;
            }
            yield break;
        }

        /// <summary>
        /// Hides views by setting x scale to zero instead of deactivating them, so their
        /// GameObjects and state stay live. Only views that are active in the hierarchy and have
        /// positive x scale are touched, so a second call skips views already hidden and does not
        /// add them to the list twice; tips, background and reward popups are never hidden.
        /// </summary>
        public void HideShowView(params Type[] excludeArr)
        {
           var excludeList = excludeArr.ToList();
            var sceneView = gameObject.GetComponentsInChildren<UIBaseView>();
            foreach (var scene in sceneView)
            {
                if (scene.transform.localScale.x > 0f && scene.GetType()!=typeof(UITipsView)&& scene.GetType() != typeof(UIBackgroundView) && scene.GetType() != typeof(UIRewardPopupsView))
                {
                    var type= scene.GetType();
                    if (!excludeList.Contains(type))
                    {
                        scene.transform.localScale = new Vector3(0f, 1f, 1f);
                        hideShowViewList.Add(scene);
                    }
                }
            }
        }

        /// <summary>
        /// Every hidden view is set to a scale of one, not to the scale it had before hiding;
        /// entries whose objects were destroyed in between compare equal to null and are skipped.
        /// </summary>
        public void RevertShowView()
        {
            if(hideShowViewList != null && hideShowViewList.Count>0)
            {
                var listCount = hideShowViewList.Count;
                for (int a = 0; a < listCount; a++)
                {
                    if(hideShowViewList[a] != null)
                    {
                        hideShowViewList[a].transform.localScale = Vector3.one;
                    }
                }
            }
            if(hideShowViewList != null)
            {
                hideShowViewList.Clear();
            }
        }
        public void ForceUpdateLayerOrder(string layeName)
        {
            // An unknown layer name is ignored instead of throwing.
            if (layers.ContainsKey(layeName))
            {
                layers[layeName].updateLayer();
            }
        }
        public void ClearResForChaJian()
        {
            StartCoroutine(ClearResForChajianIEnumerator());
        }
        public IEnumerator ClearResForChajianIEnumerator()
        {
            // Destroys every loaded window that is inactive and not on the Scene, Top or Tip
            // layers; InnerDestroyWindow does nothing for records with no View, so never-opened
            // windows cost nothing.
            foreach (var item in Singleton<UGUIConfig>.Instance.UIWindowsConfig.Values)
            {
                if(!item.Active && item.Layer != UILayers.SceneLayer && item.Layer != UILayers.TopLayer && item.Layer != UILayers.TipLayer)
                {
                    InnerDestroyWindow(item, false);
                }
            }
            // Waiting a frame lets the Destroy calls above complete before the transform and sound
            // caches are cleared.
            yield return null;
            TransformActiveMgr.Instance.Clear();
            if (SoundMgr.Instance != null)
            {
                SoundMgr.Instance.ClearResForChaJian();
            }
            yield return null;
        }
        /// <summary>
        /// Started by ActivateWindow after each scene-layer activation; the first yield delays
        /// clearing until the next frame.
        /// </summary>
        public IEnumerator ClearRes()
        {
            yield return null;
            TransformActiveMgr.Instance.Clear();
            SoundMgr.Instance.ClearRes();
            yield return null;
        }

        public IEnumerator ClearWinRes()
        {
            yield return null;
        }

        /// <summary>
        /// Active is cleared first so the window reads as closed even when it has no View. A
        /// non-cached window is destroyed and its record reset, while a cached one is only
        /// deactivated so reopening it through InnerOpenWindow skips the load.
        /// </summary>
        void InnerCloseWindow(UIWindow uiwindow)
        {
            uiwindow.Active = false;
            if (uiwindow.View != null)
            {
                if (uiwindow.ViewScript != null)
                {
                    uiwindow.ViewScript.ClearData();
                }
                if (!uiwindow.IsCacha)
                {
                    InnerDestroyWindow(uiwindow);
                    return;
                }
                uiwindow.View.SetActiveEx(false); // 缓存界面隐藏之后不再进行销毁，减少界面切换的卡顿
            }
        }

        /// <summary>
        /// IsClear is not read here, so both the close path and the ChaJian cleanup get the same
        /// teardown.
        /// </summary>
        void InnerDestroyWindow(UIWindow uiwindow, bool IsClear = true)
        {
            if (uiwindow.View != null)
            {
                MonoSingleton<ResourceMgr>.Instance.SetAssetBundleResident(uiwindow.PrefabPath, false); // 释放收集父窗口资源
                // Destroy takes effect at the end of the frame, but the record fields are reset
                // now so the next open reloads the prefab.
                GameObject.Destroy(uiwindow.View);
                uiwindow.View = null;
                uiwindow.ViewScript = null;
                uiwindow.IsLoading = false;
                uiwindow.Active = false;

                if (uiwindow.IsCacha)
                {
                    MonoSingleton<ResourceMgr>.Instance.ReleaseResident(uiwindow.PrefabPath);
                }
            }
        }


        /// <summary>
        /// For a non-cached window InnerCloseWindow already destroys it and nulls View, so the
        /// second call does nothing; for a cached window the first call hides it and the second
        /// destroys it and releases its bundle.
        /// </summary>
        public void DestroyWindow(UIWindow uiwindow)
        {
            InnerCloseWindow(uiwindow);
            InnerDestroyWindow(uiwindow);
        }

        public int GetWindowCountByLayer(LayerVo uilay)
        {
            // GetComponentsInChildren skips inactive objects, so hidden cached windows are not
            // counted while views nested inside other views are.
            UIBaseView[] viewlst = layers[uilay.Name].gameObject.GetComponentsInChildren<UIBaseView>();
            return viewlst.Length;
        }

        /// <summary>
        /// Closes every active view on one layer except curopn, which ActivateWindow passes as the
        /// window being opened; views of type UIMatchView are always kept.
        /// </summary>
        public void CloseWindowByLayer(LayerVo uilay, GameObject curopn = null)
        {
            UIBaseView[] curviews = layers[uilay.Name].gameObject.GetComponentsInChildren<UIBaseView>();

            for (int i = 0, K = curviews.Length; i < K; i++)
            {
                if (curopn != curviews[i].gameObject)
                {
                    UIWindow curuin;
                    // A view whose type is not registered leaves curuin null; it is still closed
                    // below by the layer rules, with no record to update.
                    Singleton<UGUIConfig>.Instance.UIWindowsConfig.TryGetValue(curviews[i].GetType(), out curuin);
                    if (curuin != null)
                    {
                        if (curuin.ViewScript != null)
                        {
                            if (curuin.ViewScript.GetType() == typeof(UIMatchView))
                            {
                                continue;
                            }
                        }
                    }
                  
                    // On the TUYOOZB channel a window owned by TalnotiaZBControlMgr survives the
                    // sweep unless the login window is showing; in that case its control flag is
                    // switched off and the window is closed like the others.
                    if (Singleton<EvmeTia.AppInfoManager>.Instance.GetChannelName().Equals("TUYOOZB") && MonoSingleton<TalnotiaZBControlMgr>.Instance.IsZBControlWindowOpen(uilay, curuin))
                    {
                        // While the login window is open the channel-controlled window is not
                        // spared; its control flag is cleared and it falls through to the normal
                        // close steps.
                        if (!GetWindowActive<UILoginView>())
                        {
                            continue;
                        }
                        MonoSingleton<TalnotiaZBControlMgr>.Instance.IsZBControlOn = false;
                    }
                    if (curuin != null)
                    {
                        // The record is marked closed before the object is hidden or destroyed so
                        // later GetWindowActive and OpenWindow checks see the new state at once.
                        curuin.Active = false;
                        curuin.IsLoading = false;
                    }
                    // On the scene layer a cached window is kept, hidden or scaled, for fast
                    // return; on every other layer views are destroyed outright, cached ones
                    // included.
                    if (uilay == UILayers.SceneLayer)
                    {
                        if (curuin != null && curuin.IsCacha)
                        {
                            if (curuin.Name == "UILobbyView")
                            {
                                // The lobby is scaled to zero instead of deactivated;
                                // ActivateWindow detects the zero scale when the lobby is reopened
                                // and restores it.
                                curviews[i].gameObject.transform.localScale = Vector3.zero;
                                if (curopn != null)
                                {
                                    if (curopn.name == "UIBagMain" || curopn.name == "UIRoleDetailView")
                                    {
                                        (curuin.ViewScript as UILobbyView).CallOnDisable(false);
                                        continue; // 当打开背包主界面时不进行以下处理，不然立马就关闭了
                                    }
                                }
                                (curuin.ViewScript as UILobbyView).CallOnDisable(true);
                            }
                            else
                            {
                                curviews[i].gameObject.SetActiveEx(false);
                            }
                        }
                        else
                        {
                            curviews[i].gameObject.SetActiveEx(false);
                            // The record's View reference is left in place; Unity's null
                            // comparison reports it as null once destruction completes, so a later
                            // open goes through the load path.
                            GameObject.Destroy(curviews[i].gameObject);
                        }
                    }
                    else
                    {
                        GameObject.Destroy(curviews[i].gameObject);
                        if (curuin != null && curuin.IsCacha)
                        {
                            // Cached windows on other layers are destroyed here too, so their
                            // resident bundle hold is released to match.
                            MonoSingleton<ResourceMgr>.Instance.ReleaseResident(curuin.PrefabPath);
                        }
                    }
                }
            }
        }
    }
}
